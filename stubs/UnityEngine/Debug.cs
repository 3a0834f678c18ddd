// Stands in for the Unity engine's UnityEngine.Debug (not the engine): the log calls src/ makes,
// written to the console's error stream.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            System.Console.Error.WriteLine("Error: " + message);
        }
    }
}
