// Stands in for the game's server, and is not it: the data tables that the client asks for with
// GET_DATA (-11), written from the data files field by field in the order of the client's readers
// (Item.LoadDataItem, Potion.LoadDataPotion, Skill_Info.readSkillInfo, ... named at each method).
using System.Collections.Generic;

namespace GameServer
{
    public static class Templates
    {
        // The table numbers, as the client's GlobalService.DATA_TYPE_* constants.
        public const sbyte ITEM = 0;
        public const sbyte POTION = 1;
        public const sbyte ATTRIBUTE = 2;
        public const sbyte SKILL = 3;
        public const sbyte MONSTER = 4;
        public const sbyte UNUSED = 5;
        public const sbyte QUEST_ITEM = 6;
        public const sbyte CHAR_PART = 7;
        public const sbyte TABLE_MAP = 8;
        public const sbyte OBJ_QUEST = 9;
        public const sbyte EFFECT = 10;
        public const sbyte SKILL_DEFAULT = 11;
        public const sbyte SKILL_PASSIVE = 12;
        public const sbyte CHAR_IMAGE = 13;
        public const sbyte MISC = 14;
        public const sbyte BOSS = 20;
        public const sbyte CLOCK = 21;

        /// <summary>
        /// The versions that CHECK_VERSION_GAME_DATA answers, in the order that
        /// ReadMessenge.check_version_game_data reads them: item, potion, attribute, skill,
        /// monster, the unused table 5, quest item, char part, table map, quest object, effect,
        /// default skill, passive skill, char image, misc; then the server's version.
        /// </summary>
        public static void versions(DataOutputStream o, GameData d)
        {
            o.writeShort(d.items.version);
            o.writeShort(d.potions.version);
            o.writeShort(d.attributes.version);
            o.writeShort(d.skills.version);
            o.writeShort(d.monsters.version);
            o.writeShort(0);
            o.writeShort(d.questItems.version);
            o.writeShort(d.charParts.version);
            o.writeShort(d.tableMap.version);
            o.writeShort(d.objQuests.version);
            o.writeShort(d.effects.version);
            o.writeShort(d.skills.version);
            o.writeShort(d.skills.version);
            o.writeShort(d.charParts.version);
            o.writeShort(d.misc.version);
            o.writeShort(d.misc.serverVersion);
        }

        /// <summary>
        /// Item.LoadDataItem.
        /// </summary>
        public static void items(DataOutputStream o, GameData d)
        {
            o.writeShort(d.items.items.Count);
            foreach (ItemData it in d.items.items)
            {
                Templates.item(o, it);
            }
        }

        /// <summary>
        /// One record of Item.LoadDataItem, alone in Item.LoadDataItemTemplate.
        /// </summary>
        public static void item(DataOutputStream o, ItemData it)
        {
            o.writeShort(it.id);
            o.writeUTF(it.name);
            o.writeShort(it.icon);
            o.writeByte(it.color);
            o.writeByte(it.@class);
            o.writeShort(it.part);
            o.writeByte(it.type);
            o.writeUTF(it.description);
            o.writeShort(it.level);
        }

        /// <summary>
        /// Potion.LoadDataPotion.
        /// </summary>
        public static void potions(DataOutputStream o, GameData d)
        {
            o.writeShort(d.potions.potions.Count);
            foreach (PotionData p in d.potions.potions)
            {
                Templates.potion(o, p);
            }
        }

        /// <summary>
        /// One record of Potion.LoadDataPotion, alone in Potion.LoadDataPotionTemplate. Stones
        /// (Potion.isPotionStone: types 11 to 14) carry the icon of the stone set in an item.
        /// </summary>
        public static void potion(DataOutputStream o, PotionData p)
        {
            o.writeShort(p.id);
            o.writeUTF(p.name);
            o.writeUTF(p.useName);
            o.writeUTF(p.description);
            o.writeShort(p.icon);
            o.writeByte(p.type);
            o.writeInt(p.value);
            o.writeShort(p.use);
            o.writeInt(p.duration);
            if (p.type >= 11 && p.type <= 14)
            {
                o.writeShort(p.stoneIcon);
            }
            o.writeByte(p.upgrade);
        }

        /// <summary>
        /// MainItem.LoadDataAttribute.
        /// </summary>
        public static void attributes(DataOutputStream o, GameData d)
        {
            o.writeShort(d.attributes.attributes.Count);
            foreach (AttributeData a in d.attributes.attributes)
            {
                o.writeByte(a.id);
                o.writeUTF(a.name);
                o.writeUTF(a.shortName);
                o.writeByte(a.color);
                o.writeByte(a.percent);
            }
        }

        /// <summary>
        /// Skill_Info.LoadDataSkill: the active skills of a class and those of every class (0).
        /// </summary>
        public static void skills(DataOutputStream o, GameData d, int cls)
        {
            List<SkillData> list = d.skills.active.FindAll(s => s.@class == cls || s.@class == 0);
            o.writeByte(cls);
            o.writeShort(list.Count);
            foreach (SkillData s in list)
            {
                Templates.skill(o, s);
            }
        }

