/*
 * ItemPoint turns a placed marker into a real item at startup, with its id made negative.
 * GameItemTrigger handles colliders touching an item: entering picks up an ordinary item, directly
 * when offline or through a GameGetItem request when online. A heal point is handled instead in
 * OnTriggerStay: the local player must stay inside for its duration while a progress slider fills,
 * and leaving resets that progress.
 */
using UnityEngine;

namespace OMH2
{
    internal class ItemPoint : MonoBehaviour
    {
        public Defined.ItemType type;
        public int id;

        void Start()
        {
            // Positive ids are negated, e.g. 5 becomes -5, so the minimap indicator is hidden; 0
            // stays 0 and keeps it visible.
            if (id > 0)
                id *= -1;
            GameLogic.Instance.GameItemManager.CreateItem(type, id, transform.position);
        }
    }

    public class GameItemTrigger : MonoBehaviour
    {
        public GameItem gameItem { get; set; }

        void OnTriggerEnter(Collider other)
        {
            // Null until CreateItem links an item, and again after a heal point is used up
            // offline.
            if (gameItem == null)
                return;

            // Heal points ignore entry; OnTriggerStay handles them.
            if (gameItem.type == Defined.ItemType.HealPoint)
                return;

            // Assumes every collider reaching this trigger carries an OMH2BindObject.
            var bindObject = other.gameObject.GetComponent<OMH2BindObject>();
            var activeObj = bindObject.GetObject();
            if (!activeObj.Alive())
                return;

            // Offline, any player, local or not, picks up the item directly.
            if (Util.s_offlineMode)
            {
                if (activeObj.objectType == Character.ObjectType.Player)
                {
                    Player player = (Player)activeObj;
                    player.GetItem(gameItem);
                }
            }
            else
            {
                if (activeObj.objectType == Character.ObjectType.Player)
                {
                    Player player = (Player)activeObj;
                    if (player.isLocalPlayer)
                    {
                        if (gameItem.isWeapon)
                        {
                            // A weapon is requested only while the player is neither firing nor
                            // aiming; other items are always requested.
                            if (!player.isFire && !player.isAiming)
                            {
                                wsProtocalManager.Instance.SendRequest(Command.Type.GameGetItem, gameItem.Id);
                            }
                        }
                        else
                        {
                            wsProtocalManager.Instance.SendRequest(Command.Type.GameGetItem, gameItem.Id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Seconds the local player has spent inside a heal point; reset on exit and never reset on
        /// completion.
        /// </summary>
        private float m_timer;
        void OnTriggerStay(Collider other)
        {
            if (gameItem == null)
                return;

            if (gameItem.type == Defined.ItemType.HealPoint)
            {
                var bindObject = other.gameObject.GetComponent<OMH2BindObject>();
                var character = bindObject.GetObject() as Character;
                if (!character.isLocalPlayer || !character.Alive())
                    return;
                m_timer += Time.deltaTime;
                // Slider fraction, e.g. 1.5 s of a 3 s duration gives 0.5.
                UISurvivalModeManager.Instance.ShowHealPointSlider(m_timer / gameItem.duration);
                character.healPointId = gameItem.Id;
               
                // Offline, completion removes and destroys the item; online, it asks the server.
                // Either way, hiding this object stops further trigger callbacks.
                if (m_timer >= gameItem.duration)
                {
                    if (Util.s_offlineMode)
                    {
                        character.PlayerEffect("LightGreen");
                        GameLogic.Instance.GameItemManager.DeleteItem(gameItem.Id);
                        gameItem.Dispose();
                        gameItem = null;
                    }
                    else
                    {
                        wsProtocalManager.Instance.SendRequest(Command.Type.GameGetItem, gameItem.Id);
                    }
                    UISurvivalModeManager.Instance.DisableHealPointSlider();
                    gameObject.SetActive(false);
                }
            }
        }
        void OnTriggerExit(Collider other)
        {
            if (gameItem == null)
                return;
            if (gameItem.type == Defined.ItemType.HealPoint)
            {
                var bindObject = other.gameObject.GetComponent<OMH2BindObject>();
                var characterObj = bindObject.GetObject();
                // Only a local player leaving resets the progress and hides the slider.
                if (characterObj.objectType == Character.ObjectType.Player)
                {
                    Player player = (Player)characterObj;
                    if (player.isLocalPlayer)
                    {
                        m_timer = 0;
                        UISurvivalModeManager.Instance.DisableHealPointSlider();
                    }
                }
            }
        }
    }
}
