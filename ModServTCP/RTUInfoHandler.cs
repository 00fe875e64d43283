/*
 * Builds a serializable snapshot of every RTU, holding its unit ID, enable state and four point
 * counts, gathered from the Modbus instance the same way RTUInfoForm does. GetRTUInfo returns the
 * entries in ascending unit ID order.
 */
using System;
using ARTS_MODIntf;
using System.Collections;

namespace ModServTCP
{
    [Serializable]
    public class RTUInfoHandler
    {
        public int uid, diNo, cNo, irNo, hrNo;
        public bool enableStatus;
        public RTUInfoHandler()
        {
            uid = 0;
            diNo = 0; cNo = 0; irNo = 0; hrNo = 0;
            enableStatus = false;
        }
        public static ArrayList GetRTUInfo()
        {
            ArrayList rtuList = new ArrayList();
            ArrayList rtuUids = Modbus.gRef.GetRTUUIDList(Modbus.RTUEnableStatus.Both);
            for (int i = 0; i < rtuUids.Count; i++)
            {
                RTUInfoHandler rtuInfo = new RTUInfoHandler();
                int uid = (int)rtuUids[i];
                rtuInfo.uid = uid;
                // enableStatus is passed directly as the out argument and forced to false when the
                // status can't be read.
                if (!Modbus.gRef.GetRTUEnableStatus(uid, out rtuInfo.enableStatus))
                    rtuInfo.enableStatus = false;

                // Each count is the length of a full read of that point type, with failed reads
                // still counted, so it matches the database size.
                rtuInfo.diNo = Modbus.gRef.GetDataValues(uid, GeneralDef.DataType.DiscreteInput).Count;
                rtuInfo.cNo = Modbus.gRef.GetDataValues(uid, GeneralDef.DataType.Coil).Count;
                rtuInfo.irNo = Modbus.gRef.GetDataValues(uid, GeneralDef.DataType.InputRegister).Count;
                rtuInfo.hrNo = Modbus.gRef.GetDataValues(uid, GeneralDef.DataType.HoldingRegister).Count;

                rtuList.Add(rtuInfo);
            }

            return rtuList;
        }
    }
}
