/*
 * Item_Drop is an object dropped on the map that falls, settles and is picked up. Each update
 * removes it once its 60-second lifetime passes. Until isPick becomes true it runs gravity and
 * collision, and it sends a pick request when the player touches it or auto mode reaches it. After
 * isPick it either flies to obj_focus or blinks out. Type 5 drops carry an amount in the name and
 * spawn coin points in vecMoney that updMoney moves and paintMoney draws. paint picks the image
 * from typeObject and typeEffRare and resizes w and h to the loaded image.
 */
using System;

public class Item_Drop : MainObject
{
	private mVector vecMoney = new global::mVector();

	/// <summary>
	/// Absolute expiry time, creation time plus 60000 ms; update sets isRemove once timeNow passes
	/// it.
	/// </summary>
	private long timeAp;

	private sbyte typeItem;

	private sbyte typeEffRare;

	/// <summary>
	/// Countdown that starts from CRes.random(20, 40) and runs only while the drop is at rest; auto
	/// pickup waits until it reaches 0.
	/// </summary>
	private sbyte tickAuto;

	/// <summary>
	/// Frames since the last pick request; past 40 the isSend flag clears so a request can be sent
	/// again.
	/// </summary>
	private int timeGet;

	/// <summary>
	/// Frames left to blink when pickup starts with no obj_focus; it starts at 20.
	/// </summary>
	private int timeRemove;

	public FrameImage fraEff_chest;

	/// <summary>
	/// Shared by every drop and loaded by the first paint of a rare drop.
	/// </summary>
	public static FrameImage fraChest;

	public bool isPick;

	public mImage imgPaint;

	public short idIcon_DaKham;

	/// <summary>
	/// True while the launch speed is still rising toward zero in setVx_Vy_Item; homing starts only
	/// after it turns false.
	/// </summary>
	private bool isUp;

	private int y0;

	public Item_Drop(sbyte typeObj, short id, string name, int x, int y, int vxSet, int vySet, short IdIcon, sbyte typeItem, sbyte typeEffRare, sbyte dir, short idIcon_DaKham)
	{
		isPaint = true;
		typeObject = typeObj;
		ID = id;
		base.name = name;
		this.typeItem = typeItem;
		this.typeEffRare = typeEffRare;
		this.idIcon_DaKham = idIcon_DaKham;
		setxy(x, y);
		w = (h = 25);
		this.IdIcon = IdIcon;
		// A negative input picks a random speed: vx from CRes.random_Am(1, 3), and vy the negated
		// result of CRes.random(5, 7), so the drop launches upward.
		if (vxSet < 0)
		{
			vx = CRes.random_Am(1, 3);
		}
		else
		{
			vx = vxSet;
		}
		if (vySet < 0)
		{
			vy = -CRes.random(5, 7);
		}
		else
		{
			vy = vySet;
		}
		vMax = 16;
		timeAp = GameCanvas.timeNow + 60000;
		isPick = false;
		timeRemove = 20;
		tickAuto = (sbyte)CRes.random(20, 40);
		f = 0;
		isUp = true;
		vecMoney = new global::mVector();
		if (typeObj == 5)
		{
			w = (h = 30);
			fraEff_chest = new FrameImage(this.IdIcon);
			try
			{
				// The name holds the amount. The coin count is amount/100 clamped to 1..10, so 350
				// gives 3 coins and adds 9 to the width. Text that is not a number, or a value
				// beyond the long range, lands in the catch.
				long num = long.Parse(name);
				int num2 = (int)(num / 100L);
				if (num2 <= 0)
				{
					num2 = 1;
				}
				if (num2 > 10)
				{
					num2 = 10;
				}
				w += num2 * 3;
				for (int i = 0; i < num2; i++)
				{
					Point point = new Point();
					if (i == 0)
					{
						point.x = x;
						point.y = y;
						point.vy = vy;
					}
					else
					{
						// Coins after the first split around the origin 3 px apart. With 5 coins
						// num3 is 2, so coins 1 and 2 sit at x-3 and x-6, and coins 3 and 4 at x
						// and x+3. ftam is a random delay in frames before each coin is drawn.
						int num3 = (num2 - 1) / 2;
						point.ftam = (short)CRes.random(5);
						if (i > 0 && i <= num3)
						{
							point.x = x - i * 3;
							point.y = y + CRes.random_Am_0(3);
						}
						else
						{
							point.x = x + (i - num3 - 1) * 3;
						}
						point.y = y + CRes.random_Am_0(3);
						point.vy = vy;
					}
					point.isChange = true;
					vecMoney.addElement(point);
				}
			}
			catch (Exception)
			{
				mSystem.println("--err money");
			}
		}
		else
		{
			// Other types use frame set 129 for the effect frames drawn in paint.
			fraEff_chest = new FrameImage(129);
		}
		imgPaint = null;
		ySort = 3;
	}

