// Stands in for the game's server, and is not it: chat (map, world, private) and friends, answered
// from the players in the world and the characters' friend lists.
using System;

namespace GameServer
{
    public partial class Handlers
    {
        /// <summary>
        /// PLAYER_CHAT's kinds as GlobalService.player_chat writes them.
        /// </summary>
        public const sbyte CHAT_MAP = 0;

        public const sbyte CHAT_WORLD = 1;

        public const sbyte CHAT_PRIVATE = 3;

        private void registerChat()
        {
            this.on(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.PLAYER_CHAT, this.chat);
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_LIST_FRIEND, this.friends);
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_PLAYER_INFO_DIALOG, this.playerInfo);
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CHAT_SYSTEM, this.systemChat);
        }

        /// <summary>
        /// GLOBAL_CHAT_SYSTEM: claiming (5) the gift of the message of that id. The gift goes to the
        /// character's money, with the reward popup; the message leaves its system chat.
        /// </summary>
        private void systemChat(Connection c, DataInputStream r)
        {
            sbyte action = r.readByte();
            if (action != Replies.SYSTEM_CHAT_GIFT || !c.inWorld)
            {
                return;
            }
            short id = r.readShort();
            Character me = c.character;
            GameData.SystemChatData chat = this.world.data.chat.system.Find(x => x.id == id);
            if (chat == null || me.claimedSystemChats.Contains(id))
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "Already claimed."));
                return;
            }
            me.claimedSystemChats.Add(id);
            me.coin += chat.coin;
            me.gem += chat.gem;
            this.world.save();
            c.send(Replies.money(me));
            c.send(Replies.reward("Gift received!", chat.coin, chat.gem));
            c.send(Replies.systemChatRemoved(id));
        }

        /// <summary>
        /// GLOBAL_PLAYER_INFO_DIALOG: the id of the character to show; answered with what it is and
        /// wears.
        /// </summary>
        private void playerInfo(Connection c, DataInputStream r)
        {
            Character other = this.world.character(r.readInt());
            if (other == null)
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "No such player."));
                return;
            }
            c.send(Replies.playerInfo(this.world, other));
        }

        /// <summary>
        /// PLAYER_CHAT: the text, its kind, and for a private chat the name of whom it is for. Map
        /// chat goes to everyone on the speaker's map (the speaker too, as its bubble), world chat
        /// to everyone in the world for a gem (refused without one), a private line to the one
        /// player named (the writer's client keeps its own line).
        /// </summary>
        private void chat(Connection c, DataInputStream r)
        {
            string text = r.readUTF();
            sbyte type = r.readByte();
            if (!c.inWorld || text.Trim().Length == 0)
            {
                return;
            }
            Character me = c.character;
            if (type == Handlers.CHAT_MAP)
            {
                foreach (Connection p in this.world.players.FindAll(p => p.character.map == me.map))
                {
                    p.send(Replies.mapChat(me, text));
                }
            }
            else if (type == Handlers.CHAT_WORLD)
            {
                if (me.gem < 1)
                {
                    c.send(Replies.notice(Replies.NOTICE_MESSAGE, "World chat costs 1 gem."));
                    return;
                }
                me.gem--;
                this.world.save();
                c.send(Replies.money(me));
                foreach (Connection p in this.world.players)
                {
                    p.send(Replies.worldChat(me, text));
                }
            }
            else if (type == Handlers.CHAT_PRIVATE)
            {
                string to = r.readUTF();
                Connection p = this.world.players.Find(x => string.Equals(x.character.name, to, StringComparison.OrdinalIgnoreCase));
                if (p == null)
                {
                    c.send(Replies.notice(Replies.NOTICE_MESSAGE, to + " is not online."));
                    return;
                }
                p.send(Replies.privateChat(me, text));
            }
        }

        /// <summary>
        /// GLOBAL_LIST_FRIEND: add (23) or remove (24) the character of that id; each is answered
        /// with the change. Any other action sends the whole list.
        /// </summary>
        private void friends(Connection c, DataInputStream r)
        {
            sbyte action = r.readByte();
            if (!c.inWorld)
            {
                return;
            }
            Character me = c.character;
            if (action == Replies.FRIEND_ADD)
            {
                this.addFriend(c, this.world.character(r.readInt()));
            }
            else if (action == Replies.FRIEND_REMOVE)
            {
                int id = r.readInt();
                if (me.friends.Remove(id))
                {
                    this.world.save();
                }
                c.send(Replies.friendRemoved(id));
            }
            else
            {
                c.send(Replies.friends(this.world, me));
            }
        }

        /// <summary>
        /// The other character becomes a friend of the connection's; answered with the change.
        /// </summary>
        private void addFriend(Connection c, Character other)
        {
            Character me = c.character;
            if (other == null || other == me)
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "No such player."));
                return;
            }
            if (!me.friends.Contains(other.id))
            {
                me.friends.Add(other.id);
                this.world.save();
            }
            c.send(Replies.friend(this.world, other));
            c.send(Replies.notice(Replies.NOTICE_MESSAGE, other.name + " is now your friend."));
        }

        /// <summary>
        /// What a character entering the world is told of its chat: its friends and the system
        /// messages whose gift it has not claimed.
        /// </summary>
        private void enterWorldChat(Connection c)
        {
            c.send(Replies.friends(this.world, c.character));
            c.send(Replies.systemChats(this.world.data.chat.system.FindAll(x => !c.character.claimedSystemChats.Contains(x.id))));
        }
    }
}
