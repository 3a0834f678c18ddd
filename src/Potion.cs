/*
 * Represents consumable items and keeps their templates in MainItem.hashPotionTem, keyed by the
 * template id as a string. Templates arrive either as a full list through LoadDataPotion or one at
 * a time through LoadDataPotionTemplate, after getTemplatePotion has stored a bare placeholder and
 * asked the server for the data. Instances still lacking data wait in vecPotionDonotData until
 * CheckAddDataTemplate finds a loaded template and copies it in. The typePotion code, tested by
 * the static predicates, decides the name color, which menu commands appear and what Use_Item
 * does.
 */
using System;
public class Potion : MainItem
{
	public const sbyte POTION_OTHER = 0;

	public const sbyte POTION_HP = 1;

	public const sbyte POTION_MP = 2;

	public const sbyte POTION_HP_PERCENT = 5;

	public const sbyte POTION_MP_PERCENT = 6;

	public const sbyte POTION_STONE_WEAPON = 11;

	public const sbyte POTION_STONE_ARMOR = 12;

	public const sbyte POTION_STONE_JEWELRY = 13;

	public const sbyte POTION_STONE_ALL = 14;

	public const sbyte POTION_MOUNT = 26;

	public const sbyte POTION_MANHKHOBAU = 27;

	public const sbyte POTION_STONE_TILE_KHAM = 29;

	public const sbyte POTION_STONE_PROTECT = 30;

	/// <summary>
	/// Same value that setdata compares idTemplate against when picking nameDaNguSac.
	/// </summary>
	public const short IDTEM_STONE_PROTECT = 126;

	public const short IDICON_BUAEXP = 201;

	public const short IDICON_BUADIETMA = 202;

	public short timeActive;

	/// <summary>
	/// Potion instances whose template data hasn't arrived; CheckAddDataTemplate removes each one
	/// once its template is loaded.
	/// </summary>
	public static mVector vecPotionDonotData;

	/// <summary>
	/// Stays empty until the first protect-stone template with id 126 passes through setdata, then
	/// keeps that name.
	/// </summary>
	public static string nameDaNguSac;

	static Potion()
	{
		vecPotionDonotData = new mVector("Potion.vecPotionDonotData");
		nameDaNguSac = string.Empty;
	}

	/// <summary>
	/// Sets the fields directly rather than passing them to the base constructor, and is the only
	/// constructor that sets isShop.
	/// </summary>
	public Potion(sbyte typeObject, short idTemplate, short idSlot, bool isShop)
	{
		this.typeObject = typeObject;
		this.idTemplate = idTemplate;
		this.idSlot = idSlot;
		this.isShop = isShop;
	}

	public Potion(sbyte typeObject, short idTemplate, short idSlot)
		: base(typeObject, idTemplate, idSlot)
	{
		imgPaint = null;
	}

	/// <summary>
	/// Bare placeholder used by getTemplatePotion; typeObject 4 matches the value both loaders pass
	/// to Potion_Tem.
	/// </summary>
	public Potion(short idTemplate)
	{
		base.typeObject = 4;
		this.idTemplate = idTemplate;
	}

	public void setdata(short idIcon, string name, short lv_upGradeItem, string using_name, string description, sbyte typePotion, int valueUse, short time_use, int time_duration, short idIcon_DaKham)
	{
		this.idIcon = idIcon;
		this.name = name;
		this.lv_upGradeItem = lv_upGradeItem;
		this.using_name = using_name;
		this.description = description;
		this.typePotion = typePotion;
		this.valueUse = valueUse;
		this.time_use = time_use;
		this.time_duration = time_duration;
		this.idIcon_DaKham = idIcon_DaKham;
		// An upgrade level above zero is appended, so level 3 gives name + " +3", but stone types
		// drop the suffix. HP types get color 6 and MP types color 4; others keep their current
		// color.
		namepaint = name + ((this.lv_upGradeItem <= 0) ? string.Empty : (" +" + this.lv_upGradeItem));
		if (isPotionStone(this.typePotion))
		{
			namepaint = name;
		}
		if (isPotionHP(this.typePotion))
		{
			colorName = 6;
		}
		else if (isPotionMP(this.typePotion))
		{
			colorName = 4;
		}
		if (nameDaNguSac.Equals(string.Empty) && isPotionProtect_Stone(typePotion) && idTemplate == 126)
		{
			nameDaNguSac = name;
		}
	}

