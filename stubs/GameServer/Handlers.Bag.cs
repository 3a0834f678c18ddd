// Stands in for the game's server, and is not it: the bag, the equipment, the NPC's shop, selling,
// the chest, learning skills and the stall (chat-sell). Every change of the bag is answered with
// the whole bag (-2 sub 2), which also closes the client's waiting dialog, or with a notice.
using System;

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
        /// A health (type 1) or mana (type 2) potion raises hp or mp by its value, up to the most.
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
            if (ch.potions.Count + ch.items.Count + ch.questItems.Count >= ch.maxInventory)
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
}
