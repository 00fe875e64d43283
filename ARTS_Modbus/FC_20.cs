/*
 * Handles function code 20. While enDisService is true, it sends an exception response with code
 * 148 (0x80 + 20) and Excep01 before any parsing. The record-reading path after that check parses
 * a byte count followed by 7-byte sub-requests. It gathers the requested file records into a
 * FileReadResponse.
 */
using System.Collections;
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    class FC_20 : FunctionCode
    {
        public AppLayer.ReturnCode Process(byte[] _recv,
                                           RTU _rtu,
                                           RequestInfo _requestInfo)
        {
            bool enDisService = true;
            if (enDisService)
            {
                ExceptionResponse respose = new ExceptionResponse(148,
                                                                  (int)GeneralDef.ExceptionCode.Excep01,
                                                                  _requestInfo,
                                                                  _rtu);

                return AppLayer.ReturnCode.OK;
            }

            Database database = _rtu.GetDatabase();

            ArrayList records = new ArrayList();

            // Byte 0 is the request's byte count, accepted from 7 to 245.
            int byteCount = _recv[0];
            if (byteCount < 7 || byteCount > 245)
            {
                ExceptionResponse response = new ExceptionResponse(148,
                                                                   (int)GeneralDef.ExceptionCode.Excep03,
                                                                   _requestInfo,
                                                                   _rtu);
                return AppLayer.ReturnCode.OK;
            }

            // Each sub-request is 7 bytes: reference type (must be 6), file number, record number
            // and record length, each 16-bit big-endian. Example: 06 00 04 00 01 00 02 asks for
            // records 1 and 2 of file 4.
            for (int seg = 1; seg < _recv.Length;)
            {
                int refType = _recv[seg];
                if (refType != 0x06)
                {
                    ExceptionResponse response = new ExceptionResponse(148,
                                                                       (int)GeneralDef.ExceptionCode.Excep02,
                                                                       _requestInfo,
                                                                       _rtu);
                    return AppLayer.ReturnCode.OK;
                }

                int fileID = _recv[seg+1] * 256 + _recv[seg+2];
                if (!database.VerifyFileID(fileID))
                {
                    ExceptionResponse response = new ExceptionResponse(148,
                                                                       (int)GeneralDef.ExceptionCode.Excep02,
                                                                       _requestInfo,
                                                                       _rtu);
                    return AppLayer.ReturnCode.OK;
                }
                
                int recNo = _recv[seg+3] * 256 + _recv[seg+4];
                int recLen = _recv[seg+5] * 256 + _recv[seg+6];

                // The last record read is recNo + recLen - 1, so recNo + recLen may equal the file
                // size but not exceed it.
                if ((recNo + recLen) > database.GetFileSize(fileID))
                {
                    ExceptionResponse response = new ExceptionResponse(148,
                                                                       (int)GeneralDef.ExceptionCode.Excep02,
                                                                       _requestInfo,
                                                                       _rtu);
                    return AppLayer.ReturnCode.OK;
                }

                // The output per sub-request is reference type 6, then each record as two bytes,
                // high byte first.
                records.Add((byte)0x06);
                int n;
                for (n = 0; n < recLen; n++)
                {
                    int record;
                    database.ReadRecord(fileID, n + recNo, out record);
                    byte byteValue = (byte)((record & 0xFF00) >> 8);
                    records.Add(byteValue);
                    byteValue = (byte)(record & 0xFF);
                    records.Add(byteValue);
                }

                seg += 7;
            }

            byte[] response2 = new byte[records.Count];

            for (int i = 0; i < response2.Length; i++)
            {
                // The list holds boxed bytes, so each element is unboxed back to byte.
                response2[i] = (byte)records[i];
            }

            FileReadResponse response3 = new FileReadResponse(0x14, (byte)response2.Length, response2, _requestInfo, _rtu);

            return AppLayer.ReturnCode.OK;
        }
    }
}
