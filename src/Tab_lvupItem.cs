/*
 * Runs a five-slot upgrade panel above a scrollable grid of inventory entries. Slots 0 and 1 take
 * upgradeable items, slot 2 takes an isPotionUp_Tile_Stone stone, slot 3 takes an
 * isPotionProtect_Stone stone, and slot 4 shows the result. getMenuActionItem builds commands for
 * whatever has focus, and commandPointer fills or empties the slots, rebuilding the grid through
 * getvecItem and the rate through getTiLeThanhCong. When setDone reports an outcome, updEff plays
 * a staged animation driven by stt and tam, and reset then puts the result into slot 4. An auto
 * mode held in static fields starts with setIsAuto, and updAuto then sends each further round once
 * reset has set canAuto; update drives the rate tween, the animation and the auto steps every
 * tick.
 */
using System;

public class Tab_lvupItem : MainTab {
	
	/// <summary>
	/// Scroll state for the whole tab. Its cmx is used as a vertical offset (paint translates y by
	/// -cmx), and setList sets its limit.
	/// </summary>
	public ListNew list;
	
	public static iCommand cmdAdd_Item;
	
	public static iCommand cmdRemove;
	
	public static iCommand cmdAdd_TiLe;
	
	public static iCommand cmdAdd_Protect;
	
	public static iCommand cmdAutoUp;
	
	public static iCommand cmdStopAuto;
	
	/// <summary>
	/// Commands drawn on touch screens. setPosCmd may make this the very vector it was given, so
	/// the next setPosCmd call empties that vector.
	/// </summary>
	private mVector cmdList = new mVector("Tab_lvupItem cmdList");
	
	/// <summary>
	/// Grid contents filtered by getvecItem. Entry i sits at column i % MAXnumwBox and row i /
	/// MAXnumwBox.
	/// </summary>
	private mVector vecItem = new mVector("Tab_lvupItem vecItem");
	
	/// <summary>
	/// False while the result animation runs (set by addEff). It hides the grid items, stops key
	/// and pointer handling and lets updEff run.
	/// </summary>
	private bool isPaintFocus = true;
	
	private string strMoney = string.Empty;
	
	/// <summary>
	/// Grid width and height in cells, set by setList. The height is never below 2.
	/// </summary>
	private int MAXnumwBox;
	
	private int MAXnumhBox;
	
	private int w2c;
	
	private int wItem;
	
	/// <summary>
	/// Vertical gaps between slot rows: hline sits above slot 4's row and hline1 above the bottom
	/// row. The bottom paths turn at hline1/2 above slots 2 and 3.
	/// </summary>
	private int hline;
	
	private int hline1;
	
	private int xMoney;
	
	private int yMoney;
	
	private int hBar;
	
	/// <summary>
	/// Target rate in percent from getTiLeThanhCong. tilethanhcong_paint eases toward it each tick
	/// and is the value the bar draws.
	/// </summary>
	private int tilethanhcong;
	
	private int tilethanhcong_paint;
	
	/// <summary>
	/// Top-left of the focused slot or cell. Paint writes it, and setPosInfo, paintSelect_sword and
	/// the scroll in getItemCurNew reuse it.
	/// </summary>
	private int xSelect;
	
	private int ySelect;
	
	/// <summary>
	/// Selected slot while mainSelect is 0. Values 0 to 4 are slots; 5 and 6 are extra
	/// key-navigation states that draw no box and pick no item.
	/// </summary>
	private int select_0;
	
	private int select_1;
	
	/// <summary>
	/// Animation stage for updEff: 0 builds the stars, 1 moves them, 2 plays the burst and outcome,
	/// 3 resets and returns focus. Lines are drawn only below 2, and touch commands only at 0.
	/// </summary>
	private int stt;
	
	/// <summary>
	/// Outcome passed to setDone. 0 picks sound 46 and effect 208; any other value picks sound 47
	/// and effect 207. It is -1 when idle.
	/// </summary>
	private int typeEnd;
	
	private MainItem itemCur;
	
	/// <summary>
	/// True from animation stage 0 until reset. While set, the slot items are not painted, so only
	/// the stars show.
	/// </summary>
	private bool isPaintEff;
	
	/// <summary>
	/// Cost strings indexed by slot 0's lv_upGradeItem. update shows "0" when the lookup throws.
	/// </summary>
	public static string[] arrMoney_LvUpItem;
	
	/// <summary>
	/// Top-left of the five slots, with [slot][0] as x and [slot][1] as y, filled in the
	/// constructor.
	/// </summary>
	public  int[][] mposItem;
	
	/// <summary>
	/// Slots 0 to 4. Loops that send or list inputs stop at Length - 1, which leaves out slot 4,
	/// the result.
	/// </summary>
	private MainItem[] itemMain;
	
	/// <summary>
	/// One flag per path from slots 0 to 3. A star reaching slot 4 clears its flag, so that line
	/// disappears.
	/// </summary>
	private bool[] isCanPaintLine;
	
	/// <summary>
	/// Path points from slot 0 to slot 4, built by setPosLine. Points (0,1), (2,3) and (4,5) are
	/// drawn as segments, and the stars follow the same points. mposLine3 serves slot 1, mposLine4
	/// slot 2 and mposLine5 slot 3.
	/// </summary>
	private int[][] mposLine0;

	private int[][] mposLine3;
	
        private int[][] mposLine4;
	
	private int[][] mposLine5;
	
	private mVector vecStar;
	
	/// <summary>
	/// Star frame sequence, indexed by point.f modulo its 10 entries.
	/// </summary>
	private sbyte[] nFrame = new sbyte[] { 0, 0, 1, 1, 2, 2, 1, 1, 2, 2 };
	
	/// <summary>
	/// Tick counter inside animation stages 2 and 3.
	/// </summary>
	private int tam;
	
	/// <summary>
	/// Result from setDone, held until reset places it in slot 4.
	/// </summary>
	private MainItem itemDone;
	
	/// <summary>
	/// Set by reset when an animation ends and cleared when a request goes out. updAuto therefore
	/// prepares the next round only after the last outcome has been shown.
	/// </summary>
	public static bool canAuto;
	
	public static bool isAuto;

	/// <summary>
	/// checkItem is true once updAuto has refilled the slots for this round. pauseAuto is true
	/// while a shortage dialog waits for an answer.
	/// </summary>
	public static bool checkItem;

	public static bool pauseAuto;

	/// <summary>
	/// Inputs of the first auto request. setIsAuto reads the stone template, rate stone and protect
	/// stone from it, and updAuto rewrites their idSlot.
	/// </summary>
	public static mVector vecAuto;

	/// <summary>
	/// nStone counts the isPotionStone entries in vecAuto, which is how many copies updAuto places
	/// from slot 0 onward. nBaoHo is 1 when a protect stone was included and -1 otherwise.
	/// </summary>
	public static sbyte nStone;

	public static sbyte nBaoHo;

	public static short idTemplateStone;

	/// <summary>
	/// -1 means auto uses no rate stone.
	/// </summary>
	public static short idTemplateBua;

	/// <summary>
	/// Counter for the two 40-tick waits in updAuto.
	/// </summary>
	public static short tickAuto;

	public static string nameStone;
	public static string nameBua;

	public Tab_lvupItem (string name) : base()
	{
		this.isShowHanhTrang = true;
		this.indexIconTab = (sbyte)7;
		base.typeTab = (sbyte)11;
		base.nameTab = name;
		// One ListNew covers the whole tab area, so slots and grid scroll together.
		this.list = new ListNew(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0, 0, 10, true);
		this.wItem = mImage.getImageWidth(AvMain.imgTab[4].image);
		this.w2c = 4;
		this.hline = 10;
		this.hline1 = 10;
		this.hBar = 5;
		this.mposItem = mSystem.new_M_Int(5, 2);
		this.itemMain = new MainItem[5];
		// num is the x that centres slot 4. num2, num3 and num4 are the y of the top, middle and
		// bottom rows; each row starts one cell plus w2Box plus a gap below the previous one.
		int num = MainTab.xPaintInTab + (MainTab.wPaintInTab - this.wItem) / 2;
		int num2 = MainTab.yPaintInTab + 15;
		int num3 = num2 + (this.wItem + MainTab.w2Box) + this.hline;
		int num4 = num3 + (this.wItem + MainTab.w2Box) + this.hline1;
		// Slots 0 and 1 sit on the top row, one cell plus two w2c gaps either side of centre.
		// Slots 2 and 3 sit on the bottom row, one cell plus one gap out. Slot 4 sits in the
		// middle. With wItem 20 and w2c 4, slot 0 is 28 px left of num and slot 2 is 24 px left.
		for (int i = 0; i < this.mposItem.Length; i++)
		{
			if (i == 0)
			{
				this.mposItem[i][0] = num - (this.wItem + this.w2c + this.w2c);
				this.mposItem[i][1] = num2;
			}
			else if (i == 1)
			{
				this.mposItem[i][0] = num + (this.wItem + this.w2c + this.w2c);
				this.mposItem[i][1] = num2;
			}
			else if (i == 2)
			{
				this.mposItem[i][0] = num - (this.wItem + this.w2c);
				this.mposItem[i][1] = num4;
			}
			else if (i == 3)
			{
				this.mposItem[i][0] = num + (this.wItem + this.w2c);
				this.mposItem[i][1] = num4;
			}
			else
			{
				this.mposItem[i][0] = num;
				this.mposItem[i][1] = num3;
			}
		}
		// The paths are built from mposItem, so this must follow the loop.
		this.setPosLine(-1);
		this.setList();
		this.getItemCurNew(false);
		this.isPaintFocus = true;
		this.isPaintEff = false;
		this.vecStar = new mVector();
		this.typeEnd = -1;
		this.strMoney = string.Empty;
		// Auto state is static, so this stops an auto run left over from earlier use.
		Tab_lvupItem.setIsAuto(false, null);
	}
	
