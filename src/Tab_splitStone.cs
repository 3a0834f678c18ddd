/// <summary>
/// A tab with a grid of items and a single main slot above it, from which the player places an item
/// and then asks to split it through a confirmation popup. getvecItem copies from vecMainItem only
/// the items with typeObject 3 and a positive enchantPoint, and setList sizes the scrolling grid
/// from that count. Keys and taps move the selection between the main slot (mainSelect 0) and a
/// grid cell (mainSelect 1), and getItemCurNew then refreshes itemCur and the commands. Commands 2
/// to 4 are handled in commandPointer. setDone_vec sets stt to 1, which runs a short effect in
/// update until cmdNext calls doBegin.
/// </summary>
public class Tab_splitStone : MainTab
{
	public Tab_splitStone(string name, mVector vec)
	{
		this.isShowHanhTrang = true;
		this.indexIconTab = 7;
		this.typeTab = 9;
		this.vecMainItem = vec;
		this.nameTab = name;
		// The list's cmx serves as the vertical scroll offset, because paint translates by -cmx
		// before drawing the grid and the main slot.
		this.list = new ListNew(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0, 0, 10, true);
		// Cells are square, and their side comes from the width of the imgTab[4] frame image.
		this.wItem = mImage.getImageWidth(AvMain.imgTab[4].image);
		this.w2c = 20;
		// The main slot is centred horizontally and placed w2c pixels below the top of the tab
		// area.
		this.xItemMain = MainTab.xPaintInTab + (MainTab.wPaintInTab - this.wItem) / 2;
		this.yItemMain = MainTab.yPaintInTab + this.w2c;
		// vecItem is still empty at this point, so setList sizes a two-row grid, and getItemCurNew
		// forces mainSelect to 0 before the next line sets it back to 1.
		this.setList();
		this.getItemCurNew(false);
		this.mainSelect = 1;
		this.select_0 = (this.select_1 = 0);
		this.stt = 0;
		this.tam = 0;
		this.isPaintFocus = true;
	}

	/// <summary>
	/// Resets the tab after a split: it empties the main slot, refilters the grid, selects the
	/// first cell and sets stt to 0, so the add and split commands can be offered again.
	/// </summary>
	public void doBegin()
	{
		this.itemMain = null;
		this.getvecItem();
		this.mainSelect = 1;
		this.select_0 = (this.select_1 = 0);
		this.stt = 0;
		this.tam = 0;
		this.getItemCurNew(true);
		this.isPaintFocus = true;
	}

	public void setList()
	{
		int num = this.vecItem.size();
		this.MAXnumwBox = MainTab.numwItemBox;
		// Ceiling division, so 11 items at 5 per row gives 11/5 = 2 with a remainder, making 3
		// rows, while 10 items gives 2 rows.
		this.MAXnumhBox = ((num % this.MAXnumwBox != 0) ? (num / this.MAXnumwBox + 1) : (num / this.MAXnumwBox));
		// At least two rows are drawn, so an empty or short list still shows a grid.
		if (this.MAXnumhBox < 2)
		{
			this.MAXnumhBox = 2;
		}
		// Places the grid so that it ends at the bottom of the tab area.
		this.yVec = MainTab.yPaintInTab + (MainTab.hPaintInTab - this.MAXnumhBox * (this.wItem + MainTab.w2Box));
		// The grid may not start above the main slot plus two w2c gaps, so a tall grid is pushed
		// down and runs past the bottom of the tab area.
		if (this.yVec < MainTab.yPaintInTab + (this.w2c * 2 + this.wItem))
		{
			this.yVec = MainTab.yPaintInTab + (this.w2c * 2 + this.wItem);
		}
		// This is how many pixels the grid reaches past the bottom of the tab area, and it becomes
		// the scroll limit.
		int num2 = this.yVec + this.MAXnumhBox * (this.wItem + MainTab.w2Box) - (MainTab.yPaintInTab + MainTab.hPaintInTab);
		this.list.setMaxCamera(num2);
	}

