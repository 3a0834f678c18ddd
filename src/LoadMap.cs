/// <summary>
/// Holds the current level's tile grid and the decorative items placed on it, and answers collision
/// queries against the grid. readmap reads a map stream (width byte, height byte, tile-set byte,
/// then one byte per cell) into mapPaint, which holds the frame to draw, and mapType, which holds a
/// collision class for each cell. It also loads the tile sheets and sets the camera limits. The
/// load_ItemMap overloads then place templates from the static vecMapItem table into the six static
/// mItemMap layers and mark each item's footprint cells as blocking in mapType. getTile and its
/// wrappers turn pixel positions into mapType values. update advances the portal counter, the
/// shared animated-tile toggle and the water-level easing. The paint methods draw the visible
/// cells, portal markers, boats and a score-driven water layer, and PlayMusicLang picks a music
/// track from the map id.
/// </summary>
public class LoadMap
{
    /// <summary>
    /// Side of one square tile in pixels. The painting code also converts cells to pixels by
    /// shifting left by sip (4), which equals multiplying by 16, so the two values must change
    /// together.
    /// </summary>
    public static int wTile = 16;
    /// <summary>
    /// Values stored in mapType and returned by getTile: 0 empty, 1 top-only block, 2 block on top
    /// and sides, 3 water, 4 ladder, 5 full block. getTile also returns 0 above the map and 2
    /// beyond the other edges.
    /// </summary>
    public const sbyte T_MAP_NULL = 0;

    public const sbyte T_MAP_Block_Top = 1;

    public const sbyte T_MAP_Block_Top_Left_Right = 2;

    public const sbyte T_MAP_Water = 3;

    public const sbyte T_MAP_Ladder = 4;

    public const sbyte T_MAP_Block_All = 5;

    public const sbyte BG_Rung = 50;

    /// <summary>
    /// Indexed by map id in getMapName.
    /// </summary>
    public static string[] arrMapName = Lang.mapNames;

    public int idMapMini = 0;

    /// <summary>
    /// Map id compared by mapThuyTinh, mapLang, mapThachDau, mapBoss, mapBossRong, mapPhuBang and
    /// PlayMusicLang. load_ItemMap(sbyte[]) uses it to build the item file name when no bytes are
    /// given.
    /// </summary>
    public int idMap = -1;

    public int idZone = -1;

    /// <summary>
    /// Map width and height in cells, taken from the first two bytes of the map stream.
    /// </summary>
    public int mapW = 0;

    public int mapH = 0;

    /// <summary>
    /// Map size in pixels minus screen size, passed to the camera as its scroll limits. It is
    /// negative when the map is smaller than the screen. getTile adds the screen size back to
    /// recover the map's pixel edge.
    /// </summary>
    public int limitW = 0;

    public int limitH = 0;

    /// <summary>
    /// Cell count mapW * mapH. getTile compares computed indexes against it.
    /// </summary>
    public int limitMap = 0;

    /// <summary>
    /// Number of whole tiles across and down the screen plus one, set in the constructor. paint
    /// adds two more to size its drawing window.
    /// </summary>
    public int maxX = 0;

    public int maxY = 0;

    /// <summary>
    /// Map size in pixels, that is, cell counts times wTile.
    /// </summary>
    public int maxWMap = 0;

    public int maxHMap = 0;

    public int timeVibrateScreen = 0;

    /// <summary>
    /// Current tile-set id. readmap reloads the tile and water sheets only when the new id differs
    /// from this one or the sheet is missing. The starting value -1 makes getImageTileMap return
    /// null.
    /// </summary>
    public int idTile = -1;

    public mImage imgTile = null;

    public mImage imgTileWater = null;

    public string nameMap = string.Empty;

    public sbyte typeMap = 0;

    /// <summary>
    /// Row-major cell array, with index row * mapW + column. Each entry holds the tile-sheet frame
    /// plus one, so 0 or a negative value draws nothing.
    /// </summary>
    public int[] mapPaint = null;

    /// <summary>
    /// Same layout as mapPaint, holding one of the T_MAP collision classes per cell.
    /// Block_TileMap_Item overwrites entries with 2 after the map is read.
    /// </summary>
    public int[] mapType = null;

    /// <summary>
    /// Cleared only at the end of a readmap that read every cell without an exception.
    /// </summary>
    public bool isLoadMap = true;

    /// <summary>
    /// Left shift equal to multiplying by wTile (1 &lt;&lt; 4 = 16), used to turn cell and frame
    /// indexes into pixel offsets.
    /// </summary>
    private int sip = 4;

    private int fNull;

    /// <summary>
    /// Lowest map byte value of each collision range, set by setTileInfo. readmap tests these
    /// ranges from the highest threshold down.
    /// </summary>
    private int fBlock_Top;

    private int fBlock_Top_Left_Right;

    private int fWater;

    private int fLadder;

    private int fBlock_Rock;

    private int fBlock_Rock2;

    /// <summary>
    /// Frame indexes (mapPaint value minus one) that animate in the current tile set, built by
    /// setFrameAnimate. A single -1 entry means the set has none.
    /// </summary>
    private int[] arrAnimate;

    /// <summary>
    /// Parallel to arrAnimate: the mode passed as type to paint_animate_tile for each animated
    /// frame.
    /// </summary>
    private int[] arrSpeed;

    /// <summary>
    /// Parallel to arrAnimate: each animated frame's strip image, loaded lazily by paint the first
    /// time that frame is met.
    /// </summary>
    private mImage[] arrImgAnimate;

    public const sbyte ANIMATE_RUNGLIENTUC = 0;

    public const sbyte ANIMATE_GIOTHOI = 1;

    public const sbyte ANIMATE_BONGBONG = 2;

    /// <summary>
    /// Shared by every LoadMap. update_animate_tile flips isChange whenever timeNow passes
    /// timeAnimate, and paint_animate_tile uses isChange to choose the second strip row or flicker.
    /// </summary>
    public static long timeAnimate = 0L;

    public static bool isChange = false;

    public const sbyte TYPE_NORMAL = 0;

    public const sbyte TYPE_BENTAU = 1;

    /// <summary>
    /// Set from the readmap argument. A value of 1 makes readmap build the wave animation from the
    /// song sheet.
    /// </summary>
    public sbyte isBenTau = 0;

    /// <summary>
    /// 24×24 frame strip cut from the "song" image for the current tile set, drawn under boats by
    /// paintBoat.
    /// </summary>
    public static FrameImage fraWave;

    /// <summary>
    /// Last non-null byte array passed to loadmap(sbyte[]).
    /// </summary>
    public static sbyte[] mCurMapLoad = null;

    public static FrameImage fraPortal;

    public static FrameImage fraArrow;

    /// <summary>
    /// Counter from 0 to 100 advanced by updateChangeMapPoint. paintChangeMapPoint divides it by 4
    /// to pick a portal frame.
    /// </summary>
    private int f_fra = 0;

    public const sbyte BG_NUI_SON_THAN = 0;

    public const sbyte BG_RUNG_RAM = 1;

    public const sbyte BG_LANG_THUY_TINH = 2;

    public const sbyte BG_TRONG_TOA_THAP = 3;

    public const sbyte BG_CHAM_PA = 4;

    public const sbyte BG_VINH_HA_LONG = 5;

    public const sbyte BG_NGHIA_DIA = 6;

    public const sbyte BG_CHIEN_TRUONG = 7;

    public const sbyte BG_LANG_DAI_THU = 8;

    public const sbyte BG_TAU_MA = 9;

    public const sbyte BG_KINH_THANH = 10;

    public const sbyte BG_HANG_THUY_QUAI = 11;

    public const sbyte BG_NUI_THAN = 12;

    public const sbyte BG_MO_RONG = 13;

    public const sbyte BG_NUI_LUA = 14;

    public const sbyte BG_VUC_THAM = 15;

    public const sbyte BG_DAU_TRUONG = 16;

    public const sbyte BG_LANG_VAN_LANG = 17;

    public const sbyte BG_BEN_TAU = 18;

    public const sbyte BG_BIEN_TOI = 19;

    /// <summary>
    /// Map ids for the mapThachDau, ship-dock and boss checks. mapThachDau compares against 27 and
    /// 28 directly.
    /// </summary>
    public const sbyte MAP_THACHDAU = 27;

    public const sbyte MAP_THACHDAU_2 = 28;

    public const sbyte MAP_BENTAU = 45;

    public const sbyte MAP_BOSS_KHI = 58;

    /// <summary>
    /// Exit points of the current map, as Point objects. Points with type 1 are drawn with the
    /// arrow frame and get a boat in addVecBoat.
    /// </summary>
    public static mVector vecPointChange = new mVector("LoadMap vecPointChange");

