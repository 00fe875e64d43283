/*
 * Exercises rules that hold outside any window: how each simulator type steps, how the Modbus
 * singleton registers, enables, lists and deletes RTUs, how a point manager stores one object per
 * point, and how the data window filters updates by its tab. The tests share the "Program" xUnit
 * collection with ProgramFixture, so they run one at a time against the same process-wide
 * singletons. That is why each test uses its own UIDs (40 to 44) and removes them before it ends.
 */
using System;
using System.Collections;
using System.Linq;
using System.Threading;
using ARTS_MODIntf;
using ModServTCP;
using Xunit;

namespace ModServTCP.Tests
{
    [Collection("Program")]
    public class ProgramRulesTests
    {
        ProgramFixture fixture;

        public ProgramRulesTests(ProgramFixture _fixture)
        {
            fixture = _fixture;
        }

        /// <summary>
        /// Calls Process every 2 ms and keeps only the values it reports as new. There is no
        /// timeout: the loop ends only once _count values have come back.
        /// </summary>
        static ArrayList Steps(Simulator _simulator, int _count)
        {
            ArrayList values = new ArrayList();
            while (values.Count < _count)
            {
                Thread.Sleep(2);
                int value;
                if (_simulator.Process(out value))
                    values.Add(value);
            }
            return values;
        }

        /// <summary>
        /// Builds a Coil point by setting each struct field, since every point in this class is a
        /// coil.
        /// </summary>
        static PointData Point(int _uid, int _address)
        {
            PointData pointData;
            pointData.rtuUID = _uid;
            pointData.dataType = GeneralDef.DataType.Coil;
            pointData.pointAddr = _address;
            return pointData;
        }

        [Fact]
        public void SimulatorsRampWrapFlipAndStayWithinTheirLimits()
        {
            int first;
            // With range 0 to 2 and rate 0, the ramp starts at 0 and then yields 1, 2, wraps back
            // to 0, then 1.
            Simul_Ramp ramp = new Simul_Ramp(0, 2, 0, out first);
            Assert.Equal(0, first);
            Assert.Equal(new ArrayList { 1, 2, 0, 1 }, Steps(ramp, 4));
            // A flip-flop starts at its minimum, 3, and then alternates 7, 3, 7.
            Simul_FlipFlop flipFlop = new Simul_FlipFlop(3, 7, 0, out first);
            Assert.Equal(3, first);
            Assert.Equal(new ArrayList { 7, 3, 7 }, Steps(flipFlop, 3));
            Simul_Random random = new Simul_Random(5, 8, 0, out first);
            // The maximum of 8 is never reached, so every random value falls in 5 to 7.
            foreach (int value in Steps(random, 20))
                Assert.InRange(value, 5, 7);
            // Nothing is yielded before the rate has passed.
            int next;
            Assert.False(new Simul_Ramp(0, 2, 60000, out first).Process(out next));
        }

        [Fact]
        public void ModbusRefusesAUIDInUseAndListsRTUsByStatus()
        {
            // The sizes passed on the refused call differ, but only the UID decides whether it is
            // refused.
            Assert.True(Modbus.gRef.AddRTU(41, 1, 1, 1, 1));
            Assert.True(Modbus.gRef.AddRTU(40, 1, 1, 1, 1));
            Assert.False(Modbus.gRef.AddRTU(41, 2, 2, 2, 2));
            Modbus.gRef.EnableRTU(41);
            ArrayList all = Modbus.gRef.GetRTUUIDList(Modbus.RTUEnableStatus.Both);
            // 40 was added after 41 yet comes first, so the list is ordered by UID here.
            Assert.Equal(new ArrayList { 40, 41 }, all.GetRange(all.IndexOf(40), 2));
            Assert.Contains(41, Modbus.gRef.GetRTUUIDList(Modbus.RTUEnableStatus.En).Cast<int>());
            // Only 41 was enabled, so 40 keeps the disabled state it started with.
            Assert.DoesNotContain(40, Modbus.gRef.GetRTUUIDList(Modbus.RTUEnableStatus.En).Cast<int>());
            Assert.Contains(40, Modbus.gRef.GetRTUUIDList(Modbus.RTUEnableStatus.Dis).Cast<int>());

            // An unknown UID reads as nothing and a value set on it goes nowhere.
            Modbus.gRef.SetValue(99, GeneralDef.DataType.Coil, 0, 1);
            Assert.Empty(Modbus.gRef.GetDataValues(99, GeneralDef.DataType.Coil));
            Assert.False(Modbus.gRef.EnableRTU(99));
            // A second delete of the same UID returns false, because it is already gone.
            Assert.True(Modbus.gRef.DeleteRTU(40));
            Assert.False(Modbus.gRef.DeleteRTU(40));
            Modbus.gRef.DeleteRTU(41);
        }

        [Fact]
        public void ManagersKeepOneObjectAPointAndDropAnRTUsPoints()
        {
            NoteManager notes = NoteManager.gRef;
            // Add refuses a point that already has an object, while SetObj overwrites it, so
            // "third" replaces "first" and "second" is never stored.
            Assert.True(notes.Add(Point(42, 0), new Note("first", "")));
            Assert.False(notes.Add(Point(42, 0), new Note("second", "")));
            notes.SetObj(Point(42, 0), new Note("third", ""));
            notes.SetObj(Point(43, 0), new Note("other", ""));
            Obj obj;
            Assert.True(notes.GetObj(Point(42, 0), out obj));
            Assert.Equal("third", ((Note)obj).GetName());
            // The manager sets the stored object's pointData to the key it was stored under.
            Assert.Equal(Point(42, 0), obj.pointData);

            // RemoveRTU drops only UID 42's points, so UID 43's note survives.
            notes.RemoveRTU(42);
            Assert.False(notes.GetObj(Point(42, 0), out obj));
            Assert.True(notes.GetObj(Point(43, 0), out obj));
            notes.RemoveObj(Point(43, 0));
            // This check only passes if no other test in the collection has left notes behind.
            Assert.Empty(notes.GetKeys());
        }

        [Fact]
        public void TheDataWindowShowsOnlyTheTypeOfItsTab()
        {
            fixture.AddRTU(44, 2);
            fixture.ClickForRTU(44, "dataMenuItem");
            RTUDataForm dataForm = fixture.OpenForm<RTUDataForm>(f => f.uid == 44);
            fixture.OnUI(() =>
            {
                // Row 0 shows the discrete input written at address 0. Row 1 stays "0" even though
                // a coil was set to 1 at address 1, because the coil update does not reach the tab
                // on show.
                MainWindow.gRef.UpdateData(44, GeneralDef.DataType.Coil, 1, 1);
                MainWindow.gRef.UpdateData(44, GeneralDef.DataType.DiscreteInput, 0, 1);
                Assert.Equal("1", dataForm.dLV.Items[0].SubItems[1].Text);
                Assert.Equal("0", dataForm.dLV.Items[1].SubItems[1].Text);
                dataForm.Close();
            });
            // Once it is closed, the form is no longer among the open forms the fixture searches.
            Assert.Null(fixture.OpenForm<RTUDataForm>(f => f.uid == 44));
            Modbus.gRef.DeleteRTU(44);
        }
    }
}
