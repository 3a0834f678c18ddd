/*
 * A modal message box that lays itself out in one of several forms chosen by `type`: 0 a plain
 * message with a row of buttons, 1 a waiting box with a loading animation, 2 a sell confirmation,
 * 3 a vertical menu, 5 a message with a countdown. Each setup method sets `type`, fills `cmdList`,
 * sizes and places the box (`xDia`, `yDia`, `wDia`, `hDia`), then positions the buttons through
 * `setPosCmd_Ngang` or `setPosCmd_Doc`. Each frame, `update` handles pointer input, then keys,
 * then timers and effects, and `paint` draws the box, text, buttons and effects. Chosen buttons
 * come back through `commandPointer` or `commandTab` by index, and `closeDialog` clears the global
 * current dialog.
 */
using System;
public class MsgDialog : MainDialog
{
	/// <summary>
	/// Command indexes that `commandTab` and `commandPointer` switch on; -1 is the index given to
	/// `cmdClose`.
	/// </summary>
	public const sbyte CMD_CLOSE = -1;

	public const sbyte CMD_LOGIN_SCR = 0;

	public const sbyte CMD_SELL_ITEM = 1;

	public const sbyte CMD_CLOSE_CONFIG = 2;

	public const sbyte CMD_OPEN_WEB = 10;

	public const sbyte CMD_OK_LVSCR = 11;

	/// <summary>
	/// These values match the `type` numbers the setup methods assign (0, 1, 2, 3 and 5), although
	/// those methods write the literals directly.
	/// </summary>
	public const sbyte NORMAL = 0;

	public const sbyte WAITING = 1;

	public const sbyte ITEM = 2;

	public const sbyte MENU = 3;

	public const sbyte OTHER = 4;

	public const sbyte COUNT = 5;

	private MsgDialog LastDia;

	public string status;

	public string nameShow;

	private int wStatus;

	public static int maxSizeParty;

	/// <summary>
	/// Vertical padding; static, so it is shared by every instance, and each setup method sets it
	/// to 10.
	/// </summary>
	public static int hPlus;

	public int maxSizeList;

	/// <summary>
	/// Counts updates while `type` is 1; past 1000 the waiting box gives up, and `pnt_loading`'s
	/// fallback animation takes its frame from `fWait / 2`.
	/// </summary>
	public int fWait;

	public int IdQuest;

	public int typeQuest;

	public int idSelect;

	public int idSelectBuy;

	public int sizeParty;

	public int secondCount;

	public string link = string.Empty;

	/// <summary>
	/// When a caller passes its own vector to `setinfo` or `setinfo_menu`, that same vector is
	/// stored here, and the close button is appended to it.
	/// </summary>
	public mVector cmdList = new mVector("MsgChat cmdList");

	public mFont fontDia = mFont.pixel_white;

	private sbyte main_sub_quest;

	private sbyte typeInven;

	public iCommand cmdClose;

	public iCommand cmdCancleQuest;

	public static FrameImage fraWaiting;

	public int hItem;

	public int wItem;

	private int hWait;

	public int cmdMenuX;

	public int cmdMenuY;

	public int cmdMenuW;

	public int cmdMenuH;

	public int w2cmd;

	public ListNew list;

	public ListNew listInfo;

	/// <summary>
	/// Index of the button selected by keys; it is passed through `AvMain.resetSelect` with `count
	/// - 1` as the top bound.
	/// </summary>
	public int idCommand;

	private iCommand cmdAutoDo;

	/// <summary>
	/// Start of the countdown; it ends once `GameCanvas.timeNow` passes `timeStartCount +
	/// secondCount * 1000`, so with `secondCount` 5 it fires more than 5000 units after the start.
	/// </summary>
	private long timeStartCount;

	private MainItem item;

	private int xBegin;

	private int idSmallImage;

	private int idSmallImage2;

