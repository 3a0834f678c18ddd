// Stands in for the game's server, and is not it: the player lists (-2 sub 32), laid out as
// ReadMessenge.showListPlayer reads them.
using System.Collections.Generic;

namespace GameServer
{
    public static partial class Replies
    {
        /// <summary>
        /// ReadMessenge.showListPlayer, type 1 (LISTPLAYER_LEOHANG, no sub type): the caption, the
        /// name of the server command and its code (which the rows send back), the rank's name,
        /// the rows, and 1 for rows that show the character; each row its id, name, level, parts,
        /// clan (-1, or its id, short name and the colour of its name, MainClan's colorName), then
        /// its place (a short, as the reader takes it from a server of version 20 or below, which
        /// does not send its version).
        /// </summary>
        public static Message ranking(string caption, string command, int serverCommand, List<(Character c, Clan clan, int place)> rows)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_LIST_PLAYER_DIALOG);
            DataOutputStream o = m.writer();
            o.writeByte(Handlers.LIST_RANKING);
            o.writeUTF(caption);
            o.writeUTF(command);
            o.writeUTF("Rank");
            o.writeByte(serverCommand);
            o.writeShort(rows.Count);
            o.writeByte(1);
            foreach ((Character c, Clan clan, int place) row in rows)
            {
                o.writeInt(row.c.id);
                o.writeUTF(row.c.name);
                o.writeShort(row.c.level);
                Replies.parts(o, row.c.parts);
                if (row.clan == null)
                {
                    o.writeShort(-1);
                }
                else
                {
                    o.writeShort(row.clan.id);
                    o.writeUTF(row.clan.shortName);
                    o.writeByte(row.clan.color);
                }
                o.writeShort(row.place);
            }
            return m;
        }
    }
}
