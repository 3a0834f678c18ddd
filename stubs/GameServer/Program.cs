// Stands in for the game's server, and is not it: a console program that serves the client on
// 127.0.0.1, port 19187 unless the first argument names another; a second argument names a folder
// where the accounts are kept between runs. It runs until standard input closes or Ctrl-C.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : Server.DEFAULT_PORT;
            string saveFolder = args.Length > 1 ? args[1] : null;
            Server server = new Server(port, null, saveFolder);
            server.Start();
            Console.WriteLine("GameServer (a stand-in for the game's server) on 127.0.0.1:" + server.port);
            ManualResetEventSlim done = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                done.Set();
            };
            Thread input = new Thread(() =>
            {
                while (Console.In.ReadLine() != null)
                {
                }
                done.Set();
            });
            input.IsBackground = true;
            input.Start();
            done.Wait();
            server.Stop();
        }
    }
}
