// Stand-in for Unity's player loop: the frame step the host calls, lifecycle messages, coroutines, destroys (engine stub; see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<(Object target, double due)> _destroys = new List<(Object, double)>();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

        // One frame: pending Starts, Update, coroutines, LateUpdate, end-of-frame waits, destroys.
        public static void Step(float deltaTime = 1f / 30f)
        {
            // Unlike Unity, no FixedUpdate or physics step runs in this frame, and deltaTime is
            // whatever the caller passes.
            Time._time += deltaTime;
            Time.deltaTime = deltaTime;
            Time.frameCount++;
            FlushDestroys();
            WebCall.CompletePending();
            foreach (var mb in _behaviours.ToArray())
            {
                if (!mb._started && IsLive(mb))
                {
                    mb._started = true;
                    if (Send(mb, "Start") is IEnumerator routine)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
            SendToStarted("Update");
            ResumeCoroutines(false);
            SendToStarted("LateUpdate");
            ResumeCoroutines(true);
            FlushDestroys();
        }

        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            double end = Time._time + seconds - 1e-6;
            while (Time._time < end)
            {
                Step(deltaTime);
            }
        }

        public static void LoadScene(string name) => SceneManager.Raise(new Scene(name), LoadSceneMode.Single);

        // The host quits: Unity sends OnApplicationPause(true), then OnApplicationQuit, to the live behaviours.
        public static void Quit()
        {
            // Unity then also disables and destroys every object, sending OnDisable and OnDestroy;
            // this stub stops after OnApplicationQuit.
            foreach (var mb in _behaviours.ToArray())
            {
                if (IsLive(mb))
                {
                    Send(mb, "OnApplicationPause", true);
                }
            }
            foreach (var mb in _behaviours.ToArray())
            {
                if (IsLive(mb))
                {
                    Send(mb, "OnApplicationQuit");
                }
            }
        }

        // Forgets the whole world without running any callback, for a fresh start in the same process.
        public static void Reset()
        {
            foreach (var go in _objects)
            {
                go._destroyed = true;
                go._components.ForEach(c => c._destroyed = true);
            }
            _objects.Clear();
            _behaviours.Clear();
            _coroutines.ForEach(c => c._done = true);
            _coroutines.Clear();
            _destroys.Clear();
            Time._time = 0;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
            WebCall.Forget();
            Resources.ClearCache();
            PlayerPrefs.Reload();
        }

        private static bool IsLive(MonoBehaviour mb) => !mb._destroyed && mb._awakened && mb.enabled && mb.gameObject.activeInHierarchy;

        private static void SendToStarted(string message)
        {
            foreach (var mb in _behaviours.ToArray())
            {
                if (mb._started && IsLive(mb))
                {
                    Send(mb, message);
                }
            }
        }

        // Finds a message method by name on the class or its bases, private ones included.
        internal static object Send(Object target, string message, params object[] args)
        {
            var type = target.GetType();
            if (!_messages.TryGetValue((type, message), out var method))
            {
                var types = Array.ConvertAll(args, a => a.GetType());
                for (var t = type; method == null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null);
                }
                _messages[(type, message)] = method;
            }
            try
            {
                return method?.Invoke(target, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var co in _coroutines.ToArray())
            {
                if (!co._done && IsReady(co, endOfFrame))
                {
                    Advance(co);
                }
            }
        }

        private static bool IsReady(Coroutine co, bool endOfFrame)
        {
            if (co._wait is WaitForEndOfFrame || endOfFrame)
            {
                return co._wait is WaitForEndOfFrame && endOfFrame;
            }
            if (Time.frameCount <= co._frame || co._wait is Coroutine)
            {
                return false;
            }
            return co._wait is WaitForSeconds ? Time._time >= co._resumeAt - 1e-6 : !(co._wait is AsyncOperation op) || op._done;
        }

        // Runs the routine to its next yield and records what it waits for.
        internal static void Advance(Coroutine co)
        {
            while (true)
            {
                bool more;
                try
                {
                    more = co._routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (co._done)
                {
                    return;
                }
                if (!more)
                {
                    Stop(co);
                    var waiter = co._waiter;
                    if (waiter != null && !waiter._done)
                    {
                        Advance(waiter);
                    }
                    return;
                }
                var yielded = co._routine.Current;
                if (yielded is IEnumerator nested)
                {
                    yielded = co._owner.StartCoroutine(nested);
                }
                if (yielded is Coroutine child)
                {
                    if (child._done)
                    {
                        continue;
                    }
                    child._waiter = co;
                }
                co._wait = yielded is WWW www ? www._call : yielded;
                co._frame = Time.frameCount;
                if (yielded is WaitForSeconds wait)
                {
                    co._resumeAt = Time._time + wait._seconds;
                }
                return;
            }
        }

        internal static void Stop(Coroutine co)
        {
            co._done = true;
            _coroutines.Remove(co);
        }

        internal static void ScheduleDestroy(Object target, float t) => _destroys.Add((target, Time._time + t));

        private static void FlushDestroys()
        {
            foreach (var entry in _destroys.ToArray())
            {
                if (entry.due <= Time._time + 1e-6)
                {
                    _destroys.Remove(entry);
                    DestroyNow(entry.target);
                }
            }
        }

        private static void DestroyNow(Object target)
        {
            if (target._destroyed)
            {
                return;
            }
            if (target is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    go._activeSelf = false;
                    go.OnHierarchyActiveChanged(true);
                }
                go.transform.Attach(null);
                DestroyTree(go);
            }
            else if (target is Component component && !(target is Transform))
            {
                if (component is MonoBehaviour mb)
                {
                    mb.Deactivate(true);
                    Forget(mb);
                }
                component._destroyed = true;
                component.gameObject._components.Remove(component);
            }
            else
            {
                // A Transform lands here and is only flagged as destroyed; Unity refuses to
                // destroy a Transform and logs an error.
                target._destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (var component in go._components)
            {
                if (component is MonoBehaviour mb)
                {
                    Forget(mb);
                }
                component._destroyed = true;
            }
            foreach (var child in go.transform._children)
            {
                DestroyTree(child.gameObject);
            }
            go._destroyed = true;
            _objects.Remove(go);
        }

        private static void Forget(MonoBehaviour mb)
        {
            mb.StopAllCoroutines();
            if (mb._awakened)
            {
                Send(mb, "OnDestroy");
            }
            _behaviours.Remove(mb);
        }
    }
}
