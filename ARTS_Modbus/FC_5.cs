/*
 * Handles a write-single-coil request. It reads a big-endian address and value, looks up the coil
 * database size and requires the address to be below it. Only 0xFF00 or 0x0000 is accepted as the
 * value; the coil then gets 1 or 0, and the address and raw value are echoed back. Each failure
 * constructs an exception response and still returns OK.
 */
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    public class FC_5 : FunctionCode
    {
        public AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo)
        {

            int reqAddress;
            int param;

            //verify request length
            if (_recv.Length < 4)
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x85, 0x03, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            reqAddress = _recv[0] * 256 + _recv[1];
            param = _recv[2] * 256 + _recv[3];


            Database dataBase = _rtu.GetDatabase();

            int dataBaseSize = 0;

            //get the size of the database
            if (!dataBase.GetDatabaseSize(GeneralDef.DataType.Coil, out dataBaseSize))
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x85, 0x04, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            //check the range
            if (reqAddress >= dataBaseSize)
            {
                // Addresses run from 0 to size - 1, so with 10 coils, address 10 gives exception
                // 2.
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x85, 0x02, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            //verify the writting value
            int writeVal;
            // Only the two exact codes pass. 0xFF00 stores 1, 0x0000 stores 0, and any other value
            // such as 0x0001 gets exception 3 with nothing written.
            if (param == 0xff00)
                writeVal = 1;
            else
                if (param == 0x0000)
                writeVal = 0;
            else
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x85, 0x03, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
                
                //all set, let's write the coil
            dataBase.WriteData(GeneralDef.DataType.Coil, reqAddress, writeVal);

            //send back the response
            WriteResponse writeRes = new WriteResponse(0x05, (short)reqAddress, (short)param, _requestInfo, _rtu);

            return AppLayer.ReturnCode.OK;
        }
    }
}
