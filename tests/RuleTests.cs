/*
 * Pins down the rules the job tests rely on: coin rewards, map unlocking, shop prices, which
 * weapon each map keeps, lives, the enemy counter, spawn pace, and the coconut and witch hazards.
 * Several facts write GameController fields directly and then wait one short step so the game can
 * act on the new values. Cases that call Program.Start reuse the same PlayerPrefs file, so each
 * one seeds its keys afterward.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on.
public class RuleTests : Play
{
    [Fact]
    public void CoinRewardIsOnePerFourShotsInClassicAndEveryShotPlusCombosInChallenge()
    {
        Run("click btnPlay");
        Shoot(7);
        WaitUntil(() => Game.livePlayer);
        Run("wait 1.5");
        // Seven classic shots give 7 / 4 = 1 coin.
        Assert.Equal(1, Pref("Coins"));

        Program.Start();
        Save("Coins", 0);
        ChooseMap("Map");
        Ready();
        Shoot(10);
        Run("wait 1.2");
        (Game.countComboX2, Game.countComboX3, Game.countComboX4) = (5, 5, 5);
        Run("wait 1");
        // The combo counts are forced after the round is won. They are weighted 2, 5 and 7 and the
        // total is divided by 5: 10 + (10 + 25 + 35) / 5 = 24.
        Assert.Equal(10 + (5 * 2 + 5 * 5 + 5 * 7) / 5, Pref("Coins"));
    }

    [Fact]
    public void MapsUnlockUpToOverMapAndALockedMapIgnoresTaps()
    {
        Run("click btnChallenge", "wait 0.1");
        // With OverMap unset, only the first map is unlocked.
        Assert.Equal(new[] { 0.5f, 1f }, new[] { "Map", "Map2" }.Select(Alpha));
        Run("click Map2", "wait 1.1");
        // A tap on a locked map changes nothing: the scene stays Map, the sprite is unchanged and
        // no break effect appears.
        Assert.Equal(("Map", "Map2"), (Engine.scene, SpriteOf("Map2")));
        Assert.Null(Find("effectBreak"));
        Save("OverMap", 5);
        Run("key Escape", "click btnChallenge", "wait 0.1");
        Assert.Equal(6, Unlocked());
        Save("OverMap", 11);
        Run("key Escape");
        ChooseMap("Map12");
        Assert.Equal(("BG[4]", "coconut[1]"), (SpriteOf("BG"), SpriteOf("coConut")));
        Ready();
        Shoot(25);
        Run("wait 4.5");
        // Clearing Map12 raises OverMap to 12, and exactly twelve maps still show as unlocked.
        Assert.Equal(("Map", 12, 12), (Engine.scene, Pref("OverMap"), Unlocked()));
        Assert.DoesNotContain("Exception", output.ToString());
        Run("click Map", "wait 1.2");
        Assert.Contains(Engine.Active, o => o.GetComponent<EnemyController>() != null);
        Assert.DoesNotContain(Engine.Active, o => o.name.StartsWith("thrower"));
    }

    /// <summary>
    /// Counts maps drawn at the unlocked alpha of 0.5; the first map's object is named Map, not
    /// Map1.
    /// </summary>
    static int Unlocked() => Enumerable.Range(1, 12).Count(i => Alpha(i == 1 ? "Map" : "Map" + i) == 0.5f);

    [Fact]
    public void ShopPricesAndTheMap6Condition()
    {
        Save("Coins", 149);
        Run("click btnShop", "click btnBuyBmr");
        Assert.Equal((149, 0), (Pref("Coins"), Pref("CountBuy")));
        Save("Coins", 150);
        Run("click btnBuyBmr");
        // 149 coins fail to buy the boomerang and 150 buy it, so the price is exactly 150.
        Assert.Equal((0, 1), (Pref("Coins"), Pref("CountBuy")));
        Save("Coins", 300);
        Run("click btnBuyBaseball");
        Assert.Equal((300, 1), (Pref("Coins"), Pref("CountBuy")));
        Save("OverMap", 6);
        Save("Coins", 299);
        Run("key Escape", "click btnShop", "wait 0.1");
        // Once OverMap reaches 6, the map-6 condition notice is gone, but the baseball still needs
        // 300 coins.
        Assert.Null(Find("conditionMap6"));
        Run("click btnBuyBaseball");
        Assert.Equal(299, Pref("Coins"));
        Save("Coins", 300);
        Run("click btnBuyBaseball", "wait 0.1");
        Assert.Equal((0, 2, 2), (Pref("Coins"), Pref("CountBuy"), Pref("ChooseWeapons")));
        Assert.NotNull(Find("btnChooseBaseball"));
    }

    [Fact]
    public void WeaponDropsFollowModeAndMap()
    {
        Save("OverMap", 11);
        // Each case reads ChooseWeapons back after the round starts. Classic play and Map drop the
        // baseball to 0, Map6 keeps the boomerang, Map7 keeps the baseball, and Map12 drops the
        // boomerang.
        foreach ((string map, int chosen, int kept) in new[] { ("btnPlay", 2, 0), ("Map", 2, 0), ("Map6", 1, 1), ("Map7", 2, 2), ("Map12", 1, 0) })
        {
            Program.Start();
            Save("ChooseWeapons", chosen);
            Run(map == "btnPlay" ? "click btnPlay" : "click btnChallenge", "click " + map, "wait 1.1");
            Assert.Equal(("play", kept), (Engine.scene, Pref("ChooseWeapons")));
        }
    }

    [Fact]
    public void TheThirdMissLosesTheRound()
    {
        Run("click btnPlay");
        Ready();
        Run("click 0 -3.5");
        // A tap on empty ground at (0, -3.5) counts as a miss and takes the highest heart still
        // shown.
        Assert.Equal((false, true), (Find("heart3") != null, Find("heart2") != null));
        Run("click 0 -3.5");
        Assert.Equal((false, true), (Find("heart2") != null, Find("heart1") != null));
        Assert.False(Game.livePlayer);
        Run("click 0 -3.5");
        Assert.Null(Find("heart1"));
        Assert.NotNull(Find("youLose"));
        // Only the third miss marks the round lost.
        Assert.True(Game.livePlayer);
    }

    [Fact]
    public void EnemyCountNeverGoesBelowZero()
    {
        ChooseMap("Map");
        Ready();
        Assert.Equal("Enemy:9", Text("textHighScore"));
        Game.countShot = 11;
        Run("wait 0.02");
        // With 11 shots against 10 targets the counter stops at 0 instead of -1. This label has a
        // space after the colon.
        Assert.Equal("Enemy: 0", Text("textHighScore"));
    }

    [Fact]
    public void SpawnPaceFollowsTheScore()
    {
        Run("click btnPlay");
        Ready();
        foreach ((int score, float seconds) in new[] { (49, 3f), (50, 2f), (99, 2f), (100, 1.5f), (149, 1.5f), (150, 1f) })
        {
            Game.countShot = score;
            Run("wait 0.02");
            // Game.time steps down at scores of 50, 100 and 150. It is compared for exact
            // equality.
            Assert.Equal(seconds, Game.time);
        }
    }

    [Fact]
    public void CoconutReachingTheShooterLoses()
    {
        Save("OverMap", 6);
        ChooseMap("Map7");
        WaitUntil(() => Find("coConut(Clone)") != null);
        Run("wait 2.1");
        Assert.True(Game.livePlayer);
        // An untouched coconut ends the round within 2.1 s of appearing and clears the player
        // sprite.
        Assert.Equal("none", SpriteOf("player") ?? "none");
    }

    [Fact]
    public void AnExpiredTrapSendsTheWitchToPoisonAndDropThePumpkin()
    {
        Save("OverMap", 4);
        ChooseMap("Map5");
        Ready();
        ShootUntil(() => Find("witchMove") != null);
        WaitUntil(() => Find("poisonWitch") != null);
        Assert.Equal(new Vector2(-1.5f, -1), (Vector2)Find("witchMove").transform.position);
        Run("wait 0.5");
        Assert.True(Find("pumpkin").transform.position.y < -1.5f);
    }

    [Fact]
    public void AnExpiredTrapThatComesBackLivesItsFullTime()
    {
        Save("OverMap", 4);
        ChooseMap("Map5");
        Ready();
        GameObject trap = null;
        // The lambda stores the first active trap in the outer variable. The fact waits for that
        // trap to expire, shoots until it returns, and then expects it to last past 0.5 s.
        ShootUntil(() => (trap = Game.witch.FirstOrDefault(w => w.activeInHierarchy)) != null);
        WaitUntil(() => !trap.activeInHierarchy);
        ShootUntil(() => trap.activeInHierarchy);
        Run("wait 0.5");
        Assert.True(trap.activeInHierarchy);
    }
}
