// Stand-in for the engine components that src/ holds: animation, particles, colliders.
// Nothing is drawn or simulated; each keeps the state that the game sets on it, and an Animator
// sends the events of its clip.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }

        /// <summary>
        /// The events of the clip it plays, sent to its object when it is enabled: the clip's art is
        /// missing, so the clip ends at once.
        /// </summary>
        internal readonly List<string> events = new List<string>();

        internal override void Enabled()
        {
            foreach (string e in events) SendMessage(e, null, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }
}