	/// <summary>
	/// Only trade value 0 makes the item tradable; any other value blocks trading.
	/// </summary>
	public void setdataOther(short numPotion, int priceBuyCoin, int priceBuyGem, int priceSellCoin, sbyte trade, string dayExpired)
	{
		this.numPotion = numPotion;
		this.priceBuyCoin = priceBuyCoin;
		this.priceBuyGem = priceBuyGem;
		this.priceSellCoin = priceSellCoin;
		this.trade = trade;
		if (trade == 0)
		{
			isCanTrade = true;
		}
		else
		{
			isCanTrade = false;
		}
		this.dayExpired = dayExpired;
	}

	public static Potion Potion_Tem(sbyte typeObject, short idTemplate, short idIcon, string name, short lv_upGradeItem, string using_name, string description, sbyte typePotion, int valueUse, short time_use, int time_duration, short idIcon_DaKham)
	{
		Potion potion = new Potion(typeObject, idTemplate, 0);
		potion.setdata(idIcon, name, lv_upGradeItem, using_name, description, typePotion, valueUse, time_use, time_duration, idIcon_DaKham);
		return potion;
	}

	/// <summary>
	/// On a cache miss, the placeholder is stored before the server request, so later calls for the
	/// same id return it without asking again. The loaded template later replaces the map entry
	/// rather than filling this object.
	/// </summary>
	public static Potion getTemplatePotion(short idTemplate)
	{
		Potion potion = (Potion)MainItem.hashPotionTem.get(string.Empty + idTemplate);
		if (potion == null)
		{
			potion = new Potion(idTemplate);
			MainItem.hashPotionTem.put(string.Empty + idTemplate, potion);
			GlobalService.gI().GetTemplate(1, idTemplate);
		}
		return potion;
	}

	public override mVector getActionInven(sbyte type)
	{
		mVector mVector = new mVector("potion getActionInven");
		if (type == 0)
		{
			// The use command is listed only when isCoolDown() is true, the same check Use_Item
			// needs before sending anything.
			DelaySkill delay = DelaySkill.getDelay(idTemplate);
			if (delay.isCoolDown())
			{
				mVector.addElement(GameCanvas.tabInven.cmdUsePotion);
			}
			// HP, MP and mount potions get auto-use toggles. HP and MP also get hotkey toggles,
			// while mounts get unmount (when riding) and the sell-chat command instead.
			if (isPotionHP(typePotion) || isPotionMP(typePotion) || isPotionMount(typePotion))
			{
				if (!isAutoUse)
				{
					mVector.addElement(GameCanvas.tabInven.cmdAutoUse_MpHp);
				}
				else
				{
					mVector.addElement(GameCanvas.tabInven.cmdCancelAutoUse_MpHp);
				}
				if (!isPotionMount(typePotion))
				{
					if (!isSetHotKey)
					{
						mVector.addElement(GameCanvas.tabInven.cmdAddHotKey);
					}
					else
					{
						mVector.addElement(GameCanvas.tabInven.cmdCancelHotKey);
					}
				}
				else
				{
					if (GameScreen.player.isMount)
					{
						mVector.addElement(GameCanvas.tabInven.cmdUnMount);
					}
					// Listing for sale needs level 10 or more, a tradable item, and the player not
					// already in sell chat.
					if (GameScreen.player.Lv >= 10 && isCanTrade && !GameScreen.player.isChatSell)
					{
						mVector.addElement(GameCanvas.tabInven.cmdAddPotionToSellChat);
					}
				}
			}
			else if (GameScreen.player.Lv >= 10 && isCanTrade && !GameScreen.player.isChatSell)
			{
				mVector.addElement(GameCanvas.tabInven.cmdAddPotionToSellChat);
			}
			if (!GameScreen.player.isChatSell && isPotionStone(typePotion))
			{
				mVector.addElement(GameCanvas.tabInven.cmdLVupStone);
			}
			// Every type 0 list ends with the remove command; type values outside 0 to 5 give an
			// empty list.
			mVector.addElement(GameCanvas.tabInven.cmdRemoveItem);
		}
		else if (type == 2)
		{
			mVector.addElement(GameCanvas.tabInven.cmdSell);
		}
		else if (type == 1)
		{
			mVector.addElement(GameCanvas.tabInvenClan.cmdSell);
			mVector.addElement(GameCanvas.tabInvenClan.cmdUseItem);
		}
		else if (type == 3)
		{
			mVector.addElement(Tab_InvenSell.cmdRemove);
		}
		else if (type == 4)
		{
			mVector.addElement(GameCanvas.tabChest.cmdChestRemove);
		}
		else if (type == 5)
		{
			mVector.addElement(GameCanvas.tabInven.cmdChestAdd);
		}
		return mVector;
	}

