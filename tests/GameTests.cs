// One test for each job of ../shared/jobs.md, through the scenes that example/ builds, with the rules they rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Game.Start resets the engine between tests, because its LoadScene removes every object that
    /// earlier tests left in Engine.objects. Time.time and Input.mousePosition carry over. Leftover
    /// timers are skipped because their owners were removed. The single Run lets each script's
    /// Start run.
    /// </summary>
    static void Arena()
    {
        Game.Start();
        SceneManager.LoadScene("Piglet Arena");
        Run(1);
    }

    static void Run(int frames, System.Func<bool> until = null)
    {
        // until is checked before each frame, so the loop stops on the first frame where it holds.
        // With no until, null != true is true and all the frames run.
        for (int i = 0; i < frames && until?.Invoke() != true; i++)
            Engine.Frame();
    }

    /// <summary>
    /// Prefabs are off Engine.objects, so a name matches only live objects and clones, and First
    /// throws when nothing matches.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
    static float Angle(string name) => Find(name).transform.rotation.eulerAngles.z;

    static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y);
        // The press lasts one frame, because Frame clears Input.pressed at its end.
        Input.pressed.Add(KeyCode.Mouse0);
        Run(1);
    }

    static void MovePiglet(float x, float y)
    {
        Find("Piglet").transform.position = new Vector3(x, y);
        Run(1);
    }

    [Fact]
    public void MainMenuShowsPanelsOpensScenesAndQuits()
    {
        Game.Start();
        var menu = Find("Main Menu").GetComponent<MainMenuFunctions>();
        menu.ShowInstructions(true);
        menu.ShowLevels(true);
        menu.ShowLevels(false);
        Assert.True(menu.instructionMenu.activeSelf);
        Assert.False(menu.levelMenu.activeSelf);
        bool quit = false;
        Application.quitting += () => quit = true;
        menu.QuitGame();
        Assert.True(quit);
        menu.LoadLevel("Menu");
        // LoadScene removed the old menu and marked its components destroyed, and Object's ==
        // treats a destroyed object as equal to null. The new menu has to be found again.
        Assert.True(menu == null);
        Find("Main Menu").GetComponent<MainMenuFunctions>().LoadLevel();
        Assert.Equal("Piglet Arena", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CannonTurnsTowardTheMouseFromZeroToFiftyUnlessPaused()
    {
        Arena();
        // The camera maps 768 pixels to 10 world units around its own x = 0. So (228, 330.4)
        // becomes (-3.70, -0.70), which is 1.30 right of and 1.30 above the cannon at (-5, -2),
        // giving 45°. (600, 100) lies below the cannon's level, and (140, 700) and (50, 300) lie
        // beyond 50°.
        foreach (var (x, y, angle) in new[] { (600f, 100f, 0f), (140f, 700f, 50f), (50f, 300f, 50f), (228f, 330.4f, 45f) })
        {
            Input.mousePosition = new Vector3(x, y);
            Run(1);
            Assert.Equal(angle, Angle("Cannon"), 1);
        }
        Input.pressed.Add(KeyCode.Escape);
        Run(1);
        Input.mousePosition = new Vector3(600, 100);
        Run(1);
        Assert.Equal(45, Angle("Cannon"), 1);
    }

    [Fact]
    public void ClickShootsThePigletOnceAndItComesBackAfterFalling()
    {
        Arena();
        var rb = Find("Piglet").GetComponent<Rigidbody2D>();
        // (128, 0) maps to (-5, -5), straight below the cannon. The first shot therefore has no
        // sideways speed, and the check on velocity.x shows the second click did not shoot again.
        Click(128, 0);
        Assert.True(Find("Cannon").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(-9, rb.velocity.y, 3);
        Click(228, 330.4f);
        Assert.Equal(0, rb.velocity.x);
        Assert.Equal(0, Angle("Cannon"), 1);
        Run(99);
        Assert.True(rb.transform.position.y < -20);
        Run(1);
        Assert.Equal(-2, rb.transform.position.y);
        Assert.True(rb.isKinematic);
    }

    [Fact]
    public void CameraFollowsThePigletPastTheLimitAndGoesBack()
    {
        Arena();
        var camera = Find("Main Camera").transform;
        var piglet = Find("Piglet").transform;
        // (400, 268) maps to (-1.46, -1.51), which is 3.54 right of the cannon and 0.49 above it:
        // a low shot to the right, also used by the pot test.
        Click(400, 268);
        Run(60, () => piglet.position.x > 1);
        float cameraX = camera.position.x, pigletX = piglet.position.x;
        Run(1);
        Assert.True(cameraX > 0);
        Assert.Equal(piglet.position.x - pigletX, camera.position.x - cameraX, 3);
        Run(200);
        Assert.Equal(0, camera.position.x);
    }

    [Fact]
    public void PigletBreaksAPotForAHundred()
    {
        Arena();
        var pot = Find("Hunny Pot");
        float potX = pot.transform.position.x;
        Click(400, 268);
        Run(60, () => pot == null);
        Assert.Equal("100", Find("Score").GetComponent<Text>().text);
        var broken = Find("Broken Hunny Pot(Clone)");
        Assert.True(broken.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(potX - 0.1734915f, broken.transform.position.x, 4);
    }

    [Fact]
    public void PotsStayFrozenOnTheGroundAndByEachOtherButABombLetsOneLoose()
    {
        Arena();
        var pot = Find("Hunny Pot (1)").GetComponent<Rigidbody2D>();
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Find("Hunny Pot").GetComponent<Rigidbody2D>().constraints);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, pot.constraints);
        // At x = 0, pot (1) sits under the owl's bomb at (0, 2.3) and is 2 from the other pot, so
        // the two no longer touch. The piglet's move from -0.7 to 0.7 passes under the owl, and
        // the owl test shows that this releases the bomb.
        pot.transform.position = new Vector3(0, -2.55f);
        MovePiglet(-0.7f, 0);
        MovePiglet(0.7f, 0);
        Run(90, () => pot.constraints == RigidbodyConstraints2D.None);
        Assert.Equal(RigidbodyConstraints2D.None, pot.constraints);
    }

    [Fact]
    public void HittingTheBearEndsTheLevelOnce()
    {
        Arena();
        var piglet = Find("Piglet").GetComponent<PigletScript>();
        // (700, 348) maps to (2.45, -0.47), 7.45 right of the cannon and 1.53 above it.
        Click(700, 348);
        Run(60, () => Find("Level End").activeSelf);
        Assert.Equal("0/2", Find("Pots Broken").GetComponent<Text>().text);
        Assert.Equal("1000", Find("Final Score").GetComponent<Text>().text);
        Assert.True(Find("Level End").GetComponent<AudioSource>().isPlaying);
        // Moving the piglet away and back onto the bear at (5, -2) must not count the bear again,
        // so the score stays 1000.
        MovePiglet(0, 10);
        MovePiglet(5, -2);
        Assert.Equal("1000", Find("Score").GetComponent<Text>().text);
        Assert.True(piglet.paused);
        Assert.Equal(1, Time.timeScale);
        Run(200);
        Click(700, 348);
        Assert.False(piglet.shot);
    }

    [Fact]
    public void OwlDropsItsBombWhenThePigletPassesBeneathAndReloads()
    {
        Arena();
        var owl = Find("Owl").GetComponent<OwlScript>();
        MovePiglet(0.7f, 0);
        Assert.True(owl.bomb.GetComponent<Rigidbody2D>().isKinematic);
        var bombs = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            // The bomb is read anew each pass because owl.bomb is a different object after each
            // reload. At timeScale 1, 30 frames are half a second and 15 * 60 frames are fifteen
            // seconds.
            var bomb = owl.bomb.GetComponent<Rigidbody2D>();
            MovePiglet(-0.7f, 0);
            MovePiglet(0.7f, 0);
            Assert.False(bomb.isKinematic);
            Assert.False(owl.wing.activeSelf);
            Run(30);
            Assert.True(owl.wing.activeSelf);
            Run(15 * 60);
            bombs.Add($"{owl.bomb.name} {owl.bomb.transform.position.y:0.0}");
        }
        Assert.Equal(new[] { "BlackBomb(Clone) 2.3", "WhiteBomb(Clone) 2.9", "BlackBomb(Clone) 2.3" }, bombs);
    }

    [Fact]
    public void BlackBombExplodesOnTheFloor()
    {
        Arena();
        var bomb = Find("Owl").GetComponent<OwlScript>().bomb;
        var effector = bomb.GetComponent<PointEffector2D>();
        // At 0.7 to the side, the piglet (radius 0.3) stays clear of the falling bomb (radius
        // 0.25), since 0.7 > 0.55. The bomb falls from 2.3 to floor contact at -2.75, which takes
        // about sqrt(2 · 5.05 / 9.81) ≈ 1.01 s, some 61 frames, well inside the 120.
        MovePiglet(-0.7f, 0);
        MovePiglet(0.7f, 0);
        Run(120, () => effector.enabled);
        Assert.Equal(100, effector.forceMagnitude);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, bomb.GetComponent<Rigidbody2D>().constraints);
        Assert.Contains(Engine.objects, o => o != bomb && o.GetComponent<AudioSource>()?.isPlaying == true);
        Run(10);
        Assert.True(bomb == null);
    }

    [Fact]
    public void WhiteBombPullsThenPushesThenGoes()
    {
        Arena();
        // At (0, -2.8) the bomb is 1000.2 from the ground's centre, less than the 1000.25 sum of
        // the two radii, so it touches the floor on the first frame.
        var bomb = Object.Instantiate(Resources.Load("WhiteBomb"), new Vector3(0, -2.8f), new Quaternion(0, 0, 0, 1)) as GameObject;
        var effector = bomb.GetComponent<PointEffector2D>();
        Run(1);
        Assert.True(effector.enabled);
        Assert.Equal(-200, effector.forceMagnitude);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, bomb.GetComponent<Rigidbody2D>().constraints);
        Run(10);
        Assert.Equal(500, effector.forceMagnitude);
        Assert.False(bomb == null);
        Run(12);
        Assert.True(bomb == null);
        Assert.Contains(Engine.objects, o => o.GetComponent<AudioSource>()?.isPlaying == true);
    }

    [Fact]
    public void SpinnerTurnsAndSendsThePigletBackOnceFromNearItsCentre()
    {
        Arena();
        var piglet = Find("Piglet").transform;
        float angle = Angle("Spinner");
        // (-0.7, 4) is 2.3 from the spinner's centre, inside the 2.8 at which its trigger (2.5)
        // meets the piglet (0.3). It is still not near enough for the piglet to be sent back.
        MovePiglet(-0.7f, 4);
        Assert.Equal(angle + 5, Angle("Spinner"), 2);
        Run(150);
        Assert.Equal(-0.7f, piglet.position.x);
        MovePiglet(-3, 4);
        Run(60);
        // Only the stay at the centre (-3, 4) sends the piglet back to the cannon's x of -5, and
        // only once: the second trip away leaves it at x = 10.
        MovePiglet(10, 10);
        Run(70);
        Assert.Equal(-5, piglet.position.x);
        MovePiglet(10, 10);
        Run(60);
        Assert.Equal(10, piglet.position.x);
    }

    [Fact]
    public void CharacterPlaysItsHitSoundWhenThePigletHitsIt()
    {
        Arena();
        // (0, 3) is the owl's centre. The owl has no body, but the piglet's Rigidbody2D makes the
        // pair count in Engine.Contacts.
        MovePiglet(0, 3);
        Assert.True(Find("Owl").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void EscapePausesAndHoldsThePigletAndTheMenuResumesReloadsOrLeaves()
    {
        Arena();
        var menu = Find("Canvas").GetComponent<PauseMenuFunctions>();
        Input.pressed.Add(KeyCode.Escape);
        Run(1);
        // A click while paused must not shoot: the piglet stays kinematic and the pause menu stays
        // open.
        Click(700, 348);
        Assert.True(menu.pauseMenu.activeSelf);
        Assert.Equal(0.001f, Time.timeScale);
        Assert.True(Find("Piglet").GetComponent<Rigidbody2D>().isKinematic);
        menu.OpenPauseMenu(false);
        Assert.False(menu.pauseMenu.activeSelf);
        Assert.Equal(1, Time.timeScale);
        menu.OpenPauseMenu(true);
        menu.ReloadScene();
        Assert.Equal(1, Time.timeScale);
        Assert.True(menu == null);
        Find("Canvas").GetComponent<PauseMenuFunctions>().LoadScene("Menu");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        SceneManager.LoadScene("Piglet Arena");
        Find("Canvas").GetComponent<PauseMenuFunctions>().ExitToMenu();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }
}
