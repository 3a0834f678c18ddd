// Stands in for the game's server, and is not it: the clan's replies (GLOBAL_CLAN, by the clan
// sub-command), laid out as ReadMessenge.clan_request and ReadMessenge.Clan read them.
using System.Collections.Generic;

namespace GameServer
{
    public static partial class Replies
    {
        public const sbyte CLAN_INVITE = 0;
        public const sbyte CLAN_ACCEPT = 1;
        public const sbyte CLAN_REFUSE = 2;
        public const sbyte CLAN_OF = 3;
        public const sbyte CLAN_LEAVE = 10;
        public const sbyte CLAN_RANK = 14;
        public const sbyte CLAN_DATA = 15;
        public const sbyte CLAN_MEMBERS = 16;
        public const sbyte CLAN_CHAT = 17;
        public const sbyte CLAN_CHAT_ALL = 18;
        public const sbyte CLAN_CHAT_LINE = 19;
        public const sbyte CLAN_ASK_DATA = 20;
        public const sbyte CLAN_SLOGAN = 21;
        public const sbyte CLAN_DONATE = 22;
        public const sbyte CLAN_DEDICATION = 23;
        public const sbyte CLAN_HISTORY_ALL = 24;
        public const sbyte CLAN_HISTORY_LINE = 25;
        public const sbyte CLAN_ASK_JOIN = 26;
        public const sbyte CLAN_HISTORY_REMOVE = 27;
        public const sbyte CLAN_MONEY = 32;

        /// <summary>
        /// ChatDetail.TYPE_TEXT and TYPE_CLAN_XIN_VAO: the kinds of history line.
        /// </summary>
        private const sbyte HISTORY_TEXT = 1;
        private const sbyte HISTORY_JOIN_REQUEST = 2;

