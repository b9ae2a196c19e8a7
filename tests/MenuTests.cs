/*
 * Launches the menu scene and checks what it restores from saved preferences: unlocked level
 * buttons from LevelComp, sound from sound, and normal time. Clicks and Escape presses then drive
 * the panels, level loading, store pages and the quit dialogue through the same command runner.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void OpeningTheMenuOpensSavedLevelsRestoresSoundAndTime()
    {
        // Progress 4 opens levels 2 to 4 and locks 5. Sound 0 mutes and shows the off button. A
        // frozen timeScale is set back to 1.
        PlayerPrefs.SetInt("LevelComp", 4);
        PlayerPrefs.SetInt("sound", 0);
        Time.timeScale = 0;
        Start.Launch();

        Assert.Equal(1, Time.timeScale);
        foreach (int n in new[] { 2, 3, 4 })
        {
            Assert.True(Find("Level" + n).activeSelf);
            Assert.False(Find("Level" + n + "Lock").activeSelf);
        }
        Assert.False(Find("Level5").activeSelf);
        Assert.True(Find("Level5Lock").activeSelf);
        Assert.True(Find("soundOffM").activeSelf);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void SoundChoiceIsSavedAndRestoredAndAMissingChoiceMeansOn()
    {
        // With no saved choice, sound is on. Each read below uses the opposite default, so the
        // result proves the value was saved and not defaulted.
        Start.Launch();
        Assert.True(Find("soundOnM").activeSelf);
        Assert.Equal(1, AudioListener.volume);

        Run("click soundOnM");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
        Start.Launch();
        Assert.True(Find("soundOffM").activeSelf);
        Assert.False(Find("soundOnM").activeSelf);

        Run("click soundOffM");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("sound", 0));
    }

    [Fact]
    public void EscapeClosesTheTopmostPanelElseTogglesQuit()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Start.Launch();
        // The first Escape closes levels and leaves help, and the second closes help. Only with
        // both closed does Escape toggle the quit dialogue. By then three one-shot sounds have
        // played.
        Run("click play", "click help", "key Escape");
        Assert.Equal("help True, levels False", Get<Animator>("Canvas").ToString());
        Assert.Equal("pitch 1, 3 one-shots played", Get<AudioSource>("Menu").ToString());
        Run("key Escape");
        Assert.Equal("help False, levels False", Get<Animator>("Canvas").ToString());
        Run("key Escape");
        Assert.Contains("quit True", Get<Animator>("Canvas").ToString());
        Run("key Escape");
        Assert.Contains("quit False", Get<Animator>("Canvas").ToString());
        // No closes the dialogue without quitting. Only Yes raises Application.quitting.
        Run("key Escape", "click No");
        Assert.Contains("quit False", Get<Animator>("Canvas").ToString());
        Assert.False(quit);
        Run("click Yes");
        Assert.True(quit);
    }

    [Fact]
    public void AnOpenLevelButtonSavesItsLevelAndLoadsTheLevelScene()
    {
        PlayerPrefs.SetInt("LevelComp", 2);
        Start.Launch();
        // With progress 2 the Level3 button is hidden, so the click reaches nothing and scene 0
        // stays. Level2 saves LoadLevel 2 and loads scene 1.
        Run("click Level3");
        Assert.Contains("Level3 is not on screen.", output.ToString());
        Assert.Equal(0, Application.loadedLevel);

        Run("click Level2");
        Assert.Equal(2, PlayerPrefs.GetInt("LoadLevel", 0));
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Find("Stops2").activeSelf);
    }

    [Fact]
    public void MoreAndTryThisOpenTheStorePages()
    {
        Start.Launch();
        // Both buttons open store pages, which the runner prints to the console.
        Run("click more", "click TryThis");
        Assert.Contains("[opens https://play.google.com/store/apps/developer?id=Sample+Studio]", output.ToString());
        Assert.Contains("[opens https://play.google.com/store/apps/details?id=com.example.vehicles.trans.big.truck]", output.ToString());
    }

    [Fact]
    public void TheMenuShowsOneInterstitialOnceLoaded()
    {
        Start.Launch();
        // One second after launch, exactly one interstitial is shown for the menu's unit.
        Run("wait 1");
        Assert.Equal(1, Count("shows an interstitial for YOUR_INTERSTITIAL_AD_UNIT_ID"));
    }
}
