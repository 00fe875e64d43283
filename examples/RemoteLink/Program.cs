/*
 * Runs a Modbus TCP server for a set time and sets up its one RTU over HTTP rather than in
 * process. A RemoteServer listens on the HTTP port, a ChannelManager on loopback hands out the
 * IRTULink proxy, and that proxy creates unit 1 with eight points per table, enables it and stores
 * 1234 in holding register 0. The main thread then calls Process every 5 ms until the time is up,
 * and only then closes the Modbus server and the HTTP host.
 */
using System;
using System.Threading;
using ARTS_Modbus;
using ARTS_MODIntf;
using ARTS_ModLite;

namespace RemoteLink
{
    /// <summary>
    /// Serves Modbus TCP and sets up its RTU through the remote RTU link over HTTP.
    /// Arguments: Modbus TCP port (5020), HTTP port (8733), seconds to serve (60).
    /// </summary>
    class Program
    {
        static void Main(string[] _args)
        {
            int modbusPort = _args.Length > 0 ? int.Parse(_args[0]) : 5020;
            int httpPort = _args.Length > 1 ? int.Parse(_args[1]) : 8733;
            int seconds = _args.Length > 2 ? int.Parse(_args[2]) : 60;

            bool licenseValid;
            DalleViaModServLite modServ = new DalleViaModServLite(modbusPort, 1, false, "Example", "NONE", (int)GeneralDef.ServerOptions.None, out licenseValid);
            RemoteServer host = new RemoteServer(httpPort, "DalleVia-ModServ");

            IRTULink rtuLink = new ChannelManager("127.0.0.1", httpPort).GetRTULink();
            Guid rtuKey;
            // The checks short-circuit, so a refused create skips the enable and the write, and
            // the program ends before it serves anything.
            if (!rtuLink.Ctreate(1, 8, 8, 8, 8, out rtuKey) || !rtuLink.Enable(rtuKey, true)
                || !rtuLink.WriteData(rtuKey, GeneralDef.DataType.HoldingRegister, 0, 1234))
            {
                Console.WriteLine("The remote RTU link refused the set-up");
                return;
            }
            Console.WriteLine("Unit 1 serves Modbus TCP on port " + modbusPort + " for " + seconds + " s (holding register 0 = 1234)");

            DateTime endTime = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < endTime)
            {
                modServ.Process();
                Thread.Sleep(5);
            }
            modServ.ShutDown();
            host.Close();
        }
    }
}
