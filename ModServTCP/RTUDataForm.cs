/*
 * Displays one RTU's points in a single list that is refilled for whichever of four point types is
 * selected, with each row showing the point's value, note name and simulator name. The constructor
 * fills the Discrete Input view. Selecting another tab calls the matching Fillout method, which
 * reads values from Modbus.gRef, looks up notes and simulators for each address, and passes three
 * parallel lists to FilloutTable. Double-clicking a Notes or Simulation cell opens an editor for
 * that point. Other threads push value changes through the static UpdateValue, which marshals onto
 * the UI thread. Random and flip-flop simulators are also defined here.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using ARTS_MODIntf;

namespace ModServTCP
{
    /// <summary>
    /// Shows the point values, notes and simulators of one RTU.
    /// </summary>
    public class RTUDataForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The values match the order in which the tab pages are added to tabControl, so a
        /// TabPageIndex can be cast straight to this enum. None (-1) never equals a page index.
        /// </summary>
        public enum TabIndexes { DI = 0, Coil = 1, IR = 2, HR = 3, None = -1};

        private System.Windows.Forms.ListView dataListView;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage diTab;
        private System.Windows.Forms.TabPage coilTab;
        private System.Windows.Forms.TabPage irTab;
        private System.Windows.Forms.TabPage hrTab;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        /// <summary>
        /// RTU identifier used as the key for every data, note and simulator lookup, and for
        /// deregistration on close.
        /// </summary>
        public int uid;
        /// <summary>
        /// Index of the tab whose data the list currently holds. UpdateValue compares against it to
        /// decide whether an update is visible.
        /// </summary>
        public int currentTab;
        /// <summary>
        /// Exposes the list so the static UpdateValue can check InvokeRequired on the control it
        /// will change.
        /// </summary>
        public ListView dLV;

        /// <summary>
        /// Subitem positions matching the column order Index, Value, Notes, Simulation. Subitem 0
        /// is the row's own text (the index).
        /// </summary>
        static int ValueCol = 1;
        static int NoteCol = 2;
        static int SimulCol = 3;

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

        /// <summary>
        /// The tab control is only 24 pixels tall and its pages have zero height, so only the tab
        /// headers show. The one dataListView below them is shared by all four tabs and refilled on
        /// each switch.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RTUDataForm));
            this.dataListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.diTab = new System.Windows.Forms.TabPage();
            this.coilTab = new System.Windows.Forms.TabPage();
            this.irTab = new System.Windows.Forms.TabPage();
            this.hrTab = new System.Windows.Forms.TabPage();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataListView
            // 
            this.dataListView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.dataListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.dataListView.Cursor = System.Windows.Forms.Cursors.Hand;
            this.dataListView.FullRowSelect = true;
            this.dataListView.GridLines = true;
            this.dataListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.dataListView.HideSelection = false;
            this.dataListView.HotTracking = true;
            this.dataListView.HoverSelection = true;
            this.dataListView.LabelEdit = true;
            this.dataListView.Location = new System.Drawing.Point(12, 46);
            this.dataListView.MultiSelect = false;
            this.dataListView.Name = "dataListView";
            this.dataListView.Size = new System.Drawing.Size(679, 527);
            this.dataListView.TabIndex = 0;
            this.dataListView.TileSize = new System.Drawing.Size(1, 1);
            this.dataListView.UseCompatibleStateImageBehavior = false;
            this.dataListView.View = System.Windows.Forms.View.Details;
            this.dataListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataListView_DoubleClicked);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Index";
            this.columnHeader1.Width = 84;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Value";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Notes";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Simulation";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.diTab);
            this.tabControl.Controls.Add(this.coilTab);
            this.tabControl.Controls.Add(this.irTab);
            this.tabControl.Controls.Add(this.hrTab);
            this.tabControl.Location = new System.Drawing.Point(12, 24);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(331, 24);
            this.tabControl.TabIndex = 1;
            this.tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_Selected);
            // 
            // diTab
            // 
            this.diTab.Location = new System.Drawing.Point(4, 22);
            this.diTab.Name = "diTab";
            this.diTab.Padding = new System.Windows.Forms.Padding(3);
            this.diTab.Size = new System.Drawing.Size(323, 0);
            this.diTab.TabIndex = 0;
            this.diTab.Text = "Discrete Input";
            this.diTab.UseVisualStyleBackColor = true;
            // 
            // coilTab
            // 
            this.coilTab.Location = new System.Drawing.Point(4, 22);
            this.coilTab.Name = "coilTab";
            this.coilTab.Padding = new System.Windows.Forms.Padding(3);
            this.coilTab.Size = new System.Drawing.Size(323, 0);
            this.coilTab.TabIndex = 1;
            this.coilTab.Text = "Coil";
            this.coilTab.UseVisualStyleBackColor = true;
            // 
            // irTab
            // 
            this.irTab.Location = new System.Drawing.Point(4, 22);
            this.irTab.Name = "irTab";
            this.irTab.Size = new System.Drawing.Size(323, 0);
            this.irTab.TabIndex = 2;
            this.irTab.Text = "Input Register";
            this.irTab.UseVisualStyleBackColor = true;
            // 
            // hrTab
            // 
            this.hrTab.Location = new System.Drawing.Point(4, 22);
            this.hrTab.Name = "hrTab";
            this.hrTab.Size = new System.Drawing.Size(323, 0);
            this.hrTab.TabIndex = 3;
            this.hrTab.Text = "Holding Register";
            this.hrTab.UseVisualStyleBackColor = true;
            // 
            // RTUDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(703, 585);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.dataListView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RTUDataForm";
            this.Text = "RTU Data";
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

      public RTUDataForm(int _uid)
      {
         uid = _uid;
         // Must run before FilloutDITable, which writes into dataListView.
         InitializeComponent();
         FilloutDITable();
         // Matches the data just loaded, so selecting the DI tab first does not trigger a reload.
         currentTab = (int)TabIndexes.DI;
         dLV = dataListView;
      }

      public void FilloutDITable()
      {
         // The count of returned values sets how many point addresses (0 to Count-1) the table
         // shows.
         ArrayList dataVal = Modbus.gRef.GetDataValues(uid, GeneralDef.DataType.DiscreteInput);
         ArrayList noteVal = new ArrayList();
         // For each address, builds a PointData key (RTU, type, address) and asks NoteManager for
         // a note. An empty string is added when none exists, so noteVal stays the same length as
         // dataVal.
         for (int index = 0; index < dataVal.Count; index++)
         {
            PointData pd;
            pd.rtuUID = uid;
            pd.dataType = GeneralDef.DataType.DiscreteInput;
            pd.pointAddr = index;
            Obj obj;
            if (NoteManager.gRef.GetObj(pd, out obj))
               noteVal.Add(((Note)obj).GetName());
            else
               noteVal.Add("");
         }
         ArrayList simulVal = new ArrayList();
         // Same lookup against Simul_Manager. Each address gets a simulator name or "", keeping
         // the list parallel to dataVal.
         for (int index = 0; index < dataVal.Count; index++)
         {
            PointData pd;
            pd.rtuUID = uid;
            pd.dataType = GeneralDef.DataType.DiscreteInput;
            pd.pointAddr = index;
            Obj obj;
            if (Simul_Manager.gRef.GetObj(pd, out obj))
               simulVal.Add(((Simulator)obj).GetName());
            else
               simulVal.Add("");
         }

         FilloutTable(dataVal, noteVal, simulVal);
      }

      /// <summary>
      /// Same as FilloutDITable but for coils.
      /// </summary>
      public void FilloutCoilTable()
      {
         ArrayList dataVal = Modbus.gRef.GetDataValues(uid, GeneralDef.DataType.Coil);
         ArrayList noteVal = new ArrayList();
         for (int index = 0; index < dataVal.Count; index++)
         {
            PointData pd;
            pd.rtuUID = uid;
            pd.dataType = GeneralDef.DataType.Coil;
            pd.pointAddr = index;
            Obj obj;
            if (NoteManager.gRef.GetObj(pd, out obj))
               noteVal.Add(((Note)obj).GetName());
            else
               noteVal.Add("");
         }
         ArrayList simulVal = new ArrayList();
         for (int index = 0; index < dataVal.Count; index++)
         {
            PointData pd;
            pd.rtuUID = uid;
            pd.dataType = GeneralDef.DataType.Coil;
            pd.pointAddr = index;
            Obj obj;
            if (Simul_Manager.gRef.GetObj(pd, out obj))
               simulVal.Add(((Simulator)obj).GetName());
            else
               simulVal.Add("");
         }

         FilloutTable(dataVal, noteVal, simulVal);

      }

      /// <summary>
      /// Same as FilloutDITable but for input registers.
      /// </summary>
      public void FilloutIRTable()
      {
         ArrayList dataVal = Modbus.gRef.GetDataValues(uid, GeneralDef.DataType.InputRegister);
         ArrayList noteVal = new ArrayList();
         for (int index = 0; index < dataVal.Count; index++)
         {
            PointData pd;
            pd.rtuUID = uid;
            pd.dataType = GeneralDef.DataType.InputRegister;
            pd.pointAddr = index;
            Obj obj;
            if (NoteManager.gRef.GetObj(pd, out obj))
               noteVal.Add(((Note)obj).GetName());
            else
               noteVal.Add("");
         }
         ArrayList simulVal = new ArrayList();
         for (int index = 0; index < dataVal.Count; index++)
         {
            PointData pd;
            pd.rtuUID = uid;
            pd.dataType = GeneralDef.DataType.InputRegister;
            pd.pointAddr = index;
            Obj obj;
            if (Simul_Manager.gRef.GetObj(pd, out obj))
               simulVal.Add(((Simulator)obj).GetName());
            else
               simulVal.Add("");
         }

         FilloutTable(dataVal, noteVal, simulVal);

      }

      /// <summary>
      /// Same as FilloutDITable but for holding registers.
      /// </summary>
      public void FilloutHRTable()
      {
         ArrayList dataVal = Modbus.gRef.GetDataValues(uid, GeneralDef.DataType.HoldingRegister);
         ArrayList noteVal = new ArrayList();
         for (int index = 0; index < dataVal.Count; index++)
         {
            PointData pd;
            pd.rtuUID = uid;
            pd.dataType = GeneralDef.DataType.HoldingRegister;
            pd.pointAddr = index;
            Obj obj;
            if (NoteManager.gRef.GetObj(pd, out obj))
               noteVal.Add(((Note)obj).GetName());
            else
               noteVal.Add("");
         }
         ArrayList simulVal = new ArrayList();
         for (int index = 0; index < dataVal.Count; index++)
         {
            PointData pd;
            pd.rtuUID = uid;
            pd.dataType = GeneralDef.DataType.HoldingRegister;
            pd.pointAddr = index;
            Obj obj;
            if (Simul_Manager.gRef.GetObj(pd, out obj))
               simulVal.Add(((Simulator)obj).GetName());
            else
               simulVal.Add("");
         }

         FilloutTable(dataVal, noteVal, simulVal);

      }

      /// <summary>
      /// Replaces the list contents with one row per data entry. It reads notes[i] and
      /// simulators[i] for every i, so both lists need at least data.Count entries, which the
      /// Fillout methods guarantee.
      /// </summary>
      private void FilloutTable(ArrayList data, ArrayList notes, ArrayList simulators)
      {
         dataListView.Items.Clear();

         ListViewItem[] itemData = new ListViewItem[data.Count];

         // Row i's first column is the string form of i. The double-click handler later uses that
         // row position as the point address.
         for (int i = 0; i < itemData.Count(); i++)
            itemData[i] = new ListViewItem(i.ToString());

         for (int i = 0; i < data.Count; i++)
         {
            ListViewItem lvi = itemData[i];
            lvi.SubItems.Add(data[i].ToString());
            lvi.SubItems.Add(notes[i].ToString());
            lvi.SubItems.Add(simulators[i].ToString());
         }

         // Adding the whole array at once inserts all rows in one call rather than item by item.
         dataListView.Items.AddRange(itemData);
      }

      /// <summary>
      /// Hit-tests every cell against the click position to find the row and column. The row index
      /// is used as the point address, and the current tab decides the data type. Only the Notes
      /// and Simulation columns open a dialog; a Value cell is ignored.
      /// </summary>
      private void dataListView_DoubleClicked(object sender, MouseEventArgs e)
      {
         // iterate through items
         for (int i = 0; i < dataListView.Items.Count; i++)
         {
            ListViewItem item = dataListView.Items[i];

            // iterate through subitems in item, skip 1st one because it holds the index
            for (int j = 1; j < item.SubItems.Count; j++)
            {
               ListViewItem.ListViewSubItem subItemTest = item.SubItems[j];

               if (subItemTest.Bounds.Contains(e.X, e.Y))
               {
                  // Defaults to DiscreteInput if currentTab holds none of the four tab values.
                  GeneralDef.DataType dataType = GeneralDef.DataType.DiscreteInput;

                  switch ((TabIndexes)currentTab)
                  {
                     case TabIndexes.DI:
                        dataType = GeneralDef.DataType.DiscreteInput;
                        break;
                     case TabIndexes.Coil:
                        dataType = GeneralDef.DataType.Coil;
                        break;
                     case TabIndexes.IR:
                        dataType = GeneralDef.DataType.InputRegister;
                        break;
                     case TabIndexes.HR:
                        dataType = GeneralDef.DataType.HoldingRegister;
                        break;
                  }

                  if (j == SimulCol)
                  {
                     SmulDefineFom smulFom = new SmulDefineFom(uid, dataType, i);

                     // Modal, so appliedFlag and simulName are read only after the dialog closes.
                     // The cell is updated only when the user applied a change.
                     smulFom.ShowDialog();

                     if (smulFom.appliedFlag)
                        subItemTest.Text = smulFom.simulName;
                  }
                  else if (j == NoteCol)
                  {
                     NoteEntry noteFom = new NoteEntry(uid, dataType, i);

                     // Same pattern as the simulator dialog: the cell text changes only if the
                     // note dialog reports it was applied.
                     noteFom.ShowDialog();

                     if(noteFom.appliedFlag)
                        subItemTest.Text = noteFom.noteText;
                  }
               }
            }
         }
      }

      /// <summary>
      /// Reloads the list only when the selected tab differs from the one already shown, then
      /// records the new tab so later updates and double-clicks use it.
      /// </summary>
      private void tabControl_Selected(object sender, TabControlEventArgs e)
      {
         if (currentTab == e.TabPageIndex)
            return;

         switch ((TabIndexes)e.TabPageIndex)
         {
            case TabIndexes.DI:
               FilloutDITable();
               break;
            case TabIndexes.Coil:
               FilloutCoilTable();
               break;
            case TabIndexes.IR:
               FilloutIRTable();
               break;
            case TabIndexes.HR:
               FilloutHRTable();
               break;
         }

         currentTab = e.TabPageIndex;
      }

      // delegate that will allow us to affect the list from two seperate threads
      private delegate void UpdateValueEventCallback(RTUDataForm _rtuDataForm, GeneralDef.DataType _type, int _address, int _val);

      // called by threads outside our main thread that want to alert our listview chaneels
      public static void UpdateValue(RTUDataForm _rtuDataForm, GeneralDef.DataType _type, int _address, int _val)
      {
         // if we're not in the main thread, invoke the delegate for logging events
         if (_rtuDataForm.dLV.InvokeRequired)
         {
            UpdateValueEventCallback dataMessageEventDelegate = new UpdateValueEventCallback(UpdateValue);
            // Invoke runs UpdateValue again synchronously on the form's UI thread, where
            // InvokeRequired is false and the else branch does the work.
            _rtuDataForm.Invoke(dataMessageEventDelegate, _rtuDataForm, _type, _address, _val);
         }
         else
         {
            // Converts the data type to its tab index. Any other type becomes None, which never
            // matches currentTab, so such updates are dropped.
            TabIndexes typeTmp;
            switch (_type)
            {
               case GeneralDef.DataType.DiscreteInput:
                  typeTmp = TabIndexes.DI;
                  break;
               case GeneralDef.DataType.Coil:
                  typeTmp = TabIndexes.Coil;
                  break;
               case GeneralDef.DataType.InputRegister:
                  typeTmp = TabIndexes.IR;
                  break;
               case GeneralDef.DataType.HoldingRegister:
                  typeTmp = TabIndexes.HR;
                  break;
               default:
                  typeTmp = TabIndexes.None;
                  break;
            }

            // check if we're on the right tab
            if (_rtuDataForm.currentTab != (int)typeTmp)
               return;

            // otherwise, change the values
            ListViewItem item = _rtuDataForm.dataListView.Items[_address];
            // The address is used directly as the row index, relying on rows being laid out one
            // per address from 0 as FilloutTable does.
            ListViewItem.ListViewSubItem subItem = item.SubItems[ValueCol];

            // Writes only when the text differs, so repeated equal values do not repaint the cell.
            // For example, with "7" shown, a value of 7 does nothing and 8 sets "8".
            if(subItem.Text != _val.ToString())
               subItem.Text = _val.ToString();
         }
      }

      /// <summary>
      /// Deregisters this form from MainWindow by uid before the base close handling.
      /// </summary>
      protected override void OnClosed(EventArgs e)
      {
         // cleanup window handles
         MainWindow.gRef.RemoveRTUDataForm(uid);

         base.OnClosed(e);
      }
   }

   [Serializable()]
   class Simul_Random : Simulator
   {
      // Not saved: Random is not serializable under Mono; a loaded simulator makes a new one.
      [NonSerialized]
      System.Random random;

      /// <summary>
      /// Sets the type and name, creates the generator and returns a first value. Random.Next(min,
      /// max) excludes max, so min 0 and max 10 yield 0 through 9.
      /// </summary>
      public Simul_Random(int _min, int _max, int _rate, out int _newValue)
         :base(_min, _max, _rate)
      {
         type = SmulType.Random;
         name = "Random";

         random = new Random();
         _newValue = random.Next(min, max);
      }

      /// <summary>
      /// Produces a new value only when more than rate milliseconds have passed since the last
      /// step. Otherwise it returns false with 0, and callers should ignore the value. It recreates
      /// the generator if it is null, which is the case after deserialization.
      /// </summary>
      public override bool Process(out int _newValue)
      {
         _newValue = 0;

         if (DateTime.Now - lastProcTime > TimeSpan.FromMilliseconds(rate))
         {
            lastProcTime = DateTime.Now;

            if (random == null)
               random = new Random();
            _newValue = random.Next(min, max);
            return true;
         }
         else
            return false;
      }

   }

   [Serializable()]
   class Simul_FlipFlop : Simulator
   {
      int currentVal;

      /// <summary>
      /// Starts at min. The initial value is returned through _newValue and also kept as
      /// currentVal.
      /// </summary>
      public Simul_FlipFlop(int _min, int _max, int _rate, out int _newValue)
         : base(_min, _max, _rate)
      {
         type = SmulType.FlipFlop;
         name = "Flip-Flop";
         _newValue = min;
         currentVal = _newValue;
      }

      /// <summary>
      /// On each due step, toggles between min and max: anything other than max becomes max, and
      /// max becomes min. With min 0 and max 1, the values go 0, 1, 0, 1. If min equals max, the
      /// value never changes.
      /// </summary>
      public override bool Process(out int _newValue)
      {
         _newValue = 0;

         if (DateTime.Now - lastProcTime > TimeSpan.FromMilliseconds(rate))
         {
            lastProcTime = DateTime.Now;

            if (currentVal == max)
               currentVal = min;
            else
               currentVal = max;

            _newValue = currentVal;

            return true;
         }
         else
            return false;
      }

   }
}
