/*
 * Builds and paints a parallax backdrop made of several layers behind the map. loadBg picks a
 * layout from the background type and fills per-layer tables: x and y origin, scroll shift and
 * repeat width. It also fills a table that maps each loaded image index to a layer, then loads the
 * images and works out per-image offsets, but only when the type changes. updateBg advances the
 * shared frame counter f, the effects and the thunder timer. paintBg draws, back to front, the
 * flat fill, color bands, clouds, lights, sun and layers for the current type, and
 * paintBg_TruocMap adds a separate pass for a few types. All state is static, so only one backdrop
 * exists at a time, and the paint helpers rely on the tables loadBg left behind.
 */
using System;

public class MapBackGround
{
	/// <summary>
	/// Chooses the layout in loadBg and the drawing sequence in paintBg, paintBg_TruocMap and
	/// updateBg; set from the type argument of loadBg.
	/// </summary>
	public static sbyte typeBg;

	/// <summary>
	/// Number of image groups loadImgBg scans; loadBg resets it to 1 on every load and only type 50
	/// raises it, to 12.
	/// </summary>
	public static sbyte nImgBg;

	/// <summary>
	/// Capacity of imgBg, bgW, bgH, dx_Img and dy_Img. It can exceed the length of small_imgLayer:
	/// the extra slots are reached by index directly, as the light frames are.
	/// </summary>
	public static sbyte nSmallImg;

	/// <summary>
	/// Images indexed by load order; a slot stays null when loadImgBg finds no file for it.
	/// </summary>
	private static mImage[] imgBg;

	public static mImage imgSun;

	/// <summary>
	/// Width of each loaded image, cached at load so the layout code can chain images edge to edge;
	/// 0 for slots that did not load.
	/// </summary>
	private static int[] bgW;

	/// <summary>
	/// Height of each loaded image, used to stack images vertically and to split animation sheets
	/// into frames.
	/// </summary>
	private static int[] bgH;

	private static string path;

	/// <summary>
	/// Sun position in world pixels; paintSun adds a camera parallax term to the x at draw time.
	/// </summary>
	private static int sunX;

	private static int sunY;

	/// <summary>
	/// Type whose images are currently loaded. It starts at -1 so the first load with low graphics
	/// off always reads images, and a later load of the same type reuses them.
	/// </summary>
	public static sbyte lastBgType = -1;

	private static mVector vec_randbg = new mVector("vec_randbg");

	private static mVector vec_fish = new mVector("vec_fish");

	private static mVector vec_lightwater = new mVector("vec_lightwater");

	/// <summary>
	/// Flat color that paintBg fills over the whole view before anything else; a value of -1 would
	/// skip both this fill and the thunder overlay.
	/// </summary>
	private static int colorBg = 0;

	/// <summary>
	/// Flash color that paintBg draws over the view while ispaintThunder is set; loadBg resets it
	/// on every load and type 12 overrides it.
	/// </summary>
	private static int colorThunder = 0;

	/// <summary>
	/// Gates the layered drawing in paintBg: while false, a plain fill is shown instead. loadBg
	/// clears it on entry and sets it only after the whole setup has run, and BlinkBackGroud
	/// toggles it.
	/// </summary>
	private static bool isPaintBg = false;

	/// <summary>
	/// Snapshot of GameMidlet.lowGraphic taken at load. While it is set, no images are loaded, and
	/// paintBg, paintBg_TruocMap and updateBg skip layer drawing and effect updates even if the
	/// global flag changes later.
	/// </summary>
	private static bool curLowGraphic;

	/// <summary>
	/// Per-image horizontal offset from its layer's origin, filled by getDxImg; for light frames it
	/// holds the beam shift read by paintLight.
	/// </summary>
	private static int[] dx_Img = new int[6];

	/// <summary>
	/// Per-image vertical offset added to the layer y. Negative values lift an image, since most
	/// draws anchor at the bottom-left.
	/// </summary>
	private static int[] dy_Img = new int[6];

	/// <summary>
	/// Per-layer baseline y in world pixels, indexed by layer number, not by image index.
	/// </summary>
	private static int[] yLayer = new int[6];

	/// <summary>
	/// Per-layer starting x before parallax; each repeat of the layer is placed loopLayer[layer]
	/// pixels further right.
	/// </summary>
	private static int[] xLayer = new int[6];

	/// <summary>
	/// Per-layer horizontal repeat period: the paint loops step by this many pixels until they pass
	/// the map width. setloopLayer first sets every entry to 20, then usually sets it to the summed
	/// width of the layer's strip. It must stay positive: 0 would stop the loops from advancing and
	/// make create_bgMove divide by zero.
	/// </summary>
	public static int[] loopLayer = new int[6];

	/// <summary>
	/// Top y of each solid band drawn downward by paintLayerSkyColor, paired by index with
	/// skycolor; an entry of 0 means no downward band for that index.
	/// </summary>
	private static int[] y_colorLayer = new int[6];

	/// <summary>
	/// Bottom y of an optional band filled from the camera top down, used when paintLayerSkyColor
	/// is asked to paint above; paired by index with skycolor.
	/// </summary>
	private static int[] y_colorLayer_phiatren = new int[6];

	/// <summary>
	/// Boundary y between the two sky colors in paintSkyLine, and the reference that cloud rows,
	/// the sun and light rows are placed from.
	/// </summary>
	private static int ySkyLine = 0;

	/// <summary>
	/// Two colors for paintSkyLine: index 0 fills above ySkyLine and index 1 fills below it.
	/// </summary>
	private static int[] skyLineColor = new int[2];

	/// <summary>
	/// Parallax shift per layer: the layer moves back by xCam &gt;&gt; shift, so larger values
	/// scroll slower. A value of 0 pins the layer in world space. For example, 3 moves the layer 1
	/// px for every 8 px of camera travel.
	/// </summary>
	private static int[] smallImgSpeed;

	/// <summary>
	/// Colors of the bands painted by paintLayerSkyColor, indexed by the band number that paintBg
	/// passes in.
	/// </summary>
	private static int[] skycolor;

	/// <summary>
	/// Maps each image index to the layer it belongs to. The paint helpers scan this table to find
	/// every image of a layer, and cloud points store a layer number that is matched against it.
	/// </summary>
	private static sbyte[] small_imgLayer;

	/// <summary>
	/// Image indices a light point may use as its head. The index after each one is the beam
	/// segment that paintLight repeats.
	/// </summary>
	private static sbyte[] small_LightLayer;

	/// <summary>
	/// Light points created by createLight and drawn by paintLight; their x, y and head image index
	/// are fixed at creation.
	/// </summary>
	public static mVector vecLight = new mVector("vecLight");

	/// <summary>
	/// One list of self-scrolling copies per entry of bg_move, built by create_bgMove; only the
	/// types that set bg_move get one.
	/// </summary>
	private static mVector[] vecBgMove;

	/// <summary>
	/// Layer numbers that scroll on their own in paintBgLayer_move. clearMapBackGround sets it to
	/// null on every load, and only types 16 and 12 set it again.
	/// </summary>
	private static int[] bg_move = new int[2];

	/// <summary>
	/// Step in pixels copied into each moving copy's vx, paired by index with bg_move.
	/// </summary>
	private static int[] bg_move_vmax = new int[2];

	/// <summary>
	/// Main baseline y from which most layer, band and sky positions in loadBg are derived; it is
	/// computed from the map height minus the dy argument.
	/// </summary>
	public static int yO;

	public static int yCloud_nlayer;

	/// <summary>
	/// Cloud points of every row, filled by createCloud_nlayer and moved by paintCloud_Layer.
	/// </summary>
	public static mVector vecCloud_Layer = new mVector("vecCloud_Big");

	/// <summary>
	/// One row per cloud band; each row lists the layer numbers a cloud in that band may pick from
	/// at random.
	/// </summary>
	private static int[][] cloudLayer;

	/// <summary>
	/// Start x and base y of the first cloud in each row.
	/// </summary>
	private static int[][] cloudLayer_xy;

	/// <summary>
	/// Minimum horizontal step and minimum vertical jitter per row; createCloud_nlayer adds a
	/// random amount of up to about 50 to each.
	/// </summary>
	private static int[][] cloudLayer_min_xy;

	/// <summary>
	/// Second baseline near the map bottom, used by front layers; it defaults to the full map
	/// height.
	/// </summary>
	public static int yBg_Truoc;

	/// <summary>
	/// Light direction codes; paintLight receives the same values 0 and 1 as literals in its type
	/// argument.
	/// </summary>
	private const sbyte TYPELIGHT_DOWN = 0;

	private const sbyte TYPELIGHT_UP = 1;

	/// <summary>
	/// Cloud direction codes matching the 0 and 1 tested inside paintCloud_Layer.
	/// </summary>
	private const sbyte TYPECLOUD_FROM_LEFT = 0;

	private const sbyte TYPECLOUD_FROM_RIGHT = 1;

	/// <summary>
	/// Shared animation clock: updateBg advances it and wraps it to 0 after 2000.
	/// paintBgLayer_Animation derives frames from it, and paintBgLayer_Animation_timeAct starts
	/// bursts from it.
	/// </summary>
	private static int f = 0;

	/// <summary>
	/// Step counter inside the current timed burst; the frame shown is frametam / 4 % nFrame.
	/// </summary>
	public static int frametam = 0;

	/// <summary>
	/// True while a timed burst is playing; while it is false, frametam stays at 0 and the first
	/// frame shows.
	/// </summary>
	public static bool addEff = false;

	/// <summary>
	/// timeNow value after which the thunder state machine may run again.
	/// </summary>
	public static long time_thunder = 0;

	/// <summary>
	/// Flashes left in the current thunder burst. It starts at -1 so the first eligible call
	/// schedules a burst instead of flashing.
	/// </summary>
	public static short nThunder = -1;

	/// <summary>
	/// Calls spent in the current flash: counts 1 to 4 show it and the fifth ends it.
	/// </summary>
	public static short tickthunder = 0;

	public static bool ispaintThunder = false;

	/// <summary>
	/// gameTick value at the last BlinkBackGroud toggle, read by DelayBlinkBackGround.
	/// </summary>
	private static long timeBlink = 0L;

