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

        // The named button under a scene object, shown or not.
        public static UnityEngine.UI.Button ButtonIn(UnityEngine.GameObject root, string name)
        {
            return System.Array.Find(root.GetComponentsInChildren<UnityEngine.UI.Button>(true), b => b.name == name);
        }

        public static void Press(UnityEngine.GameObject root, string button)
        {
            ButtonIn(root, button).onClick.Invoke();
        }

        // Taps a window's Close button.
        public static void Close(Velnotia.UI.AbstractUIController window)
        {
            Press(window.Root, "Close");
        }
    }
}
