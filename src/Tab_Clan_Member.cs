/// <summary>
/// Shows a scrollable list of clan members and builds the commands the player may apply to the
/// selected one. The constructor sizes the scroll list from the member vector. paint draws one row
/// per member, and key or pointer input moves mainSelect. Each selection change goes through
/// getItemCurNew, which scrolls the row into view, stores it in objCur and rebuilds the command set
/// with getVec and setPosCmd from the player's and the member's lvInClan. commandPointer turns a
/// command's index into a dialog, a menu or a GlobalService request. The static commands stay null
/// until initcmd runs.
/// </summary>
public class Tab_Clan_Member : MainTab
{
	private mVector vecMem = new mVector();

	private mVector cmdList = new mVector("Tab_CLan_Member cmdList");

	private ListNew list;

	/// <summary>
	/// Row pitch in pixels. The scroll range, painting, pointer hit tests and scroll-into-view all
	/// use it, so changing it in one place means changing it everywhere.
	/// </summary>
	private int hItem;

	private int hPlus;

	private int wItem;

	/// <summary>
	/// Frames left during which key and pointer selection is ignored. update counts it down to zero
	/// and beginFocus clears it.
	/// </summary>
	public static int tickupdate = 0;

	/// <summary>
	/// Member currently selected; getVec and every member-targeted command read from it.
	/// </summary>
	private InfoMemList objCur;

	public static iCommand cmdPhongChuc;

	public static iCommand cmdNhuongChuc;


	public static iCommand cmd_Pbc;

	public static iCommand cmd_TruongLao;

	public static iCommand cmdGiangChuc;


	public static iCommand cmdKick;

	public static iCommand cmdPlayerInfo;

	public static iCommand cmdInbox;

	public Tab_Clan_Member(string name, mVector vec)
	{
		indexIconTab = 1;
		nameTab = name;
		vecMem = vec;
		hItem = 45;
		wItem = 40;
		hPlus = 5;
		int num = vecMem.size();
		// Scroll range is the total row height minus the visible height. For example, 10 members
		// at 45 px in a 300 px view give 150.
		int maxCamera = num * hItem - MainTab.hPaintInTab;
		list = new ListNew(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0, 0, maxCamera, true);
		
	}

	public override void beginFocus()
	{
		base.beginFocus();
		tickupdate = 0;
	}

	public void setList(int size)
	{
		int maxCamera = size * hItem - MainTab.hPaintInTab;
		list.setMaxCamera(maxCamera);
		list.resetList();
	}

	public override void update()
	{
		base.update();
		list.moveCamera();
		if (tickupdate > 0)
		{
			tickupdate--;
		}
		// Every 500 ticks, the selected member's commands are rebuilt even without input.
		if (GameCanvas.gameTick % 500 == 0)
		{
			getItemCurNew(true);
		}
	}

