// Stand-in for UnityEngine (outside code, not available here): MonoBehaviour, coroutines and yield instructions.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        /// <summary>Awake on first activation, then OnEnable when enabled.</summary>
        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Runtime.behaviours.Add(this);
                Message("Awake");
                if (destroyed || !go.activeInHierarchy) return;
            }
            if (enabledField) SendEnabled(true);
        }

        /// <summary>OnEnable or OnDisable, each only when it changes the state the script last heard.</summary>
        internal void SendEnabled(bool on)
        {
            if (onEnabled == on) return;
            onEnabled = on;
            Message(on ? "OnEnable" : "OnDisable");
        }

        internal void Message(string method, object arg = null) { Runtime.Send(this, method, arg); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, routine = routine };
            co.stack.Push(routine);
            Runtime.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(IEnumerator routine) { Stop(c => c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { Stop(c => c == routine); }
        /// <summary>Stops coroutines started by name; the game starts none that way, so nothing matches.</summary>
        public void StopCoroutine(string methodName) { }
        void Stop(System.Func<Coroutine, bool> match)
        {
            foreach (var c in Runtime.coroutines) if (ReferenceEquals(c.owner, this) && match(c)) c.done = true;
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Runtime.invokes.Add(new Runtime.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate, frame = Time.frameCount });
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object wait;
        float until;
        int frame;

        /// <summary>Whether the thing it waits on is over; never in the frame it yielded.</summary>
        internal bool Ready()
        {
            if (Time.frameCount <= frame) return false;
            if (wait is WaitForSeconds) return Time.time >= until;
            if (wait is Coroutine c) return c.done;
            if (wait is WWW w) return w.isDone;
            return true;
        }

        /// <summary>Runs the routine to its next yield; nested IEnumerators run inside it.</summary>
        internal void Step()
        {
            while (!done)
            {
                if (stack.Count == 0) { done = true; return; }
                var e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (System.Exception ex) { Debug.LogException(ex); done = true; return; }
                if (!more) { stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                wait = y;
                frame = Time.frameCount;
                if (y is WaitForSeconds ws) until = Time.time + ws.seconds;
                return;
            }
        }
    }
}
