/*
 * Plays one of two scripted scenes on a separate map, then puts back the map the player came from.
 * Show(int) saves the current map and background, and addNPC loads the scene map and music and
 * builds the actor list, including a copy of the player's character. Each frame, update advances
 * and sorts the actors, moves the camera toward xCur/yCur, and calls updateNPC. The step counter
 * stt drives the script: each step hands a line to the next speaker once the previous speaker's
 * chat has cleared. After the last line, doneCutScene reloads the saved map and shows the loading
 * screen.
 */
using System;
using UnityEngine;

public class CutSceneScr : MainScreen
{
	public const int SCENE_DamCuoiMiNuong = 0;

	public const int SCENE_BenTau = 1;

	/// <summary>
	/// When true, update eases the camera toward the target with moveCamera; when false, it jumps
	/// there with setCameraWithLim.
	/// </summary>
	public static bool isMoveCamera = true;

	public static Other_Players NPC_Fairy;

	public static Other_Players player;

	public static NPC NPC_VuaHung;

	public static NPC NPC_MiNuong;

	public static NPC NPC_GiaLang_ST;

	public static NPC NPC_GiaLang_TT;

	public static NPC NPC_SonTinh;

	public static NPC NPC_ThuyTinh;

	public static NPC NPC_TuongQuan;

	public static NPC[] NPC_DamCuoi;

	public static Player mychar;

	/// <summary>
	/// Actors that update and paint draw from this list; it is re-sorted every frame, and paint
	/// walks it in that order.
	/// </summary>
	private mVector vecplayers = new mVector("vecplayers");

	public static int xMoveCam;

	public static int yMoveCam;

	/// <summary>
	/// Camera focus in map coordinates; update subtracts half the screen size so this point ends up
	/// centred.
	/// </summary>
	public static int xCur;

	public static int yCur;

	/// <summary>
	/// Set by doneCutScene; while true, paint draws only a black screen with strBlackInfo and hides
	/// server messages.
	/// </summary>
	public static bool isfillBack = false;

	public string strBlackInfo = string.Empty;

	/// <summary>
	/// Scene anchor positions set by addNPC and reused by the update_ methods as camera and walking
	/// targets.
	/// </summary>
	private int x_VH;

	private int y_VH;

	private int x_TT;

	private int y_TT;

	public MainObject ob;

	/// <summary>
	/// Cursors into vecplayers and item layer 4 during paint's two merge passes.
	/// </summary>
	private int p;

	private int o;

	/// <summary>
	/// Set by addNPC when the player's idClass is 1 or 2; it chooses where the player's copy stands
	/// and whether it speaks in scene 0.
	/// </summary>
	public static bool isPheSonTinh = false;

	public static PaintInfoGameScreen infoGame = new PaintInfoGameScreen();

	/// <summary>
	/// Sentinels with y = 10000 that stand in for whichever list the paint merge has used up.
	/// </summary>
	private MainObject maxob = new MainObject();

	public static MainItemMap maxtr = new MainItemMap();

	public static MainItemMap tr;

	/// <summary>
	/// -1 while no scene runs, so updateNPC does nothing; 0 or 1 selects the script.
	/// </summary>
	public static int scene = -1;

	/// <summary>
	/// typeLastBg, mLastItemMap, mLastMapLoad and isBenTau hold the map state from before the
	/// scene, for doneCutScene to restore.
	/// </summary>
	public static int typeLastBg;

	public static sbyte[] mLastItemMap;

	public static sbyte[] mLastMapLoad;

	public static sbyte isBenTau = 0;

	/// <summary>
	/// Current step of the running script; Show(int) resets it to 0.
	/// </summary>
	private int stt;

	/// <summary>
	/// Pending effect points for scene 0; each one fires once its frame counter f passes its delay
	/// fRe.
	/// </summary>
	private mVector vecEff = new mVector();

	public CutSceneScr()
	{
	}

	/// <summary>
	/// Creates the single instance on first call and keeps it in GameCanvas.cutSceneScr.
	/// </summary>
	public static CutSceneScr gI()
	{
		if (GameCanvas.cutSceneScr == null)
		{
			GameCanvas.cutSceneScr = new CutSceneScr();
		}
		return GameCanvas.cutSceneScr;
	}

