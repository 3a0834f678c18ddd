/*
 * Builds and sends client requests for a networked game session and also reads one block of shared
 * game data. Most request methods follow one pattern: they start a payload with init(command) or
 * with message_SubCommand_Global or message_SubCommand_Map, write their fields in a fixed order,
 * and then call send(). The write order is the wire layout, so reordering two writes changes what
 * the receiver reads. One shared instance comes from gI(). Its isDownDataDone flags are cleared by
 * get_DATA, set for slot 14 by LoadDataMisc, and read by checkDoneData, which asks again for
 * missing data and sets the loading percentage.
 */
using System;
using UnityEngine;

public class GlobalService : Cmd_Message
{
	/// <summary>
	/// These codes go out as the first byte of a GET_DATA request. Values 0 to 14 also serve as
	/// indexes into isDownDataDone. The boss code 20 and the clock code 21 lie outside its 15
	/// slots, so get_DATA sends them without tracking them.
	/// </summary>
	public const sbyte DATA_TYPE_ITEM = 0;

	public const sbyte DATA_TYPE_POTION = 1;

	public const sbyte DATA_TYPE_NAME_ATTRIBUTE = 2;

	public const sbyte DATA_TYPE_SKILL = 3;

	public const sbyte DATA_TYPE_MONSTER = 4;

	public const sbyte DATA_TYPE_Chua_dung = 5;

	public const sbyte DATA_TYPE_QUEST_ITEM = 6;

	public const sbyte DATA_TYPE_CHAR_PART = 7;

	public const sbyte DATA_TYPE_TABLE_MAP = 8;

	public const sbyte DATA_TYPE_OBJ_QUEST = 9;

	public const sbyte DATA_TYPE_EFF = 10;

	public const sbyte DATA_TYPE_SKILL_DEFAULT = 11;

	public const sbyte DATA_TYPE_SKILL_PASSIVE = 12;

	public const sbyte DATA_TYPE_CHAR_IMAGE = 13;

	public const sbyte DATA_MISC = 14;

	public const sbyte DATA_TYPE_BOSS = 20;

	public const sbyte DATA_CLOCK_SERVER = 21;

	/// <summary>
	/// Starts at -1, unlike the short version fields below, which default to 0. Of these version
	/// fields, only VerMisc is read in this class, when LoadDataMisc saves it under the key
	/// "verdatamisc".
	/// </summary>
	public static sbyte VerSkill_idClass = -1;

	public static short VerQuestItem;

	public static short VerItem;

	public static short VerPotion;

	public static short VerAttribute;

	public static short VerSkill;

	public static short VerMon;

	public static short VerCharPart;

	public static short VerTableMap;

	public static short VerObjQuest;

	public static short VerEff;

	public static short VerSkill_Default;

	public static short VerSkill_Passive;

	public static short VerCharImage;

	public static short VerBoss;

	public static short VerMisc;

	public const string STRING_DATA_ITEM = "dataItem";

	public const string STRING_DATA_POTION = "dataPotion";

	public const string STRING_DATA_NAME_ATTRIBUTE = "dataNameAttribute";

	public const string STRING_DATA_SKILL = "dataSkill";

	public const string STRING_DATA_MONSTER = "dataMon";

	public const string STRING_DATA_QUEST_ITEM = "dataQuestItem";

	public const string STRING_DATA_CHAR_PART = "charPart";

	public const string STRING_DATA_TABLE_MAP = "tablemap";

	public const string STRING_DATA_OBJ_QUEST = "dataObjQuest";

	public const string STRING_DATA_EFF = "dataEff";

	public const string STRING_DATA_SKILL_DEFAULT = "dataSkill_default";

	public const string STRING_DATA_SKILL_PASSIVE = "dataSkill_passive";

	public const string STRING_DATA_CHAR_IMAGE = "datacharImage";

	public const string STRING_DATA_BOSS = "databoss";

	public const string STRING_DATA_MISC = "datamisc";

	public const string STRING_DATA_EFFAUTO = "dataeffAuto";

	/// <summary>
	/// Created lazily by gI() and reused on every later call, so all callers share one set of
	/// download flags.
	/// </summary>
	protected static GlobalService instance;

	/// <summary>
	/// Holds one flag per data type, 0 to 14. False means the data is not yet received, and
	/// get_DATA resets a slot to false whenever it asks again. checkDoneData turns the count of
	/// true slots into the loading percentage.
	/// </summary>
	public bool[] isDownDataDone = new bool[15];

	private mVector vecmove = new mVector();

	private static long timemove;

	private static long timemove_2;

	private int yLastSent;

	private int xLastSent;

	private int ii;

	public const sbyte COLLECT_START = 0;

	public const sbyte COLLECT_END = 1;

	public const sbyte CHEST_ADD = 0;

	public const sbyte CHEST_REMOVE = 1;

