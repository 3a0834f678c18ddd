/// <summary>
/// Decorative map items whose image id is listed in arrID_animate animate only while the shared
/// wind flag is on. The static update_Wind flips that flag on a timer, update picks a frame from
/// the game tick and, for type-1 entries, spawns bubble effects. paint draws one frame slice from a
/// lazily loaded strip, or the plain item image for ids that are not listed.
/// </summary>
public class ItemMap : MainItemMap
{
	public const sbyte ANIMATE_WIND = 0;

	public const sbyte ANIMATE_SEA_BUBBLE = 1;

	/// <summary>
	/// Each row is {image id, animation type}, and the type matches ANIMATE_WIND or
	/// ANIMATE_SEA_BUBBLE.
	/// </summary>
	public static int[][] arrID_animate = new int[14][]
	{
		new int[2],
		new int[2] { 1, 0 },
		new int[2] { 2, 0 },
		new int[2] { 12, 1 },
		new int[2] { 13, 1 },
		new int[2] { 14, 1 },
		new int[2] { 15, 1 },
		new int[2] { 16, 1 },
		new int[2] { 17, 1 },
		new int[2] { 31, 0 },
		new int[2] { 32, 0 },
		new int[2] { 40, 0 },
		new int[2] { 41, 0 },
		new int[2] { 42, 0 }
	};

	public static mImage[] arrayImg;

	/// <summary>
	/// Frames are stacked vertically in one image, and paint divides its height by this count.
	/// </summary>
	public static int nFrame = 2;

	public int fAct;

	public int fEnd;

	public int fstart;

	private bool addAct;

	public static long timeWind;

	public static bool isChange;

	public ItemMap(short IDItem, short IDImage, int dx, int dy, int[][] Block, sbyte layer)
		: base(IDItem, IDImage, dx, dy, Block, layer)
	{
		TypeItem = 0;
		fstart = CRes.random(4, 10);
		fEnd = CRes.random(10, 60);
		addAct = false;
	}

	public void setInfoItem(int x, int y)
	{
		this.x = x;
		this.y = y;
		ySort = y;
	}

	public static void set_animate_item()
	{
		arrayImg = new mImage[arrID_animate.Length];
	}

	/// <summary>
	/// Wind stays on for 1–2 s and off for 3–5 s, based on GameCanvas.timeNow.
	/// </summary>
	public static void update_Wind()
	{
		if (isChange)
		{
			if (GameCanvas.timeNow - timeWind > 0)
			{
				timeWind = GameCanvas.timeNow + CRes.random(3000, 5000);
				isChange = false;
			}
		}
		else if (GameCanvas.timeNow - timeWind > 0)
		{
			timeWind = GameCanvas.timeNow + CRes.random(1000, 2000);
			isChange = true;
		}
	}

	public override void update()
	{
		if (!checkAnimate(IDImage))
		{
			return;
		}
		frame = 0;
		if (isChange)
		{
			int num = arrID_animate[getAnimate(IDImage)][1];
			switch (num)
			{
			case 0:
			case 1:
				// The frame changes every 7 ticks, so gameTick 15 gives 15/7 = 2, and 2 % 2 gives
				// frame 0.
				frame = GameCanvas.gameTick / 7 % nFrame;
				if (num == 1 && !addAct)
				{
					fAct++;
					// Bubbles spawn on every tenth fAct after fstart until fstart+fEnd is reached;
					// after that addAct blocks them until the wind turns off.
					if (fAct < fEnd + fstart)
					{
						if (fAct > fstart && fAct % 10 == 0)
						{
							int num2 = x + CRes.random(30);
							int pY = y - CRes.random(5, 10);
							GameScreen.addEffectEnd(157, num2, pY, 1, 0);
						}
					}
					else
					{
						addAct = true;
					}
				}
				break;
			}
		}
		else
		{
			// Resetting here lets the next gust start the bubble cycle again.
			addAct = false;
			fAct = 0;
		}
	}

	private bool checkAnimate(int t)
	{
		for (int i = 0; i < arrID_animate.Length; i++)
		{
			if (t == arrID_animate[i][0])
			{
				return true;
			}
		}
		return false;
	}

	private int getAnimate(int t)
	{
		for (int i = 0; i < arrID_animate.Length; i++)
		{
			if (t == arrID_animate[i][0])
			{
				return i;
			}
		}
		return -1;
	}

	public override void paint(mGraphics g)
	{
		MainImage image = getImage();
		if (image.img == null)
		{
			return;
		}
		int animate = getAnimate(IDImage);
		if (animate >= 0)
		{
			if (arrayImg[animate] != null && arrayImg[animate].image != null)
			{
				int num = 0;
				// The source y is the frame index times one frame height, so a 64-pixel strip puts
				// frame 1 at y 32.
				int num2 = frame * (mImage.getImageHeight(arrayImg[animate].image) / nFrame);
				int iw = mImage.getImageWidth(arrayImg[animate].image);
				int ih = mImage.getImageHeight(arrayImg[animate].image) / nFrame;
				g.drawRegion(arrayImg[animate], num, num2, iw, ih, 0, x + dx, y + dy, 0);
			}
			else
			{
				// Nothing is drawn on this pass; the loaded strip is used from the next paint on.
				arrayImg[animate] = AvMain.getImage("/item_map/", "animate_" + arrID_animate[animate][0]);
			}
		}
		else
		{
			g.drawImage(image.img, x + dx, y + dy, 0);
		}
	}

	public MainImage getImage()
	{
		return ObjectData.getImageAll(0, IDImage, ObjectData.hashImageItemMap);
	}
}