    public static int[] mTranPointChangeMap = new int[] { 5, 4, 1, 0 };

    public const int tile_dungnham = 7;

    /// <summary>
    /// Map ids for which mapThuyTinh returns true.
    /// </summary>
    public static short[] arrMapThuyTinh = new short[] { 5, 6, 7, 8, 9 };

    public static short[] arrMapLang = new short[] { 4 };

    /// <summary>
    /// Holds one element, zero by default, so mapBoss matches map id 0 unless the entry is changed.
    /// </summary>
    public static short[] arrMapBoss = new short[1];

    /// <summary>
    /// Item templates filled by read_Table_Map and searched by get_TableItem when an item placement
    /// is read.
    /// </summary>
    public static mVector vecMapItem = new mVector("vecMapItem");

    /// <summary>
    /// Placed items grouped by layer index, taken from each template's layer field. Layer 3 also
    /// receives the automatic effects read at the end of an item file.
    /// </summary>
    public static mVector[] mItemMap = new mVector[6];

    /// <summary>
    /// Last non-null byte array passed to load_ItemMap(sbyte[]).
    /// </summary>
    public static sbyte[] mCurItemMap = null;

    /// <summary>
    /// Water edge and body images for paintWater_TrcTile, loaded on first paint from idWater. _0 is
    /// drawn above the surface row and _1 is tiled below it.
    /// </summary>
    public mImage imgWater_0 = null;

    public mImage imgWater_1 = null;

    /// <summary>
    /// Water surface y in pixels before the score offset is applied.
    /// </summary>
    public int yWater = 0;

    /// <summary>
    /// Background image id used to build the water image names, set to 5 or 18 by settWater_TrcBg.
    /// </summary>
    public int idWater = 18;

    /// <summary>
    /// Offset actually drawn. updateDyWater eases it toward dyWater, the target set by setDyWater.
    /// </summary>
    public int dyPaintWater = 0;

    public int dyWater = 0;

    /// <summary>
    /// Water rise in pixels when the score gap is 100%. It is static, so the 200 set by
    /// settWater_TrcBg stays for later maps.
    /// </summary>
    public static int maxDyWater = 64;

    /// <summary>
    /// Boats beside type-1 exit points, rebuilt by addVecBoat and moved by updateBoat.
    /// </summary>
    public mVector vecBoat = new mVector("vecBoat");

    public LoadMap()
    {
        int i = 0;
        // With a 240-pixel-wide screen this gives 240 / 16 + 1 = 16 columns; the extra column
        // covers a partly visible tile.
        this.maxX = MotherCanvas.w / LoadMap.wTile + 1;
        this.maxY = MotherCanvas.h / LoadMap.wTile + 1;
        // mItemMap is static, so constructing any LoadMap replaces all six layer vectors and drops
        // items placed earlier.
        for (i = 0; i < LoadMap.mItemMap.Length; i++)
        {
            LoadMap.mItemMap[i] = new mVector("mItemMap");
        }
    }

    /// <summary>
    /// Maps a background id to a tile-set id through fixed cases, for example 3 → 10 and 14 → 7.
    /// Any id not listed, including 18 and 19, gives 0.
    /// </summary>
    public static int getIdTile(int idBG)
    {
        int num = 0;
        if (idBG == 0)
        {
            num = 0;
        }
        if (idBG == 1)
        {
            num = 1;
        }
        if (idBG == 2)
        {
            num = 2;
        }
        if (idBG == 3)
        {
            num = 10;
        }
        if (idBG == 4)
        {
            num = 8;
        }
        if (idBG == 5)
        {
            num = 5;
        }
        if (idBG == 6)
        {
            num = 9;
        }
        if (idBG == 7)
        {
            num = 11;
        }
        if (idBG == 8)
        {
            num = 1;
        }
        if (idBG == 9)
        {
            num = 3;
        }
        if (idBG == 10)
        {
            num = 4;
        }
        if (idBG == 11)
        {
            num = 6;
        }
        if (idBG == 12)
        {
            num = 10;
        }
        if (idBG == 13)
        {
            num = 1;
        }
        if (idBG == 14)
        {
            num = 7;
        }
        if (idBG == 15)
        {
            num = 7;
        }
        if (idBG == 16)
        {
            num = 4;
        }
        if (idBG == 17)
        {
            num = 4;
        }
        return num;
    }

    /// <summary>
    /// Linear scan of arrMapThuyTinh for the current idMap.
    /// </summary>
    public bool mapThuyTinh()
    {
        for (int i = 0; i < LoadMap.arrMapThuyTinh.Length; i++)
        {
            if (this.idMap == (int)LoadMap.arrMapThuyTinh[i])
            {
                return true;
            }
        }
        return false;
    }