	public override void Show()
	{
		base.Show();
	}

	/// <summary>
	/// The snapshot is taken before addNPC loads the scene's map and background, so doneCutScene
	/// can reload the earlier ones.
	/// </summary>
	public void Show(int scene)
	{
		isfillBack = false;
		GameScreen.cutScene = -1;
		CutSceneScr.scene = scene;
		typeLastBg = MapBackGround.typeBg;
		mLastItemMap = LoadMap.mCurItemMap;
		mLastMapLoad = LoadMap.mCurMapLoad;
		isBenTau = GameCanvas.loadmap.isBenTau;
		stt = 0;
		addNPC(scene);
		Show();
	}

	/// <summary>
	/// Clears the list and rebuilds every actor for the chosen scene with negative IDs; any scene
	/// other than 0 or 1 leaves the list empty.
	/// </summary>
	public void addNPC(int scene)
	{
		vecplayers.removeAllElements();
		if (GameScreen.player.idClass == 2 || GameScreen.player.idClass == 1)
		{
			isPheSonTinh = true;
		}
		else
		{
			isPheSonTinh = false;
		}
		switch (scene)
		{
		case 0:
		{
			GameCanvas.mapCutScene.loadmap(11, -1, 0);
			MapBackGround.loadBg(10, 0);
			mSound.playMus(7, mSound.volumeMusic, true);
			x_VH = 696;
			y_VH = 96;
			// Local positions: num12/num13 for NPC_MiNuong, num14/num15 for NPC_SonTinh,
			// num16/num17 for NPC_GiaLang_ST's row, and num18/num19 for the guest row at y 240.
			int num12 = 700;
			int num13 = 144;
			int num14 = 680;
			int num15 = 144;
			int num16 = 650;
			int num17 = 192;
			int num18 = 696;
			int num19 = 240;
			x_TT = 970;
			y_TT = 240;
			NPC_MiNuong = new NPC(2, -1000, 1, 0, 0, string.Empty, -1, string.Empty, null, string.Empty, null, num12, num13, false);
			NPC_MiNuong.setPart(0, 101, 33, 21, 100, 18);
			NPC_MiNuong.setDir(2);
			NPC_MiNuong.isPaintWeapon = false;
			vecplayers.addElement(NPC_MiNuong);
			NPC_VuaHung = new NPC(12, -1001, 2, 0, 0, string.Empty, -1, "12,3", null, string.Empty, null, x_VH, y_VH, false);
			NPC_VuaHung.setDir(2);
			vecplayers.addElement(NPC_VuaHung);
			NPC_GiaLang_ST = new NPC(2, -1002, 2, 2, 0, string.Empty, -1, "2,4", null, string.Empty, null, num16, num17, false);
			NPC_GiaLang_ST.setDir(0);
			vecplayers.addElement(NPC_GiaLang_ST);
			NPC_SonTinh = new NPC(0, -1003, 1, 0, 0, string.Empty, -1, string.Empty, null, string.Empty, null, num14, num15, false);
			NPC_SonTinh.setDir(0);
			NPC_SonTinh.setPart(322, 103, 33, 35, 102, 30);
			NPC_SonTinh.isPaintWeapon = false;
			NPC_SonTinh.setDir(0);
			vecplayers.addElement(NPC_SonTinh);
			NPC_ThuyTinh = new NPC(0, -1004, 1, 0, 0, string.Empty, -1, string.Empty, null, string.Empty, null, x_TT, y_TT, false);
			NPC_ThuyTinh.setDir(2);
			NPC_ThuyTinh.setPart(323, 38, 39, 41, 37, 36);
			NPC_ThuyTinh.vMax = 6;
			// NPC_ThuyTinh starts hidden; step 2 of update_damcuoi sets isPaint once NPC_SonTinh's
			// chat appears.
			NPC_ThuyTinh.isPaint = false;
			vecplayers.addElement(NPC_ThuyTinh);
			// Guests 0 and 1 stand 80 and 110 to the right of NPC_GiaLang_ST. Guests 2 to 10 line
			// the num18 row from +70 down to -100. Guests 2 and 3 also get array8 and start
			// auto-chatting at step 1.
			NPC_DamCuoi = new NPC[11];
			NPC_DamCuoi[0] = new NPC(14, -1005, 2, 4, 0, string.Empty, -1, "14,5", null, string.Empty, null, num16 + 80, num17, false);
			NPC_DamCuoi[1] = new NPC(54, -1006, 2, 3, 0, string.Empty, -1, "22,3", null, string.Empty, null, num16 + 110, num17, false);
			string[] array8 = new string[3]
			{
				Lang.mCutSceneStr[0][6],
				Lang.mCutSceneStr[0][7],
				Lang.mCutSceneStr[0][8]
			};
			NPC_DamCuoi[2] = new NPC(33, -1007, 2, 3, 0, string.Empty, -1, "15,3", array8, string.Empty, null, num18 + 70, num19, false);
			NPC_DamCuoi[3] = new NPC(34, -1008, 2, 3, 0, string.Empty, -1, "16,3", array8, string.Empty, null, num18 + 60, num19, false);
			NPC_DamCuoi[4] = new NPC(49, -1009, 2, 3, 0, string.Empty, -1, "21,3", null, string.Empty, null, num18 + 30, num19, false);
			NPC_DamCuoi[5] = new NPC(30, -10010, 2, 3, 0, string.Empty, -1, "4,3", null, string.Empty, null, num18, num19, false);
			NPC_DamCuoi[6] = new NPC(31, -10011, 2, 3, 0, string.Empty, -1, "5,3", null, string.Empty, null, num18 - 20, num19, false);
			NPC_DamCuoi[7] = new NPC(29, -10012, 2, 3, 0, string.Empty, -1, "3,3", null, string.Empty, null, num18 - 40, num19, false);
			NPC_DamCuoi[8] = new NPC(57, -10013, 2, 3, 0, string.Empty, -1, "24,3", null, string.Empty, null, num18 - 60, num19, false);
			NPC_DamCuoi[9] = new NPC(53, -10014, 2, 3, 0, string.Empty, -1, "23,3", null, string.Empty, null, num18 - 80, num19, false);
			NPC_DamCuoi[10] = new NPC(35, -10015, 2, 5, 0, string.Empty, -1, "17,5", null, string.Empty, null, num18 - 100, num19, false);
			for (int j = 0; j < NPC_DamCuoi.Length; j++)
			{
				NPC_DamCuoi[j].setDir(0);
				vecplayers.addElement(NPC_DamCuoi[j]);
			}
			// The fairy has no visible parts and serves as the speaker of the server message at
			// step 0.
			NPC_Fairy = new Other_Players(-10016, string.Empty, 0, 0, num16 - 30, num13);
			NPC_Fairy.setPart(-1, -1, -1, -1, -1, -1);
			vecplayers.addElement(NPC_Fairy);
			// Starts half a screen left of NPC_VuaHung; with a half-width of 160 that is x = 696 -
			// 160 = 536.
			player = new Other_Players(-10017, string.Empty, 0, 0, x_VH - MotherCanvas.hw, y_TT);
			player.setPart(-1, -1, -1, -1, -1, -1);
			// With a live player, setChangeObj_to_Obj copies from GameScreen.player onto the copy.
			// On the isPheSonTinh side the copy keeps the start spot and later walks to x_VH +
			// 110; otherwise it stands at x_TT + 30 = 1000, y 144.
			if (GameScreen.player != null)
			{
				MainObject.setChangeObj_to_Obj(GameScreen.player.name, player, GameScreen.player);
				if (isPheSonTinh)
				{
					player.isPaintWeapon = false;
					player.x = x_VH - MotherCanvas.hw;
					player.y = y_TT;
				}
				else
				{
					player.x = x_TT + 30;
					player.y = num13;
				}
			}
			vecplayers.addElement(player);
			break;
		}
		case 1:
		{
			// Every actor in this scene stands on row y_TT = 272, spaced 30 apart from x 650 up to
			// 800.
			GameCanvas.mapCutScene.loadmap(45, -1, 1);
			MapBackGround.loadBg(18, 0);
			mSound.playMus(15, mSound.volumeMusic, true);
			x_TT = 800;
			int num = 770;
			int num2 = 740;
			int num3 = 710;
			int num4 = 680;
			int num5 = 650;
			y_TT = 272;
			NPC_GiaLang_ST = new NPC(2, -1000, 2, 2, 0, string.Empty, -1, "2,4", null, string.Empty, null, num2, y_TT, false);
			NPC_GiaLang_ST.setDir(0);
			vecplayers.addElement(NPC_GiaLang_ST);
			NPC_GiaLang_TT = new NPC(8, -1001, 2, 2, 0, string.Empty, -1, "8,4", null, string.Empty, null, num, y_TT, false);
			NPC_GiaLang_TT.setDir(2);
			vecplayers.addElement(NPC_GiaLang_TT);
			NPC_SonTinh = new NPC(0, -1002, 1, 0, 0, string.Empty, -1, string.Empty, null, string.Empty, null, num3, y_TT, false);
			NPC_SonTinh.setDir(0);
			NPC_SonTinh.setPart(322, 32, 33, 35, 31, 30);
			NPC_SonTinh.isPaintWeapon = false;
			vecplayers.addElement(NPC_SonTinh);
			NPC_ThuyTinh = new NPC(0, -1003, 1, 0, 0, string.Empty, -1, string.Empty, null, string.Empty, null, x_TT, y_TT, false);
			NPC_ThuyTinh.setDir(2);
			NPC_ThuyTinh.setPart(323, 38, 39, 41, 37, 36);
			NPC_ThuyTinh.isPaintWeapon = false;
			vecplayers.addElement(NPC_ThuyTinh);
			NPC_MiNuong = new NPC(2, -1004, 1, 0, 0, string.Empty, -1, string.Empty, null, string.Empty, null, num4, y_TT, false);
			NPC_MiNuong.setPart(0, 20, 33, 21, 19, 131);
			NPC_MiNuong.setDir(0);
			NPC_MiNuong.isPaintWeapon = false;
			vecplayers.addElement(NPC_MiNuong);
			NPC_TuongQuan = new NPC(54, -1005, 2, 3, 0, string.Empty, -1, "22,3", null, string.Empty, null, num5, y_TT, false);
			vecplayers.addElement(NPC_TuongQuan);
			player = new Other_Players(-1006, string.Empty, 0, 0, x_TT - MotherCanvas.hw, y_TT);
			player.isPaintWeapon = false;
			player.setPart(-1, -1, -1, -1, -1, -1);
			if (GameScreen.player != null)
			{
				MainObject.setChangeObj_to_Obj(GameScreen.player.name, player, GameScreen.player);
				// The isPheSonTinh side stands at 650 - 30 = 620 facing dir 0, next to
				// NPC_TuongQuan; the other side stands at 830 facing dir 2, next to NPC_ThuyTinh.
				if (isPheSonTinh)
				{
					player.x = num5 - 30;
					player.y = y_TT;
					player.setDir(0);
				}
				else
				{
					player.x = x_TT + 30;
					player.y = y_TT;
					player.setDir(2);
				}
			}
			vecplayers.addElement(player);
			break;
		}
		}
	}

