/*
 * Checks the IAdvAppLink diagnostics of the shared server: point change counts, function code
 * message counts, point blocking, the channel list, sequence-of-events queues and debug message
 * handlers. Points change through the fixture's IRTULink or through Modbus requests sent with Ask.
 * Each count is then read or cleared for one point, one data type, one unit or the whole server.
 * Every test makes its own unit ID, 20 to 26, because RTUs made in one test stay in the server
 * that all test classes share.
 */
using System;
using System.Collections;
using ARTS_MODIntf;
using Xunit;

namespace ARTSModbus.Tests
{
    [Collection("Server")]
    public class AdvAppLinkTests
    {
        ServerFixture fixture;
        IAdvAppLink adv;

        public AdvAppLinkTests(ServerFixture _fixture)
        {
            fixture = _fixture;
            adv = fixture.modServ.GetAdvAppLink();
        }

        /// <summary>
        /// Returns the change count of one point and fails the test if the read is refused; the
        /// roll-over flag and start time are dropped.
        /// </summary>
        uint Changes(int _uid, GeneralDef.DataType _type, int _address)
        {
            uint changeNo;
            bool rollOver;
            DateTime startTime;
            Assert.True(adv.ReadPointChangeNo(_uid, _type, _address, out changeNo, out rollOver, out startTime));
            return changeNo;
        }

        uint Messages(int _uid, int _fc)
        {
            uint msgNo;
            bool rollOver;
            DateTime startTime;
            Assert.True(adv.ReadFCMsgNo(_uid, _fc, out msgNo, out rollOver, out startTime));
            return msgNo;
        }

        [Fact]
        public void PointChangesAreCountedAndCleared()
        {
            Guid rtu = fixture.CreateRTU(20, true);
            Guid other = fixture.CreateRTU(21, true);
            GeneralDef.DataType hr = GeneralDef.DataType.HoldingRegister;
            // Only writes that alter the value are counted. Register 0 goes from 0 to 1, then gets
            // 1 again with no change, then 2, so unit 20 shows 2 for it. Register 1, coil 0 and
            // unit 21 are counted apart.
            fixture.rtuLink.WriteData(rtu, hr, 0, 1);
            fixture.rtuLink.WriteData(rtu, hr, 0, 1);
            fixture.rtuLink.WriteData(rtu, hr, 0, 2);
            fixture.rtuLink.WriteData(rtu, hr, 1, 1);
            fixture.rtuLink.WriteData(rtu, GeneralDef.DataType.Coil, 0, 1);
            fixture.rtuLink.WriteData(other, hr, 0, 1);
            Assert.Equal(2u, Changes(20, hr, 0));

            // Each clear covers a wider scope: one point, then one data type of unit 20, then all
            // of unit 20, then every unit. The reads in between show that points outside the scope
            // keep their counts.
            Assert.True(adv.ClearPointChangeNo(20, hr, 0));
            Assert.Equal(0u, Changes(20, hr, 0));
            Assert.Equal(1u, Changes(20, hr, 1));
            Assert.True(adv.ClearPointChangeNobyType(20, hr));
            Assert.Equal(0u, Changes(20, hr, 1));
            Assert.Equal(1u, Changes(20, GeneralDef.DataType.Coil, 0));
            Assert.True(adv.ClearPointChangeNoAll(20));
            Assert.Equal(0u, Changes(20, GeneralDef.DataType.Coil, 0));
            Assert.Equal(1u, Changes(21, hr, 0));
            Assert.True(adv.ClearPointChangeNoGlobal());
            Assert.Equal(0u, Changes(21, hr, 0));

            uint changeNo;
            bool rollOver;
            DateTime startTime;
            // Address 8 is past the fixture's eight-register table and unit 99 was never created,
            // so both calls are refused.
            Assert.False(adv.ReadPointChangeNo(20, hr, 8, out changeNo, out rollOver, out startTime));
            Assert.False(adv.ClearPointChangeNoAll(99));
        }

        [Fact]
        public void FunctionCodeMessagesAreCountedAndCleared()
        {
            fixture.CreateRTU(22, true);
            // Two FC3 reads and one FC1 read of point 0; each is counted under its own function
            // code.
            fixture.Ask(22, 3, 0, 0, 0, 1);
            fixture.Ask(22, 3, 0, 0, 0, 1);
            fixture.Ask(22, 1, 0, 0, 0, 1);
            Assert.Equal(2u, Messages(22, 3));
            Assert.True(adv.ClearFCMsgNo(22, 3));
            Assert.Equal(0u, Messages(22, 3));
            Assert.Equal(1u, Messages(22, 1));
            Assert.True(adv.ClearFCMsgNoAll(22));
            Assert.Equal(0u, Messages(22, 1));
            fixture.Ask(22, 1, 0, 0, 0, 1);
            Assert.True(adv.ClearFCMsgNoGlobal());
            Assert.Equal(0u, Messages(22, 1));

            uint msgNo;
            bool rollOver;
            DateTime startTime;
            Assert.False(adv.ReadFCMsgNo(22, 9, out msgNo, out rollOver, out startTime));
        }

