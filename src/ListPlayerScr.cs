/*
 * Shows a scrollable dialog of MainObject rows with one highlighted selection and a set of row
 * commands that depends on the dialog type. The long Show overload sizes the dialog, stores the
 * rows and flags, builds an optional server command, selects row 0 and lays out the commands. Key
 * and pointer input change idSelect and go through getItemCurNew, which scrolls the ListNew camera
 * and rebuilds the commands from getVec. update scrolls the selected name, using counters and
 * timers that resetInfoList restarts. commandPointer turns command indices into GlobalService
 * requests or a return to the previous screen.
 */
using System;
using UnityEngine;
public class ListPlayerScr : MainScreen
{
    /// <summary>
    /// Index of the close command, handled as case -1 in commandPointer.
    /// </summary>
    public const sbyte CMD_CLOSE = -1;
	private MainObject objCur;
	private MainObject objMain;
	private int xInfo;
	private int wDia, hDia, xDia, yDia, hItem, wItem, w2cmd, hPlus;
	private int idSelect;
	private int xb, yb, wb, hb;
	/// <summary>
	/// type picks the command set in getVec and the row decorations in paint and paintsub; the code
	/// handles 1 to 6 and 20.
	/// </summary>
	private sbyte type, subType;
	/// <summary>
	/// A value of -1 means no server command is built; otherwise it is passed as the last argument
	/// of several list_player_dialog requests.
	/// </summary>
	private sbyte serverCmd;
	private bool isPaintChar;
	public ListNew list;
	public iCommand cmdMenu;
	/// <summary>
	/// Scroll offsets and hold counters for the selected row's name text, driven by update_cmx_Name
	/// and update_cmy_Name.
	/// </summary>
	public int yCm, county, countx, xCm, countxInfo, xCmInfo;
	/// <summary>
	/// Times before which each scroll stays paused; resetInfoList sets them to timeNow + 2000.
	/// </summary>
	public long timeRun_yCm, timeRun_xCm, timeRun_xCmInfo;
	mVector vecObj = new mVector("vecPlayer msg");
	private string nameShow = string.Empty, nameCmd = string.Empty;
	private mVector cmdList = new mVector("PlayerListScr cmdList");
	private iCommand cmdClose, cmdInfo, cmdDeny_phoban, cmdSelect, cmdunSelect, cmdinBox, cmdunFriend, cmdServer;
	private string info = string.Empty;

