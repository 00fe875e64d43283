using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Soap;
using ARTS_MODIntf;

namespace ModServTCP
{
    /// <summary>
    /// The hub of the program: lists the RTUs, adds and changes them and opens the other windows.
    /// Each RTU has at most one data window and one debug window open.
    /// </summary>
    public partial class MainWindow : Form
    {
        public static MainWindow gRef;

        /// <summary>
        /// Key is the RTU UID. The polling thread reads the data windows, so both tables are
        /// synchronized.
        /// </summary>
        private Hashtable rtuDataForms;
        private Hashtable rtuDebugForms;
        private bool saveFlag;

        private delegate void TrialErrorCallback();

        public MainWindow()
        {
            gRef = this;
            rtuDataForms = Hashtable.Synchronized(new Hashtable());
            rtuDebugForms = Hashtable.Synchronized(new Hashtable());
            saveFlag = false;
            InitializeComponent();
            RefreshRTUList();
        }

        /// <summary>
        /// Called by the polling thread for each changed point; only an open data window shows it.
        /// </summary>
        public void UpdateData(int _uid, GeneralDef.DataType _type, int _address, int _val)
        {
            RTUDataForm rtuDataForm = (RTUDataForm)rtuDataForms[_uid];
            if (rtuDataForm == null)
                return;
            // A window that closes while the value is on its way drops it.
            try
            {
                RTUDataForm.UpdateValue(rtuDataForm, _type, _address, _val);
            }
            catch
            {
            }
        }

        public void RemoveRTUDataForm(int _uid)
        {
            rtuDataForms.Remove(_uid);
        }

        public void RemoveRTUDebugForm(int _uid)
        {
            rtuDebugForms.Remove(_uid);
        }

        /// <summary>
        /// True marks the configuration changed since it was last saved or opened.
        /// </summary>
        public void SetSaveFlag(bool _saveFlag)
        {
            saveFlag = _saveFlag;
        }

        /// <summary>
        /// Called by the polling thread once the trial is over; RTUs can no longer be added or
        /// changed.
        /// </summary>
        public void TrialError()
        {
            if (InvokeRequired)
            {
                Invoke(new TrialErrorCallback(TrialError));
                return;
            }
            addGroupBox.Enabled = false;
            newMenuItem.Enabled = false;
            openMenuItem.Enabled = false;
            enableMenuItem.Enabled = false;
            disableMenuItem.Enabled = false;
            deleteMenuItem.Enabled = false;
            Text = "ModServTCP - the trial period is over";
        }

        private void RefreshRTUList()
        {
            string selectedUID = (rtuListView.SelectedItems.Count > 0) ? rtuListView.SelectedItems[0].Text : "";
            rtuListView.Items.Clear();
            foreach (int uid in Modbus.gRef.GetRTUUIDList(Modbus.RTUEnableStatus.Both))
            {
                bool enFlag;
                Modbus.gRef.GetRTUEnableStatus(uid, out enFlag);
                ListViewItem item = rtuListView.Items.Add(uid.ToString());
                item.SubItems.Add(enFlag ? "Enable" : "Disable");
                item.Selected = (item.Text == selectedUID);
            }
        }