	/// <summary>
	/// Reads one stream in strict order: map names, world money values, map language ids, map boss
	/// ids, stone level-up prices, max-attribute pairs, split and repair prices, and item level-up
	/// prices. Each list is preceded by its own count. Because the reads are positional, a section
	/// that stops early leaves the stream part-way through, and every later section reads from that
	/// point.
	/// </summary>
	public static void LoadDataMisc(DataInputStream iss, bool isSave)
	{
		// With no stream, this only asks for type 14 again. Slot 14 is left as get_DATA sets it,
		// and no data is parsed.
		if (iss == null)
		{
			gI().get_DATA(14);
			return;
		}
		try
		{
			// The first four counts are read as shorts. A count of 0 yields an empty array and
			// skips the loop.
			short num = iss.readShort();
			LoadMap.arrMapName = new string[num];
			for (int i = 0; i < num; i++)
			{
				LoadMap.arrMapName[i] = iss.readUTF();
			}
			short num2 = iss.readShort();
			WorldMap.arrMoney = new int[num2];
			for (int j = 0; j < num2; j++)
			{
				WorldMap.arrMoney[j] = iss.readInt();
			}
			short num3 = iss.readShort();
			LoadMap.arrMapLang = new short[num3];
			for (int k = 0; k < num3; k++)
			{
				LoadMap.arrMapLang[k] = iss.readShort();
			}
			short num5 = iss.readShort();
			LoadMap.arrMapBoss = new short[num5];
			for (int l = 0; l < num5; l++)
			{
				LoadMap.arrMapBoss[l] = iss.readShort();
			}
			// This count is a signed byte. Each price is stored as text, so a read of 1500 becomes
			// the string "1500". A negative count makes the array allocation throw, and the outer
			// catch handles that before slot 14 is marked done.
			sbyte b = iss.readByte();
			Tab_lvupStone.arrMoney_LvUpStone = new string[b];
			for (int m = 0; m < b; m++)
			{
				Tab_lvupStone.arrMoney_LvUpStone[m] = string.Empty + iss.readInt();
			}
			// A failure in this section is logged and swallowed, so parsing goes on to the price
			// section. Slot 14 can still be marked done even though mMaxAtt is partly filled.
			try
			{
				sbyte b4 = iss.readByte();
				Tab_MyInfo.mMaxAtt = mSystem.new_M_Int(b4, 2);
				for (int n = 0; n < b4; n++)
				{
					// Each row keeps a byte in column 0 and a short in column 1, read in that
					// order for each of the b4 rows.
					Tab_MyInfo.mMaxAtt[n][0] = iss.readByte();
					Tab_MyInfo.mMaxAtt[n][1] = iss.readShort();
				}
			}
			catch (Exception)
			{
				Debug.LogError(" err sizeMax");
			}
			// This section is guarded separately. If it fails, the split and repair prices read so
			// far are kept and the load still counts as done.
			try
			{
				Tab_splitStone.priceSplit = iss.readByte();
				Tab_RepairItem.priceRepair = iss.readByte();
				sbyte b2 = iss.readByte();
				Tab_lvupItem.arrMoney_LvUpItem = new string[b2];
				for (int num4 = 0; num4 < b2; num4++)
				{
					Tab_lvupItem.arrMoney_LvUpItem[num4] = string.Empty + iss.readInt();
				}
			}
			catch (Exception)
			{
				Debug.LogError(" err size_monney_upgrade_item");
			}
			// Only reached when the outer try got this far, so a failure in the first five
			// sections leaves slot 14 false. checkDoneData then asks for it again.
			gI().isDownDataDone[14] = true;
			// The version is stored only when the caller asks. A load with isSave false still
			// marks the data as received.
			if (isSave)
			{
				SaveRms.saveVer(VerMisc, "verdatamisc");
			}
		}
		catch (Exception ex)
		{
			// Only the stack trace is logged. No flag changes here, so the retry in checkDoneData
			// covers this case.
			mSystem.printlnErr("err LoadDataMisc:");
			mSystem.printlnErr(ex.StackTrace);
		}
	}

	/// <summary>
	/// Returns the single shared instance and creates it on first use. Both static and instance
	/// members reach the shared flags through this method.
	/// </summary>
	public static GlobalService gI()
	{
		if (instance == null)
		{
			instance = new GlobalService();
		}
		return instance;
	}

	/// <summary>
	/// Called repeatedly while data is loading. It asks again for any type still missing and
	/// updates LoadingScreen.curpercent from the flags.
	/// </summary>
	public void checkDoneData()
	{
		// The retry runs only on ticks that are multiples of 1000, so each missing type is asked
		// for at most once per 1000 ticks. get_DATA also resets the slot to false.
		if (GameCanvas.gameTick % 1000 == 0)
		{
			for (sbyte b = 0; b < isDownDataDone.Length; b = (sbyte)(b + 1))
			{
				if (!isDownDataDone[b])
				{
					gI().get_DATA(b);
				}
			}
		}
		// Counts the slots that are still pending. This count runs on every call, not only on
		// retry ticks.
		int num = 0;
		for (sbyte b2 = 0; b2 < isDownDataDone.Length; b2 = (sbyte)(b2 + 1))
		{
			if (!isDownDataDone[b2])
			{
				num++;
			}
		}
		if (num == 0)
		{
			LoadingScreen.curpercent = 100;
		}
		else
		{
			// Uses integer division. With 15 slots and 4 pending, (15 - 4) * 100 / 15 = 73. The
			// separate num == 0 branch gives exactly 100.
			LoadingScreen.curpercent = (isDownDataDone.Length - num) * 100 / gI().isDownDataDone.Length;
		}
	}

