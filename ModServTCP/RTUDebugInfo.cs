/*
 * Shows the live message traffic of one RTU in a list, newest first, and can save it as a CSV
 * file. The constructor registers DbgMsgHandler with Modbus.gRef and receives a key. OnClosed
 * hands that key back with the same uid and tells the main window the form is gone. Messages may
 * arrive on other threads, so the handler re-enters itself on the form's thread before it touches
 * the list. The Freeze button stops updates, and saving is allowed only while frozen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace ModServTCP
{
    public class RTUDebugInfo : System.Windows.Forms.Form
    {
        /// <summary>
        /// The RTU this form listens to, used both to register and to unregister the debug handler.
        /// </summary>
        public int uid;

        /// <summary>
        /// Filled by AssignDebugDelegate and needed by RemoveDebugDelegate to remove this form's
        /// handler.
        /// </summary>
        private System.Guid dbgKey;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.CheckBox freezeCheckBox;
        private System.Windows.Forms.ListView debugListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;

        /// <summary>
        /// Has the same parameters as DbgMsgHandler, so Invoke can call the handler again on the UI
        /// thread.
        /// </summary>
        private delegate void DebugCallback(DateTime _time, ARTS_MODIntf.GeneralDef.MessageDir _msgDir, int _uid, int _fc, byte[] _msg);

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public RTUDebugInfo(int _uid)
        {
            uid = _uid;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            ARTS_MODIntf.GeneralDef.DebugMessageHandler dbgHandler = new ARTS_MODIntf.GeneralDef.DebugMessageHandler(DbgMsgHandler);
            Modbus.gRef.AssignDebugDelegate(uid, dbgHandler, out dbgKey);
        }

        public void DbgMsgHandler(DateTime _time, ARTS_MODIntf.GeneralDef.MessageDir _msgDir, int _uid, int _fc, byte[] _msg)
        {
            // The list can only be changed on the thread that created it.
            if (debugListView.InvokeRequired)
            {
                // Exceptions from Invoke are swallowed, so a message that cannot be delivered is
                // dropped.
                try
                {
                    DebugCallback dcb = new DebugCallback(DbgMsgHandler);
                    this.Invoke(dcb, new object[] { _time, _msgDir, _uid, _fc, _msg });
                }
                catch
                {
                }
            }
            else
            {
                // While frozen, incoming messages are discarded, not queued.
                if (this.freezeCheckBox.Checked)
                    return;

                // DateTime's default string has no milliseconds, so they are appended as three
                // digits; 5 ms shows as ".005".
                string sTime = _time + "." + _time.Millisecond.ToString("000");
                // Any direction other than the two known ones shows an empty text.
                string sDirection;
                switch (_msgDir)
                {
                    case ARTS_MODIntf.GeneralDef.MessageDir.CtoS: sDirection = "Clinet to Server"; break;
                    case ARTS_MODIntf.GeneralDef.MessageDir.StoC: sDirection = "Server to Client"; break;
                    default: sDirection = ""; break;
                }
                // Each byte becomes two hex digits and a space; bytes 1, 3, 255 give "01 03 FF ".
                string sMsg = "";
                for (int i = 0; i < _msg.Count(); i++)
                    sMsg += String.Format("{0:X2}", _msg[i]) + " ";

                System.Windows.Forms.ListViewItem itm;
                // The list is capped at 1000 rows: the bottom row, which is the oldest, goes
                // before the new row is added at the top.
                if (debugListView.Items.Count >= 1000)
                    debugListView.Items.RemoveAt(debugListView.Items.Count - 1);
                // Client-to-server rows get a yellow background; every other direction gets aqua.
                if (_msgDir == ARTS_MODIntf.GeneralDef.MessageDir.CtoS)
                    itm = new ListViewItem(new string[] { sTime, sDirection, _fc.ToString(), sMsg }, -1, Color.Empty, Color.Yellow, null);
                else
                    itm = new ListViewItem(new string[] { sTime, sDirection, _fc.ToString(), sMsg }, -1, Color.Empty, Color.Aqua, null);
                debugListView.Items.Insert(0, itm);

            }
        }

        /// <summary>
        /// Unregistering here stops Modbus from calling a handler on a closed form.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            Modbus.gRef.RemoveDebugDelegate(uid, dbgKey);
            MainWindow.gRef.RemoveRTUDebugForm(uid);
            base.OnClosed(e);
        }

        private void saveButton_Click(object sender, System.EventArgs e)
        {
            // Requiring freeze keeps rows from being added while the file is written.
            if (!this.freezeCheckBox.Checked)
            {
                MessageBox.Show("Error: Please first freeze the debug window", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.InitialDirectory = @"c:\";
            dlg.Filter = "NetSorm Debug File (*.csv) | *.csv";
            dlg.CheckFileExists = false;


            if (dlg.ShowDialog() == DialogResult.OK)
                SaveDebugFile(dlg.FileName);
        }

        private void SaveDebugFile(string _fileName)
        {
            // false overwrites any existing file.
            StreamWriter sw = new StreamWriter(_fileName, false);
            sw.WriteLine("Time, Direction, Function Code, Message");

            // Rows are written in list order, so the file runs from newest to oldest.
            for (int j = 0; j < debugListView.Items.Count; j++)
            {
                ListViewItem itm = debugListView.Items[j];
                // Sub-items 0 to 3 are the four cells built in DbgMsgHandler: time, direction,
                // function code and hex bytes.
                ListViewItem.ListViewSubItem itmTime = itm.SubItems[0];
                ListViewItem.ListViewSubItem itmDirection = itm.SubItems[1];
                ListViewItem.ListViewSubItem itmfc = itm.SubItems[2];
                ListViewItem.ListViewSubItem itmMsg = itm.SubItems[3];

                string lin = itmTime.Text + "," + itmDirection.Text + "," + itmfc.Text + "," + itmMsg.Text;
                sw.WriteLine(lin);
            }

            // Flush and Close are reached only when no write throws.
            sw.Flush();
            sw.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RTUDebugInfo));
            this.debugListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.freezeCheckBox = new System.Windows.Forms.CheckBox();
            this.saveButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // debugListView
            // 
            this.debugListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.debugListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.debugListView.FullRowSelect = true;
            this.debugListView.GridLines = true;
            this.debugListView.Location = new System.Drawing.Point(12, 71);
            this.debugListView.MultiSelect = false;
            this.debugListView.Name = "debugListView";
            this.debugListView.Size = new System.Drawing.Size(670, 502);
            this.debugListView.TabIndex = 2;
            this.debugListView.UseCompatibleStateImageBehavior = false;
            this.debugListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Time";
            this.columnHeader1.Width = 130;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Direction";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Function Code";
            this.columnHeader3.Width = 90;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Message Details";
            this.columnHeader4.Width = 386;
            // 
            // freezeCheckBox
            // 
            this.freezeCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.freezeCheckBox.AutoSize = true;
            this.freezeCheckBox.Image = global::ModServTCP.Properties.Resources.Compile_Cancel;
            this.freezeCheckBox.Location = new System.Drawing.Point(12, 12);
            this.freezeCheckBox.Name = "freezeCheckBox";
            this.freezeCheckBox.Size = new System.Drawing.Size(65, 23);
            this.freezeCheckBox.TabIndex = 1;
            this.freezeCheckBox.Text = "Freeze";
            this.freezeCheckBox.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.freezeCheckBox.UseVisualStyleBackColor = true;
            // 
            // saveButton
            // 
            this.saveButton.Image = global::ModServTCP.Properties.Resources.Save1;
            this.saveButton.Location = new System.Drawing.Point(12, 41);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(65, 24);
            this.saveButton.TabIndex = 0;
            this.saveButton.Text = "Save";
            this.saveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // RTUDebugInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(670, 573);
            this.Controls.Add(this.debugListView);
            this.Controls.Add(this.freezeCheckBox);
            this.Controls.Add(this.saveButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RTUDebugInfo";
            this.Text = "RTU Debug Information";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