	public void setList()
	{
		// Derives grid size, scroll limit and yMoney from the grid count. getvecItem calls this
		// after every rebuild.
		int num = this.vecItem.size();
		this.MAXnumwBox = MainTab.numwItemBox;
		// Rows round up: 13 entries at width 6 give 3 rows, and 0 entries give 0, which the floor
		// below raises to 2.
		this.MAXnumhBox = ((num % this.MAXnumwBox != 0) ? (num / this.MAXnumwBox + 1) : (num / this.MAXnumwBox));
		if (this.MAXnumhBox < 2)
		{
			this.MAXnumhBox = 2;
		}
		// Full content height (margins, three slot rows with their gaps, bar, grid rows) minus the
		// visible height gives the largest scroll.
		int num2 = 5 + this.wItem + this.hline + this.wItem + this.hline1 + this.wItem + this.hline + this.hBar + MainTab.w2Box + this.MAXnumhBox * (this.wItem + MainTab.w2Box) + 5 - MainTab.hPaintInTab;
		this.list.setMaxCamera(num2);
		this.xMoney = MainTab.xPaintInTab + 2;
		// yMoney puts the bar right above the grid, so the grid ends at the tab's bottom edge. If
		// that would overlap the slot rows, the bar moves to a fixed offset below them.
		this.yMoney = MainTab.yPaintInTab + MainTab.hPaintInTab - this.MAXnumhBox * (this.wItem + MainTab.w2Box) - MainTab.w2Box - this.hBar - this.w2c;
		if (this.yMoney < MainTab.yPaintInTab + 5 + this.wItem + this.hline + this.wItem + this.hline1 + this.wItem + this.hline + this.hBar + MainTab.w2Box)
		{
			this.yMoney = MainTab.yPaintInTab + 5 + this.wItem + this.hline + this.wItem + this.hline1 + this.wItem + this.hline;
		}
	}
	
	private void setisCanPaintLine(int id, bool iss)
	{
		// Four flags are allocated on first use. id -1 sets all of them, 0 to 3 set one, and
		// larger ids such as 4 from setItemMain(4, ...) change nothing.
		if (this.isCanPaintLine == null)
		{
			this.isCanPaintLine = new bool[4];
		}
		if (id == -1)
		{
			for (int i = 0; i < this.isCanPaintLine.Length; i++)
			{
				this.isCanPaintLine[i] = iss;
			}
		}
		else if (id < this.isCanPaintLine.Length)
		{
			this.isCanPaintLine[id] = iss;
		}
	}
	
	public void doBegin()
	{
		// The slots are cleared before getvecItem, so the filter lists every candidate again.
		// Focus then goes to the first grid cell.
		this.itemMain = new MainItem[5];
		this.setisCanPaintLine(-1, true);
		this.getvecItem();
		this.getTiLeThanhCong();
		this.isPaintFocus = true;
		this.isPaintEff = false;
		this.vecStar = new mVector();
		this.typeEnd = -1;
		this.setPosLine(-1);
		base.mainSelect = 1;
		this.select_0 = 0;
		this.select_1 = 0;
		this.getItemCurNew(true);
		Tab_lvupItem.setIsAuto(false, null);
	}
	
	public void getvecItem()
	{
		// Rebuilds vecItem from Player.vecInventory. Entries come from setItemtoItem(..., 0) with
		// numPotion carried over.
		this.vecItem.removeAllElements();
		for (int i = 0; i < Player.vecInventory.size(); i++)
		{
			MainItem mainItem = (MainItem)Player.vecInventory.elementAt(i);
			if (mainItem != null)
			{
				MainItem mainItem2 = new MainItem();
				mainItem2 = MainItem.setItemtoItem(mainItem, 0);
				mainItem2.numPotion = mainItem.numPotion;
				// While slot 0 is empty, every upgradeable item and both stone groups are listed.
				if (this.itemMain[0] == null)
				{
					if (Item.isItem_LvUp(mainItem2.typeItem) || Potion.isPotionUp_Tile_Stone(mainItem2.typePotion) || Potion.isPotionProtect_Stone(mainItem2.typePotion))
					{
						this.vecItem.addElement(mainItem2);
					}
				}
				else if (Potion.isPotionUp_Tile_Stone(mainItem2.typePotion) || Potion.isPotionProtect_Stone(mainItem2.typePotion))
				{
					bool flag = false;
					// A stone whose exact inventory slot already sits in slot 2 or 3 has one taken
					// off the listed entry's count. flag then follows whether any remain.
					for (int j = 2; j < 4; j++)
					{
						if (this.itemMain[j] != null && mainItem2.idTemplate == this.itemMain[j].idTemplate)
						{
							if (mainItem2.idSlot == this.itemMain[j].idSlot)
							{
								MainItem mainItem3 = mainItem2;
								short numPotion = mainItem3.numPotion;
								mainItem3.numPotion = (short)(numPotion - 1);
							}
							if (mainItem2.numPotion > 0)
							{
								flag = true;
							}
							else
							{
								flag = false;
							}
						}
					}
					// The entry is still listed when the inventory entry itself has a positive
					// count.
					if (!flag && mainItem.numPotion > 0)
					{
						flag = true;
					}
					if (flag)
					{
						this.vecItem.addElement(mainItem2);
					}
				}
				else if (Item.isItem_LvUp(mainItem2.typeItem))
				{
					bool flag2 = false;
					// Once slot 0 is filled, an upgradeable item must share a template with slot 0
					// or 1 and must not be the inventory slot held in either. Example: with slot 0
					// from inventory slot 5 and slot 1 from slot 8, another item of that template
					// in slot 12 is listed, but the ones in 5 and 8 are not.
					for (int k = 0; k < 2; k++)
					{
						short num = -1;
						if (this.itemMain[0] != null)
						{
							num = this.itemMain[0].idSlot;
						}
						short num2 = -1;
						if (this.itemMain[1] != null)
						{
							num2 = this.itemMain[1].idSlot;
						}
						if (this.itemMain[k] != null && mainItem2.idTemplate == this.itemMain[k].idTemplate && mainItem2.idSlot != (int)num && mainItem2.idSlot != (int)num2)
						{
							flag2 = true;
						}
					}
					if (flag2)
					{
						this.vecItem.addElement(mainItem2);
					}
				}
			}
		}
		this.setList();
	}
	
	public void setItemMain(int id, MainItem item)
	{
		// Stores setItemtoItem(item, 1) in slot id and shows its line; null empties the slot and
		// hides the line. The rate is not recomputed here, so callers follow up with
		// getTiLeThanhCong.
		if (item != null)
		{
			this.itemMain[id] = new MainItem();
			this.itemMain[id] = MainItem.setItemtoItem(item, 1);
			this.setisCanPaintLine(id, true);
		}
		else
		{
			this.itemMain[id] = null;
			this.setisCanPaintLine(id, false);
		}
	}
	
	public void addItem(MainItem item)
	{
		if (item == null)
		{
			return;
		}
	}
	
