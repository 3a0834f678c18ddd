/*
 * Routes each incoming message by its command code to a matching reader on
 * GameCanvas.readMessenge. The SUB_COMMAND_MAP and SUB_COMMAND_GLOBAL codes lead to a second
 * switch that first reads a sub-command byte, so the readers get the message after that byte.
 * While the static flag isStopReadMess is set, messages other than image loads are held in vecWait
 * and replayed in order by updateStopReadMessage once it clears. Connection callbacks pass
 * straight to a GlobalLogicHandler. Each dispatch level catches and logs exceptions, so one bad
 * message does not stop later ones.
 */
using System;

using System.Diagnostics;

/// <summary>
/// Derives from Cmd_Message to reach its code constants and its logging filter.
/// </summary>
public class GlobalMessageHandler : Cmd_Message, IMessageHandler
{
    /// <summary>
    /// Static pause flag shared by every instance: while it is true, onMessage queues most messages
    /// instead of handling them, and updateStopReadMessage does nothing.
    /// </summary>
    public static bool isStopReadMess;
    /// <summary>
    /// Held messages in arrival order. The queue belongs to the instance, so messages queued on one
    /// handler are replayed only through that same handler's updateStopReadMessage.
    /// </summary>
    mVector vecWait = new mVector("vecWait");
    /// <summary>
    /// Shared instance created on the first gI call; the public constructor still allows other
    /// instances.
    /// </summary>
    public static GlobalMessageHandler me = null;
    /// <summary>
    /// Created directly rather than through GlobalLogicHandler.gI, so it is a different object from
    /// that shared instance unless setGameLogicHandler supplies it.
    /// </summary>
    public GlobalLogicHandler globalLogicHandler = new GlobalLogicHandler();

    public GlobalMessageHandler()
    {
    }

    public static GlobalMessageHandler gI()
    {
        if (GlobalMessageHandler.me == null)
        {
            GlobalMessageHandler.me = new GlobalMessageHandler();
        }
        return GlobalMessageHandler.me;
    }

    /// <summary>
    /// Replaces the handler used by onConnectOK and onConnectionFail; onDisconnected calls the
    /// static GlobalLogicHandler.onDisconnect and ignores this field.
    /// </summary>
    public void setGameLogicHandler(GlobalLogicHandler gI)
    {
        globalLogicHandler = gI;
    }
    public void onConnectOK()
    {
        this.globalLogicHandler.onConnectOK();
    }
    public void onConnectionFail()
    {
        this.globalLogicHandler.onConnectFail();
    }
    public void onDisconnected()
    {
        GlobalLogicHandler.onDisconnect();
    }
    /// <summary>
    /// Appends msg to vecWait only while the pause flag is set and logs the new queue size with the
    /// command code; when the flag is clear it does nothing, so onMessage checks the flag before
    /// calling it.
    /// </summary>
    public void isStopReadMessage(Message msg)
    {
        if (isStopReadMess)
        {
            vecWait.addElement(msg);
            mSystem.printlnErr("---add msg:" + vecWait.size() +
                ":  " + msg.command);
        }
    }

