/*
 * Checks the home screen's buttons and the settings kept between starts by driving the game
 * through GameTest. Start begins a session, optionally with values in the same KEY=value form that
 * the play tests look for among saved keys. Run sends text commands such as taps, keys, screen
 * sizes and quit, and returns what was printed, and Screen is read for what is shown after a start
 * or restart. Restart, after a quit, begins a new session, which is how the volume test reads its
 * setting back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The jobs of the home screen and the ones that outlast a start.</summary>
public class HomeTests : GameTest
{
    [Fact]
    public void PlayShowsAnInterstitialAndLoadsGamePlay()
    {
        Start();
        string printed = Run("tap Play");
        Assert.Contains("Ads (stand-in): an interstitial would show here", printed);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StoreOpensAndBackOrEscapeReturnsHome()
    {
        Start();
        Assert.Contains("[StoreScene]", Run("tap Store"));
        Assert.Contains("[HomeScreen]", Run("tap Back"));
        Run("tap Store");
        Assert.Contains("[HomeScreen]", Run("key escape"));
    }

    [Fact]
    public void ShareFromHomeAndFromTheLosePanel()
    {
        Start();
        Assert.Contains("Share (stand-in)", Run("tap Share"));
        LoseRun();
        Assert.Contains("Share (stand-in)", Run("tap Share"));
    }

    [Fact]
    public void RateAndMoreAppsOpenTheirAddresses()
    {
        Start();
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=", Run("tap MoreApps"));
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", Run("tap Rate"));
    }

    [Fact]
    public void SoundButtonIsKeptAcrossStarts()
    {
        Start();
        Assert.Contains("Volume [volumeOff]", Run("tap Volume"));
        Assert.Equal(0, AudioListener.volume);
        Run("quit");
        Restart();
        // The zero volume must still hold after the restart, before any tap.
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("Volume [volumeOff]", Screen);
        Assert.Contains("Volume [volumeOn]", Run("tap Volume"));
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void CoinBalanceOnHomeStoreAndGame()
    {
        Start("COIN=37");
        Assert.Contains("CoinText: 37", Screen);
        Assert.Contains("CoinText: 37", Run("tap Store"));
        Assert.Contains("CoinText: 37", Run("tap Back", "tap Play"));
    }

    [Fact]
    public void TutorialOnTheFirstGameOnly()
    {
        Start();
        Assert.Contains("TutorialText", Run("tap Play"));
        Assert.DoesNotContain("TutorialText", Run("tap Back"));
        Assert.Contains("TutorialText", Run("tap Tutorial"));
        Run("tap Back", "tap Pause", "tap Home");
        // The tutorial shown on the first Play does not appear in a later game, though the
        // Tutorial button can still bring it up.
        Assert.DoesNotContain("TutorialText", Run("tap Play", "tap NewGame"));
    }

    [Fact]
    public void BackgroundFollowsTheScreenShape()
    {
        Start();
        Assert.Contains("background: BG916", Screen);
        // 768 by 1024 is a 3:4 shape and gives BG34; 720 by 1280 is 9:16 and gives back BG916.
        Assert.Contains("background: BG34", Run("screen 768 1024"));
        Assert.Contains("background: BG916", Run("screen 720 1280"));
    }
}
