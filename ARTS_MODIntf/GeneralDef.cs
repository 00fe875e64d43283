/*
 * Holds the data-contract types, enums and delegate shared by the RTU service contracts. The group
 * types carry element lists and their results, while the enums name Modbus data tables, event
 * modes, message direction and exception codes.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace ARTS_MODIntf
{
    public class GeneralDef 
    {

        /// <summary>
        /// The ArrayList is typed as object, so the serializer accepts only the KnownType entries
        /// listed here as items: WriteElement, EventElement and EventStatusElement. Any other item
        /// type fails when the group is sent.
        /// </summary>
        [DataContract()]
        [KnownType(typeof(WriteElement))]
        [KnownType(typeof(EventElement))]
        [KnownType(typeof(EventStatusElement))]
        public class ElementGroup 
        {
            [DataMember()]
            public ArrayList list;
            /// <summary>
            /// The list starts empty rather than null, so callers can add items right after
            /// construction.
            /// </summary>
            public ElementGroup()
            {
                list = new ArrayList();
            }
        }

        /// <summary>
        /// Results travel as boxed bool values, which is why bool is declared as a known type.
        /// </summary>
        [DataContract()]
        [KnownType(typeof(bool))]
        public class ResultGroup 
        {
            [DataMember()]
            public ArrayList list;
            public ResultGroup()
            {
                list = new ArrayList();
            }
        }

        /// <summary>
        /// The port is carried as a string, not an int.
        /// </summary>
        [DataContract()]
        public struct ChannelInfoType 
        {
            [DataMember()]
            public string serverName;

            [DataMember()]
            public string serverPort;
        }

        public enum DataType
        {
            DiscreteInput = 0,   // Boolean - Read only
            Coil = 1,   // Boolean - Read/Write
            InputRegister = 2,   // 16-bit word - Read only
            HoldingRegister = 3,   // 16-bit word - Read/Write
            Record = 4,
            None = 5
        };
        /// <summary>
        /// Signature for debug callbacks registered through IAdvAppLink; it receives the time,
        /// direction, unit ID, function code and raw message bytes.
        /// </summary>
        public delegate void DebugMessageHandler(DateTime _time, MessageDir _msgDir, int _uid, int _fc, byte[] _msg);

        [DataContract()]
        public struct EventElement 
        {
            [DataMember()]
            public DataType dataType;

            [DataMember()]
            public int address;

            [DataMember()]
            public int value;

            [DataMember()]
            public int fileNo;
        }

        /// <summary>
        /// One event-mode request inside an ElementGroup passed to SetGroupEventStatus.
        /// </summary>
        [DataContract()]
        public struct EventStatusElement 
        {
            [DataMember()]
            public DataType dataType;

            [DataMember()]
            public int address;

            [DataMember()]
            public EventType eventType;
        }

        /// <summary>
        /// Per-point event mode, set through SetEventStatus and carried in EventStatusElement.
        /// </summary>
        public enum EventType
        {
            OnChange = 0,    // generate event only when data is changed(new != old)
            AnyWrite = 1,    // generate event when any write happened even if data is unchanged(new == old)
            None     = 2     // do not generate event
        };

        [DataContract()]
        public struct FCSOEDataElement 
        {
            [DataMember()]
            public byte[] msgString;
        }


        public enum MessageDir
        {
            CtoS = 0,
            StoC = 1
        };

        /// <summary>
        /// Modbus exception codes sent back in an exception reply.
        /// </summary>
        public enum ExceptionCode
        {
            Excep01 = 1,    // illegal function
            Excep02 = 2,    // illegal data address
            Excep03 = 3,    // illegal data value
            Excep04 = 4     // slave device failure
        };

        [DataContract()]
        public struct PointSOEDataElement 
        {
            [DataMember()]
            public int value;
        }

        [DataContract()]
        public struct SOEDataElement 
        {
            [DataMember()]
            public DateTime eventTime;

            [DataMember()]
            public object eventData;

        }

        public enum ServerOptions
        {
            None = 0,
            IPtoRTUAddr = 1
        };

        /// <summary>
        /// One write request inside an ElementGroup passed to WriteGroupData.
        /// </summary>
        [DataContract()]
        public struct WriteElement 
        {
            [DataMember()]
            public DataType dataType;

            [DataMember()]
            public int address;

            [DataMember()]
            public int value;
        }
    }
}
