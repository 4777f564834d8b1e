/*
 * Flies a copy of a sprite along a curve to the object of a primary objective goal. It then
 * updates that object with the goal's reached value, bounces it and pools itself.
 */
#region Using Declarations

using UnityEngine;

#endregion

public class FlyingTargetObject : Effect
{
    #region Variables Declaration

    [SerializeField] private float duration;
    private Goal goal;

    #endregion

    public void Play(int targetIndex, Vector2 position, tk2dSprite sprite)
    {
        float distance;

        float direct = 0.5f;
        render.SetSprite(sprite.Collection, sprite.spriteId);
        goal = GameplayController.Instance.levelinfo.objective.primary[targetIndex];
        transform.position = new Vector3(position.x, position.y, goal.obj.transform.position.z - 0.0001f);
        Vector3 target = new Vector3(goal.obj.transform.position.x, goal.obj.transform.position.y, transform.position.z);
        distance = Vector2.Distance(position, target);
        if(position.x < 0)
        {
            direct = -direct;
        }

        // For the control point, the midpoint x is shifted 0.5 toward the start's side of x = 0,
        // and y is the sum of both ys divided by 6. Start (-1,-2) and target (0,4) give (-1,
        // 0.33).
        Vector3 p1 = new Vector3((target.x + position.x) / 2 + direct, (target.y + position.y) / 6, target.z);

        // Flight time scales with distance in tiles, so 3 tiles take 3 × duration.
        LeanTween.moveSpline(gameObject, new Vector3[] {position, position, p1, target, target},
                             distance / GameConfig.TILESIZE * duration).setOnComplete(GC);
    }

    public void GC()
    {
        goal.obj.UpdateInfo(goal.reached);
        goal.obj.Bounce();
        transform.localScale = Vector3.one;
        transform.localEulerAngles = Vector3.zero;
        EffectController.Instance.GC(EffectName.FLYINGTARGETOBJECT, this);
    }
}
