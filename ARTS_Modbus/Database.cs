using System;
using System.Collections;
using ARTS_MODIntf;


namespace ARTS_Modbus
{
    /// <summary>
    /// Contains the slave services. Every slave would have an object of this class. This class handles read and write
    /// requests coming the streaming layer by reading and writing to appropriate content.
    /// Also processes the modbus function codes passed by the streaming layer.
    /// Error handling is also done in this class.
    /// </summary>
	public class Database
	{
        /// <summary>
        /// First data base. Contains all the bit object values with read/write access.
        /// </summary>
        private DatabaseElement[] discreteInputs;

        /// <summary>
        /// Second data base. Contains all the bit object values with Read/write access.
        /// </summary>
        private DatabaseElement[] coils;

        /// <summary>
        /// Third data base. Contains all the word object values with Read only access.
        /// </summary>
        private DatabaseElement[] inputRegisters;
        
        /// <summary>
        /// fourth data base. Contains all the word object values with Read/write access.
        /// </summary>
        private DatabaseElement[] holdingRegisters;
        
        /// <summary>
        /// List to hold different Files for different file ids.
        /// </summary>
        private Hashtable files;
        
        /// <summary>
        /// Fifo
        /// </summary>
        private ArrayList fifo;

        /// <summary>
        /// For forwarding event messages.
        /// </summary>
        private RTU rtu;
        
        /// <summary>
        /// Number of objects in the data base.
        /// </summary>
        private static int NoofDataObjects = 65536;
        
        /// <summary>
        /// These are the active sizes. They can be lowered or raised with SetDatabaseSize, but
        /// never past the length of the arrays they index.
        /// </summary>
        private int diDBSize;
        private int cDBSize;
        private int irDBSize;
        private int hrDBSize;


        /// <summary>
        /// Constructor. Gets called when an object of this class is created. Since we are maintaining a list
        /// of reference objects and not data objects we need to loop for each data base and add number of
        /// reference objects. This system is static than dynamic. Hence for each element there needs to be
        /// a pointer or reference
        /// </summary>
        /// <param name="_rtu">RTU reference to forward event messages</param>
        public Database(RTU _rtu)
        {
            // Every table gets 65536 elements, so the default sizes cover the full 16-bit address
            // range.
            rtu = _rtu;
            discreteInputs = new DatabaseElement[NoofDataObjects];
            coils = new DatabaseElement[NoofDataObjects];
            inputRegisters = new DatabaseElement[NoofDataObjects];
            holdingRegisters = new DatabaseElement[NoofDataObjects];
            diDBSize = NoofDataObjects;
            cDBSize = NoofDataObjects;
            irDBSize = NoofDataObjects;
            hrDBSize = NoofDataObjects;
            InitDatabase();
        }
        /// <summary>
        /// Inits the DB elements
        /// </summary>
        private void InitDatabase()
        {
            // The files table and the fifo are reset here, so both constructors start with no
            // files and an empty fifo.
            files = new Hashtable();
            fifo = new ArrayList();
            // All four tables are created with read/write access, including the discrete inputs
            // and input registers.
            for (int i = 0; i < diDBSize; i++)
                discreteInputs[i] = new DatabaseElement(DatabaseElement.AccessType.ReadWrite);

            for (int i = 0; i < cDBSize; i++)
                coils[i] = new DatabaseElement(DatabaseElement.AccessType.ReadWrite);

            for (int i = 0; i < irDBSize; i++)
                inputRegisters[i] = new DatabaseElement(DatabaseElement.AccessType.ReadWrite);

            for (int i = 0; i < hrDBSize; i++)
                holdingRegisters[i] = new DatabaseElement(DatabaseElement.AccessType.ReadWrite);
        }

