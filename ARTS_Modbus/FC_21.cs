/*
 * Handles Modbus function 21, writing records to files. While the deny flag is set, every request
 * is answered with exception code 1. Otherwise it walks sub-requests from byte 1 onward, checks
 * each against the database's file table, writes its words through Database.WriteRecord and echoes
 * the whole request back.
 */
namespace ARTS_Modbus
{
    /// <summary>
    /// FC 21
    /// </summary>
	public class FC_21 : FunctionCode
    {
        public AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo)
        {
            bool g_FileAccessDeny = true;

            if (g_FileAccessDeny)
            {
                ExceptionResponse er = new ExceptionResponse(21 + 128, 1, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            Database db = _rtu.GetDatabase();
            // Byte 0 holds the count of request bytes that follow; outside 7 to 245 the reply is
            // exception code 3.
            int Recv_DataLen = _recv[0];

            if (Recv_DataLen < 7 || Recv_DataLen > 245)
            {
                ExceptionResponse er = new ExceptionResponse(21 + 128, 3, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            const int nRequestDataHeadLen = 1;

            int Recv_Pointer = nRequestDataHeadLen;

            while (Recv_Pointer < _recv.Length)
            {
                int Recv_RefType = _recv[Recv_Pointer + 0];
                if (Recv_RefType != 6)
                {
                    ExceptionResponse er = new ExceptionResponse(21 + 128, 2, _requestInfo, _rtu);
                    return AppLayer.ReturnCode.OK;
                }
                int Recv_FileNo = _recv[Recv_Pointer + 1] * 256 + _recv[Recv_Pointer + 2];
                if (db.VerifyFileID(Recv_FileNo) == false)
                {
                    ExceptionResponse er = new ExceptionResponse(21 + 128, 2, _requestInfo, _rtu);
                    return AppLayer.ReturnCode.OK;
                }
                int Recv_DataFirst = _recv[Recv_Pointer + 3] * 256 + _recv[Recv_Pointer + 4];
                int Recv_DataQty = _recv[Recv_Pointer + 5] * 256 + _recv[Recv_Pointer + 6];

                // GetFileSize gives 10000 for any existing file, so first record 9990 with
                // quantity 11 fails with code 2.
                if (Recv_DataFirst + Recv_DataQty > db.GetFileSize(Recv_FileNo))
                {
                    ExceptionResponse er = new ExceptionResponse(21 + 128, 2, _requestInfo, _rtu);
                    return AppLayer.ReturnCode.OK;
                }

                const int nBasicPacketLength = 7;

                // Each sub-request is a 7-byte header followed by quantity big-endian words, so
                // quantity 2 consumes 11 bytes.
                Recv_Pointer += nBasicPacketLength;

                for (int i = 0; i < Recv_DataQty; i++)
                {
                    int nRegValue = _recv[Recv_Pointer] * 256 + _recv[Recv_Pointer + 1];
                    // Records are written as each sub-request is parsed, so if a later sub-request
                    // fails, earlier records stay written and their Record events stay queued.
                    db.WriteRecord(Recv_FileNo, i + Recv_DataFirst, nRegValue);
                    Recv_Pointer += 2;
                }
            }
            FileWriteResponse fr = new FileWriteResponse(21, (byte)_recv.Length, _recv, _requestInfo, _rtu);
            return AppLayer.ReturnCode.OK;
        }
	}
}