	public void setxy(int x, int y)
	{
		// Keeps the position 48 px inside the map edges, then moves x by random_Am_0(5) and raises
		// y by 10. An x of 20 becomes 48 before that offset.
		if (x < 48)
		{
			x = 48;
		}
		if (x > GameCanvas.loadmap.maxWMap - 48)
		{
			x = GameCanvas.loadmap.maxWMap - 48;
		}
		if (y < 48)
		{
			y = 48;
		}
		if (y > GameCanvas.loadmap.maxHMap - 48)
		{
			y = GameCanvas.loadmap.maxHMap - 48;
		}
		base.x = x + CRes.random_Am_0(5);
		base.y = y - 10;
	}

	public void setImgPaint(mImage img)
	{
		imgPaint = img;
	}

	/// <summary>
	/// There are two phases. First vy rises by 1 per frame until it reaches 0. Then the drop homes
	/// on a point 10 px below the top of obj_focus. The step count is distance / vMax with a
	/// minimum of 1, so an offset of 64 px across with vMax 16 takes 4 steps of 16 px. When the
	/// speed equals the remaining offset, the drop arrives this frame and is marked for removal.
	/// </summary>
	public void setVx_Vy_Item()
	{
		if (isUp)
		{
			vy++;
			if (vy == 0)
			{
				isUp = false;
			}
		}
		else
		{
			toX = obj_focus.x;
			toY = obj_focus.y - obj_focus.h + 10;
			int num = toX - x;
			int num2 = toY - y;
			if (num2 == 0)
			{
				num2 = 1;
			}
			if (num == 0)
			{
				num = 1;
			}
			int num3 = MainObject.getDistance(num, num2) / vMax;
			if (num3 == 0)
			{
				num3 = 1;
			}
			vx = num / num3;
			vy = num2 / num3;
			if (CRes.abs(vx) > CRes.abs(num))
			{
				vx = num;
			}
			if (CRes.abs(vy) > CRes.abs(num2))
			{
				vy = num2;
			}
			if (vx == num && vy == num2)
			{
				isRemove = true;
				// Money drops show their amount as a number effect at the target, and the sound
				// plays only when the target is the local player.
				if (typeObject == 5)
				{
					if (obj_focus.me)
					{
						mSound.playSound(-1, -1, 40, mSound.volumeSound);
					}
					GameScreen.addEffectNumImage(name + string.Empty, obj_focus.x, obj_focus.y - obj_focus.h, 4, fraEff_chest, 1);
				}
			}
		}
	}

	public override void update()
	{
		if (isRemove)
		{
			return;
		}
		// The expiry check sets isRemove but the rest of this frame still runs.
		if (GameCanvas.timeNow - timeAp > 0)
		{
			isRemove = true;
		}
		setDx_Dy();
		if (mapLoad != GameCanvas.loadmap)
		{
			mapLoad = GameCanvas.loadmap;
		}
		if (camera != MainScreen.cameraMain)
		{
			camera = MainScreen.cameraMain;
		}
		f++;
		// Once pickup starts, physics stops. With no obj_focus, timeRemove is decremented before
		// the period is computed, so the period is already 19/10 = 1 and the drop toggles
		// visibility every tick for 19 frames before removal.
		if (isPick)
		{
			if (obj_focus != null)
			{
				setVx_Vy_Item();
			}
			else
			{
				timeRemove--;
				if (timeRemove <= 0)
				{
					isRemove = true;
				}
				else
				{
					int num = timeRemove / 10;
					if (num < 1)
					{
						num = 1;
					}
					if (GameCanvas.gameTick % num == 0)
					{
						isPaint = !isPaint;
					}
				}
			}
		}
		else
		{
			// Horizontal drift stops on block or water before the fall, collision and water
			// updates run.
			if (GameCanvas.loadmap.isBlock(x, y) || GameCanvas.loadmap.isWater(x, y))
			{
				vx = 0;
			}
			updatePlayerFall();
			set_Collides_Left_Right(x, y, w, h);
			updateInWater();
		}
		if (vx >= 0)
		{
			setDir(0);
		}
		else
		{
			setDir(2);
		}
		// A pick is tried only at rest. It needs no pending request, no removal and no captcha or
		// jar splitting on the player. The drop must also touch the player, or auto mode must be
		// on with the drop within 150 px and tickAuto at 0.
		if (vx == 0 && vy == 0)
		{
			tickAuto--;
			if (tickAuto < 0)
			{
				tickAuto = 0;
			}
			if (!isSend && !isRemove && !GameScreen.player.isCaptcha && !GameScreen.player.isJarSplitting && (isCollides(GameScreen.player) || (PaintInfoGameScreen.isAuto && CRes.distance(x, y, GameScreen.player.x, GameScreen.player.y) < 150 && tickAuto == 0)))
			{
				// With the rare-only option on, type 3 drops whose typeEffRare is below 0 send no
				// request. isSend is still set, so they are not checked again for about 40 frames.
				if (typeObject != 3 || !GameScreen.isPickRare || typeEffRare >= 0)
				{
					GlobalService.gI().pick_item_drop((short)ID);
				}
				isSend = true;
			}
		}
		move(vx, vy);
		if (isSend)
		{
			timeGet++;
			if (timeGet > 40)
			{
				isSend = false;
				timeGet = 0;
			}
		}
		if (typeObject == 5)
		{
			updMoney();
		}
	}

