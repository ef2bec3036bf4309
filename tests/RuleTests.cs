/*
 * Checks the game's rules on objects built in code instead of loaded scenes: default and saved
 * profiles, version updates, upgrade purchases, the object pools and the rocket launcher division.
 * Wired builds a component on an inactive object so its fields are set before Awake; Prefab makes
 * templates under an inactive "Prefabs" root; Clones counts instantiated copies by Unity's
 * "(Clone)" suffix. S gives the raw stored form of a number, so tests can compare the salted
 * string fields as well as the plain values their getters return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: salted profile counts, buying upgrades, saving, the pools and the
/// rocket launcher divisions.
/// </summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Prefixes SaveSalt.Salt to the number, e.g. S(23) is the salt followed by "23".
    /// </summary>
    static string S(int n) { return SaveSalt.Salt + n; }

    /// <summary>Adds a component with its fields set before its Awake runs, as a scene would.</summary>
    static T Wired<T>(string name, Action<T> set) where T : Component
    {
        var go = new GameObject(name);
        // Deactivating before AddComponent holds back Awake; activating after set runs it with the
        // fields already in place.
        go.SetActive(false);
        var c = go.AddComponent<T>();
        set(c);
        go.SetActive(true);
        return c;
    }

    static GameObject Prefab(string name, params Type[] types)
    {
        // Reuses one root for all templates; keeping it inactive stops the template children from
        // running while still letting them be instantiated.
        var root = Engine.Objects().FirstOrDefault(o => o.name == "Prefabs") ?? new GameObject("Prefabs");
        root.SetActive(false);
        var go = new GameObject(name);
        go.transform.SetParent(root.transform);
        foreach (var t in types)
            go.AddComponent(t);
        return go;
    }

    static int Clones(string name) { return Engine.Objects().Count(o => o.name == name + "(Clone)"); }

    [Fact]
    public void DefaultProfileIsSavedOnceAndSurvivesTheRoundTripSalted()
    {
        var ctrl = new GameObject("Save").AddComponent<SaveController>();
        var pf = ctrl.Load<PlayerProfile>(ProfileType.PlayerProfile);

        // A fresh default profile holds 8 gems, levels 0, 1 and -1 with only level 0 active, six
        // unowned hats and three unbought upgrades.
        Assert.Equal(8, pf.GetGemCount());
        Assert.Equal("1.0", pf.Version);
        var levels = pf.LevelProfileController.LevelList;
        Assert.Equal(new[] { 0, 1, -1 }, levels.Select(l => l.GetLevelId()));
        Assert.Equal(new[] { true, false, false }, levels.Select(l => l.IsActive));
        Assert.All(levels, l => Assert.Equal(0, l.GetHighScore()));
        Assert.Equal(6, pf.HatsProfile.HatList.Count);
        Assert.All(pf.HatsProfile.HatList, h => Assert.True(h.GetQuantity() == 0 && !h.IsEquipped));
        Assert.Null(pf.HatsProfile.GetEquippedHat());
        var ups = pf.UpgradeController.SingleUseUpgradeList.Cast<SingleUseUpgrade>().ToList();
        Assert.Equal(new[] { "Poop Recoup", "Not Getting Fat", "Extra Life" }, ups.Select(u => u.Id));
        Assert.Equal(new[] { 10, 5, 15 }, ups.Select(u => u.GetGemCost()));
        Assert.All(ups, u => Assert.True(u.GetQuantity() == 0 && u.GetAdCost() == 1));
        var settings = ctrl.Load<SettingsProfile>(ProfileType.Settings);
        Assert.Equal(1f, settings.Volume.SFX);
        Assert.Equal(0.27f, settings.Volume.BGM);

        pf.SetGemCount(23);
        pf.HatsProfile.GetHat(HatIdentifier.Ramen).SetQuantity(2);
        pf.HatsProfile.GetHat(HatIdentifier.Ramen).IsEquipped = true;
        pf.LevelProfileController.GetLevelProfile(1).SetHighScore(40);
        pf.UpgradeController.GetSingleUseUpgrade<ExtraLife>().SetQuantity(3);
        pf.SaveProfile(ctrl);
        // A profile on disk is left alone by the next scene's SaveController.
        new GameObject("Save 2").AddComponent<SaveController>();

        var back = ctrl.Load<PlayerProfile>(ProfileType.PlayerProfile);
        // The raw field holds the salted string while GetGemCount returns the plain 23.
        Assert.Equal(S(23), back.GemCount);
        Assert.Equal(23, back.GetGemCount());
        Assert.Equal(S(2), back.HatsProfile.GetEquippedHat().Quantity);
        Assert.Equal(HatIdentifier.Ramen, back.HatsProfile.GetEquippedHat().HatId);
        Assert.Equal(S(40), back.LevelProfileController.GetLevelProfile(1).HighScore);
        Assert.Equal(S(-1), back.LevelProfileController.LevelList[2].LevelId);
        Assert.Equal(S(3), back.UpgradeController.GetSingleUseUpgrade<ExtraLife>().Quantity);

        // Set through Wired so the reset flag is in place when the controller starts up, which
        // brings the gem count back to the default 8.
        Wired<SaveController>("Save 3", s => s.ResetSaveProfilesOnStart = true);
        Assert.Equal(8, ctrl.Load<PlayerProfile>(ProfileType.PlayerProfile).GetGemCount());
        ctrl.RemoveAllProfiles();
        // Once every profile is removed, Load returns null rather than a default.
        Assert.Null(ctrl.Load<PlayerProfile>(ProfileType.PlayerProfile));
        Assert.Null(ctrl.Load<SettingsProfile>(ProfileType.Settings));
    }

    [Fact]
    public void UpdateToVersion2AddsALevelMinusOneOnce()
    {
        var pf = new PlayerProfile();
        // Calling the update twice still adds only one entry.
        pf.UpdateToVersion2();
        pf.UpdateToVersion2();

        Assert.Equal("2.0", pf.Version);
        // The default list already holds -1, so the update makes a second one; lookups find the first.
        Assert.Equal(new[] { 0, 1, -1, -1 }, pf.LevelProfileController.LevelList.Select(l => l.GetLevelId()));
        Assert.Same(pf.LevelProfileController.LevelList[2], pf.LevelProfileController.GetLevelProfile(-1));
    }

    [Fact]
    public void SingleUseUpgradeBuyChargesGemsOnceAdsNothingAndCapsAtTen()
    {
        var pf = new PlayerProfile();
        var uc = pf.UpgradeController;
        var poop = uc.GetSingleUseUpgrade<PoopResistance>();
        var fat = uc.GetSingleUseUpgrade<NotGettingFat>();
        var life = uc.GetSingleUseUpgrade<ExtraLife>();

        // HighScore (3) shares the Gem and Ads bits, so both are buyable.
        Assert.True(life.IsBuyable(UnlockUpgradeFlag.Gem) && life.IsBuyable(UnlockUpgradeFlag.Ads));
        Assert.False(life.IsBuyable(UnlockUpgradeFlag.None));
        // Buy refuses the HighScore flag itself even though its Gem and Ads bits are each buyable.
        Assert.False(life.Buy(UnlockUpgradeFlag.HighScore, pf));

        // The upgrade costs 10 gems and the profile holds 8, so the buy fails and nothing changes.
        Assert.False(poop.Buy(UnlockUpgradeFlag.Gem, pf));
        Assert.Equal(8, pf.GetGemCount());
        Assert.Equal(0, poop.GetQuantity());

        // Buying 3 charges the 5-gem cost once, 8 − 5 = 3, and adds all 3 to the quantity.
        Assert.True(fat.Buy(UnlockUpgradeFlag.Gem, pf, 3));
        Assert.Equal(3, pf.GetGemCount());
        Assert.Equal(3, fat.GetQuantity());

        // An Ads buy ignores the requested count, adds just one and charges no gems.
        Assert.True(life.Buy(UnlockUpgradeFlag.Ads, pf, 5));
        Assert.Equal(1, life.GetQuantity());
        Assert.Equal(3, pf.GetGemCount());

        pf.SetGemCount(100);
        fat.SetQuantity(9);
        // 9 + 5 is capped at 10 and still costs 5 gems, 100 → 95; at the cap both payment kinds
        // are refused.
        Assert.True(fat.Buy(UnlockUpgradeFlag.Gem, pf, 5));
        Assert.Equal(S(10), fat.Quantity);
        Assert.Equal(95, pf.GetGemCount());
        Assert.False(fat.Buy(UnlockUpgradeFlag.Gem, pf));
        Assert.False(fat.Buy(UnlockUpgradeFlag.Ads, pf));
        Assert.Equal(95, pf.GetGemCount());
        fat.SetQuantity(-3);
        // Negative quantities are clamped to 0 when stored.
        Assert.Equal(S(0), fat.Quantity);
    }

    [Fact]
    public void ObjectPoolerPreparesAtAwakeRefillsWhenEmptyAndTakesItemsBack()
    {
        var crate = Prefab("Crate", typeof(ShellGameObject));
        // PreInit makes InitCount idle clones at Awake, each inactive and marked pooled.
        var pool = Wired<ObjectPooler>("Crate Pool", p => { p.Prefab = crate; p.PreInit = true; p.InitCount = 2; });
        Assert.Equal(2, Clones("Crate"));
        Assert.All(pool.IdleObjectListQueue, g => Assert.True(!g.activeSelf && g.GetComponent<ShellGameObject>().IsPooled));

        var a = pool.RequestObject();
        var b = pool.RequestObject();
        Assert.NotSame(a, b);
        Assert.Equal(2, Clones("Crate"));
        Assert.True(a.activeSelf && !a.GetComponent<ShellGameObject>().IsPooled);

        // With the idle queue empty the pool adds a new batch of InitCount (2), hands one out and
        // keeps one idle.
        var c = pool.RequestObject();
        Assert.Equal(4, Clones("Crate"));
        Assert.Single(pool.IdleObjectListQueue);

        // Returning an item restores Health to 100 after damage, deactivates it and marks it
        // pooled again.
        a.GetComponent<ShellGameObject>().takeDamage(100);
        pool.AddObjectToPool(a);
        Assert.False(a.activeSelf);
        Assert.Equal(100, a.GetComponent<ShellGameObject>().Health);
        Assert.True(a.GetComponent<ShellGameObject>().IsPooled);
        Assert.Equal(2, pool.IdleObjectListQueue.Count);
        // The queue is first in, first out: the idle clone left from the last batch comes out
        // before the returned one.
        Assert.NotSame(a, pool.RequestObject());
        Assert.Same(a, pool.RequestObject());
    }

    [Fact]
    public void FoodObjectPoolerHandsOutIdleFoodAndRefillsOnlyWhenNoneIsIdle()
    {
        var pool = new GameObject("Food Pool").AddComponent<FoodObjectPooler>();
        pool.InitCount = 1;
        pool.FoodList = new List<Food> { Prefab("Bread", typeof(Rigidbody)).AddComponent<Food>(), Prefab("Fish", typeof(Rigidbody)).AddComponent<Food>() };

        // Two requests give one Bread and one Fish clone, never two of the same food.
        var a = pool.RequestObject();
        var b = pool.RequestObject();
        Assert.Equal(1, Clones("Bread"));
        Assert.Equal(1, Clones("Fish"));
        Assert.NotEqual(a.name, b.name);
        var food = a.GetComponent<Food>();
        Assert.True(a.activeSelf && !food.IsPooled);
        // Each food keeps a reference to the pool that handed it out.
        Assert.Same(pool, food._FoodObjectPooler);

        food.IsThrown = true;
        a.GetComponent<Rigidbody>().velocity = Vector3.up * 5;
        // Returning clears IsThrown as well as deactivating the food.
        pool.AddObjectToPool(a);
        Assert.False(a.activeSelf);
        Assert.True(food.IsPooled);
        Assert.False(food.IsThrown);

        Assert.Same(a, pool.RequestObject());
        // Handing food out again zeroes its velocity.
        Assert.Equal(Vector3.zero, a.GetComponent<Rigidbody>().velocity);
        Assert.Equal(2, Clones("Bread") + Clones("Fish"));
        // Only when no food is idle does the pool refill, adding one clone of each food type, 2 →
        // 4.
        pool.RequestObject();
        Assert.Equal(4, Clones("Bread") + Clones("Fish"));
    }

    /// <summary>Counts the rockets each launcher asks for, handing out one shared rocket.</summary>
    class CountingPool : RocketObjectPooler
    {
        /// <summary>
        /// Number of requests since the last read; fired reads it and then resets it to zero.
        /// </summary>
        public int Count;
        public Rocket Shared;

        /// <summary>
        /// Never instantiates anything: every launcher gets the one shared rocket, so only the
        /// request count matters.
        /// </summary>
        public override GameObject RequestObject(bool setActive = true)
        {
            Count++;
            return Shared.gameObject;
        }
    }

    [Fact]
    public void RocketDivisionFiresColumnsRowsAllButOneAndClampedSingles()
    {
        var rocket = new GameObject("Rocket").AddComponent<Rocket>();
        rocket.RocketModel = new GameObject("Model");
        rocket.RocketModel.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material("red") };
        var pools = new List<CountingPool>();
        var division = new GameObject("Division").AddComponent<RocketControllerDivision>();
        // Twelve launchers stand along x at 0..11, and only launcher 11 is at Level 1.
        for (int i = 0; i < 12; i++)
        {
            var launcher = new GameObject("Launcher " + i).AddComponent<RocketLauncher>();
            launcher.transform.position = new Vector3(i, 0, 0);
            launcher.Level = i == 11 ? 1 : 0;
            var pool = launcher.gameObject.AddComponent<CountingPool>();
            pool.Shared = rocket;
            launcher._RocketObjectPooler = pool;
            pools.Add(pool);
            division.RocketLauncherList.Add(launcher);
        }
        // Returns the indices of launchers that asked for a rocket since the last call, then
        // clears the counts.
        Func<int[]> fired = () =>
        {
            var r = pools.Select((p, i) => (p, i)).Where(x => x.p.Count > 0).Select(x => x.i).ToArray();
            pools.ForEach(p => p.Count = 0);
            return r;
        };

        // Column 2 fires launchers 2 and 8, six apart; row 0 fires 0–5 and row 7 fires 6–11.
        division.FireColumn(2);
        Assert.Equal(new[] { 2, 8 }, fired());
        division.FireRow(0);
        Assert.Equal(Enumerable.Range(0, 6), fired());
        division.FireRow(7);
        Assert.Equal(Enumerable.Range(6, 6), fired());
        division.FireAll();
        // FireAll fires 11 of the 12 launchers, leaving exactly one out.
        Assert.Equal(11, fired().Length);

        // The material is read once, and its colour is checked through this same reference after
        // each shot.
        var color = rocket.RocketModel.GetComponent<Renderer>().materials[0];
        // Index 40 is clamped to launcher 11, which moves the rocket to x = 11 and colours it
        // yellow; −3 is clamped to launcher 0, which colours it red.
        division.FireIndividual(40);
        Assert.Equal(new[] { 11 }, fired());
        Assert.Equal(new Vector3(11, 0, 0), rocket.transform.position);
        Assert.Equal(Color.yellow, color.color);
        division.FireIndividual(-3);
        Assert.Equal(new[] { 0 }, fired());
        Assert.Equal(Color.red, color.color);
        NoExceptions();
    }
}