	/// <summary>
	/// Rebuilds the backdrop for a background type. dy lifts the main baseline yO one pixel per
	/// unit, though some types adjust or replace it. The switch only fills tables; images and
	/// offsets are loaded after it. Any exception skips the remaining steps and is logged, leaving
	/// isPaintBg false, so paintBg falls back to the plain fill until DelayBlinkBackGround turns
	/// painting back on.
	/// </summary>
	public static void loadBg(int type, int dy)
	{
		// Thunder and painting are switched off first, so paintBg shows the plain fill until the
		// new tables are complete.
		ispaintThunder = false;
		isPaintBg = false;
		// Empties the light, cloud and other point lists and sets bg_move and cloudLayer to null.
		// Types that do not set these get no moving layers and no clouds.
		clearMapBackGround();
		f = 0;
		curLowGraphic = GameMidlet.lowGraphic;
		try
		{
			// Effects from the previous type are discarded; each case below adds its own.
			EffectManager.vBgAnimateEffect.removeAll();
			EffectManager.vBgAnimateEffect_2.removeAll();
			typeBg = (sbyte)type;
			// Default speeds for types that do not set their own; most cases replace this array
			// with one sized to their layer count.
			smallImgSpeed = new int[6] { 3, 4, 5, 6, 7, 8 };
			// Default baseline four tiles above the map bottom; for example maxHMap 960, wTile 24
			// and dy 0 give yO = 864.
			yO = GameCanvas.loadmap.maxHMap - 4 * LoadMap.wTile - dy;
			yBg_Truoc = GameCanvas.loadmap.maxHMap;
			// One image group unless a case raises it; loadImgBg uses it as its outer loop count.
			nImgBg = 1;
			colorThunder = 15921908;
			switch (typeBg)
			{
			// Types 19, 18 and 5 share this structure. Layer 0 sits on yBg_Truoc, three tiles
			// above the bottom, and the others hang from a yO 200 px higher than the default. They
			// differ in some x origins and heights, colors, the sun and effects.
			case 19:
				yO = GameCanvas.loadmap.maxHMap - 200 - dy;
				yBg_Truoc = GameCanvas.loadmap.maxHMap - 3 * LoadMap.wTile;
				nSmallImg = 16;
				// Index is the image number and value is the layer: image 1 belongs to layer 11,
				// images 2 to 11 to layers 1 to 10, and images 12 to 15 to layers 12 to 15.
				small_imgLayer = new sbyte[16]
				{
					0, 11, 1, 2, 3, 4, 5, 6, 7, 8,
					9, 10, 12, 13, 14, 15
				};
				// Thirteen layers, so speed, x, y and loopLayer each have 13 entries. Layers 0 and
				// 9 to 12 use shift 3, the closest camera follow in this table.
				smallImgSpeed = new int[13]
				{
					3, 4, 4, 4, 5, 5, 6, 6, 6, 3,
					3, 3, 3
				};
				xLayer = new int[13]
				{
					0, 100, 200, 250, 30, 150, 20, 0, 0, 0,
					0, 0, 0
				};
				yLayer = new int[13]
				{
					yBg_Truoc, yO + 36, yO + 36, yO + 36, yO + 180, yO + 85, yO + 45, yO + 40, yO + 35, yO + 143,
					yO + 143 + 37, yBg_Truoc + 22, yO + 30
				};
				ySkyLine = yO + 30;
				skyLineColor = new int[2] { 1134464, 2338272 };
				// Clouds use layers 13 to 15, one per row, in rows starting 200, 150 and 100 px
				// above the sky line.
				cloudLayer = new int[3][]
				{
					new int[1] { 13 },
					new int[1] { 14 },
					new int[1] { 15 }
				};
				cloudLayer_xy = new int[3][]
				{
					new int[2] { 0, ySkyLine - 200 },
					new int[2] { -20, ySkyLine - 150 },
					new int[2] { -20, ySkyLine - 100 }
				};
				// Row 0 places clouds at least 200 px apart and the other rows at least 120 px
				// apart, each with at least 30 px of vertical jitter.
				cloudLayer_min_xy = new int[3][]
				{
					new int[2] { 200, 30 },
					new int[2] { 120, 30 },
					new int[2] { 120, 30 }
				};
				// The animated effect is anchored at layer 9's baseline.
				EffectManager.vBgAnimateEffect.addElement(new AnimateEffect(23, (sbyte)CRes.random(5), yLayer[9]));
				colorBg = 1134464;
				break;
			case 18:
				yO = GameCanvas.loadmap.maxHMap - 200 - dy;
				yBg_Truoc = GameCanvas.loadmap.maxHMap - 3 * LoadMap.wTile;
				nSmallImg = 16;
				small_imgLayer = new sbyte[16]
				{
					0, 11, 1, 2, 3, 4, 5, 6, 7, 8,
					9, 10, 12, 13, 14, 15
				};
				smallImgSpeed = new int[13]
				{
					3, 4, 4, 4, 5, 5, 6, 6, 6, 3,
					3, 3, 3
				};
				xLayer = new int[13]
				{
					0, 550, 300, 0, 30, 150, 20, 0, 0, 0,
					0, 0, 0
				};
				yLayer = new int[13]
				{
					yBg_Truoc, yO + 110, yO + 110, yO + 115, yO + 80, yO + 85, yO + 45, yO + 40, yO + 35, yO + 143,
					yO + 143 + 37, yBg_Truoc + 22, yO + 30
				};
				ySkyLine = yO + 30;
				skyLineColor = new int[2] { 9954303, 11199229 };
				cloudLayer = new int[3][]
				{
					new int[1] { 13 },
					new int[1] { 14 },
					new int[1] { 15 }
				};
				cloudLayer_xy = new int[3][]
				{
					new int[2] { 0, ySkyLine - 200 },
					new int[2] { -20, ySkyLine - 150 },
					new int[2] { -20, ySkyLine - 100 }
				};
				cloudLayer_min_xy = new int[3][]
				{
					new int[2] { 200, 30 },
					new int[2] { 120, 30 },
					new int[2] { 120, 30 }
				};
				EffectManager.vBgAnimateEffect.addElement(new AnimateEffect(22, (sbyte)CRes.random(5), yLayer[9]));
				colorBg = 9954303;
				break;
			case 6:
				// Type 6 uses a baseline only two tiles above the bottom, five color bands and a
				// sun.
				EffectManager.vBgAnimateEffect.addElement(new AnimateEffect(10, 1, 0));
				yO = GameCanvas.loadmap.maxHMap - 2 * LoadMap.wTile - dy;
				nSmallImg = 33;
				// 33 images over 14 layers. Several images share a layer: for example, images 2 to
				// 6 all belong to layer 2, and getDxImg spreads them out along it.
				small_imgLayer = new sbyte[33]
				{
					0, 1, 2, 2, 2, 2, 2, 3, 3, 3,
					4, 5, 5, 5, 5, 6, 6, 6, 7, 8,
					8, 9, 9, 9, 10, 11, 11, 12, 12, 12,
					13, 14, 15
				};
				// Layer 13 has speed 0, so it stays fixed in world space rather than scrolling
				// with the camera.
				smallImgSpeed = new int[14]
				{
					3, 3, 3, 3, 4, 4, 4, 5, 5, 5,
					6, 6, 6, 0
				};
				xLayer = new int[14]
				{
					0, 0, 225, 146, 0, 170, 45, 0, 22, 130,
					0, 60, 15, 0
				};
				yLayer = new int[14]
				{
					yO, yO - 30, yO - 20, yO - 45, yO - 50, yO - 48, yO - 67, yO - 75, yO - 85, yO - 93,
					yO - 95, yO - 107, yO - 112, yO - 110
				};
				// Five solid bands fill the gaps between layers; skycolor[i] is drawn from
				// y_colorLayer[i] downward.
				skycolor = new int[5] { 1580076, 2566974, 3946826, 5065051, 5854821 };
				y_colorLayer = new int[5]
				{
					yO, yO - 30, yO - 50, yO - 75, yO - 95
				};
				ySkyLine = yO - 110;
				skyLineColor = new int[2] { 6118245, 7368057 };
				imgSun = mImage.createImage("/bg/b6_sun_0.png");
				// The sun starts one screen width into the world and drifts with the camera
				// through paintSun's parallax.
				sunX = MotherCanvas.w;
				sunY = ySkyLine - 170;
				cloudLayer = new int[2][]
				{
					new int[1] { 14 },
					new int[1] { 15 }
				};
				cloudLayer_xy = new int[2][]
				{
					new int[2] { 0, ySkyLine - 190 },
					new int[2] { -20, ySkyLine - 150 }
				};
				cloudLayer_min_xy = new int[2][]
				{
					new int[2] { 200, 30 },
					new int[2] { 120, 30 }
				};
				colorBg = 6118245;
				break;
			case 0:
				EffectManager.vBgAnimateEffect.addElement(new AnimateEffect(21, (sbyte)CRes.random(5), 0));
				nSmallImg = 26;
				// Only 20 images are mapped to layers. Images 20 to 25 are reached directly as
				// light frames (20/21, 22/23, 24/25), which is why nSmallImg stays at 26.
				small_imgLayer = new sbyte[20]
				{
					0, 0, 0, 1, 1, 1, 2, 2, 2, 3,
					3, 4, 4, 5, 6, 6, 7, 8, 9, 10
				};
				smallImgSpeed = new int[8] { 3, 3, 4, 4, 5, 6, 6, 6 };
				xLayer = new int[8] { 140, 0, 0, 285, 0, 30, 0, 0 };
				yLayer = new int[8]
				{
					yO - 20, yO, yO - 25, yO - 35, yO - 45, yO - 73, yO - 60, yO - 100
				};
				skycolor = new int[4]
				{
					7188345,
					9945746,
					12243623,
					13884592
				};
				y_colorLayer = new int[4]
				{
					yO,
					yO - 25,
					yO - 45,
					yO - 60
				};
				ySkyLine = yO - 100;
				skyLineColor = new int[2] { 13885867, 15003089 };
				imgSun = mImage.createImage("/bg/b0_sun_0.png");
				sunX = MotherCanvas.w;
				sunY = ySkyLine - 100;
				// Light heads use images 20, 22 and 24; createLight places them 50 px above the
				// sky line.
				small_LightLayer = new sbyte[3] { 20, 22, 24 };
				createLight(ySkyLine - 50);
				cloudLayer = new int[3][]
				{
					new int[1] { 8 },
					new int[1] { 9 },
					new int[1] { 10 }
				};
				cloudLayer_xy = new int[3][]
				{
					new int[2] { 0, ySkyLine - 190 },
					new int[2] { -20, ySkyLine - 160 },
					new int[2] { -20, ySkyLine - 130 }
				};
				cloudLayer_min_xy = new int[3][]
				{
					new int[2] { 200, 10 },
					new int[2] { 100, 10 },
					new int[2] { 50, 10 }
				};
				colorBg = 13885867;
				break;
			case 17:
				// Type 17 drops the four-tile lift, so its baseline is the map bottom minus dy.
				yO = GameCanvas.loadmap.maxHMap - dy;
				nSmallImg = 17;
				small_imgLayer = new sbyte[17]
				{
					0, 1, 2, 3, 5, 4, 4, 4, 4, 4,
					4, 4, 4, 6, 7, 8, 9
				};
				smallImgSpeed = new int[6] { 3, 4, 5, 6, 4, 4 };
				xLayer = new int[6] { 0, 0, 0, 0, 50, 50 };
				yLayer = new int[6]
				{
					yO, yO - 100, yO - 70, yO - 105, yO - 45, yO - 45
				};
				ySkyLine = yO - 200;
				skyLineColor = new int[2] { 31174, 15529971 };
				skycolor = new int[2] { 3306305, 3569734 };
				y_colorLayer = new int[2]
				{
					yO,
					yO - 100
				};
				imgSun = mImage.createImage("/bg/b17_sun_0.png");
				// This sun is placed at half the screen width.
				sunX = MotherCanvas.hw;
				sunY = ySkyLine - 100;
				cloudLayer = new int[4][]
				{
					new int[1] { 6 },
					new int[1] { 7 },
					new int[1] { 8 },
					new int[1] { 9 }
				};
				cloudLayer_xy = new int[4][]
				{
					new int[2] { 0, ySkyLine - 190 },
					new int[2] { -20, ySkyLine - 130 },
					new int[2] { -20, ySkyLine - 100 },
					new int[2] { -20, ySkyLine - 80 }
				};
				cloudLayer_min_xy = new int[4][]
				{
					new int[2] { 200, 30 },
					new int[2] { 100, 25 },
					new int[2] { 70, 10 },
					new int[2] { 50, 10 }
				};
				EffectManager.vBgAnimateEffect.addElement(new AnimateEffect(13, (sbyte)CRes.random(2, 5), yLayer[5] - 30));
				colorBg = 31174;
				break;
			case 16:
				// Type 16 lifts the baseline seven tiles. Layers 8 to 12 are stacked images that
				// scroll on their own through bg_move, and getDyImg stacks them by height.
				yO = GameCanvas.loadmap.maxHMap - 7 * LoadMap.wTile - dy;
				nSmallImg = 13;
				small_imgLayer = new sbyte[13]
				{
					0, 1, 2, 3, 4, 5, 6, 7, 8, 9,
					10, 11, 12
				};
				smallImgSpeed = new int[13]
				{
					0, 0, 0, 0, 0, 0, 0, 0, 0, 3,
					3, 3, 3
				};
				xLayer = new int[13]
				{
					0, 0, 0, 0, 0, 0, 0, 85, 0, 0,
					0, 0, 0
				};
				yLayer = new int[13]
				{
					yO, yO + 4, yO, yO + 1, yO, yO - 40, yO - 76, yO - 93, yO - 93, yO - 93,
					yO - 93, yO - 93, yO - 93
				};
				ySkyLine = yO - 100;
				skyLineColor = new int[2] { 12245485, 13955058 };
				// bg_move lists layers 8 to 12, each with a step of 1 px. paintBg gives each layer
				// a different update interval, so they drift at different rates.
				bg_move = new int[5] { 8, 9, 10, 11, 12 };
				bg_move_vmax = new int[5] { 1, 1, 1, 1, 1 };
				colorBg = 12245485;
				break;
			case 15:
				yO = GameCanvas.loadmap.maxHMap - 5 * LoadMap.wTile - dy;
				nSmallImg = 32;
				small_imgLayer = new sbyte[32]
				{
					0, 0, 0, 0, 1, 1, 1, 1, 2, 2,
					3, 3, 3, 4, 4, 4, 5, 6, 7, 7,
					7, 7, 8, 8, 9, 9, 10, 2, 0, 1,
					2, 3
				};
				smallImgSpeed = new int[11]
				{
					3, 3, 3, 3, 3, 4, 5, 6, 3, 3,
					3
				};
				xLayer = new int[11];
				// Layers 0 to 3 add dy back, so they rest at a fixed distance below maxHMap minus
				// five tiles whatever dy is; for example, layer 0 sits 90 px below that line.
				yLayer = new int[11]
				{
					yO + 90 + dy, yO + 85 + dy, yO + 180 + dy, yO + 95 + dy, yO + 70, yO + 50, yO + 30, yO, yO + 100, yO + 100,
					yO - 10
				};
				ySkyLine = yO - 80;
				skycolor = new int[4]
				{
					8895385,
					9881255,
					11456187,
					10865618
				};
				y_colorLayer = new int[4]
				{
					yO + 70,
					yO + 50,
					yO + 20,
					yO - 10
				};
				skyLineColor = new int[2] { 9881592, 12181748 };
				cloudLayer = new int[2][]
				{
					new int[1] { 8 },
					new int[1] { 9 }
				};
				cloudLayer_xy = new int[2][]
				{
					new int[2] { 0, ySkyLine - 100 },
					new int[2] { -20, ySkyLine - 70 }
				};
				cloudLayer_min_xy = new int[2][]
				{
					new int[2] { 200, 10 },
					new int[2] { 100, 10 }
				};
				EffectManager.vBgAnimateEffect.addElement(new AnimateEffect(17, (sbyte)CRes.random(1, 3), yO));
				colorBg = 9881592;
				break;
			case 14:
				// Type 14 keeps the default yO and raises the front baseline two tiles above the
				// bottom.
				yBg_Truoc = GameCanvas.loadmap.maxHMap - 2 * LoadMap.wTile;
				nSmallImg = 28;
				small_imgLayer = new sbyte[28]
				{
					0, 0, 1, 1, 1, 0, 0, 2, 2, 3,
					3, 3, 2, 2, 4, 4, 5, 5, 5, 4,
					4, 6, 6, 7, 8, 9, 10, 11
				};
				smallImgSpeed = new int[12]
				{
					3, 3, 4, 4, 5, 5, 0, 5, 5, 5,
					5, 3
				};
				xLayer = new int[12];
				yLayer = new int[12]
				{
					yO, yO, yO - 26, yO - 26, yO - 40, yO - 40, yO - 62, yO - 230, yO - 230, yO - 230,
					yO - 230, yBg_Truoc
				};
				skycolor = new int[4]
				{
					4135191,
					5646642,
					7550506,
					16213817
				};
				y_colorLayer = new int[4]
				{
					yO,
					yO - 26,
					yO - 40,
					yBg_Truoc
				};
				// Upper bands for the first three colors run from the camera top down to these y
				// values.
				y_colorLayer_phiatren = new int[3]
				{
					yO - 280,
					yO - 249,
					yO - 241
				};
				colorBg = 9458242;
				ySkyLine = yO - 130;
				break;
			case 13:
				yO = GameCanvas.loadmap.maxHMap - dy;
				nSmallImg = 28;
				small_imgLayer = new sbyte[28]
				{
					0, 0, 1, 2, 3, 3, 3, 3, 3, 3,
					3, 4, 5, 5, 5, 5, 5, 5, 6, 7,
					7, 8, 8, 9, 10, 11, 12, 13
				};
				smallImgSpeed = new int[14]
				{
					3, 4, 4, 5, 5, 6, 6, 0, 0, 0,
					0, 0, 0, 3
				};
				xLayer = new int[14]
				{
					0, -10, 0, 30, 0, 155, 20, 0, 0, 0,
					0, 0, 0, 0
				};
				yLayer = new int[14]
				{
					yO + 20, yO - 40, yO - 90, yO - 100, yO - 120, yO - 145, yO - 155, yO - 190, yO, yO,
					yO, yO, yO, yO - 150
				};
				skycolor = new int[5]
				{
					2566942,
					3356711,
					4541493,
					5594688,
					6318664
				};
				y_colorLayer = new int[5]
				{
					yO + 20,
					yO - 40,
					yO - 90,
					yO - 120,
					yO - 155
				};
				ySkyLine = yO - 200;
				skyLineColor = new int[2] { 6909771, 8555101 };
				imgSun = mImage.createImage("/bg/b13_sun_0.png");
				sunX = MotherCanvas.w * 2;
				sunX = MotherCanvas.hw;
				sunY = ySkyLine - 120;
				cloudLayer = new int[3][]
				{
					new int[2] { 7, 8 },
					new int[2] { 9, 10 },
					new int[2] { 11, 12 }
				};
				cloudLayer_xy = new int[3][]
				{
					new int[2] { 0, ySkyLine - 180 },
					new int[2] { -20, ySkyLine - 120 },
					new int[2] { -30, ySkyLine - 70 }
				};
				cloudLayer_min_xy = new int[3][]
				{
					new int[2] { 200, 30 },
					new int[2] { 100, 20 },
					new int[2] { 50, 10 }
				};
				EffectManager.vBgAnimateEffect.addElement(new AnimateEffect(16, (sbyte)CRes.random(1, 3), ySkyLine));
				colorBg = 6909771;
				break;
			case 12:
				// Lowering dy by 20 moves yO 20 px further down, and the front baseline moves 15
				// px up. Type 12 is also the only type for which updateBg runs thunder.
				dy -= 20;
				colorThunder = 7420244;
				yO = GameCanvas.loadmap.maxHMap - dy;
				yBg_Truoc -= 15;
				nSmallImg = 14;
				small_imgLayer = new sbyte[14]
				{
					0, 0, 1, 1, 2, 2, 3, 4, 4, 5,
					5, 6, 6, 7
				};
				// padding is a second baseline 290 px above yO for the upper layers 4 to 7.
				int padding = yO - 290;
				smallImgSpeed = new int[8] { 3, 4, 5, 6, 3, 4, 5, 6 };
				xLayer = new int[8] { 0, -20, -15, -30, -5, -10, -25, -10 };
				yLayer = new int[8]
				{
					yBg_Truoc,
					yO + 45,
					yO - 5,
					yO - 60,
					padding - 85,
					padding - 80,
					padding - 55,
					padding
				};
				ySkyLine = yO;
				skycolor = new int[8]
				{
					10909842,
					9397624,
					7030882,
					5911620,
					6701911,
					5978953,
					5058879,
					4138801
				};
				// Entries 0 to 3 draw bands downward, and entries 4 to 7 stay 0 so they draw none.
				// y_colorLayer_phiatren mirrors this, giving layers 4 to 7 bands that run from the
				// camera top down to their y.
				y_colorLayer = new int[8]
				{
					yBg_Truoc,
					yO + 45,
					yO - 5,
					yO - 60,
					0,
					0,
					0,
					0
				};
				y_colorLayer_phiatren = new int[8]
				{
					0,
					0,
					0,
					0,
					padding - 85,
					padding - 80,
					padding - 55,
					padding
				};
				colorBg = 4071727;
				// All eight layers scroll on their own, so types 12 is drawn through
				// paintBgLayer_move only, both in paintBg and in paintBg_TruocMap.
				bg_move = new int[8] { 0, 1, 2, 3, 4, 5, 6, 7 };
				bg_move_vmax = new int[8] { 1, 1, 1, 1, 1, 1, 1, 1 };
				EffectManager.vBgAnimateEffect.addElement(new AnimateEffect(7, (sbyte)CRes.random(2, 5), yLayer[7]));
				break;
			case 11:
				nSmallImg = 23;
				small_imgLayer = new sbyte[23]
				{
					0, 0, 0, 0, 0, 0, 0, 1, 1, 1,
					1, 1, 1, 2, 2, 2, 2, 2, 3, 3,
					3, 3, 3
				};
				smallImgSpeed = new int[4] { 3, 4, 5, 6 };
				xLayer = new int[4];
				yLayer = new int[4]
				{
					yO, yO - 35, yO - 60, yO - 90
				};
				ySkyLine = yO;
				skycolor = new int[4]
				{
					2239805,
					2374980,
					2443848,
					2774099
				};
				y_colorLayer = new int[4]
				{
					yO,
					yO - 35,
					yO - 60,
					yO - 90
				};
				y_colorLayer_phiatren = new int[4]
				{
					yO - 257,
					yO - 230 + 15,
					yO - 215,
					yO - 195
				};
				colorBg = 3431759;
				EffectManager.vBgAnimateEffect.addElement(new AnimateEffect(8, (sbyte)CRes.random(5), 0));
				break;
			case 10:
				// dy is replaced by 10 whatever the caller passed, so this layout ignores the
				// argument.
				dy = 10;
				yO = GameCanvas.loadmap.maxHMap - 4 * LoadMap.wTile - dy;
				EffectManager.vBgAnimateEffect.addElement(new AnimateEffect(2, (sbyte)CRes.random(5), 0));
				yBg_Truoc += 10;
				nSmallImg = 31;
				// Image 0 belongs to layer 1, and layer 0's images are listed at indices 22 to 24.
				// getDxImg offsets follow image indices, not layer order.
				small_imgLayer = new sbyte[31]
				{
					1, 1, 1, 1, 1, 2, 2, 2, 2, 2,
					3, 3, 3, 3, 3, 4, 4, 4, 5, 6,
					7, 7, 0, 0, 0, 8, 9, 10, 11, 12,
					13
				};
				smallImgSpeed = new int[8] { 3, 4, 4, 5, 6, 7, 7, 8 };
				xLayer = new int[8] { 0, -15, -5, -10, 0, 0, 0, 0 };
				yLayer = new int[8]
				{
					yBg_Truoc,
					yO,
					yO - 20,
					yO - 50,
					yO - 60,
					yO - 75,
					yO - 75,
					yO - 45
				};
				ySkyLine = yO - 220;
				skyLineColor = new int[2] { 13410682, 13408920 };
				// Six cloud rows; the last two start below the sky line, at +25 and +35 px.
				cloudLayer = new int[6][]
				{
					new int[1] { 10 },
					new int[1] { 11 },
					new int[1] { 13 },
					new int[1] { 12 },
					new int[1] { 8 },
					new int[1] { 9 }
				};
				cloudLayer_xy = new int[6][]
				{
					new int[2] { 0, ySkyLine - 170 },
					new int[2] { -20, ySkyLine - 100 },
					new int[2] { 0, ySkyLine - 60 },
					new int[2] { -20, ySkyLine - 20 },
					new int[2] { 10, ySkyLine + 25 },
					new int[2] { -10, ySkyLine + 35 }
				};
				cloudLayer_min_xy = new int[6][]
				{
					new int[2] { 230, 30 },
					new int[2] { 200, 30 },
					new int[2] { 250, 15 },
					new int[2] { 200, 15 },
					new int[2] { 30, 10 },
					new int[2] { 20, 5 }
				};
				colorBg = 13408920;
				break;
			case 9:
				nSmallImg = 16;
				// Ten images are mapped to layers; slots 10 to 15 are light frames (10/11, 12/13,
				// 14/15) reached directly by index.
				small_imgLayer = new sbyte[10] { 0, 0, 0, 0, 0, 0, 1, 1, 2, 2 };
				smallImgSpeed = new int[3] { 1, 1, 1 };
				xLayer = new int[3] { 15, 0, 0 };
				yLayer = new int[3]
				{
					yO, yO - 50, yO - 10
				};
				y_colorLayer = new int[3]
				{
					yO, yO, yO
				};
				ySkyLine = yO - 50;
				skyLineColor = new int[2] { 5093285, 4502690 };
				small_LightLayer = new sbyte[3] { 10, 12, 14 };
				// The light row sits 10 px below the sky line; paintBg draws it with paintLight
				// type 1, so the beams run upward.
				createLight(ySkyLine + 10);
				EffectManager.vBgAnimateEffect.addElement(new AnimateEffect(19, (sbyte)CRes.random(5), 0));
				colorBg = 5093285;
				break;
			case 8:
				EffectManager.vBgAnimateEffect.addElement(new AnimateEffect(5, (sbyte)CRes.random(5), 0));
				yO = GameCanvas.loadmap.maxHMap - dy;
				nSmallImg = 30;
				// Images 0 to 23 are mapped to layers, and slots 24 to 29 are the light frames
				// named in small_LightLayer below.
				small_imgLayer = new sbyte[24]
				{
					0, 0, 0, 1, 1, 1, 1, 1, 1, 2,
					2, 2, 3, 3, 4, 4, 5, 5, 6, 6,
					7, 8, 9, 10
				};
				smallImgSpeed = new int[8] { 3, 3, 4, 4, 5, 5, 6, 3 };
				xLayer = new int[8] { 0, 70, 0, 245, 0, 6, 0, 0 };
				yLayer = new int[8]
				{
					yO, yO, yO - 47, yO - 47, yO - 63, yO - 70, yO - 80, yO - 145
				};
				skycolor = new int[4]
				{
					7184559,
					9618111,
					10998465,
					11590843
				};
				y_colorLayer = new int[4]
				{
					yO,
					yO - 47,
					yO - 63,
					yO - 80
				};
				ySkyLine = yO - 155;
				skyLineColor = new int[2] { 12447439, 13757915 };
				small_LightLayer = new sbyte[3] { 24, 26, 28 };
				createLight(ySkyLine + 10);
				cloudLayer = new int[3][]
				{
					new int[1] { 8 },
					new int[1] { 9 },
					new int[1] { 10 }
				};
				cloudLayer_xy = new int[3][]
				{
					new int[2] { 0, ySkyLine - 170 },
					new int[2] { -20, ySkyLine - 100 },
					new int[2] { 0, ySkyLine - 60 }
				};
				cloudLayer_min_xy = new int[3][]
				{
					new int[2] { 230, 30 },
					new int[2] { 200, 20 },
					new int[2] { 150, 15 }
				};
				colorBg = 12447439;
				break;
			case 7:
				nSmallImg = 26;
				small_imgLayer = new sbyte[26]
				{
					0, 0, 1, 2, 2, 2, 2, 2, 3, 3,
					4, 5, 6, 6, 5, 6, 5, 7, 8, 8,
					9, 9, 9, 10, 11, 12
				};
				smallImgSpeed = new int[11]
				{
					3, 4, 4, 4, 5, 5, 5, 6, 6, 3,
					0
				};
				xLayer = new int[11]
				{
					0, 0, 0, 0, 0, 20, 20, 0, 50, 0,
					0
				};
				// Layer 9 uses an absolute y of 23 instead of an offset from yO; it is drawn only
				// in paintBg_TruocMap.
				yLayer = new int[11]
				{
					yO, yO - 40, yO - 43, yO - 43, yO - 52, yO - 65, yO - 65, yO - 65, yO - 80, 23,
					yO - 108
				};
				skycolor = new int[4]
				{
					1446674,
					3287849,
					4734010,
					5983562
				};
				y_colorLayer = new int[4]
				{
					yO,
					yO - 40,
					yO - 52,
					yO - 65
				};
				ySkyLine = yO - 150;
				skyLineColor = new int[2] { 6377806, 7627101 };
				imgSun = mImage.createImage("/bg/b7_sun_0.png");
				sunX = MotherCanvas.w * 2;
				sunX = MotherCanvas.hw;
				sunY = ySkyLine - 50;
				cloudLayer = new int[2][]
				{
					new int[1] { 11 },
					new int[1] { 12 }
				};
				cloudLayer_xy = new int[2][]
				{
					new int[2] { 0, ySkyLine - 50 },
					new int[2] { -20, ySkyLine - 100 }
				};
				cloudLayer_min_xy = new int[2][]
				{
					new int[2] { 200, 30 },
					new int[2] { 100, 30 }
				};
				colorBg = 6377806;
				break;
			case 5:
				yO = GameCanvas.loadmap.maxHMap - 200 - dy;
				yBg_Truoc = GameCanvas.loadmap.maxHMap - 3 * LoadMap.wTile;
				nSmallImg = 16;
				small_imgLayer = new sbyte[16]
				{
					0, 11, 1, 2, 3, 4, 5, 6, 7, 8,
					9, 10, 12, 13, 14, 15
				};
				smallImgSpeed = new int[13]
				{
					3, 4, 4, 4, 5, 5, 6, 6, 6, 3,
					3, 3, 3
				};
				xLayer = new int[13]
				{
					0, 550, 300, 0, 30, 150, 20, 0, 0, 0,
					0, 0, 0
				};
				yLayer = new int[13]
				{
					yBg_Truoc, yO + 110, yO + 110, yO + 115, yO + 80, yO + 85, yO + 45, yO + 40, yO + 35, yO + 143,
					yO + 143 + 37, yBg_Truoc + 22, yO + 30
				};
				ySkyLine = yO + 30;
				skyLineColor = new int[2] { 16373676, 16710110 };
				imgSun = mImage.createImage("/bg/b5_sun_0.png");
				// This sun is centred on the map width instead of the screen.
				sunX = GameCanvas.loadmap.maxWMap / 2;
				sunY = ySkyLine - 25;
				cloudLayer = new int[3][]
				{
					new int[1] { 13 },
					new int[1] { 14 },
					new int[1] { 15 }
				};
				cloudLayer_xy = new int[3][]
				{
					new int[2] { 0, ySkyLine - 200 },
					new int[2] { -20, ySkyLine - 150 },
					new int[2] { -20, ySkyLine - 100 }
				};
				cloudLayer_min_xy = new int[3][]
				{
					new int[2] { 200, 30 },
					new int[2] { 120, 30 },
					new int[2] { 120, 30 }
				};
				// The two effect lists are painted at different depths: vBgAnimateEffect_2 right
				// after the far layer, before the clouds, and vBgAnimateEffect after the near
				// layers.
				EffectManager.vBgAnimateEffect_2.addElement(new AnimateEffect(15, (sbyte)CRes.random(5), ySkyLine - 100));
				EffectManager.vBgAnimateEffect.addElement(new AnimateEffect(18, (sbyte)CRes.random(5), yLayer[8]));
				colorBg = 16373676;
				break;
			case 4:
				EffectManager.vBgAnimateEffect.addElement(new AnimateEffect(6, (sbyte)CRes.random(5), 0));
				yO = GameCanvas.loadmap.maxHMap - dy;
				nSmallImg = 24;
				// Eighteen images are mapped to layers, and slots 18 to 23 are light frames.
				small_imgLayer = new sbyte[18]
				{
					0, 0, 0, 1, 1, 1, 2, 2, 3, 3,
					4, 5, 6, 7, 8, 9, 10, 11
				};
				smallImgSpeed = new int[9] { 3, 4, 5, 6, 3, 5, 6, 6, 3 };
				xLayer = new int[9] { 0, 0, 0, 0, 100, 50, 10, 150, 0 };
				yLayer = new int[9]
				{
					yO, yO - 60, yO - 80, yO - 100, yO - 60, yO - 100, yO - 115, yO - 115, yO - 180
				};
				skycolor = new int[4]
				{
					7172271,
					9609922,
					10994898,
					11590875
				};
				y_colorLayer = new int[4]
				{
					yO,
					yO - 60,
					yO - 80,
					yO - 100
				};
				ySkyLine = yO - 180;
				skyLineColor = new int[2] { 11395041, 13822701 };
				imgSun = mImage.createImage("/bg/b4_sun_0.png");
				sunX = MotherCanvas.w * 2;
				sunY = ySkyLine - 100;
				small_LightLayer = new sbyte[3] { 18, 20, 22 };
				createLight(ySkyLine - 40);
				cloudLayer = new int[3][]
				{
					new int[1] { 9 },
					new int[1] { 10 },
					new int[1] { 11 }
				};
				cloudLayer_xy = new int[3][]
				{
					new int[2] { 0, ySkyLine - 190 },
					new int[2] { -20, ySkyLine - 150 },
					new int[2] { -10, ySkyLine - 130 }
				};
				cloudLayer_min_xy = new int[3][]
				{
					new int[2] { 200, 30 },
					new int[2] { 120, 30 },
					new int[2] { 120, 30 }
				};
				colorBg = 11395041;
				break;
			case 3:
				nSmallImg = 6;
				// Type 3 has no sky line, bands or clouds; paintBg stacks its layers vertically in
				// repeated bands instead.
				small_imgLayer = new sbyte[6] { 0, 1, 2, 2, 3, 2 };
				smallImgSpeed = new int[4] { 1, 1, 1, 1 };
				xLayer = new int[4];
				yLayer = new int[4]
				{
					yO, yO - 20, yO - 21, yO - 21
				};
				colorBg = 3026991;
				break;
			case 2:
				dy -= 20;
				// yO is raised 150 px above the bottom, and the dy reduction above moves it 20 px
				// back down.
				yO = GameCanvas.loadmap.maxHMap - 150 - dy;
				EffectManager.vBgAnimateEffect.addElement(new AnimateEffect(20, (sbyte)CRes.random(5), 0));
				nSmallImg = 16;
				// Ten images are mapped to layers, and slots 10 to 15 are light frames.
				small_imgLayer = new sbyte[10] { 0, 0, 1, 2, 3, 4, 5, 6, 7, 7 };
				// Layers 0 and 7 have speed 0. Layer 0 is drawn by paintBgLayer_Hard_X at a fixed
				// tile column rather than repeated.
				smallImgSpeed = new int[8] { 0, 3, 3, 4, 4, 5, 5, 0 };
				xLayer = new int[8] { 0, 10, 60, 0, 130, 5, 45, 0 };
				yLayer = new int[8]
				{
					yO + 15, yO - 10, yO - 10, yO - 35, yO - 35, yO - 40, yO - 40, yO - 20
				};
				y_colorLayer = new int[8] { yO, yO, yO, yO, yO, yO, yO, yO };
				ySkyLine = yO - 150;
				skyLineColor = new int[2] { 35484, 30357 };
				small_LightLayer = new sbyte[3] { 10, 12, 14 };
				createLight(ySkyLine + 10);
				colorBg = 35484;
				break;
			case 1:
				EffectManager.vBgAnimateEffect.addElement(new AnimateEffect(4, (sbyte)CRes.random(5), 0));
				nSmallImg = 15;
				small_imgLayer = new sbyte[15]
				{
					0, 1, 1, 2, 2, 2, 3, 3, 4, 4,
					5, 5, 6, 6, 6
				};
				smallImgSpeed = new int[7] { 1, 2, 3, 4, 5, 1, 1 };
				xLayer = new int[7] { 0, 0, 0, -80, -46, 0, 20 };
				yLayer = new int[7]
				{
					yO, yO - 30, yO - 70, yO - 80, yO - 90, yO - 190, yO - 260
				};
				skycolor = new int[6]
				{
					4343859,
					5462080,
					6646866,
					9080439,
					11317139,
					5527367
				};
				// Band 5 has no downward part (0) and is drawn only through its upper band.
				y_colorLayer = new int[6]
				{
					yO,
					yO - 30,
					yO - 70,
					yO - 80,
					yO - 90,
					0
				};
				// Only bands 2 to 5 have an upper part, and paintBg asks for upper painting on
				// exactly those bands.
				y_colorLayer_phiatren = new int[6]
				{
					0,
					0,
					yO - 192,
					yO - 160,
					yO - 160,
					yO - 205
				};
				colorBg = 13225398;
				EffectManager.vBgAnimateEffect_2.addElement(new AnimateEffect(14, (sbyte)CRes.random(2, 5), yLayer[4] - 15));
				break;
			case 50:
				// Twelve image groups: loadImgBg reads b50_0_*, b50_1_* and so on in turn and
				// packs the images into 24 consecutive slots.
				nImgBg = 12;
				nSmallImg = 24;
				small_imgLayer = new sbyte[24]
				{
					0, 0, 0, 1, 1, 1, 2, 2, 2, 3,
					4, 4, 4, 5, 5, 5, 6, 7, 8, 8,
					9, 10, 11, 11
				};
				smallImgSpeed = new int[12]
				{
					1, 1, 1, 3, 3, 3, 5, 5, 5, 7,
					7, 7
				};
				xLayer = new int[12]
				{
					-10, 0, 270, 180, -30, -95, -50, 100, -10, 30,
					80, 0
				};
				yLayer = new int[12]
				{
					yO - 20, yO, yO - 20, yO - 40, yO - 40, yO - 15, yO - 40, yO - 40, yO - 20, yO - 50,
					yO - 50, yO - 35
				};
				skycolor = new int[4]
				{
					7188345,
					9945746,
					12243623,
					15003089
				};
				y_colorLayer = new int[4]
				{
					yO,
					yO - 15,
					yO - 30,
					yO - 45
				};
				// The sky line is a fixed world y at a third of the screen height instead of an
				// offset from yO.
				ySkyLine = MotherCanvas.h / 3;
				skyLineColor = new int[2] { 13885867, 15003089 };
				imgSun = mImage.createImage("/bg/b0_sun_0.png");
				sunX = MotherCanvas.w * 2;
				sunY = ySkyLine;
				break;
			}
			// With low graphics on, no images, offsets, moving layers or clouds are built, and
			// every paint path that needs them is skipped.
			if (!curLowGraphic)
			{
				// Images and derived offsets are rebuilt only when the type changes; a reload of
				// the same type keeps the previous arrays.
				if (lastBgType != typeBg)
				{
					lastBgType = typeBg;
					imgBg = new mImage[nSmallImg];
					bgW = new int[nSmallImg];
					bgH = new int[nSmallImg];
					dx_Img = new int[nSmallImg];
					dy_Img = new int[nSmallImg];
					// loopLayer is sized by the layer count of the new layout, while the image
					// arrays use nSmallImg.
					loopLayer = new int[xLayer.Length];
					// Must run first: getDxImg, getDyImg and setloopLayer all read bgW and bgH,
					// which loadImgBg fills.
					loadImgBg();
					getDxImg(typeBg);
					// Passing 0 makes every base offset 0 before the per-type values are applied.
					getDyImg(typeBg, 0);
					setloopLayer(typeBg);
				}
				// These run on every load, because clearMapBackGround emptied their lists, even
				// when the images were reused.
				create_bgMove();
				createCloud_nlayer();
			}
			if (!isPaintBg)
			{
				isPaintBg = true;
			}
		}
		catch (Exception e)
		{
			// Any failure in setup lands here; the remaining steps are skipped and isPaintBg is
			// left false.
			mSystem.printlnErr("Err mapBg:" + e.ToString());
		}
	}

