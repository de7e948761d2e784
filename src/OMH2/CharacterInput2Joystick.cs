/*
 * Turns the movement, melee and shoot joysticks, taps, the cancel button and, off mobile, the
 * keyboard axes into player movement, attack state and on-ground aim indicators. In offline mode
 * (Util.s_offlineMode) handlers write straight to the Player; otherwise they send commands through
 * wsProtocalManager, with repeated sends throttled to one per 0.1 s. Melee and shoot handlers
 * share one set of press state: which stick is held, where and when the press began, and whether
 * the stick has been dragged past a threshold. Touch-start records that state, move handlers
 * compare against it, and touch-up or move-end clears it. Update redraws or hides the indicators
 * every frame from the player's current melee, shoot and aiming flags.
 */
using UnityEngine;

namespace OMH2
{
    public class CharacterInput2Joystick : MonoBehaviour
    {
        /// <summary>
        /// Written by skillShowIndicate with the range it was last asked to show.
        /// </summary>
        float m_currSkillIndicateRange = 0;
        /// <summary>
        /// Cleared by the Opponent case of skillShowIndicate.
        /// </summary>
        bool m_bUpdateSkillCursor = false;
        Defined.TargetType m_currSkillTargetType = Defined.TargetType.None;
        Vector2 m_startMoveAxis;
        bool skillHasMove;
        /// <summary>
        /// Gates DoButtonDown: a press of the cancel button counts only while this is set.
        /// </summary>
        bool m_skillStart = false;
        /// <summary>
        /// True while the movement stick is being dragged; Update skips keyboard movement while it
        /// is set, so the stick and the keys don't both drive the player.
        /// </summary>
        bool m_joyMoveStart = false;
        /// <summary>
        /// Set by the cancel button handlers and cleared whenever a shoot press starts.
        /// </summary>
        bool m_skillCancel = false;
        /// <summary>
        /// Drag threshold in stick units, compared squared (0.04) against the distance from the
        /// press position.
        /// </summary>
        float m_joyMoveLimit = 0.2f;
        /// <summary>
        /// True once a press position has been recorded for the melee or shoot stick. Touch-start
        /// sets it; a move handler that finds it clear records the first position it sees. Move-end
        /// clears it.
        /// </summary>
        bool m_joyFireMoveStart = false;
        /// <summary>
        /// Set while the melee stick is held; every shoot handler returns early while it is set, so
        /// only one attack stick acts at a time.
        /// </summary>
        bool m_bMeleePressed = false;
        /// <summary>
        /// Set while the shoot stick is held; every melee stick handler returns early while it is
        /// set.
        /// </summary>
        bool m_bShootPressed = false;
        /// <summary>
        /// Latches true once the stick has been dragged past m_joyMoveLimit and stays true until
        /// touch-up or move-end. Until then, aim follows the player's movement or facing direction
        /// rather than the stick.
        /// </summary>
        bool m_joyMoved;
        /// <summary>
        /// Set when a keyboard move is applied, so that Update sends only one stop request when the
        /// keys are released.
        /// </summary>
        bool m_sendOnce = false;
        bool m_bShowSkillCancleCursor = false;
        /// <summary>
        /// Read at touch start so the press position matches where the finger landed on the stick.
        /// </summary>
        [SerializeField] ETCJoystick meleeJoystick;
        [SerializeField] ETCJoystick shootJoystick;

        /// <summary>
        /// Time of the last touch-down on an attack stick, used to detect a quick tap (release
        /// within 0.1 s).
        /// </summary>
        private float m_lastPressTime = 0;
        /// <summary>
        /// Stick value at press start; m_joyMoved is derived from the drag away from it.
        /// </summary>
        private Vector2 m_lastPressPosition = Vector2.zero;
        /// <summary>
        /// Throttle stamp for online melee, shoot and aim requests.
        /// </summary>
        float m_lastSendFireTime = 0;
        /// <summary>
        /// Throttle stamp for online move requests.
        /// </summary>
        float m_lastSendMoveTime = 0;
        /// <summary>
        /// Online only: set when a snipe or area-fire aim begins, so that touch-up fires once and
        /// ends the aim.
        /// </summary>
        private bool m_isAiming = false;
        // Use this for initialization
        private void Start()
        {
            m_bShowSkillCancleCursor = false;
        }

        void OnEnable()
        {
        }

        void OnDisable()
        {
        }

        void OnDestroy()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // No player yet means there is nothing to drive or draw this frame.
            Player player = GameLogic.Instance.player;
            if (player == null)
            {
                return;
            }

            if (!player.Alive())
            {
                // Clearing both press flags keeps a stale flag from a press held at death from
                // blocking the other stick later.
                m_bShootPressed = m_bMeleePressed = false;
                skillHideIndicate(Defined.TargetType.TargetArea);
                skillHideIndicate(Defined.TargetType.DrectionRect);
                skillHideIndicate(Defined.TargetType.DrectionSector);
                return;
            }

            // Keyboard movement is read only when not running on Android or iOS.
            if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
            {
                if (!m_joyMoveStart)
                {
                    // Horizontal and Vertical axes map onto the XZ ground plane, with y kept at
                    // zero.
                    Vector3 _axis = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
                    if (_axis.x != 0 || _axis.z != 0)
                    {
                        if (player.MoveAble)
                        {
                            m_sendOnce = true;
                            if (Util.s_offlineMode)
                            {
                                player.SetMove(true, _axis);
                            }
                            else if (Time.realtimeSinceStartup - m_lastSendMoveTime > 0.1f)
                            {
                                m_lastSendMoveTime = Time.realtimeSinceStartup;
                                wsProtocalManager.Instance.SendRequest(Command.Type.GameMove, true, _axis);
                            }
                        }
                    }
                    else if (player.isMove)
                    {
                        if (Util.s_offlineMode)
                        {
                            player.SetMove(false, player.MoveDirection);
                        }
                        else if (m_sendOnce)
                        {
                            m_sendOnce = false;
                            wsProtocalManager.Instance.SendRequest(Command.Type.GameMove, false, player.MoveDirection);
                        }
                    }
                }
            }

