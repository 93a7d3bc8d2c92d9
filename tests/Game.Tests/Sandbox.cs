using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // The game keeps its state in statics, as a Unity app does for one run. Each test body runs in a
    // fresh load context of the game's assemblies: that is one start of the program, with a data
    // folder of its own (GAME_DATA_DIR) unless a test passes one to start again on the same data.
    public static class Sandbox
    {
        static readonly string BinDir = Path.GetDirectoryName(typeof(Sandbox).Assembly.Location);

        public static bool Inside
        {
            get { return AssemblyLoadContext.GetLoadContext(typeof(Sandbox).Assembly) != AssemblyLoadContext.Default; }
        }

        public static string NewDataDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Call first in a test: outside, it runs the calling test in a fresh start and returns true.
        public static bool Rerun([CallerMemberName] string test = null)
        {
            if (Inside)
                return false;
            Run(new StackFrame(1).GetMethod().DeclaringType, test, NewDataDir());
            return true;
        }

        // Runs the static or instance method `method` of `type` in a fresh start of the game on `dataDir`.
        public static void Run(Type type, string method, string dataDir)
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            var context = new Context();
            try
            {
                var inner = context.LoadFromAssemblyName(type.Assembly.GetName()).GetType(type.FullName);
                var m = inner.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
                try
                {
                    m.Invoke(m.IsStatic ? null : Activator.CreateInstance(inner), null);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfoThrow(e.InnerException);
                }
            }
            finally
            {
                context.Unload();
            }
        }

        static void ExceptionDispatchInfoThrow(Exception e)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
        }

        class Context : AssemblyLoadContext
        {
            public Context() : base(isCollectible: true) { }

            protected override Assembly Load(AssemblyName name)
            {
                if (name.Name.StartsWith("xunit"))
                    return null;
                var path = Path.Combine(BinDir, name.Name + ".dll");
                return File.Exists(path) ? LoadFromAssemblyPath(path) : null;
            }
        }
    }
}