        [Fact]
        public void ABlockedPointRefusesWritesUntilReleased()
        {
            Guid rtu = fixture.CreateRTU(23, true);
            GeneralDef.DataType hr = GeneralDef.DataType.HoldingRegister;
            bool blocked;
            DateTime blockTime;
            int value;
            // A blocked register refuses writes from both sides. The IRTULink write returns false,
            // and the FC6 request writing 5 leaves the register at 0. Register 3 still takes
            // writes.
            Assert.True(adv.BlockPoint(23, hr, 2, true));
            Assert.True(adv.ReadBlockStatus(23, hr, 2, out blocked, out blockTime));
            Assert.True(blocked);
            Assert.False(fixture.rtuLink.WriteData(rtu, hr, 2, 5));
            fixture.Ask(23, 6, 0, 2, 0, 5);
            fixture.rtuLink.ReadData(rtu, hr, 2, out value);
            Assert.Equal(0, value);
            Assert.True(fixture.rtuLink.WriteData(rtu, hr, 3, 5));

            Assert.True(adv.BlockPoint(23, hr, 2, false));
            Assert.True(adv.ReadBlockStatus(23, hr, 2, out blocked, out blockTime));
            Assert.False(blocked);
            Assert.True(fixture.rtuLink.WriteData(rtu, hr, 2, 5));
            Assert.False(adv.BlockPoint(23, hr, 8, true));
        }

        [Fact]
        public void ChannelsListTheConnectedClient()
        {
            fixture.CreateRTU(24, true);
            // The request makes sure the fixture's TCP client is connected, so at least one
            // channel exists, and it reports the client's loopback address.
            fixture.Ask(24, 3, 0, 0, 0, 1);
            ArrayList channels;
            Assert.True(adv.BrowseChannels(out channels));
            Assert.NotEmpty(channels);
            GeneralDef.ChannelInfoType channel = (GeneralDef.ChannelInfoType)channels[0];
            Assert.Equal("127.0.0.1", channel.serverName);
        }

        [Fact]
        public void PointAndFunctionCodeSOEAreDrainedByAReading()
        {
            Guid rtu = fixture.CreateRTU(25, true);
            GeneralDef.DataType ir = GeneralDef.DataType.InputRegister;
            // Writing 11, 11, 12 to input register 4 records two events, oldest first, because the
            // repeated 11 is no change. The second read returns nothing because reading empties
            // the queue.
            fixture.rtuLink.WriteData(rtu, ir, 4, 11);
            fixture.rtuLink.WriteData(rtu, ir, 4, 11);
            fixture.rtuLink.WriteData(rtu, ir, 4, 12);
            ArrayList soe;
            Assert.True(adv.ReadPointSOE(25, ir, 4, out soe));
            Assert.Equal(2, soe.Count);
            Assert.Equal(11, ((GeneralDef.PointSOEDataElement)((GeneralDef.SOEDataElement)soe[0]).eventData).value);
            Assert.Equal(12, ((GeneralDef.PointSOEDataElement)((GeneralDef.SOEDataElement)soe[1]).eventData).value);
            Assert.True(adv.ReadPointSOE(25, ir, 4, out soe));
            Assert.Empty(soe);

            // The FC4 request records one frame whose byte 7 is the function code, since the MBAP
            // header takes bytes 0 to 6.
            fixture.Ask(25, 4, 0, 4, 0, 1);
            Assert.True(adv.ReadFCSOE(25, 4, out soe));
            Assert.Single(soe);
            byte[] msg = ((GeneralDef.FCSOEDataElement)((GeneralDef.SOEDataElement)soe[0]).eventData).msgString;
            Assert.Equal(4, msg[7]);
            Assert.True(adv.ReadFCSOE(25, 4, out soe));
            Assert.Empty(soe);
            Assert.False(adv.ReadFCSOE(25, 9, out soe));
        }

        [Fact]
        public void DebugHandlersSeeEachRequestAndReplyUntilRemoved()
        {
            fixture.CreateRTU(26, true);
            ArrayList seen = new ArrayList();
            GeneralDef.DebugMessageHandler handler =
                (_time, _msgDir, _uid, _fc, _msg) => seen.Add(_msgDir + " " + _uid + " " + _fc + " " + _msg.Length);
            Guid key;
            Assert.True(adv.RegisterDbgMagHndlr(26, handler, out key));
            fixture.Ask(26, 3, 0, 0, 0, 1);
            // The request is 12 bytes: the 7-byte header, the function code, a two-byte address
            // and a two-byte quantity. The reply is 11 bytes: the header, the function code, the
            // byte count and one register.
            Assert.Equal(new ArrayList { "CtoS 26 3 12", "StoC 26 3 11" }, seen);

            // Removal works once. After that the key is unknown, the next request reaches no
            // handler, and registering for unit 99, which does not exist, is refused.
            Assert.True(adv.RemoveDbgMagHndlr(26, key));
            Assert.False(adv.RemoveDbgMagHndlr(26, key));
            fixture.Ask(26, 3, 0, 0, 0, 1);
            Assert.Equal(2, seen.Count);
            Assert.False(adv.RegisterDbgMagHndlr(99, handler, out key));
        }
    }
}
