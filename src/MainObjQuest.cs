/*
 * Quest objects on the map that the player touches to collect, each built from a catalog entry
 * found by id. The constructor branches on typePaintNPC: 1 builds a part-based person, and any
 * other value builds a 30x30 sprite with an action table taken from the catalog's typeMove. update
 * and paint follow the same split, with 1 as person and 2 as sprite frames. Type-2 objects branch
 * again on typeMove into updateEatten, updateLantern, updateChimAnKhe or ordinary walking. A touch
 * runs Giaotiep, which checks gems and distance and then either opens a collect dialog or starts
 * collecting and tells the server through sent_Collect.
 */
using System;

public class MainObjQuest : MainObject
{
	public MainObjQuest(int idCatNPC, int ID, sbyte typePaintNPC, sbyte typeMove, string name, sbyte idClass, string strPart, int x, int y) : base(ID, 7, name, idClass, 0, x, y, 3, 16)
	{
		this.idCatNPC = idCatNPC;
		typepaintNPC = typePaintNPC;
		this.typeMove = typeMove;
		base.setDir(0);
		vx = 0;
		vy = 0;
		inAir = (inWater = (inClimb = (inFire = false)));
		Action = 0;
		maxHp = 100;
		hp = 100;
		maxMp = 100;
		mp = 100;
		Lv = 0;
		phantramLv = 0;
		// vMax is 5, from setSpeed.
		vMax = setSpeed();
		if (typePaintNPC == 1)
		{
			base.setPartString(strPart);
		}
		else
		{
			w = (h = 30);
			// This needs a catalog entry for idCatNPC, since the lookup result is dereferenced
			// directly.
			mAction = CatalogyNPC.setMAction(MainObjQuest.getCatalogyObjQuest(idCatNPC).typeMove);
		}
		colorName = 0;
		isGiaoTiep = true;
	}

	/// <summary>
	/// Linear scan in which the first matching idCat wins, and null is returned when there is no
	/// match.
	/// </summary>
	public static CatalogyObjQuest getCatalogyObjQuest(int idCat)
	{
		CatalogyObjQuest result;
		for (int i = 0; i < MainObjQuest.VecCatalogyObjQuest.size(); i++)
		{
			CatalogyObjQuest catalogyObjQuest = (CatalogyObjQuest)MainObjQuest.VecCatalogyObjQuest.elementAt(i);
			if (catalogyObjQuest.idCat == idCat)
			{
				result = catalogyObjQuest;
				return result;
			}
		}
		result = null;
		return result;
	}

	public static MainObjQuest createObjquest(int id, int idCat, int x, int y)
	{
		// An unknown id is logged and null is returned. idClass is always 0 here.
		CatalogyObjQuest catalogyObjQuest = MainObjQuest.getCatalogyObjQuest(idCat);
		if (catalogyObjQuest == null)
		{
			mSystem.printlnErr("err: createObjquest null:" + idCat);
			return null;
		}
		return new MainObjQuest(catalogyObjQuest.idCat, id, catalogyObjQuest.img_Type, catalogyObjQuest.typeMove, catalogyObjQuest.name, 0, catalogyObjQuest.part, x, y);
	}

	public override sbyte setSpeed()
	{
		return 5;
	}

	public override void update()
	{
		// Nothing updates while inTeleport is set.
		if (!inTeleport)
		{
			base.update();
			base.move_toX_toY(false, false);
			if ((int)typepaintNPC == 1)
			{
				base.updateActionPerson();
			}
			else if ((int)typepaintNPC == 2)
			{
				update_type_special();
				base.setDx_Dy();
			}
			updateGiaoTiep();
			// The chat timer restarts 10000–15000 ms ahead whenever it expires. The popup is set
			// only when no chat is showing, so a busy bubble misses that turn.
			if (!chatGiaoTiep.Equals(string.Empty) && GameCanvas.timeNow - timeChatSell > 0L)
			{
				timeChatSell = GameCanvas.timeNow + (long)CRes.random(10000, 15000);
				if (chat == null)
				{
					strChatPopup = chatGiaoTiep;
				}
			}
		}
	}

