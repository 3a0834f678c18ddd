// Stands in for the game's server, and is not it: the replies built from the world's state, each
// laid out field by field as the client's reader of it reads (ReadMessenge, named at each method).
using System.Collections.Generic;

namespace GameServer
{
    public static partial class Replies
    {
        /// <summary>
        /// NOTIFY_MESSAGE type 0: a dialog with an OK button (ReadMessenge.notify_mess).
        /// </summary>
        public const sbyte NOTICE_DIALOG = 0;

        /// <summary>
        /// NOTIFY_MESSAGE type 1: closes the waiting dialog and shows a server message.
        /// </summary>
        public const sbyte NOTICE_MESSAGE = 1;

        /// <summary>
        /// Image kinds named by a string rather than an id (ReadMessenge.loadImage).
        /// </summary>
        public static readonly int[] NAMED_IMAGES = { 8, 11, 12, 14, 30, 31, 32, 33 };

        /// <summary>
        /// The big pictures (ObjectData.IMAGE_TYPE_BIG) travel as LOAD_IMAGE_BIG.
        /// </summary>
        public const int IMAGE_TYPE_BIG = 30;

        /// <summary>
        /// The overpower bar's size (Player.overpowerMax).
        /// </summary>
        public const int OVERPOWER_MAX = 100;

        public static Message sub(sbyte command, sbyte sub)
        {
            Message m = new Message(command);
            m.writer().writeByte(sub);
            return m;
        }

        /// <summary>
        /// ReadMessenge.loginMess: whether the account is a "new play" one, and its number of
        /// characters (0 opens character creation).
        /// </summary>
        public static Message login(Account a)
        {
            Message m = new Message(Cmd_Message.LOGIN);
            m.writer().writeBoolean(a.temporary);
            m.writer().writeByte(a.characters.Count);
            return m;
        }

        /// <summary>
        /// ReadMessenge.register_TEMP: the name and password of a new "new play" account.
        /// </summary>
        public static Message registerTemp(Account a)
        {
            Message m = new Message(Cmd_Message.REGISTER_TEMP);
            m.writer().writeUTF(a.user);
            m.writer().writeUTF(a.password);
            return m;
        }

        /// <summary>
        /// ReadMessenge.notify_mess.
        /// </summary>
        public static Message notice(sbyte type, string text)
        {
            Message m = new Message(Cmd_Message.NOTIFY_MESSAGE);
            m.writer().writeByte(type);
            m.writer().writeUTF(text);
            return m;
        }

        /// <summary>
        /// ReadMessenge.getListChar: id, name, class and parts (head, hair, face, bag, body, leg)
        /// of each character.
        /// </summary>
        public static Message charList(Account a)
        {
            Message m = new Message(Cmd_Message.CHAR_LIST);
            DataOutputStream o = m.writer();
            o.writeByte(a.characters.Count);
            foreach (Character c in a.characters)
            {
                o.writeInt(c.id);
                o.writeUTF(c.name);
                o.writeByte(c.classId);
                Replies.parts(o, c.parts);
            }
            return m;
        }

        private static void parts(DataOutputStream o, PartsData p)
        {
            o.writeShort(p.head);
            o.writeShort(p.hair);
            o.writeShort(p.face);
            o.writeShort(p.bag);
            o.writeShort(p.body);
            o.writeShort(p.leg);
        }

        /// <summary>
        /// ReadMessenge.mainCharInfo. It names the four ints after the level maxhp, ex, maxex, hp
        /// but hands them to Player.setInfo(hp, maxhp, mp, maxmp) in wire order, so they go in
        /// setInfo's order; likewise LvMainStory and phanthat go to setLV as the percent of the
        /// level done and its hundredths.
        /// </summary>
        public static Message mainCharInfo(World w, Character c)
        {
            int[] att = w.attributes(c);
            int need = w.expToNextLevel(c);
            Message m = new Message(Cmd_Message.ME_LOAD_INFO);
            DataOutputStream o = m.writer();
            o.writeInt(c.id);
            o.writeUTF(c.name);
            o.writeByte(c.classId);
            o.writeShort(c.x);
            o.writeShort(c.y);
            o.writeByte(c.gender);
            Replies.parts(o, c.parts);
            o.writeShort(c.level);
            o.writeShort((int)((long)c.exp * 100 / need));
            o.writeByte((int)((long)c.exp * 10000 / need % 100));
            o.writeInt(c.hp);
            o.writeInt(att[World.ATTR_HP]);
            o.writeInt(c.mp);
            o.writeInt(att[World.ATTR_MP]);
            // The pk flag, pk points, pvp points, then the cooldown increase and reduction, which
            // nothing gives in this world.
            o.writeByte(0);
            o.writeShort(c.pkPoint);
            o.writeInt(c.pvpPoint);
            o.writeByte(0);
            o.writeShort(0);
            // The overpower cap and points (levelMainStory, levelCanNhan): nothing gives points in
            // this world, but the cap is never 0, as the client's HUD divides by it.
            o.writeShort(Replies.OVERPOWER_MAX);
            o.writeShort(0);
            o.writeByte(c.maxInventory);
            o.writeByte(c.maxChest);
            // Activity points, then the main story's level.
            o.writeShort(0);
            o.writeByte(c.storyLevel);
            return m;
        }