    /// <summary>
    /// Replays held messages in arrival order. i-- then i++ keeps i at 0, so each pass handles the
    /// head and removes it until the queue is empty. If a handler sets the pause again, the loop
    /// stops and the remaining messages stay queued.
    /// </summary>
    public void updateStopReadMessage()
    {
        if (!isStopReadMess)
        {
            for (int i = 0; i < vecWait.size() && !isStopReadMess; i--, i++)
            {
                Message msg = (Message)vecWait.elementAt(i);
                // onMessage runs with the flag clear, so it handles msg at once instead of queuing
                // it again. onMessage catches reader exceptions itself, so the removal below still
                // happens when a reader fails, and a bad message is not retried.
                onMessage(msg);
                vecWait.removeElement(msg);
            }
        }
    }
    public void onMessage(Message msg)
    {
        // Image loads bypass the pause, so they are handled at once and can run ahead of earlier
        // messages still waiting in vecWait; every other code, including both sub-command groups,
        // is queued.
        if (isStopReadMess && msg.command != Cmd_Message.LOAD_IMAGE_BIG && msg.command != Cmd_Message.LOAD_IMAGE)
        {
            isStopReadMessage(msg);
            return;
        }
        try
        {
            // The same filter used for sending keeps OBJ_MOVE, the two sub-command wrappers, image
            // loads and NOTIFY_RESPAWN out of the receive log.
            if (Cmd_Message.isPrintSend_cmd(msg.command))
                mSystem.printlnErr("cmd <--- " + msg.command);
            // Codes with no case, such as GET_SESSION_ID, SELECT_CHAR, LOAD_MONSTER_DATA or
            // DEVICE_INFO, fall through with no action.
            switch (msg.command)
            {
                case Cmd_Message.EFFECT_AUTO:
                    GameCanvas.readMessenge.effectAuto(msg);
                    break;
                case Cmd_Message.PURCHASE_MESSAGE:
                    GameCanvas.readMessenge.inapp(msg);
                    break;
                case Cmd_Message.GPS:
                    GameCanvas.readMessenge.gps(msg);
                    break;
                case Cmd_Message.UPGRADE:
                    GameCanvas.readMessenge.upgrade(msg);
                    break;
                case Cmd_Message.NHANQUAHANGNGAY:
                    GameCanvas.readMessenge.nhanquahangngay(msg);
                    break;
                case Cmd_Message.KIEM_DUYET:
                    GameCanvas.readMessenge.kiemduyet(msg);
                    break;
                //login
                case Cmd_Message.ME_UPDATE_INFO:
                    GameCanvas.readMessenge.mainCharInfo_update(msg);
                    break;
                case Cmd_Message.CMD_GET_TEMPLATE:
                    GameCanvas.readMessenge.getTemplate(msg);
                    break;
                case Cmd_Message.SHOW_MENU:
                    GameCanvas.readMessenge.showMenu(msg);
                    break;
                case Cmd_Message.DISCONNECT_WHY:
				    GameCanvas.readMessenge.disconnect_Why(msg);
				    break;
                case Cmd_Message.DIALOG_SERVER:
                    GameCanvas.readMessenge.Dialog_More_server(msg);
                    break;
                case Cmd_Message.UPDATE_MENU_NPC:
                    GameCanvas.readMessenge.update_menuNPC(msg);
                    break;
                case Cmd_Message.CHAR_LIST:
				    GameCanvas.readMessenge.getListChar(msg);
				    break;
                case Cmd_Message.GET_DATA:
                    GameCanvas.readMessenge.getData(msg);
                    break;
                case Cmd_Message.CHECK_VERSION_GAME_DATA:
				    GameCanvas.readMessenge.check_version_game_data(msg);
				    break;
                // Both image codes share one reader, loadImage.
                case Cmd_Message.LOAD_IMAGE_BIG:
				case Cmd_Message.LOAD_IMAGE:
				    GameCanvas.readMessenge.loadImage(msg);
				    break;
				case Cmd_Message.NOTIFY_MESSAGE:
				    GameCanvas.readMessenge.notify_mess(msg);
				    break;
				case Cmd_Message.INPUT_DIALOG:
                    GameCanvas.readMessenge.input_server(msg);
				    break;
				case Cmd_Message.REGISTER_TEMP:
				    GameCanvas.readMessenge.register_TEMP(msg);
				    break;
				case Cmd_Message.ME_LOAD_INFO:
				    GameCanvas.readMessenge.mainCharInfo(msg);
				    break;
				case Cmd_Message.LOGIN:
				    GameCanvas.readMessenge.loginMess(msg);
				    break;
                case Cmd_Message.REGISTER:
				    GameCanvas.readMessenge.registerMess(msg);
				    break;
				case Cmd_Message.CREATE_CHAR:
				    GameCanvas.readMessenge.createCharInfo(msg);
				    break;
                // The two group codes are dispatched by this class rather than by readMessenge;
                // their handlers read the sub-command byte before any reader sees the message.
                case Cmd_Message.SUB_COMMAND_MAP:
                    this.messageSubCommand_Map(msg);
                    break;
                case Cmd_Message.SUB_COMMAND_GLOBAL:
                    this.messageSubCommand_Global(msg);
                    break;
            }
        }
        catch (Exception ex)
        {
            // A failing reader is logged with its top-level code and stack trace, and the message
            // counts as handled; nothing is retried.
            mSystem.printlnErr("Err onMessage cmd:" + msg.command);
            mSystem.printlnErr(ex.StackTrace);
        }
    }

