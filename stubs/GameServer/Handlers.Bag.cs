// Stands in for the game's server, and is not it: the bag, the equipment, the NPC's shop, selling,
// the chest, learning skills and the stall (chat-sell). Every change of the bag is answered with
// the whole bag (-2 sub 2), which also closes the client's waiting dialog, or with a notice.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Handlers
    {
        /// <summary>
        /// The server's item kinds in requests (MainItem.setServerType).
        /// </summary>
        public const sbyte KIND_POTION = 1;

        public const sbyte KIND_ITEM = 2;

        public const sbyte KIND_QUEST_ITEM = 3;

        private void registerBag()
        {
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_PLAYER_INVENTORY, this.bag);
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_OPEN_SHOP, this.buy);
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_SELL_ITEM, this.sell);
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_PLAYER_CHEST, this.chest);
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_UPGRADE_SKILL, this.learnSkill);
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CHATSELL, this.stall);
        }

        /// <summary>
        /// The level from which a player may keep a stall (GameCanvas.LV_CHATSELL).
        /// </summary>
        public const int STALL_LEVEL = 10;

        /// <summary>
        /// GLOBAL_CHATSELL (ReadMessenge.CHATSELL_*): 7 lists an item (slot, price), 9 potions
        /// (slot, count, price), 3 takes one back (kind, slot), 4 starts selling with an advert,
        /// 5 stops, 2 opens a player's stall, 1 buys from it (player, kind, slot), 6 collects the
        /// coins of the sales, 8 asks for them.
        /// </summary>
        private void stall(Connection c, DataInputStream r)
        {
            sbyte type = r.readByte();
            if (!c.inWorld)
            {
                return;
            }
            Character ch = c.character;
            string error = null;
            switch (type)
            {
                case 8:
                    c.send(Replies.stallMoney(ch));
                    return;
                case 7:
                case 9:
                {
                    short slot = r.readShort();
                    int count = type == 9 ? r.readShort() : 1;
                    int price = r.readInt();
                    StallEntry e = new StallEntry { price = price };
                    OwnedStack p = type == 9 ? ch.potions.Find(x => x.slot == slot) : null;
                    OwnedItem item = type == 7 ? ch.items.Find(x => x.slot == slot) : null;
                    if (ch.level < Handlers.STALL_LEVEL || ch.stallAdvert != null)
                    {
                        error = "You can't list goods now.";
                    }
                    else if (price < 100 || (p == null && item == null) || (p != null && (count <= 0 || count > p.count)))
                    {
                        error = "That can't be listed so.";
                    }
                    else if (p != null)
                    {
                        e.potion = new OwnedStack { slot = Handlers.nextStallSlot(ch), template = p.template, count = count };
                        if ((p.count -= count) <= 0)
                        {
                            ch.potions.Remove(p);
                        }
                    }
                    else
                    {
                        ch.items.Remove(item);
                        item.slot = Handlers.nextStallSlot(ch);
                        e.item = item;
                    }
                    if (error == null)
                    {
                        ch.stall.Add(e);
                        c.send(Replies.stall(this.world.data, ch, true));
                    }
                    break;
                }
                case 3:
                {
                    sbyte kind = r.readByte();
                    short slot = r.readShort();
                    StallEntry e = ch.stall.Find(x => x.potion != null ? kind == Handlers.KIND_POTION && x.potion.slot == slot : kind == Handlers.KIND_ITEM && x.item.slot == slot);
                    if (e == null || ch.stallAdvert != null || this.bagFull(ch))
                    {
                        error = "That can't be taken back now.";
                        break;
                    }
                    ch.stall.Remove(e);
                    this.intoBag(ch, e);
                    c.send(Replies.stall(this.world.data, ch, true));
                    break;
                }
                case 4:
                case 5:
                    ch.stallAdvert = type == 4 ? r.readUTF() : null;
                    if (type == 4 && ch.stall.Count == 0)
                    {
                        ch.stallAdvert = null;
                        error = "List something first.";
                        break;
                    }
                    foreach (Connection p in this.world.players.FindAll(x => x.character.map == ch.map))
                    {
                        p.send(Replies.stallOpen(ch));
                    }
                    this.world.save();
                    c.send(Replies.notice(Replies.NOTICE_MESSAGE, type == 4 ? "Your stall is open." : "Your stall is closed."));
                    return;
                case 2:
                {
                    int sellerId = r.readInt();
                    Connection seller = this.world.players.Find(x => x.character.id == sellerId);
                    if (seller == null || seller.character.stallAdvert == null)
                    {
                        error = "That stall is closed.";
                        break;
                    }
                    c.send(Replies.stall(this.world.data, seller.character, false));
                    c.send(Replies.stallShow(seller.character));
                    return;
                }
                case 1:
                {
                    int sellerId = r.readInt();
                    Connection seller = this.world.players.Find(x => x.character.id == sellerId);
                    sbyte kind = r.readByte();
                    short slot = r.readShort();
                    Character s = seller?.character;
                    StallEntry e = s?.stall.Find(x => x.potion != null ? kind == Handlers.KIND_POTION && x.potion.slot == slot : kind == Handlers.KIND_ITEM && x.item.slot == slot);
                    if (e == null || s.stallAdvert == null || s == ch)
                    {
                        error = "That is no longer for sale.";
                    }
                    else if (e.price > ch.coin)
                    {
                        error = "You don't have enough coins.";
                    }
                    else if (this.bagFull(ch))
                    {
                        error = "Your bag is full.";
                    }
                    else
                    {
                        ch.coin -= e.price;
                        s.stallCoin += e.price;
                        s.stall.Remove(e);
                        this.intoBag(ch, e);
                        c.send(Replies.stall(this.world.data, s, false));
                        seller.send(Replies.stall(this.world.data, s, true));
                    }
                    break;
                }
                case 6:
                    ch.coin += ch.stallCoin;
                    ch.stallCoin = 0;
                    c.send(Replies.stallMoney(ch));
                    break;
                default:
                    error = "Unknown stall request.";
                    break;
            }
            this.answerBag(c, error);
        }

        private void intoBag(Character ch, StallEntry e)
        {
            if (e.item != null)
            {
                e.item.slot = World.nextSlot(ch);
                ch.items.Add(e.item);
                return;
            }
            OwnedStack same = ch.potions.Find(x => x.template == e.potion.template);
            if (same != null)
            {
                same.count += e.potion.count;
            }
            else
            {
                e.potion.slot = World.nextSlot(ch);
                ch.potions.Add(e.potion);
            }
        }

        private static int nextStallSlot(Character c)
        {
            int slot = 0;
            while (c.stall.Exists(x => (x.potion != null ? x.potion.slot : x.item.slot) == slot))
            {
                slot++;
            }
            return slot;
        }

        /// <summary>
        /// GLOBAL_UPGRADE_SKILL: active (0) or passive (1), and a template of the skill. One point
        /// learns the skill's first level, or raises a known skill to its next, from the level the
        /// next one requires; answered with the skills (-2 sub 1), or a notice.
        /// </summary>
        private void learnSkill(Connection c, DataInputStream r)
        {
            sbyte type = r.readByte();
            short template = r.readShort();
            if (!c.inWorld)
            {
                return;
            }
            Character ch = c.character;
            bool active = type == 0;
            List<int> known = active ? ch.skills : ch.passives;
            SkillData s = (active ? this.world.data.skills.active : this.world.data.skills.passive).Find(x => x.levels.Exists(l => l.template == template));
            int now = s == null ? -1 : s.levels.FindIndex(l => known.Contains(l.template));
            SkillLevelData next = s != null && now + 1 < s.levels.Count ? s.levels[now + 1] : null;
            string error = null;
            if (s == null || (active && s.@class != ch.classId))
            {
                error = "You can't learn that skill.";
            }
            else if (next == null)
            {
                error = "The skill is at its highest level.";
            }
            else if ((active ? ch.activeSkillPoints : ch.passiveSkillPoints) <= 0)
            {
                error = "You have no skill points left.";
            }
            else if (next.levelRequire > ch.level)
            {
                error = "You need level " + next.levelRequire + ".";
            }
            if (error != null)
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, error));
                return;
            }
            if (now >= 0)
            {
                known[known.IndexOf(s.levels[now].template)] = next.template;
            }
            else
            {
                known.Add(next.template);
            }
            if (active)
            {
                ch.activeSkillPoints--;
            }
            else
            {
                ch.passiveSkillPoints--;
            }
            this.world.save();
            c.send(Replies.skills(ch));
            c.send(Replies.attributes(this.world, ch));
        }

        /// <summary>
        /// Opens the shop for the player, as the NPC's menu does when its shop is picked.
        /// </summary>
        public void openShop(Connection c, int shopId)
        {
            lock (this.world)
            {
                ShopData shop = this.world.data.shops.shops.Find(x => x.id == shopId);
                if (shop != null && c.inWorld)
                {
                    c.send(Replies.shop(this.world.data, shop));
                }
            }
        }

        /// <summary>
        /// Opens the chest for the player, as the NPC's menu does when the chest is picked.
        /// </summary>
        public void openChest(Connection c)
        {
            lock (this.world)
            {
                if (c.inWorld)
                {
                    c.send(Replies.chest(this.world.data, c.character));
                }
            }
        }

        /// <summary>
        /// The clan's fund as the kind of money of a purchase (RequestPopup's cmdOk_buyCloak_quybang).
        /// </summary>
        public const sbyte MONEY_CLAN = 12;

        private bool bagFull(Character ch)
        {
            return ch.potions.Count + ch.items.Count + ch.questItems.Count >= ch.maxInventory;
        }

        /// <summary>
        /// GLOBAL_OPEN_SHOP: shop, template, then the count for potions or the kind of money for a
        /// cloak; the price comes off the coins, or off the clan's fund (MONEY_CLAN), refused
        /// without a clan.
        /// </summary>
        private void buy(Connection c, DataInputStream r)
        {
            short shopId = r.readShort();
            short template = r.readShort();
            ShopData shop = this.world.data.shops.shops.Find(x => x.id == shopId);
            WareData ware = shop == null ? null : shop.wares.Find(x => x.template == template);
            if (!c.inWorld || ware == null)
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "That is not for sale here."));
                return;
            }
            Character ch = c.character;
            bool potion = shop.type == ShopData.POTIONS;
            int count = potion ? r.readInt() : 1;
            OwnedStack stack = potion ? ch.potions.Find(x => x.template == template) : null;
            bool fund = !potion && r.available() > 0 && r.readByte() == Handlers.MONEY_CLAN;
            Clan k = fund ? this.clanOf(ch.id) : null;
            string error = null;
            if (fund && k == null)
            {
                error = "You are in no clan.";
            }
            else if (count <= 0 || (long)ware.coin * count > (k != null ? k.coin : ch.coin))
            {
                error = "You don't have enough coins.";
            }
            else if (stack == null && this.bagFull(ch))
            {
                error = "Your bag is full.";
            }
            else
            {
                if (k != null)
                {
                    k.coin -= ware.coin;
                    this.clanTell(k, Replies.clanMoney(k));
                }
                else
                {
                    ch.coin -= ware.coin * count;
                }
                if (stack != null)
                {
                    stack.count += count;
                }
                else if (potion)
                {
                    ch.potions.Add(new OwnedStack { slot = World.nextSlot(ch), template = template, count = count });
                }
                else
                {
                    ch.items.Add(this.world.newItem(template, World.nextSlot(ch)));
                }
            }
            this.answerBag(c, error);
        }

        /// <summary>
        /// GLOBAL_SELL_ITEM: bag, step (0 asks the price, 1 sells), kind, slot, then the count
        /// (with the asking of potions and with every sale). The asking is answered with the
        /// confirmation; the sale adds the shop's price to the coins.
        /// </summary>
        private void sell(Connection c, DataInputStream r)
        {
            sbyte bag = r.readByte();
            sbyte step = r.readByte();
            sbyte kind = r.readByte();
            short slot = r.readShort();
            int count = step == 1 || kind == Handlers.KIND_POTION ? r.readInt() : 1;
            if (!c.inWorld)
            {
                return;
            }
            Character ch = c.character;
            OwnedStack p = kind == Handlers.KIND_POTION ? ch.potions.Find(x => x.slot == slot) : null;
            OwnedItem item = kind == Handlers.KIND_ITEM ? ch.items.Find(x => x.slot == slot) : null;
            if (p == null && item == null)
            {
                this.answerBag(c, "Nothing there to sell.");
                return;
            }
            count = p == null ? 1 : Math.Clamp(count, 1, p.count);
            int price = p != null ? this.world.data.potion(p.template).sell * count : this.world.data.item(item.template).sell;
            if (step == 0)
            {
                string name = p != null ? count + " " + this.world.data.potion(p.template).name : this.world.data.item(item.template).name;
                c.send(Replies.sellQuestion(bag, kind, slot, count, "Sell " + name + " for " + price + " coins?"));
                return;
            }
            ch.coin += price;
            if (item != null)
            {
                ch.items.Remove(item);
            }
            else if ((p.count -= count) <= 0)
            {
                ch.potions.Remove(p);
            }
            this.answerBag(c, null);
        }

        /// <summary>
        /// GLOBAL_PLAYER_CHEST: 0 stores the bag's potions or item of the slot in the chest, 1
        /// takes the chest's back into the bag; potions join a stack of their kind.
        /// </summary>
        private void chest(Connection c, DataInputStream r)
        {
            sbyte action = r.readByte();
            sbyte kind = r.readByte();
            short slot = r.readShort();
            if (!c.inWorld)
            {
                return;
            }
            Character ch = c.character;
            bool store = action == 0;
            List<OwnedStack> fromP = store ? ch.potions : ch.chestPotions;
            List<OwnedStack> toP = store ? ch.chestPotions : ch.potions;
            List<OwnedItem> fromI = store ? ch.items : ch.chestItems;
            List<OwnedItem> toI = store ? ch.chestItems : ch.items;
            OwnedStack p = kind == Handlers.KIND_POTION ? fromP.Find(x => x.slot == slot) : null;
            OwnedItem item = kind == Handlers.KIND_ITEM ? fromI.Find(x => x.slot == slot) : null;
            int room = store ? ch.maxChest - ch.chestPotions.Count - ch.chestItems.Count : ch.maxInventory - ch.potions.Count - ch.items.Count - ch.questItems.Count;
            OwnedStack same = p == null ? null : toP.Find(x => x.template == p.template);
            if (p == null && item == null)
            {
                this.answerBag(c, "Nothing there.");
                return;
            }
            if (same == null && room <= 0)
            {
                this.answerBag(c, store ? "The chest is full." : "Your bag is full.");
                return;
            }
            if (p != null)
            {
                fromP.Remove(p);
                if (same != null)
                {
                    same.count += p.count;
                }
                else
                {
                    p.slot = store ? Handlers.nextChestSlot(ch) : World.nextSlot(ch);
                    toP.Add(p);
                }
            }
            else
            {
                fromI.Remove(item);
                item.slot = store ? Handlers.nextChestSlot(ch) : World.nextSlot(ch);
                toI.Add(item);
            }
            this.answerBag(c, null);
            c.send(Replies.chest(this.world.data, ch));
        }

        private static int nextChestSlot(Character c)
        {
            int slot = 0;
            while (c.chestPotions.Exists(x => x.slot == slot) || c.chestItems.Exists(x => x.slot == slot))
            {
                slot++;
            }
            return slot;
        }

        /// <summary>
        /// GLOBAL_PLAYER_INVENTORY: [2, kind, slot] drops; [3, 0, kind, slot] uses (a potion is
        /// drunk, an item is worn); [3, 1, slot] takes off equipment; [3, 2, slot] takes off a
        /// fashion piece.
        /// </summary>
        private void bag(Connection c, DataInputStream r)
        {
            if (!c.inWorld)
            {
                return;
            }
            Character ch = c.character;
            sbyte action = r.readByte();
            string error = null;
            if (action == 2)
            {
                sbyte kind = r.readByte();
                short slot = r.readShort();
                error = this.drop(ch, kind, slot);
            }
            else if (action == 3)
            {
                sbyte how = r.readByte();
                if (how == 0)
                {
                    sbyte kind = r.readByte();
                    short slot = r.readShort();
                    error = kind == Handlers.KIND_POTION ? this.drink(c, slot) : this.wear(ch, slot);
                }
                else
                {
                    error = this.takeOff(ch, how == 1 ? ch.equipment : ch.fashion, r.readByte());
                }
            }
            else
            {
                error = "Unknown bag action.";
            }
            this.answerBag(c, error);
        }

        /// <summary>
        /// The whole bag and the attributes after a change, or the notice of why nothing changed.
        /// </summary>
        private void answerBag(Connection c, string error)
        {
            if (error != null)
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, error));
                return;
            }
            this.world.save();
            c.send(Replies.inventory(this.world.data, c.character));
            c.send(Replies.attributes(this.world, c.character));
            int[] att = this.world.attributes(c.character);
            c.send(Replies.maxHpMp(att[World.ATTR_HP], att[World.ATTR_MP], c.character));
        }

        private string drop(Character ch, sbyte kind, short slot)
        {
            int n = kind == Handlers.KIND_POTION ? ch.potions.RemoveAll(x => x.slot == slot)
                : kind == Handlers.KIND_ITEM ? ch.items.RemoveAll(x => x.slot == slot)
                : kind == Handlers.KIND_QUEST_ITEM ? ch.questItems.RemoveAll(x => x.slot == slot) : 0;
            return n == 0 ? "Nothing there to drop." : null;
        }

        /// <summary>
        /// The mount potion's type (Potion.isPotionMount).
        /// </summary>
        public const int MOUNT_POTION = 26;

        /// <summary>
        /// A health (type 1) or mana (type 2) potion raises hp or mp by its value, up to the most;
        /// a mount potion puts the player on its mount (the value), before all on the map.
        /// </summary>
        private string drink(Connection c, short slot)
        {
            Character ch = c.character;
            OwnedStack p = ch.potions.Find(x => x.slot == slot);
            if (p == null)
            {
                return "No such potion.";
            }
            PotionData d = this.world.data.potion(p.template);
            if (d.type == Handlers.MOUNT_POTION)
            {
                ch.mount = d.value;
                if (--p.count <= 0)
                {
                    ch.potions.Remove(p);
                }
                this.toMap(ch.map, Replies.mount(ch, this.play.mount), null);
                return null;
            }
            int[] att = this.world.attributes(ch);
            int type = d.type == 2 ? World.ATTR_MP : World.ATTR_HP;
            int before = type == World.ATTR_HP ? ch.hp : ch.mp;
            int after = Math.Min(att[type], before + d.value);
            if (type == World.ATTR_HP)
            {
                ch.hp = after;
            }
            else
            {
                ch.mp = after;
            }
            if (--p.count <= 0)
            {
                ch.potions.Remove(p);
            }
            c.send(Replies.hpMp(type, after - before, after, ch.id));
            return null;
        }

        /// <summary>
        /// Wears the item in its type's slot; what was worn there takes the item's place in the bag.
        /// </summary>
        private string wear(Character ch, short slot)
        {
            OwnedItem item = ch.items.Find(x => x.slot == slot);
            if (item == null)
            {
                return "No such item.";
            }
            ItemData d = this.world.data.item(item.template);
            if (d.@class != 0 && d.@class != ch.classId)
            {
                return "Your class can't use this.";
            }
            if (d.level > ch.level)
            {
                return "You need level " + d.level + ".";
            }
            ch.items.Remove(item);
            OwnedItem old = ch.equipment[d.type];
            if (old != null)
            {
                old.slot = slot;
                ch.items.Add(old);
            }
            item.slot = -1;
            ch.equipment[d.type] = item;
            return null;
        }

        /// <summary>
        /// Takes the worn piece off into the bag's first free slot.
        /// </summary>
        private string takeOff(Character ch, OwnedItem[] worn, int slot)
        {
            if (slot < 0 || slot >= worn.Length || worn[slot] == null)
            {
                return "Nothing is worn there.";
            }
            if (this.bagFull(ch))
            {
                return "Your bag is full.";
            }
            OwnedItem item = worn[slot];
            worn[slot] = null;
            item.slot = World.nextSlot(ch);
            ch.items.Add(item);
            return null;
        }
    }

    /// <summary>
    /// An NPC's shop (shops.json): what it sells (ShopData.POTIONS, else items) at what price.
    /// </summary>
    public class ShopData
    {
        public const int POTIONS = 0;

        public int id;
        public int npc;
        public string name;
        public int type;
        public List<WareData> wares = new List<WareData>();
    }

    public class WareData
    {
        public int template;
        public int coin;
    }

    public class ShopsFile
    {
        public List<ShopData> shops;
    }
}
