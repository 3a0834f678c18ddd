/*
 * Holds the numeric command codes of the client protocol and a small builder for outgoing
 * messages. Two top-level codes, SUB_COMMAND_MAP and SUB_COMMAND_GLOBAL, are followed by a second
 * byte taken from the map or global table, so numbers repeat across the three tables and mean
 * something only within their group. To send, a caller runs init with a code, appends fields with
 * the write helpers, then calls send, which hands the message in m to the current session. The
 * static factories instead return a separate message with the group code and sub-command byte
 * already written.
 */
using System;

public class Cmd_Message
{
    /// <summary>
    /// Message under construction: init replaces it, the write helpers append to it and send hands
    /// it on. It is null until something assigns it, and a write helper then throws inside its try
    /// and adds nothing.
    /// </summary>
    protected Message m;
    public const sbyte GET_SESSION_ID = -27;
    public const sbyte DISCONNECT_WHY = -127;
    public const sbyte CREATE_CHAR = -126;
    public const sbyte SELECT_CHAR = -125;
    public const sbyte ME_LOAD_INFO = -124;
    public const sbyte UPDATE_MENU_NPC = -123;
    public const sbyte REGISTER_TEMP = -122;
    public const sbyte LOAD_MONSTER_DATA = -121;
    public const sbyte NOTIFY_MESSAGE = -120;
    public const sbyte LOAD_IMAGE = -119;
    public const sbyte KIEM_DUYET = -118;
    public const sbyte INPUT_DIALOG =-117;
    public const sbyte DEVICE_INFO = -116;
    public const sbyte SHOW_MENU = -115;
    public const sbyte ME_UPDATE_INFO = -114;
    public const sbyte LOAD_IMAGE_BIG = -113;
    public const sbyte NHANQUAHANGNGAY = -112;
    public const sbyte UPGRADE = -111;
    public const sbyte CHAR_LIST = -12;
    public const sbyte GET_DATA = -11;
    public const sbyte CHECK_VERSION_GAME_DATA = -10;
    public const sbyte DIALOG_SERVER = -9;
    public const sbyte SUB_COMMAND_MAP = -3;
    public const sbyte SUB_COMMAND_GLOBAL = -2;
    public const sbyte SUBCOMMAND = -1;
    public const sbyte LOGIN = 0;
    public const sbyte REGISTER = 6;
    public const sbyte CMD_GET_TEMPLATE = 7;
    public const sbyte GPS = 8;
    public const sbyte PURCHASE_MESSAGE = 9;
    public const sbyte EFFECT_AUTO = 10;

    //Map
    public const sbyte CHANGE_MAP = 1;
    /// <summary>
    /// Map sub-command numbers are read from the byte after SUB_COMMAND_MAP, so they may equal
    /// top-level codes: 6 is both ATTACK and REGISTER, and 7 is both PLAYER_CHAT and
    /// CMD_GET_TEMPLATE.
    /// </summary>
    public const sbyte OTHER_PLAYER_INFO = 2;
    public const sbyte OBJ_MOVE = 3;
    public const sbyte OBJ_REMOVE = 4;
    public const sbyte ACCEP_CHANGE_MAP = 5;
    public const sbyte ATTACK = 6;
    public const sbyte PLAYER_CHAT = 7;
    public const sbyte PLAYER_UPDATE_PART = 8;
    public const sbyte DROP_ITEM = 12;
    public const sbyte PLAYER_RESET_POINT = 21;
    public const sbyte OBJ_DIE = 22;
    public const sbyte NOTIFY_RESPAWN = 23;
    public const sbyte PLAYER_FLAG = 25;
    public const sbyte PLAYER_SKILL_BUFF = 26;
    public const sbyte ADD_OBJECT_IN_MAP = 27;
    public const sbyte PLAYER_PICK_OBJ = 28;
    public const sbyte PLAYER_JOIN_MAP_XEPHU = 29;
    public const sbyte PLAYER_DIE = 30;
    public const sbyte ELITE_MON = 31;
    public const sbyte COLOR_HP_MON = 32;
    public const sbyte ATTACK_SPEC = 33;
    public const sbyte MONSTER_INFO = 34;
    public const sbyte LUCKYJAR = 35;
    public const sbyte BENTAU = 36;
    public const sbyte MOUNT = 37;

    // global command
    public const sbyte GLOBAL_PLAYER_SKILL_INFO = 1;
    /// <summary>
    /// Global sub-command numbers follow SUB_COMMAND_GLOBAL the same way and overlap the other
    /// tables; 2 is also OTHER_PLAYER_INFO, and 22 is also OBJ_DIE.
    /// </summary>
    public const sbyte GLOBAL_PLAYER_INVENTORY = 2;
    public const sbyte GLOBAL_PLAYER_ALL_ATTRIBUTE = 3;
    public const sbyte GLOBAL_SELL_ITEM = 4;
    public const sbyte GLOBAL_SERVER_REWARD = 7;
    public const sbyte GLOBAL_UPGRADE_SKILL = 8;
    public const sbyte GLOBAL_OPEN_SHOP = 11;
    public const sbyte GLOBAL_JOIN_MAP = 12;
    public const sbyte GLOBAL_LIST_MAP = 13;
    public const sbyte GLOBAL_CAPTCHA = 14;

    public const sbyte GLOBAL_QUEST = 17;

