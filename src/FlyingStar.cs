/*
 * Star that flies from a point to a target tile. Play clears AllowCallDrop and picks a straight or
 * curved tween. On arrival, complete adds score, hides the star, spawns the special piece of kind
 * rs and the given color on the tile, sets AllowCallDrop and plays a sound. It then returns the
 * star to the pool once the trail's lifetime has passed. The curved path also sets StartDrop after
 * complete.
 */
#region Using Declarations

using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

#endregion

public class FlyingStar : Effect
{
    #region Variables Declaration

    [SerializeField] private float duration;
    public Trail trail;

    #endregion

    public void Play(Vector2 position, Tile tiletarget, MatchResult rs, PropertyColor color, bool isTraight)
    {
        transform.position = new Vector3(position.x, position.y, transform.position.z);
        // Drops stay blocked until complete sets AllowCallDrop again.
        GameplayController.AllowCallDrop = false;
        render.gameObject.SetActive(true);
        if(isTraight)
        {
            MoveStraight(tiletarget, rs, color);
        }
        else
        {
            MoveCurved(tiletarget, rs, color);
        }
    }

    void MoveStraight(Tile tiletarget, MatchResult rs, PropertyColor color)
    {
        Vector3 targetpos = new Vector3(tiletarget.transform.position.x, tiletarget.transform.position.y,
                                        this.transform.position.z);
        LeanTween.move(gameObject, targetpos, duration).setOnComplete(() =>
                                                                      {
                                                                          complete(tiletarget, rs, color);
                                                                      });
    }

    void MoveCurved(Tile tiletarget, MatchResult rs, PropertyColor color)
    {
        // angle is the angle in radians between the two position vectors, measured from the world
        // origin, and dis is half the start-to-target distance. Start (2,0) and target (0,2) give
        // angle π/2, dis √2 ≈ 1.41 and a control point of about (0, 0.71).
        float angle = Vector2.Angle(this.transform.position, tiletarget.transform.position) * Mathf.PI / 180f;
        float dis = Vector2.Distance(this.transform.position,
                                     new Vector2((this.transform.position.x + tiletarget.transform.position.x) / 2,
                                                 (this.transform.position.y + tiletarget.transform.position.y) / 2));
        float x = Mathf.Cos(angle) * dis / 2;
        float y = Mathf.Sin(angle) * dis / 2;
        var controlPoint = new Vector3(x, y, this.transform.position.z);
        render.gameObject.SetActive(true);
        // Start and target appear twice so the spline passes through both endpoints.
        LeanTween.moveSpline(gameObject,
                             new[]
                             {
                                 transform.position,
                                 transform.position,
                                 controlPoint,
                                 tiletarget.transform.position,
                                 tiletarget.transform.position
                             },
                             duration).setOnComplete(() =>
                                                     {
                                                         complete(tiletarget, rs, color);
                                                         GameplayController.StartDrop = true;
                                                     });
    }

    private void complete(Tile _tile, MatchResult rs, PropertyColor color)
    {
        GameplayController.AddScore(GameConfig.SCORE_PER_POWER);
        // Pooling waits for the trail's lifetime so the trail can finish fading after the star
        // sprite is hidden.
        LeanTween.delayedCall(trail.TrailData.Lifetime, GC);
        render.gameObject.SetActive(false);
        GameplayController.getTileController.SpawnSpecialPrimaryProperty(_tile, color, rs);
        GameplayController.AllowCallDrop = true;
        AudioController.PlaySFX("Combo1");
    }


    void GC()
    {
        EffectController.Instance.GC(EffectName.FLYINGSTAR, this);
    }
}
