/*
 * Holds the context needed to reply to one request: the two transaction ID values, the connection
 * it arrived on, and two unit ID values.
 */
using System.Net.Sockets;

namespace ARTS_Modbus
{
    public class RequestInfo
    {
        private int transID_0;
        private int transID_1;
        private Connection connection;
        private int msgUnitID;
        private int unitID;

	    public RequestInfo(int _transID_0, int _transID_1, int _unitID, int _msgUnitID, Connection _connection)
        { 
            transID_0   = _transID_0;
            transID_1   = _transID_1;
            connection  = _connection;
            unitID      = _unitID;
            msgUnitID   = _msgUnitID;
        }

        public int   GetTransID_0() { return transID_0; }
        public int   GetTransID_1() { return transID_1; }
        public Connection GetConnection() { return connection; }
        /// <summary>
        /// Returns msgUnitID, the value passed as _msgUnitID, not the unitID field.
        /// </summary>
        public int GetUnitID() { return msgUnitID; }
    }
}
