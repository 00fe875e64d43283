/*
 * Read-only table with one row per RTU, in ascending unit ID order, showing its enable state and
 * the counts of its four point types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ModServTCP
{
    public partial class RTUInfoForm : Form
    {
        public RTUInfoForm()
        {
            InitializeComponent();
            // Both is used so that disabled RTUs appear as well; the list arrives already sorted.
            ArrayList rtuList = Modbus.gRef.GetRTUUIDList(Modbus.RTUEnableStatus.Both);

            ListViewItem[] itemsArray = new ListViewItem[rtuList.Count];
            for (int i = 0; i < itemsArray.Count(); i++)
                itemsArray[i] = new ListViewItem(rtuList[i].ToString());
            for (int i = 0; i < rtuList.Count; i++)
            {
                bool enFlag;
                int uid = (int)rtuList[i];
                if (!Modbus.gRef.GetRTUEnableStatus(uid, out enFlag))
                    enFlag = false;
                string enDis;
                if (enFlag)
                    enDis = "Enable";
                else
                    enDis = "Disable";
                int diNo, cNo, irNo, hrNo;
                // Each count is the length of a full read of that point type, so opening the form
                // reads every value of every RTU.
                diNo = Modbus.gRef.GetDataValues(uid, ARTS_MODIntf.GeneralDef.DataType.DiscreteInput).Count;
                cNo = Modbus.gRef.GetDataValues(uid, ARTS_MODIntf.GeneralDef.DataType.Coil).Count;
                irNo = Modbus.gRef.GetDataValues(uid, ARTS_MODIntf.GeneralDef.DataType.InputRegister).Count;
                hrNo = Modbus.gRef.GetDataValues(uid, ARTS_MODIntf.GeneralDef.DataType.HoldingRegister).Count;
                ListViewItem item = itemsArray[i];
                
                // SubItems follow the column order UID, Enable/Disable, discrete inputs, coils,
                // input registers, holding registers; changing one order without the other puts
                // values under the wrong headers.
                item.SubItems.Add(enDis);
                item.SubItems.Add(diNo.ToString());
                item.SubItems.Add(cNo.ToString());
                item.SubItems.Add(irNo.ToString());
                item.SubItems.Add(hrNo.ToString());
                               
            }
            // All rows are added in one call, after every row is filled.
            dataListView.Items.AddRange(itemsArray);

              
        }
    }
}
