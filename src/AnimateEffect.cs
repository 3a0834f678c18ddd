/*
 * Runs one ambient particle effect chosen by a type code: falling leaves, snow, flowers, rain with
 * background flashes, lightning bolts, or wandering animals and sea waves. The constructor works
 * out how many points the screen size and level allow and fills vecEff, placing each point with
 * setCreate. Every tick, update first calls setPos, which recycles points that have left the
 * camera area through resetPos, and then moves and animates each point. paint_lvPaint draws the
 * points for one paint layer. Leaves and snow that land, and rain drops that hit something, leave
 * short-lived copies in vecEffSub, which update ages and then removes.
 */
using System;

public class AnimateEffect : MainEffect
{
	/// <summary>
	/// Effect type code. Every switch in the class branches on it, using the numeric values of the
	/// constants below.
	/// </summary>
	private sbyte type;

	private sbyte level;

	/// <summary>
	/// Rain length bound: 5, or 6 at level 3 and above. setCreate uses it both as the upper bound
	/// of a drop's drawn length and as the drop's fall speed.
	/// </summary>
	private sbyte hRain;

	/// <summary>
	/// One speed shared by the whole effect, rerolled by randomSpeed. Types that follow a common
	/// wind copy it into each point's vx when update sees a reroll.
	/// </summary>
	private int swingXSpeed;

	private int YSpped;

	/// <summary>
	/// Tick counter and its random limit (drawn between 50 and 150). Once time passes timeSpeed,
	/// update rerolls the shared speeds.
	/// </summary>
	private int timeSpeed;

	private int time;

	/// <summary>
	/// Frame sequences for leaves that use this table. Row index is the point's dis, column is (f +
	/// frame) % maxframe, and maxframe is set to the row's Length. The result is clamped to the
	/// image's last frame before drawing.
	/// </summary>
	public static sbyte[][] frameLeaf = new sbyte[][]
	{
		new sbyte[]
		{
			0,
			0,
			0,
			0,
			0,
			1,
			1,
			1,
			1,
			1,
			2,
			2,
			2,
			2,
			2,
			1,
			1,
			1,
			1,
			1
		},
		new sbyte[]
		{
			0,
			0,
			1,
			1,
			2,
			2,
			3,
			3,
			4,
			4,
			5,
			5,
			6,
			6,
			7,
			7
		}
	};

	private int numNextFrame;

	/// <summary>
	/// Type codes. The switch statements compare against the raw numbers, so each constant must
	/// keep its current value.
	/// </summary>
	public const sbyte GREEN_LEAF = 0;

	public const sbyte SNOW = 1;

	public const sbyte FLOWER = 2;

	public const sbyte RAIN = 3;

	public const sbyte GREEN_LEAF_JUNG = 4;

	public const sbyte BLUE_LEAF = 5;

	public const sbyte VIOLET_LEAF = 6;

	public const sbyte THUNDER = 7;

	public const sbyte BAT = 8;

	public const sbyte SQUIRREL = 9;

	public const sbyte GHOST = 10;

	public const sbyte BUTTERFLY = 11;

	public const sbyte BIRD_BIG = 12;

	public const sbyte BULL = 13;

	public const sbyte DEER = 14;

	public const sbyte BIRD_SMALL_YELLOW = 15;

	public const sbyte PTERANODON_GREEN = 16;

	public const sbyte PTERANODON_BLUE = 17;

	public const sbyte DOLPHIN = 18;

	public const sbyte TURTLE_GREEN = 19;

	public const sbyte TURTLE_BLUE = 20;

	public const sbyte BIRD_SMALL = 21;

	public const sbyte SEA_WAVE = 22;

	public const sbyte SEA_WAVE_DARK = 23;

	/// <summary>
	/// Margin in pixels beyond the screen edges, used both for spawning and for deciding when a
	/// point is off screen. It is 30 by default and 100 for bird types.
	/// </summary>
	private int Plus;

	/// <summary>
	/// Main particles. Points are created once in the constructor and reused through resetPos, so
	/// the count never changes after construction.
	/// </summary>
	private mVector vecEff = new mVector();

	/// <summary>
	/// Secondary points: landed leaves and snow, and rain splashes. Each lives a fixed number of
	/// ticks, is then marked isRemove (which hides it), and is removed on the following tick.
	/// </summary>
	private mVector vecEffSub = new mVector();

	/// <summary>
	/// Thunder timing for rain. time_thunder is when the next flash burst may start, tickthunder
	/// counts ticks within a burst, and nThunder is the burst's flash count, with -1 meaning not
	/// chosen yet.
	/// </summary>
	private long time_thunder;

	private short tickthunder;

	private short nThunder = -1;

