/*
 * Builds and sends, on construction, a frame made of the function code byte followed by the record
 * bytes copied unchanged. A byte count appears in the frame only if those record bytes carry it.
 */
using System;
using System.Linq;

namespace ARTS_Modbus
{
    public class FileReadResponse : Response
    {
        public FileReadResponse(int _fc, byte _byteCount, byte[] _fileRecords, RequestInfo _requestInfo, RTU _rtu)
            : base(_rtu)
        {
            byte[] sendMsg = new byte[1 + _fileRecords.Count()];
            sendMsg[0] = (byte)_fc;
            Array.Copy(_fileRecords, 0, sendMsg, 1, _fileRecords.Count());

            this.SendResponse(sendMsg, _requestInfo);
        }
    }
}
