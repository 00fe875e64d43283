using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using ModServTCP;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ModServTCP.Tests
{
    /// <summary>
    /// Starts the program once through its own entry point, so License, the managers, Modbus on
    /// port 502, the polling thread and MainWindow are joined as Program.Main joins them; the
    /// window's thread runs the message loop and the tests act on it through Invoke.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        Thread uiThread;

        public ProgramFixture()
        {
            uiThread = new Thread(() => typeof(MainWindow).Assembly.EntryPoint.Invoke(null, null));
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.Start();
            Assert.True(WaitFor(() => MainWindow.gRef != null && MainWindow.gRef.IsHandleCreated, 20000));
        }

        public void OnUI(Action _action)
        {
            MainWindow.gRef.Invoke(_action);
        }

        public T OnUI<T>(Func<T> _func)
        {
            return (T)MainWindow.gRef.Invoke(_func);
        }

        public static bool WaitFor(Func<bool> _condition, int _milliseconds = 5000)
        {
            DateTime endTime = DateTime.Now.AddMilliseconds(_milliseconds);
            while (!_condition())
            {
                if (DateTime.Now > endTime)
                    return false;
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Adds an RTU through MainWindow's fields and Add button, as a user would.
        /// </summary>
        public void AddRTU(int _uid, int _size)
        {
            OnUI(() =>
            {
                SetText("uidTextBox", _uid.ToString());
                foreach (string name in new string[] { "diTextBox", "coilTextBox", "irTextBox", "hrTextBox" })
                    SetText(name, _size.ToString());
                ((Button)MainWindow.gRef.Controls.Find("addButton", true)[0]).PerformClick();
            });
        }

        public void SetText(string _name, string _text)
        {
            MainWindow.gRef.Controls.Find(_name, true)[0].Text = _text;
        }

        /// <summary>
        /// Selects the RTU in MainWindow's list and clicks one of the menu items.
        /// </summary>
        public void ClickForRTU(int _uid, string _menuItem)
        {
            OnUI(() =>
            {
                ListView list = (ListView)MainWindow.gRef.Controls.Find("rtuListView", true)[0];
                foreach (ListViewItem item in list.Items)
                    item.Selected = (item.Text == _uid.ToString());
                ClickMenu(_menuItem);
            });
        }

        /// <summary>
        /// Clicks one item of MainWindow's menus; call it on the window's thread.
        /// </summary>
        public void ClickMenu(string _menuItem)
        {
            foreach (ToolStripMenuItem menu in MainWindow.gRef.MainMenuStrip.Items)
                foreach (ToolStripItem item in menu.DropDownItems)
                    if (item.Name == _menuItem)
                        item.PerformClick();
        }

        public string RTUListStatus(int _uid)
        {
            return OnUI(() =>
            {
                ListView list = (ListView)MainWindow.gRef.Controls.Find("rtuListView", true)[0];
                ListViewItem item = list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == _uid.ToString());
                return (item == null) ? null : item.SubItems[1].Text;
            });
        }

        public T OpenForm<T>(Func<T, bool> _match) where T : Form
        {
            return OnUI(() => Application.OpenForms.OfType<T>().FirstOrDefault(_match));
        }

        /// <summary>
        /// Sends one Modbus TCP frame to the program on port 502 and returns the reply's PDU.
        /// </summary>
        public static byte[] Ask(int _unitID, params byte[] _pdu)
        {
            using (TcpClient client = new TcpClient("127.0.0.1", 502))
            {
                byte[] frame = new byte[7 + _pdu.Length];
                frame[5] = (byte)(_pdu.Length + 1);
                frame[6] = (byte)_unitID;
                Array.Copy(_pdu, 0, frame, 7, _pdu.Length);
                client.GetStream().Write(frame, 0, frame.Length);
                Assert.True(WaitFor(() => client.Available > 0, 2000));
                Thread.Sleep(20);
                byte[] reply = new byte[client.Available];
                client.GetStream().Read(reply, 0, reply.Length);
                return reply.Skip(7).ToArray();
            }
        }

        public void Dispose()
        {
            OnUI(() =>
            {
                MainWindow.gRef.SetSaveFlag(false);
                MainWindow.gRef.Close();
            });
            Assert.True(uiThread.Join(5000));
            Assert.False(Modbus.runFlag);
            Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", 502));
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}