            // Indicators are rebuilt from player state each frame, so they track FaceDirection
            // even when it changes without input here.
            if (player.isMelee)
            {
                // Falls back to the player's base attack range when no melee weapon is equipped.
                float range = player.attackRange;
                if (player.m_weaponManager.CurrentMeleeWeapon != null)
                {
                    range = player.m_weaponManager.CurrentMeleeWeapon.m_attackRange;
                }

                UpdateSkillSctor(player.FaceDirection, range);
            }
            else if (player.isShoot || player.isAiming)
            {
                // While the face direction is locked, Update leaves the indicator as the stick
                // handlers last drew it.
                if (!player.isLockFaceDirection)
                {
                    Weapon weapon = player.m_weaponManager.CurrentRangedWeapon;
                    if (weapon != null)
                    {
                        var weaponType = weapon.m_operationType;
                        if (weaponType == Defined.WeaponOperationType.Snipe)
                        {
                            UpdateSkillDirection(player.FaceDirection, player.m_weaponManager.CurrentRangedWeapon.m_attackRange, player.m_weaponManager.CurrentRangedWeapon.m_attackWidth);
                        }
                        else if (weaponType == Defined.WeaponOperationType.AreaFiring)
                        {
                            // Area fire aims at a point 4 units ahead, e.g. a player at (10,0,5)
                            // facing (3,0,4) gets (12.4,0,8.2).
                            player.skillPosition = player.GetTransform().position + player.FaceDirection.normalized * 4.0f;
                            UpdateSkillCursor(player.skillPosition, player.m_weaponManager.CurrentRangedWeapon.m_attackWidth / 2);
                        }
                        else if (weaponType == Defined.WeaponOperationType.SectorFiring)
                        {
                            UpdateSkillSctor90(player.FaceDirection, player.m_weaponManager.CurrentRangedWeapon.m_attackRange);
                        }
                        else
                        {
                            UpdateSkillDirection(player.FaceDirection, player.m_weaponManager.CurrentRangedWeapon.m_attackRange, player.m_weaponManager.CurrentRangedWeapon.m_attackWidth);
                        }
                    }
                }
            }
            else
            {
                // Neither attacking nor aiming, so all three indicator kinds are hidden.
                skillHideIndicate(Defined.TargetType.TargetArea);
                skillHideIndicate(Defined.TargetType.DrectionRect);
                skillHideIndicate(Defined.TargetType.DrectionSector);
            }
        }

        /// <summary>
        /// Shows the melee sector as the drag begins, sized to the melee weapon's range or to the
        /// base attack range.
        /// </summary>
        public void DoJoysticMoveStartMelee()
        {
            if (m_bShootPressed)
            {
                return;
            }

            Player player = GameLogic.Instance.player;
            Weapon weapon = player.m_weaponManager.CurrentMeleeWeapon;
            if (weapon != null)
            {
                skillShowIndicate(Defined.TargetType.DrectionSector, weapon.m_attackRange);
            }
            else
            {
                skillShowIndicate(Defined.TargetType.DrectionSector, player.attackRange);
            }
        }

        /// <summary>
        /// Each drag event aims the melee attack. Aim uses MoveDirection until the stick passes the
        /// drag threshold and then the stick vector on XZ. The result is applied locally offline or
        /// sent at most every 0.1 s online.
        /// </summary>
        public void DoJoysticMoveMelee(Vector2 move)
        {
            if (m_bShootPressed)
            {
                return;
            }

            Player player = GameLogic.Instance.player;

            // Fallback for when no touch-start recorded a press position; the first move event
            // becomes the reference.
            if (!m_joyFireMoveStart)
            {
                m_joyFireMoveStart = true;
                m_lastPressPosition = move;
            }

            Vector3 aimDirection = player.MoveDirection;
            // Example: press at (0.1,0), now at (0.3,0.1); difference squared is 0.04+0.01=0.05 >
            // 0.04, so the stick counts as moved.
            if ((m_lastPressPosition - move).sqrMagnitude > m_joyMoveLimit * m_joyMoveLimit)
            {
                m_joyMoved = true;
            }
            if (m_joyMoved)
            {
                aimDirection = new Vector3(move.x, 0, move.y);
            }

            if (Util.s_offlineMode)
            {
                player.isMelee = true;
                // Face locks only once the stick has really been dragged, so a small wobble
                // doesn't freeze facing.
                player.isLockFaceDirection = m_joyMoved;
                player.FaceDirection = aimDirection;
                player.m_weaponManager.CurrentUseWeapon = player.m_weaponManager.CurrentMeleeWeapon;
            }
            else if (Time.realtimeSinceStartup - m_lastSendFireTime > 0.1f)
            {
                m_lastSendFireTime = Time.realtimeSinceStartup;
                // The trailing flag tells the receiver whether the direction came from a
                // deliberate drag.
                wsProtocalManager.Instance.SendRequest(Command.Type.GameIsMelee, true, aimDirection, m_joyMoved);

                float range = player.attackRange;
                if (player.m_weaponManager.CurrentMeleeWeapon != null)
                {
                    range = player.m_weaponManager.CurrentMeleeWeapon.m_attackRange;
                }

                UpdateSkillSctor(aimDirection, range);
            }
        }

        /// <summary>
        /// Ends a melee drag: the drag state is cleared, melee is stopped locally or by request,
        /// and the sector is hidden.
        /// </summary>
        public void DoJoysticMoveEndMelee()
        {
            if (m_bShootPressed)
            {
                return;
            }

            Player player = GameLogic.Instance.player;
            m_joyMoved = false;
            m_joyFireMoveStart = false;
            if (Util.s_offlineMode)
            {
                player.isMelee = false;
                player.isLockFaceDirection = false;
                // Facing returns to the movement direction once the aim lock is released.
                player.FaceDirection = player.MoveDirection;
            }
            else
            {
                // The stop is sent without throttling so it can't be skipped by a recent send.
                wsProtocalManager.Instance.SendRequest(Command.Type.GameIsMelee, false, player.FaceDirection, false);
            }
            skillHideIndicate(Defined.TargetType.DrectionSector);
        }