	/// <summary>
	/// Loading-animation state: `ftam` is the pixel gap of the two sliding halves (0 to 10), `fEff`
	/// the effect step (-1 for none), and `t`/`t2` produce `fEff`.
	/// </summary>
	private int ftam;

	private int vMax;

	private int fEff;

	private int t;

	private int t2;

	private bool isChange;

	private bool addEff;

	private bool isNullLoad;

	private FrameImage fraImgEff;

	public mVector vecEff = new mVector();

	/// <summary>
	/// Index -1 sends the close button to `doClose` and `closeDialog` in `commandPointer`.
	/// </summary>
	public MsgDialog()
	{
		cmdClose = new iCommand(Lang.close, -1, this);
		cmdCancleQuest = new iCommand(Lang.cancel, 10, this);
	}

	public override void commandTab(int index, int subIndex)
	{
		// Held and pressed keys are cleared before acting, so the key that chose the command is
		// not also read by whatever comes next.
		GameCanvas.clearKeyHold();
		GameCanvas.clearKeyPressed();
		switch (index)
		{
		case 0:
			GameCanvas.loginScr.Show();
			closeDialog();
			break;
		case 10:
			GameMidlet.openUrl(link);
			closeDialog();
			GameCanvas.end_Dialog("MsgDialog commandPointer CMD_OPEN_WEB");
			break;
		default:
			closeDialog();
			break;
		}
	}

	/// <summary>
	/// Countdown form (type 5). Unlike `setinfo`, `hDia` adds no button height, so the buttons sit
	/// inside the padded text area.
	/// </summary>
	public void setinfoCount(string info, int secondCount, iCommand cmdAutoDo, bool isCmdClose)
	{
		type = 5;
		timeStartCount = GameCanvas.timeNow;
		this.secondCount = secondCount;
		this.cmdAutoDo = cmdAutoDo;
		cmdList = new mVector("msgdialog setinfo");
		if (isCmdClose)
		{
			cmdClose = new iCommand(Lang.close, -1, this);
			cmdList.addElement(cmdClose);
			backCMD = cmdClose;
		}
		else
		{
			isBack = false;
		}
		// Width is the screen minus 30, capped at 200.
		wDia = MotherCanvas.w - 30;
		if (wDia > 200)
		{
			wDia = 200;
		}
		w2cmd = 10;
		cmdMenuW = 60;
		cmdMenuH = 30;
		hPlus = 10;
		// Text wraps 20 pixels narrower than the box, which leaves a 10-pixel margin on each side.
		strinfo = fontDia.splitFontArray(info, wDia - 20);
		hDia = GameCanvas.hText * strinfo.Length + 2 * hPlus;
		xDia = MotherCanvas.hw - wDia / 2;
		yDia = MotherCanvas.hh - (GameCanvas.hCommand + hDia) / 2 - 5;
		// The button row is centred. With `wDia` 200, one button gives `xDia + 100 + 5 - 35 = xDia
		// + 70`, spanning 70 to 130. Two buttons start at 35 and end at 165. Both rows are centred
		// on 100.
		cmdMenuX = xDia + wDia / 2 + w2cmd / 2 - cmdList.size() * ((cmdMenuW + w2cmd) / 2);
		if (cmdList.size() <= 3)
		{
			cmdMenuX = xDia + wDia / 2 + w2cmd / 2 - cmdList.size() * ((cmdMenuW + w2cmd) / 2);
		}
		else
		{
			cmdMenuX = xDia + 10;
			int scrollMax = cmdList.size() * (cmdMenuW + w2cmd) - (wDia - 20);
			list = new ListNew(xDia + 10, yDia, wDia - 20, hDia, 0, 0, scrollMax, true);
		}
		// The button row sits at the bottom of the box, raised by half of `hPlus`.
		cmdMenuY = yDia + hDia - cmdMenuH - hPlus / 2;
		setPosCmd_Ngang(cmdMenuW, cmdMenuH);
	}

