/*
 * Acts as a Modbus TCP client of the shared server through the fixture's Ask, which returns each
 * reply's PDU, and checks the RTU tables through the IRTULink. One test walks every served read
 * and write function code. One checks exception replies for bad addresses, quantities, lengths and
 * unserved codes. One checks that a port opened twice stays open until the second close. One
 * checks that disabled or unknown units get no answer.
 */
using System;
using System.Net.Sockets;
using ARTS_Modbus;
using ARTS_MODIntf;
using Xunit;

namespace ARTSModbus.Tests
{
    [Collection("Server")]
    public class ModbusServingTests
    {
        ServerFixture fixture;

        public ModbusServingTests(ServerFixture _fixture)
        {
            fixture = _fixture;
        }

        int Read(Guid _rtuKey, GeneralDef.DataType _type, int _address)
        {
            int value;
            Assert.True(fixture.rtuLink.ReadData(_rtuKey, _type, _address, out value));
            return value;
        }

        [Fact]
        public void ClientReadsAndWritesThroughEachServedFunctionCode()
        {
            Guid rtu = fixture.CreateRTU(1, true);
            // Discrete inputs 0 and 2 make the FC2 read of four inputs return 0x05. Input register
            // 1 holds 300, which is sent as 0x01 0x2C.
            fixture.rtuLink.WriteData(rtu, GeneralDef.DataType.DiscreteInput, 0, 1);
            fixture.rtuLink.WriteData(rtu, GeneralDef.DataType.DiscreteInput, 2, 1);
            fixture.rtuLink.WriteData(rtu, GeneralDef.DataType.InputRegister, 1, 300);
            fixture.rtuLink.WriteData(rtu, GeneralDef.DataType.HoldingRegister, 0, 0x1234);

            // FC5 writes one coil, FC1 reads it back packed eight to a byte.
            Assert.Equal(new byte[] { 5, 0, 1, 0xFF, 0 }, fixture.Ask(1, 5, 0, 1, 0xFF, 0));
            Assert.Equal(new byte[] { 1, 1, 0x02 }, fixture.Ask(1, 1, 0, 0, 0, 8));
            Assert.Equal(new byte[] { 2, 1, 0x05 }, fixture.Ask(1, 2, 0, 0, 0, 4));
            // Two registers take four data bytes: 0x1234 from register 0 and 0 from register 1.
            Assert.Equal(new byte[] { 3, 4, 0x12, 0x34, 0, 0 }, fixture.Ask(1, 3, 0, 0, 0, 2));
            Assert.Equal(new byte[] { 4, 4, 0, 0, 0x01, 0x2C }, fixture.Ask(1, 4, 0, 0, 0, 2));

            Assert.Equal(new byte[] { 6, 0, 2, 0, 0xFF }, fixture.Ask(1, 6, 0, 2, 0, 0xFF));
            Assert.Equal(255, Read(rtu, GeneralDef.DataType.HoldingRegister, 2));

            // Coils 2..5 from the bits 0101 (lowest first): coils 3 and 5 set.
            Assert.Equal(new byte[] { 15, 0, 2, 0, 4 }, fixture.Ask(1, 15, 0, 2, 0, 4, 1, 0x0A));
            Assert.Equal(0, Read(rtu, GeneralDef.DataType.Coil, 2));
            Assert.Equal(1, Read(rtu, GeneralDef.DataType.Coil, 3));
            Assert.Equal(1, Read(rtu, GeneralDef.DataType.Coil, 5));

            // FC16 writes 0x012C and 0x0190 to registers 4 and 5, and the reply echoes only the
            // start address and the quantity.
            Assert.Equal(new byte[] { 16, 0, 4, 0, 2 }, fixture.Ask(1, 16, 0, 4, 0, 2, 4, 0x01, 0x2C, 0x01, 0x90));
            Assert.Equal(300, Read(rtu, GeneralDef.DataType.HoldingRegister, 4));
            Assert.Equal(400, Read(rtu, GeneralDef.DataType.HoldingRegister, 5));

            // (0x1234 AND 0x00F2) OR (0x0025 AND NOT 0x00F2) = 0x0035
            Assert.Equal(new byte[] { 22, 0, 0, 0, 0xF2, 0, 0x25 }, fixture.Ask(1, 22, 0, 0, 0, 0xF2, 0, 0x25));
            Assert.Equal(0x35, Read(rtu, GeneralDef.DataType.HoldingRegister, 0));

            // FC23 writes register 6 first, then reads 5..6.
            Assert.Equal(new byte[] { 23, 4, 0x01, 0x90, 0, 7 }, fixture.Ask(1, 23, 0, 5, 0, 2, 0, 6, 0, 1, 2, 0, 7));
        }