        /// <summary>
        /// ReadMessenge.changeMap: the map with its tiles (LoadMap.readmap), its decorations
        /// (LoadMap.load_ItemMap), its gates, where the player stands, the other players, the
        /// monsters and the NPCs on it; then the bosses' special attacks under way (none) and the
        /// background animation.
        /// </summary>
        public static Message changeMap(World w, Connection me, GameMap map)
        {
            MapData d = map.data;
            Character c = me.character;
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.CHANGE_MAP);
            DataOutputStream o = m.writer();
            o.writeShort(d.id);
            o.writeByte(0);
            o.writeByte(d.background);
            Replies.bytes(o, Replies.tiles(w.data, d));
            Replies.bytes(o, Replies.decorations(d));
            o.writeByte(d.gates.Count);
            foreach (GateData g in d.gates)
            {
                o.writeUTF(g.name);
                o.writeShort(g.x * World.TILE + World.TILE / 2);
                o.writeShort(g.y * World.TILE);
                o.writeByte(g.type);
            }
            o.writeShort(c.x);
            o.writeShort(c.y);
            List<Connection> others = w.players.FindAll(p => p != me && p.character.map == d.id);
            o.writeByte(others.Count);
            foreach (Connection p in others)
            {
                Replies.player(o, w, p.character);
            }
            o.writeByte(map.monsters.Count);
            foreach (Monster mon in map.monsters)
            {
                Replies.monster(o, mon);
            }
            o.writeByte(d.npcs.Count);
            foreach (NpcData n in d.npcs)
            {
                Replies.npc(o, n);
            }
            o.writeByte(0);
            o.writeByte(d.animation);
            return m;
        }

        private static void bytes(DataOutputStream o, sbyte[] b)
        {
            o.writeInt(b.Length);
            foreach (sbyte x in b)
            {
                o.writeByte(x);
            }
        }