	/// <summary>
	/// Plain message form (type 0). If there are no buttons at all, the dialog is ended and nothing
	/// is laid out. The box is anchored just above the bottom command bar.
	/// </summary>
	public void setinfo(string info, mVector vecCmd, bool isCmdClose)
	{
		type = 0;
		if (vecCmd != null)
		{
			cmdList = vecCmd;
		}
		else
		{
			cmdList = new mVector("msgdialog setinfo");
		}
		if (isCmdClose)
		{
			cmdClose = new iCommand(Lang.close, -1, this);
			cmdList.addElement(cmdClose);
			backCMD = cmdClose;
		}
		else
		{
			isBack = false;
		}
		if (cmdList.size() == 0)
		{
			GameCanvas.end_Dialog("MsgDialog setinfo");
			return;
		}
		wDia = MotherCanvas.w - 30;
		if (wDia > 200)
		{
			wDia = 200;
		}
		w2cmd = 10;
		cmdMenuW = 60;
		cmdMenuH = 30;
		hPlus = 10;
		strinfo = fontDia.splitFontArray(info, wDia - 20);
		hDia = GameCanvas.hText * strinfo.Length + 2 * hPlus + cmdMenuH;
		xDia = MotherCanvas.hw - wDia / 2;
		yDia = MotherCanvas.h - GameCanvas.hCommand - hDia - 5;
		cmdMenuX = xDia + wDia / 2 + w2cmd / 2 - cmdList.size() * ((cmdMenuW + w2cmd) / 2);
		if (cmdList.size() <= 3)
		{
			cmdMenuX = xDia + wDia / 2 + w2cmd / 2 - cmdList.size() * ((cmdMenuW + w2cmd) / 2);
		}
		else
		{
			cmdMenuX = xDia + 10;
			int scrollMax = cmdList.size() * (cmdMenuW + w2cmd) - (wDia - 20);
			list = new ListNew(xDia + 10, yDia, wDia - 20, hDia, 0, 0, scrollMax, true);
		}
		cmdMenuY = yDia + hDia - cmdMenuH - hPlus / 2;
		setPosCmd_Ngang(cmdMenuW, cmdMenuH);
	}

	/// <summary>
	/// Menu form (type 3). `wDia` is only ever raised from its current value here. It grows to fit
	/// the title plus 35, then to at least 120 or the widest caption plus 35, and is finally capped
	/// at the screen width.
	/// </summary>
	public void setinfo_menu(string info, mVector vecCmd)
	{
		type = 3;
		if (vecCmd != null)
		{
			cmdList = vecCmd;
		}
		else
		{
			cmdList = new mVector("msgdialog setinfo_menu");
		}
		// The close button is added only without touch input.
		if (!GameCanvas.isTouch)
		{
			cmdClose = new iCommand(Lang.close, -1, this);
			cmdList.addElement(cmdClose);
			backCMD = cmdClose;
		}
		if (cmdList.size() == 0)
		{
			GameCanvas.end_Dialog("MsgDialog setinfo_menu");
			return;
		}
		int padding = 35;
		if (wDia < mFont.pixel_white.getWidth(info) + padding)
		{
			wDia = mFont.pixel_white.getWidth(info) + padding;
		}
		int maxWidth = 120;
		for (int i = 0; i < cmdList.size(); i++)
		{
			iCommand cmd = (iCommand)cmdList.elementAt(i);
			int width = mFont.pixel_white.getWidth(cmd.caption);
			if (width + padding > maxWidth)
			{
				maxWidth = width + padding;
			}
		}
		if (wDia < maxWidth)
		{
			wDia = maxWidth;
		}
		if (wDia > MotherCanvas.w)
		{
			wDia = MotherCanvas.w;
		}
		w2cmd = 5;
		cmdMenuW = wDia - 10;
		cmdMenuH = GameCanvas.hCommand;
		hPlus = 10;
		strinfo = fontDia.splitFontArray(info, wDia - 20);
		// The height is one text line plus 5, then one `hCommand + 5` step per button, stacked
		// under the title.
		hDia = GameCanvas.hText + 5 + cmdList.size() * (cmdMenuH + w2cmd);
		xDia = MotherCanvas.hw - wDia / 2;
		yDia = MotherCanvas.hh - hDia / 2 - 5;
		cmdMenuX = xDia + wDia / 2 - cmdMenuW / 2;
		cmdMenuY = yDia + GameCanvas.hText + 5;
		setPosCmd_Doc(cmdMenuW, cmdMenuH);
	}

