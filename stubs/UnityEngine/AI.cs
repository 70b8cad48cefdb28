// Stand-in for Unity's navigation: an agent walks a straight line to its destination. Unity is the
// scripts' host and is not on this machine; see README.md.
using System.Linq;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        bool hasDestination, stopped;
        public Vector3 destination { get; private set; }
        public bool hasPath => hasDestination && remainingDistance > stoppingDistance + 0.01f;
        public float remainingDistance => hasDestination ? Vector3.Distance(transform.position, destination) : 0f;

        /// <summary>False, setting nothing, while the agent is disabled.</summary>
        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) return false;
            destination = target;
            hasDestination = true;
            return true;
        }
        public void ResetPath() => hasDestination = false;
        public void Stop() => stopped = true;
        public void Resume() => stopped = false;

        internal static void StepAll()
        {
            foreach (var a in Engine.components.OfType<NavMeshAgent>().ToList())
            {
                if (!a.isActiveAndEnabled || a.stopped || !a.hasPath) continue;
                Vector3 to = a.destination - a.transform.position;
                float step = Mathf.Clamp(a.speed * Time.deltaTime, 0, to.magnitude);
                a.transform.position += to.normalized * step;
                var flat = new Vector3(to.x, 0, to.z);
                if (flat.sqrMagnitude > 1e-6f) a.transform.rotation = Quaternion.LookRotation(flat);
            }
        }
    }
}