	/// <summary>
	/// A set imgPaint always wins. Otherwise the icon table depends on typeObject. Types 3 and 8
	/// resolve only when typeEffRare is -1, and other combinations return null.
	/// </summary>
	public MainImage getImg()
	{
		if (imgPaint == null)
		{
			if (typeObject == 4)
			{
				return ObjectData.getImageAll(2, (short)IdIcon, ObjectData.hashImagePotion);
			}
			if (typeObject == 6)
			{
				return ObjectData.getImageAll(9, (short)IdIcon, ObjectData.hashImageQuestItem);
			}
			if (typeObject == 3)
			{
				if (typeEffRare == -1)
				{
					return ObjectData.getImageAll(3, (short)IdIcon, ObjectData.hashImageItem);
				}
			}
			else if (typeObject == 8 && typeEffRare == -1)
			{
				return ObjectData.getImageAll(15, (short)IdIcon, ObjectData.hashImageMisc);
			}
		}
		else
		{
			return new MainImage(imgPaint);
		}
		return null;
	}

	/// <summary>
	/// The overlay icon is looked up only when idIcon_DaKham is positive. Types 4, 6 and 8 use the
	/// potion table, and type 3 uses the item table only without a rare effect. Errors are logged
	/// and give null.
	/// </summary>
	public MainImage getImageDakham()
	{
		MainImage result = null;
		try
		{
			if (idIcon_DaKham > 0)
			{
				if (typeObject == 4 || typeObject == 6 || typeObject == 8)
				{
					result = ObjectData.getImageAll(2, idIcon_DaKham, ObjectData.hashImagePotion);
				}
				else if (typeObject == 3 && typeEffRare == -1)
				{
					result = ObjectData.getImageAll(3, idIcon_DaKham, ObjectData.hashImageItem);
				}
			}
		}
		catch (Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace);
		}
		return result;
	}

	public override void paint(mGraphics g)
	{
		if (!isPaint)
		{
			return;
		}
		if (GameScreen.setIsInScreen(x - w / 2, y - h, w, h) || isNotSetScreen)
		{
			if (idIcon_DaKham > 0)
			{
				MainImage mainImage = null;
				mainImage = getImageDakham();
				if (mainImage != null && mainImage.img != null)
				{
					// w and h follow the loaded image so the on-screen test uses its real size;
					// they are re-read only when h differs from the image height.
					if (h != mImage.getImageHeight(mainImage.img.image))
					{
						w = mImage.getImageWidth(mainImage.img.image);
						h = mImage.getImageHeight(mainImage.img.image);
					}
					g.drawImage(mainImage.img, x + dx, y + dy + 2, mGraphics.BOTTOM | mGraphics.HCENTER);
				}
			}
			if (typeObject == 5)
			{
				paintMoney(g);
			}
			if (typeObject == 4 || typeObject == 6)
			{
				MainImage mainImage2 = null;
				mainImage2 = getImg();
				if (mainImage2.img != null)
				{
					if (h != mImage.getImageHeight(mainImage2.img.image))
					{
						w = mImage.getImageWidth(mainImage2.img.image);
						h = mImage.getImageHeight(mainImage2.img.image);
					}
					g.drawImage(mainImage2.img, x + dx, y + dy + 2, mGraphics.BOTTOM | mGraphics.HCENTER);
				}
				else
				{
					AvMain.paintLoadImg(g, -1, x + dx, y + dy + 2, 33);
				}
			}
			// Only type 3 goes on from here; other types have finished drawing.
			if (typeObject != 3)
			{
				return;
			}
			if (typeEffRare >= 0)
			{
				// Rare drops draw from the m_item_drop strip. typeItem 3 starts at frame 0 and the
				// rest at offset 4. With nFrame 8 and f = 10, (10/2) % 8 / 2 = 2, so a non-3 item
				// shows frame 6.
				int num = ((typeItem != 3) ? 4 : 0);
				if (fraChest != null && fraChest.imgFrame != null)
				{
					fraChest.drawFrame((f / 2) % fraChest.nFrame / 2 + num, x + dx, y + dy, 0, 33, g);
				}
				else
				{
					// On the first miss the strip is loaded, and nothing is drawn for it that
					// frame.
					fraChest = AvMain.getFraImage("/misc/", "m_item_drop", 8);
				}
				if (GameCanvas.loadmap.isBlock(x, y) || GameCanvas.loadmap.isWater(x, y))
				{
					if (fraEff_chest != null && fraEff_chest.imgFrame != null)
					{
						// Effect frames come in pairs for each typeEffRare and alternate every 3
						// frames, so typeEffRare 2 shows frames 4 and 5.
						int num2 = typeEffRare * 2;
						fraEff_chest.drawFrameEffectSkill(f / 3 % 2 + num2, x + dx - 1, y + dy, 0, 33, g);
					}
				}
			}
			else
			{
				MainImage mainImage3 = null;
				mainImage3 = getImg();
				if (mainImage3.img != null)
				{
					if (h != mImage.getImageHeight(mainImage3.img.image))
					{
						w = mImage.getImageWidth(mainImage3.img.image);
						h = mImage.getImageHeight(mainImage3.img.image);
					}
					g.drawImage(mainImage3.img, x + dx, y + dy + 2, mGraphics.BOTTOM | mGraphics.HCENTER);
				}
				else
				{
					AvMain.paintLoadImg(g, -1, x + dx, y + dy + 2, 33);
				}
			}
		}
	}

	public override void setTouchPoint()
	{
		base.setTouchPoint();
	}

	public override void setFireObject(int value)
	{
	}

	/// <summary>
	/// Each coin is drawn only after its frame count passes ftam. An exception ends the loop, so
	/// the remaining coins are skipped for that frame.
	/// </summary>
	private void paintMoney(mGraphics g)
	{
		try
		{
			for (int i = 0; i < vecMoney.size(); i++)
			{
				Point point = (Point)vecMoney.elementAt(i);
				if (point.f > (int)point.ftam)
				{
					fraEff_chest.drawFrameEffectSkill(point.f / 3 % fraEff_chest.nFrame, point.x, point.y, 0, 33, g);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Coin 0 copies the main object's drawn position and frame. Each other coin waits out ftam.
	/// During pickup it rises until vy reaches 0 and then homes on obj_focus as setVx_Vy_Item does.
	/// Otherwise it falls until the point above it is block or water.
	/// </summary>
	private void updMoney()
	{
		try
		{
			for (int i = 0; i < vecMoney.size(); i++)
			{
				Point point = (Point)vecMoney.elementAt(i);
				if (i == 0)
				{
					point.f = f;
					point.x = x + dx;
					point.y = y + dy;
					y0 = point.y;
				}
				else
				{
					point.f++;
					if (point.f <= (int)point.ftam)
					{
						continue;
					}
					if (isPick)
					{
						if (obj_focus != null)
						{
							if (point.isChange)
							{
								point.vy++;
								if (point.vy == 0)
								{
									point.isChange = false;
								}
							}
							else
							{
								point.toX = obj_focus.x;
								point.toY = obj_focus.y - obj_focus.h + 10;
								int num = point.toX - point.x;
								int num2 = point.toY - point.y;
								if (num2 == 0)
								{
									num2 = 1;
								}
								if (num == 0)
								{
									num = 1;
								}
								int num3 = MainObject.getDistance(num, num2) / vMax;
								if (num3 == 0)
								{
									num3 = 1;
								}
								point.vx = num / num3;
								point.vy = num2 / num3;
								if (CRes.abs(point.vx) > CRes.abs(num))
								{
									point.vx = num;
								}
								if (CRes.abs(point.vy) > CRes.abs(num2))
								{
									point.vy = num2;
								}
								if (point.vx == num && point.vy == num2)
								{
									point.isRemove = true;
								}
							}
						}
					}
					else
					{
						point.vy++;
						if (GameCanvas.loadmap.isBlock(point.x, point.y - 1) || GameCanvas.loadmap.isWater(point.x, point.y - 1))
						{
							point.vx = 0;
							point.vy = 0;
						}
					}
					point.update_not_f();
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Gives the main object and every coin the same vertical speed so they launch together.
	/// </summary>
	public void setvy(int vy)
	{
		this.vy = vy;
		for (int i = 0; i < vecMoney.size(); i++)
		{
			Point point = (Point)vecMoney.elementAt(i);
			point.vy = vy;
		}
	}
}
