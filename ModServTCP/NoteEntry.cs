/*
 * Dialog that edits the note of one point, identified by unit ID, data type and address, through
 * NoteManager. The constructor preloads any stored note. Apply stores a new Note with the box
 * text, sets appliedFlag and closes the dialog.
 */
using System;
using System.Windows.Forms;
using ARTS_MODIntf;

namespace ModServTCP
{
    public partial class NoteEntry : Form
    {
        int uid;
        GeneralDef.DataType dataType;
        int index;

        /// <summary>
        /// Only Apply sets appliedFlag, so a caller can tell a saved note from a dialog that was
        /// simply closed.
        /// </summary>
        public bool appliedFlag;
        public string noteText;

        public NoteEntry(int _uid, GeneralDef.DataType _dataType, int _index)
        {
            uid = _uid;
            dataType = _dataType;
            index = _index;
            appliedFlag = false;
            // InitializeComponent creates noteTextBox, so it must run before the box is filled
            // below.
            InitializeComponent();
            PointData pntData;
            pntData.rtuUID = _uid;
            pntData.pointAddr = _index;
            pntData.dataType = _dataType;
            Obj obj;
            if (NoteManager.gRef.GetObj(pntData, out obj))
                noteTextBox.Text = ((Note)obj).GetName();
            else
                noteTextBox.Text = "";
            // noteText starts as the stored note, or as empty when there is none.
            noteText = noteTextBox.Text;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            appliedFlag = true;
            noteText = noteTextBox.Text;
            PointData pntData;
            pntData.rtuUID = uid;
            pntData.pointAddr = index;
            pntData.dataType = dataType;
            Note note = new Note(noteText, "");
            NoteManager.gRef.SetObj(pntData, note);
            Close();
        }
    }
}
