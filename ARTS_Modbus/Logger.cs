/*
 * Appends timestamped lines to one of two text files named after the product model. Each call
 * opens and closes its file, so no handle stays open between calls. Any IO error is swallowed, so
 * logging never throws to the caller.
 */
using System;
using System.IO;

namespace ARTS_Modbus
{
    public class Logger
    {
        private string exceptionFileName = "e_log.txt";
        private string licenseFileName = "l_log.txt";
        public static Logger gRef;
        public Logger(string _productModel)
        {
            // The most recent Logger built becomes the shared instance that other classes such as
            // Lisencing write through.
            gRef = this;
            // A model X gives X_e_log.txt and X_l_log.txt, resolved against the current working
            // directory.
            exceptionFileName= _productModel+ "_e_log.txt";
            licenseFileName = _productModel + "_l_log.txt";
        }

        public void Log(LogLevel _logLevel, int _logParameter, string _logInfo)
        {
            try
            {
                StreamWriter file;
                switch (_logLevel)
                {
                    case LogLevel.Exception:
                        file = new StreamWriter(this.exceptionFileName, true);
                        // Only the exception log records the numeric parameter.
                        file.WriteLine(DateTime.Now + " : parameter: " + _logParameter.ToString() + " : " + _logInfo);
                        file.Flush();
                        file.Close();
                        break;

                    case LogLevel.License:
                        file = new StreamWriter(this.licenseFileName, true);
                        file.WriteLine(DateTime.Now + " : " + _logInfo);
                        file.Flush();
                        file.Close();
                        break;
                }

            }
            catch
            { }
        }

        public enum LogLevel { Exception = 0, License = 1 };
    }

}
