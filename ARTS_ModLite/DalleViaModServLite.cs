using ARTS_Modbus;
using ARTS_MODIntf;
using System.Threading;

namespace ARTS_ModLite
{
	public class DalleViaModServLite
	{
		Lisencing license;
		ConnectionManager connectionManager;
		RTUManager rtuManager;
		Logger logger;

		public static string ModuleName = "DalleViaModServLite"; // used for the instance mutex and when logging

		Mutex appMutex;
		int modbusTCPPort;

		AdvAppLinks advAppLink;

		public DalleViaModServLite  (int _modbusTCPPort, int _noofRTUs, bool _advancedApplications, string _clientID, string _license, int _serverOptions, out bool _licenseValid) 
		{
			_licenseValid = false;

			bool mres;
			// Taking initial ownership of a named mutex makes a second instance in the same
			// session fail here; the mutex is held for the object's life and released by ShutDown.
			appMutex = new Mutex (true, ModuleName, out mres);
			if (!mres)
			{
				ModInstanceException mIExc = new ModInstanceException (ModuleName);
				throw mIExc;
			}

			modbusTCPPort = _modbusTCPPort;

			try
			{
				logger = new Logger (ModuleName);
				// _licenseValid is passed as out so the licence check sets the constructor's
				// out result; it stays false if construction throws first.
				license = new Lisencing (_noofRTUs, _advancedApplications, _clientID, ModuleName, _license, out _licenseValid);
				rtuManager = new RTUManager ();
				connectionManager = new ConnectionManager (_serverOptions);
				connectionManager.OpenListener (modbusTCPPort);

				advAppLink = new AdvAppLinks ();
			}
			catch (ExceptionHandler exH)
			{
				exH.Handle ();
			}
		}

		public bool Process ()
		{
			try  // keeps the entire module from falling over
			{
				// Client connections are serviced only while the licence time check passes;
				// otherwise Process returns false without touching connections.
				if (license.CheckLTime ())
				{
					// take care of operations for client and server connections
					connectionManager.Process ();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (ExceptionHandler exH)
			{
				exH.Handle ();
				return false;
			}
		}

		public void ShutDown ()
		{
			connectionManager.CloseListener (modbusTCPPort);
			appMutex.ReleaseMutex ();
			appMutex.Close ();
		}

		public IRTULink CreateRTULink ()
		{
			return new RTULink ();
		}

		public IAdvAppLink GetAdvAppLink ()
		{
			// Callers get null unless the licence grants advanced applications.
			if (license.AdvancedApp ())
				return advAppLink;
			else
				return null;
		}
	}
}
