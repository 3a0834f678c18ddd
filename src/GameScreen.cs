/*
 * Runs the in-map game screen. Each tick, update advances the objects in vecplayers, the camera,
 * effects, map items and several timers. paint then draws the background, the objects merged in y
 * order with layer-4 map items, the effects, chat bubbles and the HUD. Static state such as
 * player, objFocus, vecplayers and the camera offsets is shared with the rest of the game, and
 * static helpers add or remove objects and route effects into EffectManager's lists. removeLoadMap
 * sets isLoadMap so update skips object work until the map is loaded again; removeShowLoginScr
 * goes further and drops the player too.
 */
using System;

public class GameScreen : MainScreen{
	/// <summary>
	/// Scratch reference reused by the paint merge loops; it holds either the current object or the
	/// maxob sentinel.
	/// </summary>
	public static MainObject ob;
	/// <summary>
	/// Currently selected target; only setObjFocus should assign it, so the HP bar and interaction
	/// popup stay in step with it.
	/// </summary>
	public static MainObject objFocus;
	/// <summary>
	/// When true the camera follows the player; when false update pins it at xCur - xMoveCam, yCur
	/// - yMoveCam.
	/// </summary>
	public static bool isMoveCamera = false;
	public static bool isPickRare = false;
	/// <summary>
	/// Every object in the map, including the player; update re-sorts it each tick so paint can
	/// walk it in y order.
	/// </summary>
	public static mVector vecplayers = new mVector("GameScr Vecplayers");
	public static mVector vecNear = new mVector("GameScr vecNear");
	/// <summary>
	/// PVP stakes, indexed by the subIndex of the menu entries built in setMenuPVP.
	/// </summary>
	private short[] arrMoneyPVP = new short[] { 100, 1000, 30000 };
	public static Player player;
	public static int xMoveCam;
	public static int yMoveCam;
	public static int xCur;
	public static int yCur;
	public static int timeResetCam;
	/// <summary>
	/// Screen shake offsets, recomputed by updateVibrateScreen on every paint.
	/// </summary>
	public static int dx = 0;
	/// <summary>
	/// Sentinel with y set to 10000 before each merge loop, stood in once vecplayers is exhausted
	/// so that the remaining tile items win the y comparison.
	/// </summary>
	private MainObject maxob = new MainObject();
	public static int dy = 0;
	public iCommand cmdChat;
	public iCommand cmdLogOut;
	public iCommand cmdReConnect;
	public iCommand cmdPVPrequest;
	public iCommand cmdClanrequest;
	public iCommand cmdClanXinvao;
	public iCommand cmdPlayerInfo;
	public iCommand cmdOpenPlayerShop;
	public iCommand cmdAddFriend;
	public iCommand cmdChatInbox;
	
	public static PaintInfoGameScreen infoGame = new PaintInfoGameScreen();
	public static mHashtable HashImageItemMap = new mHashtable();
	public static long timeCheckDelHash;
	/// <summary>
	/// Object waiting for the collect dialog's confirm (command 14); set by startDialogCollect and
	/// cleared after the confirm.
	/// </summary>
	MainObject objCollect;
	private int[] id = new int[]
	{
		19,
		27,
		24,
		27,
		7,
		21,
	};

	public GameScreen()
	{
		// The numeric indexes given here are the case labels handled in commandPointer.
		this.cmdChat = new iCommand(Lang.chat, 1, this);
		this.cmdReConnect = new iCommand(Lang.again, 3, this);
		this.cmdLogOut = new iCommand(Lang.exit, 4, this);
		this.cmdPVPrequest = new iCommand(Lang.pvp, 9, this);
		this.cmdClanrequest = new iCommand(Lang.clanRequest, 6, this);
		this.cmdPlayerInfo= new iCommand(Lang.thongTin, 7, this);
		this.cmdOpenPlayerShop = new iCommand(Lang.cuahang, 8, this);
		this.cmdClanXinvao = new iCommand(Lang.clanXinVao, 10, this);
		this.cmdAddFriend = new iCommand(Lang.addFriend, 12, this);
		this.cmdChatInbox = new iCommand(Lang.inbox, 13, this);
		
		// Sets up the quick mini display of the shared HUD painter.
		GameScreen.infoGame.SetQuickMini();
	}

	public static GameScreen gI(){
		if(GameCanvas.game == null){
			GameCanvas.game = new GameScreen();
		}
		return GameCanvas.game;
	}


	public override void Show(){
		// Soft keys are cleared before base.Show so no command from the previous screen survives;
		// setCmd restores the left one on non-touch devices.
		this.left = null;
		this.right = null;
		this.center = null;
		base.Show();
		MsgConfig.loadRmsConfig();
		this.setCmd();
		GameScreen.isMoveCamera = true;
		this.setPosCmd();
		GameCanvas.clearAll();
		GameScreen.setObjFocus(null);
		if (player != null)
		{
			// Centres the camera on the player: half the canvas width and height are subtracted
			// from the player position.
			MainScreen.cameraMain.setCameraWithLim(player.x - MotherCanvas.hw, player.y - MotherCanvas.hh);
		}
		// Level 5 or higher with typeAcc 0 triggers the Lang.noti_reg_ao notice each time the
		// screen is shown.
		if (player != null && player.Lv >= 5 && LoginScreen.typeAcc == 0)
		{
			GameCanvas.serverMess.addVecMess(Lang.noti_reg_ao, player, false);
		}
	}

	public void setPosCmd(){
	}

	public void setCmd(){
		// Touch devices get no left soft key; on other devices it opens the quick menu.
		if(!GameCanvas.isTouch){
			this.left = PaintInfoGameScreen.cmd_QuickMenu;
		}
	}

	/// <summary>
	/// Builds one menu entry per stake the player can afford. For example, with Chestcoin 5000 the
	/// entries are 100 (subIndex 0) and 1000 (subIndex 1), and 30000 is skipped. Because only
	/// affordable stakes are added in order, subIndex always equals the index in arrMoneyPVP.
	/// </summary>
	public void setMenuPVP(){
		mVector vecCmd = new mVector("setMenupvp");
		int length = this.arrMoneyPVP.Length;
		for (int i = 0; i < length; i++)
		{
			if (Player.Chestcoin >= this.arrMoneyPVP[i])
			{
				// Command 5 carries i as its subIndex; commandPointer uses it to look up the stake
				// sent with request_pvp.
				iCommand cmd = new iCommand(this.arrMoneyPVP[i] + string.Empty, 5, i, this);
				cmd.setFraCaption(AvMain.fra_Money, 1, 0, 1, 0, 0, true);
				vecCmd.addElement(cmd);
			}
		}
		if (vecCmd.size() > 0)
		{
			GameCanvas.menu.startAt(vecCmd, (sbyte)2, Lang.pvp, true);
			return;
		}
		// No stake was affordable, so a notice is shown instead of the menu.
		GameCanvas.serverMess.addVecMess(Lang.notiPVP, player, false);
	}

