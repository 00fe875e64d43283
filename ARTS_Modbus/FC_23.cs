/*
 * Handles a read/write-multiple-registers request on the holding-register database. The payload
 * holds the read start and quantity, the write start and quantity, a byte count, and then the
 * values to write. The checks run in order: header length, database size, both address ranges,
 * both quantities, then the byte count. The first failure answers with an exception response and
 * returns. All writes are applied before the read, so a read block that overlaps the written block
 * returns the newly written values. Every path returns OK.
 */
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    public class FC_23 : FunctionCode
    {
        public AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo)
        {
            //verify request length
            if (_recv.Length < 9)
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x97, 0x03, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            //read hold starting address
            int readStartAddr = _recv[0] * 256 + _recv[1];
            //read quatity
            int readRegNo = _recv[2] * 256 + _recv[3];
            //write starting address
            int writeStartAddr = _recv[4] * 256 + _recv[5];
            //write quantity
            int writeRegNo = _recv[6] * 256 + _recv[7];
            //write byte count
            int writeByteCount = _recv[8];

            // The write values begin right after the 9-byte header. This offset moves on by 2 for
            // each register in the write loop, independently of the loop variable.
            int writeValOffset = 9;

            Database dataBase = _rtu.GetDatabase();
            //get the database size
          
            int dataBaseSize = 0;

            //get the size of the database
            if (!dataBase.GetDatabaseSize(GeneralDef.DataType.HoldingRegister, out dataBaseSize))
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x97, 0x04, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            //check the range reg read
            if (readStartAddr + readRegNo > dataBaseSize)
            {
                // Both blocks are checked against the same holding-register size, each with an
                // exclusive end: start plus quantity may equal the size but not exceed it.
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x97, 0x02, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            //check the range writeReg
            if (writeStartAddr + writeRegNo > dataBaseSize)
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x97, 0x02, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            //verify the quantity
            if ((readRegNo > 125) || (readRegNo < 1))
            {
                // Capping the read at 125 registers keeps the reply's byte count at most 250,
                // which fits the single byte that ReadResponse writes.
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x97, 0x03, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
              //verify the quantity
            if ((writeRegNo > 121) || (writeRegNo < 1))
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x97, 0x03, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            //verify the write quantity
            if ((writeByteCount != 2 * writeRegNo) || (_recv.Length < writeValOffset + writeByteCount))
            {
                // The byte count must be exactly two per register, and the buffer must really hold
                // those bytes. For example, write quantity 3 needs byte count 6 and at least 9 + 6
                // = 15 bytes.
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x97, 0x03, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            //all set , first write all the regs
            int i;
            // Here i runs over register addresses, not over payload positions, so it is reused for
            // the read loop below with a fresh start.
            for(i =writeStartAddr; i< writeStartAddr + writeRegNo; i++)
            {
                int value = _recv[writeValOffset]*256 + _recv[writeValOffset+1];
                writeValOffset += 2;

                dataBase.WriteData(GeneralDef.DataType.HoldingRegister, i, value);


            }


            //collect all the read values
            byte[] readData = new byte[2 * readRegNo];

            for (i = readStartAddr; i < readStartAddr + readRegNo; i++)
            {
                int value = 0;

                dataBase.ReadData(GeneralDef.DataType.HoldingRegister, i,out value);
                // Each value read is split high byte first at 2 * (i - readStartAddr). With
                // readStartAddr 10, register 11 holding 0x1234 fills bytes 2 and 3 with 0x12 and
                // 0x34.
                readData[2 * (i - readStartAddr)] = (byte)((value & 0xff00)>>8) ;
                readData[2 * (i - readStartAddr) + 1] = (byte)(value & 0x00ff);

            }
            //ready to send out
            ReadResponse readResource = new ReadResponse(0x17, 2 * readRegNo, readData, _requestInfo, _rtu);

            return AppLayer.ReturnCode.OK;
        }
    }
}
