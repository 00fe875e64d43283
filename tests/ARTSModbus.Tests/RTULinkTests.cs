/*
 * Calls the shared server's IRTULink directly, with no Modbus traffic. The tests cover creating,
 * enabling and destroying RTUs, point and group reads and writes, table resizing, event queuing by
 * each point's event status, files of records, the FIFO and object descriptions. Refusals come
 * back as false, and the tests check them for unknown keys, missing tables and addresses past the
 * end, beside the normal results. Each test uses its own unit ID, 10 to 17.
 */
using System;
using System.Collections;
using ARTS_Modbus;
using ARTS_MODIntf;
using Xunit;

namespace ARTSModbus.Tests
{
    [Collection("Server")]
    public class RTULinkTests
    {
        ServerFixture fixture;
        IRTULink link;

        public RTULinkTests(ServerFixture _fixture)
        {
            fixture = _fixture;
            link = fixture.rtuLink;
        }

        [Fact]
        public void RTUsAreCreatedEnabledAndDestroyed()
        {
            Guid full, sized, other;
            int size;
            bool enabled;
            // Created without sizes, the RTU gets a 65536-point holding-register table. A second
            // create for unit 10 is refused and yields Guid.Empty.
            Assert.True(link.Ctreate(10, out full));
            Assert.False(link.Ctreate(10, 1, 1, 1, 1, out other));
            Assert.Equal(Guid.Empty, other);
            Assert.True(link.GetDatabaseSize(full, GeneralDef.DataType.HoldingRegister, out size));
            Assert.Equal(65536, size);

            // The first size goes to discrete inputs and the fourth to holding registers. Records
            // have no table, so their size cannot be read.
            Assert.True(link.Ctreate(11, 1, 2, 3, 4, out sized));
            Assert.True(link.GetDatabaseSize(sized, GeneralDef.DataType.DiscreteInput, out size));
            Assert.Equal(1, size);
            Assert.True(link.GetDatabaseSize(sized, GeneralDef.DataType.HoldingRegister, out size));
            Assert.Equal(4, size);
            Assert.False(link.GetDatabaseSize(sized, GeneralDef.DataType.Record, out size));

            // A new RTU stays disabled until Enable is called.
            Assert.True(link.GetRTUEnableStatus(sized, out enabled));
            Assert.False(enabled);
            Assert.True(link.Enable(sized, true));
            Assert.True(link.GetRTUEnableStatus(sized, out enabled));
            Assert.True(enabled);

            // After Destroy the key is unknown: it no longer exists and cannot be destroyed again
            // or enabled. Unit 11 is untouched.
            Assert.True(link.Destroy(full));
            Assert.False(link.RTUExist(full));
            Assert.True(link.RTUExist(sized));
            Assert.False(link.Destroy(full));
            Assert.False(link.Enable(full, true));
            Assert.True(link.Destroy(sized));
        }

        [Fact]
        public void DataIsReadWrittenAndGroupWrittenWithinTheTables()
        {
            Guid rtu = fixture.CreateRTU(12, true);
            int value;
            Assert.True(link.WriteData(rtu, GeneralDef.DataType.HoldingRegister, 7, 500));
            Assert.True(link.ReadData(rtu, GeneralDef.DataType.HoldingRegister, 7, out value));
            Assert.Equal(500, value);
            // The fixture's tables hold eight points, so address 8 is past the end. Record data
            // and unknown keys are refused too.
            Assert.False(link.WriteData(rtu, GeneralDef.DataType.HoldingRegister, 8, 1));
            Assert.False(link.ReadData(rtu, GeneralDef.DataType.Record, 0, out value));
            Assert.False(link.ReadData(Guid.NewGuid(), GeneralDef.DataType.Coil, 0, out value));

            // WriteElement is a struct, so each Add boxes its fields as they stand, and the same
            // variable can be reused for the second element.
            GeneralDef.ElementGroup group = new GeneralDef.ElementGroup();
            GeneralDef.WriteElement element;
            element.dataType = GeneralDef.DataType.Coil;
            element.address = 1;
            element.value = 1;
            group.list.Add(element);
            element.address = 99;
            group.list.Add(element);
            GeneralDef.ResultGroup result;
            // The group call succeeds as a whole, while the result list reports each element: coil
            // 1 is written and address 99 fails. The failure does not undo coil 1.
            Assert.True(link.WriteGroupData(rtu, group, out result));
            Assert.Equal(new ArrayList { true, false }, result.list);
            Assert.True(link.ReadData(rtu, GeneralDef.DataType.Coil, 1, out value));
            Assert.Equal(1, value);
        }