        /// <summary>
        /// Skill_Info.LoadDataSkill_Passive.
        /// </summary>
        public static void passiveSkills(DataOutputStream o, GameData d)
        {
            o.writeShort(d.skills.passive.Count);
            foreach (SkillData s in d.skills.passive)
            {
                Templates.skill(o, s);
            }
        }

        /// <summary>
        /// Skill_Info.readSkillInfo: the skill, then each of its levels with its effects and
        /// attributes.
        /// </summary>
        public static void skill(DataOutputStream o, SkillData s)
        {
            o.writeShort(s.parent);
            o.writeUTF(s.name);
            o.writeUTF(s.description);
            o.writeShort(s.icon);
            o.writeByte(s.type);
            o.writeByte(s.@class);
            o.writeByte(s.damageType);
            o.writeShort(s.follow);
            o.writeByte(s.levels.Count);
            foreach (SkillLevelData l in s.levels)
            {
                o.writeShort(l.template);
                o.writeShort(l.levelRequire);
                o.writeShort(l.level);
                o.writeShort(l.mana);
                o.writeShort(l.cooldown);
                o.writeShort(l.range);
                o.writeByte(l.targets);
                o.writeShort(l.rangeDamage);
                o.writeByte(l.effects.Count);
                foreach (EffectRateData e in l.effects)
                {
                    o.writeShort(e.id);
                    o.writeShort(e.rate);
                    o.writeShort(e.time);
                }
                o.writeByte(l.attributes.Count);
                foreach (ValueData a in l.attributes)
                {
                    o.writeByte(a.id);
                    o.writeShort(a.value);
                }
            }
        }

        /// <summary>
        /// Skill_Info.LoadDataSkill_Default / readSkillDefault.
        /// </summary>
        public static void defaultSkills(DataOutputStream o, GameData d)
        {
            o.writeByte(d.skills.@default.Count);
            foreach (DefaultSkillData s in d.skills.@default)
            {
                o.writeShort(s.parent);
                o.writeShort(s.icon);
                o.writeByte(s.@class);
                o.writeShort(s.template);
                o.writeShort(s.cooldown);
                o.writeShort(s.range);
            }
        }

        /// <summary>
        /// CatalogyMonster.LoadDataMon.
        /// </summary>
        public static void monsters(DataOutputStream o, GameData d)
        {
            o.writeShort(d.monsters.monsters.Count);
            foreach (MonsterData m in d.monsters.monsters)
            {
                o.writeShort(m.id);
                o.writeUTF(m.name);
                o.writeByte(m.imgType);
                o.writeUTF(m.part);
                o.writeByte(m.typeBoss);
                o.writeByte(m.typeMove);
                o.writeInt(m.maxHp);
                o.writeShort(m.level);
                for (int i = 0; i < 4; i++)
                {
                    o.writeByte(m.resist[i]);
                }
            }
        }

        /// <summary>
        /// MonsterBoss.LoadBoss / readBoss: the parts of the boss's image, its frames, then a list
        /// of shorts and two bytes that the client skips (written empty). False for an unknown
        /// boss.
        /// </summary>
        public static bool boss(DataOutputStream o, GameData d, int id)
        {
            BossData b = d.monsters.bosses.Find(x => x.id == id);
            if (b == null)
            {
                return false;
            }
            o.writeShort(b.id);
            o.writeByte(b.parts.Count);
            foreach (BossPartData p in b.parts)
            {
                o.writeByte(p.id);
                o.writeShort(p.x);
                o.writeShort(p.y);
                o.writeShort(p.w);
                o.writeShort(p.h);
            }
            o.writeShort(b.frames.Count);
            foreach (List<BossFramePartData> frame in b.frames)
            {
                o.writeByte(frame.Count);
                foreach (BossFramePartData p in frame)
                {
                    o.writeShort(p.dx);
                    o.writeShort(p.dy);
                    o.writeByte(p.image);
                }
            }
            o.writeShort(0);
            o.writeByte(0);
            o.writeByte(0);
            return true;
        }

        /// <summary>
        /// QuestItem.LoadDataQuestItem.
        /// </summary>
        public static void questItems(DataOutputStream o, GameData d)
        {
            o.writeShort(d.questItems.questItems.Count);
            foreach (QuestItemData q in d.questItems.questItems)
            {
                o.writeShort(q.id);
                o.writeUTF(q.name);
                o.writeUTF(q.useName);
                o.writeUTF(q.description);
                o.writeShort(q.icon);
                o.writeByte(q.type);
            }
        }

        /// <summary>
        /// CharPartInfo.LoadDataCharPart: one record per part id from 0, its type (-1: none) and
        /// the small image of each of the type's slots.
        /// </summary>
        public static void charParts(DataOutputStream o, GameData d)
        {
            int[] types = d.partTypes();
            o.writeShort(types.Length);
            for (int id = 0; id < types.Length; id++)
            {
                o.writeByte(types[id]);
                if (types[id] >= 0)
                {
                    for (int slot = 0; slot < d.partType(types[id]).slots; slot++)
                    {
                        o.writeShort(GameData.partImage(id, slot));
                    }
                }
            }
        }

