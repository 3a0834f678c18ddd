// Stands in for the game's server, and is not it: listens on a loopback port and serves each
// client on its own connection and thread, from one World.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public class Server
    {
        /// <summary>
        /// The port the client's GameCanvas list names for the local server.
        /// </summary>
        public const int DEFAULT_PORT = 19187;

        /// <summary>
        /// The state: accounts, characters, maps; lock it to read it while clients play.
        /// </summary>
        public readonly World world;

        public readonly Handlers handlers;

        /// <summary>
        /// The port listened on; with port 0 given, the one the system chose, once started.
        /// </summary>
        public int port;

        private TcpListener listener;

        private Thread acceptThread;

        private readonly List<Connection> connections = new List<Connection>();

        /// <summary>
        /// dataFolder holds the world's JSON files (null: the data folder beside the program);
        /// saveFolder, when given, keeps the accounts between runs.
        /// </summary>
        public Server(int port, string dataFolder = null, string saveFolder = null)
        {
            this.port = port;
            dataFolder = dataFolder ?? Path.Combine(AppContext.BaseDirectory, "data");
            this.world = new World(GameData.Load(dataFolder), dataFolder, saveFolder);
            this.handlers = new Handlers(this.world);
        }

        public void Start()
        {
            this.listener = new TcpListener(IPAddress.Loopback, this.port);
            this.listener.Start();
            this.port = ((IPEndPoint)this.listener.LocalEndpoint).Port;
            this.acceptThread = new Thread(this.accept);
            this.acceptThread.IsBackground = true;
            this.acceptThread.Name = "GameServer accept";
            this.acceptThread.Start();
        }

        private void accept()
        {
            try
            {
                while (true)
                {
                    Connection c = new Connection(this, this.listener.AcceptTcpClient());
                    lock (this.connections)
                    {
                        this.connections.Add(c);
                    }
                    c.start();
                }
            }
            catch (SocketException)
            {
                // Stop closed the listener.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Stops listening, closes every connection and saves.
        /// </summary>
        public void Stop()
        {
            this.listener.Stop();
            this.acceptThread.Join();
            Connection[] open;
            lock (this.connections)
            {
                open = this.connections.ToArray();
            }
            foreach (Connection c in open)
            {
                c.close();
            }
            lock (this.world)
            {
                this.world.save();
            }
        }

        /// <summary>
        /// A connection ended: its character leaves the world.
        /// </summary>
        public void closed(Connection c)
        {
            lock (this.connections)
            {
                this.connections.Remove(c);
            }
            lock (this.world)
            {
                this.world.players.Remove(c);
                this.world.save();
            }
        }
    }
}
