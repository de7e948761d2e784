using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// A character's light effect (Effects/LightWhite and the like): StartEmit shows it for
    /// duration seconds, then its object is hidden again. A duration of 0 or less keeps it shown.
    /// </summary>
    public class EffectBase : MonoBehaviour
    {
        [SerializeField] float duration = 1f;

        float m_endTime;

        public void StartEmit()
        {
            m_endTime = Time.time + duration;
            gameObject.SetActive(true);
        }

        void Update()
        {
            if (duration > 0 && Time.time >= m_endTime)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
