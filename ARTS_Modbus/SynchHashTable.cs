/*
 * Creates an empty Hashtable inside a wrapper that makes each single call thread-safe.
 */
using System.Collections;


namespace ARTS_Modbus
{
    public class SynchHashTable
    {
        public static Hashtable Create()
        {
            Hashtable ht = new Hashtable();
            return Hashtable.Synchronized(ht);
        }
    }
}
