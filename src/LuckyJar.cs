/*
 * A jar-smashing minigame. The constructor lays out a row of jars in a framed box centred on (x,
 * y). Callers attach items with setItemJar and mark jars struck with setJar_BiDap or
 * setJar_DapAll. update() runs each frame: it drops struck jars, sends their items to the
 * receiving object, and ends or replays the round once every jar is empty. paint() draws the
 * frame, jars, key labels and items. Static state on PaintInfoGameScreen and GameScreen.player
 * ties the jar to the screen UI, and images load lazily into static fields shared by all
 * instances.
 */
using UnityEngine;

public class LuckyJar
{
	public LuckyJar(int x, int y, int num)
	{
		// Clears the cooldown on every captcha button so each one starts usable for the new round.
		for (int i = 0; i < PaintInfoGameScreen.btn_Captcha.Length; i++)
		{
			PaintInfoGameScreen.btn_Captcha[i].setCooldown(false);
		}
		this.num = num;
		this.x = x;
		this.y = y;
		this.w2j = 40;
		// For example, num = 5 gives w = 5 * 40 + 5 = 205, so xp = x - 102 and the box is centred
		// on x.
		this.w = this.num * this.w2j + 5;
		this.xp = this.x - this.w / 2;
		this.h = 100;
		// The box sits fully above y, so yp + h equals y, the floor where struck jars land and
		// items are placed.
		this.yp = this.y - this.h;
		this.vecJar = new mVector("vecJar");
		for (int i = 0; i < this.num; i++)
		{
			Point point = new Point();
			point.dirThrow = CRes.random(5);
			// The parity of dirThrow sets the jar's height here and, in paint, which string image
			// hangs above it.
			if (point.dirThrow % 2 == 0)
			{
				point.y = this.yp + 41;
			}
			else
			{
				point.y = this.yp + 33;
			}
			// This reduces to xp + 22 + 40 * i: jar 0 sits at xp + 22 and each later jar 40 pixels
			// further right.
			point.x = this.xp + (this.w2j - 10) / 2 + this.w2j * i - 3 + 10;
			point.isRemove = false;
			point.isChange = false;
			// fRe is how many frames a struck jar waits before falling, so jars struck together
			// fall at staggered times.
			point.fRe = CRes.random(15);
			// A value of -1 means the jar's item has not yet come to rest.
			point.ftam = -1;
			this.vecJar.addElement(point);
		}
		this.isRemoveAll = false;
		// update keeps the pointer-skill flag off until timeNow passes this mark.
		LuckyJar.timeShowBtn = GameCanvas.timeNow + 1500L;
		this.tick = 0;
		// This may return null, so every use of the NPC below is guarded.
		this.objNPC = MainObject.get_Object_idCatNPC(57, 2);
	}

	public void setItemJar(short index, Item_Drop item, MainObject objGetItem)
	{
		// Re-arms the one-time "done" chat, even when the jar below is already struck and the item
		// is ignored.
		this.addChat = true;
		Point point = (Point)this.vecJar.elementAt((int)index);
		// An item attaches only to a jar not yet marked struck, so it must be set before
		// setJar_BiDap marks that jar.
		if (point != null && !point.isRemove)
		{
			item.setxy(point.x, this.yp + this.h);
			point.itemDrop = item;
			point.objFocus = objGetItem;
		}
	}

	public void setJar_BiDap(int index, bool isRemoveAll)
	{
		Point point = (Point)this.vecJar.elementAt(index);
		if (point != null && !point.isRemove)
		{
			point.isRemove = true;
		}
		// The flag is stored whether or not the jar was already struck. When it is true, update
		// strikes every remaining jar once this jar's item is gone, and also hides the pointer
		// skill.
		this.isRemoveAll = isRemoveAll;
	}

	public void setJar_DapAll()
	{
		for (int i = 0; i < this.vecJar.size(); i++)
		{
			Point point = (Point)this.vecJar.elementAt(i);
			if (point != null && !point.isRemove)
			{
				point.isRemove = true;
			}
		}
	}

