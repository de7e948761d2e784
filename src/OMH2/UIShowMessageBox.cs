using UnityEngine;
using UnityEngine.UI;

namespace OMH2
{
    /// <summary>
    /// A warning in the middle of the battle HUD, shown for showTime seconds; a new one replaces
    /// the one shown.
    /// </summary>
    public class UIShowMessageBox : MonoBehaviour
    {
        /// <summary>
        /// The warning's Text, inactive while no warning shows.
        /// </summary>
        [SerializeField] Text messageText;
        [SerializeField] float showTime = 3f;

        float m_hideTime;

        private static UIShowMessageBox s_instance = null;

        public static UIShowMessageBox Instance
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
        /// Shows the localized text of key formatted with args.
        /// </summary>
        public void ShowMessageWithLcalization(string key, string[] args)
        {
            LocalizationText.SetText(messageText, key, args);
            messageText.gameObject.SetActive(true);
            m_hideTime = Time.time + showTime;
        }

        void Update()
        {
            if (messageText.gameObject.activeSelf && Time.time >= m_hideTime)
            {
                messageText.gameObject.SetActive(false);
            }
        }
    }
}