	/// <summary>
	/// Dispatches the commands created in the constructor, plus 5 (PVP stake) and 14 (collect
	/// confirm). Most cases act only if objFocus is set. base.commandPointer runs afterwards for
	/// every index.
	/// </summary>
	public override void commandPointer(int index, int subIndex){
		switch (index)
		{
		case 0:
			break;
		case 1:
			ChatTextField.gI().setChat(0);
			break;
		case 2:
			mainScreen.lastScreen.Show();
			break;
		case 3:
			GameCanvas.loginScr.Show();
			// Reconnect logs in again only if a username is already in the login field; otherwise
			// the login screen is just shown.
			if (GameCanvas.loginScr.tfusername.getText().Length > 0)
			{
				mSystem.println("---Login  4");
				GameCanvas.loginScr.login(false, GameCanvas.loginScr.tfusername.getText(), GameCanvas.loginScr.tfpassword.getText());
			}
			break;
		case 4:
			if (GameScreen.player != null)
			{
				GameScreen.player.resetAction();
			}
			// Player actions are reset before the session closes so no action is left running on
			// the login screen.
			Session_ME.gI().close();
			GameCanvas.loginScr.Show();
			break;
		case 5:
			if (GameScreen.objFocus != null)
			{
				GlobalService.gI().request_pvp(GameScreen.objFocus.ID, this.arrMoneyPVP[subIndex]);
			}
			break;
		case 6:
			if (GameScreen.objFocus != null)
			{
				GlobalService.gI().Clan_CMD(0, string.Empty, GameScreen.objFocus.ID, 0);
			}
			break;
		case 7:
			if (GameScreen.objFocus != null)
			{
				GlobalService.gI().request_info(GameScreen.objFocus.ID);
			}
			break;
		case 8:
			if (GameScreen.objFocus != null)
			{
				GlobalService.gI().chatsell_openshop(GameScreen.objFocus.ID);
				GameCanvas.end_Dialog("GameScr commandPointer 8");
				// Shows a waiting dialog after the shop request; the dialog replaced just before
				// is closed first.
				GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
			}
			break;
		case 9:
			this.setMenuPVP();
			break;
		case 10:
			if (GameScreen.objFocus != null && GameScreen.objFocus.clan != null)
			{
				GlobalService.gI().Clan_CMD(26, string.Empty, GameScreen.objFocus.clan.ID, 0);
			}
			break;
		case 11:
			if (GameScreen.objFocus != null)
			{
				GlobalService.gI().listFriend(23, GameScreen.objFocus.clan.ID);
			}
			break;
		case 12:
			if (GameScreen.objFocus != null)
			{
				GlobalService.gI().listFriend(23, GameScreen.objFocus.ID);
			}
			break;
		case 13:
			if (GameScreen.objFocus != null)
			{
				GameScreen.inbox(GameScreen.objFocus.ID, GameScreen.objFocus.name);
			}
			break;
		case 14:
			GameCanvas.end_Dialog("objcollect");
			if (objCollect != null)
			{
				// Collecting starts only if the player is within MainObjQuest.rangefocus of the
				// object and neither of them is already showing a collect bar.
				if (MainObject.getDistance(this.objCollect.x, this.objCollect.y, GameScreen.player.x, GameScreen.player.y) < MainObjQuest.rangefocus && !this.objCollect.isPaint_collectBar && !GameScreen.player.isPaint_collectBar)
				{
					mSystem.println(MainObjQuest.getCatalogyObjQuest(this.objCollect.idCatNPC).timeGiaoTiep + ">>>time giaotiep:" + name);
					// The duration is timeGiaoTiep * 100 + 20, so a timeGiaoTiep of 3 gives 320.
					GameScreen.player.setIncollect(true, MainObjQuest.getCatalogyObjQuest(this.objCollect.idCatNPC).timeGiaoTiep * 100 + 20, this.objCollect);
					this.objCollect.sent_Collect(0);
				}
				// The pending object is cleared whether or not collecting started, so a second
				// confirm does nothing.
				this.setobjCollect(null);
			}
			break;
		}
		base.commandPointer(index, subIndex);
	}

	public void setobjCollect(MainObject obj){
		this.objCollect = obj;
	}

	/// <summary>
	/// Opens a confirm dialog whose Open button is command 14, and remembers obj so commandPointer
	/// knows what to collect.
	/// </summary>
	public void startDialogCollect(MainObject obj, string name, string gem){
		mVector vec = new mVector();
		iCommand cmd = new iCommand(Lang.open, 14, this);
		vec.addElement(cmd);
		GameCanvas.Start_Normal_DiaLog(Lang.strDiaLogCollect_1 + " " + name + " " + Lang.withPrice + " " + gem + " " + Lang.gem, vec, true, false);
		this.setobjCollect(obj);
	}

	/// <summary>
	/// Scratch reference shared by updateItemMap, paintItemMap and the paint merge loops.
	/// </summary>
	public static MainItemMap tr;
	/// <summary>
	/// Countdown set elsewhere; update decrements it, and on reaching 0 message reading resumes by
	/// clearing GlobalMessageHandler.isStopReadMess.
	/// </summary>
	public static int lockTick;
	/// <summary>
	/// Updates only the map items inside the screen, across every layer of LoadMap.mItemMap.
	/// </summary>
	public void updateItemMap(){
		for (int i = 0; i < LoadMap.mItemMap.Length; i++)
		{
			for (int j = 0; j < LoadMap.mItemMap[i].size(); j++)
			{
				GameScreen.tr = (MainItemMap)LoadMap.mItemMap[i].elementAt(j);
				if (GameScreen.tr.isInScreen())
				{
					GameScreen.tr.update();
				}
			}
		}
	}

	/// <summary>
	/// Paints one layer of map items, skipping those outside the screen.
	/// </summary>
	public void paintItemMap(mGraphics g, int index){
		for (int i = 0; i < LoadMap.mItemMap[index].size(); i++)
		{
			GameScreen.tr = (MainItemMap)LoadMap.mItemMap[index].elementAt(i);
			if (GameScreen.tr.isInScreen())
			{
				GameScreen.tr.paint(g);
			}
		}
	}

