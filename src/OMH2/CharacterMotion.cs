using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// Moves a character over the battle ground (the plane y = groundHeight) and tells whether it
    /// stands on it; a body with gravity off the ground falls back onto it.
    /// </summary>
    public class CharacterMotion
    {
        const float GroundTolerance = 0.05f;
        const float Gravity = 9.8f;

        Character m_character;
        float m_fallSpeed;

        public float groundHeight;
        public bool isGrounded { get; private set; }

        public CharacterMotion(Character character)
        {
            m_character = character;
            isGrounded = true;
        }

        /// <summary>
        /// A unit (or shorter) vector is a direction walked at the character's MoveSpeed; a longer
        /// one is already a velocity. The step keeps to the ground plane.
        /// </summary>
        public void Move(Vector3 motion, float deltaTime)
        {
            motion.y = 0;
            Vector3 velocity = motion.magnitude <= 1f ? motion * m_character.MoveSpeed : motion;
            Transform transform = m_character.GetTransform();
            Vector3 position = transform.position + velocity * deltaTime;
            Rigidbody body = m_character.GetRigidbody();
            if (body != null && body.useGravity && position.y > groundHeight)
            {
                m_fallSpeed += Gravity * deltaTime;
                position.y = Mathf.Max(groundHeight, position.y - m_fallSpeed * deltaTime);
            }
            transform.position = position;
            CheckGroundStatus();
        }

        public void CheckGroundStatus()
        {
            isGrounded = m_character.GetTransform().position.y <= groundHeight + GroundTolerance;
            if (isGrounded)
            {
                m_fallSpeed = 0;
            }
        }
    }
}
