using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

namespace Tests
{
    /// <summary>
    /// Runs a test's body in a fresh copy of the program. The game keeps its state in statics and
    /// starts only once a process (GameMidlet.isStartGame; the saved name in LoginScreen.username,
    /// the player in GameScreen.player...), so each start gets its own load context, in which the
    /// program's assemblies (and this one, and the server stand-in) are loaded anew; the test
    /// framework and the runtime stay shared.
    /// </summary>
    public static class Fresh
    {
        private static readonly string[] PROGRAM = { "Tests", "Client", "UnityEngine", "UnityPlayer", "GameServer" };

        private sealed class Context : AssemblyLoadContext
        {
            private readonly string folder;

            public Context(string folder) : base("fresh program")
            {
                this.folder = folder;
            }

            protected override Assembly Load(AssemblyName name)
            {
                if (Array.IndexOf(Fresh.PROGRAM, name.Name) < 0)
                {
                    return null;
                }
                return this.LoadFromAssemblyPath(Path.Combine(this.folder, name.Name + ".dll"));
            }
        }

        /// <summary>
        /// Calls the public static method of the type in a fresh copy; what it throws is thrown here.
        /// </summary>
        public static void run(Type type, string method)
        {
            string location = type.Assembly.Location;
            Context context = new Context(Path.GetDirectoryName(location));
            Type copy = context.LoadFromAssemblyPath(location).GetType(type.FullName);
            try
            {
                copy.GetMethod(method).Invoke(null, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
