// The game's scenes in build order, built from the project's classes as the Inspector would wire
// them. Art and sound are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DAShooter;
using DungeonArchitect;
using DungeonArchitect.Builders.Grid;
using EternalCrypt;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// Mission1 and Mission2 get the same builder with last false, so they are built alike; only
    /// Mission3 is built with last true.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Logo", Logo);
        Engine.AddScene("MenuLevel", Menu);
        Engine.AddScene("Mission1", () => Mission(false));
        Engine.AddScene("Mission2", () => Mission(false));
        Engine.AddScene("Mission3", () => Mission(true));
        Engine.AddScene("RandomMap", RandomMap);
        Engine.AddScene("FinalLevel", Final);
    }

    /// <summary>
    /// The parent is set before SetActive. An object made with active false hides every child later
    /// put under it, because those children are then not active in the hierarchy that Host's Find
    /// and Show check.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Moves the object to (x, y, z) and returns it for chaining after Obj, so
    /// Obj("EnemyZone").At(60) stands at (60, 0, 0).
    /// </summary>
    static GameObject At(this GameObject g, float x, float y = 0, float z = 0)
    {
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Each text gets its own child object, so this name is what Show prints before the text.
    /// </summary>
    static TextMeshProUGUI Tmp(string name, GameObject parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// With no sprite name the Image keeps a null sprite; fill defaults to full, and bars that
    /// start empty pass 0.
    /// </summary>
    static Image Img(string name, GameObject parent, float fill = 1f, string sprite = null)
    {
        var image = Obj(name, parent).AddComponent<Image>();
        image.fillAmount = fill;
        image.sprite = sprite == null ? null : Sprite(sprite);
        return image;
    }

    /// <summary>
    /// A null group leaves the toggle independent of every other toggle.
    /// </summary>
    static Toggle Toggle(string name, GameObject parent, ToggleGroup group = null)
    {
        var toggle = Obj(name, parent).AddComponent<Toggle>();
        toggle.group = group;
        return toggle;
    }

    // A set of radio toggles: its controller, on an object that also holds their ToggleGroup.
    static (T controller, ToggleGroup group) Radio<T>(string name, GameObject parent) where T : MonoBehaviour, new()
    {
        // The group is returned so the caller can pass it to each Toggle, since the toggles are
        // created elsewhere and not under this object.
        var g = Obj(name, parent);
        return (g.AddComponent<T>(), g.AddComponent<ToggleGroup>());
    }

    /// <summary>
    /// The press action goes to the PressHandler's OnPress event. The button object is returned so
    /// callers can add more components to it.
    /// </summary>
    static GameObject Button(string name, GameObject parent, UnityAction onPress)
    {
        var g = Obj(name, parent);
        g.AddComponent<PressHandler>().OnPress.AddListener(onPress);
        return g;
    }

    static Sprite Sprite(string name) => new Sprite { name = name };
    static Texture2D Texture(string name, int width, int height) => new Texture2D(width, height) { name = name };
    static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

    // A private [SerializeField] field, set as the Inspector sets it.
    static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Adds the IdnetGui object with blank textures of fixed sizes and an empty skin and font.
    /// Menu, Mission and RandomMap call this; Logo and Final do not.
    /// </summary>
    static void Overlay()
    {
        var gui = Obj("IdnetGui").AddComponent<IdnetGui>();
        gui.BluePixel = Texture("BluePixel", 1, 1);
        gui.GreenPixel = Texture("GreenPixel", 1, 1);
        gui.GreyPixel = Texture("GreyPixel", 1, 1);
        gui.CloseButtonTexture = Texture("CloseButton", 25, 25);
        gui.CompanyLogo = Texture("CompanyLogo", 60, 24);
        gui.LeftArrow = Texture("LeftArrow", 20, 20);
        gui.RightArrow = Texture("RightArrow", 20, 20);
        gui.LoadingImage = Texture("LoadingImage", 60, 60);
        gui.Font = new Font { name = "Font" };
        gui.Skin = ScriptableObject.CreateInstance<GUISkin>();
    }

    /// <summary>
    /// Every scene but Logo calls this, so each one gets its own DataBase and RuntimeDataBase
    /// objects.
    /// </summary>
    static void DataBases()
    {
        Obj("DataBase").AddComponent<MainDataBase>();
        Obj("RuntimeDataBase").AddComponent<RuntimeDataBase>();
    }

    // The first scene holds Check, which keeps itself for the whole run.
    static void Logo()
    {
        // The logo is an Image named Logo, with a sprite of the same name, that carries LogoScene.
        Img("Logo", null, 1f, "Logo").gameObject.AddComponent<LogoScene>();
        Obj("Check").AddComponent<Check>();
    }

    static void Menu()
    {
        Overlay();
        DataBases();
        Obj("LevelDataBase").AddComponent<LoadLevelDataBase>();
        var click = Obj("Clocksound");
        click.AddComponent<AudioSource>();
        click.AddComponent<Clocksound>().ClickClip = Clip("Click", 0.2f);
        var music = Obj("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<SoundManager>().ListOfTracks = new List<AudioClip> { Clip("Track1", 30), Clip("Track2", 40), Clip("Track3", 50) };
        var greeting = Tmp("Greeting", null);
        greeting.gameObject.AddComponent<AutoLogin>().Text = greeting;
        var blacklisted = Obj("BlacklistedPanel", null, false);
        Tmp("BlacklistedText", blacklisted, "This site may not host the game");
        Obj("SiteLock").AddComponent<Blaclisted>().Panel = blacklisted;

        // These panels start inactive, so Show lists none of them and Find cannot reach their
        // buttons until something activates them; GUICamera alone starts active.
        var mainMenu = Obj("MainMenu", null, false);
        var saves = Obj("Saves", null, false);
        var guiCamera = Obj("GUICamera");
        var missions = Obj("MissionsChoseCamera", null, false);
        var settings = Obj("SettingsPanel", null, false);
        var randomMap = Obj("RandomMapPanel", null, false);
        var loading = Obj("LoadingPanel", null, false);

        // SaveSystem is given both the Saves panel and the main menu. OnlineBtn is the text object
        // inside the online button, not the button itself.
        var saveSystem = Obj("SaveSystem").AddComponent<SaveSystem>();
        saveSystem.Saves = saves;
        saveSystem.MainMenu = mainMenu;
        Button("LocalSaveBtn", saves, saveSystem.LocalSaveButtonPress);
        saveSystem.OnlineBtn = Tmp("OnlineSaveText", Button("OnlineSaveBtn", saves, saveSystem.OnlineSaveButtonPress));

        var events = mainMenu.AddComponent<MainMenuButtonsEvents>();
        var startEvents = mainMenu.AddComponent<MainManeStartButtonEvents>();
        startEvents.MainMenuPanel = mainMenu;
        startEvents.GUICamera = guiCamera;
        startEvents.MissionsChoseCamera = missions;
        var startGame = mainMenu.AddComponent<StartGame>();
        startGame.Loading = loading;
        events.LoadingPanel = loading;
        // Every main-menu button made here is a Button that also carries PlaySoundOnButtonPress.
        GameObject MenuButton(string name, UnityAction onPress)
        {
            var b = Button(name, mainMenu, onPress);
            b.AddComponent<PlaySoundOnButtonPress>();
            return b;
        }
        events.LoginBtn = MenuButton("LoginBtn", events.Login);
        MenuButton("RegisterBtn", events.Regitr);
        MenuButton("AchievementsBtn", events.OpenAchivementsPanel);
        MenuButton("LeaderboardBtn", events.OpenLeaderboardPanel);
        MenuButton("StartBtn", startEvents.StartButtonPress);
        MenuButton("PlayBtn", events.StartGame);
        // Counting the registered scenes from Logo as 0, index 2 is Mission1;
        // LoadingPanel.LoadedLevel below is set to the same 2.
        MenuButton("NewGameBtn", () => startGame.LoadLevel(2));
        MenuButton("ExitBtn", startEvents.PressQuitButton);
        // QuitBtn, SettingsBtn and RandomMapBtn get no PressHandler, so any response to a press
        // comes from the component added to them.
        Obj("QuitBtn", mainMenu).AddComponent<ExitGame>();
        Obj("SettingsBtn", mainMenu).AddComponent<ShowPanel>().Panel = new[] { settings };
        Obj("RandomMapBtn", mainMenu).AddComponent<ShowPanel>().Panel = new[] { randomMap };
        // Each balance puts ShowBalance and its TextMeshPro count on one object, so the count text
        // appears under GoldText or CrystalText.
        foreach (var (name, type) in new[] { ("GoldText", MoneyType.Gold), ("CrystalText", MoneyType.Crystal) })
        {
            var balance = Obj(name, mainMenu).AddComponent<ShowBalance>();
            balance.MoneyType = type;
            balance.CountText = balance.gameObject.AddComponent<TextMeshProUGUI>();
        }
        var fullScreen = Img("FullScreenBtn", mainMenu).gameObject.AddComponent<FullScreen>();
        fullScreen.On = Sprite("FullScreenOn");
        fullScreen.Off = Sprite("FullScreenOff");

        var loadingPanel = loading.AddComponent<LoadingPanel>();
        loadingPanel.LoadedLevel = 2;
        // The loading bar starts empty, and the spinner starts full with a Spinner sprite.
        loadingPanel.Bar = Img("LoadingBar", loading, 0f);
        loadingPanel.RotatedImage = Img("LoadingSpinner", loading, 1f, "Spinner");

        // Both quality objects share the same two toggles and differ only in qa; the toggles have
        // no group, so nothing here keeps them exclusive.
        var fast = Toggle("FastToggle", settings);
        var good = Toggle("GoodToggle", settings);
        foreach (var (name, quality) in new[] { ("FastBtn", Quality.Fast), ("GoodBtn", Quality.Good) })
        {
            var selection = Obj(name, settings).AddComponent<GraphicsSettingSelection>();
            selection.qa = quality;
            selection.Fast = fast;
            selection.Good = good;
        }
        Button("SettingsCloseBtn", settings, () => settings.SetActive(false));

        // Four radio sets hold 3 difficulty, 5 size, 3 weather and 2 terrain toggles. Each set
        // shares the ToggleGroup on its controller's object, while the toggles themselves are
        // siblings under randomMap.
        var (difficulty, difficultyGroup) = Radio<DiffToogleController>("DifficultyToggles", randomMap);
        difficulty.EasyT = Toggle("EasyToggle", randomMap, difficultyGroup);
        difficulty.NormalT = Toggle("NormalToggle", randomMap, difficultyGroup);
        difficulty.HardT = Toggle("HardToggle", randomMap, difficultyGroup);
        var (size, sizeGroup) = Radio<DungeonLevelToogleController>("SizeToggles", randomMap);
        size.Level1T = Toggle("Size1Toggle", randomMap, sizeGroup);
        size.Level2T = Toggle("Size2Toggle", randomMap, sizeGroup);
        size.Level3T = Toggle("Size3Toggle", randomMap, sizeGroup);
        size.Level4T = Toggle("Size4Toggle", randomMap, sizeGroup);
        size.Level5T = Toggle("Size5Toggle", randomMap, sizeGroup);
        var (weather, weatherGroup) = Radio<WeatherToogleController>("WeatherToggles", randomMap);
        weather.StandartT = Toggle("ClearToggle", randomMap, weatherGroup);
        weather.RainT = Toggle("RainToggle", randomMap, weatherGroup);
        weather.SnowT = Toggle("SnowToggle", randomMap, weatherGroup);
        var (terrain, terrainGroup) = Radio<TerrainToogleController>("TerrainToggles", randomMap);
        terrain.StandartT = Toggle("NormalTerrainToggle", randomMap, terrainGroup);
        terrain.WinterT = Toggle("WinterToggle", randomMap, terrainGroup);
        var generate = randomMap.AddComponent<GeneratePAnelEvents>();
        // The waiting panel is an inactive child of the random-map panel, with its text under it.
        generate.WaitingPanel = Obj("WaitingPanel", randomMap, false);
        Tmp("WaitingText", generate.WaitingPanel, "Generating the dungeon...");
        Button("GenerateBtn", randomMap, generate.PressGenerateButton);
        Button("RandomMapCloseBtn", randomMap, () => randomMap.SetActive(false));

        var list = Obj("MissionsList", missions).AddComponent<LoadLevelManager>();
        list.LevelbuttonsList = new List<GameObject>();
        // Builds Mission1Btn to Mission3Btn in order, each with a text, a lock image and a start
        // object. LevelbuttonsList keeps that order, with index 0 for Mission1.
        for (int i = 1; i <= 3; i++)
        {
            var missionButton = Obj("Mission" + i + "Btn", missions);
            var logic = missionButton.AddComponent<LoadLevelLogic>();
            logic.LevelText = Tmp("Mission" + i + "Text", missionButton);
            logic.LockImage = Img("Mission" + i + "Lock", missionButton, 1f, "Lock").gameObject;
            logic.StartBtn = Obj("Mission" + i + "Start", missionButton);
            logic.StartBtn.AddComponent<LoadLevelButtonEvents>();
            list.LevelbuttonsList.Add(missionButton);
        }
        Button("BackBtn", missions, startEvents.BackButtonPress);
    }

    // The player (MainPlayer, with the main camera and eight weapons) and the HUD's GameManager.
    static (FPSPlayer player, GameObject camera, GameObject hud) Rig()
    {
        // The root's MainPlayer tag is what Host's walk, leave and die use to find the player. The
        // root and PlayerCollider each carry a Collider, and the child is tagged Player, matching
        // GameTags.Player.
        var root = Obj("MainPlayer");
        root.tag = "MainPlayer";
        root.AddComponent<Collider>();
        var player = root.AddComponent<FPSPlayer>();
        var body = Obj("PlayerCollider", root);
        body.tag = "Player";
        body.AddComponent<Collider>();
        var camera = Obj("MainCamera", root);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var weapons = Obj("Weapons", camera).AddComponent<PlayerWeapons>();
        // Eight weapons are numbered 1 to 8, with damage of 10 plus 5 per index: Weapon0 is number
        // 1 with 10, and Weapon7 is number 8 with 45.
        weapons.weaponOrder = Enumerable.Range(0, 8).Select(i =>
        {
            var weapon = Obj("Weapon" + i, weapons.gameObject).AddComponent<WeaponBehavior>();
            weapon.weaponNumber = i + 1;
            weapon.damage = 10 + 5 * i;
            return weapon.gameObject;
        }).ToArray();
        camera.AddComponent<CameraControl>().weaponObj = weapons.gameObject;

        var hud = Obj("GameManager");
        hud.AddComponent<AudioSource>();
        var manager = hud.AddComponent<GameManager>();
        // FPSPlayerComponent is private, so it is set by reflection, and the string has to match
        // the field name exactly.
        SetField(manager, "FPSPlayerComponent", player);
        manager.CenterizedText = Tmp("ActionText", hud);
        // The action text starts hidden, while the other HUD texts start active and empty.
        manager.CenterizedText.gameObject.SetActive(false);
        manager.LevelText = Tmp("LevelText", hud);
        manager.MoneyCountText = Tmp("MoneyText", hud);
        manager.CrysalsCountText = Tmp("CrystalsText", hud);
        manager.DamageText = Tmp("DamageText", hud);
        manager.HealthBottleCountText = Tmp("BottlesText", hud);
        manager.MaximumHealthBottleCountText = Tmp("MaxBottlesText", hud);
        manager.ExpBar = Img("ExpBar", hud, 0f);
        manager.HealthBottleClip = Clip("HealthBottle", 1);
        // The bonus icons live in one ScriptableObject instance, with one sprite per bonus kind.
        var icons = ScriptableObject.CreateInstance<UIBonusPanelIconsScriptableObject>();
        icons.BonusDamageImage = Sprite("DamageIcon");
        icons.BonusMaxHealthBottlesImage = Sprite("MaxBottlesIcon");
        icons.BonusHealthBottleImage = Sprite("BottleIcon");
        icons.BonusMaxHpImage = Sprite("MaxHPIcon");
        icons.BonusCrystalsImage = Sprite("CrystalsIcon");
        icons.BonusLevelImage = Sprite("LevelIcon");
        icons.BonusExpImage = Sprite("ExpIcon");
        manager.UiBonusPanelIcons = icons;
        // The bonus panel, like the pause, game-over and end panels below, starts inactive under
        // the HUD.
        manager.BonusPanel = Obj("BonusPanel", hud, false);
        manager.BonusIconImage = Img("BonusIcon", manager.BonusPanel);
        manager.BonusCountText = Tmp("BonusCountText", manager.BonusPanel);
        manager.BonusMainText = Tmp("BonusText", manager.BonusPanel);

        manager.PausePanel = Obj("PausePanel", hud, false);
        var pause = manager.PausePanel.AddComponent<PauseMenuResume>();
        Button("ResumeBtn", manager.PausePanel, pause.ResumebtnPress);
        Button("RestartBtn", manager.PausePanel, pause.Restart);
        Button("MenuBtn", manager.PausePanel, pause.Menu);

        // GameOverPanel starts inactive, so Host's die has to find it by name over all objects
        // rather than with Find.
        var gameOver = Obj("GameOverPanel", hud, false);
        var gameOverEvents = gameOver.AddComponent<GameOverEvents>();
        Button("GameOverRestartBtn", gameOver, gameOverEvents.Restart);
        Button("GameOverMenuBtn", gameOver, gameOverEvents.Menu);

        // Five animation frames, Bottle0 to Bottle4.
        Img("BottleIcon", hud).gameObject.AddComponent<HealthBottleAnimation>().BottleAnimationImages =
            Enumerable.Range(0, 5).Select(i => Sprite("Bottle" + i)).ToList();
        // LockHint holds a legacy Text beside LockCursor, so Show lists it by its text.
        var hint = Obj("LockHint", hud);
        hint.AddComponent<Text>();
        hint.AddComponent<LockCursor>();
        return (player, camera, hud);
    }

    static void Pickup(string name, PickUpBonusEventType type, int count, float x)
    {
        // Pickups stand at (x, 1, 10) with a Collider, so Show prints their position: x = 10 gives
        // "at 10.00 1.00 10.00".
        var g = Obj(name).At(x, 1, 10);
        g.AddComponent<Collider>();
        var pickup = g.AddComponent<PickUpBonusEvent>();
        pickup.PickUpBonusEventType = type;
        pickup.Count = count;
        g.AddComponent<ShakingPickUpItem>();
    }

    // Next leads on from the first missions; Final ends the last one.
    static void Mission(bool last)
    {
        Overlay();
        DataBases();
        var (player, _, hud) = Rig();
        // Six pickups, one per bonus type, stand every 5 units from x = 10 to x = 35, before the
        // enemy zone at 60.
        Pickup("CrystalPickup", PickUpBonusEventType.Crystals, 2, 10);
        Pickup("MaxHPPickup", PickUpBonusEventType.MaxHP, 20, 15);
        Pickup("MaxBottlePickup", PickUpBonusEventType.MaxBottleCount, 1, 20);
        Pickup("BottlePickup", PickUpBonusEventType.HealthBottle, 1, 25);
        Pickup("DamagePickup", PickUpBonusEventType.BonusDamage, 5, 30);
        Pickup("ExpPickup", PickUpBonusEventType.BonusExp, 30, 35);

        var zone = Obj("EnemyZone").At(60);
        // The zone's box spans 20 by 10 by 20 around (60, 0, 0).
        zone.AddComponent<BoxCollider>().size = new Vector3(20, 10, 20);
        zone.AddComponent<SpawningEnemiesZones>();
        for (int i = 1; i <= 2; i++)
        {
            // Enemy1 and Enemy2 stand at x = 62 and x = 64, each tagged Flesh with 60 hit points.
            var enemy = Obj("Enemy" + i).At(60 + 2 * i);
            enemy.tag = "Flesh";
            enemy.layer = LayerMask.NameToLayer("NPCs");
            enemy.AddComponent<Collider>();
            enemy.AddComponent<CharacterDamage>().hitPoints = 60;
            enemy.AddComponent<AI>();
            // Each HP bar sits 2 units above its enemy and carries a Canvas, so disabling that
            // Canvas hides the bar and its fill from Show.
            var bar = Obj("Enemy" + i + "HPBar", enemy).At(60 + 2 * i, 2);
            bar.AddComponent<Canvas>();
            bar.AddComponent<EnemyHPBarLookAtCamera>().FlipHpImage = Img("Enemy" + i + "HPFill", bar);
        }

        var endPanel = Obj("EndPanel", hud, false);
        var completed = endPanel.AddComponent<LevelCompletedEvents>();
        // Only the last mission offers FinalBtn for GameCompleted; the others offer NextBtn for
        // NextLevelLoading.
        if (last) Button("FinalBtn", endPanel, completed.GameCompleted);
        else Button("NextBtn", endPanel, completed.NextLevelLoading);
        Button("EndMenuBtn", endPanel, completed.MainMenu);
        Obj("EndBoardBtn", endPanel).AddComponent<BoardInGame>();
        // The level exit is at x = 100, past the enemies, and LevelComplete is given the end panel
        // and the player.
        var exit = Obj("LevelEnd").At(100);
        exit.AddComponent<Collider>();
        var levelComplete = exit.AddComponent<LevelComplete>();
        levelComplete.EndGamePanel = endPanel;
        levelComplete.Player = player;

        // GameManager.Manager is read when the button is pressed, not while the scene is built, so
        // it only has to be set by then.
        Button("BonusWeaponBtn", hud, () => GameManager.Manager.AddWeapon(5)).AddComponent<BonusWeapon>();
    }

    static void RandomMap()
    {
        Overlay();
        DataBases();
        var (_, camera, hud) = Rig();
        // The rain and snow filters start disabled on the camera and are handed to
        // RuntimeController below.
        var rain = camera.AddComponent<CameraFilterPack_Atmosphere_Rain_Pro>();
        rain.enabled = false;
        var snow = camera.AddComponent<CameraFilterPack_3D_Snow>();
        snow.enabled = false;
        Pickup("ExpPickup", PickUpBonusEventType.BonusExp, 30, 10);
        Pickup("CrystalPickup", PickUpBonusEventType.Crystals, 1, 15);

        // Here the waiting panel starts active at the root, unlike the inactive one in the menu.
        var waiting = Obj("WaitingPanel");
        Tmp("WaitingText", waiting, "Generating the dungeon...");
        var navMesh = Obj("NavMesh", null, false);
        var npcs = Obj("NPCs");
        // Prefabs is inactive, so the NPC templates under it are not active in the hierarchy: Show
        // skips them and Find cannot reach them.
        var prefabs = Obj("Prefabs", null, false);
        // Each difficulty gets a one-element array holding a single template, tagged Flesh, with
        // AI and CharacterDamage.
        GameObject[] Npc(string name)
        {
            var npc = Obj(name, prefabs);
            npc.tag = "Flesh";
            npc.AddComponent<AI>();
            npc.AddComponent<CharacterDamage>();
            return new[] { npc };
        }

        var dungeonObject = Obj("Dungeon");
        // GridDungeonConfig must be on the same object as Dungeon, because Dungeon.Config fetches
        // it with GetComponent.
        var config = dungeonObject.AddComponent<GridDungeonConfig>();
        var dungeon = dungeonObject.AddComponent<Dungeon>();
        var spawner = dungeonObject.AddComponent<RuntimeNPCSpawner>();
        spawner.parentObject = npcs;
        spawner.npcTemplatesEasy = Npc("EasyNPC");
        spawner.npcTemplatesNormal = Npc("NormalNPC");
        spawner.npcTemplatesHard = Npc("HardNPC");
        var controller = dungeonObject.AddComponent<RuntimeController>();
        controller.dungeon = dungeon;
        controller.GridConfig = config;
        controller.WaitingPanel = waiting;
        controller.NavMeshObj = navMesh;
        controller.RainComponent = rain;
        controller.SnowComponent = snow;
        controller.MaterialReplacerConfig = dungeonObject.AddComponent<MaterialReplacer>();

        // The end panel starts inactive under the HUD, its texts start empty, and RuntimeManager
        // is given the panel below.
        var endPanel = Obj("EndPanel", hud, false);
        var panel = endPanel.AddComponent<RuntimeEndLevelPanel>();
        panel.TotalTimeText = Tmp("TimeText", endPanel);
        panel.ExperienceText = Tmp("ExperienceText", endPanel);
        panel.KilledTextText = Tmp("KillsText", endPanel);
        panel.TotalScoreText = Tmp("ScoreText", endPanel);
        panel.RewardsCoinsText = Tmp("CoinsRewardText", endPanel);
        panel.RewardsCrystalsText = Tmp("CrystalsRewardText", endPanel);
        Obj("PostScoreBtn", endPanel).AddComponent<PostScore>();
        Obj("EndBoardBtn", endPanel).AddComponent<BoardInGame>();
        Button("EndMenuBtn", endPanel, panel.MainMenuButtonPress);
        Obj("RuntimeManager").AddComponent<RuntimeManager>().EndPanel = endPanel;
        // This exit at x = 100 carries RuntimeLevelCompleted rather than LevelComplete.
        var exit = Obj("LevelEnd").At(100);
        exit.AddComponent<Collider>();
        exit.AddComponent<RuntimeLevelCompleted>();
    }

    static void Final()
    {
        // The final scene has no overlay and no player rig, only the databases and the finish
        // screen with its new-game button.
        DataBases();
        var finish = Obj("FinishScreen").AddComponent<FinishGameEvents>();
        Tmp("FinishText", finish.gameObject, "You have finished the game!");
        Button("NewGameBtn", finish.gameObject, finish.NewGamePressButton);
    }
}
