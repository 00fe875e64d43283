/*
 * Obj is the serializable base for items attached to a point, holding that point's PointData, and
 * Clone gives a shallow memberwise copy. Simulator stores the min, max and rate settings, type and
 * name. Its default Process yields nothing (false, 0), so subclasses must override it to produce
 * values.
 */
using System;

using System.Runtime.Serialization.Formatters.Soap;

namespace ModServTCP
{
   [Serializable()]
        public class Obj
   {
      public PointData pointData;

      public Obj Clone()
      {
         return (Obj) this.MemberwiseClone();
      }
   }

   [Serializable()]
   public class Simulator : Obj
   {
      protected int min, max, rate;
      // Not saved: Mono's SoapFormatter cannot read a DateTime field back, and a loaded
      // simulator steps at once from the default time.
      [NonSerialized]
      protected DateTime lastProcTime;
      protected SmulType type;
      protected string name;

      public enum SmulType { Random, FlipFlop, Ramp};
      public Simulator(int _min, int _max, int _rate)
      {
         max = _max;
         min = _min;
         rate = _rate;

         // Starting the clock at construction makes the first Process step wait a full rate
         // period.
         lastProcTime = DateTime.Now;
      }

      public virtual bool Process(out int _newValue)
      {
         _newValue = 0;
         return false;
      }

      public SmulType GetSimType() { return type; }

      /// <summary>
      /// Returns all four settings together, for example to populate an editor.
      /// </summary>
      public void GetSimSetting(out SmulType _type, out int _min, out int _max, out int _rate)
      {
         _type = type;
         _min = min;
         _max = max;
         _rate = rate;
      }

      public string  GetName() { return name; }
   }
}
