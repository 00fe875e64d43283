/*
 * Declares the advanced operations on an RTU unit, each returning a bool and giving its data
 * through out parameters. It covers point change and function-code message counters with rollover
 * and start time, point blocking, channel browsing, SOE reads and debug-handler registration.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description; 
using System.Collections;

namespace ARTS_MODIntf
{
    public interface IAdvAppLink
    {
        #region PointChangeNo
        bool ReadPointChangeNo(
            int _unitID,
            GeneralDef.DataType _type,
            int _address, 
            out uint _changeNo, 
            out bool _rollOver,
            out DateTime _startTime);
        /// <summary>
        /// Clearing narrows from one point, to one data type, to all points of a unit, to every
        /// unit globally.
        /// </summary>
        bool ClearPointChangeNo(
            int _unitID,
            GeneralDef.DataType _type,
            int _address);
        
        bool ClearPointChangeNobyType(
            int _unitID,
            GeneralDef.DataType _type);

        bool ClearPointChangeNoAll(
            int _unitID);

        bool ClearPointChangeNoGlobal();


        #endregion

        #region FC_MsgNo
        /// <summary>
        /// Counts are kept per function code, and _rollOver and _startTime come back alongside the
        /// count.
        /// </summary>
        bool ReadFCMsgNo(
            int _unitID,
            int _fc, 
            out uint _msgNo, 
            out bool _rollOver,
            out DateTime _startTime);
        bool ClearFCMsgNo(
            int _unitID,
            int _fc);
        bool ClearFCMsgNoAll(
            int _unitID);
        bool ClearFCMsgNoGlobal();


        #endregion

        #region Block
            bool BlockPoint(
            int _unitID,
            GeneralDef.DataType _type,
            int _address, 
            bool _blockStatus);
            
        bool ReadBlockStatus(
            int _unitID,
            GeneralDef.DataType _type,
            int _address,
            out bool _blockStatus,
            out DateTime _blockTime);        
        #endregion

        #region BrowseChannels
        /// <summary>
        /// Channels come back in an untyped ArrayList, as do the SOE lists below.
        /// </summary>
        bool BrowseChannels(out ArrayList _channelsList);
        #endregion
        
        #region SOE
        bool ReadPointSOE(
            int _unitID,
            GeneralDef.DataType _type, 
            int _address, 
            out ArrayList _pointSOE);
        bool ReadFCSOE(
            int _unitID,
            int _fc, 
            out ArrayList _fcSOE);
        #endregion
        
        #region DbgMsgHndlr
        /// <summary>
        /// The returned key is what RemoveDbgMagHndlr takes to remove that same handler.
        /// </summary>
        bool RegisterDbgMagHndlr(int _unitID, GeneralDef.DebugMessageHandler _dbgHandler, out Guid _handlerKey);
        bool RemoveDbgMagHndlr(int _unitID, Guid _handlerKey);  
        #endregion
    }
}
