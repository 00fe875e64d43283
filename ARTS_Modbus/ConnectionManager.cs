/*
 * Accepts Modbus TCP clients on one or more ports and routes their requests to RTUs. OpenListener
 * and CloseListener keep one Listener per port, with a user count. Each Process call first polls
 * every listener for a new socket and wraps it in a Connection. It then polls every connection,
 * closes dropped ones, and checks each completed frame's 7-byte MBAP header with VerifyHeader. A
 * valid frame selects an RTU through RTUManager.gRef and is handed to a new Request for it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    /// <summary>
    /// Pairs a Listener with the number of OpenListener calls still holding it. As a struct it is
    /// copied out of the table, so every change must be stored back.
    /// </summary>
    public struct ListenerInfo
    {
        int clientsNo;
        Listener listener;

        public ListenerInfo(Listener _listener)
        {
            // The user that opens the listener is its first client.
            clientsNo = 1;
            listener = _listener;
        }

        /// <summary>
        /// Adds param, which may be negative, to the user count.
        /// </summary>
        public void UpdateNoofClients(int param)
        {
            clientsNo += param;
        }

        public int GetClientsNo()
        {
            return clientsNo;
        }

        public Listener GetListener()
        {
            return listener;
        }
    }

    public class ConnectionManager
    {
        public enum HeaderError
        {
            None,
            ProtID_0,
            ProtID_1,
            LenField
        }

        Hashtable listenersInfoList;
        ArrayList connectionInfoList;
        public static ConnectionManager gRef;
        /// <summary>
        /// Bit flags from GeneralDef.ServerOptions; VerifyHeader tests the IPtoRTUAddr bit here.
        /// </summary>
        int serverOptions;

        public ConnectionManager(int _serverOptions)
        {
            serverOptions = _serverOptions;
            listenersInfoList = SynchHashTable.Create();
            connectionInfoList = SynchArrayList.Create();
            // gRef points to the most recently constructed instance.
            gRef = this;
        }

        public void OpenListener(int _portNo)
        {
            ListenerInfo listenerInfo;

            // The struct is changed as a copy, so the new count is written back into the table.
            if(listenersInfoList.Contains(_portNo))
            {
                listenerInfo = (ListenerInfo)listenersInfoList[_portNo];
                listenerInfo.UpdateNoofClients(1);
                listenersInfoList[_portNo] = listenerInfo;
            }
            else
            {
                Listener listener = new Listener(_portNo);
                listenerInfo = new ListenerInfo(listener);
                listenersInfoList.Add(_portNo, listenerInfo);
            }
        }
        public void CloseListener(int _portNo)
        {
            if (listenersInfoList.Contains(_portNo))
            {
                ListenerInfo listenerInfo = (ListenerInfo)listenersInfoList[_portNo];

                // The count is changed on a copy and written back; the last user closes the
                // listener.
                listenerInfo.UpdateNoofClients(-1);
                listenersInfoList[_portNo] = listenerInfo;
                if (listenerInfo.GetClientsNo() <= 0)
                {
                    Listener listener = listenerInfo.GetListener();
                    listener.Close();
                    listenersInfoList.Remove(_portNo);
                }
            }
        }
        public void Process()
        {
            // Keys are copied into a list first, so the loop does not enumerate the table itself.
            ArrayList listeners = new ArrayList(listenersInfoList.Keys);
            Socket connSocket;
            Connection connection;

            for (int i = 0; i < listeners.Count; i++)
            {
                int key = (int)listeners[i];
                ListenerInfo info = (ListenerInfo)listenersInfoList[key];
                Listener listener = info.GetListener();

                if ( listener.Process(out connSocket) )
                {
                    connection = new Connection(connSocket);
                    connectionInfoList.Add(connection);
                }
            }

            // Walks backward so that RemoveAt(i) does not shift the connections not yet visited.
            for (int i = connectionInfoList.Count - 1; i >= 0; i--)
            {
                int rxNo;
                byte[] rxBuff;
                int transID_0, transID_1, ipAddrLastSeg, unitID, rtuID;
                byte[] modbusMsg;
                RTU rtu;

                connection = (Connection)connectionInfoList[i];

                switch (connection.Process())
                {
                    case Connection.ProcessResult.RemoveConn:
                        connection.connSocket.Close();
                        connectionInfoList.RemoveAt(i);
                        break;
                    case Connection.ProcessResult.FrameReady:
                        connection.GetRxBuff(out rxNo, out rxBuff);

                        // A null copy means no bytes were buffered; this ends the whole pass, so
                        // later connections wait for the next Process call.
                        if (rxBuff == null)
                            return;

                        switch(VerifyHeader(rxBuff, rxNo, out transID_0, out transID_1, out ipAddrLastSeg, connection, out unitID, out modbusMsg))
                        {
                            case HeaderError.None:
                                // Example: with IPtoRTUAddr on and a peer address ending in .25,
                                // rtuID is 25 whatever unit ID the frame carries. With the option
                                // off, rtuID is the frame's unit ID.
                                rtuID = (ipAddrLastSeg == -1) ? unitID : ipAddrLastSeg;

                                // Frames for an unknown or disabled RTU get no reply.
                                if(!RTUManager.gRef.GetRTU(rtuID, out rtu))
                                {
                                    break;
                                }

                                if (!rtu.GetEnable())
                                {
                                    break;
                                }

                                Request request = new Request(rtu);
                                RequestInfo info = new RequestInfo(transID_0, transID_1, rtuID, unitID, connection);

                                // The whole frame, header included, is passed to the request. An
                                // exception there drops only this frame; the connection stays
                                // open.
                                try
                                {
                                    request.Process(rxBuff, info);
                                }
                                catch
                                {
                                    break;
                                }
                                break;
                            // Header errors send no exception response and leave the connection
                            // open.
                            case HeaderError.LenField:
                                break;
                            case HeaderError.ProtID_0:
                                break;
                            case HeaderError.ProtID_1:
                                break;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Checks the MBAP header layout. Bytes 0–1 are the transaction ID, and bytes 2–3 the
        /// protocol ID, which must both be zero. Bytes 4–5 are a big-endian length counting the
        /// unit ID and PDU, and byte 6 is the unit ID. Example: a 12-byte frame needs length bytes
        /// 0x00 0x06, and its last 5 bytes are copied into _modbusMsg.
        /// </summary>
        public HeaderError VerifyHeader(
            byte[] _rxData, int _rxNo,
            out int _transID_0, out int _transID_1, out int _ipAddrLastSeg,
            Connection _connection,
            out int _unitID, out byte[] _modbusMsg)
        {
            // A value of -1 means not set; the caller falls back to the unit ID when the octet is
            // -1.
            _ipAddrLastSeg = -1;
            _unitID = -1;

            // The IPtoRTUAddr option turns on addressing by the last octet of the peer address; a
            // segment that cannot be parsed becomes unit 0.
            if ( (serverOptions & (int)GeneralDef.ServerOptions.IPtoRTUAddr) != 0)
            {
                // An address with no dot is parsed whole, and a parse failure yields 0.
                string ipAddr = ((IPEndPoint)_connection.connSocket.RemoteEndPoint).Address.ToString();
                int pos = ipAddr.LastIndexOf('.');
                string seg = ipAddr.Substring(pos + 1);

                try
                {
                    _ipAddrLastSeg = Int32.Parse(seg);
                }
                catch
                {
                    _ipAddrLastSeg = 0;
                }
            }

            // Sized before the checks so the out array always exists; a frame of 7 bytes or fewer
            // gets a 1-byte array.
            int modbusMsgLen = _rxNo - 7;
            if (modbusMsgLen <= 0) modbusMsgLen = 1;
            _modbusMsg = new byte[modbusMsgLen];

            // Fewer than 8 bytes cannot hold the header plus a function code.
            if (_rxData == null || _rxNo < 8 || _rxData.Length < _rxNo)
            {
                _transID_0 = 0;
                _transID_1 = 0;
                return HeaderError.LenField;
            }

            _transID_0 = _rxData[0];
            _transID_1 = _rxData[1];
            byte protID_0 = _rxData[2];
            byte protID_1 = _rxData[3];
            byte lenField_0 = _rxData[4];
            byte lenField_1 = _rxData[5];

            if (protID_0 != 0x00)
                return HeaderError.ProtID_0;

            if (protID_1 != 0x00)
                return HeaderError.ProtID_1;

            int lenField = lenField_0 * 256 + lenField_1;
            if (lenField != _rxNo - 6)
                return HeaderError.LenField;

            _unitID = _rxData[6];

            // Copies from byte 7 through the last received byte.
            Array.Copy(_rxData, 7, _modbusMsg, 0, _modbusMsg.Count());

            return HeaderError.None;
        }

        /// <summary>
        /// Lists the remote address and port of each open connection, and always returns true.
        /// </summary>
        public bool GetChannelInfo(out ArrayList _channelInfoList)
        {
            _channelInfoList = new ArrayList();
            GeneralDef.ChannelInfoType item = new GeneralDef.ChannelInfoType();

            foreach (Connection connection in connectionInfoList)
            {
                 connection.GetServerInfo(out item.serverName, out item.serverPort);
                _channelInfoList.Add(item);
            }

            return true;
        }
    }
}
