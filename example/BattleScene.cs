/*
 * Builds the battle scene in code: a tagged camera, a canvas and a GameLogic object, then the HUD,
 * helper widgets, joysticks, result panel, dialogs and world item points. Build creates each node,
 * and the steps hand those nodes to the scripts' components, writing non-public fields by name
 * through Set. Load runs the steps in a fixed order, and Joysticks depends on Hud having already
 * created the HUD node, which it looks up by name. Prefabs and PlayerPrefab register or build
 * objects for Resources, so item, weapon and player bodies come from the registered factories
 * rather than from Load.
 */
using System.Reflection;
using OMH2;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle scene the server's Start names ("Battle"): GameLogic with its camera, the survival
/// HUD, joysticks, item slots, wifi and energy, item points, the end of match panel.
/// </summary>
public static class BattleScene
{
    /// <summary>
    /// A field the scene sets that the script keeps private ([SerializeField]).
    /// </summary>
    static void Set(object component, string field, object value)
    {
        // Finds the field by name on the component's runtime type, public or not, and writes value
        // into it. A name the type does not declare makes GetField return null, so the SetValue
        // call throws NullReferenceException. A value the field's type cannot hold makes SetValue
        // throw ArgumentException, which is why callers pass a GameObject, an Image or a Text
        // depending on the field.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);
    }

    /// <summary>
    /// Builds the whole scene in one pass. The order matters: Hud creates the HUD node with its
    /// UISurvivalModeManager, and Joysticks later looks that node up by name, so moving Joysticks
    /// above Hud would leave that lookup with nothing to find.
    /// </summary>
    public static void Load()
    {
        // Build.Node gives the object a RectTransform plus the listed Camera and AudioListener;
        // the MainCamera tag is what Camera.main looks for.
        GameObject camera = Build.Node("Main Camera", null, typeof(Camera), typeof(AudioListener));
        camera.tag = "MainCamera";
        // Root for all of the UI below: every helper parents its nodes here, and SurvivalManager
        // searches its direct children for HUD.
        Transform canvas = Build.Node("Canvas", null).transform;

        GameLogic logic = Build.Node("GameLogic", null).AddComponent<GameLogic>();
        // GameLogic receives its camera and the item placement preview through public fields; the
        // preview Image sits on the canvas and starts inactive.
        logic.battleCamera = camera.GetComponent<Camera>();
        logic.putItemPreview = Build.Node("ItemPreview", canvas, typeof(Image)).GetComponent<Image>();
        logic.putItemPreview.gameObject.SetActive(false);

        Hud(canvas, logic);
        Helpers(canvas);
        Joysticks(canvas, logic);
        Result(canvas, logic);
        Dialogs(canvas, logic);
        ItemPoints();

        // The notice popup and waiting overlay come from the same builder that the other scenes
        // call.
        Build.NoticeAndWaiting(canvas);
    }

