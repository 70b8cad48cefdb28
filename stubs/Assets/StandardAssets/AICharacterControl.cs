// Replacement for Unity Standard Assets' AICharacterControl: each frame it sends its agent toward
// its target. See README.md.
using UnityEngine;
using UnityEngine.AI;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class AICharacterControl : MonoBehaviour
    {
        public Transform target;
        public NavMeshAgent agent;
        public Animator anim;

        void Awake()
        {
            agent = GetComponent<NavMeshAgent>();
            anim = GetComponent<Animator>();
        }

        void Update()
        {
            if (target != null) agent.SetDestination(target.position);
        }

        public void SetTarget(Transform target)
        {
            this.target = target;
        }
    }
}