	/// <summary>
	/// Waiting form (type 1). `beginDia` empties `cmdList` first. `crt_loading` must run before the
	/// width is computed, because the width reads `isNullLoad`.
	/// </summary>
	public void setWaitinginfo(string info, bool isCmdClose)
	{
		beginDia();
		type = 1;
		crt_loading();
		if (isCmdClose)
		{
			cmdClose = new iCommand(Lang.close, -1, this);
			cmdList.addElement(cmdClose);
			backCMD = cmdClose;
			wDia = MotherCanvas.w - 30;
			if (wDia > 200)
			{
				wDia = 200;
			}
			w2cmd = 10;
			cmdMenuW = 60;
			cmdMenuH = 30;
			hPlus = 10;
			strinfo = fontDia.splitFontArray(info, wDia - 20);
			int hCmd = 0;
			if (cmdList.size() > 0)
			{
				hCmd = cmdMenuH;
			}
			hDia = GameCanvas.hText * strinfo.Length + 2 * hPlus + hCmd + AvMain.imgLoadImage.frameHeight;
			xDia = MotherCanvas.hw - wDia / 2;
			yDia = MotherCanvas.h - GameCanvas.hCommand * 2 - hDia - 5;
			cmdMenuX = xDia + wDia / 2 + w2cmd / 2 - cmdList.size() * ((cmdMenuW + w2cmd) / 2);
			cmdMenuY = yDia + hDia - cmdMenuH - hPlus / 2;
			setPosCmd_Ngang(cmdMenuW, cmdMenuH);
		}
		else
		{
			isBack = false;
			wDia = mFont.pixel_white.getWidth(info) + AvMain.imgLoadImage.frameWidth + 10;
			if (!isNullLoad)
			{
				wDia += 15;
			}
			hDia = AvMain.imgLoadImage.frameHeight;
			xDia = MotherCanvas.w - wDia - 5 - GameCanvas.getIPdx();
			yDia = 5 + GameCanvas.getIPdx();
			strinfo = fontDia.splitFontArray(info, wDia);
		}
	}

	/// <summary>
	/// Sell confirmation (type 2). Cancel uses index -1, and OK uses index 1 with `num` as
	/// `subIndex`, which `commandPointer` forwards as the quantity. With 2 buttons, `(2 - 1) / 2 +
	/// 1` makes one row of button height.
	/// </summary>
	public void set_SellIem_info(string info, MainItem item, int num, sbyte typeInven)
	{
		type = 2;
		this.typeInven = typeInven;
		cmdList = new mVector("msgdialog set_SellIem_info");
		cmdList.addElement(new iCommand(Lang.cancel, -1, this));
		cmdList.addElement(new iCommand(Lang.ok, 1, num, this));
		this.item = item;
		wDia = MotherCanvas.w - 30;
		if (wDia > 200)
		{
			wDia = 200;
		}
		w2cmd = 10;
		cmdMenuW = 60;
		cmdMenuH = 30;
		hPlus = 10;
		int cmdCount = cmdList.size();
		strinfo = fontDia.splitFontArray(info, wDia - 20);
		hDia = GameCanvas.hText * strinfo.Length + 2 * hPlus + ((cmdCount - 1) / 2 + 1) * cmdMenuH;
		xDia = MotherCanvas.hw - wDia / 2;
		yDia = MotherCanvas.h - GameCanvas.hCommand * 2 - hDia - 5;
		cmdMenuX = xDia + wDia / 2 + w2cmd / 2 - cmdList.size() * ((cmdMenuW + w2cmd) / 2);
		cmdMenuY = yDia + hDia - cmdMenuH - hPlus / 2;
		setPosCmd_Ngang(cmdMenuW, cmdMenuH);
	}

