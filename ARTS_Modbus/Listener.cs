/*
 * Wraps a non-blocking IPv4 TCP listening socket on one port. Process polls for a pending
 * connection and returns false both when none is waiting and when Accept fails.
 */
using System.Net;
using System.Net.Sockets;

namespace ARTS_Modbus
{
    public class Listener
    {
        private int port;
        private Socket listenSocket;
  
        public Listener(int _port)
        {
          port = _port;
          listenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
          // IPAddress.Any binds all local IPv4 interfaces.
          IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, port);
          listenSocket.Bind(endPoint);
          listenSocket.Blocking = false;
          // A backlog of 1 lets only one unaccepted connection wait, so callers must keep polling
          // Process.
          listenSocket.Listen(1);
        }

        public bool Process(out Socket _newSocket)
        {
         _newSocket = null;
          try
          {
              _newSocket = listenSocket.Accept();
              return true;
          }
          catch
          {
              return false;
          }
        }

        private int GetPort() { return port; }

        public void Close()
        {
           listenSocket.Close();
        }
    }
}
