/*
 * Decides whether the server may run. A valid license removes the limit; without one, the server
 * runs for TrialPriod counted from construction. The constructor reads one line of the form
 * "rtuNo,clientID,key" from LicFileName and checks it with VerifyLic, and any failure leaves the
 * trial values in place. ChangeLicnese checks a new entry and writes it back in the same format.
 * The single instance is published through gRef, so it must be built before Modbus or LicenseForm
 * read it.
 */
using System;
using System.IO;
using LicGenLib;
using System.Windows.Forms;

namespace ModServTCP
{
    class License
    {
        public string lic;
        public int rtuNo;
        public string clientID;
        public static string LicFileName = "SeldeRaModServ.lic";
        public static TimeSpan TrialPriod = TimeSpan.FromMinutes(5);
        public static License gRef;
        private DateTime startTime;
        public bool validLic = false;

        public License()
        {
            gRef = this;
            startTime = DateTime.Now;
            try
            {
                StreamReader licFile = new StreamReader(LicFileName);
                string txt = licFile.ReadLine();
                licFile.Close();
                // Worked parse of "4,C1,K": the first comma at 1 gives rtuNo 4, the next comma at
                // 4 gives clientID "C1", and everything after it, "K", is the key, which may
                // itself hold commas. A missing file, an empty file or a missing comma throws and
                // lands in the catch.
                int strIdx = txt.IndexOf(',');
                this.rtuNo = int.Parse(txt.Substring(0, strIdx));
                strIdx++;
                int strIdx1 = txt.IndexOf(',', strIdx);
                this.clientID = txt.Substring(strIdx, strIdx1 - strIdx);
                this.lic = txt.Substring(strIdx1 = strIdx1 + 1);
                VerifyLic(this.rtuNo, this.clientID, this.lic);
            }
            catch
            {
                this.lic = "Trial";
                validLic = false;
                rtuNo = 65535;
                clientID = "None";
            }
        }
        public void VerifyLic(int _rtuNo, string _clientID, string _lic)
        {
            
            // The expected key is regenerated from the RTU count and client ID and compared as a
            // string, so all three stored values must match exactly.
            string lic = LicGen.Genenrate(_rtuNo, true, _clientID, "SeldeRaModServ");
            if (_lic != lic)
            {
                this.lic = "Trial";
                validLic = false;
                rtuNo = 65535;
                clientID = "None";
            }
            else
            {
                this.lic = lic;
                validLic = true;
                this.rtuNo = _rtuNo;
                this.clientID = _clientID;
            }
        }
        public void ChangeLicnese(int _rtuNo, string _clientID, string _newLic)
        {
            // VerifyLic rewrites the fields in both outcomes, so a rejected entry leaves this
            // object in trial state and the file untouched.
            VerifyLic(_rtuNo, _clientID, _newLic);
            if (!validLic)
            {
                MessageBox.Show("License is not valid", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            StreamWriter licFile = new StreamWriter(LicFileName, false);
            licFile.WriteLine(_rtuNo.ToString() + "," + _clientID + "," + _newLic);
            licFile.Flush();
            licFile.Close();  
        }
        public bool Process()
        {
            if (validLic)
                return true;
            else
            {
                // Without a valid license, Process returns true only during the first TrialPriod
                // after the constructor ran; ProcessModbus stops for good once it turns false.
                if ((System.DateTime.Now - startTime) < TrialPriod)
                    return true;
                else
                    return false;
            }
        }
    }
}
