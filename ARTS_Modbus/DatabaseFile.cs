using System;

namespace ARTS_Modbus
{
    /// <summary>
    /// Analog Input File. Maintains the values of a file(record objects). Essentially an array
    /// list of 10,000 integers. The class has methods to set and get the values from the file.
    /// </summary>
	public class DatabaseFile
	{
        /// <summary>
        /// Number of data records in the file
        /// </summary>
        private static int NoofDataRecords = 10000;
        /// <summary>
        /// List that holds the database objects
        /// </summary>
        private int[] dataRecords;

        /// <summary>
        /// Constructor. Gets called when a File is created. Allocates memory to data records.
        /// Number of data records would be based on the max. limit in the standards.
        /// For implementation purposes, currently number of data objects = 10000.
        /// </summary>
		public DatabaseFile()
		{
            // Every file has a fixed 10000 records, all starting at zero.
            dataRecords = new int[NoofDataRecords];
		}

        /// <summary>
        /// Method is used to read a record from the Analog input file.
        /// </summary>
        /// <param name="_recordNo">Record/Object number to be read</param>
        /// <param name="_recordValue">Pointer for storing the retrieved value</param>
        /// <returns>true-Success false-Failure</returns>
        public bool ReadRecord(int _recordNo, ref int _recordValue)
        {
            // Record numbers from 10000 upward are rejected with false, and the value is left
            // unchanged.
            if (_recordNo >= NoofDataRecords)
            {
                return false;
            }
            else
            {
                // The ref value is only assigned when the record number is in range.
                _recordValue = dataRecords[_recordNo];
                return true;
            }
        }

        /// <summary>
        /// Method is used to write to a particular record in the file.
        /// </summary>
        /// <param name="_recordNo">Record/Object number to be written to</param>
        /// <param name="_recordValue">Value to be written </param>
        /// <returns>true-Success false-Failure</returns>
        public bool WriteRecord(int _recordNo, int _recordValue)
        {
            // Out-of-range record numbers are rejected with false, and nothing is stored.
            if (_recordNo >= NoofDataRecords)
            {
                return false;
            }
            else
            {
                dataRecords[_recordNo] = _recordValue;
                return true;
            }
        }
	}
}
