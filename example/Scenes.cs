// The host's part: the game's scenes and prefabs, built as the editor's scene files would hold
// them, and the player's moves (a shot, a block knocked off) as the engine would deliver them.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
    // The grade screen, the level selector, every level, and the prefabs that Resources serves.
    public static void Register()
    {
        Host.AddScene("Navigation", Navigation);
        Host.AddScene("LevelSelector", LevelSelector);
        LevelManager levels = LevelManager.GetInstance();
        for (int set = 0; set < levels.sets.length; set++)
        {
            LevelSet levelSet = (LevelSet)levels.sets[set];
            for (int i = 0; i < levelSet.levels.length; i++) Host.AddScene(((Level)levelSet.levels[i]).name, LevelScene);
        }
        GameObject banner = Host.Prefab("DisplayAchievement");
        Texts(banner, "banner");
        banner.AddComponent(typeof(AudioSource));
        ((DisplayAchievement)banner.AddComponent(typeof(DisplayAchievement))).displayText = (TextDisplay)banner.GetComponentsInChildren(typeof(TextDisplay), true)[0];
        Texts(Host.Prefab("IntermediateWindow"), "message", "button");
    }

    public static GameObject Add(string name, Vector3 position, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    // A component whose fields are set before its Awake, as a scene file's are.
    public static T Add<T>(GameObject go, Action<T> setup = null) where T : Component
    {
        go.active = false;
        T c = (T)go.AddComponent(typeof(T));
        setup?.Invoke(c);
        go.active = true;
        return c;
    }

    public static T Block<T>(string name, Vector3 position, GameObject parent = null, Action<T> setup = null) where T : BlockBase
    {
        GameObject go = Add(name, position, parent);
        go.AddComponent(typeof(Rigidbody));
        go.AddComponent(typeof(Collider));
        go.AddComponent(typeof(Renderer));
        return Add(go, setup);
    }

    static void Texts(GameObject prefab, params string[] names)
    {
        foreach (string name in names) Host.Prefab(name, prefab).AddComponent(typeof(TextDisplay));
    }

    static TextDisplay Text(string name, GameObject parent = null)
    {
        return Add<TextDisplay>(Add(name, Vector3.zero, parent));
    }

    // What every scene has: its settings, the camera, the engine with its prefabs, the star HUD,
    // the shooter and the mesh manager.
    static void Basics(SceneType type, int world)
    {
        Add<LevelSettings>(Add("_Settings", Vector3.zero), s => { s.sceneType = type; s.levelWorld = world; });
        Add<Camera>(Add("_MainCamera", new Vector3(0, 0, -20)));
        GameObject hitSounds = Host.Prefab("hitSounds");
        for (int i = 0; i < 3; i++) Host.Prefab("hit" + i, hitSounds).AddComponent(typeof(AudioSource));
        GameObject homeWorkStar = Host.Prefab("homeWorkStar");
        homeWorkStar.AddComponent(typeof(BadStarDisplay));
        Add<BlockManager>(Add("_GameEngine", Vector3.zero), m =>
        {
            m.hitSounds = hitSounds;
            m.homeWorkStar = homeWorkStar;
            m.gunLocation = new Vector3(0, -6, -10);
        });
        Text("_topStarDisplay");
        Add<PeaShooter>(Add("_LevelShooter", Vector3.zero));
        Add<MeshManager>(Add("_MeshManager", Vector3.zero));
    }

    // A grade a navigation block, each with a monster to shoot and a padlock.
    public static void Navigation()
    {
        Basics(SceneType.NAVIGATION, 1);
        for (int grade = 1; grade <= 4; grade++)
        {
            Vector3 at = new Vector3(grade * 4 - 10, 0, 0);
            GameObject nav = Add("grade" + grade, at);
            Add<PadLockController>(Add("padlock", at + new Vector3(0, 1, -1), nav));
            Block<MonsterBlock>("monster", at, nav);
            Add<NavigationBlock>(nav, n => n.targetDestination = grade);
        }
    }

    // A level select block for each level of the current grade, and the star totals.
    public static void LevelSelector()
    {
        LevelManager levels = LevelManager.GetInstance();
        Basics(SceneType.SELECT, levels.currentSetId + 1);
        Add<DisplayTotalStars>(Add("_totalStars", Vector3.zero), d => { d.myText = Text("total"); d.displayFullAmount = true; });
        Add<DisplayTotalStars>(Add("_gradeStars", Vector3.zero), d => d.myText = Text("grade"));
        Material material = new Material("font");
        for (int i = 0; i < levels.GetCurrentLevelSet().levels.length; i++)
        {
            Vector3 at = new Vector3(i % 5 * 3 - 6, 6 - i / 5 * 3, 0);
            GameObject block = Add("level" + (i + 1), at);
            Renderer[] skins = new[] { "on", "off", "locked", "complete" }
                .Select(s => (Renderer)Add(s, at, block).AddComponent(typeof(Renderer))).ToArray();
            block.AddComponent(typeof(Rigidbody));
            block.AddComponent(typeof(Collider));
            Add<LevelSelectBlock>(block, b =>
            {
                b.material = material;
                b.onSkin = skins[0];
                b.offSkin = skins[1];
                b.lockedSkin = skins[2];
                b.completeSkin = skins[3];
            });
        }
    }

    // A level: two monsters (the second a bomb) on three homework pieces, the results book, and
    // the banner for lost homework.
    public static void LevelScene()
    {
        Basics(SceneType.LEVEL, LevelManager.GetInstance().currentSetId + 1);
        GameObject book = Add("level_book_PRE", Vector3.zero);
        TextDisplay[] texts = new[] { "title", "score", "total", "shots", "best" }.Select(n => Text(n, book)).ToArray();
        RollOverButton[] buttons = new[] { "skip", "tryAgain", "next", "replay", "gameCenter", "gameCenter2" }
            .Select(n => Add<RollOverButton>(Add(n, Vector3.zero, book))).ToArray();
        GameObject slider = Add("slider", new Vector3(0, -8, 0));
        AudioSource[] sounds = Enumerable.Range(0, 4).Select(_ => (AudioSource)book.AddComponent(typeof(AudioSource))).ToArray();
        Add<InGameBookController>(book, b =>
        {
            b.titleDisplay = texts[0];
            b.startDisplay = texts[1];
            b.totalStarsDisplay = texts[2];
            b.smallText1 = texts[3];
            b.smallText2 = texts[4];
            b.skipButton = buttons[0];
            b.tryAgainButton = buttons[1];
            b.nextButton = buttons[2];
            b.replayButton = buttons[3];
            b.gameCenterButton = buttons[4];
            b.gameCenterButton2 = buttons[5];
            b.sliderHide = slider;
            b.playSuccess = sounds[0];
            b.playSuccess1 = sounds[1];
            b.playSuccess2 = sounds[2];
            b.playFail = sounds[3];
        });
        Text("starloss", Add("LoseTextDisplay", new Vector3(0, 14, 0)));
        Block<MonsterBlock>("monster", new Vector3(-3, 2, 0));
        Block<BombBlock>("bomb", new Vector3(3, 2, 0));
        for (int i = 0; i < 3; i++) Block<HomeWorkBlock>("homework" + (i + 1), new Vector3(i * 3 - 3, 0, 0));
    }

    // A click on the target, the ball that it fires, and the ball's collision with the target.
    public static GameObject Shoot(GameObject target)
    {
        Camera view = (Camera)GameObject.Find("_MainCamera").GetComponent(typeof(Camera));
        Vector3 point = view.WorldToViewportPoint(target.transform.position);
        Host.Click(new Vector3(point.x * view.pixelWidth, point.y * view.pixelHeight, 0));
        Host.RunFrame();
        Rigidbody ball = Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().Last(b => b.gameObject.CompareTag("Ball"));
        Host.Collide(ball.gameObject, target, ball.velocity);
        return ball.gameObject;
    }

    // The monster that a grade's navigation block carries.
    public static GameObject Monster(string grade)
    {
        return GameObject.Find(grade).GetComponentsInChildren(typeof(MonsterBlock))[0].gameObject;
    }

    // A block knocked off the structure, below y = -10, and the frame that sees it.
    public static void KnockOff(GameObject block)
    {
        block.transform.position = new Vector3(block.transform.position.x, -11, 0);
        Host.RunFrame();
    }

    public static string Shown(string name)
    {
        return ((TextDisplay)GameObject.Find(name).GetComponent(typeof(TextDisplay))).text;
    }

    // What a level select block shows: its letters, read back from the font's quads.
    public static string Label(GameObject block)
    {
        TextModel model = (TextModel)block.GetComponent(typeof(TextModel));
        return new string(model.letters.Select(l => (char)l.quad).ToArray());
    }

    // The skin that a level select block shows: its one skin with an active, enabled renderer.
    public static string Skin(GameObject block)
    {
        string[] skins = { "on", "off", "locked", "complete" };
        return block.GetComponentsInChildren(typeof(Renderer)).Where(r => ((Renderer)r).enabled).Select(r => r.name).First(skins.Contains);
    }
}