	/// <summary>
	/// The indices 3 to 8 given here are the cases commandPointer dispatches on; cmdServer and
	/// cmdMenu are built later, per Show and per layout.
	/// </summary>
	public ListPlayerScr()
	{
		cmdClose = new iCommand(Lang.close, CMD_CLOSE, this);
		cmdInfo = new iCommand(Lang.thongTin, 3, this);
		cmdDeny_phoban = new iCommand(Lang.deny, 4, this);
		cmdSelect = new iCommand(Lang.select, 5, this);
		cmdunSelect = new iCommand(Lang.unselect, 6, this);
		cmdinBox = new iCommand(Lang.chat, 7, this);
		cmdunFriend = new iCommand(Lang.huyKetban, 8, this);
	}
	public override void Show(MainScreen screen)
	{
		GameScreen.player.resetAction();
		base.Show(screen);
	}
	/// <summary>
	/// wItem becomes 0 when characters are not painted, so row text starts at the row's left edge
	/// instead of 40 px in.
	/// </summary>
	public void Show(MainScreen screen, sbyte typeDiaLog, sbyte subType, string info, string nameCmd, sbyte serverCmd, mVector vecObj, MainObject objMain, bool isPaintChar)
	{
		this.wDia = MainTab.wPaintInTab + 15;
		this.hDia = MainTab.hPaintInTab;
		xDia = MotherCanvas.hw - wDia / 2;
		yDia = MotherCanvas.hh - hDia / 2 + 12;
		hItem = 40;
		wItem = 40;
		if (!isPaintChar) wItem = 0;
		w2cmd = 0;
		hPlus = 5;
		// The header strip hPlus ends up 15 for types 2 and 5 and 5 for every other type, because
		// type 1 is set back to 5 on the next line.
		if (typeDiaLog == 1 || typeDiaLog == 2 || typeDiaLog == 5) hPlus = 15;
		if (typeDiaLog == 1) hPlus = 5;
		type = typeDiaLog;
		this.subType = subType;
		this.vecObj = vecObj;
		this.nameShow = info;
		this.nameCmd = nameCmd;
		this.serverCmd = serverCmd;
		this.objMain = objMain;
		this.isPaintChar = isPaintChar;
		// The server command exists only with a real serverCmd and a non-empty label; it uses
		// index 2 with serverCmd as its subIndex.
		if (this.serverCmd != -1 && !nameCmd.Equals(string.Empty))
		{
			cmdServer = new iCommand(nameCmd, 2, this.serverCmd, this);
		}
		else cmdServer = null;
		this.idSelect = 0;
		// objCur must be set before setPosCmd, because getVec reads it to choose the commands.
		this.objCur = (MainObject)vecObj.elementAt(idSelect);
		setPosCmd(getVec());
		cmdClose = new iCommand(Lang.close, CMD_CLOSE, this);
		int w = xDia + wDia + 5 - MainTab.fra_closeTab.frameWidth;
		int h = yDia - 5 - MainTab.fra_closeTab.frameHeight - 1;
		// On touch devices close is an image button just past the dialog's top-right corner;
		// otherwise it is the right soft key.
		if (GameCanvas.isTouch || GameCanvas.isTouchAndKey())
		{
			cmdClose.setPos_FraCaption(w, h, Lang.close, MainTab.fra_closeTab, 2, 0);
		}
		else right = cmdClose;
		// Content height minus the visible height: 10 rows of 40 px with hDia 200 and hPlus 5 give
		// 400 - 200 + 5 = 205.
		int heightList = vecObj.size() * (hItem + w2cmd) - hDia + hPlus;
		list = new ListNew(xDia, yDia + hPlus, wDia, hDia - hPlus, 0, 0, heightList, true);
		// Row box; hb is 5 px shorter than the row pitch, leaving a gap between rows.
		xb = xDia + 5;
		yb = yDia + hPlus;
		wb = wDia - 10;
		hb = hItem - 5;

		Show(screen);
	}

	/// <summary>
	/// Scans from the end, so with duplicate matches the one with the highest index is returned;
	/// null when nothing matches.
	/// </summary>
	public MainObject get_Object(int ID, sbyte typeObject)
	{
		for(int i = vecObj.size() - 1; i >= 0; i--)
		{
			MainObject obj =(MainObject) vecObj.elementAt(i);
			if(obj != null && obj.typeObject == typeObject && obj.ID == ID) return obj;
		}
		return null;
	}

