using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines as tasks that can be paused, resumed and stopped from outside, on one hidden
/// host object that survives scene loads.
/// </summary>
public class TaskCoroutineManager : MonoBehaviour
{
    public class TaskCoroutineState
    {
        public delegate void FinishedHandler_state(bool manual);

        /// <summary>
        /// Raised once when the task ends: manual is true when Stop() ended it.
        /// </summary>
        public event FinishedHandler_state EV_Finished_state;

        private readonly IEnumerator coroutine;
        private Coroutine hostCoroutine;
        private bool running;
        private bool paused;
        private bool finished;

        public TaskCoroutineState(IEnumerator c)
        {
            coroutine = c;
        }

        public bool Running
        {
            get { return running; }
        }

        public bool Paused
        {
            get { return paused; }
        }

        public void Pause()
        {
            paused = true;
        }

        public void Unpause()
        {
            paused = false;
        }

        public void Start()
        {
            if (running || finished) return;
            running = true;
            hostCoroutine = Host.StartCoroutine(CallWrapper());
        }

        /// <summary>
        /// Ends the task: its coroutine is never stepped again. Nothing happens on a task that is
        /// not running.
        /// </summary>
        public void Stop()
        {
            if (!running) return;
            running = false;
            Finish(true);
        }

        /// <summary>
        /// Stops the host coroutine of this task at once.
        /// </summary>
        public void StopCurrentCourtine()
        {
            running = false;
            if (hostCoroutine != null && singleton != null) singleton.StopCoroutine(hostCoroutine);
            hostCoroutine = null;
        }

        private void Finish(bool manual)
        {
            if (finished) return;
            finished = true;
            FinishedHandler_state handler = EV_Finished_state;
            if (handler != null) handler(manual);
        }

        private IEnumerator CallWrapper()
        {
            while (running)
            {
                if (paused)
                {
                    yield return null;
                    continue;
                }
                bool more;
                try
                {
                    more = coroutine != null && coroutine.MoveNext();
                }
                catch (Exception e)
                {
                    // As Unity does with a failing coroutine: logged, and the task ends.
                    Debug.LogException(e);
                    more = false;
                }
                if (!more || !running) break;
                yield return coroutine.Current;
            }
            if (running)
            {
                running = false;
                Finish(false);
            }
        }
    }

    private static TaskCoroutineManager singleton;

    private static TaskCoroutineManager Host
    {
        get
        {
            if (singleton == null)
            {
                GameObject go = new GameObject("TaskCoroutineManager");
                DontDestroyOnLoad(go);
                singleton = go.AddComponent<TaskCoroutineManager>();
            }
            return singleton;
        }
    }

    public static TaskCoroutineState CreateTask(IEnumerator coroutine)
    {
        return new TaskCoroutineState(coroutine);
    }
}
