/*
 * Implements IRTULink by forwarding each call to the shared RTUManager.gRef, which must be set
 * first; if it is null, the resulting NullReferenceException is not caught here. Each method
 * catches only ExceptionHandler, calls its Handle method and reports failure as false, or as 0 for
 * the two size queries. Any other exception type reaches the caller. Out parameters are assigned
 * before the call so they hold a value on the failure path. The two group methods copy the
 * caller's elements into plain lists, let the manager fill a per-element result list, and return a
 * copy of that list only on success.
 */
using System;
using System.Collections;
using ARTS_MODIntf;


namespace ARTS_Modbus
{
    public class RTULink:IRTULink
    {

        /// <summary>
        /// Adds an RTU known only by its unit ID. On success, _rtuKey is the key that every other
        /// method here takes.
        /// </summary>
        public bool Ctreate(int _unitID, out Guid _rtuKey)
        {
            // Assigned here because the catch path returns without the manager having set it, and
            // an out parameter must be definitely assigned before returning.
            _rtuKey = new Guid();

            try
            {
                // The manager's bool result is returned unchanged. The catch below turns only
                // ExceptionHandler into false.
                return RTUManager.gRef.AddRTU(_unitID, out _rtuKey);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }
        }

        /// <summary>
        /// Works like the shorter overload but passes the four per-type counts through unchanged,
        /// in the order given.
        /// </summary>
        public bool Ctreate(int _unitID, int _diNo, int _coilNo, int _irNo, int _hrNo, out Guid _rtuKey)
        {
            _rtuKey = new Guid();

            try
            {
                return RTUManager.gRef.AddRTU(_unitID, _diNo, _coilNo, _irNo, _hrNo, out _rtuKey);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }
        }

        public bool Enable(Guid _rtuKey, bool _enDis)
        {

            try
            {
                return RTUManager.gRef.Enable(_rtuKey, _enDis);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }
        }


        /// <summary>
        /// _enDis stays false when ExceptionHandler is caught, so read it only after a true return.
        /// </summary>
        public bool GetRTUEnableStatus(Guid _rtuKey, out bool _enDis)
        {
            _enDis = false;
            try
            {
                return RTUManager.gRef.GetRTUEnableStatus(_rtuKey, out _enDis);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }
        }

 

        public bool Destroy(Guid _rtuKey)
        {
            try
            {
                return RTUManager.gRef.RemoveRTU(_rtuKey);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }

        }

        public bool RTUExist(Guid _rtuKey)
        {
            try
            {
                return RTUManager.gRef.RTUExist(_rtuKey);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }
        }

        /// <summary>
        /// On the catch path the caller gets type None, address 0 and value 0 with false. The
        /// timeout is passed to the manager unchanged.
        /// </summary>
        public bool PopEvent(Guid _rtuKey, out ARTS_MODIntf.GeneralDef.DataType _type, out int _address, out int _value, TimeSpan timeout)
        {


            _type = GeneralDef.DataType.None;
            _address = 0;
            _value = 0;

            try
            {
                return RTUManager.gRef.PopEvent(_rtuKey, out _type, out _address, out _value, timeout);
            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }
        }


        /// <summary>
        /// _value is 0 only when the manager throws. A false return from the manager leaves
        /// whatever value the manager assigned.
        /// </summary>
        public bool ReadData(Guid _rtuKey, ARTS_MODIntf.GeneralDef.DataType _dataType, int _address, out int _value)
        {
            _value = 0;
            try
            {
                return RTUManager.gRef.ReadData(_rtuKey, _dataType, _address, out _value);
            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }

        }


        public bool WriteData(Guid _rtuKey, ARTS_MODIntf.GeneralDef.DataType _dataType, int _address, int _value)
        {
            try
            {
                return RTUManager.gRef.WriteData(_rtuKey, _dataType, _address, _value);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }
        }

        
        public bool WriteGroupData(Guid _rtuKey, GeneralDef.ElementGroup _dataGroup, out GeneralDef.ResultGroup _result)
        {
            _result = null;
            try
            {
                // resultList holds one false per element, in the same order as dataList, before
                // the manager sees it. An empty group passes two empty lists.
                ArrayList resultList = new ArrayList();
                ArrayList dataList = new ArrayList();

                for (int i = 0; i < _dataGroup.list.Count; i++)
                {
                    // An element of any other type makes this cast throw InvalidCastException,
                    // which the ExceptionHandler catch does not handle.
                    GeneralDef.WriteElement writeElement = (GeneralDef.WriteElement)_dataGroup.list[i];
                    dataList.Add(writeElement);
                    resultList.Add(false);
                }

                if (RTUManager.gRef.WriteGroupData(_rtuKey, dataList, resultList))
                {
                    _result = new GeneralDef.ResultGroup();
                    // ArrayList.Clone makes a shallow copy, so the caller gets its own list of
                    // results. On any false return, _result stays null.
                    _result.list = (ArrayList)resultList.Clone();
                    return true;
                }
                else
                    return false;
            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }
        }

