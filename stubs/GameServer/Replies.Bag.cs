// Stands in for the game's server, and is not it: the replies of the bag, the shop, the chest, the
// skills and the stall, each laid out as the client's reader of it reads (named at each method).
namespace GameServer
{
    public static partial class Replies
    {
        /// <summary>
        /// ReadMessenge.update_hp_mp: hp (0) or mp (1), the change, the new value, and the player
        /// (object kind 0) it belongs to.
        /// </summary>
        public static Message hpMp(int type, int change, int value, int playerId)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_UPDATE_HP_MP);
            DataOutputStream o = m.writer();
            o.writeByte(type);
            o.writeInt(change);
            o.writeInt(value);
            o.writeInt(playerId);
            o.writeByte(0);
            return m;
        }

        /// <summary>
        /// ReadMessenge.update_maxHp_maxMp: max hp, max mp, hp, mp.
        /// </summary>
        public static Message maxHpMp(int maxHp, int maxMp, Character c)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_UPDATE_MAX_MP_HP);
            DataOutputStream o = m.writer();
            o.writeInt(maxHp);
            o.writeInt(maxMp);
            o.writeInt(c.hp);
            o.writeInt(c.mp);
            return m;
        }
    }
}
