/*
 * A non-player character built from server data and drawn one of two ways: as a player-like figure
 * assembled from parsed part ids (typepaintNPC 1), or as frames sliced from one sprite sheet
 * (typepaintNPC 2). Each update picks a focus, then either follows queued points or runs a timed
 * random idle behaviour. It turns toward and pops random chat lines at the local player, and
 * animates a fishing-line float for typeMove 12. A touch goes through setFireObject(10) to
 * Giaotiep.
 */
using System.Text;

public class NPC : MainObject
{
	public bool isCanAction;

	public bool isAutoChat;

	public short id_paint;

	public short bigIcon;

	public int nFrame_NPC;

	private long timeAutoChat;

	private int dxWater;

	private int icount;

	private int iwater;

	/// <summary>
	/// -111 means no float target is chosen yet; updPhaoCau picks one on its first run.
	/// </summary>
	private int toXWater = -111;

	private sbyte typeAction;

	private long timeChangeAction;

	public static mVector VecCatalogyNPC = new mVector("MainMonster VecCatalogyNPC");

	public NPC(int idCatNPC, int ID, sbyte typePaintNPC, sbyte typeMove, short bigIcon, string name, sbyte iconBoard, string strPart, string[] randomChat, string chatGiaotiep, string[] cmdGiaotiep, int x, int y, bool isCanAction)
		: base(ID, 2, name, 0, 0, x, y, 3, 20)
	{
		this.idCatNPC = idCatNPC;
		typepaintNPC = typePaintNPC;
		this.typeMove = typeMove;
		this.bigIcon = bigIcon;
		this.randomChat = randomChat;
		chatGiaoTiep = chatGiaotiep;
		this.iconBoard = iconBoard;
		this.cmdGiaotiep = cmdGiaotiep;
		setDir(0);
		vx = 0;
		vy = 0;
		inAir = false;
		inWater = false;
		inClimb = false;
		inFire = false;
		Action = 0;
		maxHp = 100;
		hp = 100;
		Lv = 0;
		phantramLv = 0;
		vMax = setSpeed();
		setPartString(strPart);
		colorName = 5;
		// Both timers start at random offsets, so NPCs created together do not change action or
		// chat in step.
		timeChangeAction = GameCanvas.timeNow + CRes.random(14) * 100;
		this.isCanAction = isCanAction;
		timeAutoChat = GameCanvas.timeNow + CRes.random(5000, 8000);
	}

	public override void setPartString(string strPart)
	{
		// A null or empty string changes nothing. For figures, empty fields stay 0, and fewer than
		// six fields leave the parts unchanged. For sprites, "12,4" gives id_paint 12 and 4
		// frames, while a single field means 1 frame.
		if (strPart == null || strPart.Equals(string.Empty))
		{
			return;
		}
		string[] array = CRes.split(strPart, ",", 0);
		if (typepaintNPC == 1)
		{
			short[] array2 = new short[array.Length];
			for (int i = 0; i < array.Length; i++)
			{
				if (!array[i].Equals(string.Empty))
				{
					array2[i] = short.Parse(array[i]);
				}
			}
			if (array2.Length >= 6)
			{
				setPart(array2[0], array2[1], array2[2], array2[3], array2[4], array2[5]);
			}
		}
		else
		{
			int[] array3 = new int[array.Length];
			for (int j = 0; j < array.Length; j++)
			{
				if (!array[j].Equals(string.Empty))
				{
					array3[j] = int.Parse(array[j]);
				}
			}
			if (array3.Length >= 2)
			{
				id_paint = (short)array3[0];
				nFrame_NPC = array3[1];
			}
			else
			{
				id_paint = (short)array3[0];
				nFrame_NPC = 1;
			}
			w = (h = 30);
			mAction = CatalogyNPC.setMAction(typeMove);
			yLech = -5;
		}
	}

	public override sbyte setSpeed()
	{
		return 2;
	}

	public override void update()
	{
		// No focus search on the character-creation and cutscene screens, so obj_focus keeps its
		// previous value there.
		if (GameCanvas.currentScreen != GameCanvas.createCharScr && GameCanvas.currentScreen != GameCanvas.cutSceneScr)
		{
			obj_focus = find_objFocus(3, 2);
		}
		base.update();
		if (vecMove.size() > 0)
		{
			move_toX_toY(false, false);
		}
		else
		{
			updateAction_npc();
		}
		// Only figures, and sprites with more than one frame, turn to face the local player.
		bool flag = false;
		if (typepaintNPC == 1)
		{
			updateActionPerson();
			flag = true;
		}
		else if (typepaintNPC == 2)
		{
			update_type_special();
			if (nFrame_NPC > 1)
			{
				flag = true;
			}
		}
		if (obj_focus != null && obj_focus.me)
		{
			if (flag)
			{
				setDir_ObjFocus(obj_focus, this);
			}
			// A line pops only when the timer has passed, nothing is showing, and there are at
			// least two lines, so a one-line randomChat never pops. isAutoChat below does the same
			// without needing focus, on a longer interval.
			if (GameCanvas.timeNow - timeAutoChat > 0 && randomChat != null && randomChat.Length > 0 && (chat == null || chat.strChat == null) && strChatPopup == null && randomChat.Length > 1)
			{
				timeAutoChat = GameCanvas.timeNow + CRes.random(4500, 7000);
				strChatPopup = randomChat[CRes.random(0, randomChat.Length)];
			}
		}
		if (isAutoChat && GameCanvas.timeNow - timeAutoChat > 0 && randomChat != null && randomChat.Length > 0 && (chat == null || chat.strChat == null) && strChatPopup == null && randomChat.Length > 1)
		{
			timeAutoChat = GameCanvas.timeNow + CRes.random(5000, 8000);
			strChatPopup = randomChat[CRes.random(0, randomChat.Length)];
		}
		updPhaoCau();
	}

