/*
 * Drives the running program end to end through ProgramFixture. The tests click per-RTU
 * context-menu items in the main window, send Modbus TCP requests with ProgramFixture.Ask, and
 * read list views on the UI thread through OnUI. Updates reach the windows asynchronously, so the
 * tests poll for them with ProgramFixture.WaitFor. The Modbus, simulator and note managers are
 * process-wide singletons. Each test therefore works on its own UID (1 to 9) and deletes it, or
 * clears everything with the New menu item, before it ends.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ARTS_MODIntf;
using ModServTCP;
using Xunit;

namespace ModServTCP.Tests
{
    [Collection("Program")]
    public class ProgramTests
    {
        ProgramFixture fixture;

        public ProgramTests(ProgramFixture _fixture)
        {
            fixture = _fixture;
        }

        static PointData Point(int _uid, GeneralDef.DataType _type, int _address)
        {
            PointData pointData;
            pointData.rtuUID = _uid;
            pointData.dataType = _type;
            pointData.pointAddr = _address;
            return pointData;
        }

        /// <summary>
        /// The success flag from GetValue is ignored, so the caller gets whatever GetValue writes
        /// to the out value.
        /// </summary>
        static int Value(int _uid, GeneralDef.DataType _type, int _address)
        {
            int value;
            Modbus.gRef.GetValue(_uid, _type, _address, out value);
            return value;
        }

        /// <summary>
        /// Reads a WinForms control, so callers wrap it in OnUI.
        /// </summary>
        static string Cell(ListView _list, int _row, int _col)
        {
            return _list.Items[_row].SubItems[_col].Text;
        }

        [Fact]
        public void AnRTUIsAddedEnabledDisabledAndDeletedFromTheMainWindow()
        {
            fixture.AddRTU(1, 4);
            Assert.Equal("Disable", fixture.RTUListStatus(1));
            Assert.True(Modbus.gRef.rtuList.Contains(1));
            fixture.ClickForRTU(1, "enableMenuItem");
            Assert.Equal("Enable", fixture.RTUListStatus(1));
            // Reads one holding register from address 0 of unit 1. The reply without its MBAP
            // header is function 3, byte count 2, and the value 0x0000.
            Assert.Equal(new byte[] { 3, 2, 0, 0 }, ProgramFixture.Ask(1, 3, 0, 0, 0, 1));
            fixture.ClickForRTU(1, "disableMenuItem");
            Assert.Equal("Disable", fixture.RTUListStatus(1));

            Simul_Manager.gRef.SetObj(Point(1, GeneralDef.DataType.Coil, 0), new Simulator(0, 1, 100));
            NoteManager.gRef.SetObj(Point(1, GeneralDef.DataType.Coil, 0), new Note("Valve", ""));
            fixture.ClickForRTU(1, "dataMenuItem");
            // Deleting from the menu also removes the RTU's simulators and notes, and it closes
            // its data window opened just before.
            fixture.ClickForRTU(1, "deleteMenuItem");
            Assert.Null(fixture.RTUListStatus(1));
            Assert.False(Modbus.gRef.rtuList.Contains(1));
            Obj obj;
            Assert.False(Simul_Manager.gRef.GetObj(Point(1, GeneralDef.DataType.Coil, 0), out obj));
            Assert.False(NoteManager.gRef.GetObj(Point(1, GeneralDef.DataType.Coil, 0), out obj));
            Assert.Null(fixture.OpenForm<RTUDataForm>(f => f.uid == 1));
        }

        [Fact]
        public void AValueSetByHandReachesAModbusClientAndTheDataWindow()
        {
            fixture.AddRTU(2, 4);
            fixture.ClickForRTU(2, "enableMenuItem");
            fixture.ClickForRTU(2, "dataMenuItem");
            RTUDataForm dataForm = fixture.OpenForm<RTUDataForm>(f => f.uid == 2);
            Assert.NotNull(dataForm);

            Modbus.gRef.SetValue(2, GeneralDef.DataType.DiscreteInput, 1, 1);
            // Reads 4 discrete inputs from address 0. Only address 1 is set, so the single data
            // byte is 0x02, that is bit 1.
            Assert.Equal(new byte[] { 2, 1, 0x02 }, ProgramFixture.Ask(2, 2, 0, 0, 0, 4));
            // The window is updated asynchronously, so the test polls the cell instead of reading
            // it once.
            Assert.True(ProgramFixture.WaitFor(() => fixture.OnUI(() => Cell(dataForm.dLV, 1, 1)) == "1"));

            // Asking again brings the open window forward instead of opening another.
            fixture.ClickForRTU(2, "dataMenuItem");
            Assert.Single(fixture.OnUI(() => Application.OpenForms.OfType<RTUDataForm>().Where(f => f.uid == 2).ToArray()));
            fixture.OnUI(() => dataForm.Close());
        }

        [Fact]
        public void EachSimulatorDrivesItsPoint()
        {
            fixture.AddRTU(3, 4);
            int first;
            // All three simulators step every 10 ms, so the waits below finish quickly.
            Simul_Manager.gRef.SetObj(Point(3, GeneralDef.DataType.HoldingRegister, 0), new Simul_Ramp(0, 100, 10, out first));
            Simul_Manager.gRef.SetObj(Point(3, GeneralDef.DataType.Coil, 1), new Simul_FlipFlop(0, 1, 10, out first));
            Simul_Manager.gRef.SetObj(Point(3, GeneralDef.DataType.InputRegister, 2), new Simul_Random(10, 20, 10, out first));

            // A ramp from 0 reaching at least 3 shows that it has stepped several times.
            Assert.True(ProgramFixture.WaitFor(() => Value(3, GeneralDef.DataType.HoldingRegister, 0) >= 3));
            Assert.True(ProgramFixture.WaitFor(() => Value(3, GeneralDef.DataType.Coil, 1) == 1));
            Assert.True(ProgramFixture.WaitFor(() => Value(3, GeneralDef.DataType.InputRegister, 2) >= 10));
            // The random range is 10 to 20, but values stay in 10 to 19, as in the rules tests.
            Assert.InRange(Value(3, GeneralDef.DataType.InputRegister, 2), 10, 19);
            Modbus.gRef.DeleteRTU(3);
            // The RTU is deleted through Modbus directly, so its simulators are removed with a
            // separate call.
            Simul_Manager.gRef.RemoveRTU(3);
        }

        [Fact]
        public void ANoteIsStoredAndShownInTheDataWindow()
        {
            fixture.AddRTU(4, 4);
            fixture.OnUI(() =>
            {
                NoteEntry noteEntry = new NoteEntry(4, GeneralDef.DataType.DiscreteInput, 2);
                noteEntry.Show();
                noteEntry.Controls.Find("noteTextBox", true)[0].Text = "Pump";
                ((Button)noteEntry.Controls.Find("okButton", true)[0]).PerformClick();
                // appliedFlag is set once OK has stored the note for discrete input 2 of RTU 4.
                Assert.True(noteEntry.appliedFlag);
            });
            fixture.ClickForRTU(4, "dataMenuItem");
            RTUDataForm dataForm = fixture.OpenForm<RTUDataForm>(f => f.uid == 4);
            // Column 2 of the discrete-input rows holds notes: row 2 has "Pump" and row 1, which
            // has no note, is empty.
            Assert.Equal("Pump", fixture.OnUI(() => Cell(dataForm.dLV, 2, 2)));
            Assert.Equal("", fixture.OnUI(() => Cell(dataForm.dLV, 1, 2)));
            fixture.ClickForRTU(4, "deleteMenuItem");
        }

        [Fact]
        public void TheSOEWindowListsAPointsChangesNewestFirst()
        {
            fixture.AddRTU(5, 4);
            Modbus.gRef.SetValue(5, GeneralDef.DataType.HoldingRegister, 3, 5);
            // The same value written twice gives one event, since only a change is recorded.
            Modbus.gRef.SetValue(5, GeneralDef.DataType.HoldingRegister, 3, 5);
            // early in a second, so the time has fewer than 100 milliseconds
            ProgramFixture.WaitFor(() => DateTime.Now.Millisecond < 20, 2000);
            Modbus.gRef.SetValue(5, GeneralDef.DataType.HoldingRegister, 3, 6);
            fixture.ClickForRTU(5, "soeMenuItem");
            // No UID filter is used, because only one SOE window is open at this point.
            RTUSoEForm soeForm = fixture.OpenForm<RTUSoEForm>(f => true);
            string[] values = fixture.OnUI(() =>
            {
                ((ComboBox)soeForm.Controls.Find("pointTypeComboBox", true)[0]).SelectedIndex = 3;
                soeForm.Controls.Find("addressTextBox", true)[0].Text = "3";
                ((Button)soeForm.Controls.Find("updateButton", true)[0]).PerformClick();
                ListView list = (ListView)soeForm.Controls.Find("soeListView", true)[0];
                string[] cells = list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
                // The millisecond part is padded to three digits even when it is below 100.
                Assert.Matches(@"\.\d{3}$", list.Items[0].Text);
                soeForm.Close();
                return cells;
            });
            // Newest first: the change to 6 is listed above the first change to 5.
            Assert.Equal(new string[] { "6", "5" }, values);
            fixture.ClickForRTU(5, "deleteMenuItem");
        }

        [Fact]
        public void TheDebugWindowReceivesEachRequestAndReply()
        {
            fixture.AddRTU(6, 4);
            fixture.ClickForRTU(6, "enableMenuItem");
            fixture.ClickForRTU(6, "debugMenuItem");
            RTUDebugInfo debugForm = fixture.OpenForm<RTUDebugInfo>(f => f.uid == 6);
            Assert.NotNull(debugForm);
            ProgramFixture.Ask(6, 4, 0, 0, 0, 2);
            ListView list = fixture.OnUI(() => (ListView)debugForm.Controls.Find("debugListView", true)[0]);
            // One request and one reply are logged, and each new row is inserted at the top.
            Assert.True(ProgramFixture.WaitFor(() => fixture.OnUI(() => list.Items.Count) == 2));
            // The text must match the program's label exactly, spelling included.
            Assert.Equal("Clinet to Server", fixture.OnUI(() => Cell(list, 1, 1)));
            Assert.Equal("Server to Client", fixture.OnUI(() => Cell(list, 0, 1)));
            Assert.Equal("4", fixture.OnUI(() => Cell(list, 0, 2)));
            // The request bytes are transaction 0, protocol 0, length 6, unit 6 and function 4.
            Assert.StartsWith("00 00 00 00 00 06 06 04", fixture.OnUI(() => Cell(list, 1, 3)));
            // A time with 5 milliseconds must show as ".005" in the newest row.
            fixture.OnUI(() => debugForm.DbgMsgHandler(new DateTime(2026, 1, 1, 10, 0, 0, 5), GeneralDef.MessageDir.CtoS, 6, 4, new byte[] { 4 }));
            Assert.EndsWith(".005", fixture.OnUI(() => Cell(list, 0, 0)));
            fixture.ClickForRTU(6, "deleteMenuItem");
            Assert.Null(fixture.OpenForm<RTUDebugInfo>(f => f.uid == 6));
        }

        [Fact]
        public void SavingThenOpeningRestoresRTUsSimulatorsAndNotes()
        {
            fixture.AddRTU(7, 3);
            fixture.ClickForRTU(7, "enableMenuItem");
            // RTU 8 is added without the menu, so it stays disabled and its sizes 1, 2, 3 and 4
            // must survive the save.
            Modbus.gRef.AddRTU(8, 1, 2, 3, 4);
            int first;
            // A rate of 60000 keeps these simulators from stepping on their own during the test.
            Simul_Manager.gRef.SetObj(Point(7, GeneralDef.DataType.HoldingRegister, 1), new Simul_Ramp(5, 9, 60000, out first));
            Simul_Manager.gRef.SetObj(Point(7, GeneralDef.DataType.InputRegister, 2), new Simul_Random(100, 102, 60000, out first));
            NoteManager.gRef.SetObj(Point(8, GeneralDef.DataType.Coil, 1), new Note("Door", ""));
            string fileName = Path.Combine(Path.GetTempPath(), "ModServTCP.Tests.xml");
            fixture.OnUI(() => MainWindow.gRef.SaveFile(fileName));

            // New empties the RTU list, the simulators and the notes.
            fixture.OnUI(() => fixture.ClickMenu("newMenuItem"));
            Assert.Empty(Modbus.gRef.rtuList);
            Assert.Empty(Simul_Manager.gRef.GetKeys());
            Assert.Empty(NoteManager.gRef.GetKeys());

            fixture.OnUI(() => MainWindow.gRef.OpenFile(fileName));
            Assert.Equal("Enable", fixture.RTUListStatus(7));
            Assert.Equal("Disable", fixture.RTUListStatus(8));
            // The reloaded RTU 8 has 4 holding registers and 1 discrete input, the sizes it was
            // added with.
            Assert.Equal(4, Modbus.gRef.GetDataValues(8, GeneralDef.DataType.HoldingRegister).Count);
            Assert.Single(Modbus.gRef.GetDataValues(8, GeneralDef.DataType.DiscreteInput));
            Obj obj;
            Assert.True(Simul_Manager.gRef.GetObj(Point(7, GeneralDef.DataType.HoldingRegister, 1), out obj));
            Simulator.SmulType type;
            int min, max, rate;
            ((Simulator)obj).GetSimSetting(out type, out min, out max, out rate);
            Assert.Equal(new int[] { 5, 9, 60000 }, new int[] { min, max, rate });
            Assert.Equal(Simulator.SmulType.Ramp, type);
            // A loaded simulator steps at once.
            Assert.True(ProgramFixture.WaitFor(() => Value(7, GeneralDef.DataType.InputRegister, 2) >= 100));
            Assert.True(NoteManager.gRef.GetObj(Point(8, GeneralDef.DataType.Coil, 1), out obj));
            Assert.Equal("Door", ((Note)obj).GetName());
            fixture.OnUI(() => fixture.ClickMenu("newMenuItem"));
            File.Delete(fileName);
        }

        [Fact]
        public void StatisticsCountChangesUntilReset()
        {
            Modbus.gRef.AddRTU(9, 2, 2, 2, 2);
            Modbus.gRef.SetValue(9, GeneralDef.DataType.Coil, 1, 1);
            Modbus.gRef.SetValue(9, GeneralDef.DataType.Coil, 1, 1);
            Modbus.gRef.SetValue(9, GeneralDef.DataType.Coil, 1, 0);
            // Coil 1 goes 0 to 1, then 1 again with no change, then to 0, which makes 2 changes.
            // Coil 0 never changes, so its count is 0. The counts are unsigned.
            Assert.Equal(new ArrayList { 0u, 2u }, Modbus.gRef.GetCOS(9, GeneralDef.DataType.Coil, Modbus.StsParamType.CoS));
            Modbus.gRef.ResetRTUCOS(9);
            Assert.Equal(new ArrayList { 0u, 0u }, Modbus.gRef.GetCOS(9, GeneralDef.DataType.Coil, Modbus.StsParamType.CoS));
            Modbus.gRef.DeleteRTU(9);
        }

        [Fact]
        public void TheLicenseRefusesAKeyWhileTheTrialRuns()
        {
            License.gRef.VerifyLic(4, "Client", "ANY-KEY");
            // The key is refused: the license stays a trial, allows 65535 RTUs, and Process still
            // returns true.
            Assert.False(License.gRef.validLic);
            Assert.Equal("Trial", License.gRef.lic);
            Assert.Equal(65535, License.gRef.rtuNo);
            Assert.True(License.gRef.Process());
        }
    }
}
