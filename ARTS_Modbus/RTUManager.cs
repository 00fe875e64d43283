/*
 * Keeps the registry of RTUs, keyed by unit ID and capped by a licence count, and is the entry
 * point for outside control of them. Most public methods take an RTU's GUID key, find its unit ID
 * by a linear scan (FindUnitID), fetch the RTU (GetRTU) and then its Database (GetDB), and forward
 * the call. Any failed step returns false or a sentinel. Point change counters, blocking, SOE
 * reads and debug handlers take the unit ID directly instead. The constructor publishes the
 * instance in the static gRef and needs Lisencing.gRef to exist already.
 */
using System;
using System.Collections;

using ARTS_MODIntf;
using DataType = ARTS_MODIntf.GeneralDef.DataType;
using EventType = ARTS_MODIntf.GeneralDef.EventType;
using EventElement = ARTS_MODIntf.GeneralDef.EventElement;
using WriteElement = ARTS_MODIntf.GeneralDef.WriteElement;
using EventStatusElement = ARTS_MODIntf.GeneralDef.EventStatusElement;
using DebugMessageHandler = ARTS_MODIntf.GeneralDef.DebugMessageHandler;

namespace ARTS_Modbus
{
    //RTU manager 
    public class RTUManager
    {
        /// <summary>
        /// Set by each constructor call. GetDB, GetDBbyUID, UpdateObjDesc and EnablePrivateObject
        /// look up RTUs through gRef, so they use the table of the most recently built manager.
        /// </summary>
        public static RTUManager gRef;
        /// <summary>
        /// Maps unit ID (int) to RTU, so each unit ID can belong to only one RTU.
        /// </summary>
        private Hashtable rtuArr;
        /// <summary>
        /// Lowering this below the current count removes no RTU; it only makes AddRTU fail.
        /// </summary>
        private int     maxRTUNo;
 
        public RTUManager()
        {
           //make rtu store thread safe
           rtuArr = SynchHashTable.Create();
           gRef = this;
           //Get from licence
           maxRTUNo = Lisencing.gRef.GetNoofRTUs();
        }

        public void SetMaxRTUNo(int _maxRTUNo)
        {
           maxRTUNo = _maxRTUNo;
        }

        /// <summary>
        /// The capacity check comes before the duplicate check. For example, with a limit of 2 and
        /// units 1 and 5 present, adding unit 7 fails even though 7 is free. On any failure _rtuKey
        /// stays Guid.Empty.
        /// </summary>
        public bool AddRTU(int _unitID, out Guid _rtuKey)
        {
           _rtuKey = Guid.Empty;
           if (rtuArr.Count >= maxRTUNo)
              return false;
           if (rtuArr.Contains(_unitID))
              return false;
           //create new RTU
           RTU newRTU = new RTU(_unitID);
           _rtuKey    = newRTU.GetRTUKey();
           rtuArr.Add(_unitID, newRTU);
           return true;
        }

        /// <summary>
        /// Same rules as the other overload, but the four point-table sizes are passed to the new
        /// RTU's Database.
        /// </summary>
        public bool AddRTU(int _unitID, int _diNo, int _coilNo, int _irNo, int _hrNo, out Guid _rtuKey)
        {
           _rtuKey = Guid.Empty;
           if (rtuArr.Count >= maxRTUNo)
              return false;
           if (rtuArr.Contains(_unitID))
              return false;
           //create new RTU
           RTU newRTU = new RTU(_unitID, _diNo, _coilNo, _irNo, _hrNo);
           _rtuKey    = newRTU.GetRTUKey();
           rtuArr.Add(_unitID, newRTU);
           return true;
        }

        /// <summary>
        /// Resolves the key to a unit ID, then to the RTU. Disabling makes that RTU drop new
        /// events; it does not stop it from serving requests.
        /// </summary>
        public bool Enable(Guid _rtuKey, bool _enDis)
        {
           RTU rtu;
           int unitID;

           if (!FindUnitID(_rtuKey, out unitID))
              return false;
           if (!GetRTU(unitID, out rtu))
              return false;
           rtu.Enable(_enDis);
           return true;
        }

