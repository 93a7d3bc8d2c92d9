// Stand-in for Unity's MonoBehaviour, coroutines and yield instructions (engine stub; see README).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool _awakened, _onEnabled, _started;

        public static void print(object message) => Debug.Log(message);

        internal void Activate()
        {
            if (!_awakened)
            {
                _awakened = true;
                EngineHost.Send(this, "Awake");
            }
            if (!_destroyed && enabled && !_onEnabled && gameObject.activeInHierarchy)
            {
                _onEnabled = true;
                EngineHost.Send(this, "OnEnable");
            }
        }

        internal void Deactivate(bool stopCoroutines)
        {
            if (_onEnabled)
            {
                _onEnabled = false;
                EngineHost.Send(this, "OnDisable");
            }
            if (stopCoroutines)
            {
                StopAllCoroutines();
            }
        }

        // Runs the routine at once up to its first yield, as Unity does.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (_destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            EngineHost._coroutines.Add(coroutine);
            EngineHost.Advance(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                EngineHost.Stop(routine);
            }
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in EngineHost._coroutines.ToArray())
            {
                if (coroutine._owner == this)
                {
                    EngineHost.Stop(coroutine);
                }
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _routine;
        internal object _wait;
        internal int _frame;
        internal double _resumeAt;
        internal bool _done;
        internal Coroutine _waiter;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Completion stays internal, for the frame loop to read; Unity's AsyncOperation also
        /// exposes isDone and progress, which this stub lacks.
        /// </summary>
        internal bool _done;
    }
}
