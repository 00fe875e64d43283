/*
 * Creates a WCF client proxy for the IRTULink contract over BasicHttpBinding from a host and port,
 * and keeps that one proxy for callers.
 */
#region Using Directives
using System.ServiceModel; 
#endregion

namespace ARTS_MODIntf
{
  public class ChannelManager
  {
    #region Class Variables
    private IRTULink rtuLink;
    #endregion

    #region Constructors
    public ChannelManager(string _ipAddress, int _ipPort)
    {
        string channelAddr = "http://" + _ipAddress + ":" + _ipPort.ToString() + "/DalleVia-ModServ";
        ChannelFactory<IRTULink> pipeFactory = 
          new ChannelFactory<IRTULink>(new BasicHttpBinding(), new EndpointAddress(channelAddr));
        // The factory is not stored, and every GetRTULink call returns this same proxy.
        rtuLink = pipeFactory.CreateChannel();
    }
    #endregion
    
    #region Public Methods
    public IRTULink GetRTULink()
    {
      return rtuLink;
    }
    #endregion
  }
}