        /// <summary>
        /// A new shoot drag clears any earlier cancel, both here and on the player.
        /// </summary>
        public void DoJoysticMoveStartShoot()
        {
            if (m_bMeleePressed)
            {
                return;
            }

            m_skillCancel = false;
            GameLogic.Instance.player.shootCancel = false;
        }

        /// <summary>
        /// Aims the ranged weapon while dragging. Aim is derived as in DoJoysticMoveMelee, and the
        /// weapon's operation type picks the indicator: a rectangle for snipe and default, a cursor
        /// for area fire, a sector for sector fire. Offline sets player flags directly. Online
        /// sends GameIsAiming for snipe and area fire, GameIsShoot otherwise, each throttled to 0.1
        /// s.
        /// </summary>
        public void DoJoysticMoveShoot(Vector2 move)
        {
            if (m_bMeleePressed)
            {
                return;
            }

            Player player = GameLogic.Instance.player;

            if (!m_joyFireMoveStart)
            {
                m_joyFireMoveStart = true;
                m_lastPressPosition = move;
            }

            Vector3 aimDirection = player.MoveDirection;
            if ((move - m_lastPressPosition).sqrMagnitude > m_joyMoveLimit * m_joyMoveLimit)
            {
                m_joyMoved = true;
            }
            if (m_joyMoved)
            {
                aimDirection = new Vector3(move.x, 0, move.y);
            }

            if (Util.s_offlineMode)
            {
                player.isLockFaceDirection = m_joyMoved;
                var weapon = player.m_weaponManager.CurrentRangedWeapon;
                if (weapon != null)
                {
                    var weaponType = weapon.m_operationType;
                    if (weaponType == Defined.WeaponOperationType.Snipe)
                    {
                        // Snipe and area fire show the cancel button so an aim can be abandoned
                        // before release.
                        GameLogic.Instance.shootCancleButton.SetActive(true);
                        player.isAiming = true;
                        player.FaceDirection = aimDirection;
                        UpdateSkillDirection(aimDirection, player.m_weaponManager.CurrentRangedWeapon.m_attackRange, player.m_weaponManager.CurrentRangedWeapon.m_attackWidth);
                        if (m_joyMoved)
                        {
                            // The camera moves halfway along the weapon range in the aim
                            // direction, e.g. range 20 puts it 10 units ahead of the player.
                            GameLogic.Instance.CameraMovePosition = player.GetTransform().position + aimDirection.normalized * player.m_weaponManager.CurrentRangedWeapon.m_attackRange / 2;
                            GameLogic.Instance.CameraState = GameLogic.CameraStateType.MoveToPosition;
                        }
                    }
                    else if (weaponType == Defined.WeaponOperationType.AreaFiring)
                    {
                        GameLogic.Instance.shootCancleButton.SetActive(true);
                        player.isAiming = true;
                        player.FaceDirection = aimDirection;
                        if (m_joyMoved)
                        {
                            // The stick vector places the cursor up to the weapon's attack range
                            // away; the cursor radius is half the attack width.
                            UpdateSkillCursor(new Vector2(aimDirection.x, aimDirection.z), player.m_weaponManager.CurrentRangedWeapon.m_attackRange, player.m_weaponManager.CurrentRangedWeapon.m_attackWidth / 2);
                        }
                        else
                        {
                            // Before a real drag, the target sits 4 units ahead of the current
                            // facing.
                            player.skillPosition = player.GetTransform().position + player.FaceDirection.normalized * 4.0f;
                        }
                    }
                    else if (weaponType == Defined.WeaponOperationType.SectorFiring)
                    {
                        UpdateSkillSctor90(aimDirection, player.m_weaponManager.CurrentRangedWeapon.m_attackRange);
                        // Sector and default weapons start shooting at once, while snipe and area
                        // fire only aim until release.
                        player.isShoot = true;
                        player.FaceDirection = aimDirection;
                    }
                    else
                    {
                        UpdateSkillDirection(aimDirection, player.m_weaponManager.CurrentRangedWeapon.m_attackRange, player.m_weaponManager.CurrentRangedWeapon.m_attackWidth);
                        player.isShoot = true;
                        player.FaceDirection = aimDirection;
                    }

                    // The ranged weapon becomes the active one for whatever attack is applied.
                    player.m_weaponManager.CurrentUseWeapon = weapon;
                }
            }
            else
            {
                var weapon = player.m_weaponManager.CurrentRangedWeapon;
                if (weapon != null)
                {
                    var weaponType = weapon.m_operationType;
                    if (weaponType == Defined.WeaponOperationType.Snipe)
                    {
                        GameLogic.Instance.shootCancleButton.SetActive(true);
                        if (Time.realtimeSinceStartup - m_lastSendFireTime > 0.1f)
                        {
                            m_lastSendFireTime = Time.realtimeSinceStartup;
                            wsProtocalManager.Instance.SendRequest(Command.Type.GameIsAiming, true, aimDirection, m_joyMoved);
                        }
                        // Unlike the throttled send, the snipe indicator is redrawn on every drag
                        // event.
                        UpdateSkillDirection(aimDirection, player.m_weaponManager.CurrentRangedWeapon.m_attackRange, player.m_weaponManager.CurrentRangedWeapon.m_attackWidth);
                        if (m_joyMoved)
                        {
                            GameLogic.Instance.CameraMovePosition = player.GetTransform().position + aimDirection.normalized * player.m_weaponManager.CurrentRangedWeapon.m_attackRange / 2;
                            GameLogic.Instance.CameraState = GameLogic.CameraStateType.MoveToPosition;
                        }
                    }
                    else if (weaponType == Defined.WeaponOperationType.AreaFiring)
                    {
                        GameLogic.Instance.shootCancleButton.SetActive(true);
                        if (m_joyMoved)
                        {
                            UpdateSkillCursor(new Vector2(aimDirection.x, aimDirection.z), player.m_weaponManager.CurrentRangedWeapon.m_attackRange, player.m_weaponManager.CurrentRangedWeapon.m_attackWidth / 2);
                        }
                        else
                        {
                            player.skillPosition = player.GetTransform().position + player.FaceDirection.normalized * 4.0f;
                        }
                        if (Time.realtimeSinceStartup - m_lastSendFireTime > 0.1f)
                        {
                            m_lastSendFireTime = Time.realtimeSinceStartup;
                            wsProtocalManager.Instance.SendRequest(Command.Type.GameIsAiming, true, aimDirection, m_joyMoved);
                        }
                    }
                    else if (weaponType == Defined.WeaponOperationType.SectorFiring)
                    {
                        UpdateSkillSctor90(aimDirection, player.m_weaponManager.CurrentRangedWeapon.m_attackRange);
                        if (Time.realtimeSinceStartup - m_lastSendFireTime > 0.1f)
                        {
                            m_lastSendFireTime = Time.realtimeSinceStartup;
                            wsProtocalManager.Instance.SendRequest(Command.Type.GameIsShoot, true, aimDirection, m_joyMoved);
                        }
                    }
                    else
                    {
                        UpdateSkillDirection(aimDirection, player.m_weaponManager.CurrentRangedWeapon.m_attackRange, player.m_weaponManager.CurrentRangedWeapon.m_attackWidth);
                        if (Time.realtimeSinceStartup - m_lastSendFireTime > 0.1f)
                        {
                            m_lastSendFireTime = Time.realtimeSinceStartup;
                            wsProtocalManager.Instance.SendRequest(Command.Type.GameIsShoot, true, aimDirection, m_joyMoved);
                        }
                    }
                }
            }
        }

