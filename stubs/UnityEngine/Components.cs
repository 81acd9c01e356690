// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.AI): animators, audio, UI images and
// navigation agents. Not Unity's code: nothing is drawn or heard; each keeps what it was told so it can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // The triggers set, in order.
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        bool paused;

        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) Play(); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { }
}

namespace UnityEngine.AI
{
    // Moves its object in a straight line to the destination; there is no mesh to path over.
    public class NavMeshAgent : Behaviour
    {
        public bool updateRotation = true, updatePosition = true, isStopped;
        public float speed = 3.5f, acceleration = 8, stoppingDistance;
        public Vector3 velocity;
        Vector3 destination;
        bool hasPath;

        // Unity sets this while the agent crosses an off-mesh link; the stand-in has no links, so a caller sets it.
        public bool isOnOffMeshLink { get; set; }

        public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0;
        public Vector3 desiredVelocity => hasPath ? (destination - transform.position).normalized * speed : Vector3.zero;

        internal override void EngineStep(float deltaTime)
        {
            if (!enabled || !hasPath || isStopped || !updatePosition) return;
            Vector3 from = transform.position;
            transform.position = Vector3.MoveTowards(from, destination, speed * deltaTime);
            velocity = (transform.position - from) / deltaTime;
        }
    }
}
