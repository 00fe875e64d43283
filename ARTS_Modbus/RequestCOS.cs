/*
 * Keeps one COS counter for each of 19 fixed function codes: 1–8, 11, 12, 15–17, 20–24 and 43.
 * UpdateFCCOS and ClearFCCOS act on the counter of one code, and GetFCCOSInfo reads it. Each of
 * them returns false and touches nothing when the code is not in that list. The table is filled
 * only here, so its keys never change afterward.
 */
using System;
using System.Collections;
using System.Linq;

namespace ARTS_Modbus
{
    public class RequestCOS
    {
        Hashtable fcMatrix;

        public RequestCOS()
        {
            fcMatrix = SynchHashTable.Create();

            fcMatrix.Add(01, new COS());
            fcMatrix.Add(02, new COS());
            fcMatrix.Add(03, new COS());
            fcMatrix.Add(04, new COS());
            fcMatrix.Add(05, new COS());
            fcMatrix.Add(06, new COS());
            fcMatrix.Add(07, new COS());
            fcMatrix.Add(08, new COS());
            fcMatrix.Add(11, new COS());
            fcMatrix.Add(12, new COS());
            fcMatrix.Add(15, new COS());
            fcMatrix.Add(16, new COS());
            fcMatrix.Add(17, new COS());
            fcMatrix.Add(20, new COS());
            fcMatrix.Add(21, new COS());
            fcMatrix.Add(22, new COS());
            fcMatrix.Add(23, new COS());
            fcMatrix.Add(24, new COS());
            fcMatrix.Add(43, new COS());
        }


        public bool UpdateFCCOS(int _fc)
        {
            if (!fcMatrix.Contains(_fc))
                return false;

            COS cos = (COS)fcMatrix[_fc];
            cos.UpdateCOS();

            return true;
        }

        public bool ClearFCCOS(int _fc)
        {
            if (!fcMatrix.Contains(_fc))
                return false;

            COS cos = (COS)fcMatrix[_fc];
            cos.InitCOS();

            return true;
        }

        public bool ClearFCCOSAll()
        {
            // Resets every counter in turn and always returns true.
            ArrayList list = new ArrayList(fcMatrix.Keys);

            foreach (int fc in list)
            {
                ClearFCCOS(fc);
            }

            return true;
        }

        public bool GetFCCOSInfo(int _fc, out UInt32 _cosNo, out DateTime _cosStartTime, out bool _cosRollover)
        {
            // An unknown code returns these defaults: count 0, the current time and no rollover.
            _cosNo = 0;
            _cosStartTime = DateTime.Now;
            _cosRollover = false;

            if (!fcMatrix.Contains(_fc))
                return false;

            COS cos = (COS)fcMatrix[_fc];
            cos.GetCOSInfo(out _cosNo, out _cosStartTime, out _cosRollover);

            return true;
        }
    }
}