	/// <summary>
	/// isfillBack is set first, so paint shows only black while the saved map reloads. Resetting
	/// scene to -1 stops updateNPC from running either script.
	/// </summary>
	public void doneCutScene()
	{
		isfillBack = true;
		GameCanvas.loadmap.loadmap(mLastMapLoad, isBenTau);
		GameCanvas.loadmap.load_ItemMap(mLastItemMap);
		MapBackGround.loadBg(typeLastBg, 80);
		GameCanvas.serverMess.removeFairy();
		vecplayers.removeAllElements();
		GameCanvas.loadScr.Show(GameCanvas.game);
		scene = -1;
		typeLastBg = -1;
		mLastItemMap = null;
		mLastMapLoad = null;
	}

	public override void update()
	{
		try
		{
			// Stopped actors count up timeStop and are flagged for removal after 5 frames; flagged
			// entries are dropped on a later pass, with i-- so the next element is not skipped.
			for (int i = 0; i < vecplayers.size(); i++)
			{
				MainObject mainObject = (MainObject)vecplayers.elementAt(i);
				if (mainObject.isStop && !mainObject.isRemove)
				{
					mainObject.timeStop++;
					if (mainObject.timeStop >= 5)
					{
						mainObject.isRemove = true;
					}
				}
				else if (mainObject == null || mainObject.isRemove)
				{
					vecplayers.removeElementAt(i);
					i--;
				}
				else
				{
					mainObject.update();
					if (mainObject == GameScreen.player)
					{
						// The +1 puts the real player after any actor at the same y.
						mainObject.ySort = mainObject.y + 1;
					}
					else
					{
						mainObject.ySort = mainObject.y;
					}
				}
			}
			// The list is sorted here, after ySort is set, so paint's merge can walk it in y
			// order.
			CRes.quickSort(vecplayers);
			GameCanvas.serverMess.update();
			EffectManager.update();
			infoGame.update();
			// Subtracting half the screen size turns the focus point into the camera's top-left
			// corner.
			if (isMoveCamera)
			{
				MainScreen.cameraMain.moveCamera(xCur - MotherCanvas.hw, yCur - MotherCanvas.hh);
			}
			else
			{
				MainScreen.cameraMain.setCameraWithLim(xCur - MotherCanvas.hw, yCur - MotherCanvas.hh);
			}
			// updateNPC runs after the camera call, so a new xCur/yCur set this frame only moves
			// the camera on the next frame.
			updateNPC();
			MainScreen.cameraMain.UpdateCamera();
			GameCanvas.mapCutScene.update();
		}
		catch (Exception e)
		{
			mSystem.printlnErr(e.StackTrace);
		}
	}