	/// <summary>
	/// Scatters light points along one row at ylight, about 100 px apart with a random extra
	/// offset. For example, i = 3 puts a point between roughly 330 and 500 px. Each point takes a
	/// random head image from small_LightLayer.
	/// </summary>
	private static void createLight(int ylight)
	{
		int n = CRes.random(20, 50);
		// Caps the count for narrow maps: when the random count exceeds mapW, half of mapW is used
		// instead.
		if (n > GameCanvas.loadmap.mapW)
		{
			n = GameCanvas.loadmap.mapW / 2;
		}
		for (int i = 0; i < n; i++)
		{
			Point pLight = new Point();
			pLight.x = i * 100 + CRes.random(30, 200);
			pLight.y = ylight;
			pLight.frame = small_LightLayer[CRes.random(0, small_LightLayer.Length)];
			vecLight.addElement(pLight);
		}
	}

	/// <summary>
	/// Builds cloud rows from cloudLayer, cloudLayer_xy and cloudLayer_min_xy. Each row gets 20 to
	/// 30 points until one would start past the map width. Rows further down the list move less
	/// often.
	/// </summary>
	private static void createCloud_nlayer()
	{
		// Types that set no clouds leave cloudLayer null after clearMapBackGround, so nothing is
		// created.
		if (cloudLayer == null)
		{
			return;
		}
		int n = cloudLayer.Length;
		for (int j = 0; j < n; j++)
		{
			int n2 = CRes.random(20, 30);
			int minx = cloudLayer_min_xy[j][0];
			int miny = cloudLayer_min_xy[j][1];
			for (int i = 0; i < n2; i++)
			{
				Point p = new Point();
				// The step is i times a fresh random value. With minx 200, cloud 1 lands about 200
				// to 250 px from the row start and cloud 2 about 400 to 500 px.
				p.x = cloudLayer_xy[j][0] + i * CRes.random(minx, minx + 50);
				// The rest of the row is skipped once a cloud would start beyond the map's right
				// edge.
				if (p.x > GameCanvas.loadmap.maxWMap)
				{
					break;
				}
				p.y = cloudLayer_xy[j][1] + CRes.random(miny, miny + 50);
				// frame stores a layer number, not an image index; paintCloud_Layer draws every
				// image mapped to that layer.
				p.frame = cloudLayer[j][CRes.random(0, cloudLayer[j].Length)];
				// vx is used as a tick divisor: row 0 moves every tick, row 1 every 16 ticks and
				// row 2 every 31 ticks.
				p.vx = 1 + j * 15;
				vecCloud_Layer.addElement(p);
			}
		}
	}

	/// <summary>
	/// Loads background images into consecutive slots. For each group i it reads
	/// "/bg/b{type}_{i}_{k}.png" for k = 0, 1, … until a file is missing, then moves to the next
	/// group. Loading stops once nSmallImg slots are filled.
	/// </summary>
	private static void loadImgBg()
	{
		int j = 0;
		for (int i = 0; i < nImgBg; i++)
		{
			for (int k = 0; k < nSmallImg; k++)
			{
				// Stops when every slot is filled, even if a group has more files.
				if (j >= nSmallImg)
				{
					break;
				}
				path = "/bg/b" + typeBg + "_" + i + "_" + k + ".png";
				imgBg[j] = mImage.createImage(path);
				if (imgBg[j] != null)
				{
					bgW[j] = imgBg[j].getWidth();
					bgH[j] = imgBg[j].getHeight();
					j++;
					continue;
				}
				// The first missing file ends the group. Slots never filled stay null with width
				// and height 0.
				break;
			}
		}
	}