    public const sbyte GLOBAL_DIALOG_NPC = 20;
    public const sbyte GLOBAL_INTERACT_NPC = 21;
    public const sbyte GLOBAL_UPDATE_MONEY = 22;
    public const sbyte GLOBAL_UPDATE_HP_MP = 23;
    public const sbyte GLOBAL_UPDATE_XP = 24;
    public const sbyte GLOBAL_PVP = 25;
    public const sbyte GLOBAL_UPDATE_PVP = 26;
    public const sbyte GLOBAL_UPDATE_MAX_MP_HP = 27;
    // clan
    public const sbyte GLOBAL_CLAN = 28;
    public const sbyte GLOBAL_CLAN_INVEN = 29;
    public const sbyte GLOBAL_PLAYER_OVERPOWER = 30;
    public const sbyte GLOBAL_ENCHANT_STONE = 31;
    public const sbyte GLOBAL_LIST_PLAYER_DIALOG = 32;
    public const sbyte GLOBAL_PLAYER_INFO_DIALOG = 33;
    public const sbyte GLOBAL_CHATSELL = 34;
    public const sbyte GLOBAL_PHUBANG_INFO = 35;
    public const sbyte GLOBAL_PLAYER_CHEST = 36;
    public const sbyte GLOBAL_LIST_FRIEND = 37;
    public const sbyte GLOBAL_SERVER_BUFF = 38; // server buff
    public const sbyte GLOBAL_CHAT_SYSTEM = 40;
    public const sbyte GLOBAL_SAOTHAN = 41;

    /// <summary>
    /// Channel used by send; it starts as Session_ME.gI(), and setSession swaps it for another
    /// ISession.
    /// </summary>
    public ISession session = Session_ME.gI();

    public Cmd_Message()
    {
    }

    /// <summary>
    /// Each write helper appends one field to m and swallows any exception, so a failed write
    /// leaves the message without that field and reports nothing.
    /// </summary>
    protected void writeInt(int inn)
    {
        try
        {
            this.m.writer().writeInt(inn);
        }
        catch (Exception)
        {
        }
    }
    protected void writeByte(int by)
    {
        try
        {
            this.m.writer().writeByte(by);
        }
        catch (Exception)
        {
        }
    }
    protected void writeShort(int by)
    {
        try
        {
            this.m.writer().writeShort(by);
        }
        catch (Exception)
        {
        }
    }
    public void writeUTF(string str)
    {
        try
        {
            this.m.writer().writeUTF(str);
        }
        catch (Exception)
        {
        }
    }
    protected void writeBoolean(bool boo)
    {
        try
        {
            this.m.writer().writeBoolean(boo);
        }
        catch (Exception)
        {
        }
    }
    public void setSession(ISession gi)
    {
        session = null;
        session = gi;
    }
    /// <summary>
    /// Returns false for six codes so they are not logged. It compares only against top-level
    /// values but is also called with sub-command bytes, so map and global sub-commands 3 and 23
    /// are hidden too, because they equal OBJ_MOVE and NOTIFY_RESPAWN.
    /// </summary>
    public static bool isPrintSend_cmd(sbyte command)
    {
        bool isPrint = true;
        if (command == Cmd_Message.OBJ_MOVE ||
            command == Cmd_Message.SUB_COMMAND_MAP ||
            command == Cmd_Message.SUB_COMMAND_GLOBAL ||
            command == Cmd_Message.LOAD_IMAGE ||
            command == Cmd_Message.LOAD_IMAGE_BIG ||
            command == Cmd_Message.NOTIFY_RESPAWN)
        {
            isPrint = false;
        }
        return isPrint;
    }

    /// <summary>
    /// Sends m through session, logs its top-level code unless filtered, then calls cleanup on it.
    /// The log reads m.command before cleanup runs, and send never replaces m, so the next message
    /// begins with init.
    /// </summary>
    public void send()
    {
        session.sendMessage(this.m);
        if (isPrintSend_cmd(this.m.command))
            mSystem.println("    cmd ---> " + m.command);
        this.m.cleanup();
    }
    
    /// <summary>
    /// Starts a new outgoing message for cmd, dropping whatever m held before.
    /// </summary>
    public void init(sbyte cmd)
    {
        this.m = new Message(cmd);
    }

    /// <summary>
    /// Builds a separate message with SUB_COMMAND_MAP and the sub-command byte already written,
    /// leaving m untouched. The log line is printed at build time, not when the message is sent. If
    /// writing fails, the error is logged and null is returned, so callers must check the result.
    /// </summary>
    public static Message message_SubCommand_Map(sbyte command)
    {
        try
        {
            Message msg = new Message(Cmd_Message.SUB_COMMAND_MAP);
            msg.writer().writeByte(command);
            if (isPrintSend_cmd(command))
                mSystem.println("    cmd ---> " + command + "  (map)");
            return msg;
        }
        catch (Exception)
        {
            mSystem.println("Errnull_cmd ---> " + command + "  (map)");
            return null;
        }
    }

    /// <summary>
    /// Works like the map factory but is headed by SUB_COMMAND_GLOBAL and logged with the global
    /// tag.
    /// </summary>
    public static Message message_SubCommand_Global(sbyte command)
    {
        try
        {
            Message msg = new Message(Cmd_Message.SUB_COMMAND_GLOBAL);
            msg.writer().writeByte(command);
            if (isPrintSend_cmd(command))
                mSystem.println("    cmd ---> " + command + "  (global)");
            return msg;
        }
        catch (Exception)
        {
            mSystem.println("Errnull_cmd ---> " + command + "  (global)");
            return null;
        }
    }
}
