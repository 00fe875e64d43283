/*
 * Runs a Modbus TCP server through the ARTS_ModLite library and keeps the RTUs it serves. rtuList
 * maps each integer unit ID to the Guid that rtuLink returned on creation; most per-RTU methods
 * look the Guid up there, while advAppLink calls take the unit ID itself. The constructor must run
 * before ProcessModbus, which Program.Main starts on its own thread. That loop checks the license,
 * steps the simulators and the server, and forwards each point change to MainWindow, while the UI
 * thread adds, removes and queries RTUs through the other methods.
 */
using System;
using System.Threading;
using System.Collections;
using ARTS_MODIntf;
using ARTS_ModLite;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Soap;

namespace ModServTCP
{
    public class Modbus
    {
        /// <summary>
        /// Filter for GetRTUUIDList: En keeps enabled RTUs, Dis keeps disabled ones and those whose
        /// status can't be read, Both keeps all.
        /// </summary>
        public enum RTUEnableStatus {En, Dis, Both};
        /// <summary>
        /// Picks which per-point value GetCOS returns: the change count as uint, the start time as
        /// DateTime, or the rollover flag as bool.
        /// </summary>
        public enum StsParamType { CoS, StartTime, Rollover };

        /// <summary>
        /// Set by the constructor; ProcessModbus, RTUInfoForm and RTUInfoHandler reach the server
        /// instance through it.
        /// </summary>
        public static Modbus gRef;
        public IRTULink rtuLink;
        public IAdvAppLink advAppLink;
        public ARTS_ModLite.DalleViaModServLite modServ;

