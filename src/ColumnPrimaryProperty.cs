#region

using System;

#endregion

public class ColumnPrimaryProperty : PrimaryProperty
{
    public ColumnPrimaryProperty()
    { }

    public override void SetInfo(PropertyColor mcolor)
    {
        Reset();
        effect = PrimaryPropertyEffect.COLUMN;
        switch(mcolor)
        {
            case PropertyColor.BLUE:
                render.SetSprite(18);
                break;

            case PropertyColor.GREEN:
                render.SetSprite(14);
                break;

            case PropertyColor.ORANGE:
                render.SetSprite(26);
                break;

            case PropertyColor.PURPLE:
                render.SetSprite(20);
                break;

            case PropertyColor.RED:
                render.SetSprite(19);
                break;

            case PropertyColor.YELLOW:
                render.SetSprite(15);
                break;

            case PropertyColor.PINK:
                render.SetSprite(21);
                break;

            case PropertyColor.LIGHTBLUE:
                render.SetSprite(44);
                break;
        }

        color = mcolor;
    }

    public override bool OnExecute(Tile _tile)
    {
        GameplayController.ColumnExecute(_tile, color);
        OnExecute();
        return true;
    }

    public override void GC()
    {
        Pool.Instance.GC(PoolType.COLUMNPRIMARYPROPERTY, this);
        gameObject.SetActive(false);
    }

    public override bool ActiveExecute(Tile _tile, Tile _tile1)
    {
        PrimaryPropertyEffect _effect = _tile1.primaryproperty.effect;
        PropertyColor mcolor = _tile.primaryproperty.color;
        PropertyColor m1color = _tile1.primaryproperty.color;
        switch(_effect)
        {
            case PrimaryPropertyEffect.ROW:
                _tile.primaryproperty.OnExecute();
                _tile1.primaryproperty.OnExecute();
                _tile.ExecuteProperty(false, true, true);
                _tile1.ExecuteProperty(false, true, true);
                GameplayController.ColumnExecute(_tile, mcolor);
                GameplayController.RowExecute(_tile, m1color);
                return true;

            case PrimaryPropertyEffect.COLUMN:
                _tile.primaryproperty.OnExecute();
                _tile1.primaryproperty.OnExecute();
                _tile.ExecuteProperty(false, true, true);
                _tile1.ExecuteProperty(false, true, true);
                GameplayController.ColumnExecute(_tile, mcolor);
                GameplayController.RowExecute(_tile, m1color);
                return true;

            case PrimaryPropertyEffect.BOOM:
                ToBoom(_tile, _tile1);
                return true;

            case PrimaryPropertyEffect.MAGIC:
                LeanTween.delayedCall(
                    0.2f,
                    () => { GameplayController.ExecuteAllColor(color, MatchResult.MATCH4COLLUM, _tile, _tile1); });
                return true;

            case PrimaryPropertyEffect.MAGICCOLOR:
                LeanTween.delayedCall(
                    0.2f,
                    () =>
                    {
                        GameplayController.ChangeAllColor(color, mcolor, MatchResult.MATCH4COLLUM, _tile1, _tile);
                        _tile.ExecuteProperty(false, true);
                        GameplayController.PauseDropCout();
                    });
                break;
        }

        return false;
    }

    private void ToBoom(Tile _tile, Tile _tile1)
    {
        GameplayController.ColumnExecute(_tile1, color);
        GameplayController.ColumnExecute(TileController.GetTileAt(_tile1.x + 1, _tile1.y), color);
        GameplayController.ColumnExecute(TileController.GetTileAt(_tile1.x - 1, _tile1.y), color);
        GameplayController.RowExecute(_tile1, color);
        GameplayController.RowExecute(TileController.GetTileAt(_tile1.x, _tile1.y + 1), color);
        GameplayController.RowExecute(TileController.GetTileAt(_tile1.x, _tile1.y - 1), color);
    }
}
