/*
 * Handles a write-single-register request. It reads a big-endian address and value, looks up the
 * holding-register database size and requires the address to be below it. It then writes the value
 * unchanged and echoes the address and value back. Any 16-bit value is accepted, so no value check
 * follows the range check.
 */
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    public class FC_6 : FunctionCode
    {
        public AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo)
        {
            int reqAddress;
            int param;

            //verify request length
            if (_recv.Length < 4)
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x86, 0x03, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            reqAddress = _recv[0] * 256 + _recv[1];
            // The value spans 0 to 65535. For example, bytes 0x80 0x00 give 32768, and the short
            // cast in the echo keeps the same 16 bits as -32768.
            param = _recv[2] * 256 + _recv[3];


            Database dataBase = _rtu.GetDatabase();

            int dataBaseSize = 0;

            //get the size of the database
            if (!dataBase.GetDatabaseSize(GeneralDef.DataType.HoldingRegister, out dataBaseSize))
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x86, 0x04, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            //check the range
            if (reqAddress >= dataBaseSize)
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x86, 0x02, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            
            //all set, let's write the register
            dataBase.WriteData(GeneralDef.DataType.HoldingRegister, reqAddress, param);

            //send back the response
            WriteResponse writeRes = new WriteResponse(0x06, (short)reqAddress, (short)param, _requestInfo, _rtu);
            
            return AppLayer.ReturnCode.OK;

        }

    }
}
