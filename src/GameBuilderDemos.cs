/*
 * GameBuilder's two demo scenes. "tank": a tank that always drives forward (up the view) with a
 * scrolling trail texture; its body strafes on A/D with its two track trails, and its turret fires
 * a projectile on Space while the fire animation is idle. "spin": a block that spins left or right
 * or stops from three buttons, and a reload button that loads the scene again.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public partial class GameBuilder
{
    void BuildTank()
    {
        NewScene();
        GameObject root = Obj("TankDemo", null, Vector3.zero, false);
        MakeCamera(root.transform, new Vector3(0, 0, -10));
        Sprite(Obj("Ground", root.transform, new Vector3(0, 0, 1)), 0);

        // Forward is +z; turned -90 degrees about x it points up the view (+y).
        GameObject tank = Obj("Tank", root.transform, new Vector3(0, -2, 0));
        tank.transform.localEulerAngles = new Vector3(-90, 0, 0);
        TankAlwaysForward forward = Add<TankAlwaysForward>(tank);
        forward.TrailMaterial = new Material("TankTrail");
        forward.Speed = 0.02f;          // per fixed step: 1 unit a second
        forward.TrailSpeed = 0.01f;

        GameObject body = Obj("Body", tank.transform, Vector3.zero);
        Sprite(body, 0);
        TankTranslator translator = Add<TankTranslator>(body);
        translator.TranslateDistance = 0.5f;
        translator.TrailTranslationEnabled = true;
        foreach (float x in new float[] { -0.3f, 0.3f })
        {
            Trail trail = Add<Trail>(Obj(x < 0 ? "TrailLeft" : "TrailRight", body.transform, new Vector3(x, 0, -0.3f)));
            trail.TrailData.Lifetime = 1f;
        }

        GameObject turret = Obj("Turret", body.transform, Vector3.zero);
        Sprite(turret, 0);
        Animation fire = Add<Animation>(turret);
        fire.clip = "Fire";
        fire.length = 0.5f;
        TankWeaponController weapon = Add<TankWeaponController>(turret);
        weapon.Nozzle = Obj("Nozzle", turret.transform, new Vector3(0, 0, 0.6f)).transform;

        GameObject prefabs = Obj("Prefabs", root.transform, Vector3.zero, false);
        GameObject projectile = Obj("Projectile", prefabs.transform, Vector3.zero);
        Sprite(projectile, 0);
        weapon.ProjectilePrefab = Add<TankProjectile>(projectile);
        weapon.ProjectilePrefab.Speed = 6f;
        weapon.ProjectilePrefab.Lifetime = 3f;

        root.SetActive(true);
    }

    void BuildSpin()
    {
        NewScene();
        GameObject root = Obj("SpinDemo", null, Vector3.zero, false);
        MakeCamera(root.transform, new Vector3(0, 0, -10));

        GameObject block = Obj("Block", root.transform, new Vector3(0, 0.5f, 0));
        Sprite(block, 0);
        tk2dDemoButtonController spinner = Add<tk2dDemoButtonController>(block);
        UIButton("spinleft", root.transform, new Vector3(-1.5f, -2.5f, -0.1f), 0, Call(spinner, "SpinLeft"));
        UIButton("stop", root.transform, new Vector3(0, -2.5f, -0.1f), 0, Call(spinner, "StopSpinning"));
        UIButton("spinright", root.transform, new Vector3(1.5f, -2.5f, -0.1f), 0, Call(spinner, "SpinRight"));

        GameObject reload = UIButton("reload", root.transform, new Vector3(0, -3.4f, -0.1f), 0, null);
        Buttons["reload"] = Call(Add<tk2dDemoReloadController>(reload), "Reload");

        root.SetActive(true);
    }
}
