/*
 * Checks the game rules through the GameTest helpers. Continue and Start take saved keys such as
 * "COIN=199" or "SaveBox0=3" to set up a session, and Run drives taps and waits and returns the
 * screen text. Each test then reads values from Game, the controller singletons or the spawned
 * objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Theory]
    [InlineData(4, 1, 3)]
    [InlineData(5, 3, 4)]
    [InlineData(10, 3, 5)]
    [InlineData(25, 3, 6)]
    [InlineData(35, 3, 7)]
    public void BlockCountRangeRisesWithTheScore(int score, int min, int max)
    {
        Continue(score);
        // At score 4 the count range is 1 to 3, and it widens in steps up to 3 to 7 from score 35,
        // while the random bounds run from 2 to the score itself.
        Assert.Equal((min, max), (Game.MinRangeRandom, Game.MaxRangeRandom));
        Assert.Equal((2, score), (Game.rangeRandomMin, Game.rangeRandomMax));
    }

    [Fact]
    public void LifeBandsPickTheSpriteAndTextColour()
    {
        int[] lives = { 5, 6, 10, 11, 15, 16, 20, 21, 25, 26, 35, 36 };
        // Each life goes into its own cell, so cell i holds lives[i].
        Continue(4, lives.Select((life, i) => "SaveBox" + i + "=" + life).ToArray());
        string[] sprites = lives.Select((life, i) => Block(i).image.sprite.name).ToArray();
        // Skip(1) drops the leading entry, leaving twelve names in step with the twelve lives, so
        // the bands are: up to 5 is block1, 6–10 block2, 11–15 block3, 16–20 block4, 21–25 block5,
        // 26–35 block6 and 36 up block7.
        Assert.Equal(new[] { "block1", "block1", "block2", "block2", "block3", "block3", "block4", "block4",
            "block5", "block5", "block6", "block6", "block7" }.Skip(1), sprites);
        // Cell 6 has life 20 and keeps black text, while cell 7 at life 21 switches to white.
        Assert.Equal(Color.black, Block(6).text.color);
        Assert.Equal(Color.white, Block(7).text.color);
    }

    [Fact]
    public void BuyingNeedsALockedCharacterAndTwoHundredCoins()
    {
        Start("COIN=199");
        Assert.False(CoinController.instance.BuyCR(false));
        Assert.Equal(199, CoinController.instance.GetCoinFromDevice());
        CoinController.instance.AddCoinToDevice(1);
        // With 200 coins a true argument is still refused, so the coin count alone does not allow
        // the purchase.
        Assert.False(CoinController.instance.BuyCR(true));
        Assert.True(CoinController.instance.BuyCR(false));
        Assert.Equal(0, CoinController.instance.GetCoinFromDevice());
    }

    [Fact]
    public void AnIdOutsideOneToFourteenActsAsTheFirstCharacter()
    {
        // CR=20 lies outside 1–14, and storing a lock for 15 is expected to leave it reading 0.
        Start("CR=20", "COIN=500");
        CharacterSave.instance.SetCR_Lock(15);
        Assert.Equal(0, CharacterSave.instance.GetCR_Lock(15));
        Assert.Contains("ball: cr1 at", Run("tap Play"));
        Assert.Contains("cover on: CR1", Run("tap Pause", "tap Home", "tap Store"));
        // Unlocking the first character returns to GamePlay, sets CR to 1 and leaves the 500 coins
        // untouched.
        Object.FindObjectsOfType<StoreController>()[0].Unlock(0);
        Assert.Contains("[GamePlay]", Run("wait 0.5"));
        Assert.Equal(1, CharacterSave.instance.GetCR());
        Assert.Equal(500, CoinController.instance.GetCoinFromDevice());
    }

    [Fact]
    public void AboutOneBlockInFiveIsATriangleTurnedUprightText()
    {
        Continue(4);
        for (int i = 0; i < 200; i++)
        {
            Game.SpawnEnemy(0);
        }
        Enemy[] triangles = Blocks.Where(e => e.Type > 0).ToArray();
        // With 200 spawns, one in five would be about 40, and the 25–60 band leaves room for
        // chance.
        Assert.InRange(triangles.Length, 25, 60);
        Assert.Equal(new[] { 1, 2, 3, 4 }, triangles.Select(e => e.Type).Distinct().OrderBy(t => t));
        Assert.All(triangles, e => Assert.Equal(0, e.text.transform.rotation.eulerAngles.z, 3));
        // The block turns by (Type − 1) × 90, so Type 2 gives 90 and Type 4 gives 270, while the
        // text stays at 0 in world space.
        Assert.All(triangles, e => Assert.Equal((e.Type - 1) * 90, e.transform.rotation.eulerAngles.z, 3));
    }

    [Fact]
    public void ABounceSendsTheBallUpBrieflyFasterAndGoesNextTurn()
    {
        // A type-4 item is placed in cell 24 so that the upward shot reaches it.
        Continue(4, "SaveItem24=4");
        Run(ShootUp);
        CloneBall ball = Object.FindObjectsOfType<CloneBall>().Single();
        Assert.Equal(500, ball.direction.y);
        Assert.Equal(17, ball.mrigid.velocity.magnitude, 3);
        Run("wait 0.5");
        // After half a second the speed drops from 17 back to 12.
        Assert.Equal(12, ball.mrigid.velocity.magnitude, 3);
        Run("wait 6");
        Assert.DoesNotContain(Object.FindObjectsOfType<Item>(), i => i.Type == 4);
    }

    [Fact]
    public void SavedCellsComeBackWhereTheyWere()
    {
        string[] keys = { "SaveBox0=3", "SaveType0=2", "SaveBox6=4", "SaveBox49=5", "SaveType49=4", "SaveBox55=6", "SaveItem1=2", "SaveItem54=6" };
        Continue(9, keys);
        // Cell 0 sits at (-450, -600), and its SaveType of 2 gives a turn of 90.
        Assert.Equal((-450f, -600f), (Block(0).transform.localPosition.x, Block(0).transform.localPosition.y));
        Assert.Equal(90, Block(0).transform.localRotation.eulerAngles.z);
        Assert.Equal(270, Block(49).transform.localRotation.eulerAngles.z);
        Assert.Equal(6, Block(55).life);
        Run("quit");
        // Wrapping each key in newlines makes it match a whole saved line only, so SaveBox0=3
        // cannot match inside SaveBox0=30.
        Assert.All(keys, k => Assert.Contains("\n" + k + "\n", SavedKeys));
    }

    [Fact]
    public void PowerUpTurnsDrawEveryKind()
    {
        Continue(4);
        for (int i = 0; i < 60; i++)
        {
            IBAC.instance.randomPos();
        }
        int[] kinds = Object.FindObjectsOfType<Item>().Select(i => i.Type).Where(t => t > 2).Distinct().OrderBy(t => t).ToArray();
        Assert.Equal(new[] { 3, 4, 5, 6 }, kinds);
    }

    [Fact]
    public void HexToColorReadsRgbWithOptionalAlphaAndPrefix()
    {
        Assert.Equal(new Color(200 / 255f, 200 / 255f, 200 / 255f, 1), Enemy.hexToColor("C8C8C8FF"));
        // Six hex digits give alpha 1, and a "#" or "0x" prefix is skipped, while three digits
        // throw.
        Assert.Equal(new Color(1, 0, 0, 1), Enemy.hexToColor("#FF0000"));
        Assert.Equal(new Color(0, 1, 0, 0), Enemy.hexToColor("0x00FF0000"));
        Assert.ThrowsAny<System.Exception>(() => Enemy.hexToColor("FFF"));
    }
}