    /// <summary>
    /// Reads the map sub-command byte and sends the rest of msg to a readMessenge method; every map
    /// sub-command constant in Cmd_Message has a case here.
    /// </summary>
    public void messageSubCommand_Map(Message msg)
    {
        try
        {
            // Reading this byte here means each reader starts at the fields that follow it.
            sbyte subCommand = msg.reader().readByte();
            // The log shows how many unread bytes remain after the sub-command. The filter
            // compares against top-level codes, so the sub-commands it hides are 3 (OBJ_MOVE) and
            // 23 (NOTIFY_RESPAWN).
            if (Cmd_Message.isPrintSend_cmd(subCommand))
                mSystem.printlnErr("cmd <--- " + subCommand + "  (map) : " + msg.reader().available());
            switch (subCommand)
            {
                case Cmd_Message.MOUNT:
                    GameCanvas.readMessenge.mount(msg);
                    break;
                case Cmd_Message.BENTAU:
                    GameCanvas.readMessenge.bentau(msg);
                    break;
                case Cmd_Message.LUCKYJAR:
                    GameCanvas.readMessenge.luckyJar(msg);
                    break;
                case Cmd_Message.MONSTER_INFO:
                    GameCanvas.readMessenge.monsterInfo(msg, false);
                    break;
                case Cmd_Message.ATTACK_SPEC:
                    GameCanvas.readMessenge.specSkill(msg);
                    break;
                case Cmd_Message.COLOR_HP_MON:
                    GameCanvas.readMessenge.mon_color_hp(msg);
                    break;
                case Cmd_Message.ELITE_MON:
                    GameCanvas.readMessenge.mon_Elite(msg);
                    break;
                case Cmd_Message.PLAYER_DIE:
                    GameCanvas.readMessenge.get_popupDie_info(msg);
                    break;
                case Cmd_Message.PLAYER_JOIN_MAP_XEPHU:
                    GameCanvas.readMessenge.teleport_eagle(msg);
                    break;
                case Cmd_Message.PLAYER_PICK_OBJ:
                    GameCanvas.readMessenge.pick_objQuest(msg);
                    break;
                case Cmd_Message.ADD_OBJECT_IN_MAP:
                    GameCanvas.readMessenge.add_obj_map(msg);
                    break;
                case Cmd_Message.PLAYER_SKILL_BUFF:
                    GameCanvas.readMessenge.buff(msg);
                    break;
                case Cmd_Message.PLAYER_UPDATE_PART:
                    GameCanvas.readMessenge.updateCharPart(msg);
                    break;
                case Cmd_Message.PLAYER_FLAG:
                    GameCanvas.readMessenge.pk_flag(msg);
                    break;
                case Cmd_Message.DROP_ITEM:
                    GameCanvas.readMessenge.drop_item(msg);
                    break;
                case Cmd_Message.OBJ_REMOVE:
                    GameCanvas.readMessenge.objRemove(msg);
                    break;
                case Cmd_Message.PLAYER_CHAT:
                    GameCanvas.readMessenge.chat(msg);
                    break;
                case Cmd_Message.OBJ_MOVE:
                    GameCanvas.readMessenge.move(msg);
                    break;
                case Cmd_Message.OTHER_PLAYER_INFO:
                    GameCanvas.readMessenge.otherPlayerInfo(msg);
                    break;
                case Cmd_Message.CHANGE_MAP:
                    GameCanvas.readMessenge.changeMap(msg);
                    break;
                case Cmd_Message.ATTACK:
                    GameCanvas.readMessenge.attack(msg);
                    break;
                case Cmd_Message.ACCEP_CHANGE_MAP:
                    GameCanvas.readMessenge.accepChangeMap(msg);
                    break;
                case Cmd_Message.PLAYER_RESET_POINT:
                    GameCanvas.readMessenge.playerResetPoint(msg);
                    break;
                case Cmd_Message.OBJ_DIE:
                    GameCanvas.readMessenge.notify_dead(msg);
                    break;
                case Cmd_Message.NOTIFY_RESPAWN:
                    GameCanvas.readMessenge.notify_respawn(msg);
                    break;
            }
        }
        catch (Exception e)
        {
            // The log shows msg.command, which is SUB_COMMAND_MAP (-3), not the sub-command that
            // failed.
            mSystem.printlnErr("Err messageSubCommand_Map:" + msg.command);
            mSystem.printlnErr(e.StackTrace);
        }

    }

