/*
 * Bomb special piece for a tile. SetInfo resets the property, tags it BOOM and picks the sprite
 * for its color, and OnExecute passes the tile and color to GameplayController.BoomExecute.
 * ActiveExecute handles the bomb combined with the special on a second tile, switching on that
 * tile's effect. Line pieces run RowExecute and ColumnExecute on three rows and three columns
 * around the first tile, and a second bomb calls ExecuteTileAt over a 5x5 square. Magic pieces
 * call ExecuteAllColor or ChangeAllColor 0.2 s later. GC returns the instance to the pool and
 * hides it.
 */
#region

using System;

#endregion

public class BoomPrimaryProperty : PrimaryProperty
{
    public BoomPrimaryProperty()
    { }

    public override void SetInfo(PropertyColor mcolor)
    {
        Reset();
        effect = PrimaryPropertyEffect.BOOM;
        // Colors not listed keep the current sprite, but the color field below is still set.
        switch(mcolor)
        {
            case PropertyColor.BLUE:
                render.SetSprite(SpriteId.BLUE_BOOM);
                break;

            case PropertyColor.GREEN:
                render.SetSprite(SpriteId.GREEN_BOOM);
                break;

            case PropertyColor.ORANGE:
                render.SetSprite(SpriteId.ORANGE_BOOM);
                break;

            case PropertyColor.PURPLE:
                render.SetSprite(SpriteId.PURPLE_BOOM);
                break;

            case PropertyColor.RED:
                render.SetSprite(SpriteId.RED_BOOM);
                break;

            case PropertyColor.YELLOW:
                render.SetSprite(SpriteId.YELLOW_BOOM);
                break;

            case PropertyColor.PINK:
                render.SetSprite(SpriteId.PINK_BOOM);
                break;

            case PropertyColor.LIGHTBLUE:
                render.SetSprite(SpriteId.LIGHTBLUE_BOOM);
                break;
        }

        color = mcolor;
    }

    public override bool OnExecute(Tile _tile)
    {
        GameplayController.BoomExecute(_tile, color);
        OnExecute();
        return true;
    }

    public override void GC()
    {
        Pool.Instance.GC(PoolType.BOOMPRIMARYPROPERTY, this);
        gameObject.SetActive(false);
    }

    public override bool ActiveExecute(Tile _tile, Tile _tile1)
    {
        // The second tile's effect and color are read up front, before ToRow or ToColumn execute
        // that tile's property.
        PrimaryPropertyEffect effectOnActive = _tile1.primaryproperty.effect;
        PropertyColor mcolor = _tile1.primaryproperty.color;
        switch(effectOnActive)
        {
            // ROW and COLUMN cover the same three rows and three columns. Only the order differs:
            // rows come first here and columns first below.
            case PrimaryPropertyEffect.ROW:
                ToRow(_tile, _tile1);
                ToColumn(_tile, _tile1);
                return true;

            case PrimaryPropertyEffect.COLUMN:
                ToColumn(_tile, _tile1);
                ToRow(_tile, _tile1);
                return true;

            case PrimaryPropertyEffect.BOOM:
                ToBoom(_tile, _tile1);
                return true;

            case PrimaryPropertyEffect.MAGIC:
                // After the 0.2 s delay this passes the bomb's own color, not the second tile's.
                LeanTween.delayedCall(
                    0.2f,
                    () => { GameplayController.ExecuteAllColor(color, MatchResult.MATCH5OTHER, _tile, _tile1); });
                return true;

            // Both the bomb's color and the second tile's color read above go to ChangeAllColor
            // after 0.2 s.
            case PrimaryPropertyEffect.MAGICCOLOR:
                LeanTween.delayedCall(
                    0.2f,
                    () => { GameplayController.ChangeAllColor(color, mcolor, MatchResult.MATCH5OTHER, _tile, _tile1); });
                break;
        }

        // Reached by MAGICCOLOR and by any effect not handled above.
        return false;
    }

    /// <summary>
    /// Runs RowExecute on rows y+1, y and y-1 in _tile's color, so y = 4 gives rows 5, 4 and 3. It
    /// then executes both tiles' own properties.
    /// </summary>
    private void ToRow(Tile _tile, Tile _tile1)
    {
        PropertyColor colorexe = _tile.GetPrimaryColor();
        GameplayController.RowExecute(TileController.GetTileAt(_tile.x, _tile.y + 1), colorexe);
        GameplayController.RowExecute(_tile, colorexe);
        GameplayController.RowExecute(TileController.GetTileAt(_tile.x, _tile.y - 1), colorexe);
        _tile1.ExecuteProperty(false, true);
        _tile.ExecuteProperty(false, true);
    }

    private void ToColumn(Tile _tile, Tile _tile1)
    {
        // Mirrors ToRow for columns x+1, x and x-1, reading _tile's color again for each call.
        GameplayController.ColumnExecute(TileController.GetTileAt(_tile.x + 1, _tile.y), _tile.GetPrimaryColor());
        GameplayController.ColumnExecute(_tile, _tile.GetPrimaryColor());
        GameplayController.ColumnExecute(TileController.GetTileAt(_tile.x - 1, _tile.y), _tile.GetPrimaryColor());
        _tile1.ExecuteProperty(false, true);
        _tile.ExecuteProperty(false, true);
    }

    private void ToBoom(Tile _tile, Tile _tile1)
    {
        EffectController.Instance.GetBoomEffect().Play(_tile.transform.position, _tile.GetPrimaryColor());
        EffectController.Instance.GetBoomEffect().Play(_tile1.transform.position, _tile1.GetPrimaryColor());
        _tile1.ExecuteProperty(false, true);
        _tile.ExecuteProperty(false, true);
        // Both loops span two cells on either side, 25 cells in all. A bomb at (3,4) covers x 1..5
        // and y 2..6.
        for(int i = _tile.x - 2; i <= _tile.x + 2; i++)
        {
            for(int j = _tile.y - 2; j <= _tile.y + 2; j++)
            {
                GameplayController.ExecuteTileAt(i, j, true);
            }
        }
    }
}
