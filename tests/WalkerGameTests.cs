/*
 * Builds scene "main" inside the test process, moving time forward one 60-per-second frame per
 * Program.Step and clicking objects through Program.Click. The static constructor points
 * PlayerPrefs at a single temporary file shared by every test in the class and registers the
 * scenes once. Each test's constructor reloads the scene, clears recorded analytics events, clicks
 * start and caches the MainController. The helpers turn seconds into frames, read a digitPanel as
 * the names of its four digit sprites, and drain the SDK's event queue. The tests cover walker and
 * skeleton spawning, scoring, lives and targets, the friend, the top list on game over, and retry.
 */
using System.IO;
using System.Linq;
using DeltaDNA;
using UnityEngine;
using Xunit;

// Scene "main" holds no static state, so these tests build it in this process, as the host does,
// and click "start" before each.
public class WalkerGameTests {

    private readonly MainController mc;

    static WalkerGameTests() {
        // The variable must be set before RegisterScenes and before any PlayerPrefs use.
        System.Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.GetTempFileName());
        Program.RegisterScenes();
    }

    public WalkerGameTests() {
        Application.LoadLevel("main");
        // The step lets the load take effect before anything is cleared or clicked.
        Program.Step();
        // Clearing here leaves only the events recorded after start is clicked, so the first test
        // sees exactly one.
        SDK.Instance.Events.Clear();
        Assert.True(Program.Click("start"));
        Program.Step();
        mc = GameObject.Find("MainControllerObject").GetComponent<MainController>();
    }

    private static void Wait(float seconds) {
        // The product is truncated to whole frames, so Wait(2) steps 120 frames.
        for (int frames = (int)(seconds * 60); frames > 0; frames--) Program.Step();
    }

    private static string Digits(string panel) {
        digitPanel p = GameObject.Find(panel).GetComponent<digitPanel>();
        // The digits are taken in M, C, D, U order, so a score of 10 reads "0010".
        return string.Concat(new[] { p.M, p.C, p.D, p.U }.Select(d => d.GetComponent<SpriteRenderer>().sprite.name));
    }

    private static string[] Events() {
        SDK.Instance.Events.Swap();
        return SDK.Instance.Events.Read().ToArray();
    }

    private static enemyGeneric[] Walkers() {
        // Tagged objects without an enemyGeneric component are dropped.
        return GameObject.FindGameObjectsWithTag("enemy").Select(o => o.GetComponent<enemyGeneric>()).Where(w => w != null).ToArray();
    }

    private static enemyGeneric FirstWalker() {
        // Just over a second is enough for the first walker to have spawned.
        Wait(1.05f);
        return GameObject.Find("walker(Clone)").GetComponent<enemyGeneric>();
    }

    // Sends the walker straight onto the target; the hit comes within a second.
    private static void Hit(enemyGeneric walker, string target) {
        walker.target = GameObject.Find(target);
        // The walker starts 1.5 units above its target, so contact comes within the 0.3 s wait.
        walker.transform.position = walker.target.transform.position + new Vector3(0, 1.5f, 0);
        Wait(0.3f);
    }

    [Fact]
    public void StartHidesTheMenuAndRunsTheController() {
        Assert.Null(GameObject.Find("start"));
        Assert.False(GameObject.Find("bg").GetComponent<SpriteRenderer>().enabled);
        Assert.True(mc.enabled);
        Assert.Equal("0005", Digits("txtLives"));
        Assert.Equal("0000", Digits("txtScore"));
        // During play, every leaderboard panel keeps its units digit hidden.
        Assert.All(mc.leaderboard, o => Assert.False(o.GetComponent<digitPanel>().U.renderer.enabled));
        Assert.Contains("\"eventName\":\"matchStart\"", Assert.Single(Events()));
    }

    [Fact]
    public void WalkersSpawnEachPeriodBetweenAAndBAndASkeletonEverySevenAtC() {
        enemyGeneric walker = FirstWalker();
        Assert.InRange(walker.transform.position.x, -4, 4);
        Assert.InRange(walker.transform.position.y, 4.9f, 5);
        Assert.Contains(walker.target, new[] { mc.target1, mc.target2, mc.target3, mc.target4, mc.target5 });
        // With 100 lives, walkers reaching targets over the next six seconds cannot end the game
        // before the skeleton check.
        mc.lives = 100;
        Wait(5.9f);
        Assert.Null(GameObject.Find("esqueleto(Clone)"));
        // The skeleton must appear between 6.95 s (1.05 + 5.9) and 7.15 s, near spawnPointC.
        Wait(0.2f);
        Assert.InRange(GameObject.Find("esqueleto(Clone)").transform.position.y, -1.2f, -1);
    }

    [Fact]
    public void ClickingAWalkerScoresAndSpeedsUpTheWalkersAfterIt() {
        enemyGeneric walker = FirstWalker();
        Assert.True(Program.Click("walker(Clone)"));
        Program.Step();
        Assert.Equal("0010", Digits("txtScore"));
        Assert.Equal("walkerDie", walker.GetComponent<SpriteRenderer>().sprite.name);
        Wait(1);
        // Unity's bool conversion is false once the object is destroyed, so the dead walker is
        // gone within a second.
        Assert.False(walker);
        Vector3 from = GameObject.Find("walker(Clone)").transform.position;
        Program.Step();
        // The next walker moves 2.5 / 60 ≈ 0.0417 units in one frame: a base speed of 2.0 plus 0.5
        // added after the one kill, checked to 4 decimals.
        Assert.Equal((2.0f + 0.5f) / 60, (GameObject.Find("walker(Clone)").transform.position - from).magnitude, 4);
    }

    [Fact]
    public void AWalkerReachingItsTargetCostsALifeAndTheTarget() {
        Hit(FirstWalker(), "target3");
        Assert.Equal(4, mc.lives);
        Assert.Equal("0004", Digits("txtLives"));
        Assert.Equal("targetDie", mc.target3.GetComponent<SpriteRenderer>().sprite.name);
        // The lost target is deactivated within 0.4 s, and two seconds later no walker heads for
        // it.
        Wait(0.4f);
        Assert.False(mc.target3.activeSelf);
        Wait(2);
        Assert.DoesNotContain(Walkers(), w => w.target == mc.target3);
    }

    [Fact]
    public void AClickedSkeletonGivesPointsAndOnceOnlyALifeWithTheFirstLostTarget() {
        Hit(FirstWalker(), "target2");
        Wait(0.4f);
        Assert.False(mc.target2.activeSelf);
        // The skeleton is spawned by hand at spawnPointC rather than waiting seven seconds.
        Object.Instantiate(mc.esqueleto, mc.spawnPointC.transform.position, Quaternion.identity);
        Program.Step();
        Assert.True(Program.Click("esqueleto(Clone)"));
        Program.Step();
        // Once clicked, the skeleton no longer takes clicks.
        Assert.False(Program.Click("esqueleto(Clone)"));
        // A skeleton gives 5 points, restores the lost target2 with its sprite and collider, and
        // brings lives back from 4 to 5.
        Assert.Equal(5, mc.score);
        Assert.Equal(5, mc.lives);
        Assert.True(mc.target2.activeSelf && mc.target2.collider2D.enabled);
        Assert.Equal("target", mc.target2.GetComponent<SpriteRenderer>().sprite.name);
        Wait(1);
        // At full lives no life is added.
        Object.Instantiate(mc.esqueleto, mc.spawnPointC.transform.position, Quaternion.identity);
        Program.Step();
        Program.Click("esqueleto(Clone)");
        Assert.Equal(10, mc.score);
        Assert.Equal(5, mc.lives);
    }

    [Fact]
    public void ASkeletonReachingItsTargetCostsALife() {
        Object.Instantiate(mc.esqueleto, mc.spawnPointC.transform.position, Quaternion.identity);
        // Within 2.1 s the skeleton reaches its target, costs one life and is removed.
        Wait(2.1f);
        Assert.Equal(4, mc.lives);
        Assert.Null(GameObject.Find("esqueleto(Clone)"));
    }

    [Fact]
    public void ClickingTheFriendCostsThreeLives() {
        Program.Click("friend");
        // Five lives minus three leaves "0002".
        Assert.Equal("0002", Digits("txtLives"));
    }

    [Fact]
    public void GameOverSavesTheScoreAndShowsTheTopList() {
        // Keys 1 to 9 start as 90 down to 10, and key 3 is then set to 10, giving 90, 80, 10, 60,
        // 50, 40, 30, 20, 10.
        foreach (string key in new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9" }) PlayerPrefs.SetInt(key, 100 - int.Parse(key) * 10);
        PlayerPrefs.SetInt("3", 10);
        FirstWalker();
        Program.Click("walker(Clone)");
        // Two friend clicks take six lives from five, which ends the game with the score at 10.
        Program.Click("friend");
        Program.Click("friend");
        Program.Step();
        Assert.Contains("\"eventName\":\"matchEnd\"", Events().Last());
        // 10 takes the first place less than or equal to it; the rest shift down, the ninth drops.
        Assert.Equal(new[] { 90, 80, 10, 10, 60, 50, 40, 30, 20 }, new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Empty(GameObject.FindGameObjectsWithTag("enemy"));
        Assert.All(new[] { "bg", "papel", "retry" }, n => Assert.True(GameObject.Find(n).renderer.enabled));
        // The first three entries of the saved list are shown on panels score1 to score3.
        Assert.Equal(new[] { "0090", "0080", "0010" }, new[] { "score1", "score2", "score3" }.Select(Digits));
    }

    [Fact]
    public void RetryBringsBackTheSettingsAndAllTargetsAndGoesOn() {
        Hit(FirstWalker(), "target3");
        Wait(0.4f);
        // The two friend clicks end the game with target3 already lost.
        Program.Click("friend");
        Program.Click("friend");
        Program.Step();
        Assert.True(Program.Click("retry"));
        Program.Step();
        Assert.False(GameObject.Find("papel").renderer.enabled);
        Assert.False(GameObject.Find("retry").collider2D.enabled);
        // Retry resets lives, score and the per-death speed increment.
        Assert.Equal(new object[] { 5, 0, 0.0f }, new object[] { mc.lives, mc.score, mc.speedIncrementByDeath });
        Assert.Equal("0005", Digits("txtLives"));
        Assert.Contains("\"eventName\":\"matchStart\"", Events().Last());
        Wait(1.05f);
        // Hitting target3 again costs a life, which shows that the target came back.
        Hit(Walkers()[0], "target3");
        Assert.Equal(4, mc.lives);
    }

    [Fact]
    public void DigitPanelShowsFourDigitsAndHidesWithoutTheOptionalOnes() {
        digitPanel panel = mc.txtScore.GetComponent<digitPanel>();
        // Numbers are zero-padded to four digits: 42 reads "0042".
        panel.setNumber(42);
        Assert.Equal("0042", Digits("txtScore"));
        // With the optional C and M digits removed, setVisible still hides U and D.
        panel.C = panel.M = null;
        panel.setVisible(false);
        Assert.False(panel.U.renderer.enabled || panel.D.renderer.enabled);
    }

    // Not part of scene "main": the menu's SoundManager, without its Start.
    [Fact]
    public void SoundManagerSetsTheVolumeAsAPercentage() {
        GameObject sound = new GameObject("SoundManager");
        sound.AddComponent<AudioSource>();
        // Volume is set from a percentage: 50 / 100 = 0.5.
        sound.AddComponent<SoundManager>().setVolume(50);
        Assert.Equal(0.5f, sound.GetComponent<AudioSource>().volume);
    }
}
