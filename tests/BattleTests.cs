/*
 * Drives the game client through whole matches. Each test logs in as a guest and starts a match of
 * one, then acts through UI commands, joystick moves or direct calls, and checks the player, the
 * HUD and the scene as the game server's answers arrive. PickUp hands the player a weapon or item
 * through a real pickup, and Receive injects a server frame into the socket's message handler, so
 * effects can be checked without the screen having sent anything. Play.Until waits for a condition
 * and returns whether it came, so Assert.False on it with a limit checks that something did not
 * happen for that whole wait.
 */
using System.Linq;
using OMH2;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// From the main menu into a match of one.
    /// </summary>
    static Player StartMatch()
    {
        // The login and the start button must come first; the match counts as started only once
        // GameLogic has its local player, and this wait gets a longer limit than the later ones.
        Play.LoginAsGuest();
        Play.Do("click Button_StartGame");
        Assert.True(Play.Until(() => GameLogic.Instance != null && GameLogic.Instance.player != null, 15));
        return GameLogic.Instance.player;
    }

    /// <summary>
    /// An item dropped at the player's feet, and picked up through the server.
    /// </summary>
    static void PickUp(Player player, Defined.ItemType type, int id)
    {
        // No weapon is picked up while firing or aiming.
        Assert.True(Play.Until(() => !player.isFire && !player.isAiming));
        // The item is created at the player's own position, so no movement is needed; the id must
        // not already be in use in the match, since success is read from GetItem for that id
        // becoming null.
        GameLogic.Instance.GameItemManager.CreateItem(type, id, player.GetTransform().position);
        Assert.True(Play.Until(() => GameLogic.Instance.GameItemManager.GetItem(id) == null, 4));
    }

    /// <summary>
    /// A frame of the server's, as if it had just come.
    /// </summary>
    static void Receive(params byte[][] records)
    {
        // GameServer.Frame packs the records into one frame and SocketTests.Args wraps it as a
        // message event, so the client parses it through the same OnMessage handler that network
        // messages reach. Two frames are then run so the parsed commands take effect before the
        // caller asserts.
        WebSocketInstance.Instance.OnMessage(null, SocketTests.Args(GameServer.Frame(records)));
        Play.Frames(2);
    }

    [Fact]
    public void StartGamePlacesThePlayerInTheBattleSceneTheServerNames()
    {
        Player player = StartMatch();
        Assert.Equal("Battle", SceneManager.GetActiveScene().name);
        Assert.Single(DataCenter.State().lobbyPlayers);
        Assert.True(player.isLocalPlayer);
        // A match of one places its single player at (5, 0, 0) with the full hp of 100;
        // survivalNextSpreadTime turns positive once the zone's timing has arrived.
        Assert.Equal(new Vector3(5, 0, 0), player.GetTransform().position);
        Assert.Equal(100, player.hp);
        Assert.True(Play.Until(() => DataCenter.State().survivalNextSpreadTime > 0));
    }

    [Fact]
    public void HudCountsTimePlayersAndZoneAndOpensItsPanels()
    {
        StartMatch();
        Play.Seconds(2);
        // With one player in the match, the count reads 1/1.
        Assert.Equal("1/1", Play.Text("PlayersLeft"));
        Assert.NotEqual("00:00", Play.Text("Time"));
        // The countdown reads as mm:ss, so the prefix 00:5 accepts anything from 00:50 to 00:59,
        // allowing for the seconds spent before the read.
        Assert.True(Play.Until(() => Play.Text("ZoneCountdown").StartsWith("00:5")));
        Play.Do("click Button_Emoji");
        Assert.True(Play.Shown("EmojiPanel"));
        Play.Do("click Button_Settings");
        Assert.True(Play.Shown("SettingsPanel"));
        Play.Do("click SettingsPanel/Button_Back");
        Assert.False(Play.Shown("SettingsPanel"));
        // Waits until GamePing on the Wifi object has something to draw, after which its first bar
        // is expected to be visible.
        Assert.True(Play.Until(() => Commands.Find("Wifi").GetComponent<GamePing>().needToDrawNum > 0));
        Assert.True(Play.Shown("Bar1"));
    }

    [Fact]
    public void TheJoystickAndTheKeyboardMoveThePlayerThroughTheServer()
    {
        Player player = StartMatch();
        // Stick axes map to x and z: (0, 1) moves along +z, and the key Vertical -1 below moves
        // along -z.
        Play.Do("joy MoveStick 0 1");
        Assert.True(Play.Until(() => player.GetTransform().position.z > 1));
        Play.Do("release MoveStick");
        // The position after release is the baseline, so the keyboard must move the player more
        // than one unit back from wherever the joystick left it.
        float z = player.GetTransform().position.z;
        Play.Do("key Vertical -1");
        Assert.True(Play.Until(() => player.GetTransform().position.z < z - 1));
        Play.Do("key Vertical 0");
    }

    [Fact]
    public void ItemsArePickedUpShownUsedSwappedAndDropped()
    {
        Player player = StartMatch();
        // Walking left collects items that lie on that side; the wait ends once the second slot is
        // filled, so two pickups happen during the walk.
        Play.Do("joy MoveStick -1 0");
        Assert.True(Play.Until(() => player.currentItem[1] != null, 4));
        Play.Do("release MoveStick");
        Assert.Equal(Defined.ItemType.BloodBag, player.currentItem[0].type);
        // Commands.Execute runs the 1.5 second hold with Play.Seconds and returns the text shown.
        // Only the description's first five characters are matched, so any values formatted into
        // the rest do not matter.
        Assert.Contains(LocalizationT.Instance.GetText("item_desc_0001").Substring(0, 5), Commands.Execute("hold ItemSlot1 1.5", Play.Seconds));
        // Dragging slot 1 onto slot 2 swaps them, so the armor comes to slot 1; clicking uses it,
        // giving a shield of 30 and emptying the slot.
        Play.Do("drag ItemSlot1 ItemSlot2");
        Assert.True(Play.Until(() => player.currentItem[0].type == Defined.ItemType.Armor));
        Play.Do("click ItemSlot1");
        Assert.True(Play.Until(() => player.shieldValue == 30));
        Assert.Null(player.currentItem[0]);
        Assert.False(Play.Shown("ItemSlot1"));
        Play.Do("drag ItemSlot2 away");
        Assert.True(Play.Until(() => player.currentItem[1] == null));
        // The dropped blood bag is expected back in the world as a child named BloodBag under the
        // battle item root.
        Assert.Contains(BattleBufferManager.s_itemRoot.GetComponentsInChildren<Transform>(), t => t.name == "BloodBag");
    }

    [Fact]
    public void AGunShootsItsClipAndAnEmptyClipRefuses()
    {
        Player player = StartMatch();
        PickUp(player, Defined.ItemType.Pistol, 60);
        // A pistol clip holds 12 rounds; holding the shoot stick fires until it is empty, and the
        // empty clip turns the Clip text red.
        Assert.Equal("12/12", Play.Text("Clip"));
        Play.Do("joy ShootStick 1 0");
        Assert.True(Play.Until(() => Play.Text("Clip") == "0/12"));
        Assert.True(Play.Until(() => Commands.Find("Clip").GetComponent<UnityEngine.UI.Text>().color == Color.red));
        Play.Do("release ShootStick");
    }

    [Fact]
    public void ServerMessagesNoScreenSendsStillTakeEffect()
    {
        Player player = StartMatch();
        string me = player.uid;
        // Each record carries the local player's uid, so the client applies it to itself even
        // though no button press sent it.
        Receive(GameServer.Record(Command.Type.GameSelectEmoji, new proGameSelectEmoji { Emoji = 2, Uid = me }));
        Assert.True(player.GetTransform().Find("Emoji/2").gameObject.activeInHierarchy);
        Receive(GameServer.Record(Command.Type.GameAddMp, new proGameAddMp { targetId = me, Value = 40, Uid = me }));
        Assert.Equal(40, player.mp);
        Receive(GameServer.Record(Command.Type.GameIsFire, new proGameIsFire { isFire = true, Uid = me }));
        Assert.True(player.isFire);
        // The death is made locally, without the server, so the resurge record is what must bring
        // the player back, with the hp it carries.
        player.hp = 0;
        player.OnDeath();
        Receive(GameServer.Record(Command.Type.GameResurge, new proGameResurge { Hp = 80, Mp = 10, Uid = me }));
        Assert.True(player.Alive());
        Assert.Equal(80, player.hp);
    }

    [Fact]
    public void DeathsAreAnnouncedByHowTheyCameAndWarnTheLastPlayers()
    {
        Player player = StartMatch();
        string me = player.uid;
        // A poison death of an unknown target still updates the survivor count, and 8 alive shows
        // the PlayerCount8 dialog.
        Receive(GameServer.Record(Command.Type.GameDeadInfo, new proGameDeadInfo { targetId = "nobody", deadType = (int)Defined.HurtType.Poison, Alive = 8 }));
        Assert.True(Play.Shown("Dialogs/PlayerCount8"));
        // A killer who is gone: the rest of the frame still takes effect.
        Receive(GameServer.Record(Command.Type.GameDeadInfo, new proGameDeadInfo { targetId = me, deadType = (int)Defined.HurtType.Killed, killerId = "gone", Alive = 3 }),
            GameServer.Record(Command.Type.GameSelectEmoji, new proGameSelectEmoji { Emoji = 2, Uid = me }));
        Assert.False(player.Alive());
        Assert.True(player.GetTransform().Find("Emoji/2").gameObject.activeInHierarchy);
        // When the killer is the player itself, the announcement and the warning both carry the
        // guest's name twice or once. Three alive shows PlayerCount3, and the local death opens
        // GameFailed.
        Receive(GameServer.Record(Command.Type.GameDeadInfo, new proGameDeadInfo { targetId = me, deadType = (int)Defined.HurtType.Killed, killerId = me, Alive = 3 }));
        Assert.True(Play.Shown("Dialogs/PlayerCount3"));
        Assert.True(Play.Shown("Dialogs/GameFailed"));
        string[] lines = Commands.Find("Announcements").GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text).ToArray();
        Assert.Contains(string.Format(LocalizationT.Instance.GetText("bat_announce_0010"), "Ann", "Ann"), lines);
        Assert.Equal(string.Format(LocalizationT.Instance.GetText("bat_screenwarning_0003"), "Ann"), Play.Text("Warning/Text"));
    }

    [Fact]
    public void TheDeadPlayerSeesTheResultAndGoesBackToTheMenu()
    {
        Player player = StartMatch();
        // A poison hit of 150 against the full hp of 100 kills the only player at once, so the
        // result ranks it 1.
        wsProtocalManager.Instance.SendRequest(Command.Type.GameAddHp, player.uid, -150, Defined.HurtType.Poison);
        Assert.True(Play.Until(() => Play.Shown("Dialogs/GameFailed")));
        Play.Do("click Button_Result");
        Assert.True(Play.Until(() => Play.Shown("ResultPanel")));
        // One more frame lets the result panel fill its share card before the rank text is read.
        Play.Frames();
        Assert.Equal("1", Play.Text("ShareCard/Rank"));
        Assert.Equal(1, DataCenter.State().battleStatistic.rank);
        Play.Do("click Button_BackMenu");
        Assert.True(Play.Until(() => Play.Shown("Main_Menu")));
        Assert.False(Play.Shown("Login_Menu"));
    }

    [Fact]
    public void GameFramesOutOfAMatchAreDroppedAndTheDeadSkipThem()
    {
        Play.Load();
        // Skip(6) drops the record's first six bytes, leaving the body that SetRespone reads;
        // outside a match, parsing it must still succeed.
        byte[] hit = GameServer.Record(Command.Type.GameAddHp, new proGameAddHp { targetId = "x", Value = -5 }).Skip(6).ToArray();
        Assert.True(new wsProtoclGameAddHp().SetRespone(hit));

        Player player = StartMatch();
        player.hp = 0;
        player.OnDeath();
        // A dead player ignores a shoot-once record even when it names that player's uid.
        Receive(GameServer.Record(Command.Type.GameIsShootOnce, new proGameIsShootOnce { isShootOnce = true, dirZ = 1, Uid = player.uid }));
        Assert.False(player.isShootOnce);
    }

    [Fact]
    public void ASingleShotOrBlowHoldsForHalfItsCooldownInSurvival()
    {
        Player player = StartMatch();
        PickUp(player, Defined.ItemType.Pistol, 60);
        Receive(GameServer.Record(Command.Type.GameIsMeleeOnce, new proGameIsMeleeOnce { isMeleeOnce = true, dirX = -1, Uid = player.uid }));
        // The melee-once hold starts at the weapon's hit frequency and the shoot-once hold at half
        // the firing cooldown; each range allows 0.1 for the time already passed since the record
        // was handled.
        Assert.InRange(player.keepMeleeOnceTime, player.hitInfo.frequency - 0.1f, player.hitInfo.frequency);
        Receive(GameServer.Record(Command.Type.GameIsShootOnce, new proGameIsShootOnce { isShootOnce = true, dirZ = 1, Uid = player.uid }));
        float half = player.m_weaponManager.CurrentRangedWeapon.m_firingCoolDown / 2;
        Assert.InRange(player.keepShootOnceTime, half - 0.1f, half);
    }

    [Fact]
    public void ArmorGivesTheScrewBrainHalfAgainAndAHealPointHealsAfterItsTime()
    {
        Player player = StartMatch();
        // The avatar is set before the armor is used, so the shield of 30 seen in the item test
        // becomes 45, half again.
        player.avatarType = Defined.AvatarType.screwBrain;
        PickUp(player, Defined.ItemType.Armor, 50);
        Play.Do("click ItemSlot1");
        Assert.True(Play.Until(() => player.shieldValue == 45));
        // An 80-point poison hit is only required to bring hp below 100 without killing; the heal
        // point must then bring it back to 100.
        wsProtocalManager.Instance.SendRequest(Command.Type.GameAddHp, player.uid, -80, Defined.HurtType.Poison);
        Assert.True(Play.Until(() => player.hp < 100));

        GameLogic.Instance.GameItemManager.CreateItem(Defined.ItemType.HealPoint, 51, player.GetTransform().position);
        // A slider between 0.4 and 0.6 after 2.5 seconds fits a full heal time of about five
        // seconds, so 3 seconds more is past the end and the gas mask bar is gone.
        Play.Seconds(2.5f);
        Assert.InRange(Commands.Find("GasMask").GetComponent<UnityEngine.UI.Slider>().value, 0.4f, 0.6f);
        Play.Seconds(3);
        Assert.False(Play.Shown("GasMask"));
        Assert.True(Play.Until(() => player.hp == 100));
        // The used heal point must be either gone from the item manager or left inactive.
        Assert.False(GameLogic.Instance.GameItemManager.GetItem(51) != null && GameLogic.Instance.GameItemManager.GetItem(51).GetGameObject.activeSelf, "still there");
    }

    [Fact]
    public void TheMoveStickStopsOnReleaseAndTheShootStickHasADeadZone()
    {
        Player player = StartMatch();
        // (-0.857, -0.514) is close to a unit vector pointing left and back along -z.
        Play.Do("joy MoveStick -0.857 -0.514");
        // The stop carries the direction the server last answered, so the stick is held until
        // that answer has come.
        Assert.True(Play.Until(() => player.isMove && player.MoveDirection.x < 0));
        Play.Do("release MoveStick");
        Assert.True(Play.Until(() => !player.isMove));

        // A shot inside the dead zone goes where the player moved (to the left), not right.
        PickUp(player, Defined.ItemType.Pistol, 60);
        // (0.1, 0.1) lies inside the dead zone, so the face must not turn right at any point
        // during the one-second wait.
        Play.Do("joy ShootStick 0.1 0.1");
        Assert.True(Play.Until(() => player.isShoot));
        Assert.False(Play.Until(() => player.FaceDirection.x >= 0, 1));
        Play.Do("release ShootStick");
        // A full push up aims exactly along +z.
        Play.Do("joy ShootStick 0 1");
        Assert.True(Play.Until(() => player.isShoot && player.FaceDirection == new Vector3(0, 0, 1)));

        // A finger held on the melee stick meanwhile does not move the shoot stick's dead zone.
        Play.Do("joy MeleeStick 1 0");
        // The shoot stick is released and pressed inside its dead zone directly through
        // ETCJoystick, while the melee stick is still held from the command above.
        ETCJoystick shoot = Commands.Find("ShootStick").GetComponent<ETCJoystick>();
        shoot.Release();
        shoot.Move(0.1f, 0.1f);
        // The press unlocks the face at once, but the last drag's answer may still come after it
        // and turn the face back; an emoji sent now is answered after both.
        wsProtocalManager.Instance.SendRequest(Command.Type.GameSelectEmoji, 2);
        Assert.True(Play.Until(() => player.GetTransform().Find("Emoji/2").gameObject.activeInHierarchy));
        // The face must first settle to the left, then stay there for the whole following wait.
        Assert.True(Play.Until(() => player.FaceDirection.x < 0));
        Assert.False(Play.Until(() => player.FaceDirection.x >= 0, 1));
        Play.Do("release ShootStick");
        Play.Do("release MeleeStick");
    }

    [Fact]
    public void EachWeaponKindAimsItsOwnWay()
    {
        Player player = StartMatch();
        PickUp(player, Defined.ItemType.Sniper, 61);
        Play.Do("joy ShootStick 0 1");
        Play.Seconds(0.5f);
        // The sniper aims while the stick is held: the camera moves to position and the cancel
        // button appears. The shot leaves on release, taking the clip of 5 to 4/5 and the camera
        // back to its target.
        Assert.True(Play.Until(() => player.isAiming && player.FaceDirection == new Vector3(0, 0, 1)));
        Assert.Equal(GameLogic.CameraStateType.MoveToPosition, GameLogic.Instance.CameraState);
        Assert.True(GameLogic.Instance.shootCancleButton.activeSelf);
        Play.Do("release ShootStick");
        Assert.True(Play.Until(() => Play.Text("Clip") == "4/5"));
        Assert.Equal(GameLogic.CameraStateType.MoveToTarget, GameLogic.Instance.CameraState);

        PickUp(player, Defined.ItemType.GrenadeLauncher, 62);
        // The grenade launcher aims at a spot: pushed right, its skill position must land more
        // than one unit right of where the player stood.
        float x = player.GetTransform().position.x;
        Play.Do("joy ShootStick 1 0");
        Play.Seconds(0.5f);
        Play.Do("release ShootStick");
        Assert.True(Play.Until(() => player.skillPosition.x > x + 1));

        // The shotgun fires at once along the stick, with no aiming phase.
        PickUp(player, Defined.ItemType.Shotgun, 63);
        Play.Do("joy ShootStick -1 0");
        Assert.True(Play.Until(() => player.isShoot && player.FaceDirection == new Vector3(-1, 0, 0)));
        Play.Do("release ShootStick");
    }

    static int Boxes()
    {
        // Counts scene roots named item_box(Clone), the name Unity gives an instantiated copy of
        // item_box; the caller takes a count before creating a box to use as its baseline.
        return EngineLoop.Roots().Count(root => root.name == "item_box(Clone)");
    }

    [Fact]
    public void ABlowOrAShotBreaksABoxInReach()
    {
        Player player = StartMatch();
        int boxes = Boxes();
        // A box one unit to the right is in melee reach; the second one, three units along +z, is
        // for the pistol.
        GameLogic.Instance.GameItemManager.CreateItem(Defined.ItemType.Box, 70, player.GetTransform().position + new Vector3(1, 0, 0));
        Assert.Equal(boxes + 1, Boxes());
        Play.Do("joy MeleeStick 1 0");
        Assert.True(Play.Until(() => Boxes() == boxes));
        Play.Do("release MeleeStick");

        PickUp(player, Defined.ItemType.Pistol, 60);
        GameLogic.Instance.GameItemManager.CreateItem(Defined.ItemType.Box, 71, player.GetTransform().position + new Vector3(0, 0, 3));
        Play.Do("joy ShootStick 0 1");
        Assert.True(Play.Until(() => Boxes() == boxes));
        Play.Do("release ShootStick");
    }

    [Fact]
    public void ABandageHealsAtEachTickForItsDurationThenStops()
    {
        Player player = StartMatch();
        // Half the hp is taken first so the healing can be seen: it must pass values between 50
        // and 80, reach exactly 80, then not go higher for two more seconds, so the bandage heals
        // 30 in steps.
        wsProtocalManager.Instance.SendRequest(Command.Type.GameAddHp, player.uid, -50, Defined.HurtType.Poison);
        Assert.True(Play.Until(() => player.hp == 50));
        PickUp(player, Defined.ItemType.Bandage, 52);
        Play.Do("click ItemSlot1");
        Assert.True(Play.Until(() => player.hp > 50 && player.hp < 80));
        Assert.True(Play.Until(() => player.hp == 80));
        Assert.False(Play.Until(() => player.hp > 80, 2));
    }
}