        [Fact]
        public void TableSizesShrinkAndGrowOnlyWithinTheirTable()
        {
            Guid rtu = fixture.CreateRTU(13, true);
            int size, value;
            // Shrinking to 4 hides addresses 4 to 7, and growing back to 8 makes them readable
            // again.
            Assert.True(link.SetDatabaseSize(rtu, GeneralDef.DataType.HoldingRegister, 4));
            Assert.True(link.GetDatabaseSize(rtu, GeneralDef.DataType.HoldingRegister, out size));
            Assert.Equal(4, size);
            Assert.False(link.ReadData(rtu, GeneralDef.DataType.HoldingRegister, 5, out value));
            Assert.True(link.SetDatabaseSize(rtu, GeneralDef.DataType.HoldingRegister, 8));
            Assert.True(link.ReadData(rtu, GeneralDef.DataType.HoldingRegister, 7, out value));
            // The table holds 8 registers, so it cannot be made larger.
            Assert.False(link.SetDatabaseSize(rtu, GeneralDef.DataType.HoldingRegister, 9));
            // A negative size and the record type are refused. Address 8 stays unreadable, so the
            // refused resize to 9 left the size at 8.
            Assert.False(link.SetDatabaseSize(rtu, GeneralDef.DataType.Coil, -1));
            Assert.False(link.SetDatabaseSize(rtu, GeneralDef.DataType.Record, 1));
            Assert.False(link.ReadData(rtu, GeneralDef.DataType.HoldingRegister, 8, out value));
        }

        [Fact]
        public void EventsAreQueuedAsEachPointsEventStatusSays()
        {
            Guid rtu = fixture.CreateRTU(14, true);
            GeneralDef.DataType type;
            int address, value;
            TimeSpan noWait = TimeSpan.Zero;

            // Register 0 gets OnChange and register 1 gets AnyWrite. Address 50 lies outside the
            // table, so its entry fails while the group call still succeeds.
            GeneralDef.ElementGroup group = new GeneralDef.ElementGroup();
            GeneralDef.EventStatusElement status;
            status.dataType = GeneralDef.DataType.HoldingRegister;
            status.address = 0;
            status.eventType = GeneralDef.EventType.OnChange;
            group.list.Add(status);
            status.address = 1;
            status.eventType = GeneralDef.EventType.AnyWrite;
            group.list.Add(status);
            status.address = 50;
            group.list.Add(status);
            GeneralDef.ResultGroup result;
            Assert.True(link.SetGroupEventStatus(rtu, group, out result));
            Assert.Equal(new ArrayList { true, true, false }, result.list);

            // OnChange: only a real change; AnyWrite: every write; None: nothing.
            link.WriteData(rtu, GeneralDef.DataType.HoldingRegister, 0, 5);
            // Register 0 queues only the first write of 5, since the second changes nothing.
            // Register 1 queues its write of 0 even though the value is unchanged. Register 2,
            // never given a status, queues nothing.
            link.WriteData(rtu, GeneralDef.DataType.HoldingRegister, 0, 5);
            link.WriteData(rtu, GeneralDef.DataType.HoldingRegister, 1, 0);
            link.WriteData(rtu, GeneralDef.DataType.HoldingRegister, 2, 9);
            Assert.True(link.PopEvent(rtu, out type, out address, out value, noWait));
            Assert.Equal(GeneralDef.DataType.HoldingRegister, type);
            Assert.Equal(0, address);
            Assert.Equal(5, value);
            Assert.True(link.PopEvent(rtu, out type, out address, out value, noWait));
            Assert.Equal(1, address);
            // With a zero wait, PopEvent returns false at once when the queue is empty.
            Assert.False(link.PopEvent(rtu, out type, out address, out value, noWait));

            Assert.True(link.SetEventStatus(rtu, GeneralDef.DataType.HoldingRegister, 1, GeneralDef.EventType.None));
            link.WriteData(rtu, GeneralDef.DataType.HoldingRegister, 1, 3);
            Assert.False(link.PopEvent(rtu, out type, out address, out value, noWait));

            // A disabled RTU queues nothing.
            link.Enable(rtu, false);
            // The write made while the RTU is disabled queues no event, so even a 20 ms wait after
            // re-enabling finds nothing.
            link.WriteData(rtu, GeneralDef.DataType.HoldingRegister, 0, 6);
            link.Enable(rtu, true);
            Assert.False(link.PopEvent(rtu, out type, out address, out value, TimeSpan.FromMilliseconds(20)));
        }

