/*
 * Keeps one SOE object per function code, for the same 19 codes as RequestCOS. UpdateFCSOE wraps
 * the raw message bytes in an FCSOEDataElement and adds it as an event. ReadFCSOE returns the list
 * that SOE.ReadSOE builds. Both return false for a code that is not in the table.
 */
using System;
using System.Collections;
using System.Linq;
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    public class RequestSOE
    {
        Hashtable fcMatrix;

        public RequestSOE()
        {
            fcMatrix = SynchHashTable.Create();

            fcMatrix.Add(01, new SOE());
            fcMatrix.Add(02, new SOE());
            fcMatrix.Add(03, new SOE());
            fcMatrix.Add(04, new SOE());
            fcMatrix.Add(05, new SOE());
            fcMatrix.Add(06, new SOE());
            fcMatrix.Add(07, new SOE());
            fcMatrix.Add(08, new SOE());
            fcMatrix.Add(11, new SOE());
            fcMatrix.Add(12, new SOE());
            fcMatrix.Add(15, new SOE());
            fcMatrix.Add(16, new SOE());
            fcMatrix.Add(17, new SOE());
            fcMatrix.Add(20, new SOE());
            fcMatrix.Add(21, new SOE());
            fcMatrix.Add(22, new SOE());
            fcMatrix.Add(23, new SOE());
            fcMatrix.Add(24, new SOE());
            fcMatrix.Add(43, new SOE());
        }

        public bool UpdateFCSOE(int _fc, byte[] _msgString)
        {
            if (!fcMatrix.Contains(_fc))
                return false;

            SOE soe = (SOE)fcMatrix[_fc];
            GeneralDef.FCSOEDataElement data;
            data.msgString = _msgString;
            soe.AddEvent(data);

            return true;
        }

        public bool ReadFCSOE(int _fc, out ArrayList _soeData)
        {
            // An unknown code leaves _soeData null and returns false.
            _soeData = null;
            if (!fcMatrix.Contains(_fc))
                return false;

            SOE soe = (SOE)fcMatrix[_fc];

            soe.ReadSOE(out _soeData);

            return true;
        }
    }
}