	private void update_type_special()
	{
		f++;
		setActionPlayer();
		set_Collides_Left_Right(x, y, w, h);
		if (Action == 6)
		{
			updatePlayerFall();
		}
		move(vx, vy);
	}

	public MainImage getImage(short id)
	{
		MainImage result = null;
		result = ObjectData.getImageAll(7, id, ObjectData.hashImageNPC);
		return result;
	}

	private void paint_type_frame(mGraphics g)
	{
		try
		{
			MainImage image = getImage(id_paint);
			int action = Action;
			// Clamps Action and f to the mAction table, and pins single-frame sheets to frame 0,
			// before indexing.
			if (action > mAction.Length - 1)
			{
				action = 0;
				f = 0;
			}
			if (f > mAction[action].Length - 1)
			{
				f = 0;
			}
			if (nFrame_NPC < 2)
			{
				f = 0;
			}
			if (image.img != null)
			{
				if (w != mImage.getImageWidth(image.img.image))
				{
					w = mImage.getImageWidth(image.img.image);
				}
				// Each frame is the full image height divided by nFrame_NPC; for example, a 120 px
				// sheet with 4 frames gives h 30, and frame 2 starts at y 60.
				if (h != mImage.getImageHeight(image.img.image) / nFrame_NPC)
				{
					h = mImage.getImageHeight(image.img.image) / nFrame_NPC;
				}
				if (GameScreen.setIsInScreen(x - w / 2, y - h, w, h) || isNotSetScreen)
				{
					int num = mAction[action][f];
					if (typeMove == 6)
					{
						// typeMove 6 ignores mAction and steps one frame every 4 game ticks.
						num = GameCanvas.gameTick / 4 % nFrame_NPC;
					}
					g.drawRegion(image.img, 0, num * h, w, h, (Direction == 2) ? 2 : 0, x + dx, y + dy, mGraphics.BOTTOM | mGraphics.HCENTER);
					if (idCatNPC == 48)
					{
						// NPC category 48 also draws the current zone id above its head.
						mFont.small_white.drawString(g, new StringBuilder().Append(GameCanvas.loadmap.idZone).Append(string.Empty).ToString(), x, y - h + 7, 2);
					}
					paintPhaoCau(g);
					paintName(g, colorName);
				}
			}
		}
		catch (System.Exception)
		{
			mSystem.printlnErr(new StringBuilder().Append("err paint npc:").Append(f).Append(":").Append(Action)
				.ToString());
		}
		base.paint(g);
	}

	private void updPhaoCau()
	{
		if (typeMove != 12)
		{
			return;
		}
		iwater = 0;
		// iwater is 1 on every 15th tick, which bobs the float down 1 px.
		if (GameCanvas.gameTick % 15 == 0)
		{
			iwater = 1;
		}
		if (toXWater == -111)
		{
			toXWater = CRes.random(x + 15, x + 45);
			icount = CRes.random(40, 90);
			dxWater = x + 30;
		}
		if (toXWater != -111)
		{
			// The float moves 1 px toward toXWater, then waits a random 40 to 90 updates before
			// the next step; on arrival, a new target between x+15 and x+45 is chosen.
			if (dxWater != toXWater)
			{
				if (icount != 0)
				{
					icount--;
					return;
				}
				icount = CRes.random(40, 90);
				if (dxWater < toXWater)
				{
					dxWater++;
				}
				else if (dxWater > toXWater)
				{
					dxWater--;
				}
				else
				{
					toXWater = CRes.random(x + 25, x + 35);
				}
			}
			else
			{
				toXWater = CRes.random(x + 15, x + 45);
			}
		}
	}