    public bool mapLang()
    {
        for (int i = 0; i < LoadMap.arrMapLang.Length; i++)
        {
            if (this.idMap == (int)LoadMap.arrMapLang[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only while instance info exists and its painted map id equals idMap.
    /// </summary>
    public bool mapPhuBang()
    {
        return PaintInfoGameScreen.phuban_Info != null && this.idMap == PaintInfoGameScreen.phuban_Info.idmapPaint;
    }

    public bool mapThachDau()
    {
        return this.idMap == 27 || this.idMap == 28;
    }

    public bool mapBoss()
    {
        for (int i = 0; i < LoadMap.arrMapBoss.Length; i++)
        {
            if (this.idMap == (int)LoadMap.arrMapBoss[i])
            {
                return true;
            }
        }
        return false;
    }

    public bool mapBossRong()
    {
        return this.idMap == 26;
    }

    /// <summary>
    /// Sets the fixed byte thresholds, so byte 30 is at least 28 and below 37, giving type 1, and
    /// byte 8 lies in 7..10, giving type 5. It then rebuilds the animation table. idTile must
    /// already hold the new tile set, which readmap ensures by setting it earlier.
    /// </summary>
    private void setTileInfo()
    {
        this.fBlock_Rock = 7;
        this.fBlock_Rock2 = 10;
        this.fBlock_Top = 28;
        this.fBlock_Top_Left_Right = 37;
        this.fWater = 43;
        this.fLadder = 45;
        this.setFrameAnimate();
    }

    /// <summary>
    /// Chooses the animated frames of the tile set in idTile. Speed 1 or 2 holds the strip's second
    /// row while isChange is on, and 0 flickers between rows. Tile sets without a case get {-1},
    /// which never matches because paint only looks up frames above -1.
    /// </summary>
    private void setFrameAnimate()
    {
        int idTile = this.idTile;
        switch (idTile)
        {
            case 0:
                this.arrAnimate = new int[] { 15, 16 };
                this.arrSpeed = new int[2];
                break;
            case 1:
                this.arrAnimate = new int[] { 17 };
                this.arrSpeed = new int[1];
                break;
            case 2:
                this.arrAnimate = new int[] { 18, 23 };
                this.arrSpeed = new int[] { 2, 0 };
                break;
            case 3:
                this.arrAnimate = new int[] { 17 };
                this.arrSpeed = new int[1];
                break;
            case 6:
                this.arrAnimate = new int[] { 16, 17, 18, 19, 21 };
                this.arrSpeed = new int[] { 1, 1, 1, 1, 0 };
                break;
            case 7:
                this.arrAnimate = new int[] { 23 };
                this.arrSpeed = new int[1];
                break;
            case 8:
                this.arrAnimate = new int[] { 15 };
                this.arrSpeed = new int[1];
                break;
            case 11:
                this.arrAnimate = new int[] { 24, 25 };
                this.arrSpeed = new int[2];
                break;
            default:
                this.arrAnimate = new int[] { -1 };
                this.arrSpeed = new int[1];
                break;
        }
        // A fresh array of nulls, so after a tile-set change paint reloads each strip image on
        // first use.
        this.arrImgAnimate = new mImage[this.arrAnimate.Length];
    }

    /// <summary>
    /// True when t is one of arrAnimate's frames, the same as getAnimate(t) != -1.
    /// </summary>
    private bool checkAnimate(int t)
    {
        for (int i = 0; i < this.arrAnimate.Length; i++)
        {
            if (t == this.arrAnimate[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Position of frame t in arrAnimate, used to index arrSpeed and arrImgAnimate. Returns -1 when
    /// absent.
    /// </summary>
    private int getAnimate(int t)
    {
        for (int i = 0; i < this.arrAnimate.Length; i++)
        {
            if (t == this.arrAnimate[i])
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Toggles the shared isChange flag once timeNow passes timeAnimate and schedules the next
    /// toggle. The on phase lasts a random 1000–3000 and the off phase 2000–3000 units of
    /// GameCanvas.timeNow. Being static, the flag is shared by every map instance.
    /// </summary>
    private void update_animate_tile()
    {
        if (LoadMap.isChange)
        {
            if (GameCanvas.timeNow - LoadMap.timeAnimate <= 0L)
            {
                return;
            }
            LoadMap.timeAnimate = GameCanvas.timeNow + (long)CRes.random(2000, 3000);
            LoadMap.isChange = false;
        }
        else
        {
            if (GameCanvas.timeNow - LoadMap.timeAnimate <= 0L)
            {
                return;
            }
            LoadMap.timeAnimate = GameCanvas.timeNow + (long)CRes.random(1000, 3000);
            LoadMap.isChange = true;
        }
    }

    /// <summary>
    /// Draws one 16×16 cell from a vertical frame strip, row 0 by default. While isChange is on,
    /// types 1 and 2 show row 1 and other types switch rows every 4 ticks: tick 9 gives 9/4 = 2, so
    /// row 0, and tick 13 gives 3, so row 1 at y 16. Errors are logged, not thrown.
    /// </summary>
    private void paint_animate_tile(mGraphics g, mImage img, int x, int y, int type)
    {
        try
        {
            if (img != null && img.image != null)
            {
                int num = 0;
                if (LoadMap.isChange)
                {
                    int num2 = type;
                    if (num2 == 1 || num2 == 2)
                    {
                        num = 1;
                        // On every 100th tick a type-2 tile spawns effect 157 at a random x within
                        // the middle half of its image and near its vertical middle.
                        if (type == 2 && GameCanvas.gameTick % 100 == 0)
                        {
                            int effectX = x + CRes.random(img.getWidth() / 4, img.getWidth() - img.getWidth() / 4);
                            int effectY = y + img.getHeight() / 2 - CRes.random(5);
                            GameScreen.addEffectEnd(157, effectX, effectY, 1, 0);
                        }
                    }
                    else
                    {
                        num = GameCanvas.gameTick / 4 % 2;
                    }
                }
                g.drawRegion(img, 0, num * LoadMap.wTile, LoadMap.wTile, LoadMap.wTile, 0, x, y, 0);
            }
        }
        catch (System.Exception ex)
        {
            mSystem.printlnErr("err paint_animate_tile: ");
            mSystem.printlnErr(ex.StackTrace);
        }
    }

    /// <summary>
    /// Builds the name "tile" + id under "/tile/" and fetches it through ObjectData with cache
    /// hashImageTileMap. A negative id returns null without a lookup.
    /// </summary>
    public static mImage getImageTileMap(int id)
    {
        if (id < 0)
        {
            return null;
        }
        string text = "tile" + id;
        string text2 = "/tile/";
        mImage mImage = null;
        if (mImage == null)
        {
            mImage = ObjectData.getImagePath(14, text2, text, ObjectData.hashImageTileMap).img;
        }
        return mImage;
    }

    /// <summary>
    /// Returns null under lowGraphic. paint then keeps drawing the static frame in place of the
    /// animation, because the strip image stays missing.
    /// </summary>
    public static mImage getImageTileMap_animate(string st)
    {
        if (GameMidlet.lowGraphic)
        {
            return null;
        }
        string text = "/tile/";
        mImage mImage = null;
        if (mImage == null)
        {
            mImage = ObjectData.getImagePath(14, text, st, ObjectData.hashImageTileMap).img;
        }
        return mImage;
    }

    /// <summary>
    /// Same lookup as getImageTileMap for "water_" + id, the sheet used for cells in the water byte
    /// range.
    /// </summary>
    public static mImage getImageTileWater(int id)
    {
        if (id < 0)
        {
            return null;
        }
        string text = "water_" + id;
        string text2 = "/tile/";
        mImage mImage = null;
        if (mImage == null)
        {
            mImage = ObjectData.getImagePath(14, text2, text, ObjectData.hashImageTileMap).img;
        }
        return mImage;
    }

    /// <summary>
    /// Same lookup for "song" + id. readmap and paintBoat cut it into 24×24 wave frames.
    /// </summary>
    public static mImage getImageTileSong(int id)
    {
        if (id < 0)
        {
            return null;
        }
        string text = "song" + id;
        string text2 = "/tile/";
        mImage mImage = null;
        if (mImage == null)
        {
            mImage = ObjectData.getImagePath(14, text2, text, ObjectData.hashImageTileMap).img;
        }
        return mImage;
    }

    /// <summary>
    /// Reads width, height and tile-set bytes, then width * height cell bytes, building mapPaint
    /// and mapType and resetting the camera. idHardTile overrides the tile-set byte, which is still
    /// consumed. On an exception the error is logged, the arrays stay partly filled and isLoadMap
    /// is not cleared.
    /// </summary>
    private void readmap(DataInputStream iss, int idHardTile, sbyte isBenTau)
    {
        try
        {
            this.mapW = (int)iss.readByte();
            this.mapH = (int)iss.readByte();
            int num = (int)iss.readByte();
            if (idHardTile != -1)
            {
                num = idHardTile;
            }
            // Sheets are refetched when the tile set changes or when the current sheet has no
            // image loaded. Otherwise the loaded images are kept.
            if (this.idTile != num)
            {
                this.idTile = num;
                this.imgTile = null;
                this.imgTile = LoadMap.getImageTileMap(this.idTile);
                this.imgTileWater = null;
                this.imgTileWater = LoadMap.getImageTileWater(this.idTile);
            }
            else if (this.imgTile == null || this.imgTile.image == null)
            {
                this.imgTile = null;
                this.imgTile = LoadMap.getImageTileMap(this.idTile);
                this.imgTileWater = null;
                this.imgTileWater = LoadMap.getImageTileWater(this.idTile);
            }
            this.isBenTau = isBenTau;
            if (this.isBenTau == 1)
            {
                LoadMap.fraWave = new FrameImage(LoadMap.getImageTileSong(this.idTile), 24, 24);
            }
            else
            {
                LoadMap.fraWave = null;
            }
            this.maxWMap = this.mapW * LoadMap.wTile;
            this.maxHMap = this.mapH * LoadMap.wTile;
            // For a 50×30 map on a 240×320 screen: 800 − 240 = 560 and 480 − 320 = 160.
            this.limitW = this.maxWMap - MotherCanvas.w;
            this.limitH = this.maxHMap - MotherCanvas.h;
            if (GameScreen.player != null)
            {
                // Starts the camera with the player at screen centre, or at the origin shifted by
                // half a screen when there is no player.
                MainScreen.cameraMain.setAll(this.limitW, this.limitH, GameScreen.player.x - MotherCanvas.hw, GameScreen.player.y - MotherCanvas.hh);
            }
            else
            {
                MainScreen.cameraMain.setAll(this.limitW, this.limitH, -MotherCanvas.hw, -MotherCanvas.hh);
            }
            this.mapPaint = new int[this.mapW * this.mapH];
            this.mapType = new int[this.mapW * this.mapH];
            this.limitMap = this.mapW * this.mapH;
            // Must run before the cell loop, because the loop compares each byte with the
            // thresholds set here.
            this.setTileInfo();
            for (int i = 0; i < this.mapW * this.mapH; i++)
            {
                // The cast to sbyte turns byte values above 127 negative. Such cells classify as
                // empty, and paint skips them because frame minus one is below zero.
                sbyte b = (sbyte)iss.read();
                this.mapPaint[i] = (int)b;
                // Ranges from the top: 45 and up ladder, 43–44 water, 37–42 block on top and
                // sides, 28–36 top block, 7–10 full block, anything else empty.
                if ((int)b >= this.fLadder)
                {
                    this.mapType[i] = 4;
                }
                else
                {
                    if ((int)b >= this.fWater)
                    {
                        this.mapType[i] = 3;
                    }
                    else
                    {
                        if ((int)b >= this.fBlock_Top_Left_Right)
                        {
                            this.mapType[i] = 2;
                        }
                        else
                        {
                            if ((int)b >= this.fBlock_Top)
                            {
                                this.mapType[i] = 1;
                            }
                            else
                            {
                                if ((int)b >= this.fBlock_Rock && (int)b <= this.fBlock_Rock2)
                                {
                                    this.mapType[i] = 5;
                                }
                                else
                                {
                                    this.mapType[i] = 0;
                                }
                            }
                        }
                    }
                }
            }
            this.isLoadMap = false;
        }
        catch (System.Exception ex)
        {
            mSystem.printlnErr(ex.StackTrace);
            mSystem.printlnErr("Err read map");
        }
    }

    /// <summary>
    /// Ids at or past the end of arrMapName give an empty string.
    /// </summary>
    public static string getMapName(int idmap)
    {
        if (idmap < LoadMap.arrMapName.Length)
        {
            return LoadMap.arrMapName[idmap];
        }
        return string.Empty;
    }

    /// <summary>
    /// Fixed lookup from type to a code: 0 and 17 give 11, 7 and 19 give 3, and any type not listed
    /// gives -1.
    /// </summary>
    public sbyte getTypeAnimate(int type)
    {
        if (type == 0)
        {
            return 11;
        }
        if (type == 1)
        {
            return 4;
        }
        if (type == 3)
        {
            return 8;
        }
        if (type == 4)
        {
            return 6;
        }
        if (type == 7)
        {
            return 3;
        }
        if (type == 8)
        {
            return 5;
        }
        if (type == 10)
        {
            return 2;
        }
        if (type == 17)
        {
            return 11;
        }
        if (type == 19)
        {
            return 3;
        }
        return -1;
    }

    /// <summary>
    /// Parses map bytes, for example data received in memory, taking the tile set from the data.
    /// Unlike the id overload, it does not load items.
    /// </summary>
    public void loadmap(sbyte[] msbyte, sbyte isBenTau)
    {
        if (msbyte != null)
        {
            // A null array leaves the previously remembered bytes in place.
            LoadMap.mCurMapLoad = msbyte;
        }
        try
        {
            DataInputStream dataInputStream = new DataInputStream(new ByteArrayInputStream(msbyte));
            this.readmap(dataInputStream, -1, isBenTau);
        }
        catch (System.Exception ex)
        {
            mSystem.printlnErr(ex.StackTrace);
            mSystem.printlnErr("Err load map");
        }
    }

    /// <summary>
    /// Reads the bundled file "/map/map" + idMap, for example "/map/map12".
    /// </summary>
    public void loadmap(int idMap, int idHardTile, sbyte isBenTau)
    {
        string name = "/map/map" + idMap;
        try
        {
            this.readmap(GameMidlet.openFile(name), idHardTile, isBenTau);
        }
        catch (System.Exception ex)
        {
            mSystem.printlnErr(ex.StackTrace);
            mSystem.printlnErr("Err load map");
        }
        // Items are loaded after the tiles, as readmap recreates mapType, where the items block.
        GameCanvas.loadmap.load_ItemMap(idMap);
    }

    /// <summary>
    /// Reads "/map/" + filename and does not load items.
    /// </summary>
    public void loadmap(string filename, int idHardTile, sbyte isBenTau)
    {
        string name = "/map/" + filename;
        try
        {
            this.readmap(GameMidlet.openFile(name), idHardTile, isBenTau);
        }
        catch (System.Exception ex)
        {
            mSystem.printlnErr(ex.StackTrace);
            mSystem.printlnErr("Err load map");
        }
    }

    /// <summary>
    /// Reads the file "/map/map_" + idMap. It does not load items.
    /// </summary>
    public void load_loadingMap(int idMap, int idHardTile, sbyte isBenTau)
    {
        string name = "/map/map_" + idMap;
        try
        {
            this.readmap(GameMidlet.openFile(name), idHardTile, isBenTau);
        }
        catch (System.Exception ex)
        {
            mSystem.printlnErr(ex.StackTrace);
            mSystem.printlnErr("Err load map");
        }
    }

    /// <summary>
    /// Draws only the cells near the camera, using cameraLoading when isloadding is set and
    /// cameraMain otherwise. With xCam 100 the first column is 100 / 16 − 1 = 5, and with maxX 16
    /// the columns run up to but not including 5 + 16 + 2 = 23, clamped to mapW. Boats for layer 0
    /// are drawn after the tiles.
    /// </summary>
    public void paint(mGraphics g, bool isloadding)
    {
        try
        {
            int num = 0;
            int num2 = 0;
            if (isloadding)
            {
                num = MainScreen.cameraLoading.xCam / LoadMap.wTile - 1;
                num2 = MainScreen.cameraLoading.yCam / LoadMap.wTile - 1;
            }
            else
            {
                num = MainScreen.cameraMain.xCam / LoadMap.wTile - 1;
                num2 = MainScreen.cameraMain.yCam / LoadMap.wTile - 1;
            }
            // Clamps the window so the minus-one margin never indexes before the first column or
            // row.
            if (num < 0)
            {
                num = 0;
            }
            if (num2 < 0)
            {
                num2 = 0;
            }
            int num3 = num + this.maxX + 2;
            int num4 = num2 + this.maxY + 2;
            if (num3 > this.mapW)
            {
                num3 = this.mapW;
            }
            if (num4 > this.mapH)
            {
                num4 = this.mapH;
            }
            for (int i = num; i < num3; i++)
            {
                for (int j = num2; j < num4; j++)
                {
                    // This exits only the inner loop, so when no map is loaded the whole window
                    // draws nothing.
                    if (this.mapPaint == null)
                    {
                        break;
                    }
                    int num5 = this.mapPaint[j * this.mapW + i] - 1;
                    if (num5 > -1)
                    {
                        // The tile sheet holds 8 frames per row: frame 19 sits at column 3, row 2,
                        // which is source (48, 32).
                        int num6 = num5 % 8;
                        int num7 = num5 / 8;
                        int num8 = num6 << this.sip;
                        int num9 = num7 << this.sip;
                        if (GameScreen.setIsInScreen((i << this.sip) + LoadMap.wTile, (j << this.sip) + LoadMap.wTile, LoadMap.wTile, LoadMap.wTile))
                        {
                            if (this.checkAnimate(num5))
                            {
                                if (this.getAnimate(num5) > -1)
                                {
                                    if (this.arrImgAnimate[this.getAnimate(num5)] != null && this.arrImgAnimate[this.getAnimate(num5)].image != null)
                                    {
                                        this.paint_animate_tile(g, this.arrImgAnimate[this.getAnimate(num5)], i << this.sip, j << this.sip, this.arrSpeed[this.getAnimate(num5)]);
                                    }
                                    else
                                    {
                                        if (this.arrAnimate[this.getAnimate(num5)] != -1)
                                        {
                                            // On first sight of an animated frame the strip
                                            // "animate_<tile set>_<frame>" is requested and the
                                            // static frame is drawn for this pass. From the next
                                            // pass on, paint_animate_tile draws it.
                                            this.arrImgAnimate[this.getAnimate(num5)] = LoadMap.getImageTileMap_animate(string.Concat(new object[]
															{
																"animate_",
																this.idTile,
																"_",
																this.arrAnimate[this.getAnimate(num5)]
															}));
                                            if (this.imgTile != null && this.imgTile.image != null)
                                            {
                                                g.drawRegion(this.imgTile, num8, num9, LoadMap.wTile, LoadMap.wTile, 0, i << this.sip, j << this.sip, 0);
                                            }
                                            else
                                            {
                                                this.imgTile = LoadMap.getImageTileMap(this.idTile);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Water cells are frames fWater−1 to fLadder−2, that is 42–43.
                                // Each frame owns two rows in the water sheet: frame 43 starts at
                                // row (43 − 42) * 2 = 2, so y 32 or 48.
                                if (num5 >= this.fWater - 1 && num5 < this.fLadder - 1)
                                {
                                    if (this.imgTileWater != null && this.imgTileWater.image != null)
                                    {
                                        // Even and odd columns take the alternate row in opposite
                                        // halves of a 14-tick cycle, which makes the surface
                                        // ripple. At tick 7 neither condition holds and every
                                        // column uses the base row.
                                        if ((GameCanvas.gameTick % 14 < 7 && i % 2 == 0) || (GameCanvas.gameTick % 14 > 7 && i % 2 != 0))
                                        {
                                            g.drawRegion(this.imgTileWater, 0, (num5 - (this.fWater - 1)) * 2 + 1 << this.sip, LoadMap.wTile, LoadMap.wTile, 0, i << this.sip, j << this.sip, 0);
                                        }
                                        else
                                        {
                                            g.drawRegion(this.imgTileWater, 0, (num5 - (this.fWater - 1)) * 2 << this.sip, LoadMap.wTile, LoadMap.wTile, 0, i << this.sip, j << this.sip, 0);
                                        }
                                    }
                                    else
                                    {
                                        // When the water sheet is missing it is requested again
                                        // and the cell falls back to the normal tile sheet for
                                        // this frame.
                                        this.imgTileWater = LoadMap.getImageTileWater(this.idTile);
                                        if (this.imgTile != null && this.imgTile.image != null)
                                        {
                                            g.drawRegion(this.imgTile, num8, num9, LoadMap.wTile, LoadMap.wTile, 0, i << this.sip, j << this.sip, 0);
                                        }
                                        else
                                        {
                                            this.imgTile = LoadMap.getImageTileMap(this.idTile);
                                        }
                                    }
                                }
                                else
                                {
                                    if (num5 > -1)
                                    {
                                        if (this.imgTile != null && this.imgTile.image != null)
                                        {
                                            g.drawRegion(this.imgTile, num8, num9, LoadMap.wTile, LoadMap.wTile, 0, i << this.sip, j << this.sip, 0);
                                        }
                                        else
                                        {
                                            // When the tile sheet is missing it is requested again
                                            // and the cell is skipped this frame.
                                            this.imgTile = LoadMap.getImageTileMap(this.idTile);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            this.paintBoat(g, 0);
        }
        catch (System.Exception ex)
        {
            mSystem.printlnErr("Err paint map:");
            mSystem.printlnErr(ex.StackTrace);
        }
    }

    /// <summary>
    /// Wraps the portal counter back to 0 after 100, so f_fra / 4 cycles through frames 0 to 25
    /// before any modulo is applied.
    /// </summary>
    private void updateChangeMapPoint()
    {
        this.f_fra++;
        if (this.f_fra > 100)
        {
            this.f_fra = 0;
        }
    }

    /// <summary>
    /// Draws each exit point and its name, only while the game screen is current. Frame images load
    /// lazily, so a point is not drawn until its portal strip is available. The method also updates
    /// each point's dir, f and dis while painting.
    /// </summary>
    public void paintChangeMapPoint(mGraphics g)
    {
        if (GameCanvas.currentScreen != GameCanvas.game)
        {
            return;
        }
        for (int i = 0; i < LoadMap.vecPointChange.size(); i++)
        {
            Point p = (Point)LoadMap.vecPointChange.elementAt(i);
            FrameImage frameImage = null;
            if (LoadMap.fraPortal != null && LoadMap.fraPortal.imgFrame != null)
            {
                frameImage = LoadMap.fraPortal;
            }
            else
            {
                LoadMap.fraPortal = AvMain.getFraImage("/misc/", "m_portal", 4);
            }
            if (frameImage != null && frameImage.imgFrame != null)
            {
                int frame = this.f_fra / 4 % frameImage.nFrame;
                // Type-1 points use frame 1 of the arrow strip. It points one way on the left half
                // of the map and the other way on the right half. dis steps 0–3 once every 4
                // calls, nudging the arrow sideways.
                if (p.type == 1)
                {
                    if (LoadMap.fraArrow != null && LoadMap.fraArrow.imgFrame != null)
                    {
                        frameImage = LoadMap.fraArrow;
                    }
                    else
                    {
                        LoadMap.fraArrow = AvMain.getFraImage("/interface/btn_icon/", "btn_focus_1", 5);
                    }
                    frame = 1;
                    p.dir = 0;
                    if (p.x < this.maxWMap / 2)
                    {
                        p.dir = 2;
                    }
                    p.f++;
                    if (p.f % 4 == 0)
                    {
                        p.dis++;
                    }
                    if (p.dis > 3)
                    {
                        p.dis = 0;
                    }
                }
                frameImage.drawFrame(frame, p.x + p.dis, p.y + frameImage.frameHeight / 2, p.dir, 3, g);
                int x = p.x;
                int num = p.y - frameImage.frameHeight + GameCanvas.hText - 10;
                int num2 = 2;
                // The label is centred on the point, with alignment 2. If half its width would
                // come within 10 pixels of the left edge it is anchored at x 10 with alignment 0.
                // If it would pass the map's right edge it is anchored 10 pixels inside with
                // alignment 1.
                int num3 = mFont.tahoma_7b_white.getWidth(p.name);
                if (x - num3 / 2 < 10)
                {
                    x = 10;
                    num2 = 0;
                }
                else
                {
                    if (x + num3 / 2 > GameCanvas.loadmap.maxWMap)
                    {
                        x = GameCanvas.loadmap.maxWMap - 10;
                        num2 = 1;
                    }
                }
                // A label that would sit higher than one frame height from the top of the map is
                // moved below the point.
                if (num < frameImage.frameHeight)
                {
                    num = p.y + frameImage.frameHeight - 10;
                }
                if (PaintInfoGameScreen.isNoUI)
                {
                    continue;
                }
                // The label bobs through 4 pixel offsets, one step every 2 ticks.
                mFont.tahoma_7b_white.drawString_border(g, p.name, x, num + GameCanvas.gameTick / 2 % 4, num2, mFont.tahoma_7b_black);
            }
        }
    }

    /// <summary>
    /// Per-frame state update: portal counter, shared tile-animation toggle, then water-level
    /// easing.
    /// </summary>
    public void update()
    {
        this.updateChangeMapPoint();
        this.update_animate_tile();
        this.updateDyWater();
    }

    /// <summary>
    /// Returns the collision class of the cell holding pixel (xset, yset). At x 40, y 20 on a
    /// 50-column map the index is 1 * 50 + 2 = 52. Anything above the map is empty (0), and
    /// anything left, right or below it is type 2, so bodies can leave through the top but are
    /// stopped at the other edges.
    /// </summary>
    public int getTile(int xset, int yset)
    {
        int num = yset / LoadMap.wTile * this.mapW + xset / LoadMap.wTile;
        if (yset < 0)
        {
            return 0;
        }
        if (num > this.limitMap || xset < 0 || xset >= this.limitW + MotherCanvas.w || yset >= this.limitH + MotherCanvas.h)
        {
            return 2;
        }
        // Before a map is loaded, every in-range position reports empty.
        if (this.mapType != null)
        {
            return this.mapType[num];
        }
        return 0;
    }

    /// <summary>
    /// Cell index for a pixel position using the same formula as getTile, with no bounds checks.
    /// </summary>
    public int getIndex(int xset, int yset)
    {
        return yset / LoadMap.wTile * this.mapW + xset / LoadMap.wTile;
    }

    /// <summary>
    /// Marks as type 2 each cell at (indexW, indexH) plus an offset pair from mb. Offsets that fall
    /// outside the map are skipped. A missing mapType throws, and the error is logged.
    /// </summary>
    public void Block_TileMap_Item(int indexW, int indexH, int[][] mb)
    {
        try
        {
            for (int num = 0; num < mb.Length; num++)
            {
                if (indexW + mb[num][0] >= 0 && indexW + mb[num][0] < this.mapW && indexH + mb[num][1] >= 0 && indexH + mb[num][1] < this.mapH)
                {
                    this.mapType[(indexH + mb[num][1]) * this.mapW + indexW + mb[num][0]] = 2;
                }
            }
        }
        catch (System.Exception ex)
        {
            mSystem.printlnErr("Err Block_TileMap_Item");
            mSystem.printlnErr(ex.StackTrace);
        }
    }

    /// <summary>
    /// A null stream requests data set 8 from the server and returns. Otherwise the method parses
    /// every available byte as the item table, flags set 8 as downloaded and, when isSave is set,
    /// stores the table's version.
    /// </summary>
    public static void LoadDataTableMap(DataInputStream dis, bool isSave)
    {
        if (dis == null)
        {
            GlobalService.gI().get_DATA(8);
            return;
        }
        try
        {
            int data = dis.available();
            LoadMap.load_Table_Map(dis, data);
            GlobalService.gI().isDownDataDone[8] = true;
            if (isSave)
            {
                SaveRms.saveVer(GlobalService.VerTableMap, "vertablemap");
            }
        }
        catch (System.Exception ex)
        {
            mSystem.printlnErr("err LoadDataTableMap:" + ex.ToString());
        }
    }

    /// <summary>
    /// A size of 0 or less passes null, which makes read_Table_Map fall back to the bundled file.
    /// </summary>
    public static void load_Table_Map(DataInputStream dis, int size)
    {
        try
        {
            sbyte[] array = null;
            if (size > 0)
            {
                array = new sbyte[size];
                dis.read(ref array);
            }
            LoadMap.read_Table_Map(array);
        }
        catch (System.Exception ex)
        {
            mSystem.printlnErr("err load_Table_Map:" + ex.ToString());
        }
    }

    /// <summary>
    /// Table layout: a short count, then for each record a short id, a byte layer, short dx and dy,
    /// a byte n and n pairs of signed bytes giving footprint cell offsets. The record's position is
    /// passed as its first constructor argument. The table is cleared first, so a read error leaves
    /// only the records read before it.
    /// </summary>
    public static void read_Table_Map(sbyte[] tableItem)
    {
        try
        {
            LoadMap.vecMapItem.removeAllElements();
            DataInputStream dataInputStream;
            if (tableItem != null)
            {
                dataInputStream = new DataInputStream(new ByteArrayInputStream(tableItem));
            }
            else
            {
                dataInputStream = GameMidlet.openFile("/map/item_Table_sttt_data");
            }
            short num = dataInputStream.readShort();
            for (short num2 = 0; num2 < num; num2 += 1)
            {
                short iDItem = dataInputStream.readShort();
                sbyte layer = dataInputStream.readByte();
                short num3 = dataInputStream.readShort();
                short num4 = dataInputStream.readShort();
                sbyte b = dataInputStream.readByte();
                int[][] array = mSystem.new_M_Int((int)b, 2);
                for (int num5 = 0; num5 < (int)b; num5++)
                {
                    array[num5][0] = dataInputStream.readByte();
                    array[num5][1] = dataInputStream.readByte();
                }
                LoadMap.vecMapItem.addElement(new MainItemMap(num2, iDItem, (int)num3, (int)num4, array, layer));
            }
        }
        catch (System.Exception)
        {
            mSystem.printlnErr("Err load_Table_Map");
        }
    }

    /// <summary>
    /// Clears all layers, then reads placements: a short count, then for each entry a short
    /// template id and short cell x and y. Unknown ids still consume their two coordinates so the
    /// stream stays aligned. Each placed item blocks its footprint and is added to its template's
    /// layer. Each layer is sorted with CRes.quickSort at the end.
    /// </summary>
    public void load_ItemMap(sbyte[] msbyte)
    {
        int num = 0;
        while (num < LoadMap.mItemMap.Length)
        {
            LoadMap.mItemMap[num].removeAllElements();
            num++;
        }
        try
        {
            DataInputStream dataInputStream;
            if (msbyte != null)
            {
                LoadMap.mCurItemMap = msbyte;
                dataInputStream = new DataInputStream(new ByteArrayInputStream(msbyte));
            }
            else
            {
                dataInputStream = GameMidlet.openFile("/map/itemmap/item_map_" + this.idMap);
            }
            short num2 = dataInputStream.readShort();
            for (short num3 = 0; num3 < num2; num3 += 1)
            {
                short iDImage = dataInputStream.readShort();
                MainItemMap mainItemMap = this.get_TableItem(iDImage);
                if (mainItemMap == null)
                {
                    dataInputStream.readShort();
                    dataInputStream.readShort();
                }
                else
                {
                    ItemMap itemMap = new ItemMap(mainItemMap.IDItem, mainItemMap.IDImage, mainItemMap.dx, mainItemMap.dy, mainItemMap.Block, mainItemMap.layer);
                    short num4 = dataInputStream.readShort();
                    short num5 = dataInputStream.readShort();
                    // Under lowGraphic only layers 2 and 3 are placed and block cells; items of
                    // other layers neither draw nor block.
                    if (!GameMidlet.lowGraphic || mainItemMap.layer == 2 || mainItemMap.layer == 3)
                    {
                        this.Block_TileMap_Item((int)num4, (int)num5, mainItemMap.Block);
                        itemMap.setInfoItem((int)num4 * LoadMap.wTile, (int)num5 * LoadMap.wTile);
                        // A layer of 6 or more is not stored, but Block_TileMap_Item above has
                        // already marked its footprint as blocking.
                        if ((int)mainItemMap.layer < LoadMap.mItemMap.Length)
                        {
                            LoadMap.mItemMap[(int)mainItemMap.layer].addElement(itemMap);
                        }
                    }
                }
            }
            // The effect section follows the placements: a short count, then two strings per
            // effect, each a length byte followed by that many bytes taken one char per byte. It
            // is read only without lowGraphic, and any data after the placements is ignored
            // otherwise.
            if (!GameMidlet.lowGraphic)
            {
                short num6 = dataInputStream.readShort();
                if (num6 > 0 && !GameMidlet.lowGraphic)
                {
                    for (int i = 0; i < (int)num6; i++)
                    {
                        int num7 = (int)dataInputStream.readByte();
                        string text = string.Empty;
                        for (int j = 0; j < num7; j++)
                        {
                            text += (char)dataInputStream.readByte();
                        }
                        num7 = (int)dataInputStream.readByte();
                        string text2 = string.Empty;
                        for (int k = 0; k < num7; k++)
                        {
                            text2 += (char)dataInputStream.readByte();
                        }
                        LoadMap.mItemMap[3].addElement(GameScreen.addEffectAuto(text, text2));
                    }
                }
            }
            for (int l = 0; l < LoadMap.mItemMap.Length; l++)
            {
                CRes.quickSort(LoadMap.mItemMap[l]);
            }
        }
        catch (System.Exception ex)
        {
            mSystem.printlnErr("Err load_ItemMap");
            mSystem.printlnErr(ex.StackTrace);
        }
    }

    /// <summary>
    /// Same layout and placement rules as the byte-array overload, read from the bundled file
    /// "/map/itemmap/item_map_" + idMap. The loadmap(int, ...) overload calls this after reading
    /// tiles.
    /// </summary>
    public void load_ItemMap(int idMap)
    {
        int num = 0;
        while (num < LoadMap.mItemMap.Length)
        {
            LoadMap.mItemMap[num].removeAllElements();
            num++;
        }
        try
        {
            DataInputStream dataInputStream = GameMidlet.openFile("/map/itemmap/item_map_" + idMap);
            short num2 = dataInputStream.readShort();
            for (short num3 = 0; num3 < num2; num3 += 1)
            {
                short iDImage = dataInputStream.readShort();
                MainItemMap mainItemMap = this.get_TableItem(iDImage);
                if (mainItemMap == null)
                {
                    dataInputStream.readShort();
                    dataInputStream.readShort();
                }
                else
                {
                    ItemMap itemMap = new ItemMap(mainItemMap.IDItem, mainItemMap.IDImage, mainItemMap.dx, mainItemMap.dy, mainItemMap.Block, mainItemMap.layer);
                    short num4 = dataInputStream.readShort();
                    short num5 = dataInputStream.readShort();
                    if (!GameMidlet.lowGraphic || mainItemMap.layer == 2 || mainItemMap.layer == 3)
                    {
                        this.Block_TileMap_Item((int)num4, (int)num5, mainItemMap.Block);
                        itemMap.setInfoItem((int)num4 * LoadMap.wTile, (int)num5 * LoadMap.wTile);
                        if ((int)mainItemMap.layer < LoadMap.mItemMap.Length)
                        {
                            LoadMap.mItemMap[(int)mainItemMap.layer].addElement(itemMap);
                        }
                    }
                }
            }
            if (!GameMidlet.lowGraphic)
            {
                short num6 = dataInputStream.readShort();
                if (num6 > 0 && !GameMidlet.lowGraphic)
                {
                    for (int i = 0; i < (int)num6; i++)
                    {
                        int num7 = (int)dataInputStream.readByte();
                        string text = string.Empty;
                        for (int j = 0; j < num7; j++)
                        {
                            text += (char)dataInputStream.readByte();
                        }
                        num7 = (int)dataInputStream.readByte();
                        string text2 = string.Empty;
                        for (int k = 0; k < num7; k++)
                        {
                            text2 += (char)dataInputStream.readByte();
                        }
                        LoadMap.mItemMap[3].addElement(GameScreen.addEffectAuto(text, text2));
                    }
                }
            }
            for (int l = 0; l < LoadMap.mItemMap.Length; l++)
            {
                CRes.quickSort(LoadMap.mItemMap[l]);
            }
        }
        catch (System.Exception ex)
        {
            mSystem.printlnErr("Err load_ItemMap");
            mSystem.printlnErr(ex.StackTrace);
        }
    }

    /// <summary>
    /// Same layout and rules again, read from "/map/itemmap/" + filename.
    /// </summary>
    public void load_ItemMap(string filename)
    {
        int num = 0;
        while (num < LoadMap.mItemMap.Length)
        {
            LoadMap.mItemMap[num].removeAllElements();
            num++;
        }
        try
        {
            DataInputStream dataInputStream = GameMidlet.openFile("/map/itemmap/" + filename);
            short num2 = dataInputStream.readShort();
            for (short num3 = 0; num3 < num2; num3 += 1)
            {
                short iDImage = dataInputStream.readShort();
                MainItemMap mainItemMap = this.get_TableItem(iDImage);
                if (mainItemMap == null)
                {
                    dataInputStream.readShort();
                    dataInputStream.readShort();
                }
                else
                {
                    ItemMap itemMap = new ItemMap(mainItemMap.IDItem, mainItemMap.IDImage, mainItemMap.dx, mainItemMap.dy, mainItemMap.Block, mainItemMap.layer);
                    short num4 = dataInputStream.readShort();
                    short num5 = dataInputStream.readShort();
                    if (!GameMidlet.lowGraphic || mainItemMap.layer == 2 || mainItemMap.layer == 3)
                    {
                        this.Block_TileMap_Item((int)num4, (int)num5, mainItemMap.Block);
                        itemMap.setInfoItem((int)num4 * LoadMap.wTile, (int)num5 * LoadMap.wTile);
                        if ((int)mainItemMap.layer < LoadMap.mItemMap.Length)
                        {
                            LoadMap.mItemMap[(int)mainItemMap.layer].addElement(itemMap);
                        }
                    }
                }
            }
            if (!GameMidlet.lowGraphic)
            {
                short num6 = dataInputStream.readShort();
                if (num6 > 0 && !GameMidlet.lowGraphic)
                {
                    for (int i = 0; i < (int)num6; i++)
                    {
                        int num7 = (int)dataInputStream.readByte();
                        string text = string.Empty;
                        for (int j = 0; j < num7; j++)
                        {
                            text += (char)dataInputStream.readByte();
                        }
                        num7 = (int)dataInputStream.readByte();
                        string text2 = string.Empty;
                        for (int k = 0; k < num7; k++)
                        {
                            text2 += (char)dataInputStream.readByte();
                        }
                        LoadMap.mItemMap[3].addElement(GameScreen.addEffectAuto(text, text2));
                    }
                }
            }
            for (int l = 0; l < LoadMap.mItemMap.Length; l++)
            {
                CRes.quickSort(LoadMap.mItemMap[l]);
            }
        }
        catch (System.Exception ex)
        {
            mSystem.printlnErr("Err load_ItemMap");
            mSystem.printlnErr(ex.StackTrace);
        }
    }

    /// <summary>
    /// Empties every item layer without touching mapType, so cells blocked by removed items stay
    /// blocked until the map is read again.
    /// </summary>
    public void removeItemMap()
    {
        int num = 0;
        while (num < LoadMap.mItemMap.Length)
        {
            LoadMap.mItemMap[num].removeAllElements();
            num++;
        }
    }

    /// <summary>
    /// Linear search of the template table, returning the first template whose IDItem matches, or
    /// null.
    /// </summary>
    public MainItemMap get_TableItem(int IDItem)
    {
        for (int i = 0; i < LoadMap.vecMapItem.size(); i++)
        {
            MainItemMap mainItemMap = (MainItemMap)LoadMap.vecMapItem.elementAt(i);
            if ((int)mainItemMap.IDItem == IDItem)
            {
                return mainItemMap;
            }
        }
        return null;
    }

    /// <summary>
    /// Searches the placed layers in order, returning the first entry whose IDImage matches, or
    /// null.
    /// </summary>
    public MainItemMap get_ItemMap(short IDImage)
    {
        for (int i = 0; i < LoadMap.mItemMap.Length; i++)
        {
            for (int j = 0; j < LoadMap.mItemMap[i].size(); j++)
            {
                MainItemMap mainItemMap = (MainItemMap)LoadMap.mItemMap[i].elementAt(j);
                if (mainItemMap.IDImage == IDImage)
                {
                    return mainItemMap;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Tests the tile at (x + dxCheck, y + dyCheck), for example a point just below a character's
    /// feet.
    /// </summary>
    public bool checkTile_dxdy(int x, int y, int dxCheck, int dyCheck, sbyte typeCheck)
    {
        bool result = false;
        int xset = x + dxCheck;
        int yset = y + dyCheck;
        int tile = this.getTile(xset, yset);
        if (tile == (int)typeCheck)
        {
            result = true;
        }
        return result;
    }

    public bool checkTile(int x, int y, sbyte typeCheck)
    {
        bool result = false;
        int tile = this.getTile(x, y);
        if (tile == (int)typeCheck)
        {
            result = true;
        }
        return result;
    }

    public bool isWater(int x, int y)
    {
        return this.getTile(x, y) == T_MAP_Water;
    }

    public bool isBlock(int x, int y)
    {
        // Water and empty are the only types that are not blocking.
        return this.getTile(x, y) == T_MAP_Block_Top || this.getTile(x, y) == T_MAP_Block_Top_Left_Right || this.getTile(x, y) == T_MAP_Ladder || this.getTile(x, y) == T_MAP_Block_All;
    }

    public bool isBlockTop(int x, int y)
    {
        return this.getTile(x, y) == T_MAP_Block_Top;
    }

    public static bool checkBlockTop(int t)
    {
        return t == T_MAP_Block_Top;
    }

    /// <summary>
    /// Same set of classes as isBlock, for a tile value already fetched.
    /// </summary>
    public static bool checkBlock(int t)
    {
        return t == 1 || t == 2 || t == 4 || t == 5;
    }

    /// <summary>
    /// Tests the four corners of the box for class t in the order top-left, bottom-right,
    /// top-right, bottom-left and returns 1, 3, 2 or 4 for the first match, or 0 when none match.
    /// </summary>
    public int checkCollides(int t, int x, int y, int w, int h)
    {
        int tile = this.getTile(x, y);
        int tile2 = this.getTile(x + w, y);
        int tile3 = this.getTile(x + w, y + h);
        int tile4 = this.getTile(x, y + h);
        if (tile == t)
        {
            return 1;
        }
        if (tile3 == t)
        {
            return 3;
        }
        if (tile2 == t)
        {
            return 2;
        }
        if (tile4 == t)
        {
            return 4;
        }
        return 0;
    }

    /// <summary>
    /// Converts one pixel coordinate to a cell index, for example 40 → 2.
    /// </summary>
    public int getIndex(int xyset)
    {
        return xyset / LoadMap.wTile;
    }

    /// <summary>
    /// Chooses a looping track from the current map id. Where two tracks are listed, random(10) % 2
    /// picks one, so map 6 gets track 12 or 4. Unlisted ids get 12. All sounds stop before the new
    /// track starts.
    /// </summary>
    public static void PlayMusicLang()
    {
        int soundZone;
        try
        {
            soundZone = -1;
            int num = CRes.random(10) % 2;
            switch (GameCanvas.loadmap.idMap)
            {
                case 4:
                case 9:
                case 14:
                case 18:
                case 22:
                case 26:
                    {
                        soundZone = 0;
                        break;
                    }
                case 0:
                    if (num == 0)
                    {
                        soundZone = 11;
                    }
                    else
                    {
                        soundZone = 12;
                    }
                    break;
                case 1:
                case 2:
                    if (num == 0)
                    {
                        soundZone = 11;
                    }
                    else
                    {
                        soundZone = 8;
                    }
                    break;
                case 3:
                    {
                        soundZone = 10;
                        break;
                    }
                case 5:
                    if (num == 0)
                    {
                        soundZone = 11;
                    }
                    else
                    {
                        soundZone = 12;
                    }
                    break;
                case 6:
                case 7:
                    {
                        if (num == 0)
                        {
                            soundZone = 12;
                        }
                        else
                        {
                            soundZone = 4;
                        }
                        break;
                    }
                case 8:
                    {
                        soundZone = 5;
                        break;
                    }
                case 10:
                case 11:
                    {
                        if (num == 0)
                        {
                            soundZone = 7;
                        }
                        else
                        {
                            soundZone = 14;
                        }
                        break;
                    }
                case 12:
                case 13:
                    {
                        if (num == 0)
                        {
                            soundZone = 8;
                        }
                        else
                        {
                            soundZone = 2;
                        }
                        break;
                    }
                case 15:
                    {
                        soundZone = 9;
                        break;
                    }
                case 16:
                case 17:
                    {
                        if (num == 0)
                        {
                            soundZone = 13;
                        }
                        else
                        {
                            soundZone = 6;
                        }
                        break;
                    }
                case 19:
                case 20:
                    {
                        if (num == 0)
                        {
                            soundZone = 10;
                        }
                        else
                        {
                            soundZone = 13;
                        }
                        break;
                    }
                case 21:
                case 23:
                    {
                        if (num == 0)
                        {
                            soundZone = 9;
                        }
                        else
                        {
                            soundZone = 8;
                        }
                        break;
                    }
                case 24:
                case 25:
                    {
                        if (num == 0)
                        {
                            soundZone = 9;
                        }
                        else
                        {
                            soundZone = 5;
                        }
                        break;
                    }
                case 27:
                case 28:
                    {
                        soundZone = 3;
                        break;
                    }
                default:
                    {
                        soundZone = 12;
                        break;
                    }
            }
            mSound.stopSoundAll();
            mSound.playMus(soundZone, mSound.volumeMusic, true);
        }
        catch (System.Exception)
        {
            mSystem.printlnErr("err PlayMusicLang loadmap");
        }
    }

    /// <summary>
    /// Rebuilds the boat list with one boat per type-1 exit point. The boat sits 74 pixels further
    /// from the map centre than the point, faces away from it, and is placed 5 * 16 − 5 = 75 pixels
    /// below the point.
    /// </summary>
    public void addVecBoat()
    {
        this.vecBoat = new mVector("vecBoat");
        for (int i = 0; i < LoadMap.vecPointChange.size(); i++)
        {
            Point point = (Point)LoadMap.vecPointChange.elementAt(i);
            if (point.type == 1)
            {
                Point point2 = new Point();
                if (point.x > this.maxWMap / 2)
                {
                    point2.x = point.x + 74;
                    point2.dir = 0;
                }
                else
                {
                    point2.x = point.x - 74;
                    point2.dir = 2;
                }
                point2.y = point.y + 5 * LoadMap.wTile - 5;
                this.vecBoat.addElement(point2);
            }
        }
    }

    /// <summary>
    /// Bobs each boat one pixel down for 5 of every 12 frames and wraps its counter after 99999. A
    /// boat flagged isChange moves 2 pixels away from the map centre on frames when the player's x
    /// equals the boat's x exactly.
    /// </summary>
    public void updateBoat()
    {
        for (int i = 0; i < this.vecBoat.size(); i++)
        {
            Point point = (Point)this.vecBoat.elementAt(i);
            point.y1000 = 0;
            point.f++;
            if (point.f > 99999)
            {
                point.f = 0;
            }
            if (point.f % 12 < 5)
            {
                point.y1000 = 1;
            }
            else
            {
                point.y1000 = 0;
            }
            if (point.isChange && GameScreen.player != null && GameScreen.player.x == point.x)
            {
                if (point.dir == 0)
                {
                    point.x += 2;
                }
                else
                {
                    point.x -= 2;
                }
            }
        }
    }

    /// <summary>
    /// Layer 0 draws hull frame 0 and layer 1 draws hull frame 1 plus four wave frames from 40
    /// pixels left of the boat. The second boat strip is drawn 37 pixels higher on every call,
    /// whatever the layer. Missing strips are requested and that part is skipped, and any exception
    /// is ignored.
    /// </summary>
    public void paintBoat(mGraphics g, int layer)
    {
        try
        {
            for (int i = 0; i < this.vecBoat.size(); i++)
            {
                Point point = (Point)this.vecBoat.elementAt(i);
                int num = point.y + point.y1000;
                if (BoatSeaScr.fraBoad != null && BoatSeaScr.fraBoad.imgFrame != null)
                {
                    if (layer == 0)
                    {
                        BoatSeaScr.fraBoad.drawFrame(0, point.x, num, point.dir, 33, g);
                    }
                    if (BoatSeaScr.fraBoad1 != null && BoatSeaScr.fraBoad1.imgFrame != null)
                    {
                        BoatSeaScr.fraBoad1.drawFrame(GameCanvas.gameTick / 3 % BoatSeaScr.fraBoad1.nFrame, point.x, num - 37, point.dir, 33, g);
                    }
                    else
                    {
                        BoatSeaScr.fraBoad1 = AvMain.getFraImage("/misc/", "boad1", 2);
                    }
                    if (layer == 1)
                    {
                        BoatSeaScr.fraBoad.drawFrame(1, point.x, num, point.dir, 33, g);
                        if (LoadMap.fraWave != null && LoadMap.fraWave.imgFrame != null)
                        {
                            for (int j = 0; j < 4; j++)
                            {
                                int frame = point.f / 4 % LoadMap.fraWave.nFrame;
                                LoadMap.fraWave.drawFrame(frame, point.x - 40 + j * LoadMap.fraWave.frameWidth, point.y + 9, point.dir, 33, g);
                            }
                        }
                        else
                        {
                            LoadMap.fraWave = new FrameImage(LoadMap.getImageTileSong(this.idTile), 24, 24);
                        }
                    }
                }
                else
                {
                    BoatSeaScr.fraBoad = AvMain.getFraImage("/misc/", "boad", 2);
                }
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// A tile id of 5 or less selects water background 5, and larger ids select 18. The method
    /// stores the surface y and zeroes both offsets. In an instance of type 2 it raises maxDyWater
    /// to 200 and applies the current team scores at once.
    /// </summary>
    public void settWater_TrcBg(int idTile, int y)
    {
        if (idTile < 0)
        {
            this.idWater = -1;
        }
        if (idTile <= 5)
        {
            idTile = 5;
        }
        else
        {
            idTile = 18;
        }
        this.idWater = idTile;
        this.yWater = y;
        this.dyPaintWater = (this.dyWater = 0);
        if (PaintInfoGameScreen.phuban_Info != null && PaintInfoGameScreen.phuban_Info.type_PB == 2)
        {
            LoadMap.maxDyWater = 200;
            GameCanvas.loadmap.setDyWater(PaintInfoGameScreen.phuban_Info.pointTeam1, PaintInfoGameScreen.phuban_Info.pointTeam2, PaintInfoGameScreen.phuban_Info.color_1, PaintInfoGameScreen.phuban_Info.color_2);
        }
    }

    /// <summary>
    /// Halves the gap between drawn and target offset every second tick and snaps once within 2.
    /// From 0 toward 100 the steps are 50, 75, 87, 93, 96, 98, then 100.
    /// </summary>
    public void updateDyWater()
    {
        if (GameCanvas.gameTick % 2 == 0)
        {
            this.dyPaintWater = (this.dyWater + this.dyPaintWater) / 2;
        }
        if (CRes.abs(this.dyPaintWater - this.dyWater) <= 2)
        {
            this.dyPaintWater = this.dyWater;
        }
    }

    /// <summary>
    /// Converts each team's score to a percentage of maxPoint and scales the gap by maxDyWater.
    /// With maxPoint 50, scores 30 and 10 give 60% and 20%, a gap of 40 and 40 * 200 / 100 = 80.
    /// The sign depends on which team leads and is flipped when cl1 is 6. Equal scores give 0.
    /// </summary>
    public void setDyWater(int pointTeam1, int pointTeam2, int cl1, int cl2)
    {
        int num = 0;
        int num2 = 0;
        if (cl1 == 6)
        {
            if (pointTeam1 > pointTeam2)
            {
                num2 = -1;
            }
            else
            {
                if (pointTeam1 < pointTeam2)
                {
                    num2 = 1;
                }
            }
        }
        else
        {
            if (pointTeam1 > pointTeam2)
            {
                num2 = 1;
            }
            else
            {
                if (pointTeam1 < pointTeam2)
                {
                    num2 = -1;
                }
            }
        }
        int num3 = pointTeam1 * 100 / PaintInfoGameScreen.phuban_Info.maxPoint;
        int num4 = pointTeam2 * 100 / PaintInfoGameScreen.phuban_Info.maxPoint;
        num = CRes.abs(num3 - num4);
        // Caps the gap at 100% so the water never rises more than maxDyWater.
        if (num > 100)
        {
            num = 100;
        }
        this.dyWater = num * LoadMap.maxDyWater / 100 * num2;
    }

    /// <summary>
    /// Draws the water surface at yWater − dyPaintWater, so a positive offset raises it. The body
    /// image is tiled across the map width and down to the map bottom, each using ceiling division:
    /// an 800-pixel map with a 128-pixel image needs 6 full tiles plus 1 partial, so 7. The edge
    /// image is drawn above the first row only.
    /// </summary>
    public void paintWater_TrcTile(mGraphics g)
    {
        if (this.imgWater_0 == null)
        {
            this.imgWater_0 = AvMain.getImage("/bg/", "b" + this.idWater + "_0_0");
        }
        if (this.imgWater_1 == null)
        {
            this.imgWater_1 = AvMain.getImage("/bg/", "b" + this.idWater + "_0_1");
        }
        if (this.imgWater_0 != null && this.imgWater_1 != null)
        {
            int width = this.imgWater_1.getWidth();
            int height = this.imgWater_1.getHeight();
            int num = GameCanvas.loadmap.maxHMap - (this.yWater - this.dyPaintWater);
            int num2 = GameCanvas.loadmap.maxWMap / width + ((GameCanvas.loadmap.maxWMap % width > 0) ? 1 : 0);
            int num3 = num / height + ((num % height > 0) ? 1 : 0);
            for (int i = 0; i < num3; i++)
            {
                for (int j = 0; j < num2; j++)
                {
                    int num4 = j * width;
                    int num5 = this.yWater - this.dyPaintWater + i * height;
                    if (GameScreen.setIsInScreen(num4, num5, width, height))
                    {
                        if (i == 0)
                        {
                            g.drawImage(this.imgWater_0, num4, num5 - this.imgWater_0.getHeight(), 0);
                        }
                        g.drawImage(this.imgWater_1, num4, num5, 0);
                    }
                }
            }
        }
    }
}