    /// <summary>
    /// Routes global sub-commands the same way as the map version. GLOBAL_UPGRADE_SKILL,
    /// GLOBAL_JOIN_MAP, GLOBAL_INTERACT_NPC and GLOBAL_SAOTHAN have no case, so incoming messages
    /// with those bytes pass through with no action.
    /// </summary>
    public void messageSubCommand_Global(Message msg)
    {
        try
        {
            sbyte subCommand = msg.reader().readByte();
            // Global sub-commands 3 (GLOBAL_PLAYER_ALL_ATTRIBUTE) and 23 (GLOBAL_UPDATE_HP_MP)
            // equal OBJ_MOVE and NOTIFY_RESPAWN, so the filter leaves them out of this log.
            if (Cmd_Message.isPrintSend_cmd(subCommand))
                mSystem.printlnErr("cmd <--- " + subCommand + "  (global)");
            switch (subCommand)
            {
                case Cmd_Message.GLOBAL_CHAT_SYSTEM:
                    GameCanvas.readMessenge.chatSytem(msg);
                    break;
                case Cmd_Message.GLOBAL_SERVER_BUFF:
                    GameCanvas.readMessenge.serverBuff(msg);
                    break;
                case Cmd_Message.GLOBAL_LIST_FRIEND:
                    GameCanvas.readMessenge.listFriend(msg);
                    break;
                case Cmd_Message.GLOBAL_PHUBANG_INFO:
                    GameCanvas.readMessenge.phuban_Info(msg);
                    break;
                case Cmd_Message.GLOBAL_CHATSELL:
                    GameCanvas.readMessenge.chatsell(msg);
                    break;
                case Cmd_Message.GLOBAL_PLAYER_INFO_DIALOG:
                    GameCanvas.readMessenge.otherPlayer_Dialoginfo(msg);
                    break;
                case Cmd_Message.GLOBAL_LIST_PLAYER_DIALOG:
                    GameCanvas.readMessenge.showListPlayer(msg);
                    break;
                case Cmd_Message.GLOBAL_ENCHANT_STONE:
                    GameCanvas.readMessenge.enchantstone(msg);
                    break;
                case Cmd_Message.GLOBAL_PLAYER_OVERPOWER:
                    GameCanvas.readMessenge.overpower(msg);
                    break;
                case Cmd_Message.GLOBAL_SERVER_REWARD:
                    GameCanvas.readMessenge.server_reward(msg);
                    break;
                case Cmd_Message.GLOBAL_CLAN:
                    GameCanvas.readMessenge.clan_request(msg);
                    break;
                case Cmd_Message.GLOBAL_CAPTCHA:
                    GameCanvas.readMessenge.captcha(msg);
                    break;
                case Cmd_Message.GLOBAL_UPDATE_MAX_MP_HP:
                    GameCanvas.readMessenge.update_maxHp_maxMp(msg);
                    break;
                case Cmd_Message.GLOBAL_LIST_MAP:
                    GameCanvas.readMessenge.listmap_xaphu(msg);
                    break;
                case Cmd_Message.GLOBAL_PVP:
                    GameCanvas.readMessenge.pvp_request(msg);
                    break;
                case Cmd_Message.GLOBAL_UPDATE_PVP:
                    GameCanvas.readMessenge.update_pvp_point(msg);
                    break;
                case Cmd_Message.GLOBAL_SELL_ITEM:
                    GameCanvas.readMessenge.sell_item(msg);
                    break;
                case Cmd_Message.GLOBAL_QUEST:
                    GameCanvas.readMessenge.list_quest(msg);
                    break;
                case Cmd_Message.GLOBAL_PLAYER_SKILL_INFO:
                    GameCanvas.readMessenge.player_Skill(msg);
                    break;
                case Cmd_Message.GLOBAL_UPDATE_HP_MP:
                    GameCanvas.readMessenge.update_hp_mp(msg);
                    break;
                case Cmd_Message.GLOBAL_UPDATE_XP:
                    GameCanvas.readMessenge.update_xp(msg);
                    break;
                case Cmd_Message.GLOBAL_PLAYER_ALL_ATTRIBUTE:
                    GameCanvas.readMessenge.player_info(msg);
                    break;
                case Cmd_Message.GLOBAL_UPDATE_MONEY:
                    GameCanvas.readMessenge.update_Money(msg);
                    break;
                case Cmd_Message.GLOBAL_DIALOG_NPC:
                    GameCanvas.readMessenge.open_NPC(msg);
                    break;
                case Cmd_Message.GLOBAL_OPEN_SHOP:
                    GameCanvas.readMessenge.shop_npc(msg);
                    break;
                // Inventory, clan inventory and chest share one reader and differ only in the
                // second argument: 0, 1 or 4.
                case Cmd_Message.GLOBAL_PLAYER_INVENTORY:
                    GameCanvas.readMessenge.player_Inventory(msg, 0);
                    break;
                case Cmd_Message.GLOBAL_CLAN_INVEN:
                    GameCanvas.readMessenge.player_Inventory(msg, 1);
                    break;
                case Cmd_Message.GLOBAL_PLAYER_CHEST:
                    GameCanvas.readMessenge.player_Inventory(msg, 4);
                    break;
            }
        }
        catch (Exception e)
        {
            // As in the map version, the logged code is SUB_COMMAND_GLOBAL (-2), not the
            // sub-command that failed.
            mSystem.printlnErr("Err messageSubCommand_Global:" + msg.command);
            mSystem.printlnErr(e.StackTrace);
        }

    }
}