        public void DoJoysticMoveEndShoot()
        {
            if (m_bMeleePressed)
            {
                return;
            }

            // Only the cancel button and drag state are reset here; stopping the shot and firing
            // an aim happen in DoJoystickTouchUpShoot.
            GameLogic.Instance.shootCancleButton.SetActive(false);
            m_joyMoved = false;
            m_joyFireMoveStart = false;
        }

        /// <summary>
        /// Moves the player with the left stick, mapping stick x/y onto world x/z. Nothing happens
        /// while the player is not MoveAble.
        /// </summary>
        public void DoJoysticMoveLeft(Vector2 move)
        {
            Player player = GameLogic.Instance.player;
            if (player.MoveAble)
            {
                // Marks the stick as active so Update ignores keyboard input.
                m_joyMoveStart = true;
                Vector3 axis = new Vector3(move.x, 0, move.y);
                if (Util.s_offlineMode)
                {
                    player.SetMove(true, axis);
                }
                else if (Time.realtimeSinceStartup - m_lastSendMoveTime > 0.1f)
                {
                    m_lastSendMoveTime = Time.realtimeSinceStartup;
                    wsProtocalManager.Instance.SendRequest(Command.Type.GameMove, true, axis);
                }
            }
        }

        /// <summary>
        /// Ends stick movement: control returns to the keyboard and a stop is issued using the last
        /// movement direction. The stop is not throttled and does not check MoveAble.
        /// </summary>
        public void DoJoysticMoveEndLeft()
        {
            Player player = GameLogic.Instance.player;
            m_joyMoveStart = false;

            Vector3 axis = player.MoveDirection;
            if (Util.s_offlineMode)
            {
                player.SetMove(false, axis);
            }
            else
            {
                wsProtocalManager.Instance.SendRequest(Command.Type.GameMove, false, axis);
            }
        }

        /// <summary>
        /// Begins a melee press. It records the press position from the stick's current axes and
        /// the press time, then starts melee facing the current FaceDirection. Offline this is
        /// local; online it sends only if 0.1 s have passed since the last attack request.
        /// </summary>
        public void DoJoystickTouchStartMelee()
        {
            if (m_bShootPressed)
            {
                return;
            }

            m_bMeleePressed = true;
            m_joyMoved = false;

            Player player = GameLogic.Instance.player;
            // Marking the press as recorded stops the first drag event from replacing this
            // position.
            m_joyFireMoveStart = true;
            m_lastPressPosition = new Vector2(meleeJoystick.axisX.axisValue, meleeJoystick.axisY.axisValue);
            m_lastPressTime = Time.realtimeSinceStartup;
            Vector3 aimDirection = player.FaceDirection;
            if (Util.s_offlineMode)
            {
                player.isMelee = true;
                player.FaceDirection = aimDirection;
                player.m_weaponManager.CurrentUseWeapon = player.m_weaponManager.CurrentMeleeWeapon;

                float range = player.attackRange;
                if (player.m_weaponManager.CurrentMeleeWeapon != null)
                {
                    range = player.m_weaponManager.CurrentMeleeWeapon.m_attackRange;
                }

                UpdateSkillSctor(aimDirection, range);
            }
            else if (Time.realtimeSinceStartup - m_lastSendFireTime > 0.1f)
            {
                m_lastSendFireTime = Time.realtimeSinceStartup;
                wsProtocalManager.Instance.SendRequest(Command.Type.GameIsMelee, true, aimDirection, false);

                float range = player.attackRange;
                if (player.m_weaponManager.CurrentMeleeWeapon != null)
                {
                    range = player.m_weaponManager.CurrentMeleeWeapon.m_attackRange;
                }

                UpdateSkillSctor(aimDirection, range);
            }
        }

        /// <summary>
        /// Ends a melee press: it stops melee and hides the sector. Online, a release soon enough
        /// after touch-down also sends a single melee strike.
        /// </summary>
        public void DoJoystickTouchUpMelee()
        {
            if (m_bShootPressed)
            {
                return;
            }

            m_bMeleePressed = false;
            m_joyMoved = false;

            Player player = GameLogic.Instance.player;
            if (Util.s_offlineMode)
            {
                player.isMelee = false;
                player.isLockFaceDirection = false;
            }
            else
            {
                wsProtocalManager.Instance.SendRequest(Command.Type.GameIsMelee, false, player.FaceDirection, false);

                //If take less time, do meleeOnce as well.
                if (Time.realtimeSinceStartup - m_lastPressTime < 0.1f)
                {
                    wsProtocalManager.Instance.SendRequest(Command.Type.GameIsMeleeOnce, true, player.MoveDirection);
                }
            }

            skillHideIndicate(Defined.TargetType.DrectionSector);
        }

