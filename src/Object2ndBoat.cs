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

    public void Moving()
    {
        var tempTile = _TileParent.primaryproperty;
        list2nd.Clear();

        int tempIndex = conveyorbeltIndex;
		conveyorbeltIndex ++;
		if (conveyorbeltIndex >= conveyorbelts.beltTiles.Count) conveyorbeltIndex = 0;

        while(_TileParent.SecondPropertyCount > 1)
        {
            list2nd.Add(_TileParent.getSecondPropertyAt(1));
            _TileParent.RemoveSecondProperty(1);
        }
        _TileParent.primaryproperty = null;
	_TileParent.isInvisible = true;
		if (conveyorbelts.exitDir[tempIndex] > 0) TeleBoat(conveyorbelts.beltTiles[conveyorbeltIndex], tempTile);
		else MovingBoat(conveyorbelts.beltTiles[conveyorbeltIndex],tempTile);
    }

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

    System.Collections.IEnumerator MovingPrimary(IPrimaryProperty obj, Tile _targetTile)
    {
        if(obj != null)
        {
            obj.getGameObject().transform.SetParent(_targetTile.transform);
            obj.isDrop = true;
            LeanTween.moveLocal(obj.getGameObject(), GameConfig.RootPrimaryPropertyPosition, 0.13f);
        }
        yield return new WaitForSeconds(0.13f);
        MovingComplete(obj, _targetTile);
    }
    
    void MovingComplete(IPrimaryProperty obj, Tile _targetTile)
    {
	    _targetTile.isInvisible = false;
        _targetTile.primaryproperty = obj;
        for(int i = 0; i < list2nd.Count; i++)
        {
            _targetTile.AddSecondProperyty(list2nd[i]);
        }

        _TileParent = _targetTile;
        if (obj != null) obj.isDrop = false;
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

    void Tele2nd(Tile _targetTile)
    {
        for (int i = 0; i < list2nd.Count; i++) { 

            list2nd[i].gameobject.transform.SetParent(_targetTile.transform);

            var g = list2nd[i].gameobject;
            LeanTween.delayedCall(0.065f, () => g.transform.localPosition = new Vector3(0, 0, g.transform.localPosition.z));
			LeanTween.scale(g, Vector3.zero, 0.065f).setLoopPingPong(1);
        }
    }

    System.Collections.IEnumerator TelePrimary(IPrimaryProperty obj, Tile _targetTile)
    {
        if(obj != null)
        {
            obj.getGameObject().transform.SetParent(_targetTile.transform);
			LeanTween.scale(obj.getGameObject(), Vector3.zero, 0.065f).setLoopPingPong(1);
            yield return new WaitForSeconds(0.065f);
            obj.getGameObject().transform.localPosition = GameConfig.RootPrimaryPropertyPosition;
            yield return new WaitForSeconds(0.065f);
        }
        else
        yield return new WaitForSeconds(0.13f);
        MovingComplete(obj, _targetTile);
    }

    public override void GC()
    {
        Destroy(gameobject);
    }
}
