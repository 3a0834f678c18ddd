/*
 * Decodes server messages for the game client and applies them to shared state. Each public
 * handler takes a Message, reads its fields from msg.reader() in a fixed order, and writes the
 * result into statics such as GameScreen.player, the Player vectors, GameCanvas screens and tabs,
 * and PaintInfoGameScreen. Shared readers (readPlayer, readNPC, readUpdateItem, readUpdatePotion,
 * readUpdateItemEquip, readVecItem, readItem_Drop) are reused by several handlers, so the byte
 * layout they consume fixes the layout of every caller's message. Most handlers catch and log
 * their own exceptions, so a short message stops that handler partway and keeps whatever it had
 * already applied. Item, potion and quest lookups rely on templates loaded through
 * check_version_game_data and getData, and player_Skill parks its message in msgSkill until skill
 * data for the player's class is present.
 */
using System;
using java.io;
using System.Runtime.CompilerServices;
using System.Runtime;


public class ReadMessenge : AvMain
{
	private short idDialog;
	private sbyte typeDialog;
	public const sbyte CAT_PLAYER = 0;
	public const sbyte CAT_OTHER_PLAYER = 1;
	/// <summary>
	/// Object type of the drop a captcha answer makes (Player.setActionCaptcha): the answers are
	/// potion-type items (type 4), which Item_Drop draws from their own image.
	/// </summary>
	public const sbyte BAN_GIAI_TRU_THU = 4;
	/// <summary>
	/// A skill-list message that arrived while the loaded skill data belonged to another class.
	/// player_Skill stores it here, and updateReadSkill decodes it once
	/// GlobalService.VerSkill_idClass matches the player's idClass, then sets this back to null so
	/// it is decoded only once.
	/// </summary>
	private Message msgSkill;
	/// <summary>
	/// Flag values for accepChangeMap. Only cantChange is compared there; every other byte,
	/// including accepChange, leads to the map-change request.
	/// </summary>
	public const sbyte accepChange = 0;
	public const sbyte cantChange = 1;
	public const sbyte ADD_NORMAL = 0;
	public const sbyte ADD_EAGLE = 1;
	/// <summary>
	/// Sub-types of notify_mess. The types 3 to 6 are compared through these names, while 0, 1 and
	/// 2 are compared as literals in the same method.
	/// </summary>
	public const sbyte text_err_NameCreateChar = 0;
	public const sbyte text_ongbut = 1;
	public const sbyte text_run = 2;
	public const sbyte text_mess = 3;
	public const sbyte text_notify = 4;
	public const sbyte text_count = 5;
	public const sbyte text_Request_Popup = 6;
	public const sbyte textsub_login = 0;
	public const sbyte chest_show = 3;
	/// <summary>
	/// Sub-types of player_Inventory. The same byte is passed on to player_chest for the chest bag,
	/// where only inventory_update_all opens the chest screen.
	/// </summary>
	public const sbyte inventory_update_all = 0;
	public const sbyte inventory_update_item = 1;
	public const sbyte inventory_remove_item = 2;
	/// <summary>
	/// Quest sub-types read by list_quest, which compares against the literals 1, 5 and 6; those
	/// equal QUEST_LIST, QUEST_COMPLETE and QUEST_CONTENT.
	/// </summary>
	public const sbyte QUEST_LIST = 1;
	public const sbyte QUEST_CAN_RECEIVE = 2;
	public const sbyte QUEST_RECEIVE = 3;
	public const sbyte QUEST_CANCEL = 4;
	public const sbyte QUEST_COMPLETE = 5;
	public const sbyte QUEST_CONTENT = 6;
	/// <summary>
	/// Player update sub-types. pk_flag tests the incoming byte against LEOHANG_MYINFO,
	/// LEOHANG_TICKETINFO and SUB_PLAYER_UPDATE_HOATDONG, whose values 0, 1 and 2 are the same as
	/// these three.
	/// </summary>
	public const sbyte SUB_PLAYER_CHANGE_FLAG = 0;
	public const sbyte SUB_PLAYER_UPDATE_PK = 1;
	public const sbyte SUB_PLAYER_UPDATE_HOATDONG = 2;
	/// <summary>
	/// pvp_request handles only this global type; its second byte is then matched against the
	/// SUB_THACHDAU_ values below.
	/// </summary>
	public const sbyte SUB_GLOBAL_PVP_THACHDAU = 0;
	public const sbyte SUB_THACHDAU_REQUEST = 0;
	public const sbyte SUB_THACHDAU_ACCEPT = 1;
	public const sbyte SUB_THACHDAU_CANCEL = 2;
	public const sbyte SUB_THACHDAU_TIME_START = 3;
	public const sbyte SUB_THACHDAU_RESUILT = 4;
	/// <summary>
	/// Sub-types of buff: 0 removes a special effect from its owner, 1 adds one with a list of
	/// affected objects.
	/// </summary>
	public const sbyte sub_effspec_remove = 0;
	public const sbyte sub_effspec_add = 1;
	/// <summary>
	/// Sub-types of add_obj_map; the remove and die branches look the object up with category 7.
	/// </summary>
	public const sbyte SUB_ADD_OBJ = 0;
	public const sbyte SUB_REMOVE_OBJ = 1;
	public const sbyte SUB_DIE_OBJ = 2;
	/// <summary>
	/// Dialog kinds for Dialog_More_server. Only DIALOG_OPEN_LINK is compared by name; the other
	/// branches compare the type against the literals 0, 1 and 2.
	/// </summary>
	public const sbyte DIALOG_CLOSE = 0;
	public const sbyte DIALOG_NORMAL = 1;
	public const sbyte DIALOG_COUNTDOWN = 2;
	public const sbyte DIALOG_OPEN_LINK = 3;
	/// <summary>
	/// Sub-types of captcha: add reads the captcha images, update sets a new attack id, remove
	/// takes the captcha off the player.
	/// </summary>
	public const sbyte MONCAPTCHA_ADD = 0;
	public const sbyte MONCAPTCHA_UPDATE = 1;
	public const sbyte MONCAPTCHA_REMOVE = 2;
	/// <summary>
	/// Sub-types of clan_request. REQUEST, ACCEPT and REMOVE are handled there; every other value,
	/// including the CLAN_ values below, is passed to Clan, which acts only on the values it
	/// compares.
	/// </summary>
	public const sbyte SUB_CLAN_REQUEST = 0;
	public const sbyte SUB_CLAN_ACCEPT = 1;
	public const sbyte SUB_CLAN_CANCEL = 2;
	public const sbyte CLAN_CREATE_DATA = 3;
	public const sbyte SUB_CLAN_REMOVE = 10;
	public const sbyte CLAN_UPDATE_CHUC_VU = 14;
	public const sbyte CLAN_UPDATE_DATA = 15;
	public const sbyte CLAN_UPDATE_LIST_MEM = 16;
	public const sbyte CLAN_CHAT = 17;
	public const sbyte CLAN_CHAT_UPDATE_ALL = 18;
	public const sbyte CLAN_CHAT_UPDATE = 19;
	public const sbyte CLAN_REQUEST_DATA_CLAN = 20;
	public const sbyte CLAN_CHANGE_SLOGAN = 21;
	public const sbyte CLAN_DONATE = 22;
	public const sbyte CLAN_UPDATE_DEDICATIONPOINT = 23;
	public const sbyte CLAN_UPDATE_HISTORY_ALL = 24;
	public const sbyte CLAN_UPDATE_HISTORY = 25;
	public const sbyte CLAN_XINVAO = 26;
	public const sbyte CLAN_REMOVE_HISTORY = 27;
	public const sbyte CLAN_UPDATE_MONEY = 32;
	public const sbyte OVERPOWER_MY_POINT = 0;
	public const sbyte OVERPOWER_ACTIVE = 1;
	public const sbyte OVERPOWER_DEACTIVE = 2;
	/// <summary>
	/// specSkill and specskillChangemap compare their stage byte with the literals 0, 1 and 2,
	/// which equal the AWAIT, ACTION and FINISH values here.
	/// </summary>
	public const sbyte MAP_EFFECT_STATUS_AWAIT = 0;
	public const sbyte MAP_EFFECT_STATUS_ACTION = 1;
	public const sbyte MAP_EFFECT_STATUS_FINISH = 2;
	public const sbyte MAP_EFFECT_STATUS_REMOVESKILL = 3;
	/// <summary>
	/// List kinds for showListPlayer. LISTPLAYER_LEOHANG (1) is also used as a plain value 1 in
	/// updateCharPart and add_obj_map, and LISTPLAYER_PHOBANG (2) in random_typeTele_Eagle and
	/// showMenu.
	/// </summary>
	public const sbyte LISTPLAYER_LEOHANG = 1;
	public const sbyte LISTPLAYER_PHOBANG = 2;
	public const sbyte LISTPLAYER_XEPHANG = 3;
	public const sbyte LISTPLAYER_XEPHANG_NO_CHAR = 4;
	public const sbyte LISTPLAYER_SELECT_CHAR = 5;
	public const sbyte LISTPLAYER_KHIEUCHIEN_LEOHANG = 6;
	/// <summary>
	/// Second byte of a PHOBANG or SELECT_CHAR list: 0 sends a full list, 1 updates one rank while
	/// the list screen is open, 2 returns from that screen.
	/// </summary>
	public const sbyte LISTPLAYER_SUB_PHOBANG_SHOW = 0;
	public const sbyte LISTPLAYER_SUB_PHOBANG_UPDATE = 1;
	public const sbyte LISTPLAYER_SUB_PHOBANG_OK = 2;
	public const sbyte LISTPLAYER_SUB_PHOBANG_CANNCEL = 3;
	public const int LISTPLAYER_SUB_CHECK_OK = 1;
	public const int LISTPLAYER_SUB_CHECK_CANCEL = 2;
	public const int LISTPLAYER_SUB_XEPHANG_BANG = 0;
	public const sbyte BXH_TYPE_RATING_COIN = 0;
	public const sbyte BXH_TYPE_RATING_EXP = 1;
	public const sbyte BXH_TYPE_RATING_OTHER = 2;
	/// <summary>
	/// Sub-types of chatsell, the message family for player stalls.
	/// </summary>
	public const sbyte CHATSELL_UPDATE = 0;
	public const sbyte CHATSELL_BUY_ITEM = 1;
	public const sbyte CHATSELL_OPENSHOP = 2;
	public const sbyte CHATSELL_REMOVE_ITEM = 3;
	public const sbyte CHATSELL_START = 4;
	public const sbyte CHATSELL_END = 5;
	public const sbyte CHATSELL_GETMONEY = 6;
	public const sbyte CHATSELL_ADD_ITEM = 7;
	public const sbyte CHATSELL_CHECKMONEY = 8;
	public const sbyte CHATSELL_ADD_POTION = 9;
	/// <summary>
	/// Instance kinds read by phuban_Info. changeMap also keeps a point type of
	/// PHUBAN_TYPE_ANKHETRAVANG as the map type, and a CHIENTRUONGSONTHUY instance on the current
	/// map adds water there.
	/// </summary>
	public const sbyte PHUBAN_TYPE_ANKHETRAVANG = 1;
	public const sbyte PHUBAN_TYPE_CHIENTRUONGSONTHUY = 2;
	public const sbyte PHUBAN_TYPE_KHI = 3;
	/// <summary>
	/// Stages inside an instance message; each instance reader handles only the stages it compares.
	/// </summary>
	public const sbyte PHUBAN_START = 0;
	public const sbyte PHUBAN_UPDATE_POINT = 1;
	public const sbyte PHUBAN_UPDATE_OWNER = 2;
	public const sbyte PHUBAN_END = 3;
	public const sbyte PHUBAN_INFO = 4;
	public const sbyte PHUBAN_LIFE = 5;
	/// <summary>
	/// These three are static fields rather than constants, so luckyJar compares against their
	/// current values; LUCKYJAR_START has no initializer and is therefore 0.
	/// </summary>
	public static sbyte LUCKYJAR_START;
	public static sbyte LUCKYJAR_CANCEL = 1;
	public static sbyte LUCKYJAR_SPLITTING = 2;
	/// <summary>
	/// Sub-types of mainCharInfo_update, each updating one part of what mainCharInfo sets in full.
	/// </summary>
	public const sbyte MAINCHAR_COOLDOWN = 0;
	public const sbyte MAINCHAR_NUM_INVENTORY = 1;
	public const sbyte MAINCHAR_LV_MAINSTORY = 2;
	public const sbyte MAINCHAR_CUT_SCENE = 3;
	public const sbyte MAINCHAR_HOAT_DONG_POINT = 4;
	public const sbyte MAINCHAR_DAILY_INFO = 5;
	public const sbyte MAINCHAR_DAILY_COUNT = 6;
	/// <summary>
	/// Sub-types of bentau; START and FASTER have branches there.
	/// </summary>
	public const sbyte BENTAU_START = 0;
	public const sbyte BENTAU_END = 1;
	public const sbyte BENTAU_FASTER = 2;
	/// <summary>
	/// Friend list sub-types read by listFriend.
	/// </summary>
	public const sbyte LISTPLAYER_FRIEND = 20;
	public const sbyte LISTPLAYER_FRIEND_SUB_UPDATE_ALL = 21;
	public const sbyte LISTPLAYER_FRIEND_SUB_UPDATE_1 = 22;
	public const sbyte LISTPLAYER_FRIEND_SUB_ADD = 23;
	public const sbyte LISTPLAYER_FRIEND_SUB_REMOVE = 24;
	/// <summary>
	/// Sub-types of chatSytem: a full reload clears Player.vecChatSystem first, an update lights
	/// the tab marker, remove deletes by chat id.
	/// </summary>
	public const sbyte CHATSYSTEM_UPDATE_ALL = 0;
	public const sbyte CHATSYSTEM_UPDATE = 1;
	public const sbyte CHATSYSTEM_REMOVE = 2;
	/// <summary>
	/// mount: add reads the mount data, remove clears it.
	/// </summary>
	public const sbyte MOUNT_ADD = 0;
	public const sbyte MOUNT_REMOVE = 1;
	/// <summary>
	/// Sub-types of nhanquahangngay; type 0 is tested as a literal and equals
	/// NHANQUAHANGNGAY_UPDATE_ALL.
	/// </summary>
	public const sbyte NHANQUAHANGNGAY_UPDATE_ALL = 0;
	public const sbyte NHANQUAHANGNGAY_UPDATE_NHAN = 1;
	public const sbyte NHANQUAHANGNGAY_NHAN = 2;
	public const sbyte NHANQUAHANGNGAY_NHAN_LAI = 3;
	/// <summary>
	/// Sub-types of upgrade; the OPENMENU_ ones open a tab, the others deliver a result to a tab
	/// already open.
	/// </summary>
	public const sbyte UPGRADE_STONE = 0;
	public const sbyte SPLIT_STONE = 1;
	public const sbyte OPENMENU_SPLIT_STONE = 2;
	public const sbyte OPENMENU_LVUP_ITEM = 3;
	public const sbyte UPGRADE_ITEM = 4;
	public const sbyte OPENMENU_REPAIR_ITEM = 5;
	public const sbyte REPAIR_ITEM = 6;
	/// <summary>
	/// Sub-types of khieuchien_leohang_info; the same 0 and 1 are also used as plain values in
	/// pk_flag, pick_objQuest and upgrade.
	/// </summary>
	public const sbyte LEOHANG_MYINFO = 0;
	public const sbyte LEOHANG_TICKETINFO = 1;
	/// <summary>
	/// Sub-types of effectAuto.
	/// </summary>
	public const sbyte EFFAUTO_ADD = 0;
	public const sbyte EFFAUTO_GETDATA = 1;
	public const sbyte EFFAUTO_REMOVE = 2;
	/// <summary>
	/// Pixels taken off MainTab.wPaintInTab when quest names are wrapped, so each wrapped name line
	/// is 15 narrower than the tab's paint width.
	/// </summary>
	private int wSplitTab = 15;

	/// <summary>
	/// Button callback for the dialogs built in Dialog_More_server, whose commands are created with
	/// 0 and the server's subOption: index 0 sends that subOption back with the static IdDialog of
	/// the dialog last opened, then closes the dialog. Any other index does nothing. Because
	/// IdDialog is static, a choice always goes to the most recently opened server dialog.
	/// </summary>
	public override void commandPointer(int index, int subIndex)
	{
		if (index == 0)
		{
			GlobalService.gI().Choice_Dialog_server(IdDialog, (sbyte)subIndex);
			MsgDialog.closeDialog();
			return;
		}
	}