        /// <summary>
        /// Begins a shoot press. Press state is recorded first, so the release is still handled
        /// even if no shot starts. Offline sets flags by weapon type; online sends one unthrottled
        /// request by weapon type.
        /// </summary>
        public void DoJoystickTouchStartShoot()
        {
            if (m_bMeleePressed)
            {
                return;
            }

            m_bShootPressed = true;
            m_lastPressTime = Time.realtimeSinceStartup;
            m_skillCancel = false;
            m_joyMoved = false;
            GameLogic.Instance.player.shootCancel = false;

            Player player = GameLogic.Instance.player;
            m_joyFireMoveStart = true;
            // The press position is recorded at touch start, as on the melee stick.
            m_lastPressPosition = new Vector2(shootJoystick.axisX.axisValue, shootJoystick.axisY.axisValue);

            // While melee is active, the press is recorded but no shooting or aiming starts.
            if (player.isMelee || player.isMeleeOnce)
            {
                return;
            }

            // Initial aim is the movement direction, since the stick hasn't been dragged yet.
            Vector3 aimDirection = player.MoveDirection;
            if (Util.s_offlineMode)
            {
                player.isLockFaceDirection = false;
                var weapon = player.m_weaponManager.CurrentRangedWeapon;
                if (weapon != null)
                {
                    var weaponType = weapon.m_operationType;
                    if (weaponType == Defined.WeaponOperationType.Snipe)
                    {
                        GameLogic.Instance.shootCancleButton.SetActive(true);
                        player.isAiming = true;
                        player.FaceDirection = aimDirection;

                        UpdateSkillDirection(aimDirection, player.m_weaponManager.CurrentRangedWeapon.m_attackRange, player.m_weaponManager.CurrentRangedWeapon.m_attackWidth);
                        GameLogic.Instance.CameraMovePosition = player.GetTransform().position + aimDirection.normalized * player.m_weaponManager.CurrentRangedWeapon.m_attackRange / 2;
                    }
                    else if (weaponType == Defined.WeaponOperationType.AreaFiring)
                    {
                        GameLogic.Instance.shootCancleButton.SetActive(true);
                        player.isAiming = true;
                        player.FaceDirection = aimDirection;

                        player.skillPosition = player.GetTransform().position + player.FaceDirection.normalized * 4.0f;
                        UpdateSkillCursor(player.skillPosition, player.m_weaponManager.CurrentRangedWeapon.m_attackWidth / 2);
                    }
                    else if (weaponType == Defined.WeaponOperationType.SectorFiring)
                    {
                        UpdateSkillSctor90(aimDirection, player.m_weaponManager.CurrentRangedWeapon.m_attackRange);
                        player.isShoot = true;
                        player.FaceDirection = aimDirection;
                    }
                    else
                    {
                        UpdateSkillDirection(aimDirection, player.m_weaponManager.CurrentRangedWeapon.m_attackRange, player.m_weaponManager.CurrentRangedWeapon.m_attackWidth);
                        player.isShoot = true;
                        player.FaceDirection = aimDirection;
                    }

                    player.m_weaponManager.CurrentUseWeapon = weapon;
                }
            }
            else
            {
                var weapon = player.m_weaponManager.CurrentRangedWeapon;
                if (weapon != null)
                {
                    var weaponType = weapon.m_operationType;
                    if (weaponType == Defined.WeaponOperationType.Snipe)
                    {
                        GameLogic.Instance.shootCancleButton.SetActive(true);
                        // The request below goes out regardless of the throttle; stamping the time
                        // makes the throttled drag handler wait 0.1 s before its next send.
                        m_lastSendFireTime = Time.realtimeSinceStartup;//force send command
                        // Only snipe and area fire set m_isAiming, so only they fire on release
                        // via the aim path.
                        m_isAiming = true;
                        player.isLockFaceDirection = false;
                        wsProtocalManager.Instance.SendRequest(Command.Type.GameIsAiming, true, aimDirection, false);
                        UpdateSkillDirection(aimDirection, player.m_weaponManager.CurrentRangedWeapon.m_attackRange, player.m_weaponManager.CurrentRangedWeapon.m_attackWidth);
                    }
                    else if (weaponType == Defined.WeaponOperationType.AreaFiring)
                    {
                        GameLogic.Instance.shootCancleButton.SetActive(true);

                        player.skillPosition = player.GetTransform().position + player.FaceDirection.normalized * 4.0f;
                        UpdateSkillCursor(player.skillPosition, player.m_weaponManager.CurrentRangedWeapon.m_attackWidth / 2);
                        m_lastSendFireTime = Time.realtimeSinceStartup;//force send command
                        m_isAiming = true;
                        player.isLockFaceDirection = false;
                        wsProtocalManager.Instance.SendRequest(Command.Type.GameIsAiming, true, aimDirection, false);
                    }
                    else if (weaponType == Defined.WeaponOperationType.SectorFiring)
                    {
                        UpdateSkillSctor90(aimDirection, player.m_weaponManager.CurrentRangedWeapon.m_attackRange);
                        m_lastSendFireTime = Time.realtimeSinceStartup;//force send command
                        player.isLockFaceDirection = false;
                        wsProtocalManager.Instance.SendRequest(Command.Type.GameIsShoot, true, aimDirection, false);
                    }
                    else
                    {
                        UpdateSkillDirection(aimDirection, player.m_weaponManager.CurrentRangedWeapon.m_attackRange, player.m_weaponManager.CurrentRangedWeapon.m_attackWidth);
                        m_lastSendFireTime = Time.realtimeSinceStartup;//force send command
                        player.isLockFaceDirection = false;
                        wsProtocalManager.Instance.SendRequest(Command.Type.GameIsShoot, true, aimDirection, false);
                    }
                }
            }
        }

