/// <summary>
/// Lists the weeks held in Player.vecWeekInfo and shows details of the selected week in the info
/// panel. beginFocus loads the weeks through set_vec and rebuilds the scroll list. Key and pointer
/// input move mainSelect and end in getCurNew, which records weekInfo and the highlight position
/// ySelect. paint draws the rows in scrolled coordinates and marks the row whose index equals
/// Tab_Daily_Day.date. setPosInfo anchors the info panel beside the selected row.
/// </summary>
public class Tab_Daily_Week : MainTab
{
	public mVector vecMain = new mVector("vecMain");

	public ListNew list;

	private MainWeekInfo weekInfo;

	private int xWeek;

	private int yWeek;

	private int hPlus;

	private int xSelect;

	private int ySelect;

	private int hWeek;

	private int wWeek;

	private int vecsize;

	private int h2q;

	private mFont fpaint;

	/// <summary>
	/// Set by key moves so the next getCurNew scrolls the selection into view; taps clear it.
	/// </summary>
	private bool isSetList;

	public Tab_Daily_Week(string name)
	{
		typeTab = 10;
		nameTab = name;
		list = new ListNew();
		indexIconTab = 4;
		fpaint = AvMain.setTextColor(0, 2);
		// Row height fits two text lines plus padding, and h2q is the gap below each row, so rows
		// repeat every hWeek + h2q pixels.
		hWeek = 2 * GameCanvas.hText + 10;
		wWeek = MainTab.wPaintInTab - 10;
		xWeek = MainTab.xPaintInTab + 5;
		hPlus = 5;
		yWeek = MainTab.yPaintInTab + hPlus;
		h2q = 5;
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
		// The info panel is hidden while the list moves or is pressed and updated once it is
		// still.
		if (list.cmx != cmx || list.pointerIsDowning)
		{
			resetShowInfo();
		}
		else
		{
			updateShowInfo();
		}
		if (weekInfo != null)
		{
			update_cmy_Info(weekInfo.strContent.Length * GameCanvas.hText, MainTab.hInfo - 5);
		}
	}

	public override void updatekey()
	{
		base.updatekey();
		bool flag = false;
		// Keys act only while the screen is in tab type 1; key 2 switches back to type 0 and still
		// refreshes the selection.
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
		if (GameCanvas.isPointSelect(xWeek, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0))
		{
			int num = 0;
			// Touches above the first row's current screen top are ignored.
			if (vecMain.size() > 0 && GameCanvas.py[0] > yWeek - list.cmx)
			{
				num = yWeek - list.cmx;
				updatePointer_Week(num, vecMain);
			}
		}
	}

	private void updatePointer_Week(int yQ, mVector vec)
	{
		// Maps the touch to a row. For example, with pitch 39 a tap 100 px below the first row
		// gives 2, and the bottom gap belongs to the row above it.
		int num = (GameCanvas.py[0] - yQ) / (hWeek + h2q);
		int num2 = vecsize;
		if (num >= 0 && num < num2)
		{
			if (num != mainSelect)
			{
				mainSelect = (sbyte)num;
			}
			if (!GameCanvas.currentScreen.getCurTypetab(1))
			{
				GameCanvas.currentScreen.setTypeTab(1);
			}
			// A tapped row is already on screen, so no scroll is requested.
			isSetList = false;
			getCurNew();
		}
	}

	public void set_vec()
	{
		mainSelect = 0;
		vecMain = Player.vecWeekInfo;
		isSetList = false;
		vecsize = vecMain.size();
		int num = 1;
		// One extra font line is added to the range, although rows start directly at yWeek.
		int maxCamera = vecsize * (hWeek + h2q) + num * (fpaint.getHeight() + 2) - (MainTab.hPaintInTab + hPlus);
		list = new ListNew(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0, 0, maxCamera, true);
		getCurNew();
	}