	/// <summary>
	/// Sets each image's horizontal offset within its layer after resetting all offsets to 0. Many
	/// offsets chain on cached widths so images sit side by side. For example, in type 4 image 1
	/// starts at bgW[0] and image 2 at bgW[0] + bgW[1], and setloopLayer repeats that strip every
	/// bgW[0] + bgW[1] + bgW[2] px.
	/// </summary>
	private static void getDxImg(sbyte typeBg)
	{
		for (int i = 0; i < dx_Img.Length; i++)
		{
			dx_Img[i] = 0;
		}
		switch (typeBg)
		{
		// These types keep every offset at 0; their images are positioned by their own layers.
		case 18:
		case 19:
			break;
		case 17:
			dx_Img[4] = 0;
			dx_Img[5] = dx_Img[4] - 157;
			dx_Img[6] = dx_Img[4] - 111;
			dx_Img[7] = dx_Img[4] - 96;
			dx_Img[8] = dx_Img[4] - 18;
			dx_Img[9] = dx_Img[4] - 157;
			dx_Img[10] = dx_Img[4] - 77;
			dx_Img[11] = dx_Img[4] - 35;
			dx_Img[12] = dx_Img[4] + 35;
			break;
		case 16:
			dx_Img[2] = 0;
			dx_Img[3] = dx_Img[2] + bgW[2];
			dx_Img[4] = dx_Img[3] + 11;
			break;
		case 15:
			dx_Img[0] = 0;
			dx_Img[1] = dx_Img[0] + bgW[0];
			dx_Img[2] = dx_Img[1] + bgW[1];
			dx_Img[3] = dx_Img[2] + 28;
			// Slots 28 to 31 act as small joins; getDyImg stacks the neighbouring images on their
			// heights.
			dx_Img[28] = dx_Img[3] - 13;
			// Images 6, 5 and 4 are laid out leftward from 0, each ending where the next one
			// starts.
			dx_Img[6] = -bgW[6];
			dx_Img[5] = dx_Img[6] - bgW[5];
			dx_Img[4] = dx_Img[5] - bgW[4];
			dx_Img[7] = dx_Img[4] + 9;
			dx_Img[29] = dx_Img[7] + 5;
			dx_Img[8] = dx_Img[6] - 250;
			dx_Img[9] = dx_Img[8] + 14;
			dx_Img[27] = dx_Img[8] + bgW[8];
			dx_Img[30] = dx_Img[9] + 13;
			dx_Img[12] = dx_Img[0] + 285;
			// The chained assignment gives images 10 and 11 the same x, just right of image 12.
			dx_Img[10] = (dx_Img[11] = dx_Img[12] + bgW[12]);
			dx_Img[31] = dx_Img[11];
			dx_Img[13] = 0;
			dx_Img[14] = dx_Img[13] + bgW[13];
			dx_Img[15] = dx_Img[13] + bgW[13] + bgW[14];
			dx_Img[18] = 0;
			dx_Img[19] = dx_Img[18] + bgW[18];
			dx_Img[20] = dx_Img[18] + bgW[18] + bgW[19];
			dx_Img[21] = dx_Img[18] + bgW[18] + bgW[19] + bgW[20];
			break;
		case 14:
			dx_Img[0] = 0;
			dx_Img[1] = dx_Img[0] + bgW[0];
			dx_Img[5] = dx_Img[0];
			dx_Img[6] = dx_Img[5] + bgW[5];
			dx_Img[2] = 0;
			dx_Img[3] = dx_Img[2] + 18;
			dx_Img[4] = dx_Img[2] + 58;
			dx_Img[7] = 0;
			dx_Img[8] = dx_Img[7] + bgW[8];
			dx_Img[12] = dx_Img[7];
			dx_Img[13] = dx_Img[12] + bgW[12];
			dx_Img[9] = 0;
			dx_Img[10] = dx_Img[9] + 11;
			dx_Img[11] = dx_Img[9] + 9;
			dx_Img[14] = 0;
			dx_Img[15] = dx_Img[14] + bgW[14];
			dx_Img[19] = dx_Img[14];
			dx_Img[20] = dx_Img[19] + bgW[19];
			dx_Img[16] = 0;
			dx_Img[17] = dx_Img[16] + 11;
			dx_Img[18] = dx_Img[16] + 5;
			break;
		case 13:
			dx_Img[0] = 0;
			dx_Img[1] = dx_Img[0] + bgW[0];
			dx_Img[4] = 0;
			dx_Img[5] = dx_Img[4] + 86;
			dx_Img[6] = dx_Img[4] + 144;
			dx_Img[7] = dx_Img[4] + 229;
			dx_Img[8] = dx_Img[4] + 274;
			dx_Img[9] = dx_Img[4] + 428;
			dx_Img[10] = dx_Img[4] + 500;
			dx_Img[12] = 0;
			dx_Img[13] = dx_Img[12] + 42;
			dx_Img[14] = dx_Img[12] + 80;
			dx_Img[15] = dx_Img[12] + 113;
			dx_Img[16] = dx_Img[12] + 160;
			dx_Img[17] = dx_Img[12] + 248;
			dx_Img[19] = 0;
			dx_Img[20] = dx_Img[19] + bgW[19];
			dx_Img[21] = 0;
			dx_Img[22] = dx_Img[21] + bgW[21];
			break;
		case 12:
			dx_Img[0] = 0;
			dx_Img[1] = dx_Img[0] + bgW[0];
			dx_Img[2] = 0;
			dx_Img[3] = dx_Img[2] + bgW[2];
			dx_Img[4] = 0;
			dx_Img[5] = dx_Img[4] + bgW[4];
			dx_Img[7] = 0;
			dx_Img[8] = dx_Img[7] + bgW[7];
			dx_Img[9] = 0;
			dx_Img[10] = dx_Img[9] + bgW[9];
			dx_Img[11] = 0;
			dx_Img[12] = dx_Img[11] + bgW[11];
			break;
		case 11:
			dx_Img[0] = 0;
			dx_Img[1] = dx_Img[0] + bgW[0];
			dx_Img[2] = dx_Img[1] + bgW[1];
			dx_Img[3] = dx_Img[2] + 20;
			dx_Img[4] = dx_Img[2] + 1;
			dx_Img[6] = dx_Img[4] - bgW[6];
			dx_Img[5] = dx_Img[6] - bgW[5];
			dx_Img[7] = 0;
			dx_Img[8] = dx_Img[7] + bgW[7];
			dx_Img[9] = dx_Img[8] + bgW[8];
			dx_Img[10] = dx_Img[8] + 26;
			dx_Img[11] = dx_Img[10] - 38;
			dx_Img[12] = dx_Img[11] + bgW[11] + 20;
			dx_Img[13] = 0;
			dx_Img[16] = dx_Img[13] - bgW[16];
			dx_Img[15] = dx_Img[16] + 16;
			dx_Img[14] = dx_Img[16] - 16;
			dx_Img[17] = dx_Img[14] + bgW[14];
			dx_Img[18] = 0;
			dx_Img[21] = dx_Img[18] + bgW[18];
			dx_Img[18] = 0;
			dx_Img[21] = dx_Img[18] + bgW[18];
			dx_Img[20] = dx_Img[21] + 14;
			dx_Img[19] = dx_Img[20] - 32;
			dx_Img[22] = dx_Img[19] - bgW[22];
			break;
		case 10:
			dx_Img[0] = 0;
			dx_Img[1] = dx_Img[0] + 160;
			dx_Img[2] = dx_Img[0] + 240;
			dx_Img[3] = dx_Img[0] + 97;
			dx_Img[4] = dx_Img[0] + 293;
			dx_Img[5] = 0;
			dx_Img[6] = dx_Img[5] - 94;
			dx_Img[7] = dx_Img[5] + 113;
			dx_Img[8] = dx_Img[5] + 66;
			dx_Img[9] = dx_Img[5] - 47;
			dx_Img[10] = 0;
			dx_Img[11] = dx_Img[10] + 58;
			dx_Img[12] = dx_Img[10] + 87;
			dx_Img[13] = dx_Img[10] + 127;
			dx_Img[14] = dx_Img[10] + 121;
			dx_Img[15] = 0;
			dx_Img[16] = dx_Img[15] - 22;
			dx_Img[17] = dx_Img[15] + 35;
			dx_Img[22] = 0;
			dx_Img[23] = dx_Img[22] + 50;
			dx_Img[24] = dx_Img[22] - 85;
			break;
		case 9:
			dx_Img[0] = 0;
			dx_Img[1] = dx_Img[0] + 25;
			dx_Img[2] = dx_Img[0] + 170;
			dx_Img[3] = dx_Img[0] + 115;
			dx_Img[4] = dx_Img[0] + 172;
			dx_Img[5] = dx_Img[0] + 65;
			dx_Img[6] = 0;
			dx_Img[7] = dx_Img[6] + bgW[6];
			dx_Img[10] = 10;
			dx_Img[11] = 5;
			dx_Img[12] = 10;
			dx_Img[13] = 5;
			dx_Img[14] = 10;
			dx_Img[15] = 5;
			break;
		case 8:
			dx_Img[0] = 0;
			dx_Img[1] = dx_Img[0] + bgW[0];
			dx_Img[2] = dx_Img[0] + bgW[0] + bgW[1];
			dx_Img[3] = 0;
			dx_Img[4] = dx_Img[3] + 2;
			dx_Img[5] = dx_Img[3] + 89;
			dx_Img[6] = dx_Img[3] + 365;
			dx_Img[7] = dx_Img[6] - 10;
			dx_Img[8] = dx_Img[7] + bgW[7];
			dx_Img[9] = 0;
			dx_Img[10] = dx_Img[9] + bgW[10];
			dx_Img[11] = dx_Img[9] + bgW[10] + bgW[11];
			dx_Img[12] = 0;
			dx_Img[13] = dx_Img[12] + 363;
			dx_Img[14] = 0;
			dx_Img[15] = dx_Img[14] + bgW[14];
			dx_Img[16] = 0;
			dx_Img[17] = dx_Img[16] + 260;
			dx_Img[18] = 0;
			dx_Img[19] = dx_Img[18] + bgW[18];
			// Slots 24 to 29 are light frames. The even head shifts the beam start by 10 px, and
			// the odd segment shifts each following segment by 5 px in paintLight.
			dx_Img[24] = 10;
			dx_Img[25] = 5;
			dx_Img[26] = 10;
			dx_Img[27] = 5;
			dx_Img[28] = 10;
			dx_Img[29] = 5;
			break;
		case 7:
			dx_Img[0] = 0;
			dx_Img[1] = bgW[0];
			dx_Img[3] = 0;
			dx_Img[4] = dx_Img[3] + 64;
			dx_Img[5] = dx_Img[3] + 400;
			dx_Img[6] = dx_Img[3] + 200;
			dx_Img[7] = dx_Img[3] + 275;
			dx_Img[8] = dx_Img[3] + 230;
			dx_Img[9] = dx_Img[3] + 420;
			dx_Img[11] = 0;
			dx_Img[12] = dx_Img[11] + 24;
			dx_Img[13] = dx_Img[11] + 168;
			dx_Img[14] = dx_Img[11] + 137;
			dx_Img[15] = dx_Img[11] + 55;
			dx_Img[16] = dx_Img[11] + 98;
			dx_Img[18] = 0;
			dx_Img[19] = dx_Img[18] + 145;
			dx_Img[20] = 0;
			dx_Img[21] = dx_Img[20] + bgW[20];
			dx_Img[22] = dx_Img[21] + bgW[21];
			break;
		case 6:
			dx_Img[2] = 0;
			dx_Img[3] = dx_Img[2] - 28;
			dx_Img[4] = dx_Img[2] + 219;
			dx_Img[5] = dx_Img[4] - 53;
			dx_Img[6] = dx_Img[4] + 42;
			dx_Img[7] = 0;
			dx_Img[8] = dx_Img[7] + 192;
			dx_Img[9] = dx_Img[7] + 298;
			dx_Img[11] = 0;
			dx_Img[12] = dx_Img[11] - 18;
			dx_Img[13] = dx_Img[11] + 158;
			dx_Img[14] = dx_Img[13] - 36;
			dx_Img[15] = 0;
			dx_Img[16] = dx_Img[15] + 197;
			dx_Img[17] = dx_Img[15] + 377;
			dx_Img[19] = 0;
			dx_Img[20] = dx_Img[19] + 124;
			dx_Img[21] = 0;
			dx_Img[22] = dx_Img[21] + 92;
			dx_Img[23] = dx_Img[21] + 219;
			dx_Img[25] = 0;
			dx_Img[26] = dx_Img[25] - 90;
			dx_Img[27] = 0;
			dx_Img[28] = dx_Img[27] + 110;
			dx_Img[29] = dx_Img[27] + 197;
			break;
		case 5:
			break;
		case 4:
			dx_Img[0] = 0;
			dx_Img[1] = bgW[0];
			dx_Img[2] = bgW[0] + bgW[1];
			dx_Img[3] = 0;
			dx_Img[4] = bgW[3];
			dx_Img[5] = bgW[3] + bgW[4];
			dx_Img[6] = 0;
			dx_Img[7] = bgW[6];
			dx_Img[8] = 0;
			dx_Img[9] = bgW[8];
			dx_Img[18] = 10;
			dx_Img[19] = 5;
			dx_Img[20] = 10;
			dx_Img[21] = 5;
			dx_Img[22] = 10;
			dx_Img[23] = 5;
			break;
		case 3:
			dx_Img[2] = 0;
			dx_Img[3] = dx_Img[2] - 55;
			dx_Img[4] = dx_Img[2] - 39;
			dx_Img[5] = dx_Img[2] - 27;
			break;
		case 2:
			dx_Img[0] = 0;
			dx_Img[1] = bgW[0];
			dx_Img[10] = 10;
			dx_Img[11] = 5;
			dx_Img[12] = 10;
			dx_Img[13] = 5;
			dx_Img[14] = 10;
			dx_Img[15] = 5;
			break;
		case 1:
			dx_Img[1] = 0;
			dx_Img[2] = dx_Img[1] + bgW[1];
			dx_Img[3] = 0;
			dx_Img[4] = dx_Img[3] + bgW[3];
			dx_Img[5] = dx_Img[4] + bgW[4];
			dx_Img[6] = 0;
			dx_Img[7] = dx_Img[6] + bgW[6];
			dx_Img[8] = 0;
			dx_Img[9] = dx_Img[8] + bgW[8];
			dx_Img[10] = 0;
			dx_Img[11] = dx_Img[10] + bgW[10];
			dx_Img[12] = 0;
			dx_Img[13] = dx_Img[12] + 50;
			dx_Img[14] = dx_Img[12] + 120;
			break;
		case 0:
			dx_Img[0] = 0;
			dx_Img[1] = dx_Img[0] + 500;
			dx_Img[2] = dx_Img[1] + 14;
			dx_Img[3] = 0;
			dx_Img[4] = bgW[3];
			dx_Img[5] = bgW[3] + bgW[4];
			dx_Img[6] = 0;
			dx_Img[7] = bgW[6];
			dx_Img[8] = bgW[6] + bgW[7];
			dx_Img[9] = 0;
			dx_Img[10] = dx_Img[9] + 222;
			dx_Img[11] = 0;
			dx_Img[12] = bgW[11];
			dx_Img[14] = 0;
			dx_Img[14] = bgW[15];
			dx_Img[20] = 10;
			dx_Img[21] = 5;
			dx_Img[22] = 10;
			dx_Img[23] = 5;
			dx_Img[24] = 10;
			dx_Img[25] = 5;
			break;
		case 50:
			dx_Img[0] = 0;
			dx_Img[1] = bgW[0];
			dx_Img[2] = bgW[0] + 1;
			dx_Img[3] = 0;
			dx_Img[4] = bgW[3];
			dx_Img[5] = bgW[3] + bgW[4];
			dx_Img[6] = 0;
			dx_Img[7] = bgW[6];
			dx_Img[8] = bgW[6] - bgW[8] - 2;
			dx_Img[9] = 0;
			dx_Img[10] = 0;
			dx_Img[11] = bgW[10];
			dx_Img[12] = bgW[10] - 15;
			dx_Img[13] = 0;
			dx_Img[14] = bgW[13];
			dx_Img[15] = bgW[13] + bgW[14];
			dx_Img[16] = 0;
			dx_Img[17] = 0;
			dx_Img[18] = 0;
			dx_Img[19] = bgW[18];
			dx_Img[20] = 0;
			dx_Img[21] = 0;
			dx_Img[22] = 0;
			dx_Img[23] = bgW[22];
			break;
		}
	}

