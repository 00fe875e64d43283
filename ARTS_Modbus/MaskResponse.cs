/*
 * Sends a 7-byte reply on construction: the function code, then the output address, AND mask and
 * OR mask, each as two bytes, high byte first. An address of 0x0104 becomes 0x01, 0x04, and only
 * the low 16 bits of each value are sent.
 */
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    public class MaskResponse : Response
    {
        public MaskResponse(
            int _fc,
            int _outputAddress,
            int _andMask,
            int _orMask,
            RequestInfo _requestInfo,
            RTU _rtu)
            : base(_rtu)
        {
            byte[] buff = new byte[7];

            buff[0] = (byte)_fc;
            buff[1] = (byte)((_outputAddress >> 8) & 0xFF);
            buff[2] = (byte)(_outputAddress & 0xFF);
            buff[3] = (byte)((_andMask >> 8) & 0xFF);
            buff[4] = (byte)(_andMask & 0xFF);
            buff[5] = (byte)((_orMask >> 8) & 0xFF);
            buff[6] = (byte)(_orMask & 0xFF);

            SendResponse(buff, _requestInfo);
        }
    }
}
