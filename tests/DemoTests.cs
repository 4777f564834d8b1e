// The two demo scenes, loaded by name as the host's "scene" command does.
using System.Linq;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test loads a demo scene by name through SceneManager, drives it with Harness key holds,
/// button presses and run time, and reads the live components back from Engine. The tank test
/// checks driving, strafing, trails and firing. The spin test checks turning and that a reload
/// rebuilds the block.
/// </summary>
public class DemoTests
{
    /// <summary>
    /// Single fails the test unless exactly one such component is active, so inactive copies are
    /// ignored.
    /// </summary>
    static T Live<T>() where T : Component => Engine.FindAll<T>().Single(c => c.gameObject.activeInHierarchy);

    /// <summary>
    /// Maps 0..360 onto -180..180, so 356 reads as -4.
    /// </summary>
    static float Yaw(Component c) => c.transform.eulerAngles.y > 180 ? c.transform.eulerAngles.y - 360 : c.transform.eulerAngles.y;

    static int Projectiles() => Engine.FindAll<TankProjectile>().Count(p => p.gameObject.activeInHierarchy);

    [Fact]
    public void Tank_DrivesStrafesWithTrailsFiresWhileIdleAndProjectilesExpire()
    {
        var h = new Harness();
        SceneManager.LoadScene("tank");
        h.Run(1);
        TankAlwaysForward tank = Live<TankAlwaysForward>();
        Assert.InRange(tank.transform.position.y, -1.1f, -0.9f);        // 1 unit a second up the view
        Assert.InRange(tank.TrailMaterial.mainTextureOffset.x, 0.45f, 0.55f);

        Transform body = Live<TankTranslator>().transform;
        float x = body.position.x;
        h.Key(KeyCode.A, 0.2f);
        // A move of 0.5 in 0.2 s is a strafe of 2.5 units a second.
        Assert.Equal(x + 0.5f, body.position.x, 3);
        foreach (Trail trail in body.GetComponentsInChildren<Trail>())
        {
            Assert.All(trail.Points, p => Assert.Equal(trail.transform.position.x, p.x, 3));
        }
        h.Key(KeyCode.D, 0.2f);
        Assert.Equal(x, body.position.x, 3);
        tank.transform.localEulerAngles = new Vector3(-90, 0, 30);        // turned off the world axes
        float local = body.localPosition.x;
        h.Key(KeyCode.A, 0.2f);
        Assert.Equal(local + 0.5f, body.localPosition.x, 3);              // along its own right axis
        h.Key(KeyCode.D, 0.2f);

        h.Key(KeyCode.Space, 0.1f);
        Assert.Equal(1, Projectiles());
        h.Key(KeyCode.Space, 0.1f);                                       // fire animation still playing
        Assert.Equal(1, Projectiles());
        // Waiting 0.4 s lets the fire animation end, so the next press fires again.
        h.Run(0.4f);
        h.Key(KeyCode.Space, 0.1f);
        Assert.Equal(2, Projectiles());
        // Three seconds later both projectiles are gone.
        h.Run(3);
        Assert.Equal(0, Projectiles());
    }

    [Fact]
    public void Spin_ButtonsTurnTheBlockAndReloadRebuildsIt()
    {
        var h = new Harness();
        SceneManager.LoadScene("spin");
        h.Run(0.5f);
        tk2dDemoButtonController block = Live<tk2dDemoButtonController>();
        h.Press("spinleft", 1);
        // The block turns about 4 degrees a second either way: +4 after 1 s to the left, then 2 s
        // to the right gives -4.
        Assert.InRange(Yaw(block), 3.8f, 4.2f);
        h.Press("stop", 1);
        Assert.InRange(Yaw(block), 3.8f, 4.2f);
        h.Press("spinright", 2);
        Assert.InRange(Yaw(block), -4.2f, -3.8f);

        h.Press("reload", 0.5f);
        // The reload destroyed the old block, which now compares equal to null.
        Assert.True(block == null);
        tk2dDemoButtonController fresh = Live<tk2dDemoButtonController>();
        Assert.Equal(0, Yaw(fresh), 3);
        Assert.Equal("spin", SceneManager.GetActiveScene().name);
    }
}
