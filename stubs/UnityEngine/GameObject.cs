/*
 * Stand-in for UnityEngine.GameObject: components, tags, activation (SetActive calls Awake,
 * OnEnable and OnDisable down the hierarchy as Unity does) and destruction.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        Transform m_transform;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            m_transform = (Transform)AddComponentRaw(typeof(Transform));
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public bool activeSelf
        {
            get { return activeSelfField; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfField)
                        return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value || destroyed)
                return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            if (was != activeInHierarchy)
                Engine.PropagateActive(this, !was);
        }

        // ---- components ----

        internal Component AddComponentRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
                Engine.behaviours.Add(mb);
            return c;
        }

        /// <summary>
        /// RequireComponent attributes are not read here, so the components they name are not added
        /// with it as Unity adds them, and a second Transform is added where Unity refuses it.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component c = AddComponentRaw(type);
            if (c is MonoBehaviour mb && activeInHierarchy)
                mb.Refresh();
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (!c.destroyed && c is T found)
                    return found;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (Component c in go.components)
                if (!c.destroyed && c is T found)
                    list.Add(found);
            for (int i = 0; i < go.transform.childCount; i++)
                Collect(go.transform.GetChild(i).gameObject, includeInactive, list);
        }

        // ---- destruction ----

        internal void DestroyNow()
        {
            if (destroyed || dying)
                return;
            dying = true;
            if (activeInHierarchy)
            {
                activeSelfField = false;
                Engine.PropagateActive(this, false);
            }
            DestroyTree();
            m_transform.SetParentRaw(null);
        }

        void DestroyTree()
        {
            dying = true;
            foreach (Transform child in m_transform.Children())
                child.gameObject.DestroyTree();
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb)
                    mb.DestroyBehaviour();
            foreach (Component c in components)
                c.destroyed = true;
            destroyed = true;
        }
    }
}
