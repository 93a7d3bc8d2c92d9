// Stand-in for More Effective Coroutines (MEC): float-yielding coroutines run on the engine's frame loop.
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    public struct CoroutineHandle
    {
        internal readonly int Id;

        internal CoroutineHandle(int id)
        {
            Id = id;
        }
    }

    // A yielded value is the time to resume at; one not ahead of now resumes next frame.
    public class Timing : MonoBehaviour
    {
        private static Timing _instance;
        private static int _nextId;
        private readonly List<Routine> _routines = new List<Routine>();

        private class Routine
        {
            public int Id;
            public IEnumerator<float> Body;
            public float ResumeAt, YieldedAt;

            public bool Next()
            {
                if (!Body.MoveNext())
                {
                    return false;
                }
                ResumeAt = Body.Current;
                YieldedAt = Time.time;
                return true;
            }
        }

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine)
        {
            if (_instance == null)
            {
                var go = new GameObject { name = "[MEC Timing]" };
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<Timing>();
            }
            var routine = new Routine { Id = ++_nextId, Body = coroutine };
            // As in MEC, the first segment runs at once.
            if (routine.Next())
            {
                _instance._routines.Add(routine);
            }
            return new CoroutineHandle(routine.Id);
        }

        public static float WaitForSeconds(float waitTime)
        {
            return Time.time + waitTime;
        }

        public static int KillCoroutines(CoroutineHandle handle)
        {
            return _instance == null ? 0 : _instance._routines.RemoveAll(r => r.Id == handle.Id);
        }

        private void Update()
        {
            foreach (var routine in _routines.ToArray())
            {
                // Never resumes in the frame it yielded in.
                if (_routines.Contains(routine) && Time.time > routine.YieldedAt && Time.time >= routine.ResumeAt && !routine.Next())
                {
                    _routines.Remove(routine);
                }
            }
        }
    }
}
