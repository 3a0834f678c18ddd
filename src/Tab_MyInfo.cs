/*
 * Shows the player's character tab. On normal screens it has an equipment grid on the left, the
 * character figure with four resistance values in the middle, and a scrolling attribute list; on
 * small screens it shows only that list. Key and pointer handlers move focus between the grid (tab
 * type 1) and the list (type 2) through GameCanvas.currentScreen, and leaving the grid to the left
 * sets type 0. Selecting a slot goes through getItemCurNew, which finds the item whose
 * idPaintEquip matches mainSelect, makes it itemCur and rebuilds the command buttons with
 * setPosCmd, which adds a fashion toggle. That toggle switches the grid between Player.vecEquip
 * with 8 slots and Player.vecFashion with 5. Resistance values live in the shared
 * MainObject.vecAllInfo_Resist, which is filled, updated and re-sorted by id here and drawn by
 * slot position.
 */
using System;

public class Tab_MyInfo : MainTab
{
    /// <summary>
    /// Scroll state for the attribute rows. Its cmx is used as the vertical offset when painting,
    /// hit-testing and centering rows, and its maximum comes from setListInfo.
    /// </summary>
    public ListNew list;
    /// <summary>
    /// Index of the highlighted attribute row in MainObject.vecAllInfo. Key handlers clamp it to
    /// the list, taps only change it to an in-range row, and paintInfo underlines it on non-touch
    /// devices.
    /// </summary>
    sbyte select;
    /// <summary>
    /// Item in the selected grid slot, set by getMenuActionItem. Null means there is no item there
    /// or the list has focus; that also gates the item popup in update and paint, and the unequip
    /// actions read its idSlot.
    /// </summary>
    public MainItem itemCur = null;
    //=========================
    sbyte numwEquip, numhEquip;//number index left-right
    /// <summary>
    /// Top-left of the focused slot, copied from mposEquip in paintSelect_sub.
    /// </summary>
    int xSelect_sub, ySelect_sub;
    /// <summary>
    /// Side of one slot, taken from the width of the slot frame image imgTab[4]; slot spacing is
    /// wItem plus MainTab.w2Box.
    /// </summary>
    int wItem;
    /// <summary>
    /// Width of the grid column. It bounds the grid tap area and the list-focus tap area to its
    /// right.
    /// </summary>
    int wEquip;
    /// <summary>
    /// Width left over to the right of the grid, used to center the character and to spread the two
    /// resistance columns.
    /// </summary>
    int wSubTab;

    /// <summary>
    /// Center point where the character figure and its background frame are drawn.
    /// </summary>
    int xChar, yChar;
    /// <summary>
    /// Top of the resistance rows, placed so that they end at the bottom of the tab area.
    /// </summary>
    int yR;
    /// <summary>
    /// Top-left of each of the 8 grid slots, laid out row by row with numwEquip columns. Because
    /// the field is static, each constructor call recomputes it for all instances; paintEquipbox
    /// places items into it by their idPaintEquip.
    /// </summary>
    public static int[][] mposEquip;
    /// <summary>
    /// Draw positions for the resistance values, two per row, indexed by position in
    /// MainObject.vecAllInfo_Resist.
    /// </summary>
    public static int[][] mposResist;
    /// <summary>
    /// Pairs of attribute id and threshold. A value at or above the threshold for its id is drawn
    /// highlighted in paintResist and gets the imgMax mark in paintInfo. It is not assigned here,
    /// so it must be filled before this tab paints.
    /// </summary>
    public static int[][] mMaxAtt;

    /// <summary>
    /// Attribute ids treated as resistances. Their order sets the order of the default entries
    /// built by setVecAllInfo_Resist.
    /// </summary>
    public static sbyte[] resistAtt = new sbyte[]{15,16,17,18};
    //====================
    public static sbyte maxNumEquip = 8;
    /// <summary>
    /// Unequip command for normal gear, routed to action index 2 in commandPointer; created by
    /// initCmd.
    /// </summary>
    public iCommand cmdunEquip;
    /// <summary>
    /// Same caption as cmdunEquip, but action index 3, which unequips from the fashion slots.
    /// </summary>
    public iCommand cmdunEquipFashion;
    //=====================
    public static sbyte maxNumFashion = 5;
    /// <summary>
    /// Toggle between the gear and fashion views, action index 4. setPosCmd adds it to the commands
    /// it builds, so initCmd must run first or a null command is added.
    /// </summary>
    public iCommand cmdFashion;
    /// <summary>
    /// When true, the grid shows Player.vecFashion, and only maxNumFashion slots are drawn and
    /// tappable.
    /// </summary>
    bool isPaintFashion;
    bool isShowInfoPlus =false;//nhan % info
    /// <summary>
    /// Frame counter for isShowInfoPlus. update clears the flag once the counter reaches
    /// MainTab.limitTimeShow and then resets the counter to 0.
    /// </summary>
    public sbyte timeShowInfoPlus;
    /// <summary>
    /// Extra info lines for itemCur from MainItem.getInfoSS, passed to ShowInfo.
    /// </summary>
    public mVector vecInfoSS = new mVector("Tab_MyInfo vecInfoSS");
    /// <summary>
    /// Commands drawn and given pointer events on touch screens; setPosCmd may replace this with
    /// the vector it was given.
    /// </summary>
    public mVector cmdList = new mVector("Tab_MyInfo vecCmd");