        public bool GetRTUEnableStatus(Guid _rtuKey, out bool _enDis)
        {
           _enDis = false;
           RTU rtu;
           int unitID;

           if (!FindUnitID(_rtuKey, out unitID))
              return false;

           if (!GetRTU(unitID, out rtu))
              return false;
           _enDis = rtu.GetEnable();
           return true;
        }

        /// <summary>
        /// Scans a snapshot of the keys, because removing from the Hashtable while enumerating its
        /// live Keys collection would throw. It stops at the first RTU whose key matches.
        /// </summary>
        public bool RemoveRTU(Guid _rtuKey)
        {
            ArrayList unitPool = new ArrayList(rtuArr.Keys);
            for (int i = 0; i < unitPool.Count; i++)
            { 
               int unitID = (int)unitPool[i];
               RTU rtu = (RTU)rtuArr[unitID];
               if (_rtuKey == rtu.GetRTUKey())
               {
                   rtuArr.Remove(unitID);
                   return true;
               }
            }
            return false;
        }

        /// <summary>
        /// Linear scan over all RTUs, so the cost grows with their number.
        /// </summary>
        public bool RTUExist(Guid _rtuKey)
        {
            ArrayList unitPool = new ArrayList(rtuArr.Keys);
            for (int i = 0; i < unitPool.Count; i++)
            { 
               int unitID = (int)unitPool[i];
               RTU rtu = (RTU)rtuArr[unitID];
               if (_rtuKey == rtu.GetRTUKey())
                   return true;
            }
            return false;
        }

        /// <summary>
        /// Blocks up to _timeout for an event; returns false on timeout, unknown key, or when the
        /// queue was emptied between the wait and the dequeue. Outputs stay Coil/0/0 on failure.
        /// </summary>
        public bool PopEvent(Guid _rtuKey, out DataType _type, out int _address, out int _value, TimeSpan _timeout)
        {
           _type     = DataType.Coil;
           _address  = 0;
           _value    = 0;
           RTU rtu;
           int unitID;

           if (!FindUnitID(_rtuKey, out unitID))
              return false;
           if (!GetRTU(unitID, out rtu))
              return false;

           EventElement eventInfo;
           // The wait returns at once if the queue already holds events. Otherwise it blocks until
           // an event is queued or the timeout passes.
           if (rtu.WaitonEventQueue(_timeout))
               if (rtu.DeQueueEvent(out eventInfo))
               {
                  _type     = eventInfo.dataType;
                  _address  = eventInfo.address;
                  _value    = eventInfo.value;
                  return true;
               }
           return false;
        }

        public bool ReadData(Guid _rtuKey, DataType _dataType, int _address, out int _value)
        {
           _value     = 0;
           Database db;
           if (!GetDB(_rtuKey, out db))
               return false;
           return db.ReadData(_dataType, _address, out _value);
        }

        public bool WriteData(Guid  _rtuKey, DataType _dataType, int _address, int _value)
        {
           Database db;
           if (!GetDB(_rtuKey, out db))
               return false;
           return db.WriteData(_dataType, _address, _value);
        }

        /// <summary>
        /// _result is filled by index, so it must already hold at least _dataGroup.Count entries,
        /// or the indexer throws. The return value only says the key was found, so it is true even
        /// if every write failed, and each write's outcome is in _result. An unknown key returns
        /// false and leaves _result untouched.
        /// </summary>
        public bool WriteGroupData(Guid _rtuKey, ArrayList _dataGroup, ArrayList _result)
        {
           Database db;
           if (!GetDB(_rtuKey, out db))
               return false;
           for (int i = 0; i < _dataGroup.Count; i++)
           { 
               WriteElement dataElement = (WriteElement)_dataGroup[i];
               if (db.WriteData(dataElement.dataType, dataElement.address, dataElement.value))
                   _result[i] = true;
               else
                   _result[i] = false;
           }
           return true;
        }

        public bool SetEventStatus(Guid _rtuKey, DataType _dataType, int _address, EventType _eventStatus)
        {
           Database db;
           if (!GetDB(_rtuKey, out db))
               return false;
           return db.SetEventStatus(_dataType, _address, _eventStatus);
        }

