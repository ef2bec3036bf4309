/*
 * Plays through the main menu scenes the way a player would. Each test starts the game and sends
 * host commands through Do, such as clicking a named button, waiting some seconds or sliding a
 * named slider. It then checks which objects are shown, label text, interactability, the current
 * scene name and what the profile has saved. Edit changes the saved profile between steps, so a
 * menu opened afterwards reads the new values.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The menu scenes driven as a player drives them, through the host's commands.
/// </summary>
public class MenuSceneTests : GameTest
{
    [Fact]
    public void CarouselMovesBetweenModesAndEachMenuButtonReachesItsScene()
    {
        Start();
        AssertShown(true, "Let The Cat Eat Panel", "Right");
        AssertShown(false, "Fruit Heist Panel", "Left");

        // Half a second into the move both panels and both arrows are hidden, so no arrow can be
        // pressed mid-slide.
        Do("click Right", "wait 0.5");
        AssertShown(false, "Let The Cat Eat Panel", "Fruit Heist Panel", "Left", "Right");
        Do("wait 2");
        AssertShown(true, "Fruit Heist Panel", "Left");
        AssertShown(false, "Let The Cat Eat Panel", "Right");
        // With the Fruit Heist panel in view the camera sits at x 30; Left brings it back to x 0.
        Assert.Equal(new Vector3(30, 1, -10), Camera.main.transform.position);

        Do("click Left", "wait 2.5");
        AssertShown(true, "Let The Cat Eat Panel", "Right");
        AssertShown(false, "Fruit Heist Panel", "Left");
        Assert.Equal(new Vector3(0, 1, -10), Camera.main.transform.position);

        var routes = new[] { ("Play", "Gameplay"), ("Levels", "LevelShop"), ("Hat Shop", "HatShop"),
            ("Upgrade Shop", "upgrade_shop"), ("Fruit Heist", "Gameplay Cat Pong") };
        // Each route reloads the Main Menu and waits a tenth of a second so the load finishes
        // before the click; Fruit Heist is only reachable after moving the carousel right.
        foreach (var (button, scene) in routes)
        {
            SceneManager.LoadSceneAsync("Main Menu");
            Do("wait 0.1");
            Assert.Equal("Main Menu", Scene);
            if (button == "Fruit Heist")
                Do("click Right", "wait 2.5");
            Do("click " + button);
            Assert.Equal(scene, Scene);
        }
        NoExceptions();
    }

    [Fact]
    public void LevelStoreUnlocksLevelTwoAtScore100AndSavesTheActiveLevel()
    {
        Start();
        Do("click Levels");
        Assert.Equal("Active", Text("Level 1 Text"));
        Assert.Equal("Inactive", Text("Level 2 Text"));
        Assert.True(Interactable("Level 1"));
        // Level 2 starts locked: clicking it changes nothing, and profile index 1, which is Level
        // 2, stays inactive.
        Assert.False(Interactable("Level 2"));
        Do("click Level 2");
        Assert.False(Profile().LevelProfileController.GetLevelProfile(1).IsActive);

        Do("click Exit");
        Assert.Equal("Main Menu", Scene);
        // A high score of 100 on index 0, Level 1, unlocks Level 2 the next time the store opens.
        Edit(pf => pf.LevelProfileController.GetLevelProfile(0).SetHighScore(100));
        Do("click Levels");
        Assert.True(Interactable("Level 2"));
        Do("click Level 2");
        Assert.Equal("Inactive", Text("Level 1 Text"));
        Assert.Equal("Active", Text("Level 2 Text"));
        var levels = Profile().LevelProfileController;
        Assert.False(levels.GetLevelProfile(0).IsActive);
        Assert.True(levels.GetLevelProfile(1).IsActive);
        Do("click Exit", "click Levels");
        Assert.True(Interactable("Level 1"));
        Do("click Level 1");
        Assert.Equal("Active", Text("Level 1 Text"));
        Assert.True(Profile().LevelProfileController.GetLevelProfile(0).IsActive);
        // The last level chosen wins, so Play after this click loads Gameplay 2.
        Do("click Level 2");

        Do("click Exit", "click Play");
        Assert.Equal("Gameplay 2", Scene);
        NoExceptions();
    }

    [Fact]
    public void HatShopBrowsesBuysEquipsAndFailsAdsAndPoorPurchases()
    {
        Start();
        Edit(pf => pf.SetGemCount(12));
        Do("click Hat Shop");
        Assert.Equal("12 Gems", Text("Gem Count"));
        AssertShown(true, "Next");
        AssertShown(false, "Prev", "Equip Cup", "Dialogue Modal Content");
        Assert.Equal("Watch an ad or use gem to buy this hat!", Text("Cup Remaining"));

        // 12 gems go down to 2, so the Cup costs 10 gems; the bought hat then counts 3 remaining.
        Do("click Buy Gems Cup");
        Assert.Equal("Success", Text("Dialogue Title"));
        Assert.Equal("2 Gems", Text("Gem Count"));
        Assert.Equal("3 hats remaining", Text("Cup Remaining"));
        Do("click OK");
        AssertShown(false, "Dialogue Modal Content");

        // Equip toggles: a second click unequips, and both the label and the saved flag follow.
        Do("click Equip Cup");
        Assert.Equal("Equipped", Text("Equip Cup Text"));
        Assert.True(Profile().HatsProfile.GetHat(HatIdentifier.Cup).IsEquipped);
        Do("click Equip Cup");
        Assert.Equal("Equip", Text("Equip Cup Text"));
        Assert.False(Profile().HatsProfile.GetHat(HatIdentifier.Cup).IsEquipped);

        // Asking for the hat already in view glides nowhere and leaves the shop free to move on.
        One<HatShopController>().MoveTo(HatIdentifier.Cup);
        // Both arrows stay hidden during the glide and come back once the camera rests on the Soft
        // Drinks snap point; from there the Cup's gem button is no longer interactable while Soft
        // Drinks' is.
        Do("wait 0.1", "click Next");
        AssertShown(false, "Next", "Prev");
        Do("wait 3");
        AssertShown(true, "Next", "Prev");
        Assert.Equal(Named("Soft Drinks Snap").transform.position, Camera.main.transform.position);
        Assert.False(Interactable("Buy Gems Cup"));
        Assert.True(Interactable("Buy Gems Soft Drinks"));

        Do("click Buy Gems Soft Drinks");
        Assert.Equal("Purchase failed; Insufficient funds! Collect more gems!", Text("Dialogue Text"));
        // Watching an ad ends in the error dialogue after a second, and the Soft Drinks count
        // stays at 0.
        Do("click OK", "click Watch Ad Soft Drinks", "wait 1");
        Assert.Equal("Error", Text("Dialogue Title"));
        Assert.Equal("Purchase failed. Try again.", Text("Dialogue Text"));
        Do("click OK", "click Prev", "wait 3");
        // Back at the first hat the Prev arrow is hidden again, as it was on entering the shop.
        AssertShown(false, "Prev");
        Assert.Equal(Named("Cup Snap").transform.position, Camera.main.transform.position);

        var saved = Profile();
        Assert.Equal(2, saved.GetGemCount());
        Assert.Equal(3, saved.HatsProfile.GetHat(HatIdentifier.Cup).GetQuantity());
        Assert.Equal(0, saved.HatsProfile.GetHat(HatIdentifier.SoftDrinks).GetQuantity());
        Do("click Exit");
        Assert.Equal("Main Menu", Scene);
        NoExceptions();
    }

    [Fact]
    public void UpgradeShopSellsForGemsRefusesTooFewAndHidesBuyingAtTheCap()
    {
        Start();
        Edit(pf =>
        {
            pf.SetGemCount(20);
            pf.UpgradeController.GetSingleUseUpgrade<ExtraLife>().SetQuantity(9);
        });
        Do("click Upgrade Shop");
        Assert.Equal("20 Gems", Text("Gem Count"));
        Assert.Equal("x9", Text("Extra Life Quantity"));
        AssertShown(true, "Buy Gems Extra Life", "Watch Ad Extra Life");

        // 20 gems go down to 5, so an Extra Life costs 15; once it reaches x10 both ways of buying
        // it are hidden.
        Do("click Buy Gems Extra Life");
        Assert.Equal("Purchase successful!", Text("Dialogue Text"));
        Assert.Equal("5 Gems", Text("Gem Count"));
        Assert.Equal("x10", Text("Extra Life Quantity"));
        AssertShown(false, "Buy Gems Extra Life", "Watch Ad Extra Life");

        // Poop Recoup is the label for the PoopResistance upgrade, as the saved check below shows;
        // with 5 gems its purchase fails and nothing changes.
        Do("click OK", "click Buy Gems Poop Recoup");
        Assert.Equal("Purchase failed. Insufficient funds!", Text("Dialogue Text"));
        Assert.Equal("x0", Text("Poop Recoup Quantity"));
        Assert.Equal("5 Gems", Text("Gem Count"));

        var saved = Profile().UpgradeController;
        Assert.Equal(5, Profile().GetGemCount());
        Assert.Equal(10, saved.GetSingleUseUpgrade<ExtraLife>().GetQuantity());
        Assert.Equal(0, saved.GetSingleUseUpgrade<PoopResistance>().GetQuantity());
        Do("click OK", "click Exit");
        Assert.Equal("Main Menu", Scene);
        NoExceptions();
    }

    [Fact]
    public void SettingsSlidersShowPercentSetTheMusicVolumeAndSaveOnClose()
    {
        Start();
        AssertShown(false, "Settings Modal Content");
        Do("click Settings");
        AssertShown(true, "Settings Modal Content");
        Assert.Equal("100%", Text("SFX Level"));
        Assert.Equal("27%", Text("BGM Level"));

        Do("slide SFX 0.456", "slide BGM 0.5");
        // The label rounds: 0.456 shows as 46%, while the value saved below stays 0.456 exactly.
        Assert.Equal("46%", Text("SFX Level"));
        Assert.Equal("50%", Text("BGM Level"));
        // The BGM slider sets the Music Player's AudioSource volume directly.
        Assert.Equal(0.5f, Named("Music Player").GetComponent<AudioSource>().volume);

        Do("click Close Settings");
        AssertShown(false, "Settings Modal Content");
        // Settings are saved when the modal closes and are read back here through the
        // SaveController.
        var volume = One<SaveController>().Load<SettingsProfile>(ProfileType.Settings).Volume;
        Assert.Equal(0.456f, volume.SFX);
        Assert.Equal(0.5f, volume.BGM);

        Do("click Settings");
        // Reopening the modal shows the saved value on the slider.
        Assert.Equal(0.456f, Named("SFX").GetComponent<Slider>().value);
        NoExceptions();
    }
}
