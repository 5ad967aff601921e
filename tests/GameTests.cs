using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps one world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void MenuButtonsAskForScenesAndQuit()
    {
        Engine.Reset();
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        menu.StartBT();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        menu.NormalBT();
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        menu.BackBT1();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Application.hasQuit);
        menu.ExitBT();
        Assert.True(Application.hasQuit);
    }
}
