/*
 * Plays the missions through scripted commands (walking into or out of named objects, keys,
 * clicks, hits, deaths and waits) and then checks the HUD, the player's FPSPlayer, the static Data
 * values and PlayerPrefs. The tests cover the HUD, pick-ups, health bottles, pausing, weapons, the
 * enemy zone and health bars, floating pick-ups, the level exit and unlock progress, cursor lock,
 * game over and achievements. Host.Start(prefs) is called partway through some tests, before the
 * checks that saved values come back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MissionTests : Play
{
    static FPSPlayer Player => Find("MainPlayer").GetComponent<FPSPlayer>();
    /// <summary>
    /// Gives null when the image has no sprite.
    /// </summary>
    static string Sprite(string name) => Find(name).GetComponent<Image>().sprite?.name;

    [Fact]
    public void HudShowsTheSaveTheTimerAndTheExperienceBar()
    {
        // These PlayerPrefs are written before the mission loads, so the HUD reads them when the
        // mission starts.
        foreach (var (key, value) in new[] { ("TotalMoney", 40), ("TotalCrystal", 3), ("PlayerLevel", 2), ("Expirience", 50), ("HealthBottleCount", 1), ("MaximumHealthBottleCount", 4), ("BaseDamage", 2) })
            PlayerPrefs.SetInt(key, value);
        Load("Mission1");
        // The damage label is a weapon figure plus BaseDamage: 45 + 2 here, and 35 + 0 after the
        // switch to Weapon5 in the weapon test.
        Assert.Equal(new[] { "40", "3", "2", "1", "4", "45 + 2" },
            new[] { "MoneyText", "CrystalsText", "LevelText", "BottlesText", "MaxBottlesText", "DamageText" }.Select(Text));
        Assert.Equal(0.5f, Find("ExpBar").GetComponent<Image>().fillAmount);
        float timer = GameManager.Manager.Timer;
        Run("wait 1");
        // The timer grows by the waited second, checked to 2 decimal places.
        Assert.Equal(timer + 1, GameManager.Manager.Timer, 2);
    }

    [Fact]
    public void PickUpsPromptApplyTheirBonusWithAPopupAndHideThePrompt()
    {
        Load("Mission1");
        // Each entry holds the pick-up, the popup text and count, a reader for the affected value
        // and that value after the pick-up. From a fresh load, max HP goes from 100 to 120 and
        // both bottle counts go from 2 to 3.
        var bonuses = new (string pickup, string text, string count, System.Func<float> value, float expected)[]
        {
            ("CrystalPickup", "Crystals", "+2", () => Data.CrystalCount, 2),
            ("MaxHPPickup", "Bonus Max HP", "+20", () => Player.maximumHitPoints, 120),
            ("MaxBottlePickup", "Max. Health Bottles Count", "+1", () => Data.MaximumHealthBottleCount, 3),
            ("BottlePickup", "Health Bottle", "+1", () => Data.HealthBottleCount, 3),
            ("DamagePickup", "Bonus Damage", "+5", () => Data.BaseDamage, 5),
            ("ExpPickup", "Bonus EXP", "+30", () => Data.Expirience, 30),
        };
        foreach (var bonus in bonuses)
        {
            Run("walk " + bonus.pickup);
            Assert.True(Active("ActionText"));
            Assert.StartsWith("Press <color=#00DFFFFF>F</color> to pick up", Text("ActionText"));
            Run("key F");
            Assert.Equal(bonus.expected, bonus.value());
            Assert.Equal((bonus.text, bonus.count), (Text("BonusText"), Text("BonusCountText")));
            Assert.True(Active("BonusPanel"));
            Assert.False(Active("ActionText"));
            Assert.False(Active(bonus.pickup));
        }
        // The bonus popup is gone within 3.1 seconds.
        Run("wait 3.1");
        Assert.False(Active("BonusPanel"));

        Load("Mission1");
        // Walking on leaves the last pick-up: F applies only the one the player stands at.
        Run("walk CrystalPickup", "walk DamagePickup", "key F");
        Assert.Equal((0, 5), (Data.CrystalCount, Data.BaseDamage));
        // Leaving the pick-up hides the prompt, and F then applies nothing.
        Run("walk CrystalPickup", "leave CrystalPickup");
        Assert.False(Active("ActionText"));
        Run("key F");
        Assert.Equal(0, Data.CrystalCount);
    }

    [Fact]
    public void KeyGUsesAHealthBottle()
    {
        Load("Mission1");
        Player.hitPoints = 40;
        Run("key G");
        // With 40 hit points, one bottle gives 90 (50 restored), and the bottle count drops from 2
        // to 1.
        Assert.Equal((90f, 1), (Player.hitPoints, Data.HealthBottleCount));
        Assert.Contains("PlayOneShot HealthBottle", log.ToString());
    }

    [Fact]
    public void PauseResumeRestartAndMenu()
    {
        Load("Mission1");
        Run("key P");
        Assert.True(Active("PausePanel") && Cursor.visible);
        Run("click ResumeBtn");
        Assert.False(Active("PausePanel") || Cursor.visible);
        Run("key Escape");
        Assert.True(Active("PausePanel"));
        // The manager is kept from before the restart to show that the reloaded scene brings a new
        // instance.
        var manager = GameManager.Manager;
        Run("click RestartBtn");
        Assert.Equal("Mission1", Scene);
        Assert.False(Active("PausePanel"));
        Assert.NotSame(manager, GameManager.Manager);
        Run("key P", "click MenuBtn");
        Assert.Equal("MenuLevel", Scene);
    }

    [Fact]
    public void SavedWeaponIsSelectedAndLoggedInPlayersGetTheBonusWeapon()
    {
        Load("Mission1");
        // Listing Weapon0 to Weapon7 and keeping the active ones shows that exactly one weapon
        // object is out.
        Assert.Equal(new[] { "Weapon7" }, Enumerable.Range(0, 8).Select(i => "Weapon" + i).Where(Active));
        Assert.True(Find("Weapon7").GetComponent<WeaponBehavior>().haveWeapon);
        Assert.False(Active("BonusWeaponBtn"));

        Account("ann@x", "Ann");
        Load("Mission1");
        // The bonus weapon is Weapon5, and its index is also stored in Data.WeaponIndex.
        Run("click BonusWeaponBtn", "");
        Assert.Equal(new[] { "Weapon5" }, Enumerable.Range(0, 8).Select(i => "Weapon" + i).Where(Active));
        Assert.Equal(5, Data.WeaponIndex);
        Assert.Equal("35 + 0", Text("DamageText"));
    }

    [Fact]
    public void BottleIconAnimatesWhileBottlesAreLeft()
    {
        Load("Mission1");
        var seen = new List<string>();
        // The result of Run is prefixed to the name, so the lookup finds BottleIcon only when the
        // wait returns empty text. The frames Bottle0 to Bottle4 come one per 0.6 seconds.
        for (int i = 0; i < 5; i++) seen.Add(Sprite(Run("wait 0.6") + "BottleIcon"));
        Assert.Equal(new[] { "Bottle0", "Bottle1", "Bottle2", "Bottle3", "Bottle4" }, seen);
        // With no bottles left, the icon stays on Bottle0 for 3.1 seconds and for 1.3 seconds
        // more.
        Data.HealthBottleCount = 0;
        Run("wait 3.1");
        Assert.Equal("Bottle0", Sprite("BottleIcon"));
        Run("wait 1.3");
        Assert.Equal("Bottle0", Sprite("BottleIcon"));
    }

    [Fact]
    public void EnemyZoneWakesItsEnemiesOnEntry()
    {
        Load("Mission1");
        Assert.False(Active("Enemy1") || Active("Enemy2"));
        Run("walk EnemyZone");
        Assert.True(Active("Enemy1") && Active("Enemy2"));
        Run("leave EnemyZone");
        Assert.False(Active("Enemy1") || Active("Enemy2"));

        // The box is the collider's, wherever its centre and scale put it.
        SceneManager.LoadScene("Mission1");
        Run("");
        var zone = Find("EnemyZone");
        // The box centre lands at x = 30 + 0.5 × 60 = 60, where the freshly loaded player is
        // expected to be outside it, so no enemy wakes.
        zone.transform.position = new Vector3(30, 0, 0);
        zone.transform.localScale = new Vector3(0.5f, 1, 1);
        zone.GetComponent<BoxCollider>().center = new Vector3(60, 0, 0);
        Run("");
        Assert.False(Active("Enemy1") || Active("Enemy2"));
    }

    [Fact]
    public void EnemyHealthBarShowsNearTheCamera()
    {
        Load("Mission1");
        Run("walk EnemyZone", "hit Enemy1 30");
        // A hit of 30 leaves 30 hp and a fill of 0.5, so Enemy1 starts with 60.
        Assert.Contains("Enemy1: at 62.00 0.00 0.00, hp 30\n  Enemy1HPFill: image  fill 0.5\n", Run("show"));
        // Farther than 6 units from the camera, still in the zone, the bar is not drawn.
        Find("MainPlayer").transform.position = new Vector3(52, 0, 0);
        // At x = 52 the player is 10 units from the enemy at x = 62. The empty command lets the
        // bar update before show reads the screen.
        var screen = Run("", "show");
        Assert.Contains("Enemy1: at", screen);
        Assert.DoesNotContain("Enemy1HPFill", screen);
    }

    [Fact]
    public void PickUpsFloatUpAndDown()
    {
        Load("Mission1");
        // Three samples taken half a second apart must all differ, while x and z stay at 10 and y
        // stays between 0.00 and 4.99.
        var lines = Enumerable.Range(0, 3).Select(i => Run("wait 0.5", "show").Split('\n').First(l => l.Contains("CrystalPickup:"))).ToList();
        Assert.Equal(3, lines.Distinct().Count());
        Assert.All(lines, l => Assert.Matches(@"CrystalPickup: at 10\.00 [0-4]\.\d\d 10\.00$", l));
    }

    [Fact]
    public void LevelExitShowsTheEndPanelUnlocksTheNextMissionSavesAndMovesOn()
    {
        Load("Mission1");
        // The crystal picked up before the exit is carried into Mission2, where the count reads 2.
        Run("walk CrystalPickup", "key F", "walk LevelEnd");
        Assert.True(Active("EndPanel") && Player.restarting && Cursor.visible);
        Assert.False(Active("FinalBtn"));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockLevelCount"));
        Run("click NextBtn", "");
        Assert.Equal(("Mission2", 2), (Scene, Data.CrystalCount));
        Run("walk LevelEnd");
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockLevelCount"));
        Run("click EndMenuBtn");
        Assert.Equal("MenuLevel", Scene);

        // After Host.Start with the same prefs, Mission3 still reads the saved crystal count of 2.
        Host.Start(prefs);
        Load("Mission3");
        Assert.Equal(2, Data.CrystalCount);
        Run("walk LevelEnd");
        Assert.False(Active("NextBtn"));
        // With 4 unlocked and three mission buttons, the last one is current.
        Run("click EndMenuBtn", "click LocalSaveBtn", "click StartBtn", "");
        Assert.True(Active("Mission3Start"));
        // Opening the missions list with four unlocked must not log any exception.
        Assert.DoesNotContain("Exception", log.ToString());
        Load("Mission3");
        Run("walk LevelEnd", "click FinalBtn");
        Assert.Equal("FinalLevel", Scene);
    }

    [Fact]
    public void KeyLLocksAndUnlocksTheCursor()
    {
        Load("Mission1");
        Assert.Equal("L - lock mouse cursor", Text("LockHint"));
        // The empty command after each key lets the hint and cursor state be read once the toggle
        // has taken effect.
        Run("key L", "");
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.Equal("L - to unlock mouse cursor", Text("LockHint"));
        Run("key L", "");
        Assert.True(Cursor.visible);
        Assert.Equal("L - lock mouse cursor", Text("LockHint"));
    }

    [Fact]
    public void GameOverRestartsOrGoesToTheMenu()
    {
        Load("Mission2");
        Run("die");
        Assert.True(Active("GameOverPanel") && Cursor.visible);
        // While Check.OpenPanel is true, the restart click is ignored and the panel stays. Once it
        // is false, the mission reloads.
        Check.OpenPanel = true;
        Run("click GameOverRestartBtn");
        Assert.True(Active("GameOverPanel"));
        Check.OpenPanel = false;
        Run("click GameOverRestartBtn");
        Assert.Equal("Mission2", Scene);
        Assert.False(Active("GameOverPanel"));
        Run("die", "click GameOverMenuBtn");
        Assert.Equal("MenuLevel", Scene);
    }

    [Fact]
    public void AchievementsUnlockFromTheStatsAndStayBetweenRuns()
    {
        Load("Mission1");
        // 10 kills and 5 crystals unlock achievements 1 and 7 but not 2, and they are written to
        // PlayerPrefs by the next command. After Host.Start, the matching Data flags come back
        // from those prefs.
        Data.TotalKillCount = 10;
        Data.CrystalCount = 5;
        Run("");
        Assert.Equal((1, 1, 0), (PlayerPrefs.GetInt("Achiv1"), PlayerPrefs.GetInt("Achiv7"), PlayerPrefs.GetInt("Achiv2")));

        Host.Start(prefs);
        Load("Mission1");
        Assert.True(Data.bAchiv1 && Data.bAchiv7);
        Assert.False(Data.bAchiv2);
    }
}