    /// <summary>
    /// Builds the layout once: grid size and slot positions, the scroll range of the attribute
    /// list, and the resistance and character positions. wItem must be set first, because every
    /// slot position uses it.
    /// </summary>
    public Tab_MyInfo(string name)
    {
        this.typeTab = 2;
        this.nameTab = name;
        this.indexIconTab = 1;
        wItem = mImage.getImageWidth(AvMain.imgTab[4].image);

        this.mainSelect = 0;

        // Rows equal MainTab.numhItemBox, and columns are the rounded-up quotient so that all 8
        // slots fit. For example, 3 rows give 8/3 = 2 remainder 2, so 3 columns.
        numhEquip = MainTab.numhItemBox;
        numwEquip = (sbyte)((maxNumEquip % numhEquip == 0) ?
            (maxNumEquip / numhEquip) : (maxNumEquip / numhEquip + 1));
        mposEquip = mSystem.new_M_Int(maxNumEquip, 2);
        for (int i = 0; i < mposEquip.Length; i++)
        {
            // Slot i goes to column i % numwEquip and row i / numwEquip. With 2 columns, slot 5
            // lands at column 1, row 2, offset by w2Box plus that many steps of wItem + w2Box.
            mposEquip[i][0] = MainTab.xPaintInTab
                    + MainTab.w2Box + ((i % this.numwEquip) * (wItem + (+MainTab.w2Box)));
            mposEquip[i][1] = MainTab.yPaintInTab
                    + MainTab.w2Box + ((i / this.numwEquip) * (wItem + (+MainTab.w2Box)));
        }

        // The scroll range is the total row height minus the visible height plus a margin. For
        // example, 20 rows of 12 px in a 150 px area with w2Box 2 give 240 - 150 + 2 = 92; the
        // result is negative when all rows fit.
        int numInfo = MainObject.vecAllInfo.size();
        int heighInfo = numInfo * GameCanvas.hText - MainTab.hPaintInTab + MainTab.w2Box;

        // Large screens place the list in the separate info panel at MainTab.xInfo/yInfo, and
        // small screens use the whole tab area, matching where paint draws the rows.
        if (!GameCanvas.isSmallScreen)
            this.list = new ListNew(MainTab.xInfo, MainTab.yInfo, MainTab.wPaintInTab, MainTab.hPaintInTab,
            0, 0, heighInfo, true);
        else
            this.list = new ListNew(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab,
            0, 0, heighInfo, true);

        wEquip = numwEquip * (wItem + 3);
        wSubTab = MainTab.wPaintInTab - wEquip;

        //---------------------
        //resist
        mposResist = mSystem.new_M_Int(resistAtt.Length, 2);
        // Four resistances in 2 columns give 4/2 = 2 rows; an odd count would round up to one more
        // row.
        sbyte numwR = 2;
        sbyte numhR = (sbyte)((resistAtt.Length % numwR == 0) ?
            (resistAtt.Length / numwR) : (resistAtt.Length / numwR + 1));
        // The rows sit flush with the bottom edge. For example, with 2 rows and hText 12, yR is 24
        // px above the tab bottom.
        yR = MainTab.yPaintInTab + MainTab.hPaintInTab - numhR * GameCanvas.hText;
        // xChar is the center of the area to the right of the grid.
        xChar = MainTab.xPaintInTab + wEquip + wSubTab / 2;
        // The figure stands just above the resistance rows, but never lower than the tab's
        // vertical middle.
        yChar = yR - 5;
        if (yChar > MainTab.yPaintInTab + MainTab.hPaintInTab / 2)
        {
            yChar = MainTab.yPaintInTab + MainTab.hPaintInTab / 2;
        }
        for (int i = 0; i < mposResist.Length; i++)
        {
            // Column 0 is centered a quarter of wSubTab left of xChar and column 1 a quarter
            // right, both shifted 3 px left; each row i / 2 steps down by hText. For example, with
            // wSubTab 120 and xChar 200, x is 167 or 227.
            mposResist[i][0] = xChar - wSubTab / 4 + ((i % numwR) * (wSubTab / 2))
                - 3;
            mposResist[i][1] = yR + (i / numwR) * GameCanvas.hText;
        }
    }

    /// <summary>
    /// Recomputes the scroll range for nLine rows with the constructor's formula. beginFocus passes
    /// the current attribute count, so the range follows the present size of MainObject.vecAllInfo.
    /// </summary>
    public void setListInfo(int nLine)
    {
        int heighInfo = nLine * GameCanvas.hText - MainTab.hPaintInTab + MainTab.w2Box;
        list.setMaxCamera(heighInfo);
    }

    /// <summary>
    /// True when id j is one of resistAtt; the local flag only ever carries false.
    /// </summary>
    public bool check_ResistAtt(int j)
    {
        bool isResist = false;
        for(int i = 0; i < resistAtt.Length; i++)
        {
            if(j == resistAtt[i])
            {
                return true;
            }
        }
        return isResist;
    }

    /// <summary>
    /// Resets the shared resistance vector to one zero-valued entry per resistAtt id, in resistAtt
    /// order, so that paintResist has an entry for each position.
    /// </summary>
    public void setVecAllInfo_Resist()
    {
        MainObject.vecAllInfo_Resist.removeAllElements();
        for(int i = 0; i < resistAtt.Length; i++)
        {
            MainInfoItem info = new MainInfoItem((short)resistAtt[i], (short)0, (short)0, (short)0);
            MainObject.vecAllInfo_Resist.addElement(info);
        }
    }

