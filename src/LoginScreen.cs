/*
 * Runs the game's login screen: a map scene with scripted NPCs behind a menu whose `section`
 * (LOGIN, USER_INFO or SERVER_INFO) decides which buttons and fields are painted, updated and
 * given input. `Show` resets to LOGIN, loads saved credentials, builds the commands for that
 * section, loads the background map and music, then places the actors. Each frame `update` ramps
 * `hShowServer`, refreshes fields and highlights, moves the camera and actors, and advances event
 * animation counters. `paint` then draws the world under the camera and the section UI on top.
 * Button presses arrive in `commandPointer` by command id, and every login route goes through
 * `login`, which first requests version data until `isCheckData` is set.
 */
using System;

public class LoginScreen : MainScreen
{
	public static bool isAutoLogin = true;
	public static bool canLogin = false;
	public static sbyte isServer = 0;
	public static string username = "";
	public static string password = "";
	public static string charname = "";
	/// <summary>
	/// Ramped by 4 per `update` up to 20, and reset to 0 on entering USER_INFO.
	/// </summary>
	public static int hShowServer = 0;
	/// <summary>
	/// Keyboard cursor for the LOGIN section; 0 means the `center` command, and `updatekey` clamps
	/// it to 0..`maxIndexLogin`.
	/// </summary>
	public static sbyte indexLogin = 0;
	public static sbyte typeAcc = 0;
	public static sbyte maxIndexLogin = 2;
	public static string ip = null;
	/// <summary>
	/// The section values also serve as command ids, so `cmd_NewPlay`, `cmd_PlayWithAcc` and
	/// `cmd_OK` land in the matching `commandPointer` cases.
	/// </summary>
	public const sbyte LOGIN = 0;
	public const sbyte USER_INFO = 1;
	public const sbyte SERVER_INFO = 2;
	/// <summary>
	/// Values for `typeAcc`; `login` with an empty name sets `typeACC_ao`, and `setScreen` sets
	/// `typeACC_dadangky` when the username field holds text.
	/// </summary>
	public const sbyte typeACC_ao = 0;
	public const sbyte typeACC_dadangky = 1;
	public static int MusicMyRandom = 0;
	/// <summary>
	/// Current section; `paint`, `update`, `updatekey`, `updatePointer` and `setScreen` all branch
	/// on it.
	/// </summary>
	public int section;
	public TField tfusername;
	public TField tfpassword;
	public static mImage logo;
	public static mImage logo_Plus12;
	public static string userSv;
	private InputDialog input;
	/// <summary>
	/// One button per `GameCanvas.listServer` entry, rebuilt by `setPosServerList`; its index
	/// matches `GameCanvas.IndexServer`.
	/// </summary>
	mVector vecCmd = new mVector();
	int xTab;
	int yTab;
	int wTab;
	int hTab;
	int hItem;
	public iCommand cmd_NewPlay;
	public iCommand cmd_PlayWithAcc;
	public iCommand cmd_InputAcc;
	public iCommand cmd_Exit;
	public iCommand cmd_ChooseServer;
	public iCommand cmd_OK;
	public iCommand cmd_checkAcc_ao;
	public iCommand cmd_NewPlay2;
	public iCommand cmd_fgPass;
	public iCommand cmd_QuickMenu;
	public iCommand cmd_DelRMS;
	public static NPC NPC_MiNuong, NPC_VuaHung, NPC_SonTinh, NPC_ThuyTinh;
	public static Other_Players[] other_Player;
	/// <summary>
	/// Column count of the server grid; `updatekey` derives row and column from it, so it must
	/// match the `i % 2` layout in `setPosServerList`.
	/// </summary>
	int nPosServer = 2;
	private short[] mtoc;
	/// <summary>
	/// Picked once when the class loads; it selects both the tile set and the background in
	/// `setBgLogin`.
	/// </summary>
	public static int idBglogin = CRes.random(15);
	/// <summary>
	/// Chooses in `initNPC` between spawning the four extra players and loading the event images.
	/// </summary>
	private bool isPaintEventArr;
	private FrameImage[] arrEventImg;
	/// <summary>
	/// Each row holds x, y and a frame counter advanced by `updateArrEvent`.
	/// </summary>
	private int[][] arrEventPos;
	int xStart;
	public static bool isCheckData = false;
	/// <summary>
	/// Zero means no NPC line is scheduled; otherwise it holds the `GameCanvas.timeNow` deadline
	/// for the current line.
	/// </summary>
	private long timeChat = 0;
	private bool isPaintLogo = true;
	public LoginScreen()
	{

		init();
	}

