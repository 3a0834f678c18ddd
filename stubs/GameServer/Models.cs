// Stands in for the game's server, and is not it: the state that the requests change (accounts,
// characters and what they own), kept in memory and saved as JSON when a save folder is given.
using System.Collections.Generic;

namespace GameServer
{
    public class Account
    {
        public string user;
        public string password;
        /// <summary>
        /// Made by "new play" (REGISTER_TEMP) rather than registered.
        /// </summary>
        public bool temporary;
        public List<Character> characters = new List<Character>();
    }

    /// <summary>
    /// A stack of potions or quest items in the bag.
    /// </summary>
    public class OwnedStack
    {
        public int slot;
        public int template;
        public int count;
    }

    /// <summary>
    /// An item in the bag or worn.
    /// </summary>
    public class OwnedItem
    {
        public int slot;
        public int template;
        public List<ValueData> attributes = new List<ValueData>();
        /// <summary>
        /// Enchant points taken by the stones set in it (templates in stones), of enchantMax, which
        /// wears down from FULL (the client's MainItem.enchantPointOriginal) until a repair.
        /// </summary>
        public int enchant;
        public int enchantMax = OwnedItem.FULL;
        public List<int> stones = new List<int>();
        /// <summary>
        /// Enchanting locks it: it may no longer be traded.
        /// </summary>
        public bool locked;
        /// <summary>
        /// Times enhanced.
        /// </summary>
        public int plus;

        public const int FULL = 100;
    }

    public class Character
    {
        public int id;
        public string name;
        public int classId;
        public int gender;
        public PartsData parts;
        public int level;
        /// <summary>
        /// Experience gained within the current level.
        /// </summary>
        public int exp;
        public int hp;
        public int mp;
        public int map;
        /// <summary>
        /// Position in pixels, the feet.
        /// </summary>
        public int x;
        public int y;
        public int coin;
        public int gem;
        public int pkPoint;
        public int pvpPoint;
        public List<OwnedStack> potions = new List<OwnedStack>();
        public List<OwnedItem> items = new List<OwnedItem>();
        public List<OwnedStack> questItems = new List<OwnedStack>();
        /// <summary>
        /// Worn items by slot (Item.TYPE_HEAD .. TYPE_NECKLACE); null where nothing is worn.
        /// </summary>
        public OwnedItem[] equipment = new OwnedItem[Character.EQUIPMENT_SLOTS];
        /// <summary>
        /// Active and passive skill templates known.
        /// </summary>
        public List<int> skills = new List<int>();
        public List<int> passives = new List<int>();
        public int activeSkillPoints;
        public int passiveSkillPoints;
        /// <summary>
        /// Ids of the quests taken.
        /// </summary>
        public List<int> quests = new List<int>();
        public int maxInventory;
        public int maxChest;
        /// <summary>
        /// How far the main story has gone (Player.levelMainStory).
        /// </summary>
        public int storyLevel;
        /// <summary>
        /// The PK flag shown over the character (-1: none).
        /// </summary>
        public int pkFlag = -1;
        /// <summary>
        /// Overpower points (the bar, full at Replies.OVERPOWER_MAX) and the mount ridden (-1:
        /// none).
        /// </summary>
        public int overpower;
        public int mount = -1;

        /// <summary>
        /// What the notice board's motto form, oath and guard popup were answered.
        /// </summary>
        public string motto;
        public bool sworn;
        public bool guard;

        public const int EQUIPMENT_SLOTS = 8;

        public const int FASHION_SLOTS = 5;

        /// <summary>
        /// Worn fashion pieces by slot; null where nothing is worn.
        /// </summary>
        public OwnedItem[] fashion = new OwnedItem[Character.FASHION_SLOTS];

        /// <summary>
        /// What the chest holds; slots of its own.
        /// </summary>
        public List<OwnedStack> chestPotions = new List<OwnedStack>();
        public List<OwnedItem> chestItems = new List<OwnedItem>();

