using ARTS_MODIntf;


namespace ARTS_Modbus
{
    /// <summary>
    /// FC 03
    /// </summary>
	public class FC_3 : FunctionCode
	{
        /// <summary>
        /// Answers a holding register read. The four request bytes are the big-endian starting
        /// address and the register count. Every outcome, including an error, returns OK because
        /// the reply is queued by the response object's constructor.
        /// </summary>
        public AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo)
		{
			ExceptionResponse er;
			//verify request length
			if (_recv == null || _recv.Length < 4)
			{
                // Fewer than four bytes cannot hold both the address and the count, so this
                // replies with exception code 3 under function 3 + 128.
                er = new ExceptionResponse(3 + 128, 3, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
			}
			//extract starting address
			int sa = ((_recv[0] * 256) + _recv[1]), 
                //extract count
                nop = ((_recv[2] * 256) + _recv[3]);

			Database db = _rtu.GetDatabase();
			int dbSize = 0;
            
			//verify start address
			bool brslt = db.GetDatabaseSize(GeneralDef.DataType.HoldingRegister, out dbSize);
			if (!brslt)	//could not get database size, return exception
			{
                // Exception code 4 is sent when the store cannot report its holding register size.
                er = new ExceptionResponse(3 + 128, 4, _requestInfo,_rtu);
                return AppLayer.ReturnCode.OK;
			}
			//verify starting address and number of points
			if ((sa + nop) > dbSize)
			{
                // The whole range must fit in the store. For example, address 65530 with a count
                // of 10 gives 65540, which exceeds the default size of 65536 and yields code 2.
                er = new ExceptionResponse(3 + 128, 2, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
			}
			//verify if registers requested are within bounds
			if (nop > 125 || nop < 1)
			{
                // The count must be between 1 and 125 inclusive, so the byte count fits in its one
                // byte; otherwise code 3 is returned.
                er = new ExceptionResponse(3 + 128, 3, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
			}

			int outVal=0;
			int sizeOfData = nop * 2;
			byte[] messageBody = new byte[sizeOfData];

            //write data to message body
            for (int i = 0; i < nop; i++)
			{
				//read the word of register
				db.ReadData(GeneralDef.DataType.HoldingRegister, sa + i, out outVal);
				// Each register is sent high byte first. A stored value of 0x1234 becomes the
				// bytes 0x12, 0x34.
				messageBody[2 * i] = (byte)((outVal & 0xFF00) >> 8);
				messageBody[2 * i + 1] = (byte)(outVal & 0x00FF);
			}
            ReadResponse rr = new ReadResponse(3, sizeOfData, messageBody, _requestInfo, _rtu);
            return AppLayer.ReturnCode.OK;
		}
	}
}
