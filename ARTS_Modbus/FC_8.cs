/*
 * Answers every request with exception code 1, illegal function, as function 0x88, without
 * touching the payload or database.
 */
namespace ARTS_Modbus
{
    public class FC_8 : FunctionCode
    {
        //this function will not be supported
        public AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo)
        {
            ExceptionResponse exceptionResponse = new ExceptionResponse(0x88, 0x01, _requestInfo, _rtu);
            return AppLayer.ReturnCode.OK;
        }
    }
}
