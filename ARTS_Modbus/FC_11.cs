using System;

namespace ARTS_Modbus
{
    /// <summary>
    /// FC 11
    /// </summary>
    public class FC_11 : FunctionCode
	{
        /// <summary>
        /// Process method. Just prepares and returns back the Exception response saying that we donot support this FC.
        /// </summary>
        /// <param name="_recv">Received request data</param>
        /// <param name="_rtu">Used to insert excpetion response in the message delivery queue</param>
        public AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo)
        {
            // This function code is not supported, so the reply is always exception code 1 under
            // function 11 + 128.
            ExceptionResponse er = new ExceptionResponse(11 + 128, 1, _requestInfo, _rtu);
            return AppLayer.ReturnCode.OK;
        }
    }
}