    /// <summary>
    /// Cập nhật info 
    /// </summary>
    public void checkVecAllInfo_Resist(MainInfoItem infoAdd)
    {
        // Replaces the entry whose id matches infoAdd by removing it and appending infoAdd, which
        // moves it to the end. sortVecAllInfo_Resist restores id order, which paintResist relies
        // on for its icons. An id that is not present adds nothing.
        for(int i = 0; i < MainObject.vecAllInfo_Resist.size(); i++)
        {
            MainInfoItem infoEquip = (MainInfoItem)MainObject.vecAllInfo_Resist.elementAt(i);
            if(infoAdd.id == infoEquip.id)
            {
                MainObject.vecAllInfo_Resist.removeElement(infoEquip);
                MainObject.vecAllInfo_Resist.addElement(infoAdd);
            }
        }
    }

    /// <summary>
    /// Selection sort by ascending id: each pass finds the smallest id from i onward and swaps it
    /// into i. For example, ids 16,17,18,15 become 15,17,18,16, then 15,16,18,17, then 15,16,17,18.
    /// </summary>
    public void sortVecAllInfo_Resist()
    {
        int i, j, t;
        int n = MainObject.vecAllInfo_Resist.size();
        for (i = 0; i < n - 1; i++)
        {
            t = i;
            for (j = i + 1; j < n; j++)
            {
                MainInfoItem info1 = (MainInfoItem)MainObject.vecAllInfo_Resist.elementAt(j);
                MainInfoItem info0 = (MainInfoItem)MainObject.vecAllInfo_Resist.elementAt(t);
                if (info1.id < info0.id)
                    t = j;
            }
            if (t != i)
                swapItem(MainObject.vecAllInfo_Resist, i, t);
        }
    }

    /// <summary>
    /// Exchanges two positions in place with setElementAt, holding one element in a temporary.
    /// </summary>
    static void swapItem(mVector actors, int dex1, int dex2)
    {
        object Temp = actors.elementAt(dex2);
        actors.setElementAt(actors.elementAt(dex1), dex2);
        actors.setElementAt(Temp, dex1);
    }

    /// <summary>
    /// Per-frame step. The item popup refreshes only when the list neither scrolled this frame nor
    /// is being dragged; scrolling is detected by comparing cmx before and after moveCamera.
    /// </summary>
    public override void update()
    {
        int old = list.cmx;
        list.moveCamera();
        if (list.cmx != old || list.pointerIsDowning){
        }else{
            if(itemCur != null)
            {
                updateShowInfo();
            }
        }

        // Whenever focus is off the grid, the command set is rebuilt every frame to show only the
        // fashion toggle.
        if (!GameCanvas.currentScreen.getCurTypetab(1))
        {
            setPosCmd(null);
        }

        // isShowInfoPlus expires after MainTab.limitTimeShow frames. The counter keeps running if
        // input sets the flag again while it is shown.
        if (isShowInfoPlus)
        {
            timeShowInfoPlus++;
            if (timeShowInfoPlus >= MainTab.limitTimeShow)
            {
                isShowInfoPlus = false;
                timeShowInfoPlus = 0;
            }
        }

        // Scroll state of the item popup advances only while an item is selected in the grid.
        if (itemCur != null && GameCanvas.currentScreen.getCurTypetab(1))
        {
            update_cmy_Info(itemCur.hItemInfo, MainTab.hInfo - GameCanvas.hText - 5);
            update_cmx_Info(itemCur);
        }

        base.update();
    }

    /// <summary>
    /// Keys move focus and selection. On large screens, grid focus (type 1) moves mainSelect
    /// through the grid and list focus (type 2) moves select; on small screens only the list
    /// exists.
    /// </summary>
    public override void updatekey()
    {
        if (!GameCanvas.isSmallScreen)
        {
            bool isMoveItem = false;
            if (GameCanvas.currentScreen.getCurTypetab(1))
            {
                // Column and row of the selected slot; for example, with 2 columns slot 5 is
                // column 1, row 2.
                int indexW = mainSelect % numwEquip;
                int indexH = mainSelect / numwEquip;
                // Key 2 moves left; at column 0 it hands focus to tab type 0 instead.
                if (GameCanvas.keyMove(2))
                {
                    if (indexW > 0)
                    {
                        mainSelect--;
                    }
                    else
                    {
                        GameCanvas.currentScreen.setTypeTab(0);
                    }
                    GameCanvas.clearKeyMove(2);
                    isMoveItem = true;
                }
                else if (GameCanvas.keyMove(0))
                {
                    // Moving right stops at the last column or the last real slot and then moves
                    // focus to the list. For example, with 3 columns slot 7 is in column 1, but
                    // because it is the last slot, focus goes to the list.
                    if (indexW < numwEquip - 1 && mainSelect < maxNumEquip - 1)
                    {
                        mainSelect++;
                    }
                    else
                    {
                        GameCanvas.currentScreen.setTypeTab(2);
                    }
                    GameCanvas.clearKeyMove(0);
                    isMoveItem = true;
                }else if (GameCanvas.keyMove(1))
                {
                    // Up moves one row by subtracting the column count; on the top row it does
                    // nothing.
                    if (indexH > 0)
                    {
                        mainSelect -= numwEquip;
                    }
                    GameCanvas.clearKeyMove(1);
                    isMoveItem = true;
                } else if (GameCanvas.keyMove(3))
                {
                    // Down is limited by both the row count and the slot count, so on a partly
                    // filled last row mainSelect cannot land past the last real slot.
                    if (indexH < numhEquip - 1 && mainSelect + numwEquip < maxNumEquip)
                    {
                        mainSelect += numwEquip;
                    }
                    GameCanvas.clearKeyMove(3);
                    isMoveItem = true;
                }
                // Any grid key, even one that left the grid, refreshes itemCur and the commands.
                if (isMoveItem)
                {
                    getItemCurNew();
                }
            }
            else if (GameCanvas.currentScreen.getCurTypetab(2))
            {
                // While the list has focus, left returns focus to the grid, and up or down are
                // still handled in the same frame.
                if (GameCanvas.keyMove(2))
                {
                    GameCanvas.currentScreen.setTypeTab(1);
                    GameCanvas.clearKeyMove(2);
                }

                // Up and down clamp select to the row range and then aim the camera so the row
                // sits mid-view. For example, row 10 with hText 12 and hPaintInTab 150 gives 120 -
                // 75 = 45.
                if (GameCanvas.keyMove(1))
                {
                    select--;
                    if (select < 0)
                    {
                        select = 0;
                    }
                    list.setToX(select * GameCanvas.hText - MainTab.hPaintInTab / 2);
                    isShowInfoPlus = true;
                    GameCanvas.clearKeyMove(1);

                }
                else if (GameCanvas.keyMove(3))
                {
                    select++;
                    if (select > MainObject.vecAllInfo.size() - 1)
                    {
                        select = (sbyte)(MainObject.vecAllInfo.size() - 1);
                    }
                    list.setToX(select * GameCanvas.hText - MainTab.hPaintInTab / 2);
                    isShowInfoPlus = true;
                    GameCanvas.clearKeyMove(3);
                }
            }
        }else
        {
            // Small screens have no grid, so left goes straight to tab type 0, and up and down
            // drive the list as on large screens.
            if (GameCanvas.keyMove(2))
            {
                GameCanvas.currentScreen.setTypeTab(0);
                GameCanvas.clearKeyMove(2);
            }

            if (GameCanvas.keyMove(1))
            {
                select--;
                if (select < 0)
                {
                    select = 0;
                }
                list.setToX(select * GameCanvas.hText - MainTab.hPaintInTab / 2);
                isShowInfoPlus = true;
                GameCanvas.clearKeyMove(1);

            }
            else if (GameCanvas.keyMove(3))
            {
                select++;
                if (select > MainObject.vecAllInfo.size() - 1)
                {
                    select = (sbyte)(MainObject.vecAllInfo.size() - 1);
                }
                list.setToX(select * GameCanvas.hText - MainTab.hPaintInTab / 2);
                isShowInfoPlus = true;
                GameCanvas.clearKeyMove(3);
            }
        }
        base.updatekey();
    }

