/*
 * Checks that an IRTULink taken over HTTP from a ChannelManager works on the same server as the
 * in-process link. The proxy creates, enables, writes and reads unit 30, and a Modbus read then
 * returns the written value.
 */
using System;
using ARTS_Modbus;
using ARTS_MODIntf;
using Xunit;

namespace ARTSModbus.Tests
{
    [Collection("Server")]
    public class RemoteLinkTests
    {
        const int HttpPort = 18733;
        ServerFixture fixture;

        public RemoteLinkTests(ServerFixture _fixture)
        {
            fixture = _fixture;
        }

        [Fact]
        public void AProxyCreatesEnablesWritesAndReadsAnRTUOverHttp()
        {
            RemoteServer host = new RemoteServer(HttpPort, "DalleVia-ModServ");
            try
            {
                IRTULink remote = new ChannelManager("127.0.0.1", HttpPort).GetRTULink();
                Guid rtu;
                bool enabled;
                int value;
                Assert.True(remote.Ctreate(30, 8, 8, 8, 8, out rtu));
                Assert.True(remote.Enable(rtu, true));
                Assert.True(remote.GetRTUEnableStatus(rtu, out enabled));
                Assert.True(enabled);
                // 4321 is 0x10E1, so the FC3 read of register 3 below returns byte count 2
                // followed by 0x10 0xE1.
                Assert.True(remote.WriteData(rtu, GeneralDef.DataType.HoldingRegister, 3, 4321));
                Assert.True(remote.ReadData(rtu, GeneralDef.DataType.HoldingRegister, 3, out value));
                Assert.Equal(4321, value);
                // the same RTU serves Modbus TCP
                Assert.Equal(new byte[] { 3, 2, 0x10, 0xE1 }, fixture.Ask(30, 3, 0, 3, 0, 1));
            }
            finally
            {
                // Closing the host in finally frees the HTTP port even when an assertion fails.
                host.Close();
            }
        }
    }
}
