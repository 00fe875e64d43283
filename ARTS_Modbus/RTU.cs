/*
 * Each instance is one slave unit. It owns a Database of points and a table of 255 object
 * description strings. It also holds a queue of point events with a wake-up signal,
 * per-function-code request counters and SOE logs, and a set of debug callbacks. Events are queued
 * only while the unit is enabled, and consumers call WaitonEventQueue and then DeQueueEvent.
 * Outside callers identify the instance by its GUID key, while the unit ID is what gets reported
 * to debug handlers.
 */
using System;
using System.Collections;
using System.Threading;

using ARTS_MODIntf;
using EventElement = ARTS_MODIntf.GeneralDef.EventElement;
using MessageDir = ARTS_MODIntf.GeneralDef.MessageDir;
using DebugMessageHandler = ARTS_MODIntf.GeneralDef.DebugMessageHandler;

namespace ARTS_Modbus
{
    public class RTU
    {

       /// <summary>
       /// Placeholder stored for every object description that has not been set, and returned by
       /// GetObjDesc on failure.
       /// </summary>
       public static String NullObjDesc = " ";  

       private Database database;
       private Hashtable obj;
       private bool privateObjFlag;
       private int unitID;
       private Guid rtuKey;
       private Queue eventQueue;
       private AutoResetEvent eventQueueSignal;
       private bool enDisFlag;
       private RequestCOS  fcCOS;
       private RequestSOE  fcSOE;
       private Hashtable debugDelegateList;

       public RTU(int _unitID)
       {
          database = new Database(this);
          InitRTU(_unitID);
       }

       public RTU(int _unitID, int _diSz, int _coilSz, int _irSz, int _hrSz)
       {
          database = new Database(this, _diSz, _coilSz, _irSz, _hrSz);
          InitRTU(_unitID);
       }

       private void InitRTU(int _unitID)
       {
            eventQueue = SynchQueue.Create();
            eventQueueSignal = new AutoResetEvent(false);
            debugDelegateList = new Hashtable();
            rtuKey = Guid.NewGuid();
            obj = new Hashtable();

            // Keys 0 to 254 are filled, so obj.Count is 255 and the bound checks below accept IDs
            // below 255.
            for (int i = 0; i < 255; i++)
                obj.Add(i, NullObjDesc);
            privateObjFlag = false;
            unitID = _unitID;
            enDisFlag = false;
            fcCOS = new RequestCOS();
            fcSOE = new RequestSOE();
       }

        public Guid GetRTUKey()
        {
            return rtuKey;
        }

        public bool UpdateObjDesc(int _objID, string _objDesc)
        {
            if (!(_objID < obj.Count))
                return false;
            // Remove then Add replaces the entry, because Add alone would throw on the existing
            // key.
            obj.Remove(_objID);
            obj.Add(_objID, _objDesc);
            return true;
        }

        public bool GetObjDesc(int _objID, out string _objDesc)
        {
            _objDesc = NullObjDesc;
            if (!(_objID < obj.Count))
                return false;
            _objDesc = (string)obj[_objID];
            return true;
        }

        public void EnablePrivateObject(bool _enDis)
        {
            privateObjFlag = _enDis;
        }

        public bool GetPrivateObjectFlag()
        {
            return privateObjFlag;
        }

        public Database GetDatabase()
        {
            return database;
        }

        public void EnQueueEvent(EventElement _eventInfo)
        {
            // enDisFlag starts false, so events are silently dropped until Enable(true) is called.
            if (GetEnable() == false)
                return;
            eventQueue.Enqueue(_eventInfo);
            eventQueueSignal.Set();
        }

        public bool WaitonEventQueue(TimeSpan _timeout)
        {
            // The count is checked first because an AutoResetEvent clears after one wait. For
            // example, two events enqueued back to back leave the signal set only once. The first
            // wait consumes it, and a second call returns true here without waiting.
            if (eventQueue.Count > 0)
                return true;
            return eventQueueSignal.WaitOne(_timeout, false);
        }

        public bool DeQueueEvent(out EventElement _eventInfo)
        {
          if (eventQueue.Count > 0)
          {
             _eventInfo = (EventElement)eventQueue.Dequeue();
             return true;
          }
          // On an empty queue the caller gets a default EventElement and false.
          _eventInfo = new EventElement();
          return false;
        }

        public void Enable(bool _enDis)
        {
            enDisFlag = _enDis;
        }

        public bool GetEnable()
        {
            return enDisFlag;
        }

        public bool UpdateFCCOS(int _fc)
        {
            return fcCOS.UpdateFCCOS(_fc);
        }

        public bool ClearFCCOS(int _fc)
        {
            return fcCOS.ClearFCCOS(_fc);
        }

        public bool ClearFCCOSAll()
        {
            return fcCOS.ClearFCCOSAll();
        }

        public bool GetFCCOSInfo(int _fc, out uint _cosNo, out DateTime _cosStartTime, out bool _cosRollover)
        {

            if (!fcCOS.GetFCCOSInfo(_fc, out _cosNo, out _cosStartTime, out _cosRollover))
                return false;
            return true;
        }

        public bool UpdateFCSOE(int _fc, byte[] _msgString)
        {
            return fcSOE.UpdateFCSOE(_fc, _msgString);
        }

        public bool ReadFCSOE(int _fc, out ArrayList _soeData)
        {
            return fcSOE.ReadFCSOE(_fc, out _soeData);
        }

        public bool RegisterDbgMagHndlr(DebugMessageHandler  _dbgHandler, out Guid _handlerKey)
        {
         // The key is made here and returned so the caller can later pass it to RemoveDbgMagHndlr.
         _handlerKey = Guid.NewGuid();
         if (!debugDelegateList.Contains(_handlerKey))
         {
             debugDelegateList.Add(_handlerKey, _dbgHandler);
             return true;
         }
         return false;
        }

        public bool RemoveDbgMagHndlr(Guid _handlerKey)
        {
         if (debugDelegateList.Contains(_handlerKey))
         {
             debugDelegateList.Remove(_handlerKey);
             return true;
         }
         return false;
        }

        public void InvokeDebug(int _fc, MessageDir _dir, byte[] _msg)
        {
          // The values are copied first, so a handler that adds or removes handlers during the
          // call does not break the enumeration.
          ArrayList recipientsList = new ArrayList(debugDelegateList.Values);
          foreach (DebugMessageHandler recipient in recipientsList)
          {
              // Handlers run synchronously on the calling thread, so an exception from one stops
              // the rest and reaches the caller.
              recipient(DateTime.Now, _dir, unitID, _fc, _msg);
          }
        }
    }
}
