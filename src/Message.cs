/// <summary>
/// One network message: a command code and its payload. An outgoing message is built through
/// writer(); a received one is read through reader().
/// </summary>
public class Message
{
    public sbyte command;

    private java.io.ByteArrayOutputStream os;

    private java.io.DataOutputStream dos;

    private java.io.DataInputStream dis;

    /// <summary>
    /// An outgoing message with an empty payload.
    /// </summary>
    public Message(sbyte command)
    {
        this.command = command;
        this.os = new java.io.ByteArrayOutputStream();
        this.dos = new java.io.DataOutputStream(this.os);
    }

    /// <summary>
    /// A received message over its payload bytes.
    /// </summary>
    public Message(sbyte command, sbyte[] data)
    {
        this.command = command;
        this.dis = new java.io.DataInputStream(new java.io.ByteArrayInputStream(data));
    }

    /// <summary>
    /// The payload reader of a received message (null for an outgoing one). Every call returns
    /// the same stream, so reads continue where the last one stopped.
    /// </summary>
    public java.io.DataInputStream reader()
    {
        return this.dis;
    }

    /// <summary>
    /// The payload writer of an outgoing message (null for a received one or after cleanup).
    /// </summary>
    public java.io.DataOutputStream writer()
    {
        return this.dos;
    }

    /// <summary>
    /// The payload written so far.
    /// </summary>
    public sbyte[] getData()
    {
        return this.os.toByteArray();
    }

    /// <summary>
    /// Closes and drops the streams once the message has been sent or read.
    /// </summary>
    public void cleanup()
    {
        if (this.dos != null)
        {
            this.dos.close();
            this.dos = null;
        }
        if (this.dis != null)
        {
            this.dis.close();
            this.dis = null;
        }
        this.os = null;
    }
}
