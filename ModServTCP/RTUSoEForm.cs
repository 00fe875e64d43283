/*
 * Shows the recorded event history of one point of an RTU and writes it to a CSV file. The combo
 * box and address box set currentDataType and currentAddress, and SetAddressType echoes the choice
 * in a label. Update checks the address against the point count from Modbus.gRef, then
 * UpdateSoETable loads the events. It also snapshots type and address into soeDataType and
 * soeAddress, which SaveSoEFile uses for every row it writes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using ARTS_MODIntf;

namespace ModServTCP
{
    /// <summary>
    /// Shows and saves the event history of one RTU point.
    /// </summary>
    public class RTUSoEForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListView soeListView;
        private System.Windows.Forms.Label pointAddressLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox pointTypeComboBox;
        private System.Windows.Forms.TextBox addressTextBox;
        private System.Windows.Forms.Button updateButton;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Label selectedPointLabel;

        int uid;

        /// <summary>
        /// The point chosen in the controls, which can change at any time before Update uses it.
        /// </summary>
        GeneralDef.DataType currentDataType;
        int currentAddress;
        // The point whose history the table shows, as it was when Update filled it.
        GeneralDef.DataType soeDataType;
        int soeAddress;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RTUSoEForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.selectedPointLabel = new System.Windows.Forms.Label();
            this.addressTextBox = new System.Windows.Forms.TextBox();
            this.pointAddressLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pointTypeComboBox = new System.Windows.Forms.ComboBox();
            this.updateButton = new System.Windows.Forms.Button();
            this.soeListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.saveButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.selectedPointLabel);
            this.groupBox1.Controls.Add(this.addressTextBox);
            this.groupBox1.Controls.Add(this.pointAddressLabel);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.pointTypeComboBox);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(505, 93);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Point: ";
            // 
            // selectedPointLabel
            // 
            this.selectedPointLabel.AutoSize = true;
            this.selectedPointLabel.Location = new System.Drawing.Point(6, 67);
            this.selectedPointLabel.Name = "selectedPointLabel";
            this.selectedPointLabel.Size = new System.Drawing.Size(76, 13);
            this.selectedPointLabel.TabIndex = 4;
            this.selectedPointLabel.Text = "Selected Point";
            // 
            // addressTextBox
            // 
            this.addressTextBox.Location = new System.Drawing.Point(396, 19);
            this.addressTextBox.Name = "addressTextBox";
            this.addressTextBox.Size = new System.Drawing.Size(100, 20);
            this.addressTextBox.TabIndex = 3;
            this.addressTextBox.TextChanged += new System.EventHandler(this.addressTextBox_TextChanged);
            // 
            // pointAddressLabel
            // 
            this.pointAddressLabel.AutoSize = true;
            this.pointAddressLabel.Location = new System.Drawing.Point(248, 26);
            this.pointAddressLabel.Name = "pointAddressLabel";
            this.pointAddressLabel.Size = new System.Drawing.Size(72, 13);
            this.pointAddressLabel.TabIndex = 2;
            this.pointAddressLabel.Text = "Point Address";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Point Type";
            // 
            // pointTypeComboBox
            // 
            this.pointTypeComboBox.FormattingEnabled = true;
            this.pointTypeComboBox.Items.AddRange(new object[] {
            "Discrete Input",
            "Coil",
            "Input Register",
            "Holding Register"});
            this.pointTypeComboBox.Location = new System.Drawing.Point(70, 26);
            this.pointTypeComboBox.Name = "pointTypeComboBox";
            this.pointTypeComboBox.Size = new System.Drawing.Size(129, 21);
            this.pointTypeComboBox.TabIndex = 0;
            this.pointTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.pointTypeComboBox_SelectedIndexChanged);
            // 
            // updateButton
            // 
            this.updateButton.Image = global::ModServTCP.Properties.Resources.Chart2_Edit;
            this.updateButton.Location = new System.Drawing.Point(12, 123);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(94, 23);
            this.updateButton.TabIndex = 1;
            this.updateButton.Text = "Update";
            this.updateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.updateButton.UseVisualStyleBackColor = true;
            this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
            // 
            // soeListView
            // 
            this.soeListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.soeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.soeListView.FullRowSelect = true;
            this.soeListView.GridLines = true;
            this.soeListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.soeListView.LabelEdit = true;
            this.soeListView.Location = new System.Drawing.Point(12, 152);
            this.soeListView.MultiSelect = false;
            this.soeListView.Name = "soeListView";
            this.soeListView.Size = new System.Drawing.Size(505, 365);
            this.soeListView.TabIndex = 3;
            this.soeListView.TileSize = new System.Drawing.Size(1, 1);
            this.soeListView.UseCompatibleStateImageBehavior = false;
            this.soeListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Time";
            this.columnHeader1.Width = 84;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Value";
            // 
            // saveButton
            // 
            this.saveButton.Image = global::ModServTCP.Properties.Resources.Save1;
            this.saveButton.Location = new System.Drawing.Point(139, 123);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(72, 24);
            this.saveButton.TabIndex = 10;
            this.saveButton.Text = "Save";
            this.saveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // RTUSoEForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(529, 549);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.soeListView);
            this.Controls.Add(this.updateButton);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RTUSoEForm";
            this.Text = "RTU SOE";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        public RTUSoEForm(int _uid)
        {
           currentAddress = 0;
           // Stays None until a point type is chosen, and Update queries with it as it
           // stands.
           currentDataType = GeneralDef.DataType.None;

            uid = _uid;

            InitializeComponent();
        }

      private void resetButton_Click(object sender, EventArgs e)
      {
         
      }

      private void pointTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
      {
         SetAddressType();
      }

      /// <summary>
      /// Fires on every keystroke. A parse failure shows an error and leaves currentAddress at its
      /// last valid value.
      /// </summary>
      private void addressTextBox_TextChanged(object sender, EventArgs e)
      {
         try
         {
            currentAddress = int.Parse(addressTextBox.Text);
            SetAddressType();
         }
         catch
         {
            MessageBox.Show("Error: Invalid Address", "Error",
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Hand);
         }
      }

      /// <summary>
      /// Maps the combo index to a data type in the same order as the combo items. With no
      /// selection (index -1), the type stays unchanged and the label shows an empty type name.
      /// </summary>
      private void SetAddressType()
      {
         string dataTypeStr = "";

         switch (pointTypeComboBox.SelectedIndex)
         {
            case 0:
               currentDataType = GeneralDef.DataType.DiscreteInput;
               dataTypeStr = "Discrete Input";
               break;
            case 1:
               currentDataType = GeneralDef.DataType.Coil;
               dataTypeStr = "Coil";
               break;
            case 2:
               currentDataType = GeneralDef.DataType.InputRegister;
               dataTypeStr = "Input Register";
               break;
            case 3:
               currentDataType = GeneralDef.DataType.HoldingRegister;
               dataTypeStr = "Holding Register";
               break;
         }

         selectedPointLabel.Text = "Selected Point: type: " + dataTypeStr + ", address: " + currentAddress.ToString();
      }

      private void updateButton_Click(object sender, EventArgs e)
      {
         // The values are fetched only to get the point count. An address equal to or beyond Count
         // is rejected before any history is requested.
         ArrayList dataVals = Modbus.gRef.GetDataValues(uid, currentDataType);

         if (currentAddress >= dataVals.Count)
         {
            MessageBox.Show("Error: Address is outside of the defined database", "Error",
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Hand);
         }
         else
            UpdateSoETable();
      }

      private void UpdateSoETable()
      {
         // The list is cleared and the snapshot taken before it is filled, so a later save labels
         // rows with the point actually shown.
         ArrayList soeData = Modbus.gRef.GetSOE(uid, currentDataType, currentAddress);

         soeListView.Items.Clear();
         soeDataType = currentDataType;
         soeAddress = currentAddress;

         for (int i = 0; i < soeData.Count; i++)
         {
            GeneralDef.SOEDataElement soeDE = (GeneralDef.SOEDataElement)soeData[i];

            GeneralDef.PointSOEDataElement pointSOEDE = (GeneralDef.PointSOEDataElement)soeDE.eventData;

            ListViewItem lvi = new ListViewItem();
            // Milliseconds are appended as three digits: 5 ms appears as ".005".
            lvi.Text = soeDE.eventTime.ToString() + "." + soeDE.eventTime.Millisecond.ToString("000");
            lvi.SubItems.Add(pointSOEDE.value.ToString());
            // Inserting at position 0 reverses the order, so the last element of soeData becomes
            // the first row.
            soeListView.Items.Insert(0, lvi);
         }

      }

      private void saveButton_Click(object sender, EventArgs e)
      {
         SaveFileDialog saveFileDialog = new SaveFileDialog();
         saveFileDialog.InitialDirectory = @"c:\";
         saveFileDialog.Filter = "NetSorm SOE File (*.csv) | *.csv";
         saveFileDialog.CheckFileExists = false;

         if (saveFileDialog.ShowDialog() == DialogResult.OK)
            SaveSoEFile(saveFileDialog.FileName);
      }

      /// <summary>
      /// Overwrites any existing file. The header is followed by one line per list row, in the form
      /// type, address, time text, value text.
      /// </summary>
      private void SaveSoEFile(string _fileName)
      {
         StreamWriter file = new StreamWriter(_fileName, false);

         // Rows are written in display order. Type and address are those of the point the list
         // was filled for, not the selection at save time.
         file.WriteLine("Point Type, Index, Time, Value");
         for (int i = 0; i < soeListView.Items.Count; i++)
         {
            ListViewItem lvi = soeListView.Items[i];

            ListViewItem.ListViewSubItem lviSubTime = lvi.SubItems[0];
            ListViewItem.ListViewSubItem lviSubValue = lvi.SubItems[1];

            string dataTypeStr;
            switch (soeDataType)
            {
               case GeneralDef.DataType.DiscreteInput:
                  dataTypeStr = "Discrete Input";
                  break;
               case GeneralDef.DataType.Coil:
                  dataTypeStr = "Coil";
                  break;
               case GeneralDef.DataType.InputRegister:
                  dataTypeStr = "Input Register";
                  break;
               case GeneralDef.DataType.HoldingRegister:
                  dataTypeStr = "Holding Register";
                  break;
               default:
                  dataTypeStr = "";
                  break;
            }
            string line = dataTypeStr+",";
            line = line+ soeAddress.ToString() + ","
               + lviSubTime.Text + ","
               + lviSubValue.Text;

            file.WriteLine(line);
         }

         // The file is flushed and closed only after all rows are written.
         file.Flush();
         file.Close();

      }
    }
}
