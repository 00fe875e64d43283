/*
 * Each instance is one data point: an integer value with an access mode, an event mode, and three
 * helpers for the change count (COS), the write block tag and the SOE history. Reads return the
 * stored value with no checks. Writes first pass the access and tag checks. They then decide
 * whether the caller must raise an event. Only when the value actually differs do they bump the
 * change count and append to the history.
 */
using System;
using System.Collections;

using ARTS_MODIntf;
using EventType = ARTS_MODIntf.GeneralDef.EventType;
using PointSOEDataElement = ARTS_MODIntf.GeneralDef.PointSOEDataElement;

namespace ARTS_Modbus
{

   public class DatabaseElement
   {
       public enum AccessType { ReadOnly,  ReadWrite };

       private AccessType   accessType;
       private EventType    eventStatus;
       /// <summary>
       /// Starts at 0, so a new point reads 0 and a first write of 0 counts as no change.
       /// </summary>
       private int          data;
       private COS          cos;
       private WriteTag     writeTag;
       private SOE          soe;

       public  DatabaseElement(AccessType _accessType)
       {
           accessType    = _accessType;
           eventStatus   = EventType.None;
           cos           = new COS();
           writeTag      = new WriteTag();
           soe           = new SOE();
       }

       /// <summary>
       /// Always succeeds and ignores both the access mode and the block tag, so blocked or
       /// read-only points stay readable.
       /// </summary>
       public bool Read(out int _data)
       {     
           _data = data;
           return true;
       }

       /// <summary>
       /// Read-only points reject writes. An AnyWrite point always raises an event; OnChange raises
       /// one only when the value differs. Change count and history update only on an actual
       /// change, so writing the same value twice counts once. A blocked point refuses writes
       /// until it is released.
       /// </summary>
       public bool Write(int _data, out bool _eventRequired)
       {
           _eventRequired = false;
           // If either check fails, nothing is changed and _eventRequired stays false.
           if (accessType == AccessType.ReadWrite && writeTag.CheckPermission())
           {
               // The event decision compares against the old value, so it must run before data is
               // overwritten below.
               if (eventStatus == EventType.AnyWrite)
                   _eventRequired = true;
               else if (((data != _data) && (eventStatus == EventType.OnChange)))
                   _eventRequired = true;
               if (data != _data)
               {
                   cos.UpdateCOS();
                   UpdateSOE(_data);
               }
               data = _data;
               return true;
           }
           return false;               
       }

       public bool SetEventStatus(EventType _eventStatus)
       {
       	   eventStatus = _eventStatus;
           return true;
       }

       public EventType GetEventStatus()
       {
        	   return eventStatus;
       }

       public void GetCOS(out uint _cosNo, out DateTime _cosStartTime, out bool _cosRollover)
       {
              cos.GetCOSInfo(out _cosNo, out _cosStartTime, out _cosRollover);
       }

       public void InitCOS()
       {
         cos.InitCOS();
       }

       public void SetTag(bool _tagStatus)
       {
         writeTag.SetTag(_tagStatus);
       }

       public void GetTagInfo(out bool _tagStatus, out DateTime _tagTime)
       {
         writeTag.GetTagInfo(out _tagStatus, out _tagTime);
       }

       public void ReadSOE(out ArrayList _soeData)
       {
           soe.ReadSOE(out _soeData);
       }

       /// <summary>
       /// Public, so it can also append history from outside Write without touching the change
       /// count.
       /// </summary>
       public void UpdateSOE(int _value)
       {
           PointSOEDataElement dp;
           dp.value = _value;
           soe.AddEvent(dp);
       }

   }
}
