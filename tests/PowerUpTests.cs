/*
 * Plays rounds from the main menu and checks what they spend and keep: single-use upgrades, hats
 * and gems in the saved profile, the pause menu, the game over ad counter and where Retry leads.
 * Upgrades are set through Edit before Play. The cat is moved by walking or by stick commands.
 * Falls, poops and anvils are forced through scene objects so each outcome happens on cue.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What a round spends or keeps: power-ups, hats and gems; pausing; the game over ad; retry.
/// </summary>
public class PowerUpTests : GameTest
{
    /// <summary>
    /// In the round's icon bar, white marks an upgrade ready to use and black one that is spent or
    /// not owned.
    /// </summary>
    static Color Icon(string name) { return Named(name).GetComponent<Image>().color; }

    static Vector3 Cat { get { return Named("Player").transform.position; } }

    /// <summary>
    /// Searches every object the engine holds, inactive ones included, and takes the first with
    /// that name.
    /// </summary>
    static GameObject Inactive(string name) { return Engine.Objects().First(o => o.name == name); }

    /// <summary>Runs frames until the condition holds, for at most about the given seconds.</summary>
    static void Until(Func<bool> done, float seconds = 4)
    {
        // The condition is checked before each wait, so at most seconds * 30 waits run, 120 for
        // the default of 4, and none if it already holds.
        for (int frame = 0; frame < seconds * 30 && !done(); frame++)
            Do("wait 0.01");
    }

    /// <summary>Walks the cat off the tower's east edge and lets it fall; returns when the round has reacted.</summary>
    static void Fall()
    {
        var scene = Scene;
        WalkTo(6, Cat.z);
        // Stops when the scene changes, as on a game over, or when the cat stands again near x 0,
        // where an extra life puts it; x < 1 keeps the cat still standing at the ledge from
        // counting.
        Until(() => Scene != scene || Cat.y > -0.1f && Cat.x < 1);
    }

    [Fact]
    public void NotGettingFatIsSpentAtStartAndExtraLifeRevivesOnceARound()
    {
        Start();
        Edit(pf =>
        {
            pf.UpgradeController.GetSingleUseUpgrade<NotGettingFat>().SetQuantity(2);
            pf.UpgradeController.GetSingleUseUpgrade<ExtraLife>().SetQuantity(2);
        });
        Do("click Play");
        Assert.Equal(Color.white, Icon("Dont Get Fat"));
        Assert.Equal(Color.white, Icon("Extra Life"));
        Assert.Equal(Color.black, Icon("Poop Resistance"));

        var food = Engine.Objects().First(o => o.activeInHierarchy && o.name.StartsWith("Fish(")).transform.position;
        WalkTo(food.x, food.z);
        Assert.Equal("1", Text("Food Count"));
        // Eating a fish raises the count, but the cat's scale stays one, which is what Not Getting
        // Fat is spent on at the start.
        Assert.Equal(Vector3.one, Named("Player").transform.localScale);

        Fall();
        Assert.Equal("Gameplay", Scene);
        Assert.Equal(0, Cat.x);
        Assert.Equal(0, Cat.z);
        // The first fall uses one extra life: the cat restarts at x 0, z 0, the icon turns black
        // though one more is owned, and a spell of invulnerability shorter than 2.5 seconds
        // follows.
        Assert.Equal(Color.black, Icon("Extra Life"));
        AssertShown(true, "Cat Invulnerable");
        Do("wait 2.5");
        AssertShown(false, "Cat Invulnerable");

        Fall();
        Assert.Equal("Gameover", Scene);
        Assert.Equal("You fell off the tower.", Text("Game Over Reason"));
        var saved = Profile().UpgradeController;
        // One of each was spent this round, leaving 2 - 1 = 1 saved.
        Assert.Equal(1, saved.GetSingleUseUpgrade<NotGettingFat>().GetQuantity());
        Assert.Equal(1, saved.GetSingleUseUpgrade<ExtraLife>().GetQuantity());
        NoExceptions();
    }

    [Fact]
    public void PoopResistanceFreezesTheCatOnceThenTheNextPoopEndsTheRound()
    {
        Start();
        Edit(pf => pf.UpgradeController.GetSingleUseUpgrade<PoopResistance>().SetQuantity(1));
        Do("click Play");
        Assert.Equal(Color.white, Icon("Poop Resistance"));
        var bird = All<Bird>().First(b => b._BirdPoopObjectPooler != null);

        // The bird is placed above the cat's start at x 0, z 0, so the poop lands there.
        bird.transform.position = new Vector3(0, 3, 0);
        bird.DropPoop();
        // Pushing right for 0.3 seconds leaves x at 0: the resisted poop froze the cat instead of
        // ending the round.
        Do("wait 1", "stick 1 0", "wait 0.3");
        Assert.Equal("Gameplay", Scene);
        Assert.Equal(0, Cat.x);
        Do("stick 0 0", "wait 1");
        Assert.Equal(Color.black, Icon("Poop Resistance"));

        bird.transform.position = Cat + 3 * Vector3.up;
        bird.DropPoop();
        Until(() => Scene == "Gameover", 2);
        Assert.Equal("You stepped on poop.", Text("Game Over Reason"));
        Assert.Equal(0, Profile().UpgradeController.GetSingleUseUpgrade<PoopResistance>().GetQuantity());
        NoExceptions();
    }

    [Fact]
    public void GemsAreCollectedAndSavedAndTheLastHatIsSpentOnAnAnvilDeath()
    {
        Start();
        Edit(pf =>
        {
            pf.SetGemCount(3);
            pf.HatsProfile.GetHat(HatIdentifier.Cup).SetQuantity(1);
            pf.HatsProfile.GetHat(HatIdentifier.Cup).IsEquipped = true;
        });
        Do("click Play");
        AssertShown(true, "Cup Hat");
        AssertShown(false, "Soft Drinks Hat");
        Assert.Equal("3", Text("Gem Count"));

        // Spawns a gem from the spawner with positive x and z and walks over it; the count goes
        // from 3 to 4 and the gem hides.
        All<GemSpawner>().First(s => s.transform.position.x > 0 && s.transform.position.z > 0).Spawn();
        WalkTo(2, 2);
        Assert.Equal("4", Text("Gem Count"));
        AssertShown(false, "Gem(Clone)");

        WalkTo(3, 3);
        All<AnvilSpawner>().First(s => s.transform.position.x == 3 && s.transform.position.z == 3).Spawn();
        Until(() => Scene == "Gameover", 2);
        Assert.Equal("Something fell on you.", Text("Game Over Reason"));
        var saved = Profile();
        // The collected gem is saved despite the death, and the single Cup is used up and
        // unequipped, so Retry shows no hat.
        Assert.Equal(4, saved.GetGemCount());
        Assert.Equal(0, saved.HatsProfile.GetHat(HatIdentifier.Cup).GetQuantity());
        Assert.False(saved.HatsProfile.GetHat(HatIdentifier.Cup).IsEquipped);
        Do("click Retry");
        AssertShown(false, "Cup Hat");
        NoExceptions();
    }

    [Fact]
    public void PauseFreezesTimeAndSoundResumeRestoresAndQuitReachesTheMenu()
    {
        Start();
        Do("click Play", "wait 2.5");
        var playing = All<AudioSource>().Where(a => a.isPlaying).ToList();
        Assert.NotEmpty(playing);

        Do("click Pause");
        Assert.Equal(0, Time.timeScale);
        AssertShown(true, "Resume", "Quit");
        // Pause stops every source that was playing, and with a time scale of 0 the held stick
        // moves nothing.
        Assert.DoesNotContain(playing, a => a.isPlaying);
        var at = Cat;
        Do("stick 1 0", "wait 1");
        Assert.Equal(at, Cat);

        Do("stick 0 0", "click Resume");
        Assert.Equal(1, Time.timeScale);
        AssertShown(false, "Resume");
        Assert.All(playing, a => Assert.True(a.isPlaying));

        Do("click Pause", "click Quit");
        Assert.Equal("You will lose any progress. Continue?", Text("Confirmation Text"));
        Do("click Yes");
        Assert.Equal("Main Menu", Scene);
        Assert.Equal(1, Time.timeScale);
        NoExceptions();
    }

    [Fact]
    public void EveryFifthGameOverShowsTheAdAndRetryReturnsToTheLevelPlayed()
    {
        Start();
        // Starting the counter at 3 makes this game over the fourth, which raises it to 4 and
        // shows no ad; the fifth shows the ad and resets it to 0.
        PlayerPrefs.SetInt("lcia", 3);
        Do("click Right", "wait 2.5", "click Fruit Heist");
        Fall();
        Assert.Equal("Gameover", Scene);
        Assert.Equal(4, PlayerPrefs.GetInt("lcia"));
        Assert.False(Inactive("Ad Content").activeSelf);

        // Retry returns to the level last played, here Gameplay Cat Pong; after a round started
        // with Play it returns to Gameplay.
        Do("click Retry");
        Assert.Equal("Gameplay Cat Pong", Scene);
        Fall();
        Assert.Equal("Gameover", Scene);
        Assert.True(Inactive("Ad Content").activeSelf);
        Do("wait 0.1");
        Assert.False(Inactive("Ad Content").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("lcia"));

        Do("click Main Menu", "click Play");
        Fall();
        Assert.Equal(1, PlayerPrefs.GetInt("lcia"));
        Do("click Retry");
        Assert.Equal("Gameplay", Scene);
        NoExceptions();
    }
}
