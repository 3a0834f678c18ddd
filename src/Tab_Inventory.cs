/*
 * Inventory tab on top of MainTabShop for one of the player's item lists. typeNPCShop chooses
 * which list: 1 for Player.vecInvenClan, 4 for Player.vecChest, anything else for
 * Player.vecInventory. When opened from the all-tabs screen it first strips prices from that list.
 * Selecting a row sets itemCur, whose getActionInven supplies the commands. Those commands, built
 * by initCmd with indices 2 to 16, come back through commandPointer and become server requests,
 * confirm popups, hotkey and auto-use changes, or the stone upgrade screen.
 */
using UnityEngine;

public class Tab_Inventory : MainTabShop {

	public iCommand cmdUseItem;

	public iCommand cmdRemoveItem;

	public iCommand cmdUsePotion;

	public iCommand cmdSell;

	public iCommand cmdAutoUse_MpHp;

	public iCommand cmdCancelAutoUse_MpHp;

	public iCommand cmdAddHotKey;

	public iCommand cmdCancelHotKey;

	public iCommand cmdAddItemToSellChat;

	public iCommand cmdChestAdd;

	public iCommand cmdChestRemove;

	public iCommand cmdAddPotionToSellChat;

	public iCommand cmdLVupStone;

	public iCommand cmdUnMount;

	/// <summary>
	/// Quantity choices offered when selling a stack of potions; soluong[1] (10) is also the stack
	/// size above which the choice menu appears.
	/// </summary>
	public int[] soluong = new int[]
	{
		1,
		10,
		999
	};

	/// <summary>
	/// The tab icon is 6, or 9 for the type 4 list.
	/// </summary>
	public Tab_Inventory(string name, mVector vec, sbyte typeInventory) : base(name, vec, Player.maxInventory, typeInventory)
	{
		this.typeTab = 1;
		this.isSubInfo = 1;
		this.typeNPCShop = typeInventory;
		this.indexIconTab = 6;
		bool flag = typeInventory == 4;
		if (flag)
		{
			this.indexIconTab = 9;
		}
	}

	/// <summary>
	/// Prices are removed only when shown from GameCanvas.tabAllScr; from other screens the items
	/// keep any price set earlier.
	/// </summary>
	public override void setWhenShow()
	{
		bool flag = GameCanvas.currentScreen == GameCanvas.tabAllScr;
		if (flag)
		{
			bool flag2 = this.typeNPCShop == 1;
			if (flag2)
			{
				for (int i = 0; i < Player.vecInvenClan.size(); i++)
				{
					MainItem item = (MainItem)Player.vecInvenClan.elementAt(i);
					bool flag3 = item != null;
					if (flag3)
					{
						item.removePrice();
					}
				}
			}
			else
			{
				bool flag4 = this.typeNPCShop == 4;
				if (flag4)
				{
					for (int j = 0; j < Player.vecChest.size(); j++)
					{
						MainItem item2 = (MainItem)Player.vecChest.elementAt(j);
						bool flag5 = item2 != null;
						if (flag5)
						{
							item2.removePrice();
						}
					}
				}
				else
				{
					for (int k = 0; k < Player.vecInventory.size(); k++)
					{
						MainItem item3 = (MainItem)Player.vecInventory.elementAt(k);
						bool flag6 = item3 != null;
						if (flag6)
						{
							item3.removePrice();
						}
					}
				}
			}
		}
		base.setWhenShow();
	}

	public void setTypeInven(sbyte type)
	{
		this.typeNPCShop = type;
	}

	public override void update()
	{
		base.update();
		bool flag = this.itemCur != null;
		if (flag)
		{
			base.updateShowInfo();
		}
	}

	/// <summary>
	/// Returns null unless the item list has focus (tab type 1). It also sets itemCur, the info
	/// height and the comparison info vecInfoSS for the selected item.
	/// </summary>
	public override mVector getMenuActionItem()
	{
		mVector vec = null;
		bool flag = GameCanvas.currentScreen != null && GameCanvas.currentScreen.getCurTypetab(1);
		if (flag)
		{
			MainItem item = (MainItem)this.vecShop.elementAt(this.mainSelect);
			bool flag2 = item != null;
			if (flag2)
			{
				this.itemCur = item;
			}
			else
			{
				this.itemCur = null;
			}
			bool flag3 = this.itemCur != null;
			if (flag3)
			{
				this.setListTabInfo(this.itemCur.hItemInfo, 2);
				vec = this.itemCur.getActionInven(this.typeNPCShop);
				this.vecInfoSS = MainItem.getInfoSS(this.itemCur);
			}
			this.list_Info.resetList();
		}
		return vec;
	}

	public override void getItemCurNew(bool isSetlist)
	{
		base.getItemCurNew(isSetlist);
		// Hides the info popup once more after the base has moved the selection.
		this.resetShowInfo();
	}