        [Fact]
        public void FilesHoldRecordsAndEachWriteQueuesARecordEvent()
        {
            Guid rtu = fixture.CreateRTU(15, true);
            GeneralDef.DataType type;
            int address, value;
            // File 5 can be created only once. A file holds 10000 records, and an unknown file
            // reports size 0.
            Assert.True(link.CreateFile(rtu, 5));
            Assert.False(link.CreateFile(rtu, 5));
            Assert.True(link.VerifyFileID(rtu, 5));
            Assert.False(link.VerifyFileID(rtu, 6));
            Assert.Equal(10000, link.GetFileSize(rtu, 5));
            Assert.Equal(0, link.GetFileSize(rtu, 6));

            // A record write queues a Record event whose address is the record number, here 3,
            // with value 77.
            Assert.True(link.WriteRecord(rtu, 5, 3, 77));
            Assert.True(link.ReadRecord(rtu, 5, 3, out value));
            Assert.Equal(77, value);
            Assert.True(link.PopEvent(rtu, out type, out address, out value, TimeSpan.Zero));
            Assert.Equal(GeneralDef.DataType.Record, type);
            Assert.Equal(3, address);
            Assert.Equal(77, value);

            // Records run from 0 to 9999, so record 10000 is refused. The refused writes queue no
            // events.
            Assert.False(link.WriteRecord(rtu, 5, 10000, 1));
            Assert.False(link.WriteRecord(rtu, 6, 0, 1));
            Assert.False(link.ReadRecord(rtu, 6, 0, out value));
            Assert.False(link.PopEvent(rtu, out type, out address, out value, TimeSpan.Zero));
        }

        [Fact]
        public void FifoEntriesAreReadByPointer()
        {
            Guid rtu = fixture.CreateRTU(16, true);
            int value;
            Assert.Equal(0, link.GetFifoSize(rtu));
            Assert.True(link.PushFifo(rtu, 10));
            Assert.True(link.PushFifo(rtu, 20));
            Assert.True(link.PushFifo(rtu, 30));
            Assert.Equal(3, link.GetFifoSize(rtu));
            // PopFifo reads the entry at the given index without removing it. Index 1 gives 20,
            // index 0 gives 10, index 3 is past the end, and the size stays 3.
            Assert.True(link.PopFifo(rtu, 1, out value));
            Assert.Equal(20, value);
            Assert.True(link.PopFifo(rtu, 0, out value));
            Assert.Equal(10, value);
            Assert.False(link.PopFifo(rtu, 3, out value));
            Assert.Equal(3, link.GetFifoSize(rtu));
        }

        [Fact]
        public void ObjectDescriptionsAndThePrivateObjectFlagAreKept()
        {
            Guid rtu = fixture.CreateRTU(17, true);
            RTU unit;
            string desc;
            // GetRTU returns the RTU object for unit 17, so the link's changes can be read back
            // from it. Object 255 is refused, and the private-object flag starts false.
            Assert.True(RTUManager.gRef.GetRTU(17, out unit));
            Assert.True(link.UpdateObjDesc(rtu, 3, "Pump"));
            Assert.True(unit.GetObjDesc(3, out desc));
            Assert.Equal("Pump", desc);
            Assert.False(link.UpdateObjDesc(rtu, 255, "Past the table"));
            Assert.False(unit.GetPrivateObjectFlag());
            Assert.True(link.EnablePrivateObject(rtu, true));
            Assert.True(unit.GetPrivateObjectFlag());
        }
    }
}
