/*
 * Four-level breakable second property that counts toward the OBJ2NDCQ_1 goal on every hit, not
 * only the last, and adds 50 points, particles and a sound each time.
 */
using System;

using UnityEngine;

public class Object2ndCQ : SecondProperty
{
    public ISecondProperty hidenItems;
    public Object2ndCQ()
    {
    }

    public override void setInfo()
    {
        switch (level)
        {
            case 1:
                color = PropertyColor.OBJ2NDCQ_1;
		break;
            case 2:
                color = PropertyColor.OBJ2NDCQ_2;
		break;
            case 3:
                color = PropertyColor.OBJ2NDCQ_3;
		break;
            case 4:
                color = PropertyColor.OBJ2NDCQ_4;
		break;
        }
        SetSprite((int)color);        
    }
    public override bool OnExecute(Tile _tile)
    {
        // A non-negative result is used below as an index into objective.primary; a negative one
        // skips the goal display update.
        var checkGoalID = GameplayController.GoalCheck(PropertyColor.OBJ2NDCQ_1, PrimaryPropertyEffect.NONE);
        GameplayController.AddScore(50);
            EffectController.Instance.stone.transform.position = new Vector3(_tile.transform.position.x, _tile.transform.position.y, EffectController.Instance.whitestar.transform.position.z);
            EffectController.Instance.stone.Emit(10);
        AudioController.PlaySFX("bingclear_jelly");

        // Refreshes the goal's on-screen counter with its reached value and bounces it. Example at
        // level 3: three hits each count toward the goal, and the third pools the piece and
        // returns true.
        if (checkGoalID >= 0)
            {
            var objective = GameplayController.Instance.levelinfo.objective.primary[checkGoalID];
            objective.obj.UpdateInfo(objective.reached);
            objective.obj.Bounce();
        }
        if (level == 1)
        {
            GC();
            return true;
        }
        else
        {
            level--;
            setInfo();
            return false;
        }

    }

    public override void GC()
    {
        Pool.Instance.GC(PoolType.OBJCQ, this);
        gameObject.SetActive(false);
    }
}