	/// <summary>
	/// Writes the zoom level and device as bytes, then the RAM as an int, then the model, id string
	/// and version as strings, in that order.
	/// </summary>
	public void device_info()
	{
		init(DEVICE_INFO);
		try
		{
			m.writer().writeByte(mGraphics.zoomLevel);
			m.writer().writeByte(GameCanvas.device);
			m.writer().writeInt(GameCanvas.ram);
			m.writer().writeUTF(GameCanvas.model);
			m.writer().writeUTF(GameCanvas.imei);
			m.writer().writeUTF(GameMidlet.version);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd DEVICE_INFO -116:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Type 0 uses command -122 and any other type uses command 0. The body is the same in both
	/// cases: the user, then the password.
	/// </summary>
	public void login(sbyte type, string user, string pass)
	{
		if (type == 0)
		{
			init(-122);
		}
		else
		{
			init(0);
		}
		try
		{
			m.writer().writeUTF(user);
			m.writer().writeUTF(pass);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd Login:cmd " + type + "  :" + ex.ToString());
		}
		send();
	}

	public void register(string user, string pass)
	{
		init(REGISTER);
		try
		{
			m.writer().writeUTF(user);
			m.writer().writeUTF(pass);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd REGISTER 6:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// A leading byte of 0 marks this as the create step, followed by the name and the class.
	/// createChar_done reuses the same command with only a leading byte of 1.
	/// </summary>
	public void createChar(string nameChar, sbyte classChar)
	{
		init(CREATE_CHAR);
		try
		{
			m.writer().writeByte(0);
			m.writer().writeUTF(nameChar);
			m.writer().writeByte(classChar);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd CREATE_CHAR -126:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// The body is just the single byte 1, with no name or class, on the same command that
	/// createChar uses.
	/// </summary>
	public void createChar_done()
	{
		init(CREATE_CHAR);
		try
		{
			m.writer().writeByte(1);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd CREATE_CHAR -126:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// The map id is written as a short and the zone as a byte.
	/// </summary>
	public void changeMap(short idMap, sbyte zone)
	{
		try
		{
			m = message_SubCommand_Global(GLOBAL_JOIN_MAP);
			m.writer().writeShort(idMap);
			m.writer().writeByte(zone);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_JOIN_MAP 12:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Position and move type are written as two shorts and a byte. xLastSent and yLastSent change
	/// only if all three writes succeed.
	/// </summary>
	public void player_move(short x, short y, sbyte typemove)
	{
		try
		{
			m = message_SubCommand_Map(OBJ_MOVE);
			m.writer().writeShort(x);
			m.writer().writeShort(y);
			m.writer().writeByte(typemove);
			// Keeps the last position sent.
			// timemove_2 records when the move was sent.
			yLastSent = y;
			xLastSent = x;
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd OBJ_MOVE 3:" + ex.ToString());
		}
		// This sits outside the try, so the timestamp updates even when a write threw.
		timemove_2 = GameCanvas.timeNow;
		send();
	}

	public void sendChangeMap()
	{
		try
		{
			m = message_SubCommand_Map(ACCEP_CHANGE_MAP);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd ACCEP_CHANGE_MAP 5:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Both overloads use command -119 with the type byte first. This one follows it with a short
	/// id, and the other with a path string.
	/// </summary>
	public void load_image(sbyte type, short id)
	{
		init(-119);
		try
		{
			m.writer().writeByte(type);
			m.writer().writeShort(id);
		}
		catch (Exception)
		{
		}
		mSystem.println("---send loadimg:" + type + "  :  " + id);
		send();
	}

	public void load_image(sbyte type, string path)
	{
		init(-119);
		try
		{
			m.writer().writeByte(type);
			m.writer().writeUTF(path);
		}
		catch (Exception)
		{
		}
		mSystem.println(type + "---send loadimg:" + path);
		send();
	}

	public void load_image_data_auto_eff(short id)
	{
	}

	/// <summary>
	/// Writes the type byte, then the id as a short.
	/// </summary>
	public void request_MonsterData(sbyte type, short id)
	{
		init(LOAD_MONSTER_DATA);
		try
		{
			m.writer().writeByte(type);
			m.writer().writeShort(id);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd LOAD_MONSTER_DATA  -121:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// The body is the skill id as a short, then a target count byte, then one pair per target: a
	/// byte object type and an int id. With two targets, that is 2 + 1 + 2 × 5 = 13 bytes.
	/// </summary>
	public void player_attack(short idSkill, mVector VecBeFire)
	{
		sbyte b = 0;
		try
		{
			// The count is cast to a signed byte. With 130 targets it becomes -126, the loop
			// writes no pairs, and the count byte is negative.
			b = (sbyte)VecBeFire.size();
			mSystem.println(">>atk:" + b + "  " + idSkill);
			m = message_SubCommand_Map(6);
			m.writer().writeShort(idSkill);
			m.writer().writeByte(b);
			for (int i = 0; i < b; i++)
			{
				// Every element must be an Object_Effect_Skill. Any other element makes the cast
				// throw, and the catch logs it before send() runs.
				Object_Effect_Skill object_Effect_Skill = (Object_Effect_Skill)VecBeFire.elementAt(i);
				m.writer().writeByte(object_Effect_Skill.typeObj);
				m.writer().writeInt(object_Effect_Skill.id);
			}
			mSystem.println(">>atk idSkill:" + idSkill);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd PLAYER_ATTACK:" + ex.ToString());
		}
		send();
	}

	public void respawn_Player(sbyte type)
	{
		try
		{
			// Writes only the respawn type byte.
			m = message_SubCommand_Map(NOTIFY_RESPAWN);
			m.writer().writeByte(type);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd NOTIFY_RESPAWN:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Inventory type 1 goes to sub-command 29, and any other value goes to
	/// GLOBAL_PLAYER_INVENTORY. The body is action byte 2, then the converted item type, then the
	/// slot id.
	/// </summary>
	public void remove_Item(sbyte typeinven, sbyte typeItem, short id)
	{
		try
		{
			if (typeinven == 1)
			{
				m = message_SubCommand_Global(29);
			}
			else
			{
				m = message_SubCommand_Global(GLOBAL_PLAYER_INVENTORY);
			}
			m.writer().writeByte(2);
			// The client item type is converted through MainItem.setServerType before writing. The
			// same conversion appears in sellItem, useItem, chest_action and the chat-sell
			// methods.
			sbyte b = MainItem.setServerType(typeItem);
			m.writer().writeByte(b);
			m.writer().writeShort(id);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_PLAYER_INVENTORY 2 remove_Item:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Writes the inventory type, then 0, then a fixed 2 where sellItem writes the converted item
	/// type, then the id. The 0 in the second byte sets this apart from sellItem, which writes 1
	/// there.
	/// </summary>
	public void request_sellItem(sbyte typeinven, short id)
	{
		try
		{
			m = message_SubCommand_Global(GLOBAL_SELL_ITEM);
			m.writer().writeByte(typeinven);
			m.writer().writeByte(0);
			m.writer().writeByte(2);
			m.writer().writeShort(id);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_SELL_ITEM 4 request_sellItem:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Same layout as request_sellItem, but with a fixed 1 in the type position and a trailing int
	/// quantity.
	/// </summary>
	public void request_sellPotion(sbyte typeinven, short id, int num)
	{
		try
		{
			m = message_SubCommand_Global(GLOBAL_SELL_ITEM);
			m.writer().writeByte(typeinven);
			m.writer().writeByte(0);
			m.writer().writeByte(1);
			m.writer().writeShort(id);
			m.writer().writeInt(num);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_SELL_ITEM 4 request_sellPotion:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// The second byte is 1 here, against 0 in the two request_sell methods. The type is converted,
	/// and the quantity is always appended.
	/// </summary>
	public void sellItem(sbyte typeinven, sbyte typeItem, short id, int num)
	{
		try
		{
			m = message_SubCommand_Global(GLOBAL_SELL_ITEM);
			m.writer().writeByte(typeinven);
			m.writer().writeByte(1);
			sbyte b = MainItem.setServerType(typeItem);
			m.writer().writeByte(b);
			m.writer().writeShort(id);
			m.writer().writeInt(num);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_SELL_ITEM 4 sellItem:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Uses the same inventory routing as remove_Item. The body is action 3, sub-action 0, the
	/// converted item type, then the slot id.
	/// </summary>
	public void useItem(sbyte typeinven, sbyte typeItem, short id)
	{
		try
		{
			if (typeinven == 1)
			{
				m = message_SubCommand_Global(29);
			}
			else
			{
				m = message_SubCommand_Global(GLOBAL_PLAYER_INVENTORY);
			}
			m.writer().writeByte(3);
			m.writer().writeByte(0);
			sbyte b = MainItem.setServerType(typeItem);
			m.writer().writeByte(b);
			m.writer().writeShort(id);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_PLAYER_INVENTORY 2 useItem:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Same layout as useItem, but writes the literal 1 in the type position without passing it
	/// through setServerType.
	/// </summary>
	public void usePotion(sbyte typeinven, short id)
	{
		try
		{
			if (typeinven == 1)
			{
				m = message_SubCommand_Global(29);
			}
			else
			{
				m = message_SubCommand_Global(GLOBAL_PLAYER_INVENTORY);
			}
			m.writer().writeByte(3);
			m.writer().writeByte(0);
			m.writer().writeByte(1);
			m.writer().writeShort(id);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_PLAYER_INVENTORY 2 usePotion:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Always uses GLOBAL_PLAYER_INVENTORY, whatever the inventory type. The body is action 3,
	/// sub-action 1, then the slot as a byte.
	/// </summary>
	public void unEquipItem(sbyte id)
	{
		try
		{
			m = message_SubCommand_Global(GLOBAL_PLAYER_INVENTORY);
			m.writer().writeByte(3);
			m.writer().writeByte(1);
			m.writer().writeByte(id);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_PLAYER_INVENTORY 2 unEquipItem:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// The same three-byte layout as unEquipItem, but with sub-action 2.
	/// </summary>
	public void unEquipFashion(sbyte id)
	{
		try
		{
			m = message_SubCommand_Global(GLOBAL_PLAYER_INVENTORY);
			m.writer().writeByte(3);
			m.writer().writeByte(2);
			m.writer().writeByte(id);
			mSystem.println("-----------thao fas:" + id);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_PLAYER_INVENTORY 2 unEquipFashion:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Sub-command 21 carries the template id as a short and the instance id as an int.
	/// </summary>
	public void giaotiepNPC(short idTemplateNPC, int idNPC)
	{
		try
		{
			m = message_SubCommand_Global(21);
			m.writer().writeShort(idTemplateNPC);
			m.writer().writeInt(idNPC);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd giaotiepNPC 21:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Writes typeserver first even though it is the last parameter, then the dialog id as a short,
	/// then the option index byte.
	/// </summary>
	public void dialogNPC(short dialogID, sbyte index, sbyte typeserver)
	{
		try
		{
			m = message_SubCommand_Global(20);
			m.writer().writeByte(typeserver);
			m.writer().writeShort(dialogID);
			m.writer().writeByte(index);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd giaotiepNPC 20:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// The text first goes through PaintInfoGameScreen.cheatUI. When that returns true, no chat
	/// payload is built here.
	/// </summary>
	public void player_chat(string text, sbyte type, string nameObj, int idObj)
	{
		try
		{
			if (!PaintInfoGameScreen.cheatUI(text))
			{
				m = message_SubCommand_Map(PLAYER_CHAT);
				m.writer().writeUTF(text);
				m.writer().writeByte(type);
				mSystem.println("--chat:" + type + ":" + text);
				// For type 3, only the recipient name is appended to the payload, not idObj. idObj
				// is used locally to file the outgoing line into the local inbox.
				if (type == 3)
				{
					m.writer().writeUTF(nameObj);
					int id_chat = idObj;
					string la_chat = nameObj;
					// The inbox entry records the local player's own id and name as the sender,
					// because this is the line being sent.
					int ma_loai_obj = GameScreen.player.ID;
					string name_obj = GameScreen.player.name;
					string chat = text;
					sbyte level_clan = Player.levelMe_InClan;
					// The stored time is the local clock minus GameCanvas.clockServer.
					long timetik = GameCanvas.timeNow - GameCanvas.clockServer;
					InfoMemList infoMemList = Player.getMemChatInbox(id_chat);
					// Reuses the existing inbox for this id when there is one. The flag makes sure
					// a newly created inbox is added to Player.vecChatInbox only once, after its
					// first line is set.
					bool flag = false;
					if (infoMemList == null)
					{
						infoMemList = new InfoMemList(id_chat);
						flag = true;
					}
					infoMemList.name = la_chat;
					infoMemList.vecChat = ChatDetail.setChatInbox(0, ma_loai_obj, name_obj, chat, level_clan, timetik, global::MainTab.wPaintInTab, infoMemList.vecChat);
					if (flag)
					{
						Player.vecChatInbox.addElement(infoMemList);
					}
					// Refreshes the inbox tab only when it exists, so sending a private line with
					// the tab closed just updates the data.
					if (GameCanvas.tab_ChatInbox != null)
					{
						GameCanvas.tab_ChatInbox.setList(3);
					}
				}
			}
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd PLAYER_CHAT 7:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// The three shop methods share GLOBAL_OPEN_SHOP with a shop short and an item short. They
	/// differ only in the trailing field: none here, a money-type byte in buyItemCloak, and an int
	/// quantity in buyPotion.
	/// </summary>
	public void buyItem(short idShop, short id_item)
	{
		try
		{
			m = message_SubCommand_Global(GLOBAL_OPEN_SHOP);
			m.writer().writeShort(idShop);
			m.writer().writeShort(id_item);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_OPEN_SHOP 5:" + ex.ToString());
		}
		send();
	}

	public void buyItemCloak(short idShop, short id_item, sbyte typemoney)
	{
		try
		{
			m = message_SubCommand_Global(GLOBAL_OPEN_SHOP);
			m.writer().writeShort(idShop);
			m.writer().writeShort(id_item);
			m.writer().writeByte(typemoney);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_OPEN_SHOP 5:" + ex.ToString());
		}
		send();
	}

	public void buyPotion(short idShop, short id_item, int num)
	{
		try
		{
			m = message_SubCommand_Global(GLOBAL_OPEN_SHOP);
			m.writer().writeShort(idShop);
			m.writer().writeShort(id_item);
			m.writer().writeInt(num);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_OPEN_SHOP 5:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Sends the command with no body.
	/// </summary>
	public void request_version_data()
	{
		init(CHECK_VERSION_GAME_DATA);
		try
		{
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd CHECK_VERSION_GAME_DATA -10:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Asks for one data set by type and marks its slot pending. The matching loader, such as
	/// LoadDataMisc for 14, sets the slot back to true.
	/// </summary>
	public void get_DATA(sbyte type)
	{
		// On anything but PC, types 0 and 1 are marked received without any request. They never
		// hold back the loading percentage there.
		if (!GameCanvas.isPc() && (type == 1 || type == 0))
		{
			gI().isDownDataDone[type] = true;
			return;
		}
		init(GET_DATA);
		try
		{
			m.writer().writeByte(type);
			// The bounds check lets types such as 20 or 21 be requested without indexing past the
			// 15 slots.
			if (type < gI().isDownDataDone.Length)
			{
				gI().isDownDataDone[type] = false;
			}
		}
		catch (Exception ex)
		{
			mSystem.printlnErr(string.Concat(type, "Err send cmd GET_DATA -11:", ex.ToString()));
		}
		send();
	}

	/// <summary>
	/// Uses -11 with a first byte of 3, matching DATA_TYPE_SKILL. It does not touch isDownDataDone.
	/// </summary>
	public void get_DATA_Skill(sbyte idClass)
	{
		init(-11);
		try
		{
			m.writer().writeByte(3);
			// Class ids of 1 or less are sent as 1. So 0 and 1 both send 1, while 3 sends 3.
			if (idClass <= 1)
			{
				m.writer().writeByte(1);
			}
			else
			{
				m.writer().writeByte(idClass);
			}
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd get_DATA_Skill -11:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// The first byte, 20, matches DATA_TYPE_BOSS. It is followed by the category as a short. It
	/// does not touch the download flags.
	/// </summary>
	public void get_DATA_BOSS(short idCat)
	{
		init(-11);
		try
		{
			m.writer().writeByte(20);
			m.writer().writeShort(idCat);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd get_DATA_BOSS -11:" + ex.ToString());
		}
		send();
	}

	public void pick_item_drop(short id_item)
	{
		try
		{
			// A leading action byte of 0 comes before the dropped item's id.
			m = message_SubCommand_Map(DROP_ITEM);
			m.writer().writeByte(0);
			m.writer().writeShort(id_item);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd DROP_ITEM 12:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Writes the update type byte, then the skill id as a short.
	/// </summary>
	public void learn_skill(sbyte typeUpdate, short idSkill)
	{
		try
		{
			m = message_SubCommand_Global(GLOBAL_UPGRADE_SKILL);
			m.writer().writeByte(typeUpdate);
			m.writer().writeShort(idSkill);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_UPGRADE_SKILL 8:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Writes the action byte, then the quest id as a short.
	/// </summary>
	public void quest(sbyte action, short id)
	{
		try
		{
			m = message_SubCommand_Global(GLOBAL_QUEST);
			m.writer().writeByte(action);
			m.writer().writeShort(id);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_QUEST 17:" + ex.ToString());
		}
		send();
	}

	public void changeTypePk(sbyte typePk)
	{
		try
		{
			// A leading 0 comes before the new mode byte.
			m = message_SubCommand_Map(PLAYER_FLAG);
			m.writer().writeByte(0);
			m.writer().writeByte(typePk);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd PLAYER_FLAG 25:" + ex.ToString());
		}
		send();
	}

	public void selectChar(int id)
	{
		// Sends the chosen character id as an int.
		init(CHAR_LIST);
		try
		{
			m.writer().writeInt(id);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd CHAR_LIST -12:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// The three pvp methods share sub-command 25 with a leading 0. Action 0 is followed by the
	/// player int and a money short. Actions 1 and 2 are followed by the pvp id as a short.
	/// </summary>
	public void request_pvp(int idPlayer, short money)
	{
		try
		{
			m = message_SubCommand_Global(25);
			m.writer().writeByte(0);
			m.writer().writeByte(0);
			m.writer().writeInt(idPlayer);
			m.writer().writeShort(money);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd request_pvp 25:" + ex.ToString());
		}
		send();
	}

	public void accept_pvp(short id_pvp)
	{
		try
		{
			m = message_SubCommand_Global(25);
			m.writer().writeByte(0);
			m.writer().writeByte(1);
			m.writer().writeShort(id_pvp);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd accept_pvp 25:" + ex.ToString());
		}
		send();
	}

	public void cancel_pvp(short id_pvp)
	{
		try
		{
			m = message_SubCommand_Global(25);
			m.writer().writeByte(0);
			m.writer().writeByte(2);
			m.writer().writeShort(id_pvp);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd cancel_pvp 25:" + ex.ToString());
		}
		send();
	}

	public void dichuyen_xaphu(short idMap, sbyte indexServer)
	{
		try
		{
			// Writes the map short, then the server index byte.
			m = message_SubCommand_Global(GLOBAL_LIST_MAP);
			m.writer().writeShort(idMap);
			m.writer().writeByte(indexServer);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_LIST_MAP 13:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Writes the id as a short, then the number of strings as one byte, then each string in array
	/// order.
	/// </summary>
	public void inputServer(short id, string[] str)
	{
		init(-117);
		try
		{
			m.writer().writeShort(id);
			m.writer().writeByte(str.Length);
			for (int i = 0; i < str.Length; i++)
			{
				m.writer().writeUTF(str[i]);
			}
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd INPUT_DIALOG -117:" + ex.ToString());
		}
		send();
	}

	public void pick_objQuest(int type, int id)
	{
		try
		{
			// The type is written as a byte even though the parameter is an int, followed by the
			// object id as an int.
			m = message_SubCommand_Map(PLAYER_PICK_OBJ);
			m.writer().writeByte(type);
			m.writer().writeInt(id);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd PLAYER_PICK_OBJ 28:" + ex.ToString());
		}
		send();
	}

	public void request_infoDie()
	{
		try
		{
			// Map sub-command 30 with no body.
			m = message_SubCommand_Map(30);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd request_infoDie 28:" + ex.ToString());
		}
		send();
	}

	public void Choice_Dialog_server(short id, sbyte value)
	{
		// Writes the dialog id as a short and the chosen value as a byte.
		init(-9);
		try
		{
			m.writer().writeShort(id);
			m.writer().writeByte(value);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd Choice_Dialog_server -9:" + ex.ToString());
		}
		send();
	}

	public void send_Captcha(sbyte index)
	{
		try
		{
			// Sub-command 14 carries only the chosen index byte.
			m = message_SubCommand_Global(14);
			m.writer().writeByte(index);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd send_Captcha -8:" + ex.ToString());
		}
		send();
	}

	public void testGetqua()
	{
		try
		{
			// Global sub-command 7 with no body.
			m = message_SubCommand_Global(7);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd testGetqua 7:" + ex.ToString());
		}
		send();
	}

	public void activeOverpower()
	{
		try
		{
			// Global sub-command 30 with no body. It differs from request_infoDie, which uses map
			// sub-command 30.
			m = message_SubCommand_Global(30);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd activeOverpower 30:" + ex.ToString());
		}
		send();
	}

	public void enchantStone(short idGem, short idItem)
	{
		try
		{
			// Writes the gem id, then the target item id, both as shorts.
			m = message_SubCommand_Global(GLOBAL_ENCHANT_STONE);
			m.writer().writeShort(idGem);
			m.writer().writeShort(idItem);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_ENCHANT_STONE:" + ex.ToString());
		}
		send();
	}

	public void request_info(int idPlayer)
	{
		try
		{
			// Sub-command 33 with the player id as an int.
			m = message_SubCommand_Global(33);
			m.writer().writeInt(idPlayer);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd request_info 33:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// All chat-sell methods use sub-command 34 with an action byte. 1 is buy, 2 is open shop, 3 is
	/// remove, 4 is start, 5 is end, 6 is get money, 7 is add item, 8 is check money, and 9 is add
	/// potion.
	/// </summary>
	public void chatsell_removeItem(sbyte typeObject, short idSlot)
	{
		try
		{
			m = message_SubCommand_Global(34);
			m.writer().writeByte(3);
			sbyte b = MainItem.setServerType(typeObject);
			m.writer().writeByte(b);
			m.writer().writeShort(idSlot);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd chatsell_removeItem 34:" + ex.ToString());
		}
		send();
	}

	public void chatsell_startsell(string chatauto)
	{
		try
		{
			m = message_SubCommand_Global(34);
			m.writer().writeByte(4);
			m.writer().writeUTF(chatauto);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd chatsell_startsell 34:" + ex.ToString());
		}
		send();
	}

	public void chatsell_endsell()
	{
		try
		{
			m = message_SubCommand_Global(34);
			m.writer().writeByte(5);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd chatsell_endsell 34:" + ex.ToString());
		}
		send();
	}

	public void chatsell_getMoney()
	{
		try
		{
			m = message_SubCommand_Global(34);
			m.writer().writeByte(6);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd chatsell_getMoney 34:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Writes the seller id as an int, then the converted item type, then the item id as a short.
	/// </summary>
	public void chatsell_buyitem(int idPlayer, sbyte typeItem, short id_item)
	{
		try
		{
			m = message_SubCommand_Global(34);
			m.writer().writeByte(1);
			m.writer().writeInt(idPlayer);
			sbyte b = MainItem.setServerType(typeItem);
			m.writer().writeByte(b);
			m.writer().writeShort(id_item);
			mSystem.println("---send chatsell_buyitem:" + idPlayer + " :  " + b + ": " + id_item);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd chatsell_buyitem 34:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Writes the item id as a short, then the price as an int.
	/// </summary>
	public void chatsell_additem(short id_item, int coin)
	{
		try
		{
			m = message_SubCommand_Global(34);
			m.writer().writeByte(7);
			m.writer().writeShort(id_item);
			m.writer().writeInt(coin);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd chatsell_additem 34:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Like chatsell_additem, but with a quantity short between the id and the price.
	/// </summary>
	public void chatsell_addpotion(short id_item, short num, int coin)
	{
		try
		{
			m = message_SubCommand_Global(34);
			m.writer().writeByte(9);
			m.writer().writeShort(id_item);
			m.writer().writeShort(num);
			m.writer().writeInt(coin);
			mSystem.println("---send coin:" + id_item + ": " + num + ": " + coin);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd chatsell_additem 34:" + ex.ToString());
		}
		send();
	}

	public void chatsell_openshop(int idPlayer)
	{
		try
		{
			// Writes the id of the player whose shop is opened, as an int.
			m = message_SubCommand_Global(34);
			m.writer().writeByte(2);
			m.writer().writeInt(idPlayer);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd CHATSELL_OPENSHOP 34:" + ex.ToString());
		}
		send();
	}

	public void chatsell_checkmoney()
	{
		try
		{
			m = message_SubCommand_Global(34);
			m.writer().writeByte(8);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd chatsell_checkmoney 34:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// The player id is left out when type is 2, and the server command is left out when serverCmd
	/// is -1. For example, type 2 with serverCmd -1 sends only two bytes.
	/// </summary>
	public void list_player_dialog(sbyte type, int idCmd, int idPlayer, sbyte serverCmd)
	{
		try
		{
			m = message_SubCommand_Global(32);
			m.writer().writeByte(type);
			m.writer().writeByte(idCmd);
			if (type != 2)
			{
				m.writer().writeInt(idPlayer);
			}
			if (serverCmd != -1)
			{
				m.writer().writeByte(serverCmd);
			}
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd list_player_dialog 32:" + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Sub-command 28 starts with the type byte. The rest depends on type. 17 and 21 add a string.
	/// 22 adds a rank byte and an int when the rank is 0 or 2. 14 adds an int then a byte. 26 and 0
	/// add an int. 1 and 2 add a byte then an int. Any other type sends only the type byte.
	/// </summary>
	public void Clan_CMD(sbyte type, string strChat, int index, sbyte chucvu)
	{
		try
		{
			m = message_SubCommand_Global(28);
			m.writer().writeByte(type);
			if (type == 17 || type == 21)
			{
				m.writer().writeUTF(strChat);
			}
			if (type == 22)
			{
				m.writer().writeByte(chucvu);
				if (chucvu == 0)
				{
					m.writer().writeInt(index);
				}
				if (chucvu == 2)
				{
					m.writer().writeInt(index);
				}
			}
			if (type == 14)
			{
				// Type 14 writes the index before the rank, the reverse of types 1 and 2 below.
				m.writer().writeInt(index);
				m.writer().writeByte(chucvu);
			}
			if (type == 26 || type == 0)
			{
				m.writer().writeInt(index);
			}
			if (type == 1 || type == 2)
			{
				m.writer().writeByte(chucvu);
				m.writer().writeInt(index);
			}
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd Clan_CMD 28:" + ex.ToString());
		}
		send();
	}

	public void char_info(sbyte typeObj, int id)
	{
		try
		{
			// Writes the object type byte, then the id as an int.
			m = message_SubCommand_Map(OTHER_PLAYER_INFO);
			m.writer().writeByte(typeObj);
			m.writer().writeInt(id);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd OTHER_PLAYER_INFO 2:" + ex.ToString());
		}
		send();
	}

	public void monster_info(int id)
	{
		try
		{
			m = message_SubCommand_Map(MONSTER_INFO);
			// The id is cast to a short. Values above 32767 wrap, so 40000 is sent as -25536.
			m.writer().writeShort((short)id);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd MONSTER_INFO 34:" + ex.ToString());
		}
		send();
	}

	public void menuServer(sbyte idMenu, sbyte idcmd)
	{
		try
		{
			// Two bytes on GLOBAL_LIST_PLAYER_DIALOG: the menu id, then the command id.
			m = message_SubCommand_Global(GLOBAL_LIST_PLAYER_DIALOG);
			m.writer().writeByte(idMenu);
			m.writer().writeByte(idcmd);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_LIST_PLAYER_DIALOG 32:" + ex.ToString());
		}
		send();
	}

	public void chest_action(sbyte typeAction, sbyte typeItem, short id)
	{
		try
		{
			// Writes the action byte, the converted item type, then the item id as a short.
			m = message_SubCommand_Global(GLOBAL_PLAYER_CHEST);
			m.writer().writeByte(typeAction);
			sbyte b = MainItem.setServerType(typeItem);
			m.writer().writeByte(b);
			m.writer().writeShort(id);
			mSystem.println("---chest:" + typeAction + ":" + b + ":" + id);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_PLAYER_CHEST 36  TYPE:" + typeAction + " :" + ex.ToString());
		}
		send();
	}

	public void GetTemplate(sbyte type, short idTemplate)
	{
		// Writes the template type byte, then the template id as a short.
		init(CMD_GET_TEMPLATE);
		try
		{
			m.writer().writeByte(type);
			m.writer().writeShort(idTemplate);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd CMD_GET_TEMPLATE 7  " + ex.ToString());
		}
		send();
	}

	public void notify_mess(sbyte type, short id, sbyte cmd)
	{
		// Writes a type byte, an id short, and a command byte, in that order.
		init(NOTIFY_MESSAGE);
		try
		{
			m.writer().writeByte(type);
			m.writer().writeShort(id);
			m.writer().writeByte(cmd);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd NOTIFY_MESSAGE -120  " + ex.ToString());
		}
		send();
	}

	public void luckyJar(sbyte type, sbyte index)
	{
		try
		{
			m = message_SubCommand_Map(35);
			// Any index of 5 or more turns the request into a cancel. A cancel carries no index
			// byte, so index 5 sends only the cancel type.
			if (index >= 5)
			{
				type = ReadMessenge.LUCKYJAR_CANCEL;
			}
			m.writer().writeByte(type);
			if (type != ReadMessenge.LUCKYJAR_CANCEL)
			{
				m.writer().writeByte(index);
			}
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd CMD_LUCKYJAR 35  " + ex.ToString());
		}
		send();
	}

	public void kiemduyet(string name, string namsinh, string cmnd, string ngaycap, string noicap, string diachi, string sdt)
	{
		// Writes the seven strings in parameter order.
		init(KIEM_DUYET);
		try
		{
			m.writer().writeUTF(name);
			m.writer().writeUTF(namsinh);
			m.writer().writeUTF(cmnd);
			m.writer().writeUTF(ngaycap);
			m.writer().writeUTF(noicap);
			m.writer().writeUTF(diachi);
			m.writer().writeUTF(sdt);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd KIEM_DUYET -118  " + ex.ToString());
		}
		send();
	}

	public void bentau(sbyte type)
	{
		try
		{
			// Map sub-command 36 carries only the type byte.
			m = message_SubCommand_Map(36);
			m.writer().writeByte(type);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd bentau 36  " + ex.ToString());
		}
		send();
	}

	public void listFriend(sbyte typeAction, int id)
	{
		try
		{
			m = message_SubCommand_Global(GLOBAL_LIST_FRIEND);
			m.writer().writeByte(typeAction);
			// Only actions 23 and 24 carry the id. All other actions send just the action byte.
			if (typeAction == 23 || typeAction == 24)
			{
				m.writer().writeInt(id);
			}
			mSystem.println(">>listFriend:" + typeAction + ": " + id);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_LIST_FRIEND 37  TYPE:" + typeAction + " :" + id + "  " + ex.ToString());
		}
		send();
	}

	public void mount_remove()
	{
		try
		{
			// A single byte of 1.
			m = message_SubCommand_Map(MOUNT);
			m.writer().writeByte(1);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd MOUNT 37  " + ex.ToString());
		}
		send();
	}

	public void saothan()
	{
		try
		{
			// Sends the sub-command with no body.
			m = message_SubCommand_Global(GLOBAL_SAOTHAN);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_SAOTHAN 41  " + ex.ToString());
		}
		send();
	}

	public void chatSystem_NhanThuong(short idChat)
	{
		try
		{
			// The type byte comes from ChatDetail.TYPE_CHAT_SYSTEM_NHANQUA, followed by the chat
			// id as a short.
			m = message_SubCommand_Global(GLOBAL_CHAT_SYSTEM);
			m.writer().writeByte(ChatDetail.TYPE_CHAT_SYSTEM_NHANQUA);
			m.writer().writeShort(idChat);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_CHAT_SYSTEM 40  " + ex.ToString());
		}
		send();
	}

	public void nhanquahangngay(sbyte type)
	{
		// Writes only the type byte.
		init(NHANQUAHANGNGAY);
		try
		{
			m.writer().writeByte(type);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd NHANQUAHANGNGAY -112  " + ex.ToString());
		}
		send();
	}

	/// <summary>
	/// Command -111 with the type byte first. Types 0 and 4 send a count and then every item in the
	/// vector. Types 1 and 6 send only the first item. Any other type sends only the type byte.
	/// </summary>
	public void Upgrade(sbyte type, mVector vecItem)
	{
		init(-111);
		try
		{
			m.writer().writeByte(type);
			if (type == 0)
			{
				// The count written is the vector size. Inside the loop, null entries are skipped,
				// so only non-null items add a template and slot pair.
				m.writer().writeByte(vecItem.size());
				for (int i = 0; i < vecItem.size(); i++)
				{
					MainItem mainItem = (MainItem)vecItem.elementAt(i);
					if (mainItem != null)
					{
						m.writer().writeShort(mainItem.idTemplate);
						m.writer().writeShort(mainItem.idSlot);
						mSystem.println("==========--UPGRADE_STONE:" + mainItem.idTemplate + ":" + mainItem.idSlot);
					}
				}
			}
			else if (type == 1)
			{
				// Type 1 sends no count, only the first element's template and slot, both as
				// shorts.
				MainItem mainItem2 = (MainItem)vecItem.elementAt(0);
				if (mainItem2 != null)
				{
					m.writer().writeShort(mainItem2.idTemplate);
					m.writer().writeShort(mainItem2.idSlot);
					mSystem.println("==========--SPLIT_STONE:" + mainItem2.idTemplate + ":" + mainItem2.idSlot);
				}
			}
			else if (type == 4)
			{
				// Type 4 uses the same count-then-pairs layout as type 0.
				m.writer().writeByte(vecItem.size());
				for (int j = 0; j < vecItem.size(); j++)
				{
					MainItem mainItem3 = (MainItem)vecItem.elementAt(j);
					if (mainItem3 != null)
					{
						m.writer().writeShort(mainItem3.idTemplate);
						m.writer().writeShort(mainItem3.idSlot);
						mSystem.println("==========--UPGRADE_ITEM:" + mainItem3.idTemplate + ":" + mainItem3.idSlot);
					}
				}
			}
			else if (type == 6)
			{
				// Type 6 reads only element 0, like type 1.
				MainItem mainItem4 = (MainItem)vecItem.elementAt(0);
				if (mainItem4 != null)
				{
					m.writer().writeShort(mainItem4.idTemplate);
					m.writer().writeShort(mainItem4.idSlot);
					mSystem.println("==========--REPAIR_ITEM:" + mainItem4.idTemplate + ":" + mainItem4.idSlot);
				}
			}
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd UPGRADE_STONE -111  " + type + " " + ex.ToString());
		}
		send();
	}

	public void phubangInfo(sbyte typePhuBan, sbyte action)
	{
		try
		{
			// Writes the type byte, then the action byte.
			m = message_SubCommand_Global(GLOBAL_PHUBANG_INFO);
			m.writer().writeByte(typePhuBan);
			m.writer().writeByte(action);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GLOBAL_PHUBANG_INFO 35  " + ex.ToString());
		}
		send();
	}

	public void sendGPS()
	{
		// Longitude is written before latitude, both as strings.
		init(GPS);
		try
		{
			m.writer().writeUTF(GameMidlet.longitude);
			m.writer().writeUTF(GameMidlet.latitude);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd GPS 35  " + ex.ToString());
		}
		send();
	}

	public void inapp_andr(string productId, string token, string orderID)
	{
		// The Android path writes three strings: the product id, the token, then the order id.
		init(PURCHASE_MESSAGE);
		try
		{
			m.writer().writeUTF(productId);
			m.writer().writeUTF(token);
			m.writer().writeUTF(orderID);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd PURCHASE_MESSAGE 9 andr:" + ex.ToString());
		}
		send();
	}

	public void inapp_ios(sbyte type, string receipt, string transaction)
	{
		// The iOS path uses the same command as the Android path but leads with a type byte, then
		// the receipt and transaction strings.
		init(PURCHASE_MESSAGE);
		try
		{
			m.writer().writeByte(type);
			m.writer().writeUTF(receipt);
			m.writer().writeUTF(transaction);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd PURCHASE_MESSAGE 9 ios:" + ex.ToString());
		}
		send();
	}

	public void request_dataEffectAuto(short id)
	{
		init(EFFECT_AUTO);
		try
		{
			// A fixed leading 1 comes before the id, which is written with writeByte.
			m.writer().writeByte(1);
			m.writer().writeByte(id);
			mSystem.println(">>>-rq--getdata:" + id);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err send cmd EFFECT_AUTO 10:" + ex.ToString());
		}
		send();
	}
}