	private void paintCurr(mGraphics g, mVector vec, int x, int y)
	{
		for (int i = 0; i < vec.size(); i++)
		{
			int num = y + i * (hWeek + h2q);
			MainWeekInfo mainWeekInfo = (MainWeekInfo)vec.elementAt(i);
			if (i != mainSelect)
			{
				AvMain.paintRect_Item(g, x, num, wWeek, hWeek, 0, false, 0);
				// The week whose index equals Tab_Daily_Day.date gets imgMain_Corner; other rows
				// get frame 2 of fraCorner.
				if (i == Tab_Daily_Day.date)
				{
					g.drawImage(AvMain.imgMain_Corner, x + wWeek - AvMain.imgMain_Corner.getWidth(), num + hWeek - AvMain.imgMain_Corner.getHeight() - 1, 0);
				}
				else
				{
					AvMain.fraCorner.drawFrame(2, x + wWeek - AvMain.fraCorner.frameWidth, num + hWeek - AvMain.fraCorner.frameHeight - 1, 0, g);
				}
			}
			// The name is centred vertically within the row.
			fpaint.drawString(g, mainWeekInfo.name, x + 5, num + hWeek / 2 - fpaint.getHeight() / 2, 0);
		}
	}

	public override void paint(mGraphics g)
	{
		base.paint(g);
		g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab + 2, MainTab.wPaintInTab, MainTab.hPaintInTab - 2);
		g.translate(0, -list.cmx);
		// The highlight is drawn before the rows, and paintCurr skips the frame of the selected
		// row so the highlight stays visible.
		if (weekInfo != null)
		{
			AvMain.paintRect_Item(g, xWeek, ySelect, wWeek, hWeek, 0, true, 0);
		}
		paintCurr(g, vecMain, xWeek, yWeek);
		GameCanvas.resetTrans(g);
		ShowInfo_Week(g, weekInfo, MainTab.xInfo, MainTab.yInfo);
		GameCanvas.resetTrans(g);
	}

	public override void updateInfo()
	{
		base.updateInfo();
		// Pulls the selection back inside the list when it has shrunk; an empty list leaves -1,
		// and weekInfo stays null.
		if (mainSelect >= vecsize)
		{
			mainSelect = vecsize - 1;
		}
		getCurNew();
	}

	public void getCurNew()
	{
		resetShowInfo();
		weekInfo = null;
		if (mainSelect >= 0 && mainSelect < vecsize)
		{
			resetInfoList(0);
			MainWeekInfo mainWeekInfo = (MainWeekInfo)vecMain.elementAt(mainSelect);
			if (weekInfo == null || weekInfo != mainWeekInfo)
			{
				weekInfo = mainWeekInfo;
			}
			int num = 0;
			if (isSetList)
			{
				// Places the selected row near the bottom of the view. For example, with pitch 39,
				// view 300 and hPlus 5, row 10 scrolls to 390 + 5 - 256 = 139.
				list.setToX(mainSelect * (hWeek + h2q) + num * (fpaint.getHeight() + 2) + h2q - (MainTab.hPaintInTab - hPlus - (hWeek + h2q)));
				isSetList = false;
			}
			xSelect = xWeek + MainTab.wPaintInTab;
			ySelect = yWeek + mainSelect * (hWeek + h2q) + num * (fpaint.getHeight() + 2);
			if (weekInfo != null)
			{
				setListTabInfo(weekInfo.contentPaint.Length * GameCanvas.hText, 0);
			}
		}
	}

	public override void setPosInfo()
	{
		base.setPosInfo();
		if (weekInfo != null)
		{
			setListTabInfo(weekInfo.contentPaint.Length * GameCanvas.hText, 0);
		}
		// Screen y of the selected row plus the focus image height and one and a half row heights
		// positions the info panel.
		int param = ySelect - list.cmx + mImage.getImageHeight(AvMain.imgFocus_rec.image) + hWeek + hWeek / 2;
		setPosInfo(xSelect + hWeek + hWeek / 2, param);
	}
}