	private void paintPhaoCau(mGraphics g)
	{
		if (typeMove == 12)
		{
			mImage image = AvMain.getImage("/misc/", "cauca");
			if (image != null)
			{
				g.setColor(color_black);
				// The line runs from a point 15 px to the NPC's facing side to the float, and the
				// float image alternates between its top and bottom halves every 6 ticks.
				g.drawLine(x + ((Direction != 0) ? (-15) : 15) + ((f != 0) ? 1 : 0), y - 10, dxWater, y + 5 + iwater);
				int num = 0;
				if (GameCanvas.gameTick % 12 < 6)
				{
					num = 1;
				}
				g.drawRegion(image, 0, image.getHeight() / 2 * num, image.getWidth(), image.getHeight() / 2, 0, dxWater, y + 10 + iwater, mGraphics.BOTTOM | mGraphics.HCENTER);
			}
		}
	}

	public override void paint(mGraphics g)
	{
		if (GameScreen.setIsInScreen(x - w / 2, y - h, w, h) || isNotSetScreen)
		{
			paintHp(g);
			if (typepaintNPC == 1)
			{
				paintPlayer(g, colorName);
			}
			else if (typepaintNPC == 2)
			{
				paint_type_frame(g);
			}
		}
	}

	public override void paintBigAvatar(mGraphics g, int x, int y)
	{
		base.paintBigAvatar(g, x, y);
		MainImage image = getImage(bigIcon);
		if (image.img != null)
		{
			g.drawImage(image.img, x, y, mGraphics.BOTTOM | mGraphics.LEFT);
		}
	}

	public override void setTouchPoint()
	{
		// A touch always takes the value-10 path into Giaotiep and clears the first pointer-select
		// flag.
		setFireObject(10);
		GameCanvas.isPointerSelect[0] = false;
	}

	public override void setFireObject(int value)
	{
		if (value == 10)
		{
			Giaotiep();
		}
		else
		{
			GameScreen.player.nextFocus();
		}
	}

	public override void Giaotiep()
	{
		// Blocked on mapThachDau maps; the NPC-specific step runs only for typeObject 2, which the
		// constructor passes.
		if (isGiaoTiep && !GameCanvas.loadmap.mapThachDau())
		{
			base.Giaotiep();
			if (typeObject == 2)
			{
				setDir_ObjFocus(GameScreen.player, this);
				GiaotiepNPC();
			}
		}
	}

	private void updateAction_npc()
	{
		if (GameCanvas.currentScreen == GameCanvas.createCharScr || GameCanvas.currentScreen == GameCanvas.loginScr || !isCanAction)
		{
			return;
		}
		// The action is rerolled every few hundred ms. Rolls under 5 mean idle; otherwise even
		// rolls give 1 and odd rolls give 2, so a roll of 7 gives 2.
		if (GameCanvas.timeNow - timeChangeAction > 0)
		{
			int num = CRes.random(10);
			if (num < 5)
			{
				typeAction = 0;
			}
			else if (num % 2 == 0)
			{
				typeAction = 1;
			}
			else
			{
				typeAction = 2;
			}
			timeChangeAction = GameCanvas.timeNow + CRes.random(5, 6) * 100;
		}
		if (typepaintNPC == 1)
		{
			if (typeAction == 0)
			{
				resetMove();
			}
			else
			{
				moveX_in_Range(xAnchor, 5);
			}
		}
		else
		{
			if (typepaintNPC != 2)
			{
				return;
			}
			if (typeAction == 0)
			{
				resetMove();
				return;
			}
			// typeMove 12 and 1 never wander; typeMove 2 wanders within 5 px on any non-idle roll.
			if (typeMove == 12 || typeMove == 1)
			{
				return;
			}
			if (typeMove == 2)
			{
				moveX_in_Range(xAnchor, 5);
				return;
			}
			if (typeMove == 4)
			{
				if (typeAction == 2)
				{
					resetMove();
					setAction(2, 121);
				}
				else
				{
					moveX_in_Range(xAnchor, 5);
				}
				return;
			}
			if (typeMove == 5)
			{
				// typeMove 5 is forced into action 2 while focused on the local player, and pops a
				// chatAnXin line once its timer has passed. While a chat shows, the timer is
				// pushed forward instead.
				if (obj_focus != null && obj_focus.me)
				{
					typeAction = 2;
				}
				if (typeAction == 2)
				{
					resetMove();
					if (chat == null || chat.strChat == null)
					{
						if (GameCanvas.timeNow - timeAutoChat > 0 && strChatPopup == null)
						{
							strChatPopup = Lang.chatAnXin[CRes.random(0, Lang.chatAnXin.Length - 1)];
						}
					}
					else
					{
						timeAutoChat = GameCanvas.timeNow + CRes.random(5000, 8000);
					}
					setAction(2, 122);
				}
				else
				{
					moveX_in_Range(xAnchor, 5);
				}
				return;
			}
			// The remaining kinds wander only when they have several frames and are not typeMove
			// 6.
			if (nFrame_NPC < 2 || typeMove == 6)
			{
				resetMove();
			}
			else
			{
				moveX_in_Range(xAnchor, 5);
			}
		}
	}
}
