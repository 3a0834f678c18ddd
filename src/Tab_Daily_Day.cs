/// <summary>
/// Lists the daily entries of the week chosen by the static date and shows details of the selected
/// entry in the info panel. beginFocus loads that week's vecDailyInfo through set_vec and rebuilds
/// the scroll list. Key input moves mainSelect and pointer input hit-tests rows, and both end in
/// getCurNew, which records dailyInfo and the highlight position ySelect. paint draws rows in
/// scrolled coordinates. setPosInfo places the info panel beside the selected row, and update hides
/// that panel while the list scrolls or is pressed.
/// </summary>
public class Tab_Daily_Day : MainTab
{
	/// <summary>
	/// Index into Player.vecWeekInfo that set_vec reads; the row whose index equals it gets a
	/// different corner image.
	/// </summary>
	public static sbyte date = 0;

	public mVector vecMain = new mVector("vecMain");

	public ListNew list;

	private MainDailyInfo dailyInfo;

	private int xDaily;

	private int yDaily;

	private int hPlus;

	private int xSelect;

	private int ySelect;

	private int hDaily;

	private int wDaily;

	private int vecsize;

	private int h2q;

	private mFont fpaint;

	/// <summary>
	/// When true, the next getCurNew scrolls the selection into view. Key moves set it, and taps
	/// clear it so a tapped row does not jump.
	/// </summary>
	private bool isSetList;

	public Tab_Daily_Day(string name)
	{
		typeTab = 10;
		nameTab = name;
		list = new ListNew();
		indexIconTab = 4;
		fpaint = AvMain.setTextColor(0, 2);
		// Row height fits two text lines plus padding; h2q adds a gap below each row, so the row
		// pitch is hDaily + h2q.
		hDaily = 2 * GameCanvas.hText + 10;
		wDaily = MainTab.wPaintInTab - 10;
		xDaily = MainTab.xPaintInTab + 5;
		hPlus = 5;
		yDaily = MainTab.yPaintInTab + hPlus;
		h2q = 5;
	}

	public static void setDate(sbyte date)
	{
		Tab_Daily_Day.date = date;
	}

	public override void beginFocus()
	{
		base.beginFocus();
		resetShowInfo();
		set_vec();
	}

	public override void update()
	{
		base.update();
		int cmx = list.cmx;
		list.moveCamera();
		// A scroll step or a held pointer hides the info panel; it returns once the list is still.
		if (list.cmx != cmx || list.pointerIsDowning)
		{
			resetShowInfo();
		}
		else
		{
			updateShowInfo();
		}
		if (dailyInfo != null)
		{
			update_cmy_Info(dailyInfo.strContent.Length * GameCanvas.hText, MainTab.hInfo - 5);
		}
	}

	public override void updatekey()
	{
		base.updatekey();
		bool flag = false;
		// Keys act only while the screen is in tab type 1; key 2 returns to type 0 and also
		// triggers a refresh.
		if (GameCanvas.currentScreen.getCurTypetab(1))
		{
			if (GameCanvas.keyMove(1))
			{
				GameCanvas.clearKeyMove(1);
				mainSelect--;
				if (mainSelect < 0)
				{
					mainSelect = 0;
				}
				flag = true;
			}
			else if (GameCanvas.keyMove(3))
			{
				GameCanvas.clearKeyMove(3);
				mainSelect++;
				if (mainSelect > vecsize - 1)
				{
					mainSelect = (sbyte)(vecsize - 1);
				}
				flag = true;
			}
			if (GameCanvas.keyMove(2))
			{
				GameCanvas.currentScreen.setTypeTab(0);
				GameCanvas.clearKeyMove(2);
				flag = true;
			}
			if (flag)
			{
				isSetList = true;
				getCurNew();
			}
		}
	}

	public override void updatePointer()
	{
		base.updatePointer();
		if (GameCanvas.isPoint(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0))
		{
			list.update_Pos_UP_DOWN();
		}
		if (GameCanvas.isPointSelect(xDaily, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0))
		{
			int num = 0;
			// Only touches below the first row's top on screen are hit-tested.
			if (vecMain.size() > 0 && GameCanvas.py[0] > yDaily - list.cmx)
			{
				num = yDaily - list.cmx;
				updatePointer_Daily(num, vecMain);
			}
		}
	}

	private void updatePointer_Daily(int yQ, mVector vec)
	{
		// The gap below a row counts as part of that row. For example, with hText 12 the pitch is
		// 34 + 5 = 39, so a tap 80 px below the first row selects row 2.
		int num = (GameCanvas.py[0] - yQ) / (hDaily + h2q);
		int num2 = vecsize;
		if (num >= 0 && num < num2)
		{
			if (num != mainSelect)
			{
				mainSelect = (sbyte)num;
			}
			if (!GameCanvas.currentScreen.getCurTypetab(1))
			{
				// Tapping a row also moves focus into the list.
				GameCanvas.currentScreen.setTypeTab(1);
			}
			isSetList = false;
			getCurNew();
		}
	}