        private bool GetSelectedUID(out int _uid)
        {
            _uid = 0;
            if (rtuListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("Please select an RTU first", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            _uid = int.Parse(rtuListView.SelectedItems[0].Text);
            return true;
        }

        private void CloseRTUForms(int _uid)
        {
            // Each form's OnClosed removes it from its table.
            Form form = (Form)rtuDataForms[_uid];
            if (form != null)
                form.Close();
            form = (Form)rtuDebugForms[_uid];
            if (form != null)
                form.Close();
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Modbus.gRef.AddRTU(int.Parse(uidTextBox.Text), int.Parse(diTextBox.Text), int.Parse(coilTextBox.Text),
                                        int.Parse(irTextBox.Text), int.Parse(hrTextBox.Text)))
                {
                    MessageBox.Show("Error in RTU parameters", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch
            {
                MessageBox.Show("Error in RTU parameters", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            SetSaveFlag(true);
            RefreshRTUList();
        }

        private void deleteMenuItem_Click(object sender, EventArgs e)
        {
            int uid;
            if (!GetSelectedUID(out uid))
                return;
            CloseRTUForms(uid);
            Modbus.gRef.DeleteRTU(uid);
            Simul_Manager.gRef.RemoveRTU(uid);
            NoteManager.gRef.RemoveRTU(uid);
            SetSaveFlag(true);
            RefreshRTUList();
        }

        private void enableMenuItem_Click(object sender, EventArgs e)
        {
            int uid;
            if (!GetSelectedUID(out uid))
                return;
            Modbus.gRef.EnableRTU(uid);
            SetSaveFlag(true);
            RefreshRTUList();
        }

        private void disableMenuItem_Click(object sender, EventArgs e)
        {
            int uid;
            if (!GetSelectedUID(out uid))
                return;
            Modbus.gRef.DisableRTU(uid);
            SetSaveFlag(true);
            RefreshRTUList();
        }

        private void dataMenuItem_Click(object sender, EventArgs e)
        {
            int uid;
            if (!GetSelectedUID(out uid))
                return;
            RTUDataForm form = (RTUDataForm)rtuDataForms[uid];
            if (form == null)
            {
                form = new RTUDataForm(uid);
                form.Show();
                rtuDataForms[uid] = form;
            }
            form.Activate();
        }

        private void debugMenuItem_Click(object sender, EventArgs e)
        {
            int uid;
            if (!GetSelectedUID(out uid))
                return;
            RTUDebugInfo form = (RTUDebugInfo)rtuDebugForms[uid];
            if (form == null)
            {
                form = new RTUDebugInfo(uid);
                form.Show();
                rtuDebugForms[uid] = form;
            }
            form.Activate();
        }

        private void soeMenuItem_Click(object sender, EventArgs e)
        {
            int uid;
            if (GetSelectedUID(out uid))
                new RTUSoEForm(uid).Show();
        }

        private void statisticsMenuItem_Click(object sender, EventArgs e)
        {
            int uid;
            if (!GetSelectedUID(out uid))
                return;
            string[] names = { "Discrete Inputs", "Coils", "Input Registers", "Holding Registers" };
            GeneralDef.DataType[] types = { GeneralDef.DataType.DiscreteInput, GeneralDef.DataType.Coil,
                                            GeneralDef.DataType.InputRegister, GeneralDef.DataType.HoldingRegister };
            // One line per point type: the change-of-state count of each point, in address order.
            string text = "";
            for (int i = 0; i < types.Length; i++)
                text += names[i] + ": " + String.Join(", ", Modbus.gRef.GetCOS(uid, types[i], Modbus.StsParamType.CoS).ToArray()) + "\n";
            MessageBox.Show(text, "Statistics: RTU UID: " + uid.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void resetStatisticsMenuItem_Click(object sender, EventArgs e)
        {
            int uid;
            if (GetSelectedUID(out uid))
                Modbus.gRef.ResetRTUCOS(uid);
        }

        private void rtuInfoMenuItem_Click(object sender, EventArgs e)
        {
            new RTUInfoForm().Show();
        }

        private void clientsMenuItem_Click(object sender, EventArgs e)
        {
            ArrayList channels;
            Modbus.gRef.GetLinkInfo(out channels);
            string text = "";
            foreach (GeneralDef.ChannelInfoType channel in channels)
                text += channel.serverName + ":" + channel.serverPort + "\n";
            if (text == "")
                text = "No Modbus client is connected";
            MessageBox.Show(text, "Clients", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void licenseMenuItem_Click(object sender, EventArgs e)
        {
            new LicenseForm().ShowDialog();
        }

        private void helpWindowMenuItem_Click(object sender, EventArgs e)
        {
            new HelpWindow().Show();
        }

        private void newMenuItem_Click(object sender, EventArgs e)
        {
            NewConfiguration();
        }

        private void NewConfiguration()
        {
            foreach (int uid in Modbus.gRef.GetRTUUIDList(Modbus.RTUEnableStatus.Both))
                CloseRTUForms(uid);
            Modbus.gRef.DeleteAllRTUs();
            Simul_Manager.gRef.Empty();
            NoteManager.gRef.Empty();
            SetSaveFlag(false);
            RefreshRTUList();
        }

        private void saveMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "ModServTCP File (*.xml) | *.xml";
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            try
            {
                SaveFile(dlg.FileName);
            }
            catch
            {
                MessageBox.Show("Error in saving the file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void openMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "ModServTCP File (*.xml) | *.xml";
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            try
            {
                OpenFile(dlg.FileName);
            }
            catch
            {
                MessageBox.Show("Error in opening the file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// One SOAP file: the RTUs, then the keys and values of the simulators and of the notes.
        /// </summary>
        public void SaveFile(string _fileName)
        {
            ArrayList content = new ArrayList();
            content.Add(RTUInfoHandler.GetRTUInfo());
            content.Add(Simul_Manager.gRef.GetKeys());
            content.Add(Simul_Manager.gRef.GetValues());
            content.Add(NoteManager.gRef.GetKeys());
            content.Add(NoteManager.gRef.GetValues());
            FileStream file = new FileStream(_fileName, FileMode.Create);
            new SoapFormatter().Serialize(file, content);
            file.Close();
            SetSaveFlag(false);
        }

        public void OpenFile(string _fileName)
        {
            FileStream file = new FileStream(_fileName, FileMode.Open);
            ArrayList content = (ArrayList)new SoapFormatter().Deserialize(file);
            file.Close();
            NewConfiguration();
            foreach (RTUInfoHandler rtuInfo in (ArrayList)content[0])
            {
                Modbus.gRef.AddRTU(rtuInfo.uid, rtuInfo.diNo, rtuInfo.cNo, rtuInfo.irNo, rtuInfo.hrNo);
                if (rtuInfo.enableStatus)
                    Modbus.gRef.EnableRTU(rtuInfo.uid);
            }
            Simul_Manager.gRef.Load((ArrayList)content[1], (ArrayList)content[2]);
            NoteManager.gRef.Load((ArrayList)content[3], (ArrayList)content[4]);
            SetSaveFlag(false);
            RefreshRTUList();
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (saveFlag)
            {
                DialogResult answer = MessageBox.Show("The configuration has changed. Save it first?", "Attention",
                                                      MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (answer == DialogResult.Cancel)
                    e.Cancel = true;
                else if (answer == DialogResult.Yes)
                    saveMenuItem_Click(this, e);
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Closing ends the program: the polling thread stops and the Modbus TCP port is closed.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            Modbus.runFlag = false;
            foreach (int uid in Modbus.gRef.GetRTUUIDList(Modbus.RTUEnableStatus.Both))
                CloseRTUForms(uid);
            if (Modbus.gRef.modServ != null)
                Modbus.gRef.modServ.ShutDown();
            base.OnClosed(e);
        }
    }
}
