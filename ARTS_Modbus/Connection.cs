/*
 * Wraps one accepted TCP socket and splits its byte stream into frames by timing. Each Process
 * call appends what Receive returns to a buffer of RXBufferSz bytes. A pass with no new data,
 * coming more than InterByteGap after the last byte, marks the buffered bytes as one frame. The
 * caller then takes them with GetRxBuff, which copies them out and resets the write index for the
 * next frame.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Net;

namespace ARTS_Modbus
{
    public class Connection
    {
        public enum ProcessResult
        {
            None,
            FrameReady,
            RemoveConn
        };


        /// <summary>
        /// A silence longer than this after the last received byte ends a frame; these values are
        /// shared by every connection.
        /// </summary>
        public static TimeSpan InterByteGap = TimeSpan.FromMilliseconds(5);
        public static int RXBufferSz = 300;

        public const int FIONREAD = 1074030207;

        DateTime lastByteRxTime;
        byte[] rxBuff;
        int rxCurrentIndex;
        public Socket connSocket;

        public Connection(Socket _connSocket)
        {
            connSocket = _connSocket;
            lastByteRxTime = DateTime.Now;
            rxBuff = new byte[RXBufferSz];
            rxCurrentIndex = 0;
        }

        public Connection.ProcessResult Process()
        {

            try
            {
                if (!IsConnected())
                    return ProcessResult.RemoveConn;

                int nrOfBytesRead = 0;
                bool rxError = false;

                try
                {
                    // Receives into the free tail of the buffer, so successive reads of one frame
                    // land one after another.
                    nrOfBytesRead = connSocket.Receive(rxBuff, rxCurrentIndex, RXBufferSz - rxCurrentIndex, SocketFlags.None);
                }
                catch
                {
                    // A Receive that throws is treated as a pass with no data, not as a closed
                    // peer, so it falls through to the gap check below.
                    rxError = true;
                }

                // A zero-byte read with no exception means the peer closed its side.
                if (nrOfBytesRead <= 0 && rxError == false)
                    return ProcessResult.RemoveConn;

                if (nrOfBytesRead > 0)
                {
                    rxCurrentIndex += nrOfBytesRead;   
                    lastByteRxTime = DateTime.Now;

                    // A buffer that fills before any gap is seen is dropped whole, along with
                    // anything pending on the socket, and collection restarts at index 0.
                    if (rxCurrentIndex >= RXBufferSz)
                    {
                        FlushRecvBuff();
                        rxCurrentIndex = 0;
                    }
                }
                else
                {
                    if (rxCurrentIndex > 0)
                    {
                        // Example: with a 5 ms gap, bytes at t=0 and a data-less pass at t=7 ms
                        // give FrameReady, while a pass at t=3 ms keeps waiting. Bytes still
                        // pending on the socket are discarded first.
                        if ((DateTime.Now - lastByteRxTime) > InterByteGap)
                        {
                            FlushRecvBuff();
                            return ProcessResult.FrameReady;
                        } 
                    }
                }
                
            }
            catch
            {
            }

            return ProcessResult.None;
        }

        /// <summary>
        /// When nothing is buffered, the count stays 0 and the copy stays null; otherwise exactly
        /// the collected bytes are copied and the buffer is emptied.
        /// </summary>
        public void GetRxBuff(out int _rxBytesNo, out byte[] _rxBufferCopy)
        {
            _rxBytesNo = 0;
            _rxBufferCopy = null;
            if (rxCurrentIndex > 0)
            {
                _rxBufferCopy = new byte[rxCurrentIndex];
                Array.Copy(rxBuff, 0, _rxBufferCopy, 0, rxCurrentIndex);
                _rxBytesNo = rxCurrentIndex;
                rxCurrentIndex = 0;
            }
        }

        /// <summary>
        /// Send errors are swallowed, so the caller gets no sign that a write failed.
        /// </summary>
        public void Send(byte[] _data)
        {
            try
            {
                connSocket.Send(_data);
            }
            catch
            {
            }
        }

        public UInt32 GetBufferAvailableBytes()
        {
            // Socket.Available gives the same count as FIONREAD on every platform.
            return (UInt32)connSocket.Available;
        }

        /// <summary>
        /// Reads and discards only what the socket reports as already available; it does not wait
        /// for more.
        /// </summary>
        public void FlushRecvBuff()
        {
            UInt32 bytesAvailable = GetBufferAvailableBytes();
            if (bytesAvailable != 0)
            {
                byte[] temp = new byte[bytesAvailable];
                connSocket.Receive(temp, 0, (int)bytesAvailable, SocketFlags.None);
            }
        }

        public void GetServerInfo(out string _serverName, out string _serverPort)
        {
            _serverName = ((IPEndPoint)connSocket.RemoteEndPoint).Address.ToString();
            _serverPort = ((IPEndPoint)connSocket.RemoteEndPoint).Port.ToString();
        }

        
        public bool IsConnected()
        {
            return connSocket.Connected;
        }

    }
}