	public void initNPC()
	{
		try
		{
			int xMK = 63 * LoadMap.wTile + LoadMap.wTile / 2;
			int xVH = 65 * LoadMap.wTile + LoadMap.wTile / 2;
			int xST = 63 * LoadMap.wTile + LoadMap.wTile / 2;
			int xTT = 65 * LoadMap.wTile + LoadMap.wTile / 2;


			NPC_MiNuong = new NPC(0, -10002, 1, 0, 0, "", -1, "", null, "", null, xMK, 13 * LoadMap.wTile, false);
			NPC_MiNuong.setDir(0);
			NPC_MiNuong.setPart(0, 20, 33, 21, 19, 131);
			NPC_MiNuong.isPaintWeapon = false;
			NPC_MiNuong.skillDefault = new MainSkill(0, 20);
			GameScreen.vecplayers.addElement(NPC_MiNuong);

			NPC_VuaHung = new NPC(12, -10001, 2, 0, 0, "", -1, "12,3", null, "", null, xVH, 13 * LoadMap.wTile, false);
			NPC_VuaHung.name = "";
			NPC_VuaHung.setDir(2);
			GameScreen.vecplayers.addElement(NPC_VuaHung);

			NPC_SonTinh = new NPC(2, -10004, 1, 0, 0, "", -1, "", null, "", null, xST, 16 * LoadMap.wTile, false);
			NPC_SonTinh.setDir(0);
			NPC_SonTinh.setPart(322, 32, 33, 35, 31, 30);
			NPC_SonTinh.skillDefault = new MainSkill(0, 50);
			GameScreen.vecplayers.addElement(NPC_SonTinh);

			NPC_ThuyTinh = new NPC(3, -10005, 1, 0, 0, "", -1, "", null, "", null, xTT, 16 * LoadMap.wTile, false);
			NPC_ThuyTinh.setDir(2);
			NPC_ThuyTinh.setPart(323, 38, 39, 41, 37, 36);
			NPC_ThuyTinh.skillDefault = new MainSkill(2, 50);
			GameScreen.vecplayers.addElement(NPC_ThuyTinh);

			// Allocated in both branches so `isNPC` can loop over it; in the event branch its
			// entries stay null.
			other_Player = new Other_Players[4];
			if (!this.setIsPaintEventArr())
			{
				// The four hair values are used at indexes 0-3 below, one per extra player.
				this.mtoc = CreateChar.randomHair();
				// The extra players stand on tile row 16 with Son Tinh, 48 and 78 pixels to the
				// left of him and the right of Thuy Tinh.
				other_Player[0] = new Other_Players(-10007, "", 2, 0, xST - 48, 16 * LoadMap.wTile);
				other_Player[0].setPart(0, 57, -1, 52, -1, this.mtoc[0]);
				other_Player[0].setDir(0);
				other_Player[0].skillDefault = new MainSkill(1, 100);
				GameScreen.vecplayers.addElement(other_Player[0]);

				other_Player[1] = new Other_Players(-10006, "", 1, 0, xST - 78, 16 * LoadMap.wTile);
				other_Player[1].setPart(0, 57, -1, 50, -1, this.mtoc[1]);
				other_Player[1].setDir(0);
				other_Player[1].skillDefault = new MainSkill(0, 20);
				GameScreen.vecplayers.addElement(other_Player[1]);

				other_Player[2] = new Other_Players(-10008, "", 3, 0, xTT + 78, 16 * LoadMap.wTile);
				other_Player[2].setPart(0, 183, -1, 59, -1, this.mtoc[2]);
				other_Player[2].setDir(2);
				other_Player[2].skillDefault = new MainSkill(2, 20);
				GameScreen.vecplayers.addElement(other_Player[2]);

				other_Player[3] = new Other_Players(-10009, "", 4, 0, xTT + 48, 16 * LoadMap.wTile);
				other_Player[3].setPart(0, 183, -1, 61, -1, this.mtoc[3]);
				other_Player[3].setDir(2);
				other_Player[3].skillDefault = new MainSkill(3, 100);
				GameScreen.vecplayers.addElement(other_Player[3]);
			}
			else
			{
				// Each image is cut into frames of the given size; `paintArrEvent` cycles through
				// `nFrame` of them.
				arrEventImg = new FrameImage[3];
				arrEventImg[0] = new FrameImage(mImage.createImage("/eventlogin/tet_1.png"), 55, 35);
				arrEventImg[1] = new FrameImage(mImage.createImage("/eventlogin/tet_2.png"), 58, 38);
				arrEventImg[2] = new FrameImage(mImage.createImage("/eventlogin/tet_3.png"), 40, 68);
				// The random third column gives each event image its own starting phase, so the
				// three do not animate in step.
				arrEventPos = new int[][] { 
					new int[] { xST - 48, 16 * LoadMap.wTile, CRes.random(10) },
					new int[] { xTT + 48, 16 * LoadMap.wTile, CRes.random(10) }, 
					new int[] { xVH + 20, 13 * LoadMap.wTile, CRes.random(10) } 
				};
			}
		}
		catch (Exception e)
		{
			// Any exception is logged and the scene stays as far as it got; actors already added
			// remain in `vecplayers`.
			mSystem.printlnErr("---err chua co data npc loginscr");
		}
	}

	private bool setIsPaintEventArr()
	{
		return this.isPaintEventArr;
	}

	/// <summary>
	/// The order matters: section is reset before `setScreen`, so the LOGIN center button reflects
	/// the credentials just loaded. The map is loaded before `initNPC` places actors in tile units.
	/// Any failure is logged and `base.Show` is skipped.
	/// </summary>
	public override void Show()
	{
		try
		{
			GameCanvas.game.removeShowLoginScr();
			section = 0;
			GameCanvas.saveRms.loadUserPass();
			setScreen();
			setBgLogin();
			mSound.playMus(12, mSound.volumeMusic, true);
			initNPC();
			base.Show();
		}
		catch (Exception e)
		{
			mSystem.printlnErr("---err login show:" + e.ToString());
		}
	}
	/// <summary>
	/// Loads map 29 with the tile set for `idBglogin`, limits the camera and loads the matching
	/// background.
	/// </summary>
	public void setBgLogin()
	{
		int xMapLogin = LoadMap.getIdTile(idBglogin);
		GameCanvas.loadmap.loadmap(29, xMapLogin, 0);
		cameraMain.setCameraWithLim(840 + 20, 120);
		MapBackGround.loadBg(idBglogin, 80);
	}
	/// <summary>
	/// Connects and sends device info on every call. An empty name also wipes the stored and typed
	/// credentials and marks the account as `typeACC_ao`.
	/// </summary>
	public void login(bool isGetData, string name, string pass)
	{
		GameCanvas.connect();
		mSystem.println(">>>Login name:" + name);
		GlobalService.gI().device_info();
		if (name.Equals(""))
		{
			username = "";
			password = "";
			tfusername.setText("");
			tfpassword.setText("");
			typeAcc = typeACC_ao;
		}
		if (isGetData)
			setData();
		// Until `isCheckData` is set, this call only asks for version data and sends no login;
		// `name` and `pass` are not kept for a later call.
		if (!LoginScreen.isCheckData)
		{
			GlobalService.gI().request_version_data();
			GameCanvas.Start_Waiting_DiaLog(Lang.checkVersion, false);
		}
		else
		{
			GlobalService.gI().login(typeAcc, name, pass);
			GameCanvas.Start_Waiting_DiaLog(Lang.doingLogin, false);
		}
	}

	/// <summary>
	/// Requests data block 21 only while `GameCanvas.clockServer` is still 0.
	/// </summary>
	public void setData()
	{
		if (GameCanvas.clockServer == 0)
			GlobalService.gI().get_DATA(21);
	}

