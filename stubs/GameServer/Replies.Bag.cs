// Stands in for the game's server, and is not it: the replies of the bag, the shop, the chest, the
// skills and the stall, each laid out as the client's reader of it reads (named at each method).
using System.Collections.Generic;

namespace GameServer
{
    public static partial class Replies
    {
        /// <summary>
        /// ReadMessenge.update_hp_mp: hp (0) or mp (1), the change, the new value, and the player
        /// (object kind 0) it belongs to.
        /// </summary>
        public static Message hpMp(int type, int change, int value, int playerId)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_UPDATE_HP_MP);
            DataOutputStream o = m.writer();
            o.writeByte(type);
            o.writeInt(change);
            o.writeInt(value);
            o.writeInt(playerId);
            o.writeByte(0);
            return m;
        }

        /// <summary>
        /// ReadMessenge.update_maxHp_maxMp: max hp, max mp, hp, mp.
        /// </summary>
        public static Message maxHpMp(int maxHp, int maxMp, Character c)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_UPDATE_MAX_MP_HP);
            DataOutputStream o = m.writer();
            o.writeInt(maxHp);
            o.writeInt(maxMp);
            o.writeInt(c.hp);
            o.writeInt(c.mp);
            return m;
        }

        /// <summary>
        /// ReadMessenge.shop_npc: the shop's id (read as the NPC's, and sent back with each
        /// purchase), its kind, name and wares, bought into the player's bag (0). An item goes as
        /// readUpdateItem of a shop reads it (template, coin and gem price, attributes, no effects
        /// or affixes, rarity and enchant 0) then two ints and no special money (-1); a potion as
        /// readUpdatePotion of a shop (template, prices, no attributes), the two ints, no special
        /// money, and its stock.
        /// </summary>
        public static Message shop(GameData d, ShopData shop)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_OPEN_SHOP);
            DataOutputStream o = m.writer();
            o.writeShort(shop.id);
            o.writeByte(shop.type);
            o.writeUTF(shop.name);
            o.writeShort(shop.wares.Count);
            o.writeByte(0);
            foreach (WareData w in shop.wares)
            {
                o.writeShort(w.template);
                o.writeInt(w.coin);
                o.writeInt(0);
                if (shop.type == ShopData.POTIONS)
                {
                    o.writeByte(0);
                    o.writeByte(0);
                    o.writeByte(0);
                }
                else
                {
                    Replies.itemAttributes(o, d.item(w.template).attributes);
                    o.writeByte(0);
                    o.writeByte(0);
                    o.writeByte(0);
                }
                o.writeInt(0);
                o.writeInt(0);
                o.writeByte(-1);
                if (shop.type == ShopData.POTIONS)
                {
                    o.writeShort(999);
                }
            }
            return m;
        }

        private static void itemAttributes(DataOutputStream o, List<ValueData> attributes)
        {
            o.writeByte(attributes.Count);
            foreach (ValueData v in attributes)
            {
                o.writeByte(v.id);
                o.writeShort(v.value);
            }
            o.writeByte(0);
            o.writeByte(0);
        }

        /// <summary>
        /// ReadMessenge.sell_item: the bag, the kind, the slot, for potions the count, and the
        /// question the confirmation asks.
        /// </summary>
        public static Message sellQuestion(int bag, int kind, int slot, int count, string text)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_SELL_ITEM);
            DataOutputStream o = m.writer();
            o.writeByte(bag);
            o.writeByte(kind);
            o.writeShort(slot);
            if (kind == Handlers.KIND_POTION)
            {
                o.writeInt(count);
            }
            o.writeUTF(text);
            return m;
        }

        /// <summary>
        /// ReadMessenge.player_Inventory for the chest (4), whole, which also opens its screen:
        /// the money, then the potions and items as the bag's (no equipment, quest items or
        /// fashion).
        /// </summary>
        public static Message chest(GameData d, Character c)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_PLAYER_CHEST);
            DataOutputStream o = m.writer();
            o.writeByte(0);
            o.writeInt(c.coin);
            o.writeInt(c.gem);
            o.writeShort(c.chestPotions.Count);
            foreach (OwnedStack p in c.chestPotions)
            {
                o.writeShort(p.slot);
                o.writeShort(p.template);
                o.writeShort(p.count);
                o.writeByte(0);
                o.writeByte(0);
                o.writeByte(0);
                o.writeByte(0);
                o.writeInt(d.potion(p.template).sell);
                o.writeUTF(string.Empty);
            }
            o.writeShort(c.chestItems.Count);
            foreach (OwnedItem item in c.chestItems)
            {
                o.writeShort(item.slot);
                o.writeShort(item.template);
                Replies.itemAttributes(o, item);
                o.writeByte(0);
                o.writeInt(d.item(item.template).sell);
                o.writeByte(0);
                o.writeByte(0);
                o.writeByte(0);
                o.writeUTF(string.Empty);
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.chatsell CHATSELL_UPDATE: the seller, its listed goods (a kind, then an
        /// item as readUpdateItem of the bag, or potions as readUpdatePotion of a stall, the price
        /// where the bag has the sell price) and, to the seller itself (own), the coins of its sales.
        /// </summary>
        public static Message stall(GameData d, Character c, bool own)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CHATSELL);
            DataOutputStream o = m.writer();
            o.writeByte(0);
            o.writeInt(c.id);
            o.writeByte(c.stall.Count);
            foreach (StallEntry e in c.stall)
            {
                if (e.item != null)
                {
                    o.writeByte(Handlers.KIND_ITEM);
                    o.writeShort(e.item.slot);
                    o.writeShort(e.item.template);
                    Replies.itemAttributes(o, e.item);
                    o.writeByte(0);
                    o.writeInt(e.price);
                    o.writeByte(0);
                    o.writeByte(0);
                    o.writeByte(0);
                    o.writeUTF(string.Empty);
                }
                else
                {
                    o.writeByte(Handlers.KIND_POTION);
                    o.writeShort(e.potion.slot);
                    o.writeShort(e.potion.template);
                    o.writeShort(e.potion.count);
                    o.writeByte(0);
                    o.writeByte(0);
                    o.writeByte(0);
                    o.writeInt(e.price);
                    o.writeUTF(string.Empty);
                }
            }
            if (own)
            {
                o.writeInt(c.stallCoin);
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.chatsell CHATSELL_START with the advert, or CHATSELL_END when the seller
        /// has none.
        /// </summary>
        public static Message stallOpen(Character c)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CHATSELL);
            DataOutputStream o = m.writer();
            o.writeByte(c.stallAdvert != null ? 4 : 5);
            o.writeInt(c.id);
            if (c.stallAdvert != null)
            {
                o.writeUTF(c.stallAdvert);
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.chatsell CHATSELL_OPENSHOP: shows the seller's stall.
        /// </summary>
        public static Message stallShow(Character c)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CHATSELL);
            m.writer().writeByte(2);
            m.writer().writeInt(c.id);
            return m;
        }

        /// <summary>
        /// ReadMessenge.chatsell CHATSELL_CHECKMONEY: the coins the seller's sales have made.
        /// </summary>
        public static Message stallMoney(Character c)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_CHATSELL);
            m.writer().writeByte(8);
            m.writer().writeInt(c.id);
            m.writer().writeInt(c.stallCoin);
            return m;
        }
    }
}