	/// <summary>
	/// Lays the buttons out left to right, one step of `cmdMenuW + w2cmd` apart. On non-touch or PC
	/// input, the first button starts selected.
	/// </summary>
	public void setPosCmd_Ngang(int w, int h)
	{
		int count = cmdList.size();
		for (int i = 0; i < count; i++)
		{
			iCommand cmd = (iCommand)cmdList.elementAt(i);
			cmd.setPosBtn(cmdMenuX + i * (cmdMenuW + w2cmd), cmdMenuY, w, h, cmd.caption);
			if (GameCanvas.isTouchNoOrPC() && i == 0)
			{
				cmd.isSelect = true;
			}
		}
	}

	/// <summary>
	/// Stacks the buttons top to bottom, one step of `h + w2cmd` apart.
	/// </summary>
	public void setPosCmd_Doc(int w, int h)
	{
		int count = cmdList.size();
		for (int i = 0; i < count; i++)
		{
			iCommand cmd = (iCommand)cmdList.elementAt(i);
			cmd.setPosBtn(cmdMenuX, cmdMenuY + i * (h + w2cmd), w, h, cmd.caption);
			if (GameCanvas.isTouchNoOrPC() && i == 0)
			{
				cmd.isSelect = true;
			}
		}
	}

	/// <summary>
	/// Clears the soft-key slots and the button list, and stops the player's velocity so it does
	/// not keep moving under the dialog.
	/// </summary>
	public void beginDia()
	{
		left = null;
		right = null;
		center = null;
		cmdList.removeAllElements();
		if (GameScreen.player != null)
		{
			GameScreen.player.reset_vx_vy();
		}
	}

