namespace ARTS_Modbus
{
    public class FC_17 : FunctionCode
    {
        //read the device ID , this function will not be supported
        public AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo)
        {
            // Always refuses with exception code 1. 0x91 is function 0x11 with the 0x80 error bit
            // set.
            ExceptionResponse exceptionResponse = new ExceptionResponse(0x91, 0x01, _requestInfo, _rtu);
            return AppLayer.ReturnCode.OK;
        }
    }

}