        /// <summary>
        /// Ends a shoot press. An aim that was not cancelled turns into a single shot and the
        /// camera returns to the player. Shooting stops and indicators are hidden. Online, a quick
        /// tap with no aim sends one shot along MoveDirection.
        /// </summary>
        public void DoJoystickTouchUpShoot()
        {
            if (m_bMeleePressed)
            {
                return;
            }

            m_bShootPressed = false;
            m_joyMoved = false;

            Player player = GameLogic.Instance.player;
            if (Util.s_offlineMode)
            {
                if (player.isAiming)
                {
                    if (!player.shootCancel)
                    {
                        // The single shot is kept for half the fire cooldown, e.g. a cooldown of
                        // 0.8 gives 0.4.
                        player.keepShootOnceTime = player.m_weaponManager.CurrentRangedWeapon.m_firingCoolDown / 2;
                        //Now shoot once is the same as shoot
                        Weapon weapon = player.m_weaponManager.CurrentRangedWeapon;
                        if (weapon != null)
                        {
                            player.isShootOnce = true;
                        }
                    }

                    skillHideIndicate(Defined.TargetType.TargetArea);
                    // The camera goes back to following the player after aiming ended.
                    GameLogic.Instance.CameraMoveTarget = player.GetTransform();
                    GameLogic.Instance.CameraState = GameLogic.CameraStateType.MoveToTarget;
                    player.isAiming = false;
                }
                else
                {
                    // Without an aim, only the face lock from dragging needs releasing.
                    player.isLockFaceDirection = false;
                }

                skillHideIndicate(Defined.TargetType.DrectionRect);
                skillHideIndicate(Defined.TargetType.DrectionSector);
                player.isShoot = false;
            }
            else
            {
                // The online stop is always sent first, whatever kind of press this was.
                wsProtocalManager.Instance.SendRequest(Command.Type.GameIsShoot, false, player.FaceDirection, false);

                skillHideIndicate(Defined.TargetType.DrectionRect);
                skillHideIndicate(Defined.TargetType.DrectionSector);

                if (m_isAiming)
                {
                    m_isAiming = false;
                    if (!player.shootCancel)
                    {
                        Weapon weapon = player.m_weaponManager.CurrentRangedWeapon;
                        if (weapon != null)
                        {
                            // Area fire needs a ground point (skillPosition); other weapons need a
                            // direction (FaceDirection).
                            if (weapon.m_operationType == Defined.WeaponOperationType.AreaFiring)
                            {
                                wsProtocalManager.Instance.SendRequest(Command.Type.GameIsShootOnce, true, player.skillPosition);
                            }
                            else
                            {
                                wsProtocalManager.Instance.SendRequest(Command.Type.GameIsShootOnce, true, player.FaceDirection);
                            }
                        }
                    }

                    skillHideIndicate(Defined.TargetType.TargetArea);
                    GameLogic.Instance.CameraMoveTarget = player.GetTransform();
                    GameLogic.Instance.CameraState = GameLogic.CameraStateType.MoveToTarget;
                    // The aim end is sent after the shot so the shot uses the final aim.
                    wsProtocalManager.Instance.SendRequest(Command.Type.GameIsAiming, false, player.FaceDirection, true);
                }
                else if (Time.realtimeSinceStartup - m_lastPressTime < 0.1f)
                {
                    wsProtocalManager.Instance.SendRequest(Command.Type.GameIsShootOnce, true, player.MoveDirection);
                }

                skillHideIndicate(Defined.TargetType.DrectionRect);
            }
        }

        /// <summary>
        /// A single melee strike, ignored while any shooting is active.
        /// </summary>
        public void DoJoystickTapMelee()
        {
            Player player = GameLogic.Instance.player;
            if (player.isShoot || player.isShootOnce)
            {
                return;
            }

            if (Util.s_offlineMode)
            {
                player.isMeleeOnce = true;
                player.FaceDirection = player.MoveDirection;
                if (player.m_weaponManager.CurrentMeleeWeapon != null)
                {
                    // The strike is held for half the weapon cooldown, e.g. 1.2 gives 0.6; with no
                    // weapon, hitInfo.frequency is used.
                    player.keepMeleeOnceTime = player.m_weaponManager.CurrentMeleeWeapon.m_firingCoolDown / 2;
                }
                else
                {
                    player.keepMeleeOnceTime = player.hitInfo.frequency;
                }

                player.m_weaponManager.CurrentUseWeapon = player.m_weaponManager.CurrentMeleeWeapon;
            }
            else
            {
                wsProtocalManager.Instance.SendRequest(Command.Type.GameIsMeleeOnce, true, player.MoveDirection);
            }
        }

        /// <summary>
        /// A single ranged shot along MoveDirection, ignored while melee is active.
        /// </summary>
        public void DoJoystickTapShoot()
        {
            Player player = GameLogic.Instance.player;
            if (player.isMelee || player.isMeleeOnce)
            {
                return;
            }

            if (Util.s_offlineMode)
            {
                player.isShootOnce = true;
                player.FaceDirection = player.MoveDirection;
                Weapon weapon = player.m_weaponManager.CurrentRangedWeapon;
                if (weapon != null)
                {
                    if(weapon.m_operationType == Defined.WeaponOperationType.AreaFiring)
                    {
                        // Area fire on tap targets 4 units ahead along movement, e.g. moving
                        // (1,0,0) from x=3 targets x=7.
                        player.skillPosition = player.GetTransform().position + player.MoveDirection.normalized * 4.0f;
                    }

                    player.keepShootOnceTime = player.m_weaponManager.CurrentRangedWeapon.m_firingCoolDown / 2;
                    player.m_weaponManager.CurrentUseWeapon = player.m_weaponManager.CurrentRangedWeapon;
                }
            }
            else
            {

                var weapon = player.m_weaponManager.CurrentRangedWeapon;
                if (weapon != null)
                {
                    if (weapon.m_operationType == Defined.WeaponOperationType.AreaFiring)
                    {
                        // Online area-fire taps send this ground point instead of a direction.
                        Vector3 position = player.GetTransform().position + player.MoveDirection.normalized * 4.0f;
                        wsProtocalManager.Instance.SendRequest(Command.Type.GameIsShootOnce, true, position);
                    }
                    else
                    {
                        wsProtocalManager.Instance.SendRequest(Command.Type.GameIsShootOnce, true, player.MoveDirection);
                    }
                }
            }
        }

        public void DoButtonDown(string buttonName)
        {
            // Pressing the cancel button counts only while m_skillStart is set.
            if (buttonName == "SkillCancel" && m_skillStart)
                m_skillCancel = true;
        }

