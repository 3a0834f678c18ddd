// Stands in for the game's server, and is not it: the replies of the upgrades, laid out as
// ReadMessenge.upgrade and enchantstone read them, and the parts of the bag they share.
using System.Collections.Generic;

namespace GameServer
{
    public static partial class Replies
    {
        /// <summary>
        /// ReadMessenge.upgrade, OPENMENU_SPLIT_STONE, OPENMENU_LVUP_ITEM or OPENMENU_REPAIR_ITEM:
        /// opens that screen.
        /// </summary>
        public static Message upgradeScreen(sbyte type)
        {
            Message m = new Message(Cmd_Message.UPGRADE);
            m.writer().writeByte(type);
            return m;
        }

        /// <summary>
        /// ReadMessenge.enchantstone: 1, the stone is set (ListItemScr.updateItem).
        /// </summary>
        public static Message enchanted()
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_ENCHANT_STONE);
            m.writer().writeByte(1);
            return m;
        }

        /// <summary>
        /// ReadMessenge.upgrade, UPGRADE_STONE: 0 and the new stone, or 1 for a failure.
        /// </summary>
        public static Message stoneLevelUp(PotionData made)
        {
            Message m = Replies.upgradeScreen(ReadMessenge.UPGRADE_STONE);
            DataOutputStream o = m.writer();
            o.writeByte(made == null ? 1 : 0);
            if (made != null)
            {
                o.writeShort(made.id);
                Replies.potionAttributes(o, made);
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.upgrade, SPLIT_STONE: the gear as it is now, then the stones that came
        /// out, by template with their count.
        /// </summary>
        public static Message split(GameData d, OwnedItem item, List<int> stones)
        {
            Message m = Replies.upgradeScreen(ReadMessenge.SPLIT_STONE);
            DataOutputStream o = m.writer();
            Replies.bagItem(o, d, item);
            List<int> kinds = new List<int>(new HashSet<int>(stones));
            o.writeByte(kinds.Count);
            foreach (int t in kinds)
            {
                o.writeShort(t);
                Replies.potionAttributes(o, d.potion(t));
                o.writeShort(stones.FindAll(s => s == t).Count);
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.upgrade, UPGRADE_ITEM: 0 and the better piece, or 1 for a failure.
        /// </summary>
        public static Message enhanced(GameData d, OwnedItem made)
        {
            Message m = Replies.upgradeScreen(ReadMessenge.UPGRADE_ITEM);
            DataOutputStream o = m.writer();
            o.writeByte(made == null ? 1 : 0);
            if (made != null)
            {
                Replies.bagItem(o, d, made);
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.upgrade, REPAIR_ITEM: the repaired gear.
        /// </summary>
        public static Message repaired(GameData d, OwnedItem item)
        {
            Message m = Replies.upgradeScreen(ReadMessenge.REPAIR_ITEM);
            Replies.bagItem(m.writer(), d, item);
            return m;
        }

        /// <summary>
        /// ReadMessenge.readUpdateItem, not from a shop, up to its expiry: slot, template,
        /// attributes, no effects or affixes, rarity 0, the sell price, enchant points of their
        /// maximum, trade (1: locked).
        /// </summary>
        private static void bagItem(DataOutputStream o, GameData d, OwnedItem item)
        {
            o.writeShort(item.slot);
            o.writeShort(item.template);
            Replies.itemAttributes(o, item);
            o.writeByte(0);
            o.writeInt(d.item(item.template).sell);
            o.writeByte(item.enchant);
            o.writeByte(item.enchantMax);
            o.writeByte(item.locked ? 1 : 0);
        }

        /// <summary>
        /// A potion's attributes (what a stone gives), no effects, no affixes.
        /// </summary>
        private static void potionAttributes(DataOutputStream o, PotionData p)
        {
            o.writeByte(p.attributes.Count);
            foreach (ValueData v in p.attributes)
            {
                o.writeByte(v.id);
                o.writeShort(v.value);
            }
            o.writeByte(0);
            o.writeByte(0);
        }
    }
}
