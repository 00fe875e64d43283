/*
 * SendResponse prepends the 7-byte MBAP header to a PDU, passes the frame to the RTU's debug hook
 * and writes it to the request's connection. WriteResponse builds its own PDU and sends it from
 * its constructor.
 */
using System;
using System.Linq;
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    public class Response
    {
        RTU rtu;

        public Response(RTU _rtu)
        {
            rtu = _rtu;
        }

        public void SendResponse(byte[] _data, RequestInfo _requestInfo)
        {
            byte[] buff = new byte[7 + _data.Count()];

            buff[0] = (byte)_requestInfo.GetTransID_0();
            buff[1] = (byte)_requestInfo.GetTransID_1();
            // The length counts the unit ID plus the PDU and fills only the low byte: a 5-byte PDU
            // gives 0x00 0x06.
            buff[2] = 0x00;
            buff[3] = 0x00;
            buff[4] = 0x00;
            buff[5] = (byte)(_data.Count() + 1);
            buff[6] = (byte)_requestInfo.GetUnitID();

            Array.Copy(_data, 0, buff, 7, _data.Count());

            if (rtu != null)
            {
                // The first PDU byte is the function code, which the debug hook receives along
                // with the full frame.
                int fc = _data[0];
                rtu.InvokeDebug(fc, GeneralDef.MessageDir.StoC, buff);
            }

            _requestInfo.GetConnection().Send(buff);
        }
    }

    public class WriteResponse : Response
    {
        /// <summary>
        /// Echoes the 16-bit address and value high byte first; the 0xFF masks keep a negative
        /// Int16 to its own two bytes.
        /// </summary>
        public WriteResponse(int _fc, Int16 _outputAddress, Int16 _outputValue, RequestInfo _requestInfo, RTU _rtu)
            : base(_rtu)
        {

            byte[] buff = new byte[5];

            buff[0] = (byte)_fc;
            buff[1] = (byte)((_outputAddress >> 8) & 0xFF);
            buff[2] = (byte)(_outputAddress & 0xFF);
            buff[3] = (byte)((_outputValue >> 8) & 0xFF);
            buff[4] = (byte)(_outputValue & 0xFF);

            SendResponse(buff, _requestInfo);
        }
    }
}