	public void set_vec()
	{
		mainSelect = 0;
		// Throws if date is outside Player.vecWeekInfo.
		vecMain = ((MainWeekInfo)Player.vecWeekInfo.elementAt(date)).vecDailyInfo;
		isSetList = false;
		vecsize = vecMain.size();
		int num = 1;
		// Range covers every row pitch plus one extra font line, minus the visible height.
		int maxCamera = vecsize * (hDaily + h2q) + num * (fpaint.getHeight() + 2) - (MainTab.hPaintInTab + hPlus);
		list = new ListNew(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0, 0, maxCamera, true);
		getCurNew();
	}

	private void paintCurr(mGraphics g, mVector vec, int x, int y)
	{
		for (int i = 0; i < vec.size(); i++)
		{
			int num = y + i * (hDaily + h2q);
			MainDailyInfo mainDailyInfo = (MainDailyInfo)vec.elementAt(i);
			if (i != mainSelect)
			{
				// Entries whose count has reached maxCount are framed with their own colour array.
				if (mainDailyInfo.count >= mainDailyInfo.maxCount)
				{
					int[] array = new int[3] { 10192501, 10461087, 5526612 };
					AvMain.paintRect_Item(g, x, num, wDaily, hDaily, 0, false, 0, array);
				}
				else
				{
					AvMain.paintRect_Item(g, x, num, wDaily, hDaily, 0, false, 0);
				}
				if (i == date)
				{
					g.drawImage(AvMain.imgMain_Corner, x + wDaily - AvMain.imgMain_Corner.getWidth(), num + hDaily - AvMain.imgMain_Corner.getHeight() - 1, 0);
				}
				else
				{
					AvMain.fraCorner.drawFrame(2, x + wDaily - AvMain.fraCorner.frameWidth, num + hDaily - AvMain.fraCorner.frameHeight - 1, 0, g);
				}
			}
			// The name sits above the row's middle and the count below it, right-aligned.
			fpaint.drawString(g, mainDailyInfo.name, x + 5, num + hDaily / 2 - fpaint.getHeight(), 0);
			fpaint.drawString(g, mainDailyInfo.count + "/" + mainDailyInfo.maxCount, x + wDaily - 2, num + hDaily / 2, 1);
		}
	}

	public override void paint(mGraphics g)
	{
		base.paint(g);
		g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab + 2, MainTab.wPaintInTab, MainTab.hPaintInTab - 2);
		g.translate(0, -list.cmx);
		if (dailyInfo != null)
		{
			AvMain.paintRect_Item(g, xDaily, ySelect, wDaily, hDaily, 0, true, 0);
		}
		paintCurr(g, vecMain, xDaily, yDaily);
		GameCanvas.resetTrans(g);
		ShowInfo_Daily(g, dailyInfo, MainTab.xInfo, MainTab.yInfo);
		GameCanvas.resetTrans(g);
	}

	public override void updateInfo()
	{
		base.updateInfo();
		// Keeps the selection valid after the entry list shrinks; with no entries it becomes -1,
		// and getCurNew then leaves dailyInfo null.
		if (mainSelect >= vecsize)
		{
			mainSelect = vecsize - 1;
		}
		getCurNew();
	}

	public void getCurNew()
	{
		resetShowInfo();
		dailyInfo = null;
		if (mainSelect >= 0 && mainSelect < vecsize)
		{
			resetInfoList(0);
			MainDailyInfo mainDailyInfo = (MainDailyInfo)vecMain.elementAt(mainSelect);
			if (dailyInfo == null || dailyInfo != mainDailyInfo)
			{
				dailyInfo = mainDailyInfo;
			}
			int num = 0;
			if (isSetList)
			{
				// Scrolls so the selected row sits near the bottom of the view. For example, with
				// pitch 39, view 300 and hPlus 5, row 8 gives 312 + 5 - 256 = 61.
				list.setToX(mainSelect * (hDaily + h2q) + num * (fpaint.getHeight() + 2) + h2q - (MainTab.hPaintInTab - hPlus - (hDaily + h2q)));
				isSetList = false;
			}
			xSelect = xDaily + MainTab.wPaintInTab;
			// Content-space y of the selected row, matching where paintCurr draws it.
			ySelect = yDaily + mainSelect * (hDaily + h2q) + num * (fpaint.getHeight() + 2);
			if (dailyInfo != null)
			{
				setListTabInfo(dailyInfo.contentPaint.Length * GameCanvas.hText, 0);
			}
		}
	}

	public override void setPosInfo()
	{
		base.setPosInfo();
		if (dailyInfo != null)
		{
			setListTabInfo(dailyInfo.contentPaint.Length * GameCanvas.hText, 0);
		}
		// Converts the row to screen y with list.cmx and offsets the panel by the focus image
		// height and one and a half row heights.
		int param = ySelect - list.cmx + mImage.getImageHeight(AvMain.imgFocus_rec.image) + hDaily + hDaily / 2;
		setPosInfo(xSelect + hDaily + hDaily / 2, param);
	}
}
