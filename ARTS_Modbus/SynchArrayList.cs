/*
 * Creates an empty ArrayList inside a wrapper that makes each single call thread-safe.
 */
using System.Collections;

namespace ARTS_Modbus
{
    public class SynchArrayList
    {
        public static ArrayList Create()
        {
            ArrayList a = new ArrayList();
            return ArrayList.Synchronized(a);
        }
    }
}
