/*
 * Builds a frame of the function code, a two-byte byte count and a two-byte FIFO count, both high
 * byte first, then the register bytes, and sends it on construction. For example, a byte count of
 * 6 is written as 0x00 0x06.
 */
using System;
using System.Linq;

namespace ARTS_Modbus
{
    class ReadFifoQueueResponse : Response
    {
        public ReadFifoQueueResponse(int _fc, int _byteCount, int _fifoCount, byte[] _fifoValueReg, RequestInfo _requestInfo, RTU _rtu)
            : base(_rtu)
        {
            byte[] sendMsg = new byte[5 + _fifoValueReg.Count()];

            sendMsg[0] = (byte)_fc;
            sendMsg[1] = (byte)((_byteCount >> 8) & 0xff);
            sendMsg[2] = (byte)(_byteCount & 0xff);
            sendMsg[3] = (byte)((_fifoCount >> 8) & 0xff);
            sendMsg[4] = (byte)(_fifoCount & 0xff);


            Array.Copy(_fifoValueReg, 0, sendMsg, 5, _fifoValueReg.Count());

            this.SendResponse(sendMsg, _requestInfo);

        }

    }



}
