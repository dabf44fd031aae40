/*
 * Receives the cue's attribute bonuses as five ints for force, aim, spin, time and trace. Handling
 * only logs them in that order, so nothing in player data or play picks them up here.
 */
using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The extra attributes the cue in use adds.
    /// </summary>
    public class RltAttributeAddition : RltProtocolBase
    {
        private int force;
        private int aim;
        private int spin;
        private int time;
        private int trace;

        public RltAttributeAddition()
        {
        }

        public int Force
        {
            get
            {
                return force;
            }

            set
            {
                force = value;
            }
        }

        public int Aim
        {
            get
            {
                return aim;
            }

            set
            {
                aim = value;
            }
        }

        public int Spin
        {
            get
            {
                return spin;
            }

            set
            {
                spin = value;
            }
        }

        /// <summary>
        /// Time is a property of this class, so inside the class the name Time means this int, not
        /// Unity's Time class from the imported UnityEngine namespace.
        /// </summary>
        public int Time
        {
            get
            {
                return time;
            }

            set
            {
                time = value;
            }
        }

        public int Trace
        {
            get
            {
                return trace;
            }

            set
            {
                trace = value;
            }
        }

        public override void handler()
        {
            // Logs the values space-separated: force 3, aim 2, spin 0, time 1 and trace 4 give
            // "cue addition 3 2 0 1 4".
            LogHelper.Instance.Log("cue addition " + force + " " + aim + " " + spin + " " + time + " " + trace);
        }
    }
}
