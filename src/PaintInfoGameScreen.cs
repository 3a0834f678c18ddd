/*
 * Draws and drives the in-game heads-up layer: HP/MP and level bars, the overpower gauge, movement
 * and skill buttons, the chat box and its lists, the top-right money or target HP panel, dungeon
 * score and timer bars, and the scrolling alert and notice texts. Each frame, update advances the
 * counters, slides and queues; updatePointer sends touches to the touch layout (updatePointerMove)
 * or the PC layout (updatePointerPC); paint then draws everything in a fixed order. setPosPointer
 * computes the layout once, filling mPosKillCur and creating the buttons that the input and paint
 * paths both index, so it has to run before either of them. Much of the state is static and is
 * reached from elsewhere through GameScreen.infoGame.
 */
using System;
using UnityEngine;
public class PaintInfoGameScreen : AvMain
{
	/// <summary>
	/// Deadline until which expStr is drawn in place of the skill-point icons; setExpStr sets it
	/// 2000 ms ahead.
	/// </summary>
	private long timeExp;

	/// <summary>
	/// Horizontal slide offset of expStr; starts at 10 and drops by one per paint, so the text
	/// slides 10 px left over ten frames.
	/// </summary>
	private sbyte dxExp;

	public static FrameImage fraCloseMenu;

	/// <summary>
	/// Selects the chat list: 1 uses listKhungChat_world, 2 uses listKhungChat with the clan
	/// vector, 4 uses listKhungChat_infochientruong with phuban_Info.vecInfo; 0 draws no chat box.
	/// </summary>
	public sbyte typeChat;

	public TField tfChat;

	public static LuckyJar luckyJar;

	public static iCommand cmd_noui;

	public static iCommand cmd_testSkill;

	public static iCommand cmd_printscreen;

	public static iCommand cmd_showID;

	/// <summary>
	/// Index of the slot outlined in white on non-touch devices; in captcha mode keyFire on a
	/// non-touch device acts on this slot.
	/// </summary>
	public static int idkeyFire;

	/// <summary>
	/// Positions handed to the movement, jump, up, down, change-tab and focus buttons;
	/// setPosPointer and setIsGamePad derive them from mPosKillCur and wArrowMove.
	/// </summary>
	public static int xC;

	public static int yC;

	public static int xU;

	public static int yU;

	public static int xJ;

	public static int yJ;

	public static int xD;

	public static int yD;

	public static int xL;

	public static int yL;

	public static int xR;

	public static int yR;

	public static int xF;

	public static int yF;

	public static int xChangeChat;

	public static int yChangeChat;

	/// <summary>
	/// Button size that every hit box and layout step builds on. updatePointerMove writes 10 into
	/// it on touch-no-or-PC devices, which also changes any layout computed after that.
	/// </summary>
	public static int wArrowMove;

	public static int hArrowMove;

	public static int xAuto;

	public static int yAuto;

	public static iCommand cmd_Respawn_Gem;

	public static iCommand cmd_Respawn_Time;

	public static iCommand cmd_Respawn_VeLang;

	public static iCommand cmd_QuickMenu;

	public static iCommand cmd_GiaoTiep_ok;

	public static iCommand cmd_GiaoTiep_change;

	public static iCommand cmd_Overpower;

	public static Button btn_Left;

	public static Button btn_Right;

	public static Button btn_Up;

	public static Button btn_Jump;

	public static Button btn_Down;

	public static Button btn_changeTabSkill;

	public static Button btn_Focus;

	public static Button btn_Chat_change;

	public static Button[] btn_Skill;

	public static Button[] btn_Captcha;

	/// <summary>
	/// When true, paint returns before drawing anything; the admin menu entry with subIndex 0
	/// toggles it.
	/// </summary>
	public static bool isNoUI;

	private static GamePad gamePad;

	private int xCmdGiaoTiep;

	private int yCmdGiaoTiep;

	private int wCmd;

	private int w2cmd;

	public static FrameImage[] imgBtn_icon;

	public static FrameImage[] imgBtn_focus_icon;

	public static bool isPaintDownBtn;

	public static bool isPaintUpBtn;

	public static bool isPaintChangeBtn;

	public static bool isChangeTabSkill;

	public static bool isGamePad;

	public static bool isPaint_PointerMove;

	public static bool isPaint_PointerSkill;

	public static bool isPaint_PointerQuickMenu;

	public static bool isPaint_CharInfo;

	public static bool isPaint_PointerFocus;

	/// <summary>
	/// Seven [x, y] screen positions, one per hotkey slot, filled by setPosSkill; btn_Skill, the
	/// hit tests and several other buttons all read them.
	/// </summary>
	public static int[][] mPosKillCur;

	/// <summary>
	/// Skill tab mode chosen in updateTabSkill: 0 shows the first slots plus up or jump, 1 shows
	/// the slots from index 3 on, 2 shows only the up and down buttons.
	/// </summary>
	public static sbyte typeTabSkill;

	public static bool isPaintNoti;

	/// <summary>
	/// Pointer index that last pressed a movement button; a later release or move-off by that same
	/// pointer clears the selection.
	/// </summary>
	private int iMove;

	/// <summary>
	/// Pointer index that last pressed a skill, focus or captcha button; skills fire on release
	/// only when the releasing pointer matches it.
	/// </summary>
	private int iSkill;

	private int wThem;

	/// <summary>
	/// Upper bound on how many skill slots are hit-tested and painted; it starts at 0, and while it
	/// is 0 no skill slot responds.
	/// </summary>
	public static int maxSkillPaint;

	public static int maxCaptchaPaint;

	public static int vxg;

	public static int vxc;

	public static int wBarBoss;

	public static int xBarBoss;

	public static long timeHPMon;

	public int xHPmon;

	/// <summary>
	/// Current right edge of the monster HP panel; update_HPMon moves it halfway toward xSHpmon
	/// each frame, which gives the slide-in.
	/// </summary>
	public int dxHpmon;

	public int xSHpmon;

	private int xBarMon;

	public int xMonney;

	public int yMonney;

	public static int wRequest_popup;

	public static int hRequest_popup;

	public static int xRequest_popup;

	public static int yRequest_popup;

	/// <summary>
	/// Whether the bottom alert strip is active; updateThongBao and paintThongBao skip all alert
	/// work while it is false.
	/// </summary>
	private bool isPaint_svAlert;

	private bool isUpdate_svAlert;

	private int x_svAlert;

	private int xt_svAlert;

	private int wt_svAlert;

	private int xto_svAlert;

	private int yto_svAlert;

	/// <summary>
	/// Type of the alert being shown: -1 plain, 1 with a speaker icon, 2 with a tab icon, 3 opens
	/// the clan tab when tapped.
	/// </summary>
	private int type_svAlert;

	private long time_showText;

	private MainImage img_loa;

	public string[] strQuest;

	private int xQuest;

	private int yQuest;

	private int align;

	/// <summary>
	/// Static, so removeAll_svNotify and paint_TopRight see the same quest-text flag on every
	/// instance.
	/// </summary>
	private static bool isPaint_InfoQuest;

	private long time_showQuest;

	private int xNotify;

	private int yNotify;

	private int dyNotify;

	private int vyNotify;

	private bool isPaint_Notify;

	private long time_showNotify;

	/// <summary>
	/// Earliest time at which another death-info request may go out; updateShowHoiSinh keeps
	/// requests at least 500 ms apart.
	/// </summary>
	public static long timerequest;

	public static bool isPaint_hoisinh;

	public ListNew listKhungChat;

	private ScrollNew scrollKhungChat;

	public ListNew listKhungChat_world;

	private ScrollNew scrollKhungChat_world;

	public ListNew listKhungChat_infochientruong;

	private ScrollNew scrollKhungChat_infochientruong;

	public ListNew listInfochientruong;

	private ScrollNew scrollInfochientruong;

	public bool isChatMessMore;

	/// <summary>
	/// Vertical offset of the chat box background; it starts at hKhungChat and is halved toward 0
	/// while a chat list is open, and the content is drawn only once it reaches 0.
	/// </summary>
	public int dyKhungChat;

	public int xKhungChat;

	public int yKhungChat;

	public int wKhungChat;

	public int hKhungChat;

	public static InfoPhuBan phuban_Info;

	private int hChienTruong_Info;

	private int hMaxChienTruong_Info;

	public static long timeRequestInfoPhuBang;

	public static string strDie;

	private long timehack;

	private long ihack;

	public bool ishack;

	public static bool isAuto;

	private iCommand cmdAuto;

	public static MainObject monPaintHp;

	public static int dyMoney;

	public mVector vecChatWorld = new mVector("PaintInfoGameScreen vecChatWorld");

	private string expStr = string.Empty;

	/// <summary>
	/// Pointer index that last pressed the jump button, or -1 before any press.
	/// </summary>
	public sbyte transJump = -1;

	public sbyte transAtk = -1;

	/// <summary>
	/// Number of skill buttons in the PC/touch row; updateTabSkill recomputes it every frame.
	/// </summary>
	private int nPaintSkill = 3;

	private mVector vec_svAlert = new mVector("vec_svAlert");

	private mVector vec_svAlert_chatworld = new mVector("vec_svAlert_chatworld");

	/// <summary>
	/// The alert strip begins 5 px below the screen and updateServerAlert slides it up to
	/// yto_svAlert.
	/// </summary>
	private int y_svAlert = MotherCanvas.h + 5;

	private mFont f_svAlert = mFont.pixel_white;

	private string strSvAlert = string.Empty;

	private string infoSvAlert = string.Empty;

	public string strNotify = string.Empty;

	private mFont fontNotify = mFont.tahoma_7b_red;

	private mVector vec_Notify = new mVector("vec_Notify");

	/// <summary>
	/// Slot labels used on non-touch devices instead of "1".."n"; slots past the seventh fall back
	/// to numbers.
	/// </summary>
	public static string[] arrNumPad_Java = new string[7]
	{
		"5",
		"1",
		"3",
		"9",
		"7",
		"*",
		"#"
	};

	private mVector vecQuickMini = new mVector();

	/// <summary>
	/// Sets the static defaults; mPosKillCur gets 7 rows of two ints, and that row count sets the
	/// hotkey count in setPosSkill.
	/// </summary>
	static PaintInfoGameScreen()
	{
		idkeyFire = 0;
		isNoUI = false;
		gamePad = new GamePad();
		imgBtn_icon = new FrameImage[4];
		imgBtn_focus_icon = new FrameImage[4];
		isPaintDownBtn = true;
		isPaintUpBtn = true;
		isPaintChangeBtn = true;
		isChangeTabSkill = false;
		isGamePad = false;
		isPaint_PointerMove = true;
		isPaint_PointerSkill = true;
		isPaint_PointerQuickMenu = true;
		isPaint_CharInfo = true;
		isPaint_PointerFocus = false;
		mPosKillCur = mSystem.new_M_Int(7, 2);
		typeTabSkill = 0;
		isPaintNoti = false;
		maxSkillPaint = 0;
		maxCaptchaPaint = 0;
		monPaintHp = null;
		dyMoney = 0;
		strDie = string.Empty;
		isAuto = false;
	}

	/// <summary>
	/// The four lists start empty and unpositioned; setChatTextField later replaces them with lists
	/// placed over the chat box but keeps these scroll objects.
	/// </summary>
	public PaintInfoGameScreen()
	{
		listKhungChat = new ListNew();
		scrollKhungChat = new ScrollNew();
		listKhungChat_world = new ListNew();
		scrollKhungChat_world = new ScrollNew();
		listKhungChat_infochientruong = new ListNew();
		scrollKhungChat_infochientruong = new ScrollNew();
		listInfochientruong = new ListNew();
		scrollInfochientruong = new ScrollNew();
	}

	/// <summary>
	/// Runs once per frame: alerts and dungeon timers first, then HUD visibility flags, death-info
	/// requests, popups, animated counters, chat scrolling and the lucky jar.
	/// </summary>
	public override void update()
	{
		base.update();
		updateThongBao();
		update_listInfochientruong();
		if (CreateChar.isCreate)
		{
			// The quick-menu icons are hidden during character creation. The move pad is hidden
			// once the player is dead, and nothing here turns it back on.
			isPaint_PointerQuickMenu = false;
		}
		else
		{
			isPaint_PointerQuickMenu = true;
			if (GameScreen.player != null && GameScreen.player.isDie)
			{
				isPaint_PointerMove = false;
			}
		}
		updateShowHoiSinh();
		// Request popups and PopupGiaoTiep only advance while the player is not jar-splitting, the
		// same condition their paint path checks.
		if (GameScreen.player != null && !GameScreen.player.isJarSplitting)
		{
			GameCanvas.requestPopup.updateVec(GameCanvas.requestPopup.vecRequest_mics);
			PopupGiaoTiep.updateVec();
		}
		update_MyMonney();
		update_HPMon();
		updateListKhungChat();
		setisPaintNoti();
		if (GameCanvas.currentScreen != GameCanvas.createCharScr && GameCanvas.currentScreen != GameCanvas.cutSceneScr && GameScreen.player != null)
		{
			// The focus button shows only with a focused object that setFightPk rejects and with
			// no captcha or jar split running. Outside the game and create screens the flag keeps
			// its last value.
			if (!GameScreen.player.isCaptcha && !GameScreen.player.isJarSplitting && GameScreen.objFocus != null && !GameScreen.player.setFightPk(GameScreen.objFocus))
			{
				isPaint_PointerFocus = true;
			}
			else
			{
				isPaint_PointerFocus = false;
			}
		}
		if (luckyJar != null)
		{
			luckyJar.update();
		}
		if (GameScreen.player != null && GameScreen.player.mapLoad != null && GameScreen.player.mapLoad.mapPhuBang())
		{
			// In dungeon type 1, the rectangle with x strictly between 600 and 980 and y strictly
			// between 110 and 330 marks the player as unable to fight. For example (700, 200) is
			// inside, and (600, 200) is outside because the bounds are strict.
			if (phuban_Info.type_PB == 1)
			{
				if (GameScreen.player.x > 600 && GameScreen.player.x < 980 && GameScreen.player.y > 110 && GameScreen.player.y < 330)
				{
					GameScreen.player.inCantFightZone = true;
				}
				else
				{
					GameScreen.player.inCantFightZone = false;
				}
			}
		}
	}

	public void updateThongBao()
	{
		if (isPaint_svAlert)
		{
			updateServerAlert();
		}
		if (isPaint_Notify)
		{
			updateNotify();
		}
	}

	/// <summary>
	/// While the chat field has focus, all keys go to it. Otherwise Q cycles the chat type and is
	/// cleared at once, so one press changes it only once.
	/// </summary>
	public override void updatekey()
	{
		if (GameCanvas.currentScreen == GameCanvas.game && tfChat != null)
		{
			if (tfChat.isFocused())
			{
				tfChat.updatekey();
			}
			else if (GameCanvas.keyQ())
			{
				doChangeChat();
				GameCanvas.clearKeyQ();
			}
		}
		base.updatekey();
	}

