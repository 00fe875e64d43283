namespace ARTS_Modbus
{
    public class FC_12 : FunctionCode
    {
        //this is to read the communication events, not supporting for the time being
        public AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo)
        {
            // Always refuses with exception code 1. 0x8C is function 12 with the 0x80 error bit
            // set.
            ExceptionResponse exceptionResponse = new ExceptionResponse(0x8c, 0x01, _requestInfo, _rtu);
            return AppLayer.ReturnCode.OK;
        }
    }
}
