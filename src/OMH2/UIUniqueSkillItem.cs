/*
 * Each frame, shows the local player's energy as a percent label and a slider value, first adding
 * one energy per frame up to 100 in offline mode.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace OMH2
{
    public class UIUniqueSkillItem : MonoBehaviour
    {
        public Text m_energy;
        private Slider m_slider;
        // Use this for initialization
        void Start()
        {
            m_slider = this.gameObject.GetComponent<Slider>();
        }

        public void OnPointerDown(PointerEventData eventData)
        {

        }
        // Update is called once per frame
        void Update()
        {
            if (Util.s_offlineMode)
            {
                if (GameLogic.Instance.player.energy < 100)
                {
                    GameLogic.Instance.player.energy++;
                }
            }
            if (GameLogic.Instance.player != null)
            {
                m_energy.text = GameLogic.Instance.player.energy + "%";
                // Dividing by 100.0f forces float division, so energy 37 sets the slider to 0.37.
                m_slider.value = GameLogic.Instance.player.energy / 100.0f;
            }
        }
    }
}
