/*
 * Multi-hit obstacle with up to five levels. Each hit lowers the level and redraws it, and at
 * level 1 a hit removes it through the base class.
 */
using UnityEngine;

public class Object12PrimaryProperty : PrimaryProperty
{
    public Object12PrimaryProperty() : base()
    {
    }

 /// <summary>
 /// The level field drives this and id is ignored; level 5 gives OBJECT12_5 and that color's sprite
 /// index. Levels outside 1 to 5 keep the previous color.
 /// </summary>
 public override void SetInfo(int id, bool isReset)
    {
        //set Level
        switch (level)
        {
            case 1:
                color = PropertyColor.OBJECT12_1;
				break;
            case 2:
                color = PropertyColor.OBJECT12_2;
				break;
            case 3:
                color = PropertyColor.OBJECT12_3;
				break;
            case 4:
				color = PropertyColor.OBJECT12_4;
				break;
            case 5:
                color = PropertyColor.OBJECT12_5;
				break;
        }
		SetSprite((int)color);        
    }

    /// <summary>
    /// Example at level 3: the first two hits drop it to 2 and then 1, emit honey particles and
    /// return false; the third removes it and returns true.
    /// </summary>
    public override bool OnExecute(Tile _tile)
    {
        if (level > 1)
        {
            level--;
            SetInfo(12, false);
            TileParent.primaryproperty = this;

            EffectController.Instance.honey.transform.position = new Vector3(_tile.transform.position.x, _tile.transform.position.y, EffectController.Instance.whitestar.transform.position.z);
            EffectController.Instance.honey.Emit(10);

            return false;
        }
        else
        {
            base.OnExecute();
            return true;
        }
    }


    public override void GC()
    {
        Pool.Instance.GC(PoolType.OBJ12, this);
        gameObject.SetActive(false);
    }
}
