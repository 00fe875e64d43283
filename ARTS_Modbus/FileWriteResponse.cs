/*
 * Builds a PDU of the function code followed by the given record bytes. It sends this at
 * construction, through Response.SendResponse, which adds the MBAP header.
 */
using System;
using System.Linq;
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    class FileWriteResponse : Response
    {
        public FileWriteResponse(
            int _fc,
            byte _byteCount,
            byte[] _fileRecords,
            RequestInfo _requestInfo,
            RTU _rtu)
            : base(_rtu)
        {
            byte[] buff = new byte[1 + _fileRecords.Count()];

            buff[0] = (byte)_fc;
            Array.Copy(_fileRecords, 0, buff, 1, _fileRecords.Count());

            SendResponse(buff, _requestInfo);
        }
    }
}