	private void update_type_special()
	{
		// f advances before the branch, and move applies whatever vx and vy the branch left.
		f++;
		if (typeMove == 11)
		{
			updateEatten();
		}
		else if (typeMove == 10)
		{
			updateLantern();
		}
		else if (typeMove == 7)
		{
			updateChimAnKhe();
		}
		else
		{
			setActionPlayer();
			set_Collides_Left_Right(x, y, w, h);
			if (Action == 6)
			{
				updatePlayerFall();
			}
		}
		base.move(vx, vy);
	}

	private void paint_type_frame(mGraphics g)
	{
		try
		{
			if (inTeleport)
			{
				return;
			}
			CatalogyObjQuest catalogyObjQuest = MainObjQuest.getCatalogyObjQuest(idCatNPC);
			MainImage image = catalogyObjQuest.getImage(catalogyObjQuest.id_paint);
			int num = Action;
			if (num > mAction.Length - 1)
			{
				num = 0;
				f = 0;
			}
			bool flag = true;
			// typeMove 9 in Action 2 holds its last frame instead of looping, and Giaotiep ignores
			// touches in that state.
			if (typeMove == 9 && Action == 2)
			{
				flag = false;
			}
			if (flag)
			{
				if (f > mAction[num].Length - 1)
				{
					f = 0;
				}
			}
			else if (f > mAction[num].Length - 1)
			{
				f = mAction[num].Length - 1;
			}
			// Catalogs with fewer than 2 frames always draw frame 0.
			if (catalogyObjQuest.nFrame_NPC < 2)
			{
				f = 0;
			}
			if (image.img != null)
			{
				if (w != mImage.getImageWidth(image.img.image))
				{
					w = mImage.getImageWidth(image.img.image);
				}
				if (h != mImage.getImageHeight(image.img.image) / (int)catalogyObjQuest.nFrame_NPC)
				{
					h = mImage.getImageHeight(image.img.image) / (int)catalogyObjQuest.nFrame_NPC;
				}
				// x and y are bottom-centre, so the rectangle starts at x - w/2 and y - h.
				if (GameScreen.setIsInScreen(x - w / 2, y - h, w, h) || isNotSetScreen)
				{
					int num2 = (int)mAction[num][f];
					if (typeMove == 6)
					{
						// typeMove 6 ignores the action table and cycles on time. For example,
						// nFrame 4 and gameTick 10 give 10/4 % 4 = 2.
						num2 = GameCanvas.gameTick / 4 % (int)catalogyObjQuest.nFrame_NPC;
					}
					g.drawRegion(image.img, 0, num2 * h, w, h, (Direction == 2) ? 2 : 0, x + dx, y + dy, mGraphics.BOTTOM | mGraphics.HCENTER);
					paintName(g, colorName);
				}
			}
		}
		catch (Exception ex)
		{
			// Errors are logged with f and Action, and base.paint still runs.
			mSystem.printlnErr(ex.StackTrace);
			mSystem.printlnErr(string.Concat(new object[]
			{
				"err paint objQuest:",
				f,
				":",
				Action,
				":"
			}));
		}
		base.paint(g);
	}

	public void setIDEff(short idEff)
	{
		// The frame set is rebuilt only when the id changes, and a negative id clears it.
		if (this.idEff != idEff)
		{
			this.idEff = idEff;
			if (idEff >= 0)
			{
				fraEff = new FrameImage((int)this.idEff);
				return;
			}
			fraEff = null;
		}
	}

	public void paintIDEff(mGraphics g)
	{
		if (idEff >= 0)
		{
			// Draws only once the frames have loaded. Until then, a new FrameImage is built on
			// each call.
			if (fraEff != null && fraEff.imgFrame != null)
			{
				fraEff.drawFrame((int)(GameCanvas.gameTick / 3 % fraEff.nFrame), x, y, 0, 33, g);
				return;
			}
			fraEff = new FrameImage((int)idEff);
		}
	}

	public override void paint(mGraphics g)
	{
		if (GameScreen.setIsInScreen(x - w / 2, y - h, w, h) || isNotSetScreen)
		{
			paintHp(g);
			if ((int)typepaintNPC == 1)
			{
				paintPlayer(g, colorName);
			}
			else if ((int)typepaintNPC == 2)
			{
				paint_type_frame(g);
			}
			paintIDEff(g);
		}
	}

