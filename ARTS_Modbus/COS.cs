using System;

namespace ARTS_Modbus
{
    /// <summary>
    /// Summary description for COS.
    /// </summary>
	internal class COS
	{
        /// <summary>
        /// Cos start time
        /// </summary>
        private DateTime cosStartTime;
        
        /// <summary>
        /// Cos no
        /// </summary>
        private uint cosNo;
        
        /// <summary>
        /// Cos roll over
        /// </summary>
        private bool cosRollover;

		public COS( )
		{
			// Starting the count at zero and taking the start time from the local clock.
			InitCOS();
		}

		public void InitCOS()
		{
			cosStartTime = DateTime.Now;
			cosNo = 0;
			cosRollover = false;
		}

		public void GetCOSInfo(out uint _cosNo, out DateTime _cosStartTime, out bool _cosRollover)
		{
			_cosNo = cosNo;
			_cosStartTime = cosStartTime;
			_cosRollover = cosRollover;
		}

		public void UpdateCOS()
		{
			// When the uint counter reaches its maximum it wraps to 0. The rollover flag stays set
			// until InitCOS runs again.
			if (cosNo == System.UInt32.MaxValue)
			{
				cosRollover = true;
				cosNo = 0;
			}
			else
				cosNo++;
		}
	}
}
