// Stands in for the game's server, and is not it: the map's events. Every so many monsters killed
// the captcha monster comes (-2 sub 14) with four pictures, of which the ones its question shows
// are right: it takes the player's picks, leaves once all the right ones are given and strikes at
// a wrong one; until then the player's blows are held back. The jar keeper sets out jars (-3 sub
// 35) to break for gems, each of which drops its prize into the bag.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// mapevents.json: the rules of the captcha and of the jars.
    /// </summary>
    public class MapEventsFile
    {
        public CaptchaData captcha;
        public LuckyJarData luckyJar;

        public class CaptchaData
        {
            /// <summary>
            /// Monsters killed that bring the captcha.
            /// </summary>
            public int kills;
            /// <summary>
            /// How many of the pictures are right.
            /// </summary>
            public int answers;
            /// <summary>
            /// The four pictures' colours (0xRRGGBB), and their size in pixels.
            /// </summary>
            public List<string> colors = new List<string>();
            public int size;
            /// <summary>
            /// The hp a wrong pick costs; it never takes the last one.
            /// </summary>
            public int damage;
        }

        public class LuckyJarData
        {
            /// <summary>
            /// The jar keeper's NPC template (the client's LuckyJar.IDTEM_NPC_LUCKYJAR).
            /// </summary>
            public int npc;
            public int jars;
            /// <summary>
            /// What breaking a jar costs.
            /// </summary>
            public int gems;
            public List<PrizeData> prizes = new List<PrizeData>();
        }

        /// <summary>
        /// What a jar may hold, with its chance among the others; a prize of several drops breaks
        /// all the jars.
        /// </summary>
        public class PrizeData
        {
            public int weight;
            public List<PrizeDrop> drops = new List<PrizeDrop>();
        }

        /// <summary>
        /// Coins (kind 0, count the amount), a potion (1) or an item (2), as Drop's kinds.
        /// </summary>
        public class PrizeDrop
        {
            public int kind;
            public int template;
            public int count;
        }
    }

    /// <summary>
    /// A captcha waiting for its answer: the right pictures (0..3), and those of them given.
    /// </summary>
    public class CaptchaState
    {
        public List<int> answer = new List<int>();
        public List<int> given = new List<int>();
    }

    /// <summary>
    /// A jar game: how many jars, and those broken in this round.
    /// </summary>
    public class LuckyJarState
    {
        public int jars;
        public List<int> broken = new List<int>();
    }

    public partial class Handlers
    {
        /// <summary>
        /// The jar keeper's menu (-2 sub 20 menuType) and its entry.
        /// </summary>
        public const int MENU_LUCKYJAR = 40;

        public const int LUCKYJAR_BREAK = 0;

        private MapEventsFile events
        {
            get { return this.world.data.events; }
        }

        private void registerMapEvent()
        {
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CAPTCHA, this.captchaPick);
            this.on(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.LUCKYJAR, this.luckyJar);
            // Kills are counted round the map's attack handler (registered before this).
            Handler attack = this.table[(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.ATTACK)];
            this.on(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.ATTACK, (c, r) =>
            {
                if (!c.inWorld)
                {
                    attack(c, r);
                    return;
                }
                Character ch = c.character;
                if (ch.captcha != null)
                {
                    // A blow while the captcha waits: the client has not got it (it holds blows
                    // back while it shows one), so it comes again.
                    c.send(Replies.captcha(this.events.captcha, ch.captcha));
                    return;
                }
                List<Monster> alive = this.world.maps[ch.map].monsters.FindAll(m => m.respawnAt == 0);
                attack(c, r);
                ch.kills += alive.FindAll(m => m.respawnAt != 0).Count;
                if (ch.kills >= this.events.captcha.kills)
                {
                    this.startCaptcha(c);
                }
            });
        }

        /// <summary>
        /// The captcha, with its right pictures drawn at random.
        /// </summary>
        private void startCaptcha(Connection c)
        {
            MapEventsFile.CaptchaData d = this.events.captcha;
            Character ch = c.character;
            ch.kills = 0;
            ch.captcha = new CaptchaState();
            List<int> choices = new List<int>();
            for (int i = 0; i < d.colors.Count; i++)
            {
                choices.Add(i);
            }
            for (int i = 0; i < d.answers; i++)
            {
                int k = this.world.random.Next(choices.Count);
                ch.captcha.answer.Add(choices[k]);
                choices.RemoveAt(k);
            }
            ch.captcha.answer.Sort();
            this.world.save();
            c.send(Replies.captcha(d, ch.captcha));
        }

        /// <summary>
        /// -2 sub 14 [picture]: a picture the captcha monster took. A right one not yet given
        /// counts, and with all of them the monster leaves; any other makes it strike, and the
        /// answer starts again.
        /// </summary>
        private void captchaPick(Connection c, DataInputStream r)
        {
            sbyte pick = r.readByte();
            if (!c.inWorld || c.character.captcha == null)
            {
                return;
            }
            Character ch = c.character;
            CaptchaState s = ch.captcha;
            if (s.answer.Contains(pick) && !s.given.Contains(pick))
            {
                s.given.Add(pick);
                if (s.given.Count == s.answer.Count)
                {
                    ch.captcha = null;
                    c.send(Replies.captchaEnd());
                }
                this.world.save();
                return;
            }
            s.given.Clear();
            int damage = Math.Max(0, Math.Min(this.events.captcha.damage, ch.hp - 1));
            ch.hp -= damage;
            this.world.save();
            c.send(Replies.captchaStrike(damage));
        }

        /// <summary>
        /// Talking to the jar keeper opens its own menu; false for any other NPC.
        /// </summary>
        private bool luckyJarMenu(Connection c, NpcData npc)
        {
            if (npc.template != this.events.luckyJar.npc)
            {
                return false;
            }
            c.send(Replies.npcMenu(npc.id, MENU_LUCKYJAR, npc.talk, new List<(string, int)> { ("Break jars", LUCKYJAR_BREAK) }));
            return true;
        }

        /// <summary>
        /// The jar keeper's menu: the jars are set out over the player, for one with the gems of a
        /// jar.
        /// </summary>
        private void openLuckyJar(Connection c, int index)
        {
            MapEventsFile.LuckyJarData d = this.events.luckyJar;
            Character ch = c.character;
            if (index != LUCKYJAR_BREAK)
            {
                return;
            }
            if (ch.gem < d.gems)
            {
                c.send(Replies.notice(Replies.NOTICE_DIALOG, "A jar costs " + d.gems + " gems."));
                return;
            }
            ch.luckyJar = new LuckyJarState { jars = d.jars };
            c.send(Replies.luckyJarStart(d.jars, ch.x, ch.y));
        }

        /// <summary>
        /// -3 sub 35 [2, jar]: a jar struck. It costs the gems of a jar and breaks with its prize,
        /// which goes into the bag; once all are broken the round starts again, as the client
        /// sets the jars out again. The quit button (a jar past the last) or a cancel (1) ends
        /// the game.
        /// </summary>
        private void luckyJar(Connection c, DataInputStream r)
        {
            sbyte type = r.readByte();
            if (!c.inWorld || c.character.luckyJar == null)
            {
                return;
            }
            Character ch = c.character;
            LuckyJarState jar = ch.luckyJar;
            sbyte index = type == ReadMessenge.LUCKYJAR_SPLITTING ? r.readByte() : (sbyte)-1;
            if (index < 0 || index >= jar.jars)
            {
                ch.luckyJar = null;
                return;
            }
            if (jar.broken.Contains(index))
            {
                return;
            }
            MapEventsFile.LuckyJarData d = this.events.luckyJar;
            MapEventsFile.PrizeData prize = this.drawPrize(d);
            string refused = ch.gem < d.gems ? "A jar costs " + d.gems + " gems." : !this.roomFor(ch, prize.drops) ? "The bag is full." : null;
            if (refused != null)
            {
                ch.luckyJar = null;
                c.send(Replies.luckyJarCancel());
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, refused));
                return;
            }
            ch.gem -= d.gems;
            foreach (MapEventsFile.PrizeDrop p in prize.drops)
            {
                this.give(ch, p);
            }
            jar.broken.Add(index);
            if (prize.drops.Count > 1 || jar.broken.Count >= jar.jars)
            {
                jar.broken.Clear();
            }
            this.world.save();
            c.send(Replies.luckyJarBroken(index, prize.drops, ch.id));
            c.send(Replies.inventory(this.world.data, ch));
        }

        private MapEventsFile.PrizeData drawPrize(MapEventsFile.LuckyJarData d)
        {
            int total = 0;
            d.prizes.ForEach(p => total += p.weight);
            int n = this.world.random.Next(total);
            foreach (MapEventsFile.PrizeData p in d.prizes)
            {
                n -= p.weight;
                if (n < 0)
                {
                    return p;
                }
            }
            return d.prizes[d.prizes.Count - 1];
        }

        /// <summary>
        /// Whether the bag has a slot for each drop that needs one (coins and potions the bag
        /// already stacks need none).
        /// </summary>
        private bool roomFor(Character ch, List<MapEventsFile.PrizeDrop> drops)
        {
            int needed = drops.FindAll(p => p.kind == 2 || (p.kind == 1 && !ch.potions.Exists(s => s.template == p.template))).Count;
            return ch.potions.Count + ch.items.Count + ch.questItems.Count + needed <= ch.maxInventory;
        }

        private void give(Character ch, MapEventsFile.PrizeDrop p)
        {
            if (p.kind == 0)
            {
                ch.coin += p.count;
            }
            else if (p.kind == 1)
            {
                OwnedStack stack = ch.potions.Find(s => s.template == p.template);
                if (stack == null)
                {
                    stack = new OwnedStack { slot = World.nextSlot(ch), template = p.template };
                    ch.potions.Add(stack);
                }
                stack.count += p.count;
            }
            else if (p.kind == 2)
            {
                ch.items.Add(this.world.newItem(p.template, World.nextSlot(ch)));
            }
        }
    }
}
