/*
 * Boat that rides a conveyor belt. Each Moving call carries the tile's primary piece and every
 * second property above index 0 to the next belt tile. It slides there, or, when the belt's exit
 * code at the tile it leaves is above 0, it shrinks out and back in. Both paths take 0.13 s and
 * end in MovingComplete, which fills the target tile and moves _TileParent there. BoatMovingCount
 * on the tile controller stays raised for the whole transit.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class Object2ndBoat : SecondProperty
{
    public Tile _TileParent;
    public int conveyorbeltIndex;
    public ConveyorBelts conveyorbelts;
    private List<ISecondProperty> list2nd = new List<ISecondProperty>();
    public Object2ndBoat()
    {
    }

    /// <summary>
    /// The index wraps: with 4 belt tiles, index 3 goes to 0. exitDir is read at fromIndex, the
    /// tile being left, so it needs one entry per belt tile. The old tile is emptied and marked
    /// invisible before the animation.
    /// </summary>
    public void Moving()
    {
        var primary = _TileParent.primaryproperty;
        list2nd.Clear();

        int fromIndex = conveyorbeltIndex;
		conveyorbeltIndex ++;
		if (conveyorbeltIndex >= conveyorbelts.beltTiles.Count) conveyorbeltIndex = 0;

        // Removing index 1 repeatedly collects every entry above index 0 in order and leaves only
        // the first entry on the old tile.
        while(_TileParent.SecondPropertyCount > 1)
        {
            list2nd.Add(_TileParent.getSecondPropertyAt(1));
            _TileParent.RemoveSecondProperty(1);
        }
        _TileParent.primaryproperty = null;
	_TileParent.isInvisible = true;
		if (conveyorbelts.exitDir[fromIndex] > 0) TeleBoat(conveyorbelts.beltTiles[conveyorbeltIndex], primary);
		else MovingBoat(conveyorbelts.beltTiles[conveyorbeltIndex],primary);
    }

    /// <summary>
    /// The count raised here is lowered in MovingComplete once the 0.13 s slide ends.
    /// </summary>
    void MovingBoat(Tile _targetTile, IPrimaryProperty primary)
    {
        Moving2nd(_targetTile);

        if(primary != null) primary.isDrop = true;

        GameplayController.getTileController.BoatMovingCount ++;
        StopCoroutine("MovingPrimary");
        StartCoroutine(MovingPrimary(primary, _targetTile));
    }

    void Moving2nd(Tile _targetTile)
    {
        for (int i = 0; i < list2nd.Count; i++) { 
            list2nd[i].gameobject.transform.SetParent(_targetTile.transform);
            LeanTween.moveLocal(list2nd[i].gameobject, new Vector3(0, 0, list2nd[i].gameobject.transform.localPosition.z), 0.13f);
        }
    }

    System.Collections.IEnumerator MovingPrimary(IPrimaryProperty primary, Tile _targetTile)
    {
        if(primary != null)
        {
            primary.getGameObject().transform.SetParent(_targetTile.transform);
            primary.isDrop = true;
            LeanTween.moveLocal(primary.getGameObject(), GameConfig.RootPrimaryPropertyPosition, 0.13f);
        }
        yield return new WaitForSeconds(0.13f);
        MovingComplete(primary, _targetTile);
    }
    
    /// <summary>
    /// The target tile becomes visible again and receives the primary and the second properties in
    /// their original order; isDrop is cleared only after that.
    /// </summary>
    void MovingComplete(IPrimaryProperty primary, Tile _targetTile)
    {
	    _targetTile.isInvisible = false;
        _targetTile.primaryproperty = primary;
        for(int i = 0; i < list2nd.Count; i++)
        {
            _targetTile.AddSecondProperyty(list2nd[i]);
        }

        _TileParent = _targetTile;
        if (primary != null) primary.isDrop = false;
        GameplayController.getTileController.BoatMovingCount --;
    }
    
    void TeleBoat(Tile _targetTile, IPrimaryProperty primary)
    {
        Tele2nd(_targetTile);
        
        if(primary != null) primary.isDrop = true;

        GameplayController.getTileController.BoatMovingCount ++;
        StopCoroutine("TelePrimary");
        StartCoroutine(TelePrimary(primary, _targetTile));
    }

    /// <summary>
    /// Each item scales to zero in 0.065 s and then back, and it is snapped to the center at the
    /// midpoint, while it is shrunk.
    /// </summary>
    void Tele2nd(Tile _targetTile)
    {
        for (int i = 0; i < list2nd.Count; i++) { 

            list2nd[i].gameobject.transform.SetParent(_targetTile.transform);

            var secondObject = list2nd[i].gameobject;
            LeanTween.delayedCall(0.065f, () => secondObject.transform.localPosition = new Vector3(0, 0, secondObject.transform.localPosition.z));
			LeanTween.scale(secondObject, Vector3.zero, 0.065f).setLoopPingPong(1);
        }
    }

    /// <summary>
    /// The primary follows the same two 0.065 s halves; with no primary it waits the full 0.13 s,
    /// so MovingComplete runs at the same time on both paths.
    /// </summary>
    System.Collections.IEnumerator TelePrimary(IPrimaryProperty primary, Tile _targetTile)
    {
        if(primary != null)
        {
            primary.getGameObject().transform.SetParent(_targetTile.transform);
			LeanTween.scale(primary.getGameObject(), Vector3.zero, 0.065f).setLoopPingPong(1);
            yield return new WaitForSeconds(0.065f);
            primary.getGameObject().transform.localPosition = GameConfig.RootPrimaryPropertyPosition;
            yield return new WaitForSeconds(0.065f);
        }
        else
        yield return new WaitForSeconds(0.13f);
        MovingComplete(primary, _targetTile);
    }

    /// <summary>
    /// The boat is destroyed rather than returned to a pool.
    /// </summary>
    public override void GC()
    {
        Destroy(gameobject);
    }
}
