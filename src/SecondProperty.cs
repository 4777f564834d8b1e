/*
 * Keeps colour, level and draw-above state in serialized fields exposed through plain accessors,
 * while subclasses override the empty hooks and sprite changes pass straight to the assigned 2D
 * Toolkit sprite.
 */
using System;
using UnityEngine;

public class SecondProperty: Property, ISecondProperty{

    public PropertyColor _color;

    [SerializeField]
    private bool _OnTop;

    [SerializeField]
    protected tk2dSprite render; 

    public int _level = 1;

    public PropertyColor color
    {
        get { return _color; }
        set { _color = value; }
    }

    public GameObject gameobject
    {
        get { return base.gameObject; }
    }

    public int level
    {
        get { return _level; }
        set 
        {
            _level = value;
        }
    }

    public bool OnTop
    {
        get { return _OnTop; }
        set { _OnTop = value; }
    }
    public virtual void GC()
    {
    }

    /// <summary>
    /// The base returns false, so a property that doesn't override this never reports acting on the
    /// tile.
    /// </summary>
    public virtual bool OnExecute(Tile _tile)
    {
        return false;
    }

    public virtual void setInfo()
    {

    }

   public void SetSprite(int id)
    {
        // render must be set in the inspector, or this call throws NullReferenceException.
        render.SetSprite(id);
    }
}
