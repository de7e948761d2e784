using UnityEngine;
using UnityEngine.UI;

namespace OMH2
{
    /// <summary>
    /// The battle HUD's minimap: one marker per item, placed at the item's world x and z times
    /// scale from the markers' parent, showing the item's sprite.
    /// </summary>
    public class Minimap : MonoBehaviour
    {
        /// <summary>
        /// The marker copied for each item: an inactive child with MinimapIndicate and an Image.
        /// </summary>
        [SerializeField] MinimapIndicate indicateTemplate;
        /// <summary>
        /// Map units per world unit.
        /// </summary>
        [SerializeField] float scale = 1f;
        /// <summary>
        /// The marker of a shot heard, shown for shootShowTime seconds.
        /// </summary>
        [SerializeField] GameObject shootIndicate;
        [SerializeField] float shootShowTime = 1f;

        private static Minimap s_instance = null;

        public static Minimap Instance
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
        /// Makes the item's marker, shown, and sets item.minimapIndicate; the item's position must
        /// be set before.
        /// </summary>
        public void CreateItemIndicate(GameItem item)
        {
            MinimapIndicate indicate = Instantiate(indicateTemplate, indicateTemplate.transform.parent);
            indicate.name = item.name;
            Vector3 position = item.GetTransform.position;
            indicate.transform.localPosition = new Vector3(position.x * scale, position.z * scale, 0);
            Image image = indicate.GetComponent<Image>();
            if (image != null && item.Sprite != null)
            {
                image.sprite = item.Sprite;
            }
            indicate.GetGameObject().SetActive(true);
            item.minimapIndicate = indicate;
        }

        /// <summary>
        /// Where a shot the local player heard came from.
        /// </summary>
        public void ShowShootIndicate(Vector3 position)
        {
            shootIndicate.transform.localPosition = new Vector3(position.x * scale, position.z * scale, 0);
            StopAllCoroutines();
            StartCoroutine(ShowShoot());
        }

        System.Collections.IEnumerator ShowShoot()
        {
            shootIndicate.SetActive(true);
            yield return new WaitForSeconds(shootShowTime);
            shootIndicate.SetActive(false);
        }
    }
}
