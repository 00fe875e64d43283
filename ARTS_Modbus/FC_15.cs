using System;
using System.Linq;
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    public class FC_15 : FunctionCode
    {
        public AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo)
        {
            //verify request length
            if (_recv.Length < 5)
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x8f, 0x03, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            // Payload layout: start address, coil count, byte count, then packed coil bits.
            int startAddr = _recv[0] * 256 + _recv[1];
            int cdNo = _recv[2] * 256 + _recv[3];
            int byteCount = _recv[4];


            Database dataBase = _rtu.GetDatabase();

            int dataBaseSize = 0;

            //get the size of the database
            if (!dataBase.GetDatabaseSize(GeneralDef.DataType.Coil, out dataBaseSize))
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x8f, 0x04, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            //check the range
            if (startAddr + cdNo > dataBaseSize)
            {
                // Exception 2 when start plus count passes the coil table size.
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x8f, 0x02, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            //verify the rang of the quantity
            if ((cdNo > 1968) || (cdNo < 0x0001))
            {
                // The quantity must be 1 to 1968. Anything else gets exception 3.
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x8f, 0x03, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            if (byteCount != _recv.Count() - 5 || byteCount < (cdNo + 7) / 8)
            {
                // The byte count must equal exactly the number of bytes left after the 5-byte
                // header, and hold a bit for every coil.
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x8f, 0x03, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
     
                //all set, let's write all the coils
                for (int i = 0; i < cdNo; i++)
                {
                    // Coils are packed least significant bit first. Coil i is bit i%8 of data byte
                    // i/8, so coil 10 is bit 2 of the second byte.
                    int currAddr = 0x01 << (i % 8);
                    int currValue;
                    if ((_recv[5 + i / 8] & currAddr) != 0)
                        currValue = 0x0001;
                    else
                        currValue = 0x0000;

                    dataBase.WriteData(GeneralDef.DataType.Coil, startAddr + i, currValue);

                }



                //what we have to send back:
                //starting address, write quantity

                WriteResponse writeRes = new WriteResponse(0x0f, (short)startAddr, (short)cdNo, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;

        }


    }
}
