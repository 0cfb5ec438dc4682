using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Each ad call is recorded as a string, so these checks prove a call was made but not how
    /// often or in what order.
    /// </summary>
    static bool Requested(string ad) => ConsoliAds.Instance.calls.Contains(ad);

    [Fact]
    public void MainMenuOpensWithBannerQualityAndUnlockedLevels()
    {
        // With two levels unlocked, Level2 must be enabled and Level3 disabled.
        Play.Start(0, () => PlayerPrefs.SetInt("LevelsUnlocked", 2));
        Play.Run(1.5f);
        Assert.True(Requested("banner 7"));
        // The active quality's button is the disabled one, and with no saved Graphics value that
        // is HighQ.
        Assert.False(Play.Get<Button>("HighQ").interactable);
        Assert.True(Play.Get<Button>("Level2").interactable);
        Assert.False(Play.Get<Button>("Level3").interactable);
        Assert.True(Play.Shown("Play") && Play.Shown("Settings"));
        Assert.False(Play.Shown("FadePanel"));
    }

    [Fact]
    public void AfterALevelTheMenuOpensOnLevelSelectOrOnTheMenu()
    {
        Play.Start(0, () => MainMenuController.isGPtoLS = true);
        // 12.5 seconds covers the menu's switch to the requested panel.
        Play.Run(12.5f);
        Assert.True(Play.Shown("LSPanel"));
        // The flag is consumed, so a later menu load opens normally.
        Assert.False(MainMenuController.isGPtoLS);

        Play.Start(0, () => MainMenuController.isGPtoMM = true);
        Play.Run(12.5f);
        Assert.True(Play.Shown("MMPanel") && Play.Shown("Play"));
        Assert.True(Requested("interstitial 0"));
    }

    [Fact]
    public void PlayGoesToLevelSelectAndBackReturnsToTheMenu()
    {
        Play.Start(0);
        Play.Run(1);
        Play.Press("Play");
        Play.Run(4);
        Assert.True(Play.Shown("LSPanel"));
        Assert.False(Play.Shown("MMPanel"));
        Assert.True(Requested("interstitial 1"));
        Play.Press("Back");
        Play.Run(1.5f);
        Assert.True(Play.Shown("MMPanel"));
        Assert.False(Play.Shown("LSPanel"));
        Assert.True(Requested("interstitial 0"));
    }

    [Fact]
    public void ChoosingALevelShowsLoadingHidesTheBannerAndLoadsIt()
    {
        Play.Start(0, () => MainMenuController.isGPtoLS = true);
        Play.Run(12.5f);
        Play.Press("Level1");
        Play.Run(1.2f);
        Assert.True(Play.Shown("Loading") && Play.Shown("hints"));
        Assert.True(Requested("hide banner"));
        Play.Run(1.5f);
        // After 1.2 + 1.5 seconds the chosen level is loaded and stored as currentLevel.
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, MainMenuController.currentLevel);
        Assert.True(Play.Shown("Player"));
    }

    [Fact]
    public void SettingsTogglesAndQualityIsSaved()
    {
        Play.Start(0);
        Play.Run(1);
        Play.Press("Settings");
        Assert.True(Play.Shown("SettingsPanel"));
        Play.Press("LowQ");
        Assert.Equal(0, PlayerPrefs.GetInt("Graphics"));
        Assert.False(Play.Get<Button>("LowQ").interactable);
        Assert.True(Play.Get<Button>("HighQ").interactable);
        Play.Press("Settings");
        Play.Run(1.1f);
        Assert.False(Play.Shown("SettingsPanel"));

        // A fresh start with Graphics 0 must enable HighQ, which shows the choice is read back
        // from prefs.
        Play.Start(0, () => PlayerPrefs.SetInt("Graphics", 0));
        Assert.True(Play.Get<Button>("HighQ").interactable);
    }

    [Fact]
    public void LinksOpenTheirUrls()
    {
        Play.Start(0);
        Play.Run(1);
        Play.Press("More");
        Play.Press("Rate");
        Play.Press("PrivacyPolicy");
        Assert.True(Play.Logged("Open URL: https://play.google.com/store/apps/dev?id=0000000000000000000"));
        Assert.True(Play.Logged("Open URL: https://play.google.com/store/apps/details?id=com.example.game"));
        Assert.True(Play.Logged("Open URL: http://studio.example/privacy.html"));
    }

    [Fact]
    public void RateUsPromptShowsOnTheSecondLevelAndRatingStopsIt()
    {
        Play.Start(0, () =>
        {
            PlayerPrefs.SetInt("LevelsUnlocked", 2);
            MainMenuController.isGPtoLS = true;
        });
        Play.Run(12.5f);
        // With LevelsUnlocked at 2, the first return to level select already shows the prompt.
        Assert.True(Play.Shown("RateUsPanel"));
        Play.Press("RateUs");
        Play.Run(1.1f);
        Assert.False(Play.Shown("RateUsRoot"));
        Assert.True(Play.Logged("Open URL: https://play.google.com/store/apps/dev?id=YOUR_STORE_ID"));
        // Rating stores false under isShowRateUs, so the later RateUsPanelEvent shows nothing.
        Assert.False(PlayerPrefsX.GetBool("isShowRateUs", true));
        SC_Manager.SC_Instance.RateUsPanelEvent();
        Assert.False(Play.Shown("RateUsRoot"));
    }

    [Fact]
    public void RateUsCounterShowsEveryFourthTimeAndNotNowCloses()
    {
        Play.Start(0, () => PlayerPrefs.SetInt("LevelsUnlocked", 3));
        // Calls 1 to 3 only count played levels; the fourth resets the count to 0 and shows the
        // prompt.
        for (int i = 1; i <= 3; i++)
        {
            SC_Manager.SC_Instance.RateUsPanelEvent();
            Assert.Equal(i, PlayerPrefs.GetInt("PlayedLevelsCount"));
            Assert.False(Play.Shown("RateUsRoot"));
        }
        SC_Manager.SC_Instance.RateUsPanelEvent();
        Assert.Equal(0, PlayerPrefs.GetInt("PlayedLevelsCount"));
        Assert.True(Play.Shown("RateUsPanel"));
        Play.Press("NotNow");
        Play.Run(1.1f);
        Assert.False(Play.Shown("RateUsRoot"));
        // NotNow leaves isShowRateUs unset, so the prompt can return.
        Assert.True(PlayerPrefsX.GetBool("isShowRateUs", true));
    }

    [Fact]
    public void EscapePausesWithTheExitPromptNoResumesYesQuits()
    {
        Play.Start(0);
        EngineHost.PressKey(KeyCode.Escape);
        Play.Run(0.1f);
        // Escape pauses at once; the exit interstitial is checked after 1.1 more seconds with
        // timeScale still 0.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.Shown("ExitPanel"));
        Play.Run(1.1f);
        Assert.True(Requested("interstitial 6"));
        Play.Press("No");
        Play.Run(1.1f);
        Assert.False(Play.Shown("ExitRoot"));
        Assert.Equal(1f, Time.timeScale);

        EngineHost.PressKey(KeyCode.Escape);
        Play.Run(0.1f);
        Play.Press("Yes");
        // Yes requests quit while the game is still paused.
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void PlayerPrefsXBoolsReadTheirDefaultOnlyWhenUnset()
    {
        Play.Start(0);
        Assert.True(PlayerPrefsX.GetBool("flag", true));
        Assert.False(PlayerPrefsX.GetBool("flag"));
        // Once the key is set, the default is ignored: a stored 2 reads as false.
        PlayerPrefs.SetInt("flag", 2);
        Assert.False(PlayerPrefsX.GetBool("flag", true));
        PlayerPrefsX.SetBool("flag", true);
        Assert.True(PlayerPrefsX.GetBool("flag", false));
    }
}