	public override void paint(mGraphics g)
	{
		GameCanvas.resetTrans(g);
		switch (type)
		{
		case 0:
			AvMain.paint_MainTab(g, xDia, yDia, wDia, hDia, -1, 0, 0, true);
			for (int j = 0; j < strinfo.Length; j++)
			{
				fontDia.drawString(g, strinfo[j], MotherCanvas.w / 2, yDia + hPlus / 2 + j * GameCanvas.hText, 2);
			}
			// Type 1 with buttons centres the text and places the loader below it. Without
			// buttons, the text is left-aligned and the loader is at the strip's right end.
			break;
		case 5:
			AvMain.paint_MainTab(g, xDia, yDia, wDia, hDia, -1, 0, 0, true);
			for (int k = 0; k < strinfo.Length; k++)
			{
				fontDia.drawString(g, strinfo[k], MotherCanvas.w / 2, yDia + hPlus / 2 + k * GameCanvas.hText, 2);
			}
			if (secondCount > 0)
			{
				string timeCountDown = CRes.getTimeCountDown(timeStartCount, secondCount, false, false);
				fontDia.drawString(g, timeCountDown, MotherCanvas.w / 2, yDia + hPlus / 2 + strinfo.Length * GameCanvas.hText, 2);
			}
			break;
		case 1:
			AvMain.paint_MainTab(g, xDia, yDia, wDia, hDia, -1, 0, 0, true);
			if (cmdList.size() > 0)
			{
				for (int l = 0; l < strinfo.Length; l++)
				{
					fontDia.drawString(g, strinfo[l], MotherCanvas.w / 2, yDia + hPlus / 2 + l * GameCanvas.hText, 2);
				}
				pnt_loading(g, MotherCanvas.hw, yDia + 20 + strinfo.Length * GameCanvas.hText);
			}
			else
			{
				for (int m = 0; m < strinfo.Length; m++)
				{
					fontDia.drawString(g, strinfo[m], xDia + 2, yDia + 3 + m * GameCanvas.hText, 0);
				}
				pnt_loading(g, xDia + wDia - AvMain.imgLoadImage.frameWidth + 7, yDia + 8);
			}
			break;
		case 2:
			AvMain.paint_MainTab(g, xDia, yDia, wDia, hDia, -1, 0, 0, true);
			for (int i = 0; i < strinfo.Length; i++)
			{
				fontDia.drawString(g, strinfo[i], MotherCanvas.w / 2, yDia + hPlus / 2 + i * GameCanvas.hText, 2);
			}
			break;
		case 3:
			AvMain.paintRect(g, xDia, yDia, wDia, hDia, false);
			for (int j = 0; j < strinfo.Length; j++)
			{
				fontDia.drawString(g, strinfo[j], xDia + wDia / 2, yDia + 2 + j * GameCanvas.hText, 2);
			}
			break;
		}
		GameCanvas.resetTrans(g);
		// For scrolling rows, drawing is clipped to the inner area and shifted by `-list.cmx`, so
		// the buttons slide horizontally. Effects are drawn last, on top.
		if (cmdList.size() > 3 && type != 3)
		{
			g.setClip(xDia + 10, yDia, wDia - 20, hDia);
			g.translate(-list.cmx, 0);
		}
		if (cmdList != null)
		{
			for (int n = 0; n < cmdList.size(); n++)
			{
				iCommand cmd = (iCommand)cmdList.elementAt(n);
				cmd.paint(g, cmd.xCmd, cmd.yCmd);
			}
		}
		paintEff(g, 0);
	}

	public override void update()
	{
		// Pointer handling runs before keys, so a tap and a key press in the same frame are both
		// seen, the tap first.
		updatePointer();
		updatekey();
		if (cmdList.size() > 3 && type != 3)
		{
			list.moveCamera();
		}
		// After 1000 waiting updates the box closes. If the session is still connected and the
		// current screen is not login, it shows a data-failure message. Otherwise it offers
		// reconnect (when not on the login screen) and logout.
		if (type == 1)
		{
			fWait++;
			if (fWait > 1000)
			{
				closeDialog();
				if (Session_ME.gI().isConnected() && GameCanvas.currentScreen != GameCanvas.loginScr)
				{
					GameCanvas.Start_Normal_Only_CmdClose_DiaLog(Lang.getdatafail, false);
				}
				else
				{
					mVector cmds = new mVector("msgdialog update");
					if (GameCanvas.currentScreen != GameCanvas.loginScr)
					{
						cmds.addElement(GameCanvas.game.cmdReConnect);
					}
					cmds.addElement(GameCanvas.game.cmdLogOut);
					GameCanvas.Start_Normal_DiaLog(Lang.disconnect, cmds, false, false);
				}
			}
			upd_loading();
		}
		// When the countdown passes, `cmdAutoDo` runs if one was given; otherwise the dialog
		// simply closes.
		if (type == 5 && GameCanvas.timeNow - (timeStartCount + secondCount * 1000) > 0)
		{
			if (cmdAutoDo != null)
			{
				cmdAutoDo.perform();
			}
			else
			{
				closeDialog();
			}
		}
		UpdateEff();
	}

