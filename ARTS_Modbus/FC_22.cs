/*
 * Handles Modbus function 22, a masked write to one holding register. It reads the address and two
 * masks, checks the address against the holding register table size, combines the current value
 * with the masks and writes the result back through Database.WriteData, which may queue an event.
 * It then echoes the request fields.
 */
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    /// <summary>
    /// FC 22
    /// </summary>
    public class FC_22 : FunctionCode
    {
        public AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo)
        {
            ExceptionResponse er;
            //verify request length
            if (_recv == null || _recv.Length < 6)
            {
                er = new ExceptionResponse(22 + 128, 3, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            //extract reference address
            int ra = ((_recv[0] * 256) + _recv[1]);
            
            //extract andmask
            int andmask = ((_recv[2] * 256) + _recv[3]);

            //extract ormask
            int ormask = ((_recv[4] * 256) + _recv[5]);


            Database db = _rtu.GetDatabase();
            int dbSize;
            bool brslt = db.GetDatabaseSize(GeneralDef.DataType.HoldingRegister, out dbSize);
            if (!brslt) //could not get database size, return exception
            {
                er = new ExceptionResponse(22 + 128, 4, _requestInfo,_rtu);
                return AppLayer.ReturnCode.OK;
            }
            //verify start address
            if (ra >= dbSize)
            {
                er = new ExceptionResponse(22 + 128, 2, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            //read the word of register
            int val = 0;
            db.ReadData(GeneralDef.DataType.HoldingRegister, ra, out val);
            
            // & binds tighter than |, so this is (current AND andmask) OR (ormask AND NOT
            // andmask); current 0x12, AND 0xF2, OR 0x25 gives 0x12 | 0x05 = 0x17. The short cast
            // stores results above 0x7FFF as negatives, such as 0x8000 as -32768.
            short newHregVal = (short)((val & andmask) | ormask & ~andmask);
            
            //write the word of register
            db.WriteData(GeneralDef.DataType.HoldingRegister, ra, newHregVal);
            MaskResponse mr = new MaskResponse(22, ra, andmask, ormask, _requestInfo, _rtu);
            return AppLayer.ReturnCode.OK;
        }
    }
}
