using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// The TCP connection to the game server. Each message travels as its command byte, the payload
/// length (2 bytes, big-endian, unsigned) and the payload. Connecting and reading run on a
/// background thread, which queues every received message and connection event; update() hands
/// them to the handler on the caller's thread.
/// </summary>
public class Session_ME : ISession
{
    private static Session_ME instance;

    private readonly object lockObj = new object();

    private readonly object sendLock = new object();

    private readonly Queue<Action<IMessageHandler>> events = new Queue<Action<IMessageHandler>>();

    private readonly Queue<byte[]> unsent = new Queue<byte[]>();

    private IMessageHandler handler;

    private TcpClient client;

    private NetworkStream stream;

    private bool connected;

    private bool connecting;

    /// <summary>
    /// Counts connect and close calls, so a reader thread whose connection was closed or replaced
    /// reports nothing more.
    /// </summary>
    private int generation;

    public static Session_ME gI()
    {
        if (Session_ME.instance == null)
        {
            Session_ME.instance = new Session_ME();
        }
        return Session_ME.instance;
    }

    public void setHandler(IMessageHandler handler)
    {
        this.handler = handler;
    }

    public bool isConnected()
    {
        lock (this.lockObj)
        {
            return this.connected;
        }
    }

    /// <summary>
    /// Starts connecting on a background thread; onConnectOK or onConnectionFail follows through
    /// update(). Does nothing while a connection is open or being opened.
    /// </summary>
    public void connect(string host, int port)
    {
        int gen;
        lock (this.lockObj)
        {
            if (this.connected || this.connecting)
            {
                return;
            }
            this.connecting = true;
            gen = ++this.generation;
        }
        Thread thread = new Thread(() => this.run(host, port, gen));
        thread.IsBackground = true;
        thread.Name = "Session_ME reader";
        thread.Start();
    }

    /// <summary>
    /// Writes the message at once; one sent while connecting waits and goes out first once the
    /// socket opens. A message sent while neither is dropped. A failed write closes the socket,
    /// and the reader then reports onDisconnected.
    /// </summary>
    public void sendMessage(Message m)
    {
        sbyte[] data = m.getData();
        if (data.Length > 65535)
        {
            mSystem.printlnErr("Session_ME: payload of " + data.Length + " bytes is too long, cmd " + m.command);
            return;
        }
        byte[] frame = new byte[3 + data.Length];
        frame[0] = (byte)m.command;
        frame[1] = (byte)(data.Length >> 8);
        frame[2] = (byte)data.Length;
        Buffer.BlockCopy(data, 0, frame, 3, data.Length);
        TcpClient c;
        NetworkStream s;
        lock (this.lockObj)
        {
            if (!this.connected)
            {
                if (this.connecting)
                {
                    this.unsent.Enqueue(frame);
                }
                return;
            }
            c = this.client;
            s = this.stream;
        }
        lock (this.sendLock)
        {
            Session_ME.write(c, s, frame);
        }
    }

    /// <summary>
    /// Writes one frame; a failed write closes the socket, and the reader then reports
    /// onDisconnected.
    /// </summary>
    private static void write(TcpClient c, NetworkStream s, byte[] frame)
    {
        try
        {
            s.Write(frame, 0, frame.Length);
        }
        catch (Exception e)
        {
            mSystem.printlnErr("Session_ME: send failed: " + e.Message);
            c.Close();
        }
    }

    /// <summary>
    /// Closes the connection without reporting onDisconnected, and drops every event not yet
    /// handed on and every message not yet sent.
    /// </summary>
    public void close()
    {
        lock (this.lockObj)
        {
            this.generation++;
            this.connected = false;
            this.connecting = false;
            if (this.client != null)
            {
                this.client.Close();
            }
            this.client = null;
            this.stream = null;
            this.events.Clear();
            this.unsent.Clear();
        }
    }

    /// <summary>
    /// Hands every queued message and connection event to the handler, in arrival order. Events
    /// wait in the queue while no handler is set.
    /// </summary>
    public void update()
    {
        IMessageHandler h = this.handler;
        if (h == null)
        {
            return;
        }
        Action<IMessageHandler>[] pending;
        lock (this.lockObj)
        {
            pending = this.events.ToArray();
            this.events.Clear();
        }
        foreach (Action<IMessageHandler> e in pending)
        {
            try
            {
                e(h);
            }
            catch (Exception ex)
            {
                mSystem.printlnErr("Session_ME: handler failed: " + ex);
            }
        }
    }

    /// <summary>
    /// Queues a message that comes from this device rather than the server (the billing's answer
    /// to a purchase), to be handled as the server's are, on the next update.
    /// </summary>
    public void post(Message msg)
    {
        lock (this.lockObj)
        {
            this.events.Enqueue(x => x.onMessage(msg));
        }
    }

    /// <summary>
    /// The background thread: connects, then reads frames until the connection ends.
    /// </summary>
    private void run(string host, int port, int gen)
    {
        TcpClient c = new TcpClient();
        try
        {
            c.NoDelay = true;
            c.Connect(host, port);
        }
        catch (Exception e)
        {
            c.Close();
            mSystem.printlnErr("Session_ME: connect to " + host + ":" + port + " failed: " + e.Message);
            lock (this.lockObj)
            {
                if (gen == this.generation)
                {
                    this.connecting = false;
                    this.unsent.Clear();
                    this.events.Enqueue(x => x.onConnectionFail());
                }
            }
            return;
        }
        NetworkStream s = c.GetStream();
        lock (this.lockObj)
        {
            if (gen != this.generation)
            {
                c.Close();
                return;
            }
            this.client = c;
            this.stream = s;
            this.connected = true;
            this.connecting = false;
            this.events.Enqueue(x => x.onConnectOK());
            // What was sent while connecting goes out here, under the lock, so that nothing sent
            // later can pass it.
            foreach (byte[] frame in this.unsent)
            {
                Session_ME.write(c, s, frame);
            }
            this.unsent.Clear();
        }
        byte[] head = new byte[3];
        try
        {
            while (true)
            {
                s.ReadExactly(head, 0, 3);
                int length = (head[1] << 8) | head[2];
                byte[] body = new byte[length];
                s.ReadExactly(body, 0, length);
                sbyte[] data = new sbyte[length];
                Buffer.BlockCopy(body, 0, data, 0, length);
                Message msg = new Message((sbyte)head[0], data);
                lock (this.lockObj)
                {
                    if (gen != this.generation)
                    {
                        break;
                    }
                    this.events.Enqueue(x => x.onMessage(msg));
                }
            }
        }
        catch (Exception)
        {
            // The peer ended the connection, or close() did; the lines below tell which.
        }
        c.Close();
        lock (this.lockObj)
        {
            if (gen == this.generation)
            {
                this.connected = false;
                this.client = null;
                this.stream = null;
                this.events.Enqueue(x => x.onDisconnected());
            }
        }
    }
}