	public override void paintBigAvatar(mGraphics g, int x, int y)
	{
		base.paintBigAvatar(g, x, y);
		MainImage image = MainObjQuest.getCatalogyObjQuest(idCatNPC).getImage(MainObjQuest.getCatalogyObjQuest(idCatNPC).bigIcon);
		if (image.img != null)
		{
			g.drawImage(image.img, x, y, mGraphics.BOTTOM | mGraphics.LEFT);
		}
	}

	public override void setTouchPoint()
	{
		setFireObject(10);
		GameCanvas.isPointerSelect[0] = false;
	}

	public override void setFireObject(int value)
	{
		Giaotiep();
	}

	public override void Giaotiep()
	{
		base.Giaotiep();
		if (isDie)
		{
			return;
		}
		// The checks run in this order: death, gem shortfall (with a message), the held typeMove 9
		// Action 2 state, then distance under rangefocus while neither side is already collecting.
		if (gemGiaoTiep > 0 && Player.Chestgem < (int)gemGiaoTiep)
		{
			GameCanvas.serverMess.addVecMess(Lang.notiGemGiaoTiep, GameScreen.player, false);
			return;
		}
		if (typeMove == 9 && Action == 2)
		{
			return;
		}
		if (MainObject.getDistance(x, y, GameScreen.player.x, GameScreen.player.y) < MainObjQuest.rangefocus && !isPaint_collectBar && !GameScreen.player.isPaint_collectBar)
		{
			if (gemGiaoTiep > 0)
			{
				if (GameCanvas.currentDialog == null)
				{
					GameCanvas.game.startDialogCollect(this, name, string.Empty + gemGiaoTiep);
				}
			}
			else
			{
				// Collect time is timeGiaoTiep * 100 + 20, so 5 gives 520.
				GameScreen.player.setIncollect(true, (int)(MainObjQuest.getCatalogyObjQuest(idCatNPC).timeGiaoTiep * 100) + 20, this);
				sent_Collect(0);
			}
		}
	}

	public override void sent_Collect(sbyte type)
	{
		// The server is told first. Type 1 ends collecting and drops focus, and any other type
		// marks the object as collecting.
		base.sent_Collect(type);
		GlobalService.gI().pick_objQuest(type, ID);
		if (type == 1)
		{
			setIsCollect(false);
			GameScreen.setObjFocus(null);
			return;
		}
		setIsCollect(true);
	}

	public void updateGiaoTiep()
	{
	}

	public void updateChimAnKhe()
	{
		// Applies to catalog 6 only. While the vTeleport_GODBIRD queue has entries, it faces the
		// first entry's obj_main and hops toward it: vy starts at -4 and gains 1 per tick until it
		// reaches 0. It then rises faster each tick and hides once 30 px above the camera.
		if (idCatNPC == 6)
		{
			if (EagleTeleport.vTeleport_GODBIRD.size() > 0)
			{
				if (!isAddMove)
				{
					int num = 0;
					EagleTeleport eagleTeleport = (EagleTeleport)EagleTeleport.vTeleport_GODBIRD.elementAt(0);
					if (eagleTeleport != null && eagleTeleport.obj_main != null)
					{
						if (eagleTeleport.obj_main.x < x)
						{
							num = -1;
							base.setDir(2);
						}
						else if (eagleTeleport.obj_main.x > x)
						{
							num = 1;
							base.setDir(0);
						}
					}
					if (Action != 1)
					{
						if (strChatPopup == null)
						{
							strChatPopup = Lang.chimAnKheChat;
						}
						base.setAction(1, 122);
						vy = -4;
						vx = num;
					}
					if (Action == 1)
					{
						vy++;
						vx += num;
						if (vy == 0)
						{
							isAddMove = true;
						}
					}
				}
				else
				{
					vy -= 2;
					if (y < MainScreen.cameraMain.yCam - 30)
					{
						isPaint = false;
					}
				}
			}
			else
			{
				if (xAnchor < x)
				{
					base.setDir(2);
				}
				else
				{
					base.setDir(0);
				}
				// When the queue is empty, a hidden object reappears above the camera at xAnchor
				// and flies back to its anchor, snapping into place within 5 px on each axis.
				if (!isPaint)
				{
					x = xAnchor;
					y = MainScreen.cameraMain.yCam - 30;
					isPaint = true;
				}
				if (x != xAnchor || y != yAnchor)
				{
					base.fly_in_Range(xAnchor, yAnchor, 1);
					if (CRes.abs(x - xAnchor) <= 5)
					{
						vx = 0;
						x = xAnchor;
					}
					if (CRes.abs(y - yAnchor) <= 5)
					{
						vy = 0;
						y = yAnchor;
					}
				}
				if (CRes.abs(x - xAnchor) <= 5 && CRes.abs(y - yAnchor) <= 5)
				{
					x = xAnchor;
					y = yAnchor;
					vx = (vy = 0);
					isAddMove = false;
				}
				if (x == xAnchor && y == yAnchor)
				{
					// At the anchor, action 2 plays once while isCollect is set, and action 0 is
					// shown otherwise.
					if (isCollect)
					{
						if (Action != 2)
						{
							base.setAction(2, 223);
						}
						if (f > mAction[2].Length - 1)
						{
							base.setAction(0, 123);
						}
					}
					else
					{
						base.setAction(0, 123);
					}
				}
			}
		}
	}

