using UnityEngine;
using UnityEngine.AI;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    [RequireComponent(typeof (NavMeshAgent))]
    [RequireComponent(typeof (ThirdPersonCharacter))]
    public class AICharacterControl : MonoBehaviour
    {
        public NavMeshAgent agent { get; private set; }             // the navmesh agent required for the path finding
        public ThirdPersonCharacter character { get; private set; } // the character we are controlling
        public Transform target;                                    // target to aim for
        public bool dontMoveYet;

        private void Start()
        {
            // get the components on the object we need ( should not be null due to require component so no need to check )
            agent = GetComponentInChildren<NavMeshAgent>();
            character = GetComponent<ThirdPersonCharacter>();

            agent.updateRotation = false;
            agent.updatePosition = true;
        }


        private void Update()
        {
            if (target != null){
                agent.SetDestination(target.position);
            }

            if (agent.remainingDistance > agent.stoppingDistance)
            {
                if (agent.isStopped == true)
                {
                    agent.isStopped = false;
                }
                character.Move(agent.desiredVelocity, false, false);
            }
            else
            {
                agent.velocity = Vector3.zero;
                agent.isStopped = true;
                character.Move(Vector3.zero, false, false);
            }

            changeSpeed(); 
        }


        public void SetTarget(Transform target){
            this.target = target;
        }

        // lebih kepada toppie je, sebab dia slow kalau panjat object, dan try gerak jarak jauh.
        public void changeSpeed(){
            if(agent.isOnOffMeshLink == true){
                if(dontMoveYet == false){
                    agent.speed = 40;
                    agent.acceleration = 80;
                } else {
                    agent.speed = 0;
                    agent.acceleration = 0;
                }
            } else {
                agent.speed = 100;
                agent.acceleration = 100;
            }
        }

    }
}
