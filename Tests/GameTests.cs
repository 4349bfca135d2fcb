// Drives the host's scene as a player would: clicks, keys, drags, sends and frames.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Collects everything written to the console, including the host's sound lines that some tests
    /// search.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a reset host, empty
    /// prefs, random seed 1 and a freshly started scene.
    /// </summary>
    public GameTests()
    {
        System.Console.SetOut(output);
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        Random.InitState(1);
        Program.Start();
    }

    /// <summary>
    /// Execute's result is dropped, so a quit does not stop later commands; each command is still
    /// followed by one second of frames.
    /// </summary>
    static void Do(params string[] commands)
    {
        foreach (string c in commands)
        {
            Program.Execute(c);
        }
    }

    // Saves the prefs given as key, value pairs and builds the scene again.
    static void Reload(params object[] prefs)
    {
        // Keys and values alternate, so an odd count or a non-int value throws.
        for (int i = 0; i < prefs.Length; i += 2)
        {
            PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
        }
        EngineHost.LoadScene(0);
        EngineHost.Run(1);
    }

    /// <summary>
    /// The key joins season, level and "stars" with no separator, e.g. season 0 level 4 gives
    /// 04stars; each level gets 3 stars.
    /// </summary>
    static void SaveStars(int season, int first, int last)
    {
        for (int n = first; n <= last; n++)
        {
            PlayerPrefs.SetInt(season.ToString() + n + "stars", 3);
        }
    }

    /// <summary>
    /// GameObject.Find sees only active objects, so Text throws for a hidden one and Shown is false
    /// for it.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// The final ScreenText line is "buttons: " plus a list, and Substring(9) drops that prefix,
    /// which is nine characters long.
    /// </summary>
    static string[] Buttons() => Program.ScreenText().Split('\n').Last().Substring(9).Split(", ");
    static GameManager GM => GameObject.Find("GameManager").GetComponent<GameManager>();
    static AudioSource Ambience => GameObject.Find("Ambience1").GetComponent<AudioSource>();

    static void Shoot(float dx = 0, float dy = 0)
    {
        // The invariant format writes decimals with a point, matching the host's invariant
        // parsing, e.g. 2.5 and not 2,5; four seconds cover the shot's flight and slow motion.
        Do(System.FormattableString.Invariant($"drag {dx} {dy}"), "key Z", "wait 4");
    }

    /// <summary>
    /// Each season's panel holds buttons named 1 to 20, so only the one in the open panel is taken.
    /// </summary>
    static LevelButton LevelButton(string name) =>
        EngineHost.Objects.Select(o => o.GetComponent<LevelButton>()).First(b => b != null && b.name == name && b.gameObject.activeInHierarchy);

    [Fact]
    public void MenuShowsCoinsStarsAndUnlockedLevelsAndSeasons()
    {
        Assert.Equal("300", Text("Coins"));
        Assert.Equal("0", Text("Stars"));
        Assert.DoesNotContain("Season2", Buttons());
        // 03lock and 03stars unlock level 3 of season 1 with 2 stars, so level 2 stays locked and
        // two of level 3's stars show.
        Reload("03lock", 1, "03stars", 2);
        Do("click Season1");
        Assert.Equal("2", Text("Stars"));
        Assert.Contains("1", Buttons());
        Assert.Contains("3", Buttons());
        Assert.DoesNotContain("2", Buttons());
        Assert.Equal(new[] { true, true, false }, LevelButton("3").starsSprites.Select(s => s.activeSelf));
        Assert.False(LevelButton("3").lockImage.activeSelf);
        // Levels 4 to 19 at 3 stars add 48 to the 2 already saved, giving 50, and season 2 opens.
        SaveStars(0, 4, 19);
        Reload();
        Assert.Equal("50", Text("Stars"));
        Assert.Contains("Season2", Buttons());
        Assert.DoesNotContain("Season3", Buttons());
        Assert.False(Shown("Season2Lock"));
        // Level 20 adds 3 and season 2 levels 1 to 9 add 27, giving 80 stars, and season 3 opens.
        SaveStars(0, 20, 20);
        SaveStars(1, 1, 9);
        Reload();
        Assert.Equal("80", Text("Stars"));
        Assert.Contains("Season3", Buttons());
        Assert.False(Shown("Season3Lock"));
    }

    [Fact]
    public void StartingALevelShowsItsTerrainTargetArrowsAndWind()
    {
        // 02lock unlocks level 2 for the second half of the test.
        Reload("02lock", 1);
        Do("click Season1", "click 1");
        Assert.True(GM.terrains[0].activeSelf);
        Assert.Equal("0/100", Text("Score"));
        Assert.Equal("2", Text("Arrows"));
        Assert.Equal("Level 1", Text("LevelNumber"));
        Assert.Equal("Required Score          100", Text("RequiredScore"));
        Assert.Equal("", Text("Wind"));
        Assert.Null(GameObject.Find("WindDirection").GetComponent<Image>().sprite);
        Assert.NotNull(GameObject.FindWithTag("TargetObject"));
        // Level 2 needs 110, which is 100 plus 10 per level after the first, and has wind since
        // even levels do.
        Do("click Menu", "click Season1", "click 2");
        Assert.Equal("0/110", Text("Score"));
        Assert.Equal(GM.windSpeed.ToString("0.0"), Text("Wind"));
        Assert.NotEqual("0.0", Text("Wind"));
        Assert.NotNull(GameObject.Find("WindDirection").GetComponent<Image>().sprite);
    }

    [Fact]
    public void PlayZoomsToTheArrowAndADragTurnsTheAim()
    {
        Do("click Season1", "click 1", "click Play");
        CameraControll rig = GM._CC;
        Assert.True(rig.isZoomView);
        Assert.Equal(GM._PB.zoomCamPosition.position, rig.transform.position);
        Transform arrow = GM._PB.leftHandArrow;
        // Before any drag the arrow points along +x, so its z component is near 0.
        Assert.InRange(arrow.forward.z, -0.03f, 0.03f);
        Do("drag 5 0");
        Assert.InRange(arrow.forward.z, -0.12f, -0.05f);
    }

    [Fact]
    public void ShootingScoresBullseyeBoardAndWheelInSlowMotion()
    {
        // Z from the play view fires at once; time is slowed to 0.001 and the ambience lowered
        // until the shot ends.
        Do("click Season1", "click 1", "click Play", "key Z");
        Assert.Equal(0.001f, Time.timeScale);
        Assert.InRange(Ambience.volume, 0.3f, 0.5f);
        Do("wait 4");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, Ambience.volume);
        Assert.Equal("100/100", Text("Score"));
        Assert.Equal("2", Text("Arrows"));
        Assert.Equal(1, GM.bullseyecount);
        // Aiming 2.5 off centre adds 50, taking the score to 150, and the HUD Shoot button fires
        // as Z does.
        Do("drag 2.5 0", "click Shoot", "wait 4");
        Assert.Equal("150/100", Text("Score"));
        Assert.Equal("1", Text("Arrows"));
        Assert.Contains("sound: arrowRelease", output.ToString());
        Assert.Contains("sound: arrowHitSandBag", output.ToString());
        Assert.Contains("sound: achievement", output.ToString());

        // All 60 season 1 stars plus 21 from season 2 levels 1 to 7 give 81, above the 80 that
        // opened season 3 in the menu test.
        SaveStars(0, 1, 20);
        SaveStars(1, 1, 7);
        Reload();
        Do("click Season3", "click 1", "click Play");
        Shoot(1.7f);
        Transform wheel = GameObject.FindWithTag("Hitable").transform;
        float d = Vector3.Distance(GameObject.FindWithTag("Arrow").transform.position, wheel.position);
        // The off-centre shot lands more than 0.2 from the wheel centre, and the score must equal
        // the wheel's own banding of that distance.
        Assert.True(d > 0.2f);
        Assert.Equal(wheel.GetComponent<HitableObjects>().calculateScore(d), GM.score);
    }

    [Fact]
    public void MissesCountAndTheMissTriggerRemovesTheArrow()
    {
        Do("click Season1", "click 1", "click Play");
        // Aiming 5 down misses the target, and the arrow stays in the scene.
        Shoot(0, -5);
        Assert.Equal(1, GM.missedArrows);
        Assert.Equal("0/100", Text("Score"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Arrow"));
        // 3.5 s after release: the 3 s flight is over and, with no 1 s ramp, time runs at once.
        Do("drag 10 0", "key Z", "wait 1.5");
        Assert.Equal(2, GM.missedArrows);
        Assert.Equal("Missed!", Text("AddOrMiss"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Single(GameObject.FindGameObjectsWithTag("Arrow"));
        // An object with none of the game's tags counts as a miss too.
        new GameObject("Rock").AddComponent<BoxCollider>().transform.position = new Vector3(10, 1.8f, 0);
        // Restart clears the count, then the shot into the untagged box counts one miss and time
        // is back to normal 1.5 s later.
        Do("click Restart", "wait 1", "key Z", "wait 1.5");
        Assert.Equal(1, GM.missedArrows);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PassRestartNextAndMenu()
    {
        // giveMeCash lifts the coins from 300 to 1300, so after the 250 reward they read 1550.
        Do("send SoundManager giveMeCash", "click Season1", "click 1", "click Play");
        Shoot();
        Shoot(2.5f);
        Shoot(-2.5f);
        Assert.Equal("Passed!", Text("Title"));
        Assert.Equal("250", Text("Reward"));
        Assert.Equal("starOn", GameObject.Find("DontMissStar").GetComponent<Image>().sprite.name);
        Assert.Equal(1550, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(3, PlayerPrefs.GetInt("01stars"));
        Assert.Equal(200, PlayerPrefs.GetInt("01highscore"));
        Assert.Equal(1, PlayerPrefs.GetInt("02lock"));
        Assert.Contains("Next", Buttons());

        // A weaker replay keeps the saved stars and high score.
        Do("click Restart", "wait 1");
        Assert.Equal("0/100", Text("Score"));
        Assert.Equal("2", Text("Arrows"));
        Shoot();
        Shoot(10);
        Shoot(10);
        Assert.Equal("starOff", GameObject.Find("DontMissStar").GetComponent<Image>().sprite.name);
        Assert.Equal(3, PlayerPrefs.GetInt("01stars"));
        Assert.Equal(200, PlayerPrefs.GetInt("01highscore"));

        Do("click Next");
        Assert.Equal("Level 2", Text("LevelNumber"));
        Assert.Equal("0/110", Text("Score"));
        Assert.Single(GameObject.FindGameObjectsWithTag("TargetObject"));
        // The menu shows 1750 coins, 200 more than after the first pass, and the 3 stars saved for
        // level 1.
        Do("click Menu");
        Assert.Equal("1750", Text("Coins"));
        Assert.Equal("3", Text("Stars"));
        Assert.True(Shown("Menu"));
        Assert.False(Shown("HUD"));
    }

    [Fact]
    public void FailingGivesNoReward()
    {
        Do("click Season1", "click 1", "click Play");
        Shoot(10);
        Shoot(10);
        Assert.Equal("Failed!", Text("Title"));
        Assert.True(Shown("Failed"));
        Assert.False(Shown("Passed"));
        Assert.Equal("0", Text("Reward"));
        // Coins read with the starting default of 300 stay unchanged, and level 2 stays locked.
        Assert.Equal(300, PlayerPrefs.GetInt("Coins", 300));
        Assert.Equal(0, PlayerPrefs.GetInt("02lock"));
    }

    [Fact]
    public void TheLastLevelOfASeasonShowsNoNext()
    {
        // 019lock opens level 19, the last but one of season 1; 20 levels are built per season, so
        // level 20 shows no Next.
        Reload("019lock", 1);
        Do("click Season1", "click 19", "click Play");
        for (int i = 0; i < 6; i++)
        {
            Shoot();
        }
        Assert.Contains("Next", Buttons());
        Do("click Next", "click Play");
        for (int i = 0; i < 7; i++)
        {
            // Aims against the wind, which this level has.
            Shoot(System.MathF.Atan(GM.windSpeed / 45) * Mathf.Rad2Deg);
        }
        Assert.Equal("Passed!", Text("Title"));
        Assert.DoesNotContain("Next", Buttons());
    }

    [Fact]
    public void PauseStopsTheGameAndContractModeHidesRestart()
    {
        Do("click Season1", "click 1", "click Play", "click Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("Restart", Buttons());
        // While paused time stops and Z fires no arrow; after Resume it does.
        Do("key Z");
        Assert.Equal("2", Text("Arrows"));
        Do("click Resume", "key Z");
        Assert.Equal("1", Text("Arrows"));
        // Contract mode is switched on by a message with a string argument, and the pause menu
        // then lacks Restart.
        Do("wait 4", "send GameManager gameModeSelect Contract", "click Pause");
        Assert.DoesNotContain("Restart", Buttons());
    }

    [Fact]
    public void CharacterShopBuysAndSelects()
    {
        Do("click Characters");
        Assert.Contains("CharacterSelect", Buttons());
        Do("click CharacterNext");
        Assert.Equal("7500", Text("CharacterPrice"));
        // Four steps from the first of four characters wrap back to it, which is owned, so Select
        // shows; one step back lands on the fourth.
        Do("click CharacterNext", "click CharacterNext", "click CharacterNext");
        Assert.Contains("CharacterSelect", Buttons());
        Do("click CharacterBack");
        Assert.Equal("22500", Text("CharacterPrice"));
        Do("click CharacterBuy");
        Assert.Equal("You do not have enough coins to unlocked.", Text("PopupText"));
        PlayerPrefs.SetInt("Coins", 8000);
        // With 8000 coins two steps from the fourth wrap to the second, at 7500, leaving 500.
        Do("click OK", "click CharacterNext", "click CharacterNext", "click CharacterBuy");
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        Assert.Contains("CharacterSelect", Buttons());
        Do("click OK", "click CharacterSelect");
        // Selecting the second character makes Player2 the active player and saves index 1.
        Assert.Same(GM._PBs[1], GM._PB);
        Assert.True(GameObject.Find("Player2") != null && GameObject.Find("Player1") == null);
        Assert.Equal(1, PlayerPrefs.GetInt("selectedPlayer"));
    }

    [Fact]
    public void ArrowAndBowShopsBuyAndSelect()
    {
        PlayerPrefs.SetInt("Coins", 5000);
        Do("click Arrows", "click ArrowNext");
        Assert.Equal("1500", Text("ArrowPrice"));
        Do("click ArrowBuy");
        Assert.Equal(3500, PlayerPrefs.GetInt("Coins"));
        Do("click OK", "click ArrowSelect", "click Bows", "click BowNext");
        Assert.Equal("3700", Text("BowPrice"));
        // 5000 less 1500 leaves 3500, below the bow's 3700, so the bow purchase is refused and the
        // coins stay.
        Do("click BowBuy");
        Assert.Equal("You do not have enough coins, play more hunts to earn coins.", Text("PopupText"));
        Assert.Equal(3500, PlayerPrefs.GetInt("Coins"));
        Do("click OK", "click Season1", "click 1", "click Play");
        // The bought arrow is the second of three, so only index 1 shows in both the left hand and
        // the hand arrows.
        Assert.Equal(new[] { false, true, false }, GM._PB.ArrowsInLeftHand.Select(a => a.activeSelf));
        Assert.Equal(new[] { false, true, false }, GM._PB.ArrowsToShow.Select(a => a.activeSelf));
        // A stored choice that changes in play leaves one arrow shown.
        PlayerPrefs.SetInt("PlayerArrow", 2);
        // wait 0 still runs the one second Execute adds, in which the changed pref takes effect.
        Do("wait 0");
        Assert.Equal(new[] { false, false, true }, GM._PB.ArrowsInLeftHand.Select(a => a.activeSelf));
        PlayerPrefs.SetInt("PlayerArrow", 0);
        Do("wait 0");
        Assert.Equal(new[] { true, false, false }, GM._PB.ArrowsInLeftHand.Select(a => a.activeSelf));
    }

    [Fact]
    public void SoundOffMutesMusicAndEffects()
    {
        Do("click Sound");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundStatus", 1));
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().mute);
        Assert.Equal("soundOff", GameObject.Find("Sound").GetComponent<Image>().sprite.name);
        Do("click Season1", "click 1", "click Play");
        Shoot();
        // With sound off no sound line reaches the output during a whole shot.
        Assert.DoesNotContain("sound:", output.ToString());
        Do("click Pause", "click Menu", "click Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundStatus", 1));
        Assert.False(GameObject.Find("Music").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void CashAndStarCallsAreShownAndSaved()
    {
        // giveMeCash adds 1000 to the starting 300.
        Do("send SoundManager giveMeCash");
        Assert.Equal("1300", Text("Coins"));
        Assert.Equal(1300, PlayerPrefs.GetInt("Coins"));
        // The 5 is passed as a string argument of the message.
        Do("send GameManager updateStars 5");
        Assert.Equal("5", Text("Stars"));
        Assert.Equal(5, PlayerPrefs.GetInt("stars"));
    }

    [Fact]
    public void EscapeQuits()
    {
        // Escape makes the host record a quit, so Execute returns false.
        Assert.True(Program.Execute("wait 0"));
        Assert.False(Program.Execute("key Escape"));
    }

    [Fact]
    public void WheelScoreBandsAndEdges()
    {
        HitableObjects h = new GameObject("wheel").AddComponent<HitableObjects>();
        // Distances pair with scores by position: 0.1 gives 100 and each larger step gives less,
        // down to 10 at 0.7; the last three expect 10 for 0.5 and 0.15 and 20 for 0.63.
        float[] distances = { 0.7f, 0.6f, 0.55f, 0.45f, 0.4f, 0.35f, 0.3f, 0.2f, 0.17f, 0.1f, 0.5f, 0.15f, 0.63f };
        int[] scores = { 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 10, 10, 20 };
        Assert.Equal(scores, distances.Select(h.calculateScore));
    }
}
