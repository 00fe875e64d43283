/*
 * Handles a write-multiple-registers request. _recv starts after the function code with a
 * big-endian start address, a quantity, a one-byte byte count and then two bytes per register. The
 * checks run in this order: header length, database size lookup, address range, then quantity and
 * byte count. The first check that fails constructs an exception response and stops. Otherwise
 * every register is written to the holding-register database, and the start address and quantity
 * are echoed back. Every path returns OK.
 */
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    public class FC_16 : FunctionCode
    {
        public AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo)
        {
            //verify request length
            if (_recv.Length < 5)
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x90, 0x03, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            int startAddr = _recv[0] * 256 + _recv[1];
            int regNo = _recv[2] * 256 + _recv[3];
            int byteCount = _recv[4];


            Database dataBase = _rtu.GetDatabase();

            int dataBaseSize = 0;

            //get the size of the database
            if (!dataBase.GetDatabaseSize(GeneralDef.DataType.HoldingRegister, out dataBaseSize))
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x90, 0x04, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            //check the range
            if (startAddr + regNo > dataBaseSize)
            {
                // The block end is exclusive. With 100 registers, start 98 with quantity 2 passes,
                // but start 99 with quantity 2 gives exception 2.
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x90, 0x02, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            //verify the rang of the quantity
            if ((regNo > 2000) || (regNo < 1) || (byteCount != 2 * regNo) || (_recv.Length < 5 + byteCount))
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x90, 0x03, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            //all set, let's write all the registers
            for (int i = 0; i < regNo; i++)
            {
                // Each register is read high byte first at offset 5 + 2i. A payload of 12 34 56 78
                // writes 0x1234 at startAddr and 0x5678 at startAddr + 1.
                int regValue = _recv[5 + 2 * i] * 256 + _recv[5 + 2 * i + 1];

                dataBase.WriteData(GeneralDef.DataType.HoldingRegister, startAddr + i, regValue);

            }

            //what we have to send back:
            //starting address, write quantity

            WriteResponse writeRes = new WriteResponse(0x10, (short)startAddr, (short)regNo, _requestInfo, _rtu);
            return AppLayer.ReturnCode.OK;
        }
    }
}