        /// <summary>
        /// Same contract as WriteGroupData: _result must be pre-sized, per-item outcomes go there,
        /// and true only means the key was found.
        /// </summary>
        public bool SetGroupEventStatus(Guid _rtuKey, ArrayList _eventStatusGroup, ArrayList _result)
        {
           Database db;
           if (!GetDB(_rtuKey, out db))
               return false;
           for (int i = 0; i < _eventStatusGroup.Count; i++)
           { 
               EventStatusElement eventElement = (EventStatusElement)_eventStatusGroup[i];
               if (db.SetEventStatus(eventElement.dataType, eventElement.address, eventElement.eventType))
                   _result[i] = true;
               else
                   _result[i] = false;
           }
           return true;
        }

        public bool CreateFile(Guid _rtuKey, int _fileID)
        {
           Database db;
           if (!GetDB(_rtuKey, out db))
               return false;
           return db.CreateFile(_fileID);
        }

        public bool ReadRecord(Guid _rtuKey, int _fileID, int _recordNo, out int _recordValue)
        {
           _recordValue = 0;
           Database db;
           if (!GetDB(_rtuKey, out db))
               return false;
           return db.ReadRecord(_fileID, _recordNo, out _recordValue);
        }

        public bool WriteRecord(Guid _rtuKey, int _fileID, int _recordNo, int _recordValue)
        {
           Database db;
           if (!GetDB(_rtuKey, out db))
               return false;
           return db.WriteRecord(_fileID, _recordNo, _recordValue);
        }

        public bool VerifyFileID(Guid _rtuKey, int _fileID)
        {
           Database db;
           if (!GetDB(_rtuKey, out db))
               return false;
           return db.VerifyFileID(_fileID);
        }

        /// <summary>
        /// Returns -1 for an unknown key, which keeps it apart from any size the database reports.
        /// </summary>
        public int GetFileSize(Guid _rtuKey, int _fileID)
        {
           Database db;
           if (!GetDB(_rtuKey, out db))
               return -1;
           return db.GetFileSize(_fileID);
        }

        public bool PushFifo(Guid _rtuKey, int _regValue)
        {
           Database db;
           if (!GetDB(_rtuKey, out db))
               return false;
           return db.PushFifo(_regValue);
        }

        public bool PopFifo(Guid _rtuKey, int _refPointer, out int _regValue)
        {
           _regValue = 0;
           Database db;
           if (!GetDB(_rtuKey, out db))
               return false;
           return db.PopFifo(_refPointer, out _regValue);
        }

        /// <summary>
        /// Returns 0 for an unknown key, the same as an empty FIFO, so callers cannot tell the two
        /// apart from this value.
        /// </summary>
        public int GetFifoSize(Guid _rtuKey)
        {
           Database db;
           if (!GetDB(_rtuKey, out db))
               return 0;
           return db.GetFifoSize();
        }


        /// <summary>
        /// Linear scan over a snapshot of the unit IDs, comparing each RTU's key. _unitID stays -1
        /// when no RTU matches.
        /// </summary>
        public bool FindUnitID(Guid _rtuKey, out int _unitID)
        {
           _unitID = -1;
           ArrayList unitPool = new ArrayList(rtuArr.Keys);
           for (int i = 0; i < unitPool.Count; i++)
           { 
               int unitID = (int)unitPool[i];
               RTU rtu = (RTU)rtuArr[unitID];
               if (_rtuKey == rtu.GetRTUKey())
               {
                   _unitID = unitID;
                   return true;
               }
           }
           return false;
        }

        /// <summary>
        /// Direct hash lookup by unit ID; _rtu stays null when it is absent.
        /// </summary>
        public bool GetRTU(int _unitID, out RTU _rtu)
        {
           _rtu = null;
           if (!rtuArr.Contains(_unitID))
               return false;
           _rtu = (RTU)rtuArr[_unitID];
           return true;
        }

        public bool GetDB(Guid _rtuKey, out Database _db)
        {
           _db = null;
           int unitID;
           RTU rtu;

           if (!FindUnitID(_rtuKey, out unitID))
              return false;
           if (!gRef.GetRTU(unitID, out rtu))
              return false;
           _db = rtu.GetDatabase();
           return true;
        }