	public void removeLuckyJar()
	{
		// Ends the round by undoing the constructor's setup and dropping the screen's reference to
		// this jar.
		GameScreen.player.isJarSplitting = false;
		PaintInfoGameScreen.isPaint_PointerSkill = true;
		if (PaintInfoGameScreen.luckyJar != null)
		{
			PaintInfoGameScreen.luckyJar = null;
		}
		for (int i = 0; i < PaintInfoGameScreen.btn_Captcha.Length; i++)
		{
			PaintInfoGameScreen.btn_Captcha[i].setCooldown(false);
		}
	}

	public void replayLuckyJar()
	{
		// Starts the next round with the same jar count and position.
		GameScreen.player.addLuckyJar(this.num, this.x, this.y);
	}

	public void update()
	{
		if (this.objNPC != null)
		{
			this.objNPC.setDir(2);
		}
		// A value of -1 skips this block and leaves the pointer-skill flag as it is.
		if (LuckyJar.timeShowBtn != -1L)
		{
			if (GameCanvas.timeNow - LuckyJar.timeShowBtn > 0L)
			{
				PaintInfoGameScreen.isPaint_PointerSkill = true;
			}
			else
			{
				PaintInfoGameScreen.isPaint_PointerSkill = false;
			}
			// The pointer stays hidden while the player is more than 20 pixels beyond either side
			// of the box, or while a strike-all is pending.
			if (GameScreen.player.x < this.xp - 20 || GameScreen.player.x > this.xp + this.w + 20 || this.isRemoveAll)
			{
				PaintInfoGameScreen.isPaint_PointerSkill = false;
			}
		}
		if (this.objNPC != null)
		{
			if (PaintInfoGameScreen.isPaint_PointerSkill)
			{
				this.tickWait++;
				if (this.tickWait > 150)
				{
					int num = CRes.random(Lang.luckyJar_ChatWait.Length);
					string s = Lang.luckyJar_ChatWait[num];
					// If the roll hits either of the last two entries, the line becomes the
					// second-to-last entry, a random number, then the last entry.
					if (num >= Lang.luckyJar_ChatWait.Length - 2)
					{
						s = string.Concat(new object[]
						{
							Lang.luckyJar_ChatWait[Lang.luckyJar_ChatWait.Length - 2],
							" ",
							CRes.random(1, 6),
							" ",
							Lang.luckyJar_ChatWait[Lang.luckyJar_ChatWait.Length - 1]
						});
					}
					this.objNPC.addChat(s, null, 2);
					this.tickWait = 0;
				}
			}
			else
			{
				this.tickWait = 0;
			}
		}
		// Counts landed jars whose item is gone; it is rebuilt every frame.
		int num2 = 0;
		for (int i = 0; i < this.vecJar.size(); i++)
		{
			Point point = (Point)this.vecJar.elementAt(i);
			if (point != null)
			{
				if (point.isRemove)
				{
					point.f++;
					if (point.f > point.fRe)
					{
						// Falling speed grows by 1 each frame, so the offsets are 1, 2, 3 and the
						// total drop is 1, 3, 6 pixels.
						point.vy++;
						point.y += (int)point.vy;
						if (point.y >= this.yp + this.h)
						{
							point.y = this.yp + this.h;
							// The landing sound plays once, because isChange is only set here.
							if (!point.isChange)
							{
								point.isChange = true;
								mSound.playSound(-1, -1, 43, mSound.volumeSound);
							}
						}
					}
				}
				if (point.isChange)
				{
					if (point.itemDrop != null)
					{
						point.itemDrop.update();
						if (point.itemDrop.vx == 0 && point.itemDrop.vy == 0)
						{
							// Records the frame the item came to rest. After 20 more frames it is
							// sent toward objFocus with vy = -10 and marked picked.
							if (point.ftam == -1)
							{
								point.ftam = point.f;
							}
							else if (point.f - point.ftam > 20 && !point.itemDrop.isPick)
							{
								if (point.objFocus != null)
								{
									point.itemDrop.obj_focus = point.objFocus;
									point.itemDrop.vy = -10;
								}
								point.itemDrop.isPick = true;
							}
						}
						if (point.itemDrop.isRemove)
						{
							point.itemDrop = null;
							if (this.isRemoveAll)
							{
								this.setJar_DapAll();
							}
						}
					}
					if (point.itemDrop == null)
					{
						num2++;
						// Button i belongs to jar i and is cooled down once that jar is open and
						// empty.
						PaintInfoGameScreen.btn_Captcha[i].setCooldown(true);
					}
					// This can only be reached on the last jar, once every jar has landed and no
					// item remains.
					if (num2 >= this.vecJar.size())
					{
						if (this.objNPC != null && this.addChat)
						{
							int num3 = CRes.random(Lang.luckyJar_ChatDone.Length);
							this.objNPC.addChat(Lang.luckyJar_ChatDone[num3], null, 0);
							this.addChat = false;
						}
						this.tick++;
						// After 20 frames with all jars empty, the round ends if Chestgem is below
						// 1 or fewer than 3 inventory slots are free; otherwise it replays.
						if (this.tick > 20)
						{
							if (Player.Chestgem < 1)
							{
								if (this.objNPC != null)
								{
									this.objNPC.addChat(Lang.luckyJar_ChatErr[0], null, 0);
								}
								this.removeLuckyJar();
							}
							else if (Player.maxInventory - Player.vecInventory.size() < 3)
							{
								if (this.objNPC != null)
								{
									this.objNPC.addChat(Lang.luckyJar_ChatErr[1], null, 0);
								}
								this.removeLuckyJar();
							}
							else
							{
								this.replayLuckyJar();
							}
						}
					}
				}
			}
		}
	}