    /// <summary>
    /// Pointer handling. On large screens, a tap in the grid selects a slot only while the grid
    /// already has focus. A tap or drag to the right of the grid, or on the info panel, gives focus
    /// to the list.
    /// </summary>
    public override void updatePointer()
    {
        if (!GameCanvas.isSmallScreen)
        {
            if (GameCanvas.currentScreen.getCurTypetab(1)
                && GameCanvas.isPointSelect(MainTab.xPaintInTab, MainTab.yPaintInTab, wEquip, MainTab.hPaintInTab, 0)
                && GameCanvas.isPointerSelect[0])
            {
                for (int i = 0; i < mposEquip.Length; i++)
                {
                    if (GameCanvas.isPointSelect(mposEquip[i][0], mposEquip[i][1],
                        MainTab.wItemCur, MainTab.wItemCur, 0))
                    {
                        // i is the slot index. In fashion view, taps on slots 5 to 7 are ignored
                        // because only maxNumFashion slots exist.
                        int xSelect_cur = i;
                        int check_Max = maxNumEquip;
                        if (isPaintFashion)
                        {
                            check_Max = maxNumFashion;
                        }
                        if (xSelect_cur >= 0 && xSelect_cur < check_Max)
                        {
                            if(xSelect_cur == mainSelect)//nếu chạm vào item đang đc chọn
                            {
                            }else
                                mainSelect = xSelect_cur;
                            if (!GameCanvas.currentScreen.getCurTypetab(1))
                            {
                                GameCanvas.currentScreen.setTypeTab(1);
                                setPosCmd(getMenuActionItem());
                            }
                            // The refresh runs even when the tapped slot was already selected, so
                            // its commands and popup are rebuilt.
                            getItemCurNew();
                        }
                    }
                }
            }

            // Tapping or dragging to the right of the grid switches focus to the list and drops
            // itemCur, which closes the item popup.
            if (GameCanvas.isPointer(MainTab.xPaintInTab + wEquip, MainTab.yPaintInTab, MainTab.wPaintInTab - wEquip, MainTab.hPaintInTab, 0))
            {
                if (GameCanvas.isPointerSelect[0] || GameCanvas.isPointerMove[0])
                {
                    if (!GameCanvas.currentScreen.getCurTypetab(2))
                    {
                        GameCanvas.currentScreen.setTypeTab(2);
                        itemCur = null;
                    }
                }
            }

            // This runs after the block above, so a tap that just cleared itemCur is also handled
            // here in the same frame. The row under the pointer is (py - yInfo + cmx) / hText; for
            // example, py 30 px below yInfo with cmx 24 and hText 12 gives 54 / 12 = row 4.
            // Out-of-range rows leave select unchanged.
            if (itemCur == null && GameCanvas.isPointer(MainTab.xInfo, MainTab.yInfo, MainTab.wPaintInTab, MainTab.hPaintInTab, 0))
            {
                if (GameCanvas.isPointerSelect[0] || GameCanvas.isPointerMove[0])
                {
                    if (!GameCanvas.currentScreen.getCurTypetab(2))
                    {
                        GameCanvas.currentScreen.setTypeTab(2);
                    }
                    if (GameCanvas.isPointerSelect[0])
                    {
                        int select_cur = (GameCanvas.py[0] - MainTab.yInfo + list.cmx) / GameCanvas.hText;
                        int sizeVecInfo = MainObject.vecAllInfo.size();
                        if (select_cur >= 0 && select_cur < sizeVecInfo)
                        {
                            if(select_cur == select)//chạm vào item được chọn thì ko làm gì hết
                            {
                            }else
                                select = (sbyte)select_cur;
                        }
                    }
                    isShowInfoPlus = true;
                }
            }
            // The list gets pointer input only while it has focus.
            if (GameCanvas.currentScreen.getCurTypetab(2))
                list.update_Pos_UP_DOWN();
        }else{
            // On small screens the same row picking covers the whole tab area.
            if (GameCanvas.isPointer(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0))
            {
                if (GameCanvas.isPointerSelect[0] || GameCanvas.isPointerMove[0])
                {
                    if (!GameCanvas.currentScreen.getCurTypetab(2))
                    {
                        GameCanvas.currentScreen.setTypeTab(2);
                    }
                    if (GameCanvas.isPointerSelect[0])
                    {
                        int select_cur = (GameCanvas.py[0] - MainTab.yPaintInTab + list.cmx) / GameCanvas.hText;
                        int sizeVecInfo = MainObject.vecAllInfo.size();
                        if (select_cur >= 0 && select_cur < sizeVecInfo)
                        {
                            if (select_cur == select)//chạm vào item được chọn thì ko làm gì hết
                            {
                            }
                            else
                                select = (sbyte)select_cur;
                        }
                    }
                    isShowInfoPlus = true;
                }
            }
            if (GameCanvas.currentScreen.getCurTypetab(2))
                list.update_Pos_UP_DOWN();
        }

        // Commands get pointer input on every screen size, after focus handling.
        if (cmdList != null)
        {
            for (int i = 0; i < cmdList.size(); i++)
            {
                iCommand cmd = (iCommand)cmdList.elementAt(i);
                cmd.updatePointer();
            }
        }

        base.updatePointer();
    }

