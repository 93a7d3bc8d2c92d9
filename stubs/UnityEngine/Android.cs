// Stand-in for Unity's AndroidJavaClass/AndroidJavaObject, the calls into the device's Java classes: only the
// calls the game makes, answered as a plain device on which no app but this game is installed (engine stub; see README).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string _className;

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
        }

        public FieldType GetStatic<FieldType>(string fieldName) => (FieldType)Answer(fieldName, null);

        public ReturnType Call<ReturnType>(string methodName, params object[] args) => (ReturnType)Answer(methodName, args);

        // The activity gives the package manager, which has a launch intent only for this game's own package.
        private object Answer(string member, object[] args)
        {
            switch (_className + "." + member)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
                case "com.unity3d.player.UnityPlayerActivity.getPackageManager":
                    return new AndroidJavaObject("android.content.pm.PackageManager");
                case "android.content.pm.PackageManager.getLaunchIntentForPackage":
                    return (string)args[0] == Application.identifier ? new AndroidJavaObject("android.content.Intent") : null;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + _className + "." + member);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }
}