	public void paint(mGraphics g)
	{
		if (LuckyJar.imgLuckyFrame != null)
		{
			g.drawRegion(LuckyJar.imgLuckyFrame, 0, 0, 15, 15, 0, this.xp, this.yp, 0);
			g.drawRegion(LuckyJar.imgLuckyFrame, 0, 0, 15, 15, 2, this.xp + this.w - 15, this.yp, 0);
			// The top edge needs ceil((w - 30) / 15) tiles. For w = 205 that is 175 / 15 = 11
			// remainder 10, so 12 tiles. The last tile is placed at w - 30 so it overlaps the one
			// before it instead of overrunning the right corner.
			int num = (this.w - 30) / 15;
			if ((this.w - 30) % 15 != 0)
			{
				num++;
			}
			for (int i = 0; i < num; i++)
			{
				if (i == num - 1)
				{
					g.drawRegion(LuckyJar.imgLuckyFrame, 0, 30, 15, 15, 0, this.xp + this.w - 30, this.yp, 0);
				}
				else
				{
					g.drawRegion(LuckyJar.imgLuckyFrame, 0, 30, 15, 15, 0, this.xp + (i + 1) * 15, this.yp, 0);
				}
			}
			// Side tiles use the same rounding: (100 - 15) / 15 = 5 remainder 10 gives 6, and the
			// last tile is pinned at h - 15.
			int num2 = (this.h - 15) / 15;
			if ((this.h - 15) % 15 != 0)
			{
				num2++;
			}
			for (int j = 0; j < num2; j++)
			{
				if (j == num2 - 1)
				{
					g.drawRegion(LuckyJar.imgLuckyFrame, 0, 15, 15, 15, 0, this.xp, this.yp + this.h - 15, 0);
					g.drawRegion(LuckyJar.imgLuckyFrame, 0, 15, 15, 15, 2, this.xp + this.w - 15, this.yp + this.h - 15, 0);
				}
				else
				{
					g.drawRegion(LuckyJar.imgLuckyFrame, 0, 15, 15, 15, 0, this.xp, this.yp + (j + 1) * 15, 0);
					g.drawRegion(LuckyJar.imgLuckyFrame, 0, 15, 15, 15, 2, this.xp + this.w - 15, this.yp + (j + 1) * 15, 0);
				}
			}
		}
		else
		{
			// The frame is skipped on the call that loads it and drawn from the next call on.
			LuckyJar.imgLuckyFrame = mImage.createImage("/interface/dapnieu_0.png");
		}
		if (LuckyJar.imgName != null)
		{
			g.drawRegion(LuckyJar.imgName, 0, 0, LuckyJar.imgName.getWidth(), LuckyJar.imgName.getHeight(), 0, this.xp + this.w / 2, this.yp + 4, 33);
		}
		else
		{
			LuckyJar.imgName = mImage.createImage("/interface/dapnieu_1.png");
		}
		if (LuckyJar.fraJar != null)
		{
			for (int f = 0; f < this.vecJar.size(); f++)
			{
				Point point = (Point)this.vecJar.elementAt(f);
				if (point != null)
				{
					int index = 0;
					if (point.isChange)
					{
						index = 1;
					}
					// Frame 0 is drawn before the jar lands and frame 1 after.
					LuckyJar.fraJar.drawFrame(index, (int)point.x, (int)point.y, 0, 33, g);
					if (!point.isChange)
					{
						mImage mImage = null;
						// Chooses the same parity as the constructor's y offset, so each string
						// image matches its jar's height.
						if (point.dirThrow % 2 == 0)
						{
							if (LuckyJar.imgJarString2 != null)
							{
								mImage = LuckyJar.imgJarString2;
							}
							else
							{
								LuckyJar.imgJarString2 = mImage.createImage("/interface/dapnieu_4.png");
							}
						}
						else if (LuckyJar.imgJarString_a != null)
						{
							mImage = LuckyJar.imgJarString_a;
						}
						else
						{
							LuckyJar.imgJarString_a = mImage.createImage("/interface/dapnieu_3.png");
						}
						if (mImage != null)
						{
							g.drawRegion(mImage, 0, 0, mImage.getWidth(), mImage.getHeight(), 0, (int)point.x, (int)point.y - 8, 33);
						}
						mFont mFont = mFont.small_yellow;
						// The label is the jar's 1-based number. Without touch it becomes the
						// matching arrNumPad_Java entry, in the pixel font when there are more
						// than 5 jars.
						string text = (f + 1).ToString() + string.Empty;
						if (!GameCanvas.isTouch)
						{
							if (f < PaintInfoGameScreen.arrNumPad_Java.Length)
							{
								text = PaintInfoGameScreen.arrNumPad_Java[f];
							}
							if (this.vecJar.size() > 5)
							{
								mFont = mFont.pixel_yellow;
							}
						}
						mFont.drawString(g, text, (int)point.x, (int)point.y - 7, 2);
					}
					else if (point.itemDrop != null)
					{
						// After landing, the jar's item is drawn in place of the string and label.
						point.itemDrop.paint(g);
					}
				}
			}
		}
		else if (LuckyJar.fraJar == null)
		{
			LuckyJar.fraJar = new FrameImage(mImage.createImage("/interface/dapnieu_2.png"), 21, 11);
		}
	}

