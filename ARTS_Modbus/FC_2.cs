using ARTS_MODIntf;

namespace ARTS_Modbus
{
    /// <summary>
    /// FC 02
    /// </summary>
	public class FC_2:FunctionCode
    {
        /// <summary>
        /// Answers a discrete input read. The bits are packed eight per byte, least significant bit
        /// first.
        /// </summary>
        public AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo)
        {
            ExceptionResponse er;
            //verify request length
            if (_recv == null || _recv.Length < 4)
            {
                er = new ExceptionResponse(2 + 128, 3, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            //extract the starting address
            int sa = ((_recv[0] * 256) + _recv[1]),
                //extract the number of points
                nop = ((_recv[2] * 256) + _recv[3]);
            

            Database db = _rtu.GetDatabase();
            int dbSize=0;
            bool brslt = db.GetDatabaseSize(GeneralDef.DataType.DiscreteInput, out dbSize);
            if (!brslt) //could not get database size, return exception
            {
                er = new ExceptionResponse(2 + 128, 4, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            //verify start address
            if ((sa + nop) > dbSize)
            {
                // The requested range must end at or before the configured discrete input size.
                er = new ExceptionResponse(2 + 128, 2, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            //verify if bits requested are within bounds
            if (nop > 2000 || nop < 1)
            {
                er = new ExceptionResponse(2 + 128, 3, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            

            int outVal = 0;
            // This rounds up to whole bytes. For example, 10 inputs need (10 + 7) / 8 = 2 bytes.
            int sizeOfData = (nop + 7) / 8;
            byte[] messageBody = new byte[sizeOfData];

            //read one bit at a time into the prepared array of bytesize sizeOfData
            for (int i = 0; i < nop; i++)
            {
                //read bit by bit
                db.ReadData(GeneralDef.DataType.DiscreteInput, sa + i, out outVal);
                int mask = 0x01;
                // Input i goes to byte i / 8 at bit i % 8. For example, i = 9 sets byte 1, bit
                // 0x02.
                byte bitPos = (byte)(i % 8);
                mask <<= bitPos;
                if (outVal == 0)
                    messageBody[i / 8] = (byte)((messageBody[i / 8]) & (~mask));
                else
                    messageBody[i / 8] = (byte)((messageBody[i / 8]) | (mask));
            }
            ReadResponse rr = new ReadResponse(2, sizeOfData, messageBody, _requestInfo, _rtu);
            return AppLayer.ReturnCode.OK;
        }
    }
}
