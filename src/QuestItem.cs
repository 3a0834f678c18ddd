/// <summary>
/// Represents quest items. LoadDataQuestItem reads their templates from a stream into
/// MainItem.hashQuestItemTem, keyed by the id as a string, with typeObject 6 and upgrade level 0.
/// They offer no inventory, shop or chest commands because those methods return empty lists, and
/// Use_Item does nothing. Painting adds a stack count, and images come from the shared quest item
/// cache (category 9).
/// </summary>
public class QuestItem : MainItem
{
	public short timeActive;

	public QuestItem(sbyte typeObject, short idTemplate, short id)
		: base(typeObject, idTemplate, id)
	{
	}

	/// <summary>
	/// typePotion and numPotion hold the quest item's type and stack count; the upgrade suffix
	/// appears only when the level is above zero.
	/// </summary>
	public void setdata(short idIcon, string name, short lv_upGradeItem, string using_name, string description, sbyte typePotion, short numPotion, int priceCoin, int priceGem)
	{
		this.idIcon = idIcon;
		this.name = name;
		this.lv_upGradeItem = lv_upGradeItem;
		this.using_name = using_name;
		this.description = description;
		this.typePotion = typePotion;
		this.numPotion = numPotion;
		priceBuyCoin = priceCoin;
		priceBuyGem = priceGem;
		namepaint = name + ((this.lv_upGradeItem <= 0) ? string.Empty : (" +" + this.lv_upGradeItem));
	}

	public static QuestItem QuestItem_Tem(sbyte typeObject, short idTemplate, short idIcon, string name, short lv_upGradeItem, string using_name, string description, sbyte typePotion)
	{
		QuestItem questItem = new QuestItem(typeObject, idTemplate, 0);
		questItem.setdata(idIcon, name, lv_upGradeItem, using_name, description, typePotion, 0, 0, 0);
		return questItem;
	}

	public override mVector getActionInven(sbyte type)
	{
		return new mVector("questitem getActionInven");
	}

	public override mVector getActionShop(sbyte typeShop)
	{
		return new mVector("questitem getActionShop");
	}

	public mVector getActionChest()
	{
		return new mVector("questitem getActionChest");
	}

	/// <summary>
	/// The count is drawn only when requested and above 1, right-aligned near the slot's bottom
	/// corner and shortened by CRes.convert1k.
	/// </summary>
	public override void paint(mGraphics g, int x, int y, int wItem, bool isPaintbg, bool isPaintnum)
	{
		base.paint(g, x, y, wItem, isPaintbg, isPaintnum);
		if (isPaintnum && numPotion > 1)
		{
			mFont.small_yellow.drawString(g, string.Empty + CRes.convert1k(numPotion), x + wItem - 2, y + wItem - GameCanvas.hText + 4, 1);
		}
	}

	public override MainImage getImage()
	{
		MainImage result = null;
		try
		{
			if (imgPaint == null)
			{
				return ObjectData.getImageAll(9, idIcon, ObjectData.hashImageQuestItem);
			}
			return new MainImage(imgPaint);
		}
		catch (System.Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace);
		}
		return result;
	}

	/// <summary>
	/// A null stream requests data set 6 from the server. Each record holds id, name, using name,
	/// description, icon and type. The done flag and saved version follow only a full read, and any
	/// error silently stops loading.
	/// </summary>
	public static void LoadDataQuestItem(DataInputStream iss, bool isSave)
	{
		if (iss == null)
		{
			GlobalService.gI().get_DATA(6);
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
				sbyte typePotion = iss.readByte();
				QuestItem o = QuestItem_Tem(6, num2, idIcon, name, 0, using_name, description, typePotion);
				MainItem.hashQuestItemTem.put(string.Empty + num2, o);
			}
			GlobalService.gI().isDownDataDone[6] = true;
			if (isSave)
			{
				SaveRms.saveVer(GlobalService.VerQuestItem, "verdataQuestItem");
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void Use_Item()
	{
	}
}