    /// <summary>
    /// Fills the HUD's UISurvivalModeManager mostly through Set, which reaches non-public fields;
    /// iconItem further down is assigned directly.
    /// </summary>
    static void Hud(Transform canvas, GameLogic logic)
    {
        GameObject hud = Build.Node("HUD", canvas);
        UISurvivalModeManager manager = hud.AddComponent<UISurvivalModeManager>();
        Set(manager, "timeText", Build.Label("Time", hud.transform));
        Set(manager, "personInfoText", Build.Label("PlayersLeft", hud.transform));
        Set(manager, "spreadTimeText", Build.Label("ZoneCountdown", hud.transform));
        // raditionCover and, further down, chatForbitObject take the GameObject itself, while the
        // weapon fields take Image components and the text fields take Text components, each
        // matching the field's declared type.
        Set(manager, "raditionCover", Build.Node("RadiationCover", hud.transform, typeof(Image)));
        Set(manager, "imgMeleeShow", Build.Node("MeleeWeapon", hud.transform, typeof(Image)).GetComponent<Image>());
        Set(manager, "durabilityText", Build.Label("Durability", hud.transform));
        // The ranged weapon node is handed over twice: the GameObject as shootShow and its Image
        // as imgShootShow.
        GameObject shootShow = Build.Node("RangedWeapon", hud.transform, typeof(Image));
        Set(manager, "shootShow", shootShow);
        Set(manager, "imgShootShow", shootShow.GetComponent<Image>());
        Text clip = Build.Label("Clip", hud.transform);
        // The clip label also carries a TextColorEffect on its own object.
        clip.gameObject.AddComponent<TextColorEffect>();
        Set(manager, "clipText", clip);
        Set(manager, "chatForbitObject", Build.Node("ChatForbid", hud.transform));
        // The Slider named GasMask is the one the manager holds as healPointSlider.
        Slider gasMask = Build.Node("GasMask", hud.transform, typeof(Slider)).GetComponent<Slider>();
        Set(manager, "healPointSlider", gasMask);

        // Item slots: a tap uses, a hold shows the tip, a drag swaps or drops.
        GameObject tips = Build.Node("ItemTip", hud.transform);
        Build.Label("Tip", tips.transform, "");
        // Both arrays are sized by Player.ItemSlotCount and filled in the same order, so icons[i]
        // is the Image on slots[i].
        GameObject[] slots = new GameObject[Player.ItemSlotCount];
        Image[] icons = new Image[Player.ItemSlotCount];
        for (int i = 0; i < slots.Length; i++)
        {
            // Names count from one while index counts from zero: with three slots the loop makes
            // ItemSlot1, ItemSlot2 and ItemSlot3, holding index 0, 1 and 2.
            slots[i] = Build.Node("ItemSlot" + (i + 1), hud.transform, typeof(Image));
            icons[i] = slots[i].GetComponent<Image>();
            UIUseItem use = slots[i].AddComponent<UIUseItem>();
            // Every slot's UIUseItem shares the single ItemTip object built above.
            Set(use, "tipsPanel", tips);
            Set(use, "index", i);
        }
        // itemButton is non-public and goes through Set; iconItem is public and is assigned
        // directly.
        Set(manager, "itemButton", slots);
        manager.iconItem = icons;

        // Emoji and settings panels.
        GameObject emoji = Build.Node("EmojiPanel", hud.transform);
        // The emoji panel starts inactive, and Button_Emoji's click goes to manager.doEmojiBT.
        Build.Label("Text", emoji.transform, "bat_emoji_0001");
        emoji.SetActive(false);
        Set(manager, "emojiContentObject", emoji);
        Build.SceneButton("Button_Emoji", hud.transform, "bat_emoji_0001", manager.doEmojiBT);
        // The settings panel contains its own back button wired to doSetBackBT, while
        // Button_Settings on the HUD calls doSetBT; the manager holds the panel as setMenu.
        GameObject settings = Build.Node("SettingsPanel", hud.transform, typeof(CanvasGroup));
        Build.Label("Title", settings.transform, "options_0001");
        Build.SceneButton("Button_Back", settings.transform, "common_back_0001", manager.doSetBackBT);
        Set(manager, "setMenu", settings);
        Build.SceneButton("Button_Settings", hud.transform, "options_0001", manager.doSetBT);
        Build.SceneButton("Button_Switch", hud.transform, "bat_switch_0001", manager.doSwitchButton);

        // Wifi bars from the heartbeat, and the energy bar.
        GameObject wifi = Build.Node("Wifi", hud.transform, typeof(GamePing));
        UIWifi bars = wifi.AddComponent<UIWifi>();
        bars.wifiImage1 = Build.Node("Bar1", wifi.transform, typeof(Image));
        bars.wifiImage2 = Build.Node("Bar2", wifi.transform, typeof(Image));
        bars.wifiImage3 = Build.Node("Bar3", wifi.transform, typeof(Image));
        // The Energy slider gets a UIUniqueSkillItem whose m_energy is the slider's own Text
        // child.
        UIUniqueSkillItem energy = Build.Node("Energy", hud.transform, typeof(Slider)).AddComponent<UIUniqueSkillItem>();
        energy.m_energy = Build.Label("Text", energy.transform);
    }

