/*
 * Runs an upgrade tab. Inventory items that Potion marks as stones, rate items or protect items
 * are listed in a scrolling grid, and commands move them into seven slots: 0–3 for stones, 4 for a
 * rate item, 5 for a protect item, and 6 for the result. Each time the slots change, getvecItem
 * rebuilds the grid and getTiLeThanhCong recomputes the percentage drawn by paintExpBar. When
 * setDone is called, addEff starts the updEff animation, which runs stages 0 to 3 and ends in
 * reset. Auto mode, driven by setIsAuto and updAuto through static fields, refills the slots after
 * each reset and sends GlobalService Upgrade again.
 */
using System;

public class Tab_lvupStone : MainTab
{
	/// <summary>
	/// Scroll container for the whole tab. Its cmx is the vertical scroll offset read by paint,
	/// updatePointer and updEff, and setList sets how far it may scroll.
	/// </summary>
	public ListNew list;

	public static iCommand cmdAdd_Stone;

	public static iCommand cmdRemove;

	public static iCommand cmdAdd_TiLe;

	public static iCommand cmdAdd_Protect;

	public static iCommand cmdAutoUp;

	public static iCommand cmdStopAuto;

	/// <summary>
	/// Commands offered for the current selection. setPosCmd clears this vector or replaces it, and
	/// paint and updatePointer only walk it in touch mode.
	/// </summary>
	private mVector cmdList = new mVector("Tab_Clan_Home cmdList");

	/// <summary>
	/// Copies of inventory items made by getvecItem, with numPotion lowered for units already
	/// placed in slots. Commands change these copies, not Player.vecInventory.
	/// </summary>
	private mVector vecItem = new mVector("Tab_lvupStone vecItem");

	/// <summary>
	/// Grid columns, taken from MainTab.numwItemBox in setList.
	/// </summary>
	private int MAXnumwBox;

	/// <summary>
	/// Grid rows: enough for every entry of vecItem, and never fewer than 2.
	/// </summary>
	private int MAXnumhBox;

	private int w2c;

	private int wItem;

	private int hline;

	private int hline1;

	private int xMoney;

	private int yMoney;

	private int hBar;

	/// <summary>
	/// Success percentage computed by getTiLeThanhCong from the filled slots.
	/// </summary>
	private int tilethanhcong;

	/// <summary>
	/// Displayed percentage, eased toward tilethanhcong on each update.
	/// </summary>
	private int tilethanhcong_paint;

	private int xSelect;

	private int ySelect;

	/// <summary>
	/// Slot index 0–6, used while mainSelect is 0.
	/// </summary>
	private int select_0;

	/// <summary>
	/// Grid index (row * MAXnumwBox + column), used while mainSelect is 1.
	/// </summary>
	private int select_1;

	/// <summary>
	/// False while the result animation runs. During that time updatekey and updatePointer ignore
	/// input, paintItembox skips the grid items and updEff advances.
	/// </summary>
	private bool isPaintFocus = true;

	/// <summary>
	/// Animation stage in updEff: 0 spawns sparks, 1 moves them, 2 flashes and plays the result, 3
	/// resets and gives focus back.
	/// </summary>
	private int stt;

	/// <summary>
	/// Result type passed to setDone. At tam 45, 0 selects one sound and effect and any other value
	/// selects the other pair; it is -1 while idle.
	/// </summary>
	private int typeEnd;

	private string strMoney = string.Empty;

	private MainItem itemCur;

	public static iCommand cmdWarrningUp = null;

	private bool isPaintEff;

	/// <summary>
	/// Cost strings, indexed by lv_upGradeItem of the item in slot 0.
	/// </summary>
	public static string[] arrMoney_LvUpStone;

	/// <summary>
	/// Top-left corner of each of the seven slots, set in the constructor: 0–3 form the top row,
	/// 4–5 the bottom row, and 6 sits in the centre.
	/// </summary>
	public int[][] mposItem;

	/// <summary>
	/// The seven slots, holding copies made by setItemMain. Loops that build a request stop at
	/// Length - 1, so the result in slot 6 is never sent.
	/// </summary>
	private MainItem[] itemMain;

	/// <summary>
	/// Per slot, whether its connecting line is drawn. updEff clears a slot's flag when that slot's
	/// spark reaches the end of its line.
	/// </summary>
	private bool[] isCanPaintLine;

	/// <summary>
	/// mposLine0 to mposLine5 hold each slot's connector points. paintLine reads them in pairs as
	/// line segments, and updEff uses them as waypoints.
	/// </summary>
	private int[][] mposLine0;

	private int[][] mposLine1;

	private int[][] mposLine2;

	private int[][] mposLine3;

	private int[][] mposLine4;

	private int[][] mposLine5;

	private mVector vecStar;

	/// <summary>
	/// Frame order that paintVecStar cycles through, using point.f modulo its length.
	/// </summary>
	private sbyte[] nFrame = new sbyte[10] { 0, 0, 1, 1, 2, 2, 1, 1, 2, 2 };

	/// <summary>
	/// Tick counter for stages 2 and 3 of updEff.
	/// </summary>
	private int tam;

	/// <summary>
	/// Item received in setDone. reset puts it into slot 6 and then drops it.
	/// </summary>
	private MainItem itemDone;

	/// <summary>
	/// Set by reset once the animation ends. updAuto acts only while it is true, and clears it
	/// again after each auto request.
	/// </summary>
	public static bool canAuto;

	public static bool isAuto;

	public static bool checkItem;

	public static bool pauseAuto;

	/// <summary>
	/// Items chosen for auto mode. updAuto rewrites their idSlot to the stacks used for each
	/// refill.
	/// </summary>
	public static mVector vecAuto;

	/// <summary>
	/// Number of stone slots to fill on each auto round, counted from vecAuto.
	/// </summary>
	public static sbyte nStone;

	/// <summary>
	/// 1 when vecAuto holds a protect item; -1 otherwise, or after the player chooses to continue
	/// without one.
	/// </summary>
	public static sbyte nBaoHo;

	public static short idTemplateStone;

	public static short idTemplateBua;

	public static short tickAuto;

	public static string nameStone;

	public static string nameBua;

	/// <summary>
	/// Lays out the slots. The top row of four is centred: with wItem 24 and w2c 4 the row is
	/// 4*28-4 = 108 wide and starts (wPaintInTab-108)/2 from the panel edge. Slot 6 is centred one
	/// item plus w2Box plus hline below the top row, and slots 4 and 5 sit below it under top-row
	/// columns 1 and 2. mposItem must be filled before setPosLine reads it.
	/// </summary>
	public Tab_lvupStone(string name)
	{
		base.isShowHanhTrang = true;
		indexIconTab = 7;
		typeTab = 8;
		nameTab = name;
		list = new ListNew(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0, 0, 10, true);
		wItem = mImage.getImageWidth(AvMain.imgTab[4].image);
		w2c = 4;
		hline = 15;
		hline1 = 10;
		hBar = 5;
		mposItem = mSystem.new_M_Int(7, 2);
		itemMain = new MainItem[7];
		int num = MainTab.xPaintInTab + (MainTab.wPaintInTab - wItem) / 2;
		int num2 = MainTab.xPaintInTab + (MainTab.wPaintInTab - 4 * (wItem + w2c) + w2c) / 2;
		int num3 = MainTab.yPaintInTab + 5;
		int num4 = num3 + (wItem + MainTab.w2Box) + hline;
		int num5 = num4 + (wItem + MainTab.w2Box) + hline1;
		for (int i = 0; i < mposItem.Length; i++)
		{
			if (i < 4)
			{
				mposItem[i][0] = num2 + i * (wItem + w2c);
				mposItem[i][1] = num3;
			}
			else if (i < 6)
			{
				mposItem[i][0] = num2 + (i - 3) * (wItem + w2c);
				mposItem[i][1] = num5;
			}
			else
			{
				mposItem[i][0] = num;
				mposItem[i][1] = num4;
			}
		}
		setPosLine(-1);
		setList();
		getItemCurNew(isSetList: false);
		isPaintFocus = true;
		isPaintEff = false;
		vecStar = new mVector();
		typeEnd = -1;
		strMoney = string.Empty;
		// Passing null only clears the static auto flags; no request is sent.
		setIsAuto(iss: false, null);
	}