        /// <summary>
        /// LoadMap.readmap: width, height, tile set, then one byte a tile, row by row.
        /// </summary>
        public static sbyte[] tiles(GameData data, MapData d)
        {
            int width = d.tiles[0].Length;
            sbyte[] b = new sbyte[3 + width * d.tiles.Count];
            b[0] = (sbyte)width;
            b[1] = (sbyte)d.tiles.Count;
            b[2] = (sbyte)d.tileSet;
            for (int y = 0; y < d.tiles.Count; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    b[3 + y * width + x] = (sbyte)data.maps.legend[d.tiles[y][x].ToString()];
                }
            }
            return b;
        }

        /// <summary>
        /// LoadMap.load_ItemMap: each decoration's table index and tile, then the named effects
        /// (none).
        /// </summary>
        private static sbyte[] decorations(MapData d)
        {
            java.io.ByteArrayOutputStream bytes = new java.io.ByteArrayOutputStream();
            DataOutputStream o = new DataOutputStream(bytes);
            o.writeShort(d.items.Count);
            foreach (MapItemData it in d.items)
            {
                o.writeShort(it.item);
                o.writeShort(it.x);
                o.writeShort(it.y);
            }
            o.writeShort(0);
            return bytes.toByteArray();
        }

        /// <summary>
        /// ReadMessenge.readPlayer. The two shorts after the gender, which it names wpid and Lv,
        /// go to the Other_Players constructor as x and y, so they carry the position.
        /// </summary>
        private static void player(DataOutputStream o, World w, Character c)
        {
            o.writeInt(c.id);
            o.writeUTF(c.name);
            o.writeByte(c.classId);
            o.writeByte(c.gender);
            o.writeShort(c.x);
            o.writeShort(c.y);
            o.writeByte(0);
            o.writeShort(c.pkPoint);
            Replies.parts(o, c.parts);
            o.writeInt(w.attributes(c)[World.ATTR_HP]);
            o.writeInt(c.hp);
        }

        /// <summary>
        /// ReadMessenge.monsterInfo: id, template, tile, hp, max hp, then the three values that
        /// MainMonster.createMonster takes as pk type (-1: none), level and appearance (-2: plain).
        /// </summary>
        private static void monster(DataOutputStream o, Monster mon)
        {
            o.writeShort(mon.id);
            o.writeShort(mon.template);
            o.writeShort(mon.x);
            o.writeShort(mon.y);
            o.writeInt(mon.hp);
            o.writeInt(mon.maxHp);
            o.writeByte(-1);
            o.writeShort(mon.level);
            o.writeByte(-2);
        }

        /// <summary>
        /// ReadMessenge.readNPC, whose names differ from what the NPC constructor makes of each
        /// field: Acp is the big icon, gender the way it moves, pkeff how it is drawn, quest its
        /// board icon, talk its part string.
        /// </summary>
        private static void npc(DataOutputStream o, NpcData n)
        {
            o.writeShort(n.id);
            o.writeShort(n.template);
            o.writeUTF(n.name);
            o.writeShort(n.bigIcon);
            o.writeByte(n.typeMove);
            o.writeByte(n.typePaint);
            o.writeByte(n.iconBoard);
            o.writeUTF(n.part);
            o.writeByte(n.chats.Count);
            foreach (string s in n.chats)
            {
                o.writeUTF(s);
            }
            o.writeUTF(n.talk);
            o.writeByte(n.commands.Count);
            foreach (string s in n.commands)
            {
                o.writeUTF(s);
            }
            o.writeShort(n.x);
            o.writeShort(n.y);
        }

        /// <summary>
        /// ReadMessenge.readSkillInfo: skill points, then the active and passive skills known.
        /// </summary>
        public static Message skills(Character c)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_PLAYER_SKILL_INFO);
            DataOutputStream o = m.writer();
            o.writeInt(c.activeSkillPoints);
            o.writeInt(c.passiveSkillPoints);
            o.writeByte(c.skills.Count);
            foreach (int t in c.skills)
            {
                o.writeShort(t);
            }
            o.writeByte(c.passives.Count);
            foreach (int t in c.passives)
            {
                o.writeShort(t);
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.player_Inventory for the player's bag (0), whole (inventory_update_all):
        /// money, battle points, what is worn, potions, items, quest items, fashion worn. The
        /// readers name several fields otherwise than what Potion.setdataOther and
        /// Item.setDataOther make of them, which the comments follow.
        /// </summary>
        public static Message inventory(GameData d, Character c)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_PLAYER_INVENTORY);
            DataOutputStream o = m.writer();
            o.writeByte(0);
            o.writeInt(c.coin);
            o.writeInt(c.gem);
            o.writeInt(c.pvpPoint);
            o.writeByte(c.equipment.Length);
            foreach (OwnedItem item in c.equipment)
            {
                Replies.wornItem(o, item);
            }
            o.writeShort(c.potions.Count);
            foreach (OwnedStack p in c.potions)
            {
                // readUpdatePotion: slot, template, count, trade (0: may be traded); no
                // attributes, effects or affixes; the sell price ("timeUse"), no expiry.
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
            o.writeShort(c.items.Count);
            foreach (OwnedItem item in c.items)
            {
                // readUpdateItem (not from a shop): slot, template, attributes, no effects or
                // affixes, rarity 0 ("numLayHon"), the sell price ("timeUse"), enchant points 0
                // of 0 ("numPhaChe", "lvUpGrade"), trade 0 ("idPaintEquip"), no expiry.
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
            o.writeShort(c.questItems.Count);
            foreach (OwnedStack q in c.questItems)
            {
                o.writeShort(q.slot);
                o.writeShort(q.template);
                o.writeShort(q.count);
            }
            o.writeByte(Character.FASHION_SLOTS);
            for (int i = 0; i < Character.FASHION_SLOTS; i++)
            {
                Replies.wornItem(o, null);
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.readUpdateItemEquip: the template (-1 for an empty slot), attributes, no
        /// effects or affixes, rarity 0, enchant points 0 of 0, trade 0, no expiry.
        /// </summary>
        private static void wornItem(DataOutputStream o, OwnedItem item)
        {
            if (item == null)
            {
                o.writeShort(-1);
                return;
            }
            o.writeShort(item.template);
            Replies.itemAttributes(o, item);
            o.writeByte(0);
            o.writeByte(0);
            o.writeByte(0);
            o.writeByte(0);
            o.writeUTF(string.Empty);
        }

        private static void itemAttributes(DataOutputStream o, OwnedItem item)
        {
            o.writeByte(item.attributes.Count);
            foreach (ValueData v in item.attributes)
            {
                o.writeByte(v.id);
                o.writeShort(v.value);
            }
            o.writeByte(0);
            o.writeByte(0);
        }

        /// <summary>
        /// ReadMessenge.player_info: each attribute's id, its value, the part of it that worn
        /// items give, and a colour (0).
        /// </summary>
        public static Message attributes(World w, Character c)
        {
            int[] total = w.attributes(c);
            int[] worn = w.equipmentAttributes(c);
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_PLAYER_ALL_ATTRIBUTE);
            DataOutputStream o = m.writer();
            o.writeByte(total.Length);
            for (int id = 0; id < total.Length; id++)
            {
                o.writeByte(id);
                o.writeShort(total[id]);
                o.writeShort(worn[id]);
                o.writeShort(0);
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.loadImage: the kind, the id or name asked for, then the PNG's bytes.
        /// </summary>
        public static Message image(GameData d, int type, int id, string name)
        {
            Message m = new Message(type == Replies.IMAGE_TYPE_BIG ? Cmd_Message.LOAD_IMAGE_BIG : Cmd_Message.LOAD_IMAGE);
            DataOutputStream o = m.writer();
            o.writeByte(type);
            if (name != null)
            {
                o.writeUTF(name);
            }
            else
            {
                o.writeShort(id);
            }
            foreach (byte b in Replies.picture(d, type, id, name))
            {
                o.writeByte(b);
            }
            return m;
        }

        /// <summary>
        /// A blank picture of the kind's colour, as large as the templates make it: a map
        /// decoration as its table entry, a monster or an NPC as its frame times its frames, a boss
        /// part and a character part's image as listed; others as their kind.
        /// </summary>
        private static byte[] picture(GameData d, int type, int id, string name)
        {
            ImageKindData kind = d.images.kinds.Find(k => k.type == type) ?? d.images.kinds.Find(k => k.type == 8);
            int w = kind.w;
            int h = kind.h;
            if (type == 0)
            {
                TableItemData t = d.tableMap.items.Find(x => x.image == id);
                if (t != null)
                {
                    w = t.w;
                    h = t.h;
                }
            }
            else if (type == 1)
            {
                MonsterData mon = d.monsters.monsters.Find(x => Replies.partField(x.part, 0, -1) == id);
                if (mon != null)
                {
                    w = mon.w;
                    h = mon.h * mon.frames;
                }
            }
            else if (type == 7)
            {
                foreach (MapData map in d.maps.maps)
                {
                    NpcData n = map.npcs.Find(x => x.typePaint == 2 && Replies.partField(x.part, 0, -1) == id);
                    if (n != null)
                    {
                        w = n.w;
                        h = n.h * Replies.partField(n.part, 1, 1);
                    }
                }
            }
            else if (type == 11)
            {
                // MonsterBoss.getImage names them "boss id_part index".
                string[] s = name.Split('_');
                BossData b = s.Length == 2 ? d.monsters.bosses.Find(x => x.id.ToString() == s[0]) : null;
                if (b != null && int.TryParse(s[1], out int i) && i >= 0 && i < b.parts.Count)
                {
                    w = b.parts[i].w;
                    h = b.parts[i].h;
                }
            }
            else if (type == 13)
            {
                int[] types = d.partTypes();
                int part = id / 16;
                if (part < types.Length && types[part] >= 0)
                {
                    w = d.partType(types[part]).w;
                    h = d.partType(types[part]).h;
                }
            }
            return Png.blank(w, h, System.Convert.ToInt32(kind.color, 16));
        }

        /// <summary>
        /// Field i of a part string "image id,frames", or otherwise when it has none.
        /// </summary>
        private static int partField(string part, int i, int otherwise)
        {
            string[] s = part.Split(',');
            return i < s.Length && int.TryParse(s[i], out int v) ? v : otherwise;
        }
    }
}
