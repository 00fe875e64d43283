/*
 * Builds a frame of the function code, a one-byte byte count and the data, and sends it on
 * construction. The byte cast keeps only the low 8 bits, so the count must stay below 256.
 */
using System;
using System.Linq;
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    public class ReadResponse : Response
    {
        public ReadResponse(int _functionCode, int _byteCount, byte[] _data, RequestInfo _requestInfo, RTU _rtu)
            : base(_rtu)
        {
            byte[] sendMsg = new byte[2 + _data.Count()];
            sendMsg[0] = (byte)_functionCode;
            sendMsg[1] = (byte)_byteCount;
            Array.Copy(_data, 0, sendMsg, 2, _data.Count());

            this.SendResponse(sendMsg,_requestInfo);
        }
    }
}