    /// <summary>
    /// The minimap, the hp bars over the players, the announcements and the warning box.
    /// </summary>
    static void Helpers(Transform canvas)
    {
        // Each template here is deactivated before being handed to its component, so the template
        // object itself stays hidden. This covers the minimap marker, the shot indicator, the hp
        // bar, the buff icon, the announcement line and the warning text.
        Minimap minimap = Build.Node("Minimap", canvas).AddComponent<Minimap>();
        // The marker carries both Image and MinimapIndicate; the field takes the MinimapIndicate
        // component, while shootIndicate takes the plain GameObject.
        GameObject marker = Build.Node("Marker", minimap.transform, typeof(Image), typeof(MinimapIndicate));
        marker.SetActive(false);
        Set(minimap, "indicateTemplate", marker.GetComponent<MinimapIndicate>());
        GameObject shot = Build.Node("Shot", minimap.transform, typeof(Image));
        shot.SetActive(false);
        Set(minimap, "shootIndicate", shot);
        UIHpBarManager bars = Build.Node("HpBars", canvas).AddComponent<UIHpBarManager>();
        // The hp bar template has two Image children, named hp and shield.
        GameObject bar = Build.Node("Bar", bars.transform);
        Build.Node("hp", bar.transform, typeof(Image));
        Build.Node("shield", bar.transform, typeof(Image));
        bar.SetActive(false);
        Set(bars, "hpBarTemplate", bar);
        // The buff icon lives under its own Buffs node on the canvas, not under HpBars, yet the hp
        // bar manager is the component that receives it.
        GameObject buff = Build.Node("Buff", Build.Node("Buffs", canvas).transform, typeof(Image));
        buff.SetActive(false);
        Set(bars, "buffIconTemplate", buff.GetComponent<Image>());
        UIGameLogManager log = Build.Node("Announcements", canvas).AddComponent<UIGameLogManager>();
        // The announcement line and the warning message are both Text templates; the first is a
        // child of Announcements, the second a child of Warning.
        Text line = Build.Label("Line", log.transform);
        line.gameObject.SetActive(false);
        Set(log, "lineTemplate", line);
        UIShowMessageBox box = Build.Node("Warning", canvas).AddComponent<UIShowMessageBox>();
        Text message = Build.Label("Text", box.transform);
        message.gameObject.SetActive(false);
        Set(box, "messageText", message);
    }

    /// <summary>
    /// The battle items' and weapons' prefabs, by the file names of their tables.
    /// </summary>
    public static void Prefabs()
    {
        // Registers factories with Resources under path keys instead of building objects now.
        // PlayerPrefab is passed as the method itself, so a player body is built only when the
        // registered factory is called.
        Resources.RegisterPrefab("Prefabs/Player", PlayerPrefab);
        // One registration per item row, keyed by its fileName; only rows whose type is HealPoint
        // get the extra light child.
        foreach (DataConf.ItemData item in DataCenter.Conf().GetItemsData())
            ItemPrefab(item.fileName, item.type == Defined.ItemType.HealPoint);
        // Weapons are keyed by m_iconFileName and never get the light child.
        foreach (DataConf.WeaponData weapon in DataCenter.Conf().GetWeaponsData())
            ItemPrefab(weapon.m_iconFileName, false);
    }

