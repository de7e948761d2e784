/*
 * At start, converts the target's position from screen space to world space and moves this object
 * there, raised by adjustY.
 */
using UnityEngine;

namespace OMH2
{
    partial class UISelectHeroSetModelPos : MonoBehaviour
    {
        public GameObject targetGameObject;
        public float adjustY;

        void Start()
        {
            m_targetPos = Camera.main.ScreenToWorldPoint(targetGameObject.transform.position);
            this.transform.position = new Vector3(m_targetPos.x, m_targetPos.y + adjustY, m_targetPos.z);
        }
    }
}