	public override void update()
	{
		base.update();
		int cmx = this.list.cmx;
		this.list.moveCamera();
		// While the list moves or a pointer is held, the info panel is hidden; otherwise it
		// follows itemCur.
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
			base.update_cmy_Info(this.itemCur.hItemInfo, MainTab.hInfo - GameCanvas.hText - 5);
			base.update_cmx_Info(this.itemCur);
		}
		this.updateTiLeThanhCong();
		this.updEff();
		try
		{
			// The cost follows slot 0's upgrade level. An empty slot 0 leaves the last string in
			// place.
			if (this.itemMain[0] != null)
			{
				this.strMoney = Tab_lvupItem.arrMoney_LvUpItem[(int)this.itemMain[0].lv_upGradeItem];
			}
		}
		catch (Exception)
		{
			this.strMoney = "0";
		}
		// updAuto runs after updEff, so a reset that sets canAuto is acted on in the same tick.
		this.updAuto();
	}
	
	public override void beginFocus()
	{
		base.beginFocus();
		// Rebuilds the commands for the current selection when the tab gains focus.
		this.cmdList.removeAllElements();
		this.setPosCmd(this.getMenuActionItem());
		this.resetShowInfo();
	}
	
	public override void paint(mGraphics g)
	{
		base.paint(g);
		// Everything up to resetTrans is drawn in content coordinates shifted up by list.cmx.
		// Afterwards the sword marker and touch commands use screen coordinates.
		g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab);
		g.translate(0, -this.list.cmx);
		this.paintItembox(g);
		// The focus box shows only while the current screen's type tab is 1. The paintSelect
		// methods also record xSelect and ySelect.
		if (GameCanvas.currentScreen.getCurTypetab(1))
		{
			if (base.mainSelect == 0)
			{
				this.paintSelect_0(g, this.select_0);
			}
			else if (base.mainSelect == 1)
			{
				this.paintSelect_1(g, this.select_1, this.MAXnumwBox, this.MAXnumhBox);
			}
		}
		this.paintVecStar(g);
		this.paintExpBar(g);
		this.paintEff(g, 0);
		base.ShowInfo(g, this.itemCur, null, MainTab.xInfo, MainTab.yInfo, 0);
		GameCanvas.resetTrans(g);
		if (this.isPaintFocus && GameCanvas.currentScreen.getCurTypetab(1))
		{
			base.paintSelect_sword(g, base.mainSelect, this.xSelect, this.ySelect, MainTab.yPaintInTab, MainTab.hPaintInTab, this.wItem, this.list.cmx);
		}
		// Touch commands are hidden during the animation (stt not 0) and while a sell request
		// popup is pending.
		if (GameCanvas.isTouch && this.cmdList != null && GameCanvas.getShowCmd() && this.stt == 0 && GameCanvas.requestPopup.vecRequest_sellItem.size() <= 0)
		{
			for (int i = 0; i < this.cmdList.size(); i++)
			{
				iCommand iCommand = (iCommand)this.cmdList.elementAt(i);
				iCommand.paint(g, iCommand.xCmd, iCommand.yCmd);
			}
		}
	}
	
	public void paintSelect_0(mGraphics g, int select_item)
	{
		// Only slots 0 to 4 get a box. For select_0 of 5 or 6 this returns, and xSelect keeps its
		// last value.
		if (select_item < 0)
		{
			return;
		}
		if (select_item >= this.mposItem.Length)
		{
			return;
		}
		this.xSelect = this.mposItem[select_item][0];
		this.ySelect = this.mposItem[select_item][1];
		g.drawImage(AvMain.imgFocus_rec, this.xSelect, this.ySelect, 0);
	}
	
	public void paintSelect_1(mGraphics g, int select_item, int numw, int numh)
	{
		if (select_item < 0)
		{
			return;
		}
		// Example: numw 5 and index 7 give column 2, row 1. ySelect is the grid top (yMoney + hBar
		// + w2Box + w2c) plus one row pitch.
		int num = select_item % numw;
		int num2 = select_item / numw;
		this.xSelect = MainTab.xPaintInTab + MainTab.w2Box + num * (this.wItem + MainTab.w2Box);
		this.ySelect = this.yMoney + this.hBar + MainTab.w2Box + num2 * (this.wItem + MainTab.w2Box) + this.w2c;
		g.drawImage(AvMain.imgFocus_rec, this.xSelect, this.ySelect, 0);
	}
	
	public void paintItembox(mGraphics g)
	{
		int num = MainTab.yPaintInTab + 3;
		// Lang.main and Lang.sub are centred over slots 0 and 1.
		mFont.tahoma_7b_white.drawString(g, "[" + Lang.main + "]", this.mposItem[0][0] + this.wItem / 2, num, 2);
		mFont.tahoma_7b_white.drawString(g, "[" + Lang.sub + "]", this.mposItem[1][0] + this.wItem / 2, num, 2);
		// Grid items are skipped during the animation, but their empty cell frames are still drawn
		// below.
		if (this.isPaintFocus)
		{
			for (int i = 0; i < this.vecItem.size(); i++)
			{
				MainItem mainItem = (MainItem)this.vecItem.elementAt(i);
				if (mainItem != null)
				{
					int x = MainTab.xPaintInTab + MainTab.w2Box;
					int y = this.yMoney + this.hBar + MainTab.w2Box + this.w2c;
					mainItem.paint(g, x + i % this.MAXnumwBox * (this.wItem + MainTab.w2Box), y + i / this.MAXnumwBox * (this.wItem + MainTab.w2Box), this.wItem, true, true);
				}
			}
		}
		for (int j = 0; j < this.MAXnumhBox; j++)
		{
			for (int k = 0; k < this.MAXnumwBox; k++)
			{
				int x2 = MainTab.xPaintInTab + MainTab.w2Box + k * (this.wItem + MainTab.w2Box);
				int y2 = this.yMoney + this.hBar + MainTab.w2Box + this.w2c + j * (this.wItem + MainTab.w2Box);
				g.drawRegion(AvMain.imgTab[4], 0, 0, this.wItem, this.wItem, 0, x2, y2, 0);
			}
		}
		// Lines are drawn before the slot contents, so the slots cover the line ends.
		this.paintLine(g);
		for (int l = 0; l < this.mposItem.Length; l++)
		{
			int num2 = this.mposItem[l][0];
			int num3 = this.mposItem[l][1];
			// The +level tag is drawn only beside slots 0 and 1.
			if (this.itemMain != null && !this.isPaintEff && this.itemMain[l] != null)
			{
				this.itemMain[l].paint(g, num2, num3, this.wItem, true, true);
				if (l < 2)
				{
					mFont.small_white.drawString(g, "+" + this.itemMain[l].lv_upGradeItem, num2 + 1 + this.wItem, num3 + this.wItem / 2 - 3, 0);
				}
			}
			if (l == 2 || l == 3)
			{
				// An empty slot 2 shows the lower half of i_tab_lvup (row 1), and an empty slot 3
				// shows the upper half (row 0).
				if (this.itemMain[l] == null)
				{
					int num5 = 1;
					if (l == 3)
					{
						num5 = 0;
					}
					mImage image = AvMain.getImage("/interface/", "i_tab_lvup");
					if (image != null)
					{
						g.drawRegion(image, 0, num5 * (mImage.getImageHeight(image.image) / 2), mImage.getImageWidth(image.image), mImage.getImageHeight(image.image) / 2, 0, num2 + this.wItem / 2, num3 + this.wItem / 2, mGraphics.VCENTER | mGraphics.HCENTER);
					}
				}
			}
			g.drawRegion(AvMain.imgTab[4], 0, 0, this.wItem, this.wItem, 0, num2, num3, 0);
		}
	}
	
	private void paintLine(mGraphics g)
	{
		try
		{
			// The colour steps through three shades over a 20-tick cycle: ticks 0 to 6, 7 to 12
			// and 13 to 19.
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
			if (this.stt < 2)
			{
				// Four points give two segments: down from slot 0's bottom centre to slot 4's
				// middle height, then across to slot 4's left edge. The slot 1 path mirrors this
				// to the right edge.
				if (this.itemMain[0] != null && this.isCanPaintLine[0])
				{
					int num = this.mposLine0[0][0];
					int num2 = this.mposLine0[0][1];
					int num3 = this.mposLine0[1][0];
					int num4 = this.mposLine0[1][1];
					int num5 = this.mposLine0[2][0];
					int num6 = this.mposLine0[2][1];
					int num7 = this.mposLine0[3][0];
					int num8 = this.mposLine0[3][1];
					g.drawLine(num, num2, num3, num4);
					g.drawLine(num5, num6, num7, num8);
				}
				if (this.itemMain[1] != null && this.isCanPaintLine[1])
				{
					int num9 = this.mposLine3[0][0];
					int num10 = this.mposLine3[0][1];
					int num11 = this.mposLine3[1][0];
					int num12 = this.mposLine3[1][1];
					int num13 = this.mposLine3[2][0];
					int num14 = this.mposLine3[2][1];
					int num15 = this.mposLine3[3][0];
					int num16 = this.mposLine3[3][1];
					g.drawLine(num9, num10, num11, num12);
					g.drawLine(num13, num14, num15, num16);
				}
				// Six points give three segments: up hline1/2 from slot 2's top, across to slot
				// 4's centre x, then up to slot 4's bottom. Slot 3 does the same from the right.
				if (this.itemMain[2] != null && this.isCanPaintLine[2])
				{
					int num17 = this.mposLine4[0][0];
					int num18 = this.mposLine4[0][1];
					int num19 = this.mposLine4[1][0];
					int num20 = this.mposLine4[1][1];
					int num21 = this.mposLine4[2][0];
					int num22 = this.mposLine4[2][1];
					int num23 = this.mposLine4[3][0];
					int num24 = this.mposLine4[3][1];
					int num25 = this.mposLine4[4][0];
					int num26 = this.mposLine4[4][1];
					int num27 = this.mposLine4[5][0];
					int num28 = this.mposLine4[5][1];
					g.drawLine(num17, num18, num19, num20);
					g.drawLine(num21, num22, num23, num24);
					g.drawLine(num25, num26, num27, num28);
				}
				if (this.itemMain[3] != null && this.isCanPaintLine[3])
				{
					int num29 = this.mposLine5[0][0];
					int num30 = this.mposLine5[0][1];
					int num31 = this.mposLine5[1][0];
					int num32 = this.mposLine5[1][1];
					int num33 = this.mposLine5[2][0];
					int num34 = this.mposLine5[2][1];
					int num35 = this.mposLine5[3][0];
					int num36 = this.mposLine5[3][1];
					int num37 = this.mposLine5[4][0];
					int num38 = this.mposLine5[4][1];
					int num39 = this.mposLine5[5][0];
					int num40 = this.mposLine5[5][1];
					g.drawLine(num29, num30, num31, num32);
					g.drawLine(num33, num34, num35, num36);
					g.drawLine(num37, num38, num39, num40);
				}
			}
		}
		catch (Exception ex)
		{
			// Any exception while drawing is logged and the frame continues.
			mSystem.printlnErr(ex.StackTrace);
		}
	}
	
	private void paintVecStar(mGraphics g)
	{
		try
		{
			for (int i = 0; i < this.vecStar.size(); i++)
			{
				Point point = (Point)this.vecStar.elementAt(i);
				// A star appears only once its counter f passes its delay fRe. Drawing errors are
				// swallowed.
				if (point != null && !point.isRemove && point.f > point.fRe && point.fraImgEff != null)
				{
					point.fraImgEff.drawFrame((int)this.nFrame[point.f % this.nFrame.Length], point.x, point.y, 0, 3, g);
				}
			}
		}
		catch (Exception)
		{
		}
	}
	
	private void getTiLeThanhCong()
	{
		// 50 when both item slots are filled, plus slot 2's valueUse. Example: valueUse 20 gives
		// 70, and a stone alone with empty item slots gives just its valueUse. Slot 3 does not
		// change it.
		this.tilethanhcong = 0;
		if (this.itemMain[0] != null && this.itemMain[1] != null)
		{
			this.tilethanhcong = 50;
		}
		if (this.itemMain[2] != null)
		{
			this.tilethanhcong += (int)this.itemMain[2].valueUse;
		}
	}
	
	private void updateTiLeThanhCong()
	{
		// Halves the gap each tick and snaps when within 2. From 0 to 70 it goes 35, 52, 61, 65,
		// 67, 68, 69, then 70.
		this.tilethanhcong_paint = (this.tilethanhcong + this.tilethanhcong_paint) / 2;
		if (CRes.abs(this.tilethanhcong_paint - this.tilethanhcong) < 2)
		{
			this.tilethanhcong_paint = this.tilethanhcong;
		}
	}
	
	private void paintExpBar(mGraphics g)
	{
		// The cost goes at (xMoney, yMoney), and a 50 px bar is right-aligned on the same line.
		AvMain.paintIconString(g, string.Empty + this.strMoney, mFont.small_white, AvMain.fra_Money, 1, 0, this.xMoney, this.yMoney, 0, 0, null);
		int num = 0;
		int num2 = 50;
		int x = MainTab.xPaintInTab + MainTab.wPaintInTab - num2 - MainTab.w2Box;
		int y = this.yMoney + 1;
		g.setColor(color_gray_light_bg);
		g.fillRect(x, y, num2, this.hBar);
		if (this.tilethanhcong_paint > 0)
		{
			// Fill is rate * 50 / 100, kept within 0 to 50. A rate of 70 fills 35 px in
			// color_green_light; a rate of 25 fills 12 px in color_hp_mon_4.
			num = this.tilethanhcong_paint * num2 / 100;
			if (num <= 0)
			{
				num = 0;
			}
			else if (num > num2)
			{
				num = num2;
			}
			if (this.tilethanhcong_paint < 30)
			{
				g.setColor(color_hp_mon_4);
			}
			else if (this.tilethanhcong_paint < 60)
			{
				g.setColor(color_hp_mon_2);
			}
			else
			{
				g.setColor(color_green_light);
			}
			g.fillRect(x, y, num, this.hBar);
		}
	}
	
	public override void updatekey()
	{
		base.updatekey();
		// Keys are ignored during the animation and unless the screen's type tab is 1. Any handled
		// key ends with getItemCurNew(true), so itemCur, commands and scroll follow.
		if (!this.isPaintFocus)
		{
			return;
		}
		bool flag = false;
		if (GameCanvas.currentScreen.getCurTypetab(1))
		{
			int i = this.select_1 % this.MAXnumwBox;
			int num = this.select_1 / this.MAXnumwBox;
			if (base.mainSelect == 0)
			{
				if (GameCanvas.keyMove(2))
				{
					// Key 2 steps select_0 back, but not from 4 or 6. Passing below 0 leaves it at
					// -1 and hands focus to type tab 0.
					if (this.select_0 != 6 && this.select_0 != 4)
					{
						this.select_0--;
						if (this.select_0 < 0)
						{
							this.select_0 = -1;
							GameCanvas.currentScreen.setTypeTab(0);
						}
					}
					GameCanvas.clearKeyMove(2);
					flag = true;
				}
				else if (GameCanvas.keyMove(0))
				{
					// Key 0 steps forward and stops at 3, 5 and 6. So 0 to 3 form one run, and 4
					// to 5 another.
					if (this.select_0 != 6 && this.select_0 != 3 && this.select_0 != 5)
					{
						this.select_0++;
					}
					GameCanvas.clearKeyMove(0);
					flag = true;
				}
				else if (GameCanvas.keyMove(1))
				{
					// Key 1 goes from 4 or 5 to 6, and from 6 to 0.
					if (this.select_0 == 4 || this.select_0 == 5)
					{
						this.select_0 = 6;
					}
					else if (this.select_0 == 6)
					{
						this.select_0 = 0;
					}
					GameCanvas.clearKeyMove(1);
					flag = true;
				}
				else if (GameCanvas.keyMove(3))
				{
					// Key 3 goes from 0 to 3 to 6, from 6 to 4, and from 4 or 5 into the grid at
					// index 0.
					if (this.select_0 < 4)
					{
						this.select_0 = 6;
					}
					else if (this.select_0 == 6)
					{
						this.select_0 = 4;
					}
					else if (this.select_0 == 4 || this.select_0 == 5)
					{
						base.mainSelect = 1;
						this.select_1 = 0;
					}
					GameCanvas.clearKeyMove(3);
					flag = true;
				}
			}
			else if (base.mainSelect == 1)
			{
				if (GameCanvas.keyMove(2))
				{
					// Grid mode: key 2 moves left within the row. From column 0 it hands focus to
					// type tab 0.
					if (i > 0)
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
					if (i < this.MAXnumwBox - 1)
					{
						this.select_1++;
					}
					GameCanvas.clearKeyMove(0);
					flag = true;
				}
				else if (GameCanvas.keyMove(1))
				{
					// Key 1 moves up a row, or from the top row to slot 4.
					if (num > 0)
					{
						this.select_1 -= this.MAXnumwBox;
					}
					else
					{
						this.select_0 = 4;
						base.mainSelect = 0;
					}
					GameCanvas.clearKeyMove(1);
					flag = true;
				}
				else if (GameCanvas.keyMove(3))
				{
					// Key 3 moves down until row MAXnumhBox - 1. The index may pass the grid's
					// end; getItemCurNew then adjusts it.
					if (this.select_1 == -1)
					{
						this.select_1 = 0;
					}
					else if (num < this.MAXnumhBox - 1)
					{
						this.select_1 += this.MAXnumwBox;
					}
					GameCanvas.clearKeyMove(3);
					flag = true;
				}
			}
			if (flag)
			{
				this.getItemCurNew(true);
			}
		}
	}
	
	public override void updatePointer()
	{
		base.updatePointer();
		if (!this.isPaintFocus)
		{
			return;
		}
		// Pointer input is ignored during the animation. Command buttons get the pointer unless a
		// sell request popup is pending.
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
			// A touched slot switches to slot mode on that slot and brings this tab's type tab (1)
			// into focus.
			for (int j = 0; j < this.mposItem.Length; j++)
			{
				if (GameCanvas.isPoint(this.mposItem[j][0], this.mposItem[j][1], this.wItem, this.wItem, 0))
				{
					base.mainSelect = 0;
					if (this.select_0 != j)
					{
						this.select_0 = j;
					}
					this.getItemCurNew(false);
					if (!GameCanvas.currentScreen.getCurTypetab(1))
					{
						GameCanvas.currentScreen.setTypeTab(1);
					}
				}
			}
			// Column plus row times width, with the row taken after adding back the scroll.
			// Example: pitch 22, pointer 50 px right of xPaintInTab and 30 px below the grid top
			// with cmx 0 gives column 2, row 1; at width 6 that is index 8.
			int num = (GameCanvas.px[0] - MainTab.xPaintInTab) / (this.wItem + MainTab.w2Box) + (GameCanvas.py[0] - (this.yMoney + this.hBar + MainTab.w2Box + this.w2c) + this.list.cmx) / (this.wItem + MainTab.w2Box) * this.MAXnumwBox;
			int num2 = this.vecItem.size();
			// The index counts only when it falls within vecItem and isPointInGrid also accepts
			// the point.
			if (num >= 0 && num < num2 && MainTab.isPointInGrid(MainTab.xPaintInTab, this.yMoney + this.hBar + MainTab.w2Box + this.w2c, this.list.cmx, this.wItem + MainTab.w2Box, this.MAXnumwBox))
			{
				base.mainSelect = 1;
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

	/// <summary>
	/// Created by initCmd like the other commands. getMenuActionItem adds it whenever any of slots
	/// 0 to 3 is filled.
	/// </summary>
	public static iCommand cmdWarrningUp = null;
	
	public void getItemCurNew(bool isSetList)
	{
		// Clears request popups of type 2, hides the info panel and commands, then picks itemCur
		// and rebuilds the commands.
		GameCanvas.requestPopup.removeVec_type(2);
		this.resetShowInfo();
		this.setPosCmd(null);
		if (this.vecItem.size() <= 0)
		{
			// An empty grid forces slot mode.
			base.mainSelect = 0;
		}
		if (base.mainSelect == 0)
		{
			// For select_0 outside 0 to 4 (-1, 5, 6), itemCur keeps its old value.
			if (this.select_0 >= 0 && this.select_0 < this.itemMain.Length)
			{
				this.itemCur = this.itemMain[this.select_0];
			}
			this.setPosCmd(this.getMenuActionItem());
		}
		else if (base.mainSelect == 1)
		{
			this.itemCur = (MainItem)this.vecItem.elementAt(this.select_1);
			// If the index yields null, select_1 jumps to the last entry and is then held at 0 or
			// above.
			if (this.itemCur == null)
			{
				this.select_1 = this.vecItem.size() - 1;
			}
			if (this.select_1 <= 0)
			{
				this.select_1 = 0;
			}
			this.itemCur = (MainItem)this.vecItem.elementAt(this.select_1);
			this.setPosCmd(this.getMenuActionItem());
		}
		if (isSetList)
		{
			// ySelect here is the value written by the last paint, before this selection change is
			// drawn.
			this.list.setToX(this.ySelect - MainTab.hPaintInTab);
			isSetList = false;
		}
	}
	
	public mVector getMenuActionItem()
	{
		mVector mVector = new mVector();
		if (GameCanvas.currentScreen != null)
		{
			// In auto mode the only command is stop.
			if (Tab_lvupItem.isAuto)
			{
				mVector.addElement(Tab_lvupItem.cmdStopAuto);
			}
			else
			{
				bool flag = true;
				// select_0 6 offers no slot action.
				if (base.mainSelect == 0 && this.select_0 == 6)
				{
					flag = false;
				}
				if (flag)
				{
					if (this.itemCur != null)
					{
						// On a slot the action is remove. From the grid, an upgradeable item goes
						// in only while slot 0 or 1 is empty, a rate stone only into an empty slot
						// 2, and a protect stone only into an empty slot 3.
						if (base.mainSelect == 0)
						{
							mVector.addElement(Tab_lvupItem.cmdRemove);
						}
						else if (base.mainSelect == 1)
						{
							if (Item.isItem_LvUp(this.itemCur.typeItem))
							{
								int num = 0;
								for (int i = 0; i < 2; i++)
								{
									if (this.itemMain[i] == null)
									{
										num = 1;
										break;
									}
								}
								if (num == 1)
								{
									mVector.addElement(Tab_lvupItem.cmdAdd_Item);
								}
							}
							else if (Potion.isPotionUp_Tile_Stone(this.itemCur.typePotion))
							{
								if (this.itemMain[2] == null)
								{
									mVector.addElement(Tab_lvupItem.cmdAdd_TiLe);
								}
							}
							else if (Potion.isPotionProtect_Stone(this.itemCur.typePotion) && this.itemMain[3] == null)
							{
								mVector.addElement(Tab_lvupItem.cmdAdd_Protect);
							}
						}
					}
					this.list_Info.resetList();
				}
				// Length - 1 leaves out slot 4, so a result alone gives no enhance command. These
				// static commands are null until initCmd runs.
				for (int j = 0; j < this.itemMain.Length - 1; j++)
				{
					if (this.itemMain[j] != null)
					{

						mVector.addElement(Tab_lvupItem.cmdWarrningUp);
						break;
					}
				}
			}
		}
		return mVector;
	}
	
	public override void setPosInfo()
	{
		base.setPosInfo();
		if (this.itemCur != null)
		{
			base.setListTabInfo(this.itemCur.hItemInfo, 2);
		}
		// Places the info panel beside and below the focus box recorded during paint.
		base.setPosInfo(this.xSelect + MainTab.wItemCur + MainTab.wItemCur / 2, this.ySelect + mImage.getImageHeight(AvMain.imgFocus_rec.image) - 5 + mImage.getImageWidth(AvMain.imgTab[4].image) + this.wItem / 2);
	}
	
	public override void setPosCmd(mVector vec)
	{
		base.left = null;
		base.center = null;
		this.cmdList.removeAllElements();
		if (vec == null)
		{
			return;
		}
		// With more than sizeSetPos commands, touch screens get the single cmdMenu button and keys
		// get it as center.
		if (vec.size() > MainTab.sizeSetPos)
		{
			if (GameCanvas.isTouch)
			{
				base.cmdMenu = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, MainTab.wInfo, base.cmdMenu, 1, MainTab.sizeSetPos, 1);
				this.cmdList.addElement(base.cmdMenu);
			}
			else
			{
				base.center = base.cmdMenu;
			}
		}
		else
		{
			// Otherwise the given vector itself becomes cmdList. On keys, its first three entries
			// become the left, center and right soft keys.
			this.cmdList = vec;
			for (int i = 0; i < this.cmdList.size(); i++)
			{
				iCommand iCommand = (iCommand)this.cmdList.elementAt(i);
				if (GameCanvas.isTouch)
				{
					iCommand = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, MainTab.wInfo, iCommand, i, MainTab.sizeSetPos, this.cmdList.size());
				}
				else
				{
					if (i == 0)
					{
						base.left = iCommand;
					}
					if (i == 1)
					{
						base.center = iCommand;
					}
					if (i == 2)
					{
						base.right = iCommand;
					}
				}
			}
		}
	}
	
	private void doWarrningItem(bool auto)
	{
		// Opens the confirm popup for an upgrade. A lone main item has rate 0, so no popup
		// appears.
		if (this.tilethanhcong > 0)
		{
			string text = string.Empty;
			bool flag = false;
			// The name shown is slot 0's, or slot 1's if slot 0 is empty. With both empty, for
			// example only a rate stone placed, nothing happens.
			for (int i = 0; i < 2; i++)
			{
				if (this.itemMain[i] != null)
				{
					text = this.itemMain[i].name;
					break;
				}
			}
			if (text.Equals(string.Empty))
			{
				return;
			}
			if (this.itemMain[3] != null)
			{
				flag = true;
			}
			string text2 = string.Concat(new string[]
			{
				Lang.enhancement,
				" ",
				text,
				" ",
				Lang.with,
				" ",
				Lang.success_rate,
				" ",
				this.tilethanhcong.ToString(),
				"% ?"
			});
			mVector mVector = new mVector();
			// Slots 0 to 3 go to the popup, and cmdLvUpItem is its only command.
			for (int j = 0; j < this.itemMain.Length - 1; j++)
			{
				if (this.itemMain[j] != null)
				{
					mVector.addElement(this.itemMain[j]);
				}
			}
			mVector mVector2 = new mVector();
			mVector2.addElement(GameCanvas.requestPopup.cmdLvUpItem);
			GameCanvas.Start_Request_lvUpStone_Popup(text2, mVector, mVector2);
		}
	}
	
	public void initCmd()
	{
		// The ids map to commandPointer cases 2 to 7 and 9. Case 8 comes from updAuto's dialog,
		// and case 1 opens the action menu.
		Tab_lvupItem.cmdWarrningUp = new iCommand(Lang.enhancement, 2, this);
		Tab_lvupItem.cmdAdd_Item = new iCommand(Lang.bovao, 3, this);
		Tab_lvupItem.cmdAdd_TiLe = new iCommand(Lang.bovao, 4, this);
		Tab_lvupItem.cmdAdd_Protect = new iCommand(Lang.bovao, 5, this);
		Tab_lvupItem.cmdRemove = new iCommand(Lang.layra, 6, this);
		Tab_lvupItem.cmdAutoUp = new iCommand(Lang.level_up + "\n" + Lang.auto, 7, this);
		Tab_lvupItem.cmdStopAuto = new iCommand(Lang.stop + "\n" + Lang.auto, 9, this);
	}
	
	public override void commandPointer(int index, int subIndex)
	{
		switch (index)
		{
		// Opens the action list as a menu.
		case 1:
		{
			mVector actionItem = this.getMenuActionItem();
			if (actionItem != null)
			{
				GameCanvas.menu.startAt(actionItem, 2, Lang.choose, true);
			}
			break;
		}
		case 2:
			this.doWarrningItem(false);
			break;
		// Clears any old result in slot 4, then puts itemCur into the first empty item slot. One
		// is taken off the grid entry's count, and the entry is dropped at zero. getvecItem then
		// rebuilds the grid under the new slot 0 filter.
		case 3:
			if (this.itemMain != null && this.itemCur != null)
			{
				this.setItemMain(4, null);
				for (int i = 0; i < 2; i++)
				{
					if (this.itemMain[i] == null)
					{
						MainItem mainItem = this.itemCur;
						mainItem.numPotion -= 1;
						this.setItemMain(i, this.itemCur);
						if (this.itemCur.numPotion == 0)
						{
							this.vecItem.removeElement(this.itemCur);
						}
						this.getvecItem();
						this.getTiLeThanhCong();
						this.getItemCurNew(false);
						break;
					}
				}
			}
			break;
		// Moves a rate stone to slot 2. The grid is not rebuilt; the entry just shows one fewer.
		case 4:
			if (this.itemMain != null && this.itemCur != null)
			{
				this.setItemMain(4, null);
				if (this.itemMain[2] == null)
				{
					MainItem mainItem = this.itemCur;
					mainItem.numPotion -= 1;
					this.setItemMain(2, this.itemCur);
					this.getTiLeThanhCong();
					this.getItemCurNew(false);
				}
			}
			break;
		// Same as case 4 for a protect stone in slot 3.
		case 5:
			if (this.itemMain != null && this.itemCur != null)
			{
				this.setItemMain(4, null);
				if (this.itemMain[3] == null)
				{
					MainItem mainItem = this.itemCur;
					mainItem.numPotion -= 1;
					this.setItemMain(3, this.itemCur);
					this.getTiLeThanhCong();
					this.getItemCurNew(false);
				}
			}
			break;
		// Removes the focused slot's item. A grid entry with the same template and isCanTrade gets
		// one added back. The slot is then cleared and the grid rebuilt from the inventory whether
		// or not a match was found.
		case 6:
			if (this.itemMain != null)
			{
				if (this.itemCur != null && base.mainSelect == 0)
				{
					if (this.itemMain[this.select_0] != null)
					{
						bool flag = false;
						for (int i = 0; i < this.vecItem.size(); i++)
						{
							MainItem mainItem2 = (MainItem)this.vecItem.elementAt(i);
							if (mainItem2 != null && mainItem2.idTemplate == this.itemMain[this.select_0].idTemplate && mainItem2.isCanTrade == this.itemMain[this.select_0].isCanTrade)
							{
								mainItem2.numPotion += 1;
								this.setItemMain(this.select_0, null);
								this.getTiLeThanhCong();
								flag = false;
								break;
							}
						}
						if (!flag)
						{
							this.setItemMain(this.select_0, null);
							this.getvecItem();
						}
					}
					bool flag2 = true;
					for (int j = 0; j < 2; j++)
					{
						if (this.itemMain[j] != null)
						{
							flag2 = false;
						}
					}
					// With both item slots empty, the stones are released too and the grid returns
					// to the unfiltered list.
					if (flag2)
					{
						this.itemMain = new MainItem[5];
						this.getvecItem();
						this.setisCanPaintLine(-1, true);
					}
				}
				this.getItemCurNew(false);
			}
			break;
		case 7:
			this.doWarrningItem(true);
			break;
		// "Continue" from the shortage dialog. subIndex 0 drops the rate stones from vecAuto, and
		// 1 drops the protect stones. i-- revisits the index after each removal. Clearing
		// checkItem and pauseAuto lets updAuto rescan.
		case 8:
			for (int i = 0; i < Tab_lvupItem.vecAuto.size(); i++)
			{
				MainItem mainItem = (MainItem)Tab_lvupItem.vecAuto.elementAt(i);
				if (mainItem != null)
				{
					if (subIndex == 0 && Potion.isPotionUp_Tile_Stone(mainItem.typePotion))
					{
						Tab_lvupItem.checkItem = false;
						Tab_lvupItem.pauseAuto = false;
						Tab_lvupItem.idTemplateBua = -1;
						Tab_lvupItem.nameBua = string.Empty;
						Tab_lvupItem.vecAuto.removeElement(mainItem);
						i--;
					}
					if (subIndex == 1 && Potion.isPotionProtect_Stone(mainItem.typePotion))
					{
						Tab_lvupItem.checkItem = false;
						Tab_lvupItem.pauseAuto = false;
						Tab_lvupItem.nBaoHo = -1;
						Tab_lvupItem.vecAuto.removeElement(mainItem);
						i--;
					}
				}
			}
			GameCanvas.end_Dialog("TAB_LVUPSTONE 1");
			break;
		// Stops auto: reset puts any pending result in slot 4, and focus goes to the first grid
		// cell.
		case 9:
			this.reset();
			Tab_lvupItem.setIsAuto(false, null);
			base.mainSelect = 0;
			this.select_1 = 0;
			this.setPosCmd(this.getMenuActionItem());
			GameCanvas.end_Dialog("TAB_LVUPSTONE 2");
			break;
			default:
				break;
		}
		// The base handler runs for every index, including the ones handled above.
		base.commandPointer(index, subIndex);
	}
	
	private void setPosLine(int i)
	{
		// -1 builds every path. 0, 3, 4 and 5 build the paths of slots 0, 1, 2 and 3 respectively,
		// and other values build nothing.
		bool flag = false;
		if (i < 0)
		{
			flag = true;
		}
		if (i == 0 || flag)
		{
			this.mposLine0 = mSystem.new_M_Int(4, 2);
			this.mposLine0[0][0] = this.mposItem[0][0] + this.wItem / 2;
			this.mposLine0[0][1] = this.mposItem[0][1] + this.wItem;
			this.mposLine0[1][0] = this.mposItem[0][0] + this.wItem / 2;
			this.mposLine0[1][1] = this.mposItem[4][1] + this.wItem / 2;
			this.mposLine0[2][0] = this.mposItem[0][0] + this.wItem / 2;
			this.mposLine0[2][1] = this.mposItem[4][1] + this.wItem / 2;
			this.mposLine0[3][0] = this.mposItem[4][0];
			this.mposLine0[3][1] = this.mposItem[4][1] + this.wItem / 2;
		}
		if (i == 3 || flag)
		{
			this.mposLine3 = mSystem.new_M_Int(4, 2);
			this.mposLine3[0][0] = this.mposItem[1][0] + this.wItem / 2;
			this.mposLine3[0][1] = this.mposItem[1][1] + this.wItem;
			this.mposLine3[1][0] = this.mposItem[1][0] + this.wItem / 2;
			this.mposLine3[1][1] = this.mposItem[4][1] + this.wItem / 2;
			this.mposLine3[2][0] = this.mposItem[1][0] + this.wItem / 2;
			this.mposLine3[2][1] = this.mposItem[4][1] + this.wItem / 2;
			this.mposLine3[3][0] = this.mposItem[4][0] + this.wItem;
			this.mposLine3[3][1] = this.mposItem[4][1] + this.wItem / 2;
		}
		if (i == 4 || flag)
		{
			// Points 1 and 2, and points 3 and 4, coincide, so the three segments form one
			// connected path. Point 5, slot 4's bottom centre, is the same in mposLine4 and
			// mposLine5.
			this.mposLine4 = mSystem.new_M_Int(6, 2);
			this.mposLine4[0][0] = this.mposItem[2][0] + this.wItem / 2;
			this.mposLine4[0][1] = this.mposItem[2][1];
			this.mposLine4[1][0] = this.mposItem[2][0] + this.wItem / 2;
			this.mposLine4[1][1] = this.mposItem[2][1] - this.hline1 / 2;
			this.mposLine4[2][0] = this.mposItem[2][0] + this.wItem / 2;
			this.mposLine4[2][1] = this.mposItem[2][1] - this.hline1 / 2;
			this.mposLine4[3][0] = this.mposItem[4][0] + this.wItem / 2;
			this.mposLine4[3][1] = this.mposItem[2][1] - this.hline1 / 2;
			this.mposLine4[4][0] = this.mposItem[4][0] + this.wItem / 2;
			this.mposLine4[4][1] = this.mposItem[2][1] - this.hline1 / 2;
			this.mposLine4[5][0] = this.mposItem[4][0] + this.wItem / 2;
			this.mposLine4[5][1] = this.mposItem[4][1] + this.wItem;
		}
		if (i == 5 || flag)
		{
			this.mposLine5 = mSystem.new_M_Int(6, 2);
			this.mposLine5[0][0] = this.mposItem[3][0] + this.wItem / 2;
			this.mposLine5[0][1] = this.mposItem[3][1];
			this.mposLine5[1][0] = this.mposItem[3][0] + this.wItem / 2;
			this.mposLine5[1][1] = this.mposItem[3][1] - this.hline1 / 2;
			this.mposLine5[2][0] = this.mposItem[3][0] + this.wItem / 2;
			this.mposLine5[2][1] = this.mposItem[3][1] - this.hline1 / 2;
			this.mposLine5[3][0] = this.mposItem[4][0] + this.wItem / 2;
			this.mposLine5[3][1] = this.mposItem[3][1] - this.hline1 / 2;
			this.mposLine5[4][0] = this.mposItem[4][0] + this.wItem / 2;
			this.mposLine5[4][1] = this.mposItem[3][1] - this.hline1 / 2;
			this.mposLine5[5][0] = this.mposItem[4][0] + this.wItem / 2;
			this.mposLine5[5][1] = this.mposItem[4][1] + this.wItem;
		}
	}
	
	public void updEff()
	{
		if (!this.isPaintFocus)
		{
			// Effects are placed with the scroll offset cmx subtracted from y.
			int num = 0;
			if (this.list != null)
			{
				num = this.list.cmx;
			}
			// Before stage 2, a random variant of effect 122 fires at slot 4 every 7 ticks.
			if (this.stt < 2 && GameCanvas.gameTick % 7 == 0)
			{
				int idEff = CRes.random(3);
				this.createEff(122, idEff, this.mposItem[4][0] + this.wItem / 2, this.mposItem[4][1] - num + this.wItem / 2, 0, 0);
			}
			if (this.stt == 0)
			{
				// Stage 0 builds one star per filled slot from 0 to 3, starting at the slot centre
				// and aimed at the first point of its path.
				this.vecStar = new mVector();
				if (this.itemMain != null)
				{
					for (int i = 0; i < this.itemMain.Length - 1; i++)
					{
						if (this.itemMain[i] != null)
						{
							Point point = new Point();
							point.id = (short)i;
							point.x = this.mposItem[i][0] + this.wItem / 2;
							point.y = this.mposItem[i][1] + this.wItem / 2;
							point.fraImgEff = new FrameImage(27);
							int num2 = this.mposLine0[0][0];
							int num3 = this.mposLine0[0][1];
							if (i == 1)
							{
								num2 = this.mposLine3[0][0];
								num3 = this.mposLine3[0][1];
							}
							else if (i == 2)
							{
								num2 = this.mposLine4[0][0];
								num3 = this.mposLine4[0][1];
							}
							else if (i == 3)
							{
								num2 = this.mposLine5[0][0];
								num3 = this.mposLine5[0][1];
							}
							point.toX = num2;
							point.toY = num3;
							point.isChange = false;
							point.isRemove = false;
							point.type = 0;
							// Each star waits 5 plus CRes.random(10) ticks of f before it moves or
							// shows. f starts at CRes.random(20), so some stars start at once.
							point.fRe = (short)(5 + CRes.random(10));
							point.f = (short)CRes.random(20);
							this.vecStar.addElement(point);
							this.createEff(62, 0, point.x, point.y + 15 - num, 0, 0);
						}
					}
				}
				// After one pass, stage 1 starts and the slot items are hidden.
				this.stt = 1;
				this.isPaintEff = true;
				mSound.playSound(-1, -1, 45, mSound.volumeSound);
			}
			else if (this.stt == 1)
			{
				// Stage 1: each star that has passed its delay either moves toward its target or,
				// once there, takes the next path point.
				int num4 = this.vecStar.size();
				for (int j = 0; j < this.vecStar.size(); j++)
				{
					Point point2 = (Point)this.vecStar.elementAt(j);
					if (point2 != null)
					{
						point2.f += 1;
						if (point2.f > point2.fRe)
						{
							if (point2.x == point2.toX && point2.y == point2.toY)
							{
								// The first arrival retargets the star to point 1, the path's
								// corner.
								if (point2.type == 0)
								{
									int num5 = this.mposLine0[1][0];
									int num6 = this.mposLine0[1][1];
									if (point2.id == 1)
									{
										num5 = this.mposLine3[1][0];
										num6 = this.mposLine3[1][1];
									}
									else if (point2.id == 2)
									{
										num5 = this.mposLine4[1][0];
										num6 = this.mposLine4[1][1];
									}
									else if (point2.id == 3)
									{
										num5 = this.mposLine5[1][0];
										num6 = this.mposLine5[1][1];
									}
									point2.toX = num5;
									point2.toY = num6;
									point2.type = 1;
								}
								else if (point2.type == 1)
								{
									int num7 = this.mposLine0[3][0];
									int num8 = this.mposLine0[3][1];
									// At the corner the star targets point 3. isChange marks the
									// two-segment paths of slots 0 and 1, which end there at slot
									// 4's side.
									point2.isChange = true;
									if (point2.id == 1)
									{
										num7 = this.mposLine3[3][0];
										num8 = this.mposLine3[3][1];
										point2.isChange = true;
									}
									else if (point2.id == 2)
									{
										num7 = this.mposLine4[3][0];
										num8 = this.mposLine4[3][1];
										point2.isChange = false;
									}
									else if (point2.id == 3)
									{
										num7 = this.mposLine5[3][0];
										num8 = this.mposLine5[3][1];
										point2.isChange = false;
									}
									point2.toX = num7;
									point2.toY = num8;
									point2.type = 2;
								}
								else if (point2.type == 2)
								{
									// A star arriving at point 3 with isChange set is removed, and
									// its line is hidden.
									if (!point2.isRemove && point2.isChange)
									{
										point2.isRemove = true;
										this.setisCanPaintLine((int)point2.id, false);
										mSound.playSound(-1, -1, 44, mSound.volumeSound);
									}
									// Otherwise isChange is set and the star gets one more target.
									// Id 2 goes to mposLine5[5], slot 4's bottom centre; id 3
									// keeps its current target, so it is removed on its next check
									// where it stands.
									if (!point2.isRemove)
									{
										int num9 = point2.toX;
										int num10 = point2.toY;
										point2.isChange = true;
										if (point2.id == 1)
										{
											num9 = this.mposLine4[5][0];
											num10 = this.mposLine4[5][1];
										}
										else if (point2.id == 2)
										{
											num9 = this.mposLine5[5][0];
											num10 = this.mposLine5[5][1];
										}
										point2.toX = num9;
										point2.toY = num10;
									}
								}
							}
							else
							{
								point2.autoMoveTo_XY(3, 3, point2.toX, point2.toY);
							}
						}
						// num4 starts at the star count and drops once per removed star in this
						// pass. The stage ends on the pass where the last star is found removed.
						if (point2.isRemove)
						{
							num4--;
						}
						if (num4 <= 0)
						{
							this.stt = 2;
							this.tam = 0;
							this.vecStar.removeAllElements();
						}
					}
				}
			}
			else if (this.stt == 2)
			{
				// Stage 2 lasts 50 ticks. Effect 141 fires every 3 ticks for the first 25, and the
				// outcome sound and effect come at tick 45.
				this.tam++;
				if (this.tam <= 25 && GameCanvas.gameTick % 3 == 0)
				{
					int idEff2 = CRes.random(3);
					this.createEff(141, idEff2, this.mposItem[4][0] + this.wItem / 2, this.mposItem[4][1] - num + this.wItem / 2, 0, 0);
				}
				if (this.tam == 45)
				{
					if (this.typeEnd == 0)
					{
						mSound.playSound(-1, -1, 46, mSound.volumeSound);
						this.createEff(208, 0, this.mposItem[4][0] + this.wItem / 2, this.mposItem[4][1] - num + this.wItem / 2 + 10, 0, 0);
					}
					else
					{
						mSound.playSound(-1, -1, 47, mSound.volumeSound);
						this.createEff(207, 0, this.mposItem[4][0] + this.wItem / 2 - 5, this.mposItem[4][1] - num + this.wItem / 2, 0, 0);
					}
				}
				if (this.tam == 50)
				{
					this.stt = 3;
					this.tam = 0;
				}
			}
			else if (this.stt == 3)
			{
				// Stage 3: reset on the first tick puts the result in slot 4. Focus and normal
				// input return on tick 20.
				this.tam++;
				if (this.tam == 1)
				{
					this.reset();
				}
				if (this.tam == 20)
				{
					this.getItemCurNew(true);
					this.isPaintFocus = true;
					this.stt = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Moves the focus to the result slot 4 and starts the animation at stt 0.
	/// </summary>
	public void addEff()
	{
		base.mainSelect = 0;
		this.select_0 = 4;
		this.xSelect = this.mposItem[this.select_0][0];
		this.ySelect = this.mposItem[this.select_0][1];
		this.itemCur = null;
		// The scroll in getItemCurNew uses the ySelect of slot 4 set just above.
		this.getItemCurNew(true);
		this.isPaintFocus = false;
		this.stt = 0;
		this.tam = 0;
	}
	
	public override void setDone(int type, MainItem it)
	{
		// typeEnd is set before addEff. itemDone is read only by reset in stage 3, so storing it
		// after addEff is enough.
		this.typeEnd = type;
		this.addEff();
		this.itemDone = it;
	}
	
	/// <summary>
	/// itemMain is emptied before getvecItem so the filter sees no main item and lists every
	/// upgradable item and stone again. Then slot 4 gets the result.
	/// </summary>
	private void reset()
	{
		this.itemMain = new MainItem[5];
		this.getvecItem();
		this.setisCanPaintLine(-1, true);
		this.setItemMain(4, this.itemDone);
		this.itemDone = null;
		// Rebuilds every path, since setisCanPaintLine above re-enabled them all.
		this.setPosLine(-1);
		this.vecStar = new mVector();
		this.typeEnd = -1;
		this.isPaintEff = false;
        // Lets updAuto prepare the next auto round now that the outcome is in slot 4.
        canAuto = true;
	}

	public static void setIsAuto(bool iss, mVector vecItem)
	{
		// iss and vecItem are stored as given, and canAuto is cleared until the next reset.
		Tab_lvupItem.isAuto = iss;
		Tab_lvupItem.vecAuto = vecItem;
		Tab_lvupItem.checkItem = false;
		Tab_lvupItem.pauseAuto = false;
		canAuto = false;
		if (Tab_lvupItem.vecAuto != null)
		{
			Tab_lvupItem.nStone = 0;
			Tab_lvupItem.nBaoHo = -1;
			Tab_lvupItem.idTemplateBua = -1;
			Tab_lvupItem.tickAuto = 0;
			for (int i = 0; i < Tab_lvupItem.vecAuto.size(); i++)
			{
				MainItem mainItem = (MainItem)Tab_lvupItem.vecAuto.elementAt(i);
				if (mainItem != null)
				{
					// Every stone entry adds one to nStone. The template and name come from the
					// last one seen.
					if (Potion.isPotionStone(mainItem.typePotion))
					{
						Tab_lvupItem.idTemplateStone = mainItem.idTemplate;
						Tab_lvupItem.nStone++;
						Tab_lvupItem.nameStone = mainItem.name;
					}
					if (Potion.isPotionUp_Tile_Stone(mainItem.typePotion))
					{
						Tab_lvupItem.idTemplateBua = mainItem.idTemplate;
						Tab_lvupItem.nameBua = mainItem.name;
					}
					if (Potion.isPotionProtect_Stone(mainItem.typePotion))
					{
						Tab_lvupItem.nBaoHo = 1;
					}
				}
			}
            // Sends the first auto request directly. Later rounds are sent by updAuto.
            GlobalService.gI().Upgrade(0, Tab_lvupItem.vecAuto);
        }
	}

	private void updAuto()
	{
		if (!Tab_lvupItem.isAuto)
		{
			return;
		}
		// With no list, auto is switched off. setIsAuto clears canAuto, so the rest of this tick
		// does nothing.
		if (Tab_lvupItem.vecAuto == null)
		{
			Tab_lvupItem.setIsAuto(false, null);
		}
		if (Tab_lvupItem.canAuto)
		{
			Tab_lvupItem.tickAuto++;
			// Phase 1, after more than 40 ticks: refill the slots from the grid. tickAuto keeps
			// rising while a shortage dialog is open, so once case 8 clears checkItem the rescan
			// runs on the next tick.
			if (Tab_lvupItem.tickAuto > 40 && !Tab_lvupItem.checkItem)
			{
				bool flag = false;
				bool flag2 = false;
				bool flag3 = false;
				for (int i = 0; i < this.vecItem.size(); i++)
				{
					MainItem mainItem = (MainItem)this.vecItem.elementAt(i);
					if (mainItem != null)
					{
						// The grid entry needs strictly more than nStone. For example, nStone 2
						// needs a count of at least 3. nStone copies go into slots 0 onward.
						if (!flag && Potion.isPotionStone(mainItem.typePotion) && mainItem.idTemplate == Tab_lvupItem.idTemplateStone && (int)mainItem.numPotion > (int)Tab_lvupItem.nStone)
						{
							flag = true;
							this.setItemMain(4, null);
							for (int j = 0; j < (int)Tab_lvupItem.nStone; j++)
							{
								MainItem mainItem2 = mainItem;
								short numPotion = mainItem2.numPotion;
								mainItem2.numPotion = (short)(numPotion - 1);
								this.setItemMain(j, mainItem);
								if (mainItem.numPotion == 0)
								{
									this.vecItem.removeElement(mainItem);
								}
							}
							this.getvecItem();
							this.getTiLeThanhCong();
							// vecAuto entries take the idSlot of the grid entry used.
							for (int k = 0; k < Tab_lvupItem.vecAuto.size(); k++)
							{
								MainItem mainItem3 = (MainItem)Tab_lvupItem.vecAuto.elementAt(k);
								if (mainItem3 != null && Potion.isPotionStone(mainItem3.typePotion))
								{
									mainItem3.idSlot = mainItem.idSlot;
								}
							}
						}
						if (!flag2 && Tab_lvupItem.idTemplateBua != -1 && Potion.isPotionUp_Tile_Stone(mainItem.typePotion) && mainItem.idTemplate == Tab_lvupItem.idTemplateBua)
						{
							flag2 = true;
							MainItem mainItem4 = mainItem;
							short numPotion2 = mainItem4.numPotion;
							mainItem4.numPotion = (short)(numPotion2 - 1);
							this.setItemMain(2, mainItem);
							this.getTiLeThanhCong();
							for (int l = 0; l < Tab_lvupItem.vecAuto.size(); l++)
							{
								MainItem mainItem5 = (MainItem)Tab_lvupItem.vecAuto.elementAt(l);
								if (mainItem5 != null && Potion.isPotionUp_Tile_Stone(mainItem5.typePotion))
								{
									mainItem5.idSlot = mainItem.idSlot;
								}
							}
						}
						// Any protect stone is taken; its template is not checked.
						if (!flag3 && Tab_lvupItem.nBaoHo != -1 && Potion.isPotionProtect_Stone(mainItem.typePotion))
						{
							flag3 = true;
							MainItem mainItem6 = mainItem;
							short numPotion3 = mainItem6.numPotion;
							mainItem6.numPotion = (short)(numPotion3 - 1);
							this.setItemMain(3, mainItem);
							this.getTiLeThanhCong();
							for (int m = 0; m < Tab_lvupItem.vecAuto.size(); m++)
							{
								MainItem mainItem7 = (MainItem)Tab_lvupItem.vecAuto.elementAt(m);
								if (mainItem7 != null && Potion.isPotionProtect_Stone(mainItem7.typePotion))
								{
									mainItem7.idSlot = mainItem.idSlot;
								}
							}
						}
					}
				}
				string content = string.Empty;
				mVector mVector = new mVector("Err auto Stone");
				// Each later check replaces the message and buttons. When several inputs are
				// missing, the dialog shows only the last failing one.
				if (!flag)
				{
					content = Lang.not_enough + " " + Tab_lvupItem.nameStone + "!";
					mVector = new mVector("Err auto Stone");
					iCommand o = new iCommand(Lang.ok, 9, this);
					mVector.addElement(o);
					Tab_lvupItem.pauseAuto = true;
				}
				if (Tab_lvupItem.idTemplateBua != -1 && !flag2)
				{
					content = Lang.not_enough + " " + Tab_lvupItem.nameBua + " " + Lang.do_you_want_to_continue;
					mVector = new mVector("Err auto Stone");
					iCommand p = new iCommand(Lang.continue_s, 8, 0, this);
					mVector.addElement(p);
					iCommand r = new iCommand(Lang.stop, 9, this);
					mVector.addElement(r);
					Tab_lvupItem.pauseAuto = true;
				}
				if (Tab_lvupItem.nBaoHo != -1 && !flag3)
				{
					content = Lang.not_enough + " " + Potion.nameDaNguSac + " " + Lang.do_you_want_to_continue;
					mVector = new mVector("Err auto Stone");
					iCommand s = new iCommand(Lang.continue_s, 8, 1, this);
					mVector.addElement(s);
					iCommand t = new iCommand(Lang.stop, 9, this);
					mVector.addElement(t);
					Tab_lvupItem.pauseAuto = true;
				}
				// Marks the round as checked and restarts the tick count for phase 2.
				Tab_lvupItem.checkItem = true;
				if (Tab_lvupItem.pauseAuto)
				{
					GameCanvas.Start_Normal_DiaLog(content, mVector, false, false);
				}
				Tab_lvupItem.tickAuto = 0;
			}
			// Phase 2, after another 40 ticks without a pause: send slots 0 to 3 as the next
			// request. canAuto stays false until that outcome's animation ends in reset.
			if (Tab_lvupItem.checkItem && !Tab_lvupItem.pauseAuto)
			{
				Tab_lvupItem.tickAuto++;
				if (Tab_lvupItem.tickAuto > 40)
				{
					mVector mVector2 = new mVector();
					for (int i = 0; i < this.itemMain.Length - 1; i++)
					{
						if (this.itemMain[i] != null)
						{
							mVector2.addElement(this.itemMain[i]);
						}
					}
                    GlobalService.gI().Upgrade(0, mVector2);
					Tab_lvupItem.checkItem = false;
					Tab_lvupItem.pauseAuto = false;
					Tab_lvupItem.canAuto = false;
					Tab_lvupItem.tickAuto = 0;
				}
			}
		}
	}
}
