/*
 * Plays the example through Program.Command as typed input, one job per test. Each test restarts a
 * scene with Program.Start, runs a counted number of frames, then checks positions, velocities,
 * label text and Time.timeScale. Every frame is a fixed 0.02 s, so the frame counts depend on the
 * speeds and the positions set in Scenes. The tests share Engine's static state and rely on
 * Program.Start to reset time, input and objects first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jobs of Menu_Scene and Game_Scene, typed into the example as a player would. The camera
/// settles at (0, 1, -10), so pixel (400 + 60x, 300 + 60(y - 1)) points at world (x, y).
/// </summary>
public class GameTests
{
    private static void Type(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    private static T Get<T>(string name)
    {
        // Throws NullReferenceException when no active object has the name, which fails the test
        // at that point.
        return Program.Find(name).GetComponent<T>();
    }

    private static Vector3 Direction(Vector3 from, Vector3 to)
    {
        Vector3 direction = to - from;
        // A zero-length difference gives the zero vector, not NaN.
        direction.Normalize();
        return direction;
    }

    [Fact]
    public void StartButtonLoadsTheGame()
    {
        Program.Start("Menu_Scene");
        // The first frame wakes and starts the menu scripts before the click. The requested load
        // happens at the end of the second frame.
        Type("frames 1", "click StartGameButton", "frames 1");

        Assert.Equal("Game_Scene", SceneManager.GetActiveScene().name);
        Assert.NotNull(Program.Find("Player"));
    }

    [Fact]
    public void AxisPushesAndTurnsThePlayerAndSpaceJumps()
    {
        Program.Start("Game_Scene");
        Transform player = Program.Find("Player").transform;
        Rigidbody2D body = Get<Rigidbody2D>("Player");
        Animator animator = Get<Animator>("Player");

        // Twenty frames is 0.4 s, and by then the horizontal velocity must have reached -4.
        Type("axis -1", "frames 20");
        Assert.True(player.position.x < 0);
        Assert.Equal(-4, body.velocity.x, 3);
        Assert.True(player.localScale.x < 0);
        Assert.Equal(1, animator.GetFloat("RBVelocity"));

        Type("axis 1", "frames 30");
        Assert.True(player.localScale.x > 0);
        Assert.True(body.velocity.x > 0);

        Type("axis 0", "press Space", "frames 1");
        // After one frame with Space pressed, the upward velocity must be 10.
        Assert.Equal(10, body.velocity.y, 3);
        Assert.True(animator.GetBool("JumpTrigger"));
    }

    [Fact]
    public void CameraEasesToThePlayerPlusItsOffset()
    {
        Program.Start("Game_Scene");
        Transform camera = Program.Find("Main Camera").transform;

        Type("frames 1");
        // After one frame the camera's y lies strictly between the player's 0 and the target 1, so
        // it eases and does not jump.
        Assert.InRange(camera.position.y, 0.1f, 0.9f);

        // After 100 idle frames the camera must be within 0.05 of the player plus (0, 1, -10).
        Type("axis 1", "frames 10", "axis -1", "frames 10", "axis 0", "frames 100");
        Assert.True(Program.Find("Player").transform.position.x > 0.3f);
        Assert.True(Vector3.Distance(camera.position, Program.Find("Player").transform.position + new Vector3(0, 1, -10)) < 0.05f);
    }

    [Fact]
    public void GunFloatsBesideThePlayerAimsAtTheCursorAndFiresEachState()
    {
        Program.Start("Game_Scene");
        Transform player = Program.Find("Player").transform;
        Transform gun = Program.Find("PlayerGun").transform;

        // Pixel (520, 240) points at world (2, 0): 400 + 60 × 2 = 520 and 300 + 60 × (0 - 1) =
        // 240. Thirty frames let the gun settle before the checks.
        Type("mouse 520 240", "frames 30");
        Vector3 toCursor = Direction(gun.position, new Vector3(2, 0));
        Assert.True(Vector3.Distance(gun.position, player.position + new Vector3(-1, 1)) < 0.01f);
        Assert.True(Vector3.Distance(gun.right, toCursor) < 0.01f);

        foreach ((string key, string bullet) in new[] { ("Mouse0", "UpBullet(Clone)"), ("Mouse1", "DownBullet(Clone)"), ("Mouse2", "NormalBullet(Clone)") })
        {
            Type("press " + key, "frames 1");
            Assert.True(Vector3.Distance(Program.Find(bullet).transform.position, gun.position) < 0.01f);
            // Each shot must start at the gun and move at 10 units/s toward the cursor.
            Assert.True(Vector3.Distance(Get<Rigidbody2D>(bullet).velocity, toCursor * 10) < 0.1f);
        }

        // One frame of left input turns the player, and 40 more frames let the gun float across to
        // (+1, +1).
        Type("axis -1", "frames 1", "axis 0", "frames 40");
        Assert.True(Vector3.Distance(gun.position, player.position + new Vector3(1, 1)) < 0.05f);
    }

    [Fact]
    public void BulletsGiveCratesTheirStateAndPassThroughEverythingElse()
    {
        Program.Start("Game_Scene");
        Rigidbody2D crate1 = Get<Rigidbody2D>("Crate1");
        Rigidbody2D crate2 = Get<Rigidbody2D>("Crate2");
        // Pixel (340, 390) is world (-1, 2.5), Crate1, and (250, 300) is (-2.5, 1), Crate2. A
        // normal shot follows the down shot at Crate2. The last normal shot aims at (2, 0), past
        // the player toward Part1.
        Type("frames 30", "mouse 340 390", "press Mouse0", "frames 1", "mouse 250 300", "press Mouse1", "frames 1", "press Mouse2", "frames 1", "mouse 520 240", "press Mouse2", "frames 1");
        GameObject up = Program.Find("UpBullet(Clone)");
        GameObject down = Program.Find("DownBullet(Clone)");
        GameObject stop = Program.Find("NormalBullet(Clone)");
        // Two normal bullets exist, and Find returns only the earlier one, so the later one is
        // taken from the end of the list.
        GameObject throughPlayerAndPart = Engine.Objects.Last(o => o.name == "NormalBullet(Clone)");

        Type("frames 2");
        Assert.False(up.activeSelf);
        Assert.False(down.activeSelf);
        Assert.True(stop.activeSelf);
        // The hit crates must move at exactly 5 up and 5 down.
        Assert.Equal(5, crate1.velocity.y);
        Assert.Equal(-5, crate2.velocity.y);

        Type("frames 2");
        Assert.False(stop.activeSelf);
        Assert.Equal(0, crate2.velocity.y);
        // The normal bullet must reach Crate2 after it has started falling, stopping it below its
        // start of y 1 while Crate1 keeps rising.
        Assert.True(crate2.transform.position.y < 1);
        Assert.True(crate1.velocity.y > 0);

        // 690 frames is 13.8 s. The bullet must still be active past the player and Part1, and
        // Part1 must not be picked up by it.
        Type("frames 690");
        Assert.True(throughPlayerAndPart.activeSelf);
        Assert.True(throughPlayerAndPart.transform.position.x > 1.5f);
        Assert.NotNull(Program.Find("Part1"));

        Type("frames 60");
        // Within the next 60 frames the bullet must be destroyed and gone from Engine.Objects, not
        // just deactivated.
        Assert.DoesNotContain(throughPlayerAndPart, Engine.Objects);
    }

    [Fact]
    public void EnemyPatrolsFacingItsWayAndShootsThePlayerItSees()
    {
        Program.Start("Game_Scene");
        // This seed puts the patrol point right of the spawn, the leg that the enemy walked backwards.
        UnityEngine.Random.InitState(1);
        Transform enemy = Program.Find("Enemy").transform;
        Transform gun = Program.Find("EnemyGun").transform;
        Transform player = Program.Find("Player").transform;
        // Whenever the enemy moves during a frame, its scale's sign must match its direction of
        // travel.
        for (int i = 0; i < 95; i++)
        {
            float x = enemy.position.x, facing = enemy.localScale.x;
            Type("frames 1");
            if (enemy.position.x != x)
            {
                Assert.Equal(Math.Sign(facing), Math.Sign(enemy.position.x - x));
            }
        }
        Assert.True(Program.Find("Enemy patrolPoint2").transform.position.x > -6);

        // The player is put two units in front of the enemy, on its row.
        player.position = enemy.position + new Vector3(2 * Math.Sign(enemy.localScale.x), 0);
        Type("frames 2");
        Vector3 stopped = enemy.position;
        Type("frames 100");
        // While the player is in sight, the enemy must not move and must not fire for 100 frames.
        Assert.Equal(stopped, enemy.position);
        Assert.Null(Program.Find("UpBullet(Clone)"));
        Assert.True(Vector3.Distance(gun.position, enemy.position + new Vector3(-Math.Sign(enemy.localScale.x), 1)) < 0.01f);
        Assert.True(Vector3.Distance(gun.right, Direction(gun.position, player.position)) < 0.01f);

        // After 151 more frames, exactly one bullet must exist, heading from its position toward
        // the player. The enemy must also have moved on.
        Type("frames 151");
        Transform bullet = Program.Find("UpBullet(Clone)").transform;
        Assert.True(Vector3.Distance(Direction(Vector3.zero, bullet.GetComponent<Rigidbody2D>().velocity), Direction(bullet.position, player.position)) < 0.01f);
        Assert.Single(Engine.Objects, o => o.name == "UpBullet(Clone)");
        Assert.NotEqual(stopped, enemy.position);
    }

    [Fact]
    public void PartsAreCountedAndTheLastOpensTheFinishWindowAndPauses()
    {
        Program.Start("Game_Scene");
        Text label = Get<Text>("UI");
        Transform player = Program.Find("Player").transform;

        // Ten frames of push and 25 of coasting must carry the player past x 1 onto Part1.
        Type("axis 1", "frames 10", "axis 0", "frames 25");
        Assert.Null(Program.Find("Part1"));
        Assert.Equal("Подобрано 1 елементов из 3", label.text);

        Type("frames 25");
        Assert.Equal("Подобрано 2 елементов из 3", label.text);
        Assert.Null(Program.Find("FinishGameWindow"));

        Type("frames 25");
        Assert.Null(Program.Find("Part3"));
        Assert.NotNull(Program.Find("FinishGameWindow"));
        // With timeScale 0, Engine skips FixedUpdate and the physics step, so the player must not
        // move over 10 frames.
        Assert.Equal(0, Time.timeScale);
        Vector3 stopped = player.position;
        Type("frames 10");
        Assert.Equal(stopped, player.position);
    }

    [Fact]
    public void HazardOpensTheFinishWindowAndPauses()
    {
        Program.Start("Game_Scene");
        // At the expected 10 units/s, the player is at y 2 after 10 frames. It passes y 3, where
        // its collider meets the hazard's, after 15.
        Type("press Space", "frames 10");
        Assert.Null(Program.Find("FinishGameWindow"));

        Type("frames 10");
        Assert.NotNull(Program.Find("FinishGameWindow"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void FinishWindowRestartsTheGameAfreshAndOpensMoreGames()
    {
        Program.Start("Game_Scene");
        // 290 frames of push must collect all three parts and open the window.
        Type("axis 1", "frames 290", "axis 0", "frames 1");
        // Console output is captured only around the click, then restored, so the printed address
        // can be checked.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        Type("click MoreGamesButton");
        Console.SetOut(console);
        Assert.Contains("https://moregames.example/games", printed.ToString());

        // Restart must set timeScale back to 1 at once. The reload shows after the next frames.
        Type("click RestartButton");
        Assert.Equal(1, Time.timeScale);
        Type("frames 2");
        Assert.Equal("Подобрано 0 елементов из 3", Get<Text>("UI").text);
        Assert.NotNull(Program.Find("Part1"));
        Assert.NotNull(Program.Find("Part3"));
        Assert.Null(Program.Find("FinishGameWindow"));
        // The reload must rebuild the level from scratch, with the player back at the origin and
        // the count at 0.
        Assert.Equal(Vector3.zero, Program.Find("Player").transform.position);
    }
}
