// The host's part of the game: registers the two scenes and the prefabs, built in code as plain objects with no art.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Registration comes first, because LoadScene looks scenes up in SceneManager.scenes and Arena
    /// loads the BlackBomb prefab from Resources. timeScale goes back to 1 so that a pause left by
    /// an earlier run (0.001 in the pause test) does not slow the new one.
    /// </summary>
    public static void Start()
    {
        Time.timeScale = 1;
        // The array order gives the build indexes, Menu 0 and Piglet Arena 1, and LoadScene(int)
        // uses those indexes.
        SceneManager.scenes = new (string, System.Action)[] { ("Menu", Menu), ("Piglet Arena", Arena) };
        // Resources.Add takes each prefab off Engine.objects. Prefabs therefore get no frames and
        // survive the clearing in LoadScene, and only their clones take part in play.
        Resources.Add("BlackBomb", Bomb<BlackBombScript>("BlackBomb"));
        Resources.Add("WhiteBomb", Bomb<WhiteBombScript>("WhiteBomb"));
        var brokenPot = new GameObject("Broken Hunny Pot");
        Sound(brokenPot, "pot breaks");
        Resources.Add("Broken Hunny Pot", brokenPot);
        SceneManager.LoadScene("Menu");
    }

    static void Menu()
    {
        var menu = new GameObject("Main Menu").AddComponent<MainMenuFunctions>();
        menu.instructionMenu = Hidden(new GameObject("Instructions"));
        menu.levelMenu = Hidden(new GameObject("Levels"));
    }

    static void Arena()
    {
        var camera = Make("Main Camera", "MainCamera", 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraScript>();
        var cannon = Make("Cannon", "Cannon", -5, -2);
        cannon.AddComponent<CannonScript>();
        Sound(cannon, "shoot");
        // The piglet starts at the cannon as its child. Here a parent only decides whether the
        // child is active, because the coordinates given to Make are world positions.
        var piglet = Make("Piglet", "Piglet", -5, -2, cannon);
        piglet.AddComponent<PigletScript>();
        // The gravity step in Engine.Frame skips a kinematic, frozen body, so the piglet rests
        // until these flags change.
        Body(piglet, 0.3f, true);

        var scoreManager = Make("Score Manager", "Score Manager", 0, 0).AddComponent<ScoreManager>();
        scoreManager.scoreText = Make("Score", "Untagged", 0, 0).AddComponent<Text>();
        // The score manager holds this Level End object, and the pause menu holds the same one
        // further down, so both scripts show and hide one panel. Its two texts are its children
        // and go inactive with it.
        var levelEnd = scoreManager.levelEndMenu = Hidden(new GameObject("Level End"));
        Sound(levelEnd, "level end");
        scoreManager.potEndText = Make("Pots Broken", "Untagged", 0, 0, levelEnd).AddComponent<Text>();
        scoreManager.scoreEndText = Make("Final Score", "Untagged", 0, 0, levelEnd).AddComponent<Text>();
        var pauseMenu = new GameObject("Canvas").AddComponent<PauseMenuFunctions>();
        pauseMenu.pauseMenu = Hidden(new GameObject("Pause Menu"));
        pauseMenu.levelEndMenu = levelEnd;
        pauseMenu.piglet = piglet;

        // A circle of radius 1000 centred 1003 below the origin acts as a flat floor whose top is
        // y = -3. A pot of radius 0.5 at y = -2.55 reaches -3.05, so it overlaps the floor by
        // 0.05. The pots are 0.9 apart and their radii sum to 1, so they also touch each other
        // from the start.
        Make("Ground", "Ground", 0, -1003).AddComponent<CircleCollider2D>().radius = 1000;
        foreach (var (name, x) in new[] { ("Hunny Pot", 2f), ("Hunny Pot (1)", 2.9f) })
        {
            var pot = Make(name, "Pot", x, -2.55f);
            pot.AddComponent<HunnyScript>();
            Body(pot, 0.5f, false);
        }
        // The bear and the owl have no Rigidbody2D. Engine.Contacts pairs colliders only when one
        // side has a body, so only objects with a body can hit them.
        var bear = Make("Winnie", "Untagged", 5, -2);
        bear.AddComponent<WinnieScript>();
        Character(bear, 0.8f);
        var owl = Make("Owl", "Flying", 0, 3).AddComponent<OwlScript>();
        Character(owl.gameObject, 0.5f);
        owl.wing = Make("Wing", "Flying", 0.3f, 3.2f, owl.gameObject);
        // The owl holds a clone of BlackBomb 0.7 below itself. Bomb made the clone kinematic, so
        // it hangs there without falling.
        owl.bomb = Object.Instantiate(Resources.Load("BlackBomb")) as GameObject;
        owl.bomb.transform.position = new Vector3(0, 2.3f);
        owl.bomb.transform.SetParent(owl.transform);
        var spinner = Make("Spinner", "Untagged", -3, 4);
        spinner.AddComponent<SpinnerScript>();
        // The spinner has no body either, so its trigger fires only against objects that have one.
        var trigger = spinner.AddComponent<CircleCollider2D>();
        trigger.isTrigger = true;
        trigger.radius = 2.5f;
    }

    static GameObject Bomb<T>(string name) where T : MonoBehaviour, new()
    {
        var bomb = new GameObject(name);
        bomb.AddComponent<BombScript>();
        bomb.AddComponent<T>();
        Body(bomb, 0.25f, true).constraints = RigidbodyConstraints2D.None;
        bomb.AddComponent<PointEffector2D>().enabled = false;
        Sound(bomb, "bomb");
        return bomb;
    }

    static GameObject Make(string name, string tag, float x, float y, GameObject parent = null)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y);
        o.transform.SetParent(parent?.transform);
        return o;
    }

    static GameObject Hidden(GameObject o)
    {
        o.SetActive(false);
        return o;
    }

    static Rigidbody2D Body(GameObject o, float radius, bool kinematic)
    {
        o.AddComponent<CircleCollider2D>().radius = radius;
        var rb = o.AddComponent<Rigidbody2D>();
        rb.isKinematic = kinematic;
        rb.constraints = RigidbodyConstraints2D.FreezeAll;
        return rb;
    }

    static void Character(GameObject o, float radius)
    {
        o.AddComponent<CharacterHitScript>();
        Sound(o, "hit");
        o.AddComponent<CircleCollider2D>().radius = radius;
    }

    static void Sound(GameObject o, string clip)
    {
        o.AddComponent<AudioSource>().clip = new AudioClip { name = clip };
    }
}