	/// <summary>
	/// Lays out the input tab centred on `MotherCanvas.w4` at half screen height and creates every
	/// command. With `w4` of 160 and `wTab` 100, `xTab` is 110, and both fields start at x 115 with
	/// width 90.
	/// </summary>
	public void init()
	{
		xStart = MotherCanvas.w4;
		hItem = 24;
		wTab = 100;
		// Tall enough for two field rows plus 15 pixels of padding.
		hTab = 15 + 2 * TField.getHeight();
		this.xTab = xStart - wTab / 2;
		this.yTab = MotherCanvas.hh;
		tfusername = new TField(Lang.username, this.xTab + 5, this.yTab + 7, wTab - 10);
		tfpassword = new TField(Lang.password, this.xTab + 5, this.yTab + hItem + 7, wTab - 10, 20);
		tfusername.setStringNull(Lang.username);
		tfpassword.setStringNull(Lang.password);
		tfpassword.setIputType(TField.INPUT_TYPE_PASSWORD);
		// Ids 3 to 11 here are the literal cases handled in `commandPointer`.
		this.cmd_Exit = new iCommand(Lang.exit + " " + Lang.game, -1, this);
		this.cmd_NewPlay = new iCommand(Lang.choimoi, LOGIN, this);
		this.cmd_NewPlay2 = new iCommand(Lang.choimoi, LOGIN, this);
		this.cmd_PlayWithAcc = new iCommand(Lang.choi_tiep, USER_INFO, this);
		this.cmd_OK = new iCommand(Lang.ok, SERVER_INFO, this);
		this.cmd_InputAcc = new iCommand(Lang.daco_TK, 3, this);
		this.cmd_QuickMenu = new iCommand(Lang.setting, 8, this);
		// Reads `listServer[IndexServer]`, so `IndexServer` must be a valid index before the
		// screen is built.
		this.cmd_ChooseServer = new iCommand(Lang.server + ": " + GameCanvas.listServer[GameCanvas.IndexServer][0], 4, this);
		this.cmd_checkAcc_ao = new iCommand(Lang.ok, 5, this);
		this.cmd_fgPass = new iCommand(Lang.forgetPass, 7, this);
		if (GameCanvas.isTouch)
		{
			// On touch devices the forgot-password command becomes a 20x20 icon at the right end
			// of the password field, drawn without a button frame.
			cmd_fgPass.setPosBtn(tfpassword.x + tfpassword.width - tfpassword.widthTouch, tfpassword.y + 4, 20, 20, Lang.forgetPass);
			cmd_fgPass.setFraCaption(fraFogetPass, 2, 0, 0, 0, 1, false);
			cmd_fgPass.set_isPaint_Button(false);
		}

		this.cmd_DelRMS = new iCommand(Lang.delRms, 11, this);
		// `setHeightBorder` ignores its flag and only recomputes command positions.
		this.setHeightBorder(false);
		this.setPosServerList();
	}
	/// <summary>
	/// Places server buttons in a two-column grid around `xStart`, with even indexes on the left
	/// and odd ones on the right, at row `i / 2`.
	/// </summary>
	public void setPosServerList()
	{
		nPosServer = 2;
		vecCmd = new mVector();
		for (int i = 0; i < GameCanvas.listServer.Length; i++)
		{
			// Every button uses command id 6 with its list index as `subIndex`, which
			// `commandPointer` copies into `GameCanvas.IndexServer`.
			iCommand cmd = new iCommand("" + GameCanvas.listServer[i][0], 6, i, this);
			int swith = iCommand.wButtonCmd;
			int sheight = iCommand.hButtonCmd;
			int x = this.xStart + 5;
			// For example, `i` = 3 gives row 1, so y = `yTab + hButtonCmd + 5` and x = `xStart +
			// 5`.
			int y = this.yTab + (i / 2) * (iCommand.hButtonCmd + 5);
			if (i % 2 == 0)
				x = this.xStart - swith - 5;
			cmd.setPosBtn(x, y, swith, sheight, cmd.caption);
			vecCmd.addElement(cmd);
		}
	}
	public void setPosCmd()
	{
		//---Kiem tra do rong
		int minw = 80;
		// The LOGIN buttons share one width: the largest of 80 and the two caption widths plus 15,
		// so they must be measured after `setCmdCap` has set the captions.
		int titlew = mFont.pixel_white.getWidth(cmd_PlayWithAcc.caption) + 15;
		int svw = mFont.pixel_white.getWidth(cmd_ChooseServer.caption) + 15;
		if (titlew > minw)
			minw = titlew;
		if (svw > minw)
			minw = svw;

		// The buttons are centred on `xStart` and stacked `hItem` apart; with `hItem` 24 the
		// server button sits 96 pixels below the first.
		int x = xStart - minw / 2;
		int y = yTab + 6;
		cmd_PlayWithAcc.setPosBtn(x, y, minw, iCommand.hButtonCmd, cmd_PlayWithAcc.caption);
		// `cmd_PlayWithAcc` and `cmd_NewPlay` share the top slot, and `setScreen` makes only one
		// of them the `center` command.
		cmd_NewPlay.setPosBtn(x, y, minw, iCommand.hButtonCmd, cmd_NewPlay.caption);
		cmd_InputAcc.setPosBtn(x, y + hItem, minw, iCommand.hButtonCmd, cmd_InputAcc.caption);
		cmd_QuickMenu.setPosBtn(x, y + hItem * 2, minw, iCommand.hButtonCmd, cmd_QuickMenu.caption);
		cmd_DelRMS.setPosBtn(x, y + hItem * 3, minw, iCommand.hButtonCmd, cmd_DelRMS.caption);
		cmd_ChooseServer.setPosBtn(x, y + hItem * 4, minw, iCommand.hButtonCmd, cmd_ChooseServer.caption);
		// The touch OK and NewPlay2 buttons go just below the input tab, one on each side of its
		// centre line with a 1 pixel gap.
		y += hTab;
		x = xTab + wTab / 2;
		cmd_OK.setPosBtn(x + 1, y, iCommand.wButtonCmd, iCommand.hButtonCmd, cmd_OK.caption);
		cmd_NewPlay2.setPosBtn(x - iCommand.wButtonCmd - 1, y, iCommand.wButtonCmd, iCommand.hButtonCmd, cmd_NewPlay.caption);
	}