	public void getvecItem()
	{
		// vecItem is rebuilt from scratch each time. Null entries are skipped, and qualifying
		// items are added as copies made by setItemtoItem with mode 0.
		this.vecItem.removeAllElements();
		for (int i = 0; i < this.vecMainItem.size(); i++)
		{
			MainItem mainItem = (MainItem)this.vecMainItem.elementAt(i);
			if (mainItem != null)
			{
				MainItem mainItem2 = new MainItem();
				if (mainItem.typeObject == 3 && mainItem.enchantPoint > 0)
				{
					mainItem2 = MainItem.setItemtoItem(mainItem, 0);
					this.vecItem.addElement(mainItem2);
				}
			}
		}
		// The row count depends on how many items passed the filter, so the layout is recomputed.
		this.setList();
	}

	public void setItemMain(MainItem item)
	{
		if (item != null)
		{
			this.itemMain = new MainItem();
			// The main slot holds a copy made with mode 1, not the grid entry itself.
			this.itemMain = MainItem.setItemtoItem(item, 1);
		}
		else
		{
			this.itemMain = null;
		}
	}

	public override void update()
	{
		base.update();
		// cmx is saved before moveCamera so scrolling can be detected; while the list moves or is
		// pressed, the info panel is reset instead of updated.
		int cmx = this.list.cmx;
		this.list.moveCamera();
		if (this.list.cmx != cmx || this.list.pointerIsDowning)
		{
			this.resetShowInfo();
		}
		else if (this.itemCur != null)
		{
			this.updateShowInfo();
		}
		if (this.itemCur != null)
		{
			this.update_cmy_Info(this.itemCur.hItemInfo, MainTab.hInfo - GameCanvas.hText - 5);
			this.update_cmx_Info(this.itemCur);
		}
		int num = 0;
		if (this.list != null)
		{
			num = this.list.cmx;
		}
		// While stt is 1, tam counts frames: at frame 2 a sound plays and effect 155 starts at the
		// centre of the main slot, offset by the scroll, and at frame 20 the focus frame is shown
		// again.
		if (this.stt == 1)
		{
			this.tam++;
			if (this.tam == 2)
			{
				mSound.playSound(-1, -1, 46, mSound.volumeSound);
				this.createEff(155, 0, this.xItemMain + this.wItem / 2, this.yItemMain + this.wItem / 2 - num, 0, 0);
			}
			if (this.tam == 20)
			{
				this.isPaintFocus = true;
			}
		}
	}

	public override void beginFocus()
	{
		base.beginFocus();
		this.cmdList.removeAllElements();
		this.setPosCmd(this.getMenuActionItem());
		this.resetShowInfo();
	}

