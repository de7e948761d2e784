using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// A timed effect on a character, run by its BuffManager: value is the effect's amount, which
    /// ticks every interval over duration (only Heal acts on its ticks). A buff that does not
    /// stack replaces a running one of its type.
    /// </summary>
    public class Buff
    {
        public Defined.BuffType type;
        public float value;
        public float interval;
        public float duration;
        public bool stack;
        public Sprite icon;

        /// <summary>
        /// Seconds run, and the time of the next tick.
        /// </summary>
        public float elapsed;
        public float nextTick;

        public Buff(Defined.BuffType type, float value, float interval, float duration, bool stack)
        {
            this.type = type;
            this.value = value;
            this.interval = interval;
            this.duration = duration;
            this.stack = stack;
            nextTick = interval;
        }

        public bool Finished
        {
            get { return elapsed >= duration; }
        }
    }
}