	/// <summary>
	/// Handles the login reply. The first boolean picks the account type (true gives typeAcc 0,
	/// false gives 1); the credentials and server index are saved with it; a second byte of 0 sends
	/// the client to character creation. Any read error is logged and the rest is skipped.
	/// </summary>
	public void loginMess(Message msg)
	{
		try
		{
			bool index = msg.reader().readBoolean();
			sbyte temp = msg.reader().readByte();
			if (index)
			{
                LoginScreen.typeAcc = 0;
			}
			else
			{
                LoginScreen.typeAcc = 1;
			}
			// A username typed in the field wins; with an empty field the login came from the
			// credentials held in LoginScreen.username and password, as register_TEMP and
			// check_version_game_data use them, so those are saved instead.
			if (!GameCanvas.loginScr.tfusername.getText().ToString().Equals(string.Empty))
			{
				GameCanvas.saveRms.saveUserPass(GameCanvas.loginScr.tfusername.getText(), GameCanvas.loginScr.tfpassword.getText(), LoginScreen.typeAcc);
			}
			else
			{
				GameCanvas.saveRms.saveUserPass(LoginScreen.username, LoginScreen.password, LoginScreen.typeAcc);
			}
			GameCanvas.saveRms.saveIndexServer();
			// A value of 0 leads to the character-creation screen; any other value leaves the
			// screen as it is.
			if (temp == 0)
			{
				// The loaded map is torn down only when coming from another screen, so a repeat
				// while already on createCharScr keeps what is loaded.
				if (GameCanvas.currentScreen != GameCanvas.createCharScr)
				{
					GameScreen.removeLoadMap();
				}
                GameCanvas.loadScr.Show(GameCanvas.createCharScr);
				// A fixed map and background 0 are loaded to go with the creation screen.
				GameCanvas.loadmap.loadmap(31, -1, (sbyte)0);
				MapBackGround.loadBg(0, 0);
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Stores credentials sent back after registration as a type-1 account and saves them. Unlike
	/// register_TEMP, no login is started here.
	/// </summary>
	public void registerMess(Message msg)
	{
		try
		{
            LoginScreen.username = msg.reader().readUTF();
            LoginScreen.password = msg.reader().readUTF();
            LoginScreen.typeAcc = 1;
			GameCanvas.saveRms.saveUserPass(LoginScreen.username, LoginScreen.password, LoginScreen.typeAcc);
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Decodes the shared player record used by changeMap and otherPlayerInfo: id, name, class,
	/// gender, weapon id, level, pk effect and pk point, then six part ids, max hp and hp.
	/// CAT_PLAYER builds a Player, any other type an Other_Players. On a read error it returns null
	/// if the failure came before construction, otherwise the object as far as it was filled.
	/// </summary>
	public MainObject readPlayer(Message msg, sbyte type)
	{
		MainObject player = null;
		try
		{
			int ID = msg.reader().readInt();
			string Name = msg.reader().readUTF();
			sbyte idClass = msg.reader().readByte();
			sbyte gender = msg.reader().readByte();
			short wpid = msg.reader().readShort();
			short Lv = msg.reader().readShort();
			sbyte pkEff = msg.reader().readByte();
			short pkPoint = msg.reader().readShort();
			if (type == ReadMessenge.CAT_PLAYER)
			{
				player = new Player(ID, Name, idClass, gender, wpid, Lv);
			}
			else
			{
				player = new Other_Players(ID, Name, idClass, gender, wpid, Lv);
			}
			// The six part ids arrive as head, hair, face, bag, body, leg; setPart below takes
			// them as head, bag, body, leg, face, hair. getListChar, updateCharPart and
			// otherPlayer_Dialoginfo keep the same reordering.
			short headId = msg.reader().readShort();
			short hairId = msg.reader().readShort();
			short faceId = msg.reader().readShort();
			short bagId = msg.reader().readShort();
			short bodyId = msg.reader().readShort();
			short legId = msg.reader().readShort();
			int maxHp = msg.reader().readInt();
			int hp = msg.reader().readInt();

            player.setPart(headId, bagId, bodyId, legId, faceId, hairId);
            player.setpkEff(pkEff);
            player.pkPoint = pkPoint;
            player.maxHp = maxHp;
            player.hp = hp;
            player.setClimb();
            player.setTypeQuest();
        }
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
		return player;
	}

	/// <summary>
	/// Applies the full state of the local character. If no player exists yet, a placeholder Player
	/// with id 0 and name "unname" is created so the fields have an owner. All fields are read
	/// before any is applied, so a failure in the reads leaves the old state untouched. Afterwards
	/// the player is added to the scene unless one with its id is already there, stored hotkeys and
	/// auto-potion settings are restored, and the chat and daily tabs are added.
	/// </summary>
	public void mainCharInfo(Message msg)
	{
		try
		{
			if (GameScreen.player == null)
			{
				GameScreen.player = new Player(0, "unname", 0, 0, 0, 0);
			}
			int ID = msg.reader().readInt();
			string name = msg.reader().readUTF();
			sbyte idClass = msg.reader().readByte();
			short x = msg.reader().readShort();
			short y = msg.reader().readShort();
			sbyte Gender = msg.reader().readByte();
			short HeadID = msg.reader().readShort();
			short HairID = msg.reader().readShort();
			short FaceID = msg.reader().readShort();
			short BagID = msg.reader().readShort();
			short BodyID = msg.reader().readShort();
			short LegID = msg.reader().readShort();
			short Lv = msg.reader().readShort();
			short LvMainStory = msg.reader().readShort();
			sbyte phanthat = msg.reader().readByte();
			int maxhp = msg.reader().readInt();
			int ex = msg.reader().readInt();
			int maxex = msg.reader().readInt();
			int hp = msg.reader().readInt();
            sbyte pkEff = msg.reader().readByte();
			short pkPoint = msg.reader().readShort();
			int pvp = msg.reader().readInt();
			sbyte cooldown_Increase = msg.reader().readByte();
			short cooldown_Reduction = msg.reader().readShort();
			short levelMainStory = msg.reader().readShort();
			short levelCanNhan = msg.reader().readShort();
			sbyte maxInventory = msg.reader().readByte();
			sbyte maxChest = msg.reader().readByte();
			// Optional trailing field: when the message ends here the read throws, the empty catch
			// swallows it and hoatdong stays 0.
			short hoatdong = 0;
			try
			{
				hoatdong = msg.reader().readShort();
			}
			catch (System.Exception e)
			{

			}
			// Second optional field; when it is missing, update_levelMainStory receives the
			// default 1.
			sbyte update_LvMainStory = 1;
			try
			{
				update_LvMainStory = msg.reader().readByte();
			}
			catch (System.Exception e1)
			{
			}

			GameScreen.player.ID = ID;
			GameScreen.player.name = name;
			GameScreen.player.idClass = idClass;
			// The chained assignment gives the spawn point to position, anchor and stand point
			// alike, e.g. x 120 sets all three to 120, so they agree when the player appears.
			GameScreen.player.x = (GameScreen.player.xAnchor = (GameScreen.player.xStand = (int)x));
			GameScreen.player.y = (GameScreen.player.yAnchor = (GameScreen.player.yStand = (int)y));
			GameScreen.player.setClimb();
			GameScreen.player.gender = Gender;
			GameScreen.player.setPart(HeadID, BagID, BodyID, LegID, FaceID, HairID);
			GameScreen.player.setLV(Lv, LvMainStory, phanthat);
			GameScreen.player.setInfo(maxhp, ex, maxex, hp);
            GameScreen.player.setpkEff(pkEff);
            GameScreen.player.pkPoint = pkPoint;
			GameScreen.player.pvpPoint = pvp;
			// Cooldown modifiers are static on Player, and SetGiamCountDown runs only after both
			// are set; mainCharInfo_update repeats the same three steps for MAINCHAR_COOLDOWN.
			Player.cooldownReduction_Skill = cooldown_Reduction;
			Player.cooldownIncrease = cooldown_Increase;
			Player.SetGiamCountDown();
			// overpowerMax comes from levelMainStory and overpowerPoint from levelCanNhan, while
			// overpowerPaint starts again at 0.
			GameScreen.player.overpowerMax = levelMainStory;
			GameScreen.player.overpowerPoint = levelCanNhan;
			GameScreen.player.overpowerPaint = 0;
			Player.maxInventory = maxInventory;
			Player.maxChest = maxChest;
			GameScreen.player.hoatdongPoint = hoatdong;
			Player.update_levelMainStory(update_LvMainStory);
			// The player is added only when get_Object finds no player with this id, so a repeat
			// of this message updates the same GameScreen.player instead of adding a second copy.
			MainObject pl = MainObject.get_Object(ID, ReadMessenge.CAT_PLAYER);
			if (pl == null)
			{
				GameScreen.addPlayer(GameScreen.player);
			}

			SaveRms.loadRMS_itemHotkey();
			// Auto-use potion settings are reloaded from storage only while any of the three slots
			// is null, so settings already in memory are kept.
			if (Player.potion_hp_autouse == null || Player.potion_mp_autouse == null || Player.potion_mount_autouse == null)
			{
				SaveRms.loadRMS_auto_mp_hp();
			}
			GameCanvas.addTab_Chat();
			GameCanvas.addTab_Daily();
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Finishes a deferred skill list. It runs only when a message is parked in msgSkill and the
	/// loaded skill data now belongs to the player's class; after decoding, msgSkill is cleared so
	/// the same message is never applied twice.
	/// </summary>
	public void updateReadSkill()
	{
		if (GameScreen.player != null && this.msgSkill != null && GlobalService.VerSkill_idClass == GameScreen.player.idClass)
		{
			this.readSkillInfo(this.msgSkill);
			this.msgSkill = null;
		}
	}

	/// <summary>
	/// Entry point for the skill-list message. When the loaded skill data is for another class, the
	/// data for the player's class is requested and the message parked for updateReadSkill;
	/// otherwise it is decoded at once. Without a player the message is dropped.
	/// </summary>
	public void player_Skill(Message msg)
	{
		if (GameScreen.player != null)
		{
			if (GlobalService.VerSkill_idClass != GameScreen.player.idClass)
			{
				GlobalService.gI().get_DATA_Skill(GameScreen.player.idClass);
				this.msgSkill = msg;
			}
			else
			{
				this.readSkillInfo(msg);
			}
		}
	}

	/// <summary>
	/// Rebuilds the player's active and passive skill lists: two skill point counts, then a byte
	/// count and skill ids for each list, looked up with 3 in vec_Active_Skill and 12 in
	/// vec_Passive_Skill. Both lists then go through SortVecItem_idTemplate, old skill hotkeys are
	/// removed and new ones made by addHotKey, and auto-skill settings and the paint count are
	/// refreshed.
	/// </summary>
	private void readSkillInfo(Message msg)
	{
		try
		{
			int temp = msg.reader().readInt();
			int temp2 = msg.reader().readInt();
			Player.skillPoint_active = temp;
			Player.skillPoint_passive = temp2;
			// Each list is emptied before it is refilled, so a repeated message replaces the list
			// instead of appending to it.
			if (((mVector)Player.vecSkill_Active).size() > 0)
			{
				((mVector)Player.vecSkill_Active).removeAllElements();
			}
			sbyte nActive = msg.reader().readByte();
			for (int j = 0; j < (int)nActive; j++)
			{
				short idSkill = msg.reader().readShort();
                Skill_Info temp3 = Skill_Info.getSkill_idTem(idSkill, (sbyte)3, Skill_Info.vec_Active_Skill);
				((mVector)Player.vecSkill_Active).addElement(temp3);
			}
			if (((mVector)Player.vecSkill_Passive).size() > 0)
			{
				((mVector)Player.vecSkill_Passive).removeAllElements();
			}
			sbyte nPassive = msg.reader().readByte();
			for (int k = 0; k < (int)nPassive; k++)
			{
				short idSkill2 = msg.reader().readShort();
                Skill_Info temp4 = Skill_Info.getSkill_idTem(idSkill2, (sbyte)12, Skill_Info.vec_Passive_Skill);
				((mVector)Player.vecSkill_Passive).addElement(temp4);
			}
			MainItem.SortVecItem_idTemplate(Player.vecSkill_Active);
			MainItem.SortVecItem_idTemplate(Player.vecSkill_Passive);
			Skill_Info.getListSkill(GameScreen.player.idClass);
            // Order matters: old skill hotkeys go first, addHotKey then assigns the new ones, and
            // the auto-skill settings are loaded after both.
            Player.removeHotKey_Skill();
            this.addHotKey();
			SaveRms.loadRMS_auto_skill();
			Tab_Skill.updAutoUseSkill();
			// The number of skill buttons painted is set to the length of mPosKillCur.
			PaintInfoGameScreen.maxSkillPaint = PaintInfoGameScreen.mPosKillCur.Length;
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Makes a hotkey for each active skill with typeSkill 1 or 2. For each one it scans the active
	/// list for a skill of typeSkill 5 or 6 whose skill_Follow equals this skill's id_Skill_Parent;
	/// a match replaces the created MainSkill, the last match winning, while setSkill_Buff still
	/// gets the original skill info. When createSkill returns null for the base skill, no hotkey is
	/// made for it. Every hotkey goes to slot Hotkey.indexHotKey.
	/// </summary>
	private void addHotKey()
	{
		for (int i = 0; i < ((mVector)Player.vecSkill_Active).size(); i++)
		{
            Skill_Info thisInfo = (Skill_Info)((mVector)Player.vecSkill_Active).elementAt(i);
			if (thisInfo.typeSkill == 1 || thisInfo.typeSkill == 2)
			{
				MainSkill ms = MainSkill.createSkill(thisInfo);
				if (ms != null)
				{
					for (int j = 0; j < ((mVector)Player.vecSkill_Active).size(); j++)
					{
                        Skill_Info active = (Skill_Info)((mVector)Player.vecSkill_Active).elementAt(j);
						if (active.typeSkill == 5 || active.typeSkill == 6)
						{
							if (thisInfo.id_Skill_Parent == active.skill_Follow)
							{
								ms = MainSkill.createSkill(active);
							}
						}
					}
					ms.setSkill_Buff(thisInfo);
					Player.setHotKey(Hotkey.indexHotKey, ms, null);
				}
			}
		}
	}

	/// <summary>
	/// Adds or refreshes one object near the player. Type byte 2 is an NPC read by readNPC without
	/// the half-tile shift, any other value a player read by readPlayer. A null result ends the
	/// method. For a new object a further byte says how it arrives; when an object with the same id
	/// and type already exists, that byte is not read.
	/// </summary>
	public void otherPlayerInfo(Message msg)
	{
		try
		{
			sbyte objType = msg.reader().readByte();
			MainObject obj = null;
			if (objType == 2)
			{
				obj = readNPC(msg, false);
			}
			else
			{
				obj = readPlayer(msg, ReadMessenge.CAT_OTHER_PLAYER);
			}
			if (obj == null)
			{
				return;
			}
			MainObject pl = MainObject.get_Object(obj.ID, obj.typeObject);
			if (pl == null)
			{
				// 1 marks the object as teleporting, adds it and starts an eagle arrival with
				// typePick 1; any other value adds it with effect 140 and starts its death state
				// if its hp is 0 or less.
				sbyte check = msg.reader().readByte();
				if (check == 1)
				{
					obj.inTeleport = true;
					addOtherPlayer(obj);
					add_eagle(obj.ID, random_typeTele_Eagle(), (sbyte)1);
				}
				else
				{
					addOtherPlayer(obj);
					GameScreen.addEffectEnd(140, obj.x, obj.y, 0, 0);
					if (obj.hp <= 0)
					{
						obj.beginDie();
					}
				}
			}
			else
			{
				pl = obj;
				GameScreen.addEffectEnd(140, pl.x, pl.y, 0, 0);
				if (pl.hp <= 0)
				{
					pl.beginDie();
				}
			}

		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Adds one monster unless findMobInMap already has one with this id; in that case none of the
	/// remaining fields are read. Tile coordinates become pixels through LoadMap.wTile, plus half a
	/// tile on x when isAddLech, e.g. with wTile 24, tile (5, 3) becomes (132, 72) shifted and
	/// (120, 72) not.
	/// </summary>
	public void monsterInfo(Message msg, bool isAddLech)
	{
		try
		{
			int addX = 0;
			if (isAddLech)
			{
				addX = LoadMap.wTile / 2;
			}
			short temp = msg.reader().readShort();
			MainObject mon = GameScreen.findMobInMap(temp);
			if (mon == null)
			{
				short monId = msg.reader().readShort();
				short X = msg.reader().readShort();
				short Y = msg.reader().readShort();
				int hp = msg.reader().readInt();
				int maxHp = msg.reader().readInt();
				sbyte type = -1;
				type = msg.reader().readByte();
				short elitebossid = 0;
				sbyte typecolor = -2;
				// Two optional trailing fields; when they are missing, createMonster receives the
				// defaults 0 and -2.
				try
				{
					elitebossid = msg.reader().readShort();
					typecolor = msg.reader().readByte();
				}
				catch (System.Exception e)
				{
				}
				GameScreen.addPlayer(MainMonster.createMonster((short)temp, (short)monId, X * LoadMap.wTile + addX, Y * LoadMap.wTile, (int)hp, (int)maxHp, (sbyte)type, elitebossid, typecolor));

			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Applies a batch of movement records until the reader is empty, each with type, id, x, y and
	/// move type. An unknown object triggers an info request (monster_info for type 1, char_info
	/// otherwise) instead of a move. For a known object other than the local player a MovePoint is
	/// queued on vecMove; monsters also have their stand and anchor points set to the target and
	/// isMonAutoMove turned on.
	/// </summary>
	public void move(Message msg)
	{
		try
		{
			while (msg.reader().available() > 0)
			{
				sbyte typeObject = msg.reader().readByte();
				int id = msg.reader().readInt();
				short x = msg.reader().readShort();
				short y = msg.reader().readShort();
				sbyte typemove = msg.reader().readByte();
				MainObject main = MainObject.get_Object(id, typeObject);
				if (main == null)
				{
					if (typeObject == 1)
					{
						GlobalService.gI().monster_info(id);
					}
					else
					{
						GlobalService.gI().char_info(typeObject, id);
					}
				}
				else
				{
					if (main.isRemove)
					{
						// An object already marked for removal ends the whole method, so the
						// remaining records in the batch are not applied.
						return;
					}
					if (main != GameScreen.player)
					{
						if (main.typeObject == 1)
						{
							main.isMonAutoMove = true;
							main.xStand = (main.xAnchor = (int)x);
							main.yStand = (main.yAnchor = (int)y);
						}
						main.movePoint = new MovePoint((int)x, (int)y, typemove);
						((mVector)main.vecMove).addElement(main.movePoint);
					}
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Marks an object for removal by id and an optional type byte; when the message ends after the
	/// id, the type stays 0, which is CAT_PLAYER. A found object not yet flagged isRemove gets
	/// effect 140 at its position and isStop.
	/// </summary>
	public void objRemove(Message msg)
	{
		try
		{
			sbyte typice = 0;
			int id = msg.reader().readInt();
			try
			{
				typice = msg.reader().readByte();
			}
			catch (System.Exception ex0)
			{
			}
			MainObject main = MainObject.get_Object(id, typice);
			if (main != null && !main.isRemove)
			{
				GameScreen.addEffectEnd(140, main.x, main.y, 0, 0);
				main.isStop = true;
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Loads a new map: tears down the current one, shows the loading screen, then reads map and
	/// zone ids, background, the raw tile and item-map arrays, exit points, the spawn position,
	/// players, monsters and NPCs, boss special-skill states, and an optional animation id. The
	/// order of reads is the message layout, and each nested reader consumes its own part of it.
	/// Any error is logged and stops the load at that point.
	/// </summary>
	public void changeMap(Message msg)
	{
		try
		{
			// Kept before the new id replaces it; compared below to pick the teleport direction.
			int idMapOld = GameCanvas.loadmap.idMap;
			GameScreen.removeLoadMap();
			GameCanvas.loadScr.Show(GameCanvas.game);
			short idMap = msg.reader().readShort();
			GameCanvas.loadmap.idMap = idMap;
			GameCanvas.loadmap.nameMap = LoadMap.getMapName(idMap);
			sbyte zoneId = msg.reader().readByte();
			GameCanvas.loadmap.idZone = zoneId;
			sbyte idBg = msg.reader().readByte();
			int size = msg.reader().readInt();
			sbyte[] arrTileMap = null;
			// A size above the bytes still available throws into the outer catch before an array
			// is made; a size of 0 leaves the array null.
			if (size > msg.reader().available())
			{
				throw new System.ArgumentOutOfRangeException("size");
			}
			if (size > 0)
			{
				arrTileMap = new sbyte[size];
				msg.reader().read(ref arrTileMap);
			}
			int size2 = msg.reader().readInt();
			sbyte[] arrItemMap = null;
			mSystem.println(("size:" + size2));
			if (size2 > msg.reader().available())
			{
				throw new System.ArgumentOutOfRangeException("size2");
			}
			if (size2 > 0)
			{
				arrItemMap = new sbyte[size2];
				msg.reader().read(ref arrItemMap);
			}
			// Exit points are rebuilt from scratch; a point of type PHUBAN_TYPE_ANKHETRAVANG makes
			// that value the map type passed to loadmap.
			LoadMap.vecPointChange.removeAllElements();
			sbyte nPoint = msg.reader().readByte();
			sbyte typeMap = 0;
			for (int j = 0; j < (int)nPoint; j++)
			{
				Point point = new Point();
				point.name = msg.reader().readUTF();
				point.x = (int)msg.reader().readShort();
				point.y = (int)msg.reader().readShort();
				point.type = msg.reader().readByte();
				if (point.type == PHUBAN_TYPE_ANKHETRAVANG)
				{
					typeMap = point.type;
				}
				LoadMap.vecPointChange.addElement(point);
			}
			short x = msg.reader().readShort();
			short y = msg.reader().readShort();
			// The camera is centred on the spawn by subtracting half the screen, e.g. spawn (400,
			// 300) with hw 160 and hh 120 gives (240, 180) before setCameraWithLim applies its
			// limits.
			MainScreen.cameraMain.setCameraWithLim((int)x - MotherCanvas.hw, (int)y - MotherCanvas.hh);
			if (GameScreen.player != null)
			{
				GameScreen.player.x = (int)x;
				GameScreen.player.y = (int)y;
				// A captcha object tied to the player is moved to the new spawn with it.
				if (GameScreen.player.isCaptcha && GameScreen.player.objCaptcha != null)
				{
					GameScreen.player.objCaptcha.x = GameScreen.player.x;
					GameScreen.player.objCaptcha.y = GameScreen.player.y;
				}
			}
			// Tiles, item map and boats are built from the arrays read above before the background
			// and the objects are set up.
			GameCanvas.loadmap.loadmap(arrTileMap, typeMap);
			GameCanvas.loadmap.load_ItemMap(arrItemMap);
			GameCanvas.loadmap.addVecBoat();
			MapBackGround.loadBg(idBg, (sbyte)80);
			// Animated effects from the old map are cleared. On normal graphics one may be added
			// again: CRes.random(5) < 3 decides whether getTypeAnimate is asked, and only a type
			// of 0 or more adds an effect.
			EffectManager.vAnimateEffect.removeAll();
			if (!GameMidlet.lowGraphic)
			{

				sbyte tempType = CRes.random(5) < 3 ? GameCanvas.loadmap.getTypeAnimate(idBg) : (sbyte)(-1);
				if (tempType >= 0)
				{
					EffectManager.vAnimateEffect.addElement(new AnimateEffect(tempType, (sbyte)CRes.random(5), (sbyte)0));
				}
			}
			// Each player in the new map is added, and one with hp 0 or less starts dying at once.
			sbyte nPl = msg.reader().readByte();
			for (int k = 0; k < (int)nPl; k++)
			{
				Other_Players pl = (Other_Players)readPlayer(msg, ReadMessenge.CAT_OTHER_PLAYER);
				addOtherPlayer(pl);
				if (pl.hp <= 0)
				{
					pl.beginDie();
				}
			}
			// Monsters are read with isAddLech true, so their x lands half a tile right of the
			// tile edge.
			sbyte nMon = msg.reader().readByte();
			for (int l = 0; l < (int)nMon; l++)
			{
				monsterInfo(msg, true);
			}
			sbyte nNpc = msg.reader().readByte();
			for (int i = 0; i < (int)nNpc; i++)
			{
				NPC npc = (NPC)readNPC(msg, true);
				addOtherPlayer(npc);
			}
			// When arriving by teleport, typeTele is 0 if the new map id is greater than the old
			// one and 1 otherwise, e.g. map 10 to 12 gives 0, 12 to 10 gives 1; the loading screen
			// is then marked done.
			if (GameScreen.player != null && GameScreen.player.inTeleport == true)
			{
				sbyte typeTele = 1;
				if (idMap > idMapOld)
				{
					typeTele = 0;
				}
				LoadingScreen.typeTele = typeTele;
				LoadingScreen.isLoadMapDone = true;
			}
			GameScreen.player.setClimb();
			// Boss special-skill states come next; specskillChangemap reads its own count and
			// records.
			specskillChangemap(msg);
			CutSceneScr.scene = 0;
			// During a PHUBAN_TYPE_CHIENTRUONGSONTHUY instance whose paint map is this map, water
			// is set 500 above maxHMap with 18 as the first argument.
			if (GameCanvas.loadmap != null && PaintInfoGameScreen.phuban_Info != null)
			{
				if (PaintInfoGameScreen.phuban_Info.type_PB == PHUBAN_TYPE_CHIENTRUONGSONTHUY && PaintInfoGameScreen.phuban_Info.idmapPaint == idMap)
				{
					GameCanvas.loadmap.settWater_TrcBg(18, GameCanvas.loadmap.maxHMap - 500);
				}
			}
			// Optional trailing animation id: 0 or more replaces the random effect on normal
			// graphics; when the byte is missing the read throws and only a log line results.
			try
			{
				sbyte idbg2 = msg.reader().readByte();
				if (idbg2 >= 0)
				{
					if (!GameMidlet.lowGraphic)
					{
						EffectManager.vAnimateEffect.removeAll();
						EffectManager.vAnimateEffect.addElement(new AnimateEffect(idbg2, (sbyte)CRes.random(5), ((sbyte)0)));
					}
				}
			}
			catch (System.Exception ex0)
			{
				mSystem.printlnErr(ex0.StackTrace.ToString());
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}


	/// <summary>
	/// Reply to a map-change check. cantChange locks the player through setCantChangeMap; any other
	/// value sends the change request with a waiting dialog, unless the player is already flagged
	/// iscantchangemap or isJarSplitting.
	/// </summary>
	public void accepChangeMap(Message msg)
	{
		try
		{
			sbyte flag = msg.reader().readByte();
			if (flag == cantChange)
			{
				GameScreen.player.setCantChangeMap();
			}
			else if (!GameScreen.player.iscantchangemap && !GameScreen.player.isJarSplitting)
			{
				GameCanvas.Start_Waiting_DiaLog(Lang.waiting,false);
				GlobalService.gI().sendChangeMap();
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Receives one image. Item types 8, 11, 12, 14 and 30 to 33 are keyed by a name string through
	/// loadImageString; all others by a short id combined with the type through ObjectData.set_id.
	/// When setIdOK accepts the id, the raw bytes are queued in SaveImageRMS; the image is decoded
	/// and registered either way.
	/// </summary>
	public void loadImage(Message msg)
	{
		try
		{
			sbyte itemType = msg.reader().readByte();
			if (itemType == 14 || itemType == 12 || itemType == 11 || itemType == 8 || itemType == 30 || itemType == 31 || itemType == 32 || itemType == 33)
			{
				loadImageString(itemType, msg);
			}
			else
            {
                short idImg = msg.reader().readShort();

                // The image bytes are everything left in the message, so nothing may follow them.
                sbyte[] tempData = new sbyte[msg.reader().available()];
                msg.reader().read(ref tempData);

                short ids;
                ids = ObjectData.set_id(itemType, idImg);
                if (ObjectData.setIdOK(ids))
                {
                    SaveImageRMS.vecSaveImage.addElement(new idSaveImage(ids, tempData));
                }
                mImage image = mImage.createImage(tempData, 0, tempData.Length);
                ObjectData.SetImage(image, ids);
            }
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Name-keyed counterpart of loadImage: the icon name comes first, the rest of the message is
	/// image data. Whether the bytes are queued for saving depends on setIdOK asked with 0, not
	/// with an id for this image.
	/// </summary>
	public void loadImageString(sbyte type, Message msg)
	{
		try
		{
			string iconname = msg.reader().readUTF();
			sbyte[] tempData = new sbyte[msg.reader().available()];
			msg.reader().read(ref tempData);
			if (ObjectData.setIdOK(0))
			{
				SaveImageRMS.vecSaveImagePath.addElement(new idSaveImage(iconname, tempData));
			}
			mImage image = mImage.createImage(tempData, 0, tempData.Length);
			ObjectData.SetImage(type, image, iconname);
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Character creation finished: closes the open dialog and lets createCharScr complete.
	/// </summary>
	public void createCharInfo(Message msg)
	{
		try
		{
			GameCanvas.end_Dialog("ReadMessage createCharInfo");
			GameCanvas.createCharScr.createDone();
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Adds an object to the scene only when none with the same id and type is present; a duplicate
	/// is logged and dropped, so the copy already in the scene keeps its state.
	/// </summary>
	public void addOtherPlayer(MainObject obj)
	{
		MainObject pl = MainObject.get_Object(obj.ID, obj.typeObject);
		if (pl == null)
		{
			GameScreen.addPlayer(obj);
		}
		else
		{
			mSystem.printlnErr(("obj co roi ko add " + obj.ID));
		}
	}

	/// <summary>
	/// Receives temporary credentials and keeps them in LoginScreen. When LoginScreen.isKiemDuyet
	/// is set (kiemduyet sets it from the server), the matching text field is shown; otherwise a
	/// login starts at once with true as its first argument.
	/// </summary>
	public void register_TEMP(Message msg)
	{
		try
		{
            LoginScreen.username = msg.reader().readUTF();
            LoginScreen.password = msg.reader().readUTF();
			if (LoginScreen.isKiemDuyet)
			{
				GameCanvas.loginScr.show_tfKiemDuyet();
			}
			else
			{
                mSystem.println("---Login  3:" + LoginScreen.username);
				GameCanvas.loginScr.login(true, LoginScreen.username, LoginScreen.password);
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Replays a skill hit. It finds the attacker, reads the skill id and one record per target
	/// (type and id, two hp values, a list of extra effects that may hold special effects), sets
	/// each found target's hp right away from the second value, then builds a MainSkill and passes
	/// it with the records to addSkillFire. An unknown attacker or zero targets ends the method
	/// before anything is read further.
	/// </summary>
	public void attack(Message msg)
	{
		try
		{
			sbyte typeObj_Fire = msg.reader().readByte();
			int ID = msg.reader().readInt();
			MainObject obj_fire = MainObject.get_Object(ID, typeObj_Fire);
			if (obj_fire == null)
			{
				return;
			}
			short skid = msg.reader().readShort();
			sbyte nEffect = msg.reader().readByte();
			if ((int)nEffect <= 0)
			{
				return;
			}
			mVector vec = new mVector("Readmess atk");
			sbyte typeObj_beFire = (sbyte)0;
			for (int i = 0; i < (int)nEffect; i++)
			{
				sbyte typeObj_beFire_tam = msg.reader().readByte();
				typeObj_beFire = typeObj_beFire_tam;
				int ID2 = msg.reader().readInt();
				Object_Effect_Skill ef = new Object_Effect_Skill(ID2, typeObj_beFire_tam);
				int HP = msg.reader().readInt();
				int HP2 = msg.reader().readInt();
				MainObject mainob = MainObject.get_Object(ID2, typeObj_beFire_tam);
				if (mainob != null)
				{
					// The target's hp takes the second value at once; both values also go to the
					// record through setHP below.
					mainob.setHp_Mp((sbyte)0, HP2);
					// When the local player is the attacker, the target is handed to set_HPMon for
					// the hp display.
					if (obj_fire.me)
					{
						GameScreen.infoGame.set_HPMon(mainob);
					}
				}
                if (typeObj_Fire == 0 && typeObj_beFire == 0 && typeObj_beFire == (sbyte)7)
                {
                    int maxHP2 = msg.reader().readInt();
                    if (mainob != null)
                    {
                        mainob.maxHp = maxHP2;
                    }
                }

				// Each extra effect is a byte; -1 means a special effect follows with its own id
				// and target list, read the same way buff reads one.
				sbyte nEffPlus = msg.reader().readByte();
				if ((int)nEffPlus > 0)
				{
					ef.mEffTypePlus = new int[(int)nEffPlus];
					ef.effSPec = new Effect_Spec[(int)nEffPlus];
					for (int j = 0; j < (int)nEffPlus; j++)
					{
						ef.mEffTypePlus[j] = (int)msg.reader().readByte();
						if (ef.mEffTypePlus[j] == -1)
						{
							short idSpecSKill = msg.reader().readShort();
							sbyte nRy = msg.reader().readByte();
							// A special effect with no targets returns from the whole method, so
							// nothing from this attack is played.
							if ((int)nRy <= 0)
							{
								return;
							}
							mVector vec2 = new mVector("Readmess buff");
							short Id_Skill_Buff = -1;
							int x2plus = -1;
							int y2plus = -1;
							for (int k = 0; k < (int)nRy; k++)
							{
								sbyte typeObj_BeFire = msg.reader().readByte();
								int ID_Ry = msg.reader().readInt();
								int HP_something = msg.reader().readInt();
								int HP_Owner = msg.reader().readInt();
								int maxHp = -1;
								// Only player targets (type 0) carry a max hp value, which is
								// applied at once to a found object.
								if (typeObj_BeFire == 0)
								{
									maxHp = msg.reader().readInt();
								}
								// A position is read only when the count is above 0; with several
								// such targets the last one read is used for the effect.
								sbyte nEffetPlus = msg.reader().readByte();
								if (nEffetPlus > 0)
								{
									x2plus = (int)msg.reader().readShort();
									y2plus = (int)msg.reader().readShort();
								}
								Object_Effect_Skill em = new Object_Effect_Skill(ID_Ry, typeObj_BeFire);
								em.setHP(HP_something, HP_Owner);
								vec2.addElement(em);
								MainObject obj3 = MainObject.get_Object(ID_Ry, typeObj_BeFire);
								if (obj3 != null && maxHp != -1)
								{
									obj3.maxHp = maxHp;
								}
							}
							Effect_Spec spec = new Effect_Spec(idSpecSKill, obj_fire, null, Id_Skill_Buff, vec2, x2plus, y2plus);
							ef.effSPec[j] = spec;
						}
					}
				}
				ef.isSet_EffPlus = false;
				ef.setHP(HP, HP2);
				vec.addElement(ef);
			}
            // Target point for the skill, read after all records; only non-monster attackers use
            // it.
            int xy2X = msg.reader().readInt();
            int xy2Y = msg.reader().readInt();
            if ((int)vec.size() == 0)
			{
				return;
			}
			MainSkill skill = new MainSkill((short)obj_fire.typeObject, skid);
			// For monster attackers the skill form depends on the last target's type: with type 7
			// and idCatMonster 85 or more the typed constructor is kept, otherwise
			// MainSkill(skid). E.g. idCatMonster 90 hitting type 7 keeps the typed form,
			// idCatMonster 40 does not.
			if (obj_fire.typeObject == 1)
			{
				mSystem.println("typeObj_beFire_tam:" + typeObj_beFire + ":" + skid + "  " + obj_fire.idCatMonster);
				if (typeObj_beFire != 7)
				{
					skill = new MainSkill(skid);
				}
				else if (obj_fire.idCatMonster < 85)
				{
					skill = new MainSkill(skid);
				}
				else
				{
					skill = new MainSkill((short)obj_fire.typeObject, skid);
				}
			}
			else
			{
				// Other attackers use -1 and an effect id that setTypeEffect derives from the
				// skill id and the attacker's class.
				skill = new MainSkill((short)-1, Skill_Info.setTypeEffect(skid, obj_fire.idClass));
                skill.x = xy2X;
                skill.y = xy2Y;
            }
			obj_fire.addSkillFire(skill, vec);
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Snaps a player to a server position: queued moves and velocity are cleared and x, y set. For
	/// the local player outside the boat trip (inBenTau), anchor and stand points move too, move
	/// sending is turned off and the next send may come 500 ms later.
	/// </summary>
	public void playerResetPoint(Message msg)
	{
		try
		{
			int ID = msg.reader().readInt();
			short x = msg.reader().readShort();
			short y = msg.reader().readShort();
			MainObject pl = MainObject.get_Object(ID, ReadMessenge.CAT_PLAYER);
			if (pl != null)
			{
				pl.vecMove.removeAllElements();
				pl.reset_vx_vy();
				pl.x = (int)x;
				pl.y = (int)y;
				if (pl.me)
				{
					if (pl.inBenTau)
					{
						return;
					}
					pl.xAnchor = (pl.xStand = (int)x);
					pl.yAnchor = (pl.yStand = (int)y);
					Player.isSendMove = false;
					GameScreen.player.timeSendmove = GameCanvas.timeNow + 500L;
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Death notice naming killer and victim. The victim's queued moves are cleared and it starts
	/// dying unless checkDie says it already is. Outside mapThachDau maps, a dead local player
	/// requests death info, waits 2000 ms before the next request, and gets the death text; the
	/// killer's name is put in front when the killer is known, not of type 1 and not named the same
	/// as the victim.
	/// </summary>
	public void notify_dead(Message msg)
	{
		try
		{
			sbyte obj0 = msg.reader().readByte();
			int id0 = msg.reader().readInt();
			MainObject obj_atk = MainObject.get_Object(id0, obj0);
			sbyte obj = msg.reader().readByte();
			int id = msg.reader().readInt();
			MainObject obj_beatk = MainObject.get_Object(id, obj);
			if (obj_beatk == null)
			{
				return;
			}
			obj_beatk.vecMove.removeAllElements();
			if (!obj_beatk.checkDie())
			{
				obj_beatk.beginDie();
			}
			if (!GameCanvas.loadmap.mapThachDau())
			{
				if (obj_beatk.me)
				{
					GlobalService.gI().request_infoDie();
					PaintInfoGameScreen.timerequest = GameCanvas.timeNow + 2000L;
					PaintInfoGameScreen.strDie = Lang.messDead;
					if (obj_atk != null && obj0 != (sbyte)1 && !obj_atk.name.Equals(obj_beatk.name))
					{
						PaintInfoGameScreen.strDie = obj_atk.name + " " + Lang.messDead_obj;
					}
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Revives an object with a new hp. An unknown object triggers an info request instead
	/// (monster_info for type 1, char_info otherwise). For the local player during a teleport the
	/// hp is parked in hpHs with isHoiSinhVeLang set instead of reviving now; the revive popup flag
	/// is cleared, the request timer moved 2000 ms ahead and the dialog closed.
	/// </summary>
	public void notify_respawn(Message msg)
	{
		try
		{
			sbyte obj = msg.reader().readByte();
			int id = msg.reader().readInt();
			int hp = msg.reader().readInt();
			MainObject main = MainObject.get_Object(id, obj);
			if (main == null)
			{
				if (obj == (sbyte)1)
				{
					GlobalService.gI().monster_info(id);
				}
				else
				{
					GlobalService.gI().char_info(obj, id);
				}
				return;
			}
			if (main.me)
			{
				if (!main.inTeleport)
				{
					main.repspawn(hp);
				}
				else
				{
					main.hpHs = hp;
					main.isHoiSinhVeLang = true;
				}
				PaintInfoGameScreen.isPaint_hoisinh = false;
				PaintInfoGameScreen.timerequest = GameCanvas.timeNow + 2000L;
				GameCanvas.end_Dialog("ReadMessage notify_respawn");
			}
			else
			{
				main.repspawn(hp);
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Rebuilds the stat list of the info tab: vecAllInfo and the resist list are cleared, then
	/// each entry's type, id, value and colour make a MainInfoItem. On larger screens entries that
	/// check_ResistAtt accepts go to the resist list; the rest, and every entry on small screens,
	/// go to vecAllInfo. The resist list is sorted once at the end.
	/// </summary>
	public void player_info(Message msg)
	{
		try
		{
			MainObject.vecAllInfo.removeAllElements();
			GameCanvas.tabMyInfo.setVecAllInfo_Resist();
			sbyte n = msg.reader().readByte();
			for (int i = 0; i < (int)n; i++)
			{
				sbyte type = msg.reader().readByte();
				short id = msg.reader().readShort();
				short val = msg.reader().readShort();
				short colorType = msg.reader().readShort();
                MainInfoItem item = new MainInfoItem((short)type, id, val, colorType);
                if (!GameCanvas.isSmallScreen && GameCanvas.tabMyInfo.check_ResistAtt(type))
				{
					GameCanvas.tabMyInfo.checkVecAllInfo_Resist(item);
				}
				else
				{
					MainObject.vecAllInfo.addElement(item);
				}
			}
			GameCanvas.tabMyInfo.sortVecAllInfo_Resist();
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Shows a server text in a form chosen by the type byte: 0 a dialog with one OK command, 1 a
	/// server message, 2 alert lines plus a system chat entry, 3 quest info, 4 a notice, 5 a
	/// countdown dialog and 6 a request popup. Only 5 and 6 carry more fields after the text; other
	/// types read nothing more.
	/// </summary>
	public void notify_mess(Message msg)
	{
		try
		{
			sbyte type = msg.reader().readByte();
			string text = msg.reader().readUTF();
			if (type == 0)
			{
                mVector vecCmd = new mVector();
                iCommand start = new iCommand(Lang.ok, 0, GameCanvas.createCharScr);
				vecCmd.addElement(start);
				GameCanvas.Start_Normal_DiaLog(text, vecCmd, false, false);
			}
			else if (type == 1)
			{
				GameCanvas.end_Dialog("ReadMessage notify_mess");
				MainObject obj = null;
				// The message is tied to the player only while the game screen is shown; elsewhere
				// obj stays null.
				if (GameCanvas.currentScreen == GameCanvas.game && GameScreen.player != null)
				{
					obj = GameScreen.player;
				}
				GameCanvas.serverMess.addVecMess(text, obj, false);
			}
			else if (type == 2)
			{
				// Each line of the text becomes its own alert, while the system chat gets one
				// entry with the newlines removed, e.g. "A\nB" gives two alerts and one entry
				// "AB".
				string[] aLe = mFont.split(text, "\n");
				for (int i = 0; i < aLe.Length; i++)
				{
					GameScreen.infoGame.startServerAlert(aLe[i], string.Empty, 0, -1);
				}
				// System entries use id -1, chat type 6 and the name Lang.system, as
				// readChatSystem does for idClient -1.
				int idChat = -1;
				sbyte typechat = 6;
				string clName = Lang.system;
				string str = mFont.replace(text, "\n", string.Empty);
				long tTime = GameCanvas.timeNow;
				ChatDetail.setClanText((short)idChat, Player.vecChatSystem, ChatDetail.TYPE_TEXT, -1, clName, str, tTime, MainTab.wPaintInTab, typechat, 0, AvMain.color_black_light);
				GameCanvas.tab_Chat_System.setList();
			}
			else if (type == text_mess)
			{
				GameScreen.infoGame.startInfoQuest(text);
			}
			else if (type == text_notify)
			{
				GameScreen.infoGame.startNotify(text, 6);
			}
			else if (type == text_count)
			{
				short time = msg.reader().readShort();
				sbyte typeCount = msg.reader().readByte();
				iCommand cmd = new iCommand();
				// Count type 0 attaches the login screen's play-with-account command; any other
				// value attaches an empty command.
				if (typeCount == (sbyte)0)
				{
					cmd = GameCanvas.loginScr.cmd_PlayWithAcc;
				}
				GameCanvas.Start_Count_DiaLog(text, time, cmd, false);
			}
			else if (type == text_Request_Popup)
			{
				short time2 = msg.reader().readShort();
				GameCanvas.Start_Request_Popup(time2, 3, text);
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Routes chat by type: 0 sets a bubble text over an object found by category and id (an
	/// unknown id is ignored), 1 reads world chat, 3 inbox chat. Other types read nothing more.
	/// </summary>
	public void chat(Message msg)
	{
		try
		{
			sbyte type = msg.reader().readByte();
			if (type == (sbyte)0)
			{
				sbyte othCat = msg.reader().readByte();
				int id = msg.reader().readInt();
				string text = msg.reader().readUTF();
				MainObject main = MainObject.get_Object(id, othCat);
				if (main != null)
				{
					main.strChatPopup = text;
				}
			}
			else if (type == 1)
			{
				readChatWorld(msg);
			}
			else if (type == 3)
			{
				readChatInbox(msg);
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Opens an NPC shop. The header gives NPC id, shop type, tab name, entry count and buy type.
	/// Shop types 2 and 4 list items, 5 fashion items, the rest potions; each entry is read by the
	/// shared reader in shop mode and then carries another minX and minY pair, a potion-type byte
	/// and, when that byte is 0 or more, a special price. Coin prices use money type 5 with minX,
	/// gem prices type 1 with minY, special prices type 0 with the potion-type byte and minY.
	/// </summary>
	public void shop_npc(Message msg)
	{
		try
		{
			short idNPC = msg.reader().readShort();
			sbyte typeShop = msg.reader().readByte();
			string subShopname = msg.reader().readUTF();
			short nIndex = msg.reader().readShort();
			sbyte typeBuy = msg.reader().readByte();
			int minX = 0;
			int minY = 0;
			sbyte typepotion = -1;
			sbyte typeMoney = 0;
			mVector vecTab = new mVector("Readmess shopnpc");
			for (int i = 0; i < (int)nIndex; i++)
			{
				if (typeShop == 2 || typeShop == 4)
				{
					Item item = this.readUpdateItem(msg, true, false, false);
					minX = msg.reader().readInt();
					minY = msg.reader().readInt();
					if (item != null)
					{
						if (item.priceBuyCoin > 0)
						{
							typeMoney = (sbyte)5;
							item.addInfoPrice(-10, item.priceBuyCoin + string.Empty, typeMoney, 1, (sbyte)0, minX);
						}
						if (item.priceBuyGem > 0)
						{
							typeMoney = (sbyte)1;
							item.addInfoPrice(-10, item.priceBuyGem + string.Empty, typeMoney, 1, (sbyte)1, minY);
						}
						// A byte of 0 or more is followed by the special price; a negative byte
						// means none and priceBuySpec keeps what the reader set.
						typepotion = -1;
						typepotion = msg.reader().readByte();
						if (typepotion >= 0)
						{
							item.priceBuySpec = msg.reader().readInt();
						}
						if (item.priceBuySpec > 0)
						{
							typeMoney = (sbyte)0;
							item.addInfoPrice(-10, item.priceBuySpec + string.Empty, typeMoney, 1, typepotion, minY);
						}
						vecTab.addElement(item);
					}
				}
				else if (typeShop == 5)
				{
					Item item2 = this.readUpdateItem(msg, true, true, false);
					minX = msg.reader().readInt();
					minY = msg.reader().readInt();
					if (item2 != null)
					{
						if (item2.priceBuyCoin > 0)
						{
							typeMoney = (sbyte)5;
							item2.addInfoPrice(-10, item2.priceBuyCoin + string.Empty, typeMoney, 1, (sbyte)0, minX);
						}
						if (item2.priceBuyGem > 0)
						{
							typeMoney = (sbyte)1;
							item2.addInfoPrice(-10, item2.priceBuyGem + string.Empty, typeMoney, 1, (sbyte)1, minY);
						}
						typepotion = -1;
						typepotion = msg.reader().readByte();
						if (typepotion >= 0)
						{
							item2.priceBuySpec = msg.reader().readInt();
						}
						if (item2.priceBuySpec > 0)
						{
							typeMoney = (sbyte)0;
							item2.addInfoPrice(-10, item2.priceBuySpec + string.Empty, typeMoney, 1, typepotion, minY);
						}
						vecTab.addElement(item2);
					}
				}
				else
				{
					Potion potion = this.readUpdatePotion(msg, true, false, (sbyte)2, false);
					minX = msg.reader().readInt();
					minY = msg.reader().readInt();
					if (potion != null)
					{
						if (potion.priceBuyCoin > 0)
						{
							typeMoney = (sbyte)5;
							potion.addInfoPrice(-10, potion.priceBuyCoin + string.Empty, typeMoney, 1, (sbyte)0, minX);
						}
						if (potion.priceBuyGem > 0)
						{
							typeMoney = (sbyte)1;
							potion.addInfoPrice(-10, potion.priceBuyGem + string.Empty, typeMoney, 1, (sbyte)1, minY);
						}
						typepotion = -1;
						typepotion = msg.reader().readByte();
						if (typepotion >= 0)
						{
							potion.priceBuySpec = msg.reader().readInt();
						}
						if (potion.priceBuySpec > 0)
						{
							typeMoney = (sbyte)0;
							potion.addInfoPrice(-10, potion.priceBuySpec + string.Empty, typeMoney, 1, typepotion, minY);
						}
						// Potion entries end with a stock count.
						potion.numPotion = msg.reader().readShort();
						vecTab.addElement(potion);
					}
				}
			}
			Tab_Shop tab = null;
			mVector vecTabShop = new mVector("Readmess shopnpc2");
			tab = new Tab_Shop(subShopname, vecTab, 2, typeShop, idNPC);
			tab.initCmd();
			vecTabShop.addElement(tab);
			// Buy type 1 pairs the shop with the clan inventory tab and sets inventory type 1;
			// anything else pairs it with the personal inventory and type 2.
			if (typeBuy == (sbyte)1)
			{
				vecTabShop.addElement(GameCanvas.tabInvenClan);
				GameCanvas.tabInven.setTypeInven(1);
			}
			else
			{
				vecTabShop.addElement(GameCanvas.tabInven);
				GameCanvas.tabInven.setTypeInven(2);
			}
			// Tabs are added, the first selected, the screen shown over the game, then tab type,
			// inventory type and selection applied before the shop tab gets focus.
			GameCanvas.tabShopScr.addVecTab(vecTabShop);
			GameCanvas.tabShopScr.idSelect = 0;
			GameCanvas.tabShopScr.Show(GameCanvas.game);
			GameCanvas.tabShopScr.setTypeTab(0);
			GameCanvas.tabShopScr.setTypeInven(typeBuy);
			GameCanvas.tabShopScr.setTabSelect();
			if (tab != null)
			{
				tab.beginFocus();
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Compares each server data version with the client's. A different version is stored and a
	/// download requested with get_DATA (skills with get_DATA_Skill for the player's class, or
	/// class 2 without a player); an equal version loads the cached copy from SaveRms. The versions
	/// come in a fixed order: item, potion, attribute, skill, monster, an unused sixth, quest item,
	/// char part, table map, objQuest, eff, default skill, passive skill, char image and misc. On
	/// the login screen a login follows, and an optional server version ends the message.
	/// </summary>
	public void check_version_game_data(Message msg)
	{
		try
		{
			short a = msg.reader().readShort();
			mSystem.println("---cmd -10   Item_Template:" + a + "!=" + GlobalService.VerItem);
			// E.g. a server item version of 7 against a stored 6 sets VerItem to 7 and requests
			// type 0, which getData later parses and saves as "dataItem"; equal versions read
			// "dataItem" from storage instead.
			if (a != GlobalService.VerItem)
			{
				GlobalService.VerItem = a;
				GlobalService.gI().get_DATA(0);
			}
			else
			{
				java.io.DataInputStream streamItem = SaveRms.loadData("dataItem");
				Item.LoadDataItem(streamItem, false);
			}
			short b = msg.reader().readShort();
			mSystem.println("---cmd -10   Potion_Template:" + b + "!=" + GlobalService.VerPotion);
			if (b != GlobalService.VerPotion)
			{
				GlobalService.VerPotion = b;
				GlobalService.gI().get_DATA(1);
			}
			else
			{
				java.io.DataInputStream potionTemsStream = SaveRms.loadData("dataPotion");
				Potion.LoadDataPotion(potionTemsStream, false);
			}
			short c = msg.reader().readShort();
			mSystem.println("---cmd -10   Attribute_Template:" + c + "!=" + GlobalService.VerAttribute);
			if (c != GlobalService.VerAttribute)
			{
				GlobalService.VerAttribute = c;
				GlobalService.gI().get_DATA(2);
			}
			else
			{
				java.io.DataInputStream eff_NameDataStream = SaveRms.loadData("dataNameAttribute");
				MainItem.LoadDataAttribute(eff_NameDataStream, false);
			}
			short d = msg.reader().readShort();
			mSystem.println("---cmd -10   Skill_Template:" + d + "!=" + GlobalService.VerSkill);
			if (d != GlobalService.VerSkill)
			{
				GlobalService.VerSkill = d;
				if (GameScreen.player != null)
				{
					GlobalService.gI().get_DATA_Skill(GameScreen.player.idClass);
				}
				else
				{
					GlobalService.gI().get_DATA_Skill(2);
				}
			}
			else
			{
				java.io.DataInputStream skillInfoStream = SaveRms.loadData("dataSkill");
				Skill_Info.LoadDataSkill(skillInfoStream, false);
			}
			short e = msg.reader().readShort();
			mSystem.println("---cmd -10   Monster_Template:" + e + "!=" + GlobalService.VerMon);
			if (e != GlobalService.VerMon)
			{
				GlobalService.VerMon = e;
				GlobalService.gI().get_DATA(4);
			}
			else
			{
				java.io.DataInputStream catalogyMonStream = SaveRms.loadData("dataMon");
				CatalogyMonster.LoadDataMon(catalogyMonStream, false);
			}
			// The sixth version is read and not compared; slot 5 of isDownDataDone is set so that
			// type counts as loaded, and getData ignores type 5.
			short f = msg.reader().readShort();
			GlobalService.gI().isDownDataDone[5] = true;
			short g = msg.reader().readShort();
			mSystem.println("---cmd -10   Quest_Template:" + g + "!=" + GlobalService.VerQuestItem);
			if (g != GlobalService.VerQuestItem)
			{
				GlobalService.VerQuestItem = g;
				GlobalService.gI().get_DATA((sbyte)6);
			}
			else
			{
				java.io.DataInputStream eff_NameDataStream = SaveRms.loadData("dataQuestItem");
				QuestItem.LoadDataQuestItem(eff_NameDataStream, false);
			}
			short h = msg.reader().readShort();
			mSystem.println("---cmd -10   ChrPart_Template:" + h + "!=" + GlobalService.VerCharPart);
			if (h != GlobalService.VerCharPart)
			{
				GlobalService.VerCharPart = h;
				GlobalService.gI().get_DATA((sbyte)7);
			}
			else
			{
				java.io.DataInputStream charPart_streamData = SaveRms.loadData("charPart");
				CharPartInfo.LoadDataCharPart(charPart_streamData, false);
			}
			short i = msg.reader().readShort();
			mSystem.println("---cmd -10   TableMap_Template:" + i + "!=" + GlobalService.VerTableMap);
			if (i != GlobalService.VerTableMap)
			{
				GlobalService.VerTableMap = i;
				GlobalService.gI().get_DATA((sbyte)8);
			}
			else
			{
				java.io.DataInputStream tablemap_streamData = SaveRms.loadData("tablemap");
				LoadMap.LoadDataTableMap(tablemap_streamData, false);
			}
			short j = msg.reader().readShort();
			mSystem.println("---cmd -10   objQuest_Template:" + j + "!=" + GlobalService.VerObjQuest);
			if (j != GlobalService.VerObjQuest)
			{
				GlobalService.VerObjQuest = j;
				GlobalService.gI().get_DATA((sbyte)9);
			}
			else
			{
				java.io.DataInputStream tablemap_streamData = SaveRms.loadData("dataObjQuest");
				CatalogyObjQuest.LoadDataObjQuest(tablemap_streamData, false);
			}
			short k = msg.reader().readShort();
			mSystem.println("---cmd -10   Eff_Template:" + k + "!=" + GlobalService.VerEff);
			if (k != GlobalService.VerEff)
			{
				GlobalService.VerEff = k;
				GlobalService.gI().get_DATA(10);
			}
			else
			{
				java.io.DataInputStream eff_NameDataStream = SaveRms.loadData("dataEff");
				MainItem.LoadDataEff(eff_NameDataStream, false);
			}
			short l = msg.reader().readShort();
			mSystem.println("---cmd -10   Skill_Template_Default:" + l + "!=" + GlobalService.VerSkill_Default);
			if (l != GlobalService.VerSkill_Default)
			{
				GlobalService.VerSkill_Default = l;
				GlobalService.gI().get_DATA(11);
			}
			else
			{
				java.io.DataInputStream dataSkill_defaultStream = SaveRms.loadData("dataSkill_default");
				Skill_Info.LoadDataSkill_Default(dataSkill_defaultStream, false);
			}
			short m = msg.reader().readShort();
			mSystem.println("---cmd -10   Skill_Template_Passive:" + m + "!=" + GlobalService.VerSkill_Passive);
			if (m != GlobalService.VerSkill_Passive)
			{
				GlobalService.VerSkill_Passive = m;
				GlobalService.gI().get_DATA(12);
			}
			else
			{
				java.io.DataInputStream dataSkill_passiveStream = SaveRms.loadData("dataSkill_passive");
				Skill_Info.LoadDataSkill_Passive(dataSkill_passiveStream, false);
			}
			short n = msg.reader().readShort();
			mSystem.println("---cmd -10   ChrImage_Template:" + n + "!=" + GlobalService.VerCharImage);
			if (n != GlobalService.VerCharImage)
			{
				GlobalService.VerCharImage = n;
				GlobalService.gI().get_DATA(13);
			}
			else
			{
				java.io.DataInputStream dataChar_Image_Stream = SaveRms.loadData("datacharImage");
				CharPartInfo.LoadDataCharImage(dataChar_Image_Stream, false);
			}
			short o = msg.reader().readShort();
			mSystem.println("---cmd -10   misc_Template:" + o + "!=" + GlobalService.VerMisc);
			if (o != GlobalService.VerMisc)
			{
				GlobalService.VerMisc = o;
				GlobalService.gI().get_DATA(14);
			}
			else
			{
				java.io.DataInputStream dataMisc_Stream = SaveRms.loadData("datamisc");
				GlobalService.LoadDataMisc(dataMisc_Stream, false);
			}
			// Login starts only from the login screen, using the typed username and password when
			// the field has text and the stored LoginScreen values otherwise.
			if (GameCanvas.currentScreen == GameCanvas.loginScr)
			{
				LoginScreen.isCheckData = true;
				GameCanvas.end_Dialog("ReadMessage check_version_game_data()");
				if (GameCanvas.loginScr.tfusername.getText().Length > 0)
				{
                    mSystem.println("---Login  1");
					GameCanvas.loginScr.login(false, GameCanvas.loginScr.tfusername.getText(), GameCanvas.loginScr.tfpassword.getText());
				}
				else
				{
                    mSystem.println("---Login  2");
					GameCanvas.loginScr.login(false, LoginScreen.username, LoginScreen.password);
				}
			}
			LoadingScreen.send_downdata = true;
			// versionServer is reset to 0 and then taken from an optional trailing short;
			// showListPlayer compares it with 20 to choose a record layout.
			GameMidlet.versionServer = 0;
			try
			{
				GameMidlet.versionServer = msg.reader().readShort();
			}
			catch (System.Exception e0)
			{
			}
			GameCanvas.end_Dialog("check version data");
			mSystem.println("---cmd -10 end:  " + GameMidlet.versionServer);
		}
		catch (System.Exception e)
		{
			mSystem.printlnErr(e.StackTrace.ToString());
		}

	}

	/// <summary>
	/// Dispatches a data download by its type byte; each Get_ method decodes the rest of the
	/// message and, except for boss data, caches the raw bytes. Type 5 is accepted and ignored;
	/// unknown types do nothing. Type 21 carries the server clock: clockServer becomes server time
	/// minus timeNow, e.g. 10,000 against a local 9,400 gives 600, and chat readers subtract it so
	/// a line stamped 10,000 lands at local 9,400.
	/// </summary>
	public void getData(Message msg)
	{
		try
		{
			mSystem.println("-----------size getdata:" + msg.reader().available());
			sbyte nDataType = msg.reader().readByte();
			mSystem.println("-typedata:" + nDataType);
			switch (nDataType)
			{
				// nhan data item
				case 0:
					Get_Item_Tem(msg);
					break;
				// nhan data potion
				case 1:
					Get_Potion_Tem(msg);
					break;
				// nhan data attribute
				case 2:
					Get_Attribute_Tem(msg);
					break;
				// nhan data skill
				case 3:
					Get_Skill_Tem(msg);
					break;
				//  nhan data monster
				case 4:
					Get_Mon_Tem(msg);
					break;
				case 5:
					break;
				// nhan data quest item template
				case 6:
					Get_QuestItem_Tem(msg);
					break;
				case 7:
					Get_Data_Char_Part(msg);
					break;
				case 8:
					Get_Data_Table_Map(msg);
					break;
				case 9:
					Get_ObjQuest_Tem(msg);
					break;
				case 10:
					Get_Eff_Tem(msg);
					break;
				case 11:
					Get_Skill_Tem_Default(msg);
					break;
				case 12:
					Get_Skill_Tem_Passive(msg);
					break;
				case 13:
					Get_Data_Char_Image(msg);
					break;
				case 14:
					Get_Data_Misc(msg);
					break;
				case 20:
					Get_Data_Boss(msg);
					break;
				case 21:
					{
						long l = msg.reader().readLong();
						GameCanvas.clockServer = l - GameCanvas.timeNow;
						break;
					}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Loads quest item templates from the rest of the message, then saves the same bytes as
	/// "dataQuestItem"; check_version_game_data reloads them from there with false when the version
	/// is unchanged.
	/// </summary>
	public void Get_QuestItem_Tem(Message msg)
	{
		try
		{
			sbyte[] data = new sbyte[msg.reader().available()];
			msg.reader().read(ref data);
			ByteArrayInputStream iBuffStream = new ByteArrayInputStream(data);
			DataInputStream input = new DataInputStream(iBuffStream);
			QuestItem.LoadDataQuestItem(input, true);
			SaveRms.saveData(data,"dataQuestItem");
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}

	/// <summary>
	/// Item templates, saved as "dataItem" for the cached path of check_version_game_data.
	/// </summary>
	public void Get_Item_Tem(Message msg)
	{
		try
		{
			sbyte[] data = new sbyte[msg.reader().available()];
			msg.reader().read(ref data);
			ByteArrayInputStream iBuffStream = new ByteArrayInputStream(data);
			DataInputStream input = new DataInputStream(iBuffStream);
			Item.LoadDataItem(input, true);
			SaveRms.saveData(data, "dataItem");
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Potion templates, saved as "dataPotion"; readUpdatePotion and readVecItem look their
	/// templates up from this data.
	/// </summary>
	public void Get_Potion_Tem(Message msg)
	{
		try
		{
			sbyte[] data = new sbyte[msg.reader().available()];
			msg.reader().read(ref data);
			ByteArrayInputStream iBuffStream = new ByteArrayInputStream(data);
			DataInputStream input = new DataInputStream(iBuffStream);
			Potion.LoadDataPotion(input, true);
			SaveRms.saveData(data, "dataPotion");
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}

	/// <summary>
	/// Attribute name data, saved as "dataNameAttribute".
	/// </summary>
	public void Get_Attribute_Tem(Message msg)
	{
		try
		{
			sbyte[] data = new sbyte[msg.reader().available()];
			msg.reader().read(ref data);
			ByteArrayInputStream iBuffStream = new ByteArrayInputStream(data);
			DataInputStream input = new DataInputStream(iBuffStream);
			MainItem.LoadDataAttribute(input, true);
			SaveRms.saveData(data, "dataNameAttribute");
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Effect template data, saved as "dataEff".
	/// </summary>
	public void Get_Eff_Tem(Message msg)
	{
		try
		{
			sbyte[] data = new sbyte[msg.reader().available()];
			msg.reader().read(ref data);
			ByteArrayInputStream iBuffStream = new ByteArrayInputStream(data);
			DataInputStream input = new DataInputStream(iBuffStream);
			MainItem.LoadDataEff(input, true);
			SaveRms.saveData(data, "dataEff");
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}

	/// <summary>
	/// Skill templates, saved as "dataSkill"; readSkillInfo looks active skills up in the data
	/// loaded here.
	/// </summary>
	public void Get_Skill_Tem(Message msg)
	{
		try
		{
			sbyte[] data = new sbyte[msg.reader().available()];
			msg.reader().read(ref data);
			ByteArrayInputStream iBuffStream = new ByteArrayInputStream(data);
			DataInputStream input = new DataInputStream(iBuffStream);
			Skill_Info.LoadDataSkill(input, true);
			SaveRms.saveData(data, "dataSkill");
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}

	/// <summary>
	/// Default skill templates, saved as "dataSkill_default".
	/// </summary>
	public void Get_Skill_Tem_Default(Message msg)
	{
		try
		{
			sbyte[] data = new sbyte[msg.reader().available()];
			msg.reader().read(ref data);
			ByteArrayInputStream iBuffStream = new ByteArrayInputStream(data);
			DataInputStream input = new DataInputStream(iBuffStream);
			Skill_Info.LoadDataSkill_Default(input, true);
			SaveRms.saveData(data, "dataSkill_default");
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Passive skill templates, saved as "dataSkill_passive".
	/// </summary>
	public void Get_Skill_Tem_Passive(Message msg)
	{
		try
		{
			sbyte[] data = new sbyte[msg.reader().available()];
			msg.reader().read(ref data);
			ByteArrayInputStream iBuffStream = new ByteArrayInputStream(data);
			DataInputStream input = new DataInputStream(iBuffStream);
			Skill_Info.LoadDataSkill_Passive(input, true);
			SaveRms.saveData(data, "dataSkill_passive");
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	

	/// <summary>
	/// Monster templates, saved as "dataMon".
	/// </summary>
	public void Get_Mon_Tem(Message msg)
	{
		try
		{
			sbyte[] data = new sbyte[msg.reader().available()];
			msg.reader().read(ref data);
			ByteArrayInputStream iBuffStream = new ByteArrayInputStream(data);
			DataInputStream input = new DataInputStream(iBuffStream);
			CatalogyMonster.LoadDataMon(input, true);
			SaveRms.saveData(data, "dataMon");
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}

	/// <summary>
	/// Character part data, saved as "charPart".
	/// </summary>
	private void Get_Data_Char_Part(Message msg)
	{
		try
		{
			sbyte[] data = new sbyte[msg.reader().available()];
			msg.reader().read(ref data);
			ByteArrayInputStream iBuffStream = new ByteArrayInputStream(data);
			DataInputStream input = new DataInputStream(iBuffStream);
			CharPartInfo.LoadDataCharPart(input, true);
			SaveRms.saveData(data, "charPart");
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Character image data, saved as "datacharImage".
	/// </summary>
	private void Get_Data_Char_Image(Message msg)
	{
		try
		{
			sbyte[] data = new sbyte[msg.reader().available()];
			msg.reader().read(ref data);
			ByteArrayInputStream iBuffStream = new ByteArrayInputStream(data);
			DataInputStream input = new DataInputStream(iBuffStream);
			CharPartInfo.LoadDataCharImage(input, true);
			SaveRms.saveData(data, "datacharImage");
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Boss data goes to MonsterBoss.LoadBoss as raw bytes and, unlike the other types, is not
	/// saved to SaveRms here.
	/// </summary>
	private void Get_Data_Boss(Message msg)
	{
		try
		{
			sbyte[] data = new sbyte[msg.reader().available()];
			msg.reader().read(ref data);
			MonsterBoss.LoadBoss(data, true);
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Map table data, saved as "tablemap"; the map names used by quest and daily texts come from
	/// LoadMap.
	/// </summary>
	private void Get_Data_Table_Map(Message msg)
	{
		try
		{
			sbyte[] data = new sbyte[msg.reader().available()];
			msg.reader().read(ref data);
			ByteArrayInputStream iBuffStream = new ByteArrayInputStream(data);
			DataInputStream input = new DataInputStream(iBuffStream);
			LoadMap.LoadDataTableMap(input, true);
			SaveRms.saveData(data, "tablemap");
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}

	/// <summary>
	/// Quest-object templates, saved as "dataObjQuest".
	/// </summary>
	public void Get_ObjQuest_Tem(Message msg)
	{
		try
		{
			sbyte[] data = new sbyte[msg.reader().available()];
			msg.reader().read(ref data);
			ByteArrayInputStream iBuffStream = new ByteArrayInputStream(data);
			DataInputStream input = new DataInputStream(iBuffStream);
			CatalogyObjQuest.LoadDataObjQuest(input, true);
			SaveRms.saveData(data, "dataObjQuest");
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Miscellaneous data, saved as "datamisc".
	/// </summary>
	private void Get_Data_Misc(Message msg)
	{
		try
		{
			sbyte[] data = new sbyte[msg.reader().available()];
			msg.reader().read(ref data);
			ByteArrayInputStream iBuffStream = new ByteArrayInputStream(data);
			DataInputStream input = new DataInputStream(iBuffStream);
			GlobalService.LoadDataMisc(input, true);
			SaveRms.saveData(data, "datamisc");
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}

	/// <summary>
	/// Opens an NPC menu. Each option's caption is paired with a server subIndex kept on its
	/// command, and a final byte other than 0 is passed as true to startAt_NPC.
	/// </summary>
	public void open_NPC(Message msg)
	{
		try
		{
			short idNPC = msg.reader().readShort();
			short menuType = msg.reader().readShort();
			string caption = msg.reader().readUTF();
			sbyte nMenu = msg.reader().readByte();
			mVector menu = new mVector("Readmess opendialog");
			for (int i = 0; i < (int)nMenu; i++)
			{
				string tempC = msg.reader().readUTF();
				sbyte subindex = msg.reader().readByte();
				iCommand cmd = new iCommand(tempC, (IAction)null);
				cmd.subIndex = (int)subindex;
				menu.addElement(cmd);
			}
			sbyte typeOpenNPC = msg.reader().readByte();
			GameCanvas.menu.startAt_NPC(menu, caption, idNPC, menuType, (sbyte)2, 0, true, typeOpenNPC != 0);
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}

	/// <summary>
	/// Money update: type 1 sets clan coin and gem; any other type sets the chest coin and gem and
	/// reads one more int for ChestbattlePoint.
	/// </summary>
	public void update_Money(Message msg)
	{
		try
		{
			sbyte typemoney = msg.reader().readByte();
			int coin = msg.reader().readInt();
			int gem = msg.reader().readInt();
			if (typemoney == (sbyte)1)
			{
				Player.Clancoin = (int)coin;
				Player.Clangem = (int)gem;
			}
			else
			{
				Player.Chestcoin = (int)coin;
				Player.Chestgem = (int)gem;
                Player.ChestbattlePoint = msg.reader().readInt();
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Maps the position of an equipped item in the message to its idPaintEquip: 0 to 2, 1 to 1, 2
	/// to 3, 3 to 0, 4 to 7 unchanged, and -1 for any other index. readUpdateItemEquip passes the
	/// loop index, so the order of equipment in the message fixes each item's slot.
	/// </summary>
	private short setSlotEquip(int i)
	{
		if (i == 0)
		{
			return 2;
		}
		if (i == 1)
		{
			return 1;
		}
		if (i == 2)
		{
			return 3;
		}
		if (i == 3)
		{
			return 0;
		}
		if (i == 4)
		{
			return 4;
		}
		if (i == 5)
		{
			return 5;
		}
		if (i == 6)
		{
			return 6;
		}
		if (i == 7)
		{
			return 7;
		}
		return -1;
	}
	

	/// <summary>
	/// Opens the chest screen with the chest tab (inventory type 4) beside the personal inventory
	/// (type 5). player_Inventory calls it after every chest message with that message's sub-type,
	/// and only inventory_update_all opens the screen; single-item changes only update
	/// Player.vecChest.
	/// </summary>
	public void player_chest(Message msg, sbyte subcmd)
	{
		try
		{
			if(subcmd == inventory_update_all)
			{
				mVector vecTab = new mVector("Readmess shopnpc2");
				GameCanvas.tabChest.initCmd();
				vecTab.addElement(GameCanvas.tabChest);
				GameCanvas.tabChest.setTypeInven(4);
				
				GameCanvas.tabInven.initCmd();
                vecTab.addElement(GameCanvas.tabInven);
				GameCanvas.tabInven.setTypeInven(5);
				
				GameCanvas.tabShopScr.addVecTab(vecTab);
				GameCanvas.tabShopScr.idSelect = 0;
				GameCanvas.tabShopScr.Show(GameCanvas.game);
				GameCanvas.tabShopScr.setTypeTab(0);
				GameCanvas.tabShopScr.setTabSelect();
				if(GameCanvas.tabChest!=null)
				{
					GameCanvas.tabChest.beginFocus();
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Applies an inventory message to the bag chosen by typeInven through vecInven. A full update
	/// replaces money and all contents, with some sections present only for some bag types; an item
	/// update inserts or replaces one entry; a removal deletes by slot. TabScreen.isRefresh is set
	/// at the end of every successful pass.
	/// </summary>
	public void player_Inventory(Message msg, sbyte typeInven)
	{
		try
		{
			sbyte type = msg.reader().readByte();
			if (type == inventory_update_all)
			{
				int coin = msg.reader().readInt();
				int gem = msg.reader().readInt();
				// The full-update layout depends on typeInven: 0 adds ChestbattlePoint after the
				// money, types other than 1 and 4 carry equipment, 1 only sets clan money, and 4
				// has no equipment, quest items or fashion. E.g. typeInven 4 reads coin, gem,
				// potions, items and stops; typeInven 0 reads all sections.
				if (typeInven != 1)
				{
					if (typeInven == 0)
					{
						Player.ChestbattlePoint = msg.reader().readInt();
					}
					Player.Chestcoin = (int)coin;
					Player.Chestgem = (int)gem;
					if (typeInven != 4)
					{
						sbyte nEquip = msg.reader().readByte();
						Player.vecEquip.removeAllElements();
						for (int j = 0; j < (int)nEquip; j++)
						{
							// The loop index becomes the slot, which setSlotEquip maps; these
							// records include expiry strings.
							Item item0 = this.readUpdateItemEquip(msg, j, true, true);
							Player.vecEquip.addElement(item0);
						}
					}
				}
				else
				{
					Player.Clancoin = (int)coin;
					Player.Clangem = (int)gem;
				}
				this.vecInven(typeInven).removeAllElements();
				short nPotion = msg.reader().readShort();
				for (int i = 0; i < (int)nPotion; i++)
				{
					Potion potion = this.readUpdatePotion(msg, false, false, typeInven, true);
					if (potion != null)
					{
						this.vecInven(typeInven).addElement(potion);
						// Only the personal inventory feeds the auto-use potion settings.
						if (typeInven == 0)
						{
                            Player.upd_auto_mp_hp(potion);
                        }
					}
				}
				short nItem = msg.reader().readShort();
				for (int l = 0; l < (int)nItem; l++)
				{
					Item item = this.readUpdateItem(msg, false, false, true);
					if (item != null)
					{
						this.vecInven(typeInven).addElement(item);
					}
				}
				if (typeInven != 4)
				{
					short nQuestItem = msg.reader().readShort();
					for (int k = 0; k < (int)nQuestItem; k++)
					{
						QuestItem item2 = this.readUpdateQuestItem(msg);
						if (item2 != null)
						{
							this.vecInven(typeInven).addElement(item2);
						}
					}
				}
				if (typeInven != 1 && typeInven != 4)
				{
					sbyte nFashion = msg.reader().readByte();
					Player.vecFashion.removeAllElements();
					for (int m = 0; m < (int)nFashion; m++)
					{
						Item itF = this.readUpdateItemEquip(msg, m, true, true);
						Player.vecFashion.addElement(itF);
					}
				}
			}
			else if (type == inventory_update_item)
			{
				sbyte typeObject = msg.reader().readByte();
				// Object type 1 is a potion, 2 an item, 3 a quest item. Potions and quest items
				// are looked up by template and slot, items by slot alone; a match is replaced in
				// place so list order stays, otherwise the entry is appended.
				if (typeObject == 1)
				{
					// read_isUse is true here, so a potion update carries one more byte that can
					// play the potion sound.
					Potion potion2 = this.readUpdatePotion(msg, false, true, typeInven, true);
					if (potion2 == null)
					{
						return;
					}
					MainItem pTemp = MainItem.getItem_Template_Vec(4, potion2.idTemplate, potion2.idSlot, this.vecInven(typeInven));
					if (pTemp == null)
					{
						this.vecInven(typeInven).addElement(potion2);
					}
					else
					{
						this.vecInven(typeInven).setElementAt(potion2, this.vecInven(typeInven).getIndexOf(pTemp));
					}
					if (typeInven == 0)
					{
						Player.upd_auto_mp_hp(potion2);
					}
				}
				else if (typeObject == 2)
				{
					Item item = this.readUpdateItem(msg, false, false, true);
					if (item == null)
					{
						return;
					}
					Item oTemp = (Item)MainItem.getItem_ID_Vec(3, item.idSlot, this.vecInven(typeInven));
					if (oTemp == null)
					{
						this.vecInven(typeInven).addElement(item);
					}
					else
					{
						this.vecInven(typeInven).setElementAt(item, this.vecInven(typeInven).getIndexOf(oTemp));
					}
				}
				else if (typeObject == 3)
				{
					QuestItem questItem = this.readUpdateQuestItem(msg);
					if (questItem == null)
					{
						return;
					}
					MainItem qTemp = MainItem.getItem_Template_Vec(6, questItem.idTemplate, questItem.idSlot, this.vecInven(typeInven));
					if (qTemp == null)
					{
						this.vecInven(typeInven).addElement(questItem);
					}
					else
					{
						this.vecInven(typeInven).setElementAt(questItem, this.vecInven(typeInven).getIndexOf(qTemp));
					}
				}
			}
			else if (type == inventory_remove_item)
			{
				sbyte objType = msg.reader().readByte();
				short idSlot = msg.reader().readShort();
				sbyte typeWhere = msg.reader().readByte();
				// setObjType turns the message's object type into the category used in the bags; a
				// negative result removes nothing.
				sbyte subObj = MainItem.setObjType(objType);
				if (subObj >= 0)
				{
					MainItem.removeUpdateItemVec(subObj, idSlot, this.vecInven(typeInven), typeInven);
				}
			}
			// Chest messages then go to player_chest, which opens the chest screen only for a full
			// update.
			if (typeInven == 4)
			{
				this.player_chest(msg, type);
			}
			TabScreen.isRefresh = true;
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}

	/// <summary>
	/// Picks the bag for a type: 1 the clan inventory, 4 the chest, and every other value, such as
	/// 0, 2, 3 or -1, the personal inventory.
	/// </summary>
	private mVector vecInven(sbyte typeInven)
	{
		if (typeInven == 1)
		{
			return Player.vecInvenClan;
		}
		if (typeInven == 4)
		{
			return Player.vecChest;
		}
		return Player.vecInventory;
	}

	/// <summary>
	/// Reads slot, template and count, then builds a QuestItem from the template in
	/// hashQuestItemTem. An unknown template returns null after those three fields, so the caller's
	/// next read starts at the following record.
	/// </summary>
	public QuestItem readUpdateQuestItem(Message msg)
	{
		QuestItem item = null;
		try
		{
			short idSlot = msg.reader().readShort();
			short idTemplate = msg.reader().readShort();
			short numPotion = msg.reader().readShort();
            QuestItem itemTemp = (QuestItem)MainItem.hashQuestItemTem.get(string.Empty + idTemplate);
			if (itemTemp == null)
			{
				return null;
			}
            item = new QuestItem(6, idTemplate, idSlot);
            item.setdata(itemTemp.idIcon, itemTemp.name, itemTemp.lv_upGradeItem, itemTemp.using_name, itemTemp.description, itemTemp.typePotion, numPotion, itemTemp.priceBuyCoin, itemTemp.priceBuyGem);
            item.setInfoQuest(itemTemp.description, false);
        }
		catch (System.Exception ex)
		{
			mSystem.printlnErr("Err readUpdateQuestItem:");
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
		return item;
	}

	/// <summary>
	/// Reads one potion record. Shop records start with template, minx and miny; bag records with
	/// slot, template, baoGoc and, except for bag type 3, an isUse byte (0 when absent). A negative
	/// template returns null with nothing more read. Otherwise three attribute lists follow, then
	/// timeUse for bag records, an isRead byte when read_isUse, and an expiry string when
	/// isDayExpired. A loaded template fills the potion from it; otherwise a bare potion is
	/// returned and queued in vecPotionDonotData.
	/// </summary>
	public Potion readUpdatePotion(Message msg, bool isShop, bool read_isUse, sbyte typeInven, bool isDayExpired)
	{
		Potion potion = null;
		try
		{
			short idSlot = -1;
			short idTemplate = -1;
			short baoGoc = 0;
			int minx = 0;
			int miny = 0;
			int timeUse = 0;
			sbyte isUse = (sbyte)1;
			if (isShop)
			{
				idTemplate = msg.reader().readShort();
				minx = msg.reader().readInt();
				miny = msg.reader().readInt();
			}
			else
			{
				idSlot = msg.reader().readShort();
				idTemplate = msg.reader().readShort();
				baoGoc = msg.reader().readShort();
				if (typeInven == (sbyte)3)
				{
					isUse = (sbyte)0;
				}
				else
				{
					isUse = msg.reader().readByte();
				}
			}
			if (idTemplate >= 0)
			{
				sbyte numMainInfo = msg.reader().readByte();
				// Each attribute list starts with a byte count; the three lists hold (byte,
				// short), (short, short, short) and (byte, byte, short) records, the same layout
				// readUpdateItem and upgrade read.
				MainInfoItem[] miRandom0 = new MainInfoItem[(int)numMainInfo];
				for (int i = 0; i < (int)numMainInfo; i++)
				{
					sbyte subIndex = msg.reader().readByte();
					short val = msg.reader().readShort();
					miRandom0[i] = new MainInfoItem((short)subIndex, val);
				}
				sbyte nEff = msg.reader().readByte();
				MainInfoEff[] infoEff = new MainInfoEff[(int)nEff];
				for (int j = 0; j < (int)nEff; j++)
				{
					short maxValue = msg.reader().readShort();
					short minValue = msg.reader().readShort();
					short typeEff = msg.reader().readShort();
					infoEff[j] = new MainInfoEff(maxValue, minValue, typeEff);
				}
				sbyte vminty = msg.reader().readByte();
				MainInfoItem[] miRandom2 = new MainInfoItem[(int)vminty];
				for (int k = 0; k < (int)vminty; k++)
				{
					sbyte eff_Type = msg.reader().readByte();
					sbyte subIndex2 = msg.reader().readByte();
					short val2 = msg.reader().readShort();
					miRandom2[k] = new MainInfoItem(eff_Type, (short)subIndex2, val2);
				}
				if (!isShop)
				{
					timeUse = msg.reader().readInt();
				}
				sbyte isRead = (sbyte)0;
				if (read_isUse)
				{
					isRead = msg.reader().readByte();
				}
				string timedayExpired = string.Empty;
				if (isDayExpired)
				{
					timedayExpired = msg.reader().readUTF();
				}
                Potion temp = Potion.getTemplatePotion(idTemplate);
				potion = null;
				if (temp.isUpdateTem)
				{
					potion = new Potion((sbyte)4, idTemplate, idSlot);
					potion.setdata(temp.idIcon, temp.name, temp.lv_upGradeItem, temp.using_name, temp.description, temp.typePotion, temp.valueUse, temp.time_use, temp.time_duration, temp.idIcon_DaKham);
					potion.setdataOther(baoGoc, minx, miny, timeUse, isUse, timedayExpired);
					potion.isShop = isShop;
					potion.setArrEff(miRandom0, infoEff, miRandom2);
					potion.setInfoPotion(temp.description, miRandom0, infoEff, miRandom2);
				}
				else
				{
					potion = new Potion((sbyte)4, idTemplate, idSlot, isShop);
					potion.setdataOther(baoGoc, minx, miny, timeUse, isUse, timedayExpired);
					potion.setArrEff(miRandom0, infoEff, miRandom2);
					Potion.vecPotionDonotData.addElement(potion);
				}
				// An isRead byte of 1 plays the potion sound.
				if (read_isUse && isRead == (sbyte)1)
				{
					potion.setSoundPotion();
				}
				// For the personal inventory, hotkeys holding this potion are refreshed.
				if (typeInven == (sbyte)0)
				{
					Hotkey.checkUpdatePotion(potion);
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr("Err readUpdatePotion:");
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
		return potion;
	}

	/// <summary>
	/// Reads an equipped or fashion item whose slot comes from the caller's index, not from the
	/// message. After the template and three attribute lists come four bytes (numLayHon, numPhaChe,
	/// lvUpGrade, idPaintEquip) and an optional expiry string. The idPaintEquip read here goes into
	/// setDataOther, and then the field is set again from setSlotEquip(idSlot). For the local
	/// player's item of typeItem 2 while in a clan, the clan's name colour is taken from the
	/// template.
	/// </summary>
	public Item readUpdateItemEquip(Message msg, int idSlot, bool isme, bool isDayExpired)
	{
		Item item = null;
		try
		{
			short idTemplate = msg.reader().readShort();
			if (idTemplate >= 0)
			{
				sbyte numMainInfo = msg.reader().readByte();
				MainInfoItem[] miRandom0 = new MainInfoItem[(int)numMainInfo];
				for (int i = 0; i < (int)numMainInfo; i++)
				{
					sbyte subIndex = msg.reader().readByte();
					short val = msg.reader().readShort();
					miRandom0[i] = new MainInfoItem((short)subIndex, val);
				}
				sbyte nEff = msg.reader().readByte();
				MainInfoEff[] infoEff = new MainInfoEff[(int)nEff];
				for (int j = 0; j < (int)nEff; j++)
				{
					short maxValue = msg.reader().readShort();
					short minValue = msg.reader().readShort();
					short typeEff = msg.reader().readShort();
					infoEff[j] = new MainInfoEff(maxValue, minValue, typeEff);
				}
				sbyte vminty = msg.reader().readByte();
				MainInfoItem[] miRandom2 = new MainInfoItem[(int)vminty];
				for (int k = 0; k < (int)vminty; k++)
				{
					sbyte minValue2 = msg.reader().readByte();
					sbyte typeEff2 = msg.reader().readByte();
					short maxValue2 = msg.reader().readShort();
					miRandom2[k] = new MainInfoItem(minValue2, (short)typeEff2, maxValue2);
				}
				sbyte numLayHon = msg.reader().readByte();
				sbyte numPhaChe = msg.reader().readByte();
				sbyte lvUpGrade = msg.reader().readByte();
				sbyte idPaintEquip = msg.reader().readByte();
				string timeDayExpired = string.Empty;
				if (isDayExpired)
				{
					timeDayExpired = msg.reader().readUTF();
				}
                Item itemTemp = Item.getTemplateItem(idTemplate);
				item = null;
				if (itemTemp.isUpdateTem)
				{
					item = new Item((sbyte)3, idTemplate, (short)idSlot);
					item.setData(itemTemp.idIcon, itemTemp.name, itemTemp.description, itemTemp.lv_require, itemTemp.lv_upGradeItem, itemTemp.idClass, itemTemp.colorName, itemTemp.partID, itemTemp.typeItem);
					item.setDataOther(itemTemp.priceBuyCoin, itemTemp.priceBuyGem, itemTemp.priceSellCoin, numLayHon, numPhaChe, lvUpGrade, idPaintEquip, timeDayExpired);
					item.setArrEff(miRandom0, infoEff, miRandom2);
					item.setInfoItem(miRandom0, infoEff, miRandom2);
				}
				else
				{
					item = new Item((sbyte)3, idTemplate, (short)idSlot);
					item.setDataOther(0, 0, 0, numLayHon, numPhaChe, lvUpGrade, idPaintEquip, timeDayExpired);
					item.setArrEff(miRandom0, infoEff, miRandom2);
					Item.vecItemDonotData.addElement(item);
				}
				item.idPaintEquip = this.setSlotEquip(idSlot);
				if (isme && itemTemp.typeItem == 2 && GameScreen.player != null && GameScreen.player.clan != null)
				{
					GameScreen.player.clan.setColorName(itemTemp.colorName);
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr("Err readUpdateItemEquip:" + (item != null ? item.name : string.Empty));
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
		return item;
	}

	/// <summary>
	/// Reads a bag, shop or fashion item. Shop records start with template, minX and minY, others
	/// with slot and template; a negative template returns null after those fields. Shop records
	/// end with three bytes (numLayHon, numPhaChe, lvUpGrade), bag records with numLayHon, a
	/// timeUse int, numPhaChe, lvUpGrade and idPaintEquip. Fashion records add a comma-separated id
	/// list and isDayExpired an expiry string. Unloaded templates leave a bare item queued in
	/// vecItemDonotData.
	/// </summary>
	public Item readUpdateItem(Message msg, bool isShop, bool isFashion, bool isDayExpired)
	{
		Item item = null;
		try
		{
			short idSlot = -1;
			short idTemplate = -1;
			int minX = 0;
			int minY = 0;
			int timeUse = 0;
			sbyte numLayHon = 0;
			sbyte numPhaChe = 0;
			sbyte lvUpGrade = 0;
			sbyte idPaintEquip = 0;
			if (isShop)
			{
				idTemplate = msg.reader().readShort();
				minX = msg.reader().readInt();
				minY = msg.reader().readInt();
			}
			else
			{
				idSlot = msg.reader().readShort();
				idTemplate = msg.reader().readShort();
			}
			if (idTemplate >= 0)
			{
				sbyte numMainInfo = msg.reader().readByte();
				MainInfoItem[] miRandom0 = new MainInfoItem[(int)numMainInfo];
				for (int i = 0; i < (int)numMainInfo; i++)
				{
					sbyte subIndex = msg.reader().readByte();
					short val = msg.reader().readShort();
					miRandom0[i] = new MainInfoItem((short)subIndex, val);
				}
				sbyte nEff = msg.reader().readByte();
				MainInfoEff[] infoEff = new MainInfoEff[(int)nEff];
				for (int j = 0; j < (int)nEff; j++)
				{
					short maxValue = msg.reader().readShort();
					short minValue = msg.reader().readShort();
					short typeEff = msg.reader().readShort();
					infoEff[j] = new MainInfoEff(maxValue, minValue, typeEff);
				}
				sbyte vminty = msg.reader().readByte();
				MainInfoItem[] miRandom2 = new MainInfoItem[(int)vminty];
				for (int k = 0; k < (int)vminty; k++)
				{
					sbyte minValue2 = msg.reader().readByte();
					sbyte typeEff2 = msg.reader().readByte();
					short maxValue2 = msg.reader().readShort();
					miRandom2[k] = new MainInfoItem(minValue2, (short)typeEff2, maxValue2);
				}
				if (isShop)
				{
					numLayHon = msg.reader().readByte();
					numPhaChe = msg.reader().readByte();
					lvUpGrade = msg.reader().readByte();
				}
				else
				{
					numLayHon = msg.reader().readByte();
					timeUse = msg.reader().readInt();
					numPhaChe = msg.reader().readByte();
					lvUpGrade = msg.reader().readByte();
					idPaintEquip = msg.reader().readByte();
				}
				string stringfashion = string.Empty;
				short[] mwearing = null;
				if (isFashion)
				{
					stringfashion = msg.reader().readUTF();
					// Each non-empty piece is parsed into mwearing; empty pieces leave their slot
					// at 0.
					string[] mSplit = CRes.split(stringfashion, ",", 0);
					mwearing = new short[mSplit.Length];
					for (int l = 0; l < mSplit.Length; l++)
					{
						if (!mSplit[l].Equals(string.Empty))
						{
							mwearing[l] = short.Parse(mSplit[l]);
						}
					}
				}
				string timeDayExpired = string.Empty;
				if (isDayExpired)
				{
					timeDayExpired = msg.reader().readUTF();
				}
                Item itemTemp = Item.getTemplateItem(idTemplate);
				item = null;
				if (itemTemp.isUpdateTem)
				{
					item = new Item((sbyte)3, idTemplate, idSlot);
					item.setData(itemTemp.idIcon, itemTemp.name, itemTemp.description, itemTemp.lv_require, itemTemp.lv_upGradeItem, itemTemp.idClass, itemTemp.colorName, itemTemp.partID, itemTemp.typeItem);
					item.setDataOther(minX, minY, timeUse, numLayHon, numPhaChe, lvUpGrade, idPaintEquip, timeDayExpired);
					item.setArrEff(miRandom0, infoEff, miRandom2);
					item.setInfoItem(miRandom0, infoEff, miRandom2);
				}
				else
				{
					item = new Item((sbyte)3, idTemplate, idSlot);
					item.setDataOther(minX, minY, timeUse, numLayHon, numPhaChe, lvUpGrade, idPaintEquip, timeDayExpired);
					item.setArrEff(miRandom0, infoEff, miRandom2);
					Item.vecItemDonotData.addElement(item);
				}
				// The list is kept only with at least 6 entries, e.g. "1,2,3,4,5,6" is stored and
				// "1,2,3" is not.
				if (isFashion && mwearing.Length >= 6)
				{
					item.mwearing = mwearing;
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr("Err readUpdateItem:");
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
		return item;
	}
	/// <summary>
	/// Sub 0 adds a dropped item read with its source object. Sub 1 marks a drop as picked: it
	/// finds the drop by id and converted type, and for an owner id other than -1 it needs that
	/// player in the scene, makes it the drop's obj_focus and sets vy -10 before isPick. An unknown
	/// drop or owner leaves the drop unpicked.
	/// </summary>
	public void drop_item(Message msg)
	{
		try
		{
			sbyte subCmd = msg.reader().readByte();
			if (subCmd == 0)
			{
				short idDrop = msg.reader().readShort();
				Item_Drop item_Drop = this.readItem_Drop(msg, idDrop, -1, -1, true);
				GameScreen.addPlayer(item_Drop);
			}
			else if (subCmd == 1)
			{
				short idObj = msg.reader().readShort();
				sbyte typeObj = msg.reader().readByte();
				int idOwner = msg.reader().readInt();
                sbyte othercat = MainItem.setObjType(typeObj);
                Item_Drop itemMap = (Item_Drop)MainObject.get_Object((int)idObj, othercat);
                if (itemMap == null)
				{
					return;
				}
				if (idOwner != -1)
				{
                    MainObject mOwner = MainObject.get_Object((int)idOwner, ReadMessenge.CAT_PLAYER);
					if (mOwner == null)
					{
						return;
					}
					itemMap.obj_focus = mOwner;
					itemMap.setvy(-10);
				}
                itemMap.isPick = true;
            }
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}

	/// <summary>
	/// Builds an Item_Drop from a push kind: 3 a quest item (bag type 6), 0 money (bag type 5, the
	/// name is the amount, the icon chosen by money type), 1 a potion (type 4), 2 an item (type 3,
	/// with a colour type). An unloaded potion or item template queues a placeholder for later
	/// filling, and the drop keeps bag type 0 and no name. With isReadObj the drop starts at the
	/// source object, falling back to the player idTo, else at (0, 0).
	/// </summary>
	private Item_Drop readItem_Drop(Message msg, short id, int vx, int vy, bool isReadObj)
	{
		Item_Drop item_drop = null;
		try
		{
			sbyte push = msg.reader().readByte();
			short idTemplate = msg.reader().readShort();
			sbyte colorName = 0;
			sbyte typecolor = 0;
			sbyte tyleObjBag = 0;
			string name = string.Empty;
			short imgPaint = 0;
			short imgPaint_DaKham = 0;
			sbyte typeItem = -1;
			if (push == (sbyte)3)
			{
                QuestItem itemTemp = (QuestItem)MainItem.hashQuestItemTem.get(string.Empty + idTemplate);
				if (itemTemp != null)
				{
					tyleObjBag = (sbyte)6;
					name = itemTemp.name;
					imgPaint = itemTemp.idIcon;
					colorName = itemTemp.colorName;
					imgPaint_DaKham = itemTemp.idIcon_DaKham;
				}
			}
			else if (push == (sbyte)0)
			{
				tyleObjBag = (sbyte)5;
				name = idTemplate + string.Empty;
				colorName = 5;
				sbyte typeMoney = msg.reader().readByte();
				if (typeMoney == (sbyte)0)
				{
					imgPaint = 69;
				}
				else if (typeMoney == (sbyte)1)
				{
					imgPaint = 68;
				}
				else if (typeMoney == (sbyte)2)
				{
					imgPaint = 209;
				}
			}
			else if (push == (sbyte)1)
			{
                Potion temp = Potion.getTemplatePotion(idTemplate);
				if (temp.isUpdateTem)
				{
					tyleObjBag = (sbyte)4;
					name = temp.name;
					imgPaint = temp.idIcon;
					colorName = temp.colorName;
					imgPaint_DaKham = temp.idIcon_DaKham;
				}
				else
				{
                    Potion potion = new Potion((sbyte)4, idTemplate, (short)0, false);
                    Potion.vecPotionDonotData.addElement(potion);
				}
			}
			else if (push == (sbyte)2)
			{
                Item temp2 = Item.getTemplateItem(idTemplate);
				if (temp2.isUpdateTem)
				{
					tyleObjBag = (sbyte)3;
					name = temp2.name;
					imgPaint = temp2.idIcon;
					colorName = temp2.colorName;
					typeItem = temp2.typeItem;
					imgPaint_DaKham = temp2.idIcon_DaKham;
				}
				else
				{
                    Item item = new Item((sbyte)3, idTemplate, (short)0);
                    Item.vecItemDonotData.addElement(item);
				}
				// The item's colorName maps to typecolor: 2 to 0, 5 to 1, 3 to 2, anything else to
				// -1; with an unloaded template colorName stays 0, so -1.
				if (colorName == 2)
				{
					typecolor = (sbyte)0;
				}
				else if (colorName == 5)
				{
					typecolor = (sbyte)1;
				}
				else if (colorName == 3)
				{
					typecolor = (sbyte)2;
				}
				else
				{
					typecolor = (sbyte)-1;
				}
			}
			int x_drop = 0;
			int y_drop = 0;
			// The receiving player id, the source category and the source id are read only when
			// the caller asks for them; luckyJar passes false and places its drops itself.
			if (isReadObj)
			{
				int idTo = msg.reader().readInt();
                sbyte othercat = msg.reader().readByte();
                int id2 = msg.reader().readInt();
                MainObject obj = MainObject.get_Object((int)id2, othercat);
				if (obj != null)
				{
					x_drop = obj.x;
					y_drop = obj.y;
                    // A category-7 source with typeMove 9 is given action 2 with 1566 as it drops
                    // the item.
                    if (othercat == (sbyte)7 && obj.typeMove == 9)
                    {
                        obj.setAction(2, 1566);
                    }
				}
				else
				{
                    MainObject obj2 = MainObject.get_Object((int)idTo, ReadMessenge.CAT_PLAYER);
					if (obj2 != null)
					{
						x_drop = obj2.x;
						y_drop = obj2.y;
					}
				}
			}
            item_drop = new Item_Drop(tyleObjBag, id, name, x_drop, y_drop, vx, vy, imgPaint, typeItem, typecolor, -1, imgPaint_DaKham);
            return item_drop;
        }
		catch (System.Exception ex)
		{
		    mSystem.printlnErr("readItem_Drop " + ex.ToString());
        }
		return item_drop;
	}

	/// <summary>
	/// Shows an hp or mp change as a floating number at half the object's height above its y (e.g.
	/// y 200, h 40 gives 180), then applies the new value. Type 1 uses text type 2, others 3; a
	/// negative change on type 0 uses 1, or 5 for the local player, so "-35" on the player's own hp
	/// shows as type 5. Any negative change also sets action chest_show with 117.
	/// </summary>
	public void update_hp_mp(Message msg)
	{
		try
		{
			sbyte type = msg.reader().readByte();
			int change = msg.reader().readInt();
			int hpORmp = msg.reader().readInt();
			int idMoUp = msg.reader().readInt();
			sbyte typeMoUp = msg.reader().readByte();
            MainObject mUp = MainObject.get_Object((int)idMoUp, typeMoUp);
            if (mUp != null)
			{
				string str = string.Empty;
				sbyte typetext = (sbyte)3;
				if (type == (sbyte)1)
				{
					typetext = (sbyte)2;
				}
				if (change >= 0)
				{
					str = "+" + change;
				}
				else
				{
					str = string.Empty + (int)change;
					if (type == (sbyte)0)
					{
						typetext = (sbyte)1;
						if (mUp.me)
						{
							typetext = (sbyte)5;
						}
					}
					mUp.setAction(ReadMessenge.chest_show, 117);
				}
				GameScreen.addEffectNum(str, mUp.x, mUp.y - mUp.h / 2, typetext);
				mUp.setHp_Mp(type, (int)hpORmp);
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}

	/// <summary>
	/// Type 0 applies level data and shows the exp change as text; type 1 applies only a level and
	/// plays effect 154 on the player.
	/// </summary>
	public void update_xp(Message msg)
	{
		try
		{
			sbyte typexp = msg.reader().readByte();
			if (typexp == (sbyte)0)
			{
				sbyte change = msg.reader().readByte();
				sbyte per = msg.reader().readByte();
				short lv = msg.reader().readShort();
				short lvMainStory = msg.reader().readShort();
				sbyte phanthat = msg.reader().readByte();
				GameScreen.player.setLV(lv, lvMainStory, phanthat);
				string strmili = GameScreen.player.getStringMili(per);
				// The text is sign, whole change, the fraction from getStringMili and "%", e.g.
				// change 2 gives "+2" then the fraction and "%".
				string str = ((change >= (sbyte)0) ? "+" : string.Empty) + (int)change + strmili + "%";
				// A zero whole part with a negative fraction would otherwise show with "+"; it is
				// shown as "-0" followed by the fraction.
				if (change == (sbyte)0 && per < (sbyte)0)
				{
					str = "-0" + strmili + "%";
				}
				GameScreen.infoGame.setExpStr(str);
			}
			else if (typexp == (sbyte)1)
			{
				short lv2 = msg.reader().readShort();
				GameScreen.player.setLV(lv2, (short)0, (sbyte)0);
				GameScreen.addEffectEnd(154, 0, GameScreen.player.x, GameScreen.player.y, (MainObject)GameScreen.player, 0, 0, (int)1);
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}

	/// <summary>
	/// All four values are read first and applied only when a player exists.
	/// </summary>
	public void update_maxHp_maxMp(Message msg)
	{
		try
		{
			int maxhp = msg.reader().readInt();
			int maxmp = msg.reader().readInt();
			int hp = msg.reader().readInt();
			int mp = msg.reader().readInt();
			if (GameScreen.player != null)
			{
				GameScreen.player.maxHp = maxhp;
				GameScreen.player.maxMp = maxmp;
				GameScreen.player.hp = hp;
				GameScreen.player.mp = mp;
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Fills the character-selection list: id, name, class, then six part ids passed to setPart in
	/// the same reordered positions readPlayer uses, before showing the selection screen.
	/// </summary>
	public void getListChar(Message msg)
	{
		try
		{
			SelectCharScreen.vecChar.removeAllElements();
			sbyte num = msg.reader().readByte();
			for (int i = 0; i < (int)num; i++)
			{
				int ID = msg.reader().readInt();
				string name = msg.reader().readUTF();
				sbyte isClass = msg.reader().readByte();
                Other_Players pll = new Other_Players(ID, name, isClass, (sbyte)0, (short)0, (short)0);
                short head = msg.reader().readShort();
				short special = msg.reader().readShort();
				short animal = msg.reader().readShort();
				short backpack = msg.reader().readShort();
				short body = msg.reader().readShort();
				short legs = msg.reader().readShort();
				pll.setPart(head, backpack, body, legs, animal, special);
				SelectCharScreen.vecChar.addElement(pll);
			}
			GameCanvas.selectCharScr.Show();
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}

	/// <summary>
	/// Quest messages by sub-type: 1 replaces the whole list with receivable, current and finished
	/// quests, each group after a short count; 5 marks one quest complete and moves its NPC to the
	/// end NPC; 6 fills a quest's content text. After any sub-type, every object in the scene
	/// recomputes its quest marker through setTypeQuest.
	/// </summary>
	public void list_quest(Message msg)
	{
		try
		{
			mVector vec = new mVector("Readmess questList");
			sbyte typeQuest = msg.reader().readByte();
			if (typeQuest == (sbyte)1)
			{
				short nCanreceive = msg.reader().readShort();
				for (int i = 0; i < (int)nCanreceive; i++)
				{
					MainQuest canReceive = this.QuestCanReceive(msg);
					// Receiving quest 10 or 21 as available clears Player.isDoneQuest_0.
					if (canReceive.ID == 10 || canReceive.ID == 21)
					{
						Player.isDoneQuest_0 = false;
					}
					vec.addElement(canReceive);
				}
				short nCurrent = msg.reader().readShort();
				for (int j = 0; j < (int)nCurrent; j++)
				{
					MainQuest current = this.QuestCurrent(msg);
					vec.addElement(current);
				}
				short nFinish = msg.reader().readShort();
				for (int k = 0; k < (int)nFinish; k++)
				{
					MainQuest finish = this.QuestFinish(msg);
					vec.addElement(finish);
				}
				Player.vecQuest = vec;
				GameCanvas.tabQuest.set_vecQuest();
				GameCanvas.end_Dialog("ReadMessage list_quest");
			}
			else if (typeQuest == (sbyte)5)
			{
				short idQuest = msg.reader().readShort();
				MainQuest main = MainQuest.getQuest(idQuest);
				if (main != null && main.ID == idQuest)
				{
					main.statusQuest = (sbyte)2;
					if (main.idNPC != main.idNPC_End)
					{
						main.idNPC = main.idNPC_End;
					}
				}
			}
			else if (typeQuest == (sbyte)6)
			{
				short idQuest2 = msg.reader().readShort();
				MainQuest main2 = MainQuest.getQuest(idQuest2);
				if (main2 != null)
				{
					main2.strContent = msg.reader().readUTF();
					main2.nameNPC = msg.reader().readUTF();
					// The return NPC and map name are appended; an idMap outside arrMapName throws
					// before the assignment, and the catch then keeps just the NPC part for NPC
					// quests or leaves the text as it was for others.
					if (main2.isNPC)
					{
						try
						{
							string text = main2.strContent;
							main2.strContent = string.Concat(new string[]
							{
								text,
								Lang.traquest,
								": ",
								main2.nameNPC,
								"\n",
								Lang.at,
								" ",
								LoadMap.arrMapName[(int)main2.idMap]
							});
						}
						catch (System.Exception ex)
						{
							main2.strContent = main2.strContent + Lang.traquest + ": " + main2.nameNPC;
						}
					}
					else
					{
						try
						{
							string text2 = main2.strContent;
							main2.strContent = string.Concat(new string[]
							{
								text2,
								Lang.traquest,
								" ",
								Lang.at,
								" ",
								LoadMap.arrMapName[(int)main2.idMap]
							});
						}
						catch (System.Exception ex2)
						{
						}
					}
					// A reward label is added when the quest carries reward entries.
					if (main2.vecItem.size() > 0)
					{
						main2.strContent = main2.strContent + "\n" + Lang.reward;
					}
					if (main2.strContent != null)
					{
						// Content is wrapped to MainTab.wInfo - 4 pixels.
						main2.contentPaint = mFont.pixel_white.splitFontArray(main2.strContent, MainTab.wInfo - 4);
					}
				}
			}
			for (int l = 0; l < ((mVector)GameScreen.vecplayers).size(); l++)
			{
				MainObject main3 = (MainObject)((mVector)GameScreen.vecplayers).elementAt(l);
				main3.setTypeQuest();
			}
		}
		catch (System.Exception ex3)
		{
			mSystem.printlnErr(ex3.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Reads a receivable quest: id, name, typeMainSub, NPC id, talk text, map and NPC name. isNPC
	/// is true when idNPC is below 100000000, e.g. 150 is an NPC and 100000001 is not. NPC quests
	/// name the NPC and map in their content, others only the map; the status is 0.
	/// </summary>
	private MainQuest QuestCanReceive(Message msg)
	{
		MainQuest quest = null;
		try
		{
			short ID = msg.reader().readShort();
			quest = new MainQuest((int)ID);
			quest.name = msg.reader().readUTF();
			quest.typeMainSub = msg.reader().readByte();
			quest.idNPC = msg.reader().readInt();
			quest.strTalk = msg.reader().readUTF();
			quest.idMap = msg.reader().readShort();
			quest.nameNPC = msg.reader().readUTF();
            quest.isNPC = quest.idNPC < 100000000 ? true : false;
			if (quest.isNPC)
			{
				try
				{
					quest.strContent = Lang.nhanquest + ": " + quest.nameNPC + "\n" + Lang.at + " " + LoadMap.arrMapName[(int)quest.idMap];
				}
				catch (System.Exception ex)
				{
					quest.strContent = Lang.nhanquest + ": " + quest.nameNPC;
				}
			}
			else
			{
				try
				{
					quest.strContent = Lang.nhanquest + " " + Lang.at + " "+ LoadMap.arrMapName[(int)quest.idMap];
				}
				catch (System.Exception ex2)
				{
				}
			}
			quest.strNhacNho = string.Empty;
			quest.str_Recontent = string.Empty;
			quest.namepaint = AvMain.setTextColor(quest.colorName, 2).splitFontArray(quest.name, MainTab.wPaintInTab - this.wSplitTab);
			quest.setColorName();
			if (quest.strContent != null)
			{
				quest.contentPaint = mFont.pixel_white.splitFontArray(quest.strContent, MainTab.wInfo - 4);
			}
			quest.statusQuest = (sbyte)0;
		}
		catch (System.Exception ex3)
		{
			mSystem.printlnErr(ex3.StackTrace.ToString());
		}
		return quest;
	}
	/// <summary>
	/// Reads a reward list. With readOnlyItem below 2, coin (int), gem and bac (shorts) come first,
	/// each non-zero amount becoming a type-5 MainItem with ids -1, -2 and -3 and the amount
	/// through convert1k, then potions with template and count. With 0 or 2 and above, items
	/// follow. So 0 reads everything, 1 money and potions, 2 items only.
	/// </summary>
	private mVector readVecItem(Message msg, int readOnlyItem)
	{
		mVector vec = new mVector();
		try
		{
			if (readOnlyItem < 2)
			{
				int coin = msg.reader().readInt();
				if (coin != 0)
				{
					MainItem item = new MainItem((sbyte)5, (short)(-1), (short)0);
					item.colorName = ((sbyte)2);
					item.idIcon = 76;
					item.isCanTrade = true;
					item.name = CRes.convert1k((long)coin);
					vec.addElement(item);
				}
				short gem = msg.reader().readShort();
				if (gem != 0)
				{
					MainItem item2 = new MainItem((sbyte)5, (short)(-2), (short)0);
					item2.colorName = (sbyte)5;
					item2.idIcon = 13;
					item2.name = CRes.convert1k((long)gem);
					vec.addElement(item2);
				}
				short bac = msg.reader().readShort();
				if (bac != 0)
				{
					MainItem item3 = new MainItem((sbyte)5, (short)(-3), (short)0);
					item3.colorName = (sbyte)1;
					item3.idIcon = 15;
					item3.name = CRes.convert1k((long)bac);
					vec.addElement(item3);
				}
				sbyte nItem = msg.reader().readByte();
				for (int i = 0; i < (int)nItem; i++)
				{
					short idItemtemplate = msg.reader().readShort();
					short num = msg.reader().readShort();
                    Potion temp = Potion.getTemplatePotion(idItemtemplate);
					Potion item4 = null;
					if (temp.isUpdateTem)
					{
						item4 = new Potion((sbyte)4, idItemtemplate, (short)0);
						item4.setdata(temp.idIcon, temp.name, temp.lv_upGradeItem, temp.using_name, temp.description, temp.typePotion, temp.valueUse, temp.time_use, temp.time_duration, temp.idIcon_DaKham);
						item4.setdataOther((short)num, temp.priceBuyCoin, temp.priceBuyGem, temp.priceSellCoin, (sbyte)0, string.Empty);
						item4.setInfoPotion(temp.description, null, null, null);
					}
					else
					{
						item4 = new Potion((sbyte)4, idItemtemplate, (short)0, false);
						item4.setdataOther((short)num, temp.priceBuyCoin, temp.priceBuyGem, temp.priceSellCoin, (sbyte)0, string.Empty);
						item4.setArrEff(null, null, null);
						Potion.vecPotionDonotData.addElement(item4);
					}
					vec.addElement(item4);
				}
			}
			if (readOnlyItem == 0 || readOnlyItem >= 2)
			{
				sbyte nItem2 = msg.reader().readByte();
				for (int j = 0; j < (int)nItem2; j++)
				{
					short idItemtemplate2 = msg.reader().readShort();
                    Item temp2 = Item.getTemplateItem(idItemtemplate2);
					Item item5 = null;
					if (temp2.isUpdateTem)
					{
						item5 = new Item((sbyte)3, idItemtemplate2, (short)0);
						item5.setData(temp2.idIcon, temp2.name, temp2.description, temp2.lv_require, temp2.lv_upGradeItem, temp2.idClass, temp2.colorName, temp2.partID, temp2.typeItem);
					}
					else
					{
						item5 = new Item((sbyte)3, idItemtemplate2, (short)0);
						Item.vecItemDonotData.addElement(item5);
					}
					vec.addElement(item5);
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
		return vec;
	}
	/// <summary>
	/// Reads a quest in progress with its rewards: vecItem through readVecItem with 1 (money and
	/// potions) and vecMaybeItem with 2 (items only). isComplete sets status 2 and moves idNPC to
	/// idNPC_End, otherwise status 1. isNPC is computed once from the original idNPC for the
	/// content text and again at the end from the possibly moved id, e.g. idNPC 5 with end
	/// 100000005 on a completed quest ends false.
	/// </summary>
	private MainQuest QuestCurrent(Message msg)
	{
		MainQuest quest = null;
		try
		{
			short ID = msg.reader().readShort();
			quest = new MainQuest((int)ID);
			quest.name = msg.reader().readUTF();
			quest.typeMainSub = msg.reader().readByte();
			quest.typeActionQuest = msg.reader().readByte();
			quest.idNPC = msg.reader().readInt();
			quest.strTalk = msg.reader().readUTF();
			quest.strContent = string.Empty;
			quest.strContent = msg.reader().readUTF();
			quest.strNhacNho = msg.reader().readUTF();
			quest.idNPC_End = msg.reader().readInt();
			quest.str_Recontent = msg.reader().readUTF();
			quest.vecItem = this.readVecItem(msg, 1);
			quest.vecMaybeItem = this.readVecItem(msg, 2);
			quest.idMap = msg.reader().readShort();
			bool isComplete = msg.reader().readBoolean();
			quest.nameNPC = msg.reader().readUTF();
            quest.isNPC = quest.idNPC < 100000000 ? true : false;
			
			if (quest.isNPC)
			{
				try
				{
					string text = quest.strContent;
					quest.strContent = string.Concat(new string[]
					{
						text,
						Lang.traquest,
						": ",
						quest.nameNPC,
						"\n",
						Lang.at,
						" ",
						LoadMap.arrMapName[(int)quest.idMap]
					});
				}
				catch (System.Exception ex)
				{
					quest.strContent = quest.strContent + Lang.traquest + ": " + quest.nameNPC;
				}
			}
			else
			{
				try
				{
					string text2 = quest.strContent;
					quest.strContent = string.Concat(new string[]
					{
						text2,
						Lang.traquest,
						" ",
						Lang.at,
						" ",
						LoadMap.arrMapName[(int)quest.idMap]
					});
				}
				catch (System.Exception ex2)
				{
				}
			}
			if (quest.vecItem.size() > 0)
			{
				quest.strContent = quest.strContent + "\n" + Lang.reward;
			}
			string nptraQuest = quest.name;
			if (isComplete)
			{
				quest.statusQuest = (sbyte)2;
				if (quest.idNPC != quest.idNPC_End)
				{
					quest.idNPC = quest.idNPC_End;
				}
			}
			else
			{
				quest.statusQuest = (sbyte)1;
			}
			quest.namepaint = AvMain.setTextColor(quest.colorName, 2).splitFontArray(nptraQuest, MainTab.wPaintInTab - this.wSplitTab);
			quest.setColorName();
			if (quest.strContent != null)
			{
				quest.contentPaint = mFont.pixel_white.splitFontArray(quest.strContent, MainTab.wInfo - 4);
			}
			quest.isNPC = ((int)quest.idNPC < 100000000);
		}
		catch (System.Exception ex3)
		{
			mSystem.printlnErr(ex3.StackTrace.ToString());
		}
		return quest;
	}
	/// <summary>
	/// Finished quests carry only id and name; they get status -1 and empty content.
	/// </summary>
	private MainQuest QuestFinish(Message msg)
	{
		MainQuest quest = null;
		try
		{
			short ID = msg.reader().readShort();
			quest = new MainQuest((int)ID);
			quest.name = msg.reader().readUTF();
			quest.namepaint = AvMain.setTextColor(quest.colorName, 2).splitFontArray(quest.name, MainTab.wPaintInTab - this.wSplitTab);
			quest.setColorName();
			quest.statusQuest = -1;
			quest.strContent = string.Empty;
			if (quest.strContent != null)
			{
				quest.contentPaint = mFont.pixel_white.splitFontArray(quest.strContent, MainTab.wInfo - 4);
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
		return quest;
	}
	/// <summary>
	/// Sub 0 sets the pk effect of every player in the scene with that id, 1 the local player's pk
	/// point, 2 the local hoatdong point.
	/// </summary>
	public void pk_flag(Message msg)
	{
		try
		{
			sbyte action = msg.reader().readByte();
			if (action == ReadMessenge.LEOHANG_MYINFO)
			{
				int ID = msg.reader().readInt();
				sbyte pkEff = msg.reader().readByte();
				for (int i = 0; i < ((mVector)GameScreen.vecplayers).size(); i++)
				{
                    MainObject main = (MainObject)((mVector)GameScreen.vecplayers).elementAt(i);
                    if (main.typeObject == ReadMessenge.CAT_PLAYER && main.ID == ID)
					{
						main.setpkEff(pkEff);
					}
				}
			}
			else if (action == ReadMessenge.LEOHANG_TICKETINFO)
			{
				short pkPoint = msg.reader().readShort();
                GameScreen.player.pkPoint = pkPoint;
            }
            else if (action == ReadMessenge.SUB_PLAYER_UPDATE_HOATDONG)
            {
                short hoatdongpoint = msg.reader().readShort();
                GameScreen.player.hoatdongPoint = hoatdongpoint;
            }
        }
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Sell confirmation: bag, object type, slot, a price only for type 1, and the prompt text; the
	/// item is found by slot in that bag. Small screens show a sell dialog, or an "item not exist"
	/// dialog when missing; larger screens show a popup only when the item is found.
	/// </summary>
	public void sell_item(Message msg)
	{
		try
		{
			GameCanvas.end_Dialog("ReadMessage sell_item");
			sbyte typebag = msg.reader().readByte();
			sbyte typeitem = msg.reader().readByte();
			short idSlot = msg.reader().readShort();
			int price = 0;
			if (typeitem == 1)
			{
				price = msg.reader().readInt();
			}
			string text = msg.reader().readUTF();
			sbyte othercat = MainItem.setObjType(typeitem);
            MainItem item = MainItem.getItem_ID_Vec(othercat, idSlot, this.vecInven(typebag));
			
			if (GameCanvas.isSmallScreen)
            {
                if (item != null)
                {
                    GameCanvas.Start_Sell_Item_DiaLog(text, item, price, typebag);
                }
                else
                {
                    GameCanvas.Start_Normal_Only_CmdClose_DiaLog(Lang.item + " " + Lang.not_exist, false);
                }
            }
            else
            {
                if (item != null)
				    GameCanvas.Start_Request_Sell_Popup(text, item, price, typebag);
            }
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Handles only the global type. A request shows a type-0 request popup with its timeout,
	/// accept removes type-0 popups, time start plays effect 147 with addx, and a result clears
	/// phuban_Info and plays 201, 203 or 202 for result 1, 2 or any other at the screen centre.
	/// </summary>
	public void pvp_request(Message msg)
	{
		try
		{
			sbyte type = msg.reader().readByte();
			sbyte typePvP = msg.reader().readByte();
			if (type == SUB_GLOBAL_PVP_THACHDAU)
			{
				if (typePvP == SUB_THACHDAU_REQUEST)
				{

					short timeRequest = msg.reader().readShort();
					string info = msg.reader().readUTF();
					GameCanvas.Start_Request_Popup(timeRequest, 0, info);
				}
				else if (typePvP == SUB_THACHDAU_ACCEPT)
				{
					GameCanvas.requestPopup.removeVec_type(0);
				}
				else if (typePvP == SUB_THACHDAU_TIME_START)
				{
					sbyte addx = msg.reader().readByte();
					short idefc = 147;

					// The effect sits at the horizontal centre and a third down the view, e.g.
					// camera (100, 50) with hw 160 and h 240 gives (260, 130).
					GameScreen.addEffectEnd((int)idefc, 0, MainScreen.cameraMain.xCam + MotherCanvas.hw, MainScreen.cameraMain.yCam + MotherCanvas.h / 3, null, 0, 0, (int)addx);
				}
                else if (typePvP == SUB_THACHDAU_RESUILT)
                {
                    sbyte typePB = msg.reader().readByte();
                    short idefc = 202;
				
                    if (typePB == 1)
                    {
                        idefc = 201;
                    }
                    else if (typePB == 2)
                    {
                        idefc = 203;
                    }
                    PaintInfoGameScreen.phuban_Info = null;
                    GameScreen.addEffectEnd((int)idefc, 1, MainScreen.cameraMain.xCam + MotherCanvas.hw, MainScreen.cameraMain.yCam + MotherCanvas.hh, 0, 0);

                }
            }
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	public void update_pvp_point(Message msg)
	{
		try
		{
			int point = msg.reader().readInt();
			GameScreen.player.pvpPoint = point;
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Changes a known player's look: type 1 (LISTPLAYER_LEOHANG) updates only the backpack, any
	/// other type all six parts in readPlayer's order. An unknown player ends the method.
	/// </summary>
	public void updateCharPart(Message msg)
	{
		try
		{
			sbyte type = msg.reader().readByte();
			int ID = msg.reader().readInt();

            MainObject obj = MainObject.get_Object((int)ID, ReadMessenge.CAT_PLAYER);
			if (obj == null)
			{
				return;
			}
			if (type == ReadMessenge.LISTPLAYER_LEOHANG)
			{
				short backpackId = msg.reader().readShort();
				obj.backpack = (int)backpackId;
			}
			else
			{
				short headId = msg.reader().readShort();
				short hairId = msg.reader().readShort();
				short faceId = msg.reader().readShort();
				short bagId = msg.reader().readShort();
				short bodyId = msg.reader().readShort();
				short legId = msg.reader().readShort();
				obj.setPart(headId, bagId, bodyId, legId, faceId, hairId);
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Sub 0 removes a special effect by id from its owner; sub 1 adds one with its affected
	/// objects. Each of those has type, id, two hp values, a max hp for players applied at once,
	/// and a position when its effect byte is above 0. The Effect_Spec gets Id_Skill_Buff -1 and
	/// the last position read, and goes into the scene through addEffectSpec.
	/// </summary>
	public void buff(Message msg)
	{
		try
		{
			sbyte type = msg.reader().readByte();
			if (type == ReadMessenge.sub_effspec_remove)
			{
				sbyte cat = msg.reader().readByte();
				int idOwner = msg.reader().readInt();
				short idBuff = msg.reader().readShort();
                MainObject mainRy = MainObject.get_Object((int)idOwner, cat);
				if (mainRy == null)
				{
					return;
				}
				mainRy.removeEffectSpec(idBuff);
			}
			else if (type == ReadMessenge.sub_effspec_add)
			{
				sbyte typeObj = msg.reader().readByte();
				int ID = msg.reader().readInt();
				short idBuff2 = msg.reader().readShort();
                MainObject mainOwer = MainObject.get_Object((int)ID, typeObj);
				if (mainOwer == null)
				{
					return;
				}
				sbyte nRy = msg.reader().readByte();
				if ((int)nRy <= 0)
				{
					return;
				}
				mVector vec = new mVector("Readmess buff");
				short Id_Skill_Buff = -1;
				int x2plus = -1;
				int y2plus = -1;
				for (int i = 0; i < (int)nRy; i++)
				{
					sbyte type2 = msg.reader().readByte();
					int ID2 = msg.reader().readInt();
					int hpSubject = msg.reader().readInt();
					int hpOwner = msg.reader().readInt();
					int maxHp = -1;
					if (type2 == 0)
					{
						maxHp = msg.reader().readInt();
					}
					sbyte haveEffect = msg.reader().readByte();
					if (haveEffect > 0)
					{
						x2plus = (int)msg.reader().readShort();
						y2plus = (int)msg.reader().readShort();
					}
					Object_Effect_Skill obj = new Object_Effect_Skill(ID2, type2);
					obj.setHP(hpSubject, hpOwner);
					vec.addElement(obj);
					MainObject obj2 = MainObject.get_Object((int)ID2, type2);
					if (obj2 != null && maxHp != -1)
					{
						obj2.maxHp = maxHp;
					}
				}
                Effect_Spec spec = new Effect_Spec(idBuff2, mainOwer, null, Id_Skill_Buff, vec, x2plus, y2plus);
                GameScreen.addEffectSpec(spec, GameScreen.vecplayers);
            }
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Stores the maps the world map may move to, then the server index, and shows the world map.
	/// </summary>
	public void listmap_xaphu(Message msg)
	{
		try
		{
			sbyte nMapXP = msg.reader().readByte();
			WorldMap.idMap_canMove = new short[(int)nMapXP];
			for (int i = 0; i < (int)nMapXP; i++)
			{
				WorldMap.idMap_canMove[i] = msg.reader().readShort();
			mSystem.println("--\tcan move:" + WorldMap.idMap_canMove[i] + "  " + LoadMap.getMapName(WorldMap.idMap_canMove[i]));
			}
			GameCanvas.worldmap.indexServer = msg.reader().readByte();
			mSystem.println("--\tGameCanvas.worldmap.indexServer:" + GameCanvas.worldmap.indexServer);
			GameCanvas.worldmap.Show();
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

    /// <summary>
    /// Builds a server input dialog: the NPC id, a title, then per field a label, a short and an
    /// input-type byte; the dialog is kept as GameCanvas.subDialog.
    /// </summary>
    public void input_server(Message msg)
    {
        try
        {
            short idNPC = msg.reader().readShort();
            string text = msg.reader().readUTF();
            sbyte num = msg.reader().readByte();
            string[] array = new string[(int)num];
            short[] array2 = new short[(int)num];
            sbyte[] array3 = new sbyte[(int)num];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = msg.reader().readUTF();
                array2[i] = msg.reader().readShort();
                array3[i] = msg.reader().readByte(); //type input
            }
            GameCanvas.subDialog = GameCanvas.Start_Input_Dialog_Server(array, array2, array3, text, idNPC, string.Empty);
        }
        catch (System.Exception ex)
        {
            mSystem.printlnErr(ex.StackTrace.ToString());
        }
    }
	/// <summary>
	/// Sub 0 adds quest objects, sub 1 removes and sub 2 marks dead an object of category 7 by id.
	/// Each added object has id, template, tile x and y, a haveTar byte, a name, an effect id and
	/// two optional trailing fields.
	/// </summary>
	public void add_obj_map(Message msg)
	{
		try
		{
			sbyte type = msg.reader().readByte();
			if (type == ReadMessenge.SUB_ADD_OBJ)
			{
				sbyte n = msg.reader().readByte();
				for (int i = 0; i < (int)n; i++)
				{
					int ID = msg.reader().readInt();
					int idtem = msg.reader().readInt();
					short X = msg.reader().readShort();
					short Y = msg.reader().readShort();
					// x gets half a tile added and y none, e.g. with wTile 24, tile (3, 10)
					// becomes (84, 240).
					MainObjQuest obQ = MainObjQuest.createObjquest(ID, idtem, (int)X * LoadMap.wTile + LoadMap.wTile / 2, (int)Y * LoadMap.wTile);
					GameScreen.addPlayer(obQ);
					sbyte haveTar = msg.reader().readByte();
					string name = msg.reader().readUTF();
					// An empty name keeps the one the object was created with.
					if (!name.Equals(string.Empty))
					{
						obQ.name = name;
					}
					// haveTar 1 attaches a godbird with typeTele 0 and typePick 1.
					if (haveTar == ReadMessenge.LISTPLAYER_LEOHANG)
					{
                        add_godbird(obQ.ID, obQ.typeObject, (sbyte)0, (sbyte)1);
					}
					short eff = -1;
					eff = msg.reader().readShort();
					obQ.setIDEff(eff);
					// Optional gem value and die byte, each in its own try so a record without
					// them keeps the defaults; a die byte other than 0 marks the object dead.
					try
					{
						short gemgt = msg.reader().readShort();
						obQ.setGemGiaoTiep(gemgt);
					}
					catch (System.Exception ex0)
					{
					}
					try
					{
						sbyte boolDie = msg.reader().readByte();
						obQ.isDie = (boolDie == (sbyte)0) ? false : true;
					}
					catch (System.Exception ex1)
					{
					}
				}
			}
			else if (type == ReadMessenge.SUB_REMOVE_OBJ)
			{
				int id = msg.reader().readInt();
                MainObject obQ2 = MainObject.get_Object((int)id, 7);
				if (obQ2 != null)
				{
					GameScreen.removePlayer(obQ2);
				}
			}
			else if (type == ReadMessenge.SUB_DIE_OBJ)
			{
				int id2 = msg.reader().readInt();
                MainObject obQ3 = MainObject.get_Object((int)id2, 7);
				if (obQ3 != null)
				{
					obQ3.isDie = true;
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Starts an eagle teleport for the player id in the message with typePick 0.
	/// </summary>
	public void teleport_eagle(Message msg)
	{
		try
		{
			int ID = msg.reader().readInt();
			add_eagle(ID, random_typeTele_Eagle(), (sbyte)0);
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Returns 1 when CRes.abs(10) divides evenly by LISTPLAYER_PHOBANG (2), else 0.
	/// </summary>
	private sbyte random_typeTele_Eagle()
	{
		sbyte typeTele = 0;
		int num = CRes.abs(10);
		if (num % ReadMessenge.LISTPLAYER_PHOBANG == 0)
		{
			typeTele = (sbyte)1;
		}
		return typeTele;
	}

	/// <summary>
	/// Starts an eagle teleport with the mount type from getTypeMountEagle. For the local player
	/// the game screen is shown, the camera centred on it, lockTick set to 500 and the screen
	/// centre cleared; typePick 0 also sets GlobalMessageHandler.isStopReadMess, which nothing here
	/// clears. For another player the eagle is added only if findCharInMap finds it.
	/// </summary>
	public static void add_eagle(int teleId, sbyte typeTele, sbyte typePick)
	{
		try
		{
			sbyte typepet = EagleTeleport.getTypeMountEagle();
			if (GameScreen.player.ID == teleId)
			{
                GameCanvas.game.Show();
				MainScreen.cameraMain.setCameraWithLim(GameScreen.player.x - MotherCanvas.hw, GameScreen.player.y - MotherCanvas.hh);
				GameScreen.lockTick = 500;
				GameScreen.gI().center = null;
				EagleTeleport eagle = new EagleTeleport(typepet, typeTele, GameScreen.player, typePick);
				EagleTeleport.addTeleport(eagle);
				if (typePick == 0)
				{
					GlobalMessageHandler.isStopReadMess = true;
				}
			}
			else
			{
				Other_Players pl = (Other_Players)GameScreen.findCharInMap(teleId, ReadMessenge.CAT_PLAYER);
				if (pl != null)
				{
					EagleTeleport eagle2 = new EagleTeleport(typepet, typeTele, pl, typePick);
					EagleTeleport.addTeleport(eagle2);
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Same as add_eagle with mount type 2 and addTeleport_GODBIRD, but for any object category:
	/// the local-player path needs CAT_PLAYER and the player's id, otherwise findCharInMap looks
	/// the object up in the given category.
	/// </summary>
	public static void add_godbird(int teleId, sbyte teletypeObj, sbyte typeTele, sbyte typePick)
	{
		try
		{
			sbyte typepet = 2;
			if (teletypeObj == ReadMessenge.CAT_PLAYER && GameScreen.player.ID == teleId)
			{
                GameCanvas.game.Show();
				MainScreen.cameraMain.setCameraWithLim(GameScreen.player.x - MotherCanvas.hw, GameScreen.player.y - MotherCanvas.hh);
				GameScreen.lockTick = 500;
				GameScreen.gI().center = null;
				EagleTeleport godBird = new EagleTeleport(typepet, typeTele, GameScreen.player, typePick);
				EagleTeleport.addTeleport_GODBIRD(godBird);
				if (typePick == 0)
				{
					GlobalMessageHandler.isStopReadMess = true;
				}
			}
			else
			{
				MainObject main = GameScreen.findCharInMap(teleId, teletypeObj);
				if (main != null)
				{
					EagleTeleport godBird2 = new EagleTeleport(typepet, typeTele, main, typePick);
					EagleTeleport.addTeleport_GODBIRD(godBird2);
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Byte 0 revives a dead local player through repspawn(-1). Otherwise the player is put into
	/// its death state if needed and the revive dialog is built: the time gets 1 added (10 becomes
	/// 11), the gem command appears for a cost of 0 or more, the timed one for a time of 0 or more,
	/// and cmd_Respawn_VeLang on every loaded map except 58. An empty death text falls back to
	/// Lang.messDead.
	/// </summary>
	public void get_popupDie_info(Message msg)
	{
		try
		{
			sbyte isRespawn = msg.reader().readByte();
			if (isRespawn == (sbyte)0)
			{
				if (GameScreen.player.isDie)
				{
					GameScreen.player.repspawn(-1);
				}
			}
			else
			{
				if (!GameScreen.player.isDie)
				{
					GameScreen.player.beginDie();
				}
				short timeRespawn = msg.reader().readShort();
				short gemRespawn = msg.reader().readShort();
				short tempTime = 1;
				timeRespawn += tempTime;
				mVector vecCmd = new mVector("get_popupDie_info");
				if (gemRespawn >= 0)
				{
					PaintInfoGameScreen.cmd_Respawn_Gem.caption = Lang.hoisinhgem + "\n(" + gemRespawn + " " + Lang.gem + ")";
					PaintInfoGameScreen.cmd_Respawn_Gem.set_gemCanClick(gemRespawn);
					PaintInfoGameScreen.cmd_Respawn_Gem.set_timeCanClick_notPaint(tempTime);
					vecCmd.addElement(PaintInfoGameScreen.cmd_Respawn_Gem);
				}
				if (timeRespawn >= 0)
				{
					PaintInfoGameScreen.cmd_Respawn_Time.caption = Lang.hoisinhtime;
					PaintInfoGameScreen.cmd_Respawn_Time.set_timeCanClick(timeRespawn, Lang.hoisinh);
					vecCmd.addElement(PaintInfoGameScreen.cmd_Respawn_Time);
				}
				if (GameCanvas.loadmap != null)
				{
					if (GameCanvas.loadmap.idMap != 58)
					{
						PaintInfoGameScreen.cmd_Respawn_VeLang.set_timeCanClick_notPaint(tempTime);
						vecCmd.addElement(PaintInfoGameScreen.cmd_Respawn_VeLang);
					}
				}
				if (PaintInfoGameScreen.strDie.Equals(string.Empty))
				{
					PaintInfoGameScreen.strDie = Lang.messDead;
				}
                GameCanvas.Start_Normal_DiaLog(PaintInfoGameScreen.strDie, vecCmd, false, false);
				PaintInfoGameScreen.isPaint_hoisinh = true;
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Replaces the cmdGiaotiep strings of each NPC (category 2) listed by id with a byte count of
	/// strings.
	/// </summary>
	public void update_menuNPC(Message msg)
	{
		try
		{
			short num = msg.reader().readShort();
			for (int i = 0; i < (int)num; i++)
			{
				int idAtu = msg.reader().readInt();
                MainObject main = MainObject.get_Object(idAtu, 2);
				if (main != null)
				{
					sbyte nChat = msg.reader().readByte();
					string[] array = null;
					array = new string[(int)nChat];
					for (int j = 0; j < (int)nChat; j++)
					{
						string text = msg.reader().readUTF();
						array[j] = text;
					}
					main.cmdGiaotiep = array;
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
    /// <summary>
    /// Id of the server dialog last opened by Dialog_More_server; commandPointer sends it back with
    /// the chosen button, so only the latest dialog's choice is tracked.
    /// </summary>
    public static short IdDialog = -1;
		
	/// <summary>
	/// Opens a server dialog. DIALOG_OPEN_LINK carries a link and shows a web dialog with one open
	/// command. Other types carry buttons (caption and subOption) that call back commandPointer: 0
	/// shows the dialog with both flags true, 1 with the first false and also clears the canvas and
	/// resets the player's action, 2 with the first false. Any other type reads its buttons and
	/// shows nothing.
	/// </summary>
	public void Dialog_More_server(Message msg)
	{
		try
		{
			IdDialog = msg.reader().readShort();
			sbyte typeDialog = msg.reader().readByte();
			string cation = msg.reader().readUTF();
			if (typeDialog == DIALOG_OPEN_LINK)
			{
				string link = msg.reader().readUTF();
                mVector vecCmd = new mVector();
                iCommand open = new iCommand(Lang.open, 10);
				vecCmd.addElement(open);
				GameCanvas.Start_OpenWeb_DiaLog(cation, link, vecCmd, true, true);
			}
			else if (typeDialog != DIALOG_OPEN_LINK)
			{
				mVector vecCmd = new mVector();
				sbyte ButonCount = msg.reader().readByte() ;
				for (int i = 0; i < (int)ButonCount; i++)
				{
					string Buton = msg.reader().readUTF() ;
					sbyte subOption = msg.reader().readByte() ;
					iCommand cmd = new iCommand(Buton, 0, (int)subOption, this);
					vecCmd.addElement(cmd);
				}
				if (typeDialog == 0)
				{
                    GameCanvas.Start_Normal_DiaLog(cation, vecCmd, true, true);
				}
				else if (typeDialog == 1)
				{
					GameCanvas.Start_Normal_DiaLog(cation, vecCmd, false, true);
                    GameCanvas.clearAll();
					if (GameScreen.player != null)
					{
						GameScreen.player.resetAction();
					}
				}
				else if (typeDialog == 2)
				{
					GameCanvas.Start_Normal_DiaLog(cation, vecCmd, false, true);
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

    /// <summary>
    /// Reads size bytes one at a time and decodes them as an image; a read or decode error logs and
    /// returns null.
    /// </summary>
    public mImage readImg_FromByte(Message msg, short size)
	{
        mImage P = null;
        try
        {
            sbyte[] temp = new sbyte[(int)size];
            for (int i = 0; i < (int)size; i++)
			{
				temp[i] = msg.reader().readByte();
			}
            P = mImage.createImage(temp, 0, temp.Length);
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
		return P;
	}

	/// <summary>
	/// A captcha add: the main image, then exactly four more images, each after a short size. All
	/// five are read even without a player, and only a present player receives them.
	/// </summary>
	public void setImgCaptcha(Message msg)
	{
		try
		{
			short sizeImg = msg.reader().readShort();
            mImage P = this.readImg_FromByte(msg, sizeImg);
            mVector vecCaretItem = new mVector();

            for (int i = 0; i < 4; i++)
			{
				short sizeCar = msg.reader().readShort();
                mImage P2 = this.readImg_FromByte(msg, sizeCar);
                vecCaretItem.addElement(P2);
			}
			if (GameScreen.player != null)
			{
				GameScreen.player.addMonCaptCha(P, vecCaretItem);
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Clears the canvas and sets the captcha button time 2000 ms ahead, before any sub-type; an
	/// update moves it to 5000 ms and passes the player and the new id to setAtkMobCaptcha.
	/// </summary>
	public void captcha(Message msg)
	{
		try
		{
            GameCanvas.clearAll();
			MonsterCaptcha.timeShowBtn = GameCanvas.timeNow + 2000;
			sbyte typeCaptCha = msg.reader().readByte();
			if (typeCaptCha == (sbyte)MONCAPTCHA_ADD)
			{
				this.setImgCaptcha(msg);
			}
			else if (typeCaptCha == (sbyte)MONCAPTCHA_REMOVE)
			{
				if (GameScreen.player != null)
				{
					GameScreen.player.removeMonCaptCha();
				}
			}
			else if (typeCaptCha == (sbyte)MONCAPTCHA_UPDATE)
			{
				MonsterCaptcha.timeShowBtn = GameCanvas.timeNow + 5000;
				int id_Att = msg.reader().readInt();
				if (GameScreen.player != null && GameScreen.player.objCaptcha != null)
				{
					GameScreen.player.objCaptcha.setAtkMobCaptcha(GameScreen.player, id_Att);
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Applies an elite look to the object found by category and id, cast to MainMonster.
	/// </summary>
	public void mon_Elite(Message msg)
	{
		try
		{
		    sbyte typeCat = msg.reader().readByte();
			int ID = msg.reader().readInt();
			sbyte Char = msg.reader().readByte();
			short imgNew = msg.reader().readShort();
            MainMonster pl = (MainMonster)MainObject.get_Object(ID, typeCat);
			if (pl != null)
			{
				pl.setEliteEff(Char, imgNew);
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}

	/// <summary>
	/// Clan sub-actions forwarded from clan_request. Most need the local player's clan: when it is
	/// null, clan data is requested with CLAN_REQUEST_DATA_CLAN and the payload is left unread.
	/// CREATE_DATA attaches a clan to a player in the map; for the local player it also sets the
	/// own rank, adds the clan tab and asks for clan data when the member list is empty.
	/// </summary>
	public void Clan(Message msg, sbyte action)
	{
		try
		{
			if (action == ReadMessenge.CLAN_CREATE_DATA)
			{
				short clanLv = msg.reader().readShort();
				int idPL = msg.reader().readInt();
				string nameClan = msg.reader().readUTF();
				string name = msg.reader().readUTF();
				sbyte lvInclan = msg.reader().readByte();
				sbyte clLv = msg.reader().readByte();
                MainObject pl = GameScreen.findCharInMap(idPL, ReadMessenge.CAT_PLAYER);
				if (pl != null)
				{
					pl.clan = new MainClan((int)clanLv, nameClan, name, (sbyte)clLv);
					pl.clan.levelInClan = lvInclan;
					// The local player is recognised here by name, not by id.
					if (pl.name.CompareTo(GameScreen.player.name) == 0)
					{
						MainClan.UpdateRankMe(lvInclan);
						GameCanvas.addTab_Clan();
						if (GameScreen.player.clan.vecMem.size() <= 0)
						{
							GlobalService.gI().Clan_CMD((sbyte)ReadMessenge.CLAN_UPDATE_DATA, string.Empty, 0, 0);
						}
					}
				}
			}
			else if (action == ReadMessenge.CLAN_UPDATE_CHUC_VU)
			{
				if (GameScreen.player.clan == null)
				{
					GlobalService.gI().Clan_CMD((sbyte)ReadMessenge.CLAN_REQUEST_DATA_CLAN, string.Empty, 0, 0);
				}
				else
				{
					int idPl = msg.reader().readInt();
					sbyte lvinclan = msg.reader().readByte();
					InfoMemList mc = MainClan.getMemInCLan(idPl);
					if (mc != null)
					{
						// A rank of -1 takes the member out of the list; any other value becomes
						// the member's new rank.
						if (lvinclan == (sbyte)-1)
						{
							GameScreen.player.clan.vecMem.removeElement(mc);
						}
						else
						{
							mc.lvInClan = lvinclan;
						}
					}
					MainObject pl = MainObject.get_Object(idPl, ReadMessenge.CAT_PLAYER);
					if (pl != null)
					{
						if (pl.clan != null)
						{
							pl.clan.levelInClan = lvinclan;
						}
					}
					// Members are sorted by dedication point and then by rank, in that order,
					// wherever this method re-sorts.
					GameScreen.player.clan.sortVecMem_dedicationPoint();
					GameScreen.player.clan.sortVecMem_lvInClan();
				}
			}
			else if (action == ReadMessenge.CLAN_UPDATE_DATA)
			{
				if (GameScreen.player.clan == null)
				{
					GlobalService.gI().Clan_CMD((sbyte)ReadMessenge.CLAN_REQUEST_DATA_CLAN, string.Empty, 0, 0);
				}
				else
				{
					string nameClan2 = msg.reader().readUTF();
					short levelClan = msg.reader().readShort();
					int dedicationPointClan = msg.reader().readInt();
					int memClan = msg.reader().readInt();
					short memClanMax = msg.reader().readShort();
					short levelClanPoint = msg.reader().readShort();
					int nextLvpoint = msg.reader().readInt();
					GameScreen.player.clan.setData(nameClan2, levelClan, dedicationPointClan, memClan, memClanMax, levelClanPoint, nextLvpoint);
					GameCanvas.tabClan_Home.setList(nameClan2);
				}
			}
			else if (action == ReadMessenge.CLAN_CHANGE_SLOGAN)
			{
				if (GameScreen.player.clan == null)
				{
					GlobalService.gI().Clan_CMD((sbyte)ReadMessenge.CLAN_REQUEST_DATA_CLAN, string.Empty, 0, 0);
				}
				else
				{
					string slogan = msg.reader().readUTF();
					GameScreen.player.clan.slogan = slogan;
					GameCanvas.tabClan_Home.setList(slogan);
				}
			}
			else if (action == ReadMessenge.CLAN_UPDATE_LIST_MEM)
			{
				if (GameScreen.player.clan == null)
				{
					GlobalService.gI().Clan_CMD((sbyte)ReadMessenge.CLAN_REQUEST_DATA_CLAN, string.Empty, 0, 0);
				}
				else
				{
					if (GameScreen.player.clan.vecMem != null)
					{
						GameScreen.player.clan.vecMem.removeAllElements();
					}
					sbyte sizelist = msg.reader().readByte();
					mSystem.println("--size:" + sizelist);
					for (int i = 0; i < (int)sizelist; i++)
					{
						this.readMemInCLan(msg);
					}
					// tickupdate is set to 10 after the member list is rebuilt.
					Tab_Clan_Member.tickupdate = 10;
				}
			}
			else if (action == ReadMessenge.CLAN_CHAT_UPDATE_ALL || action == ReadMessenge.CLAN_CHAT_UPDATE)
			{
				if (GameScreen.player.clan == null)
				{
					GlobalService.gI().Clan_CMD((sbyte)ReadMessenge.CLAN_REQUEST_DATA_CLAN, string.Empty, 0, 0);
				}
				else
				{
					// A full reload clears the chat first; a single update lights the chat tab's
					// marker.
					if (action == ReadMessenge.CLAN_CHAT_UPDATE_ALL)
					{
						GameScreen.player.clan.vecChat.removeAllElements();
					}
					if (action == ReadMessenge.CLAN_CHAT_UPDATE && GameCanvas.tabClan_Chat != null)
					{
						GameCanvas.tabClan_Chat.ispaint_Noti = true;
					}
					short nChat = msg.reader().readShort();
					for (int j = 0; j < (int)nChat; j++)
					{
						this.readChatInCLan(msg);
					}
				}
			}
			else if (action == ReadMessenge.CLAN_UPDATE_DEDICATIONPOINT)
			{
				if (GameScreen.player.clan == null)
				{
					GlobalService.gI().Clan_CMD((sbyte)ReadMessenge.CLAN_REQUEST_DATA_CLAN, string.Empty, 0, 0);
				}
				else
				{
					int idPlayer = msg.reader().readInt();
					int curPoint = msg.reader().readInt();
					int allPoint = msg.reader().readInt();
					InfoMemList mc = MainClan.getMemInCLan(idPlayer);
					if (mc == null)
					{
						return;
					}
					mc.updateDataClan(mc.name, mc.lv, mc.lvInClan, curPoint, allPoint);
					GameScreen.player.clan.sortVecMem_dedicationPoint();
					GameScreen.player.clan.sortVecMem_lvInClan();
				}
			}
			else if (action == ReadMessenge.CLAN_UPDATE_HISTORY_ALL || action == ReadMessenge.CLAN_UPDATE_HISTORY)
			{
				if (GameScreen.player.clan == null)
				{
					GlobalService.gI().Clan_CMD((sbyte)ReadMessenge.CLAN_REQUEST_DATA_CLAN, string.Empty, 0, 0);
				}
				else
				{
					// A full reload clears the history first; a single update lights the history
					// tab's marker.
					if (action == ReadMessenge.CLAN_UPDATE_HISTORY_ALL)
					{
						GameScreen.player.clan.vecHistory.removeAllElements();
					}
					if (action == ReadMessenge.CLAN_UPDATE_HISTORY && GameCanvas.tabClan_History != null)
					{
						GameCanvas.tabClan_History.ispaint_Noti = true;
					}
					short nChat = msg.reader().readShort();
					for (int k = 0; k < (int)nChat; k++)
					{
						this.readClanHistory(msg);
					}
				}
			}
			else if (action == ReadMessenge.CLAN_REMOVE_HISTORY)
			{
				short idChat = msg.reader().readShort();
				ChatDetail.removeChatDetail_idChat(GameScreen.player.clan.vecHistory, idChat);
				GameCanvas.tabClan_History.setList();
			}
			else if (action == ReadMessenge.CLAN_UPDATE_MONEY)
			{
				// Clan money arrives as two ints with no clan check.
				Player.Clancoin = msg.reader().readInt();
				Player.Clangem = msg.reader().readInt();
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}

	/// <summary>
	/// Reads one clan history entry. idClient -1 marks a system entry with chat type 6 and the name
	/// Lang.system, and no name is read for it. The timestamp is moved to the local clock by
	/// subtracting clockServer. A join-request entry carries the applicant's id and, only when the
	/// applicant is not already a member, six part ids.
	/// </summary>
	public void readClanHistory(Message msg)
	{
		try
		{
			int typeChat = 0;
			string clName = string.Empty;
			sbyte typeAdd = msg.reader().readByte();
			short idChat = msg.reader().readShort();
			int idClient = msg.reader().readInt();
			if (idClient == -1)
			{
				typeChat = 6;
				clName = Lang.system;
			}
			else
			{
				clName = msg.reader().readUTF();
			}
			string text = msg.reader().readUTF();
			long tTime = msg.reader().readLong() - GameCanvas.clockServer;
			if (typeAdd == ChatDetail.TYPE_CLAN_XIN_VAO)
			{
				int idInvite = msg.reader().readInt();
				InfoMemList imls = MainClan.getMemInCLan(idInvite);
				if (imls == null)
				{
					imls = new InfoMemList(idInvite);
					short head = msg.reader().readShort();
					short body = msg.reader().readShort();
					short legs = msg.reader().readShort();
					short bacpack = msg.reader().readShort();
					short face = msg.reader().readShort();
					short hair = msg.reader().readShort();
					imls.updateChar(head, face, bacpack, hair, legs, body);
				}
				ChatDetail.setObjEvent(idChat, GameScreen.player.clan.vecHistory, typeAdd, imls, idClient, clName, text, tTime, MainTab.wPaintInTab, typeChat, 0, AvMain.color_black_light);
			}
			else if (typeAdd == ChatDetail.TYPE_TEXT)
			{
				ChatDetail.setClanText(idChat, GameScreen.player.clan.vecHistory, typeAdd, idClient, clName, text, tTime, MainTab.wPaintInTab, typeChat, 0, AvMain.color_black_light);
			}
			GameCanvas.tabClan_History.setList();
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Clan requests: a request shows a type-1 popup with its timeout, accept removes type-1
	/// popups, remove detaches a player from its clan, and everything else goes to Clan.
	/// </summary>
	public void clan_request(Message msg)
	{
		try
		{
			sbyte typeRequest = msg.reader().readByte();
			mSystem.println("---clan:" + typeRequest);
			if (typeRequest == ReadMessenge.SUB_CLAN_REQUEST)
			{
				short timeRequest = msg.reader().readShort();
				string info = msg.reader().readUTF();
				GameCanvas.Start_Request_Popup(timeRequest, 1, info);
			}
			else if (typeRequest == ReadMessenge.SUB_CLAN_ACCEPT)
			{
				GameCanvas.requestPopup.removeVec_type(1);
			}
			else if (typeRequest == ReadMessenge.SUB_CLAN_REMOVE)
			{
				int idtempp = msg.reader().readInt();
                MainObject pl = GameScreen.findCharInMap(idtempp, ReadMessenge.CAT_PLAYER);
				if (pl != null)
				{
					pl.clan = null;
					if (pl.me && GameCanvas.currentScreen == GameCanvas.tabClanScr)
					{
						// A removed local player who is viewing the clan screen is sent back to
						// the screen it came from.
						GameCanvas.tabClanScr.lastScreen.Show(GameCanvas.tabClanScr.lastScreen);
					}
				}
			}
			else
			{
				this.Clan(msg, typeRequest);
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Reads an applicant in the join-request layout of readClanHistory: an id and, only for
	/// someone not yet a member, six part ids; returns null on a read error.
	/// </summary>
	private InfoMemList readMenNotInCLan(Message msg)
	{
		try
		{
			int idinvite = msg.reader().readInt();
			InfoMemList iml = MainClan.getMemInCLan(idinvite);
			if (iml == null)
			{
				iml = new InfoMemList(idinvite);
				short head = msg.reader().readShort();
				short body = msg.reader().readShort();
				short legs = msg.reader().readShort();
				short backpack = msg.reader().readShort();
				short face = msg.reader().readShort();
				short hair = msg.reader().readShort();
				iml.updateChar(head, face, backpack, hair, legs, body);
			}
			return iml;
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
			return null;
		}

	}

	/// <summary>
	/// Reads one clan member and merges it into the local clan: an existing member with this id is
	/// updated in place, a new one appended. Parts are read as head, body, legs, backpack, face,
	/// hair and passed to updateChar as head, face, backpack, hair, legs, body. After each record
	/// the list is re-sorted and the member tab resized, and a record with the local player's name
	/// sets the own rank.
	/// </summary>
	private void readMemInCLan(Message msg)
	{
		try
		{
			mSystem.println("----vo mem clan:");
			int mID = msg.reader().readInt();
			mSystem.println("----id:" + mID);
			string mname = msg.reader().readUTF();
			mSystem.println("----name:" + mname);
			InfoMemList mc = MainClan.getMemInCLan(mID);
			bool newvo = false;
			if (mc == null)
			{
				mc = new InfoMemList(mID);
				newvo = true;
			}
			short level = msg.reader().readShort();
			mSystem.println("----lv:" + level);
			sbyte lvInClan = msg.reader().readByte();
			mSystem.println("----levelInClan:" + lvInClan);
			int curPoint = msg.reader().readInt();
			int allPoint = msg.reader().readInt();
			mc.updateDataClan(mname, level, lvInClan, curPoint, allPoint);
			short head = msg.reader().readShort();
			short body = msg.reader().readShort();
			short legs = msg.reader().readShort();
			short backpack = msg.reader().readShort();
			short face = msg.reader().readShort();
			short hair = msg.reader().readShort();
			mc.updateChar(head, face, backpack, hair, legs, body);
			if (newvo)
			{
				GameScreen.player.clan.vecMem.addElement(mc);
			}
			GameScreen.player.clan.sortVecMem_dedicationPoint();
			GameScreen.player.clan.sortVecMem_lvInClan();
			if (GameCanvas.tabClan_Member != null)
			{
				GameCanvas.tabClan_Member.setList(GameScreen.player.clan.vecMem.size());
			}
			if (mname.CompareTo(GameScreen.player.name) == 0)
			{
				MainClan.UpdateRankMe(lvInClan);
			}
			mSystem.println("----xong:" + mname + ":" + hair);
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Adds a clan chat line with its time moved to the local clock and refreshes the chat tab. An
	/// alert appears only for lines under 10 seconds old, whole seconds counted: one stamped 3 s
	/// ago alerts, one from 15 s ago in a full reload does not.
	/// </summary>
	private void readChatInCLan(Message msg)
	{
		try
		{
			int idClient = msg.reader().readInt();
			string clName = msg.reader().readUTF();
			string text = msg.reader().readUTF();
			sbyte typeChat = msg.reader().readByte();
			long tTime = msg.reader().readLong() - GameCanvas.clockServer;
			ChatDetail.setChatClan(0, idClient, clName, text, typeChat, tTime, MainTab.wPaintInTab);
			GameCanvas.tabClan_Chat.setList(2);
			try
			{
				long timeDifference = (GameCanvas.timeNow - tTime) / 1000L;
				if (timeDifference < 10L)
				{
					string strClan = "[" + GameScreen.player.clan.shortName + "] " + clName;
					GameScreen.infoGame.startServerAlert(strClan, ": " + text, 1, 3);
				}
			}
			catch (System.Exception ex)
			{
			}
		}
		catch (System.Exception ex2)
		{
			mSystem.printlnErr(ex2.StackTrace.ToString());
		}

	}
	/// <summary>
	/// A server reward: text plus a full reward list (readVecItem with 0), shown as a type-5 item
	/// message tied to the player.
	/// </summary>
	public void server_reward(Message msg)
	{
		try
		{
			string text = msg.reader().readUTF();
			mVector vec = this.readVecItem(msg, 0);
			GameCanvas.serverMess.addVecMessItem(GameScreen.player, false, text, vec, 5);
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// MY_POINT clamps the point to overpowerMax, e.g. 130 with max 100 stores 100. ACTIVE fills a
	/// player's point to its max and ends it at timeNow + ofTimerd * 100; with timeNow in
	/// milliseconds, as readChatInCLan's division by 1000 treats it, 50 lasts 5000 ms. DEACTIVE
	/// clears the flag, point and paint.
	/// </summary>
	public void overpower(Message msg)
	{
		try
		{
			sbyte subCmd = msg.reader().readByte();
			if (subCmd == ReadMessenge.OVERPOWER_MY_POINT)
			{
				short overpoint = msg.reader().readShort();
				if (overpoint > GameScreen.player.overpowerMax)
				{
					overpoint = GameScreen.player.overpowerMax;
				}
				GameScreen.player.overpowerPoint = overpoint;
			}
			else if (subCmd == ReadMessenge.OVERPOWER_ACTIVE)
			{
				int idPl = msg.reader().readInt();
				short ofTimerd = msg.reader().readShort();
                MainObject pl = GameScreen.findCharInMap(idPl, ReadMessenge.CAT_PLAYER);
				if (pl != null)
				{
					pl.overpowerPoint = pl.overpowerMax;
					pl.isOverPower = true;
					pl.second_overpower = ofTimerd;
					pl.time_overpower = GameCanvas.timeNow + (long)((int)ofTimerd * 100);
				}
			}
			else if (subCmd == ReadMessenge.OVERPOWER_DEACTIVE)
			{
				int idPl2 = msg.reader().readInt();
                MainObject pl2 = GameScreen.findCharInMap(idPl2, ReadMessenge.CAT_PLAYER);
				if (pl2 != null)
				{
					pl2.isOverPower = false;
					pl2.overpowerPoint = 0;
					pl2.overpowerPaint = 0;
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Keeps the server's disconnect reason in GameCanvas.infoDisConnect.
	/// </summary>
	public void disconnect_Why(Message msg)
	{
		try
		{
			string info = msg.reader().readUTF();
			GameCanvas.infoDisConnect = info;
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// The monster marked before is reset to colour type 0 (id -1 skips this), then each listed
	/// monster found in category 1 gets its new colour byte and setShowHp.
	/// </summary>
	public void mon_color_hp(Message msg)
	{
		try
		{
			int idOld = msg.reader().readInt();
			if (idOld != -1)
			{
				MainMonster old = (MainMonster)MainObject.get_Object(idOld, 1);
				if (old != null)
				{
					old.typeColorHP = (sbyte)0;
					old.setShowHp();
				}
			}
			sbyte nColor = msg.reader().readByte();
			for (int i = 0; i < (int)nColor; i++)
			{
				int idNew = msg.reader().readInt();
				MainMonster nmains = (MainMonster)MainObject.get_Object(idNew, 1);
				if (nmains != null)
				{
					nmains.typeColorHP = msg.reader().readByte();
					nmains.setShowHp();
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}

	/// <summary>
	/// Restores boss special attacks already running in the new map: each record has stage, skill
	/// id, vector index, boss type and id, target position and duration. The method returns at the
	/// first record whose boss is not found. Stage 1 ends the charge and sets that vector's stage
	/// to 1; stage 2 marks the end and finishes the bomb effect.
	/// </summary>
	public void specskillChangemap(Message msg)
	{
		try
		{
			sbyte n = msg.reader().readByte();
			for (int i = 0; i < (int)n; i++)
			{
				sbyte stt = msg.reader().readByte();
				short id2 = msg.reader().readShort();
				sbyte idVec = msg.reader().readByte();
				sbyte typeObj_BeFire_tam = msg.reader().readByte();
				int ID2 = msg.reader().readInt();
				int x2 = msg.reader().readInt();
				int y2 = msg.reader().readInt();
				short maxTime = msg.reader().readShort();
                MonsterBoss obj = (MonsterBoss)MainObject.get_Object(ID2, typeObj_BeFire_tam);
				if (obj == null)
				{
					return;
				}
				MapObjEff.addMapObjEff(idVec, id2, obj, x2, y2, maxTime);
				if (obj != null)
				{
					obj.set_Special_atk(id2, x2, maxTime);
				}
				if (stt == 1)
				{
					if (obj != null)
					{
						obj.end_charge_Special_atk();
					}
					MapObjEff.set_stt_vec(idVec, 1);
				}
				else if (stt == 2)
				{
					if (obj != null)
					{
						obj.isEndSpec = true;
					}
                    MainEffect sk = EffectManager.getBombEffect(id2, idVec);
					if (sk != null)
					{
						sk.isNonTarget = false;
						sk.isAdd_SpecATK = true;
						if (Effect_Skill.isSkill_SPEC_bomb(id2))
						{
							sk.removeEff();
						}
					}
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}

	/// <summary>
	/// Live special attack by stage. The source id is read only when its type is not -1. Stage 0
	/// starts the attack with a position and duration, 1 ends the charge, 2 applies hits to listed
	/// objects the way attack does and hands them to the bomb effect found by skill id and vector
	/// index.
	/// </summary>
	public void specSkill(Message msg)
	{
		try
		{
			sbyte stt = msg.reader().readByte();
			short id2 = msg.reader().readShort();
			sbyte idVec = msg.reader().readByte();
			sbyte typeObjFire = msg.reader().readByte();
			int IDFire = -1;
			if ((int)typeObjFire != -1)
			{
				IDFire = msg.reader().readInt();
			}
            MonsterBoss objSoucrce = (MonsterBoss)MainObject.get_Object(IDFire, typeObjFire);
			if (stt == 0)
			{
				int x2 = msg.reader().readInt();
				int y2 = msg.reader().readInt();
				short maxTime = msg.reader().readShort();
				MapObjEff.addMapObjEff(idVec, id2, objSoucrce, x2, y2, maxTime);
				if (objSoucrce != null)
				{
					objSoucrce.set_Special_atk(id2, x2, maxTime);
				}
			}
			else if (stt == 1)
			{
				if (objSoucrce != null)
				{
					objSoucrce.end_charge_Special_atk();
				}
				MapObjEff.set_stt_vec(idVec, 1);
			}
			else if (stt == 2)
			{
				if (objSoucrce != null)
				{
					objSoucrce.isEndSpec = true;
				}
				sbyte n = msg.reader().readByte();
				mVector vecObj_BeFire = new mVector("Readmess atk spec");
                MainObject first = null;
				for (int i = 0; i < (int)n; i++)
				{
					sbyte typeObj_beFire_tam = msg.reader().readByte();
					int ID2 = msg.reader().readInt();
                    Object_Effect_Skill ef = new Object_Effect_Skill(ID2, typeObj_beFire_tam);
					int HP = msg.reader().readInt();
					int HP2 = msg.reader().readInt();
					MainObject mainob = MainObject.get_Object(ID2, typeObj_beFire_tam);
					if (mainob != null)
					{
						mainob.setHp_Mp((sbyte)0, HP2);
						// first is set only when the object at index 0 is found; later ones never
						// replace it.
						if (i == 0)
						{
							first = mainob;
						}
					}
					sbyte nEffectPlus = msg.reader().readByte();
					ef.mEffTypePlus = new int[(int)nEffectPlus];
					for (int j = 0; j < (int)nEffectPlus; j++)
					{
						ef.mEffTypePlus[j] = (int)msg.reader().readByte();
					}
					ef.setHP(HP, HP2);
					vecObj_BeFire.addElement(ef);
				}
                MainEffect sk = EffectManager.getBombEffect(id2, idVec);
				if (sk != null)
				{
					if (vecObj_BeFire.size() > 0)
					{
						sk.vec_ObjBeFire = vecObj_BeFire;
						sk.obj_BeFire = first;
						sk.isNonTarget = false;
					}
					sk.isAdd_SpecATK = true;
					// Bomb-type special skills remove their effect once the hits are assigned.
					if (Effect_Skill.isSkill_SPEC_bomb(id2))
					{
						sk.removeEff();
					}
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// A type-1 result refreshes the list screen when it is the current screen with list type 0.
	/// </summary>
	public void enchantstone(Message msg)
	{
		try
		{
			sbyte type = msg.reader().readByte();
			if (type == 1 && GameCanvas.currentScreen == GameCanvas.listItemScr && GameCanvas.listItemScr.type == 0)
			{
				GameCanvas.listItemScr.updateItem();
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Builds a temporary Other_Players for the info dialog, not added to the scene. Equipment and
	/// fashion are read through readUpdateItemEquip without expiry strings and not as the local
	/// player. With a clan id of 0 or more, the clan name fills both name fields of the MainClan.
	/// </summary>
	public void otherPlayer_Dialoginfo(Message msg)
	{
		try
		{
            MainObject v = new MainObject();
			int id = msg.reader().readInt();
			string name = msg.reader().readUTF();
			int maxhp = msg.reader().readInt();
			int hp = msg.reader().readInt();
			short lv = msg.reader().readShort();
			short head = msg.reader().readShort();
			short hair = msg.reader().readShort();
			short face = msg.reader().readShort();
			short bacpack = msg.reader().readShort();
			short body = msg.reader().readShort();
			short legs = msg.reader().readShort();
			short idClan = msg.reader().readShort();
			string strClan = string.Empty;
			if (idClan >= 0)
			{
				strClan = msg.reader().readUTF();
			}
			sbyte nItem = msg.reader().readByte();
			mVector vecItem = new mVector();
			for (int i = 0; i < (int)nItem; i++)
			{
				Item item = this.readUpdateItemEquip(msg, i, false, false);
				vecItem.addElement(item);
			}
			mVector vecTypeF = new mVector();
			sbyte nTF = msg.reader().readByte();
			for (int j = 0; j < (int)nTF; j++)
			{
				Item itemf = this.readUpdateItemEquip(msg, j, false, false);
				vecTypeF.addElement(itemf);
			}
            v = new Other_Players(id, name, (sbyte)0, (sbyte)0, (short)0, (short)0);
			v.Lv = lv;
			v.hp = (int)hp;
			v.maxHp = (int)maxhp;
			v.setPart(head, bacpack, body, legs, face, hair);
			mSystem.println(">>>>otherPlayer_info>>>---pl:" + name + ":   " + head + "  " + bacpack);
			if (idClan >= 0)
			{
				v.clan = new MainClan((int)idClan, strClan, strClan, (sbyte)6);
			}
            MsgOtherCharInfo dialog = new MsgOtherCharInfo(v, vecItem, vecTypeF);
			GameCanvas.Start_Current_Dialog(dialog);
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Opens a ranking or player-list screen. XEPHANG_NO_CHAR lists clans for sub
	/// LISTPLAYER_SUB_XEPHANG_BANG and marks the local player's clan. Other types read a sub byte
	/// only for PHOBANG and SELECT_CHAR; a list is read when that sub is 0 or was not read (-1),
	/// and PHOBANG or SELECT_CHAR may instead carry a rank update or a close command.
	/// </summary>
	public void showListPlayer(Message msg)
	{
		try
		{
			sbyte typeAction = msg.reader().readByte();
			sbyte LeoHangtype = -1;
			if (typeAction == ReadMessenge.LISTPLAYER_XEPHANG_NO_CHAR)
			{
				LeoHangtype = msg.reader().readByte();
				string caption = msg.reader().readUTF();
				string botLeft = msg.reader().readUTF();
				string rank = string.Empty;
				rank = msg.reader().readUTF();
				sbyte rType = msg.reader().readByte();
				short nOP = msg.reader().readShort();
				mVector vecPL = new mVector();
                MainObject tamPl = null;
				if (LeoHangtype == LISTPLAYER_SUB_XEPHANG_BANG)
				{
					for (int i = 0; i < (int)nOP; i++)
					{
						short idClan = msg.reader().readShort();
						sbyte typerank = msg.reader().readByte();
						int rankN = msg.reader().readInt();
						string namePl = msg.reader().readUTF();
						string nameClan = string.Empty;
						sbyte clLv = 0;
						if (idClan >= 0)
						{
							nameClan = msg.reader().readUTF();
							clLv = msg.reader().readByte();
						}
                        // Clan rows use the clan id as the object id and the name read as the
                        // clan's first name.
                        Other_Players pl = new Other_Players((int)idClan, namePl, (sbyte)0, (sbyte)0, (short)0, (short)0);
						if (idClan >= 0)
						{
							pl.clan = new MainClan((int)idClan, namePl, nameClan, (sbyte)clLv);
						}
						pl.typeRankShow = typerank;
						pl.rankShow = rankN;
						pl.nameRankShow = rank;
						vecPL.addElement(pl);
						if (GameScreen.player.clan != null && pl.clan != null && pl.clan.ID == GameScreen.player.clan.ID)
						{
							tamPl = pl;
						}
					}
				}
				GameCanvas.listplayerScr.Show(GameCanvas.game, typeAction, LeoHangtype, caption, botLeft, rType, vecPL, tamPl, false);
			}
			else
			{
				if (typeAction == ReadMessenge.LISTPLAYER_PHOBANG || typeAction == ReadMessenge.LISTPLAYER_SELECT_CHAR)
				{
					LeoHangtype = msg.reader().readByte();
				}
				bool isPhoBang = false;
				// isPhoBang is true for types without a sub byte and for PHOBANG or SELECT_CHAR
				// with sub 0, e.g. LEOHANG always reads a list while PHOBANG with sub 1 reads an
				// update instead.
				if (LeoHangtype == -1 || (typeAction == ReadMessenge.LISTPLAYER_PHOBANG && LeoHangtype == 0) || (typeAction == ReadMessenge.LISTPLAYER_SELECT_CHAR && LeoHangtype == 0))
				{
					isPhoBang = true;
				}
				if (isPhoBang)
				{
					string caption2 = msg.reader().readUTF();
					string botLeft2 = msg.reader().readUTF();
					string rank2 = string.Empty;
					rank2 = msg.reader().readUTF();
					sbyte rType2 = msg.reader().readByte();
					short nOP2 = msg.reader().readShort();
                    sbyte phobangType = msg.reader().readByte();
					mVector vecOP = new mVector();
                    MainObject tamOP = null;
					// A phobangType other than 0 means full character records; 0 means clan
					// records (id, name, clan name, slogan), where an id of 0 or more creates the
					// clan.
					bool isPhoBang_LeoHang = phobangType == (sbyte)0 ? false : true;
					if (nOP2 > 0)
					{
						for (int j = 0; j < (int)nOP2; j++)
						{
                            MainObject vo = new MainObject();
							if (isPhoBang_LeoHang)
							{
								int id = msg.reader().readInt();
								string name = msg.reader().readUTF();
								short lv = msg.reader().readShort();
								short head = msg.reader().readShort();
								short hair = msg.reader().readShort();
								short face = msg.reader().readShort();
								short bacpack = msg.reader().readShort();
								short body = msg.reader().readShort();
								short legs = msg.reader().readShort();
								short idClan = msg.reader().readShort();
								string strClan = string.Empty;
								sbyte clLv = 0;
								if (idClan >= 0)
								{
									strClan = msg.reader().readUTF();
									clLv = msg.reader().readByte();
								}
								vo = new Other_Players(id, name, (sbyte)0, (sbyte)0, (short)0, (short)0);
								vo.Lv = lv;
								vo.setPart(head, bacpack, body, legs, face, hair);
								if (idClan >= 0)
								{
									vo.clan = new MainClan((int)idClan, strClan, strClan, (sbyte)clLv);
								}
							}
							else
							{
								int id = msg.reader().readInt();
								string name = msg.reader().readUTF();
								string strClan = msg.reader().readUTF();
								string slogan = msg.reader().readUTF();
                                mSystem.println(strClan + " " + name + " " + slogan);
								vo = new Other_Players(id, name, (sbyte)0, (sbyte)0, (short)0, (short)0);
								if (id >= 0)
								{
									vo.clan = new MainClan((int)id, name, strClan, (sbyte)0);
									vo.clan.slogan = slogan;
								}
							}
							int rankN = 0;
							sbyte typerank = -1;
							sbyte clName = 0;
							int numrank = 0;
							// Rank fields by type: KHIEUCHIEN_LEOHANG an int count and short rank;
							// LEOHANG a short count and rank when versionServer is above 20, else
							// just the rank; PHOBANG and SELECT_CHAR a byte rank; XEPHANG type,
							// int rank, name colour and short count.
							if (typeAction == ReadMessenge.LISTPLAYER_KHIEUCHIEN_LEOHANG)
							{
								numrank = (int)msg.reader().readInt();
								rankN = (int)msg.reader().readShort();
							}
							else if (typeAction == ReadMessenge.LISTPLAYER_LEOHANG)
							{
								if (GameMidlet.versionServer > 20)
								{
									numrank = (int)msg.reader().readShort();
									rankN = (int)msg.reader().readShort();
								}
								else
								{
									rankN = (int)msg.reader().readShort();
								}
							}
							else if (typeAction == ReadMessenge.LISTPLAYER_PHOBANG || typeAction == ReadMessenge.LISTPLAYER_SELECT_CHAR)
							{
								rankN = (int)msg.reader().readByte();
							}
							else if (typeAction == ReadMessenge.LISTPLAYER_XEPHANG)
							{
								typerank = msg.reader().readByte();
								rankN = (int)msg.reader().readInt();
								clName = msg.reader().readByte();
								numrank = (int)msg.reader().readShort();
							}
							vo.rankShow = rankN;
							vo.typeRankShow = typerank;
							vo.nameRankShow = rank2;
							vo.clName = clName;
							vo.numRank = numrank;
							vecOP.addElement(vo);
							// The local player's row is passed to the screen to be marked.
							if (vo.ID == GameScreen.player.ID)
							{
								tamOP = vo;
							}
						}
					}
					GameCanvas.listplayerScr.Show(GameCanvas.game, typeAction, LeoHangtype, caption2, botLeft2, rType2, vecOP, tamOP, isPhoBang_LeoHang);
				}
				if (typeAction == ReadMessenge.LISTPLAYER_PHOBANG || typeAction == ReadMessenge.LISTPLAYER_SELECT_CHAR)
				{
					// A rank update changes one listed player only while the list screen is shown;
					// OK returns to the screen before it.
					if (LeoHangtype == ReadMessenge.LISTPLAYER_SUB_PHOBANG_UPDATE)
					{
						if (GameCanvas.currentScreen == GameCanvas.listplayerScr)
						{
							int idPl = msg.reader().readInt();
							int uprank = (int)msg.reader().readByte();
                            MainObject op = GameCanvas.listplayerScr.get_Object(idPl, ReadMessenge.CAT_PLAYER);
							if (op != null)
							{
								op.rankShow = (short)uprank;
							}
						}
					}
					else if (LeoHangtype == ReadMessenge.LISTPLAYER_SUB_PHOBANG_OK)
					{
						if (GameCanvas.currentScreen == GameCanvas.listplayerScr)
						{
							GameCanvas.listplayerScr.lastScreen.Show(GameCanvas.listplayerScr.lastScreen);
						}
					}
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Player stall messages; each starts with type and player id. The tab screen is refreshed for
	/// the local player before the branch and again after it for all types except start and end.
	/// </summary>
	public void chatsell(Message msg)
	{
		try
		{
			sbyte type = msg.reader().readByte();
			int id = msg.reader().readInt();
            MainObject obj = MainObject.get_Object(id, ReadMessenge.CAT_PLAYER);
			if (obj != null && obj.me)
			{
				TabScreen.isRefresh = true;
			}
			if (type == ReadMessenge.CHATSELL_REMOVE_ITEM)
			{
				sbyte typeObj = msg.reader().readByte();
				short idSlot = msg.reader().readShort();
				sbyte othercat = MainItem.setObjType(typeObj);
				// Removal needs the stall owner in the scene, and uses the same object conversion
				// as inventory removal.
				if (obj == null)
				{
					return;
				}
				if (othercat >= 0)
				{
					MainItem.removeUpdateItemVec(othercat, idSlot, obj.vecChatSell, -1);
				}
			}
			else if (type == ReadMessenge.CHATSELL_UPDATE)
			{
				// UPDATE replaces a known player's stall: type 2 an item with expiry, type 1 a
				// potion read with bag type 3, which has no isUse byte. For the local player the
				// stall coin follows and the stall tab is added.
				sbyte n = msg.reader().readByte();
				if (obj != null)
				{
					obj.vecChatSell.removeAllElements();
					for (int i = 0; i < (int)n; i++)
					{
						sbyte typeobj = msg.reader().readByte();
						if (typeobj == 2)
						{
                            Item item0 = this.readUpdateItem(msg, false, false, true);
							if (item0 != null)
							{
								obj.vecChatSell.addElement(item0);
							}
						}
						else if (typeobj == 1)
						{
                            mSystem.println("--chat sell") ;
							Potion item1 = this.readUpdatePotion(msg, false, false, (sbyte)3, true);
							if (item1 != null)
							{
								obj.vecChatSell.addElement(item1);
							}
						}
					}
				}
				if (id == GameScreen.player.ID)
				{
					int coin = msg.reader().readInt() ;
					Player.ChestSellcoin = (int)coin;
					GameCanvas.addTab_chatsell();
				}
			}
			else if (type == ReadMessenge.CHATSELL_START || type == ReadMessenge.CHATSELL_END)
			{
				// START reads the stall text and shows the board icon; END clears text and icon.
				sbyte endShop = (sbyte)0;
				if (type == ReadMessenge.CHATSELL_END)
				{
					endShop = (sbyte)1;
				}
				if (obj == null)
				{
					return;
				}
				if (type == ReadMessenge.CHATSELL_START)
				{
					string str = msg.reader().readUTF();
					obj.setStrChatSell(str);
				}
				else
				{
					obj.setStrChatSell(string.Empty);
				}
				if (endShop == (sbyte)0)
				{
					obj.isChatSell = (true);
					obj.iconBoard = (sbyte)1;
				}
				else
				{
					obj.isChatSell = (false);
					obj.iconBoard = (sbyte)-1;
					// A closing stall resets selection in an open type-7 tab, and when that
					// player's stall is open in the shop screen it is closed with the
					// chatSell_Err_3 message.
					if (GameCanvas.currentScreen == GameCanvas.tabAllScr && GameCanvas.tabAllScr.tabCurrent.typeTab == 7)
					{
						GameCanvas.tabAllScr.tabCurrent.mainSelect = 0;
					}
					if (GameCanvas.currentScreen == GameCanvas.tabShopScr && GameCanvas.tabShopScr.tabCurrent.typeTab == 7 && GameCanvas.tabShopScr.tabCurrent.idPlayer == id)
					{
						MainTab.cmdClose.perform();
                        MainObject main = null;
						if (GameCanvas.currentScreen == GameCanvas.game && GameScreen.player != null)
						{
							main = GameScreen.player;
						}
						GameCanvas.serverMess.addVecMess(Lang.chatSell_Err_3, main, false);
					}
				}
			}
			else if (type == ReadMessenge.CHATSELL_OPENSHOP)
			{
				if (obj == null)
				{
					return;
				}
                mVector vecTab = new mVector("Readmess shop chatsell");
                Tab_InvenSell tab = new Tab_InvenSell(Lang.cuahang, id);
				tab.initCmd();
				vecTab.addElement(tab);
				vecTab.addElement(GameCanvas.tabInven);
				GameCanvas.tabInven.setTypeInven(-1);
				GameCanvas.tabShopScr.addVecTab(vecTab);
				GameCanvas.tabShopScr.idSelect = 0;
				GameCanvas.tabShopScr.Show(GameCanvas.game);
				GameCanvas.tabShopScr.setTypeTab(0);
				GameCanvas.tabShopScr.setTabSelect();
				if (tab != null)
				{
					tab.beginFocus();
				}
			}
			else if (type == ReadMessenge.CHATSELL_CHECKMONEY && id == GameScreen.player.ID)
			{
				int addcoin = msg.reader().readInt() ;
				if (Player.ChestSellcoin != (int)addcoin && GameCanvas.tabInvenSell != null)
				{
					GameCanvas.tabInvenSell.ispaint_Noti = true;
				}
				Player.ChestSellcoin = (int)addcoin;
                GameCanvas.addTab_chatsell();
            }
            
            if(obj != null && type != CHATSELL_START && type != CHATSELL_END)
            {
                if(obj.me)
                {
                    TabScreen.isRefresh = true;
                }
            }
        }
        catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Dispatches an instance message by its kind; unknown kinds read nothing more.
	/// </summary>
	public void phuban_Info(Message msg)
	{
		try
		{
			sbyte typePB = msg.reader().readByte();
			if (typePB == PHUBAN_TYPE_ANKHETRAVANG)
			{
				readPhuBan_AnKheTraVang(msg, (int)typePB);
			}
            else if (typePB == PHUBAN_TYPE_CHIENTRUONGSONTHUY)
            {
                readPhuBan_CHIENTRUONGSONTHUY(msg, (int)typePB);
            }
            else if (typePB == PHUBAN_TYPE_KHI)
            {
                readPhuBan_Khi(msg, (int)typePB);
            }
            
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	
	/// <summary>
	/// START creates the instance info with map, two team names, a point and an owner id, and sets
	/// life to endTimeLife of endTimeLife. UPDATE_POINT passes both ints to updatePoint and to
	/// setDyWater with the info's two colours. END clears the info and plays 201, 203 or 202 for
	/// result 1, 2 or other. INFO reads the ranking; LIFE updates current and max life.
	/// </summary>
	private void readPhuBan_CHIENTRUONGSONTHUY(Message msg, int type_PB)
	{
		try
		{
			sbyte type = msg.reader().readByte();
			if (type == PHUBAN_START)
			{
				short idmap2 = msg.reader().readShort();
				string nameTeam2 = msg.reader().readUTF();
				string nameTeam3 = msg.reader().readUTF();
				int team2_point = msg.reader().readInt();
				short id_owner_win = msg.reader().readShort();
				sbyte endTimeLife = msg.reader().readByte();
				mSystem.println("--start:" + idmap2 + ":" + nameTeam2 + ":" + nameTeam3 + ":" + team2_point + ":" + id_owner_win +":"+endTimeLife);
				PaintInfoGameScreen.phuban_Info = new InfoPhuBan(type_PB, idmap2, nameTeam2, nameTeam3, team2_point, id_owner_win);
				PaintInfoGameScreen.phuban_Info.maxLife = endTimeLife;
				PaintInfoGameScreen.phuban_Info.updateLife(type_PB, endTimeLife, endTimeLife);
			}
			else if (type == PHUBAN_UPDATE_POINT)
			{
				int x_set_water = msg.reader().readInt();
				int t2 = msg.reader().readInt();
				if (PaintInfoGameScreen.phuban_Info != null)
				{
					PaintInfoGameScreen.phuban_Info.updatePoint(type_PB, x_set_water, t2);
					if(GameCanvas.loadmap != null)
					{
						GameCanvas.loadmap.setDyWater(x_set_water, t2, PaintInfoGameScreen.phuban_Info.color_1, PaintInfoGameScreen.phuban_Info.color_2);
					}
				}
			}
			else if (type == PHUBAN_END)
			{
				sbyte teamCheckWin = msg.reader().readByte();
				short idefcWin = 202;

				if (teamCheckWin == 1)
				{
					idefcWin = 201;
				}
				else if (teamCheckWin == 2)
				{
					idefcWin = 203;
				}
				PaintInfoGameScreen.phuban_Info = null;
				GameScreen.addEffectEnd((int)idefcWin, 1, MainScreen.cameraMain.xCam + MotherCanvas.hw, MainScreen.cameraMain.yCam + MotherCanvas.hh, 0, 0);
			}
			else if (type == PHUBAN_INFO)
			{
				readPhuBanInfo(msg);
			}
			else if (type == PHUBAN_LIFE)
			{
				int curLife = msg.reader().readInt();
				int maxLife = msg.reader().readInt();
				if (PaintInfoGameScreen.phuban_Info!= null)
				{
					PaintInfoGameScreen.phuban_Info.updateLife(type_PB, curLife, maxLife);
				}
				mSystem.println("--upd life:"+curLife+":"+maxLife);
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// START creates the instance info with map, team names and two short points; UPDATE_POINT and
	/// UPDATE_OWNER change it only while it exists; END clears it and plays the same result effects
	/// as the other instances.
	/// </summary>
	private void readPhuBan_AnKheTraVang(Message msg, int type_PB)
	{
		try
		{
			sbyte type = msg.reader().readByte();
			if (type == PHUBAN_START)
			{
				short idmap2 = msg.reader().readShort();
				string nameTeam2 = msg.reader().readUTF();
				string nameTeam3 = msg.reader().readUTF();
				short team2_point = msg.reader().readShort();
				short team3_point = msg.reader().readShort();
				PaintInfoGameScreen.phuban_Info = new InfoPhuBan(type_PB, idmap2, nameTeam2, nameTeam3, (int)team2_point, team3_point);
			}
			else if (type == PHUBAN_UPDATE_POINT)
			{
				short team2_point2 = msg.reader().readShort();
				short team3_point2 = msg.reader().readShort();
				if (PaintInfoGameScreen.phuban_Info != null)
				{
					PaintInfoGameScreen.phuban_Info.updatePoint(type_PB, (int)team2_point2, (int)team3_point2);
				}
			}
			else if (type == PHUBAN_UPDATE_OWNER)
			{
				sbyte teamowner = msg.reader().readByte();
				if (PaintInfoGameScreen.phuban_Info != null)
				{
					PaintInfoGameScreen.phuban_Info.updateOwner(type_PB, teamowner);
				}
			}
			else if (type == PHUBAN_END)
			{
				sbyte teamCheckWin = msg.reader().readByte();
				short idefcWin = 202;
				if (teamCheckWin == 1)
				{
					idefcWin = 201;
				}
				else if (teamCheckWin == 2)
				{
					idefcWin = 203;
				}
				PaintInfoGameScreen.phuban_Info = null;
				GameScreen.addEffectEnd((int)idefcWin, 1, MainScreen.cameraMain.xCam + MotherCanvas.hw, MainScreen.cameraMain.yCam + MotherCanvas.hh, 0, 0);
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

    /// <summary>
    /// START creates the info with a map and a short x and y; UPDATE_POINT passes a short time to
    /// updateTime while the info exists.
    /// </summary>
    private void readPhuBan_Khi(Message msg, int type_PB)
    {
        try
        {
            sbyte type = msg.reader().readByte();
            if (type == PHUBAN_START)
            {
                short idmap2 = msg.reader().readShort();
                short x = msg.reader().readShort();
                short y = msg.reader().readShort();

                mSystem.println("--start:"+idmap2+":"+x+"  "+y);
                PaintInfoGameScreen.phuban_Info = new InfoPhuBan(type_PB, idmap2, x, y);
            }
            else if (type == PHUBAN_UPDATE_POINT)
            {
                short time_kim = msg.reader().readShort();
                if (PaintInfoGameScreen.phuban_Info != null)
                {
                    PaintInfoGameScreen.phuban_Info.updateTime(type_PB, time_kim);
                }
            }
       
        }
        catch (System.Exception ex)
        {
            mSystem.printlnErr(ex.StackTrace.ToString());
        }
    }
	/// <summary>
	/// Sub 0 sets the found object collecting, sub 1 clears it.
	/// </summary>
	public void pick_objQuest(Message msg)
	{
		try
		{
			sbyte type = msg.reader().readByte();
			int id = msg.reader().readInt();
			sbyte typeObj = msg.reader().readByte();
            MainObject main = MainObject.get_Object(id, typeObj);
			if (main != null)
			{
				if (type == ReadMessenge.LEOHANG_MYINFO)
				{
					main.setIsCollect(true);
				}
				else if (type == ReadMessenge.LEOHANG_TICKETINFO)
				{
					main.setIsCollect(false);
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Compared with the first byte of showMenu; it has no initializer, so its value is 0.
	/// </summary>
	public static sbyte SHOWMENU_SUB_AREA;
	/// <summary>
	/// Builds a menu of icon commands from an icon id and caption per entry. When the first byte
	/// equals SHOWMENU_SUB_AREA, each entry has one more byte used as a frame on the dot image;
	/// when those frames are not loaded yet they are loaded, and that entry gets no frame. An empty
	/// menu is not shown.
	/// </summary>
	public void showMenu(Message msg)
	{
		try
		{
			sbyte npcNavTapTrai = msg.reader().readByte();
			sbyte idMenu = msg.reader().readByte();
			string caption = msg.reader().readUTF();
            sbyte nMenu = msg.reader().readByte();
            mVector menu = new mVector();
			for (int i = 0; i < (int)nMenu; i++)
			{
				short idIcon = msg.reader().readShort();
				string tempC = msg.reader().readUTF();
                iCommand cmd = new iCommand(tempC, 100, (int)idIcon, GameCanvas.menu);
				if (npcNavTapTrai == SHOWMENU_SUB_AREA)
				{
					sbyte subIndex = msg.reader().readByte();
					if (AvMain.fraDOT != null && AvMain.fraDOT.imgFrame != null)
					{
						cmd.setFraCaption(AvMain.fraDOT, 1, subIndex, 0, 0, 0, true);
					}
					else
					{
						AvMain.fraDOT = AvMain.getFraImage("/misc/", "m_dot", 3);
					}
				}
				menu.addElement(cmd);
			}
			if (menu.size() > 0)
			{
				GameCanvas.menu.startAt(menu, ReadMessenge.LISTPLAYER_PHOBANG, caption, true);
				GameCanvas.menu.IdMenu = (int)idMenu;
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// Fills templates requested on demand: type 1 potions, 0 items, 12 passive skills, each
	/// followed by its CheckAddDataTemplate. Errors are swallowed without a log line.
	/// </summary>
	public void getTemplate(Message msg)
	{
		try
		{
			sbyte typeItem = msg.reader().readByte();
			sbyte[] temp = new sbyte[msg.reader().available()];
			msg.reader().read(ref temp);
			ByteArrayInputStream iBuffStream = new ByteArrayInputStream(temp);
			DataInputStream input = new DataInputStream(iBuffStream);
			if (typeItem == 1)
			{
				Potion.LoadDataPotionTemplate(input);
				Potion.CheckAddDataTemplate();
			}
			else if (typeItem == ReadMessenge.CAT_PLAYER)
			{
				Item.LoadDataItemTemplate(input);
				Item.CheckAddDataTemplate();
			}
			else if (typeItem == 12)
			{
				Skill_Info.readSkillInfo(input, Skill_Info.vec_Passive_Skill);
				Skill_Info.CheckAddDataTemplate();
			}
		}
		catch (System.Exception ex)
		{
		}
	}

	/// <summary>
	/// Reads an NPC: id, template, name, Acp, gender, pk effect, quest marker, talk text, chat
	/// lines, chatGiaoTiep, command strings, then tile x and y, with half a tile added to x when
	/// isAddLech. Returns null when a read fails.
	/// </summary>
	public MainObject readNPC(Message msg, bool isAddLech)
	{
        MainObject npc = null;
		string name = string.Empty;
		try
		{
			mSystem.println("--add npc: " + isAddLech);
			short idNpc = msg.reader().readShort();
			short template = msg.reader().readShort();
			name = msg.reader().readUTF();
			mSystem.println("name:" + name);
			short Acp = msg.reader().readShort();
			sbyte gender = msg.reader().readByte();
			sbyte pkeff = msg.reader().readByte();
			sbyte quest = msg.reader().readByte();
			string talk = msg.reader().readUTF();
			sbyte nchat = msg.reader().readByte();
			mSystem.println("sizeChat:" + nchat);
			string[] arrChat = new string[(int)nchat];
			for (int i = 0; i < (int)arrChat.Length; i++)
			{
				arrChat[i] = msg.reader().readUTF();
			}
			string chatGiaoTiep = msg.reader().readUTF();
			mSystem.println("chatGiaoTiep:" + chatGiaoTiep);
			sbyte nCmd = msg.reader().readByte();
			mSystem.println("nCmd:" + nCmd);
			string[] cgt = null;
			cgt = new string[(int)nCmd];
			for (int j = 0; j < (int)nCmd; j++)
			{
				string text = msg.reader().readUTF();
				cgt[j] = text;
			}
			int addX = 0;
			if (isAddLech)
			{
				addX = (int)LoadMap.wTile / 2;
			}
			short X = msg.reader().readShort();
			short Y = msg.reader().readShort();
            npc = new NPC(template, idNpc, pkeff, gender, Acp, name, quest, talk, arrChat, chatGiaoTiep, cgt, (int)X * LoadMap.wTile + addX, (int)Y * LoadMap.wTile, true);
			npc.setTypeQuest();
		}
		catch (System.Exception ex)
		{
			mSystem.println("------errrrr-:" + name + " :" + ex.ToString());
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
		return npc;
	}

	/// <summary>
	/// Needs a local player; the type byte is read first. START adds a jar with a player id and
	/// shake time, CANCEL removes the jar, SPLITTING (only with a jar shown) reads a result byte
	/// and the dropped items. Errors are swallowed.
	/// </summary>
	public void luckyJar(Message msg)
	{
        try
        {
            sbyte cmd = msg.reader().readByte();
		    if (GameScreen.player == null)
		    {
			    return;
		    }
            mSystem.println("type:"+cmd);
		    if (cmd == ReadMessenge.LUCKYJAR_START)
		    {
			    sbyte temCmd = msg.reader().readByte();
			    int idPl = msg.reader().readInt();
			    int timeShacking = msg.reader().readInt();
			    GameScreen.player.addLuckyJar(temCmd, idPl, timeShacking);

		    }
		    else if (cmd == ReadMessenge.LUCKYJAR_CANCEL)
		    {
                if(PaintInfoGameScreen.luckyJar!=null)
			    {
				    PaintInfoGameScreen.luckyJar.removeLuckyJar();
                }
		    }
		    else if (cmd == ReadMessenge.LUCKYJAR_SPLITTING)
		    {
			    if (PaintInfoGameScreen.luckyJar != null)
			    {
				    sbyte buttonResultf = msg.reader().readByte();
				    sbyte nItemDrop = msg.reader().readByte();
				    for (short i = 0; i < nItemDrop; i++)
				    {
					    int vx = 0;
					    int vy = -CRes.random(3, 5);
					    // Each drop takes the loop index as its id, vx 0 and vy minus
					    // CRes.random(3, 5); the object it comes from follows the drop record.
					    Item_Drop idr = this.readItem_Drop(msg, i, vx, vy, false);
					    int idDrop = msg.reader().readInt();
					    sbyte typeDrop = msg.reader().readByte();
                        MainObject objDrop = MainObject.get_Object(idDrop, typeDrop);
					    PaintInfoGameScreen.luckyJar.setItemJar(i, idr, objDrop);
				    }
                    // More than one drop passes true for the jar's animation.
                    bool vx1_setAni = nItemDrop > 1 ? true : false;
                    PaintInfoGameScreen.luckyJar.setJar_BiDap(buttonResultf, vx1_setAni);
			    }
		    }
        }
        catch(System.Exception e)
        {}
	}
	
	/// <summary>
	/// Partial updates of the local player's state; without a player nothing is read.
	/// </summary>
	public void mainCharInfo_update(Message msg)
	{
		try
		{
			if (GameScreen.player == null)
			{
				return;
			}
			sbyte typeUp = msg.reader().readByte();
			if (typeUp == ReadMessenge.MAINCHAR_COOLDOWN)
			{
				sbyte cooldown_Increase = msg.reader().readByte();
				short cooldown_Reduction = msg.reader().readShort();
				Player.cooldownReduction_Skill = cooldown_Reduction;
				Player.cooldownIncrease = cooldown_Increase;
				Player.SetGiamCountDown();
			}
			else if (typeUp == ReadMessenge.MAINCHAR_NUM_INVENTORY)
			{
				sbyte maxInventory = msg.reader().readByte();
				sbyte maxChest = msg.reader().readByte();
				Player.maxInventory = maxInventory;
				Player.maxChest = maxChest;
			}
			else if (typeUp == ReadMessenge.MAINCHAR_LV_MAINSTORY)
			{
				sbyte update_LvMainStory = 1;
				update_LvMainStory = msg.reader().readByte();
				Player.update_levelMainStory(update_LvMainStory);
			}
			else if (typeUp == ReadMessenge.MAINCHAR_CUT_SCENE)
			{
				GameScreen.cutScene = (int)msg.reader().readByte();
			}
            else if (typeUp == ReadMessenge.MAINCHAR_HOAT_DONG_POINT)
            {
                short hoatdongpoint = 0;
                hoatdongpoint = msg.reader().readShort();
                GameScreen.player.hoatdongPoint = hoatdongpoint;
            }
            else if (typeUp == ReadMessenge.MAINCHAR_DAILY_INFO)
            {
                this.createDailyInfo(msg);
            }
            else if (typeUp == ReadMessenge.MAINCHAR_DAILY_COUNT)
            {
                this.udpCountDailyInfo(msg);
            }
        }
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// A byte of 1 sets LoginScreen.isKiemDuyet, anything else clears it; register_TEMP reads the
	/// flag.
	/// </summary>
	public void kiemduyet(Message msg)
	{
		try
		{
			sbyte at = (sbyte)0;
			at = msg.reader().readByte();
			if ((int)at == 1)
			{
                LoginScreen.isKiemDuyet = true;
			}
			else
			{
                LoginScreen.isKiemDuyet = false;
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// START stores seconds and gem for BoatSeaScr and ties it to the player; when the map has
	/// boats the player is marked inBenTau, otherwise the boat screen sets its own boat up, and the
	/// game screen is shown unless the game or boat screen already is. FASTER speeds up only while
	/// the boat screen is shown.
	/// </summary>
	public void bentau(Message msg)
	{
		try
		{
			GameCanvas.end_Dialog("ReadMessage bentau");
			sbyte typebentau = msg.reader().readByte();
			mSystem.println(">>>>>>>>>bentau type:" + typebentau);
			if (typebentau == ReadMessenge.BENTAU_START)
			{
				short arg_Second = msg.reader().readShort();
				short arg_Gem = msg.reader().readShort();
				BoatSeaScr.second = (int)arg_Second;
				BoatSeaScr.gem = (int)arg_Gem;
				BoatSeaScr.objPlayer = GameScreen.player;
				if (GameCanvas.loadmap.vecBoat.size() > 0)
				{
					GameScreen.player.inBenTau = true;
				}
				else
				{
                    GameCanvas.boatSeaScr.setBoat();
                }
                if (GameCanvas.currentScreen != GameCanvas.game && GameCanvas.currentScreen != GameCanvas.boatSeaScr)
                {
                    GameCanvas.game.Show();
                }
			}
			else if (typebentau == ReadMessenge.BENTAU_FASTER && GameCanvas.currentScreen == GameCanvas.boatSeaScr)
			{
				GameCanvas.boatSeaScr.setFaster();
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// A world chat line with its time moved to the local clock; it is stored through setChatWorld,
	/// the world tab refreshed, and an alert shown in the colour for its chat type.
	/// </summary>
	private void readChatWorld(Message msg)
	{
		try
		{
			int idSenderFirst = msg.reader().readInt();
			string clnameFirst = msg.reader().readUTF();
			string textFirst = msg.reader().readUTF();
			sbyte typeChatFirst = msg.reader().readByte(); 
			long tTimeFirst = msg.reader().readLong() - GameCanvas.clockServer;
            InfoMemList imlsFirst = new InfoMemList(idSenderFirst);
            imlsFirst.name = clnameFirst;
			ChatDetail.setChatWorld(imlsFirst, 0, idSenderFirst, clnameFirst, textFirst, typeChatFirst, tTimeFirst, MainTab.wPaintInTab);
			GameCanvas.tab_ChatWorld.setList(1);
            mSystem.println("levelInClan:" + typeChatFirst) ;
			int typeColor = AvMain.getColor_ChatClan(typeChatFirst);
			GameScreen.infoGame.startServerAlert(clnameFirst, ": " + textFirst, typeColor, 1);
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// An inbox chat line; the conversation is keyed by the first sender id. A new conversation is
	/// inserted at the front; an existing one is replaced by a new InfoMemList with the same name
	/// and chat and moved to the front, so the latest conversation always comes first with its
	/// marker set.
	/// </summary>
	private void readChatInbox(Message msg)
	{
		try
		{
			int idSenderFirst = msg.reader().readInt();
			string clnameFirst = msg.reader().readUTF();
			int idClient = msg.reader().readInt();
			string clName = msg.reader().readUTF();
			string text = msg.reader().readUTF();
			sbyte typeChat = msg.reader().readByte();
			long tTime = msg.reader().readLong() - GameCanvas.clockServer;
			mSystem.println(string.Concat(new object[]
			{
				"--inbox:",idSenderFirst,":",clnameFirst,":",idClient,":",
				clName,"    :     ",GameScreen.player.ID,":",GameScreen.player.name
			}));
			InfoMemList iml = Player.getMemChatInbox(idSenderFirst);
			bool isnew = false;
			if (iml == null)
			{
				iml = new InfoMemList(idSenderFirst);
				isnew = true;
			}
			iml.name = clnameFirst;
			iml.vecChat = ChatDetail.setChatInbox(0, idClient, clName, text, typeChat, tTime, MainTab.wPaintInTab, iml.vecChat);
			iml.setNotiChat(true);
			if (isnew)
			{
				Player.vecChatInbox.insertElementAt(iml,0);
			}
			else
			{
                InfoMemList news = new InfoMemList(idSenderFirst);
				news.name = iml.name;
				news.vecChat = iml.vecChat;
				news.setNotiChat(true);
				Player.vecChatInbox.removeElement(iml);
				Player.vecChatInbox.insertElementAt(news, 0);
			}
			if (GameCanvas.tab_Mem_ChatInbox != null)
			{
				GameCanvas.tab_Mem_ChatInbox.ispaint_Noti = (true);
				GameCanvas.tab_Mem_ChatInbox.setList();
			}
			if (GameCanvas.tab_ChatInbox != null)
			{
				GameCanvas.tab_ChatInbox.setList(3);
			}
			int typeColor = AvMain.getColor_ChatClan(typeChat);
			GameScreen.infoGame.startServerAlert(clName, ": " + text, typeColor, 2);
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// UPDATE_ALL reads a count and starts a new friend list; UPDATE_1 reads one record. Each
	/// record replaces any friend with its id, marks scene objects with that id as friends, and is
	/// appended. REMOVE deletes by id and clears the mark.
	/// </summary>
	public void listFriend(Message msg)
	{
		try
		{
			sbyte typeFriend = msg.reader().readByte();
			if (typeFriend == ReadMessenge.LISTPLAYER_FRIEND_SUB_UPDATE_ALL || typeFriend == ReadMessenge.LISTPLAYER_FRIEND_SUB_UPDATE_1)
			{
				short n = 1;
				if (typeFriend == ReadMessenge.LISTPLAYER_FRIEND_SUB_UPDATE_ALL)
				{
					n = msg.reader().readShort();
					Player.vecFriend = new mVector();
				}
				for (int i = 0; i < (int)n; i++)
				{
                    MainObject main = this.readListFriend(msg);
					for (int j = 0; j < Player.vecFriend.size(); j++)
					{
                        MainObject removeI = (MainObject)Player.vecFriend.elementAt(j);
						if (removeI != null && removeI.ID == main.ID)
						{
							Player.vecFriend.removeElement(removeI);
						}
					}
					for (int k = 0; k < ((mVector)GameScreen.vecplayers).size(); k++)
					{
                        MainObject m = (MainObject)((mVector)GameScreen.vecplayers).elementAt(k);
						if (m != null && m.ID == main.ID)
						{
							m.isFriend = true;
						}
					}
					Player.vecFriend.addElement(main);
				}
			}
			else if (typeFriend == ReadMessenge.LISTPLAYER_FRIEND_SUB_REMOVE)
			{
				int idRemoveFriend = msg.reader().readInt();
				for (int l = 0; l < Player.vecFriend.size(); l++)
				{
                    MainObject removeI2 = (MainObject)Player.vecFriend.elementAt(l);
					if (removeI2 != null && removeI2.ID == idRemoveFriend)
					{
						Player.vecFriend.removeElement(removeI2);
					}
				}
				for (int m = 0; m < ((mVector)GameScreen.vecplayers).size(); m++)
				{
					MainObject j = (MainObject)((mVector)GameScreen.vecplayers).elementAt(m);
					if (j != null && j.ID == idRemoveFriend)
					{
						j.isFriend = false;
					}
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}

	}
	/// <summary>
	/// One friend: id, level, name and an online byte kept in rankShow. Returns null on a read
	/// error.
	/// </summary>
	private MainObject readListFriend(Message msg)
	{
        MainObject fr = new MainObject();
		try
		{
			int id = msg.reader().readInt();
			short lv = msg.reader().readShort();
			string name = msg.reader().readUTF();
			sbyte isOnline = msg.reader().readByte();
            fr = new Other_Players(id, name, (sbyte)0, (sbyte)0, (short)0, (short)0);
			fr.Lv = lv;
			fr.rankShow = isOnline;
			return fr;
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
			return null;
		}
	}
	/// <summary>
	/// Server buff types; SERVERBUFF_BUADIETMA also sets a flag on the player.
	/// </summary>
	public static sbyte SERVERBUFF_ADD = 0;
	public static short SERVERBUFF_BUADIETMA = (short) 2001;
    public static sbyte SERVERBUFF_UPDATE = (sbyte)1;
    public static sbyte SERVERBUFF_REMOVE = (sbyte)2;
	/// <summary>
	/// ADD registers a buff item with an icon and a duration counted from timeNow; UPDATE changes
	/// the icon or time when the value is not -1; REMOVE stops the buff. Buff 2001 also sets or
	/// clears isHaveBuaDietMa.
	/// </summary>
	public void serverBuff(Message msg)
	{
		try
		{
			sbyte typeserv = msg.reader().readByte();
			short typeServBuff = msg.reader().readShort();
			mSystem.println(">>>serverBuff:" + typeserv + ":" + typeServBuff);
			if (typeserv == ReadMessenge.SERVERBUFF_ADD)
			{
				short image = msg.reader().readShort();
				short timebets100 = msg.reader().readShort();
				mSystem.println(typeServBuff + ">>>add:" + image + ":" + timebets100);
                MainItem item = new MainItem((sbyte)8, typeServBuff, typeServBuff);
				item.idIcon = image;
				item.isCanTrade = true;
				ServerBuff.addServerBuff(typeServBuff, item, GameCanvas.timeNow, timebets100);
                if (typeServBuff == ReadMessenge.SERVERBUFF_BUADIETMA)
                {
                    GameScreen.player.isHaveBuaDietMa = true;
                }
			}
			else if (typeserv == ReadMessenge.SERVERBUFF_UPDATE)
			{
				short image2 = msg.reader().readShort();
				short timebets1002 = msg.reader().readShort();
				if (image2 != -1)
				{
                    MainItem item2 = new MainItem();
					item2.idIcon = image2;
					ServerBuff.setItem(typeServBuff, item2);
				}
				if (timebets1002 != -1)
				{
					ServerBuff.setTime(typeServBuff, timebets1002);
				}
			}
			else if (typeserv == ReadMessenge.SERVERBUFF_REMOVE)
			{
				ServerBuff.setStop(typeServBuff, true);
                if (typeServBuff == ReadMessenge.SERVERBUFF_BUADIETMA)
                {
                    GameScreen.player.isHaveBuaDietMa = false;
                }
            }
        }
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// System chat: a full reload clears the list first, a single update lights the tab marker, and
	/// each entry is read by readChatSystem; remove deletes by chat id.
	/// </summary>
	public void chatSytem(Message msg)
	{
		try
		{
			sbyte action = msg.reader().readByte();
			mSystem.println("chatSytem action:" + action);
			if (action == ReadMessenge.CHATSYSTEM_UPDATE_ALL || action == ReadMessenge.CHATSYSTEM_UPDATE)
			{
				if (action == ReadMessenge.CHATSYSTEM_UPDATE_ALL)
				{
					Player.vecChatSystem.removeAllElements();
				}
				if (action == ReadMessenge.CHATSYSTEM_UPDATE && GameCanvas.tab_Chat_System != null)
				{
					GameCanvas.tab_Chat_System.ispaint_Noti = true;
				}
				short nChat = msg.reader().readShort();
				for (int i = 0; i < (int)nChat; i++)
				{
					this.readChatSystem(msg);
				}
			}
			else if (action == ReadMessenge.CHATSYSTEM_REMOVE)
			{
				short idChat = msg.reader().readShort();
				ChatDetail.removeChatDetail_idChat(Player.vecChatSystem, idChat);
				GameCanvas.tab_Chat_System.setList();
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Reads one system entry into Player.vecChatSystem, with the same sender and time rules as
	/// readClanHistory. NHANQUA entries carry a gift list: type 1 a potion with count, 2 an item, 0
	/// money with money type and int amount, 3 a quest item with count.
	/// </summary>
	public void readChatSystem(Message msg)
	{
		try
		{
			int typeChat = 0;
			string clName = string.Empty;
			sbyte typeAdd = msg.reader().readByte();
			short idChat = msg.reader().readShort();
			int idClient = msg.reader().readInt();
			if (idClient == -1)
			{
				typeChat = 6;
				clName = Lang.system;
			}
			else
			{
				clName = msg.reader().readUTF();
			}
			string text = msg.reader().readUTF();
			long tTime = msg.reader().readLong() - GameCanvas.clockServer;
			if (typeAdd == ChatDetail.TYPE_TEXT)
			{
				ChatDetail.setClanText(idChat, Player.vecChatSystem, typeAdd, idClient, clName, text, tTime, MainTab.wPaintInTab, typeChat, 0, AvMain.color_black_light);
			}
			else if (typeAdd == ChatDetail.TYPE_CHAT_SYSTEM_NHANQUA)
			{
				sbyte nQua = msg.reader().readByte();
                mVector vecItem = new mVector();
				for (int i = 0; i < (int)nQua; i++)
				{
                    // Starts as a plain MainItem; with an unloaded template it is replaced by a
                    // Potion or Item queued for later filling.
                    MainItem temQua = new MainItem();
					sbyte typeObj = msg.reader().readByte();
                    short idTemplate = msg.reader().readShort();
                    int numObj = 0;
					if (typeObj == 1)
					{
						numObj = (int)msg.reader().readShort();
                        Potion temp = Potion.getTemplatePotion(idTemplate);
						if (temp.isUpdateTem)
						{
							temQua.typeObject = 4;
							temQua.numPotion = (short)numObj;
							temQua.idIcon = temp.idIcon;
							temQua.idIcon_DaKham = temp.idIcon_DaKham;
						}
						else
						{
							temQua = new Potion((sbyte)4, idTemplate, (short)0, false);
							temQua.numPotion = (short)numObj;
							Potion.vecPotionDonotData.addElement(temQua);
						}
					}
					else if (typeObj == 2)
					{
						temQua.typeObject = 3;
                        Item temp2 = Item.getTemplateItem(idTemplate);
						if (temp2.isUpdateTem)
						{
							temQua.typeObject = 3;
							temQua.idIcon = temp2.idIcon;
							temQua.idIcon_DaKham = temp2.idIcon_DaKham;
						}
						else
						{
							temQua = new Item((sbyte)3, idTemplate, (short)0);
							Item.vecItemDonotData.addElement(temQua);
						}
					}
					else if (typeObj == 0)
					{
						sbyte typeMoney = msg.reader().readByte();
						numObj = (int)msg.reader().readInt();
						temQua.typeObject = 5;
						temQua.name = CRes.convert1k((long)numObj);
						if (typeMoney == (sbyte)0)
						{
							temQua.idIcon = 13;
						}
						else if (typeMoney == (sbyte)1)
						{
							temQua.idIcon = 68;
						}
						else if (typeMoney == (sbyte)2)
						{
							temQua.idIcon = 15;
						}
					}
					else if (typeObj == 3)
					{
						numObj = (int)msg.reader().readShort();
                        QuestItem itquest = (QuestItem)MainItem.hashQuestItemTem.get(string.Empty + idTemplate);
						if (itquest != null)
						{
							temQua.typeObject = 6;
							temQua.numPotion = (short)numObj;
							temQua.idIcon = itquest.idIcon;
							temQua.idIcon_DaKham = itquest.idIcon_DaKham;
						}
					}
					vecItem.addElement(temQua);
				}
				ChatDetail.setNhanQuaEvent(idChat, Player.vecChatSystem, typeAdd, vecItem, idClient, clName, text, tTime, MainTab.wPaintInTab, typeChat, 0, AvMain.color_black_light);
			}
			GameCanvas.tab_Chat_System.setList();
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// ADD reads a mount id and width bytes for a found object; REMOVE clears its mount.
	/// </summary>
	public void mount(Message msg)
	{
		try
		{
			sbyte typeAdd = msg.reader().readByte();
			int id = msg.reader().readInt();
			sbyte typeObj = msg.reader().readByte();
            MainObject mainOw = MainObject.get_Object(id, typeObj);
            if (mainOw != null)
			{
				if (typeAdd == ReadMessenge.MOUNT_ADD)
				{
					short mountId = msg.reader().readShort();
					sbyte width = msg.reader().readByte();
					sbyte[] arrMount = new sbyte[(int)width];
					for (int i = 0; i < (int)arrMount.Length; i++)
					{
						arrMount[i] = msg.reader().readByte();
					}
					mainOw.setMount(true, mountId, width, arrMount);
				}
				else if (typeAdd == ReadMessenge.MOUNT_REMOVE)
				{
					mainOw.setMount(false, 0, 0, null);
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Daily gift messages. Every type starts with its type, the isnhanchua byte and numDanhan, and
	/// ends with setNhan(isnhanchua not 0, numDanhan). Type 0 reads the gift list, NHAN_LAI marks
	/// one gift and recounts, UPDATE_NHAN only closes the dialog.
	/// </summary>
	public void nhanquahangngay(Message msg)
	{
		try
		{
			int numDaNhan = 0;
			sbyte typeMsg = msg.reader().readByte();
			mSystem.println(string.Concat(new object[]
			{
				">>>>>>>>>>>>qua: ",typeMsg,"  ",
				GameMidlet.versionServer
			}));
			sbyte isnhanchua = msg.reader().readByte();
			mSystem.println(">>>>>>>>>>>>isnhanchua: " + isnhanchua);
			sbyte numDanhan = msg.reader().readByte();
			mSystem.println(">>>>>>>>>>>>numdanhan: " + numDanhan);
			if (typeMsg == 0)
			{
				sbyte nQua = msg.reader().readByte();
                mVector vecItem = new mVector();
				for (int i = 0; i < (int)nQua; i++)
				{
                    MainItem temQua = new MainItem();
					sbyte typeObj = msg.reader().readByte();
                    short idTemplate = msg.reader().readShort();
                    int numObj = 0;
					if (typeObj == 1)
					{
						numObj = (int)msg.reader().readShort();
                        Potion temp = Potion.getTemplatePotion(idTemplate);
						if (temp.isUpdateTem)
						{
							temQua.typeObject = 4;
							temQua.numPotion = (short)numObj;
							temQua.idIcon = temp.idIcon;
							temQua.idIcon_DaKham = temp.idIcon_DaKham;
						}
						else
						{
							temQua = new Potion((sbyte)4, idTemplate, (short)0, false);
							temQua.numPotion = (short)numObj;
							Potion.vecPotionDonotData.addElement(temQua);
						}
					}
					else if (typeObj == 2)
					{
						temQua.typeObject = 3;
                        Item temp2 = Item.getTemplateItem(idTemplate);
						if (temp2.isUpdateTem)
						{
							temQua.typeObject = 3;
							temQua.idIcon = temp2.idIcon;
							temQua.idIcon_DaKham = temp2.idIcon_DaKham;
						}
						else
						{
							temQua = new Item((sbyte)3, idTemplate, (short)0);
							Item.vecItemDonotData.addElement(temQua);
						}
					}
					else if (typeObj == 0)
					{
						sbyte typeMoney = msg.reader().readByte();
						numObj = (int)msg.reader().readInt();
						temQua.typeObject = 5;
						temQua.name = CRes.convert1k((long)numObj);
						if (typeMoney == 0)
						{
							temQua.idIcon = 13;
						}
						else if (typeMoney == 1)
						{
							temQua.idIcon = 68;
						}
						else if (typeMoney == 2)
						{
							temQua.idIcon = 15;
						}
					}
					else if (typeObj == 3)
					{
						numObj = (int)msg.reader().readShort();
                        QuestItem itquest = (QuestItem)MainItem.hashQuestItemTem.get(string.Empty + idTemplate);
						if (itquest != null)
						{
							temQua.typeObject = 6;
							temQua.numPotion = (short)numObj;
							temQua.idIcon = itquest.idIcon;
							temQua.idIcon_DaKham = itquest.idIcon_DaKham;
						}
					}
					// Each gift ends with an expire byte; gifts with 0 are counted in numDaNhan.
					temQua.expire = msg.reader().readByte();
					if (temQua.expire == 0)
					{
						numDaNhan++;
					}
					mSystem.println(string.Concat(new object[]
					{
						i,"  it.expire = ",temQua.expire,"  ",numDanhan
					}));
					vecItem.addElement(temQua);
				}
				// chuanhan is true while numDaNhan is below numDanhan, e.g. numDanhan 3 with two
				// expire-0 gifts gives true.
				bool chuanhan = false;
				if (numDaNhan < (int)numDanhan)
				{
					chuanhan = true;
				}
				sbyte id = 0;
				sbyte subState = 0;
				id = msg.reader().readByte();
				subState = msg.reader().readByte();
				GameCanvas.giftloginScr.setScreen(vecItem, chuanhan, id, subState);
			}
			else if (typeMsg == NHANQUAHANGNGAY_UPDATE_NHAN)
			{
				GameCanvas.end_Dialog("nhanquahangngay");
			}
			else if (typeMsg == NHANQUAHANGNGAY_NHAN_LAI)
			{
				GameCanvas.end_Dialog("nhanquahangngay_nhanlai");
				sbyte typeNhan = msg.reader().readByte();
				sbyte id2 = msg.reader().readByte();
				sbyte subState2 = msg.reader().readByte();
				mSystem.println(">>>>>>>>>>>>nhanquahangngay_nhanlai: " + typeNhan);
				numDaNhan = 0;
				// The gift at index typeNhan gets expire 0 before the count, and setNhanLai is
				// called only when the count is still below numDanhan.
				for (int j = 0; j < GiftloginScr.vecGift.size(); j++)
				{
                    MainItem it = (MainItem)GiftloginScr.vecGift.elementAt(j);
					if (it != null)
					{
						if (j == (int)typeNhan)
						{
							it.expire = (sbyte)0;
						}
						if (it.expire == 0)
						{
							numDaNhan++;
						}
					}
				}
				bool chuanhan2 = false;
				if (numDaNhan < (int)numDanhan)
				{
					chuanhan2 = true;
					GameCanvas.giftloginScr.setNhanLai(chuanhan2, id2, subState2);
				}
				mSystem.println(string.Concat(new object[]
				{
					"---id:",typeNhan,": ",numDanhan,":",isnhanchua
				}));
			}
			bool nhan = true;
			if (isnhanchua == (sbyte)0)
			{
				nhan = false;
			}
			GameCanvas.giftloginScr.setNhan(nhan, numDanhan);
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Needs instance info. Replaces vecInfo with records of id, name, colour byte, session int and
	/// map id, sorts them with sortVecMem_Rank(1), shows them as list 4 and sets the next request
	/// 5000 ms later.
	/// </summary>
	private void readPhuBanInfo(Message msg)
	{
		try
		{
			if (PaintInfoGameScreen.phuban_Info == null)
			{
				return;
			}
			sbyte nInfo = msg.reader().readByte();
			PaintInfoGameScreen.phuban_Info.vecInfo.removeAllElements();
			for (int i = 0; i < (int)nInfo; i++)
			{
				int id = msg.reader().readInt();
				string name = msg.reader().readUTF();
                InfoMemList iml = new InfoMemList(id);
				sbyte clname = msg.reader().readByte();
				int session = msg.reader().readInt();
				short idmapName = msg.reader().readShort();
				mSystem.println("----color_name:"+name+":"+session+":"+idmapName);
				iml.updateDataChat_InfoChienTruong(name, clname, session, idmapName);
				PaintInfoGameScreen.phuban_Info.vecInfo.addElement(iml);
			}
			PaintInfoGameScreen.phuban_Info.sortVecMem_Rank(1);
			if (PaintInfoGameScreen.phuban_Info != null)
			{
				if (PaintInfoGameScreen.phuban_Info.vecInfo != null)
				{
					GameScreen.infoGame.setList(4, PaintInfoGameScreen.phuban_Info.vecInfo);
				}
			}
			PaintInfoGameScreen.timeRequestInfoPhuBang = GameCanvas.timeNow + 5000L;
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Upgrade results and menus. UPGRADE_STONE builds a one-count potion when its result byte is 0
	/// and hands it to a type-8 tab; SPLIT_STONE reads an item and a list of potions with counts
	/// for a type-9 tab; UPGRADE_ITEM reads an item when its byte is 0 for a type-11 tab;
	/// REPAIR_ITEM passes an item and an empty list to a type-12 tab. Results are delivered only
	/// when that tab is current in the shop screen; the OPENMENU_ types open their tab.
	/// </summary>
	public void upgrade(Message msg)
	{
		try
		{
            MainInfoItem[] miRandom0 = null;
            MainInfoEff[] infoEff = null;
            MainInfoItem[] miRandom2 = null;
            sbyte typeUp = msg.reader().readByte();
			if (typeUp == ReadMessenge.UPGRADE_STONE)
			{
				// Only a byte of 0 carries a potion record; otherwise idtemplatepotion stays -1
				// and setDone receives null.
				sbyte canTich = msg.reader().readByte();
				short idtemplatepotion = (short) - 1;
				if (canTich == ReadMessenge.LEOHANG_MYINFO)
				{
					idtemplatepotion = msg.reader().readShort();
					sbyte numMainInfo = msg.reader().readByte();
					miRandom0 = new MainInfoItem[(int)numMainInfo];
					for (int i = 0; i < (int)numMainInfo; i++)
					{
						sbyte subIndex = msg.reader().readByte();
						short val = msg.reader().readShort();
						miRandom0[i] = new MainInfoItem((short)subIndex, val);
					}
					sbyte nEff = msg.reader().readByte();
					infoEff = new MainInfoEff[(int)nEff];
					for (int j = 0; j < (int)nEff; j++)
					{
						short maxValue = msg.reader().readShort();
						short minValue = msg.reader().readShort();
						short typeEff = msg.reader().readShort();
						infoEff[j] = new MainInfoEff(maxValue, minValue, typeEff);
					}
					sbyte vminty = msg.reader().readByte();
					miRandom2 = new MainInfoItem[(int)vminty];
					for (int k = 0; k < (int)vminty; k++)
					{
						sbyte eff_Type = msg.reader().readByte();
						sbyte subIndex2 = msg.reader().readByte();
						short val2 = msg.reader().readShort();
						miRandom2[k] = new MainInfoItem(eff_Type, (short)subIndex2, val2);
					}
				}
                Potion pUpdate = null;
				if (idtemplatepotion >= 0)
				{
                    Potion itemTemp = Potion.getTemplatePotion(idtemplatepotion);
					if (itemTemp.isUpdateTem)
					{
						pUpdate = new Potion((sbyte)4, idtemplatepotion, (short)0);
						pUpdate.setdata(itemTemp.idIcon, itemTemp.name, itemTemp.lv_upGradeItem, itemTemp.using_name, itemTemp.description, itemTemp.typePotion, itemTemp.valueUse, itemTemp.time_use, itemTemp.time_duration, itemTemp.idIcon_DaKham);
						pUpdate.setdataOther((short)1, itemTemp.priceBuyCoin, itemTemp.priceBuyGem, itemTemp.priceSellCoin, 0, string.Empty);
						pUpdate.setArrEff(miRandom0, infoEff, miRandom2);
						pUpdate.setInfoPotion(itemTemp.description, miRandom0, infoEff, miRandom2);
					}
					else
					{
					    pUpdate = new Potion((sbyte)4, idtemplatepotion, (short)0, false);
					    pUpdate.setdataOther((short)1, itemTemp.priceBuyCoin, itemTemp.priceBuyGem, itemTemp.priceSellCoin, 0, string.Empty);
					    pUpdate.setArrEff(miRandom0, infoEff, miRandom2);
                        Potion.vecPotionDonotData.addElement(pUpdate);
					}
				}
				mSystem.println("--up:" + canTich + ":" + idtemplatepotion);
				if (GameCanvas.currentScreen == GameCanvas.tabShopScr && GameCanvas.tabShopScr.tabCurrent.typeTab == 8)
				{
					GameCanvas.tabShopScr.tabCurrent.setDone(canTich, pUpdate);
				}
			}
			else if (typeUp == ReadMessenge.SPLIT_STONE)
			{
                Item info = this.readUpdateItem(msg, false, false, false);
                mVector vecResult = new mVector();
				sbyte nPotion = msg.reader().readByte();
				for (int i3 = 0; i3 < (int)nPotion; i3++)
				{
					short idtemplatepotion2 = msg.reader().readShort();
					sbyte numMainInfo2 = msg.reader().readByte();
					miRandom0 = new MainInfoItem[(int)numMainInfo2];
					for (int l = 0; l < (int)numMainInfo2; l++)
					{
						sbyte subIndex3 = msg.reader().readByte();
						short val3 = msg.reader().readShort();
						miRandom0[l] = new MainInfoItem((short)subIndex3, val3);
					}
					sbyte nEff2 = msg.reader().readByte();
					infoEff = new MainInfoEff[(int)nEff2];
					for (int m = 0; m < (int)nEff2; m++)
					{
						short maxValue2 = msg.reader().readShort();
						short minValue2 = msg.reader().readShort();
						short typeEff2 = msg.reader().readShort();
						infoEff[m] = new MainInfoEff(maxValue2, minValue2, typeEff2);
					}
					sbyte vminty2 = msg.reader().readByte();
					miRandom2 = new MainInfoItem[(int)vminty2];
					for (int n = 0; n < (int)vminty2; n++)
					{
						sbyte eff_Type2 = msg.reader().readByte();
						sbyte subIndex4 = msg.reader().readByte();
						short val4 = msg.reader().readShort();
						miRandom2[n] = new MainInfoItem(eff_Type2, (short)subIndex4, val4);
					}
					short numPotion = msg.reader().readShort();
                    Potion itemTemp2 = Potion.getTemplatePotion(idtemplatepotion2);
                    Potion potion2 = null;
					if (itemTemp2.isUpdateTem)
					{
						potion2 = new Potion((sbyte)4, idtemplatepotion2, (short)0);
						potion2.setdata(itemTemp2.idIcon, itemTemp2.name, itemTemp2.lv_upGradeItem, itemTemp2.using_name, itemTemp2.description, itemTemp2.typePotion, itemTemp2.valueUse, itemTemp2.time_use, itemTemp2.time_duration, itemTemp2.idIcon_DaKham);
						potion2.setdataOther((short)numPotion, itemTemp2.priceBuyCoin, itemTemp2.priceBuyGem, itemTemp2.priceSellCoin, 1, string.Empty);
						potion2.setArrEff(miRandom0, infoEff, miRandom2);
						potion2.setInfoPotion(itemTemp2.description, miRandom0, infoEff, miRandom2);
					}
					else
					{
					    potion2 = new Potion((sbyte)4, idtemplatepotion2, (short)0, false);
					    potion2.setdataOther((short)numPotion, itemTemp2.priceBuyCoin, itemTemp2.priceBuyGem, itemTemp2.priceSellCoin, 1, string.Empty);
						potion2.setArrEff(miRandom0, infoEff, miRandom2);
                        Potion.vecPotionDonotData.addElement(potion2);
					}
					if (potion2 != null)
					{
						vecResult.addElement(potion2);
					}
				}
				if (GameCanvas.currentScreen == GameCanvas.tabShopScr && GameCanvas.tabShopScr.tabCurrent.typeTab == 9)
				{
					GameCanvas.tabShopScr.tabCurrent.setDone_vec(info, vecResult);
				}
			}
			else if (typeUp == ReadMessenge.OPENMENU_SPLIT_STONE)
			{
                mVector vecTab = new mVector("Readmess tach dakham");
				GameCanvas.tab_splitStone.doBegin();
				vecTab.addElement(GameCanvas.tab_splitStone);
				GameCanvas.tabShopScr.addVecTab(vecTab);
				GameCanvas.tabShopScr.idSelect = 0;
				GameCanvas.tabShopScr.Show(GameCanvas.game);
				GameCanvas.tabShopScr.setTypeTab(1);
				GameCanvas.tabShopScr.setTabSelect();
			}
			else if (typeUp == ReadMessenge.OPENMENU_LVUP_ITEM)
			{
                mVector vecTab = new mVector("Readmess nangcap item");
				GameCanvas.tab_lvupItem.doBegin();
				vecTab.addElement(GameCanvas.tab_lvupItem);
				GameCanvas.tabShopScr.addVecTab(vecTab);
				GameCanvas.tabShopScr.idSelect = 0;
				GameCanvas.tabShopScr.Show(GameCanvas.game);
				GameCanvas.tabShopScr.setTypeTab(1);
				GameCanvas.tabShopScr.setTabSelect();
			}
			else if (typeUp == ReadMessenge.UPGRADE_ITEM)
			{
				sbyte thanhBai = msg.reader().readByte();
				short idtemplatepotion3 = -1;
                Item it = null;
				if (thanhBai == (sbyte)ReadMessenge.LEOHANG_MYINFO)
				{
					it = this.readUpdateItem(msg, false, false, false);
				}
				mSystem.println("--up:" + thanhBai + ":" + idtemplatepotion3);
				if (GameCanvas.currentScreen == GameCanvas.tabShopScr && GameCanvas.tabShopScr.tabCurrent.typeTab == 11)
				{
					GameCanvas.tabShopScr.tabCurrent.setDone(thanhBai, it);
				}
			}
			else if (typeUp == ReadMessenge.OPENMENU_REPAIR_ITEM)
			{
                mVector vecTab = new mVector("Readmess tab_repairItem ");
				GameCanvas.tab_repairItem.doBegin();
				vecTab.addElement(GameCanvas.tab_repairItem);
				GameCanvas.tabShopScr.addVecTab(vecTab);
				GameCanvas.tabShopScr.idSelect = 0;
				GameCanvas.tabShopScr.Show(GameCanvas.game);
				GameCanvas.tabShopScr.setTypeTab(1);
				GameCanvas.tabShopScr.setTabSelect();
			}
			else if (typeUp == ReadMessenge.REPAIR_ITEM)
			{
                Item itRe = this.readUpdateItem(msg, false, false, false);
                mVector vecRe = new mVector();
				if (GameCanvas.currentScreen == GameCanvas.tabShopScr && GameCanvas.tabShopScr.tabCurrent.typeTab == 12)
				{
					GameCanvas.tabShopScr.tabCurrent.setDone_vec(itRe, vecRe);
				}
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Starts the GPS permission check in GameMidlet.
	/// </summary>
	public void gps(Message msg)
	{
		try
		{
			GameMidlet.instance.CheckPerGPS();
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Closes the purchase dialog and passes the message on to GameMidlet.handleMessage, which
	/// reads the rest.
	/// </summary>
	public void inapp(Message msg)
	{
		try
		{
			GameCanvas.end_Dialog("GOOGLE_PURCHASE_MESSAGE");
			GameMidlet.handleMessage(msg);
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Sub 0 stores the player's rank info (reward flag, points and counts); sub 1 stores ticket
	/// info (gem, played count, max count, wins).
	/// </summary>
	public void khieuchien_leohang_info(Message msg)
	{
		try
		{
			sbyte subcmd = msg.reader().readByte();
			if (subcmd == ReadMessenge.LEOHANG_MYINFO)
			{
				bool phanthuongTop = msg.reader().readByte() == (sbyte)0 ? false : true;
				int toppoint = msg.reader().readInt();
				sbyte phanLeTop = msg.reader().readByte();
				short numkG = msg.reader().readShort();
				short numHp = msg.reader().readShort();
				short numMp = msg.reader().readShort();
				sbyte countConnection = msg.reader().readByte();
				Player.setRankInfo(phanthuongTop, toppoint, phanLeTop, numkG, numHp, numMp, countConnection);
			}
			else if (subcmd == ReadMessenge.LEOHANG_TICKETINFO)
			{
				int nGem = msg.reader().readInt();
				sbyte countPlayed = msg.reader().readByte();
				sbyte maxcount = msg.reader().readByte();
				sbyte numWin = msg.reader().readByte();
				Player.setRankTicketInfo(nGem, countPlayed, maxcount, numWin);
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Dispatches automatic effects: add, data download and removal.
	/// </summary>
	public void effectAuto(Message msg)
	{
		try
		{
			sbyte subcmd = msg.reader().readByte();
			if (subcmd == ReadMessenge.EFFAUTO_ADD)
			{
				this.addEffect(msg);
			}
			else if (subcmd == ReadMessenge.EFFAUTO_GETDATA)
			{
				this.getDataEffect(msg);
			}
			else if (subcmd == ReadMessenge.EFFAUTO_REMOVE)
			{
				this.removeEffect(msg);
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}
	/// <summary>
	/// Attaches an automatic effect to a found object, with the effect id, a skill effect id and a
	/// repeat count.
	/// </summary>
	public void addEffect(Message msg)
	{
		try
		{
			sbyte othercat = msg.reader().readByte();
			int idMove = msg.reader().readInt();
            MainObject mUp = MainObject.get_Object(idMove, othercat);
            if (mUp == null)
			{
				return;
			}
			short idEffAuto = msg.reader().readShort();
			int idEffSkill = msg.reader().readInt();
			sbyte nLan = msg.reader().readByte();
			mUp.addDataEff(idEffAuto, idEffSkill, nLan);
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// The id is an unsigned byte, so 200 stays 200 instead of -56. A length of 0 or less leaves
	/// data null; the data goes to the matching hashDataEff entry when one exists and is saved as
	/// "dataeffAuto" plus the id except on J2ME.
	/// </summary>
	public void getDataEffect(Message msg)
	{
		try
		{
			short idEff = (short)msg.reader().readUnsignedByte();
			short lenData = msg.reader().readShort();
			sbyte[] data = null;
			if ((int)lenData > 0)
			{
				data = new sbyte[(int)lenData];
				msg.reader().read(ref data);
			}
            EffectData effData = (EffectData)DataSkillEff.hashDataEff.get(string.Empty + idEff);
			if (effData != null)
			{
				effData.setdata(data);
			}
			if (!GameCanvas.isJ2ME())
			{
				GameMidlet.saveRMS("dataeffAuto" + idEff, data);
			}
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
			mSystem.printlnErr("err getDataEffect ");
		}
	}
	/// <summary>
	/// Removes an automatic effect by id from a found object.
	/// </summary>
	public void removeEffect(Message msg)
	{
		try
		{
			sbyte othercat = msg.reader().readByte();
			int idMove = msg.reader().readInt();
            MainObject mUp = MainObject.get_Object(idMove, othercat);
            if (mUp == null)
			{
				return;
			}
			short idEffAuto = msg.reader().readShort();
			mUp.removeDataEff(idEffAuto);
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace.ToString());
		}
	}

	/// <summary>
	/// Rebuilds Player.vecWeekInfo. Each week holds daily entries with time, name, content, NPC
	/// name, party type, count, max count, map and a full reward list. The map name is added only
	/// for an idMap inside arrMapName; both each entry's text and the week summary are wrapped to
	/// MainTab.wInfo - 4.
	/// </summary>
	private void createDailyInfo(Message msg)
	{
		sbyte nWeek = msg.reader().readByte();
		Player.vecWeekInfo = new mVector("Player.vecWeekInfo");
		for (int i = 0; i < (int)nWeek; i++)
		{
			sbyte nDaily = msg.reader().readByte();
			MainWeekInfo weekInfo = new MainWeekInfo((sbyte)i);
			for (int j = 0; j < (int)nDaily; j++)
			{
				MainDailyInfo daily = new MainDailyInfo((sbyte)j);
				daily.time = msg.reader().readUTF();
				daily.name = msg.reader().readUTF();
				daily.strContent = msg.reader().readUTF();
				daily.nameNPC = msg.reader().readUTF();
				daily.typeParty = msg.reader().readByte();
				daily.count = msg.reader().readByte();
				daily.maxCount = msg.reader().readByte();
				daily.idMap = msg.reader().readByte();
				daily.vecItem = this.readVecItem(msg, 0);
				string strNPC = daily.nameNPC.Equals(string.Empty) ? string.Empty : Lang.nhanquest + ": " + daily.nameNPC + " ";
				string strMap = (daily.idMap >= 0 && daily.idMap < LoadMap.arrMapName.Length) ? Lang.at + " " + LoadMap.arrMapName[(int)daily.idMap] + " " : string.Empty;
				string strInfo = daily.name + "\n" + daily.time + "\n" + strNPC + strMap + "\n" + daily.strContent;
				daily.namepaint = mFont.pixel_white.splitFontArray(daily.name, MainTab.wInfo - 4);
				daily.contentPaint = mFont.pixel_white.splitFontArray(strInfo, MainTab.wInfo - 4);
				weekInfo.vecDailyInfo.addElement(daily);
				weekInfo.strContent = weekInfo.strContent + daily.time + "\n" + daily.name + "\n" + strNPC + strMap + "\n\n\n";
			}
			weekInfo.contentPaint = mFont.pixel_white.splitFontArray(weekInfo.strContent, MainTab.wInfo - 4);
			Player.vecWeekInfo.addElement(weekInfo);
		}
	}

	/// <summary>
	/// Updates the count of one daily entry by its id.
	/// </summary>
	private void udpCountDailyInfo(Message msg)
	{
		sbyte idInfo = msg.reader().readByte();
		sbyte count = msg.reader().readByte();
		MainDailyInfo.UpdCount(idInfo, count);
	}

}
