// Stands in for the Unity player (the engine's part of running the game), not the engine: runs the
// game's frames and takes the commands that Engine.Run reads, one a line on standard input.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace UnityPlayer
{
    public static class Program
    {
        public static void Main()
        {
            Engine engine = new Engine();
            engine.Start();
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();
            // Piped commands run back to back, so a script sees the same frames every time; while a
            // person types, the frames go on at the game's rate.
            int timeout = Console.IsInputRedirected ? Timeout.Infinite : 0;
            while (!engine.stopped)
            {
                if (lines.TryTake(out string command, timeout))
                {
                    Console.Write(engine.Run(command));
                }
                else if (lines.IsCompleted)
                {
                    break;
                }
                else
                {
                    engine.Frame();
                }
            }
            // As the engine does, the process ends whatever threads the game left running.
            Environment.Exit(0);
        }
    }
}