	/// <summary>
	/// Draws one layer of LoadMap.mItemMap, skipping items that are off screen; it reuses the
	/// static tr field.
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
	/// Layers paint back to front: background, item layers 0 to 2, tiles, change-map points, layer
	/// 3, low effects, the actors merged with layer 4, high effects, chat bubbles, and finally the
	/// base screen after the translation is reset.
	/// </summary>
	public override void paint(mGraphics g)
	{
		try
		{
			g.setColor(color_black);
			g.fillRect(0, 0, MotherCanvas.w, MotherCanvas.h);
			if (isfillBack)
			{
				mFont.tahoma_7b_white.drawString(g, strBlackInfo, MotherCanvas.hw, MotherCanvas.hh, 2);
				if (GameCanvas.serverMess != null)
				{
					GameCanvas.serverMess.ispaint = false;
				}
				return;
			}
			if (GameCanvas.serverMess != null)
			{
				GameCanvas.serverMess.ispaint = true;
			}
			// Map drawing is shifted by the camera; resetTrans near the end restores screen
			// coordinates.
			g.translate(-MainScreen.cameraMain.xCam, -MainScreen.cameraMain.yCam);
			MapBackGround.paintBg(g);
			paintItemMap(g, 0);
			paintItemMap(g, 1);
			paintItemMap(g, 2);
			GameCanvas.mapCutScene.paint(g, false);
			GameCanvas.mapCutScene.paintChangeMapPoint(g);
			paintItemMap(g, 3);
			EffectManager.lowEffects.paintAll(g);
			try
			{
				p = 0;
				o = 0;
				maxob.y = 10000;
				maxtr.y = 10000;
				// Merges actors with layer-4 items in y order. An actor is drawn first when its y
				// is below the item's y + wTile; with wTile 24 and an item at y 200, an actor at y
				// 220 is drawn first and the item covers it. Once either list runs out, its
				// y-10000 sentinel hands every remaining turn to the other list.
				while (p < vecplayers.size() || o < LoadMap.mItemMap[4].size())
				{
					ob = maxob;
					tr = maxtr;
					if (p < vecplayers.size())
					{
						ob = (MainObject)vecplayers.elementAt(p);
					}
					if (o < LoadMap.mItemMap[4].size())
					{
						tr = (MainItemMap)LoadMap.mItemMap[4].elementAt(o);
					}
					if (tr == null || ob.y < tr.y + LoadMap.wTile)
					{
						if (ob.isPaint)
						{
							ob.paintEffSpec_Behind(g);
							ob.paint(g);
							ob.paintEffSpec_Front(g);
						}
						p++;
						if (tr == null)
						{
							o++;
						}
					}
					else
					{
						if (tr.isInScreen())
						{
							tr.paint(g);
						}
						o++;
					}
				}
			}
			catch (Exception ex2)
			{
				mSystem.printlnErr(ex2.StackTrace);
				mSystem.printlnErr("loi createchar paint Doi tuong");
			}
			EffectManager.hiEffects.paintAll(g);
			// Same merge again, but it paints only chat bubbles, so every bubble sits above all
			// actors and items.
			try
			{
				p = 0;
				o = 0;
				maxob.y = 10000;
				maxtr.y = 10000;
				while (p < vecplayers.size() || o < LoadMap.mItemMap[4].size())
				{
					ob = maxob;
					tr = maxtr;
					if (p < vecplayers.size())
					{
						ob = (MainObject)vecplayers.elementAt(p);
					}
					if (o < LoadMap.mItemMap[4].size())
					{
						tr = (MainItemMap)LoadMap.mItemMap[4].elementAt(o);
					}
					if (tr == null || ob.y < tr.y + LoadMap.wTile)
					{
						if (ob.chat != null && ob.chat.strChat != null)
						{
							ob.chat.paint(g);
						}
						if (ob.chatAuto != null && ob.chatAuto.strChat != null)
						{
							ob.chatAuto.paint(g);
						}
						p++;
						if (tr == null)
						{
							o++;
						}
					}
					else
					{
						o++;
					}
				}
			}
			catch (Exception ex3)
			{
				mSystem.printlnErr(ex3.StackTrace);
				mSystem.printlnErr("----------Loi gameScr paint doi tuong");
			}
			GameCanvas.resetTrans(g);
			base.paint(g);
		}
		catch (Exception ex4)
		{
			mSystem.printlnErr(ex4.StackTrace);
		}
	}

