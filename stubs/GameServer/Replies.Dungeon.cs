// Stands in for the game's server, and is not it: the dungeons' replies, laid out as the client's
// reader of each reads (named at each method).
namespace GameServer
{
    public static partial class Replies
    {
        /// <summary>
        /// ReadMessenge.phuban_Info, a dungeon against the clock (PHUBAN_TYPE_KHI), its start
        /// (readPhuBan_Khi): the map, the seconds left and the seconds of the whole visit.
        /// </summary>
        public static Message dungeonClock(int map, int left, int seconds)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_PHUBANG_INFO);
            DataOutputStream o = m.writer();
            o.writeByte(ReadMessenge.PHUBAN_TYPE_KHI);
            o.writeByte(ReadMessenge.PHUBAN_START);
            o.writeShort(map);
            o.writeShort(left);
            o.writeShort(seconds);
            return m;
        }
    }
}
