// Stand-in for Unity's Standard Assets ThirdPersonCharacter: turns the character to face the way it is asked to move.
// Not the Standard Assets' code: no animation, crouching or jumping.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
        /// <summary>
        /// crouch and jump are ignored here; the Standard Assets Move uses both.
        /// </summary>
        public void Move(Vector3 move, bool crouch, bool jump)
        {
            move.y = 0;
            if (move.magnitude > 0) transform.rotation = Quaternion.LookRotation(move);
        }
    }
}
