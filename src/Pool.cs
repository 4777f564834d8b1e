/*
 * Hands out board pieces and layers. Pooled kinds come back through GC and wait, inactive, under
 * this object until a getter takes them again; a getter with nothing kept makes a new instance of
 * its prefab. Honey panels wait in their own list, and BQ panels, hidden items, belt lines and
 * boats are destroyed by their own GC, so their getters always make new ones.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gives out board pieces by type, reusing returned ones before it copies a prefab. GC and Get
/// share the stacks dictionary: GC appends a piece to its PoolType's list and moves it under this
/// object, and Get takes the last piece of that list, so the newest returned piece goes out first.
/// Each public getter only pairs one PoolType with one prefab field, so a piece must come back
/// through GC under the same PoolType its getter uses. Instance is set in Awake, so callers need
/// that Awake to have run.
/// </summary>
public class Pool : MonoBehaviour
{
    /// <summary>
    /// Set by Awake; if more than one Pool wakes, the last one to wake is the one used.
    /// </summary>
    public static Pool Instance;

    public GameObject NormalPrimaryPropertyPrefab, RowPrimaryPropertyPrefab, ColumnPrimaryPropertyPrefab,
        BoomPrimaryPropertyPrefab, MagicPrimaryPropertyPrefab, MagicColorPrimaryPropertyPrefab;

    public GameObject Object12PrimaryPropertyPrefab, Object17PrimaryPropertyPrefab, Object18PrimaryPropertyPrefab,
        Object50PrimaryPropertyPrefab, Object77PrimaryPropertyPrefab, Object89PrimaryPropertyPrefab,
        Object97PrimaryPropertyPrefab, ObjectGumBallPrimaryPropertyPrefab, ObjectGumResultPrimaryPropertyPrefab;

    public GameObject HoneypanelPrefab, BQpanelPrefab, Object2ndBAPrefab, Object2ndCQPrefab, Object2ndGQPrefab,
        CAB3Prefab, Line2ndObjectPrefab, BoatPrefab, Object2ndId7Type1Prefab;

    /// <summary>
    /// Public and filled from outside the pool; getHoneypanel pops from its end, so the last panel
    /// put back is the first one reused.
    /// </summary>
    public List<SecondProperty> Honeypanel2ndPropertystack = new List<SecondProperty>();

    /// <summary>
    /// GC makes each list the first time a piece of that type comes back; Get treats a type that
    /// was never returned, and so has no key, the same as an empty list.
    /// </summary>
    Dictionary<PoolType, List<Property>> stacks = new Dictionary<PoolType, List<Property>>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Hands the piece back as it was left: still parented under the pool, with whatever active
    /// state and position it had, and nothing reset. For example, after GC of a and then b under
    /// OBJ17, the next three calls give b, then a, then a new copy of the prefab. The cast (T)obj
    /// throws if a piece of another class was returned under this type, and GetComponent gives null
    /// if the prefab has no T.
    /// </summary>
    T Get<T>(PoolType type, GameObject prefab) where T : Property
    {
        List<Property> list;
        if (stacks.TryGetValue(type, out list) && list.Count > 0)
        {
            Property obj = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            return (T)obj;
        }
        return Instantiate(prefab).GetComponent<T>();
    }

    /// <summary>
    /// Nothing stops the same piece from being added twice, so each piece should be returned once,
    /// and its caller should stop using it after that.
    /// </summary>
    public void GC(PoolType type, Property obj)
    {
        List<Property> list;
        if (!stacks.TryGetValue(type, out list))
        {
            list = new List<Property>();
            stacks[type] = list;
        }
        list.Add(obj);
        // Because worldPositionStays is false, the piece keeps its local position, rotation and
        // scale, so it sits at that same offset from the pool.
        obj.transform.SetParent(transform, false);
    }

    public PrimaryProperty GetNormalPrimaryProperty()
    {
        // The normal piece is handed out as the base PrimaryProperty class rather than as a
        // subclass.
        return Get<PrimaryProperty>(PoolType.NORMALPRIMARYPROPERTY, NormalPrimaryPropertyPrefab);
    }

    public RowPrimaryProperty GetRowPrimaryProperty()
    {
        return Get<RowPrimaryProperty>(PoolType.ROWPRIMARYPROPERTY, RowPrimaryPropertyPrefab);
    }

    public ColumnPrimaryProperty GetColumnPrimaryProperty()
    {
        return Get<ColumnPrimaryProperty>(PoolType.COLUMNPRIMARYPROPERTY, ColumnPrimaryPropertyPrefab);
    }

    public BoomPrimaryProperty GetBoomPrimaryProperty()
    {
        return Get<BoomPrimaryProperty>(PoolType.BOOMPRIMARYPROPERTY, BoomPrimaryPropertyPrefab);
    }

    public MagicPrimaryProperty GetMagicPrimaryProperty()
    {
        return Get<MagicPrimaryProperty>(PoolType.MAGICPRIMARYPROPERTY, MagicPrimaryPropertyPrefab);
    }

    public MagicColorPrimaryProperty GetMagicColorPrimaryProperty()
    {
        return Get<MagicColorPrimaryProperty>(PoolType.MAGICCOLORPRIMARYPROPERTY, MagicColorPrimaryPropertyPrefab);
    }

    public Object12PrimaryProperty GetObject12PrimaryProperty()
    {
        return Get<Object12PrimaryProperty>(PoolType.OBJ12, Object12PrimaryPropertyPrefab);
    }

    public Object17PrimaryProperty GetObject17PrimaryProperty()
    {
        return Get<Object17PrimaryProperty>(PoolType.OBJ17, Object17PrimaryPropertyPrefab);
    }

    public Object18PrimaryProperty GetObject18PrimaryProperty()
    {
        return Get<Object18PrimaryProperty>(PoolType.OBJ18, Object18PrimaryPropertyPrefab);
    }

    public Object50PrimaryProperty GetObject50PrimaryProperty()
    {
        return Get<Object50PrimaryProperty>(PoolType.OBJ50, Object50PrimaryPropertyPrefab);
    }

    public Object77PrimaryProperty GetObject77PrimaryProperty()
    {
        return Get<Object77PrimaryProperty>(PoolType.OBJ77, Object77PrimaryPropertyPrefab);
    }

    public Object89PrimaryProperty GetObject89PrimaryProperty()
    {
        return Get<Object89PrimaryProperty>(PoolType.OBJ89, Object89PrimaryPropertyPrefab);
    }

    public Object97PrimaryProperty GetObject97PrimaryProperty()
    {
        return Get<Object97PrimaryProperty>(PoolType.OBJ97, Object97PrimaryPropertyPrefab);
    }

    public ObjectGumBallPrimaryProperty GetObjectGumBallPrimaryProperty()
    {
        return Get<ObjectGumBallPrimaryProperty>(PoolType.OBJBG, ObjectGumBallPrimaryPropertyPrefab);
    }

    public ObjectGumResultPrimaryProperty GetObjectGumResultPrimaryProperty()
    {
        return Get<ObjectGumResultPrimaryProperty>(PoolType.OBJ106, ObjectGumResultPrimaryPropertyPrefab);
    }

    public Honeypanel2ndProperty getHoneypanel()
    {
        // Honey panels put themselves back in Honeypanel2ndPropertystack.
        if (Honeypanel2ndPropertystack.Count > 0)
        {
            SecondProperty obj = Honeypanel2ndPropertystack[Honeypanel2ndPropertystack.Count - 1];
            Honeypanel2ndPropertystack.RemoveAt(Honeypanel2ndPropertystack.Count - 1);
            return (Honeypanel2ndProperty)obj;
        }
        return Instantiate(HoneypanelPrefab).GetComponent<Honeypanel2ndProperty>();
    }

    public BQPanel2ndProperty getBQpanel()
    {
        return Instantiate(BQpanelPrefab).GetComponent<BQPanel2ndProperty>();
    }

    public Object2ndGQ getObject2ndGQ()
    {
        return Get<Object2ndGQ>(PoolType.OBJGQ, Object2ndGQPrefab);
    }

    public Object2ndBA getObject2ndBA()
    {
        return Get<Object2ndBA>(PoolType.OBJBA, Object2ndBAPrefab);
    }

    public Object2ndCQ getObject2ndCQ()
    {
        return Get<Object2ndCQ>(PoolType.OBJCQ, Object2ndCQPrefab);
    }

    public Object2ndCAB3 Get2ndCAB3()
    {
        return Get<Object2ndCAB3>(PoolType.OBJCAB3, CAB3Prefab);
    }

    public ObjectLine2nd GetLine2ndObject()
    {
        return Instantiate(Line2ndObjectPrefab).GetComponent<ObjectLine2nd>();
    }

    public Object2ndBoat Get2ndBoat()
    {
        return Instantiate(BoatPrefab).GetComponent<Object2ndBoat>();
    }

    public Object2ndid7type1 GetObject2ndId7Type1()
    {
        return Instantiate(Object2ndId7Type1Prefab).GetComponent<Object2ndid7type1>();
    }
}