        public bool SetEventStatus(Guid _rtuKey, ARTS_MODIntf.GeneralDef.DataType _dataType, int _address, GeneralDef.EventType _eventStatus)
        {


            try
            {
                return RTUManager.gRef.SetEventStatus(_rtuKey, _dataType, _address, _eventStatus);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }


        }

        /// <summary>
        /// Follows the same pattern as WriteGroupData, but casts each element to EventStatusElement
        /// and calls the manager's group event-status method.
        /// </summary>
        public bool SetGroupEventStatus(Guid _rtuKey, GeneralDef.ElementGroup _eventStatusGroup, out GeneralDef.ResultGroup _result)
        {
            _result = null;
            try
            {
                ArrayList resultList = new ArrayList();
                ArrayList eventStatusList = new ArrayList();

                for (int i = 0; i < _eventStatusGroup.list.Count; i++)
                {
                    GeneralDef.EventStatusElement eventStatus = (GeneralDef.EventStatusElement)_eventStatusGroup.list[i];
                    eventStatusList.Add(eventStatus);
                    resultList.Add(false);
                }

                if (RTUManager.gRef.SetGroupEventStatus(_rtuKey, eventStatusList, resultList))
                {
                    _result = new GeneralDef.ResultGroup();
                    _result.list = (ArrayList)resultList.Clone();
                    return true;
                }
                else
                    return false;
            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }
        }

        public bool CreateFile(Guid _rtuKey, int _fileID)
        {

            try
            {
                return RTUManager.gRef.CreateFile(_rtuKey, _fileID);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }
        }

        /// <summary>
        /// _recordValue is 0 if ExceptionHandler is caught; the record number is passed through
        /// unchanged.
        /// </summary>
        public bool ReadRecord(Guid _rtuKey, int _fileID, int _recordNo, out int _recordValue)
        {
            _recordValue = 0;

            try
            {
                return RTUManager.gRef.ReadRecord(_rtuKey, _fileID, _recordNo, out _recordValue);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }

        }

        public bool WriteRecord(Guid _rtuKey, int _fileID, int _recordNo, int _recordValue)
        {

            try
            {
                return RTUManager.gRef.WriteRecord(_rtuKey, _fileID, _recordNo, _recordValue);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }

        }

        public bool VerifyFileID(Guid _rtuKey, int _fileID)
        {
            try
            {
                return RTUManager.gRef.VerifyFileID(_rtuKey, _fileID);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }
        }

        /// <summary>
        /// Returns 0 on ExceptionHandler, so a file size of 0 cannot by itself be told apart from a
        /// failure.
        /// </summary>
        public int GetFileSize(Guid _rtuKey, int _fileID)
        {
            try
            {
                return RTUManager.gRef.GetFileSize(_rtuKey, _fileID);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return 0;
            }
        }

        public bool PushFifo(Guid _rtuKey, int _regValue)
        {
            try
            {
                return RTUManager.gRef.PushFifo(_rtuKey, _regValue);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }
        }

        /// <summary>
        /// _refPointer goes to the manager unchanged, and _regValue is 0 on the failure path.
        /// </summary>
        public bool PopFifo(Guid _rtuKey, int _refPointer, out int _regValue)
        {
            _regValue = 0;
            try
            {
                return RTUManager.gRef.PopFifo(_rtuKey, _refPointer,out _regValue);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }
        }

        /// <summary>
        /// Like GetFileSize, 0 is both the failure result and a possible real FIFO size.
        /// </summary>
        public int GetFifoSize(Guid _rtuKey)
        {
            try
            {
                return RTUManager.gRef.GetFifoSize(_rtuKey);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return 0;
            }
        }

        public bool UpdateObjDesc(Guid _rtuKey, int _objID, string _objDesc)
        {
            try
            {
                return RTUManager.gRef.UpdateObjDesc(_rtuKey, _objID, _objDesc);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }
        }

        public bool EnablePrivateObject(Guid _rtuKey, bool _enDis)
        {
            try
            {
                return RTUManager.gRef.EnablePrivateObject(_rtuKey, _enDis);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }
        }

        public bool SetDatabaseSize(Guid _rtuKey, GeneralDef.DataType _dataType, int _size)
        {
            try
            {
                return RTUManager.gRef.SetDatabaseSize(_rtuKey, _dataType, _size);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }


        }
        /// <summary>
        /// _size is 0 whenever the call fails, so check the bool before using it.
        /// </summary>
        public bool GetDatabaseSize(Guid _rtuKey, GeneralDef.DataType _dataType, out int _size)
        {
            _size = 0;
            try
            {
                return RTUManager.gRef.GetDatabaseSize(_rtuKey, _dataType, out _size);

            }
            catch (ExceptionHandler e)
            {
                e.Handle();
                return false;
            }

        }

    }


}
