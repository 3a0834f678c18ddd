// Stands in for the game's server, and is not it: the replies of the map's events, each laid out
// as the client's reader of it reads (ReadMessenge, named at each method).
using System.Collections.Generic;

namespace GameServer
{
    public static partial class Replies
    {
        /// <summary>
        /// ReadMessenge.captcha 0 (setImgCaptcha): the question, a picture with a band of each
        /// right picture's colour, then the four pictures, each as its length and PNG bytes.
        /// </summary>
        public static Message captcha(MapEventsFile.CaptchaData d, CaptchaState s)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CAPTCHA);
            DataOutputStream o = m.writer();
            o.writeByte(ReadMessenge.MONCAPTCHA_ADD);
            Replies.png(o, Png.bands(d.size, s.answer.ConvertAll(i => System.Convert.ToInt32(d.colors[i], 16))));
            foreach (string color in d.colors)
            {
                Replies.png(o, Png.blank(d.size, d.size, System.Convert.ToInt32(color, 16)));
            }
            return m;
        }

        private static void png(DataOutputStream o, byte[] png)
        {
            o.writeShort(png.Length);
            foreach (byte b in png)
            {
                o.writeByte((sbyte)b);
            }
        }

        /// <summary>
        /// ReadMessenge.captcha 1: the captcha monster strikes the player for the hp given.
        /// </summary>
        public static Message captchaStrike(int damage)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CAPTCHA);
            m.writer().writeByte(ReadMessenge.MONCAPTCHA_UPDATE);
            m.writer().writeInt(damage);
            return m;
        }

        /// <summary>
        /// ReadMessenge.captcha 2: the captcha monster leaves.
        /// </summary>
        public static Message captchaEnd()
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CAPTCHA);
            m.writer().writeByte(ReadMessenge.MONCAPTCHA_REMOVE);
            return m;
        }

        /// <summary>
        /// ReadMessenge.luckyJar 0: how many jars, and where (the x and y that it names idPl and
        /// timeShacking go to Player.addLuckyJar as the jars' place).
        /// </summary>
        public static Message luckyJarStart(int jars, int x, int y)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.LUCKYJAR);
            m.writer().writeByte(ReadMessenge.LUCKYJAR_START);
            m.writer().writeByte(jars);
            m.writer().writeInt(x);
            m.writer().writeInt(y);
            return m;
        }

        /// <summary>
        /// ReadMessenge.luckyJar 1: the jars are taken away.
        /// </summary>
        public static Message luckyJarCancel()
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.LUCKYJAR);
            m.writer().writeByte(ReadMessenge.LUCKYJAR_CANCEL);
            return m;
        }

        /// <summary>
        /// ReadMessenge.luckyJar 2: the jar broken, its drops (readItem_Drop without the object
        /// that dropped it: kind, template or the amount of coins and the money kind 0), each
        /// followed by the kind and id of whom it flies to.
        /// </summary>
        public static Message luckyJarBroken(int jar, List<MapEventsFile.PrizeDrop> drops, int to)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.LUCKYJAR);
            DataOutputStream o = m.writer();
            o.writeByte(ReadMessenge.LUCKYJAR_SPLITTING);
            o.writeByte(jar);
            o.writeByte(drops.Count);
            foreach (MapEventsFile.PrizeDrop d in drops)
            {
                o.writeByte(d.kind);
                if (d.kind == 0)
                {
                    o.writeShort(d.count);
                    o.writeByte(0);
                }
                else
                {
                    o.writeShort(d.template);
                }
                o.writeInt(to);
                o.writeByte(Replies.OBJ_PLAYER);
            }
            return m;
        }
    }
}