	/// <summary>
	/// World layers are drawn under the camera offset: background, item layers 0-2, map, low
	/// effects, event art, then actors merged with item layer 3. The logo, section UI, version text
	/// and `base.paint` are drawn afterwards in screen coordinates, so they stay on top.
	/// </summary>
	public override void paint(mGraphics g)
	{
		g.setColor(color_black);
		g.fillRect(0, 0, MotherCanvas.w, MotherCanvas.h);
		g.translate(-cameraMain.xCam, -cameraMain.yCam);
		MapBackGround.paintBg(g);
		this.paintItemMap(g, 0);
		this.paintItemMap(g, 1);
		this.paintItemMap(g, 2);
		GameCanvas.loadmap.paint(g, false);
		EffectManager.lowEffects.paintAll(g);
		paintArrEvent(g);
		this.paintNPC(g);

		// Clears the camera offset so the logo and menu are positioned in screen pixels.
		GameCanvas.resetTrans(g);
		// The logo is placed higher on non-touch devices: 60 plus an eighth of the half height
		// above centre, instead of a quarter of the screen height.
		if (isPaintLogo && logo != null)
		{
			if (GameCanvas.isTouch)
				g.drawImage(logo, xStart, MotherCanvas.hh - MotherCanvas.hh / 2, mGraphics.VCENTER | mGraphics.HCENTER);
			else
				g.drawImage(logo, xStart, MotherCanvas.hh - 60 - MotherCanvas.hh / 8, mGraphics.VCENTER | mGraphics.HCENTER);
		}
		// Only the active section's controls are painted; in LOGIN the `center` command comes from
		// `base.paint`.
		switch (this.section)
		{
			case LOGIN:
				cmd_InputAcc.paint(g, cmd_InputAcc.xCmd, cmd_InputAcc.yCmd);
				cmd_QuickMenu.paint(g, cmd_QuickMenu.xCmd, cmd_QuickMenu.yCmd);
				cmd_DelRMS.paint(g, cmd_DelRMS.xCmd, cmd_DelRMS.yCmd);
				break;
			case USER_INFO:
				AvMain.paintTab_menu(g, xTab, yTab, wTab, hTab, true);
				tfusername.paint(g);
				tfpassword.paint(g);
				if (GameCanvas.isTouch)
				{
					cmd_OK.paint(g, cmd_OK.xCmd, cmd_OK.yCmd);
					cmd_NewPlay2.paint(g, cmd_NewPlay2.xCmd, cmd_NewPlay2.yCmd);
				}
				break;
			case SERVER_INFO: // chọn server
				for (int i = 0; i < vecCmd.size(); i++)
				{
					iCommand cmd = (iCommand)vecCmd.elementAt(i);
					cmd.paint(g, cmd.xCmd, cmd.yCmd);
				}
				break;
		}
		GameCanvas.resetTrans(g);
		string str = "";
		if (GameCanvas.isStore())
			str = ".";
		// A dot is inserted between version and subversion only when `GameCanvas.isStore()` is
		// true, and the text is inset by `getIPdx` from the right and top.
		mFont.small_yellow.drawString(g, GameMidlet.version + str + GameMidlet.subversion, MotherCanvas.w - 2 - GameCanvas.getIPdx(), 2 + GameCanvas.getIPdx(), 1);
		mFont.tahoma_7b_purple.drawString_border(g, "" + mGraphics.zoomLevel,
				MotherCanvas.w - 2 - GameCanvas.getIPdx(),
				MotherCanvas.h - 10, 1, mFont.tahoma_7b_black);
		paint_KiemDuyet(g);
		// A specific username text shows an overlay of six `GameCanvas` error fields.
		if (tfusername.getText().Equals("sttt"))
		{
			g.setColor(color_black);
			g.fillRect(MotherCanvas.hw - 100, MotherCanvas.hh - 60, 200, 150);
			mFont.tahoma_7b_purple.drawString(g, "1: " + GameCanvas.errIphone, MotherCanvas.hw, MotherCanvas.hh - 50, 2);
			mFont.tahoma_7b_purple.drawString(g, "2: " + GameCanvas.errIphoneUp, MotherCanvas.hw, MotherCanvas.hh - 30, 2);
			mFont.tahoma_7b_purple.drawString(g, "3: " + GameCanvas.errIphoneRen, MotherCanvas.hw, MotherCanvas.hh - 10, 2);
			mFont.tahoma_7b_purple.drawString(g, "4: " + GameCanvas.errIphoneCMD, MotherCanvas.hw, MotherCanvas.hh + 10 , 2);
			mFont.tahoma_7b_purple.drawString(g, "5: " + GameCanvas.errIphoneRenUpd, MotherCanvas.hw, MotherCanvas.hh + 30, 2);
			mFont.tahoma_7b_purple.drawString(g, "6: " + GameCanvas.errIphoneRenPnt, MotherCanvas.hw, MotherCanvas.hh + 50, 2);
		}
		base.paint(g);
	}

	/// <summary>
	/// Counts each event image's frame counter up, wrapping it to 0 after it passes 1000.
	/// </summary>
	private void updateArrEvent()
	{
		try
		{
			if (this.arrEventPos != null)
			{
				for (int i = 0; i < this.arrEventPos.Length; i++)
				{
					this.arrEventPos[i][2]++;
					// `paintArrEvent` shows frame `counter / 4 % nFrame`; a counter of 37 with 3
					// frames gives 9 % 3 = frame 0.
					if (this.arrEventPos[i][2] > 1000)
						this.arrEventPos[i][2] = 0;
				}
			}

		}
		catch (Exception e)
		{
			mSystem.printlnErr("LoginScreen updateArrEvent");
			mSystem.printlnErr(e.StackTrace);
		}
	}

	/// <summary>
	/// Draws nothing unless the event branch was chosen and `arrEventPos` exists; null image slots
	/// are skipped.
	/// </summary>
	private void paintArrEvent(mGraphics g)
	{
		try
		{
			if (setIsPaintEventArr() && this.arrEventPos != null)
			{
				for (int i = 0; i < this.arrEventPos.Length; i++)
				{
					if (this.arrEventImg[i] != null)
					{
						this.arrEventImg[i].drawFrame(this.arrEventPos[i][2] / 4 % this.arrEventImg[i].nFrame,
							this.arrEventPos[i][0], this.arrEventPos[i][1], 0, 33, g);
					}
				}

			}
		}
		catch (Exception e)
		{
			mSystem.printlnErr("LoginScreen paintArrEvent");
			mSystem.printlnErr(e.StackTrace);
		}
	}

