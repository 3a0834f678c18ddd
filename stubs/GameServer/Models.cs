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
        /// What the notice board's motto form, oath and guard popup were answered.
        /// </summary>
        public string motto;
        public bool sworn;
        public bool guard;

        public const int EQUIPMENT_SLOTS = 8;

        public const int FASHION_SLOTS = 5;

        /// <summary>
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
    }
}
