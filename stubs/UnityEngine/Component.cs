/*
 * Stand-in for UnityEngine.Component and Behaviour: the link to the GameObject, component look-ups
 * and the enabled flag (OnEnable/OnDisable on a MonoBehaviour when it changes).
 */
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return m_gameObject.tag == tag;
        }

        public Component GetComponent(Type type)
        {
            return m_gameObject.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_gameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        internal void DestroyNow()
        {
            if (destroyed || dying)
                return;
            dying = true;
            if (this is MonoBehaviour mb)
                mb.DestroyBehaviour();
            m_gameObject.components.RemoveAll(c => ReferenceEquals(c, this));
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                if (this is MonoBehaviour mb && !destroyed && gameObject.activeInHierarchy)
                    mb.Refresh();
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && !destroyed && gameObject.activeInHierarchy; }
        }
    }
}