        /// <summary>
        /// Copnstructor
        /// </summary>
        /// <param name="_rtu"></param>
        /// <param name="diSz"></param>
        /// <param name="coilSz"></param>
        /// <param name="irSz"></param>
        /// <param name="hrSz"></param>
        public Database(RTU _rtu, int _diSz, int _coilSz, int _irSz, int _hrSz)
        {
            // Each size here is both the array length and the active size. Callers must pass
            // non-negative sizes.
            rtu = _rtu;
            discreteInputs = new DatabaseElement[_diSz];
            coils = new DatabaseElement[_coilSz];
            inputRegisters = new DatabaseElement[_irSz];
            holdingRegisters = new DatabaseElement[_hrSz];
            diDBSize = _diSz;
            cDBSize = _coilSz;
            irDBSize = _irSz;
            hrDBSize = _hrSz;
            InitDatabase();
        }
        /// <summary>
        /// After a command is recieved this method would be invoked. The database reference is received from
        /// the modbus slave object. The objects value is then read and value is reflected in the outval. There
        /// are a few conditions to be met before and after calling this method. Explained below.
        /// </summary>
        /// <param name="_dataType">Request DataType object</param>
        /// <param name="_address">Address of the object to be read</param>
        /// <param name="_value">Read reference value. Indicates the read data (register or bit) to be sent</param>
        /// <returns>true-Passed false-Failed</returns>
        public bool ReadData(GeneralDef.DataType _dataType, int _address, out int _value)
        {
            // The value is zero whenever false is returned.
            _value = 0;
            DatabaseElement dbElement;
            switch (_dataType)
            {
                case GeneralDef.DataType.Coil:   //correct storage
                    // Only the upper bound is checked. Callers pass addresses decoded from two
                    // unsigned bytes, so they are never negative.
                    if (_address >= cDBSize)
                        return false;
                    dbElement = coils[_address];
                    return dbElement.Read(out _value);
                case GeneralDef.DataType.DiscreteInput:    //correct storage
                    if (_address >= diDBSize)
                        return false;
                    dbElement = discreteInputs[_address];
                    return dbElement.Read(out _value);
                case GeneralDef.DataType.HoldingRegister:  //correct storage
                    if (_address >= hrDBSize)
                        return false;
                    dbElement = holdingRegisters[_address];
                    return dbElement.Read(out _value);
                case GeneralDef.DataType.InputRegister:    //correct storage
                    if (_address >= irDBSize)
                        return false;
                    dbElement = inputRegisters[_address];
                    return dbElement.Read(out _value);
                default:
                    return false;
            }
        }

