using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// A live object of the battle (character, dummy, box): a plain object bound to its GameObject
    /// through OMH2BindObject, which also runs its Update every frame.
    /// </summary>
    public class OMH2ActiveObject
    {
        public enum ObjectType
        {
            Player,
            Enemy,
            Dummy,
            Box
        }

        protected GameObject m_gameObject;
        protected Transform m_transform;

        public ObjectType objectType { get; set; }
        public string name { get; set; }
        public int hp;
        public int hpMax;

        /// <summary>
        /// Takes the object's GameObject and binds this object to it, so colliders lead back here.
        /// </summary>
        public virtual void Initialize(GameObject gameObject)
        {
            m_gameObject = gameObject;
            m_transform = gameObject.transform;
            OMH2BindObject bindObject = gameObject.GetComponent<OMH2BindObject>();
            if (bindObject == null)
            {
                bindObject = gameObject.AddComponent<OMH2BindObject>();
            }
            bindObject.SetObject(this);
        }

        public Transform GetTransform()
        {
            return m_transform;
        }

        public GameObject GetGameObject()
        {
            return m_gameObject;
        }

        /// <summary>
        /// The physics layer of the object (GameLayer); OverlapSphere searches by it.
        /// </summary>
        public int Layer
        {
            get { return m_gameObject.layer; }
            set { m_gameObject.layer = value; }
        }

        public virtual bool Alive()
        {
            return hp > 0;
        }

        /// <summary>
        /// Where an attacker aims its melee blow: the object's own position.
        /// </summary>
        public virtual Vector3 GetMeleePoint(OMH2ActiveObject attacker)
        {
            return m_transform.position;
        }

        /// <summary>
        /// A hit that is settled here rather than by the server (boxes, dummies, offline play):
        /// hp drops by the damage and OnDeath follows at zero.
        /// </summary>
        public virtual void Hurt(float damage, OMH2ActiveObject attacker)
        {
            if (!Alive())
                return;
            hp = Mathf.Max(0, hp - (int)damage);
            if (hp == 0)
            {
                OnDeath();
            }
        }

        public virtual void OnDeath()
        {
            hp = 0;
            GameObject.Destroy(m_gameObject);
        }

        /// <summary>
        /// Called by OMH2BindObject once a frame; the base object has nothing to run.
        /// </summary>
        public virtual void Update(float deltaTime)
        {
        }
    }
}
