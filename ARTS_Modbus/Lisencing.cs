/*
 * Compares a supplied license string with one that LicGen generates from the RTU count, the
 * advanced flag, the client and the product model, and keeps the resulting settings for queries
 * through gRef. A match turns the time limit off. A mismatch keeps the requested settings but
 * leaves the limit on. Any exception falls back to defaults. CheckLTime then reports whether 30
 * minutes have passed since construction while the limit is on.
 */
using System;
using LicGenLib;

namespace ARTS_Modbus
{
    public class Lisencing
    {
        static TimeSpan tempPeriod = TimeSpan.FromMinutes(30d);

        private int noofRTUs;
        private bool advancedApp;
        private string license;
        private DateTime startTime;
        private bool timeFlag;

        public static Lisencing gRef;

        public Lisencing(int _noofRTUs, bool _advancedApp, string _clientID, string _productModel, string _license, out bool _licenseValid)
        {
            _licenseValid = false;
            gRef = this;
            // Defaults go in first, so startTime is stamped and every field has a value even if
            // generation throws part way through.
            this.SetDefaultParams();
            try
            {
                string testLicNo = LicGen.Genenrate(_noofRTUs, _advancedApp, _clientID,  _productModel);

                if (_license != testLicNo)
                {
                    this.license = _license;
                    this.noofRTUs = _noofRTUs;
                    this.advancedApp = _advancedApp;
                    this.timeFlag = true;
                    _licenseValid = false;
                    string eventStr = "Invalid license number ";
                    Logger.gRef.Log(Logger.LogLevel.License, 0, eventStr);
                }
                else
                {
                    this.license = _license;
                    this.noofRTUs = _noofRTUs;
                    this.advancedApp = _advancedApp;
                    this.timeFlag = false;
                    _licenseValid = true;
                }


            }
            catch 
            {
                // Every exception type lands here and resets the settings to one RTU, no advanced
                // app, license NONE and the time limit on.
                this.SetDefaultParams();
                string eventStr = "Error in getting the license info, all is set to default";
                Logger.gRef.Log(Logger.LogLevel.License, 0, eventStr);               
            }

            // This line runs on every path and calls Logger.gRef directly, so a Logger must be
            // constructed before this class.
            string curStatus = "License info: No of remotes: " + noofRTUs.ToString() + " Advanced application status: " + advancedApp.ToString()+ " License no: " + license.ToString();
            Logger.gRef.Log(Logger.LogLevel.License, 0, curStatus);

        }

        private void SetDefaultParams()
        {
            this.noofRTUs = 1;
            this.advancedApp = false;
            this.license = "NONE";
            this.timeFlag = true;
            this.startTime = DateTime.Now;
        }

        public int GetNoofRTUs()
        {
            return this.noofRTUs;
        }

        public bool AdvancedApp()
        {
            return this.advancedApp;
        }

        public bool CheckLTime()
        {
            if (!this.timeFlag)
                return true;

            // With the limit on, a check 31 minutes after construction returns false, while one at
            // 29 minutes still returns true.
            if (DateTime.Now - this.startTime > tempPeriod)
                return false;

            return true;

        }
    }
}