	/// <summary>
	/// Sentinel with y 10000 that `paintNPC` uses once every actor has been drawn, so the remaining
	/// map items win each comparison.
	/// </summary>
	private MainObject maxob = new MainObject();
	/// <summary>
	/// Runs once per frame: steers the camera, updates or removes actors, lets two NPCs fight and
	/// schedules chat lines.
	/// </summary>
	public void updateNPC()
	{
		try
		{

			// The camera target has a fixed x at tile column 60 and follows Mi Nuong's y, centred
			// on the screen.
			cameraMain.moveCamera(60 * LoadMap.wTile - MotherCanvas.hw, NPC_MiNuong.y - MotherCanvas.hh);
			cameraMain.UpdateCamera();
			for (int i = 0; i < GameScreen.vecplayers.size(); i++)
			{
				MainObject ob = (MainObject)GameScreen.vecplayers.elementAt(i);
				// A stopped actor counts frames and is flagged for removal after 5, but it is
				// removed only on a later pass through the second branch.
				if (ob.isStop && !ob.isRemove)
				{
					ob.timeStop++;
					if (ob.timeStop >= 5)
						ob.isRemove = true;
					continue;
				}
				// `i--` keeps the element that moved into slot `i` from being skipped.
				if (ob == null || ob.isRemove)
				{
					GameScreen.vecplayers.removeElementAt(i);
					i--;
				}
				else
				{
					ob.update();
				}
			}
			// `paintNPC` walks this list in order and compares y against layer 3 items, so the
			// order left here sets the draw order.
			CRes.quickSort(GameScreen.vecplayers);


			EffectManager.update();
			// Son Tinh and Thuy Tinh target each other every frame with different arguments.
			NPC_SonTinh.setAtk_obj(NPC_ThuyTinh, 0, 15, false);
			NPC_ThuyTinh.setAtk_obj(NPC_SonTinh, 15, 15, false);
			//NPC chat
			if (timeChat == 0)
			{
				// When no line is pending, this schedules the next deadline `CRes.random(2, 5)`
				// seconds ahead and gives one of the four NPCs a line from
				// `Lang.loginChat[idChat][posChat]`.
				timeChat = GameCanvas.timeNow + CRes.random(2, 5) * 1000;
				// `idChat` selects both the speaker (0 Mi Nuong, 1 Vua Hung, 2 Son Tinh, 3 Thuy
				// Tinh) and the row of `loginChat`.
				int idChat = CRes.random(4);
				int posChat = CRes.random(3);
				MainObject objMax = new MainObject();
				String strChat = Lang.loginChat[idChat][posChat];
				if (idChat == 0)
					objMax = NPC_MiNuong;
				else if (idChat == 1)
					objMax = NPC_VuaHung;
				else if (idChat == 2)
					objMax = NPC_SonTinh;
				else if (idChat == 3)
					objMax = NPC_ThuyTinh;
				objMax.strChatPopup = strChat;
			}
			// Once the deadline passes, the counter returns to 0 so the next frame picks a new
			// line.
			if (GameCanvas.timeNow - timeChat > 0)
			{
				timeChat = 0;
			}

		}
		catch (Exception e)
		{
			mSystem.printlnErr("LoginScreen updateNPC");
			mSystem.printlnErr(e.StackTrace);
		}
	}
	/// <summary>
	/// Draws the on-screen items of one `LoadMap.mItemMap` layer, using the static `tr` that
	/// `paintNPC` also overwrites.
	/// </summary>
	public void paintItemMap(mGraphics g, int index)
	{
		for (int i = 0; i < LoadMap.mItemMap[index].size(); i++)
		{
			tr = (MainItemMap)LoadMap.mItemMap[index].elementAt(i);
			if (tr.isInScreen())
			{
				tr.paint(g);
			}

		}
	}
	/// <summary>
	/// Matches by reference against the four named NPCs and `other_Player`, so anything else in
	/// `vecplayers` is skipped when painting.
	/// </summary>
	private bool isNPC(MainObject ob)
	{
		bool f = false;
		if (ob == NPC_MiNuong || ob == NPC_VuaHung || ob == NPC_SonTinh || ob == NPC_ThuyTinh)
			return true;
		// Entries left null in the event branch never match a non-null object.
		for (int i = 0; i < other_Player.Length; i++)
			if (ob == other_Player[i])
			{
				return true;
			}
		return f;
	}
	/// <summary>
	/// Item-side sentinel with y 10000 for the merge in `paintNPC`.
	/// </summary>
	public static MainItemMap maxtr = new MainItemMap();
	int p = 0;
	int o = 0;
	MainObject ob;
	public static MainItemMap tr;
	/// <summary>
	/// Merges `vecplayers` and item layer 3 by depth, drawing whichever comes first so that lower
	/// objects overlap higher ones.
	/// </summary>
	public void paintNPC(mGraphics g)
	{
		try
		{
			p = 0;
			o = 0;
			// The sentinels' large y makes an exhausted list lose every comparison, so the loop
			// drains the other list.
			maxob.y = 10000;
			maxtr.y = 10000;
			while (p < GameScreen.vecplayers.size() || o < LoadMap.mItemMap[3].size())
			{
				ob = maxob;
				tr = maxtr;
				if (p < GameScreen.vecplayers.size())
					ob = (MainObject)GameScreen.vecplayers.elementAt(p);
				if (o < LoadMap.mItemMap[3].size())
				{
					tr = (MainItemMap)LoadMap.mItemMap[3].elementAt(o);
				}

				// The actor is drawn first when its y is less than the item's y plus one tile; for
				// example, an actor at 300 and an item at 290 with `wTile` 24 gives 300 < 314, so
				// the actor goes behind.
				if (tr == null || ob.y < tr.y + LoadMap.wTile)
				{
					if (isNPC(ob) && ob.isPaint)
					{
						ob.paintEffSpec_Behind(g);
						ob.paint(g);
						ob.isPaintHp = false;
						if (ob.chat != null && ob.chat.strChat != null)
							ob.chat.paint(g);
						ob.paintEffSpec_Front(g);
					}
					p++;
					if (tr == null)
						o++;
				}
				else
				{
					// Off-screen items still advance `o` so the merge keeps moving.
					if (tr.isInScreen())
					{
						tr.paint(g);
					}
					o++;
				}
			}
		}
		catch (Exception e)
		{
			mSystem.printlnErr(e.StackTrace);
			mSystem.printlnErr("loi loginscr paint npc");
		}
		// High effects are drawn outside the try block, so they appear even if the merge throws.
		EffectManager.hiEffects.paintAll(g);

	}
	/// <summary>
	/// Per-frame logic; the fields and server highlight are refreshed before the NPC,
	/// highlight-blink and event updates.
	/// </summary>
	public override void update()
	{
		//Lơ lửng
		if (LoginScreen.hShowServer < 20)
		{
			// Rises 0, 4, 8, 12, 16, 20 over five frames and is clamped so it never exceeds 20.
			LoginScreen.hShowServer += 4;
			if (LoginScreen.hShowServer > 20)
				LoginScreen.hShowServer = 20;
		}
		if (section == USER_INFO)
		{
			tfusername.update();
			tfpassword.update();
		}
		else if (section == SERVER_INFO)
		{
			// The bounds check protects against an `IndexServer` beyond the button list.
			if (GameCanvas.IndexServer >= 0 && GameCanvas.IndexServer < vecCmd.size())
				((iCommand)vecCmd.elementAt(GameCanvas.IndexServer)).isSelect = true;
		}
		// NPCs, the keyboard highlight and event counters update in every section.
		this.updateNPC();
		this.updateSelectCmd();
		this.updateArrEvent();
	}

