// One short test a job (PLAN.md, jobs 1-22), each through the game as the start builds it.
using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void Job01_StartShowsHome()
    {
        var h = new Harness();
        Assert.Equal(SceneName.HOME, GameManager.instance.scenename);
        Assert.True(GameManager.instance.HomeScene.gameObject.activeInHierarchy);
        Assert.True(h.B.IsOnScreen(h.B.ButtonObject("play")));
    }
}
