/*
 * Stand-in for Unity's player loop (host-facing, not a Unity type): Engine.Step runs one frame --
 * Start, FixedUpdate steps, Update, tweens, coroutines, Invoke timers, LateUpdate, then the
 * destroys of the frame. Also Time, which the loop advances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static string pendingScene;
        internal static bool inFrame, inFixed;
        internal static double now, fixedNow;
        internal static float frameDelta;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // Exceptions thrown by game code the engine called; Unity logs them and goes on, so does this.
        public static readonly List<Exception> Exceptions = new List<Exception>();

        internal static double Now
        {
            get { return inFixed ? fixedNow : now; }
        }

        public static List<GameObject> Roots
        {
            get { return objects.FindAll(go => !go.destroyed && go.transform.parent == null); }
        }

        public static List<T> FindAll<T>()
        {
            var list = new List<T>();
            foreach (GameObject go in objects)
                if (!go.destroyed)
                    foreach (Component c in go.components)
                        if (!c.destroyed && c is T found)
                            list.Add(found);
            return list;
        }

        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (double t = 0; t < seconds - 1e-6; t += dt)
                Step(dt);
        }

        public static void Step(float dt)
        {
            inFrame = true;
            Time.frameCount++;
            frameDelta = dt;
            now += dt;
            Input.NextFrame();

            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.running && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            // This has no cap like Unity's Time.maximumDeltaTime, so a long frame runs every fixed
            // step it covers: Step(1f) at the default 0.02 runs 50 FixedUpdates.
            while (fixedNow + Time.fixedDeltaTime <= now + 1e-6)
            {
                fixedNow += Time.fixedDeltaTime;
                inFixed = true;
                CallAll("FixedUpdate");
                inFixed = false;
            }
            CallAll("Update");
            try
            {
                LeanTween.update();
            }
            catch (Exception e)
            {
                Exceptions.Add(e);
                Debug.LogException(e);
            }
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.yieldFrame < Time.frameCount
                    && (c.waitFor != null ? c.waitFor.done : now >= c.resumeTime - 1e-6))
                    Advance(c);
            foreach (Invocation i in invokes.ToArray())
                if (!i.cancelled && i.time <= now + 1e-6)
                {
                    i.cancelled = true;
                    invokes.Remove(i);
                    MethodInfo m = FindMethod(i.owner.GetType(), i.methodName, 0);
                    if (m == null)
                        Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.methodName + " couldn't be called.");
                    else if (!i.owner.destroyed)
                        Invoke(i.owner, m, null);
                }
            CallAll("LateUpdate");

            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list)
                    Object.DestroyImmediate(o);
            }
            inFrame = false;
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                SceneManagement.SceneManager.LoadNow(scene);
            }
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(mb => mb.destroyed);
        }

        public static void Reset()
        {
            inFrame = inFixed = false;
            pendingDestroy.Clear();
            pendingScene = null;
            foreach (GameObject go in Roots)
                Object.DestroyImmediate(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            LeanTween.reset();
            Input.Clear();
            now = fixedNow = 0;
            frameDelta = 0;
            Time.frameCount = 0;
            SceneManagement.SceneManager.activeName = "";
            Exceptions.Clear();
        }

        // ---- life cycle ----

        static void CallAll(string method)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.running && mb.started && !mb.destroyed)
                    Call(mb, method);
        }

        // Calls Awake/OnEnable/SetActive's callbacks down the hierarchy of an object whose
        // activeInHierarchy has just changed to `active`.
        internal static void PropagateActive(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (go.activeInHierarchy != active)
                    return;
                if (c is MonoBehaviour mb)
                {
                    mb.Refresh();
                    if (!active)
                        mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.Children())
                if (child.gameObject.activeSelf && !child.gameObject.destroyed)
                    PropagateActive(child.gameObject, active);
        }

        internal static void Call(MonoBehaviour mb, string method)
        {
            MethodInfo m = FindMethod(mb.GetType(), method, 0);
            if (m == null)
                return;
            // Any message method that returns an IEnumerator is started as a coroutine here,
            // Update, FixedUpdate and LateUpdate included. Unity accepts this for Start and a few
            // others, but logs a script error when Update, FixedUpdate or LateUpdate is a
            // coroutine.
            if (Invoke(mb, m, null) is IEnumerator routine)
                mb.StartCoroutine(routine);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Exceptions.Add(e);
                Debug.LogException(e);
                return null;
            }
        }

        // The most derived method of that name taking `parameters` parameters, of any access.
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name, parameters), out found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameters)
                    {
                        found = m;
                        break;
                    }
            methods[(type, name, parameters)] = found;
            return found;
        }

        // ---- coroutines ----

        // Runs a coroutine to its next yield: a nested IEnumerator runs inside it, a Coroutine is
        // waited for, WaitForSeconds sets the time to go on, anything else waits a frame.
        internal static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Exceptions.Add(e);
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.done)
                    return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                        Finish(c);
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator inner)
                {
                    c.stack.Push(inner);
                    continue;
                }
                // Other yielded values are not treated specially: each one resumes after Update on
                // a later frame. In Unity, WaitForFixedUpdate resumes after the next FixedUpdate
                // and WaitForEndOfFrame resumes at the end of the current frame.
                c.waitFor = y as Coroutine;
                c.resumeTime = y is WaitForSeconds w ? Now + w.seconds : 0;
                c.yieldFrame = Time.frameCount;
                return;
            }
        }

        internal static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float deltaTime
        {
            get { return Engine.inFixed ? fixedDeltaTime : Engine.frameDelta; }
        }

        public static float time
        {
            get { return (float)Engine.Now; }
        }

        public static int frameCount { get; internal set; }
    }
}
