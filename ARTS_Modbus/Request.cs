/*
 * Dispatches one received Modbus TCP frame for an RTU. The function code is read at offset 7. A
 * short frame or an unsupported code gets an exception reply. Otherwise the code is recorded in
 * the RTU's counters, SOE log and debug handlers, and the bytes after offset 7 go to the matching
 * FunctionCode handler. The handler table is static, built by the first Request constructed and
 * shared by all later ones.
 */
using System.Net.Sockets;
using System;
using System.Linq;
using System.Collections;
using System.Diagnostics;

using ARTS_MODIntf;
using MessageDir = ARTS_MODIntf.GeneralDef.MessageDir;

namespace ARTS_Modbus
{
    public class Request
    {
       /// <summary>
       /// True until the first constructor has filled fcMatrix; after that, later Request objects
       /// reuse the same table.
       /// </summary>
       private static bool NotCalledFlag = true; 

       private static Hashtable fcMatrix;
       private RTU rtu;

       public Request(RTU _rtu)
       {
            rtu = _rtu;
            if (NotCalledFlag)
             {
               fcMatrix = new Hashtable();
               fcMatrix.Add(1,  new FC_1());
               fcMatrix.Add(2,  new FC_2());
               fcMatrix.Add(3,  new FC_3());
               fcMatrix.Add(4,  new FC_4());
               fcMatrix.Add(5,  new FC_5());
               fcMatrix.Add(6,  new FC_6());
               fcMatrix.Add(7,  new FC_7());
               fcMatrix.Add(8,  new FC_8());
               fcMatrix.Add(11, new FC_11());
               fcMatrix.Add(12, new FC_12());
               fcMatrix.Add(15, new FC_15());
               fcMatrix.Add(16, new FC_16());
               fcMatrix.Add(17, new FC_17());
               fcMatrix.Add(20, new FC_20());
               fcMatrix.Add(21, new FC_21());
               fcMatrix.Add(22, new FC_22());
               fcMatrix.Add(23, new FC_23());
               fcMatrix.Add(24, new FC_24());
               fcMatrix.Add(43, new FC_43());
               NotCalledFlag = false;
             }
       }

       public AppLayer.ReturnCode Process(byte[] _recvdData, RequestInfo _requestInfo)
       {
            // Fewer than eight bytes cannot hold a function code (it sits at offset 7), so
            // exception 1 is sent with function code 128; the request still reports OK.
            if (_recvdData.Count() < 8)
            {
              ExceptionResponse exceptFC = new ExceptionResponse(128, 1, _requestInfo, null);
              return AppLayer.ReturnCode.OK;
            }

            // Offset 7 follows the seven-byte Modbus TCP header: transaction ID, protocol ID,
            // length and unit ID.
            int funcCode = _recvdData[7];
            if (!fcMatrix.Contains(funcCode))
            {
              // The function code is echoed with 128 added and exception code 1. For example, code
              // 9 gives 137.
              ExceptionResponse exceptFC = new ExceptionResponse(funcCode + 128, 1, _requestInfo, null);
              return AppLayer.ReturnCode.OK;
            }
            // Counters, the SOE log and debug output record only supported codes, before the
            // handler runs.
            rtu.UpdateFCCOS(funcCode);
            rtu.UpdateFCSOE(funcCode, _recvdData);
            rtu.InvokeDebug(funcCode, MessageDir.CtoS, _recvdData);
            
            FunctionCode fc = (FunctionCode)fcMatrix[funcCode];
            // Drops the header and the function code. For example, a 12-byte frame gives a 4-byte
            // payload copied from offset 8.
            byte[] msgData = new byte[_recvdData.Count() - 8];
            Array.Copy(_recvdData, 8, msgData, 0, _recvdData.Count() - 8);
            return fc.Process(msgData, rtu, _requestInfo);
       }
    }
}