	/// <summary>
	/// paint uses get_NumRank(1) for the "count/total" header of types 2 and 5.
	/// </summary>
	public int get_NumRank(int rankShow)
	{
		int num = 0;
		for(int i = vecObj.size() - 1; i >= 0; i--)
		{
			MainObject obj =(MainObject) vecObj.elementAt(i);
			if(obj != null && obj.rankShow == rankShow) num++;
		}
		return num;
	}
	/// <summary>
	/// Builds a fresh command vector for objCur. Types 1 and 6 offer the server command only when
	/// the two ranks differ by 1 to 5 (3 against 7 yes, 3 against 9 no) and hide info for objMain's
	/// own row. Other types not listed return an empty vector.
	/// </summary>
	private mVector getVec()
	{
		mVector vec = new mVector();
		switch(type)
		{
			case 6:
				if(objCur != null)
				{
					if(objMain != null)
					{
						if(objCur.rankShow != objMain.rankShow && CRes.abs(objCur.rankShow - objMain.rankShow) < 6)
						{
							if(cmdServer != null) vec.addElement(cmdServer);
						}
						if(objCur.ID != objMain.ID)
						vec.addElement(cmdInfo);
					} 
					else 
					{
						if(cmdServer != null) vec.addElement(cmdServer);
						vec.addElement(cmdInfo);
					}
				}
				break;
			case 1:
				if(objCur != null)
				{
					if(objMain != null)
					{
						if(objCur.rankShow != objMain.rankShow && CRes.abs(objCur.rankShow - objMain.rankShow) < 6)
						{
							if(cmdServer != null) vec.addElement(cmdServer);
						}
						if(objCur.ID != objMain.ID)
						vec.addElement(cmdInfo);
					} 
					else 
					{
						if(cmdServer != null) vec.addElement(cmdServer);
						vec.addElement(cmdInfo);
					}
				}
				break;
			case 2:
				// Type 2 offers the server command only while objMain's rank is below 2; deny is
				// always added.
				if(objMain != null && objMain.rankShow < 2)
				{
					if(cmdServer != null) vec.addElement(cmdServer);
				}
				vec.addElement(cmdDeny_phoban);
				break;
			case 5:
				if(cmdServer != null) vec.addElement(cmdServer);
				if(objCur != null)
				{
					// Type 5 offers select for every row whose rank is not 1.
					if(objCur.rankShow != 1)
					{
						vec.addElement(cmdSelect);
					}
				}
				break;
			case 20:
				if(objCur != null)
				{
					vec.addElement(cmdInfo);
					vec.addElement(cmdinBox);
					vec.addElement(cmdunFriend);
				}
				break;

	     }
		return vec;
	}

	public void getItemCurNew(bool isSetList) {
		resetInfoList(0);
		// rowTop is the selected row's top offset inside the dialog, and lowestRowTop is the lowest
		// offset at which a full row still shows at the current camera.
		int rowTop = hPlus + this.idSelect * (hItem + w2cmd);
		int lowestRowTop = this.hDia + this.list.cmx - (hItem + w2cmd);
		// Example: hPlus 5, idSelect 6, hItem 40 gives rowTop 245; with hDia 200 and cmx 0,
		// lowestRowTop is 160, so the list scrolls to 240. The second test catches rows above the
		// camera.
		if (rowTop > lowestRowTop || rowTop - hPlus < this.list.cmx) {
			isSetList = true;
		} else {
			isSetList = false;
		}
		if (isSetList) {
			this.list.setToX(this.idSelect * (hItem + w2cmd));
			isSetList = false;
		}
		this.objCur = (MainObject)this.vecObj.elementAt(this.idSelect);
		this.setPosCmd(this.getVec());
	}

	public static int ticketLeoThap = 0;
	private bool isPaint_num = false;
	private bool isLeoThap = false;
	private iCommand cmdTickKet=null;