        public void DoButtonHandler(string buttonName)
        {
        }

        public void DoButtonEndHandler(string buttonName)
        {
            // Releasing the cancel button sets the flag without checking m_skillStart.
            if (buttonName == "SkillCancel")
                m_skillCancel = true;
        }

        public void DoButtonEndSkillCancle()
        {
            m_skillCancel = true;
        }

        public void DoTouchpadMoveStart()
        {
            // The touchpad handlers below only log.
            Debug.Log("--------------DoTouchpadMoveStart : ");
        }

        public void DoTouchpadMove(Vector2 move)
        {
            Debug.Log("--------------DoTouchpadMove : ");
        }

        public void DoTouchpadMoveEnd()
        {
            Debug.Log("--------------DoTouchpadMoveEnd : ");
        }

        public void DoTouchpadTouchStart()
        {
            Debug.Log("--------------DoTouchpadTouchStart : ");
        }

        public void DoTouchpadTouchUp()
        {
            Debug.Log("--------------DoTouchpadTouchUp : ");
        }

        /// <summary>
        /// Touching the pad shuts the emoji panel if it reports being open.
        /// </summary>
        public void DoTouchPadStart()
        {
            //close emojiContent
            if (UISurvivalModeManager.Instance.isEmojiContentVisiable)
            {
                UISurvivalModeManager.Instance.doEmojiBT();
            }
        }


        ///////////////////////////////////////////
        //skill manager section
        void UpdateSkillCursor(Vector2 move, float maxRange, float targetRange)
        {
            // Places the area cursor from a stick vector. The angle to +x (0–180°) gives cos and
            // sin, and the sign of y restores the lower half, so the offset equals maxRange times
            // the stick vector on XZ. Example: maxRange 10 and stick (0.6,-0.8) give angle 53.13°,
            // offsets (6,-8) and magnitude 1, so the cursor lands at player +6 x, -8 z.
            Player player = GameLogic.Instance.player;
            float angle = Vector2.Angle(move, Vector2.right) * Mathf.Deg2Rad;
            int signUp = (move.y > 0) ? 1 : -1;
            float offsetX = maxRange * Mathf.Cos(angle);
            float offsetZ = maxRange * Mathf.Sin(angle) * signUp;

            // Scaling by the stick magnitude lets a partial drag place the cursor closer in, e.g.
            // a half drag gives half the range.
            float x = player.GetTransform().position.x + offsetX * Mathf.Sqrt(Mathf.Pow(move.x, 2) + Mathf.Pow(move.y, 2));
            float z = player.GetTransform().position.z + offsetZ * Mathf.Sqrt(Mathf.Pow(move.x, 2) + Mathf.Pow(move.y, 2));

            player.skillPosition = new Vector3(x, player.GetTransform().position.y, z);
            // A cursor under 4 units away (squared 16) snaps to 4 units along facing, e.g. stick
            // (0.3,0) with range 10 gives 3 units and snaps.
            if ((player.skillPosition - player.GetTransform().position).sqrMagnitude < 16)
            {
                player.skillPosition = player.GetTransform().position + player.FaceDirection.normalized * 4.0f;
            }

            player.skillIndicateManager.ShowSkillIndicateCursor(player.skillPosition, targetRange);
        }

        /// <summary>
        /// Draws the cursor at player.skillPosition with the given radius, so callers set
        /// skillPosition before calling.
        /// </summary>
        void UpdateSkillCursor(Vector3 position, float targetRange)
        {
            Player player = GameLogic.Instance.player;
            player.skillIndicateManager.ShowSkillIndicateCursor(player.skillPosition, targetRange);
        }

        /// <summary>
        /// Turns a stick vector into an XZ direction and draws a 1-unit-wide rectangle of the given
        /// length, starting from the fire point flattened to y=0.
        /// </summary>
        void UpdateSkillDirection(Vector2 move, float range)
        {
            Player player = GameLogic.Instance.player;
            Vector3 aimDirection = new Vector3(move.x, 0, move.y);
            player.skillDirection = aimDirection;
            player.skillIndicateManager.ShowSkillIndicateDirection(new Vector3(player.GetFirePoint().x, 0, player.GetFirePoint().z), new Vector2(range, 1), aimDirection);
        }

        /// <summary>
        /// Same as the stick overload but takes a world direction directly.
        /// </summary>
        void UpdateSkillDirection(Vector3 dir, float range)
        {
            Player player = GameLogic.Instance.player;
            player.skillDirection = dir;
            player.skillIndicateManager.ShowSkillIndicateDirection(new Vector3(player.GetFirePoint().x, 0, player.GetFirePoint().z), new Vector2(range, 1), dir);
        }

        /// <summary>
        /// Draws the rectangle anchored on the player with the given length and width; most weapon
        /// aims use this overload.
        /// </summary>
        void UpdateSkillDirection(Vector3 dir, float range, float width)
        {
            Player player = GameLogic.Instance.player;
            player.skillDirection = dir;
            player.skillIndicateManager.ShowSkillIndicateDirection(player, new Vector2(range, width), dir);
        }

        /// <summary>
        /// Stores distance and direction on the player before drawing, so those fields match the
        /// sector on screen.
        /// </summary>
        void UpdateSkillSctor(Vector3 dir, float range)
        {
            Player player = GameLogic.Instance.player;
            player.skillDistance = range;
            player.skillDirection = dir;
            player.skillIndicateManager.ShowSkillIndicateSctor(player, player.skillDistance, dir);
        }

        /// <summary>
        /// Same as UpdateSkillSctor but draws with the Sctor90 indicator; used for sector-fire
        /// weapons.
        /// </summary>
        void UpdateSkillSctor90(Vector3 dir, float range)
        {
            Player player = GameLogic.Instance.player;
            player.skillDistance = range;
            player.skillDirection = dir;
            player.skillIndicateManager.ShowSkillIndicateSctor90(player, player.skillDistance, dir);
        }
        /// <summary>
        /// This overload aims along FaceDirection rather than the passed vector.
        /// </summary>
        void UpdateSkillSctor(Vector2 move, float range)
        {
            Player player = GameLogic.Instance.player;
            Vector3 aimDirection = player.FaceDirection;
            player.skillDistance = range;
            player.skillDirection = aimDirection;
            player.skillIndicateManager.ShowSkillIndicateSctor(player, player.skillDistance, aimDirection);
        }

