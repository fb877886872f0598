/*
 * Each test runs the built host as a child process with its own temporary PlayerPrefs file, passed
 * in the UNITY_PLAYERPREFS environment variable. It writes the whole command script to the host's
 * standard input and splits what the host prints into screens at each "== " marker. The tests then
 * check the text of those screens and the saved prefs file: the menu buttons, music muting that
 * persists across runs, the texture cursor, mole scoring and lives, the top list after game over,
 * and restarting.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// The menu and the mole game keep static "created" flags for the life of the process, so each test
// starts the built host afresh, with its own PlayerPrefs file, and reads the screens it prints.
public class MenuAndMoleGameTests : System.IDisposable {

    /// <summary>
    /// xUnit constructs the class anew for each test, so every test gets a fresh, empty file; tests
    /// may seed it before Run and read it afterwards.
    /// </summary>
    private readonly string prefs = Path.GetTempFileName();

    public void Dispose() {
        File.Delete(prefs);
    }

    private List<string> Run(params string[] commands) {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Host.dll")) {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        info.Environment["UNITY_PLAYERPREFS"] = prefs;
        using (Process host = Process.Start(info)) {
            // The whole script goes in at once, one command per line; closing the input marks the
            // end of the commands.
            host.StandardInput.Write(string.Join("\n", commands) + "\n");
            host.StandardInput.Close();
            // Reading all output before WaitForExit keeps the host from blocking on a full output
            // pipe.
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            // One screen for the start and one for each command.
            return output.Split("== ").Skip(1).ToList();
        }
    }

    /// <summary>
    /// Run(openGame)[2] is the screen printed after Start.
    /// </summary>
    private static readonly string[] openGame = { "click btnPlay", "click btnStart" };

    /// <summary>
    /// Screens 4 to 6 follow the three enemy clicks, and only one of those clicks scores, which
    /// gives the 10.
    /// </summary>
    private static readonly string[] scoreTen = openGame.Concat(new[] { "wait 1.5", "click enemy1", "click enemy2", "click enemy3" }).ToArray();

    // btnStart, btnMusic and btnCredits showing, btnPlay hidden.
    private static void AssertMenuAfterPlay(string screen) {
        Assert.DoesNotContain("btnPlay:", screen);
        Assert.Contains("btnStart: btnStart at", screen);
        Assert.Contains("btnMusic: btnMusic at", screen);
        Assert.Contains("btnCredits: btnCredits at", screen);
    }

    [Fact]
    public void MenuOpensFromTheAssetXmlWithOnlyPlayShowing() {
        // A command's message lands before the next "== " marker, so the failed click is checked
        // in screens[0], while screens[1] is the screen after it.
        List<string> screens = Run("click btnStart");
        Assert.StartsWith("menu", screens[0]);
        Assert.Contains("btnPlay: btnPlay at", screens[0]);
        Assert.DoesNotContain("btnStart:", screens[0]);
        Assert.DoesNotContain("btnMusic:", screens[0]);
        Assert.DoesNotContain("btnCredits:", screens[0]);
        Assert.Contains("nothing to click at btnStart", screens[0]);
        Assert.Contains("btnPlay: btnPlay at", screens[1]);
        Assert.DoesNotContain("btnStart:", screens[1]);
    }

    [Fact]
    public void PlayShowsTheOtherButtonsAndHidesItself() {
        AssertMenuAfterPlay(Run("click btnPlay")[1]);
    }

    [Fact]
    public void MusicMutesAndStaysMutedAfterARestartUntilClickedAgain() {
        // A second Run reuses the same prefs file, so the saved volume=0 makes btnMusicNo show
        // right after Play; the next click then unmutes and saves volume=100.
        Assert.Contains("btnMusic: btnMusicNo at", Run("click btnPlay", "click btnMusic")[2]);
        Assert.Contains("volume=0", File.ReadAllText(prefs));
        List<string> screens = Run("click btnPlay", "click btnMusic");
        Assert.Contains("btnMusic: btnMusicNo at", screens[1]);
        Assert.Contains("btnMusic: btnMusic at", screens[2]);
        Assert.Contains("volume=100", File.ReadAllText(prefs));
    }

    [Fact]
    public void CursorScriptHidesTheSystemCursorAndDrawsItsTextureUpAndLeftOfThePointer() {
        // btnPlay stands at world (0, 1): screen (400, 350), GUI (400, 250).
        string screen = Run("click btnPlay")[1];
        Assert.Contains("system cursor hidden", screen);
        // The texture sits 20 left and 20 up of the GUI point: 400 - 20 = 380 and 250 - 20 = 230.
        Assert.Contains("texture cursor at (380, 230)", screen);
    }

    [Fact]
    public void StartOpensTheMoleGame() {
        string screen = Run(openGame)[2];
        Assert.StartsWith("game", screen);
        Assert.Contains("box \"Score: 0  Lives: 3\"", screen);
    }

    [Fact]
    public void ARaisedEnemyHitScoresAndOneReachingTheTopCostsALife() {
        // Screens run 0 for the start, 1 Play, 2 Start, 3 at 1.5 s, 4 to 6 for the clicks, 7 at
        // 2.5 s and 8 at 4 s.
        List<string> screens = Run(scoreTen.Concat(new[] { "wait 1", "wait 1.5" }).ToArray());
        // Only the one raised enemy takes the click.
        int hit = Enumerable.Range(1, 3).Single(i => screens[3 + i].Contains("enemy" + i + ": dead at"));
        Assert.Contains("Score: 10  Lives: 3", screens[3 + hit]);
        Assert.Contains("Score: 10  Lives: 3", screens[7]);
        // One a second, a hidden one: by the fourth second each enemy has risen, the hit one too,
        // and the first after it has reached the top.
        Assert.Contains("enemy" + hit + ": enemy" + hit + " at", screens[7] + screens[8]);
        Assert.Contains("Score: 10  Lives: 2", screens[8]);
    }

    [Fact]
    public void GameOverOpensTheMenuWithTheScoreInTheTopList() {
        // The seeded scores 30 and 5 in keys 1 and 2 should end with the new 10 between them.
        File.WriteAllLines(prefs, new[] { "1=30", "2=5" });
        string screen = Run(scoreTen.Concat(new[] { "wait 6" }).ToArray()).Last();
        Assert.StartsWith("menu", screen);
        AssertMenuAfterPlay(screen);
        // The spacing inside these strings is matched literally.
        Assert.Contains("\"Score 1 -         30 points\"", screen);
        Assert.Contains("\"Score 2 -         10 points\"", screen);
        Assert.Contains("\"Score 3 -         5 points\"", screen);
    }

    [Fact]
    public void StartAgainRestartsTheKeptGameManager() {
        // The "wait 6" lets the game end; then Start is clicked again from the menu.
        string screen = Run(scoreTen.Concat(new[] { "wait 6", "click btnStart", "wait 0.5" }).ToArray()).Last();
        Assert.StartsWith("game", screen);
        // Exactly one box line means a single score box is drawn, and it shows the reset score and
        // lives.
        Assert.Single(screen.Split('\n'), l => l.Contains("box"));
        Assert.Contains("box \"Score: 0  Lives: 3\"", screen);
    }
}
