using UnityEngine;
using UnityEngine.UI;

namespace OMH2
{
    /// <summary>
    /// Flashes the sibling Text: PlayEffect turns it effectColor for duration seconds, then it
    /// takes its own colour again.
    /// </summary>
    public class TextColorEffect : MonoBehaviour
    {
        [SerializeField] Color effectColor = Color.red;
        [SerializeField] float duration = 0.5f;

        Text m_text;
        Color m_color;
        float m_endTime;
        bool m_playing;

        void Awake()
        {
            m_text = GetComponent<Text>();
            m_color = m_text.color;
        }

        public void PlayEffect()
        {
            m_endTime = Time.time + duration;
            m_playing = true;
            m_text.color = effectColor;
        }

        void Update()
        {
            if (m_playing && Time.time >= m_endTime)
            {
                m_playing = false;
                m_text.color = m_color;
            }
        }
    }
}