	public override void updatekey()
	{
		if (cmdList != null)
		{
			int count = cmdList.size();
			if (!GameCanvas.isTouch && count > 0)
			{
				// Rows are stepped with keys 4 and 6; the vertical menu uses keys 2 and 8.
				if (type != 3)
				{
					if (GameCanvas.keyMyHold[4])
					{
						idCommand--;
						GameCanvas.clearKeyHold(4);
					}
					else if (GameCanvas.keyMyHold[6])
					{
						idCommand++;
						GameCanvas.clearKeyHold(6);
					}
				}
				else if (GameCanvas.keyMyHold[2])
				{
					idCommand--;
					GameCanvas.clearKeyHold(2);
				}
				else if (GameCanvas.keyMyHold[8])
				{
					idCommand++;
					GameCanvas.clearKeyHold(8);
				}
				idCommand = AvMain.resetSelect(idCommand, count - 1, false);
				if (!GameCanvas.isTouch && idCommand < cmdList.size() && idCommand >= 0)
				{
					((iCommand)cmdList.elementAt(idCommand)).isSelect = true;
				}
			}
		}
		// Key 5 performs the selected button, and key 13 performs the close button.
		if (GameCanvas.keyMyHold[5])
		{
			GameCanvas.clearKeyHold(5);
			if (cmdList != null && idCommand < cmdList.size())
			{
				((iCommand)cmdList.elementAt(idCommand)).perform();
			}
		}
		if (cmdClose != null && GameCanvas.keyMyHold[13])
		{
			cmdClose.perform();
			GameCanvas.clearKeyHold(13);
		}
		base.updatekey();
	}

	public override void keypress(int keyCode)
	{
		base.keypress(keyCode);
	}

	public override void updatePointer()
	{
		// Scroll lists sync their camera offset into each button, so hit-testing matches the
		// shifted drawing.
		if (cmdList.size() > 3 && type != 3)
		{
			list.updatePos_LEFT_RIGHT();
		}
		if (cmdList != null)
		{
			for (int i = 0; i < cmdList.size(); i++)
			{
				iCommand cmd = (iCommand)cmdList.elementAt(i);
				cmd.updatePointer();
				if (cmdList.size() > 3 && type != 3)
				{
					cmd.setCmx(list.cmx);
				}
			}
		}
		// A menu is dismissed by a tap outside its box, grown by 5 on each side and raised by
		// `hPlus`.
		if (type == 3 && GameCanvas.isPointerSelect[0] && !GameCanvas.isPoint(xDia - 5, yDia - 5 - hPlus, wDia + 10, hDia + 10, 0))
		{
			GameCanvas.end_Dialog("MsgDialog updatePointer");
		}
	}

	/// <summary>
	/// Clears the global current dialog whichever instance is showing; this instance's own state is
	/// left as it is.
	/// </summary>
	public static void closeDialog()
	{
		if (GameCanvas.currentDialog != null)
		{
			GameCanvas.currentDialog = null;
		}
	}

	/// <summary>
	/// Hook for subclasses; it is reached only through close index -1 in `commandPointer`.
	/// </summary>
	public virtual void doClose()
	{
	}

	public override void commandPointer(int index, int subIndex)
	{
		base.commandPointer(index, subIndex);
		GameCanvas.clearAll();
		switch (index)
		{
		case -1:
			doClose();
			closeDialog();
			break;
		case 0:
			GameCanvas.loginScr.Show();
			closeDialog();
			break;
		// Sends the sell request with inventory type, object type, slot and quantity. The waiting
		// dialog is requested again after `closeDialog` and `end_Dialog`, so it is the last one
		// shown.
		case 1:
			GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
			if (item != null)
			{
				GlobalService.gI().sellItem(typeInven, item.typeObject, item.idSlot, subIndex);
			}
			closeDialog();
			GameCanvas.end_Dialog("MsgDialog commandPointer CMD_SELL_ITEM");
			GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
			break;
		}
	}

	/// <summary>
	/// Looks up the two half-images and resets the animation. Any exception sets `isNullLoad`,
	/// which makes `pnt_loading` draw `AvMain`'s generic loader instead.
	/// </summary>
	private void crt_loading()
	{
		try
		{
			idSmallImage = mPart.getId_img(6, 10, 3);
			idSmallImage2 = mPart.getId_img(7, 10, 3);
			isChange = true;
			addEff = false;
			ftam = 0;
			vMax = 1;
			isNullLoad = false;
			fraImgEff = new FrameImage(6);
			fEff = -1;
		}
		catch (Exception)
		{
			isNullLoad = true;
		}
	}

