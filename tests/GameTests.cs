/*
 * Plays the game end to end through the host's Scene. Each test types commands such as click, tap,
 * wait, drag, key and pause, and captures what the host and the audio and application stubs print.
 * It checks that output together with saved PlayerPrefs and live components. All Run calls in one
 * test share one scene, so a test reads as one session, and clearing the field restarts the game
 * with saved data kept. The constructor resets prefs, audio flags, UI culture and seed before each
 * test. Parallel runs are disabled because Console.Out, the prefs file and static game fields are
 * shared by every test.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game through the host's scene and types shared/HOST.md's commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Enemies spawn at random; with this seed the first round lives past its first coin.
    /// </summary>
    private const int Seed = 1;

    /// <summary>
    /// Held across Run calls so commands act on one running game. xUnit builds a new GameTests for
    /// each test, so each test starts with null and therefore a fresh scene. Setting it back to
    /// null makes the next Run start the game again, like a relaunch, while PlayerPrefs keeps what
    /// was saved.
    /// </summary>
    private Scene scene;

    public GameTests()
    {
        // Empties the saved prefs file so values written by an earlier test, such as a best score
        // or a language, cannot change this one.
        PlayerPrefs.DeleteAll();
        // ScriptAudio reads its settings once per process, so a test that turns them off must not leak.
        ScriptAudio.isSounds = true;
        ScriptAudio.isMusic = true;
        // The launch test shows that with nothing saved the device culture picks the language, so
        // fixing it at en keeps the English strings the other tests expect.
        CultureInfo.CurrentUICulture = new CultureInfo("en");
        // Reseeding the stub's generator makes enemy spawns repeat from run to run, which the
        // round tests' timings depend on.
        UnityEngine.Random.InitState(Seed);
    }

    /// <summary>
    /// Starts the game if no scene runs, then types the commands, or only prints the screen; returns
    /// what was printed.
    /// </summary>
    private string Run(params string[] commands)
    {
        // The host prints screens and the stubs print sounds, music and quit to Console.Out, so
        // redirecting it captures both in order.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            // Created lazily: the first Run of a test starts the game at the main menu, and later
            // Runs continue it.
            scene = scene ?? new Scene();
            foreach (string command in commands)
            {
                scene.Command(command);
                // A print follows every command, so the returned text interleaves each command's
                // own output (sounds, refusals) with the screen it leads to.
                scene.Print();
            }
            // With no commands only the current screen is printed, which lets Screen read the
            // state without acting on it.
            if (commands.Length == 0)
            {
                scene.Print();
            }
        }
        finally
        {
            // Restored in finally so a command that throws still hands the real console back
            // before the test fails.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    private string[] Screen()
    {
        // Dropping empty entries removes the blank piece after the last line break, so the arrays
        // in the asserts compare line for line.
        return Run().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    private static T[] Active<T>()
    {
        // Gives tests direct access to game components, to move or inspect them beside the printed
        // screen.
        return UnityEngine.Object.FindObjectsOfType<T>();
    }

    /// <summary>
    /// Rows are (saved language, device culture, expected name line): a saved en beats a device sk,
    /// and with nothing saved sk gives the Slovak name while de gives the English one.
    /// </summary>
    [Theory]
    [InlineData(null, "sk", "CharacterName: Tuleň")]
    [InlineData(null, "de", "CharacterName: Seal")]
    [InlineData("en", "sk", "CharacterName: Seal")]
    public void LaunchSetsTheLanguageAndShowsTheMainMenu(string saved, string device, string name)
    {
        if (saved != null)
        {
            PlayerPrefs.SetString(ScreenSettings.KEY_USER_LANGUAGE, saved);
        }
        // Set after the constructor's en and before Screen creates the scene, so this row's device
        // culture is the one seen at launch.
        CultureInfo.CurrentUICulture = new CultureInfo(device);

        Assert.Equal(new[] { "screen: MainMenu", "Coins: 0", name, "[Play]", "[Left]", "[Right]", "[Settings]" }, Screen());
    }

    [Fact]
    public void HostAnswersUnknownCommandsAndHiddenButtons()
    {
        // An unknown command is reported, and the screen is still printed after it.
        Assert.Contains("unknown command: jump\nscreen: MainMenu", Run("jump"));
        // A click on a button not on screen is refused with its own message and leaves the menu as
        // it was.
        Assert.StartsWith("no visible button Yes\nscreen: MainMenu", Run("click Yes"));
    }

    [Fact]
    public void PlayCountsDownThenRunsBetweenTheLanesCollectingCoins()
    {
        // The tap falls within the countdown, and the missing swap sound shows it is ignored
        // there.
        string start = Run("click Play", "tap");
        Assert.Contains("sound: start", start);
        Assert.DoesNotContain("sound: swap", start);
        Assert.Equal(new[] { "screen: Game", "Coins: 0", "Score: 0", "Timer: 3" }, Screen());

        ScriptPlayer player = Active<ScriptPlayer>().Single();
        Run("wait 2.2");
        Assert.DoesNotContain("Timer: 1", Screen());
        // y is read once the countdown is over; 0.5 seconds later the player must be 400 units
        // higher, within 1, which is about 800 units a second.
        float y = player.transform.localPosition.y;
        Run("wait 0.5");
        Assert.Equal(y + 400, player.transform.localPosition.y, 1f);
        Assert.Equal("Seal_back", Active<SpriteRenderer>().Single().sprite.name);

        // With seed 1 the first coin is reached by about 3.9 seconds in (2.2 + 0.5 + 1.2). Taking
        // it plays coin then bounce, raises both counters to 1 and turns the player downward.
        string coin = Run("wait 1.2");
        Assert.Contains("sound: coin\nsound: bounce", coin);
        Assert.Contains("Coins: 1\nScore: 1", Run());
        Assert.Equal(ScriptPlayer.DirectionType.Down, player.Direction);
        // After the countdown a tap does swap, unlike the tap at the start.
        Assert.Contains("sound: swap", Run("tap"));
        Assert.Equal(ScriptPlayer.DirectionType.Up, player.Direction);
    }

    [Fact]
    public void EnemiesSpawnFromEitherSideAfterTheCountdownAndAreTakenBackOffTheRect()
    {
        // Two seconds in, still in the countdown, no enemy exists yet.
        Run("click Play", "wait 2");
        Assert.Empty(Active<ScriptEnemy>());
        // A screen-space canvas has its world origin at the screen's centre.
        Active<ScreenControler>().Single().transform.position = new Vector3(540, 960, 0);

        // 0.2 seconds more, 2.2 in all, brings exactly one enemy.
        Run("wait 0.2");
        ScriptEnemy enemy = Active<ScriptEnemy>().Single();
        Vector3 position = enemy.transform.localPosition;
        // It starts 540 to 650 units from the centre on either side. The product below is negative
        // only if it moves toward the centre: x = -600 needs velocity.x > 0.
        Assert.InRange(Math.Abs(position.x), 540, 650);
        Assert.True(position.x * enemy.GetComponent<Rigidbody2D>().velocity.x < 0);
        // The five allowed heights are 200 apart, from -500 to 300.
        Assert.Contains(position.y, new[] { -500f, -300f, -100f, 100f, 300f });

        // 600 is inside the spawn band, so the enemy must survive a step; 1100 is past it, and the
        // enemy is switched off.
        enemy.transform.localPosition = new Vector3(600, position.y, 0);
        Run("wait 0.02");
        Assert.True(enemy.gameObject.activeSelf);
        enemy.transform.localPosition = new Vector3(1100, position.y, 0);
        Run("wait 0.02");
        Assert.False(enemy.gameObject.activeSelf);
    }

    /// <summary>
    /// Rows: a saved best of 100 outlasts this round's score of 1 and Replay starts a new
    /// countdown; a best of 0 is beaten and Menu returns to the main menu. Each row's result text
    /// must appear once the dialog is up.
    /// </summary>
    [Theory]
    [InlineData(100, "Best: Best: 100", "Replay", "Timer: 3")]
    [InlineData(0, "sound: snowball", "Menu", "screen: MainMenu")]
    public void MeetingAnEnemyEndsTheRoundWithTheResultDialog(int best, string result, string button, string next)
    {
        PlayerPrefs.SetInt("BestScore", best);
        // By 3.8 seconds the countdown is over and at least one enemy exists to place on the
        // player.
        Run("click Play", "wait 3.8");
        ScriptPlayer player = Active<ScriptPlayer>().Single();
        ScriptEnemy enemy = Active<ScriptEnemy>().First();
        // Putting the enemy on the player's position forces a hit at the next step.
        enemy.transform.position = player.transform.position;

        Assert.Contains("sound: die", Run("wait 0.02"));
        Assert.False(player.isAlive);
        Assert.Equal(0, enemy.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Single(Active<ParticleSystem>(), clouds => clouds.isPlaying);
        // 0.6 seconds after the hit the dialog is not up yet; it appears within the next second.
        Assert.DoesNotContain("Result", Run("wait 0.6"));

        // Escape and pause are sent while the dialog shows; the Result line and both buttons read
        // afterwards show they do not dismiss it.
        string shown = Run("wait 1", "key escape", "pause");
        Assert.Contains(result, shown);
        Assert.Empty(Active<ScriptEnemy>());
        Assert.Equal(new[] { "Result: 1", "[Replay]", "[Menu]" }, Screen().Where(line => line.StartsWith("Result") || line.StartsWith("[")));
        // The stored best becomes the higher of the old best and this round's 1: 100 stays 100, 0
        // becomes 1.
        Assert.Equal(Math.Max(best, 1), PlayerPrefs.GetInt("BestScore", 0));
        Assert.Contains(next, Run("click " + button));
    }

    [Fact]
    public void EscapeAndPauseGoBackFromARoundAndEscapeQuitsTheMenu()
    {
        // Both Runs use one scene, so the second starts from the menu the first returned to.
        Assert.Contains("sound: click\nscreen: MainMenu", Run("click Play", "key escape"));
        Assert.Contains("sound: click\nscreen: MainMenu", Run("click Play", "pause"));
        // At the menu escape quits, which the stub only prints, so the test process keeps running.
        Assert.Contains("quit", Run("key escape"));
    }

    [Fact]
    public void CarouselTurnsOneStepAndShowsTheFrontCharacter()
    {
        // One step right brings the Walrus to the front; it is locked, so its price and Buy
        // replace Play.
        Assert.Contains("sound: swipe", Run("click Right"));
        Assert.Equal(new[] { "screen: MainMenu", "Coins: 0", "CharacterName: Walrus", "CharacterPrice: 150", "[Buy]", "[Left]", "[Right]", "[Settings]" }, Screen());

        // Each wait 0.3 lets the turn settle before the next input; the Seal's sound plays only
        // once it has.
        Assert.Contains("CharacterName: Seal", Run("wait 0.3", "drag left"));
        Assert.Contains("sound: seal", Run("wait 0.3"));
        string penguin = Run("click Left", "wait 0.3");
        Assert.Contains("CharacterPrice: 1000", penguin);
        Assert.DoesNotContain("sound: penguin", penguin);
        // Dragging right from the 1000-coin character returns to the unlocked Seal, which shows
        // Play.
        Assert.Contains("[Play]", Run("drag right"));
    }

    [Fact]
    public void TheExactPriceBuysACharacterThatStaysUnlocked()
    {
        // 150 equals the Walrus price, the edge case where buying must still be allowed.
        ScreenControler.PlayerCoins = 150;
        Run("click Right", "click Buy");
        Assert.Contains("BuyMessage: Buy Walrus for 150 coins?", Screen());

        Assert.Contains("sound: unlock", Run("click Yes"));
        // Coins drop 150 → 0 and the Walrus now shows Play, keeping its price line.
        Assert.Equal(new[] { "screen: MainMenu", "Coins: 0", "CharacterName: Walrus", "CharacterPrice: 150", "[Play]", "[Left]", "[Right]", "[Settings]" }, Screen());

        // A new scene on the next Run shows the unlock was saved, not only held in the running
        // game.
        scene = null;
        Assert.Contains("CharacterName: Walrus\n[Play]", Run("click Right"));
    }

    [Fact]
    public void TooFewCoinsOrNoBuysNothing()
    {
        // 149 is one short: Buy opens a dialog with only Ok, and Ok closes it.
        ScreenControler.PlayerCoins = 149;
        Run("click Right", "click Buy");
        Assert.Contains("[Ok]", Screen());
        Assert.DoesNotContain("[Ok]", Run("click Ok"));

        ScreenControler.PlayerCoins = 150;
        // With exactly enough, No closes the confirm dialog; coins stay 150 and the Walrus stays
        // locked.
        Assert.Contains("Coins: 150\nCharacterName: Walrus\nCharacterPrice: 150\n[Buy]", Run("click Buy", "click No"));
        Assert.DoesNotContain("[No]", Run());
    }

    [Fact]
    public void MusicAndSoundsSwitchAtOnceAndAreSaved()
    {
        Run("click Settings");
        // Music off stops the playing track at once.
        string off = Run("click Music", "click Sounds");
        Assert.Contains("music: stop", off);
        Assert.Contains("MusicText: Music off\nSoundsText: Sounds off", Run());
        // Both flags are saved as 0, so the sum is 0 only if both were written; either missing
        // would add its default of 1.
        Assert.Equal(0, PlayerPrefs.GetInt("isMusic", 1) + PlayerPrefs.GetInt("isSounds", 1));

        // With sounds off, neither Back's click nor the carousel's swipe prints a sound line.
        Assert.DoesNotContain("sound:", Run("click Back", "click Right"));
        // Turning music back on restarts the menu track at once.
        Assert.Contains("music: menu", Run("click Settings", "click Music"));
    }

    [Fact]
    public void TheChosenLanguageIsSavedForTheNextStart()
    {
        Run("click Settings", "click Slovak");
        // The choice is saved as the language code under ScreenSettings' key.
        Assert.Equal("sk", PlayerPrefs.GetString(ScreenSettings.KEY_USER_LANGUAGE, ""));

        // A new process would start in the default language.
        SmartLocalization.LanguageManager.Instance.ChangeLanguage("en");
        // Dropping the scene relaunches the game, and the saved sk must win over the en just set.
        scene = null;
        Assert.Contains("CharacterName: Tuleň", Run());
        // Choosing English in Settings applies at once, before any relaunch.
        Assert.Contains("CharacterName: Seal", Run("click Settings", "click English", "click Back"));
    }

    [Fact]
    public void AboutShowsTheAppLabelAndVersionAndBackButtonsReturn()
    {
        // About is reached through Settings, and each Back goes one screen up: About to Settings,
        // then to MainMenu.
        Run("click Settings", "click About");
        Assert.Equal(new[] { "screen: About", "Coins: 0", "GameName: Example Game", "Version: Version: 1.0", "[Back]" }, Screen());
        Assert.Contains("sound: click\nscreen: Settings", Run("click Back"));
        Assert.Contains("screen: MainMenu", Run("click Back"));
    }

    [Fact]
    public void CommonHelpers()
    {
        Run();
        Assert.Equal("com.example.game", Common.BundleIdentifier);
        Assert.False(Common.isRoot);
        Assert.Equal(NetworkInterface.GetIsNetworkAvailable(), Common.IsInternetConnection);
        // Minutes are not folded into hours: 75 s → 1:15, 3700 s → 61 min 40 s → 61:40.
        Assert.Equal("1:15", Common.SecondsToTime(75));
        Assert.Equal("61:40", Common.SecondsToTime(3700));
        // Lowercase hex of the well-known MD5 of abc.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Common.CalculateMd5Hash("abc"));
        // Angles are in degrees and signed: straight down is -90 and the diagonal (1, 1) is 45,
        // each within 3.
        Assert.Equal(-90, Common.Angle(new Vector3(0, -1, 0)), 3f);
        Assert.Equal(45, Common.Angle(new Vector3(1, 1, 0)), 3f);
        // Checked over 100 draws, since a single draw could land in range by chance.
        Assert.All(Enumerable.Range(0, 100), i => Assert.InRange(Common.GetRandomGausian(10, 4), 8, 12));
    }

    [Fact]
    public void EaseInBackGivesOneCurveForFloatsAndVectors()
    {
        Assert.Equal(-0.0877f, myTween.easeInBack(0f, 1f, 0.5f), 3f);
        // The Vector3 overload must give, per axis, exactly the float overload's value; here x
        // from 0 to 1 at t = 0.5.
        Assert.Equal(myTween.easeInBack(Vector3.zero, Vector3.one, 0.5f).x, myTween.easeInBack(0f, 1f, 0.5f));
    }
}
