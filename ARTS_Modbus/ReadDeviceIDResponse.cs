/*
 * Builds a frame of the function code byte followed by the data bytes copied unchanged, and sends
 * it on construction.
 */
using System;
using System.Linq;

namespace ARTS_Modbus
{
    class ReadDeviceIDResponse : Response
    {
        public ReadDeviceIDResponse(int _functionCode, byte[] _data, RequestInfo _requestInfo, RTU _rtu)
            : base(_rtu)
        {
            byte[] sendMsg = new byte[1 + _data.Count()];
            sendMsg[0] = (byte)_functionCode;
            Array.Copy(_data, 0, sendMsg, 1, _data.Count());

            this.SendResponse(sendMsg, _requestInfo);
        }
    }
}