	/// <summary>
	/// Applies screen shake by translating the graphics before the camera translation, which shifts
	/// the whole scene. A counter above 100 shakes only vertically and stops on the tick it reaches
	/// 101; a counter of 100 or less shakes both axes and counts down to 0.
	/// </summary>
	public void updateVibrateScreen(mGraphics g){
		GameScreen.dx = 0;
		GameScreen.dy = 0;
		if (GameCanvas.loadmap.timeVibrateScreen > 0)
		{
			if (GameCanvas.loadmap.timeVibrateScreen > 100)
			{
				GameScreen.dy = CRes.random_Am_0(3);
				if (GameCanvas.loadmap.timeVibrateScreen == 101)
				{
					GameCanvas.loadmap.timeVibrateScreen = 0;
				}
			}
			else
			{
				GameScreen.dy = CRes.random_Am_0(3);
				GameScreen.dx = CRes.random_Am(0, 2);
			}
			GameCanvas.loadmap.timeVibrateScreen--;
		}
		g.translate(GameScreen.dx, GameScreen.dy);
	}

	/// <summary>
	/// Decides visibility while a lucky jar is being split: at that time only the player's own
	/// object and the lucky jar NPC are drawn. Every object is drawn when there is no player or no
	/// split in progress.
	/// </summary>
	private bool ispaintLuckyJar(MainObject obj)
	{
		return (obj.me || (GameScreen.player == null || !GameScreen.player.isJarSplitting || obj.idCatNPC == LuckyJar.IDTEM_NPC_LUCKYJAR));
	}

	public override void paint(mGraphics g){
		try
		{
			g.setColor(AvMain.color_black);
			g.fillRect(0, 0, MotherCanvas.w, MotherCanvas.h);
			this.updateVibrateScreen(g);
			// From here on, drawing uses world coordinates offset by the camera.
			g.translate(-MainScreen.cameraMain.xCam, -MainScreen.cameraMain.yCam);
			if (!GameCanvas.loadmap.mapBossRong())
			{
				MapBackGround.paintBg(g);
			}
			EffectManager.vAnimateEffect.paint_lvPaint(g, 1);
			try
			{
				int numObj = 0;
				int numTr = 0;
				// First merge pass: vecplayers (sorted by y) is walked together with layer 4 of
				// mItemMap. An object is taken while its y is above the item's y + wTile;
				// otherwise the item index advances. For example, an object at y 100 and an item
				// at y 90 take the object first whenever wTile exceeds 10. This pass draws only
				// objects marked isPaintAfterTile, and it steps over items without drawing them.
				this.maxob.y = 10000;
				GameScreen.maxtr.y = 10000;
				while (numObj < GameScreen.vecplayers.size() || numTr < LoadMap.mItemMap[4].size())
				{
					GameScreen.ob = this.maxob;
					GameScreen.tr = GameScreen.maxtr;
					if (numObj < GameScreen.vecplayers.size())
					{
						GameScreen.ob = (MainObject)GameScreen.vecplayers.elementAt(numObj);
					}
					if (numTr < LoadMap.mItemMap[4].size())
					{
						GameScreen.tr = (MainItemMap)LoadMap.mItemMap[4].elementAt(numTr);
					}
					// tr is null only if the item list holds a null; both indexes then advance so
					// the loop still ends.
					if (GameScreen.tr == null || GameScreen.ob.y < GameScreen.tr.y + LoadMap.wTile)
					{
						if (GameScreen.ob.isPaintAfterTile && this.ispaintLuckyJar(GameScreen.ob))
						{
							GameScreen.ob.paintEffSpec_Behind(g);
							GameScreen.ob.paint(g);
							GameScreen.ob.paintEffSpec_Front(g);
						}
						numObj++;
						if (GameScreen.tr == null)
						{
							numTr++;
						}
					}
					else
					{
						numTr++;
					}
				}
			}
			catch (Exception ex)
			{
				mSystem.printlnErr(ex.StackTrace);
				mSystem.printlnErr("----------Loi gameScr paint doi tuong");
			}
			// Item layers 0–2 go under the map tiles, and layer 3 goes over them.
			this.paintItemMap(g, 0);
			this.paintItemMap(g, 1);
			this.paintItemMap(g, 2);
			GameCanvas.loadmap.paint(g, false);
			this.paintItemMap(g, 3);
			EffectManager.lowEffects.paintAll(g);
			GameCanvas.loadmap.paintChangeMapPoint(g);
			if (PaintInfoGameScreen.luckyJar != null)
			{
				PaintInfoGameScreen.luckyJar.paint(g);
			}
			try
			{
				// Second merge pass: the remaining objects are drawn, and this time layer-4 items
				// are painted in between, so objects and those items overlap correctly by depth.
				int numObj2 = 0;
				int numTr2 = 0;
				this.maxob.y = 10000;
				GameScreen.maxtr.y = 10000;
				while (numObj2 < GameScreen.vecplayers.size() || numTr2 < LoadMap.mItemMap[4].size())
				{
					GameScreen.ob = this.maxob;
					GameScreen.tr = GameScreen.maxtr;
					if (numObj2 < GameScreen.vecplayers.size())
					{
						GameScreen.ob = (MainObject)GameScreen.vecplayers.elementAt(numObj2);
					}
					if (numTr2 < LoadMap.mItemMap[4].size())
					{
						GameScreen.tr = (MainItemMap)LoadMap.mItemMap[4].elementAt(numTr2);
					}
					if (GameScreen.tr == null || GameScreen.ob.y < GameScreen.tr.y + LoadMap.wTile)
					{
						if (!GameScreen.ob.isPaintAfterTile && this.ispaintLuckyJar(GameScreen.ob))
						{
							GameScreen.ob.paintEffSpec_Behind(g);
							GameScreen.ob.paint(g);
							GameScreen.ob.paintEffSpec_Front(g);
						}
						numObj2++;
						if (GameScreen.tr == null)
						{
							numTr2++;
						}
					}
					else
					{
						if (GameScreen.tr.isInScreen())
						{
							GameScreen.tr.paint(g);
						}
						numTr2++;
					}
				}
			}
			catch (Exception ex2)
			{
				mSystem.printlnErr(ex2.StackTrace);
				mSystem.printlnErr("----------Loi gameScr paint doi tuong");
			}
			// High effects (levelPaint 0 in addEffect2Vector) are drawn over the objects, while
			// low effects were drawn earlier, before the second pass.
			EffectManager.vAnimateEffect.paint_lvPaint(g, 0);
			EffectManager.hiEffects.paintAll(g);
			EffectManager.bombEff.paintAll(g);
			MapObjEff.pnt_vec(g);
			for (int i = 0; i < EagleTeleport.vTeleport.size(); i++)
			{
				EagleTeleport eagleTeleport = (EagleTeleport)EagleTeleport.vTeleport.elementAt(i);
				eagleTeleport.paint(g);
			}
			// Only the first god bird teleport is drawn, and only while the quest object found by
			// get_Object_idCatNPC(6, 7) is not being painted.
			if (EagleTeleport.vTeleport_GODBIRD.size() > 0)
			{
				MainObjQuest obj = (MainObjQuest)MainObject.get_Object_idCatNPC(6, 7);
				bool isPaint = true;
				if (obj != null && obj.isPaint)
				{
					isPaint = false;
				}
				if (isPaint)
				{
					EagleTeleport eagSelf = (EagleTeleport)EagleTeleport.vTeleport_GODBIRD.elementAt(0);
					eagSelf.paint(g);
				}
			}
			EffectManager.vecEffNum.paintAll(g);
			try
			{
				// Third merge pass, using the same ordering: only the chat bubbles are drawn, so
				// they stay above every object and effect.
				int numObj3 = 0;
				int numTr3 = 0;
				this.maxob.y = 10000;
				GameScreen.maxtr.y = 10000;
				while (numObj3 < GameScreen.vecplayers.size() || numTr3 < LoadMap.mItemMap[4].size())
				{
					GameScreen.ob = this.maxob;
					GameScreen.tr = GameScreen.maxtr;
					if (numObj3 < GameScreen.vecplayers.size())
					{
						GameScreen.ob = (MainObject)GameScreen.vecplayers.elementAt(numObj3);
					}
					if (numTr3 < LoadMap.mItemMap[4].size())
					{
						GameScreen.tr = (MainItemMap)LoadMap.mItemMap[4].elementAt(numTr3);
					}
					if (GameScreen.tr == null || GameScreen.ob.y < GameScreen.tr.y + LoadMap.wTile)
					{
						if (this.ispaintLuckyJar(GameScreen.ob))
						{
							if (GameScreen.ob.chat != null && GameScreen.ob.chat.strChat != null)
							{
								GameScreen.ob.chat.paint(g);
							}
							if (GameScreen.ob.chatAuto != null && GameScreen.ob.chatAuto.strChat != null)
							{
								GameScreen.ob.chatAuto.paint(g);
							}
						}
						numObj3++;
						if (GameScreen.tr == null)
						{
							numTr3++;
						}
					}
					else
					{
						numTr3++;
					}
				}
			}
			catch (Exception ex3)
			{
				mSystem.printlnErr(ex3.StackTrace);
				mSystem.printlnErr("----------Loi gameScr paint doi tuong");
			}
			GameCanvas.loadmap.paintBoat(g, 1);
			MainObjQuest.paintCayKhe(g);
			this.paintItemMap(g, 5);
			MapBackGround.paintBg_TruocMap(g);
			// The screen's own commands and the HUD are drawn last, over the scene.
			base.paint(g);
			GameScreen.infoGame.paint(g);
		}
		catch (Exception ex4)
		{
			mSystem.printlnErr(ex4.StackTrace);
		}
	}

