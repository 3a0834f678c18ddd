// Stands in for the game's server, and is not it: the world's state (accounts, characters, the
// maps and their monsters) and the rules that change it. Callers hold the World's lock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
    /// <summary>
    /// A map of the world with what lives on it now.
    /// </summary>
    public class GameMap
    {
        public MapData data;
        public List<Monster> monsters = new List<Monster>();
    }

    public class World
    {
        public class AccountsFile
        {
            public List<Account> accounts = new List<Account>();
        }

        /// <summary>
        /// Pixels per tile, as the client's LoadMap.wTile.
        /// </summary>
        public const int TILE = 16;

        public readonly GameData data;

        public readonly List<Account> accounts;

        public readonly Dictionary<int, GameMap> maps = new Dictionary<int, GameMap>();

        /// <summary>
        /// The connections whose character is in the world.
        /// </summary>
        public readonly List<Connection> players = new List<Connection>();

        private readonly string saveFolder;

        /// <summary>
        /// Accounts come from the save folder's accounts.json when there is one, else from the
        /// data folder's.
        /// </summary>
        public World(GameData data, string dataFolder, string saveFolder)
        {
            this.data = data;
            this.saveFolder = saveFolder;
            string file = Path.Combine(dataFolder, "accounts.json");
            if (saveFolder != null && File.Exists(Path.Combine(saveFolder, "accounts.json")))
            {
                file = Path.Combine(saveFolder, "accounts.json");
            }
            this.accounts = JsonSerializer.Deserialize<AccountsFile>(File.ReadAllText(file), GameData.Json).accounts;
            foreach (MapData m in data.maps.maps)
            {
                GameMap map = new GameMap();
                map.data = m;
                foreach (MapMonsterData mm in m.monsters)
                {
                    MonsterData t = data.monster(mm.template);
                    Monster mon = new Monster();
                    mon.id = map.monsters.Count + 1;
                    mon.template = t.id;
                    mon.x = mm.x;
                    mon.y = mm.y;
                    mon.hp = mon.maxHp = t.maxHp;
                    mon.level = t.level;
                    map.monsters.Add(mon);
                }
                this.maps[m.id] = map;
            }
        }

        public Account account(string user)
        {
            return this.accounts.Find(a => a.user == user);
        }

        /// <summary>
        /// A "new play" account with a made-up name and password.
        /// </summary>
        public Account createTemporaryAccount()
        {
            int n = 1;
            while (this.account("guest" + n) != null)
            {
                n++;
            }
            const string letters = "abcdefghijkmnpqrstuvwxyz23456789";
            char[] pass = new char[8];
            for (int i = 0; i < pass.Length; i++)
            {
                pass[i] = letters[Random.Shared.Next(letters.Length)];
            }
            Account a = new Account();
            a.user = "guest" + n;
            a.password = new string(pass);
            a.temporary = true;
            this.accounts.Add(a);
            this.save();
            return a;
        }

        /// <summary>
        /// Makes a character of the class on the account, dressed and equipped as the class
        /// starts, at the start map's spawn. Returns the reason when it can't.
        /// </summary>
        public string createCharacter(Account account, string name, int classId, out Character made)
        {
            made = null;
            ClassData cls = this.data.characterClass(classId);
            List<int> len = this.data.classes.nameLength;
            if (cls == null)
            {
                return "Choose a hero first.";
            }
            if (name.Length < len[0] || name.Length > len[1] || !World.isPlainName(name))
            {
                return "A name has " + len[0] + " to " + len[1] + " letters or digits.";
            }
            foreach (Account a in this.accounts)
            {
                if (a.characters.Exists(x => string.Equals(x.name, name, StringComparison.OrdinalIgnoreCase)))
                {
                    return "The name " + name + " is taken.";
                }
            }
            if (account.characters.Count >= this.data.classes.maxCharacters)
            {
                return "This account has no room for another character.";
            }
            StartData start = this.data.classes.start;
            MapData map = this.data.map(start.map);
            Character c = new Character();
            int id = 0;
            foreach (Account a in this.accounts)
            {
                foreach (Character x in a.characters)
                {
                    id = Math.Max(id, x.id);
                }
            }
            c.id = id + 1;
            c.name = name;
            c.classId = classId;
            c.gender = cls.gender;
            c.parts = new PartsData { head = cls.parts.head, hair = cls.parts.hair, face = cls.parts.face, bag = cls.parts.bag, body = cls.parts.body, leg = cls.parts.leg };
            c.level = 1;
            c.map = map.id;
            c.x = map.spawn[0] * World.TILE + World.TILE / 2;
            c.y = map.spawn[1] * World.TILE;
            c.coin = start.coin;
            c.gem = start.gem;
            foreach (PotionStackData p in start.potions)
            {
                c.potions.Add(new OwnedStack { slot = World.nextSlot(c), template = p.template, count = p.count });
            }
            foreach (PotionStackData q in start.questItems)
            {
                c.questItems.Add(new OwnedStack { slot = World.nextSlot(c), template = q.template, count = q.count });
            }
            foreach (int t in start.items)
            {
                c.items.Add(this.newItem(t, World.nextSlot(c)));
            }
            foreach (int t in cls.equipment)
            {
                OwnedItem item = this.newItem(t, -1);
                c.equipment[this.data.item(t).type] = item;
            }
            c.skills.AddRange(cls.skills);
            c.activeSkillPoints = start.activeSkillPoints;
            c.passiveSkillPoints = start.passiveSkillPoints;
            c.maxInventory = start.maxInventory;
            c.maxChest = start.maxChest;
            c.storyLevel = start.storyLevel;
            c.hp = this.attributes(c)[World.ATTR_HP];
            c.mp = this.attributes(c)[World.ATTR_MP];
            account.characters.Add(c);
            this.save();
            made = c;
            return null;
        }

        private static bool isPlainName(string name)
        {
            foreach (char ch in name)
            {
                if (!(ch >= 'a' && ch <= 'z') && !(ch >= 'A' && ch <= 'Z') && !(ch >= '0' && ch <= '9'))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Bag slots are shared by potions, items and quest items.
        /// </summary>
        private static int nextSlot(Character c)
        {
            int slot = 0;
            while (c.potions.Exists(x => x.slot == slot) || c.items.Exists(x => x.slot == slot) || c.questItems.Exists(x => x.slot == slot))
            {
                slot++;
            }
            return slot;
        }

        private OwnedItem newItem(int template, int slot)
        {
            OwnedItem item = new OwnedItem();
            item.slot = slot;
            item.template = template;
            foreach (ValueData v in this.data.item(template).attributes)
            {
                item.attributes.Add(new ValueData { id = v.id, value = v.value });
            }
            return item;
        }

        public const int ATTR_HP = 0;

        public const int ATTR_MP = 1;

        /// <summary>
        /// The character's attributes, indexed by attribute id: the class's at its level, plus
        /// what it wears and its passive skills give.
        /// </summary>
        public int[] attributes(Character c)
        {
            int[] total = this.equipmentAttributes(c);
            foreach (ClassAttributeData a in this.data.characterClass(c.classId).attributes)
            {
                total[a.id] += a.value + a.perLevel * (c.level - 1);
            }
            foreach (int t in c.passives)
            {
                foreach (SkillData s in this.data.skills.passive)
                {
                    SkillLevelData lv = s.levels.Find(x => x.template == t);
                    if (lv != null)
                    {
                        foreach (ValueData v in lv.attributes)
                        {
                            total[v.id] += v.value;
                        }
                    }
                }
            }
            return total;
        }

        /// <summary>
        /// The part of the attributes that worn items give.
        /// </summary>
        public int[] equipmentAttributes(Character c)
        {
            int[] total = new int[this.data.attributes.attributes.Count];
            foreach (OwnedItem item in c.equipment)
            {
                if (item != null)
                {
                    foreach (ValueData v in item.attributes)
                    {
                        total[v.id] += v.value;
                    }
                }
            }
            return total;
        }

        /// <summary>
        /// Experience needed to leave the character's level.
        /// </summary>
        public int expToNextLevel(Character c)
        {
            List<int> table = this.data.classes.expToNextLevel;
            return table[Math.Min(c.level, table.Count) - 1];
        }

        /// <summary>
        /// Writes the accounts to the save folder's accounts.json, when there is a save folder.
        /// </summary>
        public void save()
        {
            if (this.saveFolder == null)
            {
                return;
            }
            Directory.CreateDirectory(this.saveFolder);
            AccountsFile f = new AccountsFile();
            f.accounts = this.accounts;
            string path = Path.Combine(this.saveFolder, "accounts.json");
            File.WriteAllText(path + ".tmp", JsonSerializer.Serialize(f, GameData.Json));
            File.Move(path + ".tmp", path, true);
        }

        /// <summary>
        /// The character of that id on any account, or null.
        /// </summary>
        public Character character(int id)
        {
            foreach (Account a in this.accounts)
            {
                Character c = a.characters.Find(x => x.id == id);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }
    }
}
