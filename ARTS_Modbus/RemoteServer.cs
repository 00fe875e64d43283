/*
 * Hosts the RTULink service over a basic HTTP binding on localhost, at the given port and
 * _productModel path. It opens in the constructor and closes through Close.
 */
using System;
using System.ServiceModel;
using ARTS_MODIntf;

namespace ARTS_Modbus
{

      public class RemoteServer
      {
           private ServiceHost serviceHost;

           public RemoteServer(int _hostPort, string _productModel)
           {
               string baseAddress = "http://localhost:" + _hostPort + "/" + _productModel;
               serviceHost = new ServiceHost(typeof(RTULink), new Uri(baseAddress));
               serviceHost.AddServiceEndpoint(typeof(IRTULink), new BasicHttpBinding(), "");
               serviceHost.Open();
           }

           public void Close()
           {
               serviceHost.Close();
           }

      }
}
