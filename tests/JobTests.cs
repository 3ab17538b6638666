/*
 * xUnit tests that drive the game through Host.Step, as the console host does, then check the
 * scene, the last frame's GUI calls, Time, and static fields of the behaviours. Application, Time,
 * Input and those behaviour fields keep static state between tests. Each test therefore begins
 * with Open, which sets the enemy speed, seeds Random with 1 so spawns repeat, and restarts
 * Application at a level. xUnit runs the tests of one class one after another, so this shared
 * state is not touched by two tests at once.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Looked up on each use because every Open builds a new Player. Find gives null on levels
    /// without one, so this throws there.
    /// </summary>
    static Player_beh player => GameObject.Find("Player").GetComponent<Player_beh>();

    static void Open(int level, float enemySpeed = 10f)
    {
        Enemy_beh.enemySpeed = enemySpeed;
        Random.InitState(1);
        Application.Open(Host.Build, level);
    }

    static void Click(int level, string point)
    {
        Open(level);
        Host.Step("click " + point);
    }

    /// <summary>
    /// The quotes make the text match a whole label or button text as the GUI stub records it, so
    /// "Menu" does not match a longer text that contains it.
    /// </summary>
    static bool Shows(string text) => GUI.drawn.Any(d => d.Contains("\"" + text + "\""));

    static GameObject[] All(params string[] names) => Application.scene.Where(o => names.Contains(o.name)).ToArray();

    [Fact]
    public void MainMenu()
    {
        // A click at (10, 10) is asserted to hit nothing, leaving the menu up.
        Click(0, "10 10");
        Assert.True(Shows("Menu") && Application.loadedLevel == 0 && !Application.hasQuit);
        // Time.timeScale is set to 0 first so the next assertion shows that leaving the menu for
        // level 1 sets it back to 1.
        Time.timeScale = 0f;
        Host.Step("click 512 319");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1f, Time.timeScale);
        Click(0, "512 349");
        Assert.Equal(2, Application.loadedLevel);
        Click(0, "512 379");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void Instructions()
    {
        Click(2, "512 409");
        Assert.True(Shows("W - Forward") && Shows("Escape - Pause"));
        Assert.Equal(0, Application.loadedLevel);
        Click(2, "512 379");
        Assert.Equal(1, Application.loadedLevel);
        Click(2, "512 439");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void MusicPlaysAndLivesThroughLoads()
    {
        // Building level 1 does not create Music and EndFrame removes every object not in
        // Application.kept. Finding Music here therefore shows it was kept through the load.
        Click(0, "512 319");
        var source = GameObject.Find("Music").GetComponent<AudioSource>();
        Assert.True(source.isPlaying && source.loop && source.clip.name == "Music");
    }

    [Fact]
    public void Moving()
    {
        // An enemy speed of 0 keeps enemies from reaching the player. 20 frames of 0.02 s is 0.4 s
        // of game time with w and a held.
        Open(1, 0f);
        Host.Step("w a 20");
        var position = GameObject.Find("Player").transform.position;
        Assert.InRange(position.z, 5.6f, 5.8f);
        Assert.InRange(position.x, -5.8f, -5.6f);
    }

    [Fact]
    public void ShootingTowardThePointer()
    {
        Open(1, 0f);
        // With the pointer at the top centre of the screen, the camera maps it to positive z. Each
        // laser's z velocity is therefore near the bulletSpeed of 40 set in Build.
        Host.Step("space at 512 0 10");
        Host.Step("fire 10");
        var lasers = All("Laser(Clone)");
        Assert.Equal(2, lasers.Length);
        Assert.All(lasers, l => Assert.InRange(l.rigidbody.velocity.z, 39.9f, 40f));
    }

    [Fact]
    public void LasersHitEnemiesAndGoAtWalls()
    {
        Open(1);
        // With seed 1, this shot is asserted to remove one of the enemies and score 1. The 50
        // further frames give the laser time to reach a wall and be removed.
        Host.Step("space at 795 101 50");
        Assert.Equal(1, Lazer_beh.score);
        Assert.Equal(3, All("Enemy(Clone)").Length);
        Host.Step("50");
        Assert.Empty(All("Laser(Clone)"));
    }

    [Fact]
    public void EnemiesSpawnAndClose()
    {
        Open(1);
        // 100 frames is 2 s of game time across the four spawn points.
        Host.Step("100");
        var enemies = All("Enemy(Clone)");
        Assert.Equal(8, enemies.Length);
        Assert.True(enemies.Min(e => e.transform.position.magnitude) < 15f);
    }

    [Fact]
    public void PowerUpsAppearAndGo()
    {
        Open(1, 0f);
        Host.Step("300");
        var powerUps = All("FastGunSpeed(Clone)", "SlowEnemies(Clone)", "Invincibility(Clone)");
        Assert.NotEmpty(powerUps);
        Host.Step("350");
        // The first batch is gone from the scene, while a new batch has appeared.
        Assert.Empty(powerUps.Intersect(Application.scene));
        Assert.NotEmpty(All("FastGunSpeed(Clone)", "SlowEnemies(Clone)", "Invincibility(Clone)"));
    }

    [Fact]
    public void PowerUpEffects()
    {
        Open(1);
        var spawner = GameObject.Find("PowerUps").GetComponent<PowerUp_beh>();
        foreach (var prefab in new[] { spawner.spawnPU1, spawner.spawnPU2, spawner.spawnPU3 })
        {
            // The player starts at the origin, since Build never moves it, so the next frame's
            // trigger pass has it touch all three clones.
            Object.Instantiate(prefab, new Vector3(), Quaternion.identity);
        }
        Host.Step("");
        Assert.Equal(0.23f, player.bulletFrequency, 0.001f);
        Assert.Equal(7f, Enemy_beh.enemySpeed);
        Assert.Empty(All("FastGunSpeed(Clone)", "SlowEnemies(Clone)", "Invincibility(Clone)"));
        // Setting the speed to 0 here keeps enemies from costing a life during the long run that
        // follows.
        Enemy_beh.enemySpeed = 0f;
        Host.Step("390");
        Assert.Equal(5f, player.transform.position.y);
        Assert.Equal(5, Player_beh.lives);
        Host.Step("20");
        Assert.Equal(0f, player.transform.position.y);
    }

    [Fact]
    public void WrappingAtWalls()
    {
        Open(1, 0f);
        // Walls stand at x = ±20. Ending at negative x after moving right shows the player was
        // carried to the far side.
        Host.Step("d 80");
        Assert.True(player.transform.position.x < 0f);
        Host.Step("s 70");
        Assert.True(player.transform.position.z > 0f);
    }

    [Fact]
    public void LivesHideAndBringBackThePlayer()
    {
        Open(1);
        Host.Step("160");
        Assert.Equal(4, Player_beh.lives);
        Assert.False(player.renderer.enabled);
        Host.Step("100");
        Assert.True(player.renderer.enabled);
        Assert.Equal(0f, player.transform.position.y);
    }

    [Fact]
    public void HudAndGameOver()
    {
        Open(1);
        Host.Step("");
        Assert.True(Shows("Score: 0") && Shows("Lives: 5"));
        // Setting lives to 1 and calling UpdateLives directly reaches game over without waiting
        // for an enemy.
        Player_beh.lives = 1;
        player.UpdateLives();
        Assert.True(Player_beh.lives == 0 && Time.timeScale == 0f && !player.renderer.enabled);
        Host.Step("click 512 289");
        Assert.True(Shows("Game Over!") && Shows("Lives: 0"));
        Assert.True(Player_beh.lives == 5 && !Player_beh.gameOver && Time.timeScale == 1f);
        player.GameOver();
        Host.Step("click 512 319");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void Pause()
    {
        Open(1);
        // Each "esc" gives one frame in which GetButtonUp("Escape") is true, toggling the pause.
        Host.Step("esc");
        Assert.True(Shows("Paused") && Time.timeScale == 0f);
        Host.Step("esc");
        Assert.True(!Shows("Paused") && Time.timeScale == 1f);
        Host.Step("esc");
        Lazer_beh.score = 3;
        Player_beh.lives = 2;
        Host.Step("click 512 319");
        Assert.True(Player_beh.lives == 5 && Lazer_beh.score == 0 && Time.timeScale == 1f);
        Host.Step("esc");
        Host.Step("click 512 289");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void FloorsStopTheRates()
    {
        Open(1);
        for (int i = 0; i < 5; i++)
        {
            // Five calls each are more than enough to reach the floors the next assertions check.
            player.GunPowerUp();
            player.SlowEnemies();
        }
        Assert.Equal(0.05f, player.bulletFrequency);
        Assert.Equal(4f, Enemy_beh.enemySpeed);
        var spawnPoint = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint_beh>();
        spawnPoint.spawnInterval = 0.22f;
        spawnPoint.SpawnRater();
        Assert.Equal(0.2f, spawnPoint.spawnInterval);
    }

    [Fact]
    public void HitsWhileDeadOrJustBackDontCount()
    {
        Open(1, 0f);
        // Of the three calls made before and after 110 frames, only one lowers lives, ending at 4.
        // A call after 100 more frames counts again.
        player.UpdateLives();
        Enemy_beh.enemySpeed = 0f;
        player.UpdateLives();
        Host.Step("110");
        player.UpdateLives();
        Assert.Equal(4, Player_beh.lives);
        Host.Step("100");
        player.UpdateLives();
        Assert.Equal(3, Player_beh.lives);
    }
}
