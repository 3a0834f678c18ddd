// Stands in for the game's server, and is not it: the upgrades. A stone is set in a piece of gear
// (enchant), four stones of a kind make one of the next level, the stones come out of the gear
// again (split), two pieces of the same gear make one better piece (enhance), and worn gear is
// repaired. Each change ends in a bag update, sent before the upgrade's own reply, which makes the
// client's screen read the bag again.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Handlers
    {
        /// <summary>
        /// Potion types (Potion.isPotionStone, isPotionUp_Tile_Stone, isPotionProtect_Stone).
        /// </summary>
        public const int STONE_FIRST = 11;
        public const int STONE_LAST = 14;
        public const int CHARM = 29;
        public const int GUARD = 30;

        /// <summary>
        /// The rate of a stone level-up for each stone, and of an enhance (Tab_lvupStone and
        /// Tab_lvupItem.getTiLeThanhCong), in percent; a charm adds its value.
        /// </summary>
        public const int STONE_RATE = 20;
        public const int ENHANCE_RATE = 50;

        private void registerUpgrade()
        {
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_ENCHANT_STONE, this.enchant);
            this.on(Cmd_Message.UPGRADE, 0, this.upgrade);
        }

        /// <summary>
        /// Opens the split screen (-111 [2]); the NPC's menu calls it.
        /// </summary>
        public void openSplit(Connection c)
        {
            c.send(Replies.upgradeScreen(ReadMessenge.OPENMENU_SPLIT_STONE));
        }

        /// <summary>
        /// Opens the enhance screen (-111 [3]); the NPC's menu calls it.
        /// </summary>
        public void openEnhance(Connection c)
        {
            c.send(Replies.upgradeScreen(ReadMessenge.OPENMENU_LVUP_ITEM));
        }

        /// <summary>
        /// Opens the repair screen (-111 [5]); the NPC's menu calls it.
        /// </summary>
        public void openRepair(Connection c)
        {
            c.send(Replies.upgradeScreen(ReadMessenge.OPENMENU_REPAIR_ITEM));
        }

        /// <summary>
        /// GLOBAL_ENCHANT_STONE: the stone's bag slot and the gear's. The stone must fit the gear
        /// (MainItem.checkVecEnchantStone) and its points the gear's room; the gear takes its
        /// points and attributes and is locked.
        /// </summary>
        private void enchant(Connection c, DataInputStream r)
        {
            short stoneSlot = r.readShort();
            short itemSlot = r.readShort();
            if (!c.inWorld)
            {
                return;
            }
            Character ch = c.character;
            OwnedStack stack = ch.potions.Find(p => p.slot == stoneSlot);
            OwnedItem item = ch.items.Find(i => i.slot == itemSlot);
            PotionData stone = stack == null ? null : this.world.data.potion(stack.template);
            if (stone == null || item == null || !Handlers.fits(stone.type, this.world.data.item(item.template).type))
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "That stone does not go in that."));
                return;
            }
            if (item.enchant + stone.value > item.enchantMax)
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "There is no room for the stone."));
                return;
            }
            Handlers.take(ch, stack, 1);
            item.enchant += stone.value;
            item.stones.Add(stone.id);
            Handlers.addAttributes(item, stone.attributes, 1);
            item.locked = true;
            this.world.save();
            c.send(Replies.inventory(this.world.data, ch));
            c.send(Replies.enchanted());
        }

        /// <summary>
        /// Which gear a stone type goes in: 11 weapons, 12 clothes (1, 4), 13 jewels (6, 7), 14
        /// any.
        /// </summary>
        private static bool fits(int stoneType, int itemType)
        {
            switch (stoneType)
            {
                case 11:
                    return itemType == 3;
                case 12:
                    return itemType == 1 || itemType == 4;
                case 13:
                    return itemType == 6 || itemType == 7;
                case 14:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// UPGRADE: the kind, then what GlobalService.Upgrade writes for it.
        /// </summary>
        private void upgrade(Connection c, DataInputStream r)
        {
            sbyte type = r.readByte();
            if (!c.inWorld)
            {
                return;
            }
            switch (type)
            {
                case ReadMessenge.UPGRADE_STONE:
                    this.levelUpStone(c, Handlers.pairs(r));
                    break;
                case ReadMessenge.SPLIT_STONE:
                    this.split(c, r.readShort(), r.readShort());
                    break;
                case ReadMessenge.UPGRADE_ITEM:
                    this.enhance(c, Handlers.pairs(r));
                    break;
                case ReadMessenge.REPAIR_ITEM:
                    this.repair(c, r.readShort(), r.readShort());
                    break;
                default:
                    Console.WriteLine("GameServer: no upgrade " + type);
                    break;
            }
        }

        /// <summary>
        /// A count, then template and slot pairs.
        /// </summary>
        private static List<(short template, short slot)> pairs(DataInputStream r)
        {
            List<(short, short)> list = new List<(short, short)>();
            int n = r.readByte();
            for (int i = 0; i < n; i++)
            {
                list.Add((r.readShort(), r.readShort()));
            }
            return list;
        }

        /// <summary>
        /// Stones of one kind (each one a pair, so a stack gives as many as it is named), with a
        /// charm and a guard stone or not. The rate is STONE_RATE a stone plus the charm's value;
        /// the cost, in coins, is the misc data's for the stones' level. On success the stones
        /// make one stone of the next level; on failure they are lost, unless a guard stone keeps
        /// them. The charm and the guard stone are spent either way.
        /// </summary>
        private void levelUpStone(Connection c, List<(short template, short slot)> pairs)
        {
            Character ch = c.character;
            GameData d = this.world.data;
            Dictionary<OwnedStack, int> use = this.stacks(ch, pairs);
            PotionData stone = null;
            int stones = 0;
            OwnedStack charm = null;
            OwnedStack guard = null;
            foreach (KeyValuePair<OwnedStack, int> u in use)
            {
                PotionData p = d.potion(u.Key.template);
                if (p.type >= Handlers.STONE_FIRST && p.type <= Handlers.STONE_LAST && (stone == null || stone == p))
                {
                    stone = p;
                    stones += u.Value;
                }
                else if (p.type == Handlers.CHARM && charm == null && u.Value == 1)
                {
                    charm = u.Key;
                }
                else if (p.type == Handlers.GUARD && guard == null && u.Value == 1)
                {
                    guard = u.Key;
                }
                else
                {
                    stone = null;
                    break;
                }
            }
            if (stone == null || stones > 4)
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "Put in up to four stones of one kind."));
                return;
            }
            PotionData next = d.potions.potions.Find(p => p.type == stone.type && p.upgrade == stone.upgrade + 1);
            if (next == null || stone.upgrade >= d.misc.stoneUpgradeCost.Count)
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, stone.name + " goes no higher."));
                return;
            }
            int cost = d.misc.stoneUpgradeCost[stone.upgrade];
            if (ch.coin < cost)
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "A level-up costs " + cost + " coins."));
                return;
            }
            int rate = stones * Handlers.STONE_RATE + (charm == null ? 0 : d.potion(charm.template).value);
            bool success = this.world.random.Next(100) < rate;
            ch.coin -= cost;
            foreach (KeyValuePair<OwnedStack, int> u in use)
            {
                if (u.Key == charm || u.Key == guard || success || guard == null)
                {
                    Handlers.take(ch, u.Key, u.Value);
                }
            }
            if (success)
            {
                Handlers.give(ch, next.id, 1);
            }
            this.world.save();
            c.send(Replies.inventory(d, ch));
            c.send(Replies.stoneLevelUp(success ? next : null));
        }

        /// <summary>
        /// The bag's stacks named by the pairs, with how many of each; empty when a pair names no
        /// stack of its template or more than the stack holds.
        /// </summary>
        private Dictionary<OwnedStack, int> stacks(Character ch, List<(short template, short slot)> pairs)
        {
            Dictionary<OwnedStack, int> use = new Dictionary<OwnedStack, int>();
            foreach ((short template, short slot) in pairs)
            {
                OwnedStack s = ch.potions.Find(p => p.slot == slot && p.template == template);
                if (s == null)
                {
                    return new Dictionary<OwnedStack, int>();
                }
                use[s] = use.GetValueOrDefault(s) + 1;
                if (use[s] > s.count)
                {
                    return new Dictionary<OwnedStack, int>();
                }
            }
            return use;
        }

        /// <summary>
        /// Takes the stones out of a piece of gear for the misc data's split price in gems: they
        /// go back to the bag, and the gear loses their points and attributes.
        /// </summary>
        private void split(Connection c, short template, short slot)
        {
            Character ch = c.character;
            GameData d = this.world.data;
            OwnedItem item = ch.items.Find(i => i.slot == slot && i.template == template);
            if (item == null || item.stones.Count == 0)
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "No stone is set in that."));
                return;
            }
            if (ch.gem < d.misc.splitPrice)
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "A split costs " + d.misc.splitPrice + " gems."));
                return;
            }
            ch.gem -= d.misc.splitPrice;
            List<int> back = new List<int>(item.stones);
            foreach (int s in back)
            {
                Handlers.addAttributes(item, d.potion(s).attributes, -1);
                Handlers.give(ch, s, 1);
            }
            item.stones.Clear();
            item.enchant = 0;
            this.world.save();
            c.send(Replies.inventory(d, ch));
            c.send(Replies.split(d, item, back));
        }

        /// <summary>
        /// Two pieces of the same gear, with a charm and a guard stone or not, for the misc data's
        /// item upgrade cost in coins at the first piece's level. The rate is ENHANCE_RATE plus
        /// the charm's value. On success the first piece goes up a level, each of its attributes
        /// a fifth higher (at least 1), and the second piece is gone; on failure the second piece
        /// is lost, unless a guard stone keeps it. The charm and the guard stone are spent either
        /// way.
        /// </summary>
        private void enhance(Connection c, List<(short template, short slot)> pairs)
        {
            Character ch = c.character;
            GameData d = this.world.data;
            List<OwnedItem> pieces = new List<OwnedItem>();
            List<(short template, short slot)> rest = new List<(short, short)>();
            foreach ((short template, short slot) p in pairs)
            {
                OwnedItem item = ch.items.Find(i => i.slot == p.slot && i.template == p.template);
                if (item != null && !pieces.Contains(item))
                {
                    pieces.Add(item);
                }
                else
                {
                    rest.Add(p);
                }
            }
            Dictionary<OwnedStack, int> use = this.stacks(ch, rest);
            OwnedStack charm = null;
            OwnedStack guard = null;
            bool plain = use.Count == rest.Count;
            foreach (KeyValuePair<OwnedStack, int> u in use)
            {
                int type = d.potion(u.Key.template).type;
                if (type == Handlers.CHARM && charm == null && u.Value == 1)
                {
                    charm = u.Key;
                }
                else if (type == Handlers.GUARD && guard == null && u.Value == 1)
                {
                    guard = u.Key;
                }
                else
                {
                    plain = false;
                }
            }
            if (pieces.Count != 2 || pieces[0].template != pieces[1].template || !plain)
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "Put in two pieces of the same gear."));
                return;
            }
            List<int> costs = d.misc.itemUpgradeCost;
            int cost = costs[Math.Min(pieces[0].plus, costs.Count - 1)];
            if (ch.coin < cost)
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "An enhancement costs " + cost + " coins."));
                return;
            }
            int rate = Handlers.ENHANCE_RATE + (charm == null ? 0 : d.potion(charm.template).value);
            bool success = this.world.random.Next(100) < rate;
            ch.coin -= cost;
            foreach (KeyValuePair<OwnedStack, int> u in use)
            {
                Handlers.take(ch, u.Key, u.Value);
            }
            if (success || guard == null)
            {
                ch.items.Remove(pieces[1]);
            }
            if (success)
            {
                pieces[0].plus++;
                foreach (ValueData v in pieces[0].attributes)
                {
                    v.value += Math.Max(1, v.value / 5);
                }
            }
            this.world.save();
            c.send(Replies.inventory(d, ch));
            c.send(Replies.enhanced(d, success ? pieces[0] : null));
        }

        /// <summary>
        /// Brings worn gear back to full for the misc data's repair price in gems for each point
        /// it lacks (Tab_RepairItem.GetPriceRepair).
        /// </summary>
        private void repair(Connection c, short template, short slot)
        {
            Character ch = c.character;
            GameData d = this.world.data;
            OwnedItem item = ch.items.Find(i => i.slot == slot && i.template == template);
            if (item == null || item.enchantMax >= OwnedItem.FULL)
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "That needs no repair."));
                return;
            }
            int price = (OwnedItem.FULL - item.enchantMax) * d.misc.repairPrice;
            if (ch.gem < price)
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "The repair costs " + price + " gems."));
                return;
            }
            ch.gem -= price;
            item.enchantMax = OwnedItem.FULL;
            this.world.save();
            c.send(Replies.inventory(d, ch));
            c.send(Replies.repaired(d, item));
        }

        /// <summary>
        /// Adds (sign 1) or takes away (-1) attributes; one that comes to 0 goes.
        /// </summary>
        private static void addAttributes(OwnedItem item, List<ValueData> values, int sign)
        {
            foreach (ValueData v in values)
            {
                ValueData own = item.attributes.Find(a => a.id == v.id);
                if (own == null)
                {
                    own = new ValueData { id = v.id };
                    item.attributes.Add(own);
                }
                own.value += sign * v.value;
                if (own.value == 0)
                {
                    item.attributes.Remove(own);
                }
            }
        }

        private static void take(Character ch, OwnedStack s, int count)
        {
            s.count -= count;
            if (s.count <= 0)
            {
                ch.potions.Remove(s);
            }
        }

        /// <summary>
        /// Onto the bag's stack of the template, or a new one.
        /// </summary>
        private static void give(Character ch, int template, int count)
        {
            OwnedStack s = ch.potions.Find(p => p.template == template);
            if (s == null)
            {
                ch.potions.Add(new OwnedStack { slot = World.nextSlot(ch), template = template, count = count });
            }
            else
            {
                s.count += count;
            }
        }
    }
}
