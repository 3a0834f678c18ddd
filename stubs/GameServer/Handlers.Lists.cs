// Stands in for the game's server, and is not it: the player lists of -2 sub 32 (a ranking of the
// world's characters by level), the action sent back from a row, and the server menu (-115) that
// answers it, with what the player picks there.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Handlers
    {
        /// <summary>
        /// The notice board's entry (MENU_BOARD) that asks for the ranking.
        /// </summary>
        public const int BOARD_RANKING = 10;

        /// <summary>
        /// The ranking's list type (ReadMessenge.LISTPLAYER_LEOHANG), the action its rows send back
        /// (the list's server command) and how many characters it shows.
        /// </summary>
        public const int LIST_RANKING = 1, RANKING_OPTIONS = 1, RANKING_SIZE = 10;

        /// <summary>
        /// The server menu (-115) of a ranked character, sent for the action on his row, and its
        /// entries.
        /// </summary>
        public const int MENU_RANKED = 90;

        public const int RANKED_INFO = 0, RANKED_ADD_FRIEND = 1;

        /// <summary>
        /// The character each connection last asked about from the ranking, for the picks of his
        /// menu.
        /// </summary>
        private readonly Dictionary<Connection, int> rankedPick = new Dictionary<Connection, int>();

        /// <summary>
        /// Registered before registerNpc, which answers the 2-byte messages of this code (a server
        /// menu's pick) and passes the others (GlobalService.list_player_dialog) here.
        /// </summary>
        private void registerLists()
        {
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_LIST_PLAYER_DIALOG, this.listAction);
        }

        /// <summary>
        /// The ranking: the world's characters by level (then experience, then name), the best
        /// RANKING_SIZE of them, and the asker's own place if it is further down.
        /// </summary>
        private void ranking(Connection c)
        {
            List<Character> all = new List<Character>();
            foreach (Account a in this.world.accounts)
            {
                all.AddRange(a.characters);
            }
            all.Sort((x, y) => x.level != y.level ? y.level.CompareTo(x.level)
                : x.exp != y.exp ? y.exp.CompareTo(x.exp) : string.CompareOrdinal(x.name, y.name));
            List<(Character, Clan, int)> rows = new List<(Character, Clan, int)>();
            for (int i = 0; i < all.Count; i++)
            {
                if (i < RANKING_SIZE || all[i] == c.character)
                {
                    rows.Add((all[i], this.clanOf(all[i].id), i + 1));
                }
            }
            c.send(Replies.ranking("Ranking by level", "Options", RANKING_OPTIONS, rows));
        }

        /// <summary>
        /// -2 sub 32 [type, action, character id (not for type 2), server command (if any)]: a
        /// command of a player list. The ranking's server command on a row answers with that
        /// character's menu.
        /// </summary>
        private void listAction(Connection c, DataInputStream r)
        {
            sbyte type = r.readByte();
            sbyte action = r.readByte();
            if (!c.inWorld || type != LIST_RANKING || action != RANKING_OPTIONS)
            {
                return;
            }
            Character other = this.world.character(r.readInt());
            if (other == null)
            {
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "No such player."));
                return;
            }
            this.rankedPick[c] = other.id;
            List<(int, string)> entries = new List<(int, string)> { (RANKED_INFO, "Information") };
            if (other != c.character && !c.character.friends.Contains(other.id))
            {
                entries.Add((RANKED_ADD_FRIEND, "Add friend"));
            }
            c.send(Replies.serverMenu(MENU_RANKED, other.name + " Lv." + other.level, entries));
        }

        /// <summary>
        /// The pick of a ranked character's menu (-2 sub 32 [MENU_RANKED, entry], through
        /// serverMenuAnswer): his information, or him as a friend.
        /// </summary>
        private void rankedMenuAnswer(Connection c, int entry)
        {
            Character other = this.rankedPick.TryGetValue(c, out int id) ? this.world.character(id) : null;
            if (other == null)
            {
                return;
            }
            if (entry == RANKED_INFO)
            {
                c.send(Replies.playerInfo(this.world, other));
            }
            else if (entry == RANKED_ADD_FRIEND)
            {
                this.addFriend(c, other);
            }
        }
    }
}
