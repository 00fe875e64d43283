/*
 * Serves function code 1 by reading coils from an RTU's database. It takes a start address and
 * quantity from the first four request bytes and checks them against the coil table size and the
 * 1–2000 limit. It answers either with an exception response under code 129 (0x80 + 1) or with the
 * coils packed eight per byte in a ReadResponse.
 */
using System;
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    public class FC_1 : FunctionCode
    {
        public AppLayer.ReturnCode Process(byte[] _recv,
                                           RTU _rtu,
                                           RequestInfo _requestInfo)
        {
            // Fewer than four bytes cannot hold the start address and quantity.
            if (_recv == null || _recv.Length < 4)
            {
                ExceptionResponse response =
                    new ExceptionResponse(129,
                                          (int)GeneralDef.ExceptionCode.Excep03,
                                          _requestInfo,
                                          _rtu);
                return AppLayer.ReturnCode.OK;
            }

            // Both fields are big-endian: bytes 0x00 0x13 give start address 19.
            int startAddress = _recv[0] * 256 + _recv[1];
            int quantityOfPts = _recv[2] * 256 + _recv[3];
            Database database = _rtu.GetDatabase();

            int dbSize = 0;

            if (!database.GetDatabaseSize(GeneralDef.DataType.Coil, out dbSize))
            {
                ExceptionResponse response =
                    new ExceptionResponse(129,
                                          (int)GeneralDef.ExceptionCode.Excep04,
                                          _requestInfo,
                                          _rtu);
                return AppLayer.ReturnCode.OK;
            }

            // Example: with 100 coils, start 95 and quantity 10 reach 105 and get Excep02, while
            // start 90 and quantity 10 pass. This check runs before the quantity limit, so a
            // too-large quantity that also overruns the table reports Excep02.
            if (startAddress + quantityOfPts > dbSize)
            {
                ExceptionResponse response =
                    new ExceptionResponse(129,
                                          (int)GeneralDef.ExceptionCode.Excep02,
                                          _requestInfo,
                                          _rtu);
                return AppLayer.ReturnCode.OK;
            }

            if (quantityOfPts > 2000 || quantityOfPts < 1)
            {
                ExceptionResponse response =
                    new ExceptionResponse(129,
                                          (int)GeneralDef.ExceptionCode.Excep03,
                                          _requestInfo,
                                          _rtu);
                return AppLayer.ReturnCode.OK;
            }

            int data = 0;

            // Rounds up to whole bytes: 10 coils need 2 bytes, 8 coils need 1.
            int respLen = (int)Math.Ceiling((double)quantityOfPts / 8);

            byte[] respData = new byte[respLen];

            for (int i = 0; i < quantityOfPts; i++)
            {
                database.ReadData(GeneralDef.DataType.Coil, startAddress + i, out data);

                // Coil i goes to byte i/8 at bit i%8, lowest bit first, so coil 9 lands in byte 1,
                // bit 1. Unused high bits of the last byte stay 0.
                byte bitToMask = 1;
                int modIndex = (i % 8);
                bitToMask <<= modIndex;

                if (data == 0)
                    respData[i / 8] = (byte)(respData[i / 8] & ~bitToMask);
                else
                    respData[i / 8] = (byte)(respData[i / 8] | bitToMask);
            }


            ReadResponse response2 = new ReadResponse(1,
                                                      respLen,
                                                      respData,
                                                      _requestInfo,
                                                      _rtu);

            return AppLayer.ReturnCode.OK;
        }
    }
}
