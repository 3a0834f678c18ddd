// Stands in for the game's server, and is not it: the replies of the in-game menu's requests, each
// laid out as the client's reader of it reads (ReadMessenge, named at each method).
using System.Collections.Generic;

namespace GameServer
{
    public static partial class Replies
    {
        /// <summary>
        /// ReadMessenge.registerMess: the account's new name and password.
        /// </summary>
        public static Message register(Account a)
        {
            Message m = new Message(Cmd_Message.REGISTER);
            m.writer().writeUTF(a.user);
            m.writer().writeUTF(a.password);
            return m;
        }

        /// <summary>
        /// The head of every NHANQUAHANGNGAY reply: its type, whether today's gift is claimed, and
        /// the days counted so far (those before today, and today once claimed).
        /// </summary>
        private static Message giftHead(sbyte type, Character c, int today)
        {
            bool claimedToday = c.giftsClaimed.Contains(today);
            Message m = new Message(Cmd_Message.NHANQUAHANGNGAY);
            m.writer().writeByte(type);
            m.writer().writeByte(claimedToday ? 1 : 0);
            m.writer().writeByte(today + (claimedToday ? 1 : 0));
            return m;
        }

        /// <summary>
        /// ReadMessenge.nhanquahangngay, type 0: each day's gift (money: kind and amount) with 0
        /// when claimed, then the missed days that may still be claimed and how many a cycle allows.
        /// </summary>
        public static Message giftList(MenuFile menu, Character c, int today)
        {
            Message m = Replies.giftHead(Handlers.GIFT_LIST, c, today);
            DataOutputStream o = m.writer();
            o.writeByte(menu.gifts.Count);
            for (int i = 0; i < menu.gifts.Count; i++)
            {
                o.writeByte(0);
                o.writeShort(0);
                o.writeByte(menu.gifts[i].money);
                o.writeInt(menu.gifts[i].count);
                o.writeByte(c.giftsClaimed.Contains(i) ? 0 : 1);
            }
            o.writeByte(menu.maxMakeups - c.giftMakeups);
            o.writeByte(menu.maxMakeups);
            return m;
        }

        /// <summary>
        /// ReadMessenge.nhanquahangngay after a claim: type 1 for today's, type 3 for a missed day
        /// (its index, then the claims left and the most a cycle allows).
        /// </summary>
        public static Message giftClaimed(MenuFile menu, Character c, int today, int missedDay)
        {
            if (missedDay < 0)
            {
                return Replies.giftHead(Handlers.GIFT_CLAIMED, c, today);
            }
            Message m = Replies.giftHead(Handlers.GIFT_CLAIM_MISSED, c, today);
            m.writer().writeByte(missedDay);
            m.writer().writeByte(menu.maxMakeups - c.giftMakeups);
            m.writer().writeByte(menu.maxMakeups);
            return m;
        }

        /// <summary>
        /// ReadMessenge.mainCharInfo_update, MAINCHAR_HOAT_DONG_POINT: the activity points.
        /// </summary>
        public static Message activityPoints(Character c)
        {
            Message m = new Message(Cmd_Message.ME_UPDATE_INFO);
            m.writer().writeByte(4);
            m.writer().writeShort(c.activityPoints);
            return m;
        }

        /// <summary>
        /// ReadMessenge.mainCharInfo_update, MAINCHAR_DAILY_COUNT (udpCountDailyInfo): the task's
        /// index in the day and how many times the character has done it.
        /// </summary>
        public static Message activityCount(int task, int count)
        {
            Message m = new Message(Cmd_Message.ME_UPDATE_INFO);
            m.writer().writeByte(ReadMessenge.MAINCHAR_DAILY_COUNT);
            m.writer().writeByte(task);
            m.writer().writeByte(count);
            return m;
        }

        /// <summary>
        /// ReadMessenge.mainCharInfo_update, MAINCHAR_DAILY_INFO (createDailyInfo): the tasks of
        /// each day of the week, with how many times the character has done each, and rewards
        /// (coins, gems, silver, then no potions and no items).
        /// </summary>
        public static Message activities(MenuFile menu, Character c)
        {
            Message m = new Message(Cmd_Message.ME_UPDATE_INFO);
            DataOutputStream o = m.writer();
            o.writeByte(ReadMessenge.MAINCHAR_DAILY_INFO);
            o.writeByte(menu.activities.Count);
            foreach (List<ActivityData> day in menu.activities)
            {
                o.writeByte(day.Count);
                for (int i = 0; i < day.Count; i++)
                {
                    ActivityData a = day[i];
                    o.writeUTF(a.time);
                    o.writeUTF(a.name);
                    o.writeUTF(a.content);
                    o.writeUTF(a.npc);
                    o.writeByte(a.party);
                    o.writeByte(i < c.activityCounts.Count ? c.activityCounts[i] : 0);
                    o.writeByte(a.max);
                    o.writeByte(a.map);
                    o.writeInt(a.coin);
                    o.writeShort(a.gem);
                    o.writeShort(0);
                    o.writeByte(0);
                    o.writeByte(0);
                }
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.listmap_xaphu: the maps one may fly to, then the server's index.
        /// </summary>
        public static Message flightMaps(List<int> maps)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_LIST_MAP);
            m.writer().writeByte(maps.Count);
            foreach (int id in maps)
            {
                m.writer().writeShort(id);
            }
            m.writer().writeByte(0);
            return m;
        }

        /// <summary>
        /// ReadMessenge.inapp (GameMidlet.handleMessage): a text for the player.
        /// </summary>
        public static Message purchase(string text)
        {
            Message m = new Message(Cmd_Message.PURCHASE_MESSAGE);
            m.writer().writeUTF(text);
            return m;
        }
    }
}