        public bool GetDBbyUID(int _unitID, out Database _db)
        {
           _db = null;
           RTU rtu;
           if (!gRef.GetRTU(_unitID, out rtu))
              return false;
           _db = rtu.GetDatabase();
           return true;
        }

        /// <summary>
        /// Resolves by unit ID, not by key. The database decides whether the type and address are
        /// valid.
        /// </summary>
        public bool GetDBElement(int _unitID, DataType _type, int _address, out DatabaseElement _dbElement)
        {
           _dbElement = null;
           Database db;

           if (!GetDBbyUID(_unitID, out db))
              return false;
           return db.GetDBElement(_type, _address, out _dbElement);
        }

        public bool UpdateObjDesc(Guid _rtuKey, int _objID, string _objDesc)
        {
           int unitID;
           RTU rtu;

           if (!FindUnitID(_rtuKey, out unitID))
              return false;
           if (!gRef.GetRTU(unitID, out rtu))
              return false;
           return rtu.UpdateObjDesc(_objID, _objDesc);
        }

        public bool EnablePrivateObject(Guid _rtuKey, bool _enDis)
        {
           int unitID;
           RTU rtu;

           if (!FindUnitID(_rtuKey, out unitID))
              return false;
           if (!gRef.GetRTU(unitID, out rtu))
              return false;
            rtu.EnablePrivateObject(_enDis);
            return true;
        }

        public bool SetDatabaseSize(Guid _rtuKey, DataType _dataType, int _size)
        {
           Database db;
           if (!GetDB(_rtuKey, out db))
               return false;
           return db.SetDatabaseSize(_dataType, _size);
        }

        public bool GetDatabaseSize(Guid _rtuKey, DataType _dataType, out int _size)
        {
           _size = 0;
           Database db;
           if (!GetDB(_rtuKey, out db))
               return false;
           return db.GetDatabaseSize(_dataType, out _size);
        }

        public bool ReadPointChangeNo(int _unitID, DataType _type, int _address,
                                                                           out uint _changeNo,
                                                                           out bool _rollOver,
                                                                           out DateTime _startTime)
        {
           _changeNo   = 0;
           _rollOver   = false;
           // On failure the caller gets 0, false and the current time, not a stored start time.
           _startTime  = DateTime.Now;

           DatabaseElement dbElement;
           if (!GetDBElement(_unitID, _type, _address, out dbElement))
               return false;
           dbElement.GetCOS(out _changeNo, out _startTime, out _rollOver);
           return true;
        }

        public bool ClearPointChangeNo(int _unitID, DataType _type, int _address)
        {
           DatabaseElement dbElement;
           if (!GetDBElement(_unitID, _type, _address, out dbElement))
               return false;
            dbElement.InitCOS();
            return true;
        }

        /// <summary>
        /// Clears the change counters at addresses 0 to size-1 in order. If an element cannot be
        /// fetched it returns false at once, and the addresses before it stay cleared.
        /// </summary>
        public bool ClearPointChangeNobyType(int _unitID, DataType _type)
        {
            Database db;
            int dbSz;
            if (!GetDBbyUID(_unitID, out db))
                return false;
            if (!db.GetDatabaseSize(_type, out dbSz))
                return false;
            for (int i = 0; i < dbSz; i++)
            {
                DatabaseElement dbElement;
                if (!db.GetDBElement(_type, i, out dbElement))
                    return false;
                dbElement.InitCOS();
            }
            return true;
        }

        /// <summary>
        /// Clears discrete inputs, coils, input registers and then holding registers. The first
        /// failing type stops the rest and leaves the earlier types cleared.
        /// </summary>
        public bool ClearPointChangeNoAll(int _unitID)
        {
            if (!ClearPointChangeNobyType(_unitID, DataType.DiscreteInput))
                return false;
            if (!ClearPointChangeNobyType(_unitID, DataType.Coil))
                return false;
            if (!ClearPointChangeNobyType(_unitID, DataType.InputRegister))
                return false;
            if (!ClearPointChangeNobyType(_unitID, DataType.HoldingRegister))
                return false;
            return true;
        }

        public bool ClearPointChangeNoGlobal()
        {
            // Works on a snapshot of the unit IDs, and the first unit that fails ends the loop,
            // leaving the units before it cleared.
            ArrayList unitPool = new ArrayList(rtuArr.Keys);
            foreach (int unitID in unitPool)
                    if (!ClearPointChangeNoAll(unitID))
                        return false;
           return true;
        }