        private static Message clan(sbyte type)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CLAN);
            m.writer().writeByte(type);
            return m;
        }

        /// <summary>
        /// SUB_CLAN_REQUEST: the invite popup; its id comes back with the answer (here the clan's).
        /// </summary>
        public static Message clanInvite(Clan k, string info)
        {
            Message m = Replies.clan(Replies.CLAN_INVITE);
            m.writer().writeShort(k.id);
            m.writer().writeUTF(info);
            return m;
        }

        /// <summary>
        /// CLAN_CREATE_DATA: the character's clan (its tag over the character): the clan's id,
        /// the character, the clan's name and short name, the rank, the colour of the name.
        /// </summary>
        public static Message clanOf(Clan k, Character c, int rank)
        {
            Message m = Replies.clan(Replies.CLAN_OF);
            DataOutputStream o = m.writer();
            o.writeShort(k.id);
            o.writeInt(c.id);
            o.writeUTF(k.name);
            o.writeUTF(k.shortName);
            o.writeByte(rank);
            o.writeByte(k.color);
            return m;
        }

        /// <summary>
        /// SUB_CLAN_REMOVE: the character is in no clan now.
        /// </summary>
        public static Message clanLeft(int characterId)
        {
            Message m = Replies.clan(Replies.CLAN_LEAVE);
            m.writer().writeInt(characterId);
            return m;
        }

        /// <summary>
        /// CLAN_UPDATE_CHUC_VU: a member's new rank; -1 takes the member off the list.
        /// </summary>
        public static Message clanRank(int characterId, int rank)
        {
            Message m = Replies.clan(Replies.CLAN_RANK);
            m.writer().writeInt(characterId);
            m.writer().writeByte(rank);
            return m;
        }

        /// <summary>
        /// CLAN_UPDATE_DATA, which hands its fields to MainClan.setData: slogan, level, xp, the xp
        /// of the next level, members, most members, standing.
        /// </summary>
        public static Message clanData(Clan k)
        {
            Message m = Replies.clan(Replies.CLAN_DATA);
            DataOutputStream o = m.writer();
            o.writeUTF(k.slogan);
            o.writeShort(k.level);
            o.writeInt(k.xp);
            o.writeInt(k.level * 1000);
            o.writeShort(k.members.Count);
            o.writeShort(k.maxMembers);
            o.writeInt(1);
            return m;
        }

        public static Message clanSlogan(Clan k)
        {
            Message m = Replies.clan(Replies.CLAN_SLOGAN);
            m.writer().writeUTF(k.slogan);
            return m;
        }

        /// <summary>
        /// CLAN_UPDATE_LIST_MEM (readMemInCLan): id, name, level, rank, dedication now and in all,
        /// then head, body, legs, bag, face, hair.
        /// </summary>
        public static Message clanMembers(Clan k, List<Character> members)
        {
            Message m = Replies.clan(Replies.CLAN_MEMBERS);
            DataOutputStream o = m.writer();
            o.writeByte(members.Count);
            for (int i = 0; i < members.Count; i++)
            {
                Character c = members[i];
                ClanMember cm = k.members[i];
                o.writeInt(c.id);
                o.writeUTF(c.name);
                o.writeShort(c.level);
                o.writeByte(cm.rank);
                o.writeInt(cm.points);
                o.writeInt(cm.allPoints);
                Replies.clanParts(o, c.parts);
            }
            return m;
        }

        private static void clanParts(DataOutputStream o, PartsData p)
        {
            o.writeShort(p.head);
            o.writeShort(p.body);
            o.writeShort(p.leg);
            o.writeShort(p.bag);
            o.writeShort(p.face);
            o.writeShort(p.hair);
        }

        /// <summary>
        /// CLAN_UPDATE_DEDICATIONPOINT: a member's dedication, now and in all.
        /// </summary>
        public static Message clanDedication(ClanMember cm)
        {
            Message m = Replies.clan(Replies.CLAN_DEDICATION);
            m.writer().writeInt(cm.id);
            m.writer().writeInt(cm.points);
            m.writer().writeInt(cm.allPoints);
            return m;
        }

        /// <summary>
        /// CLAN_CHAT_UPDATE_ALL or CLAN_CHAT_UPDATE (readChatInCLan): writer's id, name, text, rank,
        /// time. names[i] and ranks[i] belong to lines[i].
        /// </summary>
        public static Message clanChat(sbyte type, List<ClanLine> lines, List<string> names, List<int> ranks)
        {
            Message m = Replies.clan(type);
            DataOutputStream o = m.writer();
            o.writeShort(lines.Count);
            for (int i = 0; i < lines.Count; i++)
            {
                o.writeInt(lines[i].from);
                o.writeUTF(names[i]);
                o.writeUTF(lines[i].text);
                o.writeByte(ranks[i]);
                Replies.writeLong(o, lines[i].time);
            }
            return m;
        }

        /// <summary>
        /// CLAN_UPDATE_HISTORY_ALL or CLAN_UPDATE_HISTORY (readClanHistory): kind, id, writer (-1
        /// the system, with no name), text, time; a join request then the one asking and its
        /// looks. names[i] and askers[i] belong to lines[i].
        /// </summary>
        public static Message clanHistory(sbyte type, List<ClanLine> lines, List<string> names, List<Character> askers)
        {
            Message m = Replies.clan(type);
            DataOutputStream o = m.writer();
            o.writeShort(lines.Count);
            for (int i = 0; i < lines.Count; i++)
            {
                ClanLine l = lines[i];
                o.writeByte(l.asker >= 0 ? Replies.HISTORY_JOIN_REQUEST : Replies.HISTORY_TEXT);
                o.writeShort(l.id);
                o.writeInt(l.from);
                if (l.from != -1)
                {
                    o.writeUTF(names[i]);
                }
                o.writeUTF(l.text);
                Replies.writeLong(o, l.time);
                if (l.asker >= 0)
                {
                    o.writeInt(l.asker);
                    Replies.clanParts(o, askers[i].parts);
                }
            }
            return m;
        }

        public static Message clanHistoryRemoved(ClanLine l)
        {
            Message m = Replies.clan(Replies.CLAN_HISTORY_REMOVE);
            m.writer().writeShort(l.id);
            return m;
        }

        /// <summary>
        /// CLAN_UPDATE_MONEY: the clan's coin and gem.
        /// </summary>
        public static Message clanMoney(Clan k)
        {
            Message m = Replies.clan(Replies.CLAN_MONEY);
            m.writer().writeInt(k.coin);
            m.writer().writeInt(k.gem);
            return m;
        }

        /// <summary>
        /// GLOBAL_UPDATE_MONEY (update_Money) for the player: coin, gem, battle points.
        /// </summary>
        public static Message clanDonorMoney(Character c)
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
