// Stand-in for Unity's Application, Time, Screen and Debug (engine stub; see README).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        // The last URL given to OpenURL, for tests to read.
        public static string LastOpenedUrl;

        public static bool runInBackground { get; set; }

        /// <summary>
        /// Fixed here; Unity reads it from the player settings.
        /// </summary>
        public static string identifier => "com.velnotia.survival";

        // GAME_DATA_DIR, read on every call; else a folder in the user's home.
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".velnotia");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            // Only records and prints the URL, which Unity would open.
            LastOpenedUrl = url;
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Time
    {
        internal static double _time;

        public static float time => (float)_time;

        public static float deltaTime { get; internal set; }

        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, where Unity reports the window's size.
        /// </summary>
        public static int width => 1920;

        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }
}