    static void ItemPrefab(string file, bool healPoint)
    {
        // The lambda captures file and healPoint, so each registration builds its own variant. For
        // a file named F, the key is BattleItem/F and the sprite comes from UI/UIRes/Item/F.
        Resources.RegisterPrefab("BattleItem/" + file, () =>
        {
            GameObject prefab = new GameObject(file, typeof(GameItemTrigger), typeof(SphereCollider));
            // isTrigger makes the sphere report overlaps as trigger events for GameItemTrigger
            // instead of acting as a solid collider.
            prefab.GetComponent<SphereCollider>().isTrigger = true;
            GameObject model = new GameObject("model", typeof(SpriteRenderer));
            // The sprite is loaded each time the factory runs, not when it is registered.
            model.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("UI/UIRes/Item/" + file);
            // SetParent with worldPositionStays false keeps the child's local position at zero, so
            // the sprite sits on the prefab's origin wherever the prefab is placed.
            model.transform.SetParent(prefab.transform, false);
            if (healPoint)
                new GameObject("light").transform.SetParent(prefab.transform, false);
            return prefab;
        });
    }

    static void Joysticks(Transform canvas, GameLogic logic)
    {
        CharacterInput2Joystick input = Build.Node("Input", canvas).AddComponent<CharacterInput2Joystick>();
        ETCJoystick move = Build.Node("MoveStick", canvas).AddComponent<ETCJoystick>();
        // The move stick forwards only move and move end. The melee and shoot sticks below each
        // forward touch start, move start, move, move end and touch up to the same
        // CharacterInput2Joystick.
        move.onMove.AddListener(input.DoJoysticMoveLeft);
        move.onMoveEnd.AddListener(input.DoJoysticMoveEndLeft);
        ETCJoystick melee = Build.Node("MeleeStick", canvas).AddComponent<ETCJoystick>();
        melee.onTouchStart.AddListener(input.DoJoystickTouchStartMelee);
        melee.onMoveStart.AddListener(input.DoJoysticMoveStartMelee);
        melee.onMove.AddListener(input.DoJoysticMoveMelee);
        melee.onMoveEnd.AddListener(input.DoJoysticMoveEndMelee);
        melee.onTouchUp.AddListener(input.DoJoystickTouchUpMelee);
        GameObject shootObject = Build.Node("ShootStick", canvas);
        ETCJoystick shoot = shootObject.AddComponent<ETCJoystick>();
        shoot.onTouchStart.AddListener(input.DoJoystickTouchStartShoot);
        shoot.onMoveStart.AddListener(input.DoJoysticMoveStartShoot);
        shoot.onMove.AddListener(input.DoJoysticMoveShoot);
        shoot.onMoveEnd.AddListener(input.DoJoysticMoveEndShoot);
        shoot.onTouchUp.AddListener(input.DoJoystickTouchUpShoot);
        // CharacterInput2Joystick also keeps references to the melee and shoot sticks, in
        // non-public fields.
        Set(input, "meleeJoystick", melee);
        Set(input, "shootJoystick", shoot);
        // The HUD manager receives the shoot stick's GameObject, found through SurvivalManager,
        // which works only after Hud has run.
        Set(SurvivalManager(canvas), "shootObject", shootObject);
        // The cancel button's click calls DoButtonEndSkillCancle; GameLogic holds the button's
        // GameObject, which starts inactive.
        logic.shootCancleButton = Build.SceneButton("Button_CancelShot", canvas, "bat_cancel_0001", input.DoButtonEndSkillCancle).gameObject;
        logic.shootCancleButton.SetActive(false);
    }

    static UISurvivalModeManager SurvivalManager(Transform canvas)
    {
        // Transform.Find with a plain name searches only the canvas's direct children. It returns
        // null if no HUD child exists, and the GetComponent call then throws.
        return canvas.Find("HUD").GetComponent<UISurvivalModeManager>();
    }

