/*
 * Keeps one object per RTU point in a table keyed by PointData and stamps that key onto each
 * object it adds. Add, SetObj and RemoveObj raise the main window's save flag, while Empty,
 * RemoveRTU and Load do not. GetKeys and GetValues copy the table out, and Load rebuilds it from
 * two such lists. Each subclass constructor stores the newest instance in a static gRef.
 */
using System;
using System.Collections;
using ARTS_MODIntf;

namespace ModServTCP
{
	/// <summary>
	/// Names one point of one RTU; it keys the managers' tables and travels in saved files.
	/// </summary>
	[Serializable]
	public struct PointData
	{
		public int rtuUID;
		public GeneralDef.DataType dataType;
		public int pointAddr;
	}

	[Serializable]
	public class Manager
	{
		/// <summary>
		/// Keys are PointData structs compared by field values, so a separately built key with
		/// equal fields finds the same entry.
		/// </summary>
		protected Hashtable objects;
		public Manager()
		{
			objects = new Hashtable();
		}

		public bool Add(PointData _pointData, Obj _obj) 
		{
			// A duplicate key returns false and leaves the stored object untouched.
			if (objects.Contains(_pointData))
				return false;
			_obj.pointData = _pointData;
			objects.Add(_pointData, _obj);
            MainWindow.gRef.SetSaveFlag(true);
			return true;
		}

		public bool GetObj(PointData _pointData, out Obj _obj)
		{
			_obj = null;
			if (!objects.Contains(_pointData))
				return false;
			_obj = (Obj)objects[_pointData];
			return true;
		}

		public void SetObj(PointData _pointData, Obj _obj)
		{
			// A new key goes through Add, which stamps the key and sets the flag; the assignment
			// below then stores the same object again.
			if (!objects.Contains(_pointData))
				Add(_pointData, _obj);
			else
				_obj.pointData = _pointData;
			objects[_pointData] = _obj;
            MainWindow.gRef.SetSaveFlag(true);
		}

		public void RemoveObj(PointData _pointData)
		{
			if (objects.Contains(_pointData))
				objects.Remove(_pointData);

            MainWindow.gRef.SetSaveFlag(true);
		}

		public void Empty() 
		{
			objects.Clear();
		}

		public void RemoveRTU(int _rtuUID)
		{
			// Keys are copied first because a Hashtable cannot be changed while its key collection
			// is being enumerated.
			ArrayList list = new ArrayList(objects.Keys);
			for (int i = 0; i < list.Count; i++)
			{
				PointData pd = (PointData)list[i];
				if (pd.rtuUID == _rtuUID)
				{
					if (objects.Contains(pd))
						objects.Remove(pd);
				}
			}
		}

		public ArrayList GetKeys()
		{
			return new ArrayList(objects.Keys);
		}

		public ArrayList GetValues()
		{
			return new ArrayList(objects.Values);
		}

		public void Load(ArrayList _keys, ArrayList _values)
		{
			objects = new Hashtable();
			for (int i = 0; i < _keys.Count; i++) 
			{
				// Keys and values are paired by index; keys beyond the end of _values are dropped,
				// and pointData is not restamped here.
				if (i < _values.Count)
					objects.Add(_keys[i], _values[i]);
			}
		}
	}

	/// <summary>
	/// Holds the notes attached to points.
	/// </summary>
	[Serializable]
	class NoteManager : Manager
	{
		public static NoteManager gRef;

		public NoteManager()
		{
			gRef = this;
		}
	}

	#region the new Simul_Manager classdefinition from this Thursday 19.02.2009
	[Serializable]
	class Simul_Manager : Manager
	{
		public static Simul_Manager gRef;

		public Simul_Manager()
		{
			gRef = this;
		}

		public void Process()
		{
			// The loop runs over a snapshot of the values, and every stored value must be a
			// Simulator or the foreach cast throws.
			ArrayList list = new ArrayList(objects.Values);
			foreach (Simulator p in list)
			{
				int value;
				if (p.Process(out value))
					Modbus.gRef.SetValue(p.pointData.rtuUID,
						p.pointData.dataType,
						p.pointData.pointAddr, value);				
			}
		}
	}
}
#endregion
