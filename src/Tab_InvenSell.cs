/*
 * Shows and drives the chat-sell stall of the character idPlayer: its list of items, their prices,
 * the seller's advertising line and, for the local player's own stall, the coins held by the
 * stall. Each key, touch or data refresh changes mainSelect and then calls getItemCurNew, which
 * scrolls the list to the row, sets itemCur and rebuilds the commands through getMenuActionItem
 * and setPosCmd. initCmd creates the shared static commands, and their indices 2 to 7 come back
 * through commandPointer as server requests. Item names and the advertising line that are too wide
 * scroll sideways, driven by the xxCm and xxxCm counters in update.
 */
using System;
using UnityEngine;

public class Tab_InvenSell : MainTab {

	public MainItem itemCur;

	/// <summary>
	/// Static, so every instance shares these; initCmd overwrites them each time it is called, and
	/// their indices match the cases in commandPointer.
	/// </summary>
	public static iCommand cmdRemove;

	public static iCommand cmdSell;

	public static iCommand cmdEndSell;

	public static iCommand cmdGetMonney;

	public static iCommand cmdBuyItem;

	public static iCommand cmdChangeAutoChat;

	/// <summary>
	/// Vertical scroller for the item rows; its cmx is the scroll offset in pixels, and paint,
	/// getItemCurNew and updatePointer all use it.
	/// </summary>
	public ListNew list;

	private int wItem;

	private int hItem;

	private int w2cmd;

	/// <summary>
	/// Height of the header strip above the rows, which holds the advertising line and the coin
	/// total; every row y is offset by it.
	/// </summary>
	private int hPlus;

	/// <summary>
	/// Passed to the item's getActionInven and getActionShop so they return the actions for a
	/// chat-sell stall.
	/// </summary>
	private sbyte typeNPCShop;

	public mVector vecShop = new mVector("vecShop");

	public mVector cmdList = new mVector("vecCmd");

	public MainObject objSell = new MainObject();

	/// <summary>
	/// countxx, xxCm and timeRun_xxCm drive the sideways scrolling of the selected item's name; the
	/// three xxx fields do the same for the advertising line.
	/// </summary>
	public int countxx;

	public int xxCm;

	public long timeRun_xxCm;

	public int countxxx;

	public int xxxCm;

	public long timeRun_xxxCm;

	/// <summary>
	/// mainSelect starts at -1, so no row is selected until a key or touch picks one.
	/// </summary>
	public Tab_InvenSell(string name, int idPlayer)
	{
		this.typeTab = 7;
		this.typeNPCShop = 3;
		this.nameTab = name;
		this.idPlayer = idPlayer;
		// getVec hands back the seller object's own vecChatSell field, so the tab reads that same
		// list and sees changes made to it. The empty vector is used only when the object cannot
		// be found.
		this.vecShop = this.getVec(idPlayer);
		bool flag = this.vecShop == null;
		if (flag)
		{
			this.vecShop = new mVector();
		}
		// Can be null; paint and update_cmx_autochat check for that before reading strSellChat.
		this.objSell = GameScreen.findCharInMap(idPlayer, 0);
		this.mainSelect = -1;
		this.hItem = 23;
		this.wItem = mImage.getImageWidth(AvMain.imgTab[4].image);
		this.w2cmd = 0;
		this.hPlus = 20;
		this.itemCur = (MainItem)this.vecShop.elementAt(this.mainSelect);
		this.set_wh(5);
		this.beginFocus();
	}

