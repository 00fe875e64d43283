/*
 * Holds the result code that the function-code handlers return; its only value is OK.
 */
using System.Net.Sockets;
using ARTS_MODIntf;

namespace ARTS_Modbus
{
    public class AppLayer
    {
        public enum ReturnCode
        {
            OK
        }
    }
}
