/*
 * Implements IAdvAppLink as a thin pass-through. Every method forwards its arguments and out
 * parameters unchanged to the shared RTUManager.gRef instance and returns its bool. No state is
 * kept here, so RTUManager alone decides the results, the meaning of each flag and the effect of
 * each clear. RTUManager.gRef must hold an instance before any of these methods is called, or the
 * call throws a NullReferenceException.
 */
using System;
using System.Collections;
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    public class AdvAppLinks : IAdvAppLink
    {
        /// <summary>
        /// Per-point change counters are addressed by unit ID, data type and address. The clear
        /// methods below widen in scope from one point, to one type, to one unit, to every unit.
        /// </summary>
        public bool ReadPointChangeNo(int _unitID, GeneralDef.DataType _type, int _address, out UInt32 _changeNo, out bool _rollOver, out DateTime _startTime)
        {
            return RTUManager.gRef.ReadPointChangeNo(_unitID, _type, _address, out _changeNo, out _rollOver, out _startTime);
        }
        public bool ClearPointChangeNo(int _unitID, GeneralDef.DataType _type, int _address)
        {
            return RTUManager.gRef.ClearPointChangeNo(_unitID, _type, _address);
        }
        public bool ClearPointChangeNobyType(int _unitID, GeneralDef.DataType _type)
        {
            return RTUManager.gRef.ClearPointChangeNobyType(_unitID, _type);
        }
        public bool ClearPointChangeNoAll(int _unitID)
        {
            return RTUManager.gRef.ClearPointChangeNoAll(_unitID);
        }
        public bool ClearPointChangeNoGlobal()
        {
            return RTUManager.gRef.ClearPointChangeNoGlobal();
        }

        /// <summary>
        /// Per-function-code message counters use the same scheme, keyed by unit ID and function
        /// code instead of by point.
        /// </summary>
        public bool ReadFCMsgNo(int _unitID, int _fc, out UInt32 _msgNo, out bool _rollOver, out DateTime _startTime)
        {
            return RTUManager.gRef.ReadFCMsgNo(_unitID, _fc, out _msgNo, out _rollOver, out _startTime);
        }
        public bool ClearFCMsgNo(int _unitID, int _fc)
        {
            return RTUManager.gRef.ClearFCMsgNo(_unitID, _fc);
        }
        public bool ClearFCMsgNoAll(int _unitID)
        {
            return RTUManager.gRef.ClearFCMsgNoAll(_unitID);
        }
        public bool ClearFCMsgNoGlobal()
        {
            return RTUManager.gRef.ClearFCMsgNoGlobal();
        }

        /// <summary>
        /// Both setting and reading the block state of a point go to RTUManager, which also
        /// supplies the block time.
        /// </summary>
        public bool BlockPoint(int _unitID, GeneralDef.DataType _type, int _address, bool _blockStatus)
        {
            return RTUManager.gRef.BlockPoint(_unitID, _type, _address, _blockStatus);
        }
        public bool ReadBlockStatus(int _unitID, GeneralDef.DataType _type, int _address, out bool _blockStatus, out DateTime _blockTime)
        {
            return RTUManager.gRef.ReadBlockStatus(_unitID, _type, _address, out _blockStatus, out _blockTime);
        }

        public bool BrowseChannels(out ArrayList _channelsList)
        {
            return RTUManager.gRef.BrowseChannels(out _channelsList);
        }

        /// <summary>
        /// The SOE lists come back as ArrayLists built by RTUManager, one for a point and one for a
        /// function code of a unit.
        /// </summary>
        public bool ReadPointSOE(int _unitID, GeneralDef.DataType _type, int _address, out ArrayList _pointSOE)
        {
            return RTUManager.gRef.ReadPointSOE(_unitID, _type, _address, out _pointSOE);
        }
        public bool ReadFCSOE(int _unitID, int _fc, out ArrayList _fcSOE)
        {
            return RTUManager.gRef.ReadFCSOE(_unitID, _fc, out _fcSOE);
        }

        /// <summary>
        /// The Guid returned on registration is the key needed later to remove that same handler
        /// from the unit.
        /// </summary>
        public bool RegisterDbgMagHndlr(int _unitID, GeneralDef.DebugMessageHandler _dbgHandler, out Guid _handlerKey)
        {
            return RTUManager.gRef.RegisterDbgMagHndlr(_unitID, _dbgHandler, out _handlerKey);
        }
        public bool RemoveDbgMagHndlr(int _unitID, Guid _handlerKey)
        {
            return RTUManager.gRef.RemoveDbgMagHndlr(_unitID, _handlerKey);
        }
    }
}