	/// <summary>
	/// Close is recreated and re-placed each call, and the soft keys are cleared before the new
	/// commands are laid out. More than two commands collapse into one Select command (index 1)
	/// that later opens a menu built from getVec.
	/// </summary>
	public void setPosCmd(mVector vec)
	{
		cmdClose = new iCommand(Lang.close, CMD_CLOSE,this);
		int w = xDia + wDia + 5 - MainTab.fra_closeTab.frameWidth;
		int h = yDia - 5 - MainTab.fra_closeTab.frameHeight - 1;
		if (GameCanvas.isTouch || GameCanvas.isTouchAndKey())
		{
			cmdClose.setPos_FraCaption(w, h, Lang.close, MainTab.fra_closeTab, 2, 0);
		}
		else right = cmdClose;
		left = null; center = null;
		cmdList.removeAllElements();
		if(vec == null) return;
		int widh = 2;
		if(vec.size() > widh) 
		{
			cmdMenu = new iCommand(Lang.select,1,this);
			if(GameCanvas.isTouch)
			{
				cmdMenu = MainTab.setPosCMD(xDia - 5, yDia + 5, wDia + 10, hDia, -2, cmdMenu, 1, widh, 1);
				cmdList.addElement(cmdMenu);
			} else center = cmdMenu;
		}
		else 
		{
			// cmdList now refers to the passed vector itself, so the next call's removeAllElements
			// empties that same vector.
			cmdList = vec;
			for(int i = 0; i < cmdList.size(); i++)
			{
				iCommand cmd = (iCommand) cmdList.elementAt(i);
				int ww = 0;
				if(i > 0) ww = 2;
				if (GameCanvas.isTouch)
				{
					cmd = MainTab.setPosCMD(xDia - 5, yDia + 5, wDia + 10, hDia, -2, cmd, ww, widh, cmdList.size());
				}
				else 
				{
					// At most two commands reach this loop, so the right soft key keeps the close
					// command.
					if(i == 0) left = cmd;
					if(i == 1) center = cmd;
					if(i == 2) right = cmd;
				}
			}
		}
	}
	public override void update()
	{
         // The game behind the dialog keeps updating while the list is open.
         GameCanvas.game.update();
		base.update();
		list.moveCamera();
		if(objCur != null)
		{
			update_cmx_Name(objCur);
			update_cmy_Name(GameCanvas.hText, 25);
		}
		// Rank info is refreshed only for the two ranked list types.
		if (type == 1 || type == 6)
		{
			Player.updRankInfo();
		}
	}
	public override void updatekey()
	{
		base.updatekey();
		bool ub = false;
		if(GameCanvas.keyMove(1))
		{
			idSelect--;
			// The lower clamp is -1, the same no-selection state a tap on the header sets.
			if(idSelect < -1) idSelect = -1;
			ub = true;
			GameCanvas.clearKeyMove(1);
		} else if(GameCanvas.keyMove(3))
		{
			idSelect++;
			if(idSelect > vecObj.size() - 1) idSelect = vecObj.size() - 1;
			ub = true;
			GameCanvas.clearKeyMove(3);
		}
		if(ub) getItemCurNew(true);
	}
	public override void updatePointer()
	{
		base.updatePointer();
		// Any drag inside the dialog's column, at any height, scrolls the list.
		if(GameCanvas.isPoint(xDia, 0, wDia, MotherCanvas.h, 0)) list.update_Pos_UP_DOWN();
		
		if(GameCanvas.isPointSelect(xDia, yDia, wDia, hPlus, 0))
		{
			idSelect = -1;
			getItemCurNew(false);
		}
		
		if(GameCanvas.isPointSelect(xDia, yDia + hPlus, wDia, hDia - hPlus, 0))
		{
			// Row from the tap: yDia 50, hPlus 5, cmx 80, py 120 gives (120 - 55 + 80) / 40 = 3.
			// Taps below the last row give an index out of range and are ignored.
			int idNew = (GameCanvas.py[0] - yDia - hPlus + list.cmx) / (hItem + w2cmd);
			int count = vecObj.size();
			if(idNew >= 0 && idNew < count)
			{
				if(idNew != idSelect) idSelect = idNew;
				getItemCurNew(false);
			}
		}
		if(cmdList != null)
		for(int i = 0; i < cmdList.size(); i++)
		{
			iCommand cmdd = (iCommand) cmdList.elementAt(i);
			cmdd.updatePointer();
		}
		cmdClose.updatePointer();
	}
	/// <summary>
	/// When the clan tag plus name is wider than the text area wDia - wItem, xCm drops 1 px per
	/// update once its timer passes; at the overhang (width 190, wDia 200, wItem 40 gives 30) it
	/// holds for 40 updates, then resetInfoList(2) restarts it after a pause.
	/// </summary>
	public void update_cmx_Name(MainObject obj)
	{
		if(obj == null) return;
		int wss = 0;
		if(obj.clan != null) wss = setTextColor(obj.clan.colorName, 2).getWidth(obj.clan.shortName);
		int wTotal = 0;
		wTotal = mFont.tahoma_small_white.getWidth(obj.name);
		int ws = wss + wTotal;
		if(ws > wDia - wItem)
		{
			int cmxStop = ws - (wDia - wItem);
			if(CRes.abs(xCm) >= cmxStop)
			{
				countx ++;
				if(countx > 40) resetInfoList(2);
			}
			else
			{
				if(timeRun_xCm - GameCanvas.timeNow < 0) xCm--;
			}
		}
	}
	