    /// <summary>
    /// The end of the match: the reward row and the share card, and the way back to the menu.
    /// </summary>
    static void Result(Transform canvas, GameLogic logic)
    {
        // The panel is built active, wired, handed to GameLogic.resultPanel, and deactivated only
        // at the end.
        GameObject result = Build.Node("ResultPanel", canvas);
        Build.Label("Title", result.transform, "settlement_0001");
        // The share card holds a Spine SkeletonGraphic for the player plus the Name, Rank and Of
        // labels.
        UIShareControl card = Build.Node("ShareCard", result.transform).AddComponent<UIShareControl>();
        card.player = Build.Node("Player", card.transform, typeof(SkeletonGraphic));
        card.playerText = Build.Label("Name", card.transform);
        card.rankText = Build.Label("Rank", card.transform);
        card.rankMaxText = Build.Label("Of", card.transform);
        // GameLogic gets the reward component directly; its killObj node is named Crystal and its
        // goldObj node Gold, each with a Text child.
        logic.reward = Build.Node("Reward", result.transform).AddComponent<UIGameOverReward>();
        logic.reward.killObj = Build.Node("Crystal", logic.reward.transform);
        Build.Label("Text", logic.reward.killObj.transform);
        logic.reward.goldObj = Build.Node("Gold", logic.reward.transform);
        Build.Label("Text", logic.reward.goldObj.transform);
        Build.SceneButton("Button_BackMenu", result.transform, "settlement_0002", logic.BackToMenu);
        logic.resultPanel = result;
        result.SetActive(false);
    }

    /// <summary>
    /// The local player's dialogs: out of the match (to its result), and the last 8 and 3.
    /// </summary>
    static void Dialogs(Transform canvas, GameLogic logic)
    {
        Transform dialogs = Build.Node("Dialogs", canvas).transform;
        GameObject failed = Build.Node("GameFailed", dialogs);
        Build.Label("Text", failed.transform, "bat_failed_0001");
        // Button_Result ends up with two listeners, called in the order they were added. First the
        // one from SceneButton hides the dialog, then RequestResult runs.
        Button result = Build.SceneButton("Button_Result", failed.transform, "bat_failed_0002", () => failed.SetActive(false));
        result.onClick.AddListener(logic.RequestResult);
        // Both warning dialogs come from one loop, and the text key is picked by comparing the
        // name: PlayerCount8 gets bat_screenwarning_0001 and PlayerCount3 gets
        // bat_screenwarning_0002.
        foreach (string warning in new[] { "PlayerCount8", "PlayerCount3" })
        {
            GameObject dialog = Build.Node(warning, dialogs);
            Build.Label("Text", dialog.transform, warning == "PlayerCount8" ? "bat_screenwarning_0001" : "bat_screenwarning_0002");
            // The foreach variable is fresh on each pass, so each Ok button closes its own dialog
            // rather than the last one built.
            Build.SceneButton("Button_Ok", dialog.transform, "common_ok_0001", () => dialog.SetActive(false));
        }
        // Iterating a Transform visits its direct children, so the three dialogs become inactive
        // once they are built, while their own children stay active.
        foreach (Transform dialog in dialogs)
            dialog.gameObject.SetActive(false);
    }

    /// <summary>
    /// The player's body, as GameLogic instantiates it for every player of the match.
    /// </summary>
    public static GameObject PlayerPrefab()
    {
        // Built with new GameObject rather than Build.Node, so the body and its children get plain
        // Transforms, not RectTransforms. The root carries the physics, binding, input and
        // position sync components.
        GameObject body = new GameObject("Player", typeof(OMH2BindObject), typeof(Rigidbody), typeof(SphereCollider), typeof(DebugInfos),
            typeof(CharacterInput), typeof(SyncPlayerPosition));
        Transform model = new GameObject("model", typeof(FaceIndicate), typeof(ColorEffect)).transform;
        model.SetParent(body.transform, false);
        // The model holds two Spine SkeletonAnimation children, down and then up, each with a
        // MeshRenderer.
        new GameObject("down", typeof(SkeletonAnimation), typeof(MeshRenderer)).transform.SetParent(model, false);
        new GameObject("up", typeof(SkeletonAnimation), typeof(MeshRenderer)).transform.SetParent(model, false);
        new GameObject("cheat").transform.SetParent(body.transform, false);
        new GameObject("FirePoint").transform.SetParent(body.transform, false);
        // Every child Group adds starts inactive. Only the Effects children get a component,
        // EffectBase, and Emoji gets six children named 0 to 5.
        Group(body, "Effects", typeof(EffectBase), "God", "LightGreen", "LightBlue", "LightWhite", "LightYellow", "IndicateTarget", "Fire");
        Group(body, "SkillIndicate", null, "Range", "Cover", "Cursor", "Direction", "Sctor", "Sctor90");
        Group(body, "Emoji", null, "0", "1", "2", "3", "4", "5");
        return body;
    }