	public void initCmd()
	{
		this.cmdUseItem = new iCommand(Lang.useItem, 2, this);
		this.cmdUsePotion = new iCommand(Lang.use, 6, this);
		this.cmdRemoveItem = new iCommand(Lang.remove, 3, this);
		this.cmdSell = new iCommand(Lang.cmdSell, 4, this);
		this.cmdAutoUse_MpHp = new iCommand(Lang.autoUse + ": " + Lang.on, 7, this);
		this.cmdCancelAutoUse_MpHp = new iCommand(Lang.autoUse + ": " + Lang.off, 8, this);
		this.cmdAddHotKey = new iCommand(Lang.addHotKey, 9, this);
		this.cmdCancelHotKey = new iCommand(Lang.cancelHotKey, 10, this);
		this.cmdAddItemToSellChat = new iCommand(Lang.kygui, 11, this);
		this.cmdChestAdd = new iCommand(Lang.catvao, 12, this);
		this.cmdChestRemove = new iCommand(Lang.layra, 13, this);
		this.cmdAddPotionToSellChat = new iCommand(Lang.kygui, 14, this);
		this.cmdLVupStone = new iCommand(Lang.level_up, 15, this);
		this.cmdUnMount = new iCommand(Lang.unMount, 16, this);
	}

	/// <summary>
	/// Opens a waiting dialog first. A potion stack above 10 opens the quantity menu. A smaller
	/// stack sells one potion, and any other item sells whole. Each direct request ends the dialog
	/// and opens a new waiting one.
	/// </summary>
	private void doSellItem()
	{
		GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
		bool flag = this.itemCur != null;
		if (flag)
		{
			bool flag2 = this.itemCur.typeObject == 4;
			if (flag2)
			{
				bool flag3 = this.itemCur.numPotion > this.soluong[1];
				if (flag3)
				{
					this.setCMD_SellItem(this.itemCur.numPotion);
				}
				else
				{
					GlobalService.gI().request_sellPotion(this.typeNPCShop, this.itemCur.idSlot, 1);
					GameCanvas.end_Dialog("Tab_Inventory doSellItem 1");
					GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
				}
			}
			else
			{
				GlobalService.gI().request_sellItem(this.typeNPCShop, this.itemCur.idSlot);
				GameCanvas.end_Dialog("Tab_Inventory doSellItem 2");
				GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
			}
		}
	}

	/// <summary>
	/// Offers each fixed amount the stack can cover, then Sell All for the whole stack, all as
	/// command 5 with the amount as subIndex. Example: 50 potions gives 1, 10 and Sell All (50);
	/// 999 is dropped.
	/// </summary>
	private void setCMD_SellItem(int num)
	{
		mVector vec = new mVector("setCMD_SellItem");
		for (int i = 0; i < this.soluong.Length; i++)
		{
			bool flag = num >= this.soluong[i];
			if (flag)
			{
				iCommand cmd = new iCommand(string.Empty + this.soluong[i], 5, this.soluong[i], this);
				vec.addElement(cmd);
			}
		}
		iCommand cmDsell = new iCommand(Lang.sellAll, 5, num, this);
		vec.addElement(cmDsell);
		GameCanvas.Start_Menu_DiaLog(Lang.sell + " " + Lang.numitem, vec);
	}

	private void doRemoveLockedItem()
	{
		mVector vec = new mVector();
		vec.addElement(GameCanvas.requestPopup.cmdRemoveItemLocked);
		GameCanvas.Start_Request_Buy_Popup(Lang.notified_remove_itemLocked, this.itemCur, this.typeNPCShop, vec);
	}

	private void doRemovePotion()
	{
		mVector vec = new mVector();
		vec.addElement(GameCanvas.requestPopup.cmdRemoveItemLocked);
		GameCanvas.Start_Request_Buy_Popup(Lang.notified_remove_potion, this.itemCur, this.typeNPCShop, vec);
	}

