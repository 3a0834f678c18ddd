/*
 * Lays out and paints a tabbed panel: an item grid, a column of tab buttons to its left, and an
 * info pane that is either a fixed panel to the right or, on small screens, a framed box placed by
 * setPosInfo(int,int). The constructor works out static geometry shared by every tab from the
 * screen size and image sizes, and gI keeps one shared instance. The paint helpers draw the tab
 * column and the info for items, daily and weekly entries and quests. They scroll by list_Info.cmx
 * and by the auto-scroll offsets that update_cmx_Info and update_cmy_Info advance and
 * resetInfoList rewinds. update drives the list camera and the effect list, and a close command
 * (index 0) returns the current tab screen to its previous screen.
 */
using System;

public class MainTab : AvMain {
    public const sbyte TAB_NON = 0;
    public const sbyte TAB_INVENTORY = 1;
    public const sbyte TAB_MYINFO = 2;
    public const sbyte TAB_SKILL = 3;
    public const sbyte TAB_SHOP = 4;
    public const sbyte TAB_QUEST = 5;
    public const sbyte TAB_EQUIP = 6;
    public const sbyte TAB_CHATSELL = 7;
    public const sbyte TAB_LVUPSTONE = 8;
    public const sbyte TAB_SPLITSTONE = 9;
    public const sbyte TAB_DAILY = 10;
    public const sbyte TAB_LVUPITEM = 11;
    public const sbyte TAB_REPAIRITEM = 12;
    public int idPlayer = -1;
    public sbyte typeTab;
    public string nameTab = "";
    public bool isPaint_Doc;
    /// <summary>
    /// Gates every ShowInfo* call and both scroll updaters. resetShowInfo sets it from
    /// isPaint_Tab_InfoItem, and updateShowInfo turns it on after limitTimeShow ticks.
    /// </summary>
    public bool isShowInfo = true;
    /// <summary>
    /// True means the info pane is a fixed side panel drawn with paint_MainTab. False (set on small
    /// screens) means a framed box drawn by paintInfoRec and positioned by setPosInfo(int,int).
    /// </summary>
    public bool isPaint_Tab_InfoItem = true;
    /// <summary>
    /// Picks a 16 px tall icon row. Values below 10 index imgTab[5]; 10 and above index imgTab[16]
    /// at row indexIconTab - 10.
    /// </summary>
    public sbyte indexIconTab;
    public static MainTab instance;
    /// <summary>
    /// Outer frame: the grid area grown on every side by the height of imgTab[2]. Each constructor
    /// call rewrites these statics.
    /// </summary>
    public static int xTab, yTab, wTab, hTab;
    /// <summary>
    /// Grid area inside the frame; info panel geometry and list sizes are derived from it.
    /// </summary>
    public static int xPaintInTab, yPaintInTab, wPaintInTab, hPaintInTab;
    public static int hTabName;
    public static int xInfo, yInfo, wInfo, hInfo;
    public static int wItemCur;
    public static int xClose, yClose;
    public int mainSelect;
    /// <summary>
    /// Width of the tab-button column left of xTab. The constructor clamps it to 20..32.
    /// </summary>
    public static int wTabmini = 16;
    public iCommand cmdMenu;
    public static iCommand cmdClose;
    /// <summary>
    /// Grid columns (5 or 6), rows (4..8) and the gap in pixels between cells and around them.
    /// </summary>
    public static sbyte   numwItemBox, numhItemBox, w2Box;
    /// <summary>
    /// Number of updateShowInfo calls a hidden info box waits before it appears; set to 40 in the
    /// constructor.
    /// </summary>
    public static sbyte limitTimeShow = 0;
    /// <summary>
    /// When set, paintListTab draws an animated marker on this tab's button.
    /// </summary>
    public bool ispaint_Noti;
    public bool isShowHanhTrang;
    public sbyte timeShowInfo;
    public ListNew list_Info;
    public static FrameImage fra_closeTab;
    public static string tabName = "";
    /// <summary>
    /// yCm and xCm are auto-scroll offsets that only step downward by one pixel. county and countx
    /// count the calls spent holding at the end before the offsets are rewound.
    /// </summary>
    public int yCm, county, countx, xCm;
    /// <summary>
    /// The vertical and horizontal scrolls do not step until GameCanvas.timeNow passes these
    /// values.
    /// </summary>
    public long timeRun_yCm;
    public long timeRun_xCm;
    /// <summary>
    /// 3 on touch screens that are not small, otherwise 2.
    /// </summary>
    public static int sizeSetPos = GameCanvas.isSmallScreen ? 2 : GameCanvas.isTouch ? 3 : 2;
    public const sbyte POS_LEFT = 0;
    public const sbyte POS_CENTER = 1;
    public const sbyte POS_RIGHT = 2;
    /// <summary>
    /// Effects advanced by UpdateEff and drawn layer by layer by paintEff.
    /// </summary>
    public mVector vecEff = new mVector();
    public MainTab() {
        // Six columns only when the screen is more than 20 px wider than the minimum.
        if (MotherCanvas.w - GameCanvas.wMin > 20) {
            numwItemBox = 6;
        }else{
            numwItemBox = 5;
        }

        // Each further 20 px of height above the minimum adds a row once the surplus passes 45 px.
        // For example, a surplus of 60 gives 60/20 = 3 and 7 rows, while a surplus of 200 gives
        // 14, which is capped to 8 below.
        if (MotherCanvas.h - GameCanvas.hMin > 45) {
            int i = (MotherCanvas.h - GameCanvas.hMin) / 20;
            numhItemBox = (sbyte)(4 + i);
        }else{
            numhItemBox = 4;
        }
        if (numhItemBox > 8) {
            numhItemBox = 8;
        }
        w2Box = 2;
        // Cells are treated as square: the width of imgTab[4] is used for both grid dimensions.
        wItemCur = mImage.getImageWidth(AvMain.imgTab[4].image);
        isPaint_Doc = true;
        // For example, with 6 columns, gap 2 and 20 px cells: 7*2 + 6*20 = 134.
        wPaintInTab = ((numwItemBox + 1) * w2Box) + (numwItemBox * mImage.getImageWidth(AvMain.imgTab[4].image));
        hPaintInTab = ((numhItemBox + 1) * w2Box) + (numhItemBox * mImage.getImageWidth(AvMain.imgTab[4].image));
        hTabName = mImage.getImageHeight(AvMain.imgTab[10].image) + mImage.getImageHeight(AvMain.imgTab[3].image);
        if (!GameCanvas.isSmallScreen) {
            // The info width grows with the screen surplus beyond 20 px and never exceeds the grid
            // width. For example, a surplus of 40 gives 85 + 20 = 105.
            int i = MotherCanvas.w - GameCanvas.wMin - 20;
            wInfo = 85 + i;
            if (wInfo > wPaintInTab) {
                wInfo = wPaintInTab;
            }
        } else {
            isPaint_Tab_InfoItem = false;
        }
        hInfo = hPaintInTab;
        // Shifting the grid left by half the info width centres the grid and the side panel
        // together.
        int wWinfo = isPaint_Tab_InfoItem ? wInfo / 2 : 0;
        xPaintInTab = MotherCanvas.hw - (wPaintInTab / 2) - wWinfo + 2;
        // The grid is moved down by half the name-bar height so the tab name fits above the frame.
        yPaintInTab = (MotherCanvas.hh - (hPaintInTab / 2)) + (hTabName / 2);
        if (yPaintInTab <= 0) {
            yPaintInTab = mImage.getImageHeight(AvMain.imgTab[2].image);
        }
        // The height of imgTab[2] is the frame border thickness used on all four sides.
        xTab = xPaintInTab - mImage.getImageHeight(AvMain.imgTab[2].image);
        yTab = yPaintInTab - mImage.getImageHeight(AvMain.imgTab[2].image);
        wTab = wPaintInTab + (2 * mImage.getImageHeight(AvMain.imgTab[2].image));
        hTab = hPaintInTab + (2 * mImage.getImageHeight(AvMain.imgTab[2].image));
        // If the frame reaches into the bottom button bar, the grid is lifted by the overlap plus
        // 5. For example, a frame bottom of 300 against a bar top of 290 lifts it by 15. Only yTab
        // is recomputed afterwards.
        if (yTab + hTab > MotherCanvas.h - iCommand.hButtonCmd) {
            yPaintInTab = (yPaintInTab - (yTab + hTab - (MotherCanvas.h - iCommand.hButtonCmd))) - 5;
            yTab = yPaintInTab - mImage.getImageHeight(AvMain.imgTab[2].image);
        }
        // In both branches the info sits right of the frame, one imgTab[3] height away. Without a
        // side panel the box width becomes the grid height, and setPosInfo(int,int) moves it
        // later.
        if (isPaint_Tab_InfoItem) {
            xInfo = xPaintInTab + wPaintInTab + (2 * mImage.getImageHeight(AvMain.imgTab[2].image)) + mImage.getImageHeight(AvMain.imgTab[3].image);
            yInfo = yPaintInTab;
        } else {
            xInfo = xPaintInTab + wPaintInTab + (2 * mImage.getImageHeight(AvMain.imgTab[2].image)) + mImage.getImageHeight(AvMain.imgTab[3].image);
            yInfo = yPaintInTab;
            wInfo = hPaintInTab;
        }

        limitTimeShow = 40;
        // The scroll list starts below the title row (hText + 5) so the item name stays fixed
        // above it.
        list_Info = new ListNew(xInfo, (yInfo + GameCanvas.hText) + 5, wInfo, hInfo - (GameCanvas.hText + 5), 0, 0, 35, true);
        cmdClose = new iCommand(Lang.close, 0, this);
        // On touch screens the close button is an image caption above the frame's top-right
        // corner. Otherwise it is bound to the right soft key.
        if (GameCanvas.isTouch) {
            int posCaX = ((xTab + wTab) - fra_closeTab.frameWidth);
            int posCaY = (yTab - fra_closeTab.frameHeight) - 1;
            cmdClose.setPos_FraCaption(posCaX, posCaY, Lang.close, fra_closeTab, 2, 0);
        }else{
            this.right = cmdClose;
        }
        cmdMenu = new iCommand(Lang.select, 1, this);
        // The column takes xTab when that exceeds 16, keeps a 5 px left margin, and is then
        // clamped to 20..32. For example, xTab = 50 gives 50, then 32. The lower clamp wins over
        // the margin, so xTab = 12 ends at 20.
        if (xTab > 16) {
            wTabmini = xTab;
        }
        if (xTab - wTabmini < 5) {
            wTabmini = xTab - 5;
        }
        if (wTabmini > 32) {
            wTabmini = 32;
        }
        if (wTabmini < 20) {
            wTabmini = 20;
        }
    }
    /// <summary>
    /// Creates the shared instance on first call. Because the constructor writes the static layout
    /// fields, they reflect the screen size at that moment.
    /// </summary>
    public static MainTab gI() {
        if (instance == null) {
            instance = new MainTab();
        }
        return instance;
    }
    /// <summary>
    /// Resets visibility and scrolling, rewinds the shared instance's offsets, and removes request
    /// popups of type 2.
    /// </summary>
    public virtual void beginFocus() {
        resetShowInfo();
        list_Info.resetList();
        MainTab.gI().resetInfoList(0);
        GameCanvas.requestPopup.removeVec_type(2);
    }
    public virtual void setWhenShow() {
    }
    /// <summary>
    /// Sets the list's scroll limit to the content height plus hlech text lines and 5 px, minus the
    /// panel height. For example, h = 200, hlech = 2, hText = 12 and hPaintInTab = 150 give 79.
    /// </summary>
    public void setListTabInfo(int h, int hlech) {
        int Maxh = h + (hlech * GameCanvas.hText + 5) - hPaintInTab;
        list_Info.setMaxCamera(Maxh);
        list_Info.resetList();
    }
    public override void keypress(int keyCode) {
    }
    /// <summary>
    /// Paints the grid background, then the tab buttons in a clipped column left of xTab scrolled
    /// by cmx. Unselected buttons are drawn first so the selected one overlaps them, and icons are
    /// drawn afterwards on top. Buttons are 20 px tall and step by 19, so neighbours share a 1 px
    /// edge.
    /// </summary>
    public static void paintListTab(mGraphics g, mVector vec, int idSelect, int cmx) {
        AvMain.paint_MainTab(g, xPaintInTab, yPaintInTab, wPaintInTab, hPaintInTab, 0, numwItemBox, wItemCur + w2Box, true);
        g.setClip(xTab - wTabmini, yPaintInTab, wTabmini + 2, hPaintInTab);
        g.translate(0, -cmx);
        int hFocus = 8;
        int hRegion = 4;
        int wRegion = 5;
        // Number of 5 px middle slices needed to fill the column between the 8 px left cap and the
        // 4 px right cap, rounded up. wTabmini 32 gives 20/5 = 4; 23 gives 11, so 3.
        int nRegion = (wTabmini - hFocus - hRegion) % wRegion == 0 ? (wTabmini - hFocus - hRegion) / wRegion : ((((wTabmini - hFocus - hRegion) / wRegion)) + 1);
        // This local hTab (20, one button's height) shadows the static frame height inside this
        // method.
        int hTab = 20;
        for (int j = 0; j < vec.size(); j++) {
            MainTab me = (MainTab)vec.elementAt(j);
            if (idSelect != j) {
                for (int k = 0; k < nRegion; k++) {
                    // The last slice sits just before the right cap, overlapping the previous
                    // slice so the button ends flush.
                    if (k == (nRegion - 1)) {
                        g.drawRegion(AvMain.imgTab[0], 8, hTab, wRegion, hTab, 0, (xTab - hRegion) - wRegion, yTab + ((hTab - 1) * j) + 5, 0);
                    } else {
                        g.drawRegion(AvMain.imgTab[0], 8, hTab, wRegion, hTab, 0, ((xTab - wTabmini) + hFocus) + (k * wRegion), yTab + ((hTab - 1) * j) + 5, 0);
                    }
                }
                // Unselected pieces come from row y = 20 of imgTab[0]: the left cap from x 0 and
                // the right cap from x 13.
                g.drawRegion(AvMain.imgTab[0], 0, hTab, hFocus, hTab, 0, xTab - wTabmini, yTab + ((hTab - 1) * j) + 5, 0);
                g.drawRegion(AvMain.imgTab[0], 13, hTab, hRegion, hTab, 0, xTab - hRegion, yTab + ((hTab - 1) * j) + 5, 0);
            }
        }
        for (int j = 0; j < vec.size(); j++) {
            MainTab me = (MainTab)vec.elementAt(j);
            if (idSelect == j) {
                for (int k = 0; k < nRegion; k++) {
                    if (k == (nRegion - 1)) {
                        // The selected button uses row y = 0. Its last slice is 2 px wider and its
                        // right cap is shifted 2 px right, so it reaches into the panel border.
                        g.drawRegion(AvMain.imgTab[0], 8, 0, wRegion + 2, hTab, 0, (xTab - hRegion) - wRegion, yTab + ((hTab - 1) * j) + 5, 0);
                    } else {
                        g.drawRegion(AvMain.imgTab[0], 8, 0, wRegion, hTab, 0, ((xTab - wTabmini) + hFocus) + (k * wRegion), yTab + ((hTab - 1) * j) + 5, 0);
                    }
                }
                g.drawRegion(AvMain.imgTab[0], 0, 0, hFocus, hTab, 0, xTab - wTabmini, yTab + ((hTab - 1) * j) + 5, 0);
                g.drawRegion(AvMain.imgTab[0], 13, 0, hRegion, hTab, 0, (xTab - hRegion) + 2, yTab + ((hTab - 1) * j) + 5, 0);
                // The selected tab's name is kept in the static tabName and painted after the
                // loop.
                tabName = me.nameTab;
            }
            if (me.indexIconTab < 10) {
                g.drawRegion(AvMain.imgTab[5], 0, me.indexIconTab * 16, 14, 16, 0, xTab - (wTabmini / 2) + 1, yTab + ((hTab - 1) * j) + hTab / 2 - 3, mGraphics.TOP | mGraphics.HCENTER);
            }else{
                int indexIconTabRegion = me.indexIconTab - 10;
                g.drawRegion(AvMain.imgTab[16], 0, indexIconTabRegion * 16, 14, 16, 0, xTab - (wTabmini / 2) + 1, yTab + ((hTab - 1) * j) + hTab / 2 - 3, mGraphics.TOP | mGraphics.HCENTER);
            }
            if (me.ispaint_Noti) {
                // The notice animation advances one frame every 6 game ticks.
                AvMain.fraNoti.drawFrame(GameCanvas.gameTick / 6 % AvMain.fraNoti.nFrame, xTab - 5, yTab + ((hTab - 1) * j) + hTab / 2 - 1, 0, mGraphics.TOP | mGraphics.HCENTER, g);
            }
        }
        // The translation is reset before the name bar and close button so they are not scrolled
        // with the column.
        GameCanvas.resetTrans(g);
        AvMain.paintTabName(g, xTab, yTab, wTab, tabName, 0);
        if (GameCanvas.isTouch) {
            cmdClose.paintImage(g, cmdClose.xCmd, cmdClose.yCmd, 1);
        }
    }
    public virtual void updateInfo() {
    }
    /// <summary>
    /// Each ShowInfo* draws through the matching paintInfo overload with the static wInfo and
    /// hInfo, and only while isShowInfo is set.
    /// </summary>
    public void ShowInfo_Daily(mGraphics g, MainDailyInfo dailyCur, int x, int y) {
        if (isShowInfo) {
            paintInfo(g, dailyCur, x, y, wInfo, hInfo);
        }
    }
    public void ShowInfo_Week(mGraphics g, MainWeekInfo weekCur, int x, int y) {
        if (isShowInfo) {
            paintInfo(g, weekCur, x, y, wInfo, hInfo);
        }
    }
    public void ShowInfo_Quest(mGraphics g, MainQuest questCur, int x, int y) {
        if (isShowInfo) {
            paintInfo(g, questCur, x, y, wInfo, hInfo);
        }
    }
    public void ShowInfo(mGraphics g, MainItem itemCur, mVector infoSS, int x, int y, int typeTab) {
        if (isShowInfo) {
            paintInfo(g, itemCur, infoSS, x, y, wInfo, hInfo, typeTab);
        }
    }
    /// <summary>
    /// Marquee for item names wider than the pane. The name width is nRare*8 plus the text width
    /// plus 5. xCm steps left once per call after timeRun_xCm passes, until it has moved by the
    /// overflow. After 41 more calls, resetInfoList(2) rewinds it. For example, width 130 in a 100
    /// px pane scrolls 30 px.
    /// </summary>
    public void update_cmx_Info(MainItem item) {
        if (isShowInfo) {
            mFont fNamepaint = AvMain.setTextColor(item.colorName, 1);
            int lenthname = item.nRare * 8 + fNamepaint.getWidth(item.namepaint) + 5;
            if (lenthname > wInfo) {
                int mCmx = CRes.abs(lenthname - wInfo);
                if (CRes.abs(xCm) < mCmx) {
                    if (timeRun_xCm - GameCanvas.timeNow < 0) {
                        xCm--;
                    }
                } else {
                    countx++;
                    if (countx > 40) {
                        resetInfoList(2);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Vertical counterpart of update_cmx_Info, holding 51 calls at the end. It runs unless the
    /// screen is touch and the info is a side panel.
    /// </summary>
    public void update_cmy_Info(int hText, int h) {
        if (isShowInfo) {
            if (!GameCanvas.isTouch || !isPaint_Tab_InfoItem) {
                if (hText > h) {
                    int mCmx = CRes.abs(hText - h);
                    if (Math.Abs(yCm) < mCmx) {
                        if (timeRun_yCm - GameCanvas.timeNow < 0) {
                            yCm--;
                        }
                    } else {
                        county++;
                        if (county > 50) {
                            resetInfoList(1);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// t = 1 rewinds the vertical scroll and t = 2 the horizontal one; any other value rewinds
    /// both. Each rewind delays the next step until 2000 past GameCanvas.timeNow.
    /// </summary>
    public void resetInfoList(int t) {
        if (t == 1) {
            yCm = 0;
            county = 0;
            timeRun_yCm = GameCanvas.timeNow + 2000;
        } else if (t == 2) {
            xCm = 0;
            countx = 0;
            timeRun_xCm = GameCanvas.timeNow + 2000;
        } else {
            xCm = yCm = 0;
            countx = county = 0;
            timeRun_xCm = timeRun_yCm = GameCanvas.timeNow + 2000;
        }
    }
    public virtual void resetnameTab() {
    }
    /// <summary>
    /// Draws the frame, then either a wrapped placeholder (mInfoTab[1] when typeTab is 1, else
    /// mInfoTab[0]) or the item. The item's name is clipped and shifted by xCm. Its info rows start
    /// below the title row and are scrolled by list_Info.cmx and yCm.
    /// </summary>
    public void paintInfo(mGraphics g, MainItem itemCur, mVector infoSS, int x, int y, int w, int h, int typeTab) {
        GameCanvas.resetTrans(g);
        if (!isPaint_Tab_InfoItem) {
            paintInfoRec(g, x - 1, y - 2, w + 2, h + 4);
        } else {
            AvMain.paint_MainTab(g, x, y, w, h, 1, numhItemBox, wItemCur + w2Box, true);
        }
        // The placeholder also shows whenever the current screen's getCurTypetab(0) returns true,
        // even with an item.
        if (itemCur == null || GameCanvas.currentScreen.getCurTypetab(0)) {
            string info_NoItem = Lang.mInfoTab[0];
            if (typeTab == 1) {
                info_NoItem = Lang.mInfoTab[1];
            }
            string[] strInfo = mFont.tahoma_7b_white.splitFontArray(info_NoItem, w - 4);
            for (int i = 0; i < strInfo.Length; i++) {
                mFont.tahoma_7b_white.drawString(g, strInfo[i], x + 4, y + 4 + (i * mFont.tahoma_7b_white.getHeight()), 0);
            }
            return;
        }
        g.setClip(x + 1, y, w - 2, h);
        itemCur.paintName(g, (x + 2) + xCm, y + 2, 0);
        int xText = x + 2;
        int yText = (y + GameCanvas.hText) + 5;
        g.setClip(x, yText, w, h - GameCanvas.hText - 5);
        g.translate(0, -list_Info.cmx);
        for (int i = 0; i < itemCur.vecInfo.size(); i++) {
            infoShow istt = (infoShow)itemCur.vecInfo.elementAt(i);
            int x0 = x;
            // Icon rows align to the right edge (1), the centre (2) or the left, and take the
            // taller of hText and the icon frame height. Text rows align right (1) or at x + 2 and
            // take hText.
            if (istt.type == 1) {
                if (istt.align == 1) {
                    x0 = (x + w) - 2;
                } else if (istt.align == 2) {
                    x0 = x + w / 2;
                }
                istt.paintTypeIcon(g, x0, yText + yCm);
                int plusy = GameCanvas.hText;
                if (plusy < istt.imgIcon.frameHeight) {
                    plusy = istt.imgIcon.frameHeight;
                }
                yText += plusy;
            } else {
                if (istt.align == 1) {
                    x0 = (x + w) - 2;
                } else {
                    x0 = x + 2;
                }
                istt.paintTypeStr(g, x0, yText + yCm, w);
                yText += GameCanvas.hText;
            }
        }
    }
    /// <summary>
    /// Draws the frame, the text lines, then the reward items 5 px below the last line. Each item
    /// gets its cell image drawn over it.
    /// </summary>
    public void paintInfo(mGraphics g, MainDailyInfo dailyCur, int x, int y, int w, int h) {
        GameCanvas.resetTrans(g);
        if (!isPaint_Tab_InfoItem) {
            paintInfoRec(g, x - 1, y - 2, w + 2, h + 4);
        } else {
            AvMain.paint_MainTab(g, x, y, w, h, 1, numhItemBox, wItemCur + w2Box, true);
        }
        // Null or getCurTypetab(0) shows the mInfoTab[4] placeholder instead.
        if (dailyCur == null || GameCanvas.currentScreen.getCurTypetab(0)) {
            string info_NoItem = Lang.mInfoTab[4];
            string[] strInfo = mFont.tahoma_7b_white.splitFontArray(info_NoItem, w - 4);
            for (int i = 0; i < strInfo.Length; i++) {
                mFont.tahoma_7b_white.drawString(g, strInfo[i], x + 4, y + 4 + (i * mFont.tahoma_7b_white.getHeight()), 0);
            }
            return;
        }
        int pos_yTextInfo = y + 2;
        g.setClip(x, pos_yTextInfo, w, h - 2);
        g.translate(0, -list_Info.cmx);
        for (int i = 0; i < dailyCur.contentPaint.Length; i++) {

            AvMain.setTextColor(0, 0).drawString(g, dailyCur.contentPaint[i], x + 2, pos_yTextInfo + (i * GameCanvas.hText) + yCm, 0);
        }
        if (dailyCur.vecItem != null && dailyCur.vecItem.size() > 0) {
            // setPosVecItem must return one position per vecItem element, because pCur is indexed
            // by n.
            int[][] pCur = dailyCur.setPosVecItem(x + 2, pos_yTextInfo + (dailyCur.contentPaint.Length * GameCanvas.hText) + 5 + yCm, w);
            for (int n = 0; n < dailyCur.vecItem.size(); n++) {
                MainItem it = (MainItem)dailyCur.vecItem.elementAt(n);
                if (it != null) {
                    int posxItemCur = pCur[n][0];
                    int posyItemCur = pCur[n][1];
                    it.paint(g, posxItemCur, posyItemCur, mImage.getImageWidth(AvMain.imgTab[4].image), true, false);
                    g.drawImage(AvMain.imgTab[4], posxItemCur, posyItemCur, 0);
                }
            }
        }
        // Clears the clip and translation so later painting is not scrolled.
        GameCanvas.resetTrans(g);
    }
    /// <summary>
    /// Same as the daily overload but text only, with the mInfoTab[3] placeholder.
    /// </summary>
    public void paintInfo(mGraphics g, MainWeekInfo weekCur, int x, int y, int w, int h) {
        GameCanvas.resetTrans(g);
        if (!isPaint_Tab_InfoItem) {
            paintInfoRec(g, x - 1, y - 2, w + 2, h + 4);
        } else {
            AvMain.paint_MainTab(g, x, y, w, h, 1, numhItemBox, wItemCur + w2Box, true);
        }
        if (weekCur == null || GameCanvas.currentScreen.getCurTypetab(0)) {
            string info_NoItem = Lang.mInfoTab[3];
            string[] strInfo = mFont.tahoma_7b_white.splitFontArray(info_NoItem, w - 4);
            for (int i = 0; i < strInfo.Length; i++) {
                mFont.tahoma_7b_white.drawString(g, strInfo[i], x + 4, y + 4 + (i * mFont.tahoma_7b_white.getHeight()), 0);
            }
            return;
        }
        int pos_yTextInfo = y + 2;
        g.setClip(x, pos_yTextInfo, w, h - 2);
        g.translate(0, -list_Info.cmx);
        for (int i = 0; i < weekCur.contentPaint.Length; i++) {
            AvMain.setTextColor(0, 0).drawString(g, weekCur.contentPaint[i], x + 2, pos_yTextInfo + (i * GameCanvas.hText) + yCm, 0);
        }
        GameCanvas.resetTrans(g);
    }
    /// <summary>
    /// Same layout as the daily overload with mInfoTab[2] as the placeholder. It adds a corner
    /// marker and an optional list of possible rewards after the regular items.
    /// </summary>
    public void paintInfo(mGraphics g, MainQuest questCur, int x, int y, int w, int h) {
        GameCanvas.resetTrans(g);
        if (!isPaint_Tab_InfoItem) {
            paintInfoRec(g, x - 1, y - 2, w + 2, h + 4);
        } else {
            AvMain.paint_MainTab(g, x, y, w, h, 1, numhItemBox, wItemCur + w2Box, true);
        }
        if (questCur == null || GameCanvas.currentScreen.getCurTypetab(0)) {
            string info_NoItem = Lang.mInfoTab[2];
            string[] strInfo = mFont.tahoma_7b_white.splitFontArray(info_NoItem, w - 4);
            for (int i = 0; i < strInfo.Length; i++) {
                mFont.tahoma_7b_white.drawString(g, strInfo[i], x + 4, y + 4 + (i * mFont.tahoma_7b_white.getHeight()), 0);
            }
            return;
        }
        g.setClip(x, y, w, h);
        // typeMainSub 1 draws imgMain_Corner with transform 1. Other quests draw the fraCorner
        // frame chosen by setColorIcon.
        if (questCur.typeMainSub == 1) {
            g.drawRegion(AvMain.imgMain_Corner, 0, 0, AvMain.imgMain_Corner.getWidth(), AvMain.imgMain_Corner.getHeight(), 1, x + w - AvMain.imgMain_Corner.getWidth(), y + 1, 0);
        } else {
            AvMain.fraCorner.drawFrame(questCur.setColorIcon(), x + w - AvMain.fraCorner.frameWidth, y + 1, 1, g);
        }
        int pos_yTextInfo = y + 2;
        g.setClip(x, pos_yTextInfo, w, h - 2);
        g.translate(0, -list_Info.cmx);
        for (int i = 0; i < questCur.contentPaint.Length; i++) {
            AvMain.setTextColor(0, 0).drawString(g, questCur.contentPaint[i], x + 2, pos_yTextInfo + (i * GameCanvas.hText) + yCm, 0);
        }
        if (questCur.vecItem != null && questCur.vecItem.size() > 0) {
            int[][] pCur = questCur.setPosVecItem(x + 2, pos_yTextInfo + (questCur.contentPaint.Length * GameCanvas.hText) + 5 + yCm, w);
            for (int n = 0; n < questCur.vecItem.size(); n++) {
                MainItem it = (MainItem)questCur.vecItem.elementAt(n);
                if (it != null) {
                    int posxItemCur = pCur[n][0];
                    int posyItemCur = pCur[n][1];
                    it.paint(g, posxItemCur, posyItemCur, mImage.getImageWidth(AvMain.imgTab[4].image), true, false);
                    g.drawImage(AvMain.imgTab[4], posxItemCur, posyItemCur, 0);
                }
            }
        }
        //Paint maybe item
        if (questCur.vecMaybeItem != null && questCur.vecMaybeItem.size() > 0) {
            // The possible-reward heading sits below the regular items, offset by their height
            // from gethVecItem.
            int maybey = pos_yTextInfo + (questCur.contentPaint.Length * GameCanvas.hText) + 5 + yCm + questCur.gethVecItem(wInfo, false);
            AvMain.setTextColor(0, 0).drawString(g, Lang.canReceive, x + 2, maybey, 0);
            int[][] pCur = questCur.setPosVecMaybeItem(x + 2, maybey + GameCanvas.hText + 5, w);
            for (int n = 0; n < questCur.vecMaybeItem.size(); n++) {
                MainItem it = (MainItem)questCur.vecMaybeItem.elementAt(n);
                if (it != null) {
                    int posxItemCur = pCur[n][0];
                    int posyItemCur = pCur[n][1];
                    it.paint(g, posxItemCur, posyItemCur, mImage.getImageWidth(AvMain.imgTab[4].image), true, false);
                    g.drawImage(AvMain.imgTab[4], posxItemCur, posyItemCur, 0);
                }
            }
        }
        GameCanvas.resetTrans(g);
    }
    /// <summary>
    /// Draws a framed box from tiles. imgTab[13] holds four corner pieces stacked vertically and
    /// imgTab[18] holds the top, left, right and bottom edge pieces. Sizes are raised to at least
    /// three tiles each way. The interior is filled grey, and corners are drawn last over the edge
    /// ends.
    /// </summary>
    public static void paintInfoRec(mGraphics g, int x, int y, int w, int h) {
        int sizeCo = 4;
        int wCo = AvMain.imgTab[13].getWidth();
        int hCo = AvMain.imgTab[13].getHeight() / sizeCo;
        if (w < 3 * wCo) {
            w = 3 * wCo;
        }
        if (h < 3 * hCo) {
            h = 3 * hCo;
        }
        int hRec = h - (2 * hCo);
        int wRec = w - (2 * wCo);
        g.setColor(MainTab.color_gray_bg);
        g.fillRect(x + 1, y + 1, w - 2, h - 2);
        // Edge tiles are rounded up. The last tile is placed so it ends against the right corner,
        // overlapping the one before. For example, w = 50 and wCo = 8 give wRec = 34 and nW = 5:
        // tiles at 8, 16, 24, 32 and the last at 34.
        int nW = wRec / wCo;
        if (wRec % wCo > 0) {
            nW++;
        }
        for (int i = 0; i < nW; i++) {
            if (i < nW - 1) {
                g.drawRegion(AvMain.imgTab[18], 0, 0, wCo, hCo, 0, x + wCo + i * wCo, y, 0);
                g.drawRegion(AvMain.imgTab[18], 0, 3 * hCo, wCo, hCo, 0, x + wCo + i * wCo, y + h - hCo, 0);
            } else {
                g.drawRegion(AvMain.imgTab[18], 0, 0, wCo, hCo, 0, x + wRec, y, 0);
                g.drawRegion(AvMain.imgTab[18], 0, 3 * hCo, wCo, hCo, 0, x + wRec, y + h - hCo, 0);
            }
        }
        int nH = hRec / hCo;
        if (hRec % hCo > 0) {
            nH++;
        }
        for (int i = 0; i < nH; i++) {
            if (i < nH - 1) {
                g.drawRegion(AvMain.imgTab[18], 0, hCo, wCo, hCo, 0, x, y + hCo + i * wCo, 0);
                g.drawRegion(AvMain.imgTab[18], 0, 2 * hCo, wCo, hCo, 0, x + w - wCo, y + hCo + i * wCo, 0);
            } else {
                g.drawRegion(AvMain.imgTab[18], 0, hCo, wCo, hCo, 0, x, y + hRec, 0);
                g.drawRegion(AvMain.imgTab[18], 0, 2 * hCo, wCo, hCo, 0, x + w - wCo, y + hRec, 0);
            }
        }
        g.drawRegion(AvMain.imgTab[13], 0, 0, wCo, hCo, 0, x, y, 0);
        g.drawRegion(AvMain.imgTab[13], 0, hCo, wCo, hCo, 0, x + w - wCo, y, 0);
        g.drawRegion(AvMain.imgTab[13], 0, 2 * hCo, wCo, hCo, 0, x + w - wCo, y + h - hCo, 0);
        g.drawRegion(AvMain.imgTab[13], 0, 3 * hCo, wCo, hCo, 0, x, y + h - hCo, 0);
    }
    public override void paint(mGraphics g) {
        base.paint(g);
    }
    /// <summary>
    /// Each tick moves the info list's camera and advances the effects.
    /// </summary>
    public override void update() {
        base.update();
        list_Info.moveCamera();
        UpdateEff();
    }
    public override void updatekey() {
        base.updatekey();
    }
    public override void updatePointer() {
        base.updatePointer();
        // Dragging scrolls the info list only when the touch is in the info column, at any height.
        if (GameCanvas.isPoint(xInfo, 0, wInfo, MotherCanvas.h, 0)) {
            list_Info.update_Pos_UP_DOWN();
        }
        cmdClose.updatePointer();
    }
    /// <summary>
    /// A side panel shows at once. A popup box stays hidden until updateShowInfo has counted
    /// limitTimeShow ticks.
    /// </summary>
    public void resetShowInfo() {
        if (isPaint_Tab_InfoItem) {
            isShowInfo = true;
        } else {
            isShowInfo = false;
        }
        timeShowInfo = 0;
        list_Info.cmx = 0;
        resetInfoList(0);
        resetnameTab();
    }
    /// <summary>
    /// While hidden, this counts ticks; at the limit it shows the info and calls setPosInfo(). It
    /// keeps pushing the shared instance's vertical scroll start, including on the tick the info
    /// appears, so scrolling begins 2000 after that.
    /// </summary>
    public void updateShowInfo() {
        if (isShowInfo == false) {
            timeShowInfo++;
            if (timeShowInfo >= limitTimeShow) {
                isShowInfo = true;
                setPosInfo();
            }
            MainTab.gI().timeRun_yCm = GameCanvas.timeNow + 2000;
        } else {
            timeShowInfo = 0;
        }
    }
    /// <summary>
    /// The base version clears all three soft keys.
    /// </summary>
    public virtual void setPosCmd(mVector vec) {
        left = null;
        center = null;
        right = null;
    }
    public virtual void setPosInfo() {
    }
    /// <summary>
    /// Whether the touch lies on a grid whose cells (wCell wide, columns to a row) start at xGrid,
    /// yGrid, scrolled by cmy: not above it, not left of it, not right of its last column. Division
    /// truncates toward zero, so a touch just above or left would fall in row or column 0, and one
    /// right of the last column in the next row.
    /// </summary>
    public static bool isPointInGrid(int xGrid, int yGrid, int cmy, int wCell, int columns) {
        int dx = GameCanvas.px[0] - xGrid;
        return GameCanvas.py[0] - yGrid + cmy >= 0 && dx >= 0 && dx / wCell < columns;
    }
    /// <summary>
    /// Only applies to the popup box. It is clamped 8 px from each side, then between the command
    /// bar and 20 px above the bottom bar. The left clamp runs last, so it wins when the box is too
    /// wide. For example, w = 240, wInfo = 150 and xbe = 120 give 82.
    /// </summary>
    public void setPosInfo(int xbe, int ybe) {
        if (isPaint_Tab_InfoItem) {
            return;
        }
        xInfo = xbe;
        if (xInfo + wInfo > MotherCanvas.w - 8) {
            xInfo = MotherCanvas.w - wInfo - 8;
        }
        if (xInfo < 8) {
            xInfo = 8;
        }
        yInfo = ybe;
        if (yInfo < GameCanvas.hCommand) {
            yInfo = GameCanvas.hCommand;
        }
        if (yInfo + hInfo > MotherCanvas.h - GameCanvas.hCommand - 20) {
            yInfo = MotherCanvas.h - GameCanvas.hCommand - 20 - hInfo;
        }
    }
    /// <summary>
    /// Draws the focus image over a cell unless the index is negative or y - cmx lies outside
    /// y0..y0+h. The image is offset by 1 px on one tick in seven (gameTick % 7 == 6) to pulse.
    /// </summary>
    public void paintSelect_sword(mGraphics g, int select_item, int x, int y, int y0, int h, int wItem, int cmx) {
        if (select_item < 0) {
            return;
        }
        GameCanvas.resetTrans(g);
        if (y - cmx < y0 || y - cmx > y0 + h) {
            return;
        }
        int dtick = 0;
        if ((GameCanvas.gameTick % 7 > 5)) {
            dtick = 1;
        }
        int d = dtick + 5;
        g.drawImage(AvMain.imgFocus, x - wItem + d, y - wItem - cmx + d, 0);
    }
    public override void commandPointer(int index, int subIndex) {
        // Index 0 is cmdClose; cmdMenu uses 1. Each tab screen returns to its lastScreen, except
        // the shop when isShowHanhTrang is set. In that case it opens the all-tab screen on the
        // inventory instead.
        if (index == 0) {
            if (GameCanvas.currentScreen == GameCanvas.tabAllScr) {
                GameCanvas.tabAllScr.lastScreen.Show(GameCanvas.tabAllScr.lastScreen);
            }
            if (GameCanvas.currentScreen == GameCanvas.tabShopScr) {
                if (GameCanvas.tabShopScr.tabCurrent.isShowHanhTrang) {
                    GameCanvas.tabInven.setTypeInven(0);
                    GameCanvas.tabAllScr.idSelect = Tab_All_Screen.INVENTORY;
                    GameCanvas.tabAllScr.Show(GameCanvas.game);
                } else {
                    GameCanvas.tabShopScr.lastScreen.Show(GameCanvas.tabShopScr.lastScreen);
                }
            }
            if (GameCanvas.currentScreen == GameCanvas.tabClanScr) {
                GameCanvas.tabClanScr.lastScreen.Show(GameCanvas.tabClanScr.lastScreen);
            }
            if (GameCanvas.currentScreen == GameCanvas.tabChatScr) {
                GameCanvas.tabChatScr.lastScreen.Show(GameCanvas.tabChatScr.lastScreen);
            }
            if (GameCanvas.currentScreen == GameCanvas.tabDailyScr) {
                GameCanvas.tabDailyScr.lastScreen.Show(GameCanvas.tabDailyScr.lastScreen);
            }
            GameCanvas.requestPopup.removeVec_type(2);
        }
        base.commandPointer(index, subIndex);
    }
    /// <summary>
    /// Places cmd on the line below the box (y + h). For iTab below 3 the row spans w: pos 0 left,
    /// 2 right, 1 centred. On small screens with sizeList not 1, buttons sit in fixed slots x +
    /// wButton + 3 and x + 2*(wButton + 3). Other pos values leave cmd where it was.
    /// </summary>
    public static iCommand setPosCMD(int x, int y, int w, int h, int winfo, iCommand cmd, int pos, int iTab, int sizeList) {
        int yCmd = y + h;
        bool SmallScreen = GameCanvas.isSmallScreen;
        if (iTab < 3) {
            if (pos == 0) {
                cmd.setPosBtn(x, yCmd, iCommand.wButtonCmd, iCommand.hButtonCmd, cmd.caption);
            } else if (pos == 2) {
                int posx = x + w - iCommand.wButtonCmd;
                if (SmallScreen) {
                    if (sizeList != 1) {
                        posx = x + (iCommand.wButtonCmd + 3) * 2;
                    }
                }
                cmd.setPosBtn(posx, yCmd, iCommand.wButtonCmd, iCommand.hButtonCmd, cmd.caption);
            } else if (pos == 1) {
                int poxx = x + (w - iCommand.wButtonCmd) / 2;
                if ((SmallScreen)) {
                    if (sizeList != 1) {
                        poxx = x + iCommand.wButtonCmd + 3;
                    }
                }
                cmd.setPosBtn(poxx, yCmd, iCommand.wButtonCmd, iCommand.hButtonCmd, cmd.caption);
            }
        } else {
            // For iTab 3 and above the row spans w + winfo + 12. For example, x = 10, w = 134,
            // winfo = 100 and wButton = 40 put the right button at 216 and the centre one at 113.
            if (pos == 0) {
                cmd.setPosBtn(x, yCmd, iCommand.wButtonCmd, iCommand.hButtonCmd, cmd.caption);
            } else if (pos == 2) {
                int poxx = x + w + winfo - iCommand.wButtonCmd + 12;
                cmd.setPosBtn(poxx, yCmd, iCommand.wButtonCmd, iCommand.hButtonCmd, cmd.caption);
            } else if (pos == 1) {
                int poxx = x + (w + winfo - iCommand.wButtonCmd + 12) / 2;
                cmd.setPosBtn(poxx, yCmd, iCommand.wButtonCmd, iCommand.hButtonCmd, cmd.caption);
            }
        }
        return cmd;
    }

    public void createEff(int type, int subType, int x, int y, int levelPaint, int dir) {
        Effect_End eff = new Effect_End(type, subType, x, y, levelPaint, dir);
        vecEff.addElement(eff);
    }
    /// <summary>
    /// Draws only effects whose levelPaint matches, so callers invoke it once per layer.
    /// </summary>
    public void paintEff(mGraphics g, int level) {
        for (int i = 0; i < vecEff.size(); i++) {
            MainEffect eff = (MainEffect)vecEff.elementAt(i);
            if (eff.levelPaint == level) {
                eff.paint(g);
            }
        }
    }
    /// <summary>
    /// Finished effects are removed during the loop. The i-- keeps the element that shifted into
    /// slot i from being skipped.
    /// </summary>
    public void UpdateEff() {
        for (int i = 0; i < vecEff.size(); i++) {
            MainEffect eff = (MainEffect)vecEff.elementAt(i);
            eff.update();
            if (eff.isRemove) {
                vecEff.removeElement(eff);
                i--;
            }
        }
    }
    public virtual void setDone(int type, MainItem it) {
    }
    public virtual void setDone_vec(MainItem it, mVector vec) {
    }
}
