namespace ARTS_Modbus
{
    public class FC_24 : FunctionCode
    {
        //read the fifo queue, not supporting for the time being
        public AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo)
        {
            //advanced application flag
            bool advancedApp = true;


            // The flag is fixed at true, so every request is answered with exception 1 and the
            // steps below are not reached.
            if (advancedApp)
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x98, 0x01, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            //extract the fifo pointer address
            int fifoPointer = _recv[0] * 256 + _recv[1];

            //read the database size
            Database db = _rtu.GetDatabase();
            //calcualte the data buffer size
            int fifoSize = db.GetFifoSize();

            // Counts the entries from the pointer to the end. A size of 10 and pointer 3 give 6.
            int fifoCount = fifoSize - fifoPointer - 1;

            if (fifoPointer > fifoSize - 1)
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x98, 0x02, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            // At most 31 values are returned per reply. More gets exception 3.
            if (fifoCount > 31)
            {
                ExceptionResponse exceptionResponse = new ExceptionResponse(0x98, 0x03, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            //verify all the quantities, to check the range
            byte[] dataBuffer = new byte[2 * fifoCount];

            int readIndex = 0;
            for (int i = 0; i < fifoCount; i++)
            {
                int value;
                db.PopFifo(fifoPointer + i, out  value);
                // Each value is split big-endian into two bytes.
                dataBuffer[readIndex] = (byte)((value & 0xff00) >> 8);
                dataBuffer[readIndex + 1] = (byte)(value & 0x00ff);
                readIndex += 2;

            }

            //what to send back
            //byte count, fifo count, fifo value

            ReadFifoQueueResponse readResponse = new ReadFifoQueueResponse(0x18, 2 +2*fifoCount, 2*fifoCount, dataBuffer, _requestInfo, _rtu);

            return AppLayer.ReturnCode.OK;

        }

    }
}
