using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its objects as the scene would hold them (example/Scenes.cs), runs frames of
/// the engine stand-in and checks what the game's code computed. The engine is static, so the
/// tests run one at a time and the stand-in is cleared before each.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for every fact, so this reset runs before each one. Seeding
    /// Random with 1 keeps random spawns and turns the same on every run.
    /// </summary>
    public GameTests()
    {
        Host.Reset(Scenes.BuildOrder);
        UnityEngine.Random.InitState(1);
    }

    /// <summary>
    /// An object counts as alive while some Transform returned by FindObjectsOfType belongs to it,
    /// so the check turns false once the object leaves the find.
    /// </summary>
    static bool Alive(GameObject gameObject) => Object.FindObjectsOfType<Transform>().Any(t => t.gameObject == gameObject);

    /// <summary>
    /// The rotation is about z only, and every spawn lies on the z = 0 plane.
    /// </summary>
    static GameObject Spawn(GameObject prefab, float x, float y, float degrees = 0) => Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.Euler(0, 0, degrees));

    /// <summary>
    /// Takes the first UiControl found, so these tests expect a level to hold just one.
    /// </summary>
    static UiControl LevelUi() => Object.FindObjectsOfType<UiControl>()[0];

    [Fact]
    public void SoundSwitchFlipsTextSpriteAndMute()
    {
        Scenes.Open("start");
        // The out-of-range 5 is stored before the UI's first frame, and after that frame it reads
        // 1, as the next assert shows.
        PlayerPrefs.SetInt("_sound", 5);
        var ui = Scenes.Ui();
        var music = Object.FindObjectsOfType<AudioSource>()[0];
        Scenes.Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("_sound"));
        Assert.Equal("Sound  On", ui.soundText.text);
        ui.sound();
        Scenes.Frames(1);
        // A tuple compares text, sprite and the music's mute flag in one assert.
        Assert.Equal(("Sound  Off", Scenes.Mute, true), (ui.soundText.text, ui.sbutton.sprite, music.mute));
        ui.sound();
        Scenes.Frames(1);
        Assert.Equal(("Sound  On", Scenes.Loud, false), (ui.soundText.text, ui.sbutton.sprite, music.mute));
    }

    [Fact]
    public void SoundOffOnALevelSetsTheSpriteButNotTheText()
    {
        Scenes.Open("levelOne");
        PlayerPrefs.SetInt("_sound", -1);
        var ui = Scenes.Ui();
        Scenes.Frames(1);
        // On a level, -1 changes the sprite and mutes the music but leaves the text unset.
        Assert.Null(ui.soundText.text);
        Assert.Equal(Scenes.Mute, ui.sbutton.sprite);
        Assert.True(Object.FindObjectsOfType<AudioSource>()[0].mute);
    }

    [Fact]
    public void LocksShowWhileTheirKeyIsZero()
    {
        Scenes.Open("levelSelection");
        // "second" is never set, so it reads 0 and its lock shows; "third" is 1, so its lock is
        // hidden.
        PlayerPrefs.SetInt("third", 1);
        var ui = Scenes.Ui();
        Scenes.Frames(1);
        Assert.True(ui.second.activeSelf);
        Assert.False(ui.third.activeSelf);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        Scenes.Open("levelOne");
        var ui = Scenes.Ui();
        Scenes.Frames(1);
        // Setting timeScale to 0 first proves that BackTOMainMenu puts it back to 1.
        Time.timeScale = 0;
        ui.BackTOMainMenu();
        Assert.Equal(1, Time.timeScale);
        Host.Frame(0.3f);
        Host.Frame(0.3f);
        // After two 0.3 s frames the scene is still levelOne; only the third frame shows start, so
        // the return is delayed, not immediate.
        Assert.Equal("levelOne", SceneManager.GetActiveScene().name);
        Host.Frame(0.3f);
        Assert.Equal("start", SceneManager.GetActiveScene().name);

        Scenes.Open("levelOne");
        Scenes.Ui().next();
        Scenes.Frames(1);
        Assert.Equal("levelTwo", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PausedFlipsStateAndTimeScale()
    {
        var manager = Scenes.Level(0);
        Scenes.Frames(1);
        LevelUi().paused();
        // Two calls to paused flip both state and timeScale there and back.
        Assert.Equal((GameManager.gameState.pause, 0f), (manager.state, Time.timeScale));
        LevelUi().paused();
        Assert.Equal((GameManager.gameState.none, 1f), (manager.state, Time.timeScale));
    }

    [Fact]
    public void EscapeQuitsOnlyOnStart()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.Open("levelSelection");
        Scenes.Ui();
        Host.Press(KeyCode.Escape);
        Scenes.Frames(1);
        // Escape does nothing on levelSelection, although the UI there still sets the screen to
        // never sleep.
        Assert.False(quit);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Scenes.Open("start");
        Scenes.Ui();
        Host.Press(KeyCode.Escape);
        Scenes.Frames(1);
        Assert.True(quit);
    }

    [Fact]
    public void ButtonsSteerAndFireThePlayerTank()
    {
        var manager = Scenes.Level(0);
        Transform player = manager.player.transform;
        Scenes.Frames(1);
        LevelUi().up();
        Scenes.Frames(30);
        // Asserts pass to 2 decimal places; after 30 frames of up the tank stands at y -3.5.
        Assert.Equal(-3.5f, player.position.y, 2);
        LevelUi().right();
        Scenes.Frames(30);
        // The right button turns the tank to -90 degrees about z and moves it to x 0.5.
        Assert.Equal(Quaternion.Euler(0, 0, -90), player.rotation);
        Assert.Equal(0.5f, player.position.x, 2);
        LevelUi().none();
        Scenes.Frames(30);
        // After none, x stays at 0.5, so the tank has stopped.
        Assert.Equal(0.5f, player.position.x, 2);
        LevelUi().fire();
        Scenes.Frames(10);
        var bullet = Object.FindObjectsOfType<bulletMovePlayer>().Single();
        // Facing right, the single player bullet flies ahead along +x at the tank's height.
        Assert.True(bullet.transform.position.x > player.position.x + 0.7f);
        Assert.Equal(player.position.y, bullet.transform.position.y, 2);
    }

    [Fact]
    public void PlayerBulletBreaksABrick()
    {
        var prefab = Scenes.PlayerBullet();
        var bullet = Spawn(prefab, 0, 0);
        var brick = Scenes.Solid(Scenes.Make("brick", "bricks", 0, 2), 1, 1);
        // This second bullet at x 10 has nothing to hit. Its velocity, read after one frame and
        // again 59 frames later, shows the speed is set once and kept.
        var free = Spawn(prefab, 10, 0).GetComponent<Rigidbody>();
        Scenes.Frames(1);
        Vector3 speed = free.velocity;
        Scenes.Frames(59);
        Assert.Equal(speed, free.velocity);
        Assert.False(Alive(brick));
        Assert.False(Alive(bullet));
        // Brick and bullet are both gone, and no birckDestroyer is left over from the hit.
        Assert.Empty(Object.FindObjectsOfType<birckDestroyer>());
    }

    [Fact]
    public void PlayerBulletTakes40AsATriggerAnd10AsACollisionAndStopsAtWalls()
    {
        var enemy = Spawn(Scenes.EnemyTank(), 0, 2);
        var prefab = Scenes.PlayerBullet();
        Spawn(prefab, 0, 0);
        Scenes.Frames(30);
        // A trigger bullet takes 40, leaving 60, and the hit starts the enemy's sound.
        Assert.Equal(60, enemy.GetComponent<enemyTankAI>().health);
        Assert.True(enemy.GetComponent<AudioSource>().isPlaying);
        // Changing the prefab makes only later spawns collide instead of trigger; such a hit takes
        // 10, leaving 50.
        prefab.GetComponent<Collider>().isTrigger = false;
        Spawn(prefab, enemy.transform.position.x, enemy.transform.position.y - 1.5f);
        Scenes.Frames(30);
        Assert.Equal(50, enemy.GetComponent<enemyTankAI>().health);
        Scenes.Solid(Scenes.Make("wall", "wall", -4, 0), 1, 1);
        // Rotated 90 degrees about z, the bullet heads toward the wall at x -4 and is gone within
        // 30 frames.
        var bullet = Spawn(prefab, -2, 0, 90);
        Scenes.Frames(30);
        Assert.False(Alive(bullet));
    }

    [Fact]
    public void EnemyBulletTakes10FromThePlayerAndStopsAtWalls()
    {
        var manager = Scenes.Level(0);
        Scenes.Frames(1);
        var prefab = manager.enemyTank.GetComponent<enemyTankAI>().bullet;
        var hit = Spawn(prefab, 0, -2, 180);
        // One bullet aims at the player and one at x 2 misses. The player loses only 10, yet both
        // bullets are gone after 30 frames.
        var miss = Spawn(prefab, 2, -2, 180);
        var free = Spawn(prefab, 20, 0).GetComponent<Rigidbody>();
        Scenes.Frames(1);
        Vector3 speed = free.velocity;
        Scenes.Frames(29);
        Assert.Equal(speed, free.velocity);
        Assert.Equal(90, manager.playerHealth);
        Assert.True(manager.player.GetComponent<AudioSource>().isPlaying);
        Assert.False(Alive(hit) || Alive(miss));
    }

    [Fact]
    public void BrickDestroyerRemovesTheBricksItTouchesThenItself()
    {
        var left = Scenes.Solid(Scenes.Make("brick", "bricks", 0, 0), 1, 1);
        var right = Scenes.Solid(Scenes.Make("brick", "bricks", 1, 0), 1, 1);
        // The wall spans both bricks but survives. Bricks and destroyer are all gone after one
        // frame.
        var wall = Scenes.Solid(Scenes.Make("wall", "wall", 0.5f, 0.4f), 2, 0.5f);
        var destroyer = Spawn(Scenes.BrickDestroyer(), 0.5f, 0);
        Scenes.Frames(1);
        Assert.Equal((false, false, true, false), (Alive(left), Alive(right), Alive(wall), Alive(destroyer)));
    }

    [Fact]
    public void EnemyBlockedByAWallTurnsAwayAndShootsOnceIn1Point2Seconds()
    {
        var enemy = Spawn(Scenes.EnemyTank(), 0, 0);
        Scenes.Frames(1);
        Vector3 at = enemy.transform.position, ahead = enemy.transform.up;
        foreach (var side in new[] { new Vector3(0, 1, 0), new Vector3(0, -1, 0), new Vector3(1, 0, 0), new Vector3(-1, 0, 0) })
        {
            // The wall ahead sits 1.2 units away and the others 2. Each wall is 4 long across its
            // side and 0.5 thick, so the tank is boxed in.
            Vector3 wall = at + side * ((side - ahead).magnitude < 0.1f ? 1.2f : 2);
            Scenes.Solid(Scenes.Make("wall", "wall", wall.x, wall.y), System.Math.Abs(side.y) * 3.5f + 0.5f, System.Math.Abs(side.x) * 3.5f + 0.5f);
        }
        var shots = new HashSet<bulletMove>();
        for (int i = 0; i < 66; i++)
        {
            Scenes.Frames(1);
            shots.UnionWith(Object.FindObjectsOfType<bulletMove>());
            Vector3 moved = enemy.transform.position - at;
            // Displacement along the first heading stays under 0.1 every frame, so the tank never
            // drives into the wall ahead.
            Assert.True(moved.x * ahead.x + moved.y * ahead.y < 0.1f);
        }
        // Across the 66 frames only one enemy bullet appears.
        Assert.Single(shots);
    }

    [Fact]
    public void EnemyTriggerOnBricksChangesDirection()
    {
        var enemy = Spawn(Scenes.EnemyTank(), 0, 0);
        Scenes.Frames(1);
        var ai = enemy.GetComponent<enemyTankAI>();
        var before = ai.currentMoveDirection;
        Assert.Equal(0, ai.waitForDirChange);
        // The brick is put 0.45 units to the right of the tank's fifth child.
        Vector3 at = enemy.transform.GetChild(4).position + enemy.transform.right * 0.45f;
        Scenes.Solid(Scenes.Make("brick", "bricks", at.x, at.y), 0.5f, 0.5f);
        Scenes.Frames(1);
        Assert.Equal(before, ai.previousMoveDirection);
        // The old direction is kept, and the next change waits 3 seconds, checked to 3 decimals.
        Assert.Equal(Time.time + 3, ai.waitForDirChange, 3);
    }

    [Fact]
    public void EnemyAtZeroHealthLeavesItsParticleAndIsCounted()
    {
        var manager = Scenes.Level(0);
        // Two frames let the level spawn an enemy before its health is zeroed.
        Scenes.Frames(2);
        var enemy = Object.FindObjectsOfType<enemyTankAI>()[0];
        enemy.health = 0;
        Scenes.Frames(1);
        Assert.False(Alive(enemy.gameObject));
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == "bustParticle");
        // One frame later the enemy is gone, a single bustParticle remains, and the count reads 1
        // of the level's 2.
        Assert.Equal((1, 2), (manager.tankDestroyedTillNow, manager.tankInanyLevel));
    }

    [Fact]
    public void LevelIsWonOnceWhenAllItsEnemiesAreDestroyed()
    {
        var manager = Scenes.Level(0);
        var seen = new HashSet<enemyTankAI>();
        // The loop ends at the first frame the state leaves none, or after 600 frames.
        for (int frame = 0; frame < 600 && manager.state == GameManager.gameState.none; frame++)
        {
            Scenes.Frames(1);
            var enemies = Object.FindObjectsOfType<enemyTankAI>();
            Assert.True(enemies.Length <= 3);
            // At most 3 enemies are out at once, and exactly 3 by frame 5.
            Assert.True(frame != 5 || enemies.Length == 3);
            seen.UnionWith(enemies);
            // The filter tests frame, not the enemy: from frame 6 on, every enemy is zeroed each
            // frame.
            foreach (var enemy in enemies.Where(e => frame > 5))
            {
                enemy.health = 0;
            }
        }
        // Seven distinct enemies pass through the level before it is won.
        Assert.Equal(7, seen.Count);
        // Winning opens the won panel and stores 1 under "second".
        Assert.Equal((GameManager.gameState.won, true, 1), (manager.state, manager.wonPanel.activeSelf, PlayerPrefs.GetInt("second")));
        manager.wonPanel.SetActive(false);
        Scenes.Frames(2);
        // Two more frames leave the hidden panel closed, so the win is handled once.
        Assert.False(manager.wonPanel.activeSelf);
        Scenes.Open("levelSelection");
        var ui = Scenes.Ui();
        Scenes.Frames(1);
        Assert.False(ui.second.activeSelf);
        // Now "second" is unlocked and the lock on "third" shows.
        Assert.True(ui.third.activeSelf);
    }

    [Fact]
    public void LevelIsLostAtZeroPlayerHealth()
    {
        var manager = Scenes.Level(0);
        Scenes.Frames(1);
        manager.playerHealth = 0;
        Scenes.Frames(1);
        // Zero player health leads to lost, with only the lost panel shown.
        Assert.Equal((GameManager.gameState.lost, true, false), (manager.state, manager.lostPanel.activeSelf, manager.wonPanel.activeSelf));
    }

    [Fact]
    public void HealthBarTestEasesTheFillOnB()
    {
        var bar = Scenes.Make("healthBar", "Untagged", 0, 0).AddComponent<UnityEngine.UI.Image>();
        bar.gameObject.AddComponent<temp>();
        Scenes.Frames(1);
        Assert.Equal(1f, bar.fillAmount);
        Host.Press(KeyCode.B);
        Scenes.Frames(1);
        Assert.Equal(0.99f, bar.fillAmount, 4);
        Scenes.Frames(1);
        // The fill drops 0.01 and then 0.009, each step a tenth smaller, so it eases down rather
        // than falling at a fixed rate.
        Assert.Equal(0.981f, bar.fillAmount, 4);
    }
}
