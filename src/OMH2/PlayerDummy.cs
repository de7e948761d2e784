using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// The decoy the Dummy item leaves: a copy of its creator that draws fire, and when destroyed
    /// blows up, hurting every other live character within damageRange by hitInfo's damage in
    /// its creator's name (the creator's client reports it to the server).
    /// </summary>
    public class PlayerDummy : OMH2ActiveObject
    {
        public float damage;
        public float damageRange;
        public Character creater;
        public HitInfo hitInfo;

        public override void Initialize(GameObject gameObject)
        {
            objectType = ObjectType.Dummy;
            base.Initialize(gameObject);
            // The copy must not read the creator's input.
            CharacterInput input = gameObject.GetComponent<CharacterInput>();
            if (input != null)
            {
                GameObject.DestroyImmediate(input);
            }
        }

        public override void OnDeath()
        {
            hp = 0;
            if (creater != null && (creater.isLocalPlayer || Util.s_offlineMode) && GameLogic.Instance != null)
            {
                Vector3 position = m_transform.position;
                foreach (Character character in GameLogic.Instance.allPlayer.Values)
                {
                    if (character == creater || !character.Alive() || character.isGod
                        || (character.GetTransform().position - position).sqrMagnitude > damageRange * damageRange)
                        continue;
                    if (Util.s_offlineMode)
                    {
                        character.Hurt(hitInfo.damage, creater);
                    }
                    else
                    {
                        wsProtocalManager.Instance.SendRequest(Command.Type.GameAddHp, character.uid, -(int)hitInfo.damage,
                            Defined.HurtType.Killed, creater.uid, (int)hitInfo.itemType);
                    }
                }
            }
            base.OnDeath();
        }
    }
}
