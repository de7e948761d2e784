using System.Collections.Generic;
using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// The buffs running on a character, with their icons on its hp bar. Heal heals its value at
    /// every tick; GuardRange widens the local player's view by its value; SlowDown takes its
    /// value off the move speed (a negative value speeds up); MeleeDamage and Silenser are read
    /// by the weapons; Cheat hides the character from the other players.
    /// </summary>
    public class BuffManager
    {
        private Character m_character;
        private List<Buff> m_buffs = new List<Buff>();

        public BuffManager(Character character)
        {
            m_character = character;
        }

        public void AddBuff(Buff buff)
        {
            if (!buff.stack)
            {
                Buff running = m_buffs.Find(b => b.type == buff.type);
                if (running != null)
                {
                    Remove(running);
                }
            }
            m_buffs.Add(buff);
            Begin(buff);
            ShowIcons();
        }

        /// <summary>
        /// Runs the buffs for a frame: the ticks that fall due, then the end of the finished ones.
        /// The character calls it every frame.
        /// </summary>
        public void Update(float deltaTime)
        {
            foreach (Buff buff in m_buffs.ToArray())
            {
                buff.elapsed += deltaTime;
                while (buff.interval > 0 && buff.nextTick <= buff.elapsed && buff.nextTick <= buff.duration)
                {
                    Tick(buff);
                    buff.nextTick += buff.interval;
                }
                if (buff.Finished)
                {
                    Remove(buff);
                }
            }
        }

        /// <summary>
        /// Ends every buff, as on death.
        /// </summary>
        public void Clear()
        {
            foreach (Buff buff in m_buffs.ToArray())
            {
                Remove(buff);
            }
        }

        /// <summary>
        /// The sum of the values of the running buffs of a type; 0 when none runs.
        /// </summary>
        public float GetValue(Defined.BuffType type)
        {
            float value = 0;
            foreach (Buff buff in m_buffs)
            {
                if (buff.type == type)
                {
                    value += buff.value;
                }
            }
            return value;
        }

        public List<Sprite> Icons
        {
            get { return m_buffs.FindAll(b => b.icon != null).ConvertAll(b => b.icon); }
        }

        private void Remove(Buff buff)
        {
            m_buffs.Remove(buff);
            End(buff);
            ShowIcons();
        }

        private void Begin(Buff buff)
        {
            switch (buff.type)
            {
                case Defined.BuffType.GuardRange:
                    if (m_character.isLocalPlayer)
                    {
                        GameLogic.Instance.GetCamera().orthographicSize *= 1 + buff.value;
                    }
                    break;
                case Defined.BuffType.SlowDown:
                    m_character.MoveSpeed *= 1 - buff.value;
                    break;
                case Defined.BuffType.Cheat:
                    ShowCheat(true);
                    break;
            }
        }

        private void End(Buff buff)
        {
            switch (buff.type)
            {
                case Defined.BuffType.GuardRange:
                    if (m_character.isLocalPlayer && GameLogic.Instance != null)
                    {
                        GameLogic.Instance.GetCamera().orthographicSize /= 1 + buff.value;
                    }
                    break;
                case Defined.BuffType.SlowDown:
                    m_character.MoveSpeed /= 1 - buff.value;
                    break;
                case Defined.BuffType.Cheat:
                    ShowCheat(m_buffs.Exists(b => b.type == Defined.BuffType.Cheat));
                    break;
            }
        }

        private void Tick(Buff buff)
        {
            if (buff.type != Defined.BuffType.Heal)
            {
                return;
            }
            // As with the blood bag, the server settles the local player's heal.
            if (m_character.isLocalPlayer)
            {
                wsProtocalManager.Instance.SendRequest(Command.Type.UpdateHp, (int)buff.value);
            }
            else if (Util.s_offlineMode)
            {
                m_character.hp = Mathf.Min(m_character.hp + (int)buff.value, m_character.hpMax);
            }
        }

        /// <summary>
        /// The local player sees its "cheat" mark; the other players stop drawing the character.
        /// </summary>
        private void ShowCheat(bool hidden)
        {
            if (m_character.isLocalPlayer)
            {
                Transform cheat = m_character.GetTransform().Find("cheat");
                if (cheat != null)
                {
                    cheat.gameObject.SetActive(hidden);
                }
            }
            else
            {
                foreach (Renderer renderer in m_character.GetGameObject().GetComponentsInChildren<Renderer>(true))
                {
                    renderer.enabled = !hidden;
                }
            }
        }

        private void ShowIcons()
        {
            if (UIHpBarManager.Instance != null)
            {
                UIHpBarManager.Instance.ShowBuffIcons(m_character, Icons);
            }
        }
    }
}