	/// <summary>
	/// x and y are the centre-bottom point given to the constructor; xp and yp are the box's
	/// top-left corner.
	/// </summary>
	private int x;

	private int y;

	private int xp;

	private int yp;

	private int w;

	private int h;

	private int w2j;

	private int num;

	private int f;

	private int tick;

	/// <summary>
	/// Holds one Point per jar, in the same order as the captcha buttons.
	/// </summary>
	private mVector vecJar;

	private bool isRemoveAll;

	/// <summary>
	/// Shared by all instances; the constructor resets it for each new round.
	/// </summary>
	public static long timeShowBtn;

	private MainObject objNPC;

	private bool addChat;

	private int tickWait;

	public static mImage imgLuckyFrame;

	public static mImage imgName;

	public static mImage imgJarString_a;

	public static mImage imgJarString2;

	public static FrameImage fraJar;

	public static sbyte IDTEM_NPC_LUCKYJAR = 57;

	/// <summary>
	/// Most jars in one round: PaintInfoGameScreen makes 6 captcha buttons, one a jar and the last
	/// the quit button.
	/// </summary>
	public const sbyte MAX_GOODJAR = 5;

	/// <summary>
	/// Skill template the player strikes a jar with: the basic melee skill, a default skill that
	/// every class holds in Skill_Info.vec_Active_Skill.
	/// </summary>
	public const short _ID_SKILL = 1000;
}
