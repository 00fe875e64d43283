using System;
using System.Threading;
using System.Windows.Forms;

namespace ModServTCP
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Each constructor sets its class's static gRef, so all of them must exist before the
            // polling thread and main window use them.
            License lic = new License();
            Simul_Manager simMgr = new Simul_Manager();
            NoteManager noteMgr = new NoteManager();
            Modbus mbsInfc = new Modbus();
            // Without the server there is nothing to poll or serve, and the box has told the user.
            if (mbsInfc.modServ == null)
                return;
            Thread pollThread = new Thread(new ThreadStart(Modbus.ProcessModbus));
            pollThread.Start();
            Application.Run(new MainWindow());
        }
    }
}
