/*
 * Plays whole rounds through the shared test host. Play starts the game, optionally switches the
 * active level and reloads the menu, then clicks Play and checks which gameplay scene opened. Each
 * test then sends host commands such as "wait", "click" and "stick" through Do, moves the cat with
 * WalkTo, and reads on-screen text and the saved profile to see how the round ended. Waits that
 * must line up with in-game timers are computed from Time.time, not fixed, and every test finishes
 * by checking that nothing threw.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A round played from the menu's Play through the host's commands, to the Gameover screen.
/// </summary>
public class RoundTests : GameTest
{
    /// <summary>
    /// Looks the "Player" object up again on every read, so it always refers to the cat in whatever
    /// scene is current.
    /// </summary>
    static Transform Cat { get { return Named("Player").transform; } }

    /// <summary>From the menu's Play into "Gameplay", or "Gameplay 2" when level 1 is the active one.</summary>
    static void Play(int level = 0)
    {
        Start();
        // The menu only sees a different active level after it reloads, so the profile is edited
        // first and the wait gives the asynchronous load time before Play is clicked.
        if (level == 1)
        {
            Edit(pf =>
            {
                pf.LevelProfileController.GetLevelProfile(0).IsActive = false;
                pf.LevelProfileController.GetLevelProfile(1).IsActive = true;
            });
            SceneManager.LoadSceneAsync("Main Menu");
            Do("wait 0.1");
        }
        Do("click Play");
        Assert.Equal(level == 1 ? "Gameplay 2" : "Gameplay", Scene);
    }

    /// <summary>
    /// Invariant formatting keeps a decimal point in any culture, so 2.5 becomes "wait 2.5" rather
    /// than "wait 2,5".
    /// </summary>
    static string Wait(float seconds) { return FormattableString.Invariant($"wait {seconds}"); }

    [Fact]
    public void EatingCountsResetsTheEatTimerAndGrowsTheCatThenHungerEndsTheRoundWithANewHighScore()
    {
        Play();
        Assert.Equal("0", Text("High Score"));
        var timer = Named("Timer").GetComponent<Image>();
        Do("wait 3");
        Assert.InRange(timer.fillAmount, 0.7f, 0.8f);
        // Single also asserts that exactly one active Food object exists at this point.
        var food = Engine.Objects().Single(o => o.activeInHierarchy && o.CompareTag("Food")).transform.position;
        WalkTo(food.x, food.z);
        // Records the moment of eating, so the hunger deadline below is measured from the meal and
        // not from the round's start.
        float meal = Time.time;
        Assert.Equal("1", Text("Food Count"));
        Assert.InRange(timer.fillAmount, 0.98f, 1f);
        // One meal scales the cat from 1 to 1.01 and its speed from 6 to 6 × 0.996 = 5.976.
        Assert.Equal(1.01f, Cat.localScale.x, 4);
        Assert.Equal(6 * 0.996f, Cat.GetComponent<ShellCharacterController>().Speed, 4);

        WalkTo(0, 0);
        // Waits until 14.5 s after the meal; if walking back took 2 s, this sends "wait 12.5". The
        // round is still running then and over one second later, so hunger ends it between 14.5
        // and 15.5 s after eating.
        Do(Wait(meal + 14.5f - Time.time));
        Assert.Equal("Gameplay", Scene);
        Do("wait 1");
        Assert.Equal("Gameover", Scene);
        Assert.Equal("You went hungry.", Text("Game Over Reason"));
        Assert.Equal("1", Text("Food Collected"));
        AssertShown(true, "New High Score");
        Assert.Equal(1, Profile().LevelProfileController.GetLevelProfile(0).GetHighScore());
        NoExceptions();
    }

    [Theory]
    [InlineData("fall", "You fell off the tower.")]
    [InlineData("rocket", "A rocket hit you.")]
    [InlineData("anvil", "Something fell on you.")]
    [InlineData("poop", "You stepped on poop.")]
    [InlineData("bug", "A bug got you.")]
    public void EachHazardEndsTheRoundWithItsReason(string hazard, string reason)
    {
        // Bugs are only checked in level 1, so that hazard starts in "Gameplay 2".
        Play(hazard == "bug" ? 1 : 0);
        switch (hazard)
        {
            case "fall":
                // Up on the stick walks where the camera looks, along +x +z, and the cat faces that way.
                Do("stick 0 1", "wait 0.3");
                Assert.Equal(Cat.position.x, Cat.position.z, 3);
                Assert.InRange(Cat.position.x, 1, 2);
                Assert.Equal(45, Cat.eulerAngles.y, 1);
                // Keeps walking the same way until the cat leaves the tower.
                Do("wait 2.5");
                break;
            case "rocket":
                // Into the lane of the lower row's launcher A9 (x = 0.9), which fires along +z.
                WalkTo(0.9f, 0);
                Named("Rocket Launcher A9").GetComponent<RocketLauncher>().LaunchRocket();
                Do("wait 1.2");
                // A caught cat is parented under the rocket, and the Pause button is hidden while
                // it is carried.
                Assert.NotNull(Cat.parent.GetComponent<Rocket>());
                AssertShown(false, "Pause");
                Do("wait 1.5");
                break;
            case "anvil":
                WalkTo(0, -3);
                // Spawns from the spawner nearest the cat so the anvil lands on it.
                All<AnvilSpawner>().OrderBy(s => Vector3.Distance(s.transform.position, Cat.position)).First().Spawn();
                Do("wait 1.5");
                break;
            case "poop":
                var bird = Named("Bird(Clone)").transform;
                WalkTo(0, bird.position.z);
                // Waits half the bird's x distance in seconds, e.g. a bird at x = -6 gives "wait
                // 3", before the drop over the cat at x = 0.
                Do(Wait(-bird.position.x / 2));
                bird.GetComponent<Bird>().DropPoop();
                Do("wait 1");
                break;
            case "bug":
                Do("wait 4.5");
                break;
        }
        Assert.Equal("Gameover", Scene);
        Assert.Equal(reason, Text("Game Over Reason"));
        Assert.Equal("0", Text("Food Collected"));
        AssertShown(false, "New High Score");
        NoExceptions();
    }

    [Fact]
    public void JumpingOverABugKillsItAndTheRoundGoesOn()
    {
        Play(1);
        var bug = Named("Bug(Clone)").transform;
        // Waits until the bug is about 1.5 units away at a closing speed of 1.5 per second; from 6
        // units away this waits 3 s before the jump.
        Do(Wait((Vector3.Distance(bug.position, Cat.position) - 1.5f) / 1.5f));
        Do("click Jump", "wait 0.8");
        // A stomped bug is deactivated, the round stays in "Gameplay 2" and the cat is back on the
        // ground at y ≈ 0.
        Assert.False(bug.gameObject.activeSelf);
        Do("wait 1");
        Assert.Equal("Gameplay 2", Scene);
        Assert.Equal(0, Cat.position.y, 1);
        NoExceptions();
    }
}
