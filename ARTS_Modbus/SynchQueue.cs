/*
 * Creates an empty Queue inside a wrapper that makes each single call thread-safe.
 */
using System.Collections;


namespace ARTS_Modbus
{
    public class SynchQueue
    {
        public static Queue Create()
        {
            Queue q = new Queue();
            return Queue.Synchronized(q);
        }
    }
}