	/// <summary>
	/// Keyboard handling per section; each consumed key is cleared so it does not repeat on the
	/// next frame.
	/// </summary>
	public override void updatekey()
	{
		if (section == USER_INFO)
		{
			// Keys 2 and 8 move focus to the username and password field respectively, and do
			// nothing if that field already has focus.
			if (GameCanvas.keyMyHold[2])
			{
				if (!tfusername.isFocused())
				{
					tfusername.setPoiter();
					tfpassword.setFocus(false);
				}
				GameCanvas.clearKeyHold(2);
			}
			else if (GameCanvas.keyMyHold[8])
			{
				if (!tfpassword.isFocused())
				{
					tfusername.setFocus(false);
					tfpassword.setPoiter();
				}
				GameCanvas.clearKeyHold(8);
			}
		}
		else if (section == SERVER_INFO)
		{
			// Column and row of the current server in the grid; with 2 columns, index 3 is column
			// 1 of row 1.
			int x = GameCanvas.IndexServer % nPosServer;
			int y = GameCanvas.IndexServer / nPosServer;
			if (GameCanvas.keyMove(2))
			{

				if (x > 0)
					GameCanvas.IndexServer--;
				GameCanvas.clearKeyMove(2);
			}
			else if (GameCanvas.keyMove(0))
			{
				// Moves right only within the row and only onto an existing button, so index 4 of
				// 5 servers stays put.
				if (x < nPosServer - 1 && GameCanvas.IndexServer < vecCmd.size() - 1)
					GameCanvas.IndexServer++;
				GameCanvas.clearKeyMove(0);
			}
			else if (GameCanvas.keyMove(1))
			{
				// Moving up one row subtracts a full row width, which keeps the same column.
				if (y > 0)
					GameCanvas.IndexServer -= (sbyte)nPosServer;
				GameCanvas.clearKeyMove(1);
			}
			else if (GameCanvas.keyMove(3))
			{
				// Moves down a row only when a button exists directly below, so a partial last row
				// is still reachable.
				if (GameCanvas.IndexServer + nPosServer < vecCmd.size())
					GameCanvas.IndexServer += (sbyte)nPosServer;
				GameCanvas.clearKeyMove(3);
			}
		}
		else if (section == LOGIN)
		{
			// The cursor is clamped to the range 0..`maxIndexLogin`, with both ends included.
			if (GameCanvas.keyMove(1))
			{
				LoginScreen.indexLogin--;
				if (LoginScreen.indexLogin < 0)
					LoginScreen.indexLogin = 0;
				GameCanvas.clearKeyMove(1);
			}
			else if (GameCanvas.keyMove(3))
			{
				LoginScreen.indexLogin++;
				if (LoginScreen.indexLogin >= LoginScreen.maxIndexLogin)
					LoginScreen.indexLogin = LoginScreen.maxIndexLogin;
				GameCanvas.clearKeyMove(3);
			}
			// Fire performs the command under the cursor, where 0 is whichever command `setScreen`
			// made `center`.
			if (GameCanvas.keyFire())
			{
				if (LoginScreen.indexLogin == 0)
				{
					if (center != null)
						center.perform();
				}
				else if (LoginScreen.indexLogin == 1)
				{
					this.cmd_InputAcc.perform();
				}
				else if (LoginScreen.indexLogin == 2)
				{
					cmd_QuickMenu.perform();
				}
				else if (LoginScreen.indexLogin == 3)
				{
					cmd_DelRMS.perform();
				}
				else if (LoginScreen.indexLogin == 4)
				{
					cmd_ChooseServer.perform();
				}
				// Both fire and enter are cleared so a single press triggers one command.
				GameCanvas.clearKeyFire();
				GameCanvas.clearKeyEnter();
			}
		}
		base.updatekey();
	}