	public override void paint(mGraphics g)
	{
		base.paint(g);
		g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab);
		// Clipping and translating make the grid, the main slot and the effects scroll together;
		// resetTrans undoes this before the focus and the buttons are drawn.
		g.translate(0, -this.list.cmx);
		this.paintItembox(g);
		if (GameCanvas.currentScreen.getCurTypetab(1))
		{
			if (this.mainSelect == 0)
			{
				this.paintSelect_0(g, this.select_0);
			}
			else if (this.mainSelect == 1)
			{
				this.paintSelect_1(g, this.select_1, this.MAXnumwBox, this.MAXnumhBox);
			}
		}
		this.paintEff(g, 0);
		this.ShowInfo(g, this.itemCur, null, MainTab.xInfo, MainTab.yInfo, 0);
		GameCanvas.resetTrans(g);
		if (this.isPaintFocus && GameCanvas.currentScreen.getCurTypetab(1))
		{
			// paintSelect_sword reads xSelect and ySelect, which paintSelect_0 or paintSelect_1
			// set earlier in this same paint call.
			this.paintSelect_sword(g, this.mainSelect, this.xSelect, this.ySelect, MainTab.yPaintInTab, MainTab.hPaintInTab, this.wItem, this.list.cmx);
		}
		if (GameCanvas.isTouch && this.cmdList != null)
		{
			// Touch buttons are hidden while a sell-item request is pending.
			if (GameCanvas.getShowCmd() && GameCanvas.requestPopup.vecRequest_sellItem.size() <= 0)
			{
				for (int i = 0; i < this.cmdList.size(); i++)
				{
					iCommand iCommand = (iCommand)this.cmdList.elementAt(i);
					iCommand.paint(g, iCommand.xCmd, iCommand.yCmd);
				}
			}
		}
	}

	public void paintSelect_0(mGraphics g, int select_item)
	{
		if (select_item < 0)
		{
			return;
		}
		this.xSelect = this.xItemMain;
		this.ySelect = this.yItemMain;
		g.drawImage(AvMain.imgFocus_rec, this.xSelect, this.ySelect, 0);
	}

	public void paintSelect_1(mGraphics g, int select_item, int numw, int numh)
	{
		if (select_item < 0)
		{
			return;
		}
		// For example, index 7 with 5 cells per row gives column 2 and row 1.
		int num = select_item % numw;
		int num2 = select_item / numw;
		this.xSelect = MainTab.xPaintInTab + MainTab.w2Box + num * (this.wItem + MainTab.w2Box);
		this.ySelect = this.yVec + num2 * (this.wItem + MainTab.w2Box);
		g.drawImage(AvMain.imgFocus_rec, this.xSelect, this.ySelect, 0);
	}

	public void paintItembox(mGraphics g)
	{
		// Items are drawn first, then a frame over every cell including empty ones, then the main
		// item with its "+level" label, and last the main slot frame.
		for (int i = 0; i < this.vecItem.size(); i++)
		{
			MainItem mainItem = (MainItem)this.vecItem.elementAt(i);
			if (mainItem != null)
			{
				int num = MainTab.xPaintInTab + MainTab.w2Box;
				int num2 = this.yVec;
				mainItem.paint(g, num + i % this.MAXnumwBox * (this.wItem + MainTab.w2Box), num2 + i / this.MAXnumwBox * (this.wItem + MainTab.w2Box), this.wItem, true, true);
			}
		}
		for (int j = 0; j < this.MAXnumhBox; j++)
		{
			for (int k = 0; k < this.MAXnumwBox; k++)
			{
				int num3 = MainTab.xPaintInTab + MainTab.w2Box + k * (this.wItem + MainTab.w2Box);
				int num4 = this.yVec + j * (this.wItem + MainTab.w2Box);
				g.drawRegion(AvMain.imgTab[4], 0, 0, this.wItem, this.wItem, 0, num3, num4, 0);
			}
		}
		if (this.itemMain != null)
		{
			this.itemMain.paint(g, this.xItemMain, this.yItemMain, this.wItem, true, false);
			mFont.small_white.drawString(g, "+" + this.itemMain.lv_upGradeItem, this.xItemMain + 1 + this.wItem, this.yItemMain + this.wItem / 2 - 3, 0);
		}
		g.drawRegion(AvMain.imgTab[4], 0, 0, this.wItem, this.wItem, 0, this.xItemMain, this.yItemMain, 0);
	}

	public override void updatekey()
	{
		base.updatekey();
		bool flag = false;
		if (GameCanvas.currentScreen.getCurTypetab(1))
		{
			// num is the selected column and num2 the selected row.
			int num = this.select_1 % this.MAXnumwBox;
			int num2 = this.select_1 / this.MAXnumwBox;
			if (this.mainSelect == 0)
			{
				if (GameCanvas.keyMove(2))
				{
					GameCanvas.currentScreen.setTypeTab(0);
					GameCanvas.clearKeyMove(2);
					flag = true;
				}
				else if (GameCanvas.keyMove(3))
				{
					this.mainSelect = 1;
					this.select_1 = 0;
					GameCanvas.clearKeyMove(3);
					flag = true;
				}
			}
			else if (this.mainSelect == 1)
			{
				// At column 0 this key hands focus to type tab 0; otherwise it moves one cell
				// back.
				if (GameCanvas.keyMove(2))
				{
					if (num > 0)
					{
						this.select_1--;
					}
					else
					{
						GameCanvas.currentScreen.setTypeTab(0);
					}
					GameCanvas.clearKeyMove(2);
					flag = true;
				}
				else if (GameCanvas.keyMove(0))
				{
					// Moving forward stops at the last column, with no wrap to the next row.
					if (num < this.MAXnumwBox - 1)
					{
						this.select_1++;
					}
					GameCanvas.clearKeyMove(0);
					flag = true;
				}
				else if (GameCanvas.keyMove(1))
				{
					if (num2 > 0)
					{
						this.select_1 -= this.MAXnumwBox;
					}
					else
					{
						// From the top row this key moves the selection to the main slot.
						this.select_0 = 4;
						this.mainSelect = 0;
					}
					GameCanvas.clearKeyMove(1);
					flag = true;
				}
				else if (GameCanvas.keyMove(3))
				{
					if (this.select_1 == -1)
					{
						this.select_1 = 0;
					}
					else if (num2 < this.MAXnumhBox - 1)
					{
						this.select_1 += this.MAXnumwBox;
					}
					GameCanvas.clearKeyMove(3);
					flag = true;
				}
			}
			if (flag)
			{
				// Any key that was handled refreshes itemCur and the commands, and scrolls the
				// list toward the selection.
				this.getItemCurNew(true);
			}
		}
	}

	public override void updatePointer()
	{
		base.updatePointer();
		this.list.update_Pos_UP_DOWN();
		if (GameCanvas.requestPopup.vecRequest_sellItem.size() <= 0 && this.cmdList != null)
		{
			for (int i = 0; i < this.cmdList.size(); i++)
			{
				iCommand iCommand = (iCommand)this.cmdList.elementAt(i);
				iCommand.updatePointer();
			}
		}
		if (GameCanvas.isPointSelect(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0))
		{
			if (GameCanvas.isPoint(this.xItemMain, this.yItemMain, this.wItem, this.wItem, 0))
			{
				this.mainSelect = 0;
				this.select_0 = 0;
				this.getItemCurNew(false);
				if (!GameCanvas.currentScreen.getCurTypetab(1))
				{
					GameCanvas.currentScreen.setTypeTab(1);
				}
			}
			// The column from x plus the row from the scrolled y, times the row width. For
			// example, with a 30-pixel pitch and 5 per row, a tap 65 pixels right and 40 pixels
			// down gives 2 + 1*5 = 7.
			int num = (GameCanvas.px[0] - MainTab.xPaintInTab) / (this.wItem + MainTab.w2Box) + (GameCanvas.py[0] - this.yVec + this.list.cmx) / (this.wItem + MainTab.w2Box) * this.MAXnumwBox;
			int num2 = this.vecItem.size();
			// The index has to name an existing item, and the touch has to lie within the grid.
			if (num >= 0 && num < num2 && MainTab.isPointInGrid(MainTab.xPaintInTab, this.yVec, this.list.cmx, this.wItem + MainTab.w2Box, this.MAXnumwBox))
			{
				this.mainSelect = 1;
				if (this.select_1 != num)
				{
					this.select_1 = num;
				}
				this.getItemCurNew(false);
				if (!GameCanvas.currentScreen.getCurTypetab(1))
				{
					GameCanvas.currentScreen.setTypeTab(1);
				}
			}
		}
	}

	public void getItemCurNew(bool isSetList)
	{
		GameCanvas.requestPopup.removeVec_type(2);
		this.resetShowInfo();
		this.setPosCmd(null);
		// An empty grid forces the main slot, so elementAt is never called on an empty vector;
		// itemCur stays null when the main slot is empty.
		if (this.vecItem.size() <= 0)
		{
			this.mainSelect = 0;
		}
		if (this.mainSelect == 0)
		{
			this.itemCur = this.itemMain;
			this.setPosCmd(this.getMenuActionItem());
		}
		else if (this.mainSelect == 1)
		{
			this.itemCur = (MainItem)this.vecItem.elementAt(this.select_1);
			this.setPosCmd(this.getMenuActionItem());
		}
		if (isSetList)
		{
			// ySelect is the value left by the last paint, so the scroll target follows the
			// selection as it was last drawn.
			this.list.setToX(this.ySelect - MainTab.hPaintInTab);
			isSetList = false;
		}
	}

	public mVector getMenuActionItem()
	{
		mVector mVector = new mVector();
		if (GameCanvas.currentScreen != null)
		{
			// While stt is 0, "add" needs a qualifying grid item to be selected and "split" needs
			// a filled main slot; while stt is 1, only "next" is offered.
			if (this.stt == 0)
			{
				if (this.mainSelect == 1 && this.itemCur != null && this.itemCur.typeObject == 3 && this.itemCur.enchantPoint > 0)
				{
					mVector.addElement(Tab_splitStone.cmdAddItemMain);
				}
				if (this.itemMain != null)
				{
					mVector.addElement(Tab_splitStone.cmdSplit);
				}
				this.list_Info.resetList();
			}
			else if (this.stt == 1)
			{
				mVector.addElement(Tab_splitStone.cmdNext);
			}
		}
		return mVector;
	}

	public override void setPosInfo()
	{
		base.setPosInfo();
		if (this.itemCur != null)
		{
			this.setListTabInfo(this.itemCur.hItemInfo, 2);
		}
		this.setPosInfo(this.xSelect + MainTab.wItemCur + MainTab.wItemCur / 2, this.ySelect + mImage.getImageHeight(AvMain.imgFocus_rec.image) - 5 + mImage.getImageWidth(AvMain.imgTab[4].image) + this.wItem / 2);
	}

	public override void setPosCmd(mVector vec)
	{
		this.left = null;
		this.center = null;
		// With a null vector no commands remain.
		this.cmdList.removeAllElements();
		if (vec == null)
		{
			return;
		}
		// Too many commands collapse into the single cmdMenu, shown as a touch button or as the
		// center soft key.
		if (vec.size() > MainTab.sizeSetPos - 1)
		{
			if (GameCanvas.isTouch)
			{
				this.cmdMenu = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, -12, this.cmdMenu, 1, MainTab.sizeSetPos - 1, 1);
				this.cmdList.addElement(this.cmdMenu);
			}
			else
			{
				this.center = this.cmdMenu;
			}
		}
		else
		{
			// cmdList takes the given vector itself, so the next call's removeAllElements empties
			// that vector.
			this.cmdList = vec;
			for (int i = 0; i < this.cmdList.size(); i++)
			{
				iCommand iCommand = (iCommand)this.cmdList.elementAt(i);
				int num = 0;
				if (i > 0)
				{
					// The first command gets position slot 0 and every later one gets slot 2.
					num = 2;
				}
				if (GameCanvas.isTouch)
				{
					iCommand = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, -12, iCommand, num, MainTab.sizeSetPos - 1, this.cmdList.size());
				}
				else
				{
					if (i == 0)
					{
						this.left = iCommand;
					}
					if (i == 1)
					{
						this.center = iCommand;
					}
					if (i == 2)
					{
						this.right = iCommand;
					}
				}
			}
		}
	}

	private void doWarrningItem()
	{
		// With no item in the main slot, no popup is shown.
		if (this.itemMain == null)
		{
			return;
		}
		string text = this.itemMain.name;
		// The question combines the Lang phrases, the item's name and priceSplit; the popup gets
		// the main item and the popup's cmdSplitStone.
		string text2 = string.Concat(new object[]
		{
			Lang.split,
			" ",
			Lang.dakham,
			" ",
			Lang.rakhoi,
			" ",
			text,
			" ",
			Lang.withPrice,
			" ",
			Tab_splitStone.priceSplit,
			" ",
			Lang.gem,
			"?"
		});
		mVector mVector = new mVector();
		mVector.addElement(this.itemMain);
		mVector mVector2 = new mVector();
		mVector2.addElement(GameCanvas.requestPopup.cmdSplitStone);
		GameCanvas.Start_Request_lvUpStone_Popup(text2, mVector, mVector2);
	}

	/// <summary>
	/// Indexes 2, 3 and 4 match the cases in commandPointer. The fields are static, so the last
	/// instance to call this receives their actions.
	/// </summary>
	public void initCmd()
	{
		Tab_splitStone.cmdAddItemMain = new iCommand(Lang.bovao, 2, this);
		Tab_splitStone.cmdSplit = new iCommand(Lang.split, 3, this);
		Tab_splitStone.cmdNext = new iCommand(Lang.next, 4, this);
	}

	public override void commandPointer(int index, int subIndex)
	{
		switch (index)
		{
		// Opens a menu built from the same action list that getMenuActionItem gives.
		case 1:
		{
			mVector menuActionItem = this.getMenuActionItem();
			if (menuActionItem != null)
			{
				GameCanvas.menu.startAt(menuActionItem, 2, Lang.choose, true);
			}
			break;
		}
		case 2:
			// Copies the selected item into the main slot, then rebuilds the commands so that
			// split appears.
			if (this.itemCur != null)
			{
				this.setItemMain(this.itemCur);
			}
			this.getItemCurNew(false);
			break;
		case 3:
			this.doWarrningItem();
			break;
		case 4:
			this.doBegin();
			break;
		}
		// The base handler runs for every index, including those handled here.
		base.commandPointer(index, subIndex);
	}

	/// <summary>
	/// Takes the result: it replaces the main item and the grid contents (a null vec leaves the
	/// grid empty), selects the main slot, and hides the focus frame until update reaches frame 20.
	/// </summary>
	public override void setDone_vec(MainItem it, mVector vec)
	{
		this.setItemMain(it);
		this.vecItem.removeAllElements();
		if (vec != null)
		{
			this.vecItem = vec;
		}
		this.mainSelect = 0;
		this.select_0 = (this.select_1 = 0);
		this.stt = 1;
		this.tam = 0;
		this.isPaintFocus = false;
		this.getItemCurNew(true);
	}

	public ListNew list;

	public static iCommand cmdAddItemMain;

	public static iCommand cmdSplit;

	public static iCommand cmdNext;

	/// <summary>
	/// The number of cells per row, copied from MainTab.numwItemBox.
	/// </summary>
	private int MAXnumwBox;

	/// <summary>
	/// The number of rows drawn, never less than 2.
	/// </summary>
	private int MAXnumhBox;

	private int w2c;

	private int wItem;

	private int xSelect;

	private int ySelect;

	private int select_0;

	/// <summary>
	/// The selected grid index, read in row-major order.
	/// </summary>
	private int select_1;

	private int xItemMain;

	private int yItemMain;

	/// <summary>
	/// The top y of the grid, before scrolling.
	/// </summary>
	private int yVec;

	/// <summary>
	/// 0 while choosing and 1 after setDone_vec, until doBegin runs.
	/// </summary>
	private int stt;

	/// <summary>
	/// The frame counter for the effect sequence that runs while stt is 1.
	/// </summary>
	private int tam;

	private bool isPaintFocus;

	private MainItem itemCur;

	private MainItem itemMain;

	private mVector cmdList = new mVector("Tab_Clan_Home cmdList");

	/// <summary>
	/// Holds the filtered copies that the grid shows.
	/// </summary>
	private mVector vecItem = new mVector("Tab_lvupStone vecItem");

	/// <summary>
	/// Holds the unfiltered source items that getvecItem reads from.
	/// </summary>
	private mVector vecMainItem = new mVector("Tab_lvupStone vecItem");

	/// <summary>
	/// Shown in the confirmation question as the gem price.
	/// </summary>
	public static int priceSplit = 2;
}
