/*
 * Stand-in for 2D Toolkit sprites: a sprite keeps its collection, sprite id, colour and scale.
 * There is no art; the values are what the game and the host read back.
 */
using UnityEngine;

public class tk2dSpriteCollectionData
{
}

public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] tk2dSpriteCollectionData collection;
    [SerializeField] int _spriteId;
    [SerializeField] Color _color = Color.white;
    [SerializeField] Vector3 _scale = Vector3.one;

    public tk2dSpriteCollectionData Collection
    {
        get { return collection; }
        set { collection = value; }
    }

    public int spriteId
    {
        get { return _spriteId; }
        set { _spriteId = value; }
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public Vector3 scale
    {
        get { return _scale; }
        set { _scale = value; }
    }

    public void SetSprite(int newSpriteId)
    {
        _spriteId = newSpriteId;
    }

    public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
    {
        collection = newCollection;
        _spriteId = newSpriteId;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}