	/// <summary>
	/// On non-touch devices this blinks the command under `indexLogin` by flipping `isSelect` every
	/// 10 game ticks and clears the others. `center` is left alone while a dialog is open.
	/// </summary>
	private void updateSelectCmd()
	{
		if (!GameCanvas.isTouch)
		{
			if (LoginScreen.indexLogin == 0)
			{
				if (center != null && GameCanvas.currentDialog == null)
				{
					// Ticks 0-9 select the center command and ticks 10-19 deselect it.
					if (GameCanvas.gameTick / 10 % 2 == 0)
						center.isSelect = true;
					else
						center.isSelect = false;
				}
				this.cmd_InputAcc.isSelect = false;
				this.cmd_QuickMenu.isSelect = false;
				this.cmd_DelRMS.isSelect = false;
				this.cmd_ChooseServer.isSelect = false;
			}
			else if (LoginScreen.indexLogin == 1)
			{
				if (center != null && GameCanvas.currentDialog == null)
				{
					center.isSelect = false;
				}
				if (GameCanvas.gameTick / 10 % 2 == 0)
					this.cmd_InputAcc.isSelect = false;
				else
					this.cmd_InputAcc.isSelect = true;
				this.cmd_QuickMenu.isSelect = false;
				this.cmd_DelRMS.isSelect = false;
				this.cmd_ChooseServer.isSelect = false;
			}
			else if (LoginScreen.indexLogin == 2)
			{
				if (center != null && GameCanvas.currentDialog == null)
				{
					center.isSelect = false;
				}
				this.cmd_InputAcc.isSelect = false;
				if (GameCanvas.gameTick / 10 % 2 == 0)
					this.cmd_QuickMenu.isSelect = false;
				else
					this.cmd_QuickMenu.isSelect = true;
				this.cmd_DelRMS.isSelect = false;
				this.cmd_ChooseServer.isSelect = (false);
			}
			else if (LoginScreen.indexLogin == 3)
			{
				if (center != null && GameCanvas.currentDialog == null)
				{
					center.isSelect = false;
				}
				this.cmd_InputAcc.isSelect = false;
				this.cmd_QuickMenu.isSelect = false;
				if (GameCanvas.gameTick / 10 % 2 == 0)
					this.cmd_DelRMS.isSelect = false;
				else
					this.cmd_DelRMS.isSelect = true;
				this.cmd_ChooseServer.isSelect = false;
			}
			else if (LoginScreen.indexLogin == 4)
			{
				if (center != null && GameCanvas.currentDialog == null)
				{
					center.isSelect = false;
				}
				this.cmd_InputAcc.isSelect = false;
				this.cmd_QuickMenu.isSelect = false;
				this.cmd_DelRMS.isSelect = false;
				if (GameCanvas.gameTick / 10 % 2 == 0)
					this.cmd_ChooseServer.isSelect = false;
				else
					this.cmd_ChooseServer.isSelect = true;
			}
		}
	}

