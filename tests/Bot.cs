using System;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// A second player for the tests: a bare connection to the server stand-in that writes the
    /// requests as the client's GlobalService does, in the client's framing (command, length,
    /// payload), and reads and drops what comes back.
    /// </summary>
    public sealed class Bot : IDisposable
    {
        private readonly TcpClient client;

        private readonly NetworkStream stream;

        public Bot()
        {
            this.client = new TcpClient("127.0.0.1", 19187);
            this.client.NoDelay = true;
            this.stream = this.client.GetStream();
            Thread reader = new Thread(() =>
            {
                byte[] buffer = new byte[4096];
                try
                {
                    while (this.stream.Read(buffer, 0, buffer.Length) > 0)
                    {
                    }
                }
                catch (Exception)
                {
                }
            });
            reader.IsBackground = true;
            reader.Start();
        }

        public void send(Message m)
        {
            sbyte[] data = m.getData();
            byte[] frame = new byte[3 + data.Length];
            frame[0] = (byte)m.command;
            frame[1] = (byte)(data.Length >> 8);
            frame[2] = (byte)data.Length;
            Buffer.BlockCopy(data, 0, frame, 3, data.Length);
            this.stream.Write(frame, 0, frame.Length);
        }

        /// <summary>
        /// Logs in and plays the character (LOGIN, then CHAR_LIST with its id).
        /// </summary>
        public void enter(string user, string password, int character)
        {
            Message login = new Message(Cmd_Message.LOGIN);
            login.writer().writeUTF(user);
            login.writer().writeUTF(password);
            this.send(login);
            Message select = new Message(Cmd_Message.CHAR_LIST);
            select.writer().writeInt(character);
            this.send(select);
        }

        /// <summary>
        /// OBJ_MOVE to x, y (pixels).
        /// </summary>
        public void move(int x, int y)
        {
            Message m = new Message(Cmd_Message.SUB_COMMAND_MAP);
            m.writer().writeByte(Cmd_Message.OBJ_MOVE);
            m.writer().writeShort(x);
            m.writer().writeShort(y);
            m.writer().writeByte(0);
            this.send(m);
        }

        /// <summary>
        /// GLOBAL_PVP: a challenge of the player for the stake.
        /// </summary>
        public void challenge(int player, int stake)
        {
            Message m = new Message(Cmd_Message.SUB_COMMAND_GLOBAL);
            m.writer().writeByte(Cmd_Message.GLOBAL_PVP);
            m.writer().writeByte(0);
            m.writer().writeByte(0);
            m.writer().writeInt(player);
            m.writer().writeShort(stake);
            this.send(m);
        }

        public void Dispose()
        {
            this.client.Close();
        }
    }
}
