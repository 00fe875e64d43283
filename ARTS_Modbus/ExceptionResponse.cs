/*
 * Builds a two-byte exception body, function code then exception code, and sends it straight from
 * the constructor.
 */
using ARTS_MODIntf;

namespace ARTS_Modbus
{
      class ExceptionResponse : Response
      {
          public ExceptionResponse(int _exceptionFC, int _exceptionCode, RequestInfo _requestInfo, RTU _rtu): base(_rtu)
          {
            byte[] msg = new byte[2];
            msg[0] = (byte)_exceptionFC;
            msg[1] = (byte)_exceptionCode;
            SendResponse(msg, _requestInfo);
          }
      }
}
