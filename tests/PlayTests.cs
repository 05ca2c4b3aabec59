/*
 * Plays runs in GamePlay through GameTest's commands and checks scores, blocks, items, the printed
 * text and the saved keys. Continue sets up a run at a given score from KEY=value entries. Blocks,
 * Block and Items read the board, while ShootUp is the command for a shot up the middle. Saved
 * indices drop by seven each turn: SaveBox52 is read back as Block(45).
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The jobs of a run in GamePlay.</summary>
public class PlayTests : GameTest
{
    [Fact]
    public void LeaderboardOpensAndALostRunReportsTheNewRecord()
    {
        Start();
        Assert.Contains("Leaderboard (stand-in): no online board", Run("tap Leaderboard"));
        Assert.Contains("Leaderboard (stand-in): score 8 reported", LoseRun());
    }

    [Fact]
    public void EachTurnRaisesTheScoreAndStepsANewRowIn()
    {
        Start();
        // Back dismisses the tutorial that the first game shows.
        Run("tap Play", "tap Back");
        for (int score = 1; score <= 3; score++)
        {
            Assert.Equal(score, Game.score_int);
            // A new row appears at y 450, and after each turn its surviving blocks sit 150 lower,
            // at 300.
            Enemy[] row = Blocks.Where(e => e.transform.localPosition.y == 450).ToArray();
            Assert.InRange(row.Length, 1, 2);
            // The new row's blocks have 2 lives at scores 1 and 2 and 3 lives at score 3, and
            // Items(7) has the same count.
            Assert.All(row, e => Assert.Equal(score < 3 ? 2 : 3, e.life));
            Assert.Equal(score < 3 ? 2 : 3, Items(7).Length);
            Run(ShootUp, "wait 6");
            Assert.All(row.Where(e => e != null), e => Assert.Equal(300, e.transform.localPosition.y));
        }
    }

    [Fact]
    public void ADragAimsAndFiresAndTheBallsComeBack()
    {
        Continue(4, "SaveBox45=5");
        // A downward drag and a nearly level one leave the aim line hidden, and the short upward
        // drag after them does not start a run.
        Assert.Contains("aim line: hidden", Run("drag 540 900 540 1400"));
        Assert.Contains("aim line: hidden", Run("drag 540 900 100 890"));
        Run("drag 540 900 540 800");
        Assert.False(Game.Run);

        // Straight up the middle column the line stops at the block.
        Assert.Matches("aim line: 1[0-9] of 25 dots", Run(ShootUp));
        Assert.True(Game.Run);
        Run("wait 6");
        // The block saved as box 45 with 5 lives is read as 38 after one turn and has taken one
        // hit.
        Assert.Equal(4, Block(38).life);
        // Continue(4) plus one shot gives 5, one point per turn.
        Assert.Equal(5, Game.score_int);
        Run("drag 540 900 440 500", "wait 6");
        Assert.NotEqual(0, Player.instance.transform.localPosition.x);
        Assert.Equal(6, Game.score_int);
    }

    [Fact]
    public void ItemsGiveBallsCoinsBlastsAndLasers()
    {
        // Up the middle column: a ball, a coin, a horizontal laser with blocks in its row, a
        // vertical laser under a block, and a bomb between two blocks; a coin at the bottom left.
        Continue(4, "SaveItem3=1", "SaveItem10=2", "SaveItem17=5", "SaveBox14=10", "SaveBox20=10",
            "SaveItem24=6", "SaveBox52=20", "SaveItem31=3", "SaveBox30=10", "SaveBox32=10", "SaveItem0=2");
        Run(ShootUp, "wait 6");
        Assert.Equal(2, Player.instance.numberClone);
        Assert.Equal(1, CoinController.instance.GetCoinFromDevice());
        // Boxes saved at 30 and 32 are read as 23 and 25 after the turn, and both are gone despite
        // their 10 lives.
        Assert.Null(Block(23));
        Assert.Null(Block(25));
        // Each laser fired on the way up and again on the way down, each beam taking one life.
        Assert.Equal(6, Block(7).life);
        Assert.Equal(6, Block(13).life);
        Assert.Equal(20 - 2 - 1 - 2, Block(45).life);
        // Left: only the new row's ball and coin.
        Assert.All(Object.FindObjectsOfType<Item>(), i => Assert.Equal(450, i.transform.localPosition.y));
    }

    [Fact]
    public void SkillBeamsDestroyTheLowestBlockOfEachColumn()
    {
        Continue(4, "SaveBox7=3", "SaveBox14=3", "SaveBox38=30", "SaveBox13=3");
        Run("wait 0.5", "tap Skill01");
        // The Skill01 button is hidden while its beams fire and comes back with its icon a second
        // later.
        Assert.DoesNotContain("Skill01", Run("wait 0.5"));
        Run("wait 0.5");
        // Score 5 and the drop of seven with no shot show that the skill ends a turn; saved 7, 13
        // and 38 are gone, 38 despite its 30 lives, while 14 survives as Block(7).
        Assert.Equal(5, Game.score_int);
        Assert.Null(Block(0));
        Assert.NotNull(Block(7));
        Assert.Null(Block(31));
        Assert.Null(Block(6));
        Assert.Contains("Skill01 [skill01]", Run("wait 1"));
    }

    [Fact]
    public void ABlockOnTheDeadLineLosesTheRun()
    {
        string printed = LoseRun();
        // The interstitial line is printed exactly once during the whole lost run.
        Assert.Single(printed.Split('\n'), l => l == "Ads (stand-in): an interstitial would show here");
        Assert.Contains("LoseScore: 8", printed);
        Assert.Contains("LoseHighScore: 8", printed);
        Assert.Equal(0, Time.timeScale);
        Assert.All(Blocks, e => Assert.True(e.transform.localPosition.y > 250));
        Assert.Equal(9, Block(42).life);
        Run("quit");
        // The new high score of 8 is among the saved keys after the quit.
        Assert.Contains("\nHS=8\n", SavedKeys);
    }

    [Fact]
    public void ContinueGivesOneMoreLifeOncePerRun()
    {
        LoseRun();
        string printed = Run("tap Continue");
        Assert.Contains("Rewarded video (stand-in)", printed);
        Assert.DoesNotContain("LoseScore", printed);
        Assert.DoesNotContain("Continue [", printed);
        Assert.True(Game.isOneMoreLifeAlready);
        Assert.Equal(1, Time.timeScale);
        Run(ShootUp, "wait 6");
        Assert.Equal(9, Game.score_int);
        Assert.False(Game.continueButton.activeSelf);
    }

    [Fact]
    public void PauseResumeSpeedRestartAndHome()
    {
        Continue(4);
        Assert.Contains("[GamePlay] time x0", Run("tap Pause"));
        Assert.Contains("Resume [resume]", Screen);
        Assert.DoesNotContain("Resume", Run("tap Resume"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("time x2", Run("tap SpeedUp"));
        Assert.DoesNotContain("time x", Run("tap NormalSpeed"));
        Assert.Contains("ContinueGame [continue]", Run("tap Pause", "tap Restart"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("[HomeScreen]", Run("tap NewGame", "tap Pause", "tap Home"));
    }

    [Fact]
    public void ALeftRunIsSavedAndContinuedAndALostOneWiped()
    {
        Start("FirstTime=1");
        Run("tap Play", ShootUp, "wait 6", ShootUp, "wait 6");
        string board = Board;
        // After leaving through Home, the pause command saves the run with score 3, while
        // Game.score_int reads 0 on the home screen.
        Run("tap Pause", "tap Home", "tap Play", "pause");
        Assert.Equal(0, Game.score_int);
        Assert.Contains("\nSaveScore=3\n", SavedKeys);
        Run("resume", "tap ContinueGame");
        Assert.Equal(3, Game.score_int);
        Assert.Equal(board, Board);
        Run("pause");
        Assert.Contains("\nSaveScore=3\n", SavedKeys);
        Run("resume", "quit");
        Restart();
        Run("tap Play", "tap ContinueGame");
        Assert.Equal(board, Board);
        Run("tap Pause", "tap Restart", "tap NewGame");
        // Restart followed by NewGame begins a fresh run at score 1.
        Assert.Equal(1, Game.score_int);

        LoseRun();
        Run("tap Home", "quit");
        // After a lost run the saved score is 0, so the next Play starts a new run at 1.
        Assert.Contains("\nSaveScore=0\n", SavedKeys);
        Restart();
        Run("tap Play");
        Assert.Equal(1, Game.score_int);
    }
}