        /// <summary>
        /// Unit ID (int) to Guid; AddRTU and DeleteRTU write it under SyncRoot, the same lock the
        /// poll thread takes for its snapshot.
        /// </summary>
        public Hashtable rtuList;
        /// <summary>
        /// Static condition of the ProcessModbus loop, checked once per pass; this class clears it
        /// only when the trial runs out.
        /// </summary>
        public static bool runFlag;
        public Modbus()
        {
            gRef = this;
            runFlag = true;
            rtuList = new Hashtable();
            bool autoOn;
            try
            {
                // Port 502 is the standard Modbus TCP port. On failure the constructor returns
                // early, leaving modServ, rtuLink and advAppLink null, and Program.Main ends.
                modServ = new ARTS_ModLite.DalleViaModServLite(502, 65535, true, "YOUR_LICENSEE_NAME", "YOUR_LICENSE_KEY", (int)GeneralDef.ServerOptions.None, out autoOn);
            }
            catch (Exception)
            {
                MessageBox.Show("No network interface card installed!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Both links come from the same server object; they stay null if the constructor
            // returned early.
            rtuLink = modServ.CreateRTULink();
            advAppLink = modServ.GetAdvAppLink();
        }
        public static void ProcessModbus()
        {
            while (runFlag)
            {
                // Once the license check fails, modServ.Process is no longer called, so the server
                // does no more work for the rest of the run.
                if (!License.gRef.Process())
                {
                    runFlag = false;
                    MessageBox.Show("Trail priod is over, Modbus server will not function anymore!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    MainWindow.gRef.TrialError();
                    return;
                }
                // Each pass steps the simulators, lets the server do its work, then drains the
                // change events of every RTU.
                Simul_Manager.gRef.Process();
                gRef.modServ.Process();
                // Keys and Values are copied under the table's lock, which AddRTU and DeleteRTU
                // also take, so they enumerate in the same order and index i pairs a Guid with its
                // unit ID.
                ArrayList rtuList;
                ArrayList uIDList;
                lock (gRef.rtuList.SyncRoot)
                {
                    rtuList = new ArrayList(gRef.rtuList.Values);
                    uIDList = new ArrayList(gRef.rtuList.Keys);
                }
                GeneralDef.DataType dtTyp;
                int address;
                int val;
                for (int i = 0; i < rtuList.Count; i++)
                {
                    Guid uid = (Guid)rtuList[i];
                    // With TimeSpan.Zero as the wait, the loop takes events until PopEvent returns
                    // false, so one pass empties this RTU's queue.
                    while (gRef.rtuLink.PopEvent(uid, out dtTyp, out address, out val, TimeSpan.Zero))
                    {
                        int UID = (int)uIDList[i];
                        MainWindow.gRef.UpdateData(UID, dtTyp, address, val);
                    }
                }
                // The 5 ms pause keeps the loop from spinning continuously between passes.
                Thread.Sleep(5);
            }
        }
        // This is not the exact way of adding an RTU in Modbus. But for the purpose of this demo, I have assumed that 
        //  all the data points are continous, consequently each database can be identified with a type and a size
        //  (i.e. number of data points of that type)
        public bool AddRTU(int _uID, int _diNo, int _cNo, int _irNo, int _hrNo)
        {
            // The license caps the RTU count: with rtuNo 4, the fifth AddRTU is refused with a
            // message box. In trial mode rtuNo is 65535.
            if (rtuList.Count >= License.gRef.rtuNo)
            {
                MessageBox.Show("You cannot add any more RTU since you have already exhausted the number allowed by your license.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            
            // Hashtable.Contains checks keys, so a unit ID already in use is refused before
            // anything is created in the library.
            if (rtuList.Contains(_uID))
                return false;
            Guid guid;
            // The library creates the RTU with the four point counts and returns the Guid that all
            // later calls for it use.
            if (!rtuLink.Ctreate(_uID, _diNo, _cNo, _irNo, _hrNo, out guid))
                return false;
            GeneralDef.ElementGroup elmGrp = new GeneralDef.ElementGroup();
            elmGrp.list = new ArrayList();
            // eventElm is a struct, so each Add stores a boxed copy, and later writes to the same
            // local don't change entries already in a list.
            GeneralDef.EventStatusElement eventElm;

            // Each coil at addresses 0 to _cNo-1 gets an on-change event. The same pattern follows
            // for input registers, holding registers and discrete inputs, each group with its own
            // SetGroupEventStatus call.
            for (int i = 0; i < _cNo; i++)
            {
                eventElm.address = i;
                eventElm.dataType = GeneralDef.DataType.Coil;
                eventElm.eventType = GeneralDef.EventType.OnChange;
                elmGrp.list.Add(eventElm);
            }
            GeneralDef.ResultGroup resGrp;
            // A failed registration returns false before the unit ID enters rtuList, so
            // ProcessModbus never polls that RTU and this class never lists it.
            if (!rtuLink.SetGroupEventStatus(guid, elmGrp, out resGrp))
                return false;
            GeneralDef.ElementGroup elmGrp1 = new GeneralDef.ElementGroup();
            elmGrp1.list = new ArrayList();
            for (int i = 0; i < _irNo; i++)
            {
                eventElm.address = i;
                eventElm.dataType = GeneralDef.DataType.InputRegister;
                eventElm.eventType = GeneralDef.EventType.OnChange;
                elmGrp1.list.Add(eventElm);
            }
            GeneralDef.ResultGroup resGrp1;
            if (!rtuLink.SetGroupEventStatus(guid, elmGrp1, out resGrp1))
                return false;

            GeneralDef.ElementGroup elmGrp2 = new GeneralDef.ElementGroup();
            elmGrp2.list = new ArrayList();
            for (int i = 0; i < _hrNo; i++)
            {
                eventElm.address = i;
                eventElm.dataType = GeneralDef.DataType.HoldingRegister;
                eventElm.eventType = GeneralDef.EventType.OnChange;
                elmGrp2.list.Add(eventElm);
            }
            GeneralDef.ResultGroup resGrp2;
            if (!rtuLink.SetGroupEventStatus(guid, elmGrp2, out resGrp2))
                return false;

            GeneralDef.ElementGroup elmGrp3 = new GeneralDef.ElementGroup();
            elmGrp3.list = new ArrayList();
            for (int i = 0; i < _diNo; i++)
            {
                eventElm.address = i;
                eventElm.dataType = GeneralDef.DataType.DiscreteInput;
                eventElm.eventType = GeneralDef.EventType.OnChange;
                elmGrp3.list.Add(eventElm);
            }
            GeneralDef.ResultGroup resGrp3;
            if (!rtuLink.SetGroupEventStatus(guid, elmGrp3, out resGrp3))
                return false;





            // The entry goes in only after every event group is set.
            lock (rtuList.SyncRoot)
                rtuList.Add(_uID, guid);
            
            return true;
        }
        /// <summary>
        /// Destroys the library RTU, then drops the unit ID under the lock; returns false only if
        /// the unit ID is unknown.
        /// </summary>
        public bool DeleteRTU(int _uID)
        {
            if (!rtuList.Contains(_uID))
                return false;
            Guid guid = (Guid)rtuList[_uID];
            rtuLink.Destroy(guid);
            lock (rtuList.SyncRoot)
                rtuList.Remove(_uID);
            return true;
        }
        public void DeleteAllRTUs()
        {
            // Keys are copied first because DeleteRTU removes from the Hashtable, and removing
            // while enumerating its live Keys would throw.
            ArrayList uIDs = new ArrayList(rtuList.Keys);
            for (int i = 0; i < uIDs.Count; i++)
                DeleteRTU((int)uIDs[i]);
        }
        /// <summary>
        /// EnableRTU and DisableRTU return false only for an unknown unit ID; the result of
        /// rtuLink.Enable is not checked.
        /// </summary>
        public bool EnableRTU(int _uID)
        {
            if (!rtuList.Contains(_uID))
                return false;
            Guid guid = (Guid)rtuList[_uID];
            rtuLink.Enable(guid, true);
            return true;
        }
        public bool DisableRTU(int _uID)
        {
            if (!rtuList.Contains(_uID))
                return false;
            Guid guid = (Guid)rtuList[_uID];
            rtuLink.Enable(guid, false);
            return true;
        }
        public bool GetRTUEnableStatus(int _uID, out bool _enDis)
        {
            // _enDis stays false for an unknown unit ID; otherwise both the result and the flag
            // come from the library.
            _enDis = false;
            if (!rtuList.Contains(_uID))
                return false;
            Guid guid = (Guid)rtuList[_uID];
            return rtuLink.GetRTUEnableStatus(guid, out _enDis);
        }

        public bool EditPointValue(int _uID, GeneralDef.DataType _dataType, int _address, int _val)
        {
            return true;
        }
        
        public ArrayList GetRTUUIDList(RTUEnableStatus _rtuEnSts)
        {
            ArrayList uids = new ArrayList();   
            // Keys and Values of an unchanged Hashtable enumerate in the same order, so index i
            // pairs a unit ID with its Guid.
            ArrayList uidKeys = new ArrayList(rtuList.Keys);
            ArrayList guidValues = new ArrayList(rtuList.Values);
            for (int i = 0; i < uidKeys.Count; i++)
            {
                Guid uid = (Guid)guidValues[i];
                bool enFlag;
                if (!rtuLink.GetRTUEnableStatus(uid, out enFlag))
                    enFlag = false;
                switch (_rtuEnSts)
                { 
                    case RTUEnableStatus.En:
                        if (enFlag)
                            uids.Add(uidKeys[i]);
                        break;
                    case RTUEnableStatus.Dis:
                        if (!enFlag)
                            uids.Add(uidKeys[i]);
                        break;
                    case RTUEnableStatus.Both:
                        uids.Add(uidKeys[i]);
                        break;
                }
            }
            // The result is sorted ascending, so unit IDs 7, 2 and 5 come back as 2, 5, 7.
            uids.Sort();
            return uids;
        }
        /// <summary>
        /// Returns one int per point of _type, with the list index as the address. A failed read
        /// gives 0 for that point, so Count equals the database size, which RTUInfoForm and
        /// RTUInfoHandler use as the point count. An unknown unit ID gives an empty list.
        /// </summary>
        public ArrayList GetDataValues(int _uid, GeneralDef.DataType _type)
        {
            ArrayList valueArr = new ArrayList();
            if (!rtuList.Contains(_uid))
                return valueArr;
            Guid uid = (Guid)rtuList[_uid];
            // Currently this is a slow way of accessing all the data values
            // A more efficient way of doing the process is to move all the values from mbslite level
            // to the ARTS level, and add a new function in Modbuslite to move only the values
            int dbSize = 0;
            rtuLink.GetDatabaseSize(uid, _type, out dbSize);
            for (int i = 0; i < dbSize; i++)
            {
                int val;
                if (!rtuLink.ReadData(uid, _type, i, out val))
                    val = 0;
                valueArr.Add(val);
            }
            return valueArr;
        }
        public ArrayList GetCOS(int _uid, GeneralDef.DataType _type, StsParamType _stsType)
        {
            ArrayList valueArr = new ArrayList();
            if (!rtuList.Contains(_uid))
                return valueArr;
            // The Guid is used only for the database size; ReadPointChangeNo takes the unit ID.
            Guid uid = (Guid)rtuList[_uid];
            int dbSize = 0;
            rtuLink.GetDatabaseSize(uid, _type, out dbSize);
            for (int i = 0; i < dbSize; i++)
            {
                uint cos;
                bool rollover;
                DateTime stTime;
                advAppLink.ReadPointChangeNo(_uid, _type, i, out cos, out rollover, out stTime);
                // Each point adds one boxed value of the kind _stsType picks, so 3 coils with CoS
                // give a list of three uint counts.
                switch (_stsType)
                {
                    case StsParamType.CoS:
                        valueArr.Add(cos);
                        break;
                    case StsParamType.Rollover:
                        valueArr.Add(rollover);
                        break;
                    case StsParamType.StartTime:
                        valueArr.Add(stTime);
                        break;
                }
            }
            return valueArr;
        }
        public void ResetRTUCOS(int _uid)
        {
            // Unlike the lookups, this passes the unit ID straight to the library without checking
            // rtuList.
            advAppLink.ClearPointChangeNoAll(_uid);
        }
        public ArrayList GetSOE(int _uid, GeneralDef.DataType _type, int _address)
        {
            ArrayList ret = new ArrayList();
            if (!rtuList.Contains(_uid))
                return ret;
            // For a known unit ID, the returned list is whatever ReadPointSOE hands back in its
            // out argument.
            advAppLink.ReadPointSOE(_uid, _type, _address, out ret);
            return ret;
        }
        public void AssignDebugDelegate(int _uid, GeneralDef.DebugMessageHandler d, out Guid dbgKey)
        {
            // The returned dbgKey is the handle RemoveDebugDelegate needs to unregister this
            // handler.
            advAppLink.RegisterDbgMagHndlr(_uid, d, out dbgKey);
        }
        public void RemoveDebugDelegate(int _uid, Guid dbgKey)
        {
            advAppLink.RemoveDbgMagHndlr(_uid, dbgKey);
        }
        public void SetValue(int _uid, GeneralDef.DataType _dataType, int _index, int _value)
        {
            try
            {
                // A missing unit ID makes the indexer return null, and unboxing null to Guid
                // throws; the empty catch turns that, and any library exception, into a silent
                // no-op.
                Guid uid = (Guid)rtuList[_uid];
                rtuLink.WriteData(uid, _dataType, _index, _value);
            }
            catch
            {
            }
        }
        public void GetValue(int _uid, GeneralDef.DataType _dataType, int _index, out int _value)
        {
            // Same lookup as SetValue; for a missing unit ID the caller gets this 0.
            _value = 0;
            try
            {
                Guid uid = (Guid)rtuList[_uid];
                rtuLink.ReadData(uid, _dataType, _index, out _value);
            }
            catch
            {
            }
        }
        public void GetLinkInfo(out ArrayList channelList)
        {
            // Passes the library's channel list through unchanged.
            advAppLink.BrowseChannels(out channelList);
        }

    }
}