        /// <summary>
        /// CharPartInfo.LoadDataCharImage: every small image of the parts, each a whole image of
        /// its type's size.
        /// </summary>
        public static void charImages(DataOutputStream o, GameData d)
        {
            int[] types = d.partTypes();
            int count = 0;
            foreach (int t in types)
            {
                count += t >= 0 ? d.partType(t).slots : 0;
            }
            o.writeShort(count);
            for (int id = 0; id < types.Length; id++)
            {
                if (types[id] >= 0)
                {
                    PartTypeData pt = d.partType(types[id]);
                    for (int slot = 0; slot < pt.slots; slot++)
                    {
                        o.writeShort(GameData.partImage(id, slot));
                        o.writeShort(0);
                        o.writeShort(0);
                        o.writeShort(pt.w);
                        o.writeShort(pt.h);
                    }
                }
            }
        }

        /// <summary>
        /// LoadMap.read_Table_Map: the kinds of map decoration, each one's image, layer, draw
        /// offset and the tiles it blocks.
        /// </summary>
        public static void tableMap(DataOutputStream o, GameData d)
        {
            o.writeShort(d.tableMap.items.Count);
            foreach (TableItemData t in d.tableMap.items)
            {
                o.writeShort(t.image);
                o.writeByte(t.layer);
                o.writeShort(t.dx);
                o.writeShort(t.dy);
                o.writeByte(t.blocks.Count);
                foreach (List<int> b in t.blocks)
                {
                    o.writeByte(b[0]);
                    o.writeByte(b[1]);
                }
            }
        }

        /// <summary>
        /// CatalogyObjQuest.LoadDataObjQuest.
        /// </summary>
        public static void objQuests(DataOutputStream o, GameData d)
        {
            o.writeShort(d.objQuests.objQuests.Count);
            foreach (ObjQuestData q in d.objQuests.objQuests)
            {
                o.writeShort(q.id);
                o.writeUTF(q.name);
                o.writeShort(q.bigIcon);
                o.writeByte(q.typeMove);
                o.writeByte(q.imgType);
                o.writeUTF(q.part);
                o.writeByte(q.chats.Count);
                foreach (string c in q.chats)
                {
                    o.writeUTF(c);
                }
                o.writeShort(q.time);
            }
        }

        /// <summary>
        /// MainItem.LoadDataEff.
        /// </summary>
        public static void effects(DataOutputStream o, GameData d)
        {
            o.writeShort(d.effects.effects.Count);
            foreach (EffectData e in d.effects.effects)
            {
                o.writeShort(e.id);
                o.writeUTF(e.name);
                o.writeByte(e.color);
                o.writeByte(e.percent);
            }
        }

        /// <summary>
        /// GlobalService.LoadDataMisc: map names and fares by map id, the village maps, the boss
        /// maps, the stone upgrade costs, the attribute caps, the split and repair prices and the
        /// item upgrade costs.
        /// </summary>
        public static void misc(DataOutputStream o, GameData d)
        {
            int maxId = 0;
            foreach (MapData m in d.maps.maps)
            {
                maxId = System.Math.Max(maxId, m.id);
            }
            o.writeShort(maxId + 1);
            for (int id = 0; id <= maxId; id++)
            {
                MapData m = d.map(id);
                o.writeUTF(m == null ? string.Empty : m.name);
            }
            o.writeShort(maxId + 1);
            for (int id = 0; id <= maxId; id++)
            {
                MapData m = d.map(id);
                o.writeInt(m == null ? 0 : m.fare);
            }
            List<MapData> villages = d.maps.maps.FindAll(m => m.village);
            o.writeShort(villages.Count);
            foreach (MapData m in villages)
            {
                o.writeShort(m.id);
            }
            List<MapData> bossMaps = d.maps.maps.FindAll(m => m.monsters.Exists(x => d.monster(x.template).typeBoss == 2));
            o.writeShort(bossMaps.Count);
            foreach (MapData m in bossMaps)
            {
                o.writeShort(m.id);
            }
            o.writeByte(d.misc.stoneUpgradeCost.Count);
            foreach (int c in d.misc.stoneUpgradeCost)
            {
                o.writeInt(c);
            }
            o.writeByte(d.misc.maxAttributes.Count);
            foreach (MaxAttributeData a in d.misc.maxAttributes)
            {
                o.writeByte(a.id);
                o.writeShort(a.max);
            }
            o.writeByte(d.misc.splitPrice);
            o.writeByte(d.misc.repairPrice);
            o.writeByte(d.misc.itemUpgradeCost.Count);
            foreach (int c in d.misc.itemUpgradeCost)
            {
                o.writeInt(c);
            }
        }

        /// <summary>
        /// The server's clock in milliseconds, a Java long (DataInputStream.readLong).
        /// </summary>
        public static void clock(DataOutputStream o)
        {
            Replies.writeLong(o, Replies.now());
        }
    }
}
