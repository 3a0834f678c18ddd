// Stands in for the game's server, and is not it: the chat and friend replies, laid out as the
// client's readers (ReadMessenge, named at each method) read them.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public static partial class Replies
    {
        /// <summary>
        /// GLOBAL_LIST_FRIEND's kinds (ReadMessenge.LISTPLAYER_FRIEND_SUB_*).
        /// </summary>
        public const sbyte FRIEND_ALL = 21;

        public const sbyte FRIEND_ONE = 22;

        public const sbyte FRIEND_ADD = 23;

        public const sbyte FRIEND_REMOVE = 24;

        /// <summary>
        /// The server's clock in milliseconds, as Templates.clock gives it.
        /// </summary>
        internal static long now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        /// <summary>
        /// ReadMessenge.chat type 0: the speaker's kind (a player), its id and the text, shown as
        /// its bubble.
        /// </summary>
        public static Message mapChat(Character from, string text)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.PLAYER_CHAT);
            DataOutputStream o = m.writer();
            o.writeByte(0);
            o.writeByte(0);
            o.writeInt(from.id);
            o.writeUTF(text);
            return m;
        }

        /// <summary>
        /// ReadMessenge.readChatWorld: the speaker's id and name, the text, the colour of its
        /// rank in a clan (0: none) and the time.
        /// </summary>
        public static Message worldChat(Character from, string text)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.PLAYER_CHAT);
            DataOutputStream o = m.writer();
            o.writeByte(1);
            o.writeInt(from.id);
            o.writeUTF(from.name);
            o.writeUTF(text);
            o.writeByte(0);
            Replies.writeLong(o, Replies.now());
            return m;
        }

        /// <summary>
        /// ReadMessenge.readChatInbox: whose conversation it is (id, name), who wrote the line (the
        /// same player), the text, the rank colour (0) and the time.
        /// </summary>
        public static Message privateChat(Character from, string text)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.PLAYER_CHAT);
            DataOutputStream o = m.writer();
            o.writeByte(3);
            o.writeInt(from.id);
            o.writeUTF(from.name);
            o.writeInt(from.id);
            o.writeUTF(from.name);
            o.writeUTF(text);
            o.writeByte(0);
            Replies.writeLong(o, Replies.now());
            return m;
        }

        /// <summary>
        /// A Java long as the client's readLong reads it (its DataOutputStream writes no long).
        /// </summary>
        internal static void writeLong(DataOutputStream o, long v)
        {
            o.writeInt((int)(v >> 32));
            o.writeInt((int)v);
        }

        /// <summary>
        /// ReadMessenge.listFriend, the whole list (21): each friend as readListFriend reads it.
        /// </summary>
        public static Message friends(World w, Character c)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_LIST_FRIEND);
            DataOutputStream o = m.writer();
            List<Character> list = new List<Character>();
            foreach (int id in c.friends)
            {
                Character f = w.character(id);
                if (f != null)
                {
                    list.Add(f);
                }
            }
            o.writeByte(Replies.FRIEND_ALL);
            o.writeShort(list.Count);
            foreach (Character f in list)
            {
                Replies.friendEntry(o, w, f);
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.listFriend, one friend added or changed (22).
        /// </summary>
        public static Message friend(World w, Character f)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_LIST_FRIEND);
            m.writer().writeByte(Replies.FRIEND_ONE);
            Replies.friendEntry(m.writer(), w, f);
            return m;
        }

        /// <summary>
        /// ReadMessenge.listFriend, one friend gone (24).
        /// </summary>
        public static Message friendRemoved(int id)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_LIST_FRIEND);
            m.writer().writeByte(Replies.FRIEND_REMOVE);
            m.writer().writeInt(id);
            return m;
        }

        /// <summary>
        /// ReadMessenge.readListFriend: id, level, name, online (1) or not (0).
        /// </summary>
        private static void friendEntry(DataOutputStream o, World w, Character f)
        {
            o.writeInt(f.id);
            o.writeShort(f.level);
            o.writeUTF(f.name);
            o.writeByte(w.players.Exists(p => p.character == f) ? 1 : 0);
        }

        /// <summary>
        /// ReadMessenge.otherPlayer_Dialoginfo: id, name, max hp, hp, level, parts, no clan (-1),
        /// then what it wears and its fashion (none), each as readUpdateItemEquip reads it here:
        /// as wornItem, without the expiry, which this reader does not ask for.
        /// </summary>
        public static Message playerInfo(World w, Character c)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_PLAYER_INFO_DIALOG);
            DataOutputStream o = m.writer();
            o.writeInt(c.id);
            o.writeUTF(c.name);
            o.writeInt(w.attributes(c)[World.ATTR_HP]);
            o.writeInt(c.hp);
            o.writeShort(c.level);
            Replies.parts(o, c.parts);
            o.writeShort(-1);
            o.writeByte(c.equipment.Length);
            foreach (OwnedItem item in c.equipment)
            {
                if (item == null)
                {
                    o.writeShort(-1);
                    continue;
                }
                o.writeShort(item.template);
                Replies.itemAttributes(o, item);
                o.writeByte(0);
                o.writeByte(0);
                o.writeByte(0);
                o.writeByte(0);
            }
            o.writeByte(Character.FASHION_SLOTS);
            for (int i = 0; i < Character.FASHION_SLOTS; i++)
            {
                o.writeShort(-1);
            }
            return m;
        }

        /// <summary>
        /// GLOBAL_CHAT_SYSTEM's actions (ReadMessenge.CHATSYSTEM_*), and a message's kind that has
        /// a gift to claim (ChatDetail.TYPE_CHAT_SYSTEM_NHANQUA), which is also the claim request.
        /// </summary>
        public const sbyte SYSTEM_CHAT_ALL = 0;

        public const sbyte SYSTEM_CHAT_REMOVE = 2;

        public const sbyte SYSTEM_CHAT_GIFT = 5;

        /// <summary>
        /// ReadMessenge.chatSytem, the whole list: each message as readChatSystem reads one with a
        /// gift: its kind, id, from the system (-1), text, time, then the gift's money, coin (1)
        /// and gem (0), as the icons it picks for them (13 is the gem's, as in readVecItem).
        /// </summary>
        public static Message systemChats(List<GameData.SystemChatData> chats)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CHAT_SYSTEM);
            DataOutputStream o = m.writer();
            o.writeByte(Replies.SYSTEM_CHAT_ALL);
            o.writeShort(chats.Count);
            foreach (GameData.SystemChatData chat in chats)
            {
                o.writeByte(Replies.SYSTEM_CHAT_GIFT);
                o.writeShort(chat.id);
                o.writeInt(-1);
                o.writeUTF(chat.text);
                Replies.writeLong(o, Replies.now());
                o.writeByte(2);
                o.writeByte(0);
                o.writeShort(0);
                o.writeByte(1);
                o.writeInt(chat.coin);
                o.writeByte(0);
                o.writeShort(0);
                o.writeByte(0);
                o.writeInt(chat.gem);
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.chatSytem: the message of that id is gone.
        /// </summary>
        public static Message systemChatRemoved(int id)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CHAT_SYSTEM);
            m.writer().writeByte(Replies.SYSTEM_CHAT_REMOVE);
            m.writer().writeShort(id);
            return m;
        }

        /// <summary>
        /// ReadMessenge.server_reward: the text, then readVecItem's coin, gem, the third money (0),
        /// no potions and no items.
        /// </summary>
        public static Message reward(string text, int coin, int gem)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_SERVER_REWARD);
            DataOutputStream o = m.writer();
            o.writeUTF(text);
            o.writeInt(coin);
            o.writeShort(gem);
            o.writeShort(0);
            o.writeByte(0);
            o.writeByte(0);
            return m;
        }

        /// <summary>
        /// ReadMessenge.update_Money for the player's own money (0): coin, gem, battle points.
        /// </summary>
        public static Message money(Character c)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_UPDATE_MONEY);
            DataOutputStream o = m.writer();
            o.writeByte(0);
            o.writeInt(c.coin);
            o.writeInt(c.gem);
            o.writeInt(c.pvpPoint);
            return m;
        }
    }
}