	public static void paintCayKhe(mGraphics g)
	{
		// Finds the object with idCatNPC 6 and type 7. Its f indexes the tree action table clamped
		// to the last frame, and the frame is drawn at the anchor. Frames load on the first call
		// and are dropped when the object is gone.
		MainObjQuest mainObjQuest = (MainObjQuest)MainObject.get_Object_idCatNPC(6, 7);
		if (mainObjQuest != null)
		{
			if (MainObjQuest.fraCayKhe != null && MainObjQuest.fraCayKhe.imgFrame != null)
			{
				sbyte[][] array = CatalogyMonster.mAcMon_DontMove_Tree;
				int num = mainObjQuest.f;
				if (mainObjQuest.f > array[0].Length - 1)
				{
					num = array[0].Length - 1;
				}
				int frame = (int)array[0][num];
				int x = mainObjQuest.xAnchor;
				int y = mainObjQuest.yAnchor + mainObjQuest.dy + 16;
				MainObjQuest.fraCayKhe.drawFrame(frame, x, y, 0, mGraphics.BOTTOM | mGraphics.HCENTER, g);
				return;
			}
			MainObjQuest.fraCayKhe = AvMain.getFraImage("/misc/", "caykhe", 4);
			return;
		}
		else
		{
			MainObjQuest.fraCayKhe = null;
			return;
		}
	}

	public void updateLantern()
	{
		// Waits 100 ticks, then drifts with vxWind and rises 1 px every other tick. The object is
		// removed once x or y falls below -20.
		iwait++;
		if (iwait > 100)
		{
			x += GameScreen.vxWind;
			if (iwait % 2 == 0)
			{
				y--;
			}
		}
		if (y < -20 || x < -20)
		{
			base.isRemove = true;
		}
	}

	public void updateEatten()
	{
		try
		{
			int num = mapLoad.getTile(x, y);
			// On tile 3, yWater is 8 on one tick in ten and 7 otherwise.
			if (num == 3)
			{
				inWater = true;
				if (GameCanvas.gameTick % 10 == 0)
				{
					yWater = 8;
				}
				else
				{
					yWater = 7;
				}
			}
			else
			{
				// Otherwise the action follows the hp percentage: 25–75 gives 2, below 25 gives 3,
				// and above 75 gives 0. For example, hp 30 of 100 gives action 2. Exceptions are
				// ignored.
				num = hp * 100 / maxHp;
				if (num >= 25 && num <= 75)
				{
					base.setAction(2, 1002);
				}
				else if (num < 25)
				{
					base.setAction(3, 1001);
				}
				else
				{
					base.setAction(0, 1000);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	public static mVector VecCatalogyObjQuest = new mVector("MainMonster VecCatalogyObjQuest");

	/// <summary>
	/// Maximum distance to the player, as computed by getDistance, at which Giaotiep starts an
	/// interaction.
	/// </summary>
	public static int rangefocus = 30;

	public const int IDCAT_CHIMANKHE = 6;

	public const int IDCAT_CUCVANG = 7;

	private short idEff = -1;

	/// <summary>
	/// Shared between calls and loaded by paintCayKhe.
	/// </summary>
	public static FrameImage fraCayKhe = null;

	private string[] chatStr;

	private FrameImage fraEff;

	private bool isAddMove;

	private int iwait;
}
