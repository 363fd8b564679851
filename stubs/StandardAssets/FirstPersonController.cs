// Stand-in for Unity Standard Assets' FirstPersonController (outside code, not in this repo): the movement settings the game writes, nothing moves.

using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public float m_WalkSpeed;
        public float m_RunSpeed;
        public float m_JumpSpeed;
        public float m_GravityMultiplier;
    }
}
