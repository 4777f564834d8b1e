/*
 * Stand-in for UnityEngine.Object: names, "destroyed objects equal null", Instantiate (cloning a
 * hierarchy with Unity-like field copying and remapping of references inside the clone) and
 * Destroy (at the end of the current frame, at once outside a frame).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastInstanceId;
        internal int instanceId = ++lastInstanceId;
        internal bool destroyed, dying;
        string m_name = "";

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn)
                return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
                return false;
            return this == (Object)other;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // ---- Destroy ----

        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
                return;
            // Unity always defers Destroy until after the current frame's update loop, but this
            // stub destroys at once when no frame is in progress.
            if (Engine.inFrame)
                Engine.pendingDestroy.Add(obj);
            else
                DestroyImmediate(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
                return;
            if (obj is GameObject go)
                go.DestroyNow();
            else if (obj is Transform t)
                Debug.LogError("Can't destroy Transform component of '" + t.gameObject.name + "'.");
            else if (obj is Component c)
                c.DestroyNow();
            else
                obj.destroyed = true;
        }

        // ---- Instantiate ----

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)CloneObject(original, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)CloneObject(original, true, position, rotation);
        }

        static Object CloneObject(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if (src == null && original is Component)
                src = ((Component)original).gameObject;
            if (src == null)
            {
                // MemberwiseClone is shallow, so reference fields are shared: a cloned Material
                // shares the original's offsets dictionary, and changing the clone's texture
                // offsets also changes the original's. Unity's cloned material is independent.
                Object copy = (Object)original.MemberwiseClone();
                copy.destroyed = false;
                copy.instanceId = ++lastInstanceId;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(src, null, map);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = place ? position : src.transform.position;
            root.transform.localRotation = place ? rotation : src.transform.rotation;
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            root.SetActive(src.activeSelf);
            return map[original];
        }

        // Builds the clone objects and components inactive (the root starts inactive), so that no
        // Awake runs before the fields are copied.
        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            if (parent == null)
                go.activeSelfField = false;
            else
            {
                go.activeSelfField = src.activeSelf;
                go.transform.SetParent(parent, false);
            }
            go.tag = src.tag;
            map[src] = go;
            Transform st = src.transform, ct = go.transform;
            map[st] = ct;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component copy = go.AddComponentRaw(c.GetType());
                if (c is Behaviour b)
                    ((Behaviour)copy).m_enabled = b.m_enabled;
                map[c] = copy;
            }
            for (int i = 0; i < st.childCount; i++)
                CloneTree(st.GetChild(i).gameObject, ct, map);
            return go;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
        }

        // Copies the fields Unity would serialize: public or [SerializeField], not static,
        // readonly, [NonSerialized], delegates or interfaces. Types of the stand-ins copy all
        // their instance fields (they play the part of Unity's native components).
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
            {
                bool stub = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                        continue;
                    if (!stub && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                        continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.FieldType.IsInterface)
                        continue;
                    object value;
                    if (CopyValue(f.GetValue(src), stub, map, out value))
                        f.SetValue(dst, value);
                }
            }
        }

        static bool CopyValue(object v, bool stub, Dictionary<Object, Object> map, out object result)
        {
            result = v;
            // A null value stays null in the clone. Unity's serializer instead gives a null field
            // of a [Serializable] class type a new instance when it copies it.
            if (v == null || v is string || v.GetType().IsValueType)
                return true;
            if (v is Object o)
            {
                Object mapped;
                if (map.TryGetValue(o, out mapped))
                    result = mapped;
                return true;
            }
            Type vt = v.GetType();
            if (vt.IsArray)
            {
                var a = (Array)v;
                var copy = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e;
                    CopyValue(a.GetValue(i), stub, map, out e);
                    copy.SetValue(e, i);
                }
                result = copy;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)v)
                {
                    object e;
                    CopyValue(item, stub, map, out e);
                    copy.Add(e);
                }
                result = copy;
                return true;
            }
            if (vt.IsDefined(typeof(SerializableAttribute), false) && !(vt.Namespace ?? "").StartsWith("System"))
            {
                object copy = Activator.CreateInstance(vt, true);
                CopyFields(v, copy, map);
                result = copy;
                return true;
            }
            // Other classes: Unity does not serialize them; the stand-ins' own data is shared.
            return stub;
        }
    }
}