        /// <summary>
        /// The stall (chat-sell): what is listed, at what price, the advert while it sells (null
        /// when not), and the coins its sales have made and not yet been collected.
        /// </summary>
        public List<StallEntry> stall = new List<StallEntry>();
        public string stallAdvert;
        public int stallCoin;
        /// Menu: the day the login gifts' cycle began, the days of it claimed, missed days claimed
        /// since; activity points and how many times each task of the day is done; the location
        /// the client last told (GPS).
        /// </summary>
        public System.DateTime giftStart;
        public List<int> giftsClaimed = new List<int>();
        public int giftMakeups;
        public int activityPoints;
        public List<int> activityCounts = new List<int>();
        public string longitude;
        public string latitude;
        /// Ids of the characters on its friend list.
        /// </summary>
        public List<int> friends = new List<int>();
        /// <summary>
        /// Ids of the system chat messages whose gift it has claimed.
        /// </summary>
        public List<int> claimedSystemChats = new List<int>();
        /// <summary>
        /// When the character last came onto a dungeon map (UTC); its clock runs from then.
        /// </summary>
        public System.DateTime dungeonEntered;
        /// Monsters killed since the last captcha; the captcha waiting for its answer and the jar
        /// game under way (null when none).
        /// </summary>
        public int kills;
        public CaptchaState captcha;
        public LuckyJarState luckyJar;
        /// The monsters defeated for each quest taken (quests), and the quests finished.
        /// </summary>
        public Dictionary<int, int> questKills = new Dictionary<int, int>();
        public List<int> questsDone = new List<int>();
    }

    /// <summary>
    /// A monster living on a map; positions in tiles.
    /// </summary>
    public class Monster
    {
        public int id;
        public int template;
        public int x;
        public int y;
        public int hp;
        public int maxHp;
        public int level;
        /// <summary>
        /// When a dead monster comes back (Environment.TickCount64); 0 while it lives.
        /// </summary>
        public long respawnAt;
    }

    /// <summary>
    /// Something lying on a map to be picked up: coins (kind 0, count the amount), a potion (1) or
    /// an item (2), as ReadMessenge.readItem_Drop's kinds; position in pixels.
    /// </summary>
    public class Drop
    {
        public int id;
        public int kind;
        public int template;
        public int count;
        public int x;
        public int y;
        public int owner;
    }
    /// <summary>
    /// A clan: its members with their ranks (0 head, 1 deputy, 2 elder, 3 warrior), its funds,
    /// its chat and its history (where join requests wait), and the players it has invited.
    /// </summary>
    public class Clan
    {
        public int id;
        public string name;
        public string shortName;
        public string slogan = string.Empty;
        public int level = 1;
        public int xp;
        public int maxMembers = 20;
        public int color = 1;
        public int coin;
        public int gem;
        public List<ClanMember> members = new List<ClanMember>();
        public List<ClanLine> chat = new List<ClanLine>();
        public List<ClanLine> history = new List<ClanLine>();
        public List<int> invited = new List<int>();
        public int lastLine;
        /// <summary>
        /// Who invited each character in invited (told when the invite is refused).
        /// </summary>
        public Dictionary<int, int> inviters = new Dictionary<int, int>();
    }

    public class ClanMember
    {
        public int id;
        public int rank;
        /// <summary>
        /// Dedication: what the member has given, now and in all.
        /// </summary>
        public int points;
        public int allPoints;
    }

    /// <summary>
    /// A line of clan chat or history: who wrote it (-1 the system), what, when (ms since 1970);
    /// a join request names the character asking.
    /// </summary>
    public class ClanLine
    {
        public int id;
        public int from;
        public string text;
        public long time;
        public int asker = -1;
    }
}

namespace GameServer
{
    /// <summary>
    /// A potion stack or an item listed on a stall, at its price (for the whole stack); slots of
    /// the stall's own.
    /// </summary>
    public class StallEntry
    {
        public OwnedStack potion;
        public OwnedItem item;
        public int price;
    }
}