	private void updateNPC()
	{
		switch (scene)
		{
		case 0:
			update_damcuoi();
			break;
		case 1:
			update_bentau();
			break;
		}
	}

	/// <summary>
	/// The camera stays 100 left of NPC_VuaHung until step 6, then follows the player's copy.
	/// </summary>
	private void update_damcuoi()
	{
		if (stt < 6)
		{
			xCur = x_VH - 100;
			yCur = y_VH;
		}
		else
		{
			xCur = player.x;
			yCur = player.y;
		}
		// Guests pace around their xAnchor; guests 2 and 3 range 50, the rest 5.
		for (int i = 0; i < NPC_DamCuoi.Length; i++)
		{
			if (i == 2)
			{
				NPC_DamCuoi[2].moveX_in_Range(NPC_DamCuoi[2].xAnchor, 50);
			}
			if (i == 3)
			{
				NPC_DamCuoi[3].moveX_in_Range(NPC_DamCuoi[3].xAnchor, 50);
			}
			else
			{
				NPC_DamCuoi[i].moveX_in_Range(NPC_DamCuoi[i].xAnchor, 5);
			}
		}
		NPC_GiaLang_ST.moveX_in_Range(NPC_GiaLang_ST.xAnchor, 5);
		NPC_VuaHung.moveX_in_Range(NPC_VuaHung.xAnchor, 5);
		// Every 250 ticks, the special effect of type 1 is played on NPC_ThuyTinh.
		if (GameCanvas.gameTick % 250 == 0)
		{
			add_eff_spec(NPC_ThuyTinh, 1);
		}
		// Every 50 ticks, CRes.random(2, 8) points are scattered within 200 px sideways and 50 px
		// up or down of NPC_VuaHung. Each gets a delay of 0 to 40 frames; with fRe 10, effect 155
		// fires on the 11th frame.
		if (GameCanvas.gameTick % 50 == 0)
		{
			int num = CRes.random(2, 8);
			for (int j = 0; j < num; j++)
			{
				Point point = new Point();
				point.x = NPC_VuaHung.x - 200 + CRes.random(400);
				point.y = NPC_VuaHung.y - 50 + CRes.random(100);
				point.fRe = CRes.random(0, 40);
				vecEff.addElement(point);
			}
		}
		if (vecEff.size() > 0)
		{
			for (int k = 0; k < vecEff.size(); k++)
			{
				Point point2 = (Point)vecEff.elementAt(k);
				point2.f++;
				if (point2.f > point2.fRe)
				{
					GameScreen.addEffectEnd(155, 0, point2.x, point2.y, 0, 0);
					vecEff.removeElement(point2);
				}
			}
		}
		// Script rule: each step sets the next speaker's strChatPopup every frame until that
		// speaker's chat becomes non-null, then advances. The following step waits for that chat
		// to become null again.
		if (stt == 0)
		{
			string str = Lang.mCutSceneStr[0][0];
			GameCanvas.serverMess.addVecMess(str, NPC_Fairy, true);
			stt = 1;
		}
		// Step 1 waits for serverMess.isFree, meaning the fairy's message has finished.
		if (stt == 1 && GameCanvas.serverMess.isFree)
		{
			NPC_DamCuoi[2].isAutoChat = true;
			NPC_DamCuoi[3].isAutoChat = true;
			string strChatPopup = Lang.mCutSceneStr[0][1];
			NPC_MiNuong.strChatPopup = strChatPopup;
			if (NPC_MiNuong.chat != null)
			{
				stt = 2;
			}
		}
		if (stt == 2 && NPC_MiNuong.chat == null)
		{
			string strChatPopup2 = Lang.mCutSceneStr[0][2];
			NPC_SonTinh.strChatPopup = strChatPopup2;
			if (NPC_SonTinh.chat != null)
			{
				stt = 3;
				NPC_ThuyTinh.isPaint = true;
			}
		}
		if (stt == 3 && NPC_SonTinh.chat == null)
		{
			string strChatPopup3 = Lang.mCutSceneStr[0][3];
			NPC_VuaHung.strChatPopup = strChatPopup3;
			if (NPC_VuaHung.chat != null)
			{
				stt = 4;
			}
		}
		if (stt == 4 && NPC_VuaHung.chat == null)
		{
			string strChatPopup4 = Lang.mCutSceneStr[0][4];
			NPC_GiaLang_ST.strChatPopup = strChatPopup4;
			if (NPC_GiaLang_ST.chat != null)
			{
				stt = 5;
			}
		}
		// Two guests say the same line, and the player's copy joins in only on the isPheSonTinh
		// side. The step advances once guest 1's chat exists.
		if (stt == 5 && NPC_GiaLang_ST.chat == null)
		{
			string str2 = Lang.mCutSceneStr[0][5];
			NPC_DamCuoi[0].strChatPopup = str2;
			if (NPC_DamCuoi[0].chat != null)
			{
				NPC_DamCuoi[1].strChatPopup = str2;
				if (isPheSonTinh)
				{
					player.strChatPopup = str2;
				}
				if (NPC_DamCuoi[1].chat != null)
				{
					stt = 6;
				}
			}
		}
		// If the player's copy never spoke, its chat is already null and this step starts at once.
		if (stt == 6 && player.chat == null)
		{
			string strChatPopup5 = Lang.mCutSceneStr[0][6];
			NPC_ThuyTinh.strChatPopup = strChatPopup5;
			if (NPC_ThuyTinh.chat != null)
			{
				stt = 7;
			}
		}
		if (stt == 7 && NPC_ThuyTinh.chat == null)
		{
			doneCutScene();
		}
		// On the isPheSonTinh side the copy walks toward x_VH + 110 = 806 and turns to dir 2 on
		// arrival; otherwise it just faces dir 2.
		if (isPheSonTinh)
		{
			player.toX = x_VH + 110;
			player.moveX();
			if (player.x == x_VH + 110)
			{
				player.setDir(2);
			}
		}
		else
		{
			player.setDir(2);
		}
	}