	/// <summary>
	/// Same scheme vertically: when hText exceeds h, yCm climbs the overhang, holds for 50 updates,
	/// then resets.
	/// </summary>
	public void update_cmy_Name(int hText, int h)
	{
		if(hText > h)
		{
			int hh = hText - h;
			if(CRes.abs(yCm) >= hh) 
			{
				county ++;
				if(county > 50) resetInfoList(1);
			}
			else
			{
				if(timeRun_yCm - GameCanvas.timeNow < 0) yCm--;
			}
		}
	}
	/// <summary>
	/// t is 3 for the info offset, 1 for vertical, 2 for horizontal, and any other value resets all
	/// three; each reset pauses scrolling by 2000 on the timeNow clock.
	/// </summary>
	public void resetInfoList(int t)
	{
		if(t == 3) 
		{
			xCmInfo = 0; countxInfo = 0; 
			timeRun_xCmInfo = GameCanvas.timeNow + 2000;
		}
		else if(t == 1) 
		{
			yCm = 0; county = 0;
			timeRun_yCm = GameCanvas.timeNow + 2000;
		}
		else if(t == 2) 
		{
			xCm = 0; countx = 0; 
			timeRun_xCm = GameCanvas.timeNow + 2000;
		}
		else 
		{
			xCmInfo = xCm = yCm = 0;
			countxInfo = countx = county = 0;
			timeRun_xCmInfo = timeRun_xCm = timeRun_yCm = GameCanvas.timeNow + 2000;
		}

	}
	public override void paint(mGraphics g)
	{
		GameCanvas.game.paint(g);
		// While a dialog without its own background is open, only the game is painted.
		if(GameCanvas.currentDialog != null && !GameCanvas.currentDialog.isShowBg) return;
		AvMain.paint_MainTab(g, xDia, yDia, wDia, hDia, 0, 5,25, true);
		AvMain.paintTabName(g, xDia - 5, yDia - 5, wDia + 10, nameShow, 0);
		cmdClose.paintImage(g, cmdClose.xCmd, cmdClose.yCmd, 1);
		if (type == 2 || type == 5)
		{
			string strUserCount = get_NumRank(1) + "/" + vecObj.size();
			int xStrUserCount = xDia + wDia -5;
			int yStrUserCount = yDia + 3;
			mFont.pixel_white.drawString(g, strUserCount, xStrUserCount, yStrUserCount, 1);
			int xIconStrUserCount = xStrUserCount - mFont.pixel_white.getWidth(strUserCount)-14;
			g.drawRegion(AvMain.imgTab[5], 0, 16, 14, 16, 0, xIconStrUserCount, yStrUserCount-4, mGraphics.TOP | mGraphics.LEFT);
		}
		// The clip keeps rows inside the list area, and translating by -cmx lets rows be drawn at
		// unscrolled offsets.
		g.setClip(xDia, yb - 2, wDia, hDia - hPlus + 2);
		g.translate(0, -list.cmx);
		// The highlight is drawn before the rows and skipped when idSelect is -1.
		if(vecObj.size() > 0 && idSelect >= 0)
		{
			int rank = 0;
			if(type == 2 || type == 5)
			{
				if(objCur != null) rank = objCur.rankShow;
			}
			AvMain.paintRect_Item(g, xb, yb + idSelect*(hItem + w2cmd), wb, hb, wItem - 5, true, rank);
		}
		for(int i = 0; i < vecObj.size(); i++)
		{
			MainObject obj = (MainObject) vecObj.elementAt(i);
			if(obj != null)
			{
				int yy = yb + i*(hItem + w2cmd);
				int wW = 0;
				// Only the selected row's name takes the horizontal scroll offset.
				if(idSelect == i) wW = xCm;
				if (idSelect != i)
				{
					int rank = 0;
					if(type == 2 || type == 5)
					{
						if(obj != null) rank = obj.rankShow;
					}
					AvMain.paintRect_Item(g, xb, yy, wb, hb, wItem - 5, false, rank);
					if (type != 20)
					{
						// Except in type 20, unselected rows among the first three get a corner
						// image, and otherwise objMain's row gets a corner frame.
						if (i < 3) g.drawRegion(AvMain.imgMain_Corner, 0, 0, AvMain.imgMain_Corner.getWidth(), AvMain.imgMain_Corner.getHeight(), 1, xb+wb - AvMain.imgMain_Corner.getWidth()+1, yy, 0);
						else if (obj == objMain)
						{
							AvMain.fraCorner.drawFrame(2, xb + wb - AvMain.imgMain_Corner.getWidth()+2, yy, 1, g);
						}
					}
				}
				if(isPaintChar) 
				{
					obj.paintCharShow(g, xb + 16, yy + (hb+w2cmd) - 5, 0, true, false);
					obj.paintname_xy(g, xb + wItem + wW, yy + 2, obj.clName);
				}
				isPaint_num = true;
				paintsub(g, obj, xb, yy);
				if(isPaint_num)
				{
					if (idSelect != i)
					{
						g.setColor(color_black);
						// The badge shows numRank when positive, else the 1-based position (row 0
						// shows "1"), and is at least 16 px wide.
						string rankText = (i + 1) + "";
						if (obj.numRank > 0) rankText = obj.numRank + "";
						int badgeWidth = mFont.num_skill_blue.getWidth(rankText) + 2;
						if (badgeWidth < 16) badgeWidth = 16;
						g.fillRect(xb, yy, badgeWidth, mFont.num_skill_blue.getHeight());
						mFont.num_skill_blue.drawString(g, rankText, xb + badgeWidth/2-1, yy, 2);
					}
				}
			}
		}
		GameCanvas.resetTrans(g);
		if(GameCanvas.isTouch)
		{
			if(cmdList != null) 
			for(int i = 0; i < cmdList.size(); i++)
			{
				iCommand cmdd = (iCommand) cmdList.elementAt(i);
				cmdd.paint(g, cmdd.xCmd, cmdd.yCmd);
			}
			cmdClose.paintImage(g, cmdClose.xCmd, cmdClose.yCmd, 1);
		}
		base.paint(g);
	}

