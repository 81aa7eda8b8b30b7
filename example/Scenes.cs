// The objects each scene would hold, built in code as a saved scene has them, with the fields set
// that the scene would set. Art is blank: empty sprites and audio clips.
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly string[] BuildOrder = { "start", "levelSelection", "help", "about", "levelOne", "levelTwo", "LevelThree" };
    public static readonly Sprite Loud = new Sprite { name = "loud" }, Mute = new Sprite { name = "mute" };
    public const float FrameLength = 1 / 60f;

    /// <summary>
    /// Loads the scene and runs the frame that opens it, so that the host can fill it.
    /// </summary>
    public static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        Frames(1);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame(FrameLength);
        }
    }

    public static GameObject Make(string name, string tag, float x, float y, GameObject parent = null)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    public static GameObject Solid(GameObject made, float width, float height, bool trigger = false)
    {
        var box = made.AddComponent<Collider>();
        box.size = new Vector3(width, height, 1);
        box.isTrigger = trigger;
        return made;
    }

    static GameObject Prefab(GameObject made)
    {
        made.SetActive(false);
        return made;
    }

    /// <summary>
    /// The canvas that every scene has: the sound button with its text and sprites, the music, and
    /// the level locks that levelSelection shows.
    /// </summary>
    public static UiControl Ui()
    {
        var canvas = Make("Canvas", "Untagged", 0, 0);
        var ui = canvas.AddComponent<UiControl>();
        ui.soundButton = canvas.AddComponent<Button>();
        ui.sbutton = canvas.AddComponent<Image>();
        ui.soundText = Make("soundText", "Untagged", 0, 0, canvas).AddComponent<Text>();
        ui.mute = Mute;
        ui.loud = Loud;
        ui.second = Make("second", "Untagged", 0, 0, canvas);
        ui.third = Make("third", "Untagged", 0, 0, canvas);
        Make("music", "Untagged", 0, 0).AddComponent<AudioSource>();
        return ui;
    }

    public static GameObject BrickDestroyer()
    {
        var destroyer = Solid(Make("brickDestroyer", "Untagged", 0, 0), 0.5f, 0.5f);
        destroyer.AddComponent<birckDestroyer>();
        return Prefab(destroyer);
    }

    static GameObject Bullet(string tag)
    {
        var bullet = Solid(Make("bullet", tag, 0, 0), 0.2f, 0.2f, true);
        // The scripts' one impulse of 0.4 sends a bullet of this mass at 8 units a second.
        bullet.AddComponent<Rigidbody>().mass = 0.05f;
        Make("node", "Untagged", 0, 0.3f, bullet);
        return Prefab(bullet);
    }

    public static GameObject PlayerBullet()
    {
        var bullet = Bullet("playerBullet");
        var script = bullet.AddComponent<bulletMovePlayer>();
        script.node = bullet.transform.GetChild(0).gameObject;
        script.brickDestroyer = BrickDestroyer();
        return bullet;
    }

    public static GameObject EnemyBullet()
    {
        var bullet = Bullet("bullet");
        var script = bullet.AddComponent<bulletMove>();
        script.node = bullet.transform.GetChild(0).gameObject;
        script.brickDestroyer = BrickDestroyer();
        return bullet;
    }

    /// <summary>
    /// Children 0 to 4: rightPoint, leftPoint, bulletPoint, bulletPointTwo and the trigger ahead that
    /// turns the tank; child 5 the health bar canvas, its Image three levels down.
    /// </summary>
    public static GameObject EnemyTank()
    {
        var tank = Solid(Make("enemy", "enemy", 0, 0), 0.9f, 0.9f);
        tank.AddComponent<AudioSource>();
        var ai = tank.AddComponent<enemyTankAI>();
        ai.rightPoint = Make("rightPoint", "Untagged", 0.3f, 0.3f, tank);
        ai.leftPoint = Make("leftPoint", "Untagged", -0.3f, 0.3f, tank);
        ai.bulletPoint = Make("bulletPoint", "Untagged", 0, 0.3f, tank);
        ai.bulletPointTwo = Make("bulletPointTwo", "Untagged", 0, 0.6f, tank);
        Solid(Make("front", "Untagged", 0, 0.5f, tank), 0.5f, 0.5f, true).AddComponent<changeDirectionIfBlocked>();
        var canvas = Make("healthBarCanvas", "Untagged", 0, 0.6f, tank);
        Make("bar", "Untagged", 0, 0, Make("fill", "Untagged", 0, 0, Make("background", "Untagged", 0, 0, canvas))).AddComponent<Image>();
        ai.bullet = EnemyBullet();
        ai.bustParticle = Prefab(Make("bustParticle", "Untagged", 0, 0));
        ai.destroy = new AudioClip();
        return Prefab(tank);
    }

    /// <summary>
    /// A level: its canvas, a 10 by 10 field in walls with a row of bricks across the middle, the
    /// player at the bottom, three spawn points at the top, and the GameManager that ties them.
    /// </summary>
    public static GameManager Level(int level)
    {
        Ui();
        var manager = Make("GameManager", "Untagged", 0, 0).AddComponent<GameManager>();
        manager.level = level;
        manager.player = Solid(Make("Player", "Player", 0, -4), 0.9f, 0.9f);
        manager.player.AddComponent<AudioSource>();
        manager.bulletPoint = Make("bulletPoint", "Untagged", 0, 0.6f, manager.player);
        manager.playerBullet = PlayerBullet();
        manager.enemyTank = EnemyTank();
        manager.spawnPoints = new[] { Make("spawn", "Untagged", -3, 4), Make("spawn", "Untagged", 0, 4), Make("spawn", "Untagged", 3, 4) };
        manager.wonPanel = Prefab(Make("wonPanel", "Untagged", 0, 0));
        manager.lostPanel = Prefab(Make("lostPanel", "Untagged", 0, 0));
        foreach (float side in new[] { -5.5f, 5.5f })
        {
            Solid(Make("wall", "wall", 0, side), 12, 1);
            Solid(Make("wall", "wall", side, 0), 1, 12);
        }
        foreach (float x in new[] { -4, -3, -2, 2, 3, 4 })
        {
            Solid(Make("brick", "bricks", x, 0), 1, 1);
        }
        return manager;
    }
}