	/// <summary>
	/// Sets each layer's repeat period, first giving every layer 20, then per-type values. These
	/// are either fixed spacings or the summed widths of the images that make up the layer's strip,
	/// so the strip tiles without gaps.
	/// </summary>
	private static void setloopLayer(sbyte typeBg)
	{
		for (int i = 0; i < loopLayer.Length; i++)
		{
			loopLayer[i] = 20;
		}
		switch (typeBg)
		{
		case 18:
		case 19:
			loopLayer[0] = bgW[0];
			loopLayer[1] = 500;
			loopLayer[2] = 600;
			loopLayer[3] = 900;
			loopLayer[4] = 350;
			loopLayer[5] = 700;
			loopLayer[6] = 350;
			loopLayer[7] = 200;
			loopLayer[8] = 100;
			loopLayer[9] = bgW[10];
			loopLayer[10] = bgW[11];
			loopLayer[11] = bgW[1];
			loopLayer[12] = bgW[12];
			break;
		case 17:
			loopLayer[0] = bgW[0];
			loopLayer[1] = bgW[1];
			loopLayer[2] = bgW[2];
			loopLayer[3] = bgW[3];
			loopLayer[4] = 300;
			break;
		case 16:
			loopLayer[2] = bgW[2];
			loopLayer[3] = 312;
			loopLayer[4] = loopLayer[3];
			loopLayer[5] = bgW[5];
			loopLayer[6] = bgW[6];
			loopLayer[7] = 350;
			// The chained assignment gives layers 8 to 12 the same period, the width of image 8.
			loopLayer[8] = (loopLayer[9] = (loopLayer[10] = (loopLayer[11] = (loopLayer[12] = bgW[8]))));
			break;
		case 15:
			loopLayer[4] = bgW[13] + bgW[14] + bgW[15];
			loopLayer[5] = bgW[16];
			loopLayer[6] = bgW[17];
			loopLayer[7] = bgW[18] + bgW[19] + bgW[20] + bgW[21];
			loopLayer[10] = bgW[26];
			break;
		case 14:
			loopLayer[0] = bgW[0] + bgW[1];
			loopLayer[1] = 400;
			loopLayer[2] = bgW[7] + bgW[8];
			loopLayer[3] = 320;
			loopLayer[4] = bgW[14] + bgW[15];
			loopLayer[5] = 300;
			loopLayer[6] = bgW[21];
			loopLayer[7] = 230;
			loopLayer[8] = 500;
			loopLayer[9] = 300;
			loopLayer[10] = 400;
			loopLayer[11] = bgW[27];
			break;
		case 13:
			loopLayer[0] = bgW[0] + bgW[1];
			loopLayer[1] = bgW[2];
			loopLayer[2] = bgW[3];
			loopLayer[3] = 700;
			loopLayer[4] = bgW[11];
			loopLayer[5] = 620;
			loopLayer[6] = 282;
			loopLayer[13] = bgW[27];
			break;
		case 12:
			loopLayer[0] = bgW[0] + bgW[1];
			loopLayer[1] = bgW[2] + bgW[3];
			loopLayer[2] = bgW[4] + bgW[5];
			loopLayer[3] = bgW[6];
			loopLayer[4] = bgW[7] + bgW[8];
			loopLayer[5] = bgW[9] + bgW[10];
			loopLayer[6] = bgW[11] + bgW[12];
			loopLayer[7] = bgW[13];
			break;
		case 11:
			loopLayer[0] = bgW[4] + bgW[5] + bgW[6];
			loopLayer[1] = bgW[7] + bgW[8] + bgW[9];
			loopLayer[2] = bgW[13] + bgW[16];
			loopLayer[3] = bgW[18] + bgW[21];
			break;
		case 10:
			loopLayer[0] = 190;
			loopLayer[1] = 200;
			loopLayer[2] = 160;
			loopLayer[3] = 150;
			loopLayer[4] = 82;
			loopLayer[6] = bgW[19];
			loopLayer[7] = bgW[20];
			break;
		case 9:
			loopLayer[0] = 300;
			loopLayer[1] = bgW[6] + bgW[7];
			loopLayer[2] = bgW[8];
			break;
		case 8:
			loopLayer[0] = bgW[0] + bgW[1] + bgW[2];
			loopLayer[1] = 720;
			loopLayer[2] = bgW[9] + bgW[10] + bgW[11] - 1;
			loopLayer[3] = 800;
			loopLayer[4] = bgW[14] + bgW[15];
			loopLayer[5] = 550;
			loopLayer[6] = bgW[18] + bgW[19];
			loopLayer[7] = bgW[20];
			break;
		case 7:
			loopLayer[0] = bgW[0] + bgW[1];
			loopLayer[1] = bgW[2];
			loopLayer[2] = 624;
			loopLayer[3] = 624;
			loopLayer[4] = bgW[10];
			loopLayer[5] = 300;
			loopLayer[6] = 300;
			loopLayer[7] = bgW[17];
			loopLayer[8] = 200;
			loopLayer[9] = bgW[20] + bgW[21] + bgW[22];
			loopLayer[10] = bgW[23];
			break;
		case 6:
			loopLayer[0] = bgW[0];
			loopLayer[1] = bgW[1];
			loopLayer[2] = 420;
			loopLayer[3] = 430;
			loopLayer[4] = bgW[10];
			loopLayer[5] = 390;
			loopLayer[6] = 450;
			loopLayer[7] = bgW[18];
			loopLayer[8] = 280;
			loopLayer[9] = 350;
			loopLayer[10] = bgW[24];
			loopLayer[11] = 380;
			loopLayer[12] = 280;
			break;
		case 5:
			loopLayer[0] = bgW[0];
			loopLayer[1] = 500;
			loopLayer[2] = 600;
			loopLayer[3] = 900;
			loopLayer[4] = 350;
			loopLayer[5] = 700;
			loopLayer[6] = 350;
			loopLayer[7] = 200;
			loopLayer[8] = 100;
			loopLayer[9] = bgW[10];
			loopLayer[10] = bgW[11];
			loopLayer[11] = bgW[1];
			loopLayer[12] = bgW[12];
			break;
		case 4:
			loopLayer[0] = bgW[0] + bgW[1] + bgW[2];
			loopLayer[1] = bgW[3] + bgW[4] + bgW[5];
			loopLayer[2] = bgW[6] + bgW[7];
			loopLayer[3] = bgW[8] + bgW[9];
			loopLayer[4] = 500;
			loopLayer[5] = 350;
			loopLayer[6] = 200;
			loopLayer[7] = 150;
			loopLayer[8] = bgW[14];
			break;
		case 3:
			loopLayer[0] = bgW[0];
			loopLayer[1] = bgW[1];
			loopLayer[2] = 70;
			loopLayer[3] = 70;
			break;
		case 2:
			loopLayer[1] = 350;
			loopLayer[2] = 500;
			loopLayer[3] = 200;
			loopLayer[4] = 150;
			loopLayer[5] = 50;
			loopLayer[6] = 80;
			loopLayer[7] = bgW[9];
			break;
		case 1:
			loopLayer[0] = bgW[0];
			loopLayer[1] = bgW[1] + bgW[2];
			loopLayer[2] = bgW[3] + bgW[4] + bgW[5];
			loopLayer[3] = bgW[6] + bgW[7];
			loopLayer[4] = bgW[8] + bgW[9];
			loopLayer[5] = bgW[10] + bgW[11];
			loopLayer[6] = 250;
			break;
		case 0:
			loopLayer[0] = 960;
			loopLayer[1] = bgW[3] + bgW[4] + bgW[5];
			loopLayer[2] = bgW[6] + bgW[7] + bgW[8];
			loopLayer[3] = 960;
			loopLayer[4] = bgW[11] + bgW[12];
			loopLayer[5] = 400;
			loopLayer[6] = bgW[14] + bgW[15];
			loopLayer[7] = bgW[16];
			break;
		case 50:
			loopLayer[0] = 550;
			loopLayer[1] = bgW[3] + bgW[4] + bgW[5];
			loopLayer[2] = 900;
			loopLayer[3] = 310;
			loopLayer[4] = 300;
			loopLayer[5] = bgW[13] + bgW[14] + bgW[15];
			loopLayer[6] = 350;
			loopLayer[7] = 200;
			loopLayer[8] = bgW[18] + bgW[19];
			loopLayer[9] = 100;
			loopLayer[10] = 80;
			loopLayer[11] = bgW[22] + bgW[23];
			break;
		}
	}

	/// <summary>
	/// Sets each image's vertical offset: every entry first gets -dy, then per-type values. Because
	/// most draws anchor at the bottom-left, subtracting the heights below an image stacks it on
	/// top of them; for example, with bgH[12] = 30 and bgH[11] = 20, type 16 gives image 11 an
	/// offset of -30 and image 10 an offset of -50.
	/// </summary>
	private static void getDyImg(sbyte typeBg, int dy)
	{
		for (int i = 0; i < dy_Img.Length; i++)
		{
			dy_Img[i] = -dy;
		}
		switch (typeBg)
		{
		case 18:
		case 19:
			break;
		case 17:
			dy_Img[4] = -dy;
			dy_Img[5] = dy_Img[4] - 37;
			dy_Img[6] = dy_Img[4] - 40;
			dy_Img[7] = dy_Img[4] - 32;
			dy_Img[8] = dy_Img[4] - 30;
			dy_Img[9] = dy_Img[4] - 40;
			dy_Img[10] = dy_Img[4] - 30;
			dy_Img[11] = dy_Img[4] - 60;
			dy_Img[12] = dy_Img[4] - 60;
			break;
		case 16:
			// Image 4 sits on top of image 3.
			dy_Img[4] = dy_Img[3] - bgH[3];
			dy_Img[12] = -dy;
			dy_Img[11] = dy_Img[12] - bgH[12];
			dy_Img[10] = dy_Img[11] - bgH[11];
			dy_Img[9] = dy_Img[10] - bgH[10];
			dy_Img[8] = dy_Img[9] - bgH[9];
			break;
		case 15:
			dy_Img[28] = -dy;
			dy_Img[3] = dy_Img[28] - bgH[28];
			dy_Img[2] = dy_Img[3] - bgH[3];
			dy_Img[1] = dy_Img[2] - 15;
			dy_Img[0] = dy_Img[2] - 8;
			dy_Img[29] = -dy;
			dy_Img[7] = dy_Img[29] - bgH[29];
			// Images 4 and 5 share one offset, on top of image 7.
			dy_Img[4] = (dy_Img[5] = dy_Img[7] - bgH[7]);
			dy_Img[6] = dy_Img[5] + 5;
			dy_Img[30] = -dy;
			dy_Img[9] = dy_Img[30] - bgH[30];
			dy_Img[8] = dy_Img[9] - bgH[9];
			dy_Img[27] = dy_Img[9] - 151;
			dy_Img[31] = -dy;
			dy_Img[11] = dy_Img[31] - bgH[31];
			dy_Img[10] = dy_Img[11] - bgH[11];
			dy_Img[12] = dy_Img[11] - 116;
			break;
		case 14:
			dy_Img[0] = (dy_Img[1] = -dy);
			dy_Img[5] = dy_Img[0] - 205;
			// Image 6 is aligned so its bottom edge matches the bottom edge of image 5 offset by
			// bgH[6] - bgH[5].
			dy_Img[6] = dy_Img[5] - bgH[5] + bgH[6];
			dy_Img[2] = -dy;
			dy_Img[3] = dy_Img[2] - bgH[2];
			dy_Img[4] = dy_Img[3] - bgH[3];
			dy_Img[7] = (dy_Img[8] = -dy);
			dy_Img[12] = dy_Img[7] - 169;
			dy_Img[13] = dy_Img[12] - bgH[12] + bgH[13];
			dy_Img[9] = -dy;
			dy_Img[10] = dy_Img[9] - bgH[9];
			dy_Img[11] = dy_Img[10] - bgH[10];
			dy_Img[14] = (dy_Img[15] = -dy);
			dy_Img[19] = dy_Img[14] - 169;
			dy_Img[20] = dy_Img[19] - bgH[19] + bgH[20];
			dy_Img[16] = -dy;
			dy_Img[17] = dy_Img[16] - bgH[16];
			dy_Img[18] = dy_Img[17] - bgH[17];
			dy_Img[22] = -dy;
			dy_Img[21] = dy_Img[22] - bgH[22];
			break;
		case 13:
			dy_Img[4] = -dy;
			dy_Img[5] = dy_Img[4] - 2;
			dy_Img[6] = dy_Img[4] - 14;
			dy_Img[7] = dy_Img[4] - 14;
			dy_Img[8] = dy_Img[4] - 8;
			dy_Img[9] = dy_Img[4] - 11;
			dy_Img[10] = dy_Img[4] - 8;
			dy_Img[12] = -dy;
			dy_Img[13] = dy_Img[12];
			dy_Img[14] = dy_Img[12] - 6;
			dy_Img[15] = dy_Img[12] - 7;
			dy_Img[16] = dy_Img[12] - 3;
			dy_Img[17] = dy_Img[12] - 3;
			dy_Img[19] = -dy;
			dy_Img[20] = dy_Img[19] - 12;
			dy_Img[21] = -dy;
			dy_Img[22] = dy_Img[22] - 9;
			break;
		case 12:
			break;
		case 11:
			dy_Img[0] = (dy_Img[1] = (dy_Img[2] = -dy));
			dy_Img[3] = dy_Img[2] - bgH[2];
			dy_Img[4] = dy_Img[3] - bgH[3];
			dy_Img[5] = dy_Img[4] - bgH[4] + bgH[5];
			dy_Img[6] = dy_Img[4] - bgH[4] + bgH[6];
			dy_Img[7] = (dy_Img[8] = (dy_Img[9] = -dy));
			dy_Img[10] = dy_Img[8] - bgH[8];
			dy_Img[11] = dy_Img[10] - bgH[10];
			dy_Img[12] = dy_Img[11] - bgH[11] + bgH[12];
			dy_Img[13] = (dy_Img[16] = -dy);
			dy_Img[15] = dy_Img[16] - bgH[16];
			dy_Img[14] = dy_Img[15] - bgH[15];
			dy_Img[17] = dy_Img[14] - bgH[14] + bgH[17];
			dy_Img[18] = (dy_Img[21] = -dy);
			dy_Img[20] = dy_Img[21] - bgH[21];
			dy_Img[19] = dy_Img[20] - bgH[20];
			dy_Img[22] = dy_Img[19] - bgH[19] + bgH[22];
			break;
		case 10:
			dy_Img[0] = -dy;
			dy_Img[1] = dy_Img[0];
			dy_Img[2] = dy_Img[0] - 15;
			dy_Img[3] = dy_Img[0];
			dy_Img[4] = dy_Img[0] - 5;
			dy_Img[5] = -dy;
			dy_Img[6] = dy_Img[5] - 24;
			dy_Img[7] = dy_Img[5] - 36;
			dy_Img[8] = dy_Img[5] + 5;
			dy_Img[9] = dy_Img[5] - 6;
			dy_Img[10] = -dy;
			dy_Img[11] = dy_Img[10];
			dy_Img[12] = dy_Img[10] + 6;
			dy_Img[13] = dy_Img[10] + 8;
			dy_Img[14] = dy_Img[10] - 8;
			dy_Img[15] = -dy;
			dy_Img[16] = dy_Img[15] - 6;
			dy_Img[17] = dy_Img[15] - 2;
			dy_Img[21] = -dy;
			dy_Img[20] = dy_Img[21] - bgH[21];
			dy_Img[22] = -dy;
			dy_Img[23] = dy_Img[22] - 12;
			dy_Img[24] = dy_Img[22] + 5;
			break;
		case 9:
			dy_Img[0] = -dy;
			dy_Img[1] = dy_Img[0] - 26;
			dy_Img[2] = dy_Img[0] - 30;
			dy_Img[3] = dy_Img[0] + 7;
			dy_Img[4] = dy_Img[0] - 11;
			dy_Img[5] = dy_Img[0] - 28;
			dy_Img[9] = -dy;
			dy_Img[8] = dy_Img[9] - bgH[9];
			break;
		case 8:
			dy_Img[3] = -dy;
			// Images 4, 5 and 7 hang from half of image 3's height.
			dy_Img[4] = dy_Img[3] - bgH[3] / 2 + 1;
			dy_Img[5] = dy_Img[3] - bgH[3] / 2 + 24;
			dy_Img[6] = dy_Img[3] - 7;
			dy_Img[7] = dy_Img[3] - bgH[3] / 2;
			dy_Img[8] = dy_Img[7];
			dy_Img[16] = -dy;
			dy_Img[17] = dy_Img[16] - 5;
			break;
		case 7:
			dy_Img[3] = -dy;
			dy_Img[4] = dy_Img[3] + 11;
			dy_Img[5] = dy_Img[3] + 17;
			dy_Img[6] = dy_Img[3] + 2;
			dy_Img[7] = dy_Img[3] - 3;
			dy_Img[8] = dy_Img[3] - 2;
			dy_Img[9] = dy_Img[3] - 7;
			dy_Img[11] = -dy;
			dy_Img[12] = dy_Img[11] + 4;
			dy_Img[13] = dy_Img[11];
			dy_Img[14] = dy_Img[11];
			dy_Img[15] = dy_Img[11];
			dy_Img[16] = dy_Img[11] - 4;
			dy_Img[18] = -dy;
			dy_Img[19] = dy_Img[18] - 3;
			dy_Img[20] = -dy;
			dy_Img[21] = dy_Img[20] + 9;
			dy_Img[22] = dy_Img[20] + 12;
			break;
		case 6:
			dy_Img[2] = -dy;
			dy_Img[3] = dy_Img[2] - bgH[2];
			dy_Img[4] = dy_Img[2] - 21;
			dy_Img[5] = dy_Img[4] - bgH[4];
			dy_Img[6] = dy_Img[4] - bgH[4];
			dy_Img[7] = -dy;
			dy_Img[8] = dy_Img[7] + 4;
			dy_Img[9] = dy_Img[7];
			dy_Img[11] = -dy;
			dy_Img[12] = dy_Img[11] - bgH[11];
			dy_Img[13] = dy_Img[11] - 14;
			dy_Img[14] = dy_Img[13] - bgH[13];
			dy_Img[19] = -dy;
			dy_Img[20] = dy_Img[19] - 5;
			dy_Img[21] = -dy;
			dy_Img[22] = dy_Img[21] + 1;
			dy_Img[23] = dy_Img[21] + 1;
			dy_Img[25] = -dy;
			dy_Img[26] = dy_Img[25] - 5;
			dy_Img[27] = -dy;
			dy_Img[28] = dy_Img[27] + 1;
			dy_Img[29] = dy_Img[27];
			break;
		case 5:
			break;
		case 4:
			break;
		case 3:
			dy_Img[2] = -dy;
			dy_Img[3] = dy_Img[2];
			dy_Img[4] = dy_Img[2] - 36;
			dy_Img[5] = dy_Img[2] - bgH[2];
			break;
		case 2:
			dy_Img[9] = -dy;
			dy_Img[8] = dy_Img[9] - bgH[9];
			break;
		case 1:
			dy_Img[14] = -dy;
			dy_Img[13] = dy_Img[14] - 13;
			dy_Img[12] = dy_Img[14] - 20;
			break;
		case 0:
			dy_Img[1] = -dy;
			dy_Img[2] = dy_Img[1] - bgH[1];
			break;
		case 50:
			dy_Img[2] = -dy;
			dy_Img[1] = dy_Img[2] - bgH[2];
			dy_Img[0] = dy_Img[1] + 7;
			dy_Img[3] = (dy_Img[4] = (dy_Img[5] = -dy));
			dy_Img[8] = -dy;
			dy_Img[7] = dy_Img[8] - bgH[8] + 22;
			dy_Img[6] = dy_Img[8] - bgH[8];
			dy_Img[9] = -dy;
			dy_Img[12] = -dy;
			dy_Img[11] = dy_Img[12] - bgH[12] + 10;
			dy_Img[10] = dy_Img[12] - bgH[12];
			dy_Img[13] = (dy_Img[14] = (dy_Img[15] = -dy));
			dy_Img[16] = -dy;
			dy_Img[17] = -dy;
			dy_Img[18] = (dy_Img[19] = -dy);
			dy_Img[20] = -dy;
			dy_Img[21] = -dy;
			dy_Img[22] = (dy_Img[23] = -dy);
			break;
		}
	}

