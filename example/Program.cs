// The start: plays the host's part, as Unity would with the game's scenes. It builds what each
// scene holds (Scenes.cs), runs frames through the engine stand-in, presses the buttons (UiControl's
// methods) and keys as a player would, and prints a line a step of what the game's code computed.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    /// <summary>
    /// Fed to UnityEngine.Random.InitState in Main, so Random.Range gives the same sequence on
    /// every run and the printed lines repeat.
    /// </summary>
    const int Seed = 1;

    static void Main()
    {
        // Host.Reset also clears PlayerPrefs, so the "second" and "third" keys that GameManager
        // sets on a win are unset when the run begins.
        Host.Reset(Scenes.BuildOrder);
        UnityEngine.Random.InitState(Seed);
        // The scene is loaded before its canvas is built because the frame inside Open carries out
        // the load and removes every object alive then, including any canvas made earlier.
        Scenes.Open("start");
        var ui = Scenes.Ui();
        // Runs the new canvas's Awake and Start, which no frame has given it yet.
        Scenes.Frames(1);
        // Scenes.Ui made one AudioSource, on the music object, and nothing else here has one, so
        // index 0 is it.
        var music = UnityEngine.Object.FindObjectsOfType<AudioSource>()[0];
        Console.WriteLine("start: \"" + ui.soundText.text + "\"");
        for (int press = 0; press < 2; press++)
        {
            ui.sound();
            // Each press gets a frame, so Update has run before the text, sprite and mute flag are
            // read.
            Scenes.Frames(1);
            Console.WriteLine("sound(): \"" + ui.soundText.text + "\", sprite " + ui.sbutton.sprite.name + ", music muted " + music.mute);
        }
        Console.WriteLine("help(): " + Go(ui.help));
        // Scenes.Ui() runs before the button is taken, so the canvas is built in the scene that
        // help loaded, after Go's last frame cleared the old one.
        Console.WriteLine("BackTOMainMenu(): " + Go(Scenes.Ui().BackTOMainMenu));
        Console.WriteLine("BackToLevel(): " + Go(Scenes.Ui().BackToLevel));
        ui = Scenes.Ui();
        // The frame lets the levelSelection canvas run Awake and Start before the lock objects are
        // read.
        Scenes.Frames(1);
        Console.WriteLine("levelSelection: " + Locks(ui));
        Console.WriteLine("firstLevel(): " + Go(ui.firstLevel));
        // No frame runs here: the first Frames(1) in Play gives GameManager and UiControl their
        // Awake and Start before Steer presses a button.
        var manager = Scenes.Level(0);
        // Level builds one canvas and the load removed the old one, so the scene holds exactly one
        // UiControl.
        ui = UnityEngine.Object.FindObjectsOfType<UiControl>()[0];
        Play(manager, ui);
        Console.WriteLine("BackToLevel(): " + Go(ui.BackToLevel));
        ui = Scenes.Ui();
        Scenes.Frames(1);
        Console.WriteLine("levelSelection: " + Locks(ui));
        HealthBarTest();
        Console.WriteLine("BackTOMainMenu(): " + Go(ui.BackTOMainMenu));
        // The start canvas gets no frame of its own; the frame after the Escape press runs its
        // Awake and Start ahead of Update.
        Scenes.Ui();
        bool quit = false;
        Application.quitting += () => quit = true;
        // Press only queues the key; Host.Frame hands it to Input in the next frame, so the
        // handler added above is already in place.
        Host.Press(KeyCode.Escape);
        Scenes.Frames(1);
        Console.WriteLine("Escape on start: the game quits: " + quit);
    }

    /// <summary>
    /// Presses a button and runs frames until the scene it loads is active.
    /// </summary>
    static string Go(Action button)
    {
        string from = SceneManager.GetActiveScene().name;
        button();
        // At 1/60 s a frame, 120 frames is two seconds; a button that loads nothing returns the
        // old scene's name after that.
        for (int i = 0; i < 120 && SceneManager.GetActiveScene().name == from; i++)
        {
            Scenes.Frames(1);
        }
        return SceneManager.GetActiveScene().name;
    }

    static string Locks(UiControl ui)
    {
        return "second level locked " + ui.second.activeSelf + ", third level locked " + ui.third.activeSelf;
    }

    /// <summary>
    /// The player lines up under the nearest enemy, faces up and fires until the level ends.
    /// </summary>
    static void Play(GameManager manager, UiControl ui)
    {
        // Last health seen per enemy; entries are never removed, so health.Count + 1 numbers
        // enemies in the order they first appear, destroyed ones included.
        var health = new Dictionary<enemyTankAI, int>();
        int bricks = Bricks(), playerHealth = 100, destroyed = 0, frame = 0;
        // 60 * 600 = 36,000 frames is ten minutes at 60 frames a second; the loop ends sooner once
        // the state leaves none.
        for (; frame < 60 * 600 && manager.state == GameManager.gameState.none; frame++)
        {
            Scenes.Frames(1);
            Steer(manager, ui, frame);
            foreach (var enemy in UnityEngine.Object.FindObjectsOfType<enemyTankAI>())
            {
                // A new enemy is taken to enter at 100, so its first change prints as a hit.
                if (!health.TryGetValue(enemy, out int was))
                {
                    Console.WriteLine("enemy " + (health.Count + 1) + " comes in at " + enemy.transform.position);
                    health[enemy] = 100;
                }
                else if (was != enemy.health)
                {
                    Console.WriteLine("enemy hit: health " + enemy.health);
                    health[enemy] = enemy.health;
                }
            }
            if (bricks != Bricks())
            {
                bricks = Bricks();
                Console.WriteLine("brick broken: " + bricks + " left");
            }
            if (playerHealth != manager.playerHealth)
            {
                playerHealth = manager.playerHealth;
                Console.WriteLine("player hit: health " + playerHealth);
            }
            if (destroyed != manager.tankDestroyedTillNow)
            {
                destroyed = manager.tankDestroyedTillNow;
                Console.WriteLine("tanks destroyed: " + destroyed + " of " + UtilityManager.tankNumber[manager.level] + ", on the field " + manager.tankInanyLevel);
                // The pause test runs once, right after the first kill.
                if (destroyed == 1)
                {
                    Pause(manager, ui);
                }
            }
        }
        Console.WriteLine("level ends after " + frame + " frames: " + manager.state + ", won panel shown " + manager.wonPanel.activeSelf + ", lost panel shown " + manager.lostPanel.activeSelf);
    }

    static int Bricks()
    {
        // Counts live colliders tagged bricks; Level makes six, and a destroyed brick drops out at
        // the end of its frame.
        return UnityEngine.Object.FindObjectsOfType<Collider>().Count(box => box.tag == "bricks");
    }

    static void Steer(GameManager manager, UiControl ui, int frame)
    {
        Transform player = manager.player.transform;
        // Nearest in x only; with no enemy the target is null, dx is 0, and the player turns up
        // without firing.
        var target = UnityEngine.Object.FindObjectsOfType<enemyTankAI>().OrderBy(enemy => Math.Abs(enemy.transform.position.x - player.position.x)).FirstOrDefault();
        float dx = target == null ? 0 : target.transform.position.x - player.position.x;
        // The 0.4-wide window is large against GameManager's step of 1/60 unit a frame, so the
        // player stops inside it; e.g. player at x 0, enemy at x 3 gives dx 3 and right().
        if (Math.Abs(dx) > 0.2f)
        {
            if (dx > 0)
            {
                ui.right();
            }
            else
            {
                ui.left();
            }
        }
        else if (player.up.y < 0.9f)
        {
            ui.up();
        }
        else
        {
            ui.none();
            // Every 15th frame is four shots a second at 60 frames a second.
            if (target != null && frame % 15 == 0)
            {
                ui.fire();
            }
        }
    }

    static void Pause(GameManager manager, UiControl ui)
    {
        // Host scales each frame's deltaTime by Time.timeScale, so how far the enemy moves over
        // these 60 frames shows whether game time stopped.
        ui.paused();
        var enemy = UnityEngine.Object.FindObjectsOfType<enemyTankAI>()[0];
        Vector3 at = enemy.transform.position;
        Scenes.Frames(60);
        Console.WriteLine("paused(): " + manager.state + ", time scale " + Time.timeScale + ", an enemy moved " + (enemy.transform.position - at).magnitude);
        ui.paused();
        Console.WriteLine("paused() again: " + manager.state + ", time scale " + Time.timeScale);
    }

    static void HealthBarTest()
    {
        var bar = Scenes.Make("healthBar", "Untagged", 0, 0).AddComponent<UnityEngine.UI.Image>();
        bar.gameObject.AddComponent<temp>();
        // Runs temp's Awake and Start before the first key press.
        Scenes.Frames(1);
        for (int press = 0; press < 2; press++)
        {
            Host.Press(KeyCode.B);
            var fills = new List<string>();
            for (int i = 0; i < 60; i++)
            {
                Scenes.Frames(1);
                // Keeps the fill at frames 0, 1, 2 and 59, so fills[3] is the value one second (60
                // frames) after the press.
                if (i < 3 || i == 59)
                {
                    fills.Add(bar.fillAmount.ToString("0.000"));
                }
            }
            Console.WriteLine("temp: B pressed, the fill eases " + string.Join(", ", fills.Take(3)) + " ... " + fills[3] + " after a second");
        }
    }
}
