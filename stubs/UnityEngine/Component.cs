/*
 * Stand-in for UnityEngine.Component and Behaviour: the link to the GameObject, component look-ups
 * and the enabled flag (OnEnable/OnDisable on a MonoBehaviour when it changes).
 */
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

        /// <summary>
        /// This compares the string as given, so any tag is accepted; Unity logs an error for a tag
        /// not defined in the project.
        /// </summary>
        public bool CompareTag(string tag)
        {
            return m_gameObject.tag == tag;
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_gameObject.GetComponentsInChildren<T>(false);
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
    }
}
