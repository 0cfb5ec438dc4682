// The example host's part: the scenes laid out as the game's scene files would, with their objects,
// components, inspector values and button wiring. Art is blank sprites and silent clips.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.AI;
using Invector.CharacterController;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.Utility;

/// <summary>
/// Scenes builds each scene in code when the host loads its index. Index 0 is the main menu, and
/// indexes 1 to 10 all use Level with their own number.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One blank sprite is shared by every image, icon and button built here.
    /// </summary>
    static readonly Sprite Blank = new Sprite();

    public static void Register()
    {
        EngineHost.RegisterScene(0, MainMenu);
        for (int i = 1; i <= 10; i++)
        {
            // The copy gives each lambda its own value. A for loop variable is a single variable
            // shared by all iterations, so without the copy every registered builder would see 11.
            int level = i;
            EngineHost.RegisterScene(i, () => Level(level));
        }
    }

    /// <summary>
    /// The parent is joined with worldPositionStays false, so a child keeps its local position. The
    /// tag is set before SetActive, and components are added by the caller after the active state
    /// is already set.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
    {
        GameObject go = new GameObject(name);
        // Unity's bool test on the parent: a null parent leaves the object at the scene root.
        if (parent)
        {
            go.transform.SetParent(parent.transform, false);
        }
        if (tag != null)
        {
            go.tag = tag;
        }
        go.SetActive(active);
        return go;
    }

    static GameObject At(GameObject go, float x, float y, float z)
    {
        // The position is local, so a child's numbers are relative to its parent: Muzzle at z 0.8
        // sits 0.8 in front of the Pistol object.
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static AudioClip Clip(float length = 1f)
    {
        // The sample count is seconds times 44100, mono and not streamed: Clip() gives 44100
        // samples and Clip(60) gives 2646000.
        return AudioClip.Create("silence", (int)(length * 44100), 1, 44100, false);
    }

    static AudioSource Audio(GameObject go)
    {
        // An existing AudioSource is reused, so calling Audio again on the same object gives the
        // same source instead of a second one.
        return go.GetComponent<AudioSource>() ? go.GetComponent<AudioSource>() : go.AddComponent<AudioSource>();
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        // Each label is its own child object. The text defaults to empty, which Program's show
        // skips.
        Text t = Obj(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        // The Image gets the blank sprite before the Button is added on the same object.
        go.AddComponent<Image>().sprite = Blank;
        Button b = go.AddComponent<Button>();
        // A null action adds no listener. The car door and lock pick buttons get theirs after
        // their CarDoorButton is added.
        if (onClick != null)
        {
            b.onClick.AddListener(onClick);
        }
        return b;
    }

    // A panel that its EasyTween opens and closes; open panels start shown.
    static GameObject Panel(string name, GameObject parent, bool open)
    {
        // The open flag only sets the object's active state. The EasyTween is added with its
        // defaults.
        GameObject go = Obj(name, parent, open);
        go.AddComponent<EasyTween>();
        return go;
    }

    // Trigger volumes are on the Ignore Raycast layer, so lines of sight and shots pass them.
    static T Box<T>(GameObject go, Vector3 size, bool trigger) where T : Collider
    {
        // A BoxCollider is always added, and the result is cast to T. T therefore has to be
        // BoxCollider or a base of it for the return to be non-null.
        BoxCollider c = go.AddComponent<BoxCollider>();
        c.size = size;
        c.isTrigger = trigger;
        // Layer 2 is Ignore Raycast and 0 is Default. The layer is set on the whole object, so a
        // later Box on the same object decides its final layer.
        go.layer = trigger ? 2 : 0;
        return c as T;
    }

    static SphereCollider Sphere(GameObject go, float radius)
    {
        SphereCollider c = go.AddComponent<SphereCollider>();
        c.radius = radius;
        // Spheres are always triggers on layer 2.
        c.isTrigger = true;
        go.layer = 2;
        return c;
    }

    static void MainMenu()
    {
        Obj("ConsoliAds").AddComponent<ConsoliAds>();
        GameObject canvas = Obj("Canvas");
        GameObject mmObj = Obj("MainMenuController");
        Audio(mmObj);
        // The menu controller gets its AudioSource first. The wiring below uses its methods as
        // listeners, so it must exist before the buttons.
        MainMenuController mm = mmObj.AddComponent<MainMenuController>();
        mm.Button_Sound = Clip();

        mm.MMPanel = Obj("MMPanel", canvas);
        string[] items = { "Play", "More", "Rate", "PrivacyPolicy", "Settings" };
        // Read by index together with items; both arrays hold five entries, so Play is wired to
        // PlayButton and Settings to Settings.
        UnityAction[] actions = { mm.PlayButton, mm.More, mm.Rate, mm.PrivacyPolicy, mm.Settings };
        mm.MMItems = new GameObject[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            // Each menu item's tween brings its button in and out.
            GameObject item = Obj(items[i] + "Item", mm.MMPanel);
            // The delays step by 0.1: Play 0, More 0.1, Rate 0.2, PrivacyPolicy 0.3, Settings 0.4.
            item.AddComponent<PlayUIAnim>().delay = 0.1f * i;
            // Each button starts inactive, and its own RectTransform is what the item's EasyTween
            // moves.
            item.AddComponent<EasyTween>().rectTransform = Btn(items[i], item, actions[i], false).gameObject.AddComponent<RectTransform>();
            mm.MMItems[i] = item;
        }
        mm.SettingsPanel = Panel("SettingsPanel", canvas, false);
        // LowQ and HighQ are active, but inside an inactive panel, so press cannot reach them
        // until SettingsPanel is shown.
        mm.lowQ = Btn("LowQ", mm.SettingsPanel, mm.LowQ);
        mm.highQ = Btn("HighQ", mm.SettingsPanel, mm.HighQ);

        mm.LSPanel = Obj("LSPanel", canvas, false);
        // No level select items are given, only the ten level buttons below.
        mm.LSItems = new GameObject[0];
        mm.allLevels = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            int level = i + 1;
            Button b = Btn("Level" + level, mm.LSPanel, () => mm.LoadLevel(level));
            // Every level button starts non-interactable, so press reports it as unusable until
            // something enables it. Level1 to Level10 pass 1 to 10 to LoadLevel.
            b.interactable = false;
            mm.allLevels[i] = b.gameObject;
        }
        Btn("Back", mm.LSPanel, mm.BackToMM);

        mm.loading = Obj("Loading", canvas, false);
        // The hint text is the same object that holds the hintLoading component, inside the
        // inactive Loading object.
        hintLoading hints = Label("hints", mm.loading).gameObject.AddComponent<hintLoading>();
        hints.hints = new[] { "Tip: sneak up from behind for a knockout.", "Tip: pick a car's lock with a lock pick.", "Tip: buy ammo refills at half price." };
        hints.hint_text = hints.gameObject;
        hints.isLinear = true;
        mm.NG_Splash = Obj("Splash", canvas, false);
        mm.FadePanel = Panel("FadePanel", canvas, true);

        GameObject scObj = Obj("SC_Manager");
        SC_Manager sc = scObj.AddComponent<SC_Manager>();
        // Both popup roots start inactive, and so do the panels inside them.
        sc.RPU_Root = Obj("RateUsRoot", scObj, false);
        sc.RPU_Panel = Panel("RateUsPanel", sc.RPU_Root, false);
        sc.RPU_RateButton = Btn("RateUs", sc.RPU_Panel, sc.RPU_RateUS).gameObject;
        sc.RPU_NotNowButton = Btn("NotNow", sc.RPU_Panel, sc.RPU_NotNow).gameObject;
        sc.EP_Root = Obj("ExitRoot", scObj, false);
        sc.EP_Panel = Panel("ExitPanel", sc.EP_Root, false);
        sc.EP_YesButton = Btn("Yes", sc.EP_Panel, sc.EP_YesEvent).gameObject;
        sc.EP_NoButton = Btn("No", sc.EP_Panel, sc.EP_NoEvent).gameObject;
    }

    /// <summary>
    /// Every level number builds the same scene. Only four things depend on the number: the
    /// completion flag for level 4, the title text, and the cutscene settings and skip button for
    /// levels 2 and 3.
    /// </summary>
    static void Level(int level)
    {
        GameObject gmObj = Obj("GameManager");
        GameManager gm = gmObj.AddComponent<GameManager>();
        CutSceneManager_New csm = gmObj.AddComponent<CutSceneManager_New>();
        GameObject uicObj = Obj("UIController");
        Audio(uicObj);
        UIController uic = uicObj.AddComponent<UIController>();
        uic.buttonPress = Clip();
        gm.uicontroller = uic;
        // One AudioSource, the GameManager object's own, fills the audioManager array.
        gm.audioManager = new[] { Audio(gmObj) };
        // Three matches the three enemies whose kills count, since the civilian has
        // incrementEnemiesKilled off, and the "0 / 3" on the Kills label.
        gm.levelEnemies = 3;
        gm.allKilledComplete = true;
        // Level 4 is a level where the player's death completes it.
        gm.LevelCompleteIfPlayerKilled = level == 4;

        Light light = Obj("Directional Light").AddComponent<Light>();
        light.intensity = 1f;
        gm.MainDirectionalLight = light;

        // Cameras
        gm.player_Cam = At(Obj("PlayerCamera", null, true, "MainCamera"), 0, 10, -10);
        // The player camera carries the MainCamera tag but its Camera starts disabled. The car
        // camera object starts inactive, with its SmoothFollow disabled.
        gm.player_Cam.AddComponent<Camera>().enabled = false;
        gm.player_Cam.AddComponent<AudioListener>();
        gm.player_Cam.AddComponent<v3rdPersonCamera>();
        // The DisableFog flag and RenderSettings.fog are both set to true, so the scene matches
        // what the flag says.
        gm.player_Cam.AddComponent<DisableFog>().doWeHaveFogInScene = true;
        RenderSettings.fog = true;
        gm.car_Cam = Obj("CarCamera", null, false);
        gm.car_Cam.AddComponent<Camera>();
        gm.car_Cam.AddComponent<AudioListener>();
        gm.car_Cam.AddComponent<EVP.VehicleCameraController>();
        gm.car_Cam.AddComponent<SmoothFollow>().enabled = false;
        // The minimap camera is a child of the player camera, 15 ahead of it locally.
        gm.minimapCam = At(Obj("MinimapCamera", gm.player_Cam), 0, 0, 15);
        gm.minimapCam.AddComponent<Camera>();
        gm.minimapCam.AddComponent<GUIManager>();

        // UI
        GameObject canvas = Obj("Canvas");
        uic.controls = Obj("Controls", canvas);
        uic.InGameUI = Obj("InGameUI", uic.controls);
        // Vehicle controls start hidden, and ButtonUI is hidden inside them, so SteerUI is the
        // steering shown once they open.
        uic.vehicleControls = Obj("VehicleControls", canvas, false);
        uic.steerUI_Car = Obj("SteerUI", uic.vehicleControls);
        uic.buttonUI_Car = Obj("ButtonUI", uic.vehicleControls, false);
        Btn("ChangeDrive", uic.vehicleControls, uic.ChangeDriveInput);
        uic.cash_text_UI = Label("Cash", uic.InGameUI).gameObject;
        uic.people_text_UI = Label("Kills", uic.InGameUI, "0 / 3").gameObject;
        uic.lockPick_Count_UI = Label("LockPicks", uic.InGameUI, "0").gameObject;
        // These two fields take the Text component itself, while the labels above pass their
        // GameObject.
        uic.throw_Count_UI = Label("ThrowCount", uic.InGameUI, "0");
        uic.gunAmmo_Count_UI = Label("GunAmmo", uic.InGameUI, "0");
        Btn("Pause", uic.InGameUI, uic.PauseGame);
        Btn("Walk", uic.InGameUI, gm.Player_WalkRun);
        Btn("SwitchMelee", uic.InGameUI, gm.Player_SwitchMeleeWeapon);
        Btn("SwitchRanged", uic.InGameUI, gm.Player_SwitchRangedWeapon);
        Btn("SwitchThrowable", uic.InGameUI, gm.Player_SwitchThrowableWeapon);
        RewardedAdManager ads = Obj("RewardedAds").AddComponent<RewardedAdManager>();
        // The lambda captures the ad manager and always asks for reward 1.
        Btn("WatchAd", uic.InGameUI, () => ads.ShowRewardedAd(1));

        uic.PausePanel = Panel("PausePanel", canvas, false);
        Btn("Resume", uic.PausePanel, uic.ResumeGame);
        // Restart and MainMenu each exist on several panels. Press only sees active ones, so with
        // a single panel open it finds that panel's button.
        Btn("Restart", uic.PausePanel, uic.Restart);
        Btn("MainMenu", uic.PausePanel, uic.GoToMainMenu);
        uic.LevelCompletePanel = Panel("LevelCompletePanel", canvas, false);
        Btn("NextLevel", uic.LevelCompletePanel, uic.LoadNextLevel);
        Btn("Restart", uic.LevelCompletePanel, uic.Restart);
        Btn("MainMenu", uic.LevelCompletePanel, uic.GoToMainMenu);
        uic.LevelFailedPanel = Panel("LevelFailedPanel", canvas, false);
        Btn("Restart", uic.LevelFailedPanel, uic.Restart);
        Btn("MainMenu", uic.LevelFailedPanel, uic.GoToMainMenu);
        uic.levelTitle = Panel("LevelTitle", canvas, false);
        Label("TitleText", uic.levelTitle, "Level " + level);
        Audio(uic.levelTitle).clip = Clip();
        uic.Tutorial_Intro_Panel = Panel("TutorialPanel", canvas, false);
        // The close button calls the tutorial panel's own EasyTween, the one Panel added.
        Btn("CloseTutorial", uic.Tutorial_Intro_Panel, uic.Tutorial_Intro_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation);
        uic.loading = Obj("Loading", canvas, false);
        uic.blockedAreaText = Obj("BlockedAreaText", canvas, false);
        Label("Text", uic.blockedAreaText);
        uic.CutSceneUI_Holder = Obj("CutSceneUI", canvas, false);
        if (level == 2 || level == 3)
        {
            // The skip button is laid out where cutscenes play.
            Btn("SkipCutscene", uic.CutSceneUI_Holder, gm.SkipCutScene);
        }
        uic.SummaryPointUI = Obj("SummaryPoint", canvas, false);
        uic.SummaryPointText = Label("SummaryText", uic.SummaryPointUI);
        uic.InventoryPanel = Obj("InventoryPanel", canvas);
        // Three detail images, Detail0 to Detail2, are placed under the inventory panel.
        uic.Detail_Section = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            uic.Detail_Section[i] = Obj("Detail" + i, uic.InventoryPanel).AddComponent<Image>();
        }
        uic.noWeaponImage = Blank;
        uic.FadePanel = Panel("FadePanel", canvas, true);

        uic.EnterCarDoor_UI = Btn("EnterCar", uic.controls, null, false).gameObject;
        // The button is built with no action. The CarDoorButton is added afterwards and the lambda
        // captures it, so enter calls enterexit(true) and exit calls enterexit(false).
        CarDoorButton enterDoor = uic.EnterCarDoor_UI.AddComponent<CarDoorButton>();
        uic.EnterCarDoor_UI.GetComponent<Button>().onClick.AddListener(() => enterDoor.enterexit(true));
        uic.ExitCarDoor_UI = Btn("ExitCar", uic.controls, null, false).gameObject;
        CarDoorButton exitDoor = uic.ExitCarDoor_UI.AddComponent<CarDoorButton>();
        uic.ExitCarDoor_UI.GetComponent<Button>().onClick.AddListener(() => exitDoor.enterexit(false));
        uic.LockPick_UI = Btn("LockPick", uic.controls, null, false).gameObject;
        // The method group binds PickCarLock on the CarDoorButton added in the same line.
        uic.LockPick_UI.GetComponent<Button>().onClick.AddListener(uic.LockPick_UI.AddComponent<CarDoorButton>().PickCarLock);

        // Cutscenes: level 2 chains its cutscenes with texts, level 3 plays an animated one.
        csm.hasCutscene = level == 2 || level == 3;
        csm.hasAnimationComponent = level == 3;
        csm.AnimationSpeed1 = 1f;
        // Two cutscene slots are built for every level, even when hasCutscene is false. The
        // cutscene objects sit inactive at the root, and their texts sit inactive under
        // CutSceneUI; only the camera texts get an EasyTween.
        csm.Intro_CutScenes = new GameObject[2];
        csm.cutscenes_Texts_Black = new GameObject[2];
        csm.cutscenes_Texts_Cam = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            csm.Intro_CutScenes[i] = Obj("CutScene" + i, null, false);
            Audio(csm.Intro_CutScenes[i]).clip = Clip();
            csm.Intro_CutScenes[i].AddComponent<Animation>();
            csm.cutscenes_Texts_Black[i] = Label("BlackText" + i, uic.CutSceneUI_Holder, "Chapter " + (i + 1), false).gameObject;
            csm.cutscenes_Texts_Cam[i] = Label("CamText" + i, uic.CutSceneUI_Holder, "Meanwhile...", false).gameObject;
            csm.cutscenes_Texts_Cam[i].AddComponent<EasyTween>();
        }

        // Weapon buttons
        GameObject pwbmObj = Obj("PlayerWeaponButtonManager", canvas);
        PlayerWeaponButtonManager pwbm = pwbmObj.AddComponent<PlayerWeaponButtonManager>();
        uic.PWBM = pwbm;
        // Host prefabs serve as templates for an ammo slot and an inventory item button.
        GameObject slot = EngineHost.NewPrefab("AmmoSlot");
        slot.AddComponent<Image>().sprite = Blank;
        pwbm.AmmoSlotObject_Prefab = slot;
        GameObject itemButton = EngineHost.NewPrefab("ItemButton");
        itemButton.AddComponent<RectTransform>();
        itemButton.AddComponent<Image>();
        WS_InventoryItem item = itemButton.AddComponent<WS_InventoryItem>();
        item.Item_Icon = Obj("Icon", itemButton).AddComponent<Image>();
        // The button's listener is bound to this prefab's own WS_InventoryItem.
        itemButton.AddComponent<Button>().onClick.AddListener(item.OnItemButtonPressed);
        pwbm.WS_ItemButtonPrefab = itemButton;
        pwbm.WeaponSwitcherButton = Btn("WeaponSwitcher", pwbmObj, null);
        pwbm.WS_MeleeRanged = Obj("WS_MeleeRanged", pwbmObj).AddComponent<RectTransform>();
        // Both open/close buttons pass 0.2 to their WS_OpenClose method.
        pwbm.WS_MR_OC_Button = Btn("OpenMeleeRanged", pwbmObj, () => pwbm.WS_OpenClose_MeleeRanged(0.2f));
        pwbm.WS_MR_ArrowIcon = Obj("MR_Arrow", pwbmObj).AddComponent<RectTransform>();
        pwbm.WS_MR_IC = Obj("MR_Content", pwbm.WS_MeleeRanged.gameObject).AddComponent<WS_InventoryContent>();
        pwbm.WS_MR_SelectionUI = Obj("MR_Selection", pwbm.WS_MeleeRanged.gameObject).AddComponent<RectTransform>();
        pwbm.WS_Throwable = Obj("WS_Throwable", pwbmObj).AddComponent<RectTransform>();
        pwbm.WS_T_OC_Button = Btn("OpenThrowable", pwbmObj, () => pwbm.WS_OpenClose_Throwable(0.2f));
        pwbm.WS_T_ArrowIcon = Obj("T_Arrow", pwbmObj).AddComponent<RectTransform>();
        pwbm.WS_T_IC = Obj("T_Content", pwbm.WS_Throwable.gameObject).AddComponent<WS_InventoryContent>();
        pwbm.WS_T_SelectionUI = Obj("T_Selection", pwbm.WS_Throwable.gameObject).AddComponent<RectTransform>();
        // HH_Attack and MW_Use are wired to the same Player_MeleeAttackStart.
        pwbm.HH_Button = Btn("HH_Attack", pwbmObj, gm.Player_MeleeAttackStart).gameObject;
        pwbm.HH_SpecialAttack = Btn("HH_SpecialAttack", pwbmObj, gm.Player_SpecialAttack).gameObject;
        // The melee, ranged and throwable button holders all start inactive.
        pwbm.MW_ButtonHolder = Obj("MW_Buttons", pwbmObj, false);
        pwbm.MW_UseButton = Btn("MW_Use", pwbm.MW_ButtonHolder, gm.Player_MeleeAttackStart);
        pwbm.RW_ButtonHolder = Obj("RW_Buttons", pwbmObj, false);
        pwbm.RW_AmmoSlotHolder = Obj("RW_AmmoSlots", pwbm.RW_ButtonHolder).AddComponent<AmmoSlotHolder>();
        // The use button is held: down starts using the weapon; the release is the "send" of false.
        pwbm.RW_UseButton = Btn("RW_Use", pwbm.RW_ButtonHolder, () => gm.W_UseRangedWeapon(true));
        pwbm.RW_ReloadButton = Btn("RW_Reload", pwbm.RW_ButtonHolder, gm.W_ReloadWeapon);
        pwbm.RW_AmmoCount = Label("RW_AmmoCount", Obj("RW_AmmoCountBackground", pwbm.RW_ButtonHolder));
        pwbm.TW_ButtonHolder = Obj("TW_Buttons", pwbmObj, false);
        pwbm.TW_AmmoSlotHolder = Obj("TW_AmmoSlots", pwbm.TW_ButtonHolder).AddComponent<AmmoSlotHolder>();
        pwbm.TW_UseButton = Btn("TW_Use", pwbm.TW_ButtonHolder, gm.Player_ThrowWeaponAttackStart);

        // Player
        GameObject player = Obj("Player", null, true, "Player");
        gm.player = player;
        player.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
        player.AddComponent<Rigidbody>().isKinematic = true;
        Audio(player);
        Animator anim = player.AddComponent<Animator>();
        // The throw timings go only on the ThrowAttack state, and Free Movement is played first.
        RangeThrowAttack_StateScript throwState = new RangeThrowAttack_StateScript();
        throwState.startFire = 0.4f;
        throwState.endFire = 0.5f;
        throwState.allowMovementAt = 0.9f;
        anim.AddState("Free Movement", 1f);
        anim.AddState("ThrowAttack", 1f, throwState);
        anim.Play("Free Movement");
        vTopDownController vtdc = player.AddComponent<vTopDownController>();
        vtdc.maxHealth = 100f;
        // The player's death calls LevelFailed_Direct(1). On level 4, LevelCompleteIfPlayerKilled
        // is also set on the GameManager.
        vtdc.onDead.AddListener(() => gm.LevelFailed_Direct(1));
        player.AddComponent<vThirdPersonInput>();
        PlayerScript ps = player.AddComponent<PlayerScript>();
        gm.minimapCam.AddComponent<miniCameraScript>().MiniMapTarget = player.transform;

        ps.Attack_Button = Obj("AttackButton", uic.InGameUI);
        ps.SpecialAttack_Button = Obj("SpecialAttackButton", uic.InGameUI);
        ps.CrouchButton = Obj("CrouchButton", uic.InGameUI);
        ps.switchMelee = Obj("SwitchMeleeButton", uic.InGameUI);
        // FireGun starts inactive. ThrowAttack has no action.
        ps.FireGun_Butt = Btn("FireGun", uic.InGameUI, () => gm.Player_Firing(true), false).gameObject;
        ps.MeleeAttack_Butt = Obj("MeleeAttackButton", uic.InGameUI, false);
        ps.ThrowAttack_Butt = Btn("ThrowAttack", uic.InGameUI, null).gameObject;

        GameObject zone = At(Obj("SpecialAttackZone", player), 0, 1, 0.5f);
        // The zone's trigger box is 1.2 by 2 by 2 and its center sits at (0, 1, 0.5) from the
        // player. Only the zone object moves to layer 2, not the player.
        Box<BoxCollider>(zone, new Vector3(1.2f, 2, 2), true);
        ps.saz = zone.AddComponent<SpecialAttackZoneScript>();
        ps.saz.targetTags = new List<string> { "Enemy" };
        ps.saz.Special_button = pwbm.HH_SpecialAttack.GetComponent<Button>();
        // The action button starts inactive and is wired to the player's DynamicActionButton.
        ps.saz.Action_button = Btn("ActionButton", uic.InGameUI, ps.DynamicActionButton, false);
        ps.saz.Player_parent = player;
        GameObject view = Obj("ViewTrigger", player);
        // The player's view trigger has a radius of 15, three times the 5 of each enemy's vision
        // sphere.
        Sphere(view, 15f);
        view.AddComponent<enemyInSight>().playerscript = ps;

        GameObject blade = Prefab("Blade", 0.2f);
        blade.AddComponent<NinjaBlades>().damage = 50;
        GameObject grenade = Prefab("Grenade", 0.2f);
        // Prefab turns gravity off, so the grenade turns it back on here.
        grenade.GetComponent<Rigidbody>().useGravity = true;
        GenericExplosion explosive = grenade.AddComponent<GenericExplosion>();
        explosive.damage = 60;
        explosive.fuseTime = 1.3f;
        explosive.radius = 3f;
        GameObject projectile = Prefab("Bullet", 0.1f);
        projectile.AddComponent<ProjectilePrefab>().DestroyTime = 3f;

        // Weapons of the new weapon system, by index: fists, sword, pistol, vacuum gun, blaster,
        // shuriken, grenade.
        GameObject hand = At(Obj("RightHand", player), 0.3f, 1f, 0.3f);
        // Fists are the only new-system weapon created active.
        PlayerWeaponObject fists = Weapon("Fists", hand, PlayerWeaponObject.WeaponType.HandToHand, true);
        fists.HasSpecialAttack = true;
        fists.W_MeleeAttackID = 1;
        fists.W_DamageAmount = 20;
        fists.TargetTags = new List<string> { "Enemy", "NPC" };
        // The trigger box is 0.6 deep with its center at z 0.3, so it reaches from the hand to 0.6
        // ahead. The sword's 1.5 deep box centered at 0.5 reaches from -0.25 to 1.25.
        Box<BoxCollider>(fists.gameObject, new Vector3(0.3f, 0.3f, 0.6f), true).center = new Vector3(0, 0, 0.3f);
        PlayerWeaponObject sword = Weapon("Sword", hand, PlayerWeaponObject.WeaponType.MeleeWeapon, false);
        sword.W_DamageAmount = 40;
        sword.W_MeleeAttackID = 2;
        sword.W_Animation_ID = 1;
        sword.TargetTags = new List<string> { "Enemy", "NPC", "Tree" };
        Box<BoxCollider>(sword.gameObject, new Vector3(0.3f, 0.3f, 1.5f), true).center = new Vector3(0, 0, 0.5f);
        PlayerWeaponObject pistol = Weapon("Pistol", hand, PlayerWeaponObject.WeaponType.RangedWeapon, false);
        pistol.W_DamageAmount = 25;
        pistol.W_Animation_ID = 2;
        pistol.RW_AmmoSlotsLimit = 6;
        // Current ammo equals the slot limit, so the pistol starts full. The shuriken (5) and the
        // grenade bag (3) do the same.
        pistol.RW_CurrentAmmo = 6;
        // Only the pistol overrides the "Null" PlayerPref_ID that Weapon sets, and only the pistol
        // turns isPlayerPrefActive on.
        pistol.PlayerPref_ID = "Pistol";
        pistol.isPlayerPrefActive = true;
        pistol.ProjectileSpawnPoint = At(Obj("Muzzle", pistol.gameObject), 0, 0, 0.8f).transform;
        // The pistol shoots along the forward of its own spawn point.
        pistol.ProjectileDirection = pistol.ProjectileSpawnPoint;
        pistol.ProjectilePrefab = projectile;
        PlayerWeaponObject vacuum = SpecialGun("VacuumGun", hand, PlayerWeaponObject.RW_SpecialAttack_Type.EnemyVacuum);
        vacuum.SP_DimDL = true;
        PlayerWeaponObject blaster = SpecialGun("Blaster", hand, PlayerWeaponObject.RW_SpecialAttack_Type.EnemyExplosion);
        blaster.OnEnemyDeathFx = Particle("ExplosionFx");
        PlayerWeaponObject shuriken = Weapon("Shuriken", hand, PlayerWeaponObject.WeaponType.ThrowableWeapon, false);
        shuriken.TW_AmmoSlotsLimit = 5;
        shuriken.TW_CurrentAmmo = 5;
        shuriken.W_ThrowAttackID = 1;
        shuriken.ThrowableDirection = At(Obj("ThrowPoint", player), 0, 1.2f, 0.8f).transform;
        shuriken.ThrowablePrefab = blade;
        PlayerWeaponObject bomb = Weapon("GrenadeBag", hand, PlayerWeaponObject.WeaponType.ThrowableWeapon, false);
        bomb.TW_AmmoSlotsLimit = 3;
        bomb.TW_CurrentAmmo = 3;
        bomb.W_ThrowAttackID = 2;
        // Both throwables share one ThrowPoint transform under the player.
        bomb.ThrowableDirection = shuriken.ThrowableDirection;
        bomb.ThrowablePrefab = grenade;
        // The list order has to follow the index order named above, seven entries from fists at 0
        // to the grenade bag at 6.
        ps.PlayerWeapons = new List<PlayerWeaponObject> { fists, sword, pistol, vacuum, blaster, shuriken, bomb };

        // The older weapon list, bought at the shops.
        PlayerAttackCheck knife = Obj("Knife", hand, false).AddComponent<PlayerAttackCheck>();
        Box<BoxCollider>(knife.gameObject, new Vector3(0.2f, 0.2f, 1.2f), true).center = new Vector3(0, 0, 0.6f);
        knife.damage = 30;
        knife.weaponSprite = new Sprite();
        ps.MeleeWeaponMeshes = new[] { knife };
        // Both older guns start inactive. Only the revolver is marked available, and the throwing
        // stars reuse the shuriken's blade prefab.
        PlayerWeaponScript revolver = OldGun("Revolver", hand);
        revolver.isAvailable = true;
        PlayerWeaponScript stars = OldGun("ThrowingStars", hand);
        stars.projectileWeapon_prefab = blade;
        ps.RangedWeaponMeshes = new[] { revolver };
        ps.ThrowWeaponPrefabs = new[] { stars };

        // Shops: the object names say which list a weapon is bought into.
        GameObject buy = Btn("Buy", uic.InGameUI, gm.UseItem, false).gameObject;
        Text buyText = Label("BuyText", uic.InGameUI);
        GameObject hud = Obj("HealthHUD", uic.InGameUI);
        hud.AddComponent<vHUDController>().healthText = Label("Health", hud, "100");
        // Shop i becomes ItemType i purely by position, so this order must follow the enum. Shops
        // stand at x 30, z 0 to 20 in steps of 5; health gives value 25 and the others give 1.
        string[] shops = { "HealthShop", "LockPickShop", "melee_Shop", "throwable_Shop", "ranged_Shop" };
        float[] costs = { 30, 20, 100, 80, 150 };
        for (int i = 0; i < shops.Length; i++)
        {
            GameObject shop = At(Obj(shops[i]), 30, 0, 5 * i);
            Box<BoxCollider>(shop, new Vector3(2, 2, 2), true);
            Audio(shop);
            vHealthItem hi = shop.AddComponent<vHealthItem>();
            hi.Item_Type = (vHealthItem.ItemType)i;
            hi.value = i == 0 ? 25 : 1;
            hi.item_cost = costs[i];
            hi.hud = hud;
            hi.buyButton = buy;
            hi.buyText = buyText;
            hi.noOfBought = 2;
        }

        // Enemies of each attack type, and a civilian who must not be hurt.
        GameObject blood = Particle("Blood");
        GameObject drop = EngineHost.NewPrefab("AmmoDrop");
        // The arrays are read together by index: entry 0 pairs the AmmoDrop prefab with
        // NumberOfEnemies and the count 1.
        EnemyAI_Alternate brawler = Enemy("Enemy_Brawler", 0, 10, EnemyAI_Alternate.ATTACK_TYPE.HandToHand, blood);
        brawler.instantiateObject = new[] { drop };
        brawler.instantiateAfter = new[] { EnemyAI_Alternate.EnableAfter.NumberOfEnemies };
        brawler.InstantiateAfter_NoKilled = new[] { 1 };
        EnemyAI_Alternate swordsman = Enemy("Enemy_Swordsman", 4, 10, EnemyAI_Alternate.ATTACK_TYPE.MeleeWeapon, blood);
        // The bat starts inactive under the swordsman's right forearm. Its own Box moves it to
        // layer 2.
        HitCheck bat = Obj("Bat", swordsman.rightforearm, false).AddComponent<HitCheck>();
        bat.Attack_Type = HitCheck.AttackType.MeleeWeapon;
        bat.hasWeapon = true;
        bat.Weapon_ReHit_Time = 1f;
        bat.Weapon_Attack_Range = 1.5f;
        bat.MeleeWeapon_Animation = new[] { "SwingA", "SwingB" };
        bat.eai = swordsman;
        bat.HitObjectTags = new List<string> { "Player" };
        bat.damage = 20;
        Box<BoxCollider>(bat.gameObject, new Vector3(0.2f, 0.2f, 1f), true);
        EnemyAI_Alternate gunner = Enemy("Enemy_Gunner", -4, 10, EnemyAI_Alternate.ATTACK_TYPE.RangedWeapon, blood);
        // Enemy sets every agent's speed to 0; only the gunner also gets a stopping distance of 6.
        gunner.GetComponent<NavMeshAgent>().stoppingDistance = 6f;
        WeaponScript gun = Obj("EnemyPistol", gunner.rightforearm, false).AddComponent<WeaponScript>();
        gun.hasWeapon = true;
        gun.damage = 5;
        EnemyAI_Alternate civilian = Enemy("Civilian", 8, 10, EnemyAI_Alternate.ATTACK_TYPE.HandToHand, blood);
        // The NPC tag replaces the Enemy tag that Enemy gave. Fists and sword list NPC among their
        // targets, while the special guns' TriggerTags do not.
        civilian.tag = "NPC";
        civilian.levelFailIfKilled = true;
        civilian.Optimized_AI = EnemyAI_Alternate.OPTIMIZED_AI.NO;
        civilian.incrementEnemiesKilled = false;
        civilian.gameObject.AddComponent<RunCirclesNavMesh>().radius = 2f;
        civilian.EnemyVision.SetActive(false);
        civilian.HealthBarRoot.SetActive(false);
        // Only the brawler has partners, and it alerts them once the player is detected.
        brawler.partners = new[] { swordsman.gameObject, gunner.gameObject };
        brawler.alertPartnersAfter = EnemyAI_Alternate.AlertPartnersAfter.PlayerDetected;
        // The civilian is left out of this loop, so its death adds no lock pick.
        foreach (EnemyAI_Alternate e in new[] { brawler, swordsman, gunner })
        {
            // AddCash re-checks the objectives, so a kill pays in lock picks and the tree pays the cash.
            e.ThisKilled.AddListener(() => gm.AddLockPick(1));
        }

        // Pedestrians walk the nodes that come into the player's view.
        PedestrianManager pm = Obj("PedestrianManager").AddComponent<PedestrianManager>();
        // Two node triggers tagged PedestrianNode stand at x -12 and -25.
        pm.nodes = new[] { At(Obj("Node1", null, true, "PedestrianNode"), -12, 0, 0), At(Obj("Node2", null, true, "PedestrianNode"), -25, 0, 0) };
        foreach (GameObject node in pm.nodes)
        {
            Box<BoxCollider>(node, Vector3.one, true);
        }
        // The pedestrian is an inactive object listed in the manager's pedestrians array.
        GameObject walker = Obj("Pedestrian", null, false, "Pedestrian");
        Sphere(walker, 0.5f);
        walker.AddComponent<NavMeshAgent>().speed = 2f;
        walker.AddComponent<PedestrianBehaviour>();
        pm.pedestrians = new[] { walker };

        // A car behind a lock, the stop where it can be left, and a raft.
        GameObject holder = At(Obj("PlayerVehicles"), -40, 0, 0);
        GameObject car = Obj("Car", holder, true, "PlayerCar");
        // The car's box is solid on layer 0. Its body is kinematic without gravity, and its
        // VehicleController starts disabled.
        Box<BoxCollider>(car, new Vector3(2, 1.5f, 4), false);
        Rigidbody carBody = car.AddComponent<Rigidbody>();
        carBody.isKinematic = true;
        carBody.useGravity = false;
        Audio(car);
        car.AddComponent<EVP.VehicleController>().enabled = false;
        // The car and the raft each have a child named CameraFollowTransform, so Find by that name
        // returns whichever comes first in SceneObjects.
        At(Obj("CameraFollowTransform", car), 0, 2, -4);
        GameObject door = At(Obj("CarDoor", car), 2, 0, 0);
        Box<BoxCollider>(door, new Vector3(1, 2, 2), true);
        Audio(door);
        EnterCar enterCar = door.AddComponent<EnterCar>();
        enterCar.isLocked = true;
        enterCar.isAvailable = true;
        enterCar.PlayerVehicles_Holder = holder;
        enterCar.PlayerVehicleRoot = car;
        // Entering hides the enter button and exiting hides the exit button. The raft below also
        // shows the exit button on entering.
        enterCar.carControllers = new[] { uic.vehicleControls };
        enterCar.disabledObjects_Enter = new[] { uic.EnterCarDoor_UI };
        enterCar.disabledObjects_Exit = new[] { uic.ExitCarDoor_UI };
        GameObject stop = At(Obj("CarStop"), -60, 0, 0);
        Box<BoxCollider>(stop, new Vector3(4, 2, 6), true);
        stop.AddComponent<CarStop>().carDoorButton = uic.ExitCarDoor_UI;

        // The raft stands at z -60, and its dock at (3, 0, -60). The paddles start inactive.
        GameObject raft = At(Obj("Raft"), 0, 0, -60);
        Audio(raft);
        At(Obj("CameraFollowTransform", raft), 0, 2, -4);
        GameObject dock = At(Obj("RaftDock", raft), 3, 0, 0);
        Box<BoxCollider>(dock, new Vector3(2, 2, 2), true);
        EnterRaft enterRaft = dock.AddComponent<EnterRaft>();
        enterRaft.uicontroller = uic;
        enterRaft.gm = gm;
        enterRaft.raftControllers = new[] { Obj("RaftPaddles", raft, false) };
        enterRaft.enabledObjects_Enter = new[] { uic.ExitCarDoor_UI };
        enterRaft.disabledObjects_Enter = new[] { uic.EnterCarDoor_UI };
        enterRaft.disabledObjects_Exit = new[] { uic.ExitCarDoor_UI };

        // A conversation on the way.
        GameObject pointUI = Obj("ConversationUI", canvas);
        pointUI.AddComponent<Image>();
        AutoType autoType = Label("ConversationText", pointUI).gameObject.AddComponent<AutoType>();
        Btn("Next", pointUI, gm.ConversationUpdate);
        Btn("OK", pointUI, gm.ConversationComplete);
        // The conversation trigger is at z -20. Entering it starts AutoType's PlayText coroutine
        // by name, and OK hides the conversation UI.
        GameObject talk = At(Obj("Conversation"), 0, 0, -20);
        Box<BoxCollider>(talk, new Vector3(2, 2, 2), true);
        TriggerActionScript_Old tas = talk.AddComponent<TriggerActionScript_Old>();
        tas.PointUI = pointUI;
        tas.PointText = new[] { "Boss: The docks are crawling with guards.", "Boss: Take the raft across the river.", "Boss: Bring back the ledger." };
        tas.activatorTags = new List<string> { "Player" };
        tas.UpdateSummaryPoint = true;
        tas.SummaryPoint = "Cross the river by raft";
        tas.TriggerEnter_Events.AddListener(() => autoType.StartCoroutine("PlayText"));
        tas.Trigger_ConversationDone_OK.AddListener(() => pointUI.SetActive(false));

        // The world: a crate, water, a blocked area, a tree, a van on the road to clear.
        GameObject crate = At(Obj("D_Crate", null, true, "Crate"), 20, 0, -20);
        Box<BoxCollider>(crate, Vector3.one, false);
        crate.AddComponent<Rigidbody>().useGravity = false;
        // The civilian is included here, so all four characters list the Crate tag.
        foreach (EnemyAI_Alternate e in new[] { brawler, swordsman, gunner, civilian })
        {
            e.OnCollsionHit_Tags = new[] { "Crate" };
        }
        // Water and the blocked area are solid boxes, not triggers, at z -40.
        Box<BoxCollider>(At(Obj("Water", null, true, "Water"), 0, 0, -40), new Vector3(10, 1, 10), false);
        Box<BoxCollider>(At(Obj("Restricted Zone", null, true, "blockedArea"), -30, 0, -40), new Vector3(4, 4, 4), false);
        GameObject tree = At(Obj("Tree", null, true, "Tree"), 20, 0, -30);
        Box<BoxCollider>(tree, new Vector3(1, 4, 1), false);
        Audio(tree);
        ResourceCollectionItem wood = tree.AddComponent<ResourceCollectionItem>();
        wood.ResourceHealth = 80;
        wood.DamageAmount = 40;
        wood.HitAudio = Clip();
        // The tree's completion pays 50 cash through AddCash.
        wood.OnCompletionEvents.AddListener(() => gm.AddCash(50));
        Box<BoxCollider>(At(Obj("Van"), 50, 0, 50), new Vector3(2, 2, 4), false);
        // The remover trigger is a 4 cube at the van's own position, so it encloses the van's 2 by
        // 2 by 4 box.
        Box<BoxCollider>(At(Obj("VanRemover"), 50, 0, 50), new Vector3(4, 4, 4), true).gameObject.AddComponent<DestroyObjectCollision>();
        GameObject env = Obj("Environment");
        env.AddComponent<SingletonEnvironment>();
        GameObject meshes = Obj("DecorMeshes", env);
        // The Rock's MeshRenderer is the only mesh placed under DecorMeshes.
        meshes.AddComponent<DisableAllMeshes>();
        Obj("Rock", meshes).AddComponent<MeshRenderer>();

        // Sound, ads and screenshots.
        AudioSourceManager music = Obj("BGMusic").AddComponent<AudioSourceManager>();
        Audio(music.gameObject);
        music.AType = AudioSourceManager.AudioType.BGMusic;
        // The music clip is 60 seconds long. The random noise list holds two clips of 2 and 3
        // seconds.
        music.BGMusicClip = Clip(60);
        AudioSourceManager noise = Obj("BGNoise").AddComponent<AudioSourceManager>();
        Audio(noise.gameObject);
        noise.AType = AudioSourceManager.AudioType.BGRandomNoise;
        noise.BGRandomNoiseClips = new List<AudioClip> { Clip(2), Clip(3) };
        Obj("CaptureScreen").AddComponent<CaptureScreen>();
    }

    /// <summary>
    /// Projectile prefabs get a trigger sphere on layer 2 and a Rigidbody with gravity off.
    /// </summary>
    static GameObject Prefab(string name, float radius)
    {
        GameObject go = EngineHost.NewPrefab(name);
        Sphere(go, radius);
        go.AddComponent<Rigidbody>().useGravity = false;
        return go;
    }

    static GameObject Particle(string name)
    {
        GameObject go = EngineHost.NewPrefab(name);
        go.AddComponent<ParticleSystem>();
        return go;
    }

    /// <summary>
    /// These are the defaults shared by every new-system weapon; callers change only what differs.
    /// </summary>
    static PlayerWeaponObject Weapon(string name, GameObject hand, PlayerWeaponObject.WeaponType type, bool active)
    {
        GameObject go = Obj(name, hand, active);
        PlayerWeaponObject w = go.AddComponent<PlayerWeaponObject>();
        w.W_Type = type;
        w.W_IsAvailable = true;
        w.W_Icon = Blank;
        w.W_ButtonSprite = Blank;
        w.W_SFx = Clip(0.3f);
        w.W_AudioSource = Audio(go);
        w.W_ShowBlood = true;
        w.PlayerPref_ID = "Null";
        return w;
    }

    /// <summary>
    /// The vacuum gun and the blaster share these values and differ only in the special attack type
    /// and what their callers add.
    /// </summary>
    static PlayerWeaponObject SpecialGun(string name, GameObject hand, PlayerWeaponObject.RW_SpecialAttack_Type type)
    {
        PlayerWeaponObject w = Weapon(name, hand, PlayerWeaponObject.WeaponType.RangedWeapon, false);
        w.isSpecialRangedWeapon = true;
        w.RW_SA_Type = type;
        w.W_DamageAmount = 25;
        w.W_Animation_ID = 3;
        w.RW_AmmoSlotsLimit = 10;
        w.RW_CurrentAmmo = 10;
        w.RW_SA_GetHitSpeed = 0.5f;
        w.RW_SA_DepletionRate = 0.25f;
        w.RW_SA_ReplenishRate = 0.5f;
        w.ProjectileSpawnPoint = At(Obj("Nozzle", w.gameObject), 0, 0, 0.8f).transform;
        GameObject field = At(Obj("Field", w.gameObject), 0, 0, 4);
        // The effect field's trigger is 3 by 3 by 8, centered 4 ahead, so it spans z 0 to 8 from
        // the gun. It starts disabled.
        Box<BoxCollider>(field, new Vector3(3, 3, 8), true).enabled = false;
        RW_SpecialAttackManager sam = field.AddComponent<RW_SpecialAttackManager>();
        sam.SpecialFx_Holder = Obj("Fx", field).transform;
        Obj("Particles", sam.SpecialFx_Holder.gameObject).AddComponent<ParticleSystem>();
        sam.TriggerTags = new List<string> { "Enemy" };
        sam.LoopedAudioSource = Audio(field);
        w.RW_SAM = sam;
        return w;
    }

    static PlayerWeaponScript OldGun(string name, GameObject hand)
    {
        // Both older guns are created inactive, with 6 of 6 rounds and a hidden muzzle flash.
        PlayerWeaponScript w = Obj(name, hand, false).AddComponent<PlayerWeaponScript>();
        Audio(w.gameObject);
        w.enemyTags = new List<string> { "Enemy" };
        w.damage = 50;
        w.fireSound = Clip(0.3f);
        w.maxRounds = 6;
        w.roundLeft = 6;
        w.muzzleFlash = Obj("MuzzleFlash", w.gameObject, false);
        w.fireRaycastOrigin = At(Obj("Origin", w.gameObject), 0, 0, 0.5f).transform;
        w.weaponSprite = new Sprite();
        return w;
    }

    static EnemyAI_Alternate Enemy(string name, float x, float z, EnemyAI_Alternate.ATTACK_TYPE type, GameObject blood)
    {
        // Enemies stand at z 10 and are turned 180° about y, so they face back toward the player
        // at the origin.
        GameObject go = At(Obj(name, null, true, "Enemy"), x, 0, z);
        go.transform.rotation = Quaternion.Euler(0, 180, 0);
        go.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
        go.AddComponent<Rigidbody>().useGravity = false;
        // The agent speed is 0 for every enemy.
        go.AddComponent<NavMeshAgent>().speed = 0f;
        go.AddComponent<Animator>();
        Audio(go);
        go.AddComponent<HealthManager>().health = 100;
        HandToHandCombat h2h = go.AddComponent<HandToHandCombat>();
        h2h.Hand2Hand_AttackRange = 1f;
        go.AddComponent<ThirdPersonCharacter>();
        go.AddComponent<AICharacterControl>();
        go.AddComponent<MeleeWeapons>();
        go.AddComponent<RangedWeapons>();
        EnemyAI_Alternate e = go.AddComponent<EnemyAI_Alternate>();
        e.Current_Attack_Type = type;
        e.getHitAudio = new[] { Clip(0.5f) };
        e.bloodParticle = blood;
        e.bloodSplash_Ground = blood;
        e.ModelRigHips = Obj("Hips", go).transform;
        e.rightforearm = Forearm("RightForearm", go, e, 0.3f);
        e.leftforearm = Forearm("LeftForearm", go, e, -0.3f);
        // The vision sphere is a radius 5 trigger. The civilian's is switched off later.
        e.EnemyVision = Obj("EnemyVision", go);
        Sphere(e.EnemyVision, 5f);
        e.EnemyVision.AddComponent<PlayerDetected>();
        e.HealthBarRoot = At(Obj("HealthBar", go), 0, 2.2f, 0);
        Obj("Bar", e.HealthBarRoot).AddComponent<EnemyHealthBarScript>();
        GameObject radar = Obj("radarSprite", go);
        radar.AddComponent<SpriteRenderer>();
        // The partners list starts empty; only the brawler's is replaced.
        e.partners = new GameObject[0];
        return e;
    }

    static GameObject Forearm(string name, GameObject enemy, EnemyAI_Alternate e, float x)
    {
        // The forearms sit at x ±0.3, height 1.2 and 0.5 forward. Their trigger boxes start
        // disabled, and each HitCheck does 10 damage to objects tagged Player.
        GameObject arm = At(Obj(name, enemy), x, 1.2f, 0.5f);
        Box<BoxCollider>(arm, new Vector3(0.2f, 0.2f, 0.6f), true).enabled = false;
        HitCheck hc = arm.AddComponent<HitCheck>();
        hc.Attack_Type = HitCheck.AttackType.Hand2Hand;
        hc.eai = e;
        hc.HitObjectTags = new List<string> { "Player" };
        hc.damage = 10;
        return arm;
    }
}
