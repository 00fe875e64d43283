using System;
using System.Net.Sockets;
using System.Threading;
using ARTS_ModLite;
using ARTS_MODIntf;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ARTSModbus.Tests
{
    /// <summary>
    /// The library keeps static gRef singletons and DalleViaModServLite holds a named mutex for
    /// its whole life, so the test process creates it once and every test class shares it.
    /// </summary>
    public class ServerFixture
    {
        public const int ModbusPort = 15020;
        public const int RTUCount = 64;
        public DalleViaModServLite modServ;
        public IRTULink rtuLink;
        public bool licenseValid;
        TcpClient client;
        int transID;

        public ServerFixture()
        {
            modServ = new DalleViaModServLite(ModbusPort, RTUCount, true, "TestClient", "ANY-KEY", 0, out licenseValid);
            rtuLink = modServ.CreateRTULink();
        }

        public Guid CreateRTU(int _unitID, bool _enable)
        {
            Guid rtuKey;
            Assert.True(rtuLink.Ctreate(_unitID, 8, 8, 8, 8, out rtuKey));
            Assert.True(rtuLink.Enable(rtuKey, _enable));
            return rtuKey;
        }

        /// <summary>
        /// Sends one Modbus TCP frame and polls the server as the program's thread does; returns
        /// the reply's PDU (function code onwards), or null when nothing comes back.
        /// </summary>
        public byte[] Ask(int _unitID, params byte[] _pdu)
        {
            if (client == null)
                client = new TcpClient("127.0.0.1", ModbusPort);
            transID++;
            byte[] frame = new byte[7 + _pdu.Length];
            frame[0] = (byte)(transID >> 8);
            frame[1] = (byte)transID;
            frame[5] = (byte)(_pdu.Length + 1);
            frame[6] = (byte)_unitID;
            Array.Copy(_pdu, 0, frame, 7, _pdu.Length);
            client.GetStream().Write(frame, 0, frame.Length);

            DateTime endTime = DateTime.Now.AddMilliseconds(500);
            while (client.Available == 0 && DateTime.Now < endTime)
            {
                modServ.Process();
                Thread.Sleep(2);
            }
            if (client.Available == 0)
                return null;
            Thread.Sleep(20);
            byte[] reply = new byte[client.Available];
            client.GetStream().Read(reply, 0, reply.Length);
            Assert.Equal(frame[0], reply[0]);
            Assert.Equal(frame[1], reply[1]);
            Assert.Equal(reply.Length - 6, reply[5]);
            Assert.Equal((byte)_unitID, reply[6]);
            byte[] pdu = new byte[reply.Length - 7];
            Array.Copy(reply, 7, pdu, 0, pdu.Length);
            return pdu;
        }
    }

    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