	/// <summary>
	/// Builds an Effect_Spec that targets obj itself, with idType 100 and one Object_Effect_Skill
	/// for obj's ID and type. It is registered against vecplayers as the object list.
	/// </summary>
	public void add_eff_spec(MainObject obj, short typeEff)
	{
		bool flag = true;
		mVector mVector = new mVector("add_eff_spec");
		short idType = -1;
		if (flag)
		{
			idType = 100;
			Object_Effect_Skill element = new Object_Effect_Skill(obj.ID, obj.typeObject);
			mVector.addElement(element);
		}
		Effect_Spec element2 = new Effect_Spec(typeEff, null, obj, idType, mVector, -1, -1);
		GameScreen.addEffectSpec(element2, vecplayers);
	}

	/// <summary>
	/// The camera stays fixed at x_TT - 100 = 700, y 272; the steps follow the same handoff rule as
	/// update_damcuoi.
	/// </summary>
	private void update_bentau()
	{
		xCur = x_TT - 100;
		yCur = y_TT;
		if (stt == 0)
		{
			string strChatPopup = Lang.mCutSceneStr[1][0];
			NPC_GiaLang_TT.strChatPopup = strChatPopup;
			if (NPC_GiaLang_TT.chat != null)
			{
				stt = 1;
			}
		}
		if (stt == 1 && NPC_GiaLang_TT.chat == null)
		{
			string strChatPopup2 = Lang.mCutSceneStr[1][1];
			NPC_ThuyTinh.strChatPopup = strChatPopup2;
			if (NPC_ThuyTinh.chat != null)
			{
				stt = 2;
			}
		}
		if (stt == 2 && NPC_ThuyTinh.chat == null)
		{
			string strChatPopup3 = Lang.mCutSceneStr[1][2];
			NPC_GiaLang_ST.strChatPopup = strChatPopup3;
			if (NPC_GiaLang_ST.chat != null)
			{
				stt = 3;
			}
		}
		if (stt == 3 && NPC_GiaLang_ST.chat == null)
		{
			string strChatPopup4 = Lang.mCutSceneStr[1][3];
			NPC_SonTinh.strChatPopup = strChatPopup4;
			if (NPC_SonTinh.chat != null)
			{
				stt = 4;
			}
		}
		if (stt == 4 && NPC_SonTinh.chat == null)
		{
			string strChatPopup5 = Lang.mCutSceneStr[1][4];
			NPC_TuongQuan.strChatPopup = strChatPopup5;
			if (NPC_TuongQuan.chat != null)
			{
				stt = 5;
			}
		}
		if (stt == 5 && NPC_TuongQuan.chat == null)
		{
			string strChatPopup6 = Lang.mCutSceneStr[1][5];
			NPC_MiNuong.strChatPopup = strChatPopup6;
			if (NPC_MiNuong.chat != null)
			{
				stt = 6;
			}
		}
		if (stt == 6 && NPC_MiNuong.chat == null)
		{
			string strChatPopup7 = Lang.mCutSceneStr[1][6];
			NPC_SonTinh.strChatPopup = strChatPopup7;
			if (NPC_SonTinh.chat != null)
			{
				stt = 7;
			}
		}
		// NPC_GiaLang_TT speaks first, then NPC_TuongQuan, and the player's copy repeats
		// NPC_TuongQuan's line on either side. The script reaches step 8 once NPC_TuongQuan's chat
		// exists.
		if (stt == 7 && NPC_SonTinh.chat == null)
		{
			string strChatPopup8 = Lang.mCutSceneStr[1][7];
			string strChatPopup9 = Lang.mCutSceneStr[1][8];
			NPC_GiaLang_TT.strChatPopup = strChatPopup8;
			if (NPC_GiaLang_TT.chat != null)
			{
				NPC_TuongQuan.strChatPopup = strChatPopup9;
			}
			if (NPC_TuongQuan.chat != null)
			{
				player.strChatPopup = strChatPopup9;
				stt = 8;
			}
		}
		// The scene ends once the player's copy finishes its line.
		if (stt == 8 && player.chat == null)
		{
			doneCutScene();
		}
	}
}