        /// <summary>
        /// After a command is recieved this method would be invoked. The database reference is received from
        /// the modbus slave object. The objects value is then written with a value. There
        /// are a few conditions to be met before and after calling this method. Explained below.
        /// </summary>
        /// <param name="_dataType">Request DataType object</param>
        /// <param name="_address">Address of the object</param>
        /// <param name="_value">Value to be used to set the objects value</param>
        /// <returns>true-Passed false-Failed</returns>
        public bool WriteData(GeneralDef.DataType _dataType, int _address, int _value)
        {
            // Writes to every table are allowed here. The function code handlers decide which
            // tables a request may change.
            DatabaseElement dbElement;
            switch (_dataType)
            {
                case GeneralDef.DataType.Coil:
                    if (_address >= cDBSize)
                        return false;
                    dbElement = coils[_address];
                    break;
                case GeneralDef.DataType.DiscreteInput:
                    if (_address >= diDBSize)
                        return false;
                    dbElement = discreteInputs[_address];
                    break;
                case GeneralDef.DataType.HoldingRegister:
                    if (_address >= hrDBSize)
                        return false;
                    dbElement = holdingRegisters[_address];
                    break;
                case GeneralDef.DataType.InputRegister:
                    if (_address >= irDBSize)
                        return false;
                    dbElement = inputRegisters[_address];
                    break;
                default:
                    return false;
            }
            //create event symbol based on the object type and add object to the event message queue
            GeneralDef.EventElement ee = new GeneralDef.EventElement();
            ee.dataType = _dataType;
            ee.address = _address;
            ee.value = _value;
            
            bool isAlarm;
            // A failed element write returns false and queues no event.
            if (dbElement.Write(_value, out isAlarm))
            {
                if (isAlarm)
                {
                    rtu.EnQueueEvent(ee);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the size of the data base element.
        /// </summary>
        /// <param name="DataType">Data type of the element</param>
        /// <param name="size">New size of the element, thos new size should be larger than cur
        /// rent size</param>
        /// <returns>Returns true if successful, false otherwise</returns>
        public bool SetDatabaseSize(GeneralDef.DataType _dataType, int _size)
        {
            // A size can range from 0 up to the length of that type's table, at most 65536.
            if(_size < 0 || _size > NoofDataObjects)
                return false;
            // Setting a size of 0 makes every address in that table out of range.
            switch (_dataType)
            {
                case GeneralDef.DataType.DiscreteInput:
                    if (_size > discreteInputs.Length)
                        return false;
                     diDBSize = _size;
                    break;
                case GeneralDef.DataType.Coil:
                    if (_size > coils.Length)
                        return false;
                    cDBSize = _size;
                    break;
                case GeneralDef.DataType.InputRegister:
                    if (_size > inputRegisters.Length)
                        return false;
                    irDBSize = _size;
                    break;
                case GeneralDef.DataType.HoldingRegister:
                    if (_size > holdingRegisters.Length)
                        return false;
                    hrDBSize = _size;
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the size of the database element.
        /// </summary>
        /// <param name="DataType">Type of the element</param>
        /// <param name="size">Size to be obtained</param>
        /// <returns>True if successful, false otherwise</returns>
        public bool GetDatabaseSize(GeneralDef.DataType _dataType, out int _size)
        {
            // Unknown data types report a size of 0 and return false. The handlers turn that false
            // into exception code 4.
            switch (_dataType)
            {
                case GeneralDef.DataType.DiscreteInput:
                    _size = diDBSize;
                    break;
                case GeneralDef.DataType.Coil:
                    _size = cDBSize;
                    break;
                case GeneralDef.DataType.InputRegister:
                    _size = irDBSize;
                    break;
                case GeneralDef.DataType.HoldingRegister:
                    _size = hrDBSize;
                    break;
                default:
                    _size = 0;
                    return false;
            }
            return true;
        }

        /// <summary>
        /// This file verifies if the FileID already exists. If false then creates a new file and add
        /// the file to the list of all open files. The program looks through a HashTable for the 
        /// given fileID during a read or write opreation and fetches the file object and performs
        /// the read/write operations.
        /// </summary>
        /// <param name="_fileID">File no to be created</param>
        /// <returns>true-Success false-Failure</returns>
        public bool CreateFile(int _fileID)
        {
            // A duplicate file id leaves the existing file untouched and returns false.
            if (files.Contains(_fileID))
                return false;
            else
            {
                DatabaseFile df = new DatabaseFile();
                files.Add(_fileID, df);
                return true;
            }
        }

        /// <summary>
        /// Function to read a record from an Analog Input File using File ID. Fetches the file
        /// object and calls ReadRecord () function in ModbusFile layer to read the value
        /// of a particular record/object in the file.
        /// </summary>
        /// <param name="_fileID">File No.</param>
        /// <param name="_recordNo">Record No.</param>
        /// <param name="_recordValue">Containts the read values</param>
        /// <returns>true-Success false-Failure</returns>
        public bool ReadRecord(int _fileID, int _recordNo, out int _recordValue)
        {
            _recordValue = 0;
            // A missing file gives false with a record value of 0.
            if (!files.Contains(_fileID))
                return false;
            else
            {
                DatabaseFile df = (DatabaseFile)files[_fileID];
                return df.ReadRecord(_recordNo, ref _recordValue);
            }
        }

        /// <summary>
        /// Function to write a record from an Analog Input File using File ID. Fetches the file
        /// object and calls WriteRecord () function in ModbusFile layer to write the value
        /// of a particular record/object in the file.
        /// </summary>
        /// <param name="_fileID">File No.</param>
        /// <param name="_recordNo">Record No.</param>
        /// <param name="_recordValue">Contains the read values</param> 
        /// /// <returns>true-Success false-Failure</returns>
        public bool WriteRecord(int _fileID, int _recordNo, int _recordValue)
        {
            if (!files.Contains(_fileID))
                return false;
            else
            {
                DatabaseFile df = (DatabaseFile)files[_fileID];
                // Every successful record write queues a Record event, whether or not it is an
                // alarm. The event address is the record number, not the file id.
                GeneralDef.EventElement ee = new GeneralDef.EventElement();
                ee.dataType = GeneralDef.DataType.Record;
                ee.address = _recordNo;
                ee.value = _recordValue;
                if (df.WriteRecord(_recordNo, _recordValue))
                { 
                    rtu.EnQueueEvent(ee);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Function to verify if a file exists in the Analog input file list.
        /// </summary>
        /// <param name="_fileID">File No.</param>
        /// <returns>true-Success false-Failure</returns>
        public bool VerifyFileID(int _fileID)
        {
            if (files.Contains(_fileID))
                return true;
            return false;
        }

        /// <summary>
        /// function to find the size of the file. Function fetches the size of the file from the
        /// file. As the standard dictates the size of the file is always 10000 objects, thus
        /// this screws no problem. Though we are maintaining a list of pointers to data objects
        /// and every time the size of the list is found out.
        /// </summary>
        /// <param name="_fileID">Location of the file</param>
        /// <returns>Size of the file</returns>
        public int GetFileSize(int _fileID)
        {
            // The size is 10000 for any existing file and 0 for an unknown id. This matches the
            // record count in DatabaseFile.
            if (!files.Contains(_fileID))
                return 0;
            else
                return 10000;
        }

        /// <summary>
        /// Implements a FIFO in the slave. 
        /// A register value is pushed here. 
        /// As The Length register is a read only register this class would be storing just the values
        /// w.r.t Value sthat would be retrieved from the FIFO
        /// </summary>
        /// <param name="_regValue">Value to be pushed</param>
        /// <returns>true-Success false-Failure</returns>
        public bool PushFifo(int _regValue)
        {
            // Values are appended without limit, so this never returns false.
            fifo.Add(_regValue);
            return true;
        }

        /// <summary>
        /// gets a value from the FIFO list, false if out of bounds
        /// </summary>
        /// <param name="_refPointer">Reference to the register to pop</param>
        /// <param name="_regValue">Register value</param>
        /// <returns>true-Success false-Failure</returns>
        public bool PopFifo(int _refPointer, out int _regValue)
        {
            _regValue = 0;
            // The entry is read, not removed, so FC 24 can read entries by pointer.
            if (_refPointer < 0 || _refPointer >= fifo.Count)
                return false;
            _regValue = (int)fifo[_refPointer];
            return true;
        }

        /// <summary>
        /// gets the fifo size
        /// </summary>
        /// <returns>gets the fifo length</returns>
        public int GetFifoSize()
        {
            return fifo.Count;
        }

        /// <summary>
        /// Sets the event Status of a particular database object to the argument specified.
        /// </summary>
        /// <param name="_dataType">Type of the object</param>
        /// <param name="_address">Object address</param>
        /// <param name="_eventStatus">Event status to be set to the object</param>
        public bool SetEventStatus(GeneralDef.DataType _dataType, int _address, GeneralDef.EventType _eventStatus)
        {
            // Event status goes through the same bounds rules as ReadData and WriteData.
            DatabaseElement dbElement;
            switch (_dataType)
            {
                case GeneralDef.DataType.Coil:
                    if (_address >= cDBSize)
                        return false;
                    dbElement = coils[_address];
                    break;
                case GeneralDef.DataType.DiscreteInput:
                    if (_address >= diDBSize)
                        return false;
                    dbElement = discreteInputs[_address];
                    break;
                case GeneralDef.DataType.HoldingRegister:
                    if (_address >= hrDBSize)
                        return false;
                    dbElement = holdingRegisters[_address];
                    break;
                case GeneralDef.DataType.InputRegister:
                    if (_address >= irDBSize)
                        return false;
                    dbElement = inputRegisters[_address];
                    break;
                default:
                    return false;
            }
            if (dbElement.SetEventStatus(_eventStatus))
                return true;
            return false;
        }

        /// <summary>
        /// Gets the database element reference from the database
        /// </summary>
        /// <param name="DataType">Type of the element to be found</param>
        /// <param name="address">Address of the element</param>
        /// <param name="DBElement">The database reference to be obtained</param>
        /// <returns>Returns true if the element was found</returns>
        public bool GetDBElement(GeneralDef.DataType _dataType, int _address, out DatabaseElement _dbElement)
        {
            // The element is null whenever false is returned.
            _dbElement = null;
            switch (_dataType)
            {
                case GeneralDef.DataType.Coil:
                    if (_address >= cDBSize)
                        return false;
                    _dbElement = coils[_address];
                    break;
                case GeneralDef.DataType.DiscreteInput:
                    if (_address >= diDBSize)
                        return false;
                    _dbElement = discreteInputs[_address];
                    break;
                case GeneralDef.DataType.HoldingRegister:
                    if (_address >= hrDBSize)
                        return false;
                    _dbElement = holdingRegisters[_address];
                    break;
                case GeneralDef.DataType.InputRegister:
                    if (_address >= irDBSize)
                        return false;
                    _dbElement = inputRegisters[_address];
                    break;
                default:
                    return false;
            }
            return true;
        }
	}
}
