using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace OMH2
{
    /// <summary>
    /// Hp bars over the characters on the battle HUD. A bar follows its character on screen, fills
    /// by its hp and goes when the character dies or its object is destroyed.
    /// </summary>
    public class UIHpBarManager : MonoBehaviour
    {
        /// <summary>
        /// The bar copied for each character: an inactive child with the Images "hp" and "shield"
        /// filled by fraction.
        /// </summary>
        [SerializeField] GameObject hpBarTemplate;
        [SerializeField] Color localPlayerColor = Color.green;
        [SerializeField] Color otherPlayerColor = Color.red;
        /// <summary>
        /// World units above the character's position where the bar floats.
        /// </summary>
        [SerializeField] float height = 2f;
        /// <summary>
        /// The local player's buff icons: one copy of the inactive template Image per buff.
        /// </summary>
        [SerializeField] Image buffIconTemplate;

        class HpBar
        {
            public PlayerDummy dummy;
            public GameObject bar;
            public Image hp;
        }

        List<HpBar> m_bars = new List<HpBar>();

        private static UIHpBarManager s_instance = null;

        public static UIHpBarManager Instance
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
        /// A bar for a dummy starting at the given hp and shield fractions, in the local player's
        /// colour for the local player's dummy.
        /// </summary>
        public void CreateHpBarForDummy(PlayerDummy dummy, float hp, float shield, bool isLocalPlayer)
        {
            HpBar hpBar = new HpBar();
            hpBar.dummy = dummy;
            hpBar.bar = Instantiate(hpBarTemplate, hpBarTemplate.transform.parent);
            hpBar.hp = hpBar.bar.transform.Find("hp").GetComponent<Image>();
            hpBar.hp.fillAmount = hp;
            hpBar.hp.color = isLocalPlayer ? localPlayerColor : otherPlayerColor;
            hpBar.bar.transform.Find("shield").GetComponent<Image>().fillAmount = shield;
            hpBar.bar.SetActive(true);
            m_bars.Add(hpBar);
            Follow(hpBar);
        }

        public void ShowBuffIcons(Character character, List<Sprite> icons)
        {
            if (!character.isLocalPlayer)
            {
                return;
            }
            foreach (Transform icon in buffIconTemplate.transform.parent)
            {
                if (icon != buffIconTemplate.transform)
                {
                    Destroy(icon.gameObject);
                }
            }
            foreach (Sprite sprite in icons)
            {
                Image icon = Instantiate(buffIconTemplate, buffIconTemplate.transform.parent);
                icon.name = sprite.name;
                icon.sprite = sprite;
                icon.gameObject.SetActive(true);
            }
        }

        void LateUpdate()
        {
            for (int i = m_bars.Count - 1; i >= 0; --i)
            {
                HpBar hpBar = m_bars[i];
                if (hpBar.dummy.GetTransform() == null || hpBar.dummy.hp <= 0)
                {
                    Destroy(hpBar.bar);
                    m_bars.RemoveAt(i);
                    continue;
                }
                hpBar.hp.fillAmount = (float)hpBar.dummy.hp / hpBar.dummy.hpMax;
                Follow(hpBar);
            }
        }

        void Follow(HpBar hpBar)
        {
            if (GameLogic.Instance != null)
            {
                Vector3 position = hpBar.dummy.GetTransform().position + Vector3.up * height;
                hpBar.bar.transform.position = GameLogic.Instance.GetCamera().WorldToScreenPoint(position);
            }
        }
    }
}