	/// <summary>
	/// Draws every image of a layer as an animated sheet split into nFrame equal horizontal strips,
	/// stacked vertically. The strip shown is (f / tickFrame) % nFrame. For example, with tickFrame
	/// 20 and nFrame 2, f = 45 shows strip 0 and f = 25 shows strip 1, starting bgH / 2 px down the
	/// sheet. A non-zero xFix draws one copy at (xFix, yFix); otherwise the layer repeats across
	/// the map.
	/// </summary>
	public static void paintBgLayer_Animation(mGraphics g, int layer, int nFrame, int tickFrame, int deltaY, int xFix, int yFix, bool isFill)
	{
		try
		{
			int xo = MainScreen.cameraMain.xCam;
			int deltamaxY = getMaxDeltaY(deltaY);
			// Images are scanned from the highest index down, so lower-indexed images of a layer
			// are drawn last and end up on top.
			for (int si = small_imgLayer.Length - 1; si >= 0; si--)
			{
				if (small_imgLayer[si] != layer)
				{
					continue;
				}
				// A fixed position bypasses parallax and repetition entirely.
				if (xFix != 0)
				{
					int x = xFix;
					int y = yFix - deltamaxY;
					if (GameScreen.setIsInScreen(x, y, imgBg[si].getWidth(), imgBg[si].getHeight()))
					{
						g.drawRegion(imgBg[si], 0, f / tickFrame % nFrame * bgH[si] / nFrame, bgW[si], bgH[si] / nFrame, 0, x, y, mGraphics.BOTTOM | mGraphics.LEFT);
					}
					continue;
				}
				// Parallax: for example, xCam 800 with shift 3 gives 100, so the layer starts 100
				// px left of its origin.
				int bgSpeed = ((smallImgSpeed[layer] > 0) ? (xo >> smallImgSpeed[layer]) : 0);
				int count = -bgSpeed + xLayer[layer];
				// Repeats the layer every loopLayer[layer] px until the map width is passed. For
				// example, a start of -100, a period of 350 and a width of 1200 draw copies at
				// -100, 250, 600 and 950.
				while (count < GameCanvas.loadmap.maxWMap)
				{
					int x2 = count + dx_Img[si];
					int y2 = yLayer[layer] + dy_Img[si] - deltamaxY;
					// A positive yFix replaces the layer baseline while keeping the image offset.
					if (yFix > 0)
					{
						y2 = yFix + dy_Img[si] - deltamaxY;
					}
					if (isFill)
					{
						// Counts strips down to the map bottom. For example, maxHMap 600, y2 400,
						// bgH 80 and nFrame 2 give (600 - 400 + 80) / 40 + 1 = 8 strips, each
						// drawn one strip height lower.
						int numfill = (GameCanvas.loadmap.maxHMap - y2 + bgH[si]) / (bgH[si] / nFrame) + 1;
						if (numfill < 1)
						{
							numfill = 1;
						}
						for (int i = 0; i < numfill; i++)
						{
							if (GameScreen.setIsInScreen(x2, y2, imgBg[si].getWidth(), imgBg[si].getHeight()))
							{
								g.drawRegion(imgBg[si], 0, f / tickFrame % nFrame * bgH[si] / nFrame, bgW[si], bgH[si] / nFrame, 0, x2, y2 + i * (bgH[si] / nFrame), mGraphics.BOTTOM | mGraphics.LEFT);
							}
						}
					}
					else if (GameScreen.setIsInScreen(x2, y2, imgBg[si].getWidth(), imgBg[si].getHeight()))
					{
						g.drawRegion(imgBg[si], 0, f / tickFrame % nFrame * bgH[si] / nFrame, bgW[si], bgH[si] / nFrame, 0, x2, y2, mGraphics.BOTTOM | mGraphics.LEFT);
					}
					count += loopLayer[layer];
				}
			}
		}
		catch (Exception e)
		{
			mSystem.printlnErr("Err paintBgLayer_new:" + e.ToString());
		}
	}

	/// <summary>
	/// Variant of paintBgLayer_Animation that plays in bursts. A burst starts whenever f is a
	/// multiple of tickFrame and runs until frametam reaches nFrame * 4 * nLoop - 1; each strip
	/// lasts 4 calls. frametam and addEff are shared and advanced once per call, so calling the
	/// method several times in one paint speeds the burst up.
	/// </summary>
	public static void paintBgLayer_Animation_timeAct(mGraphics g, int layer, int nFrame, int tickFrame, int nLoop, int deltaY, int xFix, int yFix, int yAdd, bool isFill)
	{
		try
		{
			int nFrame2 = 4;
			// For example, tickFrame 50 restarts a burst each time f reaches a multiple of 50,
			// which also resets a burst still in progress.
			if (f % tickFrame == 0)
			{
				addEff = true;
				frametam = 0;
			}
			if (addEff)
			{
				frametam++;
				// With nFrame 3 and nLoop 10, the burst ends after 3 * 40 - 1 = 119 steps and the
				// first strip shows again.
				if (frametam >= nFrame * (nFrame2 * nLoop) - 1)
				{
					frametam = 0;
					addEff = false;
				}
			}
			int xo = MainScreen.cameraMain.xCam;
			int deltamaxY = getMaxDeltaY(deltaY);
			for (int si = small_imgLayer.Length - 1; si >= 0; si--)
			{
				if (small_imgLayer[si] != layer)
				{
					continue;
				}
				if (xFix != 0)
				{
					int x = xFix;
					int y = yFix - deltamaxY;
					if (GameScreen.setIsInScreen(x, y, imgBg[si].getWidth(), imgBg[si].getHeight()))
					{
						g.drawRegion(imgBg[si], 0, frametam / nFrame2 % nFrame * bgH[si] / nFrame, bgW[si], bgH[si] / nFrame, 0, x, y, mGraphics.BOTTOM | mGraphics.LEFT);
					}
					continue;
				}
				int bgSpeed = ((smallImgSpeed[layer] > 0) ? (xo >> smallImgSpeed[layer]) : 0);
				int count = -bgSpeed + xLayer[layer];
				while (count < GameCanvas.loadmap.maxWMap)
				{
					int x2 = count + dx_Img[si];
					// yAdd lifts the whole layer; type 3 uses it to stack copies in bands.
					int y2 = yLayer[layer] + dy_Img[si] - deltamaxY - yAdd;
					// Any yFix other than -1 and 0 becomes an absolute baseline; negative values
					// are made positive first.
					if (yFix != -1 && yFix != 0)
					{
						yFix = CRes.abs(yFix);
						y2 = yFix + dy_Img[si] - deltamaxY - yAdd;
					}
					if (isFill)
					{
						int numfill = (GameCanvas.loadmap.maxHMap - y2 + bgH[si]) / (bgH[si] / nFrame) + 1;
						if (numfill < 1)
						{
							numfill = 1;
						}
						for (int i = 0; i < numfill; i++)
						{
							if (GameScreen.setIsInScreen(x2, y2, imgBg[si].getWidth(), imgBg[si].getHeight()))
							{
								g.drawRegion(imgBg[si], 0, frametam / nFrame2 % nFrame * bgH[si] / nFrame, bgW[si], bgH[si] / nFrame, 0, x2, y2 + i * (bgH[si] / nFrame), mGraphics.BOTTOM | mGraphics.LEFT);
							}
						}
					}
					else if (GameScreen.setIsInScreen(x2, y2, imgBg[si].getWidth(), imgBg[si].getHeight()))
					{
						g.drawRegion(imgBg[si], 0, frametam / nFrame2 % nFrame * bgH[si] / nFrame, bgW[si], bgH[si] / nFrame, 0, x2, y2, mGraphics.BOTTOM | mGraphics.LEFT);
					}
					count += loopLayer[layer];
				}
			}
		}
		catch (Exception e)
		{
			mSystem.printlnErr("Err paintBgLayer_new:" + e.ToString());
		}
	}

	/// <summary>
	/// Builds self-scrolling copies for each layer in bg_move. Each image of the layer gets maxWMap
	/// / loopLayer + 1 copies spaced one period apart, plus a wrap distance covering all copies.
	/// For example, a map width of 1200 and a period of 350 give 4 copies and a wrap distance of
	/// 1400. It reads loopLayer and the offsets, so it needs them set first.
	/// </summary>
	public static void create_bgMove()
	{
		// Null for every type except 12 and 16, because clearMapBackGround resets it on each load.
		if (bg_move == null)
		{
			return;
		}
		vecBgMove = new mVector[bg_move.Length];
		for (int k = 0; k < bg_move.Length; k++)
		{
			vecBgMove[k] = new mVector();
			for (int i = 0; i < small_imgLayer.Length; i++)
			{
				if (small_imgLayer[i] != bg_move[k])
				{
					continue;
				}
				int num = GameCanvas.loadmap.maxWMap / loopLayer[bg_move[k]] + 1;
				int num2 = num * loopLayer[bg_move[k]];
				for (int j = 0; j < num; j++)
				{
					Point p = new Point();
					p.vx = bg_move_vmax[k];
					p.x = xLayer[bg_move[k]] + dx_Img[i] + j * loopLayer[bg_move[k]];
					p.y = yLayer[bg_move[k]] + dy_Img[i];
					// frame holds the image index to draw, while ftam holds the layer number that
					// paintBgLayer_move filters on.
					p.frame = i;
					p.toX = num2;
					p.ftam = bg_move[k];
					vecBgMove[k].addElement(p);
				}
			}
		}
	}

	/// <summary>
	/// Draws and advances the self-scrolling copies of one layer. Each copy keeps its own counter
	/// in p.f, wrapping from 101 back to 0, and steps left by vx whenever that counter is a
	/// multiple of updTime. A copy that leaves the left edge is moved right by its wrap distance so
	/// it follows the last copy.
	/// </summary>
	public static void paintBgLayer_move(mGraphics g, int layer, int deltaY, int anchor, int updTime)
	{
		try
		{
			int xo = MainScreen.cameraMain.xCam;
			int deltamaxY = getMaxDeltaY(deltaY);
			for (int k = 0; k < vecBgMove.Length; k++)
			{
				if (vecBgMove[k] == null)
				{
					continue;
				}
				for (int i = 0; i < vecBgMove[k].size(); i++)
				{
					Point p = (Point)vecBgMove[k].elementAt(i);
					if (p.ftam != layer)
					{
						continue;
					}
					p.f++;
					if (p.f > 100)
					{
						p.f = 0;
					}
					// updTime sets the pace: 1 moves the copy on every call, and 20 moves it on
					// one call in 20.
					if (p.f % updTime == 0)
					{
						p.x -= (int)p.vx;
					}
					// The camera term is added here, while the other layer painters subtract it.
					int x = p.x + ((smallImgSpeed[p.ftam] > 0) ? (xo >> smallImgSpeed[p.ftam]) : 0);
					int y = p.y - deltamaxY;
					int anch = mGraphics.BOTTOM | mGraphics.LEFT;
					// An anchor of -1 switches the draw to anchor 0 instead of the bottom-left.
					if (anchor == -1)
					{
						anch = 0;
					}
					if (GameScreen.setIsInScreen(x, y, imgBg[p.frame].getWidth(), imgBg[p.frame].getHeight()))
					{
						g.drawImage(imgBg[p.frame], x, y, anch);
					}
					// The copy is re-queued once its right edge passes x 0, so the chain never
					// runs out.
					if (x + bgW[p.frame] < 0)
					{
						p.x += p.toX;
					}
				}
			}
		}
		catch (Exception e)
		{
			mSystem.printlnErr("Err paintBgLayer_move:" + e.ToString());
		}
	}

	/// <summary>
	/// Repeats a layer's images across the map like paintBgLayer_new, but lifts them by yAdd so the
	/// same layer can be drawn again higher up; type 3 uses this to stack bands.
	/// </summary>
	public static void paintBgLayer_loopY(mGraphics g, int layer, int deltaY, int yFix, int yAdd)
	{
		try
		{
			int xo = MainScreen.cameraMain.xCam;
			int deltamaxY = getMaxDeltaY(deltaY);
			for (int si = small_imgLayer.Length - 1; si >= 0; si--)
			{
				if (small_imgLayer[si] != layer)
				{
					continue;
				}
				int bgSpeed = ((smallImgSpeed[layer] > 0) ? (xo >> smallImgSpeed[layer]) : 0);
				int count = -bgSpeed + xLayer[layer];
				while (count < GameCanvas.loadmap.maxWMap)
				{
					int x = count + dx_Img[si];
					// yAdd is subtracted after the camera-based shift, so each band keeps its
					// spacing.
					int y = yLayer[layer] + dy_Img[si] - deltamaxY - yAdd;
					if (yFix != -1 && yFix != 0)
					{
						yFix = CRes.abs(yFix);
						y = yFix + dy_Img[si] - deltamaxY - yAdd;
					}
					int anch = mGraphics.BOTTOM | mGraphics.LEFT;
					// A yFix of -1 keeps the layer baseline but switches to anchor 0.
					if (yFix == -1)
					{
						anch = 0;
					}
					if (GameScreen.setIsInScreen(x, y, imgBg[si].getWidth(), imgBg[si].getHeight()))
					{
						g.drawImage(imgBg[si], x, y, anch);
					}
					count += loopLayer[layer];
				}
			}
		}
		catch (Exception e)
		{
			mSystem.printlnErr("Err paintBgLayer_loopY:" + e.ToString());
		}
	}

	/// <summary>
	/// Standard layer painter: repeats each image of the layer across the map with parallax. yFix
	/// selects the placement: 0 keeps the layer baseline, 1 moves it down 1 px, -1 switches to
	/// anchor 0, and any other value becomes an absolute baseline after being made positive.
	/// </summary>
	public static void paintBgLayer_new(mGraphics g, int layer, int deltaY, int yFix)
	{
		try
		{
			int xo = MainScreen.cameraMain.xCam;
			int deltamaxY = getMaxDeltaY(deltaY);
			for (int si = small_imgLayer.Length - 1; si >= 0; si--)
			{
				if (small_imgLayer[si] != layer)
				{
					continue;
				}
				int bgSpeed = ((smallImgSpeed[layer] > 0) ? (xo >> smallImgSpeed[layer]) : 0);
				int count = -bgSpeed + xLayer[layer];
				while (count < GameCanvas.loadmap.maxWMap)
				{
					int x = count + dx_Img[si];
					int y = yLayer[layer] + dy_Img[si] - deltamaxY;
					if (yFix != -1 && yFix != 0 && yFix != 1)
					{
						yFix = CRes.abs(yFix);
						y = yFix + dy_Img[si] - deltamaxY;
					}
					else if (yFix == 1)
					{
						// For yFix 1 the value itself is the shift, so the layer moves down by
						// exactly 1 px.
						y += yFix;
					}
					int anch = mGraphics.BOTTOM | mGraphics.LEFT;
					if (yFix == -1)
					{
						anch = 0;
					}
					if (GameScreen.setIsInScreen(x, y, imgBg[si].getWidth(), imgBg[si].getHeight()))
					{
						g.drawImage(imgBg[si], x, y, anch);
					}
					count += loopLayer[layer];
				}
			}
		}
		catch (Exception e)
		{
			mSystem.printlnErr("Err paintBgLayer_new:" + e.ToString());
		}
	}

	/// <summary>
	/// Like paintBgLayer_new, but each copy is also repeated downward to cover hpaint pixels of
	/// height.
	/// </summary>
	public static void paintBgLayer_fill(mGraphics g, int layer, int deltaY, int yFix, int hpaint)
	{
		try
		{
			int xo = MainScreen.cameraMain.xCam;
			int deltamaxY = getMaxDeltaY(deltaY);
			for (int si = small_imgLayer.Length - 1; si >= 0; si--)
			{
				if (small_imgLayer[si] != layer)
				{
					continue;
				}
				// Rounds hpaint / bgH up; for example, hpaint 250 with bgH 100 gives 3 rows.
				int nFill = ((hpaint % bgH[si] != 0) ? (hpaint / bgH[si] + 1) : (hpaint / bgH[si]));
				int bgSpeed = ((smallImgSpeed[layer] > 0) ? (xo >> smallImgSpeed[layer]) : 0);
				int count = -bgSpeed + xLayer[layer];
				while (count < GameCanvas.loadmap.maxWMap)
				{
					int x = count + dx_Img[si];
					int y = yLayer[layer] + dy_Img[si] - deltamaxY;
					if (yFix != -1 && yFix != 0)
					{
						yFix = CRes.abs(yFix);
						y = yFix + dy_Img[si] - deltamaxY;
					}
					int anch = mGraphics.BOTTOM | mGraphics.LEFT;
					if (yFix == -1)
					{
						anch = 0;
					}
					for (int i = 0; i < nFill; i++)
					{
						// Rows go downward from the anchor point one image height at a time.
						int hp = y + i * bgH[si];
						if (GameScreen.setIsInScreen(x, hp, imgBg[si].getWidth(), imgBg[si].getHeight()))
						{
							g.drawImage(imgBg[si], x, hp, anch);
						}
					}
					count += loopLayer[layer];
				}
			}
		}
		catch (Exception e)
		{
			mSystem.printlnErr("Err paintBgLayer_fill:" + e.ToString());
		}
	}

	/// <summary>
	/// Tiles one image, by index, over a w by h area starting at (x, y); each count is rounded up
	/// and is at least 1. It uses no parallax, only the capped vertical camera shift.
	/// </summary>
	public static void paintBgLayer_fill_with_img(mGraphics g, int img, int x, int y, int w, int h, int deltaX, int deltaY, int anchor)
	{
		try
		{
			int deltamaxY = getMaxDeltaY(deltaY);
			// For example, w 280 with an image width of 100 gives 3 columns.
			int numW = ((w % bgW[img] == 0) ? (w / bgW[img]) : (w / bgW[img] + 1));
			int numH = ((h % bgH[img] == 0) ? (h / bgH[img]) : (h / bgH[img] + 1));
			if (numW < 1)
			{
				numW = 1;
			}
			if (numH < 1)
			{
				numH = 1;
			}
			// Any anchor other than -1 becomes bottom-left; -1 becomes 0.
			anchor = ((anchor != -1) ? (mGraphics.BOTTOM | mGraphics.LEFT) : 0);
			for (int j = 0; j < numH; j++)
			{
				int hp = y + j * bgH[img] - deltamaxY;
				for (int i = 0; i < numW; i++)
				{
					int wd = x + i * bgW[img] - deltamaxY;
					if (GameScreen.setIsInScreen(wd, hp, bgW[img], bgH[img]))
					{
						g.drawImage(imgBg[img], wd, hp, anchor);
					}
				}
			}
		}
		catch (Exception e)
		{
			mSystem.printlnErr("Err paintBgLayer_fill_with_img:" + e.ToString());
		}
	}

	/// <summary>
	/// Draws each image of a layer once at world x xpaint plus its offset, with no parallax or
	/// repetition, applying transform trans to the whole image. Type 10 uses transform 2 for a
	/// second copy.
	/// </summary>
	public static void paintBgLayer_Hard_X(mGraphics g, int layer, int deltaY, int xpaint, int trans)
	{
		try
		{
			int deltamaxY = getMaxDeltaY(deltaY);
			for (int si = small_imgLayer.Length - 1; si >= 0; si--)
			{
				if (small_imgLayer[si] != layer)
				{
					continue;
				}
				int x = xpaint + dx_Img[si];
				int y = yLayer[layer] + dy_Img[si] - deltamaxY;
				if (GameScreen.setIsInScreen(x, y, imgBg[si].getWidth(), imgBg[si].getHeight()))
				{
					g.drawRegion(imgBg[si], 0, 0, bgW[si], bgH[si], trans, x, y, mGraphics.BOTTOM | mGraphics.LEFT);
				}
			}
		}
		catch (Exception e)
		{
			mSystem.printlnErr("Err paintBgLayer_Hard_X:" + e.ToString());
		}
	}

