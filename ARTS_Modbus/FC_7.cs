/*
 * Answers every request with exception code 1, illegal function, as function 0x87 (0x80 plus 7),
 * without reading the payload.
 */
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    public class FC_7 : FunctionCode
    {
        //this function will not be supported
        public AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo)
        {
            ExceptionResponse exceptionResponse = new ExceptionResponse(0x87, 0x01, _requestInfo, _rtu);
            return AppLayer.ReturnCode.OK;
        }
    }
}
