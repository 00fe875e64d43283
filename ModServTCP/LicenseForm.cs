/*
 * Dialog that shows the current license values from License.gRef and applies edited ones. A
 * non-numeric RTU count throws in int.Parse, shows a message box and keeps the dialog open. An
 * entry that License rejects shows License's own message, and the dialog still closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ModServTCP
{
    public partial class LicenseForm : Form
    {
        public LicenseForm()
        {
            InitializeComponent();
            rtuNoTextBox.Text = License.gRef.rtuNo.ToString();
            clientIDTextBox.Text = License.gRef.clientID;
            licTextBox.Text = License.gRef.lic;
        }

        private void clientIDTextBox_TextChanged(object sender, EventArgs e)
        {

        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            try
            {
                License.gRef.ChangeLicnese(int.Parse(rtuNoTextBox.Text), clientIDTextBox.Text, licTextBox.Text);
                this.Close();
            }
            catch
            {
                MessageBox.Show("Error in license parameters", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
        }
    }
}
