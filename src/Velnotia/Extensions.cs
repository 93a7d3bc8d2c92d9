using System;
using UnityEngine;

namespace Velnotia
{
    public static class Extensions
    {
        /// <summary>
        /// Invokes the delegate when it has subscribers.
        /// </summary>
        public static void TryInvoke(this Action action)
        {
            if (action != null)
            {
                action();
            }
        }

        public static void TryInvoke<T>(this Action<T> action, T arg)
        {
            if (action != null)
            {
                action(arg);
            }
        }

        /// <summary>
        /// Depth-first search of the whole hierarchy under the transform for a child with the name.
        /// </summary>
        public static Transform FindDeepChild(this Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                var child = parent.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                var found = child.FindDeepChild(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
