// Stands in for the game's server, and is not it: what the in-game menu's requests do — register a
// "new play" account, the daily login gifts, the flute (saothan), the top-up, the location (GPS) —
// and what the server tells a character of them on entering the world.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// data/menu.json: the daily login gifts (money 0 coins, 1 gems), what a missed day costs in
    /// gems and how many a cycle allows, the top-up packs by product id, the maps the flute offers.
    /// </summary>
    public class MenuFile
    {
        public List<GiftData> gifts;
        public int makeupCost;
        public int maxMakeups;
        public List<PackData> packs;
        public List<int> flute;
        public List<List<ActivityData>> activities;
    }

    /// <summary>
    /// A task of the day's activities (ReadMessenge.createDailyInfo): when, what, whom to ask,
    /// whether in a party, how many times, where (-1 nowhere), and its reward; the monster whose
    /// kills it counts (-1 none).
    /// </summary>
    public class ActivityData
    {
        public string time;
        public string name;
        public string content;
        public string npc;
        public int party;
        public int max;
        public int map;
        public int coin;
        public int gem;
        public int monster = -1;
    }

    public class GiftData
    {
        public int money;
        public int count;
    }

    public class PackData
    {
        public string product;
        public int gems;
    }

    public partial class Handlers
    {
        /// <summary>
        /// NHANQUAHANGNGAY request types (GlobalService.nhanquahangngay) and the matching replies
        /// (ReadMessenge.NHANQUAHANGNGAY_*).
        /// </summary>
        public const sbyte GIFT_LIST = 0;
        public const sbyte GIFT_CLAIMED = 1;
        public const sbyte GIFT_CLAIM = 2;
        public const sbyte GIFT_CLAIM_MISSED = 3;

        private void registerMenu()
        {
            this.on(Cmd_Message.REGISTER, 0, this.register);
            this.on(Cmd_Message.NHANQUAHANGNGAY, 0, this.dailyGift);
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_SAOTHAN, this.saothan);
            this.on(Cmd_Message.GPS, 0, this.gps);
            this.on(Cmd_Message.PURCHASE_MESSAGE, 0, this.purchase);
        }

        /// <summary>
        /// After entering the world: the login gifts, the activity points and tasks, and a request
        /// for the client's location.
        /// </summary>
        private void enterWorldMenu(Connection c)
        {
            c.send(Replies.giftList(this.world.data.menu, c.character, this.giftDay(c.character)));
            c.send(Replies.activityPoints(c.character));
            c.send(Replies.activities(this.world.data.menu, c.character));
            c.send(new Message(Cmd_Message.GPS));
        }

        /// <summary>
        /// A monster killed counts for each of today's tasks (Monday first, as Lang.Date) that
        /// hunts its kind, up to the task's most, and each such kill is an activity point; the
        /// client is told the new count and points.
        /// </summary>
        private void activityKill(Connection c, Monster m)
        {
            Character ch = c.character;
            List<List<ActivityData>> week = this.world.data.menu.activities;
            List<ActivityData> today = week[((int)DateTime.Today.DayOfWeek + 6) % week.Count];
            for (int i = 0; i < today.Count; i++)
            {
                while (ch.activityCounts.Count <= i)
                {
                    ch.activityCounts.Add(0);
                }
                if (today[i].monster == m.template && ch.activityCounts[i] < today[i].max)
                {
                    ch.activityCounts[i]++;
                    ch.activityPoints++;
                    c.send(Replies.activityCount(i, ch.activityCounts[i]));
                    c.send(Replies.activityPoints(ch));
                }
            }
        }

        /// <summary>
        /// REGISTER: a name and password for the "new play" account logged in on this connection,
        /// which becomes an account of its own; answered with them, or with what is wrong.
        /// </summary>
        private void register(Connection c, DataInputStream r)
        {
            string user = r.readUTF();
            string pass = r.readUTF();
            string error = null;
            if (c.account == null || !c.account.temporary)
            {
                error = "Only a new-play account can be registered.";
            }
            else if (user.Length < 4 || pass.Length < 4)
            {
                error = "The user name and the password have 4 letters or more.";
            }
            else if (this.world.account(user) != null)
            {
                error = "The user name " + user + " is taken.";
            }
            if (error != null)
            {
                c.send(Replies.notice(Replies.NOTICE_DIALOG, error));
                return;
            }
            c.account.user = user;
            c.account.password = pass;
            c.account.temporary = false;
            this.world.save();
            c.send(Replies.register(c.account));
            c.send(Replies.notice(Replies.NOTICE_DIALOG, "Registered as " + user + "."));
        }

        /// <summary>
        /// Today's place in the character's gift cycle; a cycle starts on the first day in the
        /// world and again once all its days have passed.
        /// </summary>
        private int giftDay(Character ch)
        {
            int n = this.world.data.menu.gifts.Count;
            int day = (int)(DateTime.Today - ch.giftStart.Date).TotalDays;
            if (ch.giftStart == default(DateTime) || day < 0 || day >= n)
            {
                ch.giftStart = DateTime.Today;
                ch.giftsClaimed.Clear();
                ch.giftMakeups = 0;
                day = 0;
                this.world.save();
            }
            return day;
        }

        /// <summary>
        /// NHANQUAHANGNGAY: 0 the gifts, 2 claim today's, 3 claim the earliest missed day (for
        /// gems, a few times a cycle).
        /// </summary>
        private void dailyGift(Connection c, DataInputStream r)
        {
            sbyte type = r.readByte();
            if (!c.inWorld)
            {
                return;
            }
            Character ch = c.character;
            MenuFile menu = this.world.data.menu;
            int today = this.giftDay(ch);
            if (type == Handlers.GIFT_LIST)
            {
                c.send(Replies.giftList(menu, ch, today));
                return;
            }
            int day;
            if (type == Handlers.GIFT_CLAIM)
            {
                if (ch.giftsClaimed.Contains(today))
                {
                    c.send(Replies.notice(Replies.NOTICE_MESSAGE, "Today's gift is claimed already."));
                    return;
                }
                day = today;
            }
            else if (type == Handlers.GIFT_CLAIM_MISSED)
            {
                day = 0;
                while (day < today && ch.giftsClaimed.Contains(day))
                {
                    day++;
                }
                string error = null;
                if (day >= today)
                {
                    error = "No missed day to claim.";
                }
                else if (ch.giftMakeups >= menu.maxMakeups)
                {
                    error = "No more missed days can be claimed this time.";
                }
                else if (ch.gem < menu.makeupCost)
                {
                    error = "Not enough gems.";
                }
                if (error != null)
                {
                    c.send(Replies.notice(Replies.NOTICE_MESSAGE, error));
                    return;
                }
                ch.gem -= menu.makeupCost;
                ch.giftMakeups++;
            }
            else
            {
                return;
            }
            GiftData gift = menu.gifts[day];
            if (gift.money == 0)
            {
                ch.coin += gift.count;
            }
            else
            {
                ch.gem += gift.count;
            }
            ch.giftsClaimed.Add(day);
            this.world.save();
            c.send(Replies.giftClaimed(menu, ch, today, type == Handlers.GIFT_CLAIM ? -1 : day));
            c.send(Replies.giftList(menu, ch, today));
            c.send(Replies.inventory(this.world.data, ch));
        }

        /// <summary>
        /// GLOBAL_SAOTHAN: the flute; answered with the maps it flies to (the world map opens).
        /// </summary>
        private void saothan(Connection c, DataInputStream r)
        {
            if (c.inWorld)
            {
                c.send(Replies.flightMaps(this.world.data.menu.flute));
            }
        }

        /// <summary>
        /// GPS: the client's longitude and latitude, as texts.
        /// </summary>
        private void gps(Connection c, DataInputStream r)
        {
            string longitude = r.readUTF();
            string latitude = r.readUTF();
            if (c.character != null)
            {
                c.character.longitude = longitude;
                c.character.latitude = latitude;
                this.world.save();
            }
        }

        /// <summary>
        /// PURCHASE_MESSAGE: a paid purchase's product, token and order; the pack's gems are added
        /// once per order.
        /// </summary>
        private void purchase(Connection c, DataInputStream r)
        {
            string product = r.readUTF();
            r.readUTF();
            string order = r.readUTF();
            PackData pack = this.world.data.menu.packs.Find(p => p.product == product);
            if (!c.inWorld || pack == null || this.orders.Contains(order))
            {
                c.send(Replies.purchase("The purchase was not accepted."));
                return;
            }
            this.orders.Add(order);
            c.character.gem += pack.gems;
            this.world.save();
            c.send(Replies.purchase("You got " + pack.gems + " gems."));
            c.send(Replies.inventory(this.world.data, c.character));
        }

        /// <summary>
        /// The purchase orders delivered.
        /// </summary>
        private readonly HashSet<string> orders = new HashSet<string>();
    }
}
