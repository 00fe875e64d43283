/*
 * Answers Modbus function 43, Read Device Identification, one object at a time. While the deny
 * flag is set, every request gets exception code 1; 171 is 43 + 128. Otherwise it checks the MEI
 * type, read code and object id, asks the RTU for the object's description and whether a next
 * object exists, and packs a single-object reply.
 */
using System;


namespace ARTS_Modbus
{
    /// <summary>
    /// FC 43
    /// </summary>
    public class FC_43 : FunctionCode
    {
        public AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo)
        {
            bool g_IndividualAccessDeny = true;

            if (g_IndividualAccessDeny)
            {
                ExceptionResponse er = new ExceptionResponse(171, 1, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            const byte g_nDalleViaModDef_SF = 0x0E;
            
            int Recv_SF = _recv[0];
            if (Recv_SF != g_nDalleViaModDef_SF)
            {
                ExceptionResponse er = new ExceptionResponse(43 + 128, 1, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            int ID_UnitCode = _recv[1];
            int ID_OID = _recv[2];

            if (ID_UnitCode < 1 || ID_UnitCode > 4)
            {
                ExceptionResponse er = new ExceptionResponse(43 + 128, 2, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            Byte err_Flag = 0;

            // Ids 7 to 127 are refused with code 2; ids from 128 need the RTU's private-object
            // flag or get code 3.
            if (ID_OID >= 7 && ID_OID <= 127)
            {
                ExceptionResponse er = new ExceptionResponse(43 + 128, 2, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }
            if (!_rtu.GetPrivateObjectFlag() && ID_OID >= 128)
            {
                ExceptionResponse er = new ExceptionResponse(43 + 128, 3, _requestInfo, _rtu);
                return AppLayer.ReturnCode.OK;
            }

            Byte BasicResponse = 0;

            // 0x82 is the conformity level byte, and the low bit is added when private objects are
            // enabled.
            if (_rtu.GetPrivateObjectFlag())
                BasicResponse = 0x82 | 0x01;
            else
                BasicResponse = 0x82;

            Byte nMoreFollows = 0x01;

            // The byte after the level is 0xFF when another object follows. Without private
            // objects this holds for any id below 7; with them, only when id + 1 has a description
            // other than RTU.NullObjDesc.
            if (!_rtu.GetPrivateObjectFlag())
            {
                if (ID_OID < 7)
                    err_Flag = 0xFF;
            }
            else
            {
                string nodeDescr = null;
                if (_rtu.GetObjDesc(ID_OID + 1, out nodeDescr))
                {
                    if (nodeDescr != RTU.NullObjDesc)
                        err_Flag = 0xFF;
                }
            }
            
            byte[] sendInfo = new byte[253];

            sendInfo[0] = (byte)Recv_SF;
            sendInfo[1] = (byte)ID_UnitCode;
            sendInfo[2] = BasicResponse;
            sendInfo[3] = err_Flag;
            sendInfo[4] = (byte)(ID_OID + 1);
            sendInfo[5] = nMoreFollows;
            sendInfo[6] = (byte)ID_OID;

            string StrOID = RTU.NullObjDesc;
            _rtu.GetObjDesc(ID_OID, out StrOID);
            // Each character is cut to one byte, and the length byte is the string length, so the
            // description fills bytes 8 onward.
            sendInfo[7] = (byte)StrOID.Length;

            char[] StrAry = StrOID.ToCharArray();
            for (int i = 0; i < StrAry.Length; i++)
            {
                sendInfo[8 + i] = (byte)(StrAry[i]);
            }
            ReadDeviceIDResponse nPackage = new ReadDeviceIDResponse(43, sendInfo, _requestInfo, _rtu);
            return AppLayer.ReturnCode.OK;
        }
    }
}