        /// <summary>
        /// Shows the indicator for a skill target type and records the range. Each case sets the
        /// player's skill direction, distance or position for that type. Types not listed draw
        /// nothing.
        /// </summary>
        void skillShowIndicate(Defined.TargetType targetType, float range)
        {
            Player player = GameLogic.Instance.player;
            m_currSkillIndicateRange = range;
            switch (targetType)
            {
                case Defined.TargetType.Self:
                    {
                        // Self shows an effect and a ring sized from the current skill's data, not
                        // from the range argument.
                        DataConf.Conf_RoleData role = DataCenter.Conf().GetConfHeroData(player.roleIndex);

                        player.PlayerEffect("IndicateTarget");
                        player.skillIndicateManager.ShowSkillIndicateRange(player, player.heroSkillManager.GetCurrentSkillData().range);
                    }
                    break;

                case Defined.TargetType.SelfArea:
                    {
                        player.skillIndicateManager.ShowSkillIndicateCover(player, range);
                    }
                    break;

                case Defined.TargetType.Opponent:
                    {
                        m_bUpdateSkillCursor = false;
                        player.skillIndicateManager.ShowSkillIndicateCover(player, range);
                        player.skillDirection = player.FaceDirection;
                    }
                    break;


                case Defined.TargetType.MateSingle:
                    {
                        player.skillIndicateManager.ShowSkillIndicateCover(player, range);
                        player.skillDirection = player.FaceDirection;
                        // The lowest-HP ally within the current skill's range becomes both the
                        // locked target and the skill target; it may be null.
                        OMH2ActiveObject ally = player.GetLeastHpAllian(player.GetTransform().position, player.heroSkillManager.GetCurrentSkillData().range);
                        player.lockedTarget = ally;
                        player.skillTarget = ally;
                        if (ally != null)
                        {
                            // Aim points from the player to the ally, unnormalised.
                            player.skillDirection = ally.GetTransform().position - player.GetTransform().position;
                            player.skillDistance = player.heroSkillManager.GetCurrentSkillData().range;
                            if (ally.objectType == OMH2ActiveObject.ObjectType.Player)
                            {
                                Player target = (Player)ally;
                                // A player ally also gets a 1.5-unit ring so the target is
                                // visible.
                                target.skillIndicateManager.ShowSkillIndicateRange(player, 1.5f);
                            }
                        }
                    }
                    break;

                case Defined.TargetType.RectBetweenSelfAndTarget:
                    {
                        player.skillIndicateManager.ShowSkillIndicateCover(player, range);
                        player.skillDirection = player.FaceDirection;
                    }
                    break;

                case Defined.TargetType.DrectionRect:
                    {
                        player.skillIndicateManager.ShowSkillIndicateCover(player, range);
                        player.skillDirection = player.FaceDirection;
                    }
                    break;

                case Defined.TargetType.DrectionSector:
                    {
                        player.skillDirection = player.FaceDirection;
                        player.skillDistance = range;
                        player.skillIndicateManager.ShowSkillIndicateSctor(player, player.skillDistance, player.skillDirection);
                    }
                    break;

                case Defined.TargetType.TargetArea:
                    {
                        player.skillIndicateManager.ShowSkillIndicateCover(player, range);
                        Vector3 face = player.FaceDirection;
                        // A zero face direction would put the point on the player, so +x is used
                        // instead, e.g. range 6 then targets 6 units along x.
                        if (face == Vector3.zero)
                            face = Vector3.right;
                        player.skillPosition = player.GetTransform().position + face.normalized * range;

                    }
                    break;
            }
        }

        /// <summary>
        /// Hides the indicators that skillShowIndicate drew for the same target type; types not
        /// listed hide nothing.
        /// </summary>
        void skillHideIndicate(Defined.TargetType targetType)
        {
            Player player = GameLogic.Instance.player;
            switch (targetType)
            {
                case Defined.TargetType.Self:
                    player.StopEffect("IndicateTarget");
                    player.skillIndicateManager.HideSkillIndicateRange();
                    break;

                case Defined.TargetType.SelfArea:
                    player.skillIndicateManager.HideSkillIndicateCover();
                    break;

                case Defined.TargetType.Opponent:
                case Defined.TargetType.MateSingle:
                    player.skillIndicateManager.HideSkillIndicateCover();
                    player.skillIndicateManager.HideSkillIndicateCursor();
                    player.skillIndicateManager.HideSkillIndicateSctor();
                    player.skillIndicateManager.HideSkillIndicateSctor90();
                    // MateSingle also removes the ring it drew around the chosen ally.
                    if (targetType == Defined.TargetType.MateSingle)
                    {
                        if (player.skillTarget != null)
                        {
                            Character target = (Character)player.skillTarget;
                            target.skillIndicateManager.HideSkillIndicateRange();
                        }
                    }

                    break;

                case Defined.TargetType.DrectionSector:
                    player.skillIndicateManager.HideSkillIndicateCover();
                    player.skillIndicateManager.HideSkillIndicateSctor();
                    player.skillIndicateManager.HideSkillIndicateSctor90();
                    break;

                case Defined.TargetType.RectBetweenSelfAndTarget:
                case Defined.TargetType.DrectionRect:
                    // The direction rectangle is hidden only when the locked target type is
                    // Player; the cover is always hidden.
                    if (player.lockTargetType == OMH2ActiveObject.ObjectType.Player)
                    {
                        player.skillIndicateManager.HideSkillIndicateDirection();
                    }
                    player.skillIndicateManager.HideSkillIndicateCover();
                    break;

                case Defined.TargetType.TargetArea:
                    // Area targeting hides both the range cover and the ground cursor.
                    player.skillIndicateManager.HideSkillIndicateCover();
                    player.skillIndicateManager.HideSkillIndicateCursor();
                    break;
            }
        }
    }
}
