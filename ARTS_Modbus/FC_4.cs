using ARTS_MODIntf;

namespace ARTS_Modbus
{
    public class FC_4 : FunctionCode
    {
        public AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo)
        {
            int startAddr;
            int regNo;

            //verify request length
            if (_recv.Length < 4)
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x84, 0x03, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            // The start address and quantity are big-endian 16-bit fields.
            startAddr = _recv[0] * 256 + _recv[1];
            regNo = _recv[2] * 256 + _recv[3];

            Database dataBase = _rtu.GetDatabase();

            int dataBaseSize = 0;

            //get the size of the database
            if (!dataBase.GetDatabaseSize(GeneralDef.DataType.InputRegister, out dataBaseSize))
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x84, 0x04, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            //check the boundry
            if (startAddr + regNo > dataBaseSize)
            {
                // Exception 2 when start plus quantity passes the input register table size.
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x84, 0x02, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            //verify the quatity
            if ((regNo > 125) || (regNo < 1))
            {
                // The quantity must be 1 to 125, so the byte count fits in its one byte. Anything
                // else gets exception 3.
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x84, 0x03, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            //now collect all the value that has been requested

            int currValue = 0;
            // Two bytes per register, so 3 registers give a 6-byte buffer.
            int dataBuffSize = regNo * 2;
            byte[] dataBuffer = new byte[dataBuffSize];

            for (int i = 0; i < regNo; i++)
            {
                dataBase.ReadData(GeneralDef.DataType.InputRegister, startAddr + i, out currValue);
                // Each register is sent high byte first.
                dataBuffer[2 * i] = (byte)((currValue & 0xff00) >> 8);
                dataBuffer[2 * i + 1] = (byte)(currValue & 0x00ff);
            }

            //send back the response
            ReadResponse readRes = new ReadResponse(0x04, dataBuffSize, dataBuffer, _requestInfo, _rtu);

            return AppLayer.ReturnCode.OK;
        }
    }
}
