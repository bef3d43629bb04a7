/*
 * Plays each job end to end through the Play helpers, starting from the fresh PlayerPrefs file and
 * started program that the Play constructor sets up. Each fact sends click, key, press, move,
 * release and wait commands through Run. It then checks scene names, PlayerPrefs values, sprite
 * names, positions and the captured console output. Facts that call Program.Start again begin a
 * second session on the same PlayerPrefs file, so any Save must come before the click that opens
 * the screen it seeds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One short test for each job in JOBS.md.
public class JobTests : Play
{
    [Fact]
    public void MainMenuSeedsKeysSpinsRingsAndPlaysMusic()
    {
        Run("wait 0.5");
        Assert.Equal("loadingScene", Engine.scene);
        // Pairing HasKey with the value separates a stored 0 from the 0 that GetInt returns for a
        // missing key, so the menu must really write each key.
        foreach (string key in new[] { "HighScore", "Coins", "CountBuy", "OverMap" }) Assert.Equal((true, 0), (PlayerPrefs.HasKey(key), Pref(key)));
        Assert.Equal((1, 1), (Pref("Music"), Pref("Sound")));
        Assert.True(Find("ring1").transform.eulerAngles.z > 0);
        Assert.True(Find("musicBg").GetComponent<AudioSource>().isPlaying);
        // The ad lines are read from the StringWriter that Play installs with Console.SetOut, so
        // anything the game prints lands here.
        Assert.Contains("HandleAdLoaded event received", output.ToString());
        Assert.Contains("Ad: rewarded video shown", output.ToString());
    }

    [Fact]
    public void SettingsPanelTogglesMusicAndSoundAndLastsIntoARound()
    {
        Run("click btnSettings", "wait 3");
        Assert.True(Find("BarSetting").transform.position.y < 0);
        // btnPlay is clicked while the settings panel is open, and the scene must stay
        // loadingScene, so an open panel keeps the play button from starting a round.
        Run("click btnPlay", "click BoxMS");
        Assert.Equal("loadingScene", Engine.scene);
        Assert.Equal(0, Pref("Music"));
        Assert.False(Find("musicBg").GetComponent<AudioSource>().isPlaying);
        Assert.Null(Find("checkMS"));
        Run("click BoxMS", "click BoxS");
        Assert.Equal((1, 0), (Pref("Music"), Pref("Sound")));
        Assert.True(Find("musicBg").GetComponent<AudioSource>().isPlaying);
        Assert.NotNull(Find("checkMS"));
        Assert.Null(Find("checkS"));
        Run("click Close");
        // The third argument compares to three decimal places, so the bar only has to come back
        // close to 9.53.
        Assert.Equal(9.53f, Find("BarSetting").transform.position.y, 3);
        Run("click btnPlay", "wait 0.1");
        Assert.Equal("play", Engine.scene);
        Assert.False(Find("musicBg").GetComponent<AudioSource>().isPlaying);
        // With no weapon bought, the round's weapon sound must be the very object in entry 2; the
        // baseball round further down expects entry 3.
        Assert.Same(Game.soundWeaponsPlayer[2], Game._soundWeaponsPlayer);
        Assert.True(Game.musicBGPlay.isPlaying);
    }

    [Fact]
    public void QuitPromptTakesASecondEscapeAndYesQuits()
    {
        Run("key Escape", "wait 1");
        // One Escape leaves quit1 at its hidden x near -22.07; only the second Escape brings quit1
        // to -1.75 and quit2 to 0.137.
        Assert.Equal(-22.07f, X("quit1"), 2);
        Run("key Escape", "wait 1");
        Assert.Equal((-1.75f, 0.137f), (X("quit1"), X("quit2")));
        // btnPlay is pressed while the prompt is up and must not start a round; No sends both
        // halves back to where they began.
        Run("click btnPlay", "click No", "wait 1");
        Assert.Equal("loadingScene", Engine.scene);
        Assert.Equal((-22.07f, 18.18f), (X("quit1"), X("quit2")));
        Run("key Escape", "key Escape", "wait 1", "click Yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ClassicRoundScoresShowsBadgesAndPauses()
    {
        Run("click btnPlay", "wait 0.1");
        Assert.Equal("BG[0]", SpriteOf("BG"));
        Ready();
        Assert.True(X("ready") > 3);
        // After the first shot the score reads 1 and HighScore is already saved as 1, so the high
        // score is stored during the round.
        Assert.Equal(("1", 1), (Text("textScore"), Pref("HighScore")));
        Assert.Equal("player[" + Game.idPlayerChoose + "]", SpriteOf("player"));
        Shoot(8);
        Assert.Equal(("8", "HighScore: 8", 8), (Text("textScore"), Text("textHighScore"), Pref("HighScore")));
        Assert.True(Game.countComboX2 + Game.countComboX3 > 0);
        // Pause stops time completely, and clicking paused sets the scale back to 1.
        Run("click pause");
        Assert.Equal(0, Time.timeScale);
        Run("click paused");
        Assert.Equal(1, Time.timeScale);
        Run("click pause", "click backLoadingBG", "wait 0.1");
        Assert.Equal("loadingScene", Engine.scene);
    }

    [Fact]
    public void EnemyLeftStandingLosesAndTheBarSavesCoins()
    {
        Run("click btnPlay");
        Shoot(9);
        // livePlayer turns true once the round is lost, as the youLose check after it and
        // TheThirdMissLosesTheRound show, so this waits for the loss.
        WaitUntil(() => Game.livePlayer);
        Assert.NotNull(Find("youLose"));
        Run("wait 1");
        Assert.Equal(("Score: 9", "HighScore: 9"), (Text("score"), Text("highScore")));
        // The label shows the nine shots, but only 2 coins are saved: one coin per four shots in
        // classic, 9 / 4 = 2 with the remainder dropped.
        Assert.Equal(("Coins: 9 (Tax-excluded)", 2), (Text("coins"), Pref("Coins")));
        Run("wait 3");
        Assert.Equal("loadingScene", Engine.scene);
    }

    [Fact]
    public void MapScreenUnlocksDragsAndLoadsAChosenMap()
    {
        Save("OverMap", 2);
        Run("click btnChallenge", "key Escape", "wait 0.1");
        Assert.Equal("loadingScene", Engine.scene);
        Run("click btnChallenge", "press 0 0", "move 0 20", "release", "wait 0.5");
        Assert.Equal(10, Find("barMap").transform.position.y, 2);
        // Unlocked maps are drawn at alpha 0.5 and locked ones at 1. With OverMap 2, Map, Map2 and
        // Map3 are unlocked, which is OverMap + 1 maps.
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 1f }, new[] { "Map", "Map2", "Map3", "Map4" }.Select(Alpha));
        Assert.True(Find("star1").transform.eulerAngles.z > 0);
        Run("click Map3");
        Assert.Equal("Break", SpriteOf("Map3"));
        Assert.NotNull(Find("effectBreak"));
        Run("wait 1.1");
        // Map3 must start with 30 targets; Map shows 9 left after one shot and Map2 shows 19,
        // which points to ten targets per map number.
        Assert.Equal(("play", 3, 30), (Engine.scene, MapController.instance.IdMap, MapController.instance.numTarget));
    }

    [Fact]
    public void JungleMapCountsDownMovesJungleEnemiesAndUnlocksTheNext()
    {
        Save("OverMap", 1);
        ChooseMap("Map2");
        Assert.Equal("BG[1]", SpriteOf("BG"));
        Ready();
        // The label counts targets left rather than the score: 20 for Map2 minus the first shot
        // gives 19.
        Assert.Equal("Enemy:19", Text("textHighScore"));
        Shoot(3);
        Run("wait 1.1");
        Assert.NotEqual(-1f, X("enemyJungle1"));
        Shoot(20);
        Run("wait 1");
        Assert.True(X("level") > -3 && X("complete") < 3);
        Assert.Equal(2, Pref("OverMap"));
        Run("wait 3.5");
        Assert.Equal("Map", Engine.scene);
        Assert.True(Pref("Coins") >= 20);
    }

    [Fact]
    public void CoconutMapIsClearedByTappingCoconuts()
    {
        Save("OverMap", 6);
        ChooseMap("Map7");
        Assert.Equal(("BG[3]", "coconut[0]"), (SpriteOf("BG"), SpriteOf("coConut")));
        Shoot(1);
        // This is the enemy in the slot for the chosen shooter, whose index is idPlayerChoose - 1.
        // It must stand more than 3 units from the centre after one shot.
        Assert.True(System.Math.Abs(EmenyType2Controller.instance.enemy[Game.idPlayerChoose - 1].transform.position.x) > 3);
        Run("wait 3");
        Shoot(10);
        Run("wait 4.5");
        Assert.Equal(("Map", 7), (Engine.scene, Pref("OverMap")));
    }

    [Fact]
    public void ShopSellsTheBoomerangAndChoosesWeapons()
    {
        Save("Coins", 400);
        Run("click btnShop", "wait 0.1");
        Assert.Equal("Coins: 400", Text("coins"));
        Run("click btnBuyBmr", "wait 0.1");
        // The boomerang costs 150: 400 - 150 = 250. Buying it also picks it (ChooseWeapons 1) and
        // counts the purchase.
        Assert.Equal((250, 1, 1), (Pref("Coins"), Pref("ChooseWeapons"), Pref("CountBuy")));
        Assert.Equal(("Coins: 250", "player[1]"), (Text("coins"), SpriteOf("player")));
        // The buy button is gone and the chooseBmr marker is shown, so an owned weapon cannot be
        // bought twice.
        Assert.Null(Find("btnBuyBmr"));
        Assert.NotNull(Find("chooseBmr"));
        Run("click btnChoosePistol", "wait 0.1");
        Assert.Equal((0, "player[0]"), (Pref("ChooseWeapons"), SpriteOf("player")));
        Assert.Null(Find("chooseBmr"));
        Run("press 0 0", "move 0 -5", "release", "wait 0.5");
        Assert.Equal(-1, Find("barShopWeapons").transform.position.y, 2);
        Run("click BackSceneLoading", "wait 0.1");
        Assert.Equal("loadingScene", Engine.scene);
    }

    [Fact]
    public void WeaponsFlashThrowTheBoomerangAndShowTheBaseball()
    {
        Run("click btnPlay");
        Ready();
        Shoot(5);
        Run("wait 0.2");
        Shoot(6);
        // The six offsets are indexed by idPlayerChoose - 1, so the flash position depends on
        // which of the six shooters was drawn.
        float[] shotX = { -0.217f, -0.264f, -0.140f, 0.303f, 0.374f, 0.25f };
        Assert.Equal(shotX[Game.idPlayerChoose - 1], X("effectShot"));
        // Restarting keeps the PlayerPrefs file that the constructor chose, so the Save that
        // follows carries into the new session.
        Program.Start();
        Save("ChooseWeapons", 1);
        Run("click btnPlay");
        Shoot(1);
        Assert.Equal("playerBmr[" + Game.idPlayerChoose + "]", SpriteOf("player"));
        Run("wait 0.2");
        Vector3 boomerang = Find("boomerang(Clone)").transform.position, slot = Game.enemy[Game.idPlayerChoose - 1].transform.position;
        // After 0.2 s the boomerang must be on the same side as the target slot (x values of equal
        // sign) and within 0.5 of its height.
        Assert.True(boomerang.x * slot.x > 0 && System.Math.Abs(boomerang.y - slot.y) < 0.5f);
        Run("wait 0.4");
        Assert.Null(Find("boomerang(Clone)"));
        Program.Start();
        Save("OverMap", 6);
        Save("ChooseWeapons", 2);
        ChooseMap("Map7");
        Assert.Equal("playerBaseball[0]", SpriteOf("player"));
        Assert.Same(Game.soundWeaponsPlayer[3], Game._soundWeaponsPlayer);
    }

    [Fact]
    public void AdsAreRequestedOfferedAndShownAtARoundsEnd()
    {
        Assert.Contains("HandleAdLoaded event received", output.ToString());
        TestBanner.instance.HideBanner();
        Assert.Contains("Ad: banner hidden", output.ToString());
        for (int i = 0; i < 30; i++) BGLoading.instance.RandomShowInter();
        // With Random seeded to 7 in Play, thirty calls must print exactly one interstitial line.
        Assert.Single(output.ToString().Split('\n'), l => l.StartsWith("Ad: interstitial shown"));
    }

    [Fact]
    public void CloudsScrollAndWrapAndTheSmokeKeepsPlaying()
    {
        Run("wait 1");
        Assert.True(X("cloud1") > -5 && X("cloud2") < 5);
        Run("wait 16");
        // Seventeen seconds carry the clouds past ±14, after which they wrap around.
        Assert.True(X("cloud1") < -14 && X("cloud2") > 14);
        Assert.True(Find("WhiteSmoke").GetComponent<ParticleSystem>().isPlaying);
    }
}
