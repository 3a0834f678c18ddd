/*
 * Tests the platform layer against real counterparts: Session_ME talks to a loopback TcpListener,
 * the Java-style data streams are checked byte by byte, and Rms is pointed at a temporary folder
 * through GAME_DATA_DIR. In the session test, the listener side reads the client's frame, then
 * writes its own frame back. The test calls pump so that update hands the reply to the Recorder.
 * Byte arrays move between the two sides through toBytes and toSbytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using java.io;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The platform layer: the socket session, the Java data streams and the record store.
    /// </summary>
    public class PlatformTests
    {
        /// <summary>
        /// Records what Session_ME hands over.
        /// </summary>
        private sealed class Recorder : IMessageHandler
        {
            /// <summary>
            /// Filled by onMessage, in the order the session hands messages over; the session test
            /// expects exactly one.
            /// </summary>
            public readonly List<Message> messages = new List<Message>();

            /// <summary>
            /// Set by onConnectOK; pump polls this flag and connectFail to learn how the connect
            /// ended.
            /// </summary>
            public bool connectOK;

            public bool connectFail;

            public void onMessage(Message msg)
            {
                this.messages.Add(msg);
            }

            public void onConnectOK()
            {
                this.connectOK = true;
            }

            public void onConnectionFail()
            {
                this.connectFail = true;
            }

            public void onDisconnected()
            {
            }
        }

        /// <summary>
        /// BlockCopy copies the bits as they are, so -2 becomes 0xFE and -128 becomes 0x80, the
        /// two's-complement byte the wire carries.
        /// </summary>
        private static byte[] toBytes(sbyte[] data)
        {
            byte[] b = new byte[data.Length];
            Buffer.BlockCopy(data, 0, b, 0, data.Length);
            return b;
        }

        private static sbyte[] toSbytes(byte[] data)
        {
            sbyte[] b = new sbyte[data.Length];
            Buffer.BlockCopy(data, 0, b, 0, data.Length);
            return b;
        }

        /// <summary>
        /// Calls update until done holds, for at most about 30 seconds.
        /// </summary>
        private static void pump(Session_ME session, Func<bool> done)
        {
            // 3000 rounds of 10 ms each give the 30-second bound; update runs on the test's
            // thread, so the handler's fields are read there without a lock.
            for (int i = 0; i < 3000 && !done(); i++)
            {
                session.update();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void SessionSendsFramedMessageAndHandsRepliesToHandlerOnUpdate()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            // A backlog of 0 lets the filler connection below occupy the queue.
            listener.Start(0);
            Session_ME session = Session_ME.gI();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                // A connection not yet taken fills the listener's queue, so the session's connect
                // waits until it is taken.
                using TcpClient filler = new TcpClient();
                filler.Connect(IPAddress.Loopback, port);
                Recorder handler = new Recorder();
                session.setHandler(handler);
                session.connect("127.0.0.1", port);
                // Sent while the socket opens: it goes out once it is open.
                Message m = new Message((sbyte)-3);
                m.writer().writeByte(7);
                m.writer().writeShort(-2);
                m.writer().writeInt(123456789);
                m.writer().writeUTF("Xin chào");
                m.writer().writeBoolean(true);
                session.sendMessage(m);
                // Taking and closing the filler frees the queue, so the session's pending connect
                // can now reach the listener.
                listener.AcceptTcpClient().Close();
                // Polls for up to about 30 seconds for the session's connection to arrive.
                for (int i = 0; i < 3000 && !listener.Pending(); i++)
                {
                    Thread.Sleep(10);
                }
                Assert.True(listener.Pending());
                using TcpClient peer = listener.AcceptTcpClient();
                NetworkStream ns = peer.GetStream();
                ns.ReadTimeout = 30000;
                // The connect result only reaches the handler through update, so it is pumped
                // after the socket is accepted.
                PlatformTests.pump(session, () => handler.connectOK || handler.connectFail);
                Assert.True(handler.connectOK);
                Assert.True(session.isConnected());

                byte[] head = new byte[3];
                ns.ReadExactly(head, 0, 3);
                // The first header byte is the command: -3 as an unsigned byte is 0xFD.
                Assert.Equal(0xFD, head[0]);
                // The next two header bytes are the body length, high byte first.
                int length = (head[1] << 8) | head[2];
                // 1 byte, 2 for the short, 4 for the int, a 2-byte length plus 9 UTF-8 bytes for
                // the string ("à" takes two), and 1 for the boolean: 17 in all.
                Assert.Equal(1 + 2 + 4 + (2 + 9) + 1, length);
                byte[] payload = new byte[length];
                ns.ReadExactly(payload, 0, length);
                DataInputStream dis = new DataInputStream(new ByteArrayInputStream(PlatformTests.toSbytes(payload)));
                Assert.Equal(7, dis.readByte());
                Assert.Equal(-2, dis.readShort());
                Assert.Equal(123456789, dis.readInt());
                Assert.Equal("Xin chào", dis.readUTF());
                Assert.True(dis.readBoolean());
                // The body holds nothing beyond the written fields, so the length in the header is
                // exact.
                Assert.Equal(0, dis.available());

                ByteArrayOutputStream bos = new ByteArrayOutputStream();
                DataOutputStream dos = new DataOutputStream(bos);
                dos.writeUTF("Chào bạn");
                dos.writeInt(-5);
                byte[] body = PlatformTests.toBytes(bos.toByteArray());
                byte[] frame = new byte[3 + body.Length];
                // The reply uses the same frame layout: a command byte, a two-byte big-endian
                // length, then the body.
                frame[0] = 12;
                frame[1] = (byte)(body.Length >> 8);
                frame[2] = (byte)body.Length;
                Buffer.BlockCopy(body, 0, frame, 3, body.Length);
                ns.Write(frame, 0, frame.Length);

                // The reply reaches the handler only during update, so it is pumped until it
                // arrives.
                PlatformTests.pump(session, () => handler.messages.Count > 0);
                Message reply = Assert.Single(handler.messages);
                Assert.Equal(12, reply.command);
                Assert.Equal("Chào bạn", reply.reader().readUTF());
                Assert.Equal(-5, reply.reader().readInt());
                Assert.Equal(0, reply.reader().available());
            }
            finally
            {
                // Session_ME.gI() returns a shared session, so it is closed even when an assertion
                // fails, before other tests use it.
                session.close();
                listener.Stop();
            }
        }

        [Fact]
        public void DataStreamsUseJavaByteLayoutAndRoundTrip()
        {
            ByteArrayOutputStream layout = new ByteArrayOutputStream();
            DataOutputStream lo = new DataOutputStream(layout);
            // writeUTF puts a two-byte big-endian length before the string's bytes, so "A" is
            // written as 00 01 41.
            lo.writeUTF("A");
            // Java's modified UTF-8 writes the null character as two bytes, so this string has a
            // length of 4.
            lo.writeUTF("\0é");
            lo.writeShort(0x1234);
            lo.writeInt(0x01020304);
            Assert.Equal(
                new byte[] { 0x00, 0x01, 0x41, 0x00, 0x04, 0xC0, 0x80, 0xC3, 0xA9, 0x12, 0x34, 0x01, 0x02, 0x03, 0x04 },
                PlatformTests.toBytes(layout.toByteArray()));

            string vietnamese = "Tiếng Việt: Sơn Tinh, Thủy Tinh, Mỵ Nương";
            ByteArrayOutputStream bos = new ByteArrayOutputStream();
            DataOutputStream dos = new DataOutputStream(bos);
            dos.writeUTF(vietnamese);
            dos.writeByte(-128);
            // Only the low 8 bits are written, so reading the byte unsigned gives 255.
            dos.writeByte(0xFF);
            dos.writeShort(-12345);
            dos.writeInt(int.MinValue);
            dos.writeBoolean(false);
            dos.close();
            DataInputStream dis = new DataInputStream(new ByteArrayInputStream(bos.toByteArray()));
            Assert.Equal(vietnamese, dis.readUTF());
            Assert.Equal(-128, dis.readByte());
            Assert.Equal(255, dis.readUnsignedByte());
            Assert.Equal(-12345, dis.readShort());
            Assert.Equal(int.MinValue, dis.readInt());
            Assert.False(dis.readBoolean());
            Assert.Equal(0, dis.available());
            // Reading past the end throws instead of returning a value.
            Assert.Throws<EndOfStreamException>(() => dis.readByte());

            // Big-endian 0x80 followed by six zero bytes and then 0x01 is the lowest long plus
            // one.
            sbyte[] raw = { -128, 0, 0, 0, 0, 0, 0, 1 };
            Assert.Equal(long.MinValue + 1, new DataInputStream(new ByteArrayInputStream(raw)).readLong());
        }

        [Fact]
        public void RmsRecordIsWrittenToDiskAndReadBackByAFreshLoad()
        {
            string dir = Path.Combine(Path.GetTempPath(), "platform-tests-" + Guid.NewGuid().ToString("N"));
            string old = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            // Rms stores its records under this folder, so each run gets a fresh, empty directory.
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
            try
            {
                // A record that was never saved loads as null.
                Assert.Null(Rms.loadRMS("MAIN_user_pass"));
                sbyte[] record = { 1, -2, 3, 127, -128 };
                Rms.saveRMS("MAIN_user_pass", record);

                // The record is saved as exactly one file somewhere under the folder; its name and
                // depth are left open.
                string file = Assert.Single(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
                // The file holds the signed bytes as their raw two's-complement bits.
                Assert.Equal(new byte[] { 1, 0xFE, 3, 0x7F, 0x80 }, System.IO.File.ReadAllBytes(file));
                Assert.Equal(record, Rms.loadRMS("MAIN_user_pass"));

                Rms.delAllRMS();
                Assert.Null(Rms.loadRMS("MAIN_user_pass"));
            }
            finally
            {
                // The earlier value, or null if there was none, is put back so that later tests
                // see the same environment as before.
                Environment.SetEnvironmentVariable("GAME_DATA_DIR", old);
                Directory.Delete(dir, true);
            }
        }
    }
}