	/// <summary>
	/// Routes touch input to the controls of the active section only, then to the base screen.
	/// </summary>
	public override void updatePointer()
	{
		if (section == LOGIN)
		{
			cmd_InputAcc.updatePointer();
			cmd_QuickMenu.updatePointer();
			cmd_DelRMS.updatePointer();
		}
		else if (section == 1)
		{
			tfusername.updatePointer();
			tfpassword.updatePointer();
			if (GameCanvas.isTouch)
			{
				cmd_OK.updatePointer();
				cmd_NewPlay2.updatePointer();
			}
		}
		else if (section == SERVER_INFO)
		{
			for (int i = 0; i < vecCmd.size(); i++)
			{
				iCommand cmd = (iCommand)vecCmd.elementAt(i);
				cmd.updatePointer();
			}
		}
		base.updatePointer();
	}
	/// <summary>
	/// Typed keys go to whichever field has focus, at most one of them.
	/// </summary>
	public override void keyPress(int keyCode)
	{
		if (tfusername.isFocused())
			tfusername.keyPressed(keyCode);
		else if (tfpassword.isFocused())
			tfpassword.keyPressed(keyCode);
		base.keyPress(keyCode);
	}
	/// <summary>
	/// Sets the softkey commands, focus and layout for the current section; call it after every
	/// change to `section`.
	/// </summary>
	public void setScreen()
	{
		switch (this.section)
		{
			case LOGIN:
				this.tfusername.setFocus(false);
				this.tfpassword.setFocus(false);
				// Typed text marks the account as registered; otherwise a saved username still
				// offers Continue, and with neither the New Play button is shown.
				if (!this.tfusername.getText().Equals(""))
				{
					typeAcc = typeACC_dadangky;
					center = this.cmd_PlayWithAcc;

				}
				else if (!username.Equals(""))
				{
					center = this.cmd_PlayWithAcc;
				}
				else
				{
					center = this.cmd_NewPlay;
				}
				this.left = null;
				this.right = null;
				// Captions are updated before `setPosCmd` because the button width is measured
				// from them.
				setCmdCap();
				this.cmd_ChooseServer.caption = Lang.server + ": " + GameCanvas.listServer[GameCanvas.IndexServer][0];
				setPosCmd();
				break;
			// Touch devices use the on-screen OK and NewPlay2 buttons instead of softkeys; the
			// forgot-password command is the right command in both cases.
			case USER_INFO: // login tài khoản thuờng
				this.tfusername.setPoiter();
				this.tfpassword.setFocus(false);
				if (!GameCanvas.isTouch)
				{
					left = cmd_NewPlay2;
					center = cmd_OK;
				}
				else
				{
					left = null;
					center = null;
					setPosCmd();
				}
				this.right = cmd_fgPass;
				this.setHeightBorder(false);
				// Restarts the ramp of `hShowServer`.
				LoginScreen.hShowServer = 0;
				break;
			// OK here carries command id SERVER_INFO, which returns to the LOGIN section.
			case SERVER_INFO: // chọn server
				this.left = null;
				this.center = this.cmd_OK;
				this.right = null;
				break;
		}
	}
	public void setHeightBorder(bool istext)
	{

		setPosCmd();
	}
	/// <summary>
	/// Performs the exit command, whose id -1 does nothing in `commandPointer` before the base
	/// handler runs.
	/// </summary>
	public override void keyBack()
	{
		if (this.cmd_Exit != null)
			cmd_Exit.perform();
	}
	/// <summary>
	/// Handles every command by id, then always passes it on to `base.commandPointer`.
	/// </summary>
	public override void commandPointer(int index, int subIndex)
	{
		switch (index)
		{
			case -1: // exit
				break;

			// If a saved or typed username exists for an account of type `typeACC_ao`, a
			// confirmation dialog opens with `cmd_checkAcc_ao` (id 5). Otherwise the game logs in
			// straight away with an empty name, which clears the stored credentials.
			case LOGIN: // có play mới
				if (username.Trim().Length > 0 || tfusername.getText().Trim().Length > 0)
				{
					if (typeAcc == typeACC_ao)
					{
						mVector cmd = new mVector("login check");
						cmd.addElement(this.cmd_checkAcc_ao);
						GameCanvas.Start_Normal_DiaLog(Lang.checkAcc_ao, cmd, true, false);
						break;
					}
				}
				mSystem.println("---Login  5");
				this.login(true, "", "");
				break;
			case USER_INFO: 		// login account user info	
				// Typed credentials are used if either field has non-blank text; otherwise the
				// stored ones are used.
				if (tfusername.getText().Trim().Length > 0 || tfpassword.getText().Trim().Length > 0)
				{
					mSystem.println("---Login  6");
					this.login(true, tfusername.getText(), tfpassword.getText());
				}
				else
				{
					mSystem.println("---Login  7");
					this.login(true, username, password);
				}
				break;
			case SERVER_INFO: // back to login
				// close session
				if (section == SERVER_INFO && Session_ME.gI().isConnected())
				{
					// The open session is closed only when leaving the server picker itself.
					Session_ME.gI().close();
				}
				GameCanvas.clearAll();
				section = LOGIN;
				this.setScreen();
				break;
			case 3: // openScreenInputAccount
				GameCanvas.clearAll();
				section = (USER_INFO);
				this.setScreen();
				break;
			case 4: // Change server
				GameCanvas.clearAll();
				// The picker opens only when there is more than one server to choose from.
				if (vecCmd.size() > 1)
				{
					section = SERVER_INFO;
					this.setScreen();
				}
				break;
			case 5:
				mSystem.println("---Login  8");
				this.login(true, "", "");
				break;
			case 6: // chon server
				// The button's list index becomes the selected server; the caption refreshes the
				// next time `setScreen` runs for LOGIN.
				GameCanvas.IndexServer = (sbyte)subIndex;
				break;
			case 7: // quen mật khẩu
				GameMidlet.openUrl("http://portal.example/matkhau");
				break;
			case 8:
				MsgConfig cf = new MsgConfig();
				cf.setinfoConfig();
				GameCanvas.Start_Current_Dialog(cf);
				break;
			case 9:
				break;
			case 10:
				GameMidlet.instance.destroy();
				break;
			case 11: // Delete Rms
				// Deletes all stored records, resends device info and goes back to the splash
				// screen.
				GameMidlet.delAllRms();
				GlobalService.gI().device_info();
				GameCanvas.splashScr.Show();
				break;
			case 21:
				break;
		}
		base.commandPointer(index, subIndex);
	}
	/// <summary>
	/// Sets the two LOGIN captions from the typed username, or else from the stored one. A
	/// registered name longer than 9 characters is cut, so "abcdefghijk" becomes "abcdefghi...".
	/// </summary>
	private void setCmdCap()
	{
		if (tfusername.getText().Length > 0)
		{
			if (this.cmd_InputAcc.caption != Lang.doi_TK_khac)
				this.cmd_InputAcc.caption = Lang.doi_TK_khac;
			String str = tfusername.getText();
			if (tfusername.getText().Length > 9)
				str = tfusername.getText().Substring(0, 9) + "...";
			cmd_PlayWithAcc.caption = str;
		}
		else if (username.Length > 0)
		{
			if (this.cmd_InputAcc.caption != Lang.doi_TK_khac)
				this.cmd_InputAcc.caption = Lang.doi_TK_khac;
			// A saved account of type `typeACC_ao` shows the generic continue caption instead of
			// its name.
			if (typeAcc == typeACC_ao)
			{
				if (this.cmd_PlayWithAcc.caption != Lang.choi_tiep)
					this.cmd_PlayWithAcc.caption = Lang.choi_tiep;
			}
			else
			{
				if (this.cmd_InputAcc.caption != Lang.doi_TK_khac)
					this.cmd_InputAcc.caption = Lang.doi_TK_khac;
				String str = username;
				if (username.Length > 9)
					str = username.Substring(0, 9) + "...";
				if (this.cmd_PlayWithAcc.caption != str)
					this.cmd_PlayWithAcc.caption = str;
			}
		}
		else
		{
			if (this.cmd_InputAcc.caption != Lang.daco_TK)
				this.cmd_InputAcc.caption = Lang.daco_TK;
		}
	}

	public void outGame()
	{
	}
	//----------------KIEM DUYET--------------
	public static bool isKiemDuyet = false;
	/// <summary>
	/// Does nothing unless `isKiemDuyet` is set; otherwise it opens a seven-field input dialog as
	/// `subDialog` after clearing `currentDialog`.
	/// </summary>
	public void show_tfKiemDuyet()
	{
		if (isKiemDuyet)
		{
			TField[] tfKD = new TField[7];
			tfKD[0] = new TField(Lang.kiemduyet_ten, TField.INPUT_TYPE_ANY);
			tfKD[1] = new TField(Lang.kiemduyet_namsinh, TField.INPUT_TYPE_ANY);
			tfKD[2] = new TField(Lang.kiemduyet_cmnd, TField.INPUT_TYPE_ANY);
			tfKD[3] = new TField(Lang.kiemduyet_ngaycap, TField.INPUT_TYPE_ANY);
			tfKD[4] = new TField(Lang.kiemduyet_noicap, TField.INPUT_TYPE_ANY);
			tfKD[5] = new TField(Lang.kiemduyet_diachi, TField.INPUT_TYPE_ANY);
			tfKD[6] = new TField(Lang.kiemduyet_dienthoai, TField.INPUT_TYPE_ANY);
			GameCanvas.currentDialog = null;
			GameCanvas.subDialog = GameCanvas.Start_Input_Dialog(tfKD,Lang.register, InputDialog.cmdKiemduyet, Lang.Kiemduyet_notiReg);
		}
	}
	/// <summary>
	/// Draws `logo_Plus12` at the screen origin only when the flag is set and the image is loaded.
	/// </summary>
	public void paint_KiemDuyet(mGraphics g)
	{
		if (isKiemDuyet && logo_Plus12 != null)
			g.drawImage(logo_Plus12, 0, 0, 0);
	}
}
