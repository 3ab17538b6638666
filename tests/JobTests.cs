using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    static void Open(int level, float enemySpeed = 10f)
    {
        Enemy_beh.enemySpeed = enemySpeed;
        Random.InitState(1);
        Application.Open(Host.Build, level);
    }

    static bool Shows(string text) => GUI.drawn.Any(d => d.Contains("\"" + text + "\""));

    [Fact]
    public void MainMenu()
    {
        Open(0);
        Host.Step("click 10 10");
        Assert.True(Shows("Menu") && Application.loadedLevel == 0 && !Application.hasQuit);
        Time.timeScale = 0f;
        Host.Step("click 512 319");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1f, Time.timeScale);
        Open(0);
        Host.Step("click 512 349");
        Assert.Equal(2, Application.loadedLevel);
        Open(0);
        Host.Step("click 512 379");
        Assert.True(Application.hasQuit);
    }
}
