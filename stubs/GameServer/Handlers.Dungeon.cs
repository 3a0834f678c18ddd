// Stands in for the game's server, and is not it: the dungeon maps against the clock, listed in a
// server menu from the NPC's travel menu, and their clock (-2 sub 35) while the player is on one.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Handlers
    {
        /// <summary>
        /// The NPC's travel menu entry that lists the dungeons, and the server menu (-115) of
        /// them; its entries are the dungeon maps' ids.
        /// </summary>
        public const int TRAVEL_DUNGEON = 3, MENU_DUNGEON = 70;

        /// <summary>
        /// The dungeon maps, as a server menu to pick one from.
        /// </summary>
        private void dungeonMenu(Connection c)
        {
            List<(int, string)> entries = new List<(int, string)>();
            foreach (MapData m in this.world.data.maps.maps)
            {
                if (m.dungeonSeconds > 0)
                {
                    entries.Add((m.id, m.name));
                }
            }
            c.send(Replies.serverMenu(MENU_DUNGEON, "Dungeons", entries));
        }

        /// <summary>
        /// The dungeon map picked from the menu: the player goes to its spawn, and its clock
        /// starts.
        /// </summary>
        private void enterDungeon(Connection c, int map)
        {
            if (!this.world.maps.TryGetValue(map, out GameMap to) || to.data.dungeonSeconds <= 0 || c.character.map == map)
            {
                return;
            }
            this.moveTo(c, map, to.data.spawn[0], to.data.spawn[1]);
        }

        /// <summary>
        /// After the player's map was sent: on a dungeon map, its clock (the start of a dungeon
        /// against the clock, ReadMessenge.readPhuBan_Khi); arriving from another map starts it
        /// anew, entering the world on it goes on with the time left.
        /// </summary>
        private void dungeonInfo(Connection c, bool arriving)
        {
            Character ch = c.character;
            MapData map = this.world.maps[ch.map].data;
            if (map.dungeonSeconds <= 0)
            {
                return;
            }
            if (arriving)
            {
                ch.dungeonEntered = DateTime.UtcNow;
                this.world.save();
            }
            int left = map.dungeonSeconds - (int)(DateTime.UtcNow - ch.dungeonEntered).TotalSeconds;
            c.send(Replies.dungeonClock(map.id, Math.Clamp(left, 0, map.dungeonSeconds), map.dungeonSeconds));
        }
    }
}
