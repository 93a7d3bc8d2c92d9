// Stand-in for UnityLogger: named loggers with a level, printing through the engine's Debug log.
using UnityEngine;

namespace UnityLogger
{
    public enum LogLevel
    {
        Debug,
        Info,
        INFO = Info,
        WARN
    }

    public interface ILog
    {
        Color Color { get; set; }
        LogLevel Level { get; set; }
        void Info(string message);
        void InfoF(string format, params object[] args);
        void Err(string message);
        void ErrF(string format, params object[] args);
    }

    public static class LogManager
    {
        public static ILog GetLogger(string name)
        {
            return new Logger(name);
        }

        private class Logger : ILog
        {
            private readonly string _name;

            public Logger(string name)
            {
                _name = name;
            }

            public Color Color { get; set; }
            public LogLevel Level { get; set; } = LogLevel.Debug;

            public void Info(string message)
            {
                if (Level <= LogLevel.Info)
                {
                    UnityEngine.Debug.Log($"[{_name}] {message}");
                }
            }

            public void InfoF(string format, params object[] args)
            {
                Info(string.Format(format, args));
            }

            public void Err(string message)
            {
                UnityEngine.Debug.LogError($"[{_name}] {message}");
            }

            public void ErrF(string format, params object[] args)
            {
                Err(string.Format(format, args));
            }
        }
    }

    public static class Log
    {
        private static readonly ILog _default = LogManager.GetLogger("Log");

        public static void Err(string message)
        {
            _default.Err(message);
        }

        public static void ErrF(string format, params object[] args)
        {
            _default.ErrF(format, args);
        }
    }
}