	/// <summary>
	/// Sizes the grid and the scroll range. Rows = ceil(items / columns), at least 2, so 11 items
	/// in 5 columns give 3 rows. The camera may scroll by the full content height (top margin,
	/// three slot rows with their gaps, bar, grid, bottom margin) minus the visible height.
	/// </summary>
	public void setList()
	{
		int num = vecItem.size();
		MAXnumwBox = MainTab.numwItemBox;
		MAXnumhBox = ((num % MAXnumwBox == 0) ? (num / MAXnumwBox) : (num / MAXnumwBox + 1));
		if (MAXnumhBox < 2)
		{
			MAXnumhBox = 2;
		}
		int num2 = 5 + wItem + hline + wItem + hline1 + wItem + hline + hBar + MainTab.w2Box + MAXnumhBox * (wItem + MainTab.w2Box) + 5 - MainTab.hPaintInTab;
		list.setMaxCamera(num2);
		xMoney = MainTab.xPaintInTab + 2;
		// The cost line and bar sit just above the grid, which is pushed to the bottom of the
		// panel. If that would overlap the slot area, they move right below the slots instead and
		// the panel scrolls.
		yMoney = MainTab.yPaintInTab + MainTab.hPaintInTab - MAXnumhBox * (wItem + MainTab.w2Box) - MainTab.w2Box - hBar - w2c;
		if (yMoney < MainTab.yPaintInTab + 5 + wItem + hline + wItem + hline1 + wItem + hline + hBar + MainTab.w2Box)
		{
			yMoney = MainTab.yPaintInTab + 5 + wItem + hline + wItem + hline1 + wItem + hline;
		}
	}

	/// <summary>
	/// Creates the seven flags on first use. id -1 sets every flag; an id past the end of the array
	/// is ignored.
	/// </summary>
	private void setisCanPaintLine(int id, bool iss)
	{
		if (isCanPaintLine == null)
		{
			isCanPaintLine = new bool[7];
		}
		if (id == -1)
		{
			for (int i = 0; i < isCanPaintLine.Length; i++)
			{
				isCanPaintLine[i] = iss;
			}
		}
		else if (id < isCanPaintLine.Length)
		{
			isCanPaintLine[id] = iss;
		}
	}

	/// <summary>
	/// Starts a fresh session with item in slot 0. The slots are replaced before getvecItem runs,
	/// so the grid counts subtract only this item. The rate, the animation state and the selection
	/// are reset with the grid focused, and auto mode is turned off.
	/// </summary>
	public void doBegin(MainItem item)
	{
		itemMain = new MainItem[7];
		setisCanPaintLine(-1, iss: true);
		setItemMain(0, item);
		getvecItem();
		getTiLeThanhCong();
		isPaintFocus = true;
		isPaintEff = false;
		vecStar = new mVector();
		typeEnd = -1;
		setPosLine(-1);
		mainSelect = 1;
		select_0 = 0;
		select_1 = 0;
		getItemCurNew(isSetList: true);
		setIsAuto(iss: false, null);
	}

	/// <summary>
	/// Rebuilds vecItem from Player.vecInventory. With itemMain null, every stone, rate and protect
	/// item is listed as it is. Otherwise each placed slot with the same template and idSlot takes
	/// one unit off the copy, so a stack of 5 stones placed in three stone slots shows 2.
	/// </summary>
	public void getvecItem()
	{
		vecItem.removeAllElements();
		for (int i = 0; i < Player.vecInventory.size(); i++)
		{
			MainItem mainItem = (MainItem)Player.vecInventory.elementAt(i);
			if (mainItem == null)
			{
				continue;
			}
			MainItem mainItem2 = new MainItem();
			mainItem2 = MainItem.setItemtoItem(mainItem, 0);
			mainItem2.numPotion = mainItem.numPotion;
			if (itemMain == null)
			{
				if (Potion.isPotionStone(mainItem2.typePotion) || Potion.isPotionUp_Tile_Stone(mainItem2.typePotion) || Potion.isPotionProtect_Stone(mainItem2.typePotion))
				{
					vecItem.addElement(mainItem2);
				}
				continue;
			}
			// For rate and protect items, a copy is still listed when its count after subtraction
			// is 0, as long as the inventory stack itself is above 0.
			if (Potion.isPotionUp_Tile_Stone(mainItem2.typePotion) || Potion.isPotionProtect_Stone(mainItem2.typePotion))
			{
				bool flag = false;
				for (int j = 4; j < 6; j++)
				{
					if (itemMain[j] != null && mainItem2.idTemplate == itemMain[j].idTemplate)
					{
						if (mainItem2.idSlot == itemMain[j].idSlot)
						{
							mainItem2.numPotion--;
						}
						flag = ((mainItem2.numPotion <= 0) ? false : true);
					}
				}
				if (!flag && mainItem.numPotion > 0)
				{
					flag = true;
				}
				if (flag)
				{
					vecItem.addElement(mainItem2);
				}
			}
			else
			{
				// A stone is listed only when some stone slot holds the same template. Once a
				// stone is placed, other stone kinds leave the grid until every stone slot is
				// empty.
				if (!Potion.isPotionStone(mainItem2.typePotion))
				{
					continue;
				}
				bool flag2 = false;
				for (int k = 0; k < 4; k++)
				{
					if (itemMain[k] != null && mainItem2.idTemplate == itemMain[k].idTemplate)
					{
						if (mainItem2.idSlot == itemMain[k].idSlot)
						{
							mainItem2.numPotion--;
						}
						flag2 = ((mainItem2.numPotion <= 0) ? false : true);
					}
				}
				if (flag2)
				{
					vecItem.addElement(mainItem2);
				}
			}
		}
		// The item count may have changed, so setList recomputes rows, scroll range and yMoney.
		setList();
	}

	/// <summary>
	/// Stores a copy made by setItemtoItem(item, 1); null empties the slot. Either way, the slot's
	/// line flag is updated to match.
	/// </summary>
	public void setItemMain(int id, MainItem item)
	{
		if (item != null)
		{
			itemMain[id] = new MainItem();
			itemMain[id] = MainItem.setItemtoItem(item, 1);
			setisCanPaintLine(id, iss: true);
		}
		else
		{
			itemMain[id] = null;
			setisCanPaintLine(id, iss: false);
		}
	}

	public void addItem(MainItem item)
	{
		if (item != null)
		{
		}
	}

	/// <summary>
	/// Scrolling or a held pointer hides the info popup; otherwise the popup follows itemCur. After
	/// that, rate easing, the animation, the cost text and auto mode run in that order on every
	/// tick.
	/// </summary>
	public override void update()
	{
		base.update();
		int cmx = list.cmx;
		list.moveCamera();
		if (list.cmx != cmx || list.pointerIsDowning)
		{
			resetShowInfo();
		}
		else if (itemCur != null)
		{
			updateShowInfo();
		}
		if (itemCur != null)
		{
			update_cmy_Info(itemCur.hItemInfo, MainTab.hInfo - GameCanvas.hText - 5);
			update_cmx_Info(itemCur);
		}
		updateTiLeThanhCong();
		updEff();
		// The cost follows the upgrade level of the item in slot 0. If the lookup throws, the text
		// shows "0".
		try
		{
			if (itemMain[0] != null)
			{
				strMoney = arrMoney_LvUpStone[itemMain[0].lv_upGradeItem];
			}
		}
		catch (Exception)
		{
			strMoney = "0";
		}
		updAuto();
	}

	public override void beginFocus()
	{
		base.beginFocus();
		cmdList.removeAllElements();
		setPosCmd(getMenuActionItem());
		resetShowInfo();
	}

