using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using java.io;

namespace Tests
{
    /// <summary>
    /// A second player beside the program: a plain client on its own connection that frames
    /// messages as Session_ME does (command, 2-byte length, payload) with the project's Message, and
    /// keeps what the server sends it.
    /// </summary>
    public sealed class RawClient : IDisposable
    {
        private readonly TcpClient tcp;

        private readonly NetworkStream stream;

        private readonly List<Message> received = new List<Message>();

        public RawClient()
        {
            this.tcp = new TcpClient("127.0.0.1", Server.DEFAULT_PORT);
            this.stream = this.tcp.GetStream();
            Thread reader = new Thread(this.read);
            reader.IsBackground = true;
            reader.Start();
        }

        /// <summary>
        /// Logs in and plays the character, then waits (a bounded while) until the server has it
        /// in the world.
        /// </summary>
        public void enterWorld(Server server, string user, string password, int characterId)
        {
            Message login = new Message(Cmd_Message.LOGIN);
            login.writer().writeUTF(user);
            login.writer().writeUTF(password);
            this.send(login);
            Message select = new Message(Cmd_Message.CHAR_LIST);
            select.writer().writeInt(characterId);
            this.send(select);
            for (int i = 0; i < 100; i++)
            {
                lock (server.world)
                {
                    if (server.world.players.Exists(c => c.character != null && c.character.id == characterId))
                    {
                        return;
                    }
                }
                Thread.Sleep(20);
            }
            throw new InvalidOperationException(user + " did not enter the world");
        }

        /// <summary>
        /// PLAYER_CHAT as GlobalService.player_chat writes it.
        /// </summary>
        public void chat(string text, sbyte type, string to)
        {
            Message m = new Message(Cmd_Message.SUB_COMMAND_MAP);
            m.writer().writeByte(Cmd_Message.PLAYER_CHAT);
            m.writer().writeUTF(text);
            m.writer().writeByte(type);
            if (to != null)
            {
                m.writer().writeUTF(to);
            }
            this.send(m);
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

        public void send(Message m)
        {
            byte[] frame = Connection.frame(m);
            this.stream.Write(frame, 0, frame.Length);
        }

        /// <summary>
        /// The first message received so far, or within about a second, of the command and
        /// sub-command for which accept holds, its reader past the sub-command; null if none came.
        /// Messages looked at are used up.
        /// </summary>
        public DataInputStream waitFor(sbyte command, sbyte sub, Func<DataInputStream, bool> accept)
        {
            for (int i = 0; i < 50; i++)
            {
                lock (this.received)
                {
                    while (this.received.Count > 0)
                    {
                        Message m = this.received[0];
                        this.received.RemoveAt(0);
                        if (m.command == command && m.reader().readByte() == sub && accept(m.reader()))
                        {
                            return m.reader();
                        }
                    }
                }
                Thread.Sleep(20);
            }
            return null;
        }

        private void read()
        {
            try
            {
                while (true)
                {
                    Message m = Connection.readFrame(this.stream);
                    lock (this.received)
                    {
                        this.received.Add(m);
                    }
                }
            }
            catch (Exception)
            {
                // Closed.
            }
        }

        public void Dispose()
        {
            this.tcp.Close();
        }
    }
}