	public AnimateEffect(sbyte type, sbyte level, int yFix)
	{
		// With low graphics or on J2ME, the fields keep their defaults and vecEff stays empty, so
		// update and paint loop over nothing.
		if (GameMidlet.lowGraphic)
		{
			return;
		}
		if (GameCanvas.isJ2ME())
		{
			return;
		}
		this.type = type;
		this.yO = yFix;
		this.vecEff.removeAllElements();
		// Screen area per particle. A larger divisor means fewer particles: snow uses 12000, and
		// the other density-based types use 10000.
		int num = 10000;
		this.hRain = 5;
		if (level >= 3)
		{
			this.hRain = 6;
		}
		switch (this.type)
		{
		case 1:
			num = 12000;
			break;
		case 3:
			num = 10000;
			break;
		}
		// Example: an 800x480 screen gives 384000/10000 = 38 points, and level 0 divides that by 4
		// to give 9. For snow at level 1, 384000/12000 = 32, divided by 3 gives 10.
		int num2 = MotherCanvas.w * MotherCanvas.h / num;
		if (level == 0)
		{
			num2 /= 4;
		}
		else if (level == 1)
		{
			num2 /= 3;
		}
		else if (level == 2)
		{
			num2 /= 2;
		}
		// Animals, waves and lightning ignore screen area and take a fixed count per level. Levels
		// above 3 use the level-3 count.
		switch (this.type)
		{
		case 8:
		case 9:
		case 10:
		case 11:
		case 12:
		case 15:
		case 21:
		case 22:
		case 23:
			if (level == 0)
			{
				num2 = 1;
			}
			if (level == 1)
			{
				num2 = 5;
			}
			if (level == 2)
			{
				num2 = 15;
			}
			if (level >= 3)
			{
				num2 = 20;
			}
			break;
		case 19:
		case 20:
			if (level == 0)
			{
				num2 = 3;
			}
			if (level == 1)
			{
				num2 = 5;
			}
			if (level == 2)
			{
				num2 = 7;
			}
			if (level >= 3)
			{
				num2 = 10;
			}
			break;
		case 7:
		case 13:
		case 14:
		case 16:
		case 17:
		case 18:
			if (level == 0)
			{
				num2 = 1;
			}
			if (level == 1)
			{
				num2 = 2;
			}
			if (level == 2)
			{
				num2 = 3;
			}
			if (level >= 3)
			{
				num2 = 4;
			}
			break;
		}
		// Keeps at least one point, for example when a very small screen makes the area division
		// round down to 0.
		if (num2 <= 0)
		{
			num2 = 1;
		}
		// Must run before the spawn loops, because several types copy swingXSpeed and YSpped into
		// each new point.
		this.randomSpeed();
		this.Plus = 30;
		switch (this.type)
		{
		case 22:
		case 23:
		{
			// When yFix is positive, waves spawn between yFix and the map's maximum height instead
			// of anywhere in the camera view.
			for (int i = 0; i < num2; i++)
			{
				Point point = new Point();
				point.fraImgEff = new FrameImage(mImage.createImage("/animate/song.png"), 24, 24);
				if (this.type == 23)
				{
					point.fraImgEff = new FrameImage(mImage.createImage("/animate/song_dark.png"), 24, 24);
				}
				point.x = MainScreen.cameraMain.xCam + CRes.random(MotherCanvas.w);
				point.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.h);
				if (this.yO > 0)
				{
					point.y = CRes.random(this.yO, GameCanvas.loadmap.maxHMap);
				}
				this.setCreate(point);
				this.vecEff.addElement(point);
			}
			break;
		}
		// Lightning points get no image. fRe of -1 keeps update from counting frames until the
		// bolt is created, and the bolt waits 2 to 5 seconds before its first strike.
		case 7:
		{
			for (int j = 0; j < num2; j++)
			{
				Point point2 = new Point();
				point2.x = MainScreen.cameraMain.xCam + CRes.random(MotherCanvas.w);
				point2.y = MainScreen.cameraMain.yCam;
				if (this.yO > 0)
				{
					point2.y = this.yO;
				}
				point2.time = GameCanvas.timeNow + (long)CRes.random(2000, 5000);
				point2.isChange = true;
				point2.fRe = -1;
				this.vecEff.addElement(point2);
			}
			break;
		}
		case 19:
		case 20:
		{
			// Each turtle starts just off one side of the screen and heads inward. dir 0 means
			// entering from the right with vx -1, and dir 2 means entering from the left with vx
			// 1.
			for (int k = 0; k < num2; k++)
			{
				Point point3 = new Point();
				if (this.type == 19)
				{
					point3.fraImgEff = new FrameImage(mImage.createImage("/animate/turtle_1.png"), 21, 10);
				}
				else
				{
					point3.fraImgEff = new FrameImage(mImage.createImage("/animate/turtle_0.png"), 21, 10);
				}
				point3.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.h);
				if (this.yO > 0)
				{
					point3.y = CRes.random(this.yO);
				}
				if (CRes.random(4) % 2 == 0)
				{
					point3.dir = 0;
					point3.x = MainScreen.cameraMain.xCam + MotherCanvas.w + CRes.random(this.Plus);
					point3.vx = -1;
				}
				else
				{
					point3.dir = 2;
					point3.x = MainScreen.cameraMain.xCam - CRes.random(this.Plus);
					point3.vx = 1;
				}
				this.setCreate(point3);
				this.vecEff.addElement(point3);
			}
			break;
		}
		case 18:
		{
			for (int l = 0; l < num2; l++)
			{
				Point point4 = new Point();
				point4.fraImgEff = new FrameImage(mImage.createImage("/animate/dolphin.png"), 60, 50);
				point4.x = MainScreen.cameraMain.xCam + CRes.random(MotherCanvas.w);
				point4.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.h);
				if (this.yO > 0)
				{
					point4.y = CRes.random(this.yO, GameCanvas.loadmap.maxHMap);
				}
				this.setCreate(point4);
				this.vecEff.addElement(point4);
			}
			break;
		}
		case 13:
		case 14:
		{
			for (int m = 0; m < num2; m++)
			{
				Point point5 = new Point();
				// For bull and deer, ftam is the number of walk frames that update cycles through:
				// 2 for the bull and 1 for the deer.
				point5.ftam = 1;
				if (this.type == 13)
				{
					point5.fraImgEff = new FrameImage(mImage.createImage("/animate/bull.png"), 28, 19);
					point5.ftam = 2;
					point5.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.h);
					if (this.yO > 0)
					{
						point5.y = CRes.random(this.yO, MainScreen.cameraMain.yCam + MotherCanvas.h);
					}
				}
				else
				{
					point5.fraImgEff = new FrameImage(mImage.createImage("/animate/deer.png"), 51, 42);
					point5.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.h);
					if (this.yO > 0)
					{
						point5.y = this.yO + CRes.random(5);
					}
				}
				point5.x = MainScreen.cameraMain.xCam + CRes.random(MotherCanvas.w);
				this.setCreate(point5);
				this.vecEff.addElement(point5);
			}
			break;
		}
		case 10:
		{
			for (int n = 0; n < num2; n++)
			{
				Point point6 = new Point();
				point6.fraImgEff = new FrameImage(mImage.createImage("/animate/ghost.png"), 27, 30);
				point6.x = MainScreen.cameraMain.xCam + CRes.random(MotherCanvas.w);
				point6.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.h);
				if (this.yO > 0)
				{
					point6.y = CRes.random(this.yO);
				}
				this.setCreate(point6);
				this.vecEff.addElement(point6);
			}
			break;
		}
		case 9:
		{
			for (int num3 = 0; num3 < num2; num3++)
			{
				Point point7 = new Point();
				point7.fraImgEff = new FrameImage(mImage.createImage("/animate/squirrel.png"), 13, 13);
				point7.x = MainScreen.cameraMain.xCam + CRes.random(MotherCanvas.w);
				point7.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.h);
				if (this.yO > 0)
				{
					point7.y = CRes.random(this.yO);
				}
				// For squirrels and bats, dis is the tick period between behaviour changes, and is
				// later used as a modulus of f.
				point7.dis = CRes.random(10, 15);
				this.setCreate(point7);
				this.vecEff.addElement(point7);
			}
			break;
		}
		case 8:
		{
			for (int num4 = 0; num4 < num2; num4++)
			{
				Point point8 = new Point();
				int num5 = CRes.random(10);
				if (num5 % 2 == 0)
				{
					point8.fraImgEff = new FrameImage(mImage.createImage("/animate/bat_0.png"), 12, 11);
				}
				else
				{
					point8.fraImgEff = new FrameImage(mImage.createImage("/animate/bat_1.png"), 10, 9);
				}
				point8.x = MainScreen.cameraMain.xCam + CRes.random(MotherCanvas.w);
				point8.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.h);
				if (this.yO > 0)
				{
					point8.y = CRes.random(this.yO);
				}
				point8.dis = CRes.random(10, 15);
				this.setCreate(point8);
				this.vecEff.addElement(point8);
			}
			break;
		}
		case 15:
		case 21:
		{
			// Birds use a 100-pixel margin, so they spawn and are recycled further off screen.
			this.Plus = 100;
			for (int num6 = 0; num6 < num2; num6++)
			{
				Point point9 = new Point();
				point9.fraImgEff = new FrameImage(mImage.createImage("/animate/bird_small.png"), 7, 6);
				if (this.type == 15)
				{
					point9.fraImgEff = new FrameImage(mImage.createImage("/animate/bird_small_0.png"), 7, 6);
				}
				point9.x = MainScreen.cameraMain.xCam + CRes.random(MotherCanvas.w);
				point9.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.hh);
				if (this.yO > 0)
				{
					point9.y = CRes.random(this.yO);
				}
				// Small birds always drift left at 1. Only their vertical drift is chosen: 0 or
				// -1.
				point9.vx = -1;
				point9.vy = ((CRes.random(4) % 2 == 0) ? 0 : -1);
				this.setCreate(point9);
				this.vecEff.addElement(point9);
			}
			break;
		}
		case 12:
		case 16:
		case 17:
		{
			this.Plus = 100;
			for (int num7 = 0; num7 < num2; num7++)
			{
				Point point10 = new Point();
				point10.fraImgEff = new FrameImage(mImage.createImage("/animate/bird_big.png"), 14, 18);
				if (this.type == 17)
				{
					point10.fraImgEff = new FrameImage(mImage.createImage("/animate/pteranodon_1.png"), 60, 50);
				}
				else if (this.type == 16)
				{
					point10.fraImgEff = new FrameImage(mImage.createImage("/animate/pteranodon_0.png"), 60, 50);
				}
				point10.x = MainScreen.cameraMain.xCam + CRes.random(MotherCanvas.w);
				point10.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.hh);
				if (this.yO > 0)
				{
					point10.y = CRes.random(this.yO);
				}
				point10.vx = -CRes.random(1, 4);
				point10.vy = -CRes.random(1, 2);
				this.setCreate(point10);
				this.vecEff.addElement(point10);
			}
			break;
		}
		case 11:
		{
			for (int num8 = 0; num8 < num2; num8++)
			{
				Point point11 = new Point();
				int num9 = CRes.random(10);
				if (num9 % 2 == 0)
				{
					point11.fraImgEff = new FrameImage(mImage.createImage("/animate/butterfly_0.png"), 10, 9);
				}
				else
				{
					point11.fraImgEff = new FrameImage(mImage.createImage("/animate/butterfly_1.png"), 10, 9);
				}
				point11.x = MainScreen.cameraMain.xCam + CRes.random(MotherCanvas.w);
				point11.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.h);
				if (this.yO > 0)
				{
					point11.y = CRes.random(this.yO);
				}
				this.setCreate(point11);
				this.vecEff.addElement(point11);
			}
			break;
		}
		case 4:
		{
			for (int num10 = 0; num10 < num2; num10++)
			{
				Point point12 = new Point();
				// Leaves start shifted right by Plus and up by Plus, so the drift left and down
				// fills the screen.
				point12.x = MainScreen.cameraMain.xCam + this.Plus + CRes.random(MotherCanvas.w);
				point12.y = MainScreen.cameraMain.yCam - this.Plus + CRes.random(MotherCanvas.h);
				int num11 = CRes.random(4);
				point12.ftam = 0;
				if (num11 < 2)
				{
					point12.fraImgEff = new FrameImage(mImage.createImage("/animate/leaf_jung.png"), 11, 11);
				}
				else
				{
					point12.fraImgEff = new FrameImage(mImage.createImage("/animate/dark_leaf.png"), 11, 11);
					// ftam 1 marks the darker leaf variant. That variant takes its frames from
					// frameLeaf instead of cycling through the image.
					point12.ftam = 1;
				}
				point12.vx = this.swingXSpeed;
				point12.vy = this.YSpped;
				this.setCreate(point12);
				this.vecEff.addElement(point12);
			}
			break;
		}
		case 6:
		{
			for (int num12 = 0; num12 < num2; num12++)
			{
				Point point13 = new Point();
				point13.x = MainScreen.cameraMain.xCam + this.Plus + CRes.random(MotherCanvas.w);
				point13.y = MainScreen.cameraMain.yCam - this.Plus + CRes.random(MotherCanvas.h);
				int num13 = CRes.random(4);
				point13.ftam = 0;
				if (num13 < 2)
				{
					point13.fraImgEff = new FrameImage(mImage.createImage("/animate/leaf_violet_0.png"), 11, 11);
				}
				else
				{
					point13.fraImgEff = new FrameImage(mImage.createImage("/animate/leaf_violet_1.png"), 11, 11);
					point13.ftam = 1;
				}
				point13.vx = this.swingXSpeed;
				point13.vy = this.YSpped;
				this.setCreate(point13);
				this.vecEff.addElement(point13);
			}
			break;
		}
		case 5:
		{
			for (int num14 = 0; num14 < num2; num14++)
			{
				Point point14 = new Point();
				point14.x = MainScreen.cameraMain.xCam + this.Plus + CRes.random(MotherCanvas.w);
				point14.y = MainScreen.cameraMain.yCam - this.Plus + CRes.random(MotherCanvas.h);
				point14.fraImgEff = new FrameImage(mImage.createImage("/animate/leaf_blue.png"), 4, 4);
				point14.vx = this.swingXSpeed;
				point14.vy = this.YSpped;
				this.setCreate(point14);
				this.vecEff.addElement(point14);
			}
			break;
		}
		case 0:
		{
			for (int num15 = 0; num15 < num2; num15++)
			{
				Point point15 = new Point();
				point15.fraImgEff = new FrameImage(mImage.createImage("/animate/leaf.png"), 11, 11);
				point15.x = MainScreen.cameraMain.xCam + this.Plus + CRes.random(MotherCanvas.w);
				point15.y = MainScreen.cameraMain.yCam - this.Plus + CRes.random(MotherCanvas.h);
				point15.vx = this.swingXSpeed;
				point15.vy = this.YSpped;
				this.setCreate(point15);
				this.vecEff.addElement(point15);
			}
			break;
		}
		case 1:
		{
			for (int num16 = 0; num16 < num2; num16++)
			{
				Point point16 = new Point();
				point16.fraImgEff = new FrameImage(mImage.createImage("/animate/tuyet.png"), 5, 5);
				point16.x = MainScreen.cameraMain.xCam + this.Plus + CRes.random(MotherCanvas.w);
				point16.y = MainScreen.cameraMain.yCam - this.Plus + CRes.random(MotherCanvas.h);
				// Snow gets no vy here. setCreate assigns it 1, or 2 when its draw is 0.
				point16.vx = this.swingXSpeed;
				this.setCreate(point16);
				this.vecEff.addElement(point16);
			}
			break;
		}
		case 2:
		{
			for (int num17 = 0; num17 < num2; num17++)
			{
				Point point17 = new Point();
				point17.fraImgEff = new FrameImage(mImage.createImage("/animate/flower_0.png"), 11, 11);
				int num18 = CRes.random(4);
				if (num18 < 2)
				{
					point17.fraImgEff = new FrameImage(mImage.createImage("/animate/flower_1.png"), 11, 11);
				}
				point17.x = MainScreen.cameraMain.xCam + this.Plus + CRes.random(MotherCanvas.w);
				point17.y = MainScreen.cameraMain.yCam - this.Plus + CRes.random(MotherCanvas.h);
				point17.vx = this.swingXSpeed;
				point17.vy = this.YSpped;
				this.setCreate(point17);
				this.vecEff.addElement(point17);
			}
			break;
		}
		case 3:
		{
			for (int num19 = 0; num19 < num2; num19++)
			{
				Point point18 = new Point();
				point18.fraImgEff = new FrameImage(mImage.createImage("/animate/rain.png"), 12, 7);
				point18.x = MainScreen.cameraMain.xCam + this.Plus + CRes.random(MotherCanvas.w);
				point18.y = MainScreen.cameraMain.yCam - this.Plus + CRes.random(MotherCanvas.h);
				point18.vx = this.swingXSpeed;
				this.setCreate(point18);
				this.vecEff.addElement(point18);
			}
			break;
		}
		}
	}

	/// <summary>
	/// Draws the points for paint layer Lvlpaint, where each point's levelPaint is 0 or 1. With -1
	/// every point is drawn. Otherwise drawing starts at the first point whose layer matches, and
	/// the flag stays set for the rest of the loop. Exceptions are logged, so a failed draw does
	/// not stop the frame.
	/// </summary>
	public override void paint_lvPaint(mGraphics g, sbyte Lvlpaint)
	{
		try
		{
			bool flag = false;
			if (Lvlpaint == -1)
			{
				flag = true;
			}
			switch (this.type)
			{
			// Lightning ignores layers and draws each point's bolt with two fixed colours.
			case 7:
			{
				int color = 16774656;
				int color2 = 16777215;
				for (int i = 0; i < this.vecEff.size(); i++)
				{
					Point point = (Point)this.vecEff.elementAt(i);
					point.paintLighting(g, color, color2);
				}
				break;
			}
			case 18:
			case 22:
			case 23:
				for (int j = 0; j < this.vecEff.size(); j++)
				{
					Point point2 = (Point)this.vecEff.elementAt(j);
					if (point2.levelPaint == Lvlpaint)
					{
						flag = true;
					}
					// isPaint turns false for waves and dolphins between the end of their
					// animation and their respawn.
					if (flag && point2.isPaint && GameScreen.setIsInScreen(point2.x, point2.y, point2.fraImgEff.frameWidth, point2.fraImgEff.frameHeight))
					{
						point2.fraImgEff.drawFrame(point2.frame, point2.x, point2.y, 0, 3, g);
					}
				}
				break;
			case 13:
			case 14:
				for (int k = 0; k < this.vecEff.size(); k++)
				{
					Point point3 = (Point)this.vecEff.elementAt(k);
					if (point3.levelPaint == Lvlpaint)
					{
						flag = true;
					}
					if (flag && GameScreen.setIsInScreen(point3.x, point3.y, point3.fraImgEff.frameWidth, point3.fraImgEff.frameHeight))
					{
						point3.fraImgEff.drawFrame(point3.frame, point3.x, point3.y, 0, 3, g);
					}
				}
				break;
			case 10:
				for (int l = 0; l < this.vecEff.size(); l++)
				{
					Point point4 = (Point)this.vecEff.elementAt(l);
					if (point4.levelPaint == Lvlpaint)
					{
						flag = true;
					}
					if (flag && point4.isPaint && GameScreen.setIsInScreen(point4.x, point4.y, point4.fraImgEff.frameWidth, point4.fraImgEff.frameHeight))
					{
						// Frame index is f divided by num_per_frame, wrapped by the image's frame
						// count. For example, f 9 with 4 ticks per frame and 3 frames gives frame
						// 2.
						point4.fraImgEff.drawFrame(point4.f / point4.num_per_frame % point4.fraImgEff.nFrame, point4.x, point4.y, 0, 3, g);
					}
				}
				break;
			case 8:
			case 9:
			case 11:
			case 12:
			case 15:
			case 16:
			case 17:
			case 21:
				for (int m = 0; m < this.vecEff.size(); m++)
				{
					Point point5 = (Point)this.vecEff.elementAt(m);
					if (point5.levelPaint == Lvlpaint)
					{
						flag = true;
					}
					if (flag && GameScreen.setIsInScreen(point5.x, point5.y, point5.fraImgEff.frameWidth, point5.fraImgEff.frameHeight))
					{
						point5.fraImgEff.drawFrame(point5.f / point5.num_per_frame % point5.fraImgEff.nFrame, point5.x, point5.y, 0, 3, g);
					}
				}
				break;
			case 19:
			case 20:
				for (int n = 0; n < this.vecEff.size(); n++)
				{
					Point point6 = (Point)this.vecEff.elementAt(n);
					if (point6.levelPaint == Lvlpaint)
					{
						flag = true;
					}
					if (flag && GameScreen.setIsInScreen(point6.x, point6.y, point6.fraImgEff.frameWidth, point6.fraImgEff.frameHeight))
					{
						// Turtles pass their dir where other types pass 0, so the image is drawn
						// according to their direction of travel.
						point6.fraImgEff.drawFrame(point6.frame, point6.x, point6.y, point6.dir, 3, g);
					}
				}
				break;
			case 0:
				for (int num = 0; num < this.vecEff.size(); num++)
				{
					Point point7 = (Point)this.vecEff.elementAt(num);
					if (point7.levelPaint == Lvlpaint)
					{
						flag = true;
					}
					if (flag)
					{
						point7.fraImgEff.drawFrame(this.frame, point7.x, point7.y, 0, 3, g);
					}
				}
				break;
			case 2:
				for (int num2 = 0; num2 < this.vecEff.size(); num2++)
				{
					Point point8 = (Point)this.vecEff.elementAt(num2);
					if (point8.levelPaint == Lvlpaint)
					{
						flag = true;
					}
					if (flag && point8.fraImgEff != null)
					{
						point8.fraImgEff.drawFrame(point8.f / point8.num_per_frame % point8.fraImgEff.nFrame, point8.x, point8.y, 0, 3, g);
					}
				}
				break;
			case 3:
				g.setColor(15921908);
				for (int num3 = 0; num3 < this.vecEff.size(); num3++)
				{
					Point point9 = (Point)this.vecEff.elementAt(num3);
					if (point9.levelPaint == Lvlpaint)
					{
						flag = true;
					}
					if (flag)
					{
						// Each drop is a one-pixel slanted line of length h, drawn from (x, y) to
						// (x-1, y+h).
						g.drawLine(point9.x, point9.y, point9.x - 1, point9.y + point9.h);
					}
				}
				for (int num4 = 0; num4 < this.vecEffSub.size(); num4++)
				{
					Point point10 = (Point)this.vecEffSub.elementAt(num4);
					if (!point10.isRemove)
					{
						// dis offsets the splash into a second pair of frames. Example: dis 2 and
						// num_per_frame 3 give frames 2,2,2,3,3,3 over the splash's six visible
						// ticks.
						point10.fraImgEff.drawFrame(point10.dis + point10.f / point10.num_per_frame % point10.fraImgEff.nFrame, point10.x, point10.y, 0, 3, g);
					}
				}
				break;
			case 1:
				for (int num5 = 0; num5 < this.vecEff.size(); num5++)
				{
					Point point11 = (Point)this.vecEff.elementAt(num5);
					if (point11.levelPaint == Lvlpaint)
					{
						flag = true;
					}
					if (flag)
					{
						point11.fraImgEff.drawFrame(point11.frame, point11.x, point11.y, 0, 3, g);
					}
				}
				for (int num6 = 0; num6 < this.vecEffSub.size(); num6++)
				{
					Point point12 = (Point)this.vecEffSub.elementAt(num6);
					if (!point12.isRemove)
					{
						// Landed snow on water is drawn one pixel lower on ticks where
						// updateLandObj set vMax to 1, which makes it bob.
						point12.fraImgEff.drawFrame(point12.frame, point12.x, point12.y + point12.vMax, 0, 3, g);
					}
				}
				break;
			case 5:
				for (int num7 = 0; num7 < this.vecEff.size(); num7++)
				{
					Point point13 = (Point)this.vecEff.elementAt(num7);
					if (point13.levelPaint == Lvlpaint)
					{
						flag = true;
					}
					if (flag)
					{
						point13.fraImgEff.drawFrame(point13.f / point13.num_per_frame % point13.fraImgEff.nFrame, point13.x, point13.y, 0, 3, g);
					}
				}
				break;
			case 4:
			case 6:
				for (int num8 = 0; num8 < this.vecEff.size(); num8++)
				{
					Point point14 = (Point)this.vecEff.elementAt(num8);
					if (point14.levelPaint == Lvlpaint)
					{
						flag = true;
					}
					if (flag)
					{
						// Dark leaves use the frameLeaf table, with the same clamp to the image's
						// last frame that update applies.
						if (point14.ftam == 1)
						{
							int frame = AnimateEffect.frameLeaf[point14.dis][(point14.f + point14.frame) % point14.maxframe];
							if (frame > point14.fraImgEff.nFrame - 1)
							{
								frame = point14.fraImgEff.nFrame - 1;
							}
							point14.fraImgEff.drawFrame(frame, point14.x, point14.y, 0, 3, g);
						}
						else
						{
							point14.fraImgEff.drawFrame(point14.f / point14.num_per_frame % point14.fraImgEff.nFrame, point14.x, point14.y, 0, 3, g);
						}
					}
				}
				break;
			}
		}
		catch (Exception ex)
		{
			// Paint failures are logged with their stack trace and the frame continues.
			mSystem.printlnErr("Err paint animate");
			mSystem.printlnErr(ex.StackTrace);
		}
	}

	/// <summary>
	/// Rerolls the shared drift speed and the number of ticks until the next reroll. Falling types
	/// get a negative swingXSpeed, so they drift left; flowers and violet leaves get a positive one
	/// with an upward YSpped. Types without a case keep their previous speeds.
	/// </summary>
	public void randomSpeed()
	{
		this.time = 0;
		this.timeSpeed = CRes.random(50, 150);
		switch (this.type)
		{
		case 12:
		case 15:
		case 16:
		case 17:
		case 21:
		{
			this.swingXSpeed = -CRes.random(1, 2);
			// Vertical bird drift is 1 for draws below 4, -1 for a draw of exactly 4, and 0
			// otherwise.
			int num = CRes.random(10);
			if (num < 4)
			{
				this.YSpped = 1;
			}
			else if (num == 4)
			{
				this.YSpped = -1;
			}
			else
			{
				this.YSpped = 0;
			}
			break;
		}
		case 0:
			this.YSpped = 1;
			this.swingXSpeed = -CRes.random(2, 5);
			break;
		case 1:
			this.swingXSpeed = -CRes.random(1, 2);
			break;
		case 3:
			this.swingXSpeed = -CRes.random(2, 4);
			break;
		case 5:
			this.YSpped = 1;
			this.swingXSpeed = -CRes.random(1, 3);
			break;
		case 4:
			this.YSpped = 1;
			this.swingXSpeed = -CRes.random(1, 3);
			break;
		case 2:
		case 6:
			this.YSpped = -CRes.random(1, 2);
			this.swingXSpeed = CRes.random(1, 2);
			break;
		}
	}

	/// <summary>
	/// Running phase: a fixed rightward speed of 3, no vertical motion, and the frame toggled
	/// between 2 and 3 every fourth tick.
	/// </summary>
	private void SquirrelRun(Point p)
	{
		if (p.f % 4 == 0)
		{
			p.frame = ((p.frame != 2) ? 2 : 3);
		}
		p.vx = 3;
		if (p.vy != 0)
		{
			p.vy = 0;
		}
	}

	/// <summary>
	/// Jump phase. While the squirrel is at its baseline y2, it launches with a random rightward
	/// speed and upward velocity. The frame is 0 while rising and 1 while falling. Once it is at or
	/// below y2 and still falling, it snaps to y2 and stops, so the next tick launches it again.
	/// </summary>
	private void SquirrelJump(Point p)
	{
		if (p.y == p.y2)
		{
			p.vx = CRes.random(3, 5);
			p.vy = -CRes.random(7, 10);
		}
		p.frame = ((p.vy >= 0) ? 1 : 0);
		if (p.y >= p.y2 && p.vy > 0)
		{
			p.vy = (p.vx = 0);
			p.y = p.y2;
		}
	}

	/// <summary>
	/// Toggles between run and jump every dis ticks, choosing a new period of 100 to 300 ticks each
	/// time. The current position becomes the baseline that SquirrelJump lands on.
	/// </summary>
	private bool isSquirrelRun(Point p)
	{
		if (p.f % p.dis == 0)
		{
			p.isChange = !p.isChange;
			p.dis = CRes.random(100, 300);
			p.x2 = p.x;
			p.y2 = p.y;
		}
		return p.isChange;
	}

	/// <summary>
	/// For leaves and snow on layer 0 only: when the point reaches a block top or water, a copy is
	/// added to vecEffSub at that spot with the same image, frame and velocity. The falling point
	/// is then recycled through resetPos, which edits it in place.
	/// </summary>
	private void createLandObj(Point p, int frame)
	{
		if (p.levelPaint == 0 && (GameCanvas.loadmap.isBlockTop(p.x, p.y) || GameCanvas.loadmap.isWater(p.x, p.y)))
		{
			Point point = new Point();
			point.fraImgEff = p.fraImgEff;
			point.num_per_frame = p.num_per_frame;
			point.x = p.x;
			point.y = p.y;
			point.isChange = false;
			// Copies in water keep moving for 6 units of vertical travel (dis) before settling,
			// and then bob. Copies on ground stay still.
			if (GameCanvas.loadmap.isWater(p.x, p.y))
			{
				point.x = p.x;
				point.y = p.y;
				point.dis = 6;
				point.isChange = true;
			}
			point.frame = frame;
			point.vx = p.vx;
			point.vy = p.vy;
			// A landed copy is visible for 60 to 100 ticks, then hidden for one tick, then
			// removed.
			point.fRe = CRes.random(60, 100);
			this.vecEffSub.addElement(point);
			p = this.resetPos(p);
		}
	}

	/// <summary>
	/// Ages landed leaves and snow. Removing an element shifts the rest down, so i is stepped back
	/// to avoid skipping the next point.
	/// </summary>
	private void updateLandObj()
	{
		for (int i = 0; i < this.vecEffSub.size(); i++)
		{
			Point point = (Point)this.vecEffSub.elementAt(i);
			point.f++;
			if (point.isChange)
			{
				// Sinking: each tick the point moves and dis drops by its vertical speed. Example:
				// snow with vy 1 sinks for 6 ticks, then vMax is 1 only on every fifteenth game
				// tick.
				if (point.dis > 0)
				{
					point.update_not_f();
					point.dis -= (int)point.vy;
				}
				else if (GameCanvas.gameTick % 15 == 0)
				{
					point.vMax = 1;
				}
				else
				{
					point.vMax = 0;
				}
			}
			// Two-step expiry: the first tick past fRe sets isRemove, which hides the point, and
			// the next tick removes it.
			if (point.f >= point.fRe)
			{
				if (point.isRemove)
				{
					this.vecEffSub.removeElement(point);
					i--;
				}
				else
				{
					point.isRemove = true;
				}
			}
		}
	}

	/// <summary>
	/// Per-tick step. It rerolls the shared speed when its timer runs out, recycles off-screen
	/// points through setPos, then moves and animates each point by type. Exceptions are logged and
	/// the tick is abandoned.
	/// </summary>
	public override void update()
	{
		try
		{
			this.time++;
			bool flag = false;
			// flag tells the drifting types to adopt the new shared speed on this tick only.
			if (this.time > this.timeSpeed)
			{
				this.randomSpeed();
				flag = true;
			}
			// Recycling comes before movement, so every point moved this tick starts from a valid
			// position.
			this.setPos();
			switch (this.type)
			{
			case 7:
			{
				for (int i = 0; i < this.vecEff.size(); i++)
				{
					Point point = (Point)this.vecEff.elementAt(i);
					// Once a bolt's delay has passed, its first tick builds a path straight down,
					// 100 to 150 pixels long. fRe 10 then keeps the bolt for 10 ticks before
					// resetPos schedules the next one.
					if (GameCanvas.timeNow - point.time > 0L)
					{
						if (point.isChange)
						{
							point.isChange = false;
							point.toX = point.x;
							point.toY = point.y + CRes.random(100, 150);
							int angle = CRes.angle(point.toX - point.x, point.toY - point.y);
							int num = CRes.abs(MainObject.getDistance(point.x, point.y, point.toX, point.toY));
							// The end point is the start plus distance times the angle's cos and
							// sin. Dividing by 1000 brings the scaled trig values back to pixels.
							point.x1000 = point.x + CRes.cos(angle) * num / 1000;
							point.y1000 = point.y + CRes.sin(angle) * num / 1000;
							point.fRe = 10;
							point.createLighting(point.x, point.y, point.x1000, point.y1000, true, 40);
						}
						// fRe stays -1 until the bolt exists, so f only counts ticks of a visible
						// bolt.
						if (point.fRe > 0)
						{
							point.f++;
							if (point.f > point.fRe)
							{
								this.resetPos(point);
							}
						}
					}
				}
				break;
			}
			case 19:
			case 20:
			{
				for (int j = 0; j < this.vecEff.size(); j++)
				{
					Point point2 = (Point)this.vecEff.elementAt(j);
					point2.update_not_f();
					// A turtle rests until time passes. For its first 4 ticks after that it shows
					// frame 1, then counts f. At f = num_per_frame + 1 it lunges at 3 to 6 pixels
					// per tick in its direction, and rises by 1 pixel on even ticks until the
					// stroke animation ends.
					if (GameCanvas.timeNow - point2.time > 0L)
					{
						point2.ftam++;
						if (point2.ftam > 4)
						{
							point2.f++;
							if (point2.f == point2.num_per_frame + 1)
							{
								int num2 = CRes.random(3, 6);
								if (point2.dir == 0)
								{
									point2.vx = -num2;
								}
								else
								{
									point2.vx = num2;
								}
								point2.isChange = true;
							}
							if (point2.f >= point2.num_per_frame + 1 && point2.f <= point2.maxframe * point2.num_per_frame - 1 && point2.f % 2 == 0)
							{
								point2.y--;
							}
							// The lunge slows by 1 every 10 ticks of f. Example: a lunge at -5
							// from f 9 becomes -4 at f 10, -3 at 20, -2 at 30 and -1 at 40. On the
							// next tick the turtle goes back to resting.
							if (point2.isChange)
							{
								if (CRes.abs(point2.vx) > 1)
								{
									if (point2.f % 10 == 0)
									{
										if (point2.dir == 0)
										{
											point2.vx++;
											if (point2.vx > -1)
											{
												point2.vx = -1;
											}
										}
										else
										{
											point2.vx--;
											if (point2.vx < 1)
											{
												point2.vx = 1;
											}
										}
									}
								}
								else
								{
									// Back to a steady crawl of 1 in its direction, with the next
									// lunge 0.2 to 5 seconds away.
									point2.isChange = false;
									point2.time = GameCanvas.timeNow + (long)CRes.random(200, 5000);
									point2.f = 0;
									if (point2.dir == 0)
									{
										point2.vx = -1;
									}
									else
									{
										point2.vx = 1;
									}
								}
							}
							if (point2.ftam > 6)
							{
								point2.frame = 0;
							}
						}
						else
						{
							point2.frame = 1;
						}
					}
					else
					{
						point2.frame = 0;
						point2.ftam = 0;
					}
				}
				break;
			}
			case 18:
			case 22:
			case 23:
				// Waves and dolphins play their strip once. Each tick of the animation pushes time
				// to timecount after now, so the wait starts at the last frame. After that the
				// point is hidden until time passes, then flagged isRemove for setPos to respawn
				// it.
				for (int k = 0; k < this.vecEff.size(); k++)
				{
					Point point3 = (Point)this.vecEff.elementAt(k);
					point3.update_not_f();
					if (!point3.isRemove)
					{
						point3.frame = point3.f / point3.num_per_frame % point3.maxframe;
						// Example: 4 frames at 4 ticks each give 16 ticks of animation, followed
						// by 1 to 3 seconds hidden.
						if (point3.f > point3.maxframe * point3.num_per_frame - 1)
						{
							point3.isPaint = false;
							if (GameCanvas.timeNow - point3.time > 0L)
							{
								point3.isRemove = true;
							}
						}
						else
						{
							point3.f++;
							point3.time = GameCanvas.timeNow + point3.timecount;
						}
					}
				}
				break;
			case 13:
			case 14:
				for (int l = 0; l < this.vecEff.size(); l++)
				{
					Point point4 = (Point)this.vecEff.elementAt(l);
					point4.update_not_f();
					// Bull and deer switch between walking, which cycles ftam frames and wraps f
					// at ftam*num_per_frame, and standing on the image's last frame. Each phase
					// ends when time passes. A new walk lasts twice a fresh 1 to 3 second
					// timecount.
					if (point4.isChange)
					{
						point4.frame = point4.f / point4.num_per_frame % point4.fraImgEff.nFrame;
						point4.f++;
						if (point4.f > point4.ftam * point4.num_per_frame - 1)
						{
							point4.f = 0;
						}
						if (GameCanvas.timeNow - point4.time > 0L)
						{
							point4.isChange = false;
							point4.time = GameCanvas.timeNow + point4.timecount;
						}
					}
					else
					{
						point4.frame = point4.fraImgEff.nFrame - 1;
						if (GameCanvas.timeNow - point4.time > 0L)
						{
							point4.isChange = true;
							point4.timecount = CRes.random(1000, 3000);
							point4.time = GameCanvas.timeNow + 2L * point4.timecount;
						}
					}
					// isRemove here only records that the animal has been on screen. setPos
					// recycles it only after it has been seen and has then left the view.
					if (GameScreen.setIsInScreen(point4.x, point4.y, point4.fraImgEff.frameWidth, point4.fraImgEff.frameHeight))
					{
						point4.isRemove = true;
					}
				}
				break;
			case 10:
				for (int m = 0; m < this.vecEff.size(); m++)
				{
					Point point5 = (Point)this.vecEff.elementAt(m);
					point5.update();
					point5.isPaint = true;
					// Ghosts blink, drawn every fourth tick, before ftam and after fRe, and are
					// solid in between. Example: ftam 30 and fRe 130 blink for ticks 0 to 29, stay
					// solid until 130, blink until 160, and setPos recycles them at 161.
					if (point5.f < point5.ftam)
					{
						if (point5.f % 4 == 0)
						{
							point5.isPaint = true;
						}
						else
						{
							point5.isPaint = false;
						}
					}
					if (point5.f > point5.fRe)
					{
						if (point5.f % 4 == 0)
						{
							point5.isPaint = true;
						}
						else
						{
							point5.isPaint = false;
						}
					}
					if (point5.f < point5.ftam && point5.f > point5.fRe)
					{
						if (point5.f % 4 == 0)
						{
							point5.vx = CRes.random_Am_0(10);
						}
						else
						{
							point5.vx = 0;
						}
					}
					else if (point5.f % 4 == 0)
					{
						// Horizontal jitter: a random step every fourth tick, and no horizontal
						// motion on the other ticks.
						point5.vx = CRes.random_Am_0(4);
					}
					else
					{
						point5.vx = 0;
					}
				}
				break;
			case 9:
				for (int n = 0; n < this.vecEff.size(); n++)
				{
					Point p = (Point)this.vecEff.elementAt(n);
					p.update();
					if (this.isSquirrelRun(p))
					{
						this.SquirrelRun(p);
					}
					else
					{
						this.SquirrelJump(p);
						// Gravity for the jump, added one unit per tick after SquirrelJump while airborne.
						if (p.vy != 0 || p.y != p.y2)
						{
							p.vy++;
						}
					}
				}
				break;
			case 8:
				for (int num3 = 0; num3 < this.vecEff.size(); num3++)
				{
					Point point6 = (Point)this.vecEff.elementAt(num3);
					point6.update();
					// Every dis ticks a bat takes a random velocity for one tick and a new period
					// of 10 to 15 ticks. On the other ticks each axis flips between 1 and -1,
					// which gives a fluttering wobble.
					if (point6.f % point6.dis == 0)
					{
						point6.vx = CRes.random_Am_0(10);
						point6.vy = CRes.random_Am_0(10);
						point6.dis = CRes.random(10, 15);
					}
					else
					{
						point6.vx = ((point6.vx != 1) ? 1 : (-1));
						point6.vy = ((point6.vy != 1) ? 1 : (-1));
					}
				}
				break;
			case 12:
			case 15:
			case 16:
			case 17:
			case 21:
				for (int num4 = 0; num4 < this.vecEff.size(); num4++)
				{
					Point point7 = (Point)this.vecEff.elementAt(num4);
					point7.update();
					// Birds keep their own speeds and only take the shared speed on ticks when it
					// is rerolled.
					if (flag)
					{
						point7.vx = this.swingXSpeed;
						point7.vy = this.YSpped;
					}
				}
				break;
			case 11:
				for (int num5 = 0; num5 < this.vecEff.size(); num5++)
				{
					Point point8 = (Point)this.vecEff.elementAt(num5);
					point8.update();
					point8.vx = CRes.random(-2, 2);
					point8.vy = CRes.random(-3, 3);
				}
				break;
			case 0:
				for (int num6 = 0; num6 < this.vecEff.size(); num6++)
				{
					Point point9 = (Point)this.vecEff.elementAt(num6);
					if (flag)
					{
						point9.vx = this.swingXSpeed;
						point9.vy = this.YSpped;
					}
					point9.update();
					// A leaf moves to frame row 1 when a draw of 80 comes up 0. It returns to row
					// 0 only at f 7, when a draw of 3 comes up 0. maxframe follows the row so the
					// modulus stays in range.
					if (point9.dis == 0 && CRes.random(80) == 0)
					{
						point9.dis = 1;
						point9.maxframe = AnimateEffect.frameLeaf[point9.dis].Length;
					}
					else if (point9.dis == 1 && point9.f == 7 && CRes.random(3) == 0)
					{
						point9.dis = 0;
						point9.maxframe = AnimateEffect.frameLeaf[point9.dis].Length;
					}
					this.frame = AnimateEffect.frameLeaf[point9.dis][(point9.f + point9.frame) % point9.maxframe];
					if (this.frame > point9.fraImgEff.nFrame - 1)
					{
						this.frame = point9.fraImgEff.nFrame - 1;
					}
					// The landing check runs after movement, so it tests the point's new position.
					this.createLandObj(point9, this.frame);
				}
				this.updateLandObj();
				break;
			case 1:
				for (int num7 = 0; num7 < this.vecEff.size(); num7++)
				{
					Point point10 = (Point)this.vecEff.elementAt(num7);
					if (flag)
					{
						point10.vx = this.swingXSpeed;
						// On a speed reroll, snow at speed 1 may speed up to 2, and faster snow
						// may drop back to 1.
						if (point10.vy == 1 && CRes.random(30) == 0)
						{
							point10.vy = 2;
						}
						else if (CRes.random(10) == 0 && point10.vy != 1)
						{
							point10.vy = 1;
						}
					}
					point10.update();
					this.createLandObj(point10, point10.frame);
				}
				this.updateLandObj();
				break;
			case 2:
				for (int num8 = 0; num8 < this.vecEff.size(); num8++)
				{
					Point point11 = (Point)this.vecEff.elementAt(num8);
					if (flag)
					{
						point11.vx = this.swingXSpeed;
						point11.vy = this.YSpped;
					}
					point11.update();
				}
				break;
			case 3:
			{
				// Advances the flash schedule once per tick, independent of the drops.
				this.addThunder(5);
				for (int num9 = 0; num9 < this.vecEff.size(); num9++)
				{
					Point point12 = (Point)this.vecEff.elementAt(num9);
					if (flag)
					{
						point12.vx = this.swingXSpeed;
					}
					point12.update();
					// Unlike leaves and snow, rain on layer 0 splashes on any block, not just
					// block tops. The splash sits 5 pixels above the hit point, or 2 below it on
					// water.
					if (point12.levelPaint == 0 && (GameCanvas.loadmap.isBlock(point12.x, point12.y) || GameCanvas.loadmap.isWater(point12.x, point12.y)))
					{
						Point point13 = new Point();
						point13.fraImgEff = point12.fraImgEff;
						point13.num_per_frame = point12.num_per_frame;
						point13.x = point12.x;
						point13.y = point12.y - 5;
						if (GameCanvas.loadmap.isWater(point12.x, point12.y))
						{
							point13.y = point12.y + 2;
						}
						point13.frame = 1;
						// Splash frame offset: 0 when a draw of 4 comes up 0, otherwise 2.
						point13.dis = ((CRes.random(4) == 0) ? 0 : 1) * 2;
						this.vecEffSub.addElement(point13);
						point12 = this.resetPos(point12);
					}
				}
				for (int num10 = 0; num10 < this.vecEffSub.size(); num10++)
				{
					Point point14 = (Point)this.vecEffSub.elementAt(num10);
					point14.f++;
					// Splashes are visible for six ticks, hidden for one, then removed.
					if (point14.f >= 6)
					{
						if (point14.isRemove)
						{
							this.vecEffSub.removeElement(point14);
							num10--;
						}
						else
						{
							point14.isRemove = true;
						}
					}
				}
				break;
			}
			case 5:
				for (int num11 = 0; num11 < this.vecEff.size(); num11++)
				{
					Point point15 = (Point)this.vecEff.elementAt(num11);
					if (flag)
					{
						point15.vx = this.swingXSpeed;
						point15.vy = this.YSpped;
					}
					point15.update();
				}
				break;
			case 4:
			case 6:
				for (int num12 = 0; num12 < this.vecEff.size(); num12++)
				{
					Point point16 = (Point)this.vecEff.elementAt(num12);
					if (flag)
					{
						point16.vx = this.swingXSpeed;
						point16.vy = this.YSpped;
					}
					point16.update();
					// Dark leaves switch between frameLeaf rows in the same way as type-0 leaves.
					if (point16.ftam == 1)
					{
						if (point16.dis == 0 && CRes.random(80) == 0)
						{
							point16.dis = 1;
							point16.maxframe = AnimateEffect.frameLeaf[point16.dis].Length;
						}
						else if (point16.dis == 1 && point16.f == 7 && CRes.random(3) == 0)
						{
							point16.dis = 0;
							point16.maxframe = AnimateEffect.frameLeaf[point16.dis].Length;
						}
					}
					int num13 = AnimateEffect.frameLeaf[point16.dis][(point16.f + point16.frame) % point16.maxframe];
					if (num13 > point16.fraImgEff.nFrame - 1)
					{
						num13 = point16.fraImgEff.nFrame - 1;
					}
				}
				break;
			}
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err update animate");
			mSystem.printlnErr(ex.StackTrace);
		}
	}

	/// <summary>
	/// Flashes the background in bursts. Between bursts it picks a flash count once, from a draw of
	/// maxThunder raised to at least 3. After the scheduled time it counts ticks and blinks on
	/// every even tick. After twice the count it schedules the next burst 5 to 15 seconds away.
	/// Example: 3 flashes take 6 ticks, blinking on ticks 2, 4 and 6. On the first call, nThunder
	/// is -1, so the burst ends at once and the first real burst comes 5 to 15 seconds later.
	/// </summary>
	private void addThunder(int maxThunder)
	{
		if (GameCanvas.timeNow - this.time_thunder > 0L)
		{
			this.tickthunder += 1;
			if (this.tickthunder % 2 == 0)
			{
				MapBackGround.BlinkBackGroud();
			}
			if (this.tickthunder >= this.nThunder * 2)
			{
				this.time_thunder = GameCanvas.timeNow + (long)CRes.random(5000, 15000);
				this.tickthunder = 0;
				this.nThunder = -1;
			}
		}
		else
		{
			// The count is chosen only once per quiet period, so it stays fixed until the burst
			// runs.
			if (this.nThunder == -1)
			{
				this.nThunder = (short)CRes.random(maxThunder);
			}
			if (this.nThunder < 3)
			{
				this.nThunder = 3;
			}
		}
	}

	/// <summary>
	/// Recycles points that have left the camera area. Most types reset when they pass the left
	/// edge or the bottom by more than Plus. Points more than 2*Plus past the right edge are
	/// shifted back by the screen width plus Plus instead of reset. Types missing from this switch
	/// are never recycled here.
	/// </summary>
	public void setPos()
	{
		switch (this.type)
		{
		case 10:
			for (int i = 0; i < this.vecEff.size(); i++)
			{
				Point point = (Point)this.vecEff.elementAt(i);
				if (point.x < MainScreen.cameraMain.xCam - this.Plus || point.y > MainScreen.cameraMain.yCam + MotherCanvas.h + this.Plus)
				{
					point = this.resetPos(point);
				}
				// Ghosts are also recycled when their blink cycle ends, which keeps f from growing
				// past fRe + ftam.
				if (point.f > point.fRe + point.ftam)
				{
					point = this.resetPos(point);
				}
				// Example: with an 800-pixel screen, Plus 30 and the camera at 0, a point at x 870
				// moves back to 40.
				if (point.x > MainScreen.cameraMain.xCam + MotherCanvas.w + this.Plus * 2)
				{
					point.x -= MotherCanvas.w + this.Plus;
				}
			}
			break;
		case 13:
		case 14:
			for (int j = 0; j < this.vecEff.size(); j++)
			{
				Point point2 = (Point)this.vecEff.elementAt(j);
				// Before resetting, the animal's side is recorded: far left gives dir 0 and far
				// right gives dir 2. resetPos then places it off screen on the side that matches
				// dir.
				if (!GameScreen.setIsInScreen(point2.x, point2.y, point2.fraImgEff.frameWidth, point2.fraImgEff.frameHeight) && point2.isRemove)
				{
					if (point2.x < MainScreen.cameraMain.xCam - this.Plus - MotherCanvas.hw)
					{
						point2.dir = 0;
					}
					if (point2.x > MainScreen.cameraMain.xCam + this.Plus + MotherCanvas.hw)
					{
						point2.dir = 2;
					}
					point2 = this.resetPos(point2);
				}
			}
			break;
		case 18:
		case 22:
		case 23:
			for (int k = 0; k < this.vecEff.size(); k++)
			{
				Point point3 = (Point)this.vecEff.elementAt(k);
				if (point3.isRemove)
				{
					point3 = this.resetPos(point3);
				}
			}
			break;
		case 0:
		case 1:
		case 4:
		case 5:
		case 8:
		case 9:
		case 11:
		case 12:
		case 15:
		case 16:
		case 17:
		case 19:
		case 20:
		case 21:
			for (int l = 0; l < this.vecEff.size(); l++)
			{
				Point point4 = (Point)this.vecEff.elementAt(l);
				if (point4.x < MainScreen.cameraMain.xCam - this.Plus || point4.y > MainScreen.cameraMain.yCam + MotherCanvas.h + this.Plus)
				{
					point4 = this.resetPos(point4);
				}
				if (point4.x > MainScreen.cameraMain.xCam + MotherCanvas.w + this.Plus * 2)
				{
					point4.x -= MotherCanvas.w + this.Plus;
				}
			}
			break;
		case 2:
		case 6:
			for (int m = 0; m < this.vecEff.size(); m++)
			{
				Point point5 = (Point)this.vecEff.elementAt(m);
				// Flowers and violet leaves rise and drift right, so they are recycled past the
				// right edge or above the top.
				if (point5.x > MainScreen.cameraMain.xCam + MotherCanvas.w + this.Plus || point5.y < MainScreen.cameraMain.yCam - this.Plus)
				{
					point5 = this.resetPos(point5);
				}
			}
			break;
		case 3:
			for (int n = 0; n < this.vecEff.size(); n++)
			{
				Point point6 = (Point)this.vecEff.elementAt(n);
				if (point6.frame == 0)
				{
					if (point6.x < MainScreen.cameraMain.xCam - this.Plus || point6.y > MainScreen.cameraMain.yCam + MotherCanvas.h + this.Plus)
					{
						point6 = this.resetPos(point6);
					}
					if (point6.x > MainScreen.cameraMain.xCam + MotherCanvas.w + this.Plus * 2)
					{
						point6.x -= MotherCanvas.w + this.Plus;
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Moves a point to a new spawn position for its type and resets its per-cycle counters. The
	/// point is edited in place and also returned. Most image-based cases finish through setCreate.
	/// Types without a case are returned unchanged.
	/// </summary>
	public Point resetPos(Point p)
	{
		switch (this.type)
		{
		case 7:
			p.x = MainScreen.cameraMain.xCam + CRes.random(MotherCanvas.w);
			p.y = MainScreen.cameraMain.yCam;
			if (this.yO > 0)
			{
				p.y = this.yO;
			}
			p.time = GameCanvas.timeNow + (long)CRes.random(2000, 5000);
			p.isChange = true;
			p.fRe = -1;
			p.f = 0;
			p.resetLightting();
			break;
		case 0:
			// Type-0 leaves respawn just right of the screen for two of three draws, and otherwise
			// just above it. Types 1, 3, 4 and 5 respawn on the right for only one draw in three.
			if (CRes.random(3) != 0)
			{
				p.x = MainScreen.cameraMain.xCam + MotherCanvas.w + CRes.random(this.Plus);
				p.y = MainScreen.cameraMain.yCam - this.Plus + CRes.random(MotherCanvas.h);
			}
			else
			{
				p.x = MainScreen.cameraMain.xCam + this.Plus + CRes.random(MotherCanvas.w);
				p.y = MainScreen.cameraMain.yCam - CRes.random(this.Plus);
			}
			this.setCreate(p);
			break;
		case 1:
		case 3:
			if (CRes.random(3) == 0)
			{
				p.x = MainScreen.cameraMain.xCam + MotherCanvas.w + CRes.random(this.Plus);
				p.y = MainScreen.cameraMain.yCam - this.Plus + CRes.random(MotherCanvas.h);
			}
			else
			{
				p.x = MainScreen.cameraMain.xCam + this.Plus + CRes.random(MotherCanvas.w);
				p.y = MainScreen.cameraMain.yCam - CRes.random(this.Plus);
			}
			this.setCreate(p);
			break;
		case 2:
			p.x = MainScreen.cameraMain.xCam + CRes.random(MotherCanvas.w);
			// Rising types respawn near the bottom and reroll their image, so the mix of variants
			// changes between cycles.
			p.y = MainScreen.cameraMain.yCam - this.Plus + MotherCanvas.h;
			if (CRes.random(4) < 2)
			{
				p.fraImgEff = new FrameImage(mImage.createImage("/animate/flower_1.png"), 11, 11);
			}
			else
			{
				p.fraImgEff = new FrameImage(mImage.createImage("/animate/flower_0.png"), 11, 11);
			}
			this.setCreate(p);
			break;
		case 4:
		{
			if (CRes.random(3) == 0)
			{
				p.x = MainScreen.cameraMain.xCam + MotherCanvas.w + CRes.random(this.Plus);
				p.y = MainScreen.cameraMain.yCam - this.Plus + CRes.random(MotherCanvas.h);
			}
			else
			{
				p.x = MainScreen.cameraMain.xCam + this.Plus + CRes.random(MotherCanvas.w);
				p.y = MainScreen.cameraMain.yCam - CRes.random(this.Plus);
			}
			int num = CRes.random(4);
			p.ftam = 0;
			if (num < 2)
			{
				p.fraImgEff = new FrameImage(mImage.createImage("/animate/leaf_jung.png"), 11, 11);
			}
			else
			{
				p.fraImgEff = new FrameImage(mImage.createImage("/animate/dark_leaf.png"), 11, 11);
				p.ftam = 1;
			}
			this.setCreate(p);
			break;
		}
		case 5:
			if (CRes.random(3) == 0)
			{
				p.x = MainScreen.cameraMain.xCam + MotherCanvas.w + CRes.random(this.Plus);
				p.y = MainScreen.cameraMain.yCam - this.Plus + CRes.random(MotherCanvas.h);
			}
			else
			{
				p.x = MainScreen.cameraMain.xCam + this.Plus + CRes.random(MotherCanvas.w);
				p.y = MainScreen.cameraMain.yCam - CRes.random(this.Plus);
			}
			this.setCreate(p);
			break;
		case 6:
		{
			p.x = MainScreen.cameraMain.xCam + CRes.random(MotherCanvas.w);
			p.y = MainScreen.cameraMain.yCam - this.Plus + MotherCanvas.h;
			int num2 = CRes.random(4);
			p.ftam = 0;
			if (num2 < 2)
			{
				p.fraImgEff = new FrameImage(mImage.createImage("/animate/leaf_violet_0.png"), 11, 11);
			}
			else
			{
				p.fraImgEff = new FrameImage(mImage.createImage("/animate/leaf_violet_1.png"), 11, 11);
				p.ftam = 1;
			}
			this.setCreate(p);
			break;
		}
		case 8:
		case 9:
			p.x = MainScreen.cameraMain.xCam + CRes.random(MotherCanvas.w);
			p.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.h);
			if (this.yO > 0)
			{
				p.y = CRes.random(this.yO);
			}
			p.f = 0;
			p.vx = (p.vy = 0);
			break;
		case 10:
			p.x = MainScreen.cameraMain.xCam + CRes.random(MotherCanvas.w);
			p.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.h);
			if (this.yO > 0)
			{
				p.y = CRes.random(this.yO);
			}
			p.vx = 0;
			// vy is worked out from the previous ftam's parity before ftam is rerolled. Later
			// cycles use a shorter blink lead-in of 5 to 10 ticks.
			p.vy = ((p.ftam % 2 == 0) ? 1 : (-1)) * CRes.random(2);
			p.f = 0;
			p.ftam = CRes.random(5, 10);
			p.fRe = p.ftam + CRes.random(50, 200);
			break;
		case 11:
			p.x = MainScreen.cameraMain.xCam + CRes.random(MotherCanvas.w);
			p.y = MainScreen.cameraMain.yCam + MotherCanvas.h + CRes.random(this.Plus);
			if (this.yO > 0)
			{
				p.y = CRes.random(this.yO);
			}
			p.f = 0;
			p.vx = (p.vy = 0);
			break;
		case 12:
		case 15:
		case 16:
		case 17:
		case 21:
			p.x = MainScreen.cameraMain.xCam + MotherCanvas.w + CRes.random(this.Plus);
			p.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.hh);
			if (this.yO > 0)
			{
				p.y = CRes.random(this.yO);
			}
			p.f = 0;
			// Small birds keep their existing vx and reroll only their vertical drift. Large birds
			// reroll both speeds.
			if (this.type == 15 || this.type == 21)
			{
				p.vy = ((CRes.random(4) % 2 == 0) ? 0 : -1);
			}
			else
			{
				p.vx = -CRes.random(1, 4);
				p.vy = -CRes.random(1, 2);
			}
			break;
		case 18:
		case 22:
		case 23:
			p.x = MainScreen.cameraMain.xCam + CRes.random(MotherCanvas.w);
			p.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.h);
			if (this.yO > 0)
			{
				p.y = CRes.random(this.yO, GameCanvas.loadmap.maxHMap);
			}
			p.f = 0;
			p.timecount = CRes.random(1000, 3000);
			p.isRemove = false;
			p.isPaint = true;
			break;
		case 19:
		case 20:
			p.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.h);
			if (this.yO > 0)
			{
				p.y = CRes.random(this.yO);
			}
			if (CRes.random(4) % 2 == 0)
			{
				p.dir = 0;
				p.x = MainScreen.cameraMain.xCam + MotherCanvas.w + CRes.random(this.Plus);
				p.vx = -1;
			}
			else
			{
				p.dir = 2;
				// A turtle respawning on the left may start up to 2*Plus off screen.
				p.x = MainScreen.cameraMain.xCam - CRes.random(this.Plus * 2);
				p.vx = 1;
			}
			p.f = 0;
			p.isChange = false;
			break;
		case 13:
			if (p.dir == 0)
			{
				p.x = MainScreen.cameraMain.xCam + MotherCanvas.w + CRes.random(MotherCanvas.hw);
			}
			else
			{
				p.x = MainScreen.cameraMain.xCam - CRes.random(MotherCanvas.hw);
			}
			p.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.h);
			if (this.yO > 0)
			{
				p.y = CRes.random(this.yO, MainScreen.cameraMain.yCam + MotherCanvas.h);
			}
			// Bull and deer start at a random point within their walk cycle, so herds do not move
			// in step.
			p.f = CRes.random(p.ftam);
			p.timecount = CRes.random(1000, 3000);
			p.isRemove = false;
			break;
		case 14:
			if (p.dir == 0)
			{
				p.x = MainScreen.cameraMain.xCam + MotherCanvas.w + CRes.random(MotherCanvas.hw);
			}
			else
			{
				p.x = MainScreen.cameraMain.xCam - CRes.random(MotherCanvas.hw);
			}
			p.y = MainScreen.cameraMain.yCam + CRes.random(MotherCanvas.h);
			if (this.yO > 0)
			{
				p.y = this.yO + CRes.random(5);
			}
			p.f = CRes.random(p.ftam);
			p.timecount = CRes.random(1000, 3000);
			p.isRemove = false;
			break;
		}
		return p;
	}

	/// <summary>
	/// Sets up a new or recycled point for its type: paint layer, frame counts, ticks per frame,
	/// and starting timers. Types without a case, such as lightning, are left as they are. Errors
	/// are logged and the point is still returned.
	/// </summary>
	public Point setCreate(Point p)
	{
		try
		{
			switch (this.type)
			{
			case 0:
				p.levelPaint = CRes.random(2);
				// Leaves use frame row 1 only when a draw of 15 equals 1, and start at a random
				// offset in the row.
				p.dis = ((CRes.random(15) != 1) ? 0 : 1);
				p.maxframe = AnimateEffect.frameLeaf[p.dis].Length;
				p.frame = CRes.random(p.maxframe);
				break;
			case 1:
				p.levelPaint = CRes.random(2);
				p.maxframe = p.fraImgEff.nFrame;
				p.frame = CRes.random(p.maxframe);
				// Snow usually falls at 1; a draw of 10 that comes up 0 gives 2.
				p.vy = ((CRes.random(10) > 0) ? 1 : 2);
				break;
			case 2:
				p.levelPaint = CRes.random(2);
				p.maxframe = p.fraImgEff.nFrame;
				p.frame = CRes.random(p.maxframe);
				p.num_per_frame = 4;
				break;
			case 3:
				p.levelPaint = CRes.random(2);
				// Drop length is drawn from 1 up to hRain, and every drop falls at hRain per tick.
				// num_per_frame 3 is copied into the drop's splashes.
				p.h = CRes.random(1, (int)this.hRain);
				p.vy = this.hRain;
				p.frame = 0;
				p.num_per_frame = 3;
				break;
			case 4:
			case 6:
				p.levelPaint = CRes.random(2);
				if (p.ftam == 1)
				{
					p.dis = ((CRes.random(15) != 1) ? 0 : 1);
					p.maxframe = AnimateEffect.frameLeaf[p.dis].Length;
				}
				else
				{
					p.maxframe = p.fraImgEff.nFrame;
				}
				p.num_per_frame = 4;
				break;
			case 5:
				p.levelPaint = CRes.random(2);
				p.maxframe = p.fraImgEff.nFrame;
				p.frame = CRes.random(p.maxframe);
				p.num_per_frame = 4;
				break;
			case 9:
			case 15:
			case 21:
				// These types always use layer 1, so they never match a layer-0 paint pass.
				p.levelPaint = 1;
				p.maxframe = p.fraImgEff.nFrame;
				p.f = CRes.random(p.maxframe);
				p.num_per_frame = 4;
				break;
			case 10:
				p.levelPaint = CRes.random(2);
				// Blink lead-in of 20 to 50 ticks, then 50 to 200 solid ticks. The drift direction
				// comes from the parity of the lead-in length.
				p.ftam = CRes.random(20, 50);
				p.fRe = p.ftam + CRes.random(50, 200);
				p.maxframe = p.fraImgEff.nFrame;
				p.f = CRes.random(p.maxframe);
				p.vy = ((p.ftam % 2 != 0) ? (-1) : 1);
				p.num_per_frame = 4;
				break;
			case 8:
			case 11:
			case 12:
			case 16:
			case 17:
				p.levelPaint = CRes.random(2);
				p.maxframe = p.fraImgEff.nFrame;
				p.f = CRes.random(p.maxframe);
				p.num_per_frame = 4;
				break;
			case 13:
			case 14:
				p.levelPaint = CRes.random(2);
				p.maxframe = p.fraImgEff.nFrame;
				p.f = CRes.random(p.ftam);
				p.timecount = CRes.random(1000, 3000);
				// The first walk phase lasts twice the drawn timecount.
				p.time = GameCanvas.timeNow + 2L * p.timecount;
				p.isChange = true;
				p.num_per_frame = 4;
				p.isRemove = false;
				break;
			case 18:
			case 22:
			case 23:
				p.levelPaint = 1;
				p.maxframe = p.fraImgEff.nFrame;
				p.f = 0;
				p.timecount = CRes.random(1000, 3000);
				p.time = GameCanvas.timeNow + 2L * p.timecount;
				p.num_per_frame = 4;
				p.isRemove = false;
				p.isPaint = true;
				break;
			case 19:
			case 20:
				p.levelPaint = CRes.random(2);
				p.maxframe = p.fraImgEff.nFrame;
				p.f = 0;
				p.num_per_frame = 8;
				// The first lunge waits 2 to 5 seconds. The update loop then drives the turtle
				// through 8 ticks per frame.
				p.time = GameCanvas.timeNow + (long)CRes.random(2000, 5000);
				p.isChange = false;
				break;
			}
		}
		catch (Exception)
		{
			mSystem.printlnErr("Err AnimateEffect setCreate");
		}
		return p;
	}
}
