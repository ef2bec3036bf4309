using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The catch mode driven as a player drives it: the cat walks its bowl under the thrown food's landing point,
/// or stays in the middle, away from all six, to miss.
/// </summary>
public class CatchModeTests : GameTest
{
    const string Indicator = "Throw Indicator(Clone)";

    static void Play(Action<PlayerProfile> change = null)
    {
        Start();
        if (change != null)
            Edit(change);
        Do("click Right", "wait 2.5", "click Fruit Heist");
        Assert.Equal("Gameplay Cat Pong", Scene);
    }

    /// <summary>Waits for the next throw, puts the bowl under its landing point or in the middle, and lets it land.</summary>
    static void Throw(bool catchIt)
    {
        for (int i = 0; i < 40 && !Shown(Indicator); i++)
            Do("wait 0.1");
        var p = Named(Indicator).transform.position;
        WalkTo(catchIt ? p.x : 0, catchIt ? p.z : 0);
        for (int i = 0; i < 30 && Shown(Indicator); i++)
            Do("wait 0.1");
        Do("wait 0.3");
    }

    static Color ExtraLifeIcon() { return Named("Extra Life").GetComponent<Image>().color; }

    [Fact]
    public void CatchesAreCountedAndTheNthMayBringAGem()
    {
        Play();
        // As the host leaves them: a 51% roll on every 5th catch, which passes with the fixed seed.
        int n = One<CatchGameplayController>().GemSpawnPerFoodCollectedProbabilty;
        for (int i = 1; i <= n; i++)
        {
            AssertShown(false, "Gem(Clone)");
            Throw(true);
            Assert.Equal(i.ToString(), Text("Food Count"));
        }
        AssertShown(true, "Gem(Clone)");
        Assert.Equal("XXX", Text("Misses Left"));
        NoExceptions();
    }

    [Fact]
    public void EachMissTakesAnXAndTheLastEndsTheRoundOnTheGameoverScreen()
    {
        Play();
        Assert.Equal("XXX", Text("Misses Left"));
        Throw(true);
        foreach (var left in new[] { "XX", "X" })
        {
            Throw(false);
            Assert.Equal(left, Text("Misses Left"));
        }
        Throw(false);
        Assert.Equal("Gameover", Scene);
        Assert.Equal("The food fell.", Text("Game Over Reason"));
        Assert.Equal("1", Text("Food Collected"));
        AssertShown(true, "New High Score");
        Assert.Equal(1, Profile().LevelProfileController.GetLevelProfile(-1).GetHighScore());
        NoExceptions();
    }

    [Fact]
    public void AnExtraLifeRestoresTwoMissesAfterTheLast()
    {
        Play(pf => pf.UpgradeController.GetSingleUseUpgrade<ExtraLife>().SetQuantity(1));
        Assert.Equal(Color.white, ExtraLifeIcon());
        for (int i = 0; i < 3; i++)
            Throw(false);
        Assert.Equal("Gameplay Cat Pong", Scene);
        Assert.Equal(Color.black, ExtraLifeIcon());
        Assert.Equal("XX", Text("Misses Left"));
        Throw(false);
        Assert.Equal("X", Text("Misses Left"));
        Throw(false);
        Assert.Equal("Gameover", Scene);
        Assert.Equal(0, Profile().UpgradeController.GetSingleUseUpgrade<ExtraLife>().GetQuantity());
        NoExceptions();
    }

    [Fact]
    public void AFallUsesOneExtraLifeARoundAndTheNextFallEndsIt()
    {
        Play(pf => pf.UpgradeController.GetSingleUseUpgrade<ExtraLife>().SetQuantity(2));
        WalkTo(6, 0);
        Do("wait 1.5");
        Assert.Equal("Gameplay Cat Pong", Scene);
        Assert.Equal(Color.black, ExtraLifeIcon());
        Assert.Equal(0, Named("Player").transform.position.x, 1);
        WalkTo(6, 0);
        Do("wait 1.5");
        Assert.Equal("Gameover", Scene);
        Assert.Equal("You fell off the tower.", Text("Game Over Reason"));
        Assert.Equal(1, Profile().UpgradeController.GetSingleUseUpgrade<ExtraLife>().GetQuantity());
        NoExceptions();
    }
}