	public override void paint(mGraphics g)
	{
		base.paint(g);
		g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab);
		// Rows are drawn in content coordinates shifted by the scroll offset; resetTrans further
		// down undoes this so the commands stay fixed on screen.
		g.translate(0, -list.cmx);
		int num = MainTab.xPaintInTab + 5;
		int num2 = MainTab.yPaintInTab + hPlus;
		int num3 = MainTab.wPaintInTab - 10;
		int num4 = hItem - 5;
		if (vecMem.size() > 0 && mainSelect >= 0)
		{
			// The highlight is drawn first, and the loop skips the plain frame for the selected
			// row, so the highlight is not covered.
			AvMain.paintRect_Item(g, num, num2 + mainSelect * hItem, num3, num4, wItem, true, 0);
		}
		for (int i = 0; i < vecMem.size(); i++)
		{
			InfoMemList infoMemList = (InfoMemList)vecMem.elementAt(i);
			int num5 = num + wItem + 5;
			int num6 = num2 + i * hItem;
			int num7 = num6 + GameCanvas.hText;
			int num8 = num7 + GameCanvas.hText;
			if (mainSelect != i)
			{
				AvMain.paintRect_Item(g, num, num6, num3, num4, wItem, false, 0);
			}
			infoMemList.charShow.paintCharShow(g, num + 20, num6 + num4 - 5, 0, true, false);
			// The name, clan caption and dedication line are stacked one text height apart to the
			// right of the character slot.
			AvMain.setTextColor(0, 2).drawString_border(g, string.Concat(infoMemList.name), num5, num6, 0, AvMain.setTextColor(7, 2));
			AvMain.setTextColor(AvMain.getColor_ChatClan(infoMemList.lvInClan), 2).drawString_border(g, MainClan.getCaptionClan(infoMemList.lvInClan), num5, num7, 0, AvMain.setTextColor(7, 2));
			AvMain.setTextColor(0, 2).drawString_border(g, "CH: " + infoMemList.clan_dedicationPoint, num5, num8, 0, AvMain.setTextColor(7, 2));
		}
		GameCanvas.resetTrans(g);
		if (GameCanvas.isTouch && cmdList != null && GameCanvas.getShowCmd())
		{
			for (int j = 0; j < cmdList.size(); j++)
			{
				iCommand iCommand = (iCommand)cmdList.elementAt(j);
				iCommand.paint(g, iCommand.xCmd, iCommand.yCmd);
			}
		}
	}

	public override void updatekey()
	{
		base.updatekey();
		// Key 2 switches the screen back to tab type 0. It is checked before the tickupdate lock,
		// so it works while selection is blocked.
		if (GameCanvas.keyMove(2))
		{
			GameCanvas.currentScreen.setTypeTab(0);
			GameCanvas.clearKeyMove(2);
		}
		if (tickupdate > 0)
		{
			return;
		}
		bool flag = false;
		if (GameCanvas.keyMove(1))
		{
			mainSelect--;
			if (mainSelect < 0)
			{
				mainSelect = 0;
			}
			flag = true;
			GameCanvas.clearKeyMove(1);
		}
		else if (GameCanvas.keyMove(3))
		{
			mainSelect++;
			// With an empty member list this clamp leaves mainSelect at -1.
			if (mainSelect > vecMem.size() - 1)
			{
				mainSelect = vecMem.size() - 1;
			}
			flag = true;
			GameCanvas.clearKeyMove(3);
		}
		if (flag)
		{
			getItemCurNew(true);
		}
	}

	public override void updatePointer()
	{
		base.updatePointer();
		if (tickupdate > 0)
		{
			return;
		}
		list.update_Pos_UP_DOWN();
		if (GameCanvas.isPointSelect(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0))
		{
			// Maps the touch y to a row index. For example, a touch 100 px below the first row's
			// top with cmx 0 gives 100 / 45 = 2.
			int num = (GameCanvas.py[0] - (MainTab.yPaintInTab + hPlus) + list.cmx) / hItem;
			int num2 = vecMem.size();
			if (num >= 0 && num < num2)
			{
				if (num != mainSelect)
				{
					mainSelect = num;
				}
				getItemCurNew(false);
			}
		}
		if (cmdList == null)
		{
			return;
		}
		for (int i = 0; i < cmdList.size(); i++)
		{
			iCommand iCommand = (iCommand)cmdList.elementAt(i);
			iCommand.updatePointer();
		}
	}

	public void getItemCurNew(bool isSetList)
	{
		resetInfoList(0);
		int num = mainSelect * hItem;
		int num2 = MainTab.hPaintInTab + list.cmx - hItem;
		// The argument is overwritten, so scrolling depends only on visibility. With cmx 0, a 300
		// px view and 45 px rows, rows 0 to 5 (tops 0 to 225) count as visible, and row 6 (top
		// 270) scrolls the list to 270.
		isSetList = num <= num2 && num >= list.cmx ? false : true;
		if (isSetList)
		{
			list.setToX(mainSelect * hItem);
			isSetList = false;
		}
		objCur = (InfoMemList)vecMem.elementAt(mainSelect);
		setPosCmd(getVec());
	}

	public override void setPosCmd(mVector vec)
	{
		// left and center are cleared and cmdList is emptied before each rebuild, so commands from
		// the previous member do not linger.
		left = null;
		center = null;
		cmdList.removeAllElements();
		if (vec == null)
		{
			return;
		}
		// When there are too many commands for the slots, only cmdMenu is shown; on touch it is
		// placed as a button, and otherwise it takes the center soft key.
		if (vec.size() > MainTab.sizeSetPos - 1)
		{
			if (GameCanvas.isTouch)
			{
				cmdMenu = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, -12, cmdMenu, 1, MainTab.sizeSetPos - 1, 1);
				cmdList.addElement(cmdMenu);
			}
			else
			{
				center = cmdMenu;
			}
		}
		else
		{
			// cmdList now refers to the vector getVec built; the old list was already emptied
			// above.
			cmdList = vec;
			for (int i = 0; i < cmdList.size(); i++)
			{
				iCommand iCommand = (iCommand)cmdList.elementAt(i);
				int num = 0;
				if (i > 0)
				{
					num = 2;
				}
				if (GameCanvas.isTouch)
				{
					iCommand = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, -12, iCommand, num, MainTab.sizeSetPos - 1, cmdList.size());
					continue;
				}
				// Without touch, the first three commands map to the left, center and right soft
				// keys.
				if (i == 0)
				{
					left = iCommand;
				}
				if (i == 1)
				{
					center = iCommand;
				}
				if (i == 2)
				{
					right = iCommand;
				}
			}
		}
	}

	private mVector getVec()
	{
		mVector mVector = new mVector();
		// The player's own row gets no commands.
		if (objCur != null && !objCur.isMe)
		{
			mVector.addElement(cmdInbox);
			mVector.addElement(cmdPlayerInfo);
			// Only a player whose lvInClan is 0 gets cmdNhuongChuc.
			if (Player.levelMe_InClan == 0)
			{
				mVector.addElement(cmdNhuongChuc);
			}
			if (getVecPhongChuc().size() > 0)
			{
				mVector.addElement(cmdPhongChuc);
			}
			// cmdGiangChuc needs the player's lvInClan to be smaller than the member's, and the
			// member's to be below 3.
			if (Player.levelMe_InClan < objCur.lvInClan && objCur.lvInClan < 3)
			{
				mVector.addElement(cmdGiangChuc);
			}
			// cmdKick is offered only for members whose lvInClan is 3, and only to players whose
			// lvInClan is below 3.
			if (Player.levelMe_InClan < 3 && objCur.lvInClan == 3)
			{
				mVector.addElement(cmdKick);
			}
		}
		return mVector;
	}

	private mVector getVecPhongChuc()
	{
		mVector mVector = new mVector("setMenuDonate");
		// Options appear only when the player's lvInClan is smaller than the member's. For
		// example, player 0 and member 3 gives both options, player 1 and member 3 gives only
		// cmd_TruongLao, and player 0 and member 2 gives only cmd_Pbc.
		if (Player.levelMe_InClan < objCur.lvInClan)
		{
			if (Player.levelMe_InClan == 0 && objCur.lvInClan > 1)
			{
				mVector.addElement(cmd_Pbc);
			}
			if (Player.levelMe_InClan < 2 && objCur.lvInClan > 2)
			{
				mVector.addElement(cmd_TruongLao);
			}
		}
		return mVector;
	}

	private void setMenuPhongChuc()
	{
		mVector vecPhongChuc = getVecPhongChuc();
		GameCanvas.menu.startAt(vecPhongChuc, 2, Lang.phongchuc, true);
	}

	/// <summary>
	/// The second argument of each command is the index that commandPointer switches on.
	/// </summary>
	public void initcmd()
	{
		cmdNhuongChuc = new iCommand(Lang.nhuong, 2, this);
		cmdPhongChuc = new iCommand(Lang.phongchuc, 3, this);
		cmd_Pbc = new iCommand(Lang.clan_tocpho, 4, this);
		cmd_TruongLao = new iCommand(Lang.clan_truonglao, 5, this);
		cmdGiangChuc = new iCommand(Lang.giangchuc, 6, this);
		cmdKick = new iCommand(Lang.duoi, 7, this);
		cmdPlayerInfo = new iCommand(Lang.thongTin, 10, this);
		cmdInbox = new iCommand(Lang.inbox, 11, this);
	}

	public override void commandPointer(int index, int subIndex)
	{
		switch (index)
		{
		case 1:
		{
			mVector vec = getVec();
			if (vec != null)
			{
				GameCanvas.menu.startAt(vec, 2, Lang.choose, true);
			}
			break;
		}
		case 2:
		{
			if (objCur != null)
			{
				// The confirm command carries the member id and reaches case 9.
				iCommand cmdYes = new iCommand(Lang.nhuong, 9, objCur.id, this);
				mVector vec2 = new mVector();
				vec2.addElement(cmdYes);
				GameCanvas.Start_Normal_DiaLog(Lang.nhuongNoti, vec2, true, false);
			}
			break;
		}
		case 3:
			setMenuPhongChuc();
			break;
		case 4:
			if (objCur != null)
			{
				// Cases 4, 5 and 6 send the same request with last argument 1, 2 or 3. The kick
				// and Nhuong confirmations send -1 and 0.
				GlobalService.gI().Clan_CMD(14, string.Empty, objCur.id, 1);
			}
			break;
		case 5:
			if (objCur != null)
			{
				GlobalService.gI().Clan_CMD(14, string.Empty, objCur.id, 2);
			}
			break;
		case 6:
			if (objCur != null)
			{
				GlobalService.gI().Clan_CMD(14, string.Empty, objCur.id, 3);
			}
			break;
		case 7:
			if (objCur != null)
			{
				iCommand cmdYes2 = new iCommand(Lang.duoi, 8, objCur.id, this);
				mVector vec3 = new mVector();
				vec3.addElement(cmdYes2);
				GameCanvas.Start_Normal_DiaLog(Lang.duoiNoti + " " + objCur.name + " ?", vec3, true, false);
			}
			break;
		case 8:
			// The member id rides in subIndex, so the selection may change while the dialog is open.
			GlobalService.gI().Clan_CMD(14, string.Empty, subIndex, -1);
			GameCanvas.end_Dialog("Tab_Clan_Member commandPointer 8");
			break;
		case 9:
			GlobalService.gI().Clan_CMD(14, string.Empty, subIndex, 0);
			GameCanvas.end_Dialog("Tab_Clan_Member commandPointer 9");
			break;
		case 10:
			if (objCur != null)
			{
				GlobalService.gI().request_info(objCur.id);
			}
			break;
		case 11:
			if (objCur != null)
			{
				GameScreen.inbox(objCur.id, objCur.name);
			}
			break;
		}
		base.commandPointer(index, subIndex);
	}
}