	/// <summary>
	/// Fills the view's columns with two sky colors split at ySkyLine, which moves up by the capped
	/// camera shift. For example, ySkyLine 200, yCam 320 and deltaY 5 give a split at 190. The top
	/// color runs from world y 0 to the split, and the lower color runs from the split for the full
	/// map height.
	/// </summary>
	public static void paintSkyLine(mGraphics g, int deltaY)
	{
		try
		{
			int deltaMaxY = getMaxDeltaY(deltaY);
			int xo = MainScreen.cameraMain.xCam;
			int hTop = ySkyLine - deltaMaxY;
			g.setColor(skyLineColor[0]);
			g.fillRect(xo, 0, MotherCanvas.w, hTop);
			g.setColor(skyLineColor[1]);
			g.fillRect(xo, hTop, MotherCanvas.w, GameCanvas.loadmap.maxHMap);
		}
		catch (Exception e)
		{
			mSystem.printlnErr("Err paintSkyLine:" + e.ToString());
		}
	}

	/// <summary>
	/// Draws each light point as a head image plus a column of beam segments. Type 0 hangs the
	/// beams below the head down to the map bottom. Type 1 raises them from the head up to the
	/// camera top, shifting each segment left by the segment's x offset.
	/// </summary>
	public static void paintLight(mGraphics g, int type, int deltaY)
	{
		try
		{
			int deltaMaxY = getMaxDeltaY(deltaY);
			for (int i = 0; i < vecLight.size(); i++)
			{
				Point p = (Point)vecLight.elementAt(i);
				if (type == 0)
				{
					// Segment count for type 0: for example, p.y 300, maxHMap 600 and segment
					// height 40 give 300 / 40 + 1 = 8 segments.
					p.ftam = CRes.abs(p.y - GameCanvas.loadmap.maxHMap) / bgH[p.frame + 1] + 1;
					if (p.ftam < 1)
					{
						p.ftam = 1;
					}
					for (int j = 0; j < p.ftam; j++)
					{
						// Segment j starts below the head, moved right by the head offset plus j
						// segment offsets and down by j segment heights, with a 3 px overlap.
						if (GameScreen.setIsInScreen(p.x + dx_Img[p.frame] + j * dx_Img[p.frame + 1], p.y + bgH[p.frame] + j * bgH[p.frame + 1] - 3 - deltaMaxY, imgBg[p.frame + 1].getWidth(), imgBg[p.frame + 1].getHeight()))
						{
							g.drawImage(imgBg[p.frame + 1], p.x + dx_Img[p.frame] + j * dx_Img[p.frame + 1], p.y + bgH[p.frame] + j * bgH[p.frame + 1] - 3 - deltaMaxY, 0);
						}
					}
					if (GameScreen.setIsInScreen(p.x, p.y - deltaMaxY, imgBg[p.frame].getWidth(), imgBg[p.frame].getHeight()))
					{
						g.drawImage(imgBg[p.frame], p.x, p.y - deltaMaxY, 0);
					}
				}
				else if (type == 1)
				{
					// Type 1 counts segments from the point's y to the camera top instead of to
					// the map bottom.
					p.ftam = CRes.abs(p.y - MainScreen.cameraMain.yCam) / bgH[p.frame + 1] + 1;
					if (p.ftam < 1)
					{
						p.ftam = 1;
					}
					for (int j = 0; j < p.ftam; j++)
					{
						// Segments are anchored bottom-left and climb one segment height each,
						// moving left by (j + 1) segment offsets.
						if (GameScreen.setIsInScreen(p.x - (j + 1) * dx_Img[p.frame + 1], p.y - j * bgH[p.frame + 1], imgBg[p.frame + 1].getWidth(), imgBg[p.frame + 1].getHeight()))
						{
							g.drawImage(imgBg[p.frame + 1], p.x - (j + 1) * dx_Img[p.frame + 1], p.y - j * bgH[p.frame + 1], mGraphics.BOTTOM | mGraphics.LEFT);
						}
					}
					if (GameScreen.setIsInScreen(p.x, p.y, imgBg[p.frame].getWidth(), imgBg[p.frame].getHeight()))
					{
						g.drawImage(imgBg[p.frame], p.x, p.y, 0);
					}
				}
			}
		}
		catch (Exception e)
		{
			mSystem.printlnErr("Err paintLight:" + e.ToString());
		}
	}

	/// <summary>
	/// Moves and draws every cloud point. A point steps 1 px each time gameTick is a multiple of
	/// its vx, so slower rows are further down the list. deltaX adds a parallax term of xCam
	/// &gt;&gt; deltaX, and each point draws every image of the layer stored in p.frame.
	/// </summary>
	public static void paintCloud_Layer(mGraphics g, int type, int deltaX, int deltaY)
	{
		try
		{
			// The type argument is overwritten with 1 here, so every cloud drifts left and the
			// type 0 branches below never run.
			type = 1;
			int xo = MainScreen.cameraMain.xCam;
			int deltamaxY = getMaxDeltaY(deltaY);
			for (int i = 0; i < vecCloud_Layer.size(); i++)
			{
				Point p = (Point)vecCloud_Layer.elementAt(i);
				if (GameCanvas.gameTick % p.vx == 0)
				{
					if (type == 0)
					{
						p.x++;
					}
					else
					{
						p.x--;
					}
				}
				int x = p.x + ((deltaX > 0) ? (xo >> deltaX) : 0);
				int y = p.y - deltamaxY;
				for (int si = small_imgLayer.Length - 1; si >= 0; si--)
				{
					// Every image mapped to the cloud's layer is drawn at the cloud's position
					// plus that image's own offsets.
					if (small_imgLayer[si] == p.frame && GameScreen.setIsInScreen(x + dx_Img[si], y + dy_Img[si], bgW[si], bgH[si]))
					{
						g.drawImage(imgBg[si], x + dx_Img[si], y + dy_Img[si], mGraphics.BOTTOM | mGraphics.LEFT);
					}
				}
				if (type == 0)
				{
					if (x > GameCanvas.loadmap.maxWMap)
					{
						p.x = -bgW[p.frame];
					}
				}
				else if (type == 1 && x + bgW[p.frame] < 0)
				{
					// A cloud whose right edge passes x 0 restarts at the map's right edge.
					p.x = GameCanvas.loadmap.maxWMap;
				}
			}
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err paintCloud_Layer:");
			mSystem.printlnErr(ex.StackTrace);
		}
	}

	/// <summary>
	/// Draws a separate pass for types 14, 12, 5 and 7; type 14 skips it on map id 25. It then
	/// draws the tile water when the current phuban info is type 2 and targets this map. With low
	/// graphics on, it draws nothing, including the water.
	/// </summary>
	public static void paintBg_TruocMap(mGraphics g)
	{
		if (curLowGraphic)
		{
			return;
		}
		switch (typeBg)
		{
		case 14:
			if (GameCanvas.loadmap.idMap != 25)
			{
				paintLayerSkyColor(g, 3, 0, false);
				paintBgLayer_Animation(g, 11, 2, 14, 0, 0, 0, false);
			}
			break;
		case 12:
			paintLayerSkyColor(g, 0, 5, false);
			// Layer 0 of type 12 scrolls on its own, moving on every call.
			paintBgLayer_move(g, 0, 5, 0, 1);
			break;
		case 10:
			break;
		case 5:
			paintBgLayer_new(g, 0, 0, 0);
			// Layer 11 is filled from its baseline to 22 px below the map bottom.
			paintBgLayer_fill(g, 11, 0, 0, GameCanvas.loadmap.maxHMap - yLayer[11] + 22);
			break;
		case 7:
			paintBgLayer_new(g, 9, 1, 0);
			break;
		}
		if (PaintInfoGameScreen.phuban_Info != null && PaintInfoGameScreen.phuban_Info.type_PB == 2 && PaintInfoGameScreen.phuban_Info.idmapPaint == GameCanvas.loadmap.idMap)
		{
			GameCanvas.loadmap.paintWater_TrcTile(g);
		}
	}

	/// <summary>
	/// Advances one tick: f counts up and wraps to 0 after 2000, which drives every frame
	/// calculation above. Effects update only with low graphics off, and thunder runs only for type
	/// 12.
	/// </summary>
	public static void updateBg()
	{
		f++;
		if (f > 2000)
		{
			f = 0;
		}
		if (!curLowGraphic)
		{
			EffectManager.vBgAnimateEffect.updateAll();
			EffectManager.vBgAnimateEffect_2.updateAll();
		}
		if (typeBg == 12)
		{
			addThunder(5);
		}
	}

	/// <summary>
	/// Thunder state machine, run only once timeNow has passed time_thunder. With flashes left,
	/// each flash shows for 4 calls and hides on the fifth, then the count drops. When none are
	/// left, the next burst is scheduled 2000 to 5000 timeNow units later with a random number of
	/// flashes, at least 3.
	/// </summary>
	public static void addThunder(int maxThunder)
	{
		if (GameCanvas.timeNow - time_thunder > 0)
		{
			if (nThunder > 0)
			{
				// tickthunder 1 to 4 sets ispaintThunder, and 5 clears it, resets the counter and
				// uses up one flash.
				tickthunder++;
				if (tickthunder < 5)
				{
					ispaintThunder = true;
				}
				else
				{
					ispaintThunder = false;
					tickthunder = 0;
					nThunder--;
				}
			}
			else
			{
				time_thunder = GameCanvas.timeNow + CRes.random(2000, 5000);
				nThunder = (short)CRes.random(maxThunder);
				// A small random draw is raised so a burst always has at least 3 flashes.
				if (nThunder < 3)
				{
					nThunder = 3;
				}
				tickthunder = 0;
			}
		}
	}

	/// <summary>
	/// Covers the whole camera view with the given color.
	/// </summary>
	public static void paintBgThunder(mGraphics g, int cl)
	{
		g.setColor(cl);
		g.fillRect(MainScreen.cameraMain.xCam, MainScreen.cameraMain.yCam, MotherCanvas.w, MotherCanvas.h);
	}