    /// <summary>
    /// paint equip box
    /// </summary>
    public void paintEquipbox(mGraphics g, int xTab, int yTab, int numW, int numH)
    {
        // Draws the grid in three layers: slot background icons, then the equipped items, then the
        // slot frame imgTab[4] over each slot. Only the first 8 slots, or 5 in fashion view, get
        // backgrounds and frames.
        int wBox = 0;
        int hBox = 0;
        // imgTab[6] is cut as a vertical strip of maxNumEquip icons; slot k shows strip k, each
        // hBox / maxNumEquip tall.
        if (AvMain.imgTab[6] != null)
        {
            wBox = mImage.getImageWidth(AvMain.imgTab[6].image);
            hBox = mImage.getImageHeight(AvMain.imgTab[6].image);
        }

        for (int i = 0; i < numH; i++)
        {
            for (int j = 0; j < numW; j++)
            {
                int check_MaxNum = maxNumEquip;
                if (isPaintFashion)
                {
                    check_MaxNum = maxNumFashion;
                }
                if (i * numW + j < check_MaxNum)
                {
                    int xT = xTab + MainTab.w2Box + j * (wItem + MainTab.w2Box);
                    int yT = yTab + MainTab.w2Box + i * (wItem + MainTab.w2Box);
                    if (isPaintFashion)
                    {
                        // In fashion view, slots 0 to 3 reuse the first four gear icons, and slot
                        // 4 takes strip 0 of imgTab[21], cut with the same strip height.
                        if (i * numW + j < 4)
                        {
                            g.drawRegion(AvMain.imgTab[6], 0,
                            (i * numW + j) * (hBox / maxNumEquip), wBox, hBox / maxNumEquip,
                                 0, xT + wItem / 2, yT + wItem / 2,
                                mGraphics.VCENTER | mGraphics.HCENTER);
                        }
                        else
                        {
                            int indx_fashion = i * numW + j - 4;
                            g.drawRegion(AvMain.imgTab[21], 0,
                                indx_fashion * (hBox / maxNumEquip), wBox, hBox / maxNumEquip,
                                0, xT + wItem / 2, yT + wItem / 2,
                                mGraphics.VCENTER | mGraphics.HCENTER);
                        }
                    }else
                    {
                        g.drawRegion(AvMain.imgTab[6], 0,
                            (i * numW + j) * (hBox / maxNumEquip), wBox, hBox / maxNumEquip,
                                 0, xT + wItem / 2, yT + wItem / 2,
                            mGraphics.VCENTER | mGraphics.HCENTER);
                    }
                }
            }
        }

        // Items are placed by their idPaintEquip rather than by their index in the vector, so
        // vector order does not affect where they are drawn.
        for (int i = 0; i < mposEquip.Length; i++)
        {
            mVector vecEquip = Player.vecEquip;
            if (isPaintFashion)
            {
                vecEquip = Player.vecFashion;
            }
            MainItem item = (MainItem)vecEquip.elementAt(i);
            if (item != null)
            {
                int x = mposEquip[item.idPaintEquip][0];
                int y = mposEquip[item.idPaintEquip][1];
                item.paint(g, x, y, wItem, true, true);
            }
        }

        for (int i = 0; i < numH; i++)
        {
            for (int j = 0; j < numW; j++)
            {
                int check_MaxNum = maxNumEquip;
                if (isPaintFashion)
                {
                    check_MaxNum = maxNumFashion;
                }
                if (i * numW + j < check_MaxNum)
                {
                    int xT = xTab + MainTab.w2Box + j * (wItem + MainTab.w2Box);
                    int yT = yTab + MainTab.w2Box + i * (wItem + MainTab.w2Box);
                    g.drawRegion(AvMain.imgTab[4], 0, 0,
                            mImage.getImageWidth(AvMain.imgTab[4].image),
                            mImage.getImageHeight(AvMain.imgTab[4].image),
                             0, xT, yT, 0);
                }
            }
        }
    }

