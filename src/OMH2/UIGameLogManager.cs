using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace OMH2
{
    /// <summary>
    /// The battle announcements on the HUD: one line per announcement, the newest last, at most
    /// maxLines at once, each shown for showTime seconds.
    /// </summary>
    public class UIGameLogManager : MonoBehaviour
    {
        /// <summary>
        /// The line copied for each announcement: an inactive Text child.
        /// </summary>
        [SerializeField] Text lineTemplate;
        [SerializeField] int maxLines = 4;
        [SerializeField] float showTime = 5f;

        List<Text> m_lines = new List<Text>();
        List<float> m_hideTimes = new List<float>();

        private static UIGameLogManager s_instance = null;

        public static UIGameLogManager Instance
        {
            get { return s_instance; }
        }

        void Awake()
        {
            s_instance = this;
        }

        void OnDestroy()
        {
            if (s_instance == this)
            {
                s_instance = null;
            }
        }

        /// <summary>
        /// Adds a line with the localized text of key formatted with args.
        /// </summary>
        public void SetTextWithLcalization(string key, string[] args)
        {
            Text line = Instantiate(lineTemplate, lineTemplate.transform.parent);
            LocalizationText.SetText(line, key, args);
            line.gameObject.SetActive(true);
            m_lines.Add(line);
            m_hideTimes.Add(Time.time + showTime);
            if (m_lines.Count > maxLines)
            {
                RemoveOldest();
            }
        }

        void Update()
        {
            while (m_lines.Count > 0 && Time.time >= m_hideTimes[0])
            {
                RemoveOldest();
            }
        }

        void RemoveOldest()
        {
            Destroy(m_lines[0].gameObject);
            m_lines.RemoveAt(0);
            m_hideTimes.RemoveAt(0);
        }
    }
}