	/// <summary>
	/// Paints the backdrop back to front. The flat colorBg fill and any thunder flash come first.
	/// If painting is switched off, a plain fill is shown and DelayBlinkBackGround may switch it
	/// back on. Otherwise, with low graphics off, the per-type sequence draws sky, far layers,
	/// clouds and effects, then nearer layers and bands, each with its own vertical camera shift.
	/// </summary>
	public static void paintBg(mGraphics g)
	{
		if (colorBg != -1)
		{
			g.setColor(colorBg);
			g.fillRect(MainScreen.cameraMain.xCam, MainScreen.cameraMain.yCam, MotherCanvas.w, MotherCanvas.h);
			if (ispaintThunder)
			{
				paintBgThunder(g, colorThunder);
			}
		}
		// While isPaintBg is false, the plain fill covers the flat fill and the thunder, and the
		// layers are skipped for this frame.
		if (!isPaintBg)
		{
			g.setColor(15921908);
			g.fillRect(MainScreen.cameraMain.xCam, MainScreen.cameraMain.yCam, MotherCanvas.w, MotherCanvas.h);
			DelayBlinkBackGround();
			return;
		}
		if (!curLowGraphic)
		{
			switch (typeBg)
			{
			// Types 19, 18 and 5 start with the sky, the far layer 12, the second effect list and
			// the clouds, then draw animated layers 9 and 10, with layer 10 filled downward.
			case 19:
				paintSkyLine(g, 5);
				paintBgLayer_new(g, 12, 5, 0);
				EffectManager.vBgAnimateEffect_2.paint_lvPaint(g, -1);
				paintCloud_Layer(g, 0, 5, 5);
				paintBgLayer_Animation(g, 9, 2, 20, 5, 0, 0, false);
				paintBgLayer_Animation(g, 10, 2, 20, 4, 0, 0, true);
				paintBgLayer_new(g, 1, 5, 0);
				paintBgLayer_new(g, 2, 5, 0);
				paintBgLayer_new(g, 3, 5, 0);
				EffectManager.vBgAnimateEffect.paint_lvPaint(g, -1);
				paintBgLayer_new(g, 4, 5, 0);
				break;
			case 18:
				paintSkyLine(g, 5);
				paintBgLayer_new(g, 12, 5, 0);
				EffectManager.vBgAnimateEffect_2.paint_lvPaint(g, -1);
				paintCloud_Layer(g, 0, 5, 5);
				paintBgLayer_Animation(g, 9, 2, 20, 5, 0, 0, false);
				paintBgLayer_Animation(g, 10, 2, 20, 4, 0, 0, true);
				paintBgLayer_new(g, 6, 5, 0);
				paintBgLayer_new(g, 7, 5, 0);
				paintBgLayer_new(g, 8, 5, 0);
				paintBgLayer_Animation(g, 4, 4, 6, 5, 0, 0, false);
				paintBgLayer_new(g, 5, 5, 0);
				paintBgLayer_new(g, 1, 5, 0);
				paintBgLayer_new(g, 2, 5, 0);
				paintBgLayer_new(g, 3, 5, 0);
				EffectManager.vBgAnimateEffect.paint_lvPaint(g, -1);
				break;
			case 17:
				paintSkyLine(g, 5);
				paintBgLayer_new(g, 3, 2, 0);
				paintSun(g, 2, 1);
				paintCloud_Layer(g, 1, 5, 5);
				paintLayerSkyColor(g, 1, 2, false);
				paintBgLayer_new(g, 1, 2, 0);
				paintLayerSkyColor(g, 0, 1, false);
				paintBgLayer_new(g, 0, 1, 0);
				paintBgLayer_new(g, 4, 2, 0);
				EffectManager.vBgAnimateEffect.paint_lvPaint(g, -1);
				break;
			case 16:
			{
				// Type 16 draws its five self-scrolling strips first, each at its own interval,
				// then fills layer 0 to 50 px below the map bottom.
				paintSkyLine(g, 5);
				paintBgLayer_move(g, 8, 2, 0, 20);
				paintBgLayer_move(g, 9, 2, 0, 5);
				paintBgLayer_move(g, 10, 2, 0, 15);
				paintBgLayer_move(g, 11, 2, 0, 5);
				paintBgLayer_move(g, 12, 2, 0, 10);
				paintBgLayer_fill(g, 0, 2, 0, GameCanvas.loadmap.maxHMap - yLayer[0] + 50);
				paintBgLayer_new(g, 7, 2, 0);
				paintBgLayer_new(g, 6, 2, 0);
				paintBgLayer_new(g, 5, 2, 0);
				paintBgLayer_new(g, 2, 2, 0);
				paintBgLayer_new(g, 3, 2, 0);
				paintBgLayer_Animation(g, 4, 2, 8, 2, 0, 0, false);
				int px = 160;
				// py is the top edge of layer 1's bottom-anchored image, so the two animated
				// copies of layer 4 sit on top of it, at 10 and 88 px right of px.
				int py = yLayer[1] + dy_Img[1] - bgH[1];
				paintBgLayer_Animation(g, 4, 2, 8, 2, px + 10, py, false);
				paintBgLayer_Animation(g, 4, 2, 8, 2, px + 88, py, false);
				paintBgLayer_Hard_X(g, 1, 2, px, 0);
				break;
			}
			case 15:
			{
				paintSkyLine(g, 5);
				paintBgLayer_new(g, 10, 2, 0);
				paintLayerSkyColor(g, 3, 3, false);
				paintBgLayer_new(g, 7, 3, 0);
				paintLayerSkyColor(g, 2, 3, false);
				paintBgLayer_new(g, 6, 3, 0);
				paintCloud_Layer(g, 0, 5, 5);
				paintLayerSkyColor(g, 1, 3, false);
				paintBgLayer_new(g, 5, 3, 0);
				paintLayerSkyColor(g, 0, 3, false);
				paintBgLayer_new(g, 4, 3, 0);
				EffectManager.vBgAnimateEffect.paint_lvPaint(g, -1);
				// x holds the map width and y2 holds -150, which is used as the x of the left-hand
				// blocks. Each block is a solid fill reaching past the map bottom, shifted by yCam
				// >> 4 or yCam >> 5 with no cap, followed by a fixed image.
				int x = GameCanvas.loadmap.maxWMap;
				int y2 = -150;
				g.setColor(5655107);
				g.fillRect(x - 310, yLayer[2] - 290 - (MainScreen.cameraMain.yCam >> 4), 310, GameCanvas.loadmap.maxHMap + 5);
				paintBgLayer_fill_with_img(g, 12, x - 270, yLayer[2] - 270, 280, 10, 0, 4, 0);
				paintBgLayer_Hard_X(g, 2, 4, x, 0);
				g.fillRect(y2, yLayer[3] - 200 - (MainScreen.cameraMain.yCam >> 4), 320, GameCanvas.loadmap.maxHMap + 5);
				paintBgLayer_fill_with_img(g, 12, y2, yLayer[3] - 185, 280, 10, 0, 4, 0);
				paintBgLayer_Hard_X(g, 3, 4, y2, 0);
				g.setColor(5391163);
				g.fillRect(y2, yLayer[0] - 250 - (MainScreen.cameraMain.yCam >> 5), 270, GameCanvas.loadmap.maxHMap + 5);
				paintBgLayer_Hard_X(g, 0, 5, y2, 0);
				g.fillRect(x - 270, yLayer[1] - 240 - (MainScreen.cameraMain.yCam >> 5), 270, GameCanvas.loadmap.maxHMap + 5);
				paintBgLayer_Hard_X(g, 1, 5, x, 0);
				break;
			}
			// Type 14 has no sky line; its far layers are animated and filled downward, and its
			// bands also paint above.
			case 14:
				paintBgLayer_new(g, 9, 4, 0);
				paintBgLayer_new(g, 6, 4, 0);
				paintBgLayer_Animation(g, 10, 2, 8, 3, 0, 0, true);
				paintBgLayer_Animation(g, 9, 2, 5, 3, 0, 0, true);
				paintLayerSkyColor(g, 2, 3, true);
				paintBgLayer_new(g, 4, 3, 0);
				paintBgLayer_new(g, 5, 3, 0);
				paintBgLayer_Animation(g, 8, 2, 6, 2, 0, 0, true);
				paintBgLayer_Animation(g, 7, 2, 4, 2, 0, 0, true);
				paintLayerSkyColor(g, 1, 2, true);
				paintBgLayer_new(g, 2, 2, 0);
				paintBgLayer_new(g, 3, 2, 0);
				paintLayerSkyColor(g, 0, 1, true);
				paintBgLayer_new(g, 1, 1, 0);
				paintBgLayer_new(g, 0, 1, 0);
				break;
			case 13:
				paintSkyLine(g, 5);
				paintBgLayer_new(g, 13, 5, 0);
				paintSun(g, 2, 5);
				paintCloud_Layer(g, 1, 5, 5);
				paintLayerSkyColor(g, 4, 5, false);
				paintBgLayer_new(g, 6, 5, 0);
				paintLayerSkyColor(g, 3, 4, false);
				paintBgLayer_Animation(g, 4, 2, 20, 4, 0, 0, true);
				paintBgLayer_new(g, 5, 4, 0);
				paintLayerSkyColor(g, 2, 3, false);
				paintBgLayer_Animation(g, 2, 2, 15, 3, 0, 0, true);
				paintBgLayer_new(g, 3, 3, 0);
				paintLayerSkyColor(g, 1, 2, false);
				paintBgLayer_Animation(g, 1, 2, 10, 2, 0, 0, true);
				paintLayerSkyColor(g, 0, 1, false);
				paintBgLayer_new(g, 0, 1, 0);
				EffectManager.vBgAnimateEffect.paint_lvPaint(g, -1);
				break;
			// Type 12 draws only bands and self-scrolling layers. The upper layers 7 to 4 use
			// anchor 0 and fast intervals down to 1, and the lower ones use the bottom-left
			// anchor.
			case 12:
				paintLayerSkyColor(g, 4, 4, true);
				paintBgLayer_move(g, 7, 1, -1, 40);
				paintBgLayer_move(g, 6, 2, -1, 20);
				EffectManager.vBgAnimateEffect.paint_lvPaint(g, -1);
				paintBgLayer_move(g, 5, 3, -1, 2);
				paintBgLayer_move(g, 4, 4, -1, 1);
				paintLayerSkyColor(g, 3, 3, false);
				paintBgLayer_move(g, 3, 3, 0, 30);
				paintLayerSkyColor(g, 2, 2, false);
				paintBgLayer_move(g, 2, 2, 0, 20);
				paintLayerSkyColor(g, 1, 1, false);
				paintBgLayer_move(g, 1, 1, 0, 2);
				break;
			case 11:
				paintLayerSkyColor(g, 3, 4, true);
				paintBgLayer_new(g, 3, 4, 0);
				paintLayerSkyColor(g, 2, 3, true);
				paintBgLayer_new(g, 2, 3, 0);
				paintLayerSkyColor(g, 1, 2, true);
				paintBgLayer_new(g, 1, 2, 0);
				EffectManager.vBgAnimateEffect.paint_lvPaint(g, -1);
				paintLayerSkyColor(g, 0, 1, true);
				paintBgLayer_new(g, 0, 1, 0);
				break;
			case 10:
			{
				paintSkyLine(g, 5);
				paintBgLayer_new(g, 7, 5, 0);
				paintCloud_Layer(g, 0, 5, 5);
				paintBgLayer_new(g, 6, 0, 0);
				// Layer 5 is drawn once at x 675 and again, with transform 2, immediately to its
				// right, using the width of image 18.
				int px = 675;
				paintBgLayer_Hard_X(g, 5, 0, px, 0);
				paintBgLayer_Hard_X(g, 5, 0, px + bgW[18], 2);
				paintBgLayer_new(g, 4, 0, 0);
				paintBgLayer_new(g, 3, 0, 0);
				paintBgLayer_new(g, 2, 0, 0);
				paintBgLayer_new(g, 1, 0, 0);
				EffectManager.vBgAnimateEffect.paint_lvPaint(g, -1);
				break;
			}
			case 9:
				paintSkyLine(g, 5);
				paintBgLayer_new(g, 2, 5, 0);
				// Type 9's lights use paintLight type 1, so the beams rise from the row toward the
				// camera top.
				paintLight(g, 1, 2);
				paintBgLayer_new(g, 1, 5, 0);
				paintBgLayer_new(g, 0, 5, 0);
				EffectManager.vBgAnimateEffect.paint_lvPaint(g, -1);
				break;
			case 8:
				paintSkyLine(g, 5);
				paintBgLayer_new(g, 7, 5, 0);
				paintCloud_Layer(g, 0, 5, 5);
				paintLight(g, 0, 2);
				paintLayerSkyColor(g, 3, 5, false);
				paintLayerSkyColor(g, 2, 4, false);
				paintLayerSkyColor(g, 1, 3, false);
				paintBgLayer_new(g, 6, 5, 0);
				paintBgLayer_Animation(g, 5, 2, 17, 4, 0, 0, false);
				paintBgLayer_new(g, 4, 4, 0);
				paintBgLayer_Animation(g, 3, 2, 15, 3, 0, 0, false);
				paintBgLayer_new(g, 2, 3, 0);
				EffectManager.vBgAnimateEffect.paint_lvPaint(g, -1);
				paintLayerSkyColor(g, 0, 2, false);
				paintBgLayer_Animation(g, 1, 2, 10, 2, 0, 0, false);
				paintBgLayer_new(g, 0, 2, 0);
				break;
			case 7:
				paintSkyLine(g, 5);
				paintBgLayer_new(g, 10, 4, 0);
				paintSun(g, 2, 5);
				paintCloud_Layer(g, 0, 5, 5);
				paintLayerSkyColor(g, 3, 4, false);
				paintBgLayer_Animation(g, 7, 2, 25, 4, 0, 0, false);
				paintBgLayer_Animation(g, 8, 2, 15, 4, 0, 0, false);
				paintLayerSkyColor(g, 2, 3, false);
				paintBgLayer_Animation(g, 4, 2, 20, 3, 0, 0, false);
				paintBgLayer_Animation(g, 5, 2, 13, 3, 0, 0, false);
				paintBgLayer_new(g, 6, 3, 0);
				paintLayerSkyColor(g, 1, 2, false);
				paintBgLayer_Animation(g, 1, 2, 15, 2, 0, 0, false);
				paintBgLayer_Animation(g, 3, 2, 10, 2, 0, 0, false);
				paintBgLayer_new(g, 2, 2, 0);
				paintLayerSkyColor(g, 0, 1, false);
				paintBgLayer_new(g, 0, 1, 0);
				break;
			case 6:
				paintSkyLine(g, 5);
				paintBgLayer_new(g, 13, 5, 0);
				paintSun(g, 2, 5);
				paintCloud_Layer(g, 0, 5, 5);
				paintLayerSkyColor(g, 4, 4, false);
				paintBgLayer_new(g, 12, 4, 0);
				paintBgLayer_new(g, 11, 4, 0);
				paintBgLayer_Animation(g, 10, 2, 25, 4, 0, 0, false);
				// Effects are painted in two passes, with arguments 1 and 0, so some sit between
				// the middle layers and the rest near the front.
				EffectManager.vBgAnimateEffect.paint_lvPaint(g, 1);
				paintLayerSkyColor(g, 3, 3, false);
				paintBgLayer_new(g, 9, 3, 0);
				paintBgLayer_new(g, 8, 3, 0);
				paintLayerSkyColor(g, 2, 2, false);
				paintBgLayer_Animation(g, 7, 2, 20, 3, 0, 0, false);
				paintBgLayer_new(g, 6, 2, 0);
				paintBgLayer_new(g, 5, 2, 0);
				paintBgLayer_Animation(g, 4, 2, 15, 2, 0, 0, false);
				paintLayerSkyColor(g, 1, 1, false);
				paintBgLayer_new(g, 3, 1, 0);
				paintBgLayer_new(g, 2, 1, 0);
				paintBgLayer_Animation(g, 1, 2, 10, 1, 0, 0, false);
				EffectManager.vBgAnimateEffect.paint_lvPaint(g, 0);
				paintLayerSkyColor(g, 0, 1, false);
				paintBgLayer_new(g, 0, 1, 0);
				break;
			case 5:
				paintSkyLine(g, 5);
				paintBgLayer_new(g, 12, 5, 0);
				EffectManager.vBgAnimateEffect_2.paint_lvPaint(g, -1);
				paintCloud_Layer(g, 0, 5, 5);
				paintBgLayer_Animation(g, 9, 2, 20, 5, 0, 0, false);
				paintBgLayer_Animation(g, 10, 2, 20, 5, 0, 0, true);
				paintSun(g, 2, 5);
				paintBgLayer_new(g, 6, 5, 0);
				paintBgLayer_new(g, 7, 5, 0);
				paintBgLayer_new(g, 8, 5, 0);
				paintBgLayer_new(g, 4, 5, 0);
				paintBgLayer_new(g, 5, 5, 0);
				paintBgLayer_new(g, 1, 5, 0);
				paintBgLayer_new(g, 2, 5, 0);
				paintBgLayer_new(g, 3, 5, 0);
				EffectManager.vBgAnimateEffect.paint_lvPaint(g, -1);
				break;
			case 4:
				paintSkyLine(g, 5);
				paintBgLayer_new(g, 8, 5, 0);
				paintSun(g, 2, 2);
				paintLight(g, 0, 2);
				paintCloud_Layer(g, 0, 5, 5);
				paintLayerSkyColor(g, 3, 5, false);
				paintLayerSkyColor(g, 2, 4, false);
				paintLayerSkyColor(g, 1, 3, false);
				paintBgLayer_new(g, 7, 5, 0);
				paintBgLayer_new(g, 6, 5, 0);
				paintBgLayer_new(g, 3, 5, 0);
				paintBgLayer_new(g, 5, 4, 0);
				paintBgLayer_new(g, 2, 4, 0);
				paintBgLayer_new(g, 1, 3, 0);
				paintBgLayer_new(g, 4, 2, 0);
				EffectManager.vBgAnimateEffect.paint_lvPaint(g, -1);
				paintLayerSkyColor(g, 0, 2, false);
				paintBgLayer_new(g, 0, 2, 0);
				break;
			case 3:
			{
				// Type 3 stacks bands 122 px apart from the bottom up. numfill rounds maxHMap /
				// 122 up; for example, 500 gives 5 bands. Layer 1 is filled over the full map
				// height first.
				int doDaiKhungTrenWater = 122;
				int numfill = ((GameCanvas.loadmap.maxHMap % doDaiKhungTrenWater != 0) ? (GameCanvas.loadmap.maxHMap / doDaiKhungTrenWater + 1) : (GameCanvas.loadmap.maxHMap / doDaiKhungTrenWater));
				paintBgLayer_fill(g, 1, 3, 1, GameCanvas.loadmap.maxHMap);
				for (int i = 0; i < numfill; i++)
				{
					int distancetoWater = i * doDaiKhungTrenWater;
					paintBgLayer_loopY(g, 2, 3, 0, distancetoWater);
					if (i < numfill - 1)
					{
						// The animated layer is skipped on the top band. Each call advances the
						// shared burst counter, so with several bands the burst runs several steps
						// per paint.
						paintBgLayer_Animation_timeAct(g, 3, 3, 50, 10, 3, 0, yO + bgH[4], distancetoWater, false);
					}
					paintBgLayer_loopY(g, 0, 3, 0, distancetoWater);
				}
				break;
			}
			case 2:
				paintSkyLine(g, 5);
				paintBgLayer_new(g, 7, 5, 0);
				paintLight(g, 1, 5);
				paintBgLayer_new(g, 6, 5, 0);
				paintBgLayer_new(g, 4, 5, 0);
				paintBgLayer_new(g, 3, 5, 0);
				paintBgLayer_new(g, 2, 5, 0);
				paintBgLayer_new(g, 1, 5, 0);
				// Layer 0 is pinned at the 20th tile column with no parallax.
				paintBgLayer_Hard_X(g, 0, 5, 20 * LoadMap.wTile, 0);
				EffectManager.vBgAnimateEffect.paint_lvPaint(g, -1);
				break;
			case 1:
				paintLayerSkyColor(g, 4, 5, true);
				paintBgLayer_new(g, 4, 5, 0);
				paintLayerSkyColor(g, 3, 5, true);
				paintBgLayer_new(g, 3, 5, 0);
				EffectManager.vBgAnimateEffect.paint_lvPaint(g, -1);
				EffectManager.vBgAnimateEffect_2.paint_lvPaint(g, -1);
				paintLayerSkyColor(g, 2, 4, true);
				paintBgLayer_new(g, 2, 4, 0);
				paintLayerSkyColor(g, 5, 2, true);
				paintBgLayer_Animation(g, 5, 2, 20, 2, 0, 0, false);
				paintBgLayer_Animation(g, 6, 2, 14, 2, 0, 0, false);
				paintLayerSkyColor(g, 1, 3, false);
				paintBgLayer_new(g, 1, 3, 0);
				paintLayerSkyColor(g, 0, 2, false);
				paintBgLayer_new(g, 0, 2, 0);
				break;
			case 0:
				paintSkyLine(g, 5);
				paintBgLayer_new(g, 7, 5, 0);
				paintSun(g, 5, 0);
				paintLight(g, 0, 2);
				paintCloud_Layer(g, 1, 5, 5);
				paintLayerSkyColor(g, 3, 5, false);
				paintBgLayer_new(g, 5, 5, 0);
				paintBgLayer_new(g, 6, 5, 0);
				EffectManager.vBgAnimateEffect.paint_lvPaint(g, -1);
				paintLayerSkyColor(g, 2, 5, false);
				paintBgLayer_new(g, 4, 5, 0);
				paintLayerSkyColor(g, 1, 4, false);
				paintBgLayer_new(g, 3, 4, 0);
				paintBgLayer_new(g, 2, 4, 0);
				paintLayerSkyColor(g, 0, 3, false);
				paintBgLayer_new(g, 0, 3, 0);
				paintBgLayer_new(g, 1, 3, 0);
				break;
			case 50:
				paintSkyLine(g, 5);
				paintSun(g, 2, 5);
				paintBgLayer_new(g, 9, 3, 0);
				paintBgLayer_new(g, 10, 3, 0);
				paintBgLayer_new(g, 11, 3, 0);
				paintLayerSkyColor(g, 3, 3, false);
				paintBgLayer_new(g, 6, 3, 0);
				paintBgLayer_new(g, 7, 3, 0);
				paintBgLayer_new(g, 8, 3, 0);
				paintLayerSkyColor(g, 2, 3, false);
				paintBgLayer_new(g, 3, 4, 0);
				paintBgLayer_new(g, 4, 4, 0);
				paintBgLayer_new(g, 5, 4, 0);
				paintLayerSkyColor(g, 1, 4, false);
				paintBgLayer_new(g, 2, 5, 0);
				paintBgLayer_new(g, 0, 5, 0);
				paintBgLayer_new(g, 1, 5, 0);
				paintLayerSkyColor(g, 0, 5, false);
				break;
			}
		}
	}

	/// <summary>
	/// Draws the sun, if this type loaded one, at sunX plus xCam &gt;&gt; deltaX and at sunY lifted
	/// by the capped camera shift; with deltaX 0 it stays fixed in world space.
	/// </summary>
	public static void paintSun(mGraphics g, int deltaX, int deltaY)
	{
		if (imgSun != null)
		{
			int xo = MainScreen.cameraMain.xCam;
			int deltamaxY = getMaxDeltaY(deltaY);
			g.drawImage(imgSun, sunX + ((deltaX > 0) ? (xo >> deltaX) : 0), sunY - deltamaxY, 0);
		}
	}

	/// <summary>
	/// Fills the color band at index i. With isPaintPhiaTren set, it also fills from the camera top
	/// down to y_colorLayer_phiatren[i]. The downward band starts at y_colorLayer[i] and is one
	/// screen tall; an entry of 0 skips it.
	/// </summary>
	private static void paintLayerSkyColor(mGraphics g, int i, int deltaY, bool isPaintPhiaTren)
	{
		int deltaMaxY = getMaxDeltaY(deltaY);
		g.setColor(skycolor[i]);
		if (isPaintPhiaTren)
		{
			// For example, an upper y of 100 with yCam 40 gives a 60 px band; a result of 0 or
			// less draws nothing.
			int hpaint = y_colorLayer_phiatren[i] - MainScreen.cameraMain.yCam;
			if (hpaint > 0)
			{
				g.fillRect(MainScreen.cameraMain.xCam, MainScreen.cameraMain.yCam - deltaMaxY, MotherCanvas.w, hpaint);
			}
		}
		if (y_colorLayer[i] != 0)
		{
			g.fillRect(MainScreen.cameraMain.xCam, y_colorLayer[i] - deltaMaxY, MotherCanvas.w, MotherCanvas.h);
		}
	}

	/// <summary>
	/// Flips isPaintBg and records the tick, so DelayBlinkBackGround can time the return to normal
	/// painting.
	/// </summary>
	public static void BlinkBackGroud()
	{
		isPaintBg = !isPaintBg;
		timeBlink = GameCanvas.gameTick;
	}

	/// <summary>
	/// Once more than 5 ticks have passed since the last toggle with painting off, it toggles
	/// painting back on; paintBg calls this each frame while painting is off.
	/// </summary>
	private static void DelayBlinkBackGround()
	{
		if (GameCanvas.gameTick - timeBlink > 5L && !isPaintBg)
		{
			BlinkBackGroud();
		}
	}

	/// <summary>
	/// Resets the per-load point lists. Setting bg_move and cloudLayer to null makes create_bgMove
	/// and createCloud_nlayer do nothing unless the new type sets them again.
	/// </summary>
	private static void clearMapBackGround()
	{
		vec_fish.removeAllElements();
		vec_lightwater.removeAllElements();
		vec_randbg.removeAllElements();
		vecLight.removeAllElements();
		vecCloud_Layer.removeAllElements();
		bg_move = null;
		cloudLayer = null;
	}

	/// <summary>
	/// Vertical parallax shared by every painter: yCam &gt;&gt; deltaY, capped at 20 px, with
	/// deltaY 0 meaning no shift. For example, yCam 400 with deltaY 5 gives 12, and with deltaY 2
	/// gives 100, capped to 20.
	/// </summary>
	private static int getMaxDeltaY(int deltaY)
	{
		int yat = MainScreen.cameraMain.yCam;
		int deltaMaxY = ((deltaY > 0) ? (yat >> deltaY) : 0);
		if (deltaMaxY > 20)
		{
			deltaMaxY = 20;
		}
		return deltaMaxY;
	}
}