	/// <summary>
	/// Draws the per-type extras of one row: rank icon and number above 3 for types 1 and 6, level
	/// or clan name, tag and slogan for 2 and 5, a money, level or named rank value for 3, clan
	/// data for 4 with subType 0, and name and level for 20.
	/// </summary>
	public void paintsub(mGraphics g, MainObject obj, int xp, int yp)
	{
		if (type == 6)
		{
			AvMain.paintIconRank(g, obj.rankShow, xp + wItem , yp + GameCanvas.hText + 5);
			if (obj.rankShow > 3)
			{
				setTextColor(0, 2).drawString_border(g, "" + obj.rankShow, xp + wItem + AvMain.fraRank.frameWidth + 2, yp + GameCanvas.hText + 9, 0, setTextColor(7, 2));
			}
		}
		else if (type == 1)
		{
			AvMain.paintIconRank(g, obj.rankShow, xp + wItem , yp + GameCanvas.hText + 5);
			if (obj.rankShow > 3)
			{
				setTextColor(0, 2).drawString_border(g, "" + obj.rankShow, xp + wItem + AvMain.fraRank.frameWidth + 2, yp + GameCanvas.hText + 9, 0, setTextColor(7, 2));
			}
		}		
		else if (type == 2 || type == 5)
		{
			if(isPaintChar)
			{
				setTextColor(0, 2).drawString_border(g, Lang.Lv + "." + obj.Lv, xp + wItem + 2, yp + GameCanvas.hText + 9, 0, setTextColor(7, 2));
			}
			else if(obj.clan != null)
			{
				int xCenter = xb + wb / 2; 
				int xRight = xb + wb - 5;
				setTextColor(0, 2).drawString_border(g, obj.clan.name, xCenter, yp + 2, 2, setTextColor(7, 2));
				setTextColor(0, 2).drawString_border(g, obj.clan.shortName, xb + 5,yp + GameCanvas.hText + 6, 0, setTextColor(7, 2));
				setTextColor(0, 2).drawString_border(g, obj.clan.slogan,xRight ,yp + GameCanvas.hText + 9, 1, setTextColor(7, 2));
			}
		} 
		else if (type == 3)
		{
			if(obj.typeRankShow == 0)
			{
				paintIconString(g, "" + obj.rankShow,  mFont.small_yellow, AvMain.fra_Money, 1,0, xp + wItem - 2,yp + hb - 10, 0, 0, null);
			}
			else if(obj.typeRankShow == 1)
			{
				setTextColor(0, 3).drawString(g, Lang.Lv + "." + obj.Lv, xp + wItem + 2, yp + hb - 10, 0);
			}
			else
			{
				setTextColor(0, 2).drawString_border(g, obj.nameRankShow + ": " + obj.rankShow, xp + wItem + 2, yp + GameCanvas.hText + 9, 0, setTextColor(7, 2));
			}
		}
		else if (type == 4)
		{
			if(subType == 0 && obj.clan != null)
			{
				int xCenter = xb + wb / 2; 
				int xRight = xb + wb - 5;
				setTextColor(0, 2).drawString_border(g, obj.clan.name, xCenter, yp + 2, 2, setTextColor(7, 2));
				setTextColor(obj.clan.colorName, 2).drawString_border(g, obj.clan.shortName, xb + 5,yp + GameCanvas.hText + 9, 0, setTextColor(7, 2));
				if(obj.typeRankShow == 0)
				{
					paintIconString(g, "" + obj.rankShow,  mFont.small_yellow, AvMain.fra_Money, 1,0, xRight,yp + hb - 10, 1, 0, null);
				}
				else if(obj.typeRankShow == 1)
				{
					setTextColor(0, 3).drawString(g, Lang.Lv + "." + obj.rankShow, xRight, yp + hb - 10, 1);
				}
				else
				{
					setTextColor(0, 2).drawString_border(g, obj.nameRankShow + ": " + obj.rankShow, xRight,yp + GameCanvas.hText + 9, 1, setTextColor(7, 2));
				}
			}
		} 
		else if (type == 20)
		{
			int xCenter = xb + wb / 2;
			setTextColor(0, 2).drawString_border(g, obj.name, xCenter, yp + 2, 2, setTextColor(7, 2));
			setTextColor(obj.colorName, 2).drawString_border(g, Lang.Lv + "." + obj.Lv, xb + 5, yp + GameCanvas.hText + 6, 0, setTextColor(7, 2));
		}
		
	}
	public void paint_info_rank(mGraphics g, int xp, int yp)
	{
		// The box width comes from this sample text, so the bar and the counts share one width.
		string ex = " 10000/10000 ";
		int w = mFont.small_white.getWidth(ex);
		int ww = w + 10;
		int h = 30;
		AvMain.paint_MainTab(g, xp, yp, ww, h, -1, 0,0, true);
		g.setClip(xp, yp, ww, h);
		int px = xp + 1;
		int py = yp + 1;
		AvMain.paintIconRank(g, Player.rank_LV, px, py);
		mFont.small_white.drawString(g, Player.rank_curRank + "", px + 20, py + 5, 0);
		paint_RankBar(g, xp + (ww - w) / 2, py + 18, w);
		mFont.small_white.drawString(g, Player.rank_curPointPaint + "/" + Player.rank_nextPoint, xp + ww / 2, py + 19, 2);
		GameCanvas.resetTrans(g);
	}

