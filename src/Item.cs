/*
 * Item extends MainItem to hold item template data, kept in the shared MainItem.hashItemTem table
 * under the template id written as a decimal string. Templates arrive in bulk through LoadDataItem
 * or one at a time through LoadDataItemTemplate. getTemplateItem returns a placeholder and asks
 * the server when an id is missing. Items held in vecItemDonotData get their template fields
 * copied in by CheckAddDataTemplate once that template has isUpdateTem set. The getAction methods
 * build the command list offered for an item in each screen context.
 */
using System;

public class Item : MainItem
{
	public const sbyte TYPE_HEAD = 0;

	public const sbyte TYPE_BODY = 1;

	public const sbyte TYPE_CLOAK = 2;

	public const sbyte TYPE_WEAPON = 3;

	public const sbyte TYPE_HAT = 4;

	public const sbyte TYPE_HAIR = 5;

	public const sbyte TYPE_RING = 6;

	public const sbyte TYPE_NECKLACE = 7;

	public const sbyte TYPE_FASHION_HAT = 8;

	public const sbyte TYPE_FASHION_BODY = 9;

	public const sbyte TYPE_FASHION_CLOAK = 10;

	public const sbyte TYPE_FASHION_WEAPON = 11;

	public Item(sbyte typeObject, short idTemplate, short idSlot) : base(typeObject, idTemplate, idSlot)
	{
	}

	/// <summary>
	/// Builds a bare placeholder that sets only typeObject 3 and the template id; name, icon and
	/// the other template fields keep their defaults until setData runs.
	/// </summary>
	public Item(short idTemplate)
	{
		base.typeObject = 3;
		base.idTemplate = idTemplate;
	}

	/// <summary>
	/// The key is the id as text, so 42 becomes "42". On a miss the placeholder is stored before
	/// the server request, so later calls for the same id return that object and send no second
	/// request. A later template load puts a new object under the key rather than filling this one.
	/// </summary>
	public static Item getTemplateItem(short idTemplate)
	{
		Item item = (Item)MainItem.hashItemTem.get(string.Empty + idTemplate);
		if (item == null)
		{
			item = new Item(idTemplate);
			MainItem.hashItemTem.put(string.Empty + idTemplate, item);
			GlobalService.gI().GetTemplate(0, idTemplate);
		}
		return item;
	}

	public void setData(short idIcon, string name, string description, short lv_require, short lv_upGradeItem, sbyte classUse, sbyte color_name, short partID, sbyte typeItem)
	{
		this.idIcon = idIcon;
		this.name = name;
		this.description = description;
		this.lv_require = lv_require;
		this.lv_upGradeItem = lv_upGradeItem;
		idClass = classUse;
		colorName = color_name;
		this.partID = partID;
		this.typeItem = typeItem;
		// The upgrade level is appended only when positive: name "Sword" with level 3 paints as
		// "Sword +3", and level 0 leaves "Sword".
		namepaint = name + ((this.lv_upGradeItem <= 0) ? string.Empty : (" +" + this.lv_upGradeItem));
	}

	public void setDataOther(int priceBuyCoin, int priceBuyGem, int priceSellCoin, sbyte nRare, short enchantPoint, short enchantPointMax, sbyte trade, string dayExpired)
	{
		this.priceBuyCoin = priceBuyCoin;
		this.priceBuyGem = priceBuyGem;
		this.priceSellCoin = priceSellCoin;
		this.nRare = nRare;
		this.enchantPoint = enchantPoint;
		this.enchantPointMax = enchantPointMax;
		this.trade = trade;
		// Only a trade value of 0 marks the item tradable; any other value, negatives included,
		// hides the sell-chat command in getActionInven.
		isCanTrade = trade == 0;
		this.dayExpired = dayExpired;
	}

	/// <summary>
	/// Builds an item in slot 0 and fills only the display fields through setData; price and
	/// enchant fields stay unset.
	/// </summary>
	public static Item Item_Tem(sbyte typeObject, short item_ID, string name, short idIcon, string description, short lv_require, short lv_upGradeItem, sbyte classUse, sbyte color_name, short partID, sbyte typeItem)
	{
		Item item = new Item(typeObject, item_ID, 0);
		item.setData(idIcon, name, description, lv_require, lv_upGradeItem, classUse, color_name, partID, typeItem);
		return item;
	}

