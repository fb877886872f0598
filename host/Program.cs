// The host: does Unity's part for the game's scripts and no more. It registers the scenes, each
// built in code from the objects, names, components and inspector values that the scripts look up,
// loads the first, then reads commands ("click NAME", "wait SECONDS") and prints the screen after
// each: the scene and time, each visible sprite and what the GUI drew in the last frame.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program {

    public static void Main(string[] args) {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        RegisterScenes();
        Application.LoadLevel(args.Length > 0 ? args[0] : "loading");
        Step();
        PrintScreen();
        string line;
        while ((line = Console.ReadLine()) != null) {
            string[] command = line.Trim().Split(new[] { ' ' }, 2);
            if (command[0] == "click" && command.Length == 2) {
                if (!Click(command[1])) Console.WriteLine("nothing to click at " + command[1]);
                Step();
            } else if (command[0] == "wait" && command.Length == 2) {
                for (int frames = (int)(float.Parse(command[1]) * 60); frames > 0; frames--) Step();
            } else {
                Console.WriteLine("commands: click NAME, wait SECONDS");
                continue;
            }
            PrintScreen();
        }
    }

    // One frame, and one more after each scene load, so that the screen shows the new scene drawn.
    public static void Step() {
        while (Engine.Frame()) { }
    }

    // The pointer goes to the first active object of that name; its scripts get OnMouseDown when
    // its collider is enabled.
    public static bool Click(string name) {
        GameObject o = GameObject.Find(name);
        if (o == null) return false;
        Input.mousePosition = new Camera().WorldToScreenPoint(o.transform.position);
        if (o.collider2D == null || !o.collider2D.enabled) return false;
        foreach (MonoBehaviour script in Engine.Scripts(o)) Engine.Send(script, "OnMouseDown");
        return true;
    }

    public static void PrintScreen() {
        Console.WriteLine("== " + Application.loadedLevelName + ", " + Time.time.ToString("0.00") + " s"
            + (Screen.showCursor ? "" : ", system cursor hidden"));
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
            SpriteRenderer r = o.GetComponent<SpriteRenderer>();
            if (r == null || !r.enabled || r.sprite == null) continue;
            Vector3 p = o.transform.position;
            float alpha = r.material.color.a;
            Console.WriteLine("  " + PathOf(o.transform) + ": " + r.sprite.name + " at (" + p.x.ToString("0.##") + ", "
                + p.y.ToString("0.##") + ")" + (alpha < 1 ? " alpha " + alpha.ToString("0.##") : ""));
        }
        foreach (string drawn in GUI.drawn) Console.WriteLine("  " + drawn);
    }

    private static string PathOf(Transform t) {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    public static void RegisterScenes() {
        Engine.scenes["loading"] = () => Make("AssetManager", 0, 0).AddComponent<AssetManager>().GameAsset =
            new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameAssets.xml")));
        Engine.scenes["menu"] = MenuScene;
        Engine.scenes["game"] = GameScene;
        Engine.scenes["main"] = MainScene;
    }

    private static void MenuScene() {
        GameObject sound = Make("SoundManager", 0, 0);
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>();
        foreach (GameObject button in new[] { Make("btnPlay", 0, 1), Make("btnStart", 0, 1), Make("btnMusic", -2, -2), Make("btnCredits", 2, -2) }) {
            button.AddComponent<SpriteRenderer>();
            button.AddComponent<BoxCollider2D>();
            button.AddComponent<ButtonBase>();
        }
        Make("Cursor", 0, 0).AddComponent<CursorScript>().texture = new Texture2D("cursor");
    }

    // The mole game: enemies named after their links in the asset XML.
    private static void GameScene() {
        Make("GameManager", 0, 0).AddComponent<GameManager>().style = new GUIStyle();
        Make("StartManager", 0, 0).AddComponent<StartManager>();
        GameObject camera = Make("Main Camera", 0, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameObject particle = Prefab("particle");
        for (int i = 1; i <= 3; i++) {
            GameObject o = Make("enemy" + i, 4 * i - 8, -4);
            o.tag = "enemy";
            o.AddComponent<SpriteRenderer>();
            o.AddComponent<BoxCollider2D>();
            o.AddComponent<AudioSource>();
            Enemy enemy = o.AddComponent<Enemy>();
            enemy.start = new AudioClip("start");
            enemy.die = new AudioClip("die");
            enemy.particle = particle;
        }
    }

    // The walker game. Its controller waits, disabled, for the menu's start button.
    private static void MainScene() {
        GameObject controller = Make("MainControllerObject", 0, 0);
        MainController mc = controller.AddComponent<MainController>();
        mc.enabled = false;
        mc.settingsScript = controller.AddComponent<settings>();
        controller.AddComponent<AudioSource>();
        mc.DNA = Make("DNA", 0, 0);
        mc.DNA.AddComponent<DNAManager>();
        mc.cursorTexture = new Texture2D("cursor");

        mc.target1 = Target("target", -4);
        mc.target2 = Target("target2", -2);
        mc.target3 = Target("target3", 0);
        mc.target4 = Target("target4", 2);
        mc.target5 = Target("target5", 4);
        Box(Make("targetEsqueleto", 7, -4), true).gameObject.AddComponent<targetCollidereEsqueleto>();
        mc.spawnPointA = Make("spawnPointA", -4, 5);
        mc.spawnPointB = Make("spawnPointB", 4, 5);
        mc.spawnPointC = Make("spawnPointC", 7, -1);
        mc.spawnPointD = Make("spawnPointD", -7, -1);

        mc.enemy = Prefab("walker");
        mc.enemy.tag = "enemy";
        Show(mc.enemy, "walker");
        Box(mc.enemy, false);
        mc.enemy.AddComponent<Animator>();
        mc.enemy.AddComponent<AudioSource>();
        enemyGeneric walker = mc.enemy.AddComponent<enemyGeneric>();
        walker.numero_targets = 5;
        walker.dieSprite = new Sprite("walkerDie");
        walker.speed = 2.0f;

        mc.esqueleto = Prefab("esqueleto");
        mc.esqueleto.tag = "enemy";
        Show(mc.esqueleto, "esqueleto");
        Box(mc.esqueleto, false);
        mc.esqueleto.AddComponent<AudioSource>();
        mc.esqueleto.AddComponent<enemyGenericTargetFixed>().dieSprite = new Sprite("esqueletoDie");

        GameObject pal = Make("friend", -7, 3);
        Show(pal, "friend");
        Box(pal, false);
        pal.AddComponent<friend>();

        mc.menu = Make("menu", 0, 0);
        Show(Make("bg", 0, 0, mc.menu), "bg");
        GameObject papel = Make("papel", 0, 0, mc.menu);
        Show(papel, "papel").enabled = false;
        MenuButton("start", 0, mc.menu);
        GameObject retry = MenuButton("retry", -2, mc.menu);
        retry.renderer.enabled = false;
        retry.collider2D.enabled = false;

        mc.txtScore = Panel("txtScore", -5, 5, null);
        mc.txtLives = Panel("txtLives", 5, 5, null);
        mc.leaderboard = new[] { Panel("score1", 0, 2, papel), Panel("score2", 0, 1, papel), Panel("score3", 0, 0, papel) };
    }

    private static GameObject Target(string name, float x) {
        GameObject o = Make(name, x, -4);
        Show(o, "target");
        Box(o, true);
        o.AddComponent<AudioSource>();
        targetCollider script = o.AddComponent<targetCollider>();
        script.asociado = o;
        script.dieSprite = new Sprite("targetDie");
        script.restoreSprite = new Sprite("target");
        return o;
    }

    private static GameObject MenuButton(string name, float y, GameObject menu) {
        GameObject o = Make(name, 0, y, menu);
        Show(o, name);
        Box(o, false);
        o.AddComponent<menuButton>().menu = menu;
        return o;
    }

    // Four digits, thousands (M) to units (U), shown with sprites from Resources.
    private static GameObject Panel(string name, float x, float y, GameObject parent) {
        GameObject o = Make(name, x, y, parent);
        digitPanel panel = o.AddComponent<digitPanel>();
        panel.M = Make("M", -0.9f, 0, o);
        panel.C = Make("C", -0.3f, 0, o);
        panel.D = Make("D", 0.3f, 0, o);
        panel.U = Make("U", 0.9f, 0, o);
        foreach (GameObject digit in new[] { panel.M, panel.C, panel.D, panel.U }) digit.AddComponent<SpriteRenderer>();
        return o;
    }

    private static GameObject Make(string name, float x, float y, GameObject parent = null) {
        GameObject o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    // Outside the scene until instantiated.
    private static GameObject Prefab(string name) {
        GameObject o = new GameObject(name);
        Engine.objects.Remove(o);
        return o;
    }

    private static SpriteRenderer Show(GameObject o, string sprite) {
        SpriteRenderer r = o.AddComponent<SpriteRenderer>();
        r.sprite = new Sprite(sprite);
        return r;
    }

    private static BoxCollider2D Box(GameObject o, bool isTrigger) {
        BoxCollider2D box = o.AddComponent<BoxCollider2D>();
        box.isTrigger = isTrigger;
        return box;
    }
}
