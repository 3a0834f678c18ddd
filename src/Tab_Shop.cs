/*
 * A shop tab that lists items for sale, tracks the highlighted one in itemCur and turns buy
 * commands into server requests or confirmation popups. getMenuActionItem resolves itemCur from
 * mainSelect and returns its actions. commandPointer then dispatches on the command index: 2 buys
 * directly, 3 opens a quantity menu whose entries come back as index 4, and 5 to 7 open buy
 * popups. Shop types 4 and 5 also preview hair or fashion on the wearing model as the selection
 * changes.
 */
using UnityEngine;


public class Tab_Shop : MainTabShop
{
	public static iCommand cmdBuyItem;

	public static iCommand cmdBuyPotion;

	public static iCommand cmdBuyHair;

	public static iCommand cmdBuyCloak;

	public static iCommand cmdBuyFashion;

	/// <summary>
	/// Quantities offered by the potion quantity menu; each value becomes both the entry label and
	/// the subIndex sent back with index 4.
	/// </summary>
	public int[] soluong = new int[]
	{
		1,
		10,
		50
	};

	public Tab_Shop(string name, mVector vec, sbyte typeNPCShop, sbyte typeShop, short idShop) : base(name, vec, vec.size(), typeNPCShop)
	{
		this.typeTab = 4;
		this.indexIconTab = 7;
		this.typeNPCShop = typeNPCShop;
		this.typeShop = typeShop;
		this.idShop = idShop;
		// Hair and fashion shops (types 4 and 5) reserve extra height and start the preview with
		// the player's current hair before focus is set.
		if (typeShop == 4 || typeShop == 5)
		{
			this.hLechHair = 40;
			base.addWearingHair(5, GameScreen.player.hair);
		}
		this.beginFocus();
	}

	/// <summary>
	/// The commands are static, so the most recent caller becomes the target of all five; their
	/// indexes match the cases in commandPointer.
	/// </summary>
	public void initCmd()
	{
		Tab_Shop.cmdBuyItem = new iCommand(Lang.cmdBuy, 2, this);
		Tab_Shop.cmdBuyPotion = new iCommand(Lang.cmdBuy, 3, this);
		Tab_Shop.cmdBuyHair = new iCommand(Lang.cmdBuy, 5, this);
		Tab_Shop.cmdBuyCloak = new iCommand(Lang.cmdBuy, 6, this);
		Tab_Shop.cmdBuyFashion = new iCommand(Lang.cmdBuy, 7, this);
	}

	public override void commandPointer(int index, int subIndex)
	{
		base.commandPointer(index, subIndex);
		switch (index)
		{
		// Direct purchase: the shop id and the item's template id go to the server while a waiting
		// dialog is shown.
		case 2:
		{
			short num = this.idShop;
			MainItem item = this.itemCur;
			GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
			GlobalService.gI().buyItem(num, item.idTemplate);
			GameCanvas.end_Dialog("Tab_Shop commandPointer 2");
			GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
			return;
		}
		case 3:
			this.doBuyPosion();
			return;
		// Reached from the quantity menu; subIndex carries the chosen amount, e.g. 50 for the
		// third entry.
		case 4:
		{
			short num2 = this.idShop;
			MainItem item2 = this.itemCur;
			GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
			GlobalService.gI().buyPotion(num2, item2.idTemplate, subIndex);
			GameCanvas.end_Dialog("Tab_Shop commandPointer 4");
			GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
			return;
		}
		case 5:
			this.doBuyHair();
			return;
		case 6:
			this.doBuyCloak();
			return;
		case 7:
			this.doBuyFashion();
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Each popup offers one OK command; the fashion prompt names the item, while hair and cloak
	/// use fixed texts and cloak has its own OK command.
	/// </summary>
	private void doBuyFashion()
	{
		if (this.itemCur == null)
		{
			return;
		}
		mVector mVector = new mVector();
		mVector.addElement(GameCanvas.requestPopup.cmdOk_buyitem);
		GameCanvas.Start_Request_Buy_Popup(Lang.notified_buy + " " + this.itemCur.name + " ?", this.itemCur, this.idShop, mVector);
	}

	private void doBuyHair()
	{
		if (this.itemCur == null)
		{
			return;
		}
		mVector mVector = new mVector();
		mVector.addElement(GameCanvas.requestPopup.cmdOk_buyitem);
		GameCanvas.Start_Request_Buy_Popup(Lang.notified_buy_hair, this.itemCur, this.idShop, mVector);
	}

	private void doBuyCloak()
	{
		if (this.itemCur == null)
		{
			return;
		}
		mVector mVector = new mVector();
		mVector.addElement(GameCanvas.requestPopup.cmdOk_buyCloak_quybang);
		GameCanvas.Start_Request_Buy_Popup(Lang.notified_buy_cloak, this.itemCur, this.idShop, mVector);
	}

	private void doBuyPosion()
	{
		// Only items with typeObject 4 get the quantity menu; any other item, or none, does
		// nothing.
		if (this.itemCur != null && this.itemCur.typeObject == 4)
		{
			this.setCMD_BuyItem();
		}
	}

	private void setCMD_BuyItem()
	{
		mVector mVector = new mVector("setCMD_BuyItem");
		for (int i = 0; i < this.soluong.Length; i++)
		{
			// For soluong[1] this builds an entry labelled "10" with index 4 and subIndex 10.
			iCommand o = new iCommand(string.Empty + this.soluong[i], 4, (int)this.soluong[i], this);
			mVector.addElement(o);
		}
		GameCanvas.Start_Menu_DiaLog(Lang.buy + " " + Lang.numitem, mVector);
	}

	public override mVector getMenuActionItem()
	{
		mVector mVector = null;
		if (GameCanvas.currentScreen.getCurTypetab((sbyte)1))
		{
			// A null entry means nothing is previewed: hair shops fall back to the player's own
			// hair and fashion shops clear the preview with -1.
			MainItem mainItem = (MainItem)this.vecShop.elementAt((int)this.mainSelect);
			if (mainItem != null)
			{
				this.itemCur = mainItem;
				this.setListTabInfo(this.itemCur.hItemInfo, 2);
				mVector = this.itemCur.getActionShop(this.typeNPCShop);
				if (this.typeShop == 4)
				{
					base.addWearingHair(5, this.itemCur.partID);
				}
				else if (this.typeShop == 5)
				{
					base.addWearingFashion(0, this.itemCur.mwearing);
				}
			}
			else if (this.typeShop == 4)
			{
				base.addWearingHair(5, GameScreen.player.hair);
			}
			else if (this.typeShop == 5)
			{
				base.addWearingFashion(-1, null);
			}
			this.list_Info.resetList();
		}
		return mVector;
	}
}
