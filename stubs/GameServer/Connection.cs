// Stands in for the game's server, and is not it: one client's connection. Each message travels as
// the client's Session_ME frames it: the command byte, the payload length (2 bytes, big-endian,
// unsigned), then the payload.
using System;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public class Connection
    {
        private readonly Server server;

        private readonly TcpClient client;

        private readonly NetworkStream stream;

        private readonly object sendLock = new object();

        private readonly Thread thread;

        /// <summary>
        /// The account logged in on this connection, null before a login.
        /// </summary>
        public Account account;

        /// <summary>
        /// The character being created or played, null before one is made or chosen.
        /// </summary>
        public Character character;

        /// <summary>
        /// True once the character is in the world (on its map).
        /// </summary>
        public bool inWorld;

        /// <summary>
        /// What the client told of its device (DEVICE_INFO): model and game version.
        /// </summary>
        public string device = string.Empty;

        public Connection(Server server, TcpClient client)
        {
            this.server = server;
            this.client = client;
            this.client.NoDelay = true;
            this.stream = client.GetStream();
            this.thread = new Thread(this.run);
            this.thread.IsBackground = true;
            this.thread.Name = "GameServer connection";
        }

        public void start()
        {
            this.thread.Start();
        }

        /// <summary>
        /// Reads frames until the client goes, handing each to the server's handlers.
        /// </summary>
        private void run()
        {
            try
            {
                while (true)
                {
                    this.server.handlers.handle(this, Connection.readFrame(this.stream));
                }
            }
            catch (Exception)
            {
                // The client closed the connection, or Stop did.
            }
            this.close();
            this.server.closed(this);
        }

        /// <summary>
        /// The message as one frame. A payload longer than the frame's length field holds is a
        /// mistake in the data, and throws.
        /// </summary>
        public static byte[] frame(Message m)
        {
            sbyte[] data = m.getData();
            if (data.Length > 65535)
            {
                throw new InvalidOperationException("payload of " + data.Length + " bytes for command " + m.command);
            }
            byte[] frame = new byte[3 + data.Length];
            frame[0] = (byte)m.command;
            frame[1] = (byte)(data.Length >> 8);
            frame[2] = (byte)data.Length;
            Buffer.BlockCopy(data, 0, frame, 3, data.Length);
            return frame;
        }

        /// <summary>
        /// Reads the next frame from the stream; throws once the stream has ended.
        /// </summary>
        public static Message readFrame(NetworkStream stream)
        {
            byte[] head = new byte[3];
            stream.ReadExactly(head, 0, 3);
            int length = (head[1] << 8) | head[2];
            byte[] body = new byte[length];
            stream.ReadExactly(body, 0, length);
            sbyte[] data = new sbyte[length];
            Buffer.BlockCopy(body, 0, data, 0, length);
            return new Message((sbyte)head[0], data);
        }

        /// <summary>
        /// Writes one message; a failed write closes the connection.
        /// </summary>
        public void send(Message m)
        {
            byte[] frame = Connection.frame(m);
            lock (this.sendLock)
            {
                try
                {
                    this.stream.Write(frame, 0, frame.Length);
                }
                catch (Exception)
                {
                    this.close();
                }
            }
        }

        public void close()
        {
            this.client.Close();
        }
    }
}