	/// <summary>
	/// Type 3 uses the buy command of the sell tab; every other type uses the shop's potion buy.
	/// </summary>
	public override mVector getActionShop(sbyte type)
	{
		mVector mVector = new mVector("potion getActionShop");
		if (type == 3)
		{
			mVector.addElement(Tab_InvenSell.cmdBuyItem);
		}
		else
		{
			mVector.addElement(Tab_Shop.cmdBuyPotion);
		}
		return mVector;
	}

	/// <summary>
	/// Auto-used potions get an upgrade effect drawn over the slot after the base paint.
	/// </summary>
	public override void paint(mGraphics g, int x, int y, int wItem, bool isPaintbg, bool isPaintnum)
	{
		base.paint(g, x, y, wItem, isPaintbg, isPaintnum);
		if (isAutoUse)
		{
			paintUpgradeEffect(x + 1, y + 1, wItem - 2, 2, 0, g);
		}
	}

	/// <summary>
	/// Without imgPaint, the icon comes from the shared potion image cache (category 2); any
	/// exception is logged and null returned.
	/// </summary>
	public override MainImage getImage()
	{
		MainImage result = null;
		try
		{
			if (imgPaint == null)
			{
				return ObjectData.getImageAll(2, idIcon, ObjectData.hashImagePotion);
			}
			return new MainImage(imgPaint);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace);
		}
		return result;
	}

	/// <summary>
	/// A null stream requests the list from the server as data set 1 and ends loading. The layout
	/// is a count, then for each potion: id, name, using name and description strings, icon, type,
	/// value, use time and duration.
	/// </summary>
	public static void LoadDataPotion(DataInputStream iss, bool isSave)
	{
		if (iss == null)
		{
			GlobalService.gI().get_DATA(1);
			return;
		}
		try
		{
			short num = iss.readShort();
			for (int i = 0; i < num; i++)
			{
				short num2 = iss.readShort();
				string name = iss.readUTF();
				string using_name = iss.readUTF();
				string description = iss.readUTF();
				short idIcon = iss.readShort();
				sbyte b = iss.readByte();
				int valueUse = iss.readInt();
				short use = iss.readShort();
				int durationTime = iss.readInt();
				// Optional trailing fields are idIcon_DaKham (stone types only) and then the
				// upgrade level; if they can't be read, -1 and 0 are kept and the record is still
				// stored.
				short idIcon_DaKham = -1;
				sbyte lv_upGradeItem = 0;
				try
				{
					if (isPotionStone(b))
					{
						idIcon_DaKham = iss.readShort();
					}
					lv_upGradeItem = iss.readByte();
				}
				catch (Exception)
				{
				}
				Potion o = Potion_Tem(4, num2, idIcon, name, lv_upGradeItem, using_name, description, b, valueUse, use, durationTime, idIcon_DaKham);
				o.isUpdateTem = true;
				MainItem.hashPotionTem.put(string.Empty + num2, o);
			}
			// The done flag and the optional version save happen only after every record is read;
			// any failure silently stops loading, keeping the records already stored.
			GlobalService.gI().isDownDataDone[1] = true;
			if (isSave)
			{
				SaveRms.saveVer(GlobalService.VerPotion, "verdataPotion");
			}
		}
		catch (Exception)
		{
		}
	}

	public static bool isManhKhoBau(sbyte typePotion)
	{
		bool result = false;
		if (typePotion == 27)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Codes 1 and 5 (POTION_HP, POTION_HP_PERCENT) count as HP; isPotionMP pairs 2 and 6 the same
	/// way.
	/// </summary>
	public static bool isPotionHP(sbyte typePotion)
	{
		bool result = false;
		if (typePotion == 1 || typePotion == 5)
		{
			result = true;
		}
		return result;
	}

	public static bool isPotionMP(sbyte typePotion)
	{
		bool result = false;
		if (typePotion == 2 || typePotion == 6)
		{
			result = true;
		}
		return result;
	}

	public static bool isPotionMount(sbyte typePotion)
	{
		bool result = false;
		if (typePotion == 26)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Stones are codes 11 to 14: weapon, armor, jewelry and all.
	/// </summary>
	public static bool isPotionStone(sbyte typePotion)
	{
		bool result = false;
		if (typePotion == 14 || typePotion == 11 || typePotion == 12 || typePotion == 13)
		{
			result = true;
		}
		return result;
	}

	public static bool isPotionUp_Tile_Stone(sbyte typePotion)
	{
		bool result = false;
		if (typePotion == 29)
		{
			result = true;
		}
		return result;
	}

	public static bool isPotionProtect_Stone(sbyte typePotion)
	{
		bool result = false;
		if (typePotion == 30)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Stones never reach the server here: they open the enchant list if checkVecEnchantStone finds
	/// targets, and otherwise show an error. Messages are tied to the player only on the game
	/// screen.
	/// </summary>
	public override void Use_Item(sbyte typeinvent)
	{
		if (isPotionStone(typePotion))
		{
			mVector mVector = new mVector();
			mVector = checkVecEnchantStone();
			if (mVector.size() > 0)
			{
				GameCanvas.listItemScr.Show(GameCanvas.currentScreen, 0, this, Lang.enchant, mVector);
			}
			else
			{
				string mess = Lang.errEnchantStone;
				MainObject player = null;
				if (GameCanvas.currentScreen == GameCanvas.game && GameScreen.player != null)
				{
					player = GameScreen.player;
				}
				GameCanvas.serverMess.addVecMess(mess, player, false);
			}
			return;
		}
		MainObject player2 = null;
		if (GameCanvas.currentScreen == GameCanvas.game && GameScreen.player != null)
		{
			player2 = GameScreen.player;
		}
		// While the player's Action is 4, HP and MP potions are ignored without a message.
		if (GameScreen.player.Action == 4 && (isPotionHP(typePotion) || isPotionMP(typePotion)))
		{
			return;
		}
		if (DelaySkill.getDelay(idTemplate).isCoolDown())
		{
			// Refusals are checked in order: full HP, full MP, already mounted, none left; the
			// request is sent only if all pass.
			if (isPotionHP(typePotion) && GameScreen.player.hp == GameScreen.player.maxHp)
			{
				GameCanvas.serverMess.addVecMess(Lang.HpFull, player2, false);
			}
			else if (isPotionMP(typePotion) && GameScreen.player.mp == GameScreen.player.maxMp)
			{
				GameCanvas.serverMess.addVecMess(Lang.MpFull, player2, false);
			}
			else if (isPotionMount(typePotion) && GameScreen.player.isMount)
			{
				GameCanvas.serverMess.addVecMess(Lang.mounted, player2, false);
			}
			else if (numPotion <= 0)
			{
				GameCanvas.serverMess.addVecMess(Lang.outofNum, player2, false);
			}
			else
			{
				// Records a local delay of 1, or 8 for auto-use, through Player.setDelayItem
				// before sending the use request.
				timeDelayPotion = 1;
				if (isAutoUse)
				{
					timeDelayPotion = 8;
				}
				Player.setDelayItem(idTemplate, timeDelayPotion);
				GlobalService.gI().usePotion(typeinvent, idSlot);
			}
		}
	}

	/// <summary>
	/// Flat HP/MP codes play sound 33 and percent codes play sound 35; other types play nothing.
	/// </summary>
	public void setSoundPotion()
	{
		if (typePotion == 1 || typePotion == 2)
		{
			mSound.playSound(-1, -1, 33, mSound.volumeSound);
		}
		else if (typePotion == 5 || typePotion == 6)
		{
			mSound.playSound(-1, -1, 35, mSound.volumeSound);
		}
	}

	/// <summary>
	/// Copies loaded template data into each waiting instance, rebuilds its effect and info arrays,
	/// removes it from the queue and refreshes auto HP/MP use.
	/// </summary>
	public static void CheckAddDataTemplate()
	{
		for (int i = 0; i < vecPotionDonotData.size(); i++)
		{
			Potion potion = (Potion)vecPotionDonotData.elementAt(i);
			Potion potion2 = (Potion)MainItem.hashPotionTem.get(string.Empty + potion.idTemplate);
			if (potion2.isUpdateTem)
			{
				potion.setdata(potion2.idIcon, potion2.name, potion2.lv_upGradeItem, potion2.using_name, potion2.description, potion2.typePotion, potion2.valueUse, potion2.time_use, potion2.time_duration, potion2.idIcon_DaKham);
				potion.setArrEff(potion.mInfoItem, potion.mEffItem, potion.mAffItem);
				potion.setInfoPotion(potion.description, potion.mInfoItem, potion.mEffItem, potion.mAffItem);
				vecPotionDonotData.removeElementAt(i);
				Player.upd_auto_mp_hp(potion);
				// Removal shifts the next element into index i, so i-- makes the loop revisit it;
				// removing at 2 rechecks the old element 3 at index 2.
				i--;
			}
		}
	}

	/// <summary>
	/// Reads one template with the same record layout as LoadDataPotion but no leading count. It
	/// replaces the map entry, closes the stream, and logs any error.
	/// </summary>
	public static void LoadDataPotionTemplate(DataInputStream iss)
	{
		try
		{
			short num = iss.readShort();
			string name = iss.readUTF();
			string using_name = iss.readUTF();
			string description = iss.readUTF();
			short idIcon = iss.readShort();
			sbyte b = iss.readByte();
			int valueUse = iss.readInt();
			short use = iss.readShort();
			int durationTime = iss.readInt();
			short idIcon_DaKham = -1;
			sbyte lv_upGradeItem = 0;
			try
			{
				if (isPotionStone(b))
				{
					idIcon_DaKham = iss.readShort();
				}
				lv_upGradeItem = iss.readByte();
			}
			catch (Exception)
			{
			}
			Potion potion = Potion_Tem(4, num, idIcon, name, lv_upGradeItem, using_name, description, b, valueUse, use, durationTime, idIcon_DaKham);
			potion.isUpdateTem = true;
			MainItem.hashPotionTem.put(string.Empty + num, potion);
			iss.close();
		}
		catch (Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace);
		}
	}
}
