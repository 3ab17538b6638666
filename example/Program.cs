/*
 * Runs the game as a text console: Main opens level 0 with Build as the level factory, then feeds
 * each input line to Step. After each line it prints the GUI calls of the last frame, the name and
 * position of each visible object, and the current level. Step turns one line of words into held
 * buttons, axes, pointer state and a frame count, then runs that many frames. Build makes the
 * objects for a level index: 0 gives the menu and music, 2 gives the instructions, and any other
 * index gives the play arena.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Host
{
    public static void Main()
    {
        Application.Open(Build, 0);
        // The first pass uses an empty line, so one frame runs before any input is read. Once
        // hasQuit is set, the next value is null and the loop ends, as it also does when ReadLine
        // reaches end of input.
        for (string line = ""; line != null; line = Application.hasQuit ? null : Console.ReadLine())
        {
            Step(line);
            // Frame clears GUI.drawn before its OnGUI pass, so this lists only the last frame's
            // GUI calls.
            foreach (var drawn in GUI.drawn)
            {
                Console.WriteLine(drawn);
            }
            foreach (var o in Application.scene.Where(o => o.renderer != null && o.renderer.enabled))
            {
                Console.WriteLine(o.name + " " + o.transform.position);
            }
            Console.WriteLine("-- level " + Application.loadedLevel);
        }
    }

    public static void Step(string line)
    {
        // Any word that is not a known key is parsed as the frame count, and the last one wins. A
        // word that is not a number throws FormatException. For example, "w a 20" gives vertical 1
        // and horizontal -1 for 20 frames, while "w s" cancels to 0.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float horizontal = 0f, vertical = 0f;
        int frames = 1;
        // Held buttons and the mouse button last only for the line that names them. wasHeld is not
        // cleared here, so a button held on the previous line and not named now reads as released
        // on the next frame.
        Input.held.Clear();
        Input.mouse = false;
        for (int i = 0; i < words.Length; i++)
        {
            switch (words[i])
            {
                case "w": vertical += 1f; break;
                case "s": vertical -= 1f; break;
                case "a": horizontal -= 1f; break;
                case "d": horizontal += 1f; break;
                case "space": Input.held.Add("Shoot"); break;
                case "fire": Input.mouse = true; break;
                // Escape goes only into wasHeld, so GetButtonUp("Escape") is true on the first
                // frame. Frame then copies held into wasHeld, so the release fires once.
                case "esc": Input.wasHeld.Add("Escape"); break;
                case "at":
                case "click":
                    Input.click = words[i] == "click";
                    // Y is given from the top of the screen and flipped. "click 512 319" stores y
                    // = 768 - 319 = 449, which GUI.Button flips back to 319 to compare with its
                    // Rect. Without two numbers after the word, indexing throws.
                    Input.mousePosition = new Vector3(float.Parse(words[i + 1]), Screen.height - float.Parse(words[i + 2]), 0f);
                    i += 2;
                    break;
                default: frames = int.Parse(words[i]); break;
            }
        }
        Input.axes["Horizontal"] = horizontal;
        Input.axes["Vertical"] = vertical;
        // The loop stops early if a frame calls Quit, so later frames of the count are skipped.
        for (int frame = 0; frame < frames && !Application.hasQuit; frame++)
        {
            Application.Frame();
            // Cleared after the first frame, so a click presses a button at most once per line.
            Input.click = false;
        }
    }

    /// <summary>
    /// The laser, enemy and power-up templates are held only in behaviour fields and are not
    /// returned. They stay out of the scene, so only their clones update, collide or print.
    /// </summary>
    public static GameObject[] Build(int level)
    {
        if (level == 0)
        {
            var music = new GameObject("Music", typeof (Music_beh));
            music.GetComponent<Music_beh>().SoundClip = new AudioClip { name = "Music" };
            return new[] { new GameObject("Menu", typeof (Menu_beh)), music };
        }
        if (level == 2)
        {
            return new[] { new GameObject("Instructions", typeof (Instructions_beh)) };
        }
        var camera = new GameObject("Main Camera", typeof (Camera));
        // The camera sits 40 above the origin. For example, the pointer at screen centre (512,
        // 384) with depth 40 maps through ScreenToWorldPoint to the world origin.
        camera.transform.position = new Vector3(0f, 40f, 0f);
        var player = new GameObject("Player", typeof (Rigidbody), typeof (Collider), typeof (Renderer), typeof (Player_beh));
        var playerBeh = player.GetComponent<Player_beh>();
        playerBeh.playerSpeed = 15f;
        playerBeh.bulletFrequency = 0.3f;
        playerBeh.bulletSpeed = 40f;
        playerBeh.theCamera = camera.GetComponent<Camera>();
        playerBeh.laserObj = new GameObject("Laser", typeof (Rigidbody), typeof (Collider), typeof (Renderer), typeof (Lazer_beh));
        var enemy = new GameObject("Enemy", typeof (Rigidbody), typeof (Collider), typeof (Renderer), typeof (Enemy_beh));
        // The stub's Frame zeroes the y velocity of this body before moving it, so enemy clones
        // keep the height they are spawned at.
        enemy.rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
        var powerUps = new GameObject("PowerUps", typeof (PowerUp_beh));
        var powerUpBeh = powerUps.GetComponent<PowerUp_beh>();
        powerUpBeh.spawnPU1 = PowerUp("FastGunSpeed");
        powerUpBeh.spawnPU2 = PowerUp("SlowEnemies");
        powerUpBeh.spawnPU3 = PowerUp("Invincibility");
        var hud = new GameObject("HUD", typeof (ScoresLives_beh), typeof (Pause_beh));
        hud.GetComponent<ScoresLives_beh>().guiStyle = new GUIStyle();
        var objects = new List<GameObject> { camera, player, powerUps, hud };
        // Side -1 and 1 give walls at x = ±20 and z = ±20, four in all. The inner loop puts four
        // spawn points at the corners (±17, 0, ±17), each sharing the single enemy template.
        foreach (float side in new[] { -1f, 1f })
        {
            objects.Add(Wall(new Vector3(20f * side, 0f, 0f), new Vector3(1f, 20f, 40f)));
            objects.Add(Wall(new Vector3(0f, 0f, 20f * side), new Vector3(40f, 20f, 1f)));
            foreach (float other in new[] { -1f, 1f })
            {
                var point = new GameObject("SpawnPoint", typeof (SpawnPoint_beh));
                point.transform.position = new Vector3(17f * side, 0f, 17f * other);
                point.GetComponent<SpawnPoint_beh>().spawnInterval = 2f;
                point.GetComponent<SpawnPoint_beh>().spawnObj = enemy;
                objects.Add(point);
            }
        }
        return objects.ToArray();
    }

    /// <summary>
    /// Power-up templates have no Rigidbody, so the trigger pass reports them only against objects
    /// that have one, such as the player.
    /// </summary>
    static GameObject PowerUp(string name) => new GameObject(name, typeof (Collider), typeof (Renderer), typeof (TimeLimitPowerUp_beh));

    static GameObject Wall(Vector3 position, Vector3 size)
    {
        var wall = new GameObject("Wall", typeof (Collider));
        wall.transform.position = position;
        // Size is the full box extent on each axis. A wall 1 wide at x = 20 therefore reaches from
        // x = 19.5 to x = 20.5.
        wall.collider.size = size;
        return wall;
    }
}
