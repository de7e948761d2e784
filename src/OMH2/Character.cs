using System.Collections.Generic;
using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// A fighter of the battle. Its prefab holds a Rigidbody, a SphereCollider, the skeletons
    /// "model/down" and "model/up", "FirePoint", "Effects/&lt;name&gt;", and "SkillIndicate/..."
    /// children. The input flags (isMove, isShoot, isMelee...) are set by the message handlers
    /// and read by the state machine, which runs the NetAIState classes by their names.
    /// </summary>
    public abstract class Character : OMH2ActiveObject
    {
        /// <summary>
        /// The half angle, in degrees, of the sector a bare-hand blow sweeps.
        /// </summary>
        const float MeleeHalfAngle = 45f;

        Dictionary<string, AIState> m_aiStates = new Dictionary<string, AIState>();
        AIState m_currentAIState;
        Transform m_model;
        Rigidbody m_rigidbody;
        Transform m_firePoint;
        Transform m_effects;
        Vector3 m_faceDirection = Vector3.right;
        float m_lastAttackTime = float.MinValue;
        bool m_fireInput;
        bool m_deathOver;
        float m_godTimer;

        public string uid;
        public bool isLocalPlayer;
        public bool isServerPlayer;
        public bool aiControl;
        public int roleIndex;
        public float shieldValue;
        public int defMax;
        public int energy;
        public int healPointId;

        public WeaponManager m_weaponManager;
        public CharacterMotion Motion { get; private set; }
        public SkeletonAnim SkeletonAnimUp { get; private set; }
        public SkeletonAnim SkeletonAnimDown { get; private set; }
        public SkillIndicateManager skillIndicateManager { get; private set; }
        public HeroSkillManager heroSkillManager { get; private set; }
        public HitInfo hitInfo;
        public DeadInfo deadInfo = new DeadInfo();

        // Input flags, set by the handlers of the game messages (or offline by the input scripts).
        public bool isMove;
        public bool isMelee;
        public bool isShoot;
        public bool isAiming;
        public bool isFire;
        public bool isShootOnce;
        public bool isMeleeOnce;
        public bool isLockFaceDirection;
        public bool shootCancel;
        public bool castingInterrupt;
        public float keepShootOnceTime;
        public float keepMeleeOnceTime;
        public bool isGod { get; private set; }

        public Vector3 MoveDirection;
        public float MoveSpeed;
        public Vector3 MoveTargetPosition;
        public float syncPositionRate = 8f;
        public bool needLerpingPos = true;

        public float attackRange;
        public float lockTargetRange;
        public float guardRange;
        public float animInterruptTime;
        public float attackInMoveTime;
        public bool shootAble;
        public OMH2ActiveObject lockedTarget;
        public OMH2ActiveObject hatredTarget;
        public OMH2ActiveObject skillTarget;
        public ObjectType lockTargetType = ObjectType.Player;
        public Vector3 skillPosition;
        public Vector3 skillDirection;
        public float skillDistance;

        /// <summary>
        /// Builds the character on its GameObject: physics, skeletons, the hero's data (roleIndex),
        /// the managers and the states; it starts Idle and invulnerable for the role's godTime.
        /// </summary>
        public override void Initialize(GameObject gameObject)
        {
            base.Initialize(gameObject);
            Layer = GameLayer.Player;
            m_model = m_transform.Find("model");
            m_rigidbody = gameObject.GetComponent<Rigidbody>();
            m_firePoint = m_transform.Find("FirePoint");
            m_effects = m_transform.Find("Effects");
            Motion = new CharacterMotion(this);
            Motion.groundHeight = m_transform.position.y;
            SkeletonAnimDown = new SkeletonAnim(this, m_transform.Find("model/down").GetComponent<Spine.Unity.SkeletonAnimation>());
            SkeletonAnimUp = new SkeletonAnim(this, m_transform.Find("model/up").GetComponent<Spine.Unity.SkeletonAnimation>());
            skillIndicateManager = new SkillIndicateManager(m_transform.Find("SkillIndicate"));
            heroSkillManager = new HeroSkillManager(this);

            DataConf.Conf_RoleData role = DataCenter.Conf().GetConfHeroData(roleIndex);
            MoveSpeed = role.moveSpeed;
            attackRange = role.attackRange;
            lockTargetRange = role.lockTargetRange;
            guardRange = role.guardRange;
            animInterruptTime = role.frequency;
            hitInfo = new HitInfo();
            hitInfo.damage = role.damage;
            hitInfo.frequency = role.frequency;
            MoveTargetPosition = m_transform.position;

            m_weaponManager = new WeaponManager(this);

            AddAIState(new NetAIStateIdle(this, "Idle"));
            AddAIState(new NetAIStateMove(this, "Move"));
            AddAIState(new NetAIStateAttack(this, "Attack"));
            AddAIState(new NetAIStateAiming(this, "Aiming"));
            AddAIState(new NetAIStateMovingAttack(this, "MovingAttack"));
            AddAIState(new NetAIStateUseItem(this, "UseItem"));
            AddAIState(new NetAIStateDeath(this, "Death"));
            AddAIState(new NetAIStateFallDown(this, "FallDown"));
            AddAIState(new NetAIStateLanding(this, "Landing"));
            AddAIState(new NetAIStateMovePosition(this, "MovePosition"));
            ChangeToDefaultAIState();
        }

        void AddAIState(AIState state)
        {
            m_aiStates[state.name] = state;
        }

        #region State machine

        /// <summary>
        /// Leaves the current state for the named one; force re-enters the state it is already in.
        /// A character moved by the network (not local, online) walks by MovePosition instead of
        /// Move. Names of states this character lacks are ignored.
        /// </summary>
        public void ChangeAIState(string name, bool force = false)
        {
            if (name == "Move" && !isLocalPlayer && !Util.s_offlineMode)
            {
                name = "MovePosition";
            }
            AIState next;
            if (!m_aiStates.TryGetValue(name, out next))
                return;
            if (next == m_currentAIState && !force)
                return;
            AIState previous = m_currentAIState;
            m_currentAIState = next;
            if (previous != null)
            {
                previous.Exit();
            }
            next.Enter();
        }

        public void ChangeToDefaultAIState()
        {
            ChangeAIState("Idle", true);
        }

        public AIState GetCurrentAIState()
        {
            return m_currentAIState;
        }

        /// <summary>
        /// One frame: invulnerability and the one-shot requests run out, the fire flag follows the
        /// attack inputs, a network-moved character standing still slides to its synced position,
        /// then the current state runs.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (isGod)
            {
                m_godTimer -= deltaTime;
                if (m_godTimer <= 0)
                {
                    SetStartGod(false);
                }
            }
            if (keepShootOnceTime > 0)
            {
                keepShootOnceTime -= deltaTime;
                if (keepShootOnceTime <= 0)
                {
                    isShootOnce = false;
                }
            }
            if (keepMeleeOnceTime > 0)
            {
                keepMeleeOnceTime -= deltaTime;
                if (keepMeleeOnceTime <= 0)
                {
                    isMeleeOnce = false;
                }
            }
            if (Alive())
            {
                isFire = m_fireInput || isShoot || isShootOnce || isMelee || isMeleeOnce;
            }
            if (!isLocalPlayer && !Util.s_offlineMode && needLerpingPos && !isMove && Alive())
            {
                m_transform.position = Vector3.Lerp(m_transform.position, MoveTargetPosition, Mathf.Min(1f, syncPositionRate * deltaTime));
            }
            if (m_currentAIState != null)
            {
                m_currentAIState.Update(deltaTime);
            }
        }

        #endregion

        #region Facing and animation

        /// <summary>
        /// Where the character looks; setting it turns the sprite (mirrored at 90 degrees or more
        /// from world right). A zero vector keeps the old facing.
        /// </summary>
        public Vector3 FaceDirection
        {
            get { return m_faceDirection; }
            set
            {
                if (value == Vector3.zero)
                    return;
                m_faceDirection = value;
                FlipX = Vector3.Angle(Vector3.right, value) >= 90f;
            }
        }

        /// <summary>
        /// Mirrors the model by the sign of its x scale.
        /// </summary>
        public bool FlipX
        {
            get { return m_model != null && m_model.localScale.x < 0; }
            set
            {
                if (m_model == null)
                    return;
                Vector3 scale = m_model.localScale;
                scale.x = value ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
                m_model.localScale = scale;
            }
        }

        /// <summary>
        /// The side the facing shows: right (or left, mirrored) within 30 degrees of the x axis,
        /// 45-degree views up to 60 degrees off it, straight back or front beyond.
        /// </summary>
        public Defined.ANIM_DIR GetAnimDir()
        {
            float angle = Vector3.Angle(Vector3.right, FaceDirection);
            float offAxis = Mathf.Min(angle, 180f - angle);
            if (offAxis <= 30f)
                return Defined.ANIM_DIR.RIGHT;
            bool back = FaceDirection.z > 0;
            if (offAxis <= 60f)
                return back ? Defined.ANIM_DIR.BACK45 : Defined.ANIM_DIR.FRONT45;
            return back ? Defined.ANIM_DIR.BACK : Defined.ANIM_DIR.FRONT;
        }

        /// <summary>
        /// True when the character shows its back: facing away (z &gt; 0) more than 30 degrees off
        /// the x axis.
        /// </summary>
        public bool isAnimBack()
        {
            float angle = Vector3.Angle(Vector3.right, FaceDirection);
            return angle > 30f && angle < 150f && FaceDirection.z > 0;
        }

        /// <summary>
        /// Plays a whole-body action on the lower skeleton and clears the upper one.
        /// </summary>
        public void AnimationPlay(string name, bool loop = true, float speed = -1f)
        {
            SkeletonAnimDown.AnimationPlay(name, loop, false, speed);
            SkeletonAnimUp.SetEmptyAnimation();
        }

        public void FaceTo(OMH2ActiveObject target)
        {
            Vector3 direction = target.GetTransform().position - m_transform.position;
            direction.y = 0;
            FaceDirection = direction;
        }

        #endregion

        #region Accessors

        public Rigidbody GetRigidbody()
        {
            return m_rigidbody;
        }

        public Vector3 GetFirePoint()
        {
            return m_firePoint != null ? m_firePoint.position : m_transform.position;
        }

        public HitInfo GetHitInfo()
        {
            return hitInfo;
        }

        /// <summary>
        /// The shield, as the AddMp message names it.
        /// </summary>
        public int mp
        {
            get { return (int)shieldValue; }
            set { shieldValue = Mathf.Clamp(value, 0, defMax); }
        }

        public bool MoveAble
        {
            get { return Alive() && m_currentAIState != null && m_currentAIState.name != "Death"; }
        }

        public void SetMove(bool move, Vector3 direction)
        {
            isMove = move;
            MoveDirection = direction;
        }

        /// <summary>
        /// The fire flag of the IsFire message; releasing it ends the weapon's fire effect.
        /// </summary>
        public void SetFire(bool fire)
        {
            m_fireInput = fire;
            isFire = fire;
            if (!fire && m_weaponManager != null && m_weaponManager.CurrentUseWeapon != null)
            {
                m_weaponManager.CurrentUseWeapon.FinishFireEffect();
            }
        }

        #endregion

        #region Targets and bare-hand attack

        /// <summary>
        /// The nearest other live object on the characters' layer within range, or null.
        /// </summary>
        public OMH2ActiveObject GetNeareastEnemy(Vector3 position, float range)
        {
            OMH2ActiveObject nearest = null;
            float best = float.MaxValue;
            foreach (OMH2ActiveObject obj in ObjectsAround(position, range, GameLayer.BitPlayer))
            {
                float distance = (obj.GetTransform().position - position).sqrMagnitude;
                if (distance < best)
                {
                    best = distance;
                    nearest = obj;
                }
            }
            return nearest;
        }

        public int GetAllianLayerMask()
        {
            return 1 << Layer;
        }

        /// <summary>
        /// The live ally (same layer, not this one) with the least hp within range, or null.
        /// </summary>
        public OMH2ActiveObject GetLeastHpAllian(Vector3 position, float range)
        {
            OMH2ActiveObject least = null;
            foreach (OMH2ActiveObject obj in ObjectsAround(position, range, GetAllianLayerMask()))
            {
                if (least == null || obj.hp < least.hp)
                {
                    least = obj;
                }
            }
            return least;
        }

        List<OMH2ActiveObject> ObjectsAround(Vector3 position, float range, int layerMask)
        {
            List<OMH2ActiveObject> found = new List<OMH2ActiveObject>();
            foreach (Collider collider in Physics.OverlapSphere(position, range, layerMask))
            {
                OMH2BindObject bindObject = collider.gameObject.GetComponent<OMH2BindObject>();
                OMH2ActiveObject obj = bindObject != null ? bindObject.GetObject() : null;
                if (obj != null && obj != this && obj.Alive() && !found.Contains(obj))
                {
                    found.Add(obj);
                }
            }
            return found;
        }

        /// <summary>
        /// The bare-hand blow is ready once hitInfo.frequency seconds have passed since the last.
        /// </summary>
        public bool attackPermit()
        {
            return Time.time - m_lastAttackTime >= hitInfo.frequency;
        }

        /// <summary>
        /// A bare-hand blow over the sector in front within attackRange. Characters hit by the local
        /// player go to the server as GameAddHp (killed by this player with hitInfo's item); offline,
        /// and for boxes and dummies, the hit is settled here. Invulnerable targets are spared.
        /// </summary>
        public void doAttack()
        {
            m_lastAttackTime = Time.time;
            if (!isLocalPlayer && !Util.s_offlineMode)
                return;
            if (isGod)
            {
                SetStartGod(false);
            }
            Vector3 position = m_transform.position;
            foreach (OMH2ActiveObject obj in ObjectsAround(position, attackRange, GameLayer.BitPlayer))
            {
                Vector3 toTarget = obj.GetTransform().position - position;
                toTarget.y = 0;
                if (toTarget != Vector3.zero && Vector3.Angle(FaceDirection, toTarget) > MeleeHalfAngle)
                    continue;
                Character character = obj as Character;
                if (character == null)
                {
                    obj.Hurt(hitInfo.damage, this);
                }
                else if (!character.isGod)
                {
                    if (Util.s_offlineMode)
                    {
                        character.Hurt(hitInfo.damage, this);
                    }
                    else
                    {
                        wsProtocalManager.Instance.SendRequest(Command.Type.GameAddHp, character.uid, -(int)hitInfo.damage,
                            Defined.HurtType.Killed, uid, (int)hitInfo.itemType);
                    }
                }
            }
        }

        #endregion

        #region Life

        /// <summary>
        /// Spawn invulnerability: on for the role's godTime with the "God" effect, off when it
        /// runs out or the character attacks.
        /// </summary>
        public void SetStartGod(bool god)
        {
            isGod = god;
            if (god)
            {
                m_godTimer = DataCenter.Conf().GetConfHeroData(roleIndex).godTime;
                PlayerEffect("God");
            }
            else
            {
                m_godTimer = 0;
                StopEffect("God");
            }
        }

        public override void OnDeath()
        {
            hp = 0;
            isMove = isMelee = isShoot = isAiming = isShootOnce = isMeleeOnce = false;
            m_fireInput = false;
            m_deathOver = false;
            if (isGod)
            {
                SetStartGod(false);
            }
            ChangeAIState("Death");
        }

        /// <summary>
        /// The death animation has ended: the body leaves the field (its model and colliders are
        /// hidden) until Reset or a resurgence.
        /// </summary>
        public void OnDeathOver()
        {
            if (m_deathOver)
                return;
            m_deathOver = true;
            SetBodyVisible(false);
        }

        /// <summary>
        /// Brings the character back with full hp (offline respawn).
        /// </summary>
        public void Reset()
        {
            hp = hpMax;
            Revive();
        }

        protected void Revive()
        {
            m_deathOver = false;
            deadInfo = new DeadInfo();
            SetBodyVisible(true);
            ChangeToDefaultAIState();
            SetStartGod(true);
        }

        void SetBodyVisible(bool visible)
        {
            if (m_model != null)
            {
                m_model.gameObject.SetActive(visible);
            }
            foreach (Collider collider in m_gameObject.GetComponents<Collider>())
            {
                collider.enabled = visible;
            }
        }

        #endregion

        #region Effects

        /// <summary>
        /// Shows the effect child "Effects/name" and starts it.
        /// </summary>
        public void PlayerEffect(string name)
        {
            Transform effect = m_effects != null ? m_effects.Find(name) : null;
            if (effect == null)
            {
                Debug.Log("No effect " + name + " on " + this.name);
                return;
            }
            effect.gameObject.SetActive(true);
            EffectBase effectBase = effect.GetComponent<EffectBase>();
            if (effectBase != null)
            {
                effectBase.StartEmit();
            }
        }

        public void StopEffect(string name)
        {
            Transform effect = m_effects != null ? m_effects.Find(name) : null;
            if (effect != null)
            {
                effect.gameObject.SetActive(false);
            }
        }

        #endregion

        #region Items

        public abstract void GetItem(GameItem item);

        public abstract void UseItem(int index);

        public abstract void DropItem(int index);

        public abstract void ChangeItem();

        /// <summary>
        /// Picks up the item of that id from the battle's items (the server's GetItem answer).
        /// </summary>
        public void GetItem(int itemId)
        {
            GameItem item = GameLogic.Instance.GameItemManager.GetItem(itemId);
            if (item != null)
            {
                GetItem(item);
            }
        }

        #endregion
    }
}