	public override void update(){
		try
		{
			// The lockTick countdown runs even while a map is loading.
			if (GameScreen.lockTick > 0)
			{
				GameScreen.lockTick--;
				if (GameScreen.lockTick == 0)
				{
					GlobalMessageHandler.isStopReadMess = false;
				}
			}
			// Nothing else updates while a map loads; removeLoadMap sets this flag.
			if (GameCanvas.loadmap.isLoadMap)
			{
				return;
			}
			for (int i = 0; i < GameScreen.vecplayers.size(); i++)
			{
				MainObject mainObject = (MainObject)GameScreen.vecplayers.elementAt(i);
				// A stopped object is given 5 ticks. It is then marked isRemove and, on a later
				// tick, falls through to the removal branch.
				if (mainObject.isStop && !mainObject.isRemove)
				{
					mainObject.timeStop++;
					if (mainObject.timeStop >= 5)
					{
						mainObject.isRemove = true;
					}
				}
				else
				{
					if (mainObject == null || mainObject.isRemove)
					{
						GameScreen.vecplayers.removeElement(mainObject);
						// Step back so the element that moved into slot i after removal is not
						// skipped.
						i--;
					}
					else
					{
						mainObject.update();
						// Computes the y value used by the quickSort below, which keeps paint's
						// y-order merge valid.
						mainObject.setySort();
					}
				}
			}
			CRes.quickSort(GameScreen.vecplayers);
			this.checkIsPileName();
			if (GameScreen.isMoveCamera)
			{
				// Following the player: moveCamera approaches the centred position, while the else
				// branch sets the camera directly within its limits.
				MainScreen.cameraMain.moveCamera(GameScreen.player.x - MotherCanvas.hw, GameScreen.player.y - MotherCanvas.hh);
			}
			else
			{
				MainScreen.cameraMain.setCameraWithLim(GameScreen.xCur - GameScreen.xMoveCam, GameScreen.yCur - GameScreen.yMoveCam);
			}
			MainScreen.cameraMain.UpdateCamera();
			GameCanvas.loadmap.update();
			GameCanvas.serverMess.update();
			EffectManager.update();
			if (GameScreen.objFocus != null)
			{
				if (GameScreen.objFocus.typeObject == 1)
				{
					GameScreen.objFocus.setShowHp();
				}
				// Focus is dropped when returnAction reports true. With no focus, a new one is
				// searched for each tick with find_objFocus(2, -1).
				if (GameScreen.objFocus.returnAction())
				{
					GameScreen.setObjFocus(null);
				}
			}
			else
			{
				GameScreen.setObjFocus(GameScreen.player.find_objFocus(2, -1));
			}
			GameScreen.infoGame.update();
			for (int j = 0; j < EagleTeleport.vTeleport.size(); j++)
			{
				EagleTeleport eagleTeleport = (EagleTeleport)EagleTeleport.vTeleport.elementAt(j);
				eagleTeleport.update();
				if (eagleTeleport.isRemove)
				{
					EagleTeleport.vTeleport.removeElement(eagleTeleport);
					j--;
				}
			}
			if (EagleTeleport.vTeleport_GODBIRD.size() > 0)
			{
				MainObjQuest obj = (MainObjQuest)MainObject.get_Object_idCatNPC(6, 7);
				bool canRemove = true;
				if (obj != null && obj.isPaint && GameScreen.setIsInScreen(obj.x - obj.w / 2, obj.y - obj.h, obj.w, obj.h))
				{
					canRemove = false;
				}
				if (canRemove)
				{
					EagleTeleport eagSelf = (EagleTeleport)EagleTeleport.vTeleport_GODBIRD.elementAt(0);
					eagSelf.update();
					if (eagSelf.isRemove)
					{
						EagleTeleport.vTeleport_GODBIRD.removeElement(eagSelf);
					}
				}
			}
			GameScreen.player.checkQuest_0();
			// Soft keys are shown only while the HUD info is painted; otherwise all three are
			// cleared.
			if (PaintInfoGameScreen.isPaint())
			{
				this.setCmd();
			}
			else
			{
				this.left = null;
				this.right = null;
				this.center = null;
			}
			MapObjEff.upd_vec();
			this.updateItemMap();
			ItemMap.update_Wind();
			EffectManager.sizeEff();
			// Image caches are purged in turns, one group at a time, at four points of a 4000-tick
			// cycle (3999, 1000, 2000 and 3000). This spreads the work instead of clearing
			// everything on a single tick.
			int timeCheck = GameCanvas.gameTick % 4000;
			if (timeCheck == 3999)
			{
				GameScreen.checkRemoveImage(1, false);
			}
			else if (timeCheck == 1000)
			{
				GameScreen.checkRemoveImage(2, false);
			}
			else if (timeCheck == 2000)
			{
				GameScreen.checkRemoveImage(3, false);
			}
			else if (timeCheck == 3000)
			{
				GameScreen.checkRemoveImage(4, false);
			}
			// The cutscene screen is shown on every tick that cutScene is not -1.
			if (GameScreen.cutScene != -1)
			{
				GameCanvas.cutSceneScr.Show(GameScreen.cutScene);
			}
			GameCanvas.loadmap.updateBoat();
			GameScreen.infoGame.hackspeed();
			this.updateWindSpeed();
		}
		catch (Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace);
		}
	}

	/// <summary>
	/// Counts ticks and re-rolls the wind when the count exceeds timeWindSpeed. Because
	/// timeWindSpeed starts at 0, the first tick already rolls.
	/// </summary>
	private void updateWindSpeed(){
		GameScreen.timeWind++;
		if (GameScreen.timeWind > GameScreen.timeWindSpeed)
		{
			this.randomSpeed();
		}
	}

	/// <summary>
	/// Resets the counter and picks a new period from 100 to 150 ticks and a wind speed from 1 to 2
	/// on each axis, within CRes.random's bounds.
	/// </summary>
	private void randomSpeed(){
		GameScreen.timeWind = 0;
		GameScreen.timeWindSpeed = CRes.random(100, 150);
		GameScreen.vyWind = CRes.random(1, 2);
		GameScreen.vxWind = CRes.random(1, 2);
	}

	public override void updatekey(){
		base.updatekey();
		// Movement keys and captcha input reach the player only when neither chat field is open or
		// focused; infoGame.updatekey always runs.
		if (GameScreen.player != null && !ChatTextField.isShow && GameScreen.infoGame.tfChat != null && !GameScreen.infoGame.tfChat.isFocused())
		{
			GameScreen.player.updatekey();
			GameScreen.infoGame.updatekeyPoiterCaptcha();
		}
		GameScreen.infoGame.updatekey();
	}

	public override void updatePointer(){
		base.updatePointer();
		GameScreen.infoGame.updatePointer();
	}

	public override void keyPress(int keyCode){
		// A focused HUD chat field gets the raw key before the base screen handles it.
		if (GameScreen.infoGame.tfChat != null && GameScreen.infoGame.tfChat.isFocused())
		{
			GameScreen.infoGame.tfChat.keyPressed(keyCode);
		}
		base.keyPress(keyCode);
	}

	/// <summary>
	/// True when the point lies inside the camera's view rectangle, edges included.
	/// </summary>
	public static bool setIsInScreen(int x, int y){
		return x >= MainScreen.cameraMain.xCam && x <= MainScreen.cameraMain.xCam + MotherCanvas.w && y >= MainScreen.cameraMain.yCam && y <= MainScreen.cameraMain.yCam + MotherCanvas.h;
	}

	/// <summary>
	/// Null objects are ignored; each added object has its quest type set straight away.
	/// </summary>
	public static void addPlayer(MainObject obj){
		if (obj != null)
		{
			GameScreen.vecplayers.addElement(obj);
			obj.setTypeQuest();
		}
	}

	public static void removePlayer(MainObject obj){
		GameScreen.vecplayers.removeElement(obj);
	}

	/// <summary>
	/// Every 20 ticks, marks players and NPCs (typeObject 0 or 2) that are not chat-sellers and
	/// whose name labels would overlap. Labels overlap when the horizontal gap is smaller than the
	/// wider label (name plus clan short name) and the vertical gap is at most hText + 5. The
	/// player's own object is never marked. The check compares every pair, so its cost grows with
	/// the square of the object count.
	/// </summary>
	public void checkIsPileName(){
		if (GameCanvas.gameTick % 20 == 0)
		{
			for (int i = 0; i < GameScreen.vecplayers.size(); i++)
			{
				MainObject mainObject = (MainObject)GameScreen.vecplayers.elementAt(i);
				// Flags are cleared first so that objects which have moved apart lose their mark.
				mainObject.isPileName = false;
			}
			for (int j = 0; j < GameScreen.vecplayers.size(); j++)
			{
				MainObject mainObject2 = (MainObject)GameScreen.vecplayers.elementAt(j);
				if (mainObject2 != null && !mainObject2.isChatSell)
				{
					if (mainObject2.typeObject == 0 || mainObject2.typeObject == 2)
					{
						for (int k = j + 1; k < GameScreen.vecplayers.size(); k++)
						{
							MainObject mainObject3 = (MainObject)GameScreen.vecplayers.elementAt(k);
							if (mainObject3 != null && !mainObject3.isChatSell)
							{
								if (mainObject3.typeObject == 0 || mainObject3.typeObject == 2)
								{
									int dName = AvMain.setTextColor(0, 2).getWidth(mainObject2.name) + ((mainObject2.clan != null) ? AvMain.setTextColor(0, 2).getWidth(mainObject2.clan.shortName) : 0);
									int dName2 = AvMain.setTextColor(0, 2).getWidth(mainObject3.name) + ((mainObject3.clan != null) ? AvMain.setTextColor(0, 2).getWidth(mainObject3.clan.shortName) : 0);
									int w = dName;
									if (dName2 > dName)
									{
										w = dName2;
									}

									if (CRes.abs(mainObject2.x - mainObject3.x) < w && CRes.abs(mainObject2.y - mainObject3.y) <= GameCanvas.hText + 5)
									{
										if (!mainObject2.me)
										{
											mainObject2.isPileName = true;
										}
										if (!mainObject3.me)
										{
											mainObject3.isPileName = true;
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Clears map-specific state before a map change: effects, NPCs and every object except the
	/// player. isLoadMap is set so update stops touching objects until loading finishes.
	/// </summary>
	public static void removeLoadMap()
	{
		GameCanvas.end_Dialog("GameScr removeLoadMap");
		GameCanvas.loadmap.isLoadMap = true;
		MapObjEff.remove_vec();
		GameCanvas.serverMess.removeFairy();
		EffectManager.remove(1);
		GameScreen.RemoveAllNPC();
		for (int i = 0; i < GameScreen.vecplayers.size(); i++)
		{
			MainObject mainObject = (MainObject)GameScreen.vecplayers.elementAt(i);
			// The player stays in vecplayers; only its movement queue, captcha drops and chat-sell
			// flag are reset.
			if (mainObject != GameScreen.player)
			{
				GameScreen.vecplayers.removeElement(mainObject);
				i--;
			}
		}
		if (GameScreen.player != null)
		{
			if (GameScreen.player.objCaptcha != null)
			{
				GameScreen.player.objCaptcha.removeAllvecItemDrop();
			}
			GameScreen.player.vecMove.removeAllElements();
			GameScreen.player.isChatSell = false;
		}
		GameScreen.setObjFocus(null);
		PopupGiaoTiep.vecGiaoTiep.removeAllElements();
		GameCanvas.loadmap.vecBoat.removeAllElements();
		GameCanvas.menu.isShowMenu = false;
	}

	/// <summary>
	/// Full teardown for returning to login. It runs removeLoadMap, then empties vecplayers, player
	/// included, and nulls player, buffs and the auto-use potions.
	/// </summary>
	public void removeShowLoginScr()
	{
		GameScreen.infoGame.removeAll_svNotify();
		GameCanvas.quickmenu.isClose = true;
		GameCanvas.currentDialog = null;
		GameCanvas.subDialog = null;
		GameCanvas.menu.isShowMenu = false;
		GameScreen.removeLoadMap();
		GameScreen.vecplayers.removeAllElements();
		PaintInfoGameScreen.setShowInfo(true);
		GameScreen.player = null;
		GameScreen.setObjFocus(null);
		ServerBuff.vecBuff.removeAllElements();
		Player.potion_hp_autouse = null;
		Player.potion_mp_autouse = null;
		Player.potion_mount_autouse = null;
	}

	public static MainItemMap addEffectAuto(string key, string value){
		return null;
	}

	/// <summary>
	/// For an AOE spec effect, only the first entry of vec_ObjBeFire receives the effect. Otherwise
	/// each listed target found in vec does. Targets missing from vec are skipped.
	/// </summary>
	public static void addEffectSpec(Effect_Spec eff, mVector vec){
		if (Effect_Spec.is_AOE_SPEC(eff.typeEffect))
		{
			Object_Effect_Skill obj = (Object_Effect_Skill)eff.vec_ObjBeFire.elementAt(0);
			MainObject mainObject = MainObject.get_Object_vec(obj.id, obj.typeObj, vec);
			if (mainObject != null)
			{
				mainObject.addEffectSpec(eff, obj.hpLost, obj.hpCur);
			}
		}
		else
		{
			for (int i = 0; i < eff.vec_ObjBeFire.size(); i++)
			{
				Object_Effect_Skill obj2 = (Object_Effect_Skill)eff.vec_ObjBeFire.elementAt(i);
				MainObject mainObject2 = MainObject.get_Object_vec(obj2.id, obj2.typeObj, vec);
				if (mainObject2 != null)
				{
					mainObject2.addEffectSpec(eff, obj2.hpLost, obj2.hpCur);
				}
			}
		}
	}

	/// <summary>
	/// Creates the visual effects for a skill. rangedame is used, or skill.range when rangedame is
	/// 0 or less. An AOE skill makes one effect for all targets, no targets makes one untargeted
	/// effect, and otherwise each target gets its own effect. When the player fired the skill,
	/// player.sendFire is also called with the targets.
	/// </summary>
	public static void addEffectSkill(MainSkill skill, MainObject objFire, mVector vec_BeFire){
		int range = skill.rangedame;
		if (range <= 0)
		{
			range = skill.range;
		}
		if (Effect_Skill.isSkill_AOE_SPEC(skill.typeEffSkill))
		{
			Effect_Skill eff = new Effect_Skill(-1, skill.typeEffSkill, range, objFire, null, vec_BeFire, skill.x, skill.y, -1);
			GameScreen.addEffect2Vector(eff);
		}
		else
		{
			if (vec_BeFire.size() <= 0)
			{
				Effect_Skill eff2 = new Effect_Skill(-1, skill.typeEffSkill, range, objFire, null, vec_BeFire, skill.x, skill.y, -1);
				GameScreen.addEffect2Vector(eff2);
			}
			else
			{
				for (int i = 0; i < vec_BeFire.size(); i++)
				{
					Object_Effect_Skill obj = (Object_Effect_Skill)vec_BeFire.elementAt(i);
					MainObject mainObject = MainObject.get_Object(obj.id, obj.typeObj);
					Effect_Skill eff3 = new Effect_Skill(-1, skill.typeEffSkill, range, objFire, mainObject, vec_BeFire, skill.x, skill.y, -1);
					GameScreen.addEffect2Vector(eff3);
				}
			}
		}
		if (objFire == GameScreen.player)
		{
			GameScreen.player.sendFire(skill, vec_BeFire);
		}
	}

	/// <summary>
	/// Overload with an explicit id, position and width. Spec skills go to the bomb list with no
	/// targets; the remaining cases match the other overload. This overload never calls sendFire.
	/// </summary>
	public static void addEffectSkill(int id, MainSkill skill, MainObject objFire, mVector vec_BeFire, int x, int y, int w)
	{
		int range = skill.rangedame;
		if (range <= 0)
		{
			range = skill.range;
		}
		if (Effect_Skill.isSkill_SPEC(skill.typeEffSkill))
		{
			Effect_Skill eff = new Effect_Skill(id, skill.typeEffSkill, range, objFire, null, null, x, y, w);
			GameScreen.addBomb(eff);
		}
		else
		{
			if (vec_BeFire.size() <= 0)
			{
				Effect_Skill eff2 = new Effect_Skill(-1, skill.typeEffSkill, range, objFire, null, vec_BeFire, x, y, w);
				GameScreen.addEffect2Vector(eff2);
			}
			else
			{
				if (Effect_Skill.isSkill_AOE_SPEC(skill.typeEffSkill))
				{
					Effect_Skill eff3 = new Effect_Skill(-1, skill.typeEffSkill, range, objFire, null, vec_BeFire, x, y, w);
					GameScreen.addEffect2Vector(eff3);
				}
				else
				{
					for (int i = 0; i < vec_BeFire.size(); i++)
					{
						Object_Effect_Skill obj = (Object_Effect_Skill)vec_BeFire.elementAt(i);
						MainObject mainObject = MainObject.get_Object(obj.id, obj.typeObj);
						Effect_Skill eff4 = new Effect_Skill(-1, skill.typeEffSkill, range, objFire, mainObject, vec_BeFire, x, y, w);
						GameScreen.addEffect2Vector(eff4);
					}
				}
			}
		}
	}

	public static void addEffectEnd(int type, int x, int y, int levelPaint, int dir){
		Effect_End eff = new Effect_End(type, x, y, levelPaint, dir);
		GameScreen.addEffect2Vector(eff);
	}

	public static void addEffectEnd(int type, int subtype, int x, int y, int levelPaint, int dir){
		Effect_End eff = new Effect_End(type, subtype, x, y, levelPaint, dir);
		GameScreen.addEffect2Vector(eff);
	}

	public static void addEffectEnd(int type, int subtype, int x, int y, MainObject obj_befire, int levelPaint, int dir, int TimeDelay){
		Effect_End eff = new Effect_End(type, subtype, x, y, obj_befire, levelPaint, dir, TimeDelay);
		GameScreen.addEffect2Vector(eff);
	}

	public static void addEffectEnd(int type, int x, int y, int tox, int toy, int levelPaint, int dir){
		Effect_End eff = new Effect_End(type, x, y, tox, toy, levelPaint, dir);
		GameScreen.addEffect2Vector(eff);
	}

	public static void addEffectEnd(int type, MainObject objFire, MainObject obj_BeFire, int levelPaint, int dir){
		Effect_End eff = new Effect_End(type, objFire, obj_BeFire, levelPaint, dir);
		GameScreen.addEffect2Vector(eff);
	}

	public static void addEffectCast(int type, MainObject objFire, int levelPaint, int dir){
		Effect_End eff = new Effect_End(type, objFire, levelPaint, dir);
		GameScreen.addEffect2Vector(eff);
	}

	/// <summary>
	/// Returns the index of the first effect not marked isRemove, or the list size when every
	/// effect is marked or the list is empty.
	/// </summary>
	public static int find_Index_Stop(mVector vec){
		int size = vec.size();
		for (int i = 0; i < vec.size(); i++)
		{
			MainEffect eff = (MainEffect)vec.elementAt(i);
			if (!eff.isRemove)
			{
				return i;
			}
		}
		return size;
	}

	public static void addEffectNum(string content, int x, int y, sbyte typeColor){
		EffectNum eff = new EffectNum(content, x, y, (int)typeColor);
		EffectManager.addNumEffect(eff);
	}

	public static void addEffectNumImage(string content, int x, int y, sbyte typeColor, FrameImage fra, int frame){
		EffectNum eff = new EffectNum(content, x, y, (int)typeColor, fra, frame);
		EffectManager.addNumEffect(eff);
	}

	/// <summary>
	/// levelPaint 0 selects the high list, which paint draws above the objects; any other value
	/// selects the low list, drawn beneath them.
	/// </summary>
	public static void addEffect2Vector(MainEffect eff){
		if (eff.levelPaint == 0)
		{
			EffectManager.addHiEffect(eff);
		}
		else
		{
			EffectManager.addLowEffect(eff);
		}
	}

	public static void removeEffect2Vector(MainEffect eff){
		if (eff.levelPaint == 0)
		{
			EffectManager.removeHiEffect(eff);
		}
		else
		{
			EffectManager.removeLowEffect(eff);
		}
	}

	public static void addBomb(MainEffect eff){
		EffectManager.addBombEffect(eff);
	}

	public static void removeBomb(MainEffect eff){
		EffectManager.removeBombEffect(eff);
	}

	/// <summary>
	/// Returns the first monster (typeObject 1) with the given ID, or null.
	/// </summary>
	public static MainObject findMobInMap(int charId){
		for (int i = 0; i < GameScreen.vecplayers.size(); i++)
		{
			MainObject mainObject = (MainObject)GameScreen.vecplayers.elementAt(i);
			if (mainObject.typeObject == 1)
			{
				if (mainObject.ID == charId)
				{
					return mainObject;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// The player is checked before the scan, so it is found even when missing from vecplayers.
	/// Both the ID and typeObject must match.
	/// </summary>
	public static MainObject findCharInMap(int charId, int typeObject){
		if (GameScreen.player != null && charId == GameScreen.player.ID && typeObject == GameScreen.player.typeObject)
		{
			return GameScreen.player;
		}
		for (int i = 0; i < GameScreen.vecplayers.size(); i++)
		{
			MainObject mainObject = (MainObject)GameScreen.vecplayers.elementAt(i);
			if (mainObject.typeObject == typeObject)
			{
				if (mainObject.ID == charId)
				{
					return mainObject;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first inventory item matching both the type and template id; null entries are
	/// skipped.
	/// </summary>
	public static MainItem findItemInInvent(sbyte typeObject, short idTemplate){
		for (int i = 0; i < Player.vecInventory.size(); i++)
		{
			MainItem item = (MainItem)Player.vecInventory.elementAt(i);
			if (item != null)
			{
				if (item.typeObject == typeObject)
				{
					if (item.idTemplate == idTemplate)
					{
						return item;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Asks ObjectData to purge one group of image caches, chosen by type from 1 to 4, then calls
	/// mSystem.gc. Type 1 also calls removeEff on each number effect, while type 3 marks them
	/// isRemove.
	/// </summary>
	public static void checkRemoveImage(int type, bool isTrue){
		bool isHave = false;
		if (type == 0 || type == 1)
		{
			ObjectData.checkDelHash(ObjectData.hashImageItemMap, 10, isHave);
			ObjectData.checkDelHash(ObjectData.hashImageSkill_Active, 10, isHave);
			ObjectData.checkDelHash(ObjectData.hashImageSkill_Active_Focus, 10, isHave);
			ObjectData.checkDelHash(ObjectData.hashImageSkill_Passive, 10, isHave);
			for (int i = 0; i < EffectManager.vecEffNum.size(); i++)
			{
				MainEffect eff = (MainEffect)EffectManager.vecEffNum.elementAt(i);
				eff.removeEff();
			}
		}
		else if (type == 0 || type == 2)
		{
			ObjectData.checkDelHash(ObjectData.hashImagePotion, 10, isHave);
			ObjectData.checkDelHash(ObjectData.hashImageMonster, 10, isHave);
			ObjectData.checkDelHash(ObjectData.hashImagePath, 10, isHave);
		}
		else if (type == 0 || type == 3)
		{
			ObjectData.checkDelHash(ObjectData.hashImageNPC, 10, isHave);
			ObjectData.checkDelHash(ObjectData.hashImageCharPart, 10, isHave);
			ObjectData.checkDelHash(ObjectData.hashImageItem, 10, isHave);
			for (int j = 0; j < EffectManager.vecEffNum.size(); j++)
			{
				MainEffect eff2 = (MainEffect)EffectManager.vecEffNum.elementAt(j);
				eff2.isRemove = true;
			}
		}
		else if (type == 0 || type == 4)
		{
			ObjectData.checkDelHash(ObjectData.hashImageTileMap, 10, isHave);
			ObjectData.checkDelHash(ObjectData.hashImageEffect, 10, isHave);
			ObjectData.checkDelHash(ObjectData.hashImageBOSS, 10, isHave);
			ObjectData.checkDelHash(ObjectData.hashImageObjQuest, 10, isHave);
			ObjectData.checkDelHash(ObjectData.hashImageQuestItem, 10, isHave);
			ObjectData.checkDelHash(ObjectData.hashImageMisc, 10, isHave);
			ObjectData.checkDelHash(ObjectData.hashImageEffAuto, 10, isHave);
		}
		mSystem.gc();
	}

	/// <summary>
	/// Builds two Effect_Spec objects, types 38 and 39, aimed at a target list; with isTest set to
	/// true the list holds only the player.
	/// </summary>
	public void test_eff_spec(){
		bool isTest = true;
		mVector vec = new mVector("test_eff_spec");
		short typeEff = -1;
		if (isTest)
		{
			typeEff = 100;
			Object_Effect_Skill obj = new Object_Effect_Skill(GameScreen.player.ID, GameScreen.player.typeObject);
			vec.addElement(obj);
		}
		else
		{
			for (int i = 0; i < this.id.Length; i++)
			{
				sbyte typeObj = 1;
				int id = this.id[i];
				int hpcur = this.id[i];
				int HPlost = this.id[i];
				Object_Effect_Skill obj2 = new Object_Effect_Skill(id, typeObj);
				obj2.setHP(hpcur, HPlost);
				vec.addElement(obj2);
			}
		}
		Effect_Spec eff = new Effect_Spec(38, GameScreen.objFocus, null, typeEff, vec, -1, -1);
		Effect_Spec eff2 = new Effect_Spec(39, GameScreen.objFocus, null, typeEff, vec, -1, -1);
		GameScreen.addEffectSpec(eff, GameScreen.vecplayers);
		GameScreen.addEffectSpec(eff2, GameScreen.vecplayers);
	}

	/// <summary>
	/// Visibility test with margins: wOne on each side, hOne above and one and a half hOne below.
	/// For example, with hOne 40 an object up to 60 pixels under the screen still counts. Returns
	/// true when there is no camera.
	/// </summary>
	public static bool setIsInScreen(int x, int y, int wOne, int hOne)
	{
		if (MainScreen.cameraMain != null && (x < MainScreen.cameraMain.xCam - wOne || x > MainScreen.cameraMain.xCam + MotherCanvas.w + wOne || y < MainScreen.cameraMain.yCam - hOne || y > MainScreen.cameraMain.yCam + MotherCanvas.h + hOne * 3 / 2))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Removes every NPC (typeObject 2); the index steps back after each removal.
	/// </summary>
	public static void RemoveAllNPC(){
		for (int i = 0; i < GameScreen.vecplayers.size(); i++)
		{
			MainObject mainObject = (MainObject)GameScreen.vecplayers.elementAt(i);
			if (mainObject.typeObject == 2)
			{
				GameScreen.vecplayers.removeElement(mainObject);
				i--;
			}
		}
	}

	/// <summary>
	/// Sole setter for objFocus. A monster (typeObject 1) is focused only if player.setFightPk
	/// allows it; otherwise the old focus is kept. A monster shows its HP, other objects open the
	/// interaction popup, and null clears the popup list. Focusing a monster needs a non-null
	/// player.
	/// </summary>
	public static void setObjFocus(MainObject obj){
		if (obj != null && obj.typeObject == 1 && !GameScreen.player.setFightPk(obj))
		{
			return;
		}
		GameScreen.objFocus = obj;
		if (GameScreen.objFocus != null)
		{
			if (obj.typeObject == 1)
			{
				GameScreen.objFocus.setShowHp();
			}
			else
			{
				GameCanvas.Start_GiaoTiep_Popup(GameScreen.objFocus);
			}
		}
		else
		{
			PopupGiaoTiep.removeVec();
		}
	}
	
	/// <summary>
	/// Item sentinel paired with maxob in the paint merge loops; its y is reset to 10000 before
	/// each pass.
	/// </summary>
	public static MainItemMap maxtr = new MainItemMap();
	
	/// <summary>
	/// Wind state handled by updateWindSpeed and randomSpeed.
	/// </summary>
	public static int timeWind = 0;
	public static int timeWindSpeed = 0;
	public static int vxWind = 0;
	public static int vyWind = 0;
	
	/// <summary>
	/// Opens a private chat with the given ID. An existing conversation is reused; otherwise a new
	/// one is created, named and added to Player.vecChatInbox. Its notification is cleared, and the
	/// chat is shown as the only tab of tabShopScr over the current screen.
	/// </summary>
	public static void inbox(int ID, string name)
	{
		InfoMemList mem = Player.getMemChatInbox(ID);
		bool isNew = false;
		if (mem == null)
		{
			mem = new InfoMemList(ID);
			isNew = true;
		}
		if (isNew)
		{
			mem.name = name;
			Player.vecChatInbox.addElement(mem);
		}
		mem.setNotiChat(false);
		mVector vectab = new mVector("add chat inbox");
		GameCanvas.tab_ChatInbox=new Tab_Chat_Inbox(3,name,ID,mem.vecChat);
		GameCanvas.tab_ChatInbox.setList(3);
		vectab.addElement(GameCanvas.tab_ChatInbox);

		GameCanvas.tabShopScr.addVecTab(vectab);
		GameCanvas.tabShopScr.idSelect = 0;
		GameCanvas.tabShopScr.Show(GameCanvas.currentScreen);
		GameCanvas.tabShopScr.setTypeTab(0);
		GameCanvas.tabShopScr.setTabSelect();
	}
	/// <summary>
	/// Back runs the logout command after the base handling.
	/// </summary>
	public override void keyBack()
	{
		base.keyBack();
		if (this.cmdLogOut != null)
		{
			this.cmdLogOut.perform();
		}
	}
	/// <summary>
	/// Cutscene to show; -1 means none, and update shows any other value every tick.
	/// </summary>
	public static int cutScene = -1;
}
