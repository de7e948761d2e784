using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// The component that ties a GameObject to its OMH2ActiveObject: colliders found by physics
    /// reach the object through GetObject, and the object is updated with the frame.
    /// </summary>
    public class OMH2BindObject : MonoBehaviour
    {
        OMH2ActiveObject m_object;

        public void SetObject(OMH2ActiveObject obj)
        {
            m_object = obj;
        }

        public OMH2ActiveObject GetObject()
        {
            return m_object;
        }

        void Update()
        {
            if (m_object != null)
            {
                m_object.Update(Time.deltaTime);
            }
        }
    }
}
