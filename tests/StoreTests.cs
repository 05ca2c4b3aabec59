/*
 * Walks the store through taps, checking coin text, lock labels, the cover marking the chosen
 * character, and the ball sprite in GamePlay.
 */
using Xunit;

/// <summary>The character store and the chosen character in GamePlay.</summary>
public class StoreTests : GameTest
{
    [Fact]
    public void BuySelectAndEarnCoinsInTheStore()
    {
        Start("COIN=160");
        Run("tap Store");
        Assert.Contains("cover on: CR1", Screen);
        // The video reward takes 160 coins to 200.
        Assert.Contains("CoinText: 200", Run("tap Video"));
        // CR3 costs the full 200, leaving 0.
        string bought = Run("tap CR3");
        Assert.Contains("CoinText: 0", bought);
        Assert.Contains("CR3 [cr3]", bought);
        Assert.Contains("cover on: CR3", bought);
        // With no coins left, CR4 stays locked and the cover stays on CR3.
        string refused = Run("tap CR4");
        Assert.Contains("CR4 [locked]", refused);
        Assert.Contains("cover on: CR3", refused);
        Assert.Contains("[GamePlay]", Run("tap CR1"));
        Assert.Equal(1, CharacterSave.instance.GetCR());
    }

    [Fact]
    public void TheChosenCharacterIsOnTheBall()
    {
        Start("CR=5", "CR5=1");
        Assert.Contains("ball: cr5 at", Run("tap Play"));
    }
}