    /// <summary>
    /// Draws the focus frame on slot select_item inside the tab clip. A negative index, which
    /// beginFocus sets on key devices, draws nothing.
    /// </summary>
    public void paintSelect_sub(mGraphics g, int select_item, int numw, int numh)
    {
        if (select_item < 0)
        {
            return;
        }
        g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab,
            MainTab.hPaintInTab);
        this.xSelect_sub = mposEquip[select_item][0];
        this.ySelect_sub = mposEquip[select_item][1];
        g.drawImage(AvMain.imgFocus_rec, xSelect_sub, ySelect_sub, 0);
        paintSelect_sword(g, select_item, xSelect_sub, ySelect_sub, MainTab.yPaintInTab,
            MainTab.hPaintInTab, wItem, 0);
        GameCanvas.resetTrans(g);
    }

    /// <summary>
    /// Draw order matters: background and grid come first, then the character over its background
    /// frame, the resistances and the focus frame. The translated attribute list follows, with the
    /// item popup on top when a grid item is selected.
    /// </summary>
    public override void paint(mGraphics g)
    {
        base.paint(g);
        if (!GameCanvas.isSmallScreen)
        {
            // The top-right corner shows pkPoint with a skull icon and, to its left,
            // hoatdongPoint. The second value's x is shifted by the pk text width, the skull frame
            // width and 10 px so the two do not overlap.
            string ngoc = string.Empty + GameScreen.player.pkPoint;
            int widthBox_Pk = MainTab.xPaintInTab + MainTab.wPaintInTab - 2;
            AvMain.paintIconString(g, ngoc, mFont.pixel_white,
                AvMain.fraSkull, 1,
                0, widthBox_Pk, MainTab.yPaintInTab + 2,
                1, 2, null);

            //========================
            string hoatdong = string.Empty + GameScreen.player.hoatdongPoint;
            int width_hoatdong = widthBox_Pk - mFont.pixel_white.getWidth(ngoc) - AvMain.fraSkull.frameWidth - 10;
            AvMain.paintIconString(g, hoatdong, mFont.pixel_white,
                AvMain.fraIconHoatDong, 1,
                0, width_hoatdong, MainTab.yPaintInTab + 2,
                1, 2, null);
        }

        // Touch commands are drawn on every screen size whenever the screen shows commands.
        if (GameCanvas.isTouch && cmdList != null && GameCanvas.getShowCmd())
        {
            for (int i = 0; i < cmdList.size(); i++)
            {
                iCommand cmd = (iCommand)cmdList.elementAt(i);
                cmd.paint(g, cmd.xCmd, cmd.yCmd);
            }
        }
        if (!GameCanvas.isSmallScreen)
        {
            if (AvMain.fraBg_info != null)
            {
                g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab,
                    MainTab.hPaintInTab);
                AvMain.fraBg_info.drawFrame(0, xChar,
                   yChar - 10, 0,
                   3, g);
                GameCanvas.resetTrans(g);
            }

            paintEquipbox(g, mposEquip[0][0] - 2,
            mposEquip[0][1] - 2, numwEquip, numhEquip);

            AvMain.paint_MainTab(g, MainTab.xInfo, MainTab.yInfo, MainTab.wInfo, MainTab.hInfo, 1,
                MainTab.numhItemBox, MainTab.wItemCur + MainTab.w2Box, true);

            GameScreen.player.paintCharShow(g, xChar, yChar, 0, true, true);

            g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab + 2, MainTab.wPaintInTab,
                    MainTab.hPaintInTab - 2);
            paintResist(g);
            GameCanvas.resetTrans(g);

            if (GameCanvas.currentScreen.getCurTypetab(1))
            {
                paintSelect_sub(g, mainSelect, numwEquip, numhEquip);
            }

            g.setClip(MainTab.xInfo, MainTab.yInfo + 2, MainTab.wInfo,
                    MainTab.hPaintInTab - 2);

            // Shifting up by cmx scrolls the rows, and the clip keeps them inside the info panel.
            g.translate(0, -list.cmx);
            paintInfo(g, MainTab.xInfo + 2, MainTab.yInfo + 2, MainTab.wInfo - 1);
            if (itemCur != null && GameCanvas.currentScreen.getCurTypetab(1))
            {
                ShowInfo(g, itemCur, vecInfoSS, MainTab.xInfo, MainTab.yInfo, 0);
            }

            // paintInfo_Plus is called after resetTrans, so its y subtracts cmx by hand to stay
            // aligned with the rows.
            if (GameCanvas.currentScreen.getCurTypetab(2))
            {
                GameCanvas.resetTrans(g);
                paintInfo_Plus(g, MainTab.xInfo + MainTab.wInfo / 2
                    - 10, MainTab.yInfo + 2 - list.cmx, GameCanvas.hText + 10, 0);
            }
        }else{
            g.setClip(MainTab.xPaintInTab+1, MainTab.yPaintInTab + 2, MainTab.wPaintInTab - 2,
                    MainTab.hPaintInTab - 4);

            g.translate(0, -list.cmx);
            paintInfo(g, MainTab.xPaintInTab + 2, MainTab.yPaintInTab + 2, MainTab.wPaintInTab - 1);
            GameCanvas.resetTrans(g);
            paintInfo_Plus(g, MainTab.xPaintInTab + MainTab.wPaintInTab / 2
                - 10, MainTab.yPaintInTab + 2 - list.cmx, GameCanvas.hText + 10, 0);
        }
    }

    /// <summary>
    /// Draws each resistance value at mposResist[i] with frame i of fraResist, so the icon follows
    /// the entry's position, not its id. Values at their mMaxAtt threshold use text color 5. The
    /// vector may hold no more entries than mposResist has.
    /// </summary>
    private void paintResist(mGraphics g)
    {
        int cout = MainObject.vecAllInfo_Resist.size();
        for(int i = 0; i < cout; i++)
        {
            MainInfoItem info = null;
            info =  (MainInfoItem)MainObject.vecAllInfo_Resist.elementAt(i);
            int xR = mposResist[i][0];
            int yR = mposResist[i][1];
            //--------------------------------
            mFont mf_number = AvMain.setTextColor(0, 1);
            for (int j = 0; j < mMaxAtt.Length; j++)
            {
                if (info.id == (short)mMaxAtt[j][0] && info.value >= (short)mMaxAtt[j][1])
                {
                    mf_number = AvMain.setTextColor(5, 1);
                }
            }
            AvMain.paintIconString(g, MainItem.strGetPercent(info.value, MainItem.mNameAttributes[info.id].is_percent),
                mf_number,
                AvMain.fraResist, 1, i,
                xR + 2, yR,
                2, 2, null);
        }
    }

    /// <summary>
    /// Draws one row per attribute, hText tall, with the name on the left and the value at the
    /// right edge. A value at its threshold gets imgMax at the right edge, and the value moves left
    /// by the image width plus 2.
    /// </summary>
    public void paintInfo(mGraphics g, int x, int y, int w)
    {
        try
        {
            // Key devices get a 1 px line under the selected row; for example, select 3 with hText
            // 12 puts it at y + 48.
            if (!GameCanvas.isTouch)
            {
                g.setColor(MainTab.color_gray_light_bg);
                g.fillRect(x - 1, y + (select + 1) * GameCanvas.hText, w - 1, 1);
            }
            int cout = MainObject.vecAllInfo.size();
            for (int i = 0; i < cout; i++)
            {
                MainInfoItem info = null;
                info = (MainInfoItem)MainObject.vecAllInfo.elementAt(i);
                mFont mf_textInfo = AvMain.setTextColor(0, info.color);
                int change = 0;
                for (int j = 0; j < mMaxAtt.Length; j++)
                {
                    if (info.id == (short)mMaxAtt[j][0] && info.value >= (short)mMaxAtt[j][1])
                    {
                        g.drawImage(AvMain.imgMax, x + w - 2 - AvMain.imgMax.getWidth(),
                            y + i * GameCanvas.hText + 3, 0);
                        change = AvMain.imgMax.getWidth() + 2;
                    }
                }
                mf_textInfo.drawString(g, MainItem.mNameAttributes[info.id].zip_name, x,
                    y + i * GameCanvas.hText, 0);
                mf_textInfo.drawString(g, MainItem.strGetPercent(info.value,
                    MainItem.mNameAttributes[info.id].is_percent),
                    x + w - 2 - change,
                    y + i * GameCanvas.hText, 1);
            }
        }catch (Exception e)
        {
            // The error is logged, so a failing entry stops the remaining rows but not the rest of
            // the frame.
            mSystem.printlnErr("err paint info:");
            mSystem.printlnErr(e.StackTrace);
        }
    }

    public void paintInfo_Plus(mGraphics g, int x, int y, int h, int cmx)
    {
        if (!isShowInfoPlus)
        {
            return;
        }
    }

    /// <summary>
    /// On focus, the tab title becomes the player's name when one is set, the commands are cleared
    /// and the scroll range is refreshed. Touch and PC devices start on slot 0 with that item's
    /// commands; key devices start with no slot, no item and only the fashion toggle.
    /// </summary>
    public override void beginFocus()
    {
        if (GameScreen.player != null && !GameScreen.player.name.Equals(string.Empty))
        {
            nameTab = GameScreen.player.name;
        }
        base.beginFocus();
        cmdList.removeAllElements();
        this.setListInfo(MainObject.vecAllInfo.size());
        resetShowInfo();
        if (GameCanvas.isTouchNoOrPC())
        {
            mainSelect = 0;
            mVector vecEquip_cur = Player.vecEquip;
            if (isPaintFashion)
            {
                vecEquip_cur = Player.vecFashion;
            }
            // getMenuActionItem does nothing here unless grid focus (type 1) is current.
            if (vecEquip_cur.size() > 0)
            {
                setPosCmd(getMenuActionItem());
            }
        }
        else
        {
            mainSelect = -1;
            setPosCmd(null);
            itemCur = null;
        }
    }

    /// <summary>
    /// Acts only with grid focus. It scans the gear or fashion vector for the first item whose
    /// idPaintEquip equals mainSelect, makes it itemCur, sizes its info panel, loads vecInfoSS and
    /// returns its action commands. With no match, itemCur ends null and null is returned; without
    /// grid focus, itemCur is left as it was.
    /// </summary>
    public mVector getMenuActionItem()
    {
        mVector cmd_Note = null;

        if (GameCanvas.currentScreen != null
        && GameCanvas.currentScreen.getCurTypetab(1))
        {
            mVector vecEquip_cur = Player.vecEquip;
            if (isPaintFashion)
            {
                vecEquip_cur = Player.vecFashion;
            }
            if (vecEquip_cur.size() <= 0)
            {
                itemCur = null;
            }
            int sizeEquip = vecEquip_cur.size();
            for (int i = 0; i < sizeEquip; i++)
            {
                MainItem item = null;
                item = (MainItem)vecEquip_cur.elementAt(i);
                if (item != null)
                {
                    if (item.idPaintEquip == mainSelect)
                    {
                        itemCur = item;
                        setListTabInfo(itemCur.hItemInfo, 2);
                        cmd_Note = itemCur.getActionEquip(itemCur.typeItem);
                        vecInfoSS = MainItem.getInfoSS(itemCur);
                        return cmd_Note;
                    }
                    else
                    {
                        itemCur = null;
                    }
                }
                else
                {
                    itemCur = null;
                }
            }
        }
        return cmd_Note;
    }

    public void getItemCurNew()
    {
        resetShowInfo();
        setPosCmd(getMenuActionItem());
    }
    #region cmdlist
    /// <summary>
    /// Builds the soft keys or touch buttons. With no item actions, only the fashion toggle is
    /// shown. Otherwise the toggle is appended to vec: if that makes vec longer than
    /// MainTab.sizeSetPos, the set collapses into cmdMenu; if not, vec becomes cmdList and its
    /// first three entries fill left, center and right on key devices.
    /// </summary>
    public override void setPosCmd(mVector vec)
    {
        left = null;
        center = null;
        cmdList.removeAllElements();
        int sizeVec_base = 1;
        if (vec == null)
        {

            if (GameCanvas.isTouch)
            {
                cmdList.addElement(cmdFashion);
                for (int i = 0; i < cmdList.size(); i++)
                {
                    iCommand cmd = (iCommand)cmdList.elementAt(i);
                    
                    if (GameCanvas.isTouch)
                    {
                        cmd = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab,
                            MainTab.wTab, MainTab.hTab, MainTab.wInfo, cmd, i,
                            MainTab.sizeSetPos, cmdList.size());
                    }
                    else
                    {
                        if (i == 0)
                        {
                            left = cmd;
                        }
                        if (i == 1)
                        {
                            center = cmd;
                        }
                        if (i == 2)
                        {
                            right = cmd;
                        }
                    }
                }
            }else
            {
                center = cmdFashion;
            }
            return;
        }

        // vec itself is changed, so the caller's vector also gains the toggle. For example,
        // sizeSetPos 3 with 3 actions gives 4 commands, so only cmdMenu shows.
        vec.addElement(cmdFashion);
        if (vec.size() > MainTab.sizeSetPos)
        {
            if(GameCanvas.isTouch)
            {
                // cmdMenu is placed as the only button, in position 1.
                cmdMenu = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, 
                            MainTab.wTab, MainTab.hTab, MainTab.wInfo, 
                            cmdMenu, 
                            sizeVec_base, MainTab.sizeSetPos, sizeVec_base);
                cmdList.addElement(cmdMenu);
            }else{
                center = cmdMenu;
            }
        }
        else
		{
            // cmdList now refers to vec itself rather than a copy.
            cmdList = vec;
            for (int i = 0; i < cmdList.size(); i++)
            {
                iCommand cmd = (iCommand)cmdList.elementAt(i);
                if (GameCanvas.isTouch)
                {
                    cmd = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab,
                        MainTab.wTab, MainTab.hTab, MainTab.wInfo, cmd, i,
                        MainTab.sizeSetPos, cmdList.size());
                }
                else
                {
                    if (i == 0)
                    {
                        left = cmd;
                    }
                    if (i == 1)
                    {
                        center = cmd;
                    }
                    if (i == 2)
                    {
                        right = cmd;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lấy paintInfo
    /// </summary>
    public override void setPosInfo()
    {
        // Reapplies the selected item's info panel height after the base layout runs.
        base.setPosInfo();
        if (itemCur != null)
        {
            setListTabInfo(itemCur.hItemInfo, 2);
        }
    }

    #endregion
    /// <summary>
    /// Must run before setPosCmd or beginFocus, since both use cmdFashion. Action indexes 2, 3 and
    /// 4 route back to commandPointer.
    /// </summary>
    public void initCmd()
    {
        cmdunEquip = new iCommand(Lang.cmdThao, 2, this);
        cmdunEquipFashion = new iCommand(Lang.cmdThao, 3, this);
        cmdFashion = new iCommand(Lang.cmdFashion, 4, this);
    }

    /// <summary>
    /// Dispatches command actions and then always passes them on to the base tab. Case 1 rebuilds
    /// the item's action list and opens it as a menu. Cases 2 and 3 send itemCur's idSlot to
    /// unequip gear or fashion, so itemCur must be set.
    /// </summary>
    public override void commandPointer(int index, int subIndex)
    {
        switch (index)
        {
            case 1:
                mVector vecAction = getMenuActionItem();
                if (vecAction != null)
                {
                    GameCanvas.menu.startAt(vecAction, 2, Lang.choose, true);
                }
                break;
            case 2:
                GlobalService.gI().unEquipItem((sbyte) itemCur.idSlot);
                break;
            case 3:
                GlobalService.gI().unEquipFashion((sbyte)itemCur.idSlot);
                break;
            // Switching to fashion view clamps mainSelect to the last of its 5 slots (for example,
            // slot 7 becomes 4) and swaps the caption. It then refreshes the item and commands for
            // the new vector.
            case 4:
                isPaintFashion = !isPaintFashion;
                if (isPaintFashion)
                {
                    cmdFashion.caption = Lang.Tab_trangbi;
                    if (mainSelect > maxNumFashion - 1)
                    {
                        mainSelect = (sbyte)(maxNumFashion - 1);
                    }
                }else
                {
                    cmdFashion.caption = Lang.cmdFashion;
                }
                getItemCurNew();
                break;
        }

        base.commandPointer(index, subIndex);
    }
}