	/// <summary>
	/// Everything inside the panel is clipped and drawn shifted up by list.cmx. The shift is undone
	/// before the selection frame, which gets list.cmx as an argument, and before the touch
	/// commands. Commands are hidden during the animation (stt not 0) and while a sell request is
	/// pending.
	/// </summary>
	public override void paint(mGraphics g)
	{
		base.paint(g);
		g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab);
		g.translate(0, -list.cmx);
		paintItembox(g);
		if (GameCanvas.currentScreen.getCurTypetab(1))
		{
			if (mainSelect == 0)
			{
				paintSelect_0(g, select_0);
			}
			else if (mainSelect == 1)
			{
				paintSelect_1(g, select_1, MAXnumwBox, MAXnumhBox);
			}
		}
		paintVecStar(g);
		paintExpBar(g);
		paintEff(g, 0);
		ShowInfo(g, itemCur, null, MainTab.xInfo, MainTab.yInfo, 0);
		GameCanvas.resetTrans(g);
		if (isPaintFocus && GameCanvas.currentScreen.getCurTypetab(1))
		{
			paintSelect_sword(g, mainSelect, xSelect, ySelect, MainTab.yPaintInTab, MainTab.hPaintInTab, wItem, list.cmx);
		}
		if (GameCanvas.isTouch && cmdList != null && GameCanvas.getShowCmd() && stt == 0 && GameCanvas.requestPopup.vecRequest_sellItem.size() <= 0)
		{
			for (int i = 0; i < cmdList.size(); i++)
			{
				iCommand iCommand2 = (iCommand)cmdList.elementAt(i);
				iCommand2.paint(g, iCommand2.xCmd, iCommand2.yCmd);
			}
		}
	}

	/// <summary>
	/// Also stores the slot corner in xSelect/ySelect, which the focus frame, setPosInfo and
	/// getItemCurNew read later.
	/// </summary>
	public void paintSelect_0(mGraphics g, int select_item)
	{
		if (select_item >= 0 && select_item <= mposItem.Length)
		{
			xSelect = mposItem[select_item][0];
			ySelect = mposItem[select_item][1];
			g.drawImage(AvMain.imgFocus_rec, xSelect, ySelect, 0);
		}
	}

	/// <summary>
	/// Converts the grid index to a cell: with 5 columns, index 7 is column 2, row 1. The cell is
	/// stored in xSelect/ySelect for later reads by setPosInfo and getItemCurNew.
	/// </summary>
	public void paintSelect_1(mGraphics g, int select_item, int numw, int numh)
	{
		if (select_item >= 0)
		{
			int num = select_item % numw;
			int num2 = select_item / numw;
			xSelect = MainTab.xPaintInTab + MainTab.w2Box + num * (wItem + MainTab.w2Box);
			ySelect = yMoney + hBar + MainTab.w2Box + num2 * (wItem + MainTab.w2Box) + w2c;
			g.drawImage(AvMain.imgFocus_rec, xSelect, ySelect, 0);
		}
	}

	/// <summary>
	/// Grid items are drawn first and the empty cell frames are drawn over them; the items are
	/// skipped during the animation. Slot items are hidden once isPaintEff is set, so only the
	/// sparks show.
	/// </summary>
	public void paintItembox(mGraphics g)
	{
		if (isPaintFocus)
		{
			for (int i = 0; i < vecItem.size(); i++)
			{
				MainItem mainItem = (MainItem)vecItem.elementAt(i);
				if (mainItem != null)
				{
					int num = MainTab.xPaintInTab + MainTab.w2Box;
					int num2 = yMoney + hBar + MainTab.w2Box + w2c;
					mainItem.paint(g, num + i % MAXnumwBox * (wItem + MainTab.w2Box), num2 + i / MAXnumwBox * (wItem + MainTab.w2Box), wItem, isPaintbg: true, isPaintnum: true);
				}
			}
		}
		for (int j = 0; j < MAXnumhBox; j++)
		{
			for (int k = 0; k < MAXnumwBox; k++)
			{
				int num3 = MainTab.xPaintInTab + MainTab.w2Box + k * (wItem + MainTab.w2Box);
				int num4 = yMoney + hBar + MainTab.w2Box + w2c + j * (wItem + MainTab.w2Box);
				g.drawRegion(AvMain.imgTab[4], 0, 0, wItem, wItem, 0, num3, num4, 0);
			}
		}
		paintLine(g);
		for (int l = 0; l < mposItem.Length; l++)
		{
			int num5 = mposItem[l][0];
			int num6 = mposItem[l][1];
			if (itemMain != null && !isPaintEff && itemMain[l] != null)
			{
				itemMain[l].paint(g, num5, num6, wItem, isPaintbg: true, isPaintnum: true);
			}
			// An empty rate or protect slot shows half of the i_tab_lvup image as a hint: the
			// lower half for slot 4, the upper half for slot 5.
			if (l == 4 || l == 5)
			{
				if (itemMain[l] == null)
				{
					int num7 = 1;
					if (l == 5)
					{
						num7 = 0;
					}
					mImage mImage = AvMain.getImage("/interface/", "i_tab_lvup");
					if (mImage != null)
					{
						g.drawRegion(mImage, 0, num7 * (mImage.getImageHeight(mImage.image) / 2), mImage.getImageWidth(mImage.image), mImage.getImageHeight(mImage.image) / 2, 0, num5 + wItem / 2, num6 + wItem / 2, mGraphics.VCENTER | mGraphics.HCENTER);
					}
				}
			}
			g.drawRegion(AvMain.imgTab[4], 0, 0, wItem, wItem, 0, num5, num6, 0);
		}
	}

	private void paintLine(mGraphics g)
	{
		try
		{
			// The colour cycles every 20 ticks: ticks 0–6, 7–12 and 13–19 of each cycle use three
			// different colours. From animation stage 2 onward, no lines are drawn.
			if (GameCanvas.gameTick % 20 < 7)
			{
				g.setColor(color_hp_mon_0);
			}
			else if (GameCanvas.gameTick % 20 < 13)
			{
				g.setColor(color_hp_mon_1);
			}
			else
			{
				g.setColor(color_hp_mon_2);
			}
			if (stt >= 2)
			{
				return;
			}
			// Slots 0 and 3 have two segments; slots 1, 2, 4 and 5 have three. A line is drawn
			// only when its slot holds an item and its flag is set.
			if (itemMain[0] != null && isCanPaintLine[0])
			{
				int x = mposLine0[0][0];
				int y = mposLine0[0][1];
				int x2 = mposLine0[1][0];
				int y2 = mposLine0[1][1];
				int x3 = mposLine0[2][0];
				int y3 = mposLine0[2][1];
				int x4 = mposLine0[3][0];
				int y4 = mposLine0[3][1];
				g.drawLine(x, y, x2, y2);
				g.drawLine(x3, y3, x4, y4);
			}
			if (itemMain[1] != null && isCanPaintLine[1])
			{
				int x5 = mposLine1[0][0];
				int y5 = mposLine1[0][1];
				int x6 = mposLine1[1][0];
				int y6 = mposLine1[1][1];
				int x7 = mposLine1[2][0];
				int y7 = mposLine1[2][1];
				int x8 = mposLine1[3][0];
				int y8 = mposLine1[3][1];
				int x9 = mposLine1[4][0];
				int y9 = mposLine1[4][1];
				int x10 = mposLine1[5][0];
				int y10 = mposLine1[5][1];
				g.drawLine(x5, y5, x6, y6);
				g.drawLine(x7, y7, x8, y8);
				g.drawLine(x9, y9, x10, y10);
			}
			if (itemMain[2] != null && isCanPaintLine[2])
			{
				int x11 = mposLine2[0][0];
				int y11 = mposLine2[0][1];
				int x12 = mposLine2[1][0];
				int y12 = mposLine2[1][1];
				int x13 = mposLine2[2][0];
				int y13 = mposLine2[2][1];
				int x14 = mposLine2[3][0];
				int y14 = mposLine2[3][1];
				int x15 = mposLine2[4][0];
				int y15 = mposLine2[4][1];
				int x16 = mposLine2[5][0];
				int y16 = mposLine2[5][1];
				g.drawLine(x11, y11, x12, y12);
				g.drawLine(x13, y13, x14, y14);
				g.drawLine(x15, y15, x16, y16);
			}
			if (itemMain[3] != null && isCanPaintLine[3])
			{
				int x17 = mposLine3[0][0];
				int y17 = mposLine3[0][1];
				int x18 = mposLine3[1][0];
				int y18 = mposLine3[1][1];
				int x19 = mposLine3[2][0];
				int y19 = mposLine3[2][1];
				int x20 = mposLine3[3][0];
				int y20 = mposLine3[3][1];
				g.drawLine(x17, y17, x18, y18);
				g.drawLine(x19, y19, x20, y20);
			}
			if (itemMain[4] != null && isCanPaintLine[4])
			{
				int x21 = mposLine4[0][0];
				int y21 = mposLine4[0][1];
				int x22 = mposLine4[1][0];
				int y22 = mposLine4[1][1];
				int x23 = mposLine4[2][0];
				int y23 = mposLine4[2][1];
				int x24 = mposLine4[3][0];
				int y24 = mposLine4[3][1];
				int x25 = mposLine4[4][0];
				int y25 = mposLine4[4][1];
				int x26 = mposLine4[5][0];
				int y26 = mposLine4[5][1];
				g.drawLine(x21, y21, x22, y22);
				g.drawLine(x23, y23, x24, y24);
				g.drawLine(x25, y25, x26, y26);
			}
			if (itemMain[5] != null && isCanPaintLine[5])
			{
				int x27 = mposLine5[0][0];
				int y27 = mposLine5[0][1];
				int x28 = mposLine5[1][0];
				int y28 = mposLine5[1][1];
				int x29 = mposLine5[2][0];
				int y29 = mposLine5[2][1];
				int x30 = mposLine5[3][0];
				int y30 = mposLine5[3][1];
				int x31 = mposLine5[4][0];
				int y31 = mposLine5[4][1];
				int x32 = mposLine5[5][0];
				int y32 = mposLine5[5][1];
				g.drawLine(x27, y27, x28, y28);
				g.drawLine(x29, y29, x30, y30);
				g.drawLine(x31, y31, x32, y32);
			}
		}
		catch (Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace);
		}
	}

	/// <summary>
	/// Each spark stays invisible until its f passes its random delay fRe, then cycles through
	/// nFrame.
	/// </summary>
	private void paintVecStar(mGraphics g)
	{
		try
		{
			for (int i = 0; i < vecStar.size(); i++)
			{
				Point point = (Point)vecStar.elementAt(i);
				if (point != null && !point.isRemove && point.f > point.fRe && point.fraImgEff != null)
				{
					point.fraImgEff.drawFrame(nFrame[point.f % nFrame.Length], point.x, point.y, 0, 3, g);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Each stone slot adds 20 and slot 4 adds its item's valueUse. Slot 5 adds nothing, and slot 6
	/// is outside the loop. Three stones plus a rate item with valueUse 15 give 75.
	/// </summary>
	private void getTiLeThanhCong()
	{
		tilethanhcong = 0;
		for (int i = 0; i < itemMain.Length - 1; i++)
		{
			if (itemMain[i] == null)
			{
				continue;
			}
			if (i < 4)
			{
				tilethanhcong += 20;
			}
			else if (i == 4)
			{
				tilethanhcong += itemMain[i].valueUse;
			}
		}
	}

	/// <summary>
	/// Halves the remaining gap each tick and snaps when within 2. Going from 0 to 80 shows 40, 60,
	/// 70, 75, 77, 78, 79, then 80.
	/// </summary>
	private void updateTiLeThanhCong()
	{
		tilethanhcong_paint = (tilethanhcong + tilethanhcong_paint) / 2;
		if (CRes.abs(tilethanhcong_paint - tilethanhcong) < 2)
		{
			tilethanhcong_paint = tilethanhcong;
		}
	}

	/// <summary>
	/// Draws the cost text at xMoney/yMoney and a 50 px bar at the right edge. The fill is
	/// rate*50/100, clamped to 0–50, so 75 fills 37 px. Values below 30 and below 60 use warning
	/// colours; anything higher is green.
	/// </summary>
	private void paintExpBar(mGraphics g)
	{
		AvMain.paintIconString(g, string.Empty + strMoney, mFont.small_white, AvMain.fra_Money, 1, 0, xMoney, yMoney, 0, 0, null);
		int num = 0;
		int num2 = 50;
		int x = MainTab.xPaintInTab + MainTab.wPaintInTab - num2 - MainTab.w2Box;
		int y = yMoney + 1;
		g.setColor(color_gray_light_bg);
		g.fillRect(x, y, num2, hBar);
		if (tilethanhcong_paint > 0)
		{
			num = tilethanhcong_paint * num2 / 100;
			if (num <= 0)
			{
				num = 0;
			}
			else if (num > num2)
			{
				num = num2;
			}
			if (tilethanhcong_paint < 30)
			{
				g.setColor(color_hp_mon_4);
			}
			else if (tilethanhcong_paint < 60)
			{
				g.setColor(color_hp_mon_2);
			}
			else
			{
				g.setColor(color_green_light);
			}
			g.fillRect(x, y, num, hBar);
		}
	}

	/// <summary>
	/// Keys work only while tab type 1 is current and no animation runs. In slot mode: key 2 steps
	/// back along a row (not from 4 or 6), and leaving slot 0 switches to tab type 0. Key 0 steps
	/// forward but stops at 3, 5 and 6. Key 1 goes from 4 or 5 to 6, and from 6 to 0. Key 3 goes
	/// from the top row to 6, from 6 to 4, and from 4 or 5 into the grid.
	/// </summary>
	public override void updatekey()
	{
		base.updatekey();
		if (!isPaintFocus)
		{
			return;
		}
		bool flag = false;
		if (GameCanvas.currentScreen.getCurTypetab(1))
		{
			int num = select_1 % MAXnumwBox;
			int num2 = select_1 / MAXnumwBox;
			if (mainSelect == 0)
			{
				if (GameCanvas.keyMove(2))
				{
					if (select_0 != 6 && select_0 != 4)
					{
						select_0--;
						if (select_0 < 0)
						{
							select_0 = -1;
							GameCanvas.currentScreen.setTypeTab(0);
						}
					}
					GameCanvas.clearKeyMove(2);
					flag = true;
				}
				else if (GameCanvas.keyMove(0))
				{
					if (select_0 != 6 && select_0 != 3 && select_0 != 5)
					{
						select_0++;
					}
					GameCanvas.clearKeyMove(0);
					flag = true;
				}
				else if (GameCanvas.keyMove(1))
				{
					if (select_0 == 4 || select_0 == 5)
					{
						select_0 = 6;
					}
					else if (select_0 == 6)
					{
						select_0 = 0;
					}
					GameCanvas.clearKeyMove(1);
					flag = true;
				}
				else if (GameCanvas.keyMove(3))
				{
					if (select_0 < 4)
					{
						select_0 = 6;
					}
					else if (select_0 == 6)
					{
						select_0 = 4;
					}
					else if (select_0 == 4 || select_0 == 5)
					{
						mainSelect = 1;
						select_1 = 0;
					}
					GameCanvas.clearKeyMove(3);
					flag = true;
				}
			}
			else if (mainSelect == 1)
			{
				if (GameCanvas.keyMove(2))
				{
					if (num > 0)
					{
						select_1--;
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
					if (num < MAXnumwBox - 1)
					{
						select_1++;
					}
					GameCanvas.clearKeyMove(0);
					flag = true;
				}
				else if (GameCanvas.keyMove(1))
				{
					if (num2 > 0)
					{
						select_1 -= MAXnumwBox;
					}
					else
					{
						select_0 = 4;
						mainSelect = 0;
					}
					GameCanvas.clearKeyMove(1);
					flag = true;
				}
				else if (GameCanvas.keyMove(3))
				{
					if (select_1 == -1)
					{
						select_1 = 0;
					}
					else if (num2 < MAXnumhBox - 1)
					{
						select_1 += MAXnumwBox;
					}
					GameCanvas.clearKeyMove(3);
					flag = true;
				}
			}
			// Any handled key reloads itemCur and scrolls the panel to the selection.
			if (flag)
			{
				getItemCurNew(isSetList: true);
			}
		}
	}

	/// <summary>
	/// Commands receive the pointer first. Then a tap inside the panel picks a slot or a grid cell
	/// and switches to tab type 1.
	/// </summary>
	public override void updatePointer()
	{
		base.updatePointer();
		if (!isPaintFocus)
		{
			return;
		}
		list.update_Pos_UP_DOWN();
		if (GameCanvas.requestPopup.vecRequest_sellItem.size() <= 0 && cmdList != null)
		{
			for (int i = 0; i < cmdList.size(); i++)
			{
				iCommand iCommand2 = (iCommand)cmdList.elementAt(i);
				iCommand2.updatePointer();
			}
		}
		if (!GameCanvas.isPointSelect(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0))
		{
			return;
		}
		for (int j = 0; j < mposItem.Length; j++)
		{
			if (GameCanvas.isPoint(mposItem[j][0], mposItem[j][1], wItem, wItem, 0))
			{
				mainSelect = 0;
				if (select_0 != j)
				{
					select_0 = j;
				}
				getItemCurNew(isSetList: false);
				if (!GameCanvas.currentScreen.getCurTypetab(1))
				{
					GameCanvas.currentScreen.setTypeTab(1);
				}
			}
		}
		// Cell index from the tap. With cells 28 px wide and 5 columns, a tap 60 px right of the
		// panel edge and 30 px below the grid top (after adding list.cmx) gives column 2, row 1,
		// index 7. Indexes past the end of vecItem are ignored.
		int num = (GameCanvas.px[0] - MainTab.xPaintInTab) / (wItem + MainTab.w2Box) + (GameCanvas.py[0] - (yMoney + hBar + MainTab.w2Box + w2c) + list.cmx) / (wItem + MainTab.w2Box) * MAXnumwBox;
		int num2 = vecItem.size();
		if (num >= 0 && num < num2 && MainTab.isPointInGrid(MainTab.xPaintInTab, yMoney + hBar + MainTab.w2Box + w2c, list.cmx, wItem + MainTab.w2Box, MAXnumwBox))
		{
			mainSelect = 1;
			if (select_1 != num)
			{
				select_1 = num;
			}
			getItemCurNew(isSetList: false);
			if (!GameCanvas.currentScreen.getCurTypetab(1))
			{
				GameCanvas.currentScreen.setTypeTab(1);
			}
		}
	}

	/// <summary>
	/// Clears the popup, info and commands, then loads itemCur from the slot or grid selection and
	/// rebuilds the commands. An empty grid forces slot mode. With isSetList, the panel scrolls so
	/// that ySelect, as stored by the last paint, comes into view.
	/// </summary>
	public void getItemCurNew(bool isSetList)
	{
		GameCanvas.requestPopup.removeVec_type(2);
		resetShowInfo();
		setPosCmd(null);
		if (vecItem.size() <= 0)
		{
			mainSelect = 0;
		}
		if (mainSelect == 0)
		{
			if (select_0 >= 0 && select_0 < itemMain.Length)
			{
				itemCur = itemMain[select_0];
			}
			setPosCmd(getMenuActionItem());
		}
		else if (mainSelect == 1)
		{
			itemCur = (MainItem)vecItem.elementAt(select_1);
			// If elementAt gives null, the selection moves to the last item. An index of 0 or
			// below is then clamped to 0 before the final read.
			if (itemCur == null)
			{
				select_1 = vecItem.size() - 1;
			}
			if (select_1 <= 0)
			{
				select_1 = 0;
			}
			itemCur = (MainItem)vecItem.elementAt(select_1);
			setPosCmd(getMenuActionItem());
		}
		if (isSetList)
		{
			list.setToX(ySelect - MainTab.hPaintInTab);
			isSetList = false;
		}
	}

	/// <summary>
	/// In auto mode, only the stop command is offered. Otherwise, with slot 6 selected, no add or
	/// remove command appears. A filled slot offers remove. A grid item offers add only while its
	/// slot is free: any of 0–3 for stones, 4 for rate items, 5 for protect items.
	/// </summary>
	public mVector getMenuActionItem()
	{
		mVector mVector2 = new mVector();
		if (GameCanvas.currentScreen != null)
		{
			if (isAuto)
			{
				mVector2.addElement(cmdStopAuto);
			}
			else
			{
				bool flag = true;
				if (mainSelect == 0 && select_0 == 6)
				{
					flag = false;
				}
				if (flag)
				{
					if (itemCur != null)
					{
						if (mainSelect == 0)
						{
							mVector2.addElement(cmdRemove);
						}
						else if (mainSelect == 1)
						{
							if (Potion.isPotionStone(itemCur.typePotion))
							{
								int num = 0;
								for (int i = 0; i < 4; i++)
								{
									if (itemMain[i] == null)
									{
										num = 1;
										break;
									}
								}
								if (num == 1)
								{
									mVector2.addElement(cmdAdd_Stone);
								}
							}
							else if (Potion.isPotionUp_Tile_Stone(itemCur.typePotion))
							{
								if (itemMain[4] == null)
								{
									mVector2.addElement(cmdAdd_TiLe);
								}
							}
							else if (Potion.isPotionProtect_Stone(itemCur.typePotion) && itemMain[5] == null)
							{
								mVector2.addElement(cmdAdd_Protect);
							}
						}
					}
					list_Info.resetList();
				}
				// Upgrade and auto upgrade appear once any of slots 0–5 holds an item.
				for (int j = 0; j < itemMain.Length - 1; j++)
				{
					if (itemMain[j] != null)
					{
						mVector2.addElement(cmdWarrningUp);
						mVector2.addElement(cmdAutoUp);
						break;
					}
				}
			}
		}
		return mVector2;
	}

	public override void setPosInfo()
	{
		base.setPosInfo();
		if (itemCur != null)
		{
			setListTabInfo(itemCur.hItemInfo, 2);
		}
		setPosInfo(xSelect + MainTab.wItemCur + MainTab.wItemCur / 2, ySelect + mImage.getImageHeight(AvMain.imgFocus_rec.image) - 5 + mImage.getImageWidth(AvMain.imgTab[4].image) + wItem / 2);
	}

	/// <summary>
	/// If there are more commands than MainTab.sizeSetPos, they collapse into cmdMenu; its index 1
	/// opens a menu rebuilt from getMenuActionItem. Otherwise, touch mode places each command on
	/// screen, and key mode maps the first three to left, center and right.
	/// </summary>
	public override void setPosCmd(mVector vec)
	{
		left = null;
		center = null;
		cmdList.removeAllElements();
		if (vec == null)
		{
			return;
		}
		if (vec.size() > MainTab.sizeSetPos)
		{
			if (GameCanvas.isTouch)
			{
				cmdMenu = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, MainTab.wInfo, cmdMenu, 1, MainTab.sizeSetPos, 1);
				cmdList.addElement(cmdMenu);
			}
			else
			{
				center = cmdMenu;
			}
		}
		else
		{
			// cmdList now refers to the passed vector itself, so the next removeAllElements
			// empties that vector too.
			cmdList = vec;
			for (int i = 0; i < cmdList.size(); i++)
			{
				iCommand iCommand2 = (iCommand)cmdList.elementAt(i);
				if (GameCanvas.isTouch)
				{
					iCommand2 = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, MainTab.wInfo, iCommand2, i, MainTab.sizeSetPos, cmdList.size());
					continue;
				}
				if (i == 0)
				{
					left = iCommand2;
				}
				if (i == 1)
				{
					center = iCommand2;
				}
				if (i == 2)
				{
					right = iCommand2;
				}
			}
		}
	}

	/// <summary>
	/// Does nothing while the rate is 0 or no stone slot is filled. The question names the first
	/// placed stone, the rate, and whether slot 5 holds a protect item, and it lists the items from
	/// slots 0–5. Its single command is the auto or the manual upgrade command of requestPopup.
	/// </summary>
	private void doWarrningItem(bool auto)
	{
		if (tilethanhcong <= 0)
		{
			return;
		}
		string text = string.Empty;
		bool flag = false;
		for (int i = 0; i < 4; i++)
		{
			if (itemMain[i] != null)
			{
				text = itemMain[i].name;
				break;
			}
		}
		if (!text.Equals(string.Empty))
		{
			if (itemMain[5] != null)
			{
				flag = true;
			}
			string text2 = Lang.level_up + " " + text + " " + Lang.with + " " + Lang.success_rate + " " + tilethanhcong + "%, " + ((!flag) ? Lang.donthave : Lang.have) + " " + Potion.nameDaNguSac + "?  ";
			mVector vec_Item = new mVector();
			for (int j = 0; j < itemMain.Length - 1; j++)
			{
				if (itemMain[j] != null)
				{
					vec_Item.addElement(itemMain[j]);
				}
			}
			mVector mVector2 = new mVector();
			if (auto)
			{
				mVector2.addElement(GameCanvas.requestPopup.cmdAuoLvUpStone);
			}
			else
			{
				mVector2.addElement(GameCanvas.requestPopup.cmdLvUpStone);
			}
			GameCanvas.Start_Request_lvUpStone_Popup(text2, vec_Item, mVector2);
		}
	}

	/// <summary>
	/// The number given to each iCommand is the index handled by commandPointer: 2 upgrade, 3–5 add
	/// to the stone, rate and protect slots, 6 remove, 7 auto upgrade, 9 stop. Index 8 commands are
	/// built in updAuto.
	/// </summary>
	public void initCmd()
	{
		cmdWarrningUp = new iCommand(Lang.level_up, 2, this);
		cmdAdd_Stone = new iCommand(Lang.bovao, 3, this);
		cmdAdd_TiLe = new iCommand(Lang.bovao, 4, this);
		cmdAdd_Protect = new iCommand(Lang.bovao, 5, this);
		cmdRemove = new iCommand(Lang.layra, 6, this);
		cmdAutoUp = new iCommand(Lang.level_up + "\n" + Lang.auto, 7, this);
		cmdStopAuto = new iCommand(Lang.stop + "\n" + Lang.auto, 9, this);
	}

	public override void commandPointer(int index, int subIndex)
	{
		switch (index)
		{
		case 1:
		{
			mVector vec_Item = getMenuActionItem();
			if (vec_Item != null)
			{
				GameCanvas.menu.startAt(vec_Item, 2, Lang.choose, isDirect: true);
			}
			break;
		}
		case 2:
			doWarrningItem(auto: false);
			break;
		// Add stone: clears the previous result in slot 6 and moves one unit from the grid copy
		// into the first empty stone slot. It then rebuilds the grid, which recomputes counts from
		// the inventory and drops other stone kinds.
		case 3:
			if (itemMain == null || itemCur == null)
			{
				break;
			}
			setItemMain(6, null);
			for (int num2 = 0; num2 < 4; num2++)
			{
				if (itemMain[num2] == null)
				{
					itemCur.numPotion--;
					setItemMain(num2, itemCur);
					if (itemCur.numPotion == 0)
					{
						vecItem.removeElement(itemCur);
					}
					getvecItem();
					getTiLeThanhCong();
					getItemCurNew(isSetList: false);
					break;
				}
			}
			break;
		// Add rate item: only when slot 4 is free. The grid is not rebuilt; the copy's count is
		// just lowered by one.
		case 4:
			if (itemMain != null && itemCur != null && itemMain[4] == null)
			{
				itemCur.numPotion--;
				setItemMain(4, itemCur);
				getTiLeThanhCong();
				getItemCurNew(isSetList: false);
			}
			break;
		// Add protect item: slot 6 is cleared even when slot 5 is already taken.
		case 5:
			if (itemMain != null && itemCur != null)
			{
				setItemMain(6, null);
				if (itemMain[5] == null)
				{
					itemCur.numPotion--;
					setItemMain(5, itemCur);
					getTiLeThanhCong();
					getItemCurNew(isSetList: false);
				}
			}
			break;
		// Remove: the slot is emptied and the grid rebuilt from inventory whether or not a
		// matching copy (same template and isCanTrade) was found, because flag ends false on both
		// paths.
		case 6:
		{
			if (itemMain == null)
			{
				break;
			}
			if (itemCur != null && mainSelect == 0)
			{
				if (itemMain[select_0] != null)
				{
					bool flag = false;
					int num = 0;
					while (num < vecItem.size())
					{
						MainItem mainItem = (MainItem)vecItem.elementAt(num);
						if (mainItem == null || mainItem.idTemplate != itemMain[select_0].idTemplate || mainItem.isCanTrade != itemMain[select_0].isCanTrade)
						{
							num++;
							continue;
						}
						mainItem.numPotion++;
						setItemMain(select_0, null);
						getTiLeThanhCong();
						flag = false;
						break;
					}
					if (!flag)
					{
						setItemMain(select_0, null);
						getvecItem();
						getTiLeThanhCong();
					}
				}
				bool flag2 = true;
				for (int i = 0; i < 4; i++)
				{
					if (itemMain[i] != null)
					{
						flag2 = false;
					}
				}
				// When every stone slot is empty, all slots are dropped, including 4 and 5.
				// itemMain is null during getvecItem, so every stone kind shows again.
				if (flag2)
				{
					itemMain = null;
					getvecItem();
					itemMain = new MainItem[7];
					setisCanPaintLine(-1, iss: true);
				}
			}
			getItemCurNew(isSetList: false);
			break;
		}
		case 7:
			doWarrningItem(auto: true);
			break;
		// Continue after a shortage: subIndex 0 drops rate items from vecAuto and 1 drops protect
		// items. The cleared flags let updAuto retry the refill after its wait.
		case 8:
		{
			for (int n = 0; n < vecAuto.size(); n++)
			{
				MainItem mainItem2 = (MainItem)vecAuto.elementAt(n);
				if (mainItem2 != null)
				{
					if (subIndex == 0 && Potion.isPotionUp_Tile_Stone(mainItem2.typePotion))
					{
						checkItem = false;
						pauseAuto = false;
						idTemplateBua = -1;
						nameBua = string.Empty;
						vecAuto.removeElement(mainItem2);
						n--;
					}
					if (subIndex == 1 && Potion.isPotionProtect_Stone(mainItem2.typePotion))
					{
						checkItem = false;
						pauseAuto = false;
						nBaoHo = -1;
						vecAuto.removeElement(mainItem2);
						n--;
					}
				}
			}
			GameCanvas.end_Dialog("TAB_LVUPSTONE 1");
			break;
		}
		// Stop: reset puts the result into slot 6 and sets canAuto, but setIsAuto then clears it
		// and turns auto mode off.
		case 9:
			reset();
			setIsAuto(iss: false, null);
			mainSelect = 0;
			select_1 = 0;
			setPosCmd(getMenuActionItem());
			GameCanvas.end_Dialog("TAB_LVUPSTONE 2");
			break;
		}
		// Every index is also passed on to MainTab's handler.
		base.commandPointer(index, subIndex);
	}

	/// <summary>
	/// Builds the connector for slot i, or for all slots when i is negative. Slots 0 and 3 run down
	/// to the middle height of slot 6, then across to its left or right edge. Slots 1 and 2 run
	/// down half of hline, across to its centre, then down to its top. Slots 4 and 5 run up half of
	/// hline1, across, then up to its bottom. Each joint point is repeated so the array reads as
	/// consecutive pairs.
	/// </summary>
	private void setPosLine(int i)
	{
		bool flag = false;
		if (i < 0)
		{
			flag = true;
		}
		if (i == 0 || flag)
		{
			mposLine0 = mSystem.new_M_Int(4, 2);
			mposLine0[0][0] = mposItem[0][0] + wItem / 2;
			mposLine0[0][1] = mposItem[0][1] + wItem;
			mposLine0[1][0] = mposItem[0][0] + wItem / 2;
			mposLine0[1][1] = mposItem[6][1] + wItem / 2;
			mposLine0[2][0] = mposItem[0][0] + wItem / 2;
			mposLine0[2][1] = mposItem[6][1] + wItem / 2;
			mposLine0[3][0] = mposItem[6][0];
			mposLine0[3][1] = mposItem[6][1] + wItem / 2;
		}
		if (i == 1 || flag)
		{
			mposLine1 = mSystem.new_M_Int(6, 2);
			mposLine1[0][0] = mposItem[1][0] + wItem / 2;
			mposLine1[0][1] = mposItem[1][1] + wItem;
			mposLine1[1][0] = mposItem[1][0] + wItem / 2;
			mposLine1[1][1] = mposItem[1][1] + wItem + hline / 2;
			mposLine1[2][0] = mposItem[1][0] + wItem / 2;
			mposLine1[2][1] = mposItem[1][1] + wItem + hline / 2;
			mposLine1[3][0] = mposItem[6][0] + wItem / 2;
			mposLine1[3][1] = mposItem[1][1] + wItem + hline / 2;
			mposLine1[4][0] = mposItem[6][0] + wItem / 2;
			mposLine1[4][1] = mposItem[1][1] + wItem + hline / 2;
			mposLine1[5][0] = mposItem[6][0] + wItem / 2;
			mposLine1[5][1] = mposItem[6][1];
		}
		if (i == 2 || flag)
		{
			mposLine2 = mSystem.new_M_Int(6, 2);
			mposLine2[0][0] = mposItem[2][0] + wItem / 2;
			mposLine2[0][1] = mposItem[2][1] + wItem;
			mposLine2[1][0] = mposItem[2][0] + wItem / 2;
			mposLine2[1][1] = mposItem[2][1] + wItem + hline / 2;
			mposLine2[2][0] = mposItem[2][0] + wItem / 2;
			mposLine2[2][1] = mposItem[2][1] + wItem + hline / 2;
			mposLine2[3][0] = mposItem[6][0] + wItem / 2;
			mposLine2[3][1] = mposItem[2][1] + wItem + hline / 2;
			mposLine2[4][0] = mposItem[6][0] + wItem / 2;
			mposLine2[4][1] = mposItem[2][1] + wItem + hline / 2;
			mposLine2[5][0] = mposItem[6][0] + wItem / 2;
			mposLine2[5][1] = mposItem[6][1];
		}
		if (i == 3 || flag)
		{
			mposLine3 = mSystem.new_M_Int(4, 2);
			mposLine3[0][0] = mposItem[3][0] + wItem / 2;
			mposLine3[0][1] = mposItem[3][1] + wItem;
			mposLine3[1][0] = mposItem[3][0] + wItem / 2;
			mposLine3[1][1] = mposItem[6][1] + wItem / 2;
			mposLine3[2][0] = mposItem[3][0] + wItem / 2;
			mposLine3[2][1] = mposItem[6][1] + wItem / 2;
			mposLine3[3][0] = mposItem[6][0] + wItem;
			mposLine3[3][1] = mposItem[6][1] + wItem / 2;
		}
		if (i == 4 || flag)
		{
			mposLine4 = mSystem.new_M_Int(6, 2);
			mposLine4[0][0] = mposItem[4][0] + wItem / 2;
			mposLine4[0][1] = mposItem[4][1];
			mposLine4[1][0] = mposItem[4][0] + wItem / 2;
			mposLine4[1][1] = mposItem[4][1] - hline1 / 2;
			mposLine4[2][0] = mposItem[4][0] + wItem / 2;
			mposLine4[2][1] = mposItem[4][1] - hline1 / 2;
			mposLine4[3][0] = mposItem[6][0] + wItem / 2;
			mposLine4[3][1] = mposItem[4][1] - hline1 / 2;
			mposLine4[4][0] = mposItem[6][0] + wItem / 2;
			mposLine4[4][1] = mposItem[4][1] - hline1 / 2;
			mposLine4[5][0] = mposItem[6][0] + wItem / 2;
			mposLine4[5][1] = mposItem[6][1] + wItem;
		}
		if (i != 5 && !flag)
		{
			return;
		}
		mposLine5 = mSystem.new_M_Int(6, 2);
		mposLine5[0][0] = mposItem[5][0] + wItem / 2;
		mposLine5[0][1] = mposItem[5][1];
		mposLine5[1][0] = mposItem[5][0] + wItem / 2;
		mposLine5[1][1] = mposItem[5][1] - hline1 / 2;
		mposLine5[2][0] = mposItem[5][0] + wItem / 2;
		mposLine5[2][1] = mposItem[5][1] - hline1 / 2;
		mposLine5[3][0] = mposItem[6][0] + wItem / 2;
		mposLine5[3][1] = mposItem[5][1] - hline1 / 2;
		mposLine5[4][0] = mposItem[6][0] + wItem / 2;
		mposLine5[4][1] = mposItem[5][1] - hline1 / 2;
		mposLine5[5][0] = mposItem[6][0] + wItem / 2;
		mposLine5[5][1] = mposItem[6][1] + wItem;
	}

	/// <summary>
	/// Runs only while isPaintFocus is false. Effect y values subtract list.cmx to match the
	/// scrolled panel. Every 7 ticks in stages 0 and 1, an effect is spawned at the centre of slot
	/// 6.
	/// </summary>
	public void updEff()
	{
		if (isPaintFocus)
		{
			return;
		}
		int num = 0;
		if (list != null)
		{
			num = list.cmx;
		}
		if (stt < 2 && GameCanvas.gameTick % 7 == 0)
		{
			int levelEffect = CRes.random(3);
			createEff(122, levelEffect, mposItem[6][0] + wItem / 2, mposItem[6][1] - num + wItem / 2, 0, 0);
		}
		switch (stt)
		{
		case 0:
		{
			vecStar = new mVector();
			// Stage 0: one spark per filled slot 0–5. Each starts at the slot centre, targets the
			// start of that slot's connector, and gets a random delay and frame. Slot items stop
			// being painted.
			if (itemMain != null)
			{
				for (int j = 0; j < itemMain.Length - 1; j++)
				{
					if (itemMain[j] == null)
					{
						continue;
					}
					Point point = new Point();
					point.id = (short)j;
					point.x = mposItem[j][0] + wItem / 2;
					point.y = mposItem[j][1] + wItem / 2;
					point.fraImgEff = new FrameImage(27);
					int num2 = mposLine0[0][0];
					int num3 = mposLine0[0][1];
					if (j == 1)
					{
						num2 = mposLine1[0][0];
						num3 = mposLine1[0][1];
					}
					else if (j == 2)
					{
						num2 = mposLine2[0][0];
						num3 = mposLine2[0][1];
					}
					else if (j == 3)
					{
						num2 = mposLine3[0][0];
						num3 = mposLine3[0][1];
					}
					else if (j == 4)
					{
						num2 = mposLine4[0][0];
						num3 = mposLine4[0][1];
					}
					else if (j == 5)
					{
						num2 = mposLine5[0][0];
						num3 = mposLine5[0][1];
					}
					point.toX = num2;
					point.toY = num3;
					point.isChange = false;
					point.isRemove = false;
					point.type = 0;
					point.fRe = 5 + CRes.random(10);
					point.f = CRes.random(20);
					vecStar.addElement(point);
					createEff(62, 0, point.x, point.y + 15 - num, 0, 0);
				}
			}
			stt = 1;
			isPaintEff = true;
			mSound.playSound(-1, -1, 45, mSound.volumeSound);
			break;
		}
		case 1:
		{
			int remain = vecStar.size();
			for (int k = 0; k < vecStar.size(); k++)
			{
				Point point2 = (Point)vecStar.elementAt(k);
				if (point2 == null)
				{
					continue;
				}
				point2.f++;
				if (point2.f > point2.fRe)
				{
					// On arrival, a spark takes its next waypoint: type 0 goes to point 1, type 1
					// to point 3. For slots 0 and 3, point 3 is the end, so isChange is set and
					// the next arrival removes the spark; other slots go on to point 5 first.
					if (point2.x == point2.toX && point2.y == point2.toY)
					{
						if (point2.type == 0)
						{
							int num4 = mposLine0[1][0];
							int num5 = mposLine0[1][1];
							if (point2.id == 1)
							{
								num4 = mposLine1[1][0];
								num5 = mposLine1[1][1];
							}
							else if (point2.id == 2)
							{
								num4 = mposLine2[1][0];
								num5 = mposLine2[1][1];
							}
							else if (point2.id == 3)
							{
								num4 = mposLine3[1][0];
								num5 = mposLine3[1][1];
							}
							else if (point2.id == 4)
							{
								num4 = mposLine4[1][0];
								num5 = mposLine4[1][1];
							}
							else if (point2.id == 5)
							{
								num4 = mposLine5[1][0];
								num5 = mposLine5[1][1];
							}
							point2.toX = num4;
							point2.toY = num5;
							point2.type = 1;
						}
						else if (point2.type == 1)
						{
							int num6 = mposLine0[3][0];
							int num7 = mposLine0[3][1];
							point2.isChange = true;
							if (point2.id == 1)
							{
								num6 = mposLine1[3][0];
								num7 = mposLine1[3][1];
								point2.isChange = false;
							}
							else if (point2.id == 2)
							{
								num6 = mposLine2[3][0];
								num7 = mposLine2[3][1];
								point2.isChange = false;
							}
							else if (point2.id == 3)
							{
								num6 = mposLine3[3][0];
								num7 = mposLine3[3][1];
								point2.isChange = true;
							}
							else if (point2.id == 4)
							{
								num6 = mposLine4[3][0];
								num7 = mposLine4[3][1];
								point2.isChange = false;
							}
							else if (point2.id == 5)
							{
								num6 = mposLine5[3][0];
								num7 = mposLine5[3][1];
								point2.isChange = false;
							}
							point2.toX = num6;
							point2.toY = num7;
							point2.type = 2;
						}
						else if (point2.type == 2)
						{
							if (!point2.isRemove && point2.isChange)
							{
								// Removal hides the slot's line and plays a sound, once per spark.
								point2.isRemove = true;
								setisCanPaintLine(point2.id, iss: false);
								mSound.playSound(-1, -1, 44, mSound.volumeSound);
							}
							if (!point2.isRemove)
							{
								int num8 = point2.toX;
								int num9 = point2.toY;
								point2.isChange = true;
								if (point2.id == 1)
								{
									num8 = mposLine1[5][0];
									num9 = mposLine1[5][1];
								}
								else if (point2.id == 2)
								{
									num8 = mposLine2[5][0];
									num9 = mposLine2[5][1];
								}
								else if (point2.id == 4)
								{
									num8 = mposLine4[5][0];
									num9 = mposLine4[5][1];
								}
								else if (point2.id == 5)
								{
									num8 = mposLine5[5][0];
									num9 = mposLine5[5][1];
								}
								point2.toX = num8;
								point2.toY = num9;
							}
						}
					}
					else
					{
						point2.autoMoveTo_XY(3, 3, point2.toX, point2.toY);
					}
				}
				if (point2.isRemove)
				{
					remain--;
				}
				// remain counts down as removed sparks are seen, so stage 2 starts on the tick the
				// last spark is removed.
				if (remain <= 0)
				{
					stt = 2;
					tam = 0;
					vecStar.removeAllElements();
				}
			}
			break;
		}
		// Stage 2: sparkle effects during the first 25 ticks, the result sound and effect at tick
		// 45 chosen by typeEnd, and stage 3 at tick 50.
		case 2:
			tam++;
			if (tam <= 25 && GameCanvas.gameTick % 3 == 0)
			{
				int levelEffect2 = CRes.random(3);
				createEff(141, levelEffect2, mposItem[6][0] + wItem / 2, mposItem[6][1] - num + wItem / 2, 0, 0);
			}
			if (tam == 45)
			{
				if (typeEnd == 0)
				{
					mSound.playSound(-1, -1, 46, mSound.volumeSound);
					createEff(208, 0, mposItem[6][0] + wItem / 2, mposItem[6][1] - num + wItem / 2 + 10, 0, 0);
				}
				else
				{
					mSound.playSound(-1, -1, 47, mSound.volumeSound);
					createEff(207, 0, mposItem[6][0] + wItem / 2 - 5, mposItem[6][1] - num + wItem / 2, 0, 0);
				}
			}
			if (tam == 50)
			{
				stt = 3;
				tam = 0;
			}
			break;
		// Stage 3: reset at tick 1 shows the result in slot 6 and allows auto mode. At tick 20,
		// input comes back and the stage returns to 0.
		case 3:
			tam++;
			if (tam == 1)
			{
				reset();
			}
			if (tam == 20)
			{
				getItemCurNew(isSetList: true);
				isPaintFocus = true;
				stt = 0;
			}
			break;
		}
	}

	/// <summary>
	/// Selects slot 6 and rebuilds the commands with no item. It then hands control to updEff from
	/// stage 0, with input disabled.
	/// </summary>
	public void addEff()
	{
		mainSelect = 0;
		select_0 = 6;
		xSelect = mposItem[select_0][0];
		ySelect = mposItem[select_0][1];
		itemCur = null;
		getItemCurNew(isSetList: true);
		isPaintFocus = false;
		stt = 0;
		tam = 0;
	}

	/// <summary>
	/// itemDone is set after addEff, which does not read it; reset picks it up at stage 3.
	/// </summary>
	public override void setDone(int type, MainItem it)
	{
		typeEnd = type;
		addEff();
		itemDone = it;
	}

	/// <summary>
	/// itemMain is null during getvecItem, so the grid lists every stone, rate and protect item
	/// again. Then the empty slots receive the result in slot 6, and all line positions are
	/// rebuilt.
	/// </summary>
	private void reset()
	{
		itemMain = null;
		getvecItem();
		itemMain = new MainItem[7];
		setisCanPaintLine(-1, iss: true);
		setItemMain(6, itemDone);
		itemDone = null;
		setPosLine(-1);
		vecStar = new mVector();
		typeEnd = -1;
		isPaintEff = false;
		canAuto = true;
	}

	/// <summary>
	/// Clears the shared auto flags. With a vector, it counts the stones into nStone, remembers the
	/// stone and rate templates and names, and marks a protect item in nBaoHo. It then sends the
	/// first upgrade request with vecAuto at once; later rounds come from updAuto.
	/// </summary>
	public static void setIsAuto(bool iss, mVector vecItem)
	{
		isAuto = iss;
		vecAuto = vecItem;
		checkItem = false;
		pauseAuto = false;
		canAuto = false;
		// With null, auto mode stays off and nothing is sent.
		if (vecAuto == null)
		{
			return;
		}
		nStone = 0;
		nBaoHo = -1;
		idTemplateBua = -1;
		tickAuto = 0;
		for (int i = 0; i < vecAuto.size(); i++)
		{
			MainItem mainItem = (MainItem)vecAuto.elementAt(i);
			if (mainItem != null)
			{
				if (Potion.isPotionStone(mainItem.typePotion))
				{
					idTemplateStone = mainItem.idTemplate;
					nStone++;
					nameStone = mainItem.name;
				}
				if (Potion.isPotionUp_Tile_Stone(mainItem.typePotion))
				{
					idTemplateBua = mainItem.idTemplate;
					nameBua = mainItem.name;
				}
				if (Potion.isPotionProtect_Stone(mainItem.typePotion))
				{
					nBaoHo = 1;
				}
			}
		}
		GlobalService.gI().Upgrade(0, vecAuto);
	}

	/// <summary>
	/// Runs one round per finished upgrade: reset sets canAuto, the refill runs, and the request is
	/// sent after a second wait.
	/// </summary>
	private void updAuto()
	{
		if (!isAuto)
		{
			return;
		}
		if (vecAuto == null)
		{
			setIsAuto(iss: false, null);
		}
		if (!canAuto)
		{
			return;
		}
		tickAuto++;
		// After reset, updAuto waits 40 ticks, then refills the slots from inventory, matching on
		// template. A gem stack must hold at least nStone for a refill.
		if (tickAuto > 40 && !checkItem)
		{
			bool flag = false;
			bool flag2 = false;
			bool flag3 = false;
			int num = 0;
			while (true)
			{
				if (num < vecItem.size())
				{
					MainItem mainItem = (MainItem)vecItem.elementAt(num);
					if (mainItem != null)
					{
						// Each of slots 0 to nStone-1 gets a unit from this one stack. The stones
						// in vecAuto then take its idSlot for the next request.
						if (!flag && Potion.isPotionStone(mainItem.typePotion) && mainItem.idTemplate == idTemplateStone && mainItem.numPotion >= nStone)
						{
							flag = true;
							setItemMain(6, null);
							for (int i = 0; i < nStone; i++)
							{
								mainItem.numPotion--;
								setItemMain(i, mainItem);
								if (mainItem.numPotion == 0)
								{
									vecItem.removeElement(mainItem);
								}
							}
							getvecItem();
							getTiLeThanhCong();
							for (int j = 0; j < vecAuto.size(); j++)
							{
								MainItem mainItem2 = (MainItem)vecAuto.elementAt(j);
								if (mainItem2 != null && Potion.isPotionStone(mainItem2.typePotion))
								{
									mainItem2.idSlot = mainItem.idSlot;
								}
							}
						}
						if (!flag2 && idTemplateBua != -1 && Potion.isPotionUp_Tile_Stone(mainItem.typePotion) && mainItem.idTemplate == idTemplateBua)
						{
							flag2 = true;
							mainItem.numPotion--;
							setItemMain(4, mainItem);
							getTiLeThanhCong();
							for (int k = 0; k < vecAuto.size(); k++)
							{
								MainItem mainItem3 = (MainItem)vecAuto.elementAt(k);
								if (mainItem3 != null && Potion.isPotionUp_Tile_Stone(mainItem3.typePotion))
								{
									mainItem3.idSlot = mainItem.idSlot;
								}
							}
						}
						// Any protect item qualifies, whatever its template, while rate items must
						// match idTemplateBua.
						if (!flag3 && nBaoHo != -1 && Potion.isPotionProtect_Stone(mainItem.typePotion))
						{
							flag3 = true;
							mainItem.numPotion--;
							setItemMain(5, mainItem);
							getTiLeThanhCong();
							for (int l = 0; l < vecAuto.size(); l++)
							{
								MainItem mainItem4 = (MainItem)vecAuto.elementAt(l);
								if (mainItem4 != null && Potion.isPotionProtect_Stone(mainItem4.typePotion))
								{
									mainItem4.idSlot = mainItem.idSlot;
								}
							}
						}
					}
					num++;
					continue;
				}
				// A later shortage check overwrites the text and commands of an earlier one, so
				// with both rate and protect missing, only the protect question shows. Missing
				// stones offer only OK, which runs index 9 and stops auto mode.
				string t = string.Empty;
				mVector cmd = new mVector("Err auto Stone");
				if (!flag)
				{
					t = Lang.not_enough + " " + nameStone + "!";
					cmd = new mVector("Err auto Stone");
					iCommand p = new iCommand(Lang.ok, 9, this);
					cmd.addElement(p);
					pauseAuto = true;
				}
				if (idTemplateBua != -1 && !flag2)
				{
					t = Lang.not_enough + " " + nameBua + " " + Lang.do_you_want_to_continue;
					cmd = new mVector("Err auto Stone");
					iCommand p2 = new iCommand(Lang.continue_s, 8, 0, this);
					cmd.addElement(p2);
					iCommand p3 = new iCommand(Lang.stop, 9, this);
					cmd.addElement(p3);
					pauseAuto = true;
				}
				if (nBaoHo != -1 && !flag3)
				{
					t = Lang.not_enough + " " + Potion.nameDaNguSac + " " + Lang.do_you_want_to_continue;
					cmd = new mVector("Err auto Stone");
					iCommand p4 = new iCommand(Lang.continue_s, 8, 1, this);
					cmd.addElement(p4);
					iCommand p5 = new iCommand(Lang.stop, 9, this);
					cmd.addElement(p5);
					pauseAuto = true;
				}
				// checkItem blocks further refills until the request is sent or the player answers
				// the dialog.
				checkItem = true;
				if (pauseAuto)
				{
					GameCanvas.Start_Normal_DiaLog(t, cmd, isCmdClose: false, isClose: false);
				}
				tickAuto = 0;
				break;
			}
		}
		// tickAuto also rises at the top of updAuto, so here it grows by 2 per tick. The request
		// goes out about 20 ticks after the refill.
		if (checkItem && !pauseAuto)
		{
			tickAuto++;
			if (tickAuto > 40)
			{
				mVector mVector2 = new mVector();
				for (int m = 0; m < itemMain.Length - 1; m++)
				{
					if (itemMain[m] != null)
					{
						mVector2.addElement(itemMain[m]);
					}
				}
				// Sends slots 0–5. canAuto stays false until the next reset.
				GlobalService.gI().Upgrade(0, mVector2);
				checkItem = false;
				pauseAuto = false;
				canAuto = false;
				tickAuto = 0;
			}
		}
	}
}
