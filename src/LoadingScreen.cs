/*
 * Runs a loading screen shown between other screens. While a map loads or data downloads, it
 * animates a scene on a separate loading map: a runner that copies the real player's look, and
 * eight walking monsters. When the player is teleporting, it shows a flying-frame animation
 * instead. Show resets the flags and builds the scene through initShow, setobj and setpos. Each
 * update tick asks the server for data, decides when doShowScr hands control to lastScreen, and
 * advances the monsters, flight frames and camera. paint draws whichever mode isPaint and
 * isPaintEagle select. Most state is static and shared, and removeObj must take the scene actors
 * out of GameScreen's player list before the next screen shows.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class LoadingScreen : MainScreen
{
	public LoadingScreen()
	{
		// A failure while loading images or character parts is only logged, so the camera and
		// loading map below are still set up.
		try
		{
			SmallImage.loadBigRMS();
			CharPartInfo.loadCharPart();
		}
		catch (Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace);
		}
		MainScreen.cameraLoading = new mCamera();
		GameCanvas.mapLoading.load_loadingMap(0, -1, 0);
		// Status text is centred horizontally, 30 pixels above the bottom edge.
		this.x = MotherCanvas.hw;
		this.y = MotherCanvas.h - 30;
	}

	public void setobj()
	{
		// Places the runner at tile (25,16) in loading-map pixels; setpos later spaces the monster
		// slots out from this x.
		LoadingScreen.objRun = new Other_Players(this.id, "pl:" + this.id, 0, 0, 25 * LoadMap.wTile, 16 * LoadMap.wTile);
		LoadingScreen.objRun.setPart(0, 4, 5, 6, 3, 1);
		LoadingScreen.objRun.skillDefault = new MainSkill((short)0, 25);
		GameScreen.addPlayer(LoadingScreen.objRun);
		// With a real player, the runner takes on that player's look, and its position and anchors
		// are then set again to the same tile spot.
		if (GameScreen.player != null)
		{
			MainObject.setChangeObj_to_Obj(string.Empty, LoadingScreen.objRun, GameScreen.player);
			LoadingScreen.objRun.reset_vx_vy();
			LoadingScreen.objRun.x = (int)(25 * LoadMap.wTile);
			LoadingScreen.objRun.y = (int)(16 * LoadMap.wTile);
			LoadingScreen.objRun.xAnchor = LoadingScreen.objRun.x;
			LoadingScreen.objRun.yAnchor = LoadingScreen.objRun.y;
			// The runner's default skill depends on the player's class: 4 gives MainSkill(3,100),
			// 3 gives (2,25), 2 gives (1,100), and any other class gives (0,25).
			if (GameScreen.player.idClass == 4)
			{
				LoadingScreen.objRun.skillDefault = new MainSkill((short)3, 100);
			}
			else if (GameScreen.player.idClass == 3)
			{
				LoadingScreen.objRun.skillDefault = new MainSkill((short)2, 25);
			}
			else if (GameScreen.player.idClass == 2)
			{
				LoadingScreen.objRun.skillDefault = new MainSkill((short)1, 100);
			}
			else
			{
				LoadingScreen.objRun.skillDefault = new MainSkill((short)0, 25);
			}
			LoadingScreen.objRun.isDie = GameScreen.player.isDie;
		}
		LoadingScreen.objRun.isNotSetScreen = true;
		// Must run before the monster loop, which reads each monster's start point from mPos.
		this.setpos();
		// Slot 6 spawns type 10 with typeTrade 6, and slots 4 and 7 keep their own type but use
		// typeTrade 6; the rest use typeTrade 1. With id -999 the ids run from -999 to -992.
		for (short num = 0; num < LoadingScreen.mon.Length; num++)
		{
			short num2 = num;
			sbyte typeTrade = 1;
			if (num == 6)
			{
				num2 = 10;
				typeTrade = 6;
			}
			if (num == 4 || num == 7)
			{
				typeTrade = 6;
			}
			LoadingScreen.mon[(int)num] = new MonsterWalk(num2, (short)((int)this.id + (int)num), 0, typeTrade, "mon:" + (this.id + (int)num), LoadingScreen.mPos[(int)num][0], LoadingScreen.mPos[(int)num][1], 10, 10, 5, 1, -1);
			LoadingScreen.mon[(int)num].setDir(2);
			LoadingScreen.mon[(int)num].vMax = 4;
			LoadingScreen.mon[(int)num].hp = LoadingScreen.mon[(int)num].maxHp = 10;
			GameScreen.addPlayer(LoadingScreen.mon[(int)num]);
			// Each monster starts anchored at the slot with its own index.
			this.posMon[(int)num] = (int)num;
			LoadingScreen.mon[(int)num].isNotSetScreen = true;
		}
	}

	private void setpos()
	{
		// Spreads slots to the right of the runner with integer steps of w/8. For example, with
		// w=480 slot i sits at runner.x+16+60*i, so slot 1 is at runner.x+76.
		for (int i = 0; i < LoadingScreen.mPos.Length; i++)
		{
			LoadingScreen.mPos[i][0] = LoadingScreen.objRun.x + 16 + i * MotherCanvas.w / LoadingScreen.mPos.Length;
			LoadingScreen.mPos[i][1] = LoadingScreen.objRun.y;
		}
	}

	public override void Show(MainScreen screen)
	{
		// Forces update to request version data again on its next connected tick.
		LoadingScreen.request_version_data = true;
		LoadingScreen.countLoadMap += 1;
		GameCanvas.end_Dialog("LoadingScreen Show");
		base.Show(screen);
		mSound.stopAll();
		// The parity of countLoadMap decides which checkRemoveImage call gets true, and the two
		// calls at the end of Show use opposite parity.
		GameScreen.checkRemoveImage(1, LoadingScreen.countLoadMap % 2 == 1);
		this.time = GameCanvas.timeNow;
		GameCanvas.saveImage.start();
		EffectManager.remove(2);
		this.curLastScreen = screen;
		// A null screen means there is no previous screen, so the login screen becomes the target
		// and a connection is opened.
		if (screen == null)
		{
			this.lastScreen = GameCanvas.loginScr;
			GameCanvas.connect();
		}
		this.initShow();
		if (GameScreen.player != null)
		{
			// A teleport switches to flight mode and keeps isLoadMapDone false, so update will not
			// leave until something sets it true.
			if (GameScreen.player.inTeleport)
			{
				this.fEagle = 0;
				LoadingScreen.isPaintEagle = true;
				LoadingScreen.isLoadMapDone = false;
			}
			else
			{
				LoadingScreen.isPaintEagle = false;
				LoadingScreen.isLoadMapDone = true;
				LoadingScreen.objRun.setDir(0);
			}
		}
		else
		{
			LoadingScreen.isLoadMapDone = true;
		}
		this.tick = 0;
		LoadingScreen.curpercent = 0;
		LoadingScreen.paintpercent = 0;
		GameScreen.checkRemoveImage(2, LoadingScreen.countLoadMap % 2 == 0);
	}

	private void initShow()
	{
		this.tick = 0;
		LoadingScreen.isCanClick = false;
		this.setobj();
		// Centres the view midway between the runner and slot 1. With w=480 the gap is 76, so xc =
		// runner.x+38-240.
		this.xc = LoadingScreen.objRun.x + CRes.abs(LoadingScreen.objRun.x - LoadingScreen.mPos[1][0]) / 2 - MotherCanvas.hw;
		MainScreen.cameraLoading.setAll((int)GameCanvas.mapLoading.limitW, MotherCanvas.h, this.xc, LoadingScreen.objRun.y - MotherCanvas.hh);
	}

	public void doShowScr()
	{
		// Actors are removed before the next screen shows so they do not stay in GameScreen's
		// player list.
		LoadingScreen.removeObj();
		this.lastScreen.Show();
		if (this.lastScreen == GameCanvas.game)
		{
			LoadMap.PlayMusicLang();
		}
		this.tick = 0;
	}

	public static void removeObj()
	{
		EffectManager.remove(3);
		GameScreen.removePlayer(LoadingScreen.objRun);
		for (short num = 0; num < LoadingScreen.mon.Length; num++)
		{
			if (LoadingScreen.mon[(int)num] != null)
			{
				GameScreen.removePlayer(LoadingScreen.mon[(int)num]);
			}
		}
	}

	public override void updatekey()
	{
		base.updatekey();
		if (GameCanvas.keyFire())
		{
			if (LoadingScreen.isCanClick)
			{
				this.doShowScr();
			}
			// A fire press is cleared even when clicking is not yet allowed, so presses made
			// during loading are dropped.
			GameCanvas.clearKeyFire();
		}
	}

	public override void updatePointer()
	{
		base.updatePointer();
		// The tap area is a full-width band 30 pixels tall, centred on the status text.
		if (GameCanvas.isPointSelect(0, this.y - 15, MotherCanvas.w, 30, 0) && GameCanvas.isPointerSelect[0] && LoadingScreen.isCanClick)
		{
			this.doShowScr();
		}
	}

	public override void update()
	{
		base.update();
		if (Session_ME.gI().isConnected())
		{
			// The version request is sent once per connection. checkDoneData, by contrast, repeats
			// every tick while send_downdata stays set.
			if (LoadingScreen.request_version_data)
			{
				GlobalService.gI().request_version_data();
				LoadingScreen.request_version_data = false;
			}
			if (LoadingScreen.send_downdata)
			{
				GlobalService.gI().checkDoneData();
			}
		}
		else
		{
			// After a disconnect both requests are reset, so reconnecting sends the version
			// request again.
			LoadingScreen.request_version_data = true;
			LoadingScreen.send_downdata = false;
		}
		this.tick++;
		// tick is capped at maxtick (44), and every exit path needs tick >= maxtick, so the screen
		// stays up for at least 44 updates.
		if (this.tick > this.maxtick)
		{
			this.tick = this.maxtick;
		}
		// Coming from a screen, it leaves once the map is marked done, the map loader is idle and
		// the minimum ticks have passed.
		if (this.curLastScreen != null)
		{
			LoadingScreen.isPaint = true;
			if (LoadingScreen.isLoadMapDone && !GameCanvas.loadmap.isLoadMap && this.tick >= this.maxtick)
			{
				this.doShowScr();
				if (GameScreen.player != null && GameScreen.player.inTeleport)
				{
					ReadMessenge.add_eagle(GameScreen.player.ID, LoadingScreen.typeTele, 1);
				}
			}
			// Images are cleared once the save queue holds 20 or fewer entries, or more than 15
			// seconds have passed since Show.
			if (SaveImageRMS.vecSaveImage.size() <= 20 || (GameCanvas.timeNow - this.time) / 1000L > 15L)
			{
				GameScreen.checkRemoveImage(3, LoadingScreen.countLoadMap % 2 == 1);
				GameScreen.checkRemoveImage(4, LoadingScreen.countLoadMap % 2 == 0);
			}
		}
		else if (LoginScreen.canLogin && this.tick >= this.maxtick)
		{
			this.doShowScr();
			LoadingScreen.isCanClick = true;
			LoadingScreen.isPaint = true;
		}
		else
		{
			LoadingScreen.isCanClick = false;
			LoadingScreen.isPaint = false;
		}
		if (!LoadingScreen.isPaintEagle)
		{
			if (LoadingScreen.objRun != null)
			{
				LoadingScreen.objRun.update();
			}
			if (LoadingScreen.isPaint)
			{
				for (short num = 0; num < LoadingScreen.mon.Length; num++)
				{
					if (LoadingScreen.mon[(int)num] != null)
					{
						// Every maxtick/2 = 22 ticks a monster's anchor steps one slot left toward
						// the runner, stopping at slot 0; the monster skips its update on that
						// tick.
						this.t[(int)num]++;
						if (this.t[(int)num] >= this.maxtick / 2)
						{
							this.posMon[(int)num]--;
							if (this.posMon[(int)num] < 0)
							{
								this.posMon[(int)num] = 0;
							}
							this.t[(int)num] = 0;
						}
						else
						{
							if (this.posMon[(int)num] != -1)
							{
								LoadingScreen.mon[(int)num].xAnchor = LoadingScreen.mPos[this.posMon[(int)num]][0];
							}
							LoadingScreen.mon[(int)num].update();
							// A monster within the runner's skill range is attacked if alive, and
							// the runner's velocity is reset either way.
							if (CRes.abs(LoadingScreen.objRun.x - LoadingScreen.mon[(int)num].x) <= LoadingScreen.objRun.skillDefault.range)
							{
								if (!LoadingScreen.mon[(int)num].isDie)
								{
									LoadingScreen.objRun.setAtk_obj(LoadingScreen.mon[(int)num], 0, 20, true);
								}
								LoadingScreen.objRun.reset_vx_vy();
							}
							// A monster that is no longer painted moves to the last slot, 50
							// pixels inside the camera's right edge, and respawns. Setting the
							// other timers to 22 makes every other monster step one slot on the
							// very next tick.
							if (!LoadingScreen.mon[(int)num].isPaint)
							{
								this.posMon[(int)num] = this.posMon.Length - 1;
								LoadingScreen.mon[(int)num].x = MainScreen.cameraLoading.xCam + MotherCanvas.w - 50;
								LoadingScreen.mon[(int)num].y = LoadingScreen.mPos[this.posMon[(int)num]][1] - 10;
								LoadingScreen.mon[(int)num].xAnchor = LoadingScreen.mPos[this.posMon[(int)num]][0];
								LoadingScreen.mon[(int)num].repspawn(10);
								for (short num2 = 0; num2 < LoadingScreen.mon.Length; num2++)
								{
									if (num2 != num)
									{
										this.t[(int)num2] = this.maxtick / 2;
									}
								}
							}
						}
					}
				}
			}
			else
			{
				this.updatePercent();
			}
		}
		this.updateEagle();
		this.updateMonRun();
		// The camera target x stays fixed at xc, and only y follows the runner.
		MainScreen.cameraLoading.moveCamera(this.xc, LoadingScreen.objRun.y - MotherCanvas.hh);
		MainScreen.cameraLoading.UpdateCamera();
		EffectManager.update();
	}

	private bool EagleDapCanh()
	{
		if (EagleTeleport.fraImg != null && EagleTeleport.fraImg.imgFrame != null)
		{
			this.dapcanh++;
			// Each frame is held for 3 calls, with dy offsets 0, 5 and 14 for frames 0, 1 and 2 or
			// later. With nFrame=3, calls 1–8 show frames 0,0,1,1,1,2,2,2 and call 9 returns
			// false, which ends the flap.
			if (this.dapcanh / 3 < EagleTeleport.fraImg.nFrame)
			{
				this.frameEagle = this.dapcanh / 3 % EagleTeleport.fraImg.nFrame;
				this.dyEagle = ((this.frameEagle != 0) ? ((this.frameEagle != 1) ? 14 : 5) : 0);
				return true;
			}
		}
		return false;
	}

	private void EagleGlider()
	{
		this.frameEagle = 0;
		this.dyEagle = 0;
	}

	private void EagleFlyUp()
	{
		// timeDapCanh starts at 0, so the first flap begins at once; later waits come from
		// CRes.random(5, 10).
		if (this.timeDapCanh > 10)
		{
			this.timeDapCanh = (sbyte)CRes.random(5, 10);
		}
		// The flight glides until fEagle reaches the wait, then flaps. When the flap ends, it
		// picks a new wait and resets both counters.
		if (this.fEagle >= (int)this.timeDapCanh)
		{
			if (!this.EagleDapCanh())
			{
				this.timeDapCanh = (sbyte)CRes.random(5, 10);
				this.dapcanh = 0;
				this.fEagle = 0;
			}
		}
		else
		{
			this.EagleGlider();
		}
	}

	/// <summary>
	/// Frames 1 and 2 lift the runner by 2 pixels; every other frame adds nothing.
	/// </summary>
	public int getdyFly()
	{
		int result = 0;
		if (this.frameEagle == 1)
		{
			result = -2;
		}
		else if (this.frameEagle == 2)
		{
			result = -2;
		}
		return result;
	}

	/// <summary>
	/// Gives a lift of 1, 2 and 1 pixels for frames 1 to 3.
	/// </summary>
	public int getdyFlyManta()
	{
		int result = 0;
		if (this.frameEagle == 1)
		{
			result = -1;
		}
		else if (this.frameEagle == 2)
		{
			result = -2;
		}
		else if (this.frameEagle == 3)
		{
			result = -1;
		}
		return result;
	}

	private void updateEagle()
	{
		if (LoadingScreen.isPaint && LoadingScreen.isPaintEagle)
		{
			// On this map type the frame cycles 0 to 3, each shown for 3 ticks.
			if (GameCanvas.loadmap.mapThuyTinh())
			{
				this.frameEagle = this.fEagle / 3 % 4;
			}
			else
			{
				this.EagleFlyUp();
			}
			this.fEagle++;
		}
	}

	public override void paint(mGraphics g)
	{
		base.paint(g);
		g.setColor(LoadingScreen.color_black);
		g.fillRect(0, 0, MotherCanvas.w, MotherCanvas.h);
		if (LoadingScreen.isPaint)
		{
			// Flight mode draws in screen coordinates with no camera offset, and the runner is
			// placed relative to the screen centre.
			if (LoadingScreen.isPaintEagle)
			{
				if (LoadingScreen.objRun != null)
				{
					if (GameCanvas.loadmap.mapThuyTinh())
					{
						if (LoadingScreen.objRun.isDie)
						{
							LoadingScreen.objRun.frame = 9;
							LoadingScreen.objRun.x = MotherCanvas.hw + ((LoadingScreen.objRun.Direction == 0) ? 12 : -12);
							LoadingScreen.objRun.y = MotherCanvas.hh - 27 + this.getdyFlyManta();
						}
						else
						{
							LoadingScreen.objRun.x = MotherCanvas.hw + ((LoadingScreen.objRun.Direction == 0) ? 12 : -12);
							LoadingScreen.objRun.y = MotherCanvas.hh - 27 + this.getdyFlyManta();
						}
						// Frame images are requested lazily: on the tick one is missing it is only
						// requested, and it is drawn from a later tick once loaded.
						if (EagleTeleport.fraCaDuoi != null && EagleTeleport.fraCaDuoi.imgFrame != null)
						{
							EagleTeleport.fraCaDuoi.drawFrame((int)this.frameEagle, MotherCanvas.hw, MotherCanvas.hh, LoadingScreen.objRun.Direction, mGraphics.BOTTOM | mGraphics.HCENTER, g);
						}
						else
						{
							EagleTeleport.fraCaDuoi = AvMain.getFraImage("/misc/", "m_thuxaphu_tt", 4);
						}
						LoadingScreen.objRun.paintPlayer(g, -1);
					}
					else
					{
						if (LoadingScreen.objRun.isDie)
						{
							LoadingScreen.objRun.frame = 9;
							LoadingScreen.objRun.x = MotherCanvas.hw;
							LoadingScreen.objRun.y = MotherCanvas.hh + this.getdyFly() + 10;
						}
						else
						{
							LoadingScreen.objRun.x = MotherCanvas.hw + ((LoadingScreen.objRun.Direction == 0) ? 6 : -6);
							LoadingScreen.objRun.y = MotherCanvas.hh + 34 + this.getdyFly() - 5;
						}
						// The draw order is back frame, runner, wind image, then front frame, so
						// the runner appears between the two layers.
						if (EagleTeleport.fraImg != null && EagleTeleport.fraImg.imgFrame != null)
						{
							EagleTeleport.fraImg.drawFrame((int)this.frameEagle, MotherCanvas.hw, MotherCanvas.hh + (int)this.dyEagle, LoadingScreen.objRun.Direction, mGraphics.BOTTOM | mGraphics.HCENTER, g);
						}
						else
						{
							EagleTeleport.fraImg = AvMain.getFraImage("/misc/", "m_thuxaphu", 3);
						}
						LoadingScreen.objRun.paintPlayer(g, -1);
						if (!LoadingScreen.objRun.isDie)
						{
							if (EagleTeleport.imgGio != null)
							{
								g.drawImage(EagleTeleport.imgGio, LoadingScreen.objRun.x, LoadingScreen.objRun.y + 5, mGraphics.BOTTOM | mGraphics.HCENTER);
							}
							else
							{
								EagleTeleport.imgGio = AvMain.getImage("/misc/", "m_thuxaphu_gio");
							}
						}
						if (EagleTeleport.fraImg_truoc != null && EagleTeleport.fraImg_truoc.imgFrame != null)
						{
							EagleTeleport.fraImg_truoc.drawFrame((int)this.frameEagle, MotherCanvas.hw, MotherCanvas.hh + (int)this.dyEagle, LoadingScreen.objRun.Direction, mGraphics.BOTTOM | mGraphics.HCENTER, g);
						}
						else
						{
							EagleTeleport.fraImg_truoc = AvMain.getFraImage("/misc/", "m_thuxaphu_truoc", 1);
						}
					}
				}
			}
			else
			{
				// Scene mode draws under the camera offset: low effects, runner, monsters, then
				// high effects on top.
				g.translate(-MainScreen.cameraLoading.xCam, -MainScreen.cameraLoading.yCam);
				EffectManager.lowEffects.paintAll(g);
				if (LoadingScreen.objRun != null)
				{
					LoadingScreen.objRun.paintPlayer(g, -1);
				}
				for (short num = 0; num < LoadingScreen.mon.Length; num++)
				{
					if (LoadingScreen.mon[(int)num] != null)
					{
						LoadingScreen.mon[(int)num].paint(g);
					}
				}
				EffectManager.hiEffects.paintAll(g);
				GameCanvas.resetTrans(g);
			}
		}
		else
		{
			g.translate(-MainScreen.cameraLoading.xCam, -MainScreen.cameraLoading.yCam);
			for (short num2 = 0; num2 < LoadingScreen.mon.Length; num2++)
			{
				if (LoadingScreen.mon[(int)num2] != null)
				{
					if (!LoadingScreen.mon[(int)num2].returnAction())
					{
						// A monster that walks off the left edge wraps to the right, 48 pixels
						// behind the one before it (monster 0 follows the last), or onto the right
						// edge. For example, with xCam 100 and w 480 it goes to 608 if the
						// previous monster is at 560, otherwise to 580.
						if (LoadingScreen.mon[(int)num2].x < MainScreen.cameraLoading.xCam)
						{
							if (num2 != 0)
							{
								if (LoadingScreen.mon[num2 - 1].x + 48 >= MainScreen.cameraLoading.xCam + MotherCanvas.w)
								{
									LoadingScreen.mon[(int)num2].x = LoadingScreen.mon[num2 - 1].x + 48;
								}
								else
								{
									LoadingScreen.mon[(int)num2].x = MainScreen.cameraLoading.xCam + MotherCanvas.w;
								}
							}
							else
							{
								int num3 = LoadingScreen.mon.Length - 1;
								if (LoadingScreen.mon[num3].x + 48 >= MainScreen.cameraLoading.xCam + MotherCanvas.w)
								{
									LoadingScreen.mon[0].x = LoadingScreen.mon[num3].x + 48;
								}
								else
								{
									LoadingScreen.mon[0].x = MainScreen.cameraLoading.xCam + MotherCanvas.w;
								}
							}
						}
						LoadingScreen.mon[(int)num2].paint(g);
					}
				}
			}
			GameCanvas.resetTrans(g);
			this.paintDownBar(g);
		}
		string text = LoadingScreen.isCanClick ? Lang.start : Lang.waiting;
		if (!LoadingScreen.isPaint)
		{
			text = Lang.downloading;
		}
		// The text blinks by being skipped on every 35th game tick.
		if (GameCanvas.gameTick % 35 != 0)
		{
			mFont.pixel_white.drawString(g, text, this.x, this.y, 2);
		}
		GameCanvas.resetTrans(g);
	}

	private void updateMonRun()
	{
		// In download mode, each monster for which returnAction() is false walks at speed 2 toward
		// a point 10 pixels left of the camera, and paint wraps it back to the right edge.
		if (!LoadingScreen.isPaint)
		{
			for (short num = 0; num < LoadingScreen.mon.Length; num++)
			{
				if (LoadingScreen.mon[(int)num] != null)
				{
					if (!LoadingScreen.mon[(int)num].returnAction())
					{
						LoadingScreen.mon[(int)num].vMax = 2;
						LoadingScreen.mon[(int)num].toX = MainScreen.cameraLoading.xCam - 10;
						LoadingScreen.mon[(int)num].moveX();
						LoadingScreen.mon[(int)num].update();
					}
				}
			}
		}
	}

	private void paintDownBar(mGraphics g)
	{
		// The percentage stays hidden until a positive target arrives.
		if (LoadingScreen.curpercent > 0)
		{
			mFont.pixel_white.drawString(g, LoadingScreen.paintpercent + "%", MotherCanvas.hw, MotherCanvas.hh + 19, 2);
		}
	}

	private void updatePercent()
	{
		if (LoadingScreen.paintpercent < LoadingScreen.curpercent)
		{
			// Moves halfway toward the target each tick and snaps once the gap is below 2. From 0
			// toward 100 it shows 50, 75, 87, 93, 96, 98, 99 and then 100, which sets canLogin.
			LoadingScreen.paintpercent = (LoadingScreen.paintpercent + LoadingScreen.curpercent) / 2;
			if (CRes.abs(LoadingScreen.paintpercent - LoadingScreen.curpercent) < 2)
			{
				LoadingScreen.paintpercent = LoadingScreen.curpercent;
			}
			if (LoadingScreen.paintpercent >= 100)
			{
				LoginScreen.canLogin = true;
			}
			else
			{
				LoginScreen.canLogin = false;
			}
		}
	}

	/// <summary>
	/// Its parity alternates which checkRemoveImage calls receive true on each Show.
	/// </summary>
	public static sbyte countLoadMap = 0;

	/// <summary>
	/// Base for the runner's and monsters' ids and names.
	/// </summary>
	private int id = -999;

	public static Other_Players objRun;

	public static MainMonster[] mon = new MainMonster[8];

	private MainScreen curLastScreen;

	/// <summary>
	/// Eight x,y slot positions along the runner's row, filled by setpos.
	/// </summary>
	public static int[][] mPos = mSystem.new_M_Int(8, 2);

	/// <summary>
	/// The slot index each monster is currently anchored to.
	/// </summary>
	private int[] posMon = new int[8];

	private int x;

	private int y;

	private int tick;

	private long time;

	/// <summary>
	/// Per-monster timers that count toward the next slot step.
	/// </summary>
	private int[] t = new int[8];

	public static bool request_version_data = true;

	public static bool send_downdata = false;

	/// <summary>
	/// Minimum number of updates before leaving, and twice the monster step interval.
	/// </summary>
	private int maxtick = 44;

	private int xc;

	public static bool isLoadMapDone = false;

	public static bool isPaintEagle = false;

	public static sbyte typeTele;

	private int fEagle;

	private int dapcanh;

	private int frameEagle;

	private int dyEagle;

	private int timeDapCanh;

	/// <summary>
	/// Target percentage that updatePercent eases paintpercent toward.
	/// </summary>
	public static int curpercent;

	public static int paintpercent;

	public static bool isCanClick = true;

	public static bool isPaint = false;
}
