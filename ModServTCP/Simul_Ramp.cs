/*
 * Ramp simulator that yields min at construction, then counts up by one per step and wraps back to
 * min after max.
 */
using System;

namespace ModServTCP
{
    [Serializable]
    class Simul_Ramp : Simulator
    {

        int currentValue;
        public Simul_Ramp(int _min, int _max, int _rate, out int _newValue)
            : base(_min, _max, _rate)
        {
            type = SmulType.Ramp;
            name = "Ramp";
            _newValue = min;
            currentValue = _newValue;
        }

        public override bool Process(out int _newValue)
        {
            _newValue = 0;
            if (System.DateTime.Now - lastProcTime > TimeSpan.FromMilliseconds(rate))
            {
                lastProcTime = DateTime.Now;
                // With min 0 and max 3, steps give 1, 2, 3, then 0. A step happens only when more
                // than rate ms have passed; otherwise Process returns false with 0.
                if(++currentValue > max)
                    currentValue = min;
                _newValue = currentValue;
                return true;
            }
            return false;
        }
    }
}
