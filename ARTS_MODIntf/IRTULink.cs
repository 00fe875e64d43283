/*
 * Defines the WCF service contract a client uses to create an RTU instance on the service and
 * obtain its Guid key. That key is then passed to every other operation until Destroy. These
 * operations cover register reads and writes, events, files, the FIFO, object descriptions and
 * table sizes.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description; 

namespace ARTS_MODIntf
{
    /// <summary>
    /// Operation names must be unique in a service contract, so the sized Ctreate overload has
    /// its own operation Name.
    /// </summary>
    [ServiceContract]
    public interface IRTULink
    {
        #region Basic Setup Command
        [OperationContract]
        bool Ctreate(int _unitID, out Guid _rtuKey);
        
        /// <summary>
        /// This overload also sets the sizes of the discrete input, coil, input register and
        /// holding register tables.
        /// </summary>
        [OperationContract(Name = "CtreateSized")]
        bool Ctreate(
            int _unitID, 
            int _diNo,
            int _coilNo,
            int _irNo,
            int _hrNo,
            out Guid _rtuKey);
        
        /// <summary>
        /// Enable takes _enDis as the new state, and GetRTUEnableStatus reads it back.
        /// </summary>
        [OperationContract]
        bool Enable(Guid _rtuKey, bool _enDis);
        
        [OperationContract]
        bool GetRTUEnableStatus(Guid _rtuKey, out bool _enDis);

        [OperationContract]
        bool Destroy(Guid _rtuKey);
        #endregion

        #region Basic REad/Write+ SOE Command
        [OperationContract]
        bool RTUExist(Guid _rtuKey);

        [OperationContract]
        bool PopEvent(Guid _rtuKey, out GeneralDef.DataType _type, out int _address, out int _value, TimeSpan _timeout);

        [OperationContract]
        bool ReadData(
            Guid _rtuKey,
            GeneralDef.DataType _dataType, 
            int _address,
            out int _value);


        [OperationContract]
        bool WriteData(
            Guid _rtuKey,
            GeneralDef.DataType _dataType,
            int _address,
            int _value);

        /// <summary>
        /// Items in _dataGroup are WriteElement structs, and the bool outcomes come back in _result
        /// as a ResultGroup.
        /// </summary>
        [OperationContract]
        bool WriteGroupData(
            Guid _rtuKey, 
            GeneralDef.ElementGroup _dataGroup, 
            out GeneralDef.ResultGroup _result);

        [OperationContract]
        bool SetEventStatus(
            Guid _rtuKey,
            GeneralDef.DataType _dataType, 
            int _address, 
            GeneralDef.EventType _eventStatus);

        /// <summary>
        /// Follows the same group pattern as WriteGroupData, with EventStatusElement items choosing
        /// the EventType per point.
        /// </summary>
        [OperationContract]
        bool SetGroupEventStatus(
            Guid _rtuKey,
            GeneralDef.ElementGroup _eventStatusGroup,
            out GeneralDef.ResultGroup _result);
        #endregion

        #region File Command
        [OperationContract]
        bool CreateFile(Guid _rtuKey, int _fileID);

        [OperationContract]
        bool ReadRecord(Guid _rtuKey, int _fileID, int _recordNo, out int _recordValue);

        [OperationContract]
        bool WriteRecord(Guid _rtuKey, int _fileID, int _recordNo, int _recordValue);

        [OperationContract]
        bool VerifyFileID(Guid _rtuKey, int _fileID);

        /// <summary>
        /// Unlike most operations, file size and FIFO size come back as the return value rather
        /// than as a bool plus an out parameter.
        /// </summary>
        [OperationContract]
        int GetFileSize(Guid _rtuKey, int _fileID);
        #endregion

        #region FIFO Command

        [OperationContract]
        bool PushFifo(Guid _rtuKey, int _regValue);

        [OperationContract]
        bool PopFifo(Guid _rtuKey, int _refPointer, out int _regValue);

        [OperationContract]
        int GetFifoSize(Guid _rtuKey);

        #endregion

        #region Pointer Command 
        [OperationContract]
        bool UpdateObjDesc(Guid _rtuKey, 
            int _objID,
            string _objDesc);

        #endregion

        #region Advanced Command
        [OperationContract]
        bool EnablePrivateObject(Guid _rtuKey, bool _enDis);

        /// <summary>
        /// Sets the size of a single DataType table, the counterpart of the four sizes given to
        /// CtreateSized.
        /// </summary>
        [OperationContract]
        bool SetDatabaseSize(Guid _rtuKey, GeneralDef.DataType _dataType, int _size);

        [OperationContract]
        bool GetDatabaseSize(Guid _rtuKey, GeneralDef.DataType _dataType, out int _size);
        #endregion

    }
}