        [Fact]
        public void BadRequestsGetExceptionReplies()
        {
            fixture.CreateRTU(2, true);
            // address past the table, quantity 0, FC5 value neither 0xFF00 nor 0
            Assert.Equal(new byte[] { 0x83, 2 }, fixture.Ask(2, 3, 0, 7, 0, 2));
            Assert.Equal(new byte[] { 0x81, 2 }, fixture.Ask(2, 1, 0, 8, 0, 1));
            Assert.Equal(new byte[] { 0x83, 3 }, fixture.Ask(2, 3, 0, 0, 0, 0));
            // A byte count that does not match the quantity gets exception 3: four coils need one
            // byte, not two, and one register needs two bytes, not four.
            Assert.Equal(new byte[] { 0x8F, 3 }, fixture.Ask(2, 15, 0, 0, 0, 4, 2, 0x0F));
            Assert.Equal(new byte[] { 0x90, 3 }, fixture.Ask(2, 16, 0, 0, 0, 1, 4, 0, 1));
            Assert.Equal(new byte[] { 0x85, 3 }, fixture.Ask(2, 5, 0, 0, 0x12, 0x34));
            // a frame too short for its fields, and FC15 with 4 coils but no data byte
            foreach (byte fc in new byte[] { 4, 5, 6, 15, 16, 23 })
                Assert.Equal(new byte[] { (byte)(fc | 0x80), 3 }, fixture.Ask(2, fc, 0, 0));
            Assert.Equal(new byte[] { 0x8F, 3 }, fixture.Ask(2, 15, 0, 0, 0, 4, 0));
            // a code with no handler, and the handlers that refuse by design
            Assert.Equal(new byte[] { 0x89, 1 }, fixture.Ask(2, 9, 0, 0, 0, 1));
            Assert.Equal(new byte[] { 0x87, 1 }, fixture.Ask(2, 7));
            foreach (byte fc in new byte[] { 7, 8, 11, 12, 17, 20, 21, 24, 43 })
                Assert.Equal(new byte[] { (byte)(fc | 0x80), 1 }, fixture.Ask(2, fc, 0, 0, 0, 1));
        }

        [Fact]
        public void AListenerSharedByTwoUsersStaysOpenUntilBothClose()
        {
            // Using the next port up keeps this test clear of the fixture's own listener.
            const int port = ServerFixture.ModbusPort + 1;
            ConnectionManager.gRef.OpenListener(port);
            // Two opens and one close leave the listener up, so the connect works. Only the second
            // close stops it, and the next connect then fails.
            ConnectionManager.gRef.OpenListener(port);
            ConnectionManager.gRef.CloseListener(port);
            new TcpClient("127.0.0.1", port).Close();
            ConnectionManager.gRef.CloseListener(port);
            Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", port));
        }

        [Fact]
        public void DisabledOrUnknownUnitsGetNoAnswer()
        {
            // Ask waits 500 ms and returns null when nothing arrives. That happens for disabled
            // unit 3 and for unit 200, which was never created. Once enabled, unit 3 answers, and
            // its register 0 is still 0.
            Guid rtu = fixture.CreateRTU(3, false);
            Assert.Null(fixture.Ask(3, 3, 0, 0, 0, 1));
            Assert.Null(fixture.Ask(200, 3, 0, 0, 0, 1));
            fixture.rtuLink.Enable(rtu, true);
            Assert.Equal(new byte[] { 3, 2, 0, 0 }, fixture.Ask(3, 3, 0, 0, 0, 1));
        }
    }
}