	public override MainImage getImage()
	{
		MainImage result = null;
		try
		{
			// A preset imgPaint wins over the icon table lookup. If either path throws, the error
			// is logged and null is returned, so callers must allow for null.
			result = ((imgPaint != null) ? new MainImage(imgPaint) : ObjectData.getImageAll(3, idIcon, ObjectData.hashImageItem));
		}
		catch (Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace);
		}
		return result;
	}

	public override mVector getActionInven(sbyte type)
	{
		mVector mVector = new mVector("item getActionInven");
		// Each type value draws its commands from a different tab; values outside 0 to 5 yield an
		// empty list.
		if (type == 0)
		{
			mVector.addElement(GameCanvas.tabInven.cmdUseItem);
			// The sell-chat command needs player level 10 or more, a tradable item and no chat
			// sale already open.
			if (GameScreen.player.Lv >= 10 && isCanTrade && !GameScreen.player.isChatSell)
			{
				mVector.addElement(GameCanvas.tabInven.cmdAddItemToSellChat);
			}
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

	public override mVector getActionEquip(int typeItem)
	{
		mVector mVector = new mVector("item getActionEquip");
		// Below TYPE_FASHION_HAT, weapon and cloak types get no unequip command and return an
		// empty list. Types from 8 up get the fashion unequip command.
		if (typeItem < 8)
		{
			if (typeItem != 3 && typeItem != 2)
			{
				mVector.addElement(GameCanvas.tabMyInfo.cmdunEquip);
			}
		}
		else
		{
			mVector.addElement(GameCanvas.tabMyInfo.cmdunEquipFashion);
		}
		return mVector;
	}

	public override mVector getActionShop(sbyte type)
	{
		mVector mVector = new mVector("item getActionShop");
		// Class values 5 and 6 are checked first and override the type argument: TYPE_HAIR buys as
		// hair, and every other type buys as fashion.
		if (idClass >= 5 && idClass <= 6)
		{
			if (base.typeItem == 5)
			{
				mVector.addElement(Tab_Shop.cmdBuyHair);
			}
			else
			{
				mVector.addElement(Tab_Shop.cmdBuyFashion);
			}
		}
		else if (type == 3)
		{
			mVector.addElement(Tab_InvenSell.cmdBuyItem);
		}
		else if (base.typeItem == 2)
		{
			mVector.addElement(Tab_Shop.cmdBuyCloak);
		}
		else
		{
			mVector.addElement(Tab_Shop.cmdBuyItem);
		}
		return mVector;
	}

	public override void paint(mGraphics g, int x, int y, int wItem, bool isPaintbg, bool isPaintnum)
	{
		base.paint(g, x, y, wItem, isPaintbg, isPaintnum);
	}

	/// <summary>
	/// Items waiting for template data; CheckAddDataTemplate removes each one once its template is
	/// loaded.
	/// </summary>
	public static mVector vecItemDonotData = new mVector("Item.vecItemDonotData");

	public static void LoadDataItem(DataInputStream iss, bool isSave)
	{
		// A null stream asks the server for data set 0 instead of reading.
		if (iss == null)
		{
			GlobalService.gI().get_DATA(0);
			return;
		}
		try
		{
			// The layout is a short count, then for each record: id, name, icon short, two bytes,
			// a short, a byte, the description and a level short. Each record replaces any entry
			// with the same id, placeholders included, and is flagged isUpdateTem.
			short val = iss.readShort();
			for (int i = 0; i < (int)val; i++)
			{
				short idTemplate = iss.readShort();
				string name = iss.readUTF();
				short iders = iss.readShort();
				sbyte color_name = iss.readByte();
				sbyte typeClass = iss.readByte();
				short type = iss.readShort();
				sbyte typeItem = iss.readByte();
				string description = iss.readUTF();
				short lv = iss.readShort();
				Item item = Item_Tem(3, idTemplate, name, iders, description, lv, 0, color_name, typeClass, type, typeItem);
				item.isUpdateTem = true;
				MainItem.hashItemTem.put(string.Empty + idTemplate, item);
			}
			// The done flag and the saved version are set only after every record parses. An
			// exception partway keeps the records already stored but leaves the flag unset.
			GlobalService.gI().isDownDataDone[0] = true;
			if (isSave)
			{
				SaveRms.saveVer(GlobalService.VerItem, "verdataItem");
			}
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("err LoadDataItem:");
			mSystem.printlnErr(ex.StackTrace);
		}
	}

	public static void CheckAddDataTemplate()
	{
		// Removing at i and then doing i-- makes the next pass look at the element that shifted
		// into slot i, so none is skipped.
		for (int i = 0; i < Item.vecItemDonotData.size(); i++)
		{
			Item item = (Item)Item.vecItemDonotData.elementAt(i);
			Item item2 = (Item)MainItem.hashItemTem.get(string.Empty + item.idTemplate);
			if (item2.isUpdateTem)
			{
				item.setData(item2.idIcon, item2.name, item2.description, item2.lv_require, item2.lv_upGradeItem, item2.idClass, item2.colorName, item2.partID, item2.typeItem);
				item.setData(item2.idIcon, item2.name, item2.description, item2.lv_require, item2.lv_upGradeItem, item2.idClass, item2.colorName, item2.partID, item2.typeItem);
				// Effects and info are rebuilt from the item's own arrays after its template
				// fields change.
				item.setArrEff(item.mInfoItem, item.mEffItem, item.mAffItem);
				item.setInfoItem(item.mInfoItem, item.mEffItem, item.mAffItem);
				Item.vecItemDonotData.removeElementAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// Reads one record in the same layout as a LoadDataItem entry, stores it flagged isUpdateTem,
	/// then closes the stream.
	/// </summary>
	public static void LoadDataItemTemplate(DataInputStream iss)
	{
		try
		{
			short idTemplate = iss.readShort();
			string name = iss.readUTF();
			short iders = iss.readShort();
			sbyte color_name = iss.readByte();
			sbyte typeClass = iss.readByte();
			short type = iss.readShort();
			sbyte typeItem = iss.readByte();
			string description = iss.readUTF();
			short lv = iss.readShort();
			Item item = Item_Tem(3, idTemplate, name, iders, description, lv, 0, color_name, typeClass, type, typeItem);
			item.isUpdateTem = true;
			MainItem.hashItemTem.put(string.Empty + idTemplate, item);
			iss.close();
		}
		catch (Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace);
		}
	}

	/// <summary>
	/// True only for typeItem 0 to 7, which are TYPE_HEAD through TYPE_NECKLACE. Fashion types from
	/// 8 up and negative values give false.
	/// </summary>
	public static bool isItem_LvUp(sbyte typeItem)
	{
		bool result = false;
		if (typeItem > -1 && typeItem < 8)
		{
			result = true;
		}
		return result;
	}
}
