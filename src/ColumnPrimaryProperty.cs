/*
 * Column special piece for a tile. SetInfo resets the property, tags it COLUMN and picks the
 * sprite for its color, and OnExecute passes the tile to GameplayController.ColumnExecute.
 * ActiveExecute resolves this piece combined with the special on a second tile. Another line piece
 * gives a column and a row crossing at the first tile, and a bomb gives three columns and three
 * rows around the second tile. Magic pieces call ExecuteAllColor or ChangeAllColor 0.2 s later. GC
 * returns the instance to the pool and hides it.
 */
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
        // Colors not listed keep the current sprite but still set color.
        switch(mcolor)
        {
            case PropertyColor.BLUE:
                render.SetSprite(SpriteId.BLUE_COLLOMN);
                break;

            case PropertyColor.GREEN:
                render.SetSprite(SpriteId.GREEN_COLLOMN);
                break;

            case PropertyColor.ORANGE:
                render.SetSprite(SpriteId.ORANGE_COLLOMN);
                break;

            case PropertyColor.PURPLE:
                render.SetSprite(SpriteId.PURPLE_COLLOMN);
                break;

            case PropertyColor.RED:
                render.SetSprite(SpriteId.RED_COLLOMN);
                break;

            case PropertyColor.YELLOW:
                render.SetSprite(SpriteId.YELLOW_COLLOMN);
                break;

            case PropertyColor.PINK:
                render.SetSprite(SpriteId.PINK_COLLOMN);
                break;

            case PropertyColor.LIGHTBLUE:
                render.SetSprite(SpriteId.LIGHTBLUE_COLLOMN);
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
        PrimaryPropertyEffect effectOnActive = _tile1.primaryproperty.effect;
        // Both colors are captured before the properties are executed below.
        PropertyColor _tileColor = _tile.primaryproperty.color;
        PropertyColor _tile1Color = _tile1.primaryproperty.color;
        switch(effectOnActive)
        {
            // ROW and COLUMN behave the same. Both properties run OnExecute and ExecuteProperty,
            // then one column in _tile's color and one row in _tile1's color cross at _tile.
            case PrimaryPropertyEffect.ROW:
                _tile.primaryproperty.OnExecute();
                _tile1.primaryproperty.OnExecute();
                _tile.ExecuteProperty(false, true, true);
                _tile1.ExecuteProperty(false, true, true);
                GameplayController.ColumnExecute(_tile, _tileColor);
                GameplayController.RowExecute(_tile, _tile1Color);
                return true;

            case PrimaryPropertyEffect.COLUMN:
                _tile.primaryproperty.OnExecute();
                _tile1.primaryproperty.OnExecute();
                _tile.ExecuteProperty(false, true, true);
                _tile1.ExecuteProperty(false, true, true);
                GameplayController.ColumnExecute(_tile, _tileColor);
                GameplayController.RowExecute(_tile, _tile1Color);
                return true;

            case PrimaryPropertyEffect.BOOM:
                ToBoom(_tile, _tile1);
                return true;

            case PrimaryPropertyEffect.MAGIC:
                LeanTween.delayedCall(
                    0.2f,
                    () => { GameplayController.ExecuteAllColor(color, MatchResult.MATCH4COLLUM, _tile, _tile1); });
                return true;

            // Tile order is reversed here compared with MAGIC. _tile's property is executed and
            // the drop count paused inside the same delayed call.
            case PrimaryPropertyEffect.MAGICCOLOR:
                LeanTween.delayedCall(
                    0.2f,
                    () =>
                    {
                        GameplayController.ChangeAllColor(color, _tileColor, MatchResult.MATCH4COLLUM, _tile1, _tile);
                        _tile.ExecuteProperty(false, true);
                        GameplayController.PauseDropCout();
                    });
                break;
        }

        // Reached by MAGICCOLOR and by effects not handled above.
        return false;
    }

    /// <summary>
    /// Unlike the bomb's own combination, the area centers on _tile1: columns x-1..x+1 and rows
    /// y-1..y+1, all in this piece's color. _tile1 at (2,5) hits columns 1-3 and rows 4-6.
    /// </summary>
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