        /// <summary>
        /// Reports the per-function-code request counter kept by the RTU, which Request updates for
        /// each supported code it receives.
        /// </summary>
        public bool ReadFCMsgNo(int _unitID, int _fc, out uint _msgNo, out bool _rollOver, out DateTime _startTime)
        {
           _msgNo          = 0;
           _rollOver       = false;
           _startTime      = DateTime.Now;

            RTU rtu;
            if (!GetRTU(_unitID, out rtu))
                return false;
           if (!rtu.GetFCCOSInfo(_fc, out _msgNo, out _startTime, out _rollOver))
                return false;
           return true;
        }

        public bool ClearFCMsgNo(int _unitID, int _fc)
        {
            RTU rtu;
            if (!GetRTU(_unitID, out rtu))
                return false;
           return rtu.ClearFCCOS(_fc);
        }

        public bool ClearFCMsgNoAll(int _unitID)
        {
            RTU rtu;
            if (!GetRTU(_unitID, out rtu))
                return false;
            return rtu.ClearFCCOSAll();
        }

        public bool ClearFCMsgNoGlobal()
        {
            // Same snapshot and stop-on-first-failure pattern as ClearPointChangeNoGlobal, applied
            // to the per-function-code counters.
            ArrayList unitPool = new ArrayList(rtuArr.Keys);
            foreach (int unitID in unitPool)
               if (!ClearFCMsgNoAll(unitID))
                   return false;
           return true;
        }

        public bool BlockPoint(int _unitID, DataType _type, int _address, bool _blockStatus)
        {
            DatabaseElement dbElement;
            if (!GetDBElement(_unitID, _type, _address, out dbElement))
                return false;
            // The status goes to the point's write tag, which DatabaseElement.Write checks before
            // accepting a value.
            dbElement.SetTag(_blockStatus);
            return true;
        }

       public bool ReadBlockStatus(int _unitID, DataType _type, int _address, out bool _blockStatus, out DateTime _blockTime)
        {
           _blockStatus    = false;
           // On failure the caller gets false and the current time.
           _blockTime      = DateTime.Now;

           DatabaseElement dbElement;
           if (!GetDBElement(_unitID, _type, _address, out dbElement))
               return false;
           dbElement.GetTagInfo(out _blockStatus, out _blockTime);
           return true;
        }


        public bool BrowseChannels(out ArrayList _channelsList)
        {
           _channelsList = null;
           // Delegates entirely to ConnectionManager.gRef. _channelsList stays null unless that
           // call sets it.
           return ConnectionManager.gRef.GetChannelInfo(out _channelsList);
        }

        public bool ReadPointSOE(int _unitID, DataType _type, int _address, out ArrayList _pointSOE)
        {
           _pointSOE = null;
           DatabaseElement dbElement;
           if (!GetDBElement(_unitID, _type, _address, out dbElement))
               return false;
           // Returns the point's history as recorded by DatabaseElement.UpdateSOE on each real
           // value change.
           dbElement.ReadSOE(out _pointSOE);
           return true;
        }

        public bool ReadFCSOE(int _unitID, int _fc, out ArrayList _fcSOE)
        {
           _fcSOE = null;
           RTU rtu;
           if (!GetRTU(_unitID, out rtu))
               return false;
           return rtu.ReadFCSOE(_fc, out _fcSOE);
        }

        public bool RegisterDbgMagHndlr(int _unitID, DebugMessageHandler  _dbgHandler, out Guid _handlerKey)
        {
           // The key stays Guid.Empty when the unit ID is unknown.
           _handlerKey = Guid.Empty;
           RTU rtu;
           if (!GetRTU(_unitID, out rtu))
               return false;
           return rtu.RegisterDbgMagHndlr(_dbgHandler, out _handlerKey);
        }

        public bool RemoveDbgMagHndlr(int _unitID, Guid _handlerKey)
        {
           RTU rtu;
           if (!GetRTU(_unitID, out rtu))
               return false;
           return rtu.RemoveDbgMagHndlr(_handlerKey);
        }

    }
}
