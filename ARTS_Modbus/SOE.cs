using System;
using System.Collections.Generic;
using System.Collections;
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    /// <summary>
    /// Holds timestamped events in a thread-safe queue capped at 100 entries.
    /// </summary>
    class SOE
    {
        static int maxSize = 100;
        Queue soeData;

  
        public SOE()
        {
            soeData = SynchQueue.Create();
        }

        /// <summary>
        /// When the queue is full, the oldest event is dropped before the new one is added.
        /// </summary>
        public void AddEvent(object _eventData)
        {
            //we have to check the size; the lock keeps a reader from emptying the queue between
            // the check and the drop
            lock (soeData.SyncRoot)
            if (soeData.Count >= maxSize)
                soeData.Dequeue();

            GeneralDef.SOEDataElement soedataElement;

            soedataElement.eventData = _eventData;
            soedataElement.eventTime = DateTime.Now;

            soeData.Enqueue(soedataElement);

        }
        public void ReadSOE(out ArrayList _soe)
        {
            _soe = new ArrayList();

            // Reading drains the queue, so each event is returned only once.
            lock (soeData.SyncRoot)
            while (soeData.Count > 0)
			{
                _soe.Add(soeData.Dequeue());
			}
            
        }

    }
}