	/// <summary>
	/// `ftam` climbs by one per update up to 10, then falls back. On reaching 6 on the way down, `t
	/// = 6` and `t2 = -6`, so `fEff` runs 0, 1, 2 and so on, one per update. Once `ftam` drops
	/// below 0, everything resets for the next cycle.
	/// </summary>
	private void upd_loading()
	{
		if (isChange)
		{
			vMax++;
			ftam++;
			if (ftam > 10)
			{
				ftam = 10;
				vMax = 1;
				isChange = false;
			}
			fEff = -1;
		}
		else
		{
			vMax++;
			ftam--;
			if (ftam <= 6 && !addEff && !addEff)
			{
				addEff = true;
				t = ftam;
				t2 = -ftam;
			}
			if (addEff)
			{
				fEff = t + t2;
				t2 += 2;
				t--;
			}
			if (ftam < 0)
			{
				ftam = 0;
				vMax = 1;
				isChange = true;
				addEff = false;
				fEff = -1;
			}
		}
	}

	/// <summary>
	/// The second image is drawn with transform 1 and mirrors the first. Both sit `ftam` pixels to
	/// either side of `x - 15`, so they slide apart and back together. The effect shows frame `fEff
	/// / 2` while `fEff` is below `2 * (nFrame - 1)`.
	/// </summary>
	private void pnt_loading(mGraphics g, int x, int y)
	{
		if (!isNullLoad)
		{
			int px = x - 15;
			int py = y - 5;
			SmallImage.drawSmallImage(g, idSmallImage, px - ftam, py, 0, 0);
			SmallImage.drawSmallImage(g, idSmallImage2, px + ftam, py, 1, 0);
			if (fraImgEff != null && fEff != -1 && fEff < (fraImgEff.nFrame - 1) * 2)
			{
				fraImgEff.drawFrameEffectSkill(fEff / 2 % fraImgEff.nFrame, px + 7, py + 5, 0, 3, g);
			}
		}
		else
		{
			AvMain.paintLoadImg(g, fWait / 2 % AvMain.imgLoadImage.nFrame, x, y, 3);
		}
	}

	public void createEff(int type, int x, int y, int levelPaint, int dir)
	{
		Effect_End obj = new Effect_End(type, x, y, levelPaint, dir);
		vecEff.addElement(obj);
	}

	/// <summary>
	/// Draws only effects whose level matches `level`; `paint` passes 0.
	/// </summary>
	public void paintEff(mGraphics g, int level)
	{
		for (int i = 0; i < vecEff.size(); i++)
		{
			MainEffect mainEffect = (MainEffect)vecEff.elementAt(i);
			if (mainEffect.levelPaint == level)
			{
				mainEffect.paint(g);
			}
		}
	}

	public void UpdateEff()
	{
		for (int i = 0; i < vecEff.size(); i++)
		{
			MainEffect mainEffect = (MainEffect)vecEff.elementAt(i);
			mainEffect.update();
			if (mainEffect.isRemove)
			{
				// Stepping `i` back after a removal keeps the loop on the element that shifted
				// into this slot.
				vecEff.removeElement(mainEffect);
				i--;
			}
		}
	}

	/// <summary>
	/// The maximum camera is `h + hlech * hText + 5 - hInfo`; for example, 100, 3, 12 and 80 give
	/// 61. Nothing happens without `listInfo`.
	/// </summary>
	public void setListTabInfo(int h, int hInfo, int hlech)
	{
		if (listInfo != null)
		{
			int iTopMax = h + hlech * GameCanvas.hText + 5 - hInfo;
			listInfo.setMaxCamera(iTopMax);
			listInfo.resetList();
		}
	}
}
