// Stands in for the game's server, and is not it: the small world that the stand-in serves, read
// from the JSON files in its data folder. The field names follow the files.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
    public class AttributeData
    {
        public int id;
        public string name;
        public string shortName;
        public int color;
        public int percent;
    }

    public class EffectData
    {
        public int id;
        public string name;
        public int color;
        public int percent;
    }

    public class ValueData
    {
        public int id;
        public int value;
    }

    public class ItemData
    {
        public int id;
        public string name;
        public int icon;
        public int color;
        public int @class;
        public int part;
        /// <summary>
        /// The equipment slot (Item.TYPE_HEAD .. TYPE_NECKLACE), also the index in the equipment.
        /// </summary>
        public int type;
        public string description;
        public int level;
        /// <summary>
        /// What a shop pays for one.
        /// </summary>
        public int sell;
        public List<ValueData> attributes = new List<ValueData>();
    }

    public class PotionData
    {
        public int id;
        public string name;
        public string useName;
        public string description;
        public int icon;
        public int type;
        public int value;
        public int use;
        public int duration;
        public int stoneIcon;
        public int upgrade;
        /// <summary>
        /// What a shop pays for one.
        /// </summary>
        public int sell;
        /// <summary>
        /// What a stone gives the gear it is set in.
        /// </summary>
        public List<ValueData> attributes = new List<ValueData>();
    }

    public class QuestItemData
    {
        public int id;
        public string name;
        public string useName;
        public string description;
        public int icon;
        public int type;
    }

    public class ObjQuestData
    {
        public int id;
        public string name;
        public int bigIcon;
        public int typeMove;
        public int imgType;
        public string part;
        public List<string> chats = new List<string>();
        public int time;
    }

    public class MonsterData
    {
        public int id;
        public string name;
        public int imgType;
        /// <summary>
        /// "image id,..." as the client's CatalogyMonster reads it.
        /// </summary>
        public string part;
        public int typeBoss;
        public int typeMove;
        public int maxHp;
        public int level;
        public List<int> resist = new List<int>();
        /// <summary>
        /// Frame size and frame count of its image, a vertical strip.
        /// </summary>
        public int w;
        public int h;
        public int frames;
    }

    public class BossPartData
    {
        public int id;
        public int x;
        public int y;
        public int w;
        public int h;
    }

    public class BossFramePartData
    {
        public int dx;
        public int dy;
        public int image;
    }

    public class BossData
    {
        public int id;
        public List<BossPartData> parts = new List<BossPartData>();
        public List<List<BossFramePartData>> frames = new List<List<BossFramePartData>>();
    }

    public class EffectRateData
    {
        public int id;
        public int rate;
        public int time;
    }

    public class SkillLevelData
    {
        public int template;
        public int levelRequire;
        public int level;
        public int mana;
        public int cooldown;
        public int range;
        public int targets;
        public int rangeDamage;
        public List<EffectRateData> effects = new List<EffectRateData>();
        public List<ValueData> attributes = new List<ValueData>();
    }

    public class SkillData
    {
        public int parent;
        public string name;
        public string description;
        public int icon;
        public int type;
        public int @class;
        public int damageType;
        public int follow;
        public List<SkillLevelData> levels = new List<SkillLevelData>();
    }

    public class DefaultSkillData
    {
        public int parent;
        public int icon;
        public int @class;
        public int template;
        public int cooldown;
        public int range;
    }

    public class PartTypeData
    {
        public int type;
        public string name;
        public int slots;
        public int w;
        public int h;
    }

    public class PartGroupData
    {
        public int type;
        public List<int> ids = new List<int>();
    }

    public class TableItemData
    {
        public int image;
        public int layer;
        public int dx;
        public int dy;
        public List<List<int>> blocks = new List<List<int>>();
        public int w;
        public int h;
    }

    public class MaxAttributeData
    {
        public int id;
        public int max;
    }

    public class ImageKindData
    {
        public int type;
        public string name;
        public int w;
        public int h;
        /// <summary>
        /// RRGGBB.
        /// </summary>
        public string color;
    }

    public class MapItemData
    {
        /// <summary>
        /// Index in the map item table (tablemap.json).
        /// </summary>
        public int item;
        public int x;
        public int y;
    }

    public class GateData
    {
        public string name;
        public int x;
        public int y;
        public int type;
        /// <summary>
        /// The map it leads to.
        /// </summary>
        public int to;
    }

    /// <summary>
    /// An NPC as the client's NPC constructor takes it; positions in tiles.
    /// </summary>
    public class NpcData
    {
        public int id;
        public int template;
        public string name;
        public int bigIcon;
        public int typeMove;
        /// <summary>
        /// 1: drawn from six character parts; 2: drawn from its own image, part "image id,frames".
        /// </summary>
        public int typePaint;
        public int iconBoard;
        public string part;
        public List<string> chats = new List<string>();
        public string talk;
        public List<string> commands = new List<string>();
        public int x;
        public int y;
        /// <summary>
        /// Frame size of its image (typePaint 2).
        /// </summary>
        public int w;
        public int h;
    }

    public class MapMonsterData
    {
        public int template;
        public int x;
        public int y;
    }

    public class MapData
    {
        public int id;
        public string name;
        public bool village;
        public int fare;
        public int background;
        public int tileSet;
        public int animation;
        /// <summary>
        /// Tile where a character appears, the row being the ground it stands on.
        /// </summary>
        public List<int> spawn = new List<int>();
        /// <summary>
        /// One string a row, one character a tile, decoded through the legend.
        /// </summary>
        public List<string> tiles = new List<string>();
        public List<MapItemData> items = new List<MapItemData>();
        public List<GateData> gates = new List<GateData>();
        public List<NpcData> npcs = new List<NpcData>();
        public List<MapMonsterData> monsters = new List<MapMonsterData>();
        /// <summary>
        /// A dungeon map against the clock: the seconds a visit lasts; 0 on other maps.
        /// </summary>
        public int dungeonSeconds;
    }

    public class ClassAttributeData
    {
        public int id;
        public int value;
        public int perLevel;
    }

    public class PartsData
    {
        public int head;
        public int hair;
        public int face;
        public int bag;
        public int body;
        public int leg;
    }

    public class ClassData
    {
        public int id;
        public int gender;
        public PartsData parts;
        public List<ClassAttributeData> attributes = new List<ClassAttributeData>();
        /// <summary>
        /// Item templates a new character of the class wears.
        /// </summary>
        public List<int> equipment = new List<int>();
        /// <summary>
        /// Active skill templates a new character of the class knows.
        /// </summary>
        public List<int> skills = new List<int>();
    }

    public class PotionStackData
    {
        public int template;
        public int count;
    }

    public class StartData
    {
        public int map;
        public int coin;
        public int gem;
        public List<PotionStackData> potions = new List<PotionStackData>();
        public List<int> items = new List<int>();
        public List<PotionStackData> questItems = new List<PotionStackData>();
        public int activeSkillPoints;
        public int passiveSkillPoints;
        public int maxInventory;
        public int maxChest;
        public int storyLevel;
    }

    /// <summary>
    /// Every data file of the folder, each as the plain class its JSON maps to.
    /// </summary>
    public class GameData
    {
        public class AttributesFile { public int version; public List<AttributeData> attributes; }
        public class EffectsFile { public int version; public List<EffectData> effects; }
        public class ItemsFile { public int version; public List<ItemData> items; }
        public class PotionsFile { public int version; public List<PotionData> potions; }
        public class QuestItemsFile { public int version; public List<QuestItemData> questItems; }
        public class ObjQuestsFile { public int version; public List<ObjQuestData> objQuests; }
        public class MonstersFile { public int version; public List<MonsterData> monsters; public List<BossData> bosses; }
        public class SkillsFile { public int version; public List<SkillData> active; public List<DefaultSkillData> @default; public List<SkillData> passive; }
        public class CharPartsFile { public int version; public List<PartTypeData> types; public List<PartGroupData> parts; }
        public class TableMapFile { public int version; public List<TableItemData> items; }
        public class MiscFile { public int version; public int serverVersion; public List<int> stoneUpgradeCost; public List<MaxAttributeData> maxAttributes; public int splitPrice; public int repairPrice; public List<int> itemUpgradeCost; }
        public class ImagesFile { public List<ImageKindData> kinds; }
        public class MapsFile { public Dictionary<string, int> legend; public List<MapData> maps; }
        public class ClassesFile { public List<ClassData> classes; public StartData start; public List<int> expToNextLevel; public int maxCharacters; public List<int> nameLength; }

        public AttributesFile attributes;
        public EffectsFile effects;
        public ItemsFile items;
        public PotionsFile potions;
        public QuestItemsFile questItems;
        public ObjQuestsFile objQuests;
        public MonstersFile monsters;
        public SkillsFile skills;
        public CharPartsFile charParts;
        public TableMapFile tableMap;
        public MiscFile misc;
        public ImagesFile images;
        public MapsFile maps;
        public ClassesFile classes;
        public ShopsFile shops;
        public MenuFile menu;
        /// <summary>
        /// The system chat's messages, each with a gift that every character may claim once.
        /// </summary>
        public class SystemChatData { public int id; public string text; public int coin; public int gem; }
        public class ChatFile { public List<SystemChatData> system; }
        public ChatFile chat;

        public MapPlayFile play;

        public MapEventsFile events;
        public QuestsFile quests;

        public static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            IncludeFields = true,
            WriteIndented = true,
        };

        public static GameData Load(string folder)
        {
            GameData d = new GameData();
            d.attributes = GameData.read<AttributesFile>(folder, "attributes.json");
            d.effects = GameData.read<EffectsFile>(folder, "effects.json");
            d.items = GameData.read<ItemsFile>(folder, "items.json");
            d.potions = GameData.read<PotionsFile>(folder, "potions.json");
            d.questItems = GameData.read<QuestItemsFile>(folder, "questitems.json");
            d.objQuests = GameData.read<ObjQuestsFile>(folder, "objquests.json");
            d.monsters = GameData.read<MonstersFile>(folder, "monsters.json");
            d.skills = GameData.read<SkillsFile>(folder, "skills.json");
            d.charParts = GameData.read<CharPartsFile>(folder, "charparts.json");
            d.tableMap = GameData.read<TableMapFile>(folder, "tablemap.json");
            d.misc = GameData.read<MiscFile>(folder, "misc.json");
            d.images = GameData.read<ImagesFile>(folder, "images.json");
            d.maps = GameData.read<MapsFile>(folder, "maps.json");
            d.classes = GameData.read<ClassesFile>(folder, "classes.json");
            d.shops = GameData.read<ShopsFile>(folder, "shops.json");
            d.menu = GameData.read<MenuFile>(folder, "menu.json");
            d.chat = GameData.read<ChatFile>(folder, "chat.json");
            d.play = GameData.read<MapPlayFile>(folder, "mapplay.json");
            d.events = GameData.read<MapEventsFile>(folder, "mapevents.json");
            d.quests = GameData.read<QuestsFile>(folder, "quests.json");
            return d;
        }

        private static T read<T>(string folder, string file)
        {
            return JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(folder, file)), GameData.Json);
        }

        public ItemData item(int id)
        {
            return this.items.items.Find(x => x.id == id);
        }

        public PotionData potion(int id)
        {
            return this.potions.potions.Find(x => x.id == id);
        }

        public MonsterData monster(int id)
        {
            return this.monsters.monsters.Find(x => x.id == id);
        }

        public ClassData characterClass(int id)
        {
            return this.classes.classes.Find(x => x.id == id);
        }

        public MapData map(int id)
        {
            return this.maps.maps.Find(x => x.id == id);
        }

        /// <summary>
        /// The part type of each part id (-1 where none is registered), for ids 0 .. the largest.
        /// </summary>
        public int[] partTypes()
        {
            int max = -1;
            foreach (PartGroupData g in this.charParts.parts)
            {
                foreach (int id in g.ids)
                {
                    max = System.Math.Max(max, id);
                }
            }
            int[] types = new int[max + 1];
            System.Array.Fill(types, -1);
            foreach (PartGroupData g in this.charParts.parts)
            {
                foreach (int id in g.ids)
                {
                    types[id] = g.type;
                }
            }
            return types;
        }

        public PartTypeData partType(int type)
        {
            return this.charParts.types.Find(x => x.type == type);
        }

        /// <summary>
        /// The small image drawn for a slot of a character part: each part has its own images,
        /// numbered from part id * 16.
        /// </summary>
        public static int partImage(int part, int slot)
        {
            return part * 16 + slot;
        }
    }
}