	public void paint_info_ticket(mGraphics g, int xp, int yp)
	{
		string ex = " 10000/10000 ";
		int w = mFont.small_white.getWidth(ex);
		int ww = w + 10;
		int h = 30;
		AvMain.paint_MainTab(g, xp, yp, ww, h, -1, 0,0, true);
		g.setClip(xp, yp, ww, h);
		String countMin = CRes.getTimeCountDown(Player.ticket_TimeStartCount, Player.ticket_second, false, false);
		mFont.small_white.drawString(g, countMin, xp + ww / 2, yp + 5, 2);
        // The ticket image is loaded on a frame where it is missing and drawn on later frames.
        if(AvMain.imgTicket != null && AvMain.imgTicket.image != null) g.drawImage(AvMain.imgTicket, xp + ww / 2 - 9, yp + 15, 0);
        else AvMain.imgTicket = mImage.createImage("/interface/i_ticket.png");
		mFont.small_white.drawString(g, Player.ticketCur + "", xp + ww / 2 + 4, yp + 17, 0);
		GameCanvas.resetTrans(g);
	}

	public void paint_RankBar(mGraphics g, int xp, int yp, int wBar)
	{
		// Forcing nextPoint to at least 1 keeps the divisions below from dividing by zero.
		if(Player.rank_nextPoint <= 0) Player.rank_nextPoint = 1;
		int wTo = 0;
		int hTo = 9;
		g.setColor(color_gray_light_bg);
		g.fillRect(xp, yp,wBar, hTo);
		if(Player.rank_curPoint > 0)
		{
			// Example: 45 of 100 points on a 60 px bar fills 27 px; 45% selects the middle colour
			// (below 30, below 60, otherwise green).
			wTo = Player.rank_curPointPaint*wBar/Player.rank_nextPoint;
			if(wTo <= 0) wTo = 0;
			else if (wTo > wBar) wTo = wBar;
			int ba = Player.rank_curPointPaint*100/Player.rank_nextPoint;
			if(ba < 30) g.setColor(color_hp_mon_4);
			else if(ba < 60) g.setColor(color_hp_mon_2);
			else g.setColor(color_green_light);
			g.fillRect(xp, yp, wTo, hTo);
		}
	}
	public override void commandPointer(int index, int subIndex)
	{
		switch (index)
		{
			case -1:
				// Closing types 2 and 5 sends action 3 with no target and serverCmd before
				// returning to the previous screen.
				if(type == 2 || type == 5) GlobalService.gI().list_player_dialog(type, 3, -1, serverCmd);
				GameCanvas.listplayerScr.lastScreen.Show(GameCanvas.listplayerScr.lastScreen);	
				break;
			case 1:
				// The menu command rebuilds the commands from the current selection rather than
				// reusing the laid-out list.
				mVector vec = getVec();
				if(vec != null) GameCanvas.menu.startAt(vec, 2, Lang.choose, true);
				break;
			case 2:
				// The server command sends its subIndex, which holds serverCmd, as the action for
				// the selected row.
				if(objCur != null) GlobalService.gI().list_player_dialog(type, subIndex, objCur.ID, -1);
				break;
			case 3:
				if(objCur != null) GlobalService.gI().request_info(objCur.ID);
				break;
			case 4://deny
				GlobalService.gI().list_player_dialog(type, 3, -1, serverCmd);
				GameCanvas.listplayerScr.lastScreen.Show(GameCanvas.listplayerScr.lastScreen);	
				break;
			case 5:
				if(objCur != null) GlobalService.gI().list_player_dialog(type, 2, objCur.ID, serverCmd);
				break;
			case 6:
				if(objCur != null) GlobalService.gI().list_player_dialog(type, 3, objCur.ID, serverCmd);
				break;
			case 7:
				if(objCur != null)GameScreen.inbox(objCur.ID, objCur.name);
				break;
			case 8:
				if(objCur != null)GlobalService.gI().listFriend(24, objCur.ID);
				break;
				
		}
		base.commandPointer(index, subIndex);
	}
}