    /// <summary>
    /// Makes a named child of body, and under it one inactive child per name, each carrying
    /// component when that is not null.
    /// </summary>
    static void Group(GameObject body, string name, System.Type component, params string[] children)
    {
        Transform group = new GameObject(name).transform;
        group.SetParent(body.transform, false);
        foreach (string child in children)
        {
            // The null check keeps a null type out of the GameObject constructor's component list.
            GameObject go = component == null ? new GameObject(child) : new GameObject(child, component);
            go.transform.SetParent(group, false);
            go.SetActive(false);
        }
    }

    /// <summary>
    /// The map's item points (OMH2.ItemPoint, internal to the scripts, set as the scene would).
    /// </summary>
    static void ItemPoints()
    {
        // The ItemPoint type is fetched by name from the assembly that defines GameItemTrigger, so
        // it can be used without a compile-time reference; GetType returns null if that name is
        // not found there.
        System.Type pointType = typeof(GameItemTrigger).Assembly.GetType("OMH2.ItemPoint");
        // Each row holds an item type, an id and a world position, and the id also names the
        // object: the Pistol row gives ItemPoint4 at (0, 0, -3).
        object[,] items =
        {
            { Defined.ItemType.BloodBag, 1, new Vector3(3, 0, 0) }, { Defined.ItemType.Armor, 2, new Vector3(-3, 0, 0) },
            { Defined.ItemType.Bandage, 3, new Vector3(0, 0, 3) }, { Defined.ItemType.Pistol, 4, new Vector3(0, 0, -3) },
            { Defined.ItemType.AutomaticRifle, 5, new Vector3(6, 0, 6) }, { Defined.ItemType.Sword, 6, new Vector3(-6, 0, -6) },
            { Defined.ItemType.Box, 7, new Vector3(-12, 0, 12) }, { Defined.ItemType.HealPoint, 8, new Vector3(-8, 0, 12) },
            { Defined.ItemType.RepairKits, 9, new Vector3(-4, 0, 12) }, { Defined.ItemType.Clip, 10, new Vector3(0, 0, 12) },
            { Defined.ItemType.Telescope, 11, new Vector3(4, 0, 12) }, { Defined.ItemType.SpeedShoes, 12, new Vector3(8, 0, 12) },
            { Defined.ItemType.Excitant, 13, new Vector3(12, 0, 12) }, { Defined.ItemType.Cheat, 14, new Vector3(-12, 0, -12) },
            { Defined.ItemType.Silencer, 15, new Vector3(-8, 0, -12) }, { Defined.ItemType.Dummy, 16, new Vector3(-4, 0, -12) },
            { Defined.ItemType.Sniper, 17, new Vector3(0, 0, -12) }, { Defined.ItemType.Shotgun, 18, new Vector3(4, 0, -12) },
            { Defined.ItemType.GrenadeLauncher, 19, new Vector3(8, 0, -12) },
        };
        // GetLength(0) counts the rows, 19 here.
        for (int i = 0; i < items.GetLength(0); i++)
        {
            GameObject go = new GameObject("ItemPoint" + items[i, 1]);
            // Cells are stored as object, so the position is unboxed back to Vector3.
            go.transform.position = (Vector3)items[i, 2];
            Component c = go.AddComponent(pointType);
            // GetField without binding flags finds public fields only, so type and id must be
            // public on ItemPoint. The boxed ItemType and int are written as they are and must
            // match the fields' types.
            pointType.GetField("type").SetValue(c, items[i, 0]);
            pointType.GetField("id").SetValue(c, items[i, 1]);
        }
    }
}
