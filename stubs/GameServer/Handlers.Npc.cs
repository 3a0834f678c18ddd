// Stands in for the game's server, and is not it: talking to the NPCs and their menus, the
// server's dialogs (-9, -115, -117, -120) and their answers, quests, the gates and travel.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Handlers
    {
        /// <summary>
        /// The menus of -2 sub 20 (menuType): the NPC's own menu.
        /// </summary>
        public const int MENU_NPC = 0;

        /// <summary>
        /// The entries of the NPC's menu, as the sub index it sends back.
        /// </summary>
        public const int NPC_SHOP = 0, NPC_CHEST = 1, NPC_SPLIT = 2, NPC_ENHANCE = 3, NPC_REPAIR = 4, NPC_QUESTS = 5, NPC_BOARD = 6, NPC_TRAVEL = 7;

        /// <summary>
        /// The NPC's travel menu (-2 sub 20 menuType) and its entries.
        /// </summary>
        public const int MENU_TRAVEL = 1;

        /// <summary>
        /// The NPC's menu of its shops (-2 sub 20 menuType), whose entries are the shops' ids.
        /// </summary>
        public const int MENU_SHOP = 4;

        public const int TRAVEL_WORLD_MAP = 0, TRAVEL_EAGLE = 1, TRAVEL_BOAT = 2;

        /// <summary>
        /// The boat's crossing in seconds, and the gems that make it faster.
        /// </summary>
        public const int BOAT_SECONDS = 20, BOAT_FASTER_GEMS = 1;

        /// <summary>
        /// The server menu (-115) of the NPC's notice board, and its entries: one of each server
        /// dialog.
        /// </summary>
        public const int MENU_BOARD = 1;

        public const int BOARD_LETTER = 0, BOARD_OATH = 1, BOARD_WARNING = 2, BOARD_WEBSITE = 3, BOARD_MOTTO = 4,
            BOARD_NEWS = 5, BOARD_HINT = 6, BOARD_ALERT = 7, BOARD_COUNTDOWN = 8, BOARD_REQUEST = 9;

        /// <summary>
        /// Ids of the server's dialogs (-9), forms (-117) and popups (-120 type 6).
        /// </summary>
        public const int DIALOG_LETTER = 1, DIALOG_OATH = 2, DIALOG_WARNING = 3, DIALOG_WEBSITE = 4, INPUT_MOTTO = 1, REQUEST_GUARD = 1;

        /// <summary>
        /// Coins in the letter of the notice board.
        /// </summary>
        public const int LETTER_COINS = 100;

        /// <summary>
        /// The NPC each connection talks to, for the picks of its menu.
        /// </summary>
        private readonly Dictionary<Connection, NpcData> talking = new Dictionary<Connection, NpcData>();

        /// <summary>
        /// Connections told that they stand at a gate (-3 sub 5 [0]), and which gate.
        /// </summary>
        private readonly Dictionary<Connection, GateData> atGate = new Dictionary<Connection, GateData>();

        private void registerNpc()
        {
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_INTERACT_NPC, this.talk);
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_DIALOG_NPC, this.npcPick);
            this.on(Cmd_Message.DIALOG_SERVER, 0, this.dialogAnswer);
            // -2 sub 32 also carries the player list dialogs' commands (GlobalService.list_player_dialog,
            // 6 or 7 bytes; 3 for type 2, which has no player id, or 2 when it has no server command
            // either, which lands here too); a server menu's answer has 2.
            this.table.TryGetValue((Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_LIST_PLAYER_DIALOG), out Handler lists);
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_LIST_PLAYER_DIALOG, (c, r) =>
            {
                if (r.available() == 2 || lists == null)
                {
                    this.serverMenuAnswer(c, r);
                }
                else
                {
                    lists(c, r);
                }
            });
            this.on(Cmd_Message.INPUT_DIALOG, 0, this.inputAnswer);
            this.on(Cmd_Message.NOTIFY_MESSAGE, 0, this.popupAnswer);
            this.on(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.ACCEP_CHANGE_MAP, this.throughGate);
            this.on(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_LIST_MAP, this.worldMapGo);
            this.on(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.BENTAU, this.boat);
            // The gate is seen where the player moves: the move's own handler (registered before
            // this), then the gate check.
            Handler move = this.table[(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.OBJ_MOVE)];
            this.on(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.OBJ_MOVE, (c, r) =>
            {
                move(c, r);
                this.checkGate(c);
            });
        }

        /// <summary>
        /// -2 sub 21 [template, id]: talking to an NPC of the player's map opens its menu.
        /// </summary>
        private void talk(Connection c, DataInputStream r)
        {
            r.readShort();
            int id = r.readInt();
            NpcData npc = c.inWorld ? this.world.maps[c.character.map].data.npcs.Find(n => n.id == id) : null;
            if (npc == null)
            {
                return;
            }
            this.talking[c] = npc;
            if (this.luckyJarMenu(c, npc))
            {
                return;
            }
            List<(string, int)> entries = new List<(string, int)>
            {
                ("Shop", NPC_SHOP), ("Chest", NPC_CHEST), ("Split", NPC_SPLIT), ("Enhance", NPC_ENHANCE),
                ("Repair", NPC_REPAIR), ("Quests", NPC_QUESTS), ("Travel", NPC_TRAVEL), ("Notice board", NPC_BOARD),
            };
            c.send(Replies.npcMenu(npc.id, MENU_NPC, npc.talk, entries));
        }

        /// <summary>
        /// -2 sub 20 [type, menu, index]: an entry of an NPC's menu was picked.
        /// </summary>
        private void npcPick(Connection c, DataInputStream r)
        {
            r.readByte();
            short menu = r.readShort();
            sbyte index = r.readByte();
            if (!c.inWorld || !this.talking.TryGetValue(c, out NpcData npc))
            {
                return;
            }
            if (menu == MENU_TRAVEL)
            {
                this.travel(c, index);
                return;
            }
            if (menu == MENU_SHOP)
            {
                this.openShop(c, index);
                return;
            }
            if (menu == MENU_LUCKYJAR)
            {
                this.openLuckyJar(c, index);
                return;
            }
            if (menu == MENU_QUESTS || menu == MENU_QUEST)
            {
                this.questPick(c, npc, menu, index);
                return;
            }
            switch (index)
            {
                case NPC_SHOP:
                    this.npcShop(c, npc);
                    break;
                case NPC_CHEST:
                    this.npcChest(c, npc);
                    break;
                case NPC_SPLIT:
                    this.npcSplit(c, npc);
                    break;
                case NPC_ENHANCE:
                    this.npcEnhance(c, npc);
                    break;
                case NPC_REPAIR:
                    this.npcRepair(c, npc);
                    break;
                case NPC_QUESTS:
                    this.npcQuests(c, npc);
                    break;
                case NPC_TRAVEL:
                    c.send(Replies.npcMenu(npc.id, MENU_TRAVEL, "Where to?", new List<(string, int)>
                    {
                        ("World map", TRAVEL_WORLD_MAP), ("Eagle", TRAVEL_EAGLE), ("Boat", TRAVEL_BOAT),
                        ("Dungeon", TRAVEL_DUNGEON),
                    }));
                    break;
                case NPC_BOARD:
                    c.send(Replies.serverMenu(MENU_BOARD, "Notice board", new List<(int, string)>
                    {
                        (BOARD_LETTER, "Letter"), (BOARD_MOTTO, "Motto"), (BOARD_REQUEST, "Guard"), (BOARD_OATH, "Oath"),
                        (BOARD_WARNING, "Warning"), (BOARD_WEBSITE, "Website"), (BOARD_NEWS, "News"), (BOARD_HINT, "Hint"),
                        (BOARD_ALERT, "Alert"), (BOARD_COUNTDOWN, "Countdown"),
                        (BOARD_RANKING, "Ranking"),
                        (BOARD_CLAN, "Found a clan"),
                    }));
                    break;
            }
        }

        /// <summary>
        /// The NPC's shops, each by its name, for the one to open (Bag, "Tabs, bag, shop, chest..."
        /// fills it: GLOBAL_OPEN_SHOP).
        /// </summary>
        private void npcShop(Connection c, NpcData npc)
        {
            List<(string, int)> shops = this.world.data.shops.shops.FindAll(x => x.npc == npc.id).ConvertAll(x => (x.name, x.id));
            if (shops.Count > 0)
            {
                c.send(Replies.npcMenu(npc.id, MENU_SHOP, "Which shop?", shops));
            }
        }

        /// <summary>
        /// The chest (Bag fills it: GLOBAL_PLAYER_CHEST).
        /// </summary>
        private void npcChest(Connection c, NpcData npc)
        {
            this.openChest(c);
        }

        /// <summary>
        /// The split screen (Upgrade fills it: -111 [2]).
        /// </summary>
        private void npcSplit(Connection c, NpcData npc)
        {
            this.openSplit(c);
        }

        /// <summary>
        /// The enhance screen (Upgrade fills it: -111 [3]).
        /// </summary>
        private void npcEnhance(Connection c, NpcData npc)
        {
            this.openEnhance(c);
        }

        /// <summary>
        /// The repair screen (Upgrade fills it: -111 [5]).
        /// </summary>
        private void npcRepair(Connection c, NpcData npc)
        {
            this.openRepair(c);
        }

        /// <summary>
        /// The NPC's quests (Handlers.Quest.cs).
        /// </summary>
        private void npcQuests(Connection c, NpcData npc)
        {
            this.questMenu(c, npc);
        }

        /// <summary>
        /// -2 sub 32 [menu, entry]: an entry of a server menu (-115) was picked. The notice board's
        /// entries each show one kind of server dialog, or the ranking (Handlers.Lists.cs), whose
        /// characters' menus are answered there.
        /// </summary>
        private void serverMenuAnswer(Connection c, DataInputStream r)
        {
            sbyte menu = r.readByte();
            sbyte entry = r.readByte();
            if (c.inWorld && menu == MENU_DUNGEON)
            {
                this.enterDungeon(c, entry);
                return;
            }
            if (c.inWorld && menu == MENU_RANKED)
            {
                this.rankedMenuAnswer(c, entry);
                return;
            }
            if (!c.inWorld || menu != MENU_BOARD)
            {
                return;
            }
            switch (entry)
            {
                case BOARD_LETTER:
                    c.send(Replies.dialog(DIALOG_LETTER, 0, "A letter for you, with " + LETTER_COINS + " coins.", new List<(string, int)> { ("Take it", 1), ("Leave it", 0) }));
                    break;
                case BOARD_OATH:
                    c.send(Replies.dialog(DIALOG_OATH, 1, "Swear to guard the village.", new List<(string, int)> { ("I swear", 1) }));
                    break;
                case BOARD_WARNING:
                    c.send(Replies.dialog(DIALOG_WARNING, 2, "Wolves roam the field.", new List<(string, int)> { ("Understood", 1) }));
                    break;
                case BOARD_WEBSITE:
                    c.send(Replies.dialogLink(DIALOG_WEBSITE, "The village's page.", "http://village.game.example/"));
                    break;
                case BOARD_MOTTO:
                    c.send(Replies.input(INPUT_MOTTO, "Your motto", new List<(string, int, int)> { ("Motto", 30, 0) }));
                    break;
                case BOARD_NEWS:
                    c.send(Replies.notice(2, "The market opens at dawn."));
                    break;
                case BOARD_HINT:
                    c.send(Replies.notice(3, "Talk to the elder for work."));
                    break;
                case BOARD_ALERT:
                    c.send(Replies.notice(4, "A storm is coming."));
                    break;
                case BOARD_COUNTDOWN:
                    c.send(Replies.noticeCount("The gate closes soon.", 3));
                    break;
                case BOARD_REQUEST:
                    c.send(Replies.requestPopup("Join the village guard?", REQUEST_GUARD));
                    break;
                case BOARD_RANKING:
                    this.ranking(c);
                    break;
                case BOARD_CLAN:
                    c.send(Replies.input(INPUT_CLAN, "Your clan's name", new List<(string, int, int)> { ("Name", 12, 0) }));
                    break;
            }
        }

        /// <summary>
        /// -9 [dialog, value]: a button of a server dialog was pressed.
        /// </summary>
        private void dialogAnswer(Connection c, DataInputStream r)
        {
            short id = r.readShort();
            sbyte value = r.readByte();
            if (!c.inWorld)
            {
                return;
            }
            Character ch = c.character;
            if (id == DIALOG_LETTER && value == 1)
            {
                ch.coin += LETTER_COINS;
                this.world.save();
                c.send(Replies.inventory(this.world.data, ch));
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "You take " + LETTER_COINS + " coins."));
            }
            else if (id == DIALOG_OATH && value == 1)
            {
                ch.sworn = true;
                this.world.save();
                c.send(Replies.notice(Replies.NOTICE_MESSAGE, "You have sworn."));
            }
        }

        /// <summary>
        /// -117 [form, count, texts]: a server form was filled in.
        /// </summary>
        private void inputAnswer(Connection c, DataInputStream r)
        {
            short id = r.readShort();
            string[] texts = new string[r.readByte()];
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i] = r.readUTF();
            }
            if (c.inWorld && id == INPUT_CLAN && texts.Length == 1)
            {
                this.clanFound(c, texts[0]);
                return;
            }
            if (!c.inWorld || id != INPUT_MOTTO || texts.Length != 1)
            {
                return;
            }
            if (texts[0].Trim().Length == 0)
            {
                c.send(Replies.notice(Replies.NOTICE_DIALOG, "A motto has words."));
                return;
            }
            c.character.motto = texts[0].Trim();
            this.world.save();
            c.send(Replies.notice(Replies.NOTICE_MESSAGE, "Your motto: " + c.character.motto));
        }

        /// <summary>
        /// -120 [6, popup, 0 OK / 1 Cancel]: the answer to an OK/Cancel popup.
        /// </summary>
        private void popupAnswer(Connection c, DataInputStream r)
        {
            sbyte type = r.readByte();
            short id = r.readShort();
            sbyte answer = r.readByte();
            if (!c.inWorld || type != 6 || id != REQUEST_GUARD)
            {
                return;
            }
            c.character.guard = answer == 0;
            this.world.save();
            c.send(Replies.notice(Replies.NOTICE_MESSAGE, c.character.guard ? "Welcome to the guard." : "Maybe another time."));
        }

        /// <summary>
        /// Within this many pixels of a gate the player stands at it.
        /// </summary>
        public const int GATE_RANGE = World.TILE * 2;

        /// <summary>
        /// After a move: a player reaching a gate is told so once (-3 sub 5 [0]), and asks to go
        /// through.
        /// </summary>
        private void checkGate(Connection c)
        {
            if (!c.inWorld)
            {
                return;
            }
            Character ch = c.character;
            GateData gate = this.world.maps[ch.map].data.gates.Find(g =>
                Math.Abs(g.x * World.TILE + World.TILE / 2 - ch.x) <= GATE_RANGE && Math.Abs(g.y * World.TILE - ch.y) <= GATE_RANGE);
            if (gate == null)
            {
                this.atGate.Remove(c);
            }
            else if (!this.atGate.ContainsKey(c))
            {
                this.atGate[c] = gate;
                c.send(Replies.atGate(0));
            }
        }

        /// <summary>
        /// -3 sub 5: through the gate the player stands at, to the map it leads to, beside the
        /// gate there that leads back (or at its spawn).
        /// </summary>
        private void throughGate(Connection c, DataInputStream r)
        {
            if (!c.inWorld || !this.atGate.TryGetValue(c, out GateData gate) || !this.world.maps.ContainsKey(gate.to))
            {
                return;
            }
            int from = c.character.map;
            MapData to = this.world.maps[gate.to].data;
            GateData back = to.gates.Find(g => g.to == from);
            int x = back == null ? to.spawn[0] : back.x + (back.x < to.tiles[0].Length / 2 ? 4 : -4);
            int y = back == null ? to.spawn[1] : back.y;
            this.moveTo(c, to.id, x, y);
        }

        /// <summary>
        /// Puts the player on the map at the tile (the row its ground) and sends the map.
        /// </summary>
        public void moveTo(Connection c, int map, int x, int y)
        {
            Character ch = c.character;
            ch.map = map;
            ch.x = x * World.TILE + World.TILE / 2;
            ch.y = y * World.TILE;
            this.atGate.Remove(c);
            this.talking.Remove(c);
            this.world.save();
            c.send(Replies.changeMap(this.world, c, this.world.maps[map]));
            this.dungeonInfo(c, true);
        }
        /// <summary>
        /// Connections on the boat, and the map it brings them to.
        /// </summary>
        private readonly Dictionary<Connection, int> boating = new Dictionary<Connection, int>();

        /// <summary>
        /// The map the eagle and the boat go to from the player's: the first other one that is not
        /// a dungeon.
        /// </summary>
        private int otherMap(Character ch)
        {
            foreach (MapData m in this.world.data.maps.maps)
            {
                if (m.id != ch.map && m.dungeonSeconds == 0)
                {
                    return m.id;
                }
            }
            return ch.map;
        }

        /// <summary>
        /// An entry of the NPC's travel menu: the world map (-2 sub 13) to pick a map from; the
        /// eagle (-3 sub 29), which carries the player off before the map changes; the boat (-3
        /// sub 36).
        /// </summary>
        private void travel(Connection c, int index)
        {
            Character ch = c.character;
            if (index == TRAVEL_WORLD_MAP)
            {
                c.send(Replies.worldMap(this.world.data.maps.maps.FindAll(m => m.dungeonSeconds == 0).ConvertAll(m => m.id), 0));
            }
            else if (index == TRAVEL_EAGLE)
            {
                int to = this.otherMap(ch);
                c.send(Replies.eagle(ch.id));
                MapData d = this.world.maps[to].data;
                this.moveTo(c, to, d.spawn[0], d.spawn[1]);
            }
            else if (index == TRAVEL_BOAT)
            {
                this.boating[c] = this.otherMap(ch);
                c.send(Replies.boat(ReadMessenge.BENTAU_START, BOAT_SECONDS, BOAT_FASTER_GEMS));
            }
            else if (index == TRAVEL_DUNGEON)
            {
                this.dungeonMenu(c);
            }
        }

        /// <summary>
        /// -2 sub 13 [map, server index]: Go on the world map; the map's fare is paid on arrival.
        /// </summary>
        private void worldMapGo(Connection c, DataInputStream r)
        {
            short map = r.readShort();
            r.readByte();
            if (!c.inWorld || map == c.character.map || !this.world.maps.TryGetValue(map, out GameMap to))
            {
                return;
            }
            Character ch = c.character;
            if (ch.coin < to.data.fare)
            {
                c.send(Replies.notice(Replies.NOTICE_DIALOG, "The trip costs " + to.data.fare + " coins."));
                return;
            }
            ch.coin -= to.data.fare;
            this.moveTo(c, map, to.data.spawn[0], to.data.spawn[1]);
            c.send(Replies.inventory(this.world.data, ch));
        }

        /// <summary>
        /// -3 sub 36 [type]: on the boat, 2 asks to go faster (for gems), 1 says the crossing is
        /// over, and the player lands on the other map.
        /// </summary>
        private void boat(Connection c, DataInputStream r)
        {
            sbyte type = r.readByte();
            if (!c.inWorld || !this.boating.TryGetValue(c, out int to))
            {
                return;
            }
            Character ch = c.character;
            if (type == ReadMessenge.BENTAU_FASTER)
            {
                if (ch.gem < BOAT_FASTER_GEMS)
                {
                    c.send(Replies.notice(Replies.NOTICE_DIALOG, "Going faster costs " + BOAT_FASTER_GEMS + " gems."));
                    return;
                }
                ch.gem -= BOAT_FASTER_GEMS;
                this.world.save();
                c.send(Replies.boat(ReadMessenge.BENTAU_FASTER, 0, 0));
            }
            else if (type == ReadMessenge.BENTAU_END)
            {
                this.boating.Remove(c);
                MapData d = this.world.maps[to].data;
                this.moveTo(c, to, d.spawn[0], d.spawn[1]);
                c.send(Replies.inventory(this.world.data, ch));
            }
        }
    }
}