	public override void commandPointer(int index, int subIndex)
	{
		switch (index)
		{
		// Every case returns early without an item, except case 4, which checks inside doSellItem,
		// and case 5, which opens its waiting dialog first. Case 3 removes a tradeable non-potion
		// at once. Tradeable potions and untradeable items get a confirmation popup instead.
		case 2:
		{
			bool flag = this.itemCur == null;
			if (flag)
			{
				return;
			}
			this.doUseUnLockItem();
			break;
		}
		case 3:
		{
			bool flag2 = this.itemCur == null;
			if (flag2)
			{
				return;
			}
			bool isCanTrade = this.itemCur.isCanTrade;
			if (isCanTrade)
			{
				bool flag3 = this.itemCur.typeObject != 4;
				if (flag3)
				{
					GlobalService.gI().remove_Item(this.typeNPCShop, this.itemCur.typeObject, this.itemCur.idSlot);
				}
				else
				{
					this.doRemovePotion();
				}
			}
			else
			{
				this.doRemoveLockedItem();
			}
			break;
		}
		case 4:
			this.doSellItem();
			break;
		case 5:
			GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
			bool flag4 = this.itemCur == null;
			if (flag4)
			{
				return;
			}
			// subIndex carries the amount chosen in the setCMD_SellItem menu.
			GlobalService.gI().request_sellPotion(this.typeNPCShop, this.itemCur.idSlot, subIndex);
			GameCanvas.end_Dialog("Tab_Inventory commandPointer 5");
			GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
			break;
		case 6:
		{
			// Cases 6 to 10 act only on potions (typeObject 4); cases 7 to 10 also need a player
			// on screen.
			bool flag5 = this.itemCur == null || this.itemCur.typeObject != 4;
			if (flag5)
			{
				return;
			}
			this.itemCur.Use_Item(this.typeNPCShop);
			break;
		}
		case 7:
		{
			bool flag6 = GameScreen.player == null;
			if (flag6)
			{
				return;
			}
			bool flag7 = this.itemCur == null || this.itemCur.typeObject != 4;
			if (flag7)
			{
				return;
			}
			Player.set_auto_mp_hp(this.itemCur);
			break;
		}
		case 8:
		{
			bool flag8 = GameScreen.player == null;
			if (flag8)
			{
				return;
			}
			bool flag9 = this.itemCur == null || this.itemCur.typeObject != 4;
			if (flag9)
			{
				return;
			}
			Player.remove_auto_mp_hp(this.itemCur);
			break;
		}
		case 9:
		{
			bool flag10 = GameScreen.player == null;
			if (flag10)
			{
				return;
			}
			bool flag11 = this.itemCur == null || this.itemCur.typeObject != 4;
			if (flag11)
			{
				return;
			}
			Hotkey.addHotKeyPotion(this.itemCur);
			break;
		}
		case 10:
		{
			bool flag12 = GameScreen.player == null;
			if (flag12)
			{
				return;
			}
			bool flag13 = this.itemCur == null || this.itemCur.typeObject != 4;
			if (flag13)
			{
				return;
			}
			Hotkey.removeHotKeyPotion(this.itemCur);
			break;
		}
		case 11:
		{
			bool flag14 = this.itemCur == null;
			if (flag14)
			{
				return;
			}
			this.itemCur.chatSell_Item(this.itemCur.idSlot);
			break;
		}
		case 12:
		{
			bool flag15 = this.itemCur == null;
			if (flag15)
			{
				return;
			}
			GlobalService.gI().chest_action(0, this.itemCur.typeObject, this.itemCur.idSlot);
			break;
		}
		case 13:
		{
			bool flag16 = this.itemCur == null;
			if (flag16)
			{
				return;
			}
			GlobalService.gI().chest_action(1, this.itemCur.typeObject, this.itemCur.idSlot);
			break;
		}
		case 14:
		{
			bool flag17 = this.itemCur == null;
			if (flag17)
			{
				return;
			}
			this.itemCur.chatSell_Potion(this.itemCur.idSlot, this.itemCur.numPotion);
			break;
		}
		case 15:
		{
			bool flag18 = this.itemCur == null;
			if (flag18)
			{
				return;
			}
			// Refuses to open the upgrade screen when the inventory is already at
			// Player.maxInventory.
			bool flag19 = Player.vecInventory.size() >= Player.maxInventory;
			if (flag19)
			{
				GameCanvas.serverMess.addVecMess(Lang.InventoryFull, GameScreen.player, false);
				return;
			}
			// Loads the item into the stone upgrade tab and shows that tab alone on the shop
			// screen over the game, with the item list focused.
			mVector vec = new mVector("Readmess nangcap dakham");
			GameCanvas.tab_lvupStone.doBegin(this.itemCur);
			vec.addElement(GameCanvas.tab_lvupStone);
			GameCanvas.tabShopScr.addVecTab(vec);
			GameCanvas.tabShopScr.idSelect = 0;
			GameCanvas.tabShopScr.Show(GameCanvas.game);
			GameCanvas.tabShopScr.setTypeTab(1);
			GameCanvas.tabShopScr.setTabSelect();
			break;
		}
		case 16:
		{
			bool flag20 = GameScreen.player == null;
			if (flag20)
			{
				return;
			}
			bool flag21 = this.itemCur == null || this.itemCur.typeObject != 4;
			if (flag21)
			{
				return;
			}
			// Only while mounted: it stops auto-use of the mount's potion before asking the server
			// to unmount.
			bool isMount = GameScreen.player.isMount;
			if (isMount)
			{
				Player.remove_auto_mp_hp(Player.potion_mount_autouse);
				GlobalService.gI().mount_remove();
			}
			break;
		}
		}
		base.commandPointer(index, subIndex);
	}

	/// <summary>
	/// Asks for confirmation when the item is tradeable and its idClass is 1 to 4 and equals the
	/// player's; every other item is used directly. Example: idClass 2 with a class-2 player shows
	/// the popup.
	/// </summary>
	private void doUseUnLockItem()
	{
		bool flag = this.itemCur.isCanTrade && this.itemCur.idClass > 0 && this.itemCur.idClass < 5 && this.itemCur.idClass == GameScreen.player.idClass;
		if (flag)
		{
			mVector vec = new mVector();
			vec.addElement(GameCanvas.requestPopup.cmdOk_useItem);
			GameCanvas.Start_Request_Buy_Popup(Lang.notified_use_unlock_item, this.itemCur, this.typeNPCShop, vec);
		}
		else
		{
			GlobalService.gI().useItem(this.typeNPCShop, this.itemCur.typeObject, this.itemCur.idSlot);
		}
	}
}
