using System.IO;
using Invector;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    // What the fog is while a camera draws, seen after the camera's other scripts.
    class FogWhileDrawing : MonoBehaviour
    {
        public bool fog = true;

        void OnPreRender()
        {
            fog = RenderSettings.fog;
        }
    }

    static void KillAllEnemies()
    {
        foreach (string e in new[] { "Enemy_Brawler", "Enemy_Swordsman", "Enemy_Gunner" })
        {
            Play.Send(e, "CallGetHitFromAnimator");
        }
    }

    [Fact]
    public void IntroShowsTheTitleThenFadesIntoTheTutorial()
    {
        Play.Start(1);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.Shown("LevelTitle"));
        Assert.False(Play.Shown("CutSceneUI"));
        Play.Run(5.2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Play.Shown("TutorialPanel"));
        Assert.True(Play.Get<Camera>("PlayerCamera").enabled);
        Play.Run(1.1f);
        Assert.False(Play.Shown("LevelTitle") || Play.Shown("FadePanel"));
    }

    [Fact]
    public void CutscenesPlayInTurnWithTheirTextsThenTheLevel()
    {
        Play.Start(2);
        Play.Run(5.2f);
        Assert.True(Play.Shown("CutSceneUI") && Play.Shown("CutScene0"));
        Assert.Equal(1f, Time.timeScale);
        Play.Run(1.1f);
        Assert.True(Play.Shown("CamText0"));
        Play.Run(6);
        Assert.True(Play.Shown("BlackText0"));
        Play.Run(2);
        Assert.True(Play.Shown("CutScene1") && !Play.Shown("CutScene0"));
        Play.Run(9);
        Assert.False(Play.Shown("CutSceneUI") || Play.Shown("CutScene1"));
        Assert.True(Play.Shown("TutorialPanel"));
        Assert.True(Play.Get<Camera>("PlayerCamera").enabled);
    }

    [Fact]
    public void SkippingTheCutscenesEndsThem()
    {
        Play.Start(3);
        Play.Run(5.2f);
        Assert.True(Play.Shown("CutScene0"));
        Assert.False(Play.Get<AudioListener>("PlayerCamera").enabled);
        Play.Press("SkipCutscene");
        Play.Run(4.2f);
        Assert.False(Play.Shown("CutScene0") || Play.Shown("CutSceneUI"));
        Assert.True(Play.Get<AudioListener>("PlayerCamera").enabled);
        Assert.True(Play.Shown("TutorialPanel"));

        Play.Start(2);
        Play.Run(11.2f);
        Play.Press("SkipCutscene");
        Play.Run(10);
        Assert.False(Play.Shown("CutScene0") || Play.Shown("CutScene1") || Play.Shown("CutSceneUI") || Play.Shown("FadePanel"));
        Assert.True(Play.Shown("TutorialPanel"));
    }

    [Fact]
    public void PauseStopsTimeHidesControlsAndResumeBringsThemBack()
    {
        Play.Level();
        Play.Press("Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.Shown("PausePanel"));
        Assert.False(Play.Shown("Controls") || Play.Shown("MinimapCamera"));
        Assert.True(Play.Get<vThirdPersonInput>("Player").lockInput);
        Play.Press("Resume");
        Play.Run(1.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Shown("PausePanel"));
        Assert.True(Play.Shown("Controls") && Play.Shown("MinimapCamera"));
        Assert.False(Play.Get<vThirdPersonInput>("Player").lockInput);
    }

    [Fact]
    public void KillingAllEnemiesCompletesTheLevelAndUnlocksTheNext()
    {
        Play.Level();
        KillAllEnemies();
        Play.Run(1.1f);
        Assert.True(Play.Shown("LevelCompletePanel"));
        Assert.Equal(0f, Play.Player.timeScale);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
        Play.Run(2);
        Assert.True(Play.Shown("LevelCompletePanel"));
        Play.Press("NextLevel");
        Play.Run(2.1f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(MainMenuController.isGPtoLS);
    }

    [Fact]
    public void LevelUnlockOnlyRaisesALowerCountBelowTheLast()
    {
        Play.Level(1, () => PlayerPrefs.SetInt("LevelsUnlocked", 5));
        Play.GM.uicontroller.LevelComplete();
        Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));

        Play.Level(10, () => PlayerPrefs.SetInt("LevelsUnlocked", 10));
        Play.GM.uicontroller.LevelComplete();
        Assert.Equal(10, PlayerPrefs.GetInt("LevelsUnlocked"));
        Play.Press("NextLevel");
        Play.Run(2.1f);
        Assert.True(MainMenuController.isGPtoMM);
    }

    [Fact]
    public void PlayerDeathFailsTheLevelAndRestartReloadsIt()
    {
        Play.Level();
        Play.Player.CustomDamage(150);
        Play.Run(1.1f);
        Assert.True(Play.Shown("LevelFailedPanel"));
        Assert.False(Play.Shown("InGameUI"));
        Play.Press("Restart");
        Play.Run(0.1f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Play.Shown("LevelTitle"));
    }

    [Fact]
    public void KillingTheProtectedNpcFailsTheLevel()
    {
        Play.Level();
        Play.Enemy("Civilian").GetHit(10);
        Play.Run(1.1f);
        Assert.False(Play.Shown("LevelFailedPanel"));
        Play.Enemy("Civilian").GetHit(90);
        Play.Run(1.1f);
        Assert.True(Play.Shown("LevelFailedPanel"));
        Play.Press("MainMenu");
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(MainMenuController.isGPtoMM);
    }

    [Fact]
    public void PlayerDeathCompletesALevelFlaggedSo()
    {
        Play.Level(4);
        Play.Player.CustomDamage(150);
        Play.Run(1.1f);
        Assert.True(Play.Shown("LevelCompletePanel"));
        Assert.False(Play.Shown("LevelFailedPanel"));
    }

    [Fact]
    public void ObjectivesCompleteOnlyOnTheExactCount()
    {
        Play.Level();
        Play.GM.enemiesDefeated = 3;
        Play.GM.EnemyKilled();
        Play.Run(1.1f);
        Assert.Equal("4 / 3", Play.Text("Kills"));
        Assert.False(Play.Shown("LevelCompletePanel"));
    }

    [Fact]
    public void CashAndLockPicksShowOnTheHudAndCashIsSaved()
    {
        Play.Level();
        Play.GM.AddCash(50);
        Assert.Equal("550$", Play.Text("Cash"));
        Assert.Equal(550f, PlayerPrefs.GetFloat("CashEarned"));
        Play.GM.RemoveCash(100);
        Assert.Equal("450$", Play.Text("Cash"));
        Play.GM.AddLockPick(2);
        Play.GM.RemoveLockPick(1);
        Assert.Equal("1", Play.Text("LockPicks"));
    }

    [Fact]
    public void CashAndLockPickLimitsAreCheckedBeforeTheChange()
    {
        Play.Level();
        Play.GM.cashEarned = 990;
        Play.GM.AddCash(50);
        Play.GM.AddCash(50);
        Assert.Equal(1040f, Play.GM.cashEarned);
        Play.GM.cashEarned = 30;
        Play.GM.RemoveCash(50);
        Play.GM.RemoveCash(50);
        Assert.Equal(-20f, Play.GM.cashEarned);
        Play.GM.lockpickCount = 99;
        Play.GM.AddLockPick(5);
        Play.GM.AddLockPick(5);
        Assert.Equal(104, Play.GM.lockpickCount);
        Play.GM.lockpickCount = 0;
        Play.GM.RemoveLockPick(1);
        Assert.Equal(0, Play.GM.lockpickCount);
    }

    [Fact]
    public void BuyingHealthAtAShopHealsAndCharges()
    {
        Play.Level();
        Play.Player.CustomDamage(30);
        Play.MoveTo("Player", "HealthShop");
        Assert.True(Play.Shown("Buy"));
        Assert.Equal("30$", Play.Text("BuyText"));
        Play.Press("Buy");
        Assert.Equal(95f, Play.Player.currentHealth);
        Assert.Equal("95", Play.Text("Health"));
        Assert.Equal("470$", Play.Text("Cash"));
        Assert.False(Play.Shown("Buy"));
        Play.Run(1.1f);
        Assert.True(Play.Get<Collider>("HealthShop").enabled);
        Play.MoveTo("Player", Vector3.zero);
        Assert.Null(Play.GM.currentItem);
    }

    [Fact]
    public void ShopsSellLockPicksAndWeaponsAndRefillOwnedOnesAtHalfPrice()
    {
        Play.Level();
        Play.MoveTo("Player", "LockPickShop");
        Play.Press("Buy");
        Assert.Equal(1, Play.GM.lockpickCount);
        Play.MoveTo("Player", "melee_Shop");
        Play.Press("Buy");
        Assert.True(Play.PS.MeleeWeaponMeshes[0].isAvailable);
        Play.MoveTo("Player", "throwable_Shop");
        Play.Press("Buy");
        Assert.True(Play.PS.ThrowWeaponPrefabs[0].isAvailable);
        Assert.Equal(500f - 20 - 100 - 80, Play.GM.cashEarned);
        Play.PS.ThrowWeaponPrefabs[0].roundLeft = 1;
        Play.Run(1.1f);
        Play.Press("Buy");
        Assert.Equal(500f - 20 - 100 - 80 - 40, Play.GM.cashEarned);
        Assert.Equal(6, Play.PS.ThrowWeaponPrefabs[0].roundLeft);
    }

    [Fact]
    public void ConversationTypesItsLinesAndOkFiresItsEvents()
    {
        Play.Level();
        Play.MoveTo("Player", "Conversation");
        Play.Run(2);
        Assert.Equal("Boss: The docks are crawling with guards.", Play.Text("ConversationText"));
        Assert.False(Play.Shown("MinimapCamera"));
        Play.Press("Next");
        Play.Run(0.3f);
        Assert.StartsWith("Boss: T", Play.Text("ConversationText"));
        Assert.NotEqual("Boss: Take the raft across the river.", Play.Text("ConversationText"));
        Play.Run(2);
        Assert.Equal("Boss: Take the raft across the river.", Play.Text("ConversationText"));
        Play.Press("Next");
        Assert.False(Play.Shown("Next"));
        Play.Press("OK");
        Assert.False(Play.Shown("ConversationUI"));
        Assert.True(Play.Shown("SummaryPoint"));
        Assert.Equal("Cross the river by raft", Play.Text("SummaryText"));
        Assert.True(Play.Shown("MinimapCamera"));
    }

    [Fact]
    public void BackgroundSoundsPlay()
    {
        Play.Level();
        AudioSource music = Play.Get<AudioSource>("BGMusic");
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal(Play.Get<AudioSourceManager>("BGMusic").BGMusicClip, music.clip);
        AudioSource noise = Play.Get<AudioSource>("BGNoise");
        Assert.Contains(noise.clip, Play.Get<AudioSourceManager>("BGNoise").BGRandomNoiseClips);
        // The noise ends, a silence follows, then the next noise.
        bool silence = false;
        for (int i = 0; i < 1200 && !(silence && noise.isPlaying); i++)
        {
            silence |= !noise.isPlaying;
            EngineHost.RunFrames(1);
        }
        Assert.True(silence && noise.isPlaying);
    }

    [Fact]
    public void ScreenshotsAreNumberedAndTheNumberCarriesOnAfterARestart()
    {
        Play.Level();
        EngineHost.PressKey(KeyCode.K);
        Play.Run(0.1f);
        Assert.True(Play.Logged("Screenshot saved: Screenshot1.png"));
        Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(Play.Prefs), "Screenshot1.png")));
        EngineHost.PrefsPath = Play.Prefs;
        EngineHost.LoadScene(1);
        Play.Run(0.1f);
        EngineHost.PressKey(KeyCode.K);
        Play.Run(0.1f);
        Assert.True(Play.Logged("Screenshot saved: Screenshot2.png"));
    }

    [Fact]
    public void SceneHelpersHideMeshesClearTheVanKeepOneEnvironmentAndTurnFogOffForTheCamera()
    {
        Play.Level();
        Assert.False(Play.Get<Renderer>("Rock").enabled);
        Assert.DoesNotContain(EngineHost.SceneObjects, g => g && g.name == "Van");
        FogWhileDrawing seen = Play.Obj("PlayerCamera").AddComponent<FogWhileDrawing>();
        Play.Run(0.1f);
        Assert.False(seen.fog);
        Assert.True(RenderSettings.fog);
        EngineHost.LoadScene(1);
        Play.Run(0.1f);
        Assert.Single(EngineHost.SceneObjects, g => g && g.name == "Environment");
    }

    [Fact]
    public void DirectionalLightDimsAndComesBackAndThunderFlickers()
    {
        Play.Level();
        Play.GM.DimDirectionalLight();
        Play.Run(1.2f);
        Assert.Equal(0f, Play.GM.MainDirectionalLight.intensity);
        Play.GM.DimDirectionalLight();
        Play.Run(1.2f);
        Assert.Equal(1f, Play.GM.MainDirectionalLight.intensity);
        Play.Send("GameManager", "Thunder");
        Play.Run(5.05f);
        Assert.Equal(Color.white, RenderSettings.ambientLight);
        Play.Run(0.3f);
        Assert.Equal(Color.grey, RenderSettings.ambientLight);
    }

    [Fact]
    public void MovementLockPauseAndWalkReachTheController()
    {
        Play.Level();
        Play.GM.LockUnlockPlayerMovement(true);
        Assert.True(Play.Player.LockMovement);
        Play.GM.PauseGame(0);
        Assert.True(Play.Player.lockInput);
        Play.Press("Walk");
        Assert.True(Play.Player.isWalkOnly);
    }

    [Fact]
    public void RewardedAdPaysOnlyWhenWatched()
    {
        Play.Level();
        Play.Press("WatchAd");
        Play.Run(1.1f);
        Assert.Equal("500$", Play.Text("Cash"));
        RewardedAdManager.isAdAvailable = true;
        Play.Press("WatchAd");
        Play.Run(1.1f);
        Assert.Equal("550$", Play.Text("Cash"));
        Assert.False(RewardedAdManager.isAdAvailable);
    }
}
