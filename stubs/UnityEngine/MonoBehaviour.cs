/*
 * Stand-in for UnityEngine.MonoBehaviour: the life cycle state (Awake, OnEnable/OnDisable, Start),
 * coroutines and Invoke. The engine loop (Engine.cs) finds and calls the methods by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double resumeTime;
        internal int yieldFrame;
        internal Coroutine waitFor;
        internal bool done;
    }

    internal sealed class Invocation
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal double time;
        internal bool cancelled;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, running, started, tornDown;

        // Brings Awake/OnEnable/OnDisable in line with the enabled flag and the object's activity.
        internal void Refresh()
        {
            if (destroyed || tornDown)
                return;
            if (!awoken)
            {
                if (!gameObject.activeInHierarchy)
                    return;
                awoken = true;
                Engine.Call(this, "Awake");
            }
            bool on = m_enabled && !destroyed && !tornDown && gameObject.activeInHierarchy;
            if (on && !running)
            {
                running = true;
                Engine.Call(this, "OnEnable");
            }
            else if (!on && running)
            {
                // Refresh calls OnDisable here but stops no coroutine and cancels no Invoke,
                // whereas Unity stops a behaviour's coroutines when its game object is deactivated
                // (though not when only the behaviour is disabled).
                running = false;
                Engine.Call(this, "OnDisable");
            }
        }

        internal void DestroyBehaviour()
        {
            if (tornDown)
                return;
            tornDown = true;
            if (running)
            {
                running = false;
                Engine.Call(this, "OnDisable");
            }
            StopAllCoroutines();
            CancelInvoke();
            if (awoken)
                Engine.Call(this, "OnDestroy");
        }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartRoutine(routine, null);
        }

        Coroutine StartRoutine(IEnumerator routine, string methodName)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy || tornDown)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine, methodName = methodName };
            c.stack.Push(routine);
            Engine.coroutines.Add(c);
            Engine.Advance(c);
            return c;
        }

        // Only stops coroutines started by name, as Unity does; coroutines here are only started
        // from an IEnumerator, so it stops none.
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines.ToArray())
                if (ReferenceEquals(c.owner, this) && c.methodName == methodName)
                    Engine.Finish(c);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.Finish(routine);
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines.ToArray())
                if (ReferenceEquals(c.owner, this))
                    Engine.Finish(c);
        }

        // ---- Invoke ----

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Invocation { owner = this, methodName = methodName, time = Engine.Now + time });
        }

        public void CancelInvoke()
        {
            foreach (Invocation i in Engine.invokes)
                if (ReferenceEquals(i.owner, this))
                    i.cancelled = true;
            Engine.invokes.RemoveAll(i => i.cancelled);
        }
    }
}
