// Stands in for the game's server, and is not it: the replies of play on the map, each laid out
// as the client's reader of it reads (ReadMessenge, named at each method).
using System.Collections.Generic;

namespace GameServer
{
    public static partial class Replies
    {
        /// <summary>
        /// Kinds of object on the map as the messages name them: players, monsters, NPCs.
        /// </summary>
        public const sbyte OBJ_PLAYER = 0;
        public const sbyte OBJ_MONSTER = 1;

        /// <summary>
        /// GLOBAL_UPDATE_HP_MP: which one changed.
        /// </summary>
        public const sbyte HP = 0;
        public const sbyte MP = 1;

        /// <summary>
        /// ReadMessenge.move: one record (kind, id, position in pixels, how it moves).
        /// </summary>
        public static Message move(sbyte kind, int id, int x, int y, sbyte type)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.OBJ_MOVE);
            DataOutputStream o = m.writer();
            o.writeByte(kind);
            o.writeInt(id);
            o.writeShort(x);
            o.writeShort(y);
            o.writeByte(type);
            return m;
        }

        /// <summary>
        /// ReadMessenge.playerResetPoint: the player put back where the server has it.
        /// </summary>
        public static Message resetPoint(Character c)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.PLAYER_RESET_POINT);
            m.writer().writeInt(c.id);
            m.writer().writeShort(c.x);
            m.writer().writeShort(c.y);
            return m;
        }

        /// <summary>
        /// ReadMessenge.attack: the attacker, the skill, each target's kind, id, hp lost and hp
        /// left with no extra effects, then the skill's target point.
        /// </summary>
        public static Message attack(sbyte kind, int id, int skill, List<(sbyte kind, int id, int lost, int left)> targets, int x, int y)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.ATTACK);
            DataOutputStream o = m.writer();
            o.writeByte(kind);
            o.writeInt(id);
            o.writeShort(skill);
            o.writeByte(targets.Count);
            foreach ((sbyte kind, int id, int lost, int left) t in targets)
            {
                o.writeByte(t.kind);
                o.writeInt(t.id);
                o.writeInt(t.lost);
                o.writeInt(t.left);
                o.writeByte(0);
            }
            o.writeInt(x);
            o.writeInt(y);
            return m;
        }

        /// <summary>
        /// ReadMessenge.update_hp_mp: which, the change, the new value, and whose.
        /// </summary>
        public static Message mapHpMp(sbyte which, int change, int value, int id, sbyte kind)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_UPDATE_HP_MP);
            DataOutputStream o = m.writer();
            o.writeByte(which);
            o.writeInt(change);
            o.writeInt(value);
            o.writeInt(id);
            o.writeByte(kind);
            return m;
        }

        /// <summary>
        /// ReadMessenge.update_xp 0: the percent and hundredths gained, the level, and the percent
        /// and hundredths of it done (as mainCharInfo).
        /// </summary>
        public static Message exp(World w, Character c, int gained)
        {
            int need = w.expToNextLevel(c);
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_UPDATE_XP);
            DataOutputStream o = m.writer();
            o.writeByte(0);
            o.writeByte((int)((long)gained * 100 / need));
            o.writeByte((int)((long)gained * 10000 / need % 100));
            o.writeShort(c.level);
            o.writeShort((int)((long)c.exp * 100 / need));
            o.writeByte((int)((long)c.exp * 10000 / need % 100));
            return m;
        }

        /// <summary>
        /// ReadMessenge.update_xp 1: the new level.
        /// </summary>
        public static Message levelUp(Character c)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_UPDATE_XP);
            m.writer().writeByte(1);
            m.writer().writeShort(c.level);
            return m;
        }

        /// <summary>
        /// ReadMessenge.notify_dead: the killer's kind and id, the victim's.
        /// </summary>
        public static Message die(sbyte killerKind, int killer, sbyte kind, int id)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.OBJ_DIE);
            DataOutputStream o = m.writer();
            o.writeByte(killerKind);
            o.writeInt(killer);
            o.writeByte(kind);
            o.writeInt(id);
            return m;
        }

        /// <summary>
        /// ReadMessenge.notify_respawn: kind, id, hp.
        /// </summary>
        public static Message respawn(sbyte kind, int id, int hp)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.NOTIFY_RESPAWN);
            m.writer().writeByte(kind);
            m.writer().writeInt(id);
            m.writer().writeInt(hp);
            return m;
        }

        /// <summary>
        /// ReadMessenge.drop_item 0 (readItem_Drop): the drop's id, kind, template (the amount for
        /// coins, then the money kind 0), its owner, and the kind and id of what dropped it.
        /// </summary>
        public static Message drop(Drop d, sbyte fromKind, int from)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.DROP_ITEM);
            DataOutputStream o = m.writer();
            o.writeByte(0);
            o.writeShort(d.id);
            o.writeByte(d.kind);
            if (d.kind == 0)
            {
                o.writeShort(d.count);
                o.writeByte(0);
            }
            else
            {
                o.writeShort(d.template);
            }
            o.writeInt(d.owner);
            o.writeByte(fromKind);
            o.writeInt(from);
            return m;
        }

        /// <summary>
        /// ReadMessenge.drop_item 1: the drop's id and kind, and who picked it.
        /// </summary>
        public static Message picked(Drop d, int owner)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.DROP_ITEM);
            DataOutputStream o = m.writer();
            o.writeByte(1);
            o.writeShort(d.id);
            o.writeByte(d.kind);
            o.writeInt(owner);
            return m;
        }

        /// <summary>
        /// ReadMessenge.get_popupDie_info: 0 for a living player; else 1, the wait in seconds and
        /// the gems it costs to come back at once.
        /// </summary>
        public static Message deathInfo(bool dead, int seconds, int gems)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.PLAYER_DIE);
            m.writer().writeByte(dead ? 1 : 0);
            if (dead)
            {
                m.writer().writeShort(seconds);
                m.writer().writeShort(gems);
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.monsterInfo: one monster, as in CHANGE_MAP.
        /// </summary>
        public static Message monsterInfo(Monster mon)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.MONSTER_INFO);
            Replies.monster(m.writer(), mon);
            return m;
        }

        /// <summary>
        /// ReadMessenge.otherPlayerInfo: a player (readPlayer), then 0: it appears in place.
        /// </summary>
        public static Message otherPlayer(World w, Character c)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.OTHER_PLAYER_INFO);
            m.writer().writeByte(Replies.OBJ_PLAYER);
            Replies.player(m.writer(), w, c);
            m.writer().writeByte(0);
            return m;
        }

        /// <summary>
        /// ReadMessenge.objRemove: the id and kind of what leaves.
        /// </summary>
        public static Message objRemove(int id, sbyte kind)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.OBJ_REMOVE);
            m.writer().writeInt(id);
            m.writer().writeByte(kind);
            return m;
        }

        /// <summary>
        /// ReadMessenge.pk_flag 0: whose flag, and which.
        /// </summary>
        public static Message pkFlag(Character c, int flag)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.PLAYER_FLAG);
            m.writer().writeByte(0);
            m.writer().writeInt(c.id);
            m.writer().writeByte(flag);
            return m;
        }

        /// <summary>
        /// ReadMessenge.pvp_request: the challenge group (0) and the step; the caller writes what
        /// the step carries.
        /// </summary>
        public static Message pvp(sbyte step)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_PVP);
            m.writer().writeByte(ReadMessenge.SUB_GLOBAL_PVP_THACHDAU);
            m.writer().writeByte(step);
            return m;
        }

        /// <summary>
        /// ReadMessenge.pvp_request 0: the challenge's id (the popup's) and its text.
        /// </summary>
        public static Message challenge(int id, string text)
        {
            Message m = Replies.pvp(ReadMessenge.SUB_THACHDAU_REQUEST);
            m.writer().writeShort(id);
            m.writer().writeUTF(text);
            return m;
        }

        /// <summary>
        /// ReadMessenge.update_pvp_point.
        /// </summary>
        public static Message pvpPoints(Character c)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_UPDATE_PVP);
            m.writer().writeInt(c.pvpPoint);
            return m;
        }

        /// <summary>
        /// ReadMessenge.add_obj_map 0: each object's id, template, tile, no bird, no name, no
        /// effect, no gem to pay, alive.
        /// </summary>
        public static Message questObjects(List<MapPlayFile.ObjectData> objects)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.ADD_OBJECT_IN_MAP);
            DataOutputStream o = m.writer();
            o.writeByte(ReadMessenge.SUB_ADD_OBJ);
            o.writeByte(objects.Count);
            foreach (MapPlayFile.ObjectData q in objects)
            {
                o.writeInt(q.id);
                o.writeInt(q.template);
                o.writeShort(q.x);
                o.writeShort(q.y);
                o.writeByte(0);
                o.writeUTF(string.Empty);
                o.writeShort(-1);
                o.writeShort(0);
                o.writeByte(0);
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.add_obj_map 1 (removed) or 2 (collected, shown dead): the object's id.
        /// </summary>
        public static Message questObjectGone(sbyte how, int id)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.ADD_OBJECT_IN_MAP);
            m.writer().writeByte(how);
            m.writer().writeInt(id);
            return m;
        }

        /// <summary>
        /// ReadMessenge.pick_objQuest: 0 the object is being collected, 1 no longer.
        /// </summary>
        public static Message collecting(sbyte type, int id)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.PLAYER_PICK_OBJ);
            m.writer().writeByte(type);
            m.writer().writeInt(id);
            m.writer().writeByte(7);
            return m;
        }

        /// <summary>
        /// ReadMessenge.overpower 0: the player's points.
        /// </summary>
        public static Message overpowerPoints(Character c)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_PLAYER_OVERPOWER);
            m.writer().writeByte(ReadMessenge.OVERPOWER_MY_POINT);
            m.writer().writeShort(c.overpower);
            return m;
        }

        /// <summary>
        /// ReadMessenge.overpower 1 (on, the caller adds its length in tenths of a second) or 2
        /// (off): whose.
        /// </summary>
        public static Message overpower(sbyte step, int id)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_PLAYER_OVERPOWER);
            m.writer().writeByte(step);
            m.writer().writeInt(id);
            return m;
        }

        /// <summary>
        /// ReadMessenge.serverBuff 0: the kind, its icon and its length in seconds.
        /// </summary>
        public static Message serverBuff(MapPlayFile.BuffData b)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_GLOBAL, Cmd_Message.GLOBAL_SERVER_BUFF);
            m.writer().writeByte(ReadMessenge.SERVERBUFF_ADD);
            m.writer().writeShort(b.type);
            m.writer().writeShort(b.image);
            m.writer().writeShort(b.seconds);
            return m;
        }

        /// <summary>
        /// ReadMessenge.mount 0: whose, then the mount, its width and parts.
        /// </summary>
        public static Message mount(Character c, MapPlayFile.MountData d)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.MOUNT);
            DataOutputStream o = m.writer();
            o.writeByte(ReadMessenge.MOUNT_ADD);
            o.writeInt(c.id);
            o.writeByte(Replies.OBJ_PLAYER);
            o.writeShort(c.mount);
            o.writeByte(d.width);
            foreach (int p in d.parts)
            {
                o.writeByte(p);
            }
            return m;
        }

        /// <summary>
        /// ReadMessenge.mount 1: whose.
        /// </summary>
        public static Message dismount(Character c)
        {
            Message m = Replies.sub(Cmd_Message.SUB_COMMAND_MAP, Cmd_Message.MOUNT);
            m.writer().writeByte(ReadMessenge.MOUNT_REMOVE);
            m.writer().writeInt(c.id);
            m.writer().writeByte(Replies.OBJ_PLAYER);
            return m;
        }
    }
}
