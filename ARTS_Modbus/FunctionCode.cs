namespace ARTS_Modbus
{
    /// <summary>
    /// Interface Function Code for Modbus Slave. Function codes 1 to 6. Contains Process Method that overrides
    /// the same function in ModbusSlave Application layer. Also contains response writing methods for appropriate
    /// responses.
    /// </summary>
	public interface FunctionCode
    {
        /// <summary>
        /// Each handler queues its own reply or exception and returns a return code.
        /// </summary>
        AppLayer.ReturnCode Process(byte[] _recv, RTU _rtu, RequestInfo _requestInfo);
	}
}
