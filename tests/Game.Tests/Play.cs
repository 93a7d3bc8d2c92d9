using System.Reflection;

namespace Game.Tests
{
    // What the tests share: reading a serialized field as the inspector shows it.
    public static class Play
    {
        public static T Get<T>(object o, string field)
        {
            var flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            var t = o.GetType();
            while (t.GetField(field, flags) == null)
                t = t.BaseType;
            return (T)t.GetField(field, flags).GetValue(o);
        }

        // Taps a window's Close button.
        public static void Close(Velnotia.UI.AbstractUIController window)
        {
            System.Array.Find(window.Root.GetComponentsInChildren<UnityEngine.UI.Button>(true), b => b.name == "Close").onClick.Invoke();
        }
    }
}