	/// <summary>
	/// Returns null when MainObject.get_Object finds no object for the id.
	/// </summary>
	public mVector getVec(int idPlayer)
	{
		MainObject obj = MainObject.get_Object(idPlayer, 0);
		bool flag = obj != null;
		mVector result;
		if (flag)
		{
			result = obj.vecChatSell;
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// The argument is not read; the scroll range comes only from vecShop.
	/// </summary>
	public void set_wh(int maxInventory)
	{
		// Scroll limit equals the height of all rows minus the visible area, plus the header.
		// Example: 5 items × (23 + 0) = 115; with hPaintInTab 100 and hPlus 20 this gives 115 −
		// 100 + 20 = 35 pixels of scroll.
		int count = this.vecShop.size() * (this.hItem + this.w2cmd) - MainTab.hPaintInTab + this.hPlus;
		this.list = new ListNew(MainTab.xPaintInTab, MainTab.yPaintInTab + this.hPlus, MainTab.wPaintInTab, MainTab.hPaintInTab - this.hPlus, 0, 0, count, true);
	}

	/// <summary>
	/// Called when the tab gains focus. It drops the old commands and rebuilds them for the current
	/// selection. It rebuilds the list last, so the list size matches vecShop even if the stall
	/// changed while the tab was away.
	/// </summary>
	public override void beginFocus()
	{
		base.beginFocus();
		this.cmdList.removeAllElements();
		this.resetShowInfo();
		this.getItemCurNew(true);
		this.setPosCmd(this.getMenuActionItem());
		this.set_wh(this.vecShop.size());
	}

	public void update_cmx_nameTab(MainItem item)
	{
		// Width of the name as drawn by MainItem.paintName: 8 pixels for each rarity step, plus
		// the text width in its colour font, plus 5.
		int w = (int)item.nRare * 8 + AvMain.setTextColor(item.colorName, 1).getWidth(item.namepaint) + 5;
		bool flag = w > MainTab.wPaintInTab - this.wItem;
		if (flag)
		{
			// How far the name overflows the space to the right of the icon. Example: w 150,
			// available 120 gives lim 30, so xxCm steps from 0 down to −30, one pixel per update.
			int lim = CRes.abs(w - (MainTab.wPaintInTab - this.wItem));
			bool flag2 = CRes.abs(this.xxCm) < lim;
			if (flag2)
			{
				// Scrolling starts only after timeRun_xxCm has passed, which gives the 2000 ms
				// pause that resetnameTab sets.
				bool flag3 = this.timeRun_xxCm - GameCanvas.timeNow < 0L;
				if (flag3)
				{
					this.xxCm--;
				}
			}
			else
			{
				// Once fully scrolled, it holds for 40 more updates and then jumps back to the
				// start.
				this.countxx++;
				bool flag4 = this.countxx > 40;
				if (flag4)
				{
					this.resetnameTab();
				}
			}
		}
	}

	public override void resetnameTab()
	{
		this.xxCm = 0;
		this.countxx = 0;
		this.timeRun_xxCm = GameCanvas.timeNow + 2000L;
	}

	/// <summary>
	/// Same marquee scheme as update_cmx_nameTab, applied to the seller's strSellChat in the header
	/// strip. It does nothing when there is no seller object or the text is empty.
	/// </summary>
	public void update_cmx_autochat()
	{
		bool flag = this.objSell == null || this.objSell.strSellChat.Equals(string.Empty);
		if (!flag)
		{
			// Reserves room for the coin icon and amount on the right and the label on the left
			// before deciding whether the text overflows.
			int ws = AvMain.fra_Money.frameWidth + mFont.pixel_yellow.getWidth(string.Empty + Player.ChestSellcoin) + mFont.pixel_white.getWidth("Rao: ") + 7;
			int w = mFont.pixel_white.getWidth(this.objSell.strSellChat);
			bool flag2 = w > MainTab.wPaintInTab - ws;
			if (flag2)
			{
				int lim = CRes.abs(w - (MainTab.wPaintInTab - ws));
				bool flag3 = CRes.abs(this.xxxCm) < lim;
				if (flag3)
				{
					bool flag4 = this.timeRun_xxxCm - GameCanvas.timeNow < 0L;
					if (flag4)
					{
						this.xxxCm--;
					}
				}
				else
				{
					this.countxxx++;
					bool flag5 = this.countxxx > 40;
					if (flag5)
					{
						this.reset_autochat();
					}
				}
			}
		}
	}

	public void reset_autochat()
	{
		this.xxxCm = 0;
		this.countxxx = 0;
		this.timeRun_xxxCm = GameCanvas.timeNow + 2000L;
	}

	/// <summary>
	/// Draw order: header strip first, then the rows clipped and shifted by the scroll offset, then
	/// the info popup. The transform is reset before the base tab and the touch command buttons are
	/// painted.
	/// </summary>
	public override void paint(mGraphics g)
	{
		int ws = 0;
		int ys = MainTab.yPaintInTab + 2;
		// Only the owner sees the coin total. For another player's stall ws stays 0, so the
		// advertising clip below spans nearly the full width.
		bool flag = this.idPlayer == GameScreen.player.ID;
		if (flag)
		{
			ws = AvMain.fra_Money.frameWidth + mFont.pixel_yellow.getWidth(string.Empty + Player.ChestSellcoin);
			int xs = MainTab.xPaintInTab + MainTab.wPaintInTab - 2 - ws;
			AvMain.paintIconString(g, string.Empty + Player.ChestSellcoin, mFont.small_yellow, AvMain.fra_Money, 1, 0, xs, ys, 0, 0, null);
		}
		bool flag2 = this.objSell != null && !this.objSell.strSellChat.Equals(string.Empty);
		if (flag2)
		{
			int ws2 = mFont.pixel_white.getWidth(Lang.loirao + ": ");
			mFont.pixel_white.drawString(g, Lang.loirao + ": ", MainTab.xPaintInTab + 2, ys, 0);
			// Clips the advertising text between its label and the coin total, so the negative
			// xxxCm offset slides it behind the label edge.
			g.setClip(MainTab.xPaintInTab + ws2, MainTab.yPaintInTab, MainTab.wPaintInTab - ws - 5 - ws2, this.hPlus);
			mFont.pixel_white.drawString(g, this.objSell.strSellChat, MainTab.xPaintInTab + 2 + ws2 + this.xxxCm, ys, 0);
		}
		bool flag3 = this.vecShop.size() <= 0;
		if (flag3)
		{
			mFont.pixel_red.drawString(g, Lang.chatSell_Err_2, MainTab.xPaintInTab + 2, ys + 15, 0);
		}
		g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab + this.hPlus, MainTab.wPaintInTab, MainTab.hPaintInTab - this.hPlus);
		// Rows are laid out in list space and shifted up by cmx. The highlight and row maths
		// therefore use unscrolled y values.
		g.translate(0, -this.list.cmx);
		bool flag4 = this.mainSelect >= 0 && this.vecShop.size() > 0;
		if (flag4)
		{
			g.setColor(color_black_light);
			g.fillRect(MainTab.xPaintInTab + 1, MainTab.yPaintInTab + this.hPlus + this.mainSelect * (this.hItem + this.w2cmd), MainTab.wPaintInTab, this.hItem);
		}
		for (int i = 0; i < this.vecShop.size(); i++)
		{
			MainItem item = (MainItem)this.vecShop.elementAt(i);
			bool flag5 = item != null;
			if (flag5)
			{
				int x = MainTab.xPaintInTab + 2;
				int y = MainTab.yPaintInTab + this.hPlus + 2 + i * (this.hItem + this.w2cmd) + 1;
				int cmx = 0;
				bool flag6 = this.mainSelect == i;
				if (flag6)
				{
					// Only the selected row's name is scrolled sideways.
					cmx = this.xxCm;
				}
				item.paintName(g, x + this.wItem + cmx, y - 2, 0);
				bool flag7 = this.mainSelect == i;
				if (flag7)
				{
					g.setColor(color_black_light);
					// Repaints the highlight over the icon area after drawing the name. A name
					// slid left by xxCm is then hidden behind the icon cell instead of drawing
					// over it.
					g.fillRect(MainTab.xPaintInTab + 1, MainTab.yPaintInTab + this.hPlus + this.mainSelect * (this.hItem + this.w2cmd), this.wItem + 2, this.hItem);
				}
				item.paint(g, x, y, this.wItem, true, true);
				g.drawRegion(AvMain.imgTab[4], 0, 0, mImage.getImageWidth(AvMain.imgTab[4].image), mImage.getImageHeight(AvMain.imgTab[4].image), 0, x, y, 0);
				int xx = x + this.wItem;
				// Places the price under the name, near the bottom of the icon cell, using the
				// icon width as the cell height.
				int yy = y + this.wItem - mFont.pixel_yellow.getHeight() + 3;
				AvMain.paintIconString(g, string.Empty + item.priceSellCoin, mFont.small_yellow, AvMain.fra_Money, 1, 0, xx, yy, 0, 0, null);
				bool flag8 = this.mainSelect == i;
				if (flag8)
				{
					g.drawImage(AvMain.imgFocus_rec, x, y, 0);
				}
			}
		}
		base.ShowInfo(g, this.itemCur, null, MainTab.xInfo, MainTab.yInfo, 0);
		GameCanvas.resetTrans(g);
		base.paint(g);
		// On touch screens the command buttons built by setPosCmd are drawn here, after the
		// translation has been reset.
		bool flag9 = GameCanvas.isTouch && this.cmdList != null && GameCanvas.getShowCmd();
		if (flag9)
		{
			for (int j = 0; j < this.cmdList.size(); j++)
			{
				iCommand cmd = (iCommand)this.cmdList.elementAt(j);
				cmd.paint(g, cmd.xCmd, cmd.yCmd);
			}
		}
	}

	/// <summary>
	/// Runs after the stall contents change. It pulls the selection back to the last row if items
	/// were removed; an empty stall gives −1.
	/// </summary>
	public override void updateInfo()
	{
		base.updateInfo();
		bool flag = this.mainSelect >= this.vecShop.size();
		if (flag)
		{
			this.mainSelect = this.vecShop.size() - 1;
		}
		this.getItemCurNew(true);
	}

	/// <summary>
	/// Hides the info popup while the list scrolls or a finger is down, and shows it again once the
	/// list is still. It then advances every marquee each frame.
	/// </summary>
	public override void update()
	{
		base.update();
		int oldX = this.list.cmx;
		this.list.moveCamera();
		bool flag = this.list.cmx != oldX || this.list.pointerIsDowning;
		if (flag)
		{
			this.resetShowInfo();
		}
		else
		{
			bool flag2 = this.itemCur != null;
			if (flag2)
			{
				base.updateShowInfo();
			}
		}
		bool flag3 = this.itemCur != null;
		if (flag3)
		{
			this.update_cmy_Info(this.itemCur.hItemInfo, MainTab.hInfo - GameCanvas.hText - 5);
			this.update_cmx_Info(this.itemCur);
			this.update_cmx_nameTab(this.itemCur);
		}
		this.update_cmx_autochat();
		// Clears the notice once the list is scrolled to within 5 pixels of its end.
		bool flag4 = this.list.cmx > this.list.cmxLim - 5 && this.ispaint_Noti;
		if (flag4)
		{
			this.ispaint_Noti = false;
		}
	}

	/// <summary>
	/// Keys act only while the item list has focus (tab type 1). Key 2 hands focus back to type 0.
	/// Key 1 and key 3 move the selection by one row, clamped to 0 and to size − 1.
	/// </summary>
	public override void updatekey()
	{
		base.updatekey();
		bool updateInfo = false;
		bool flag = GameCanvas.currentScreen.getCurTypetab(1);
		if (flag)
		{
			bool keyMove = GameCanvas.keyMove(2);
			if (keyMove)
			{
				GameCanvas.currentScreen.setTypeTab(0);
				GameCanvas.clearKeyMove(2);
				updateInfo = true;
			}
			else
			{
				bool keyMove2 = GameCanvas.keyMove(1);
				if (keyMove2)
				{
					this.mainSelect--;
					bool flag2 = this.mainSelect < 0;
					if (flag2)
					{
						this.mainSelect = 0;
					}
					updateInfo = true;
					GameCanvas.clearKeyMove(1);
				}
				else
				{
					bool keyMove3 = GameCanvas.keyMove(3);
					if (keyMove3)
					{
						this.mainSelect++;
						bool flag3 = this.mainSelect > this.vecShop.size() - 1;
						if (flag3)
						{
							this.mainSelect = this.vecShop.size() - 1;
						}
						updateInfo = true;
						GameCanvas.clearKeyMove(3);
					}
				}
			}
			bool flag4 = updateInfo;
			if (flag4)
			{
				this.getItemCurNew(true);
			}
		}
	}

	/// <summary>
	/// The isSetList argument is ignored: the method always decides for itself whether to scroll.
	/// </summary>
	public void getItemCurNew(bool isSetList)
	{
		this.resetShowInfo();
		this.setPosCmd(null);
		// yItem is the row's top in list space. lim is the lowest top that still fits a whole row
		// in the visible window.
		int yItem = this.hPlus + this.mainSelect * (this.hItem + this.w2cmd);
		int lim = MainTab.hPaintInTab + this.list.cmx - (this.hItem + this.w2cmd);
		// Scrolls when the row is below the window or above cmx. Example: row 6, pitch 23, hPlus
		// 20 gives yItem 158; with cmx 0 and hPaintInTab 100, lim is 77, so setToX(138) brings the
		// row to the top.
		bool flag = yItem > lim || yItem - this.hPlus < this.list.cmx;
		if (flag)
		{
			isSetList = true;
		}
		else
		{
			isSetList = false;
		}
		bool flag2 = isSetList;
		if (flag2)
		{
			// Aligns the selected row with the top of the view.
			this.list.setToX(this.mainSelect * (this.hItem + this.w2cmd));
			isSetList = false;
		}
		this.itemCur = (MainItem)this.vecShop.elementAt(this.mainSelect);
		bool flag3 = this.mainSelect >= 0;
		if (flag3)
		{
			// With no selection the commands stay cleared, because setPosCmd(null) above already
			// emptied them.
			this.setPosCmd(this.getMenuActionItem());
		}
	}

	/// <summary>
	/// Turns an action list into on-screen commands. With more than MainTab.sizeSetPos entries,
	/// only cmdMenu is shown. Otherwise, on touch each command gets a button position. Without
	/// touch the first three become the left, center and right soft keys.
	/// </summary>
	public override void setPosCmd(mVector vec)
	{
		this.left = null;
		this.center = null;
		this.cmdList.removeAllElements();
		bool flag = vec == null;
		if (!flag)
		{
			bool flag2 = vec.size() > MainTab.sizeSetPos;
			if (flag2)
			{
				bool isTouch = GameCanvas.isTouch;
				if (isTouch)
				{
					this.cmdMenu = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, MainTab.wInfo, this.cmdMenu, 1, MainTab.sizeSetPos, 1);
					this.cmdList.addElement(this.cmdMenu);
				}
				else
				{
					this.center = this.cmdMenu;
				}
			}
			else
			{
				// cmdList now refers to the caller's vector itself, so paint and updatePointer
				// walk that same list.
				this.cmdList = vec;
				for (int i = 0; i < this.cmdList.size(); i++)
				{
					iCommand cmd = (iCommand)vec.elementAt(i);
					bool flag3 = cmd != null;
					if (flag3)
					{
						bool isTouch2 = GameCanvas.isTouch;
						if (isTouch2)
						{
							cmd = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, MainTab.wInfo, cmd, i, MainTab.sizeSetPos, this.cmdList.size());
						}
						else
						{
							bool flag4 = i == 0;
							if (flag4)
							{
								this.left = cmd;
							}
							bool flag5 = i == 1;
							if (flag5)
							{
								this.center = cmd;
							}
							bool flag6 = i == 2;
							if (flag6)
							{
								this.right = cmd;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds the action list for the selection and sets itemCur as a side effect. While the local
	/// player is selling, the only action is End Sell, whichever stall is shown.
	/// </summary>
	public mVector getMenuActionItem()
	{
		mVector vec = new mVector();
		bool flag = GameCanvas.currentScreen != null;
		if (flag)
		{
			bool flag2 = GameScreen.player != null;
			if (flag2)
			{
				bool isChatSell = GameScreen.player.isChatSell;
				if (isChatSell)
				{
					vec.addElement(Tab_InvenSell.cmdEndSell);
				}
				else
				{
					MainItem item = (MainItem)this.vecShop.elementAt(this.mainSelect);
					bool flag3 = item != null;
					if (flag3)
					{
						this.itemCur = item;
					}
					else
					{
						this.itemCur = null;
					}
					// Owner's stall: Sell if there are items, the item's own actions, Collect
					// Money if coins are waiting, and always Change Advert.
					bool flag4 = this.idPlayer == GameScreen.player.ID;
					if (flag4)
					{
						bool flag5 = this.vecShop.size() > 0;
						if (flag5)
						{
							vec.addElement(Tab_InvenSell.cmdSell);
						}
						bool flag6 = this.itemCur != null;
						if (flag6)
						{
							this.setListTabInfo(this.itemCur.hItemInfo, 2);
							vec.addElementVecCmd(this.itemCur.getActionInven(this.typeNPCShop));
						}
						bool flag7 = Player.ChestSellcoin > 0;
						if (flag7)
						{
							vec.addElement(Tab_InvenSell.cmdGetMonney);
						}
						vec.addElement(Tab_InvenSell.cmdChangeAutoChat);
					}
					else
					{
						// Someone else's stall: the item's shop actions replace the list, so an
						// empty row gives an empty list.
						bool flag8 = this.itemCur != null;
						if (flag8)
						{
							this.setListTabInfo(this.itemCur.hItemInfo, 2);
							vec = this.itemCur.getActionShop(this.typeNPCShop);
						}
					}
				}
			}
			this.list_Info.resetList();
		}
		return vec;
	}

	/// <summary>
	/// Converts a tap into a row. Example: a tap 50 pixels below the header with cmx 0 gives 50 /
	/// 23 = row 2. Rows past the end are ignored. A valid tap also gives the list focus and
	/// refreshes the commands.
	/// </summary>
	public override void updatePointer()
	{
		bool flag = GameCanvas.isPoint(MainTab.xPaintInTab, 0, MainTab.wPaintInTab, MotherCanvas.h, 0);
		if (flag)
		{
			this.list.update_Pos_UP_DOWN();
		}
		bool flag2 = GameCanvas.isPointSelect(MainTab.xPaintInTab, MainTab.yPaintInTab + this.hPlus, MainTab.wPaintInTab, MainTab.hPaintInTab, 0);
		if (flag2)
		{
			int select = (GameCanvas.py[0] - MainTab.yPaintInTab - this.hPlus + this.list.cmx) / (this.hItem + this.w2cmd);
			int sizeSel = this.vecShop.size();
			bool flag3 = select >= 0 && select < sizeSel;
			if (flag3)
			{
				bool flag4 = select != this.mainSelect;
				if (flag4)
				{
					this.mainSelect = select;
				}
				bool flag5 = !GameCanvas.currentScreen.getCurTypetab(1);
				if (flag5)
				{
					GameCanvas.currentScreen.setTypeTab(1);
				}
				this.getItemCurNew(false);
			}
		}
		bool flag6 = this.cmdList != null;
		if (flag6)
		{
			for (int i = 0; i < this.cmdList.size(); i++)
			{
				iCommand cmd = (iCommand)this.cmdList.elementAt(i);
				bool flag7 = cmd != null;
				if (flag7)
				{
					cmd.updatePointer();
				}
			}
		}
		base.updatePointer();
	}

	public override void setPosInfo()
	{
		base.setPosInfo();
		bool flag = this.itemCur != null;
		if (flag)
		{
			this.setListTabInfo(this.itemCur.hItemInfo, 2);
		}
		int xx = MainTab.xPaintInTab + MainTab.w2Box + this.wItem;
		// Anchors the info popup beside the selected row. The row pitch here is the icon width
		// plus MainTab.w2Box.
		int yy = MainTab.yPaintInTab + MainTab.w2Box + this.mainSelect * (this.wItem + MainTab.w2Box);
		this.setPosInfo(xx + MainTab.wItemCur + MainTab.wItemCur / 2, yy + mImage.getImageHeight(AvMain.imgFocus_rec.image) - 5 + mImage.getImageWidth(AvMain.imgTab[4].image) + this.wItem / 2);
	}

	/// <summary>
	/// Opens a text input whose send command copies the caption and index of
	/// InputDialog.cmdSendAutoChatSell.
	/// </summary>
	public void doSet_AutoChat()
	{
		iCommand cmd = new iCommand(InputDialog.cmdSendAutoChatSell.caption, (int)InputDialog.cmdSendAutoChatSell.indexMenu);
		GameCanvas.subDialog = GameCanvas.Start_Input_Dialog(Lang.chatsell_AutoChat, cmd, false, Lang.loirao, 50);
	}

	/// <summary>
	/// Viewing another player's stall creates only Buy. Your own stall creates Remove, Sell, End
	/// Sell, Collect Money and Change Advert. Must run before getMenuActionItem reads the statics.
	/// </summary>
	public void initCmd()
	{
		bool flag = GameScreen.player != null;
		if (flag)
		{
			bool flag2 = this.idPlayer != GameScreen.player.ID;
			if (flag2)
			{
				Tab_InvenSell.cmdBuyItem = new iCommand(Lang.buy, 6, this);
			}
			else
			{
				Tab_InvenSell.cmdRemove = new iCommand(Lang.chatsell_remove, 2, this);
				Tab_InvenSell.cmdSell = new iCommand(Lang.chatSell, 3, this);
				Tab_InvenSell.cmdEndSell = new iCommand(Lang.chatsell_endSell, 4, this);
				Tab_InvenSell.cmdGetMonney = new iCommand(Lang.chatsell_getmoney, 5, this);
				Tab_InvenSell.cmdChangeAutoChat = new iCommand(Lang.loirao, 7, this);
			}
		}
	}

	/// <summary>
	/// Each case returns early when its guard fails. Otherwise it sends one GlobalService request
	/// and then falls through to base.commandPointer.
	/// </summary>
	public override void commandPointer(int index, int subIndex)
	{
		switch (index)
		{
		// Shows the full action list as a choose menu.
		case 1:
		{
			mVector vec = this.getMenuActionItem();
			bool flag = vec != null;
			if (flag)
			{
				GameCanvas.menu.startAt(vec, 2, Lang.choose, true);
			}
			break;
		}
		case 2:
		{
			bool flag2 = this.itemCur == null;
			if (flag2)
			{
				return;
			}
			GlobalService.gI().chatsell_removeItem(this.itemCur.typeObject, this.itemCur.idSlot);
			break;
		}
		case 3:
		{
			// Refuses when the stall is empty while the player is already selling. Otherwise
			// checkStartSell must pass before the advert text is sent.
			bool flag3 = this.vecShop.size() <= 0 && GameScreen.player.isChatSell;
			if (flag3)
			{
				return;
			}
			bool flag4 = this.checkStartSell();
			if (flag4)
			{
				GlobalService.gI().chatsell_startsell(GameScreen.player.strSellChat);
			}
			break;
		}
		case 4:
		{
			bool isChatSell = GameScreen.player.isChatSell;
			if (isChatSell)
			{
				GlobalService.gI().chatsell_endsell();
			}
			break;
		}
		case 5:
		{
			bool flag5 = Player.ChestSellcoin <= 0;
			if (flag5)
			{
				return;
			}
			GlobalService.gI().chatsell_getMoney();
			break;
		}
		case 6:
		{
			bool flag6 = this.itemCur == null;
			if (flag6)
			{
				return;
			}
			GlobalService.gI().chatsell_buyitem(this.idPlayer, this.itemCur.typeObject, this.itemCur.idSlot);
			break;
		}
		case 7:
			this.doSet_AutoChat();
			break;
		}
		base.commandPointer(index, subIndex);
	}

	/// <summary>
	/// Fails with a server message if the stall is empty. Otherwise it scans characters near the
	/// player: any one within 10 pixels vertically that shows a board icon or is already selling
	/// blocks the start. The tab is then closed and that character pops up a random refusal line.
	/// </summary>
	private bool checkStartSell()
	{
		bool flag = true;
		MainObject conT = null;
		bool flag2 = GameCanvas.currentScreen == GameCanvas.game && GameScreen.player != null;
		if (flag2)
		{
			conT = GameScreen.player;
		}
		bool flag3 = this.vecShop.size() <= 0;
		bool result;
		if (flag3)
		{
			GameCanvas.serverMess.addVecMess(Lang.chatSell_Err_1, conT, false);
			result = false;
		}
		else
		{
			mVector vec = GameScreen.player.findVecNearFocus(32);
			for (int i = 0; i < vec.size(); i++)
			{
				MainObject _object = (MainObject)vec.elementAt(i);
				// A character is skipped when it is null, when it has no board icon and is not
				// selling, or when it is more than 10 pixels away vertically.
				bool flag4 = _object == null || (_object.iconBoard == -1 && !_object.isChatSell) || (int)CRes.abs(_object.y - GameScreen.player.y) > 10;
				if (!flag4)
				{
					MainTab.cmdClose.perform();
					_object.strChatPopup = Lang.chatSell_Err_4[CRes.random(Lang.chatSell_Err_4.Length)];
					return false;
				}
			}
			result = flag;
		}
		return result;
	}
}