	/// <summary>
	/// Handles taps on HUD controls. It stops entirely during teleport, and only updates the tab
	/// mode on non-touch devices. The touch layout and the PC layout have separate handlers, and
	/// the chat list scrolling is handled only when a chat field exists.
	/// </summary>
	public override void updatePointer()
	{
		base.updatePointer();
		if (GameScreen.player.inTeleport)
		{
			return;
		}
		updateTabSkill();
		if (!GameCanvas.isTouch)
		{
			return;
		}
		if (GameCanvas.currentScreen == GameCanvas.game || GameCanvas.currentScreen == GameCanvas.createCharScr)
		{
			if (tfChat != null)
			{
				tfChat.update();
				tfChat.updatePointer();
				if (!tfChat.isFocused())
				{
					if (!GameCanvas.isPc())
					{
						if (isPaint_PointerMove)
						{
							updatePointerMove();
						}
					}
					else
					{
						updatePointerPC();
					}
				}
				updatePoiterListKhungChat();
			}
			else if (!GameCanvas.isPc())
			{
				if (isPaint_PointerMove)
				{
					updatePointerMove();
				}
			}
			else
			{
				updatePointerPC();
			}
		}
		if (isPaint_PointerQuickMenu)
		{
			cmd_QuickMenu.updatePointer();
			updPointerQuickMini();
		}
		// The overpower command only takes taps while the stored points have reached the maximum.
		if (GameScreen.player.overpowerPoint >= GameScreen.player.overpowerMax)
		{
			cmd_Overpower.updatePointer();
		}
		try
		{
			if (isPaint_svAlert)
			{
				// Hit area for the alert strip is the bottom 12 px. On PC it starts right of the
				// chat field and reaches the screen width. On touch it spans from 40 px past
				// btn_Right to 10 px before btn_Focus, for example 100..190 with btn_Right.x 60
				// and btn_Focus.x 200; a negative width is clamped to 1.
				int num = 0;
				int num2 = MotherCanvas.w;
				if (GameCanvas.isPc())
				{
					num = tfChat.width + 30;
				}
				else
				{
					num = btn_Right.x + 40;
					num2 = btn_Focus.x - 10 - num;
					if (num2 < 0)
					{
						num2 = 1;
					}
				}
				if (!GameCanvas.isPoint(num, MotherCanvas.h - 12, num2, 12, 0))
				{
					return;
				}
				// Each alert type opens a different tab when tapped: 1 opens chat tab 1, 2 opens
				// chat tab 0, 3 opens clan tab 2, -1 opens chat tab 2.
				if (type_svAlert == 1)
				{
					GameCanvas.tabChatScr.idSelect = 1;
					GameCanvas.tabChatScr.Show(GameCanvas.game);
					return;
				}
				if (type_svAlert == 2)
				{
					GameCanvas.tabChatScr.idSelect = 0;
					GameCanvas.tabChatScr.Show(GameCanvas.game);
					return;
				}
				if (type_svAlert == 3)
				{
					GameCanvas.tabClanScr.idSelect = 2;
					GameCanvas.tabClanScr.Show(GameCanvas.game);
					return;
				}
				if (type_svAlert == -1)
				{
					GameCanvas.tabChatScr.idSelect = 2;
					GameCanvas.tabChatScr.Show(GameCanvas.game);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Builds the four admin toggles, all with command index 50 and subIndex 0..3. commandPointer
	/// case 50 flips the matching flag. They are bound to GameScreen.infoGame, not to the calling
	/// instance.
	/// </summary>
	public static void startMenuChest()
	{
		mVector vecCmd = new mVector();
		cmd_noui = new iCommand("Show UI", 50, 0, (AvMain)GameScreen.infoGame);
		vecCmd.addElement(cmd_noui);
		cmd_testSkill = new iCommand("Test Skill", 50, 1, (AvMain)GameScreen.infoGame);
		vecCmd.addElement(cmd_testSkill);
		cmd_printscreen = new iCommand("Sysout", 50, 2, (AvMain)GameScreen.infoGame);
		vecCmd.addElement(cmd_printscreen);
		cmd_showID = new iCommand("Show ID", 50, 3, (AvMain)GameScreen.infoGame);
		vecCmd.addElement(cmd_showID);
		GameCanvas.menu.startAt(vecCmd, 2, "Admin Cheat", true);
	}

	/// <summary>
	/// Opens the admin menu and returns true only when CompareTo returns 0 for the fixed command
	/// text. Any other input returns false with no side effect.
	/// </summary>
	public static bool cheatUI(string cheat)
	{
		if (cheat.CompareTo("/taolasttt") == 0)
		{
			startMenuChest();
			return true;
		}
		return false;
	}

	public override void paint(mGraphics g)
	{
		if (isNoUI)
		{
			return;
		}
		GameCanvas.resetTrans(g);
		if (GameScreen.player != null && GameScreen.player.inTeleport)
		{
			return;
		}
		// Left offset for the HUD: when the quick menu is open the HUD shifts right by the menu
		// width plus its slide offset, otherwise it uses the device inset from getIPdx.
		int num = GameCanvas.quickmenu.isShowMenu ? (GameCanvas.quickmenu.wUni + GameCanvas.quickmenu.xEff) : GameCanvas.getIPdx();
		if (isPaint_CharInfo)
		{
			paintInfoChar(g, num, GameCanvas.getIPdx());
			ServerBuff.paint(g, AvMain.imgHpBar_0.getWidth() + 3 + num, GameCanvas.getIPdx());
		}
		// The score bar width is half the screen, or 100 px on small screens. paintPhuBanBar
		// widens it again if it cannot hold the centre piece plus four tiles.
		int num2 = MotherCanvas.hw;
		if (GameCanvas.isSmallScreen)
		{
			num2 = 100;
		}
		paintPhuBanBar(g, num + MotherCanvas.w / 2, GameCanvas.getIPdx(), num2);
		int w = 100;
		paintPhuBanTime(g, num + MotherCanvas.hw - w / 2, GameCanvas.getIPdx(), w);
		// Skill and move controls are drawn only while isPaint reports no dialog, menu or tab
		// screen on top. The captcha buttons below are drawn without that check.
		if (isPaint() && isPaint_PointerMove)
		{
			paintPointerSkill(g);
			paintPointerMove(g);
			if (isPaint_PointerFocus)
			{
				btn_Focus.paintBtn(g);
				// On non-touch devices the focus button is labelled "0", 8 px above the button.
				int num3 = GameCanvas.isTouchNoOrPC() ? 22 : (-8);
				if (!GameCanvas.isTouch)
				{
					mFont.pixel_yellow.drawString(g, "0", btn_Focus.x + btn_Focus.w / 2, btn_Focus.y + num3, 2);
				}
			}
		}
		paintPointerCaptcha(g);
		if (isPaint() && isPaint_PointerQuickMenu)
		{
			cmd_QuickMenu.paintImage(g, cmd_QuickMenu.xCmd, cmd_QuickMenu.yCmd, 1);
			paintQuickMini(g);
			if (isPaintNoti)
			{
				if (GameCanvas.isTouch)
				{
					// The badge frame advances once every 6 game ticks and wraps at the frame
					// count. On touch it sits beside the quick-menu arrow, otherwise at a fixed
					// spot near the bottom-left.
					AvMain.fraNoti.drawFrame(GameCanvas.gameTick / 6 % AvMain.fraNoti.nFrame, cmd_QuickMenu.xCmd + QuickMenu.fraTamGiac.frameWidth - 2, cmd_QuickMenu.yCmd + QuickMenu.fraTamGiac.frameHeight / 2, 0, mGraphics.TOP | mGraphics.HCENTER, g);
				}
				else
				{
					AvMain.fraNoti.drawFrame(GameCanvas.gameTick / 6 % AvMain.fraNoti.nFrame, 50, MotherCanvas.h - 15, 0, mGraphics.TOP | mGraphics.HCENTER, g);
				}
			}
		}
		// The top-right panel is skipped while a dungeon score bar (type 1 or 2) is drawn. The
		// alert and notice texts are drawn last, so they sit on top.
		if (!ispaintPhubangBar())
		{
			paint_TopRight(g);
		}
		paintThongBao(g);
	}

	/// <summary>
	/// Recomputed every frame as an OR of the clan, sell and inbox tab flags and the gift-login
	/// "not yet received today" state. Missing tabs count as no notice.
	/// </summary>
	public void setisPaintNoti()
	{
		bool flag = false;
		if (GameCanvas.tabClan_Chat != null && GameCanvas.tabClan_History != null && (GameCanvas.tabClan_Chat.ispaint_Noti || GameCanvas.tabClan_History.ispaint_Noti))
		{
			flag = true;
		}
		if (GameCanvas.tabInvenSell != null && GameCanvas.tabInvenSell.ispaint_Noti)
		{
			flag = true;
		}
		if (GameCanvas.tab_Mem_ChatInbox != null && GameCanvas.tab_Mem_ChatInbox.ispaint_Noti)
		{
			flag = true;
		}
		if (GameCanvas.giftloginScr != null && !GameCanvas.giftloginScr.isNhanHomnay)
		{
			flag = true;
		}
		isPaintNoti = flag;
	}

	public void paintThongBao(mGraphics g)
	{
		if (isPaint_InfoQuest)
		{
			paintInfoQuest(g);
		}
		if (isPaint_svAlert)
		{
			paintServerAlert(g);
		}
		if (isPaint_Notify)
		{
			paintNotify(g);
		}
	}

	public void setExpStr(string str)
	{
		expStr = str;
		timeExp = GameCanvas.timeNow + 2000;
		dxExp = 10;
	}

	/// <summary>
	/// For 2 s after setExpStr the text slides in; after that the blinking skill-point icons appear
	/// instead. With gameTick % 17 at 0..10 (11 of 17 ticks) the active icon uses frame 1,
	/// otherwise frame 0; the passive icon uses frames 2/3, 11 px to the right.
	/// </summary>
	public void paintExp(mGraphics g, int x, int y, mFont fontLv)
	{
		if (GameCanvas.timeNow - timeExp <= 0)
		{
			if (dxExp > 0)
			{
				dxExp--;
			}
			else
			{
				dxExp = 0;
			}
			fontLv.drawString(g, expStr, x + dxExp, y, 0);
		}
		else
		{
			int y2 = y - 1;
			if (Player.skillPoint_active > 0)
			{
				int fram = (GameCanvas.gameTick % 17 <= 10) ? 1 : 0;
				AvMain.fraPlusSkillPoint.drawFrame(fram, x, y2, 0, g);
			}
			if (Player.skillPoint_passive > 0)
			{
				int fram2 = (GameCanvas.gameTick % 17 <= 10) ? 2 : 3;
				AvMain.fraPlusSkillPoint.drawFrame(fram2, x + 11, y2, 0, g);
			}
		}
	}

	/// <summary>
	/// Draws the left character block: the overpower gauge, the level progress bar, the HP/MP bars,
	/// the level and percent text, aura icons, and, while the quick menu is open, the zone label.
	/// </summary>
	public void paintInfoChar(mGraphics g, int x, int y)
	{
		paint_overpower_Bar(g, x, y);
		int num = 48;
		int num2 = 9;
		g.setColor(color_green_dark);
		g.fillRect(x + 10, y + 21, num, num2);
		// The progress fill is precent_lv * 48 / 100, clamped to 1..48: 50 gives 24 px and 150
		// gives 48. A negative percent draws no fill.
		if (GameScreen.player.precent_lv > 0)
		{
			int num3 = 0;
			num3 = GameScreen.player.precent_lv * num / 100;
			if (num3 <= 0)
			{
				num3 = 1;
			}
			else if (num3 > num)
			{
				num3 = num;
			}
			g.setColor(color_green_light);
			g.fillRect(x + 10, y + 21, num3, num2);
		}
		paint_Hp_Mp_Bar(g, x, y);
		mFont.small_white.drawString(g, string.Empty + GameScreen.player.hp, x + 15, y + 2, 2);
		mFont.small_white.drawString(g, string.Empty + GameScreen.player.mp, x + 15, y + 10, 2);
		string strMili = GameScreen.player.getStringMili(GameScreen.player.mili_lv);
		mFont font_xp = mFont.small_white;
		mFont font_precent = mFont.small_white;
		mFont font_precent_mili = mFont.small_white;
		string text = "Lv." + GameScreen.player.Lv;
		string text2 = "+" + GameScreen.player.precent_lv;
		string text3 = strMili + "%";
		// Colour rules: a negative percent shows in red with its own sign; zero with a negative
		// mili_lv shows red "-0"; a positive percent with a negative mili_lv turns only the
		// percent red.
		if (GameScreen.player.precent_lv < 0)
		{
			font_precent_mili = mFont.small_red;
			font_precent = mFont.small_red;
			text2 = string.Empty + GameScreen.player.precent_lv;
		}
		else if (GameScreen.player.precent_lv == 0)
		{
			if (GameScreen.player.mili_lv < 0)
			{
				font_precent_mili = mFont.small_red;
				font_precent = mFont.small_red;
				text2 = "-" + GameScreen.player.precent_lv;
			}
		}
		else if (GameScreen.player.mili_lv < 0)
		{
			font_precent = mFont.small_red;
		}
		font_precent_mili.drawString_2_color(g, text, font_xp, text3, font_precent, text2, x + 34, y + 22, 2);
		paintExp(g, x + 65, y + 22, mFont.small_white);
		for (int i = 0; i < GameScreen.player.vecEffAura.size(); i++)
		{
			Point point = (Point)GameScreen.player.vecEffAura.elementAt(i);
			// Aura icons sit in a row under the level bar, spaced one frame width plus 1 px, each
			// with an animated arrow over it.
			int x2 = x + 10 + i * (AvMain.fraAura.frameWidth + 1);
			int y2 = y + 20 + AvMain.fraAura.frameHeight;
			AvMain.fraAura.drawFrame(point.frame, x2, y2, 0, g);
			AvMain.fraSmallArrow.drawFrame(GameCanvas.gameTick / 4 % AvMain.fraSmallArrow.nFrame, x2, y2, 0, g);
		}
		if (!GameCanvas.quickmenu.isShowMenu)
		{
			return;
		}
		// The zone label is "area id - name". It falls back to "area id" when the name is null or
		// empty, and to nothing when idZone is negative.
		string text4 = Lang.area + " " + GameCanvas.loadmap.idZone + " - " + GameCanvas.loadmap.nameMap;
		if (GameCanvas.loadmap.nameMap == null || GameCanvas.loadmap.nameMap.Equals(string.Empty))
		{
			if (GameCanvas.loadmap.idZone >= 0)
			{
				text4 = Lang.area + " " + GameCanvas.loadmap.idZone;
			}
			else
			{
				text4 = string.Empty;
			}
		}
		if (GameCanvas.game.left == null)
		{
			int num4 = 4;
			int num5 = mFont.tahoma_7b_yellow.getWidth(text4) + num4 + 10;
			int num6 = mFont.tahoma_7b_yellow.getHeight() + num4;
			int num7 = x + 5;
			// The label box sits 4 px above the bottom, raised by the alert strip height plus 2
			// while an alert is showing, so the two do not overlap.
			int num8 = MotherCanvas.h - num6 - ((!isPaint_svAlert) ? 0 : (f_svAlert.getHeight() + 2)) - 4;
			AvMain.paint_MainTab(g, num7, num8, num5, num6, -1, 0, 0, true);
			mFont.tahoma_7b_white.drawString(g, text4, num7 + num5 / 2, num8 + 3, 2);
		}
	}

	/// <summary>
	/// Draws a 27x17 vertical gauge whose fill grows upward from the bottom. During overpower it
	/// shows the remaining time. Otherwise it shows charge, blinking red and yellow once full.
	/// </summary>
	public void paint_overpower_Bar(mGraphics g, int x, int y)
	{
		int num = 27;
		int num2 = 17;
		int num3 = 0;
		g.setColor(color_orange_dark_bg);
		g.fillRect(x + 1, y + 1, num, num2);
		if (GameScreen.player != null)
		{
			if (GameScreen.player.isOverPower)
			{
				g.setColor(color_red);
				// Remaining seconds scaled by second_overpower / 10. For example, with
				// second_overpower 300 the divisor is 30, so 15 s left gives 15 * 17 / 30 = 8 px.
				int num4 = CRes.abs((int)((GameScreen.player.time_overpower - GameCanvas.timeNow) / 1000));
				num3 = num4 * num2 / (GameScreen.player.second_overpower / 10);
				if (num3 <= 0)
				{
					num3 = 0;
				}
				else if (num3 > num2)
				{
					num3 = num2;
				}
			}
			else
			{
				if (GameScreen.player.overpowerPaint >= GameScreen.player.overpowerMax)
				{
					// A full charge blinks: red for ticks 0..6 of every 15, lemon yellow for the
					// rest.
					if (GameCanvas.gameTick % 15 < 7)
					{
						g.setColor(color_red);
					}
					else
					{
						g.setColor(color_yellow_lemon);
					}
				}
				else
				{
					g.setColor(color_yellow_lemon);
				}
				// overpowerMax is 1 (MainObject) until the server's -124 sets it, so the division holds.
				num3 = GameScreen.player.overpowerPaint * num2 / GameScreen.player.overpowerMax;
				if (num3 <= 0)
				{
					num3 = 0;
				}
				else if (num3 > num2)
				{
					num3 = num2;
				}
			}
		}
		// The fill starts num3 px above the bottom edge, so a larger value raises the top of the
		// fill.
		g.fillRect(x + 1, y + 1 + num2 - num3, num, num3);
	}

	/// <summary>
	/// imgHpBar_1 and imgHpBar_2 each hold two rows: HP on top and MP below, with a 3 px gap. For
	/// each stat the lagging value (hpPaint/mpPaint) is drawn from imgHpBar_2 first, then the
	/// current value from imgHpBar_1 over it.
	/// </summary>
	public void paint_Hp_Mp_Bar(mGraphics g, int x, int y)
	{
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		int num4 = 29;
		int num5 = 3;
		int num6 = 3;
		int num7 = mImage.getImageWidth(AvMain.imgHpBar_1.image);
		int num8 = mImage.getImageHeight(AvMain.imgHpBar_1.image) / 2;
		g.drawImage(AvMain.imgHpBar_0, x, y, 0);
		if (GameScreen.player.hpPaint > 0)
		{
			if (GameScreen.player.maxHp > 0)
			{
				// With a 60 px bar and maxHp 1000, hpPaint 800 gives 48 px and hp 500 gives 30 px,
				// so the 18 px between them shows the recent loss. Both widths are clamped to
				// 1..bar width.
				num2 = GameScreen.player.hpPaint * num7 / GameScreen.player.maxHp;
			}
			if (num2 <= 0)
			{
				num2 = 1;
			}
			else if (num2 > num7)
			{
				num2 = num7;
			}
			g.drawRegion(AvMain.imgHpBar_2, 0, 0, num2, num8, 0, x + num4, y + num5, 0);
			num = GameScreen.player.hp * num7 / GameScreen.player.maxHp;
			if (num <= 0)
			{
				num = 1;
			}
			else if (num > num7)
			{
				num = num7;
			}
			g.drawRegion(AvMain.imgHpBar_1, 0, 0, num, num8, 0, x + num4, y + num5, 0);
		}
		// MP is drawn only while mpPaint is positive, using the lower half of the images.
		if (GameScreen.player.mpPaint <= 0)
		{
			return;
		}
		num3 = GameScreen.player.mpPaint * num7 / GameScreen.player.maxMp;
		if (num3 <= 0)
		{
			num3 = 1;
		}
		else if (num3 > num7)
		{
			num3 = num7;
		}
		g.drawRegion(AvMain.imgHpBar_2, 0, num8, num3, num8, 0, x + num4, y + num5 + num6 + num8, 0);
		num3 = GameScreen.player.mp * num7 / GameScreen.player.maxMp;
		if (num3 <= 0)
		{
			num3 = 1;
		}
		else if (num3 > num7)
		{
			num3 = num7;
		}
		g.drawRegion(AvMain.imgHpBar_1, 0, num8, num3, num8, 0, x + num4, y + num5 + num6 + num8, 0);
	}

	/// <summary>
	/// Builds the whole control layout. Order matters: the arrow size comes first, then the icons,
	/// then setPosSkill fills mPosKillCur, and only then are the button positions derived from it.
	/// set_TabChat runs last because it reads btn_Focus and btn_Right.
	/// </summary>
	public void setPosPointer()
	{
		tfChat = new TField();
		xRequest_popup = MotherCanvas.hw - wRequest_popup / 2;
		yRequest_popup = MotherCanvas.hh - hRequest_popup / 2 - iCommand.hButtonCmd;
		int num = 21;
		// Wide screens that are neither J2ME nor touch-no-or-PC get 29x27 arrows; everything else
		// gets 21x21.
		if (MotherCanvas.w > GameCanvas.wMin && !GameCanvas.isJ2ME() && !GameCanvas.isTouchNoOrPC())
		{
			wArrowMove = 29;
			hArrowMove = 27;
		}
		else
		{
			wArrowMove = 21;
			hArrowMove = 21;
		}
		// Icon index 0 is never loaded; buttons here use indices 1 and 2, and SetQuickMini uses 3.
		for (int i = 1; i < imgBtn_icon.Length; i++)
		{
			imgBtn_icon[i] = new FrameImage(mImage.createImage("/interface/btn_icon/btn_" + i + ".png"), num, num);
			imgBtn_focus_icon[i] = new FrameImage(mImage.createImage("/interface/btn_icon/btn_focus_" + i + ".png"), num, num);
		}
		setPosSkill();
		xF = mPosKillCur[0][0] - 2 * wArrowMove;
		yF = mPosKillCur[0][1];
		if (!GameCanvas.isTouchNoOrPC())
		{
			xF = mPosKillCur[0][0] - 2 * wArrowMove;
			yF = mPosKillCur[0][1];
			// The movement row shares the lower skill row's y. With wArrowMove 29, left is at x
			// 29, change-tab at 58 and right at 87; the change-tab button sits one row higher, at
			// slot 1's y.
			xL = wArrowMove;
			yL = mPosKillCur[0][1];
			xR = xL + 2 * wArrowMove;
			yR = yL;
			xC = xL + wArrowMove;
			yC = mPosKillCur[1][1];
			// Up and jump share slot 5's spot and down takes slot 0's spot, so they replace skill
			// buttons depending on the tab mode.
			xJ = mPosKillCur[5][0];
			yJ = mPosKillCur[5][1];
			xU = xJ;
			yU = yJ;
			xD = mPosKillCur[0][0];
			yD = mPosKillCur[0][1];
		}
		btn_Left = new Button(xL, yL, 0, imgBtn_icon[1], imgBtn_focus_icon[1], true);
		btn_Right = new Button(xR, yR, 1, imgBtn_icon[1], imgBtn_focus_icon[1], true);
		btn_changeTabSkill = new Button(xC, yC, 2, imgBtn_icon[1], imgBtn_focus_icon[1], true);
		btn_Up = new Button(xU, yU, 3, imgBtn_icon[1], imgBtn_focus_icon[1], true);
		btn_Jump = new Button(xJ, yJ, 4, imgBtn_icon[1], imgBtn_focus_icon[1], true);
		btn_Down = new Button(xD, yD, 0, imgBtn_icon[2], imgBtn_focus_icon[2], true);
		set_btnFocus();
		set_btnAuto();
		setcmd();
		setIsGamePad(isGamePad);
		set_TabChat();
	}

	/// <summary>
	/// On touch-no-or-PC the chat field sits at x 2 on the same row as the skill strip, a quarter
	/// of the screen wide. Otherwise it fills the gap between btn_Right and btn_Focus, leaving 20
	/// px on each side.
	/// </summary>
	public void set_TabChat()
	{
		if (GameCanvas.isTouchNoOrPC())
		{
			int num = MotherCanvas.h - hArrowMove - wThem;
			setChatTextField(2, num, MotherCanvas.w4);
		}
		else
		{
			int w = btn_Focus.x - (btn_Right.x + btn_Right.w) - 40;
			int num2 = btn_Right.x + btn_Right.w + 20;
			setChatTextField(num2, mPosKillCur[0][1], w);
		}
	}

	public void set_btnFocus()
	{
		// On touch-no-or-PC the focus button uses the same x formula as skill slot indexHotKey, so
		// it sits just left of the last skill. For example, with width 480, indexHotKey 5, arrow
		// 21 and wThem 14: 475 - 175 - 21 = 279.
		if (GameCanvas.isTouchNoOrPC())
		{
			int num = MotherCanvas.w - 5;
			xF = num - Hotkey.indexHotKey * (wArrowMove + wThem) - wArrowMove;
		}
		btn_Focus = new Button(xF, yF, 4, imgBtn_icon[2], imgBtn_focus_icon[2], true);
	}

	public void set_btnAuto()
	{
	}

	/// <summary>
	/// The command indexes here must match the cases in commandPointer: 4, 5 and 12 are the respawn
	/// choices, 11 the quick menu, 13 and 14 the focus interact and next-target, 15 overpower.
	/// </summary>
	public void setcmd()
	{
		cmd_Respawn_VeLang = new iCommand(Lang.velang, 4, (AvMain)this);
		cmd_Respawn_Gem = new iCommand(Lang.hoisinhgem, 5, (AvMain)this);
		cmd_QuickMenu = new iCommand(Lang.menu, 11, (AvMain)this);
		cmd_Respawn_Time = new iCommand(Lang.hoisinhtime, 12, (AvMain)this);
		cmd_GiaoTiep_ok = new iCommand(Lang.ok, 13, (AvMain)this);
		cmd_GiaoTiep_change = new iCommand(Lang.cancel, 14, (AvMain)this);
		cmd_Overpower = new iCommand(Lang.overpower, 15, (AvMain)this);
		wCmd = 21;
		w2cmd = 2;
		xCmdGiaoTiep = MotherCanvas.w - wCmd - w2cmd;
		yCmdGiaoTiep = 1;
		// The next-target icon is a 21 px square at the top-right corner with a 2 px margin.
		cmd_GiaoTiep_change.setPos_OnlyIcon(xCmdGiaoTiep + w2cmd, yCmdGiaoTiep, wCmd, wCmd, imgBtn_icon[1], 2, imgBtn_focus_icon[1], 2, 1, 0);
		GameCanvas.quickmenu.loadImg();
		if (!GameCanvas.isTouch)
		{
			return;
		}
		// Only on touch screens, the quick-menu arrow goes just below the HP bar image and the
		// overpower button at the top-left.
		int y = mImage.getImageHeight(AvMain.imgHpBar_0.image) + QuickMenu.fraTamGiac.frameHeight / 2 + 5;
		cmd_QuickMenu.setPos_FraCaption(GameCanvas.getIPdx(), y, string.Empty, QuickMenu.fraTamGiac, 2, 0);
		cmd_Overpower.setPosBtn(0, 1, 30, 20, cmd_Overpower.caption);
	}

	/// <summary>
	/// Chooses the tab mode from the flags: both up and down shown gives 2, isChangeTabSkill gives
	/// 1, otherwise 0. Three or fewer hotkeys force mode 0 and hide the change button. Mode 2 sets
	/// both flags true again, so it persists on later frames unless other code clears one of them.
	/// </summary>
	public void updateTabSkill()
	{
		if (!isPaint_PointerSkill)
		{
			isPaintChangeBtn = false;
			return;
		}
		GameScreen.player.setPointerTabSkill();
		if (isPaintDownBtn && isPaintUpBtn)
		{
			typeTabSkill = 2;
		}
		else if (isChangeTabSkill)
		{
			typeTabSkill = 1;
		}
		else
		{
			typeTabSkill = 0;
		}
		if (Hotkey.indexHotKey <= 3)
		{
			isPaintChangeBtn = false;
			isChangeTabSkill = false;
			typeTabSkill = 0;
		}
		else
		{
			isPaintChangeBtn = true;
		}
		if (typeTabSkill == 0)
		{
		}
		else if (typeTabSkill == 1)
		{
			isPaintDownBtn = false;
			isPaintUpBtn = false;
		}
		else
		{
			isPaintDownBtn = true;
			isPaintUpBtn = true;
			isPaintChangeBtn = false;
		}
		// The PC/touch row shows one button per hotkey; other layouts show 3. Both are capped by
		// maxSkillPaint.
		if (GameCanvas.isTouchNoOrPC())
		{
			nPaintSkill = Hotkey.indexHotKey;
		}
		else
		{
			nPaintSkill = 3;
		}
		if (nPaintSkill > maxSkillPaint)
		{
			nPaintSkill = maxSkillPaint;
		}
	}

	/// <summary>
	/// Recreates the 7 hotkey and 6 captcha entries on every call, dropping earlier assignments,
	/// then computes slot positions for either the two-column cluster or the single row.
	/// </summary>
	public void setPosSkill()
	{
		maxCaptchaPaint = 6;
		Player.hotkeyPlayer = new Hotkey[mPosKillCur.Length];
		for (int i = 0; i < Player.hotkeyPlayer.Length; i++)
		{
			Player.hotkeyPlayer[i] = new Hotkey();
		}
		Player.captchaPlayer = new Hotkey[maxCaptchaPaint];
		for (int j = 0; j < Player.captchaPlayer.Length; j++)
		{
			Player.captchaPlayer[j] = new Hotkey();
		}
		if (!GameCanvas.isTouchNoOrPC())
		{
			// Two columns and two rows at the bottom right. With w 480, h 320 and arrows 29x27,
			// the left column is at 366, the right at 424, the lower row at 275 and the upper row
			// at 234.
			int num = MotherCanvas.w - hArrowMove - 3 * wArrowMove;
			int num2 = MotherCanvas.h - hArrowMove - hArrowMove / 2 - 5;
			int num3 = MotherCanvas.w - hArrowMove - wArrowMove;
			int num4 = MotherCanvas.h - hArrowMove - 2 * hArrowMove - 5;
			mPosKillCur[0][0] = num;
			mPosKillCur[0][1] = num2;
			mPosKillCur[1][0] = num;
			mPosKillCur[1][1] = num4;
			mPosKillCur[2][0] = num3;
			mPosKillCur[2][1] = num4;
			// Slots 3 and 4 reuse the places of slots 1 and 2, and slot 6 reuses slot 0, so the
			// second tab lays its buttons over the first tab's positions.
			mPosKillCur[3][0] = num;
			mPosKillCur[3][1] = num4;
			mPosKillCur[4][0] = num3;
			mPosKillCur[4][1] = num4;
			mPosKillCur[5][0] = num3;
			mPosKillCur[5][1] = num2;
			mPosKillCur[6][0] = num;
			mPosKillCur[6][1] = num2;
			btn_Skill = new Button[mPosKillCur.Length];
			for (int k = 0; k < btn_Skill.Length; k++)
			{
				btn_Skill[k] = new Button(mPosKillCur[k][0], mPosKillCur[k][1], 0, null, null, true);
			}
			btn_Captcha = new Button[maxCaptchaPaint];
			for (int l = 0; l < btn_Captcha.Length; l++)
			{
				// Captcha slots 0..2 take the skill slots, slot 3 takes slot 5, and slots 4 and 5
				// form an extra column two button widths left of slot 0, on the lower and upper
				// rows.
				int num5 = mPosKillCur[0][0] - 2 * wArrowMove;
				if (l == 5)
				{
					btn_Captcha[l] = new Button(num5, mPosKillCur[1][1], 0, null, null, true);
				}
				else if (l == 4)
				{
					btn_Captcha[l] = new Button(num5, mPosKillCur[0][1], 0, null, null, true);
				}
				else if (l == 3)
				{
					btn_Captcha[l] = new Button(mPosKillCur[5][0], mPosKillCur[5][1], 0, null, null, true);
				}
				else
				{
					btn_Captcha[l] = new Button(mPosKillCur[l][0], mPosKillCur[l][1], 0, null, null, true);
				}
			}
		}
		else
		{
			// A single row running right to left with a step of wArrowMove + 14: with w 480 and
			// arrow 21, slot 0 is at 454 and slot 1 at 419. The captcha loop rewrites the first
			// six positions with the same values.
			wThem = 14;
			int num6 = MotherCanvas.w - 5;
			int num7 = MotherCanvas.h - hArrowMove - wThem;
			btn_Skill = new Button[mPosKillCur.Length];
			for (int m = 0; m < btn_Skill.Length; m++)
			{
				mPosKillCur[m][0] = num6 - m * (wArrowMove + wThem) - wArrowMove;
				mPosKillCur[m][1] = num7;
				btn_Skill[m] = new Button(mPosKillCur[m][0], mPosKillCur[m][1], 0, null, null, true);
			}
			btn_Captcha = new Button[maxCaptchaPaint];
			for (int n = 0; n < btn_Captcha.Length; n++)
			{
				mPosKillCur[n][0] = num6 - n * (wArrowMove + wThem) - wArrowMove;
				mPosKillCur[n][1] = num7;
				btn_Captcha[n] = new Button(mPosKillCur[n][0], mPosKillCur[n][1], 0, null, null, true);
			}
		}
	}

	/// <summary>
	/// Treats a tap as a world tap only when it lands outside every HUD region; each early return
	/// below leaves the tap to the HUD. A world tap shows effect 146 at the tapped world point,
	/// then either focuses an object or walks there.
	/// </summary>
	public void updatePlayerTouch(int i)
	{
		int num = 30;
		int num2 = 15;
		int num3 = 20;
		// For non-touch layouts the excluded regions are the move pad (or the gamepad circle), the
		// padded skill cluster and the change-tab button. Touch/PC excludes one band across the
		// skill row.
		if (!GameCanvas.isTouchNoOrPC())
		{
			if (isGamePad)
			{
				if (GameCanvas.isPointer(gamePad.xC - gamePad.R, gamePad.yC - gamePad.R, 2 * gamePad.R, 2 * gamePad.R, i))
				{
					return;
				}
			}
			else if (GameCanvas.isPoint(xL - num, yC - num2, 3 * wArrowMove + 2 * num, 4 * hArrowMove + 2 * num2 + num3, i))
			{
				return;
			}
			if (GameCanvas.isPoint(mPosKillCur[0][0] - 2 * num - wArrowMove, mPosKillCur[1][1] - num2, 4 * wArrowMove + 2 * num, 4 * hArrowMove + 2 * num2, i))
			{
				return;
			}
			if (GameCanvas.isPoint(btn_changeTabSkill.x, btn_changeTabSkill.y, btn_changeTabSkill.w, btn_changeTabSkill.h, i))
			{
				return;
			}
		}
		else if (GameCanvas.isPoint(0, mPosKillCur[1][1] - num2, MotherCanvas.w, 4 * hArrowMove + 2 * num2, i))
		{
			return;
		}
		if (isPaintKhungChat() && GameCanvas.isPoint(xKhungChat, yKhungChat, wKhungChat, hKhungChat + 30, i))
		{
			return;
		}
		if (GameCanvas.isPoint(btn_Chat_change.x, btn_Chat_change.y, btn_Chat_change.w, btn_Chat_change.h, i))
		{
			return;
		}
		// The next checks skip the bottom 20 px, a column under the quick menu and the top strip
		// where the right-hand commands sit.
		if (GameCanvas.isPoint(0, MotherCanvas.h - 20, MotherCanvas.w, 20, i))
		{
			return;
		}
		if (GameCanvas.isPoint(0, 0, 20, cmd_QuickMenu.yCmd + 40, i))
		{
			return;
		}
		if (GameCanvas.isPoint(0, 0, MotherCanvas.w, 30, i))
		{
			return;
		}
		if (GameCanvas.isPoint(0, 0, MotherCanvas.w, wCmd + 5, i))
		{
			return;
		}
		if (GameCanvas.isPoint(0, 0, MotherCanvas.w, wCmd + 5, i))
		{
			return;
		}
		if (!GameCanvas.isPointerSelect[i] || GameScreen.player.isCC())
		{
			return;
		}
		// Screen coordinates plus the camera offset give world coordinates for the effect, the
		// object pick and the walk target.
		GameScreen.addEffectEnd(146, GameCanvas.px[i] + MainScreen.cameraMain.xCam, GameCanvas.py[i] + MainScreen.cameraMain.yCam, 0, 0);
		MainObject mainObject = setObjectClick(GameCanvas.px[i] + MainScreen.cameraMain.xCam, GameCanvas.py[i] + MainScreen.cameraMain.yCam);
		if (mainObject != null)
		{
			int num4 = CRes.abs(GameScreen.player.x - mainObject.x);
			int num5 = CRes.abs(GameScreen.player.y - mainObject.y);
			// The range test is a square: both the x and y distance must be below the range of the
			// skill Skill_Info returns for the class's first template. With range 60, dx 40 and dy
			// 70 the player walks instead of focusing.
			int skill_range = Skill_Info.getSkill_idTem(Skill_Info.listSkill_template[(int)GameScreen.player.idClass][0], 3, Skill_Info.vec_Active_Skill).getSkill_range();
			bool flag = false;
			if (num4 < skill_range && num5 < skill_range)
			{
				flag = true;
			}
			if (flag && GameScreen.player != null && !GameScreen.player.isJarSplitting)
			{
				// A tap on a new object focuses it; a second tap on the focused object calls
				// setTouchPoint on it.
				if (GameScreen.objFocus != mainObject)
				{
					GameScreen.setObjFocus(mainObject);
				}
				else
				{
					GameScreen.objFocus.setTouchPoint();
				}
			}
			else
			{
				GameScreen.player.setAutoMove(GameCanvas.px[i] + MainScreen.cameraMain.xCam, GameCanvas.py[i] + MainScreen.cameraMain.yCam);
			}
		}
		else
		{
			GameScreen.player.setAutoMove(GameCanvas.px[i] + MainScreen.cameraMain.xCam, GameCanvas.py[i] + MainScreen.cameraMain.yCam);
		}
	}

	/// <summary>
	/// Walks every pointer each frame. Movement and up/down act on every frame while held, but
	/// skills, focus and captcha act only on release. Hit boxes are padded 15 px left and right and
	/// 5 px top and bottom, and the move and focus boxes get 20 px more below.
	/// </summary>
	public void updatePointerMove()
	{
		int num = 15;
		if (GameCanvas.isTouchNoOrPC())
		{
			wArrowMove = 10;
		}
		int num2 = 5;
		int num3 = 20;
		for (int i = 0; i < GameCanvas.isPointerDown.Length; i++)
		{
			updatePlayerTouch(i);
			if (isGamePad)
			{
				gamePad.update(0);
			}
			if (GameCanvas.isPointerDown[i] || GameCanvas.isPointerMove[i])
			{
				if (!isGamePad)
				{
					// With the left button at (29, 275) and wArrowMove 29, the hit box is x 14..73
					// and y 270..327.
					if (GameCanvas.isPoint(xL - num, yL - num2, wArrowMove + 2 * num, hArrowMove + 2 * num2 + num3, i))
					{
						iMove = i;
						btn_Left.setSelect(true);
						GameScreen.player.update_moveLeft();
					}
					else if (i == iMove)
					{
						btn_Left.setSelect(false);
					}
					if (GameCanvas.isPoint(xR - num, yR - num2, wArrowMove + 2 * num, hArrowMove + 2 * num2 + num3, i))
					{
						iMove = i;
						btn_Right.setSelect(true);
						GameScreen.player.update_moveRight();
					}
					else if (i == iMove)
					{
						btn_Right.setSelect(false);
					}
				}
				if (isPaint_PointerFocus)
				{
					if (GameCanvas.isPoint(xF - num, yF - num2, wArrowMove + 2 * num, hArrowMove + 2 * num2 + num3, i))
					{
						iSkill = i;
						btn_Focus.setSelect(true);
					}
					else if (i == iSkill)
					{
						btn_Focus.setSelect(false);
					}
				}
				if (isPaintChangeBtn)
				{
					if (GameCanvas.isPoint(xC - num, yC - num2, wArrowMove + 2 * num, hArrowMove + 2 * num2, i))
					{
						iMove = i;
						// The pointer is cleared after the toggle, so a finger held on the button
						// flips the mode only once.
						isChangeTabSkill = !isChangeTabSkill;
						GameCanvas.clearPointer(i);
						btn_changeTabSkill.setSelect(true);
					}
					else if (i == iMove)
					{
						btn_changeTabSkill.setSelect(false);
					}
				}
				if (isPaint_PointerSkill)
				{
					// During captcha or jar splitting the captcha buttons replace every skill
					// mode.
					if (GameScreen.player.isCaptcha || GameScreen.player.isJarSplitting)
					{
						for (int j = 0; j < maxCaptchaPaint; j++)
						{
							if (GameCanvas.isPoint(btn_Captcha[j].x - num, btn_Captcha[j].y - num2, wArrowMove + 2 * num, hArrowMove + 2 * num2, i))
							{
								iSkill = i;
								btn_Captcha[j].setSelect(true);
							}
							else if (i == iSkill)
							{
								btn_Captcha[j].setSelect(false);
							}
						}
					}
					else if (typeTabSkill == 0)
					{
						if (isPaintUpBtn)
						{
							if (GameCanvas.isPoint(xU - num, yU - num2, wArrowMove + 2 * num, hArrowMove + 2 * num2, i))
							{
								iSkill = i;
								btn_Up.setSelect(true);
								GameScreen.player.update_moveUp();
							}
							else if (i == iSkill)
							{
								btn_Up.setSelect(false);
							}
						}
						else if (GameCanvas.isPoint(xJ - num, yJ - num2, wArrowMove + 2 * num, hArrowMove + 2 * num2, i))
						{
							iSkill = i;
							btn_Jump.setSelect(true);
							transJump = (sbyte)i;
							GameScreen.player.update_moveUp();
						}
						else if (i == iSkill)
						{
							btn_Jump.setSelect(false);
						}
						// Mode 0 checks min(3, maxSkillPaint) slots. Slot 0 acts as the down
						// button while isPaintDownBtn is set.
						int num4 = 3;
						if (maxSkillPaint < num4)
						{
							num4 = maxSkillPaint;
						}
						for (int k = 0; k < num4; k++)
						{
							if (GameCanvas.isPoint(mPosKillCur[k][0] - num, mPosKillCur[k][1] - num2, wArrowMove + 2 * num, hArrowMove + 2 * num2, i))
							{
								iSkill = i;
								if (k == 0)
								{
									if (isPaintDownBtn)
									{
										GameScreen.player.update_moveDown();
										btn_Down.setSelect(true);
									}
									else
									{
										btn_Skill[k].setSelect(true);
									}
								}
								else
								{
									btn_Skill[k].setSelect(true);
								}
								// Pressing a non-buff skill with nothing focused calls
								// setFocus(false) on the player.
								if (GameScreen.objFocus == null)
								{
									Hotkey hotkey = Player.hotkeyPlayer[k];
									if (hotkey.skill != null && !hotkey.skill.isBuff)
									{
										GameScreen.player.setFocus(false);
									}
								}
							}
							else if (i == iSkill)
							{
								if (k == 0)
								{
									if (isPaintDownBtn)
									{
										btn_Down.setSelect(false);
									}
									else
									{
										btn_Skill[k].setSelect(false);
									}
								}
								else
								{
									btn_Skill[k].setSelect(false);
								}
							}
						}
					}
					else if (typeTabSkill == 1)
					{
						// Mode 1 checks slots 3..6 using the hotkey array length, not
						// maxSkillPaint.
						for (int l = 3; l < Player.hotkeyPlayer.Length; l++)
						{
							if (GameCanvas.isPoint(mPosKillCur[l][0] - num, mPosKillCur[l][1] - num2, wArrowMove + 2 * num, hArrowMove + 2 * num2, i))
							{
								iSkill = i;
								if (GameScreen.objFocus == null)
								{
									Hotkey hotkey2 = Player.hotkeyPlayer[l];
									if (hotkey2.skill != null && !hotkey2.skill.isBuff)
									{
										GameScreen.player.setFocus(false);
									}
								}
								btn_Skill[l].setSelect(true);
							}
							else if (i == iSkill)
							{
								btn_Skill[l].setSelect(false);
							}
						}
					}
					else if (typeTabSkill == 2)
					{
						if (GameCanvas.isPoint(xU - num, yU - num2, wArrowMove + 2 * num, hArrowMove + 2 * num2, i))
						{
							iSkill = i;
							btn_Up.setSelect(true);
							GameScreen.player.update_moveUp();
						}
						else if (i == iSkill)
						{
							btn_Up.setSelect(false);
						}
						if (GameCanvas.isPoint(xD - num, yD - num2, wArrowMove + 2 * num, hArrowMove + 2 * num2, i))
						{
							iSkill = i;
							btn_Down.setSelect(true);
							GameScreen.player.update_moveDown();
						}
						else if (i == iSkill)
						{
							btn_Down.setSelect(false);
						}
					}
				}
			}
			// From here on only pointers released this frame are handled.
			if (!GameCanvas.isPointerRelease[i])
			{
				continue;
			}
			if (i == iMove)
			{
				if (!isGamePad)
				{
					btn_Left.setSelect(false);
					btn_Right.setSelect(false);
				}
				if (isPaintChangeBtn)
				{
					btn_changeTabSkill.setSelect(false);
				}
			}
			// Releasing on the focus button with the pointer that pressed it fires hotkey 10.
			if (isPaint_PointerFocus && GameCanvas.isPoint(btn_Focus.x - num, btn_Focus.y - num2, wArrowMove + 2 * num, hArrowMove + 2 * num2, i) && i == iSkill)
			{
				GameScreen.player.setActionHotKey(10);
				btn_Focus.setSelect(false);
			}
			if (!isPaint_PointerSkill)
			{
				continue;
			}
			if (GameScreen.player.isCaptcha || GameScreen.player.isJarSplitting)
			{
				for (int m = 0; m < maxCaptchaPaint; m++)
				{
					if (GameCanvas.isPoint(btn_Captcha[m].x - num, btn_Captcha[m].y - num2, wArrowMove + 2 * num, hArrowMove + 2 * num2, i) && i == iSkill)
					{
						GameScreen.player.setActionCaptcha(m);
						btn_Captcha[m].setSelect(false);
					}
				}
			}
			else if (typeTabSkill == 0)
			{
				if (isPaintUpBtn)
				{
					if (i == iSkill)
					{
						btn_Up.setSelect(false);
					}
				}
				else if (i == iSkill)
				{
					btn_Jump.setSelect(false);
				}
				int num5 = 3;
				if (maxSkillPaint < num5)
				{
					num5 = maxSkillPaint;
				}
				for (int n = 0; n < num5; n++)
				{
					if (GameCanvas.isPoint(mPosKillCur[n][0] - num, mPosKillCur[n][1] - num2, wArrowMove + 2 * num, hArrowMove + 2 * num2, i))
					{
						if (GameScreen.objFocus == null)
						{
							Hotkey hotkey3 = Player.hotkeyPlayer[n];
							if (hotkey3.skill != null && !hotkey3.skill.isBuff)
							{
								GameScreen.player.setFocus(false);
							}
						}
						// Only the pointer that pressed the slot fires it. On slot 0 in
						// down-button mode the release only clears the selection.
						if (i != iSkill)
						{
							continue;
						}
						if (n == 0)
						{
							if (isPaintDownBtn)
							{
								btn_Down.setSelect(false);
							}
							else
							{
								GameScreen.player.setActionHotKey(n);
								btn_Skill[n].setSelect(false);
							}
						}
						else
						{
							GameScreen.player.setActionHotKey(n);
							btn_Skill[n].setSelect(false);
						}
					}
					else if (i == iSkill)
					{
						if (n == 0)
						{
							if (isPaintDownBtn)
							{
								btn_Down.setSelect(false);
							}
							else
							{
								btn_Skill[n].setSelect(false);
							}
						}
						else
						{
							btn_Skill[n].setSelect(false);
						}
					}
				}
			}
			else if (typeTabSkill == 1)
			{
				// In mode 1 a release from any other pointer is ignored before the slot loop runs.
				if (i != iSkill)
				{
					continue;
				}
				for (int num6 = 3; num6 < Player.hotkeyPlayer.Length; num6++)
				{
					if (GameCanvas.isPoint(mPosKillCur[num6][0] - num, mPosKillCur[num6][1] - num2, wArrowMove + 2 * num, hArrowMove + 2 * num2, i))
					{
						if (GameScreen.objFocus == null)
						{
							Hotkey hotkey4 = Player.hotkeyPlayer[num6];
							if (hotkey4.skill != null && !hotkey4.skill.isBuff)
							{
								GameScreen.player.setFocus(false);
							}
						}
						GameScreen.player.setActionHotKey(num6);
						btn_Skill[num6].setSelect(false);
					}
					else
					{
						btn_Skill[num6].setSelect(false);
					}
				}
			}
			else
			{
				if (typeTabSkill != 2)
				{
					continue;
				}
				if (GameCanvas.isPoint(xU - num, yU - num2, wArrowMove + 2 * num, hArrowMove + 2 * num2, i) && i == iSkill)
				{
					btn_Up.setSelect(false);
				}
				if (GameCanvas.isPoint(xD - num, yD - num2, wArrowMove + 2 * num, hArrowMove + 2 * num2, i) && i == iSkill)
				{
					btn_Down.setSelect(false);
				}
			}
		}
	}

	/// <summary>
	/// PC variant: the selection follows the cursor and the action fires on release inside the box.
	/// Boxes are unpadded, wArrowMove + 2 wide and hArrowMove high, since num is 0. Captcha mode
	/// skips the focus and skill handling through continue.
	/// </summary>
	public void updatePointerPC()
	{
		int num = 0;
		for (int i = 0; i < GameCanvas.isPointerDown.Length; i++)
		{
			updatePlayerTouch(i);
			if (!isPaint_PointerSkill)
			{
				continue;
			}
			if (GameScreen.player.isCaptcha || GameScreen.player.isJarSplitting)
			{
				for (int j = 0; j < maxCaptchaPaint; j++)
				{
					if (GameCanvas.isPointerDown[i] || GameCanvas.isPointerMove[i])
					{
						if (GameCanvas.isPoint(btn_Captcha[j].x, btn_Captcha[j].y - num, wArrowMove + 2, hArrowMove + 2 * num, i))
						{
							btn_Captcha[j].setSelect(true);
						}
						else
						{
							btn_Captcha[j].setSelect(false);
						}
					}
					if (GameCanvas.isPointerRelease[i] && GameCanvas.isPoint(btn_Captcha[j].x, btn_Captcha[j].y - num, wArrowMove + 2, hArrowMove + 2 * num, i))
					{
						GameScreen.player.setActionCaptcha(j);
						btn_Captcha[j].setSelect(false);
					}
				}
				continue;
			}
			if ((GameCanvas.isPointerDown[i] || GameCanvas.isPointerMove[i]) && isPaint_PointerFocus)
			{
				if (GameCanvas.isPoint(xF, yF - num, wArrowMove + 2, hArrowMove + 2 * num, i))
				{
					btn_Focus.setSelect(true);
				}
				else
				{
					btn_Focus.setSelect(false);
				}
			}
			if (GameCanvas.isPointerRelease[i] && isPaint_PointerFocus && GameCanvas.isPoint(xF, yF, wArrowMove + 2, hArrowMove + 2 * num, i))
			{
				GameScreen.player.setActionHotKey(10);
				btn_Focus.setSelect(false);
			}
			for (int k = 0; k < nPaintSkill; k++)
			{
				if (GameCanvas.isPointerDown[i] || GameCanvas.isPointerMove[i])
				{
					if (GameCanvas.isPoint(btn_Skill[k].x, btn_Skill[k].y - num, wArrowMove + 2, hArrowMove + 2 * num, i))
					{
						btn_Skill[k].setSelect(true);
						if (GameScreen.objFocus == null)
						{
							Hotkey hotkey = Player.hotkeyPlayer[k];
							if (hotkey.skill != null && !hotkey.skill.isBuff)
							{
								GameScreen.player.setFocus(false);
							}
						}
					}
					else
					{
						btn_Skill[k].setSelect(false);
					}
				}
				if (!GameCanvas.isPointerRelease[i])
				{
					continue;
				}
				if (GameCanvas.isPoint(btn_Skill[k].x, btn_Skill[k].y - num, wArrowMove + 2, hArrowMove + 2 * num, i))
				{
					GameScreen.player.setActionHotKey(k);
					btn_Skill[k].setSelect(false);
				}
				else
				{
					btn_Skill[k].setSelect(false);
				}
			}
		}
	}

	/// <summary>
	/// True for the three chat types that have a list box; type 0 has none.
	/// </summary>
	public bool isPaintKhungChat()
	{
		return (typeChat == 2 || typeChat == 1 || typeChat == 4) ? true : false;
	}

	public void paintPointerMove(mGraphics g)
	{
		if (GameCanvas.currentScreen == GameCanvas.game)
		{
			btn_Chat_change.paintBtn(g);
			if (isPaintKhungChat())
			{
				paint_KhungChat(g);
			}
			// In type 4 the text field is not drawn, because that box only shows the ranking rows.
			if (typeChat != 4 && tfChat != null)
			{
				tfChat.paint(g);
			}
		}
		if (!GameCanvas.isTouchNoOrPC())
		{
			if (isGamePad)
			{
				gamePad.paint(g);
			}
			else
			{
				btn_Left.paintBtn(g);
				btn_Right.paintBtn(g);
			}
			// The change-tab button is hidden in mode 2 and during captcha or jar splitting, the
			// same states in which its taps have no visible target.
			if (typeTabSkill != 2 && isPaintChangeBtn && !GameScreen.player.isCaptcha && !GameScreen.player.isJarSplitting)
			{
				btn_changeTabSkill.paintBtn(g);
			}
		}
	}

	/// <summary>
	/// Paint counterpart of updatePointerMove: the same slot-0 down-button swap, up-or-jump choice
	/// and mode split. Mode 1 here loops up to maxSkillPaint.
	/// </summary>
	public void paintPointerSkill(mGraphics g)
	{
		if (!isPaint_PointerSkill)
		{
			return;
		}
		if (GameScreen.player.isCaptcha)
		{
			return;
		}
		if (GameScreen.player.isJarSplitting)
		{
			return;
		}
		if (!GameCanvas.isTouchNoOrPC())
		{
			if (typeTabSkill == 0)
			{
				for (int i = 0; i < nPaintSkill; i++)
				{
					if (i == 0)
					{
						if (isPaintDownBtn)
						{
							btn_Down.paintBtn(g);
						}
						else
						{
							btn_Skill[i].paintBtn(g);
						}
					}
					else
					{
						btn_Skill[i].paintBtn(g);
					}
				}
				if (isPaintUpBtn)
				{
					btn_Up.paintBtn(g);
				}
				else
				{
					btn_Jump.paintBtn(g);
				}
			}
			else if (typeTabSkill == 1)
			{
				for (int j = 3; j < maxSkillPaint; j++)
				{
					btn_Skill[j].paintBtn(g);
				}
			}
			else if (typeTabSkill == 2)
			{
				btn_Down.paintBtn(g);
				btn_Up.paintBtn(g);
			}
		}
		else
		{
			// The PC/touch row draws nPaintSkill buttons labelled "1".."n". On non-touch devices
			// it uses the keypad labels and outlines the idkeyFire slot with a 2 px white frame.
			for (int k = 0; k < nPaintSkill; k++)
			{
				if (!GameCanvas.isTouch && idkeyFire == k)
				{
					g.setColor(color_white);
					g.fillRect(btn_Skill[k].x - 2, btn_Skill[k].y - 2, btn_Skill[k].w + 4, btn_Skill[k].h + 4);
				}
				btn_Skill[k].paintBtn(g);
				int num = GameCanvas.isTouchNoOrPC() ? 22 : (-8);
				string text = (k + 1) + string.Empty;
				mFont font = mFont.small_yellow;
				if (!GameCanvas.isTouch && k < arrNumPad_Java.Length)
				{
					text = arrNumPad_Java[k];
					font = mFont.pixel_yellow;
				}
				font.drawString(g, text, btn_Skill[k].x + btn_Skill[k].w / 2, btn_Skill[k].y + num, 2);
			}
		}
	}

	/// <summary>
	/// Drawn only during captcha or jar splitting: six buttons with the same labelling and
	/// idkeyFire outline as the skill row.
	/// </summary>
	public void paintPointerCaptcha(mGraphics g)
	{
		if (!isPaint_PointerSkill || (!GameScreen.player.isCaptcha && !GameScreen.player.isJarSplitting))
		{
			return;
		}
		for (int i = 0; i < maxCaptchaPaint; i++)
		{
			if (!GameCanvas.isTouch && idkeyFire == i)
			{
				g.setColor(color_white);
				g.fillRect(btn_Captcha[i].x - 2, btn_Captcha[i].y - 2, btn_Captcha[i].w + 4, btn_Captcha[i].h + 4);
			}
			btn_Captcha[i].paintBtn(g);
			int num = GameCanvas.isTouchNoOrPC() ? 22 : (-8);
			string text = (i + 1) + string.Empty;
			mFont font = mFont.small_yellow;
			if (!GameCanvas.isTouch)
			{
				if (i < arrNumPad_Java.Length)
				{
					text = arrNumPad_Java[i];
				}
				font = mFont.pixel_yellow;
			}
			font.drawString(g, text, btn_Captcha[i].x + btn_Captcha[i].w / 2, btn_Captcha[i].y + num, 2);
		}
	}

	/// <summary>
	/// Keyboard input for captcha mode. On PC, held keys 21..26 pick slots 0..5; the if-else order
	/// means the lowest held key wins. Other devices use fire and keys 21, 23, 29, 27 and 10 for
	/// slots 0..5.
	/// </summary>
	public void updatekeyPoiterCaptcha()
	{
		if (!isPaint_PointerSkill || (!GameScreen.player.isCaptcha && !GameScreen.player.isJarSplitting))
		{
			return;
		}
		if (GameCanvas.isPc())
		{
			if (GameCanvas.keyMyHold[21])
			{
				GameScreen.player.setActionCaptcha(0);
			}
			else if (GameCanvas.keyMyHold[22])
			{
				GameScreen.player.setActionCaptcha(1);
			}
			else if (GameCanvas.keyMyHold[23])
			{
				GameScreen.player.setActionCaptcha(2);
			}
			else if (GameCanvas.keyMyHold[24])
			{
				GameScreen.player.setActionCaptcha(3);
			}
			else if (GameCanvas.keyMyHold[25])
			{
				GameScreen.player.setActionCaptcha(4);
			}
			else if (GameCanvas.keyMyHold[26])
			{
				GameScreen.player.setActionCaptcha(5);
			}
			return;
		}
		if (GameCanvas.keyFire())
		{
			// Fire acts on the outlined slot on non-touch devices, and on slot 0 on touch devices.
			if (!GameCanvas.isTouch)
			{
				GameScreen.player.setActionCaptcha(idkeyFire);
			}
			else
			{
				GameScreen.player.setActionCaptcha(0);
			}
		}
		else if (GameCanvas.keyMyHold[21])
		{
			GameScreen.player.setActionCaptcha(1);
		}
		else if (GameCanvas.keyMyHold[23])
		{
			GameScreen.player.setActionCaptcha(2);
		}
		else if (GameCanvas.keyMyHold[29])
		{
			GameScreen.player.setActionCaptcha(3);
		}
		else if (GameCanvas.keyMyHold[27])
		{
			GameScreen.player.setActionCaptcha(4);
		}
		else if (GameCanvas.keyMyHold[10])
		{
			GameScreen.player.setActionCaptcha(5);
		}
	}

	/// <summary>
	/// Each displayed value moves halfway toward its target per frame and snaps once within 2. From
	/// 0 toward 100 it runs 50, 75, 87, 93, 96, 98, then snaps. Without the snap, integer halving
	/// would stop at 99, since (100 + 99) / 2 = 99.
	/// </summary>
	public static void update_MyMonney()
	{
		Player.ChestcoinPaint = (Player.Chestcoin + Player.ChestcoinPaint) / 2;
		Player.ChestgemPaint = (Player.Chestgem + Player.ChestgemPaint) / 2;
		Player.ChestbattlePointPaint = (Player.ChestbattlePoint + Player.ChestbattlePointPaint) / 2;
		if (CRes.abs(Player.ChestgemPaint - Player.Chestgem) <= 2)
		{
			Player.ChestgemPaint = Player.Chestgem;
		}
		if (CRes.abs(Player.ChestcoinPaint - Player.Chestcoin) <= 2)
		{
			Player.ChestcoinPaint = Player.Chestcoin;
		}
		if (CRes.abs(Player.ChestbattlePointPaint - Player.ChestbattlePoint) <= 2)
		{
			Player.ChestbattlePointPaint = Player.ChestbattlePoint;
		}
		Player.ClancoinPaint = (Player.Clancoin + Player.ClancoinPaint) / 2;
		Player.ClangemPaint = (Player.Clangem + Player.ClangemPaint) / 2;
		if (CRes.abs(Player.ClangemPaint - Player.Clangem) <= 2)
		{
			Player.ClangemPaint = Player.Clangem;
		}
		if (CRes.abs(Player.ClancoinPaint - Player.Clancoin) <= 2)
		{
			Player.ClancoinPaint = Player.Clancoin;
		}
	}

	/// <summary>
	/// Priority for the top-right slot: quest text, then on the game screen a request popup or
	/// PopupGiaoTiep (with the boss bar lowered 20 px, or money), then the boss bar, the monster
	/// bar, and money as the fallback.
	/// </summary>
	public void paint_TopRight(mGraphics g)
	{
		if (isPaint_InfoQuest)
		{
			paintInfoQuest(g);
		}
		else if (GameCanvas.currentScreen == GameCanvas.game && GameScreen.player != null && !GameScreen.player.isJarSplitting)
		{
			if (GameCanvas.requestPopup.vecRequest_mics.size() > 0)
			{
				GameCanvas.requestPopup.paintVec(g, GameCanvas.requestPopup.vecRequest_mics);
				if (GameCanvas.loadmap.mapBoss())
				{
					paint_HPBoss(g, 20);
				}
				else
				{
					paint_MyMonney(g, mFont.small_white);
				}
			}
			else if (PopupGiaoTiep.vecGiaoTiep.size() > 0)
			{
				PopupGiaoTiep.paintVec(g);
				if (GameCanvas.loadmap.mapBoss())
				{
					paint_HPBoss(g, 20);
				}
				else
				{
					paint_MyMonney(g, mFont.small_white);
				}
			}
			else if (GameCanvas.loadmap.mapBoss())
			{
				paint_HPBoss(g, 0);
			}
			else if (monPaintHp != null)
			{
				paint_HPMon(g);
			}
			else
			{
				paint_MyMonney(g, mFont.small_white);
			}
		}
		else
		{
			paint_MyMonney(g, mFont.small_white);
		}
	}

	/// <summary>
	/// Draws a right-aligned bar half the screen wide, capped at 100 px, made of two end caps and
	/// tiled middle frames. The lagging hpPaint layer is drawn first and the current hp layer over
	/// it. Both are clipped from the right, so the bar drains toward the right edge.
	/// </summary>
	public static void paint_HPBoss(mGraphics g, int hlech)
	{
		MainObject mainObject = MainObject.get_Boss_inmap();
		if (mainObject == null)
		{
			return;
		}
		if (GameCanvas.currentScreen != GameCanvas.game || mainObject.isDie || mainObject.checkTangHinh_not_Me())
		{
			return;
		}
		int num = 0;
		int num2 = 0;
		wBarBoss = MotherCanvas.hw;
		if (wBarBoss > 100)
		{
			wBarBoss = 100;
		}
		int num3 = hlech + 2 + GameCanvas.getIPdx();
		xBarBoss = MotherCanvas.w - wBarBoss - 5 - GameCanvas.getIPdx();
		int frameHeight = AvMain.fraHPboss.frameHeight;
		int frameWidth = AvMain.fraHPboss.frameWidth;
		AvMain.fraHPboss.drawFrame(0, xBarBoss, num3, 2, 0, g);
		AvMain.fraHPboss.drawFrame(0, xBarBoss + wBarBoss - frameWidth, num3, 0, 0, g);
		// Middle tile count is width / frameWidth - 2, plus one for any remainder, and the last
		// tile is pinned to end at the right cap. With width 100 and frame 12 that is 7 tiles, the
		// last at +76.
		int num4 = wBarBoss / frameWidth - 2;
		if (wBarBoss % AvMain.fraHPboss.frameWidth != 0)
		{
			num4++;
		}
		for (int i = 0; i < num4; i++)
		{
			int num5 = xBarBoss + 10 + i * frameWidth;
			if (i == num4 - 1)
			{
				num5 = xBarBoss + wBarBoss - 2 * frameWidth;
			}
			AvMain.fraHPboss.drawFrame(1, num5, num3, 0, 0, g);
		}
		if (mainObject.hpPaint > 0)
		{
			// Both fills are at least 5 px wide, so a boss at 0 hp still shows a sliver.
			num2 = mainObject.hpPaint * wBarBoss / mainObject.maxHp;
			if (num2 <= 5)
			{
				num2 = 5;
			}
			else if (num2 > wBarBoss)
			{
				num2 = wBarBoss;
			}
			g.setClip(xBarBoss + wBarBoss - num2, num3, num2, frameHeight);
			bool flag = true;
			if (flag)
			{
				AvMain.fraHPboss_1.drawFrame(0, xBarBoss, num3, 2, 0, g);
				AvMain.fraHPboss_1.drawFrame(0, xBarBoss + wBarBoss - frameWidth, num3, 0, 0, g);
				for (int j = 0; j < num4; j++)
				{
					int num6 = xBarBoss + 10 + j * frameWidth;
					if (j == num4 - 1)
					{
						num6 = xBarBoss + wBarBoss - 2 * frameWidth;
					}
					AvMain.fraHPboss_1.drawFrame(1, num6, num3, 0, 0, g);
				}
			}
			GameCanvas.resetTrans(g);
		}
		num = mainObject.hp * wBarBoss / mainObject.maxHp;
		if (num <= 5)
		{
			num = 5;
		}
		else if (num > wBarBoss)
		{
			num = wBarBoss;
		}
		g.setClip(xBarBoss + wBarBoss - num, num3, num, frameHeight);
		bool flag2 = true;
		if (flag2)
		{
			AvMain.fraHPboss.drawFrame(2, xBarBoss, num3, 2, 0, g);
			AvMain.fraHPboss.drawFrame(2, xBarBoss + wBarBoss - frameWidth, num3, 0, 0, g);
			for (int k = 0; k < num4; k++)
			{
				int num7 = xBarBoss + 10 + k * frameWidth;
				if (k == num4 - 1)
				{
					num7 = xBarBoss + wBarBoss - 2 * frameWidth;
				}
				AvMain.fraHPboss.drawFrame(3, num7, num3, 0, 0, g);
			}
		}
		GameCanvas.resetTrans(g);
		// Below the bar go the name, a skull left of the bar, "hp/maxHp" inside it, and the resist
		// icons.
		AvMain.setTextColor(mainObject.setColorNameMonster(), 0).drawString_border(g, mainObject.name, xBarBoss + wBarBoss, num3 + frameHeight + 1, 1, mFont.pixel_black);
		AvMain.fraSkull.drawFrame(0, xBarBoss - AvMain.fraSkull.frameWidth + 3, num3 - 1, 0, g);
		mFont.small_white.drawString(g, mainObject.hp + "/" + mainObject.maxHp, xBarBoss + wBarBoss - 2, num3 + 2, 1);
		int x = xBarBoss + wBarBoss;
		int y = num3 + frameHeight + 12;
		paintResistIcon(g, mainObject, x, y);
	}

	/// <summary>
	/// Shows the monster panel for 4 s. A different monster category starts the panel to the right
	/// of its resting place by the name width (or the frame width if larger), so it slides in; the
	/// same category only refreshes the timer.
	/// </summary>
	public void set_HPMon(MainObject mon)
	{
		bool flag = true;
		if (monPaintHp != null && mon.idCatMonster == monPaintHp.idCatMonster)
		{
			flag = false;
		}
		monPaintHp = mon;
		timeHPMon = GameCanvas.timeNow + 4000;
		xSHpmon = MotherCanvas.w - 10;
		if (flag)
		{
			if (AvMain.setTextColor(monPaintHp.colorName, 0).getWidth(monPaintHp.name) < AvMain.fraHPMon.frameWidth)
			{
				dxHpmon = xSHpmon + AvMain.fraHPMon.frameWidth;
			}
			else
			{
				dxHpmon = xSHpmon + AvMain.setTextColor(monPaintHp.colorName, 0).getWidth(monPaintHp.name);
			}
		}
		else
		{
			dxHpmon = xSHpmon;
		}
	}

	/// <summary>
	/// A dead monster pulls the deadline 150 ms closer each frame, so its panel goes away sooner.
	/// The slide halves the remaining distance and snaps once within 2 px.
	/// </summary>
	public void update_HPMon()
	{
		if (monPaintHp == null)
		{
			return;
		}
		if (monPaintHp.isDie)
		{
			timeHPMon -= 150;
		}
		if (GameCanvas.timeNow - timeHPMon > 0)
		{
			monPaintHp = null;
			return;
		}
		dxHpmon = (xSHpmon + dxHpmon) / 2;
		if (CRes.abs(dxHpmon - xSHpmon) < 2)
		{
			dxHpmon = xSHpmon;
		}
	}

	public void paint_HPMon(mGraphics g)
	{
		if (monPaintHp == null || GameCanvas.currentScreen != GameCanvas.game)
		{
			return;
		}
		int num = 2 + GameCanvas.getIPdx();
		int num2 = 0;
		int frameWidth = AvMain.fraHPMon.frameWidth;
		xBarMon = dxHpmon - frameWidth - GameCanvas.getIPdx();
		int frameHeight = AvMain.fraHPMon.frameHeight;
		int num3 = num + 8 + frameHeight;
		AvMain.fraHPMon.drawFrame(1, xBarMon, num3, 0, 0, g);
		// The fill is clipped from the right. Below 30 % it blinks, hidden on ticks 10..16 of
		// every 17; for example hpPaint 25 of maxHp 100 blinks.
		if (monPaintHp.hpPaint > 0)
		{
			num2 = monPaintHp.hpPaint * frameWidth / monPaintHp.maxHp;
			if (num2 <= 5)
			{
				num2 = 5;
			}
			else if (num2 > frameWidth)
			{
				num2 = frameWidth;
			}
			int num4 = monPaintHp.hpPaint * 100 / monPaintHp.maxHp;
			g.setClip(xBarMon + frameWidth - num2, num3, num2, frameHeight);
			bool flag = true;
			if (num4 < 30 && GameCanvas.gameTick % 17 >= 10)
			{
				flag = false;
			}
			if (flag)
			{
				AvMain.fraHPMon.drawFrame(0, xBarMon, num3, 0, 0, g);
			}
			GameCanvas.resetTrans(g);
		}
		int x = dxHpmon;
		int align = 1;
		// A name narrower than the bar is centred over it; a wider one is right-aligned at the
		// panel edge.
		if (AvMain.setTextColor(monPaintHp.setColorNameMonster(), 0).getWidth(monPaintHp.name) < AvMain.fraHPMon.frameWidth)
		{
			x = xBarMon + AvMain.fraHPMon.frameWidth / 2;
			align = 2;
		}
		AvMain.setTextColor(monPaintHp.setColorNameMonster(), 0).drawString_border(g, monPaintHp.name, x, num, align, mFont.pixel_black);
		paintResistIcon(g, monPaintHp, dxHpmon - 2, num + 20);
	}

	/// <summary>
	/// Draws the category's resist icons right to left, ending at x, then the level text
	/// right-aligned just left of them. With three icons 9 px wide the step is 10, the icons go at
	/// x-10, x-20 and x-30, and the level ends at x-32.
	/// </summary>
	private static void paintResistIcon(mGraphics g, MainObject obj, int x, int y)
	{
		if (obj == null)
		{
			return;
		}
		CatalogyMonster catalogyMonster = MainMonster.getCatalogyMonster(obj.idCatMonster);
		if (catalogyMonster != null && catalogyMonster.vecResist.size() > 0)
		{
			int num = AvMain.fraResist.frameWidth + 1;
			for (int num2 = catalogyMonster.vecResist.size() - 1; num2 >= 0; num2--)
			{
				Point point = (Point)catalogyMonster.vecResist.elementAt(num2);
				AvMain.fraResist.drawFrame(point.frame, x - (num2 + 1) * num, y + 3, 0, g);
			}
			x = x - num * catalogyMonster.vecResist.size() - 2;
		}
		if (obj.Lv > 0)
		{
			AvMain.setTextColor(obj.setColorNameMonster(), 0).drawString_border(g, Lang.Lv + "." + obj.Lv, x, y, 1, mFont.pixel_black);
		}
	}

	private bool isPaintClanMoney()
	{
		bool result = false;
		if (GameCanvas.currentScreen == GameCanvas.tabClanScr || GameCanvas.currentScreen.typeInven == 1)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// dyMoney slides the panel down one pixel per frame, up to 25, while a popup holds the top
	/// right, and back to 0 otherwise, including when HUD painting is blocked.
	/// </summary>
	public void paint_MyMonney(mGraphics g, mFont f)
	{
		if (GameCanvas.currentScreen == GameCanvas.createCharScr || GameCanvas.currentScreen == GameCanvas.cutSceneScr)
		{
			return;
		}
		if (!isPaint())
		{
			dyMoney--;
			if (dyMoney < 0)
			{
				dyMoney = 0;
			}
		}
		else if (GameScreen.player.isJarSplitting)
		{
			dyMoney--;
			if (dyMoney < 0)
			{
				dyMoney = 0;
			}
		}
		else if (PopupGiaoTiep.vecGiaoTiep.size() > 0 || GameCanvas.requestPopup.vecRequest_mics.size() > 0)
		{
			dyMoney++;
			if (dyMoney >= 25)
			{
				dyMoney = 25;
			}
		}
		else
		{
			dyMoney--;
			if (dyMoney < 0)
			{
				dyMoney = 0;
			}
		}
		int num = Player.ChestcoinPaint;
		int num2 = Player.ChestgemPaint;
		int num3 = Player.ChestbattlePointPaint;
		// On the clan tab or with a clan inventory the clan values are shown and num3 = -1 drops
		// the third row.
		if (isPaintClanMoney())
		{
			num = Player.ClancoinPaint;
			num2 = Player.ClangemPaint;
			num3 = -1;
		}
		// The panel is as wide as the widest row text plus 14, and 25 px tall for two rows or 32
		// px for three.
		int num4 = 14;
		int num5 = num4 + f.getWidth(AvMain.fra_Money.frameWidth + " " + num + " ");
		int num6 = num4 + f.getWidth(AvMain.fra_Money.frameWidth + " " + num2 + " ");
		int num7 = (num5 <= num6) ? num6 : num5;
		int num8 = 0;
		int num9 = 25;
		if (num3 >= 0)
		{
			num8 = num4 + f.getWidth(AvMain.fra_Money.frameWidth + " " + num3 + " ");
			if (num8 > num7)
			{
				num7 = num8;
			}
			num9 = 32;
		}
		yMonney = GameCanvas.getIPdx();
		xMonney = MotherCanvas.w - num7 - yMonney - GameCanvas.getIPdx();
		yMonney += dyMoney;
		int num10 = yMonney + 3;
		int num11 = yMonney + num9 - AvMain.fra_Money.frameHeight - 3;
		int num12 = 0;
		if (num3 >= 0)
		{
			num10 = yMonney + 3;
			num11 = yMonney + 12;
			num12 = yMonney + num9 - AvMain.fra_Money.frameHeight - 3;
		}
		// The button-style background is drawn only off the game screen.
		if (GameCanvas.currentScreen != GameCanvas.game)
		{
			AvMain.paintbutton_vuong(g, 0, xMonney, yMonney, num7, num9);
		}
		AvMain.fra_Money.drawFrame(0, xMonney + num4 / 2, num10, 0, g);
		AvMain.fra_Money.drawFrame(1, xMonney + num4 / 2, num11, 0, g);
		if (num3 >= 0)
		{
			AvMain.fra_Money.drawFrame(2, xMonney + num4 / 2, num12, 0, g);
		}
		int num13 = xMonney + num4 / 2 + AvMain.fra_Money.frameWidth;
		f.drawString(g, string.Empty + num, num13, num10, 0);
		f.drawString(g, string.Empty + num2, num13, num11, 0);
		if (num3 >= 0)
		{
			f.drawString(g, string.Empty + num3, num13, num12, 0);
		}
	}

	/// <summary>
	/// Dispatches every command created here by index, and calls the base handler afterwards in all
	/// cases.
	/// </summary>
	public override void commandPointer(int index, int subIndex)
	{
		switch (index)
		{
		case 0:
			GameScreen.player.isCheat_XuyenTuong = !GameScreen.player.isCheat_XuyenTuong;
			break;
		case 1:
			break;
		case 2:
			break;
		case 3:
			GameCanvas.tabInven.setTypeInven(0);
			GameCanvas.tabAllScr.Show(GameCanvas.game);
			break;
		case 4:
			// Each respawn choice (0 village, 1 gem, 2 time) opens and closes the waiting dialog
			// within this same call, around the request.
			GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
			GlobalService.gI().respawn_Player(0);
			GameCanvas.end_Dialog("PaintInfoGameScreen commandPointer 4");
			break;
		case 5:
			GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
			GlobalService.gI().respawn_Player(1);
			GameCanvas.end_Dialog("PaintInfoGameScreen commandPointer 5");
			break;
		case 6:
			setMenuPK();
			break;
		case 7:
			// subIndex is the chosen PK type, or -1 from the remove entry of setMenuPK.
			GlobalService.gI().changeTypePk((sbyte)subIndex);
			GameCanvas.menuCur.isShowMenu = false;
			break;
		case 8:
			GameCanvas.menuCur.isShowMenu = false;
			break;
		case 9:
			break;
		case 10:
			break;
		case 11:
			startQuickMenu();
			break;
		case 12:
			GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
			GlobalService.gI().respawn_Player(2);
			GameCanvas.end_Dialog("PaintInfoGameScreen commandPointer 12");
			break;
		case 13:
			if (GameScreen.objFocus != null)
			{
				GameScreen.objFocus.Giaotiep();
			}
			break;
		case 14:
			if (GameScreen.player != null)
			{
				GameScreen.player.nextFocus();
			}
			break;
		case 15:
			GlobalService.gI().activeOverpower();
			break;
		case 16:
			GlobalService.gI().saothan();
			break;
		case 17:
			if (GameScreen.player == null)
			{
				return;
			}
			if (GameScreen.player.isMount)
			{
				// Before unmounting, the mount's auto-use potion is removed from the auto HP/MP
				// list.
				Player.remove_auto_mp_hp(Player.potion_mount_autouse);
				GlobalService.gI().mount_remove();
			}
			break;
		case 18:
			GameCanvas.tabChatScr.idSelect = 0;
			GameCanvas.tabChatScr.Show(GameCanvas.game);
			break;
		case 19:
			doAuto();
			break;
		case 50:
			switch (subIndex)
			{
			case 0:
				isNoUI = !isNoUI;
				break;
			case 1:
				GameScreen.player.istestSkill = !GameScreen.player.istestSkill;
				break;
			case 2:
				GameCanvas.isShowText = !GameCanvas.isShowText;
				break;
			case 3:
				MainObject.isShowId = !MainObject.isShowId;
				break;
			}
			break;
		}
		base.commandPointer(index, subIndex);
	}

	public static void setShowInfo(bool iss)
	{
		isPaint_CharInfo = iss;
		isPaint_PointerMove = iss;
		isPaint_PointerSkill = iss;
	}

	/// <summary>
	/// Returns false whenever a dialog, menu, sub-dialog, tab screen, player list, item list,
	/// gift-login screen or chat text field is on top; paint uses it to hide the controls.
	/// </summary>
	public static bool isPaint()
	{
		bool result = true;
		if (GameCanvas.currentDialog != null)
		{
			result = false;
		}
		else if (GameCanvas.menuCur.isShowMenu)
		{
			result = false;
		}
		else if (GameCanvas.subDialog != null)
		{
			result = false;
		}
		if (GameCanvas.isTabScreen())
		{
			result = false;
		}
		if (GameCanvas.currentScreen == GameCanvas.listplayerScr)
		{
			result = false;
		}
		if (GameCanvas.currentScreen == GameCanvas.listItemScr)
		{
			result = false;
		}
		if (GameCanvas.currentScreen == GameCanvas.giftloginScr)
		{
			result = false;
		}
		if (ChatTextField.isShow)
		{
			result = false;
		}
		return result;
	}

	public void setMenuPK()
	{
		mVector vecCmd = new mVector("setMenuP");
		// fraPk holds three frames per PK type, so nFrame / 3 types; 12 frames gives 4. The
		// player's current type is left out, and a remove entry is added only when a type is set.
		int num = AvMain.fraPk.nFrame / 3;
		for (int i = 0; i < num; i++)
		{
			if (GameScreen.player.typePK != i)
			{
				iCommand cmd = new iCommand(string.Empty, 7, i, (AvMain)this);
				cmd.setFraCaption(AvMain.fraPk, 3, i * 3, 1, 0, 0, true);
				vecCmd.addElement(cmd);
			}
		}
		if (GameScreen.player.typePK != -1)
		{
			iCommand cmdRemove = new iCommand(Lang.cmdThao, 7, -1, (AvMain)this);
			vecCmd.addElement(cmdRemove);
		}
		GameCanvas.menu.startAt(vecCmd, 2, Lang.change_pk, true);
	}

	/// <summary>
	/// Picks the object under a world point. Each candidate's box is x ± 8, from its y up to h + dy
	/// + 15, plus 15 for typeObject 0, 18 when mounted, 10 for a badge with clan level below 3, and
	/// 19 each for an icon board and a quest.
	/// </summary>
	public MainObject setObjectClick(int x, int y)
	{
		MainObject result = null;
		mVector vecClick = new mVector();
		for (int i = 0; i < GameScreen.vecplayers.size(); i++)
		{
			MainObject mainObject = (MainObject)GameScreen.vecplayers.elementAt(i);
			if (mainObject == null || mainObject.returnAction())
			{
				continue;
			}
			if (mainObject.checkIsItem() || mainObject == GameScreen.player)
			{
				continue;
			}
			int num = 8;
			int num2 = mainObject.h + mainObject.dy + 15;
			if (mainObject.typeObject == 0)
			{
				num2 += 15;
			}
			if (mainObject.isMount)
			{
				num2 += 18;
			}
			if ((mainObject.iconBoard > -1 || mainObject.typeQuest > 0) && mainObject.clan != null && mainObject.clan.levelInClan < 3)
			{
				num2 += 10;
			}
			if (mainObject.iconBoard > -1)
			{
				num2 += 19;
			}
			if (mainObject.typeQuest > 0)
			{
				num2 += 19;
			}
			// For example h 40, dy 0, typeObject 0 and mounted give 40 + 15 + 15 + 18 = 88 px
			// above the feet.
			if (x >= mainObject.x - num && x <= mainObject.x + num && y <= mainObject.y && y >= mainObject.y - num2)
			{
				vecClick.addElement(mainObject);
			}
		}
		if (vecClick.size() > 0)
		{
			int num3 = 0;
			for (int j = 0; j < vecClick.size(); j++)
			{
				MainObject mainObject2 = (MainObject)vecClick.elementAt(j);
				if (mainObject2 != null)
				{
					// The highest setTypeFocus score wins and ties keep the earlier object. A
					// score of 0 or less is never chosen, because the best score starts at 0 and
					// must be strictly exceeded.
					int num4 = Player.setTypeFocus(mainObject2);
					if (num4 > num3)
					{
						result = mainObject2;
						num3 = num4;
					}
				}
			}
		}
		return result;
	}

	public static void startQuickMenu()
	{
		GameCanvas.quickmenu.startAt();
	}

	/// <summary>
	/// Queues an alert: type -1 goes to vec_svAlert, every other type to vec_svAlert_chatworld. A
	/// queue over 15 drops its oldest entry first, so each holds at most 16.
	/// </summary>
	public void startServerAlert(string str, string info, int color, int type)
	{
		Point point = new Point();
		point.color = color;
		point.type = (sbyte)type;
		point.name = str;
		point.info = info;
		yto_svAlert = MotherCanvas.h - 14 - GameCanvas.getIPdx();
		if (type != -1)
		{
			if (type == 2)
			{
				if (vec_svAlert_chatworld.size() > 15)
				{
					vec_svAlert_chatworld.removeElementAt(0);
				}
				vec_svAlert_chatworld.addElement(point);
			}
			else
			{
				if (vec_svAlert_chatworld.size() > 15)
				{
					vec_svAlert_chatworld.removeElementAt(0);
				}
				vec_svAlert_chatworld.addElement(point);
			}
		}
		else
		{
			if (vec_svAlert.size() > 15)
			{
				vec_svAlert.removeElementAt(0);
			}
			vec_svAlert.addElement(point);
		}
		isPaint_svAlert = true;
	}

	/// <summary>
	/// Strip state machine: slide up 1 px per frame to the target, take the next alert (the -1
	/// queue first), scroll it in, hold, scroll it out, then repeat or set the target below the
	/// screen.
	/// </summary>
	public void updateServerAlert()
	{
		if (y_svAlert > yto_svAlert)
		{
			y_svAlert--;
			strSvAlert = string.Empty;
			infoSvAlert = string.Empty;
			return;
		}
		// The first downward step clears isPaint_svAlert, which stops these updates, so the strip
		// disappears at once instead of sliding; the next alert slides it up from there.
		if (y_svAlert < yto_svAlert)
		{
			y_svAlert++;
			strSvAlert = string.Empty;
			infoSvAlert = string.Empty;
			isPaint_svAlert = false;
			return;
		}
		if (strSvAlert.Equals(string.Empty))
		{
			if (vec_svAlert.size() > 0)
			{
				Point point = (Point)vec_svAlert.elementAt(0);
				f_svAlert = AvMain.setTextColor(point.color, 0);
				type_svAlert = point.type;
				strSvAlert = point.name;
				vec_svAlert.removeElementAt(0);
				// Text starts just past the right edge, and its width includes 20 px for the icon
				// on every type except -1.
				xt_svAlert = MotherCanvas.w + 5;
				wt_svAlert = f_svAlert.getWidth(strSvAlert) + ((type_svAlert != -1) ? 20 : 0);
			}
			else if (vec_svAlert_chatworld.size() > 0)
			{
				Point point2 = (Point)vec_svAlert_chatworld.elementAt(0);
				f_svAlert = AvMain.setTextColor(point2.color, 0);
				type_svAlert = point2.type;
				strSvAlert = point2.name;
				infoSvAlert = point2.info;
				vec_svAlert_chatworld.removeElementAt(0);
				xt_svAlert = MotherCanvas.w + 5;
				wt_svAlert = f_svAlert.getWidth(strSvAlert + infoSvAlert) + ((type_svAlert != -1) ? 20 : 0);
			}
		}
		if (strSvAlert.Equals(string.Empty))
		{
			return;
		}
		// Scrolling stops at x 10, or further left for text wider than the screen, so that its end
		// rests 5 px from the right. A 600 px text on a 480 px screen stops at -125 and ends at
		// 475.
		int num = 10;
		if (wt_svAlert > MotherCanvas.w - 10)
		{
			num = MotherCanvas.w - 5 - wt_svAlert;
		}
		if (xt_svAlert > num)
		{
			xt_svAlert -= 2;
			// While scrolling in, the 500 ms hold is pushed forward every frame. Type 1 keeps
			// whatever hold time was left from before.
			if (type_svAlert != 1)
			{
				time_showText = GameCanvas.timeNow + 500;
			}
		}
		else if (xt_svAlert <= num && GameCanvas.timeNow - time_showText > 0)
		{
			// After the hold the text leaves at 4 px per frame. Once fully off and with both
			// queues empty, the target moves below the screen.
			if (xt_svAlert + wt_svAlert > 0)
			{
				xt_svAlert -= 4;
				return;
			}
			strSvAlert = string.Empty;
			infoSvAlert = string.Empty;
			if (vec_svAlert.size() <= 0 && vec_svAlert_chatworld.size() <= 0)
			{
				yto_svAlert = MotherCanvas.h + 5;
			}
		}
	}

	public void paintServerAlert(mGraphics g)
	{
		g.setColor(color_black);
		g.fillRect(x_svAlert, y_svAlert, MotherCanvas.w, 14 + GameCanvas.getIPdx());
		f_svAlert.drawString(g, string.Empty + strSvAlert, xt_svAlert + ((type_svAlert != -1) ? 20 : 0), y_svAlert + 1, 0);
		if (type_svAlert == -1)
		{
			return;
		}
		if (type_svAlert == 1)
		{
			// The speaker image is fetched on the first paint that needs it and drawn from the
			// next frame on.
			if (img_loa != null && img_loa.img != null)
			{
				g.drawImage(img_loa.img, xt_svAlert, y_svAlert + 1, 0);
			}
			else
			{
				img_loa = ObjectData.getImageAll(2, 90, ObjectData.hashImagePotion);
			}
		}
		if (type_svAlert == 2 && AvMain.imgTab != null)
		{
			g.drawRegion(AvMain.imgTab[16], 0, 0, 14, 16, 0, xt_svAlert, y_svAlert - 1, 0);
		}
		int width = f_svAlert.getWidth(strSvAlert);
		// The info text follows the alert text in the default colour, starting where the alert
		// text ends.
		AvMain.setTextColor(0, 0).drawString(g, string.Empty + infoSvAlert, xt_svAlert + ((type_svAlert != -1) ? 20 : 0) + width, y_svAlert + 1, 0);
	}

	/// <summary>
	/// Wraps the text at half the screen width. Several lines are left-aligned from the centre, and
	/// a single line is right-aligned at the right edge. It shows for 2 s.
	/// </summary>
	public void startInfoQuest(string str)
	{
		strQuest = mFont.pixel_white.splitFontArray(str, MotherCanvas.hw);
		if (strQuest.Length > 1)
		{
			xQuest = MotherCanvas.hw - 5 - GameCanvas.getIPdx();
			align = 0;
		}
		else
		{
			xQuest = MotherCanvas.w - 5 - GameCanvas.getIPdx();
			align = 1;
		}
		yQuest = 2 + GameCanvas.getIPdx();
		isPaint_InfoQuest = true;
		time_showQuest = GameCanvas.timeNow + 2000;
	}

	private void paintInfoQuest(mGraphics g)
	{
		// Expiry is checked while painting, so the text clears on the first paint after its 2 s.
		if (GameCanvas.timeNow - time_showQuest > 0)
		{
			isPaint_InfoQuest = false;
			strQuest = null;
		}
		else if (strQuest != null)
		{
			for (int i = 0; i < strQuest.Length; i++)
			{
				mFont.pixel_white.drawString_border(g, strQuest[i], xQuest, yQuest + i * GameCanvas.hText, align, mFont.pixel_black);
			}
		}
	}

	/// <summary>
	/// Queues a notice, keeping at most 11. The colour is a single field, so the last call's colour
	/// applies to whichever notice is drawn.
	/// </summary>
	public void startNotify(string str, int color)
	{
		if (vec_Notify.size() > 10)
		{
			vec_Notify.removeElementAt(0);
		}
		fontNotify = AvMain.setTextColor(color, 1);
		vec_Notify.addElement(str);
		isPaint_Notify = true;
	}

	/// <summary>
	/// A notice falls from the top edge (dyNotify starts at -yNotify), gaining speed every second
	/// tick. It stops at yNotify, holds 2 s, then flies up with falling speed until it is 40 px
	/// above the top, and the next one starts.
	/// </summary>
	private void updateNotify()
	{
		if (vec_Notify.size() > 0 && strNotify.Equals(string.Empty))
		{
			strNotify = (string)vec_Notify.elementAt(0);
			vec_Notify.removeElementAt(0);
			xNotify = MotherCanvas.hw;
			yNotify = MainTab.yPaintInTab - 50;
			if (yNotify < 15)
			{
				yNotify = 15;
			}
			dyNotify = -yNotify;
			vyNotify = 1;
			time_showNotify = GameCanvas.timeNow + 2000;
		}
		if (strNotify.Equals(string.Empty))
		{
			return;
		}
		if (GameCanvas.timeNow - time_showNotify > 0)
		{
			if (yNotify + dyNotify < -40)
			{
				strNotify = string.Empty;
				if (vec_Notify.size() <= 0)
				{
					isPaint_Notify = false;
				}
			}
			else
			{
				if (GameCanvas.gameTick % 2 == 0)
				{
					vyNotify--;
				}
				dyNotify += vyNotify;
			}
		}
		else
		{
			if (dyNotify != 0 && GameCanvas.gameTick % 2 == 0)
			{
				vyNotify++;
			}
			if (dyNotify + vyNotify >= 0)
			{
				dyNotify = 0;
				vyNotify = 0;
			}
			else
			{
				// The hold deadline keeps being pushed while the notice falls, so the 2 s count
				// starts when it lands.
				time_showNotify = GameCanvas.timeNow + 2000;
				dyNotify += vyNotify;
			}
		}
	}

	private void paintNotify(mGraphics g)
	{
		fontNotify.drawString(g, string.Empty + strNotify, xNotify, yNotify + dyNotify, 2);
	}

	/// <summary>
	/// Clears every text and queue and also drops phuban_Info, which makes the dungeon bars and
	/// panels stop drawing.
	/// </summary>
	public void removeAll_svNotify()
	{
		strQuest = null;
		strNotify = (strSvAlert = string.Empty);
		isPaint_InfoQuest = false;
		isPaint_Notify = false;
		isPaint_svAlert = false;
		vec_Notify.removeAllElements();
		vec_svAlert.removeAllElements();
		vec_svAlert_chatworld.removeAllElements();
		phuban_Info = null;
	}

	/// <summary>
	/// Asks the server for death info at most every 500 ms while hp is 0 or less before the dead
	/// flag is set, or while dead, not teleporting and not returning to the village. It does not
	/// ask while the revive view and a dialog are both up, on the create screen or on the
	/// mapThachDau map.
	/// </summary>
	private void updateShowHoiSinh()
	{
		if (GameCanvas.currentScreen == GameCanvas.createCharScr || GameCanvas.loadmap.mapThachDau() || GameScreen.player == null)
		{
			return;
		}
		if (!GameScreen.player.isDie && GameScreen.player.hp <= 0)
		{
			if (!isPaint_hoisinh || GameCanvas.currentDialog == null)
			{
				if (GameCanvas.timeNow - timerequest > 0)
				{
					GlobalService.gI().request_infoDie();
					timerequest = GameCanvas.timeNow + 500;
				}
			}
		}
		else
		{
			if (!GameScreen.player.isDie || GameScreen.player.inTeleport || GameScreen.player.isHoiSinhVeLang)
			{
				return;
			}
			if (!isPaint_hoisinh || GameCanvas.currentDialog == null)
			{
				if (GameCanvas.timeNow - timerequest > 0)
				{
					GlobalService.gI().request_infoDie();
					timerequest = GameCanvas.timeNow + 500;
				}
			}
		}
	}

	/// <summary>
	/// Places the chat field centred in the given width (capped at a quarter screen), leaving room
	/// for the change button on its right. The chat box, a third of the screen tall, sits directly
	/// above it. All four lists share that rectangle.
	/// </summary>
	private void setChatTextField(int x, int y, int w)
	{
		int num = w;
		if (num > MotherCanvas.w4)
		{
			num = MotherCanvas.w4;
		}
		tfChat = new TField();
		tfChat.title = Lang.chat;
		tfChat.isChangeFocus = false;
		tfChat.width = num - imgBtn_icon[1].frameWidth - 2;
		tfChat.x = x + w / 2 - tfChat.width / 2 - imgBtn_icon[1].frameWidth / 2 - 1;
		tfChat.y = y;
		tfChat.setFocus(false);
		tfChat.setMaxTextLenght(70);
		tfChat.setStringNull(Lang.chat);
		xChangeChat = tfChat.x + tfChat.width + 2;
		yChangeChat = tfChat.y;
		btn_Chat_change = new Button(xChangeChat, yChangeChat, 2, imgBtn_icon[1], imgBtn_focus_icon[1], false);
		wKhungChat = tfChat.width - 4;
		hKhungChat = MotherCanvas.h / 3;
		xKhungChat = tfChat.x + 2;
		yKhungChat = tfChat.y - hKhungChat;
		dyKhungChat = hKhungChat;
		listKhungChat = new ListNew(xKhungChat, yKhungChat, wKhungChat, hKhungChat, 0, 0, 0, true);
		scrollKhungChat.setInfo(xKhungChat + wKhungChat, yKhungChat, hKhungChat, color_gray_light_bg);
		listKhungChat_world = new ListNew(xKhungChat, yKhungChat, wKhungChat, hKhungChat, 0, 0, 0, true);
		scrollKhungChat_world.setInfo(xKhungChat + wKhungChat, yKhungChat, hKhungChat, color_gray_light_bg);
		listKhungChat_infochientruong = new ListNew(xKhungChat, yKhungChat, wKhungChat, hKhungChat, 0, 0, 0, true);
		scrollKhungChat_infochientruong.setInfo(xKhungChat + wKhungChat, yKhungChat, hKhungChat, color_gray_light_bg);
		listInfochientruong = new ListNew(xKhungChat, yKhungChat, wKhungChat, hKhungChat, 0, 0, 0, true);
		scrollInfochientruong.setInfo(xKhungChat + wKhungChat, yKhungChat, hKhungChat, color_gray_light_bg);
	}

	/// <summary>
	/// Cycles chat types: with a clan 0, 1, 2, 0; in a type 2 dungeon without a clan 0, 1, 4, 0,
	/// since 2 and 3 jump to 4; otherwise it toggles 0 and 1. The text is then cleared and the
	/// matching placeholder shown.
	/// </summary>
	private void doChangeChat()
	{
		if (GameScreen.player != null)
		{
			if (GameScreen.player.clan != null)
			{
				typeChat++;
				if (typeChat > 2)
				{
					typeChat = 0;
				}
			}
			else
			{
				bool flag = false;
				if (phuban_Info != null && phuban_Info.type_PB == 2)
				{
					flag = true;
				}
				if (flag)
				{
					typeChat++;
					if (typeChat > 4)
					{
						typeChat = 0;
					}
					else if (typeChat >= 2)
					{
						typeChat = 4;
					}
				}
				else
				{
					typeChat = ((typeChat != 1) ? ((sbyte)1) : ((sbyte)0));
				}
			}
		}
		tfChat.clearAllText();
		if (typeChat == 4)
		{
			tfChat.setStringNull(Lang.chientruong);
		}
		else if (typeChat == 1)
		{
			tfChat.setStringNull(Lang.chatWorld);
		}
		else if (typeChat == 2)
		{
			tfChat.setStringNull(Lang.chatclan);
		}
		else
		{
			tfChat.setStringNull(Lang.chat);
		}
	}

	/// <summary>
	/// Scrolls listKhungChat to the bottom of the current vector unless the reader has scrolled up
	/// (isChatMessMore).
	/// </summary>
	public void doToEnd()
	{
		if (!isChatMessMore)
		{
			mVector vecKhungChat = getVecKhungChat();
			listKhungChat.setToX(ChatDetail.getH(vecKhungChat.size(), vecKhungChat));
		}
	}

	/// <summary>
	/// Falls back to the world vector when clan chat has no clan or type 4 has no dungeon info.
	/// </summary>
	private mVector getVecKhungChat()
	{
		if (typeChat == 2 && GameScreen.player.clan != null)
		{
			return GameScreen.player.clan.vecChat;
		}
		if (typeChat == 4 && phuban_Info != null)
		{
			return phuban_Info.vecInfo;
		}
		return vecChatWorld;
	}

	private void updateListKhungChat()
	{
		if (typeChat == 2)
		{
			listKhungChat.moveCamera();
			scrollKhungChat.setYScrool(listKhungChat.cmx, listKhungChat.cmxLim);
			// The view counts as at the bottom once it is within half a box of the limit. With
			// cmxLim 300 and box height 100, any cmx above 250 clears isChatMessMore.
			if (listKhungChat.cmx > listKhungChat.cmxLim - hKhungChat / 2)
			{
				isChatMessMore = false;
			}
			else
			{
				isChatMessMore = true;
			}
		}
		if (typeChat == 1)
		{
			listKhungChat_world.moveCamera();
			scrollKhungChat_world.setYScrool(listKhungChat_world.cmx, listKhungChat_world.cmxLim);
			if (listKhungChat_world.cmx > listKhungChat_world.cmxLim - hKhungChat / 2)
			{
				isChatMessMore = false;
			}
			else
			{
				isChatMessMore = true;
			}
		}
		if (typeChat == 4)
		{
			listKhungChat_infochientruong.moveCamera();
			scrollKhungChat_infochientruong.setYScrool(listKhungChat_infochientruong.cmx, listKhungChat_infochientruong.cmxLim);
		}
		if (phuban_Info != null && ispaintPhubangBar())
		{
			listInfochientruong.moveCamera();
			scrollInfochientruong.setYScrool(listInfochientruong.cmx, listInfochientruong.cmxLim);
		}
	}

	/// <summary>
	/// While a chat list is open dyKhungChat halves each frame, 100, 50, 25, 12, 6, 3, 1, 0, which
	/// gives the slide-in. Type 0 resets it to full height so the next open slides again.
	/// </summary>
	private void updatePoiterListKhungChat()
	{
		if (typeChat == 2)
		{
			listKhungChat.update_Pos_UP_DOWN();
			if (dyKhungChat > 0)
			{
				dyKhungChat /= 2;
				if (dyKhungChat <= 0)
				{
					dyKhungChat = 0;
				}
			}
		}
		else if (typeChat == 1)
		{
			listKhungChat_world.update_Pos_UP_DOWN();
			if (dyKhungChat > 0)
			{
				dyKhungChat /= 2;
				if (dyKhungChat <= 0)
				{
					dyKhungChat = 0;
				}
			}
		}
		else if (typeChat == 4)
		{
			listKhungChat_infochientruong.update_Pos_UP_DOWN();
			if (dyKhungChat > 0)
			{
				dyKhungChat /= 2;
				if (dyKhungChat <= 0)
				{
					dyKhungChat = 0;
				}
			}
		}
		else
		{
			dyKhungChat = hKhungChat;
		}
		// Only pointer 0 tapping the change button cycles the chat type.
		if (GameCanvas.isPointer(btn_Chat_change.x, btn_Chat_change.y, btn_Chat_change.w, btn_Chat_change.h, 0) && GameCanvas.isPointerSelect[0])
		{
			doChangeChat();
		}
		btn_Chat_change.updatePointer();
	}

	private void paint_KhungChat(mGraphics g)
	{
		// The background follows dyKhungChat. The contents are clipped to the box and shifted up
		// by the list scroll, and are drawn only once the slide has finished.
		AvMain.paint_MainTab(g, xKhungChat, yKhungChat + dyKhungChat, wKhungChat, hKhungChat + tfChat.height - 4, -1, 0, 0, true);
		g.setClip(xKhungChat, yKhungChat, wKhungChat, hKhungChat);
		if (typeChat == 2 && dyKhungChat == 0)
		{
			if (listKhungChat.cmxLim > 0)
			{
				scrollKhungChat.paint(g);
			}
			g.translate(0, -listKhungChat.cmx);
			mVector vecKhungChat = getVecKhungChat();
			ChatDetail.chatClanPaint(g, vecKhungChat, xKhungChat + 5, yKhungChat, wKhungChat - 10, yKhungChat + listKhungChat.cmx, yKhungChat + hKhungChat + listKhungChat.cmx);
		}
		if (typeChat == 1 && dyKhungChat == 0)
		{
			if (listKhungChat_world.cmxLim > 0)
			{
				scrollKhungChat_world.paint(g);
			}
			g.translate(0, -listKhungChat_world.cmx);
			mVector vecKhungChat2 = getVecKhungChat();
			ChatDetail.chatClanPaint(g, vecKhungChat2, xKhungChat + 5, yKhungChat, wKhungChat - 10, yKhungChat + listKhungChat_world.cmx, yKhungChat + hKhungChat + listKhungChat_world.cmx);
		}
		if (typeChat == 4 && dyKhungChat == 0)
		{
			g.translate(0, -listKhungChat_infochientruong.cmx);
			mVector vecKhungChat3 = getVecKhungChat();
			// Ranking rows are fontHeight + 5 tall. Even rows get a stripe, darker brown for the
			// player's own row, with rank, name and points columns.
			for (int i = 0; i < vecKhungChat3.size(); i++)
			{
				InfoMemList infoMemList = (InfoMemList)vecKhungChat3.elementAt(i);
				if (infoMemList == null)
				{
					continue;
				}
				mFont font = AvMain.setTextColor(infoMemList.color_name, 0);
				int num = yKhungChat + dyKhungChat + i * (font.getHeight() + 5);
				int num2 = num + 2;
				if (i % 2 == 0)
				{
					if (infoMemList.isMe)
					{
						g.setColor(color_brown_dark_bg_select);
					}
					else
					{
						g.setColor(color_gray_dark_bg);
					}
					g.fillRect(xKhungChat, num, wKhungChat, font.getHeight() + 5);
				}
				int num3 = xKhungChat + 5 + 7;
				int num4 = xKhungChat + wKhungChat / 2 - 10;
				int num5 = xKhungChat + wKhungChat - 10;
				font.drawString(g, string.Empty + infoMemList.rank, num3, num2, 2);
				font.drawString(g, string.Empty + infoMemList.name, num4, num2, 2);
				font.drawString(g, string.Empty + infoMemList.chientruong_point, num5, num2, 1);
			}
			GameCanvas.resetTrans(g);
			if (listKhungChat_infochientruong.cmxLim > 0)
			{
				scrollKhungChat_infochientruong.paint(g);
			}
			doRequestInfoPhuBang();
		}
		// In type 4 a header line and icons for the rank, name and point columns sit just below
		// the box.
		GameCanvas.resetTrans(g);
		if (typeChat == 4)
		{
			g.setColor(color_red_dark_bg);
			g.drawLine(xKhungChat, yKhungChat + dyKhungChat + hKhungChat, xKhungChat + wKhungChat, yKhungChat + dyKhungChat + hKhungChat);
			int num6 = xKhungChat + 5 + 7;
			int num7 = xKhungChat + wKhungChat / 2 - 10;
			int num8 = xKhungChat + wKhungChat - 7 - 10;
			int num9 = yKhungChat + dyKhungChat + hKhungChat + tfChat.height / 2 - 1;
			AvMain.fraRank.drawFrame(1, num6, num9 - 1, 0, 3, g);
			g.drawRegion(AvMain.imgTab[5], 0, 16, 14, 16, 0, num7, num9, 3);
			AvMain.fraIconNpc.drawFrame(1, num8, num9, 0, 3, g);
		}
		// The more-messages arrow shows on 14 of every 17 ticks while the reader is scrolled up.
		if (typeChat != 4 && isChatMessMore && dyKhungChat == 0 && GameCanvas.gameTick % 17 < 14)
		{
			AvMain.fraSmallArrow.drawFrame(0, xKhungChat + wKhungChat - AvMain.fraSmallArrow.frameWidth - 4, yKhungChat + hKhungChat - AvMain.fraSmallArrow.frameHeight, 1, g);
		}
	}

	/// <summary>
	/// Both checks read phuban_Info.type_PB; type 1 or 2 draws the score bar and type 3 the timer
	/// bar.
	/// </summary>
	public static bool ispaintPhubangBar()
	{
		if (GameCanvas.loadmap.mapPhuBang())
		{
			if (phuban_Info.type_PB == 1)
			{
				return true;
			}
			if (phuban_Info.type_PB == 2)
			{
				return true;
			}
		}
		return false;
	}

	public static bool ispaintPhubangTime()
	{
		if (GameCanvas.loadmap.mapPhuBang() && phuban_Info.type_PB == 3)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Draws the score bar centred on x, clamped between the HP bar image and the right edge, and
	/// at least one centre piece plus four tiles wide. Each half is tiled outward from the centre.
	/// Team 1 fills leftward from the centre and team 2 rightward, each as points * halfWidth /
	/// maxPoint.
	/// </summary>
	public static void paintPhuBanBar(mGraphics g, int x, int y, int w)
	{
		if (phuban_Info == null)
		{
			return;
		}
		if (w < AvMain.fra_PVE_Bar_1.frameWidth + AvMain.fra_PVE_Bar_0.frameWidth * 4)
		{
			w = AvMain.fra_PVE_Bar_1.frameWidth + AvMain.fra_PVE_Bar_0.frameWidth * 4;
		}
		if (x > MotherCanvas.w - w / 2 - 5)
		{
			x = MotherCanvas.w - w / 2 - 5;
		}
		if (x < AvMain.imgHpBar_0.getWidth() + w / 2 + 2)
		{
			x = AvMain.imgHpBar_0.getWidth() + w / 2 + 2;
		}
		int frameHeight = AvMain.fra_PVE_Bar_0.frameHeight;
		int num = y + frameHeight + 5;
		if (ispaintPhubangBar())
		{
			int frameWidth = AvMain.fra_PVE_Bar_1.frameWidth;
			int num2 = w / 2 - frameWidth / 2;
			int num3 = x - w / 2;
			int num4 = x + frameWidth / 2;
			int num5 = y + 3;
			int num6 = num2 - AvMain.fra_PVE_Bar_0.frameWidth;
			int num7 = num6 / AvMain.fra_PVE_Bar_0.frameWidth;
			if (num6 % AvMain.fra_PVE_Bar_0.frameWidth > 0)
			{
				num7++;
			}
			for (int i = 0; i < num7; i++)
			{
				if (i < num7 - 1)
				{
					AvMain.fra_PVE_Bar_0.drawFrame(1, num3 + AvMain.fra_PVE_Bar_0.frameWidth + i * AvMain.fra_PVE_Bar_0.frameWidth, num5, 0, g);
				}
				else
				{
					AvMain.fra_PVE_Bar_0.drawFrame(1, num3 + num6, num5, 0, g);
				}
				if (i < num7 - 1)
				{
					AvMain.fra_PVE_Bar_0.drawFrame(1, num4 + i * AvMain.fra_PVE_Bar_0.frameWidth, num5, 0, g);
				}
				else
				{
					AvMain.fra_PVE_Bar_0.drawFrame(1, num4 + num6 - AvMain.fra_PVE_Bar_0.frameWidth, num5, 0, g);
				}
			}
			AvMain.fra_PVE_Bar_0.drawFrame(0, num3, num5, 2, g);
			AvMain.fra_PVE_Bar_0.drawFrame(0, num4 + num6, num5, 0, g);
			if (phuban_Info.pointTeam1 > 0)
			{
				int num8 = 2;
				int num9 = 3;
				if (phuban_Info.color_1 == 4)
				{
					num8 = 4;
					num9 = 5;
				}
				// With a half width of 40, pointTeam1 25 and maxPoint 100 the left fill is 10 px.
				// Colour 4 switches to frames 4/5, the others use 2/3.
				int num10 = phuban_Info.pointTeam1 * num2 / phuban_Info.maxPoint;
				if (num10 < 0)
				{
					num10 = 0;
				}
				if (num10 > num2)
				{
					num10 = num2;
				}
				g.setClip(num3 + num2 - num10, num5, num10, frameHeight);
				for (int j = 0; j < num7; j++)
				{
					if (j < num7 - 1)
					{
						AvMain.fra_PVE_Bar_0.drawFrame(num9, num3 + AvMain.fra_PVE_Bar_0.frameWidth + j * AvMain.fra_PVE_Bar_0.frameWidth, num5, 0, g);
					}
					else
					{
						AvMain.fra_PVE_Bar_0.drawFrame(num9, num3 + num6, num5, 0, g);
					}
				}
				AvMain.fra_PVE_Bar_0.drawFrame(num8, num3, num5, 2, g);
				GameCanvas.resetTrans(g);
			}
			if (phuban_Info.pointTeam2 > 0)
			{
				int num11 = 2;
				int num12 = 3;
				if (phuban_Info.color_2 == 4)
				{
					num11 = 4;
					num12 = 5;
				}
				int num13 = phuban_Info.pointTeam2 * num2 / phuban_Info.maxPoint;
				if (num13 < 0)
				{
					num13 = 0;
				}
				if (num13 > num2)
				{
					num13 = num2;
				}
				g.setClip(num4, num5, num13, frameHeight);
				for (int k = 0; k < num7; k++)
				{
					if (k < num7 - 1)
					{
						AvMain.fra_PVE_Bar_0.drawFrame(num12, num4 + k * AvMain.fra_PVE_Bar_0.frameWidth, num5, 0, g);
					}
					else
					{
						AvMain.fra_PVE_Bar_0.drawFrame(num12, num4 + num6 - AvMain.fra_PVE_Bar_0.frameWidth, num5, 0, g);
					}
				}
				AvMain.fra_PVE_Bar_0.drawFrame(num11, num4 + num6, num5, 0, g);
				GameCanvas.resetTrans(g);
			}
			AvMain.fra_PVE_Bar_1.drawFrame(0, x - frameWidth / 2, y, 0, 0, g);
			string timeCountDown = CRes.getTimeCountDown(phuban_Info.timeStart, phuban_Info.timeSecond, true, false);
			mFont.num_skill_white.drawString(g, timeCountDown, x - 1, y + AvMain.fra_PVE_Bar_1.frameHeight / 2 - mFont.num_skill_white.getHeight() / 2, 2);
			// Team names are shown except in type 2, which instead shows life icons and the
			// ranking panel below.
			if (phuban_Info.type_PB != 2)
			{
				AvMain.setTextColor(phuban_Info.color_1, 1).drawString_border(g, phuban_Info.nameTeam1, x - AvMain.imgVS.getWidth(), num, 1, mFont.tahoma_7b_black);
				AvMain.setTextColor(phuban_Info.color_2, 1).drawString_border(g, phuban_Info.nameTeam2, x + AvMain.imgVS.getWidth(), num, 0, mFont.tahoma_7b_black);
			}
			int num14 = y + frameHeight / 2 - 1;
			mFont.num_skill_white.drawString(g, string.Empty + phuban_Info.pointTeam1, num3 + num2 / 2, num14, 2);
			mFont.num_skill_white.drawString(g, string.Empty + phuban_Info.pointTeam2, num4 + num2 / 2, num14, 2);
			g.drawImage(AvMain.imgVS, x, y + AvMain.fra_PVE_Bar_1.frameHeight + 2, 3);
			if (phuban_Info.type_PB == 2)
			{
				paintChienTruong_Life(g, phuban_Info.maxLife, phuban_Info.color_1, phuban_Info.lifeTeam1, x - 20, phuban_Info.color_2, phuban_Info.lifeTeam2, x + 20, num + 10);
			}
		}
		if (phuban_Info.type_PB == 2)
		{
			int wInfo = 200;
			GameScreen.infoGame.paintChienTruong_Info(g, x, num + 17, wInfo);
		}
	}

	/// <summary>
	/// A single bar growing right from the centre piece. The timeSecond layer (frames 4/5) is drawn
	/// first, then the timepaintSecond layer (frames 2/3) over it, both scaled by maxtimeSecond.
	/// </summary>
	public static void paintPhuBanTime(mGraphics g, int x, int y, int w)
	{
		if (phuban_Info == null)
		{
			return;
		}
		if (w < AvMain.fra_PVE_Bar_1.frameWidth + AvMain.fra_PVE_Bar_0.frameWidth * 4)
		{
			w = AvMain.fra_PVE_Bar_1.frameWidth + AvMain.fra_PVE_Bar_0.frameWidth * 4;
		}
		if (x > MotherCanvas.w - w / 2 - 5)
		{
			x = MotherCanvas.w - w / 2 - 5;
		}
		if (x < AvMain.imgHpBar_0.getWidth() + w / 2 + 2)
		{
			x = AvMain.imgHpBar_0.getWidth() + w / 2 + 2;
		}
		int frameHeight = AvMain.fra_PVE_Bar_0.frameHeight;
		int num = y + frameHeight + 5;
		if (!ispaintPhubangTime())
		{
			return;
		}
		int frameWidth = AvMain.fra_PVE_Bar_1.frameWidth;
		int num2 = w - frameWidth;
		int num3 = x + frameWidth;
		int num4 = y + 3;
		int num5 = num2 - AvMain.fra_PVE_Bar_0.frameWidth;
		int num6 = num5 / AvMain.fra_PVE_Bar_0.frameWidth;
		if (num5 % AvMain.fra_PVE_Bar_0.frameWidth > 0)
		{
			num6++;
		}
		for (int i = 0; i < num6; i++)
		{
			if (i < num6 - 1)
			{
				AvMain.fra_PVE_Bar_0.drawFrame(1, num3 + i * AvMain.fra_PVE_Bar_0.frameWidth, num4, 0, g);
			}
			else
			{
				AvMain.fra_PVE_Bar_0.drawFrame(1, num3 + num5 - AvMain.fra_PVE_Bar_0.frameWidth, num4, 0, g);
			}
		}
		AvMain.fra_PVE_Bar_0.drawFrame(0, num3 + num5, num4, 0, g);
		if (phuban_Info.timeSecond > 0)
		{
			int num7 = 4;
			int num8 = 5;
			int num9 = phuban_Info.timeSecond * num2 / phuban_Info.maxtimeSecond;
			if (num9 < 0)
			{
				num9 = 0;
			}
			if (num9 > num2)
			{
				num9 = num2;
			}
			g.setClip(num3, num4, num9, frameHeight);
			for (int j = 0; j < num6; j++)
			{
				if (j < num6 - 1)
				{
					AvMain.fra_PVE_Bar_0.drawFrame(num8, num3 + j * AvMain.fra_PVE_Bar_0.frameWidth, num4, 0, g);
				}
				else
				{
					AvMain.fra_PVE_Bar_0.drawFrame(num8, num3 + num5 - AvMain.fra_PVE_Bar_0.frameWidth, num4, 0, g);
				}
			}
			AvMain.fra_PVE_Bar_0.drawFrame(num7, num3 + num5, num4, 0, g);
			GameCanvas.resetTrans(g);
		}
		if (phuban_Info.timepaintSecond > 0)
		{
			int num10 = 2;
			int num11 = 3;
			int num12 = phuban_Info.timepaintSecond * num2 / phuban_Info.maxtimeSecond;
			if (num12 < 0)
			{
				num12 = 0;
			}
			if (num12 > num2)
			{
				num12 = num2;
			}
			g.setClip(num3, num4, num12, frameHeight);
			for (int k = 0; k < num6; k++)
			{
				if (k < num6 - 1)
				{
					AvMain.fra_PVE_Bar_0.drawFrame(num11, num3 + k * AvMain.fra_PVE_Bar_0.frameWidth, num4, 0, g);
				}
				else
				{
					AvMain.fra_PVE_Bar_0.drawFrame(num11, num3 + num5 - AvMain.fra_PVE_Bar_0.frameWidth, num4, 0, g);
				}
			}
			AvMain.fra_PVE_Bar_0.drawFrame(num10, num3 + num5, num4, 0, g);
			GameCanvas.resetTrans(g);
		}
		AvMain.fra_PVE_Bar_1.drawFrame(0, x, y, 0, 0, g);
		string timeCountDown = CRes.getTimeCountDown(phuban_Info.timeStart, phuban_Info.timeSecond, true, false);
		mFont.num_skill_white.drawString(g, timeCountDown, x + AvMain.fra_PVE_Bar_1.frameWidth / 2, y + AvMain.fra_PVE_Bar_1.frameHeight / 2 - mFont.num_skill_white.getHeight() / 2, 2);
	}

	/// <summary>
	/// The life image holds three rows: 0 for a lost life, 1 for colour 6, 2 for any other colour.
	/// Team 1 icons run left from x1 and team 2 right from x2, one row height apart.
	/// </summary>
	public static void paintChienTruong_Life(mGraphics g, int maxLife, int cl1, int lifeTeam1, int x1, int cl2, int lifeTeam2, int x2, int y)
	{
		mImage image = AvMain.getImage("/interface/", "i_charlife");
		if (image == null)
		{
			return;
		}
		int num = image.getHeight() / 3;
		for (int i = 0; i < maxLife; i++)
		{
			int num2 = 0;
			if (i < lifeTeam1)
			{
				num2 = ((cl1 != 6) ? 2 : 1);
			}
			g.drawRegion(image, 0, num2 * num, image.getWidth(), num, 0, x1 - i * num, y, 33);
		}
		for (int j = 0; j < maxLife; j++)
		{
			int num3 = 0;
			if (j < lifeTeam2)
			{
				num3 = ((cl2 != 6) ? 2 : 1);
			}
			g.drawRegion(image, 0, num3 * num, image.getWidth(), num, 0, x2 + j * num, y, 33);
		}
	}

	/// <summary>
	/// Ticks the dungeon timer for type 3, and lets the ranking list scroll while the quick menu is
	/// open.
	/// </summary>
	private void update_listInfochientruong()
	{
		if (phuban_Info == null)
		{
			return;
		}
		if (ispaintPhubangTime())
		{
			phuban_Info.updateSecond();
		}
		if (GameCanvas.quickmenu.isShowMenu && ispaintPhubangBar())
		{
			listInfochientruong.update_Pos_UP_DOWN();
		}
	}

	/// <summary>
	/// The panel height is rows * (fontHeight + 5) + 20 for the header, capped at screen height -
	/// 70 but never below two rows. With fontHeight 10, 12 rows gives 200; on a 240 px screen it is
	/// capped at 170.
	/// </summary>
	private void set_hChienTruong_Info()
	{
		if (phuban_Info == null || phuban_Info.vecInfo == null)
		{
			return;
		}
		mFont font = AvMain.setTextColor(0, 0);
		hChienTruong_Info = phuban_Info.vecInfo.size() * (font.getHeight() + 5) + 20;
		hMaxChienTruong_Info = MotherCanvas.h - 70;
		if (hMaxChienTruong_Info < 2 * (font.getHeight() + 5) + 20)
		{
			hMaxChienTruong_Info = 2 * (font.getHeight() + 5) + 20;
		}
		if (hChienTruong_Info > hMaxChienTruong_Info)
		{
			hChienTruong_Info = hMaxChienTruong_Info;
		}
	}

	public void paintChienTruong_Info(mGraphics g, int x, int y, int w)
	{
		if (!GameCanvas.quickmenu.isShowMenu)
		{
			return;
		}
		if (hChienTruong_Info < 20)
		{
			hChienTruong_Info = 20;
		}
		int num = x - w / 2;
		// The list and scroll bar are repositioned only when the x changes.
		if (listInfochientruong.x != num)
		{
			listInfochientruong.updatePos(num, y, w, hChienTruong_Info);
			scrollInfochientruong.setInfo(num + w - 2, y + 1, hChienTruong_Info, color_gray_light_bg);
		}
		AvMain.paint_MainTab(g, num, y, w, hChienTruong_Info, -1, 0, 0, true);
		int num2 = y + 10;
		int num3 = num + 5 + 7;
		int num4 = num + w / 2 - 10;
		int num5 = num + w - 7 - 10;
		AvMain.fraRank.drawFrame(1, num3, num2 - 1, 0, 3, g);
		g.drawRegion(AvMain.imgTab[5], 0, 16, 14, 16, 0, num4, num2, 3);
		AvMain.fraIconNpc.drawFrame(1, num5, num2, 0, 3, g);
		g.setColor(color_red_dark_bg);
		g.fillRect(num, y + 19, w, 1);
		// Rows are clipped below the 20 px header and shifted by the list scroll.
		g.setClip(num, y + 20, w, hChienTruong_Info - 20);
		g.translate(0, -listInfochientruong.cmx);
		for (int i = 0; i < phuban_Info.vecInfo.size(); i++)
		{
			InfoMemList infoMemList = (InfoMemList)phuban_Info.vecInfo.elementAt(i);
			if (infoMemList == null)
			{
				continue;
			}
			mFont font = AvMain.setTextColor(infoMemList.color_name, 0);
			int num6 = y + i * (font.getHeight() + 5) + 20;
			int num7 = num6 + 2;
			if (i % 2 == 0)
			{
				if (infoMemList.isMe)
				{
					g.setColor(color_brown_light);
				}
				else
				{
					g.setColor(color_gray_dark_bg);
				}
				g.fillRect(num, num6, w, font.getHeight() + 5);
			}
			font.drawString(g, string.Empty + infoMemList.rank, num3, num7, 2);
			font.drawString(g, string.Empty + infoMemList.name, num4, num7, 2);
			font.drawString(g, string.Empty + infoMemList.chientruong_point, num + w - 7, num7, 1);
		}
		GameCanvas.resetTrans(g);
		if (listInfochientruong.cmxLim > 0)
		{
			scrollInfochientruong.paint(g);
		}
		doRequestInfoPhuBang();
	}

	/// <summary>
	/// With the gamepad the change-tab button moves to the focus position; without it the button
	/// returns between the left and right arrows.
	/// </summary>
	public static void setIsGamePad(bool iss)
	{
		if (iss)
		{
			xC = xF;
			yC = mPosKillCur[1][1];
			btn_changeTabSkill = new Button(xC, yC, 2, imgBtn_icon[1], imgBtn_focus_icon[1], true);
		}
		else
		{
			xC = xL + wArrowMove;
			yC = mPosKillCur[1][1];
			btn_changeTabSkill = new Button(xC, yC, 2, imgBtn_icon[1], imgBtn_focus_icon[1], true);
		}
	}

	/// <summary>
	/// Sets the scroll limit as total content height minus box height: 20 ranking rows of 15 px in
	/// a 100 px box give 200. Type 4 also sets the side panel limit, allowing for its 20 px header.
	/// The chat types then scroll to the end.
	/// </summary>
	public void setList(int typeChat, mVector vec)
	{
		if (vec == null)
		{
			return;
		}
		if (typeChat == 4)
		{
			int num = vec.size() * (AvMain.setTextColor(0, 0).getHeight() + 5);
			int num2 = num - GameScreen.infoGame.hKhungChat;
			GameScreen.infoGame.listKhungChat_infochientruong.setMaxCamera(num2);
			set_hChienTruong_Info();
			int num3 = num + 20 - hChienTruong_Info;
			GameScreen.infoGame.listInfochientruong.setMaxCamera(num3);
			return;
		}
		int h = ChatDetail.getH(vec.size(), vec);
		int num4 = h - GameScreen.infoGame.hKhungChat;
		if (typeChat == 2)
		{
			GameScreen.infoGame.listKhungChat.setMaxCamera(num4);
		}
		else if (typeChat == 1)
		{
			GameScreen.infoGame.listKhungChat_world.setMaxCamera(num4);
		}
		GameScreen.infoGame.doToEnd();
	}

	/// <summary>
	/// Asks for the type 2 ranking at most every 5 s; it is called from both ranking paint paths.
	/// </summary>
	public void doRequestInfoPhuBang()
	{
		if (GameScreen.player != null && GameScreen.player.mapLoad != null && GameScreen.player.mapLoad.mapPhuBang() && phuban_Info.type_PB == 2 && GameCanvas.timeNow - timeRequestInfoPhuBang > 0)
		{
			GlobalService.gI().phubangInfo(2, 4);
			timeRequestInfoPhuBang = GameCanvas.timeNow + 5000;
		}
	}

	public void hackspeed()
	{
	}

	private void doAuto()
	{
		isAuto = !isAuto;
		cmdAuto.setInverse(isAuto);
	}

	/// <summary>
	/// Builds the four touch-only icons with command indexes 16, 17, 19 and 18, matching
	/// commandPointer. cmdAuto is created only here.
	/// </summary>
	public void SetQuickMini()
	{
		vecQuickMini = new mVector();
		if (GameCanvas.isTouch)
		{
			iCommand o = new iCommand(string.Empty, 16, (AvMain)this);
			o.setPos_OnlyIcon(0, 0, 25, 25, QuickMenu.fraQuickMenu[12], 0, QuickMenu.fraQuickMenu[12], 0, 1, 1);
			vecQuickMini.addElement(o);
			iCommand o2 = new iCommand(Lang.unMount, 17, (AvMain)this);
			o2.setPos_OnlyIcon(0, 0, 25, 25, QuickMenu.fraQuickMenu[15], 0, QuickMenu.fraQuickMenu[15], 0, 1, 1);
			vecQuickMini.addElement(o2);
			cmdAuto = new iCommand(Lang.auto, 19, (AvMain)this);
			cmdAuto.setPos_OnlyIcon(0, 0, 25, 25, imgBtn_icon[3], 0, imgBtn_focus_icon[3], 0, 1, 1);
			vecQuickMini.addElement(cmdAuto);
			iCommand o3 = new iCommand(Lang.chat, 18, (AvMain)this);
			o3.setPos_OnlyIcon(0, 0, 25, 25, QuickMenu.fraQuickMenu[5], 0, QuickMenu.fraQuickMenu[5], 0, 1, 1);
			vecQuickMini.addElement(o3);
		}
	}

	public void paintQuickMini(mGraphics g)
	{
		if (GameScreen.player.isJarSplitting)
		{
			return;
		}
		for (int i = 0; i < vecQuickMini.size(); i++)
		{
			iCommand cmd = (iCommand)vecQuickMini.elementAt(i);
			if (cmd != null)
			{
				cmd.paintIcon(g, cmd.xCmd, cmd.yCmd, false, 2);
			}
		}
	}

	/// <summary>
	/// Lines the icons up left of whatever panel holds the top right, 30 px apart at y 2. With
	/// xMonney 400 they land at 370, 340, 310 and 280. The positions set here are the ones
	/// paintQuickMini draws at.
	/// </summary>
	public void updPointerQuickMini()
	{
		if (GameScreen.player.isJarSplitting)
		{
			return;
		}
		int num = 0;
		int num2 = 2;
		if (GameCanvas.requestPopup.vecRequest_mics.size() > 0)
		{
			RequestPopup requestPopup = (RequestPopup)GameCanvas.requestPopup.vecRequest_mics.elementAt(0);
			num = xRequest_popup;
		}
		else if (PopupGiaoTiep.vecGiaoTiep.size() > 0)
		{
			PopupGiaoTiep popupGiaoTiep = (PopupGiaoTiep)PopupGiaoTiep.vecGiaoTiep.elementAt(0);
			num = popupGiaoTiep.cmd_GiaoTiep_ok.xCmd;
		}
		else if (GameCanvas.loadmap.mapBoss())
		{
			num = xBarBoss - 5;
		}
		else if (monPaintHp != null)
		{
			num = xBarMon;
		}
		else
		{
			num = xMonney;
		}
		for (int i = 0; i < vecQuickMini.size(); i++)
		{
			iCommand cmd = (iCommand)vecQuickMini.elementAt(i);
			if (cmd != null)
			{
				cmd.xCmd = num - i * 30 - 30;
				cmd.yCmd = num2;
				cmd.updatePointer();
			}
		}
	}
}
