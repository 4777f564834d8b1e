/*
 * On trigger, counts toward a matching color goal, flies an icon from the tile toward that goal,
 * then returns itself to the pool.
 */
using UnityEngine;

public class Honeypanel2ndProperty : SecondProperty
{
    public Honeypanel2ndProperty()
    {
    }

    public override bool OnExecute(Tile _tile)
    {
        var targetid = GameplayController.GoalCheck(color, PrimaryPropertyEffect.NONE);
        ((FlyingTargetObject)EffectController.Instance.GetFlyingTargetObject()).Play(targetid, _tile.transform.position, render);

        GC();
        return true;
    }

    /// <summary>
    /// Deactivates, pushes itself onto the pool's honeypanel stack and reparents under the pool
    /// object, so it can be handed out again.
    /// </summary>
    public override void GC()
    {
        gameobject.SetActive(false);
        Pool.Instance.Honeypanel2ndPropertystack.Add(this);
        transform.SetParent(Pool.Instance.transform);
    }
}
