/*
 * Shows the player's equipment grid, or the fashion grid when toggled, beside a character preview,
 * and lets the player pick a slot by keys or pointer. Selecting a slot searches the current item
 * vector for the item whose idPaintEquip matches mainSelect, stores it in itemCur and rebuilds the
 * command list from that item's actions plus the fashion toggle. The per-frame update scrolls the
 * info list and refreshes the info panel. Painting draws slot backgrounds, items, frames, the
 * focus mark and then the scrolled info text. The shared mposEquip table links slot indices to
 * screen positions for painting and hit-testing.
 */
using System;

public class Tab_Equip : MainTab
{
    public ListNew list;

    private sbyte select;

    public MainItem itemCur;

    private sbyte numwEquip;

    private sbyte numhEquip;

    private int xSelect_sub;

    private int ySelect_sub;

    private int wItem;

    private int wEquip;

    private int xChar;

    private int yChar;

    private bool isPaintFashion;

    /// <summary>
    /// Screen position of each slot as {x, y}, indexed by slot number. It is static, so every new
    /// Tab_Equip rebuilds it for all instances.
    /// </summary>
    public static int[][] mposEquip;

    /// <summary>
    /// Toggles between equipment and fashion view. It stays null until initCmd runs, so initCmd has
    /// to come before setPosCmd or beginFocus add it to a list.
    /// </summary>
    public iCommand cmdFashion;

    /// <summary>
    /// Cleared by update once timeShowInfoPlus reaches MainTab.limitTimeShow.
    /// </summary>
    private bool isShowInfoPlus;

    public sbyte timeShowInfoPlus;

    /// <summary>
    /// Info lines for the selected item, replaced in getMenuActionItem from MainItem.getInfoSS.
    /// </summary>
    public mVector vecInfoSS = new mVector("Tab_Equip vecInfoSS");

    /// <summary>
    /// Commands currently laid out for touch. setPosCmd can replace this with the caller's vector.
    /// </summary>
    public mVector cmdList = new mVector("Tab_Equip vecCmd");

    public Tab_Equip(string name)
    {
        typeTab = 6;
        nameTab = name;
        indexIconTab = 1;
        // Slot size comes from the width of the frame image that paintEquipbox draws over every
        // slot.
        wItem = mImage.getImageWidth(AvMain.imgTab[4].image);
        mainSelect = 0;
        numwEquip = MainTab.numwItemBox;
        // Row count is maxNumEquip divided by numwEquip and rounded up. For example, 10 slots in
        // rows of 4 gives 10 / 4 + 1 = 3 rows.
        numhEquip = (sbyte)(Tab_MyInfo.maxNumEquip % numwEquip == 0
            ? Tab_MyInfo.maxNumEquip / numwEquip
            : Tab_MyInfo.maxNumEquip / numwEquip + 1);
        mposEquip = mSystem.new_M_Int(Tab_MyInfo.maxNumEquip, 2);
        for (int i = 0; i < mposEquip.Length; i++)
        {
            // Column is i % numwEquip and row is i / numwEquip, each step being one slot plus a
            // w2Box gap. For example, with 4 columns, slot 5 sits in column 1, row 1.
            mposEquip[i][0] = MainTab.xPaintInTab + MainTab.w2Box + i % numwEquip * (wItem + MainTab.w2Box);
            // The grid is anchored to the bottom of the paint area: y starts numhEquip
            // slot-heights above the bottom edge, then adds this slot's row.
            mposEquip[i][1] = MainTab.yPaintInTab + MainTab.hPaintInTab - numhEquip * (wItem + MainTab.w2Box) +
                              MainTab.w2Box + i / numwEquip * (wItem + MainTab.w2Box);
        }

        int max = MainObject.vecAllInfo.size();
        // The scroll limit is the full text height minus the visible height plus a margin. For
        // example, 20 lines of height 12 in a 150-pixel view with w2Box 4 gives 240 - 150 + 4 =
        // 94.
        int maxsizeInfo = max * GameCanvas.hText - MainTab.hPaintInTab + MainTab.w2Box;
        list = new ListNew(MainTab.xInfo, MainTab.yInfo, MainTab.wPaintInTab, MainTab.hPaintInTab, 0, 0, maxsizeInfo, true);

        // This width bounds the pointer hit area in updatePointer. It uses a fixed 3-pixel gap
        // rather than w2Box.
        wEquip = numwEquip * (wItem + 3);
        xChar = MainTab.xPaintInTab + MainTab.wPaintInTab / 2;
        // The character preview sits just above the first slot row but never below the vertical
        // middle of the paint area.
        yChar = mposEquip[0][1] - 10;
        if (yChar > MainTab.yPaintInTab + MainTab.hPaintInTab / 2)
        {
            yChar = MainTab.yPaintInTab + MainTab.hPaintInTab / 2;
        }
    }

    /// <summary>
    /// Recomputes the scroll limit for nLine lines of text, using the same formula as the
    /// constructor.
    /// </summary>
    public void setListInfo(int nLine)
    {
        int maxsizeInfo = nLine * GameCanvas.hText - MainTab.hPaintInTab + MainTab.w2Box;
        list.setMaxCamera(maxsizeInfo);
    }

    public override void update()
    {
        int p = list.cmx;
        // The camera offset is sampled before moving, so a change shows whether the list is still
        // scrolling.
        list.moveCamera();
        if (list.cmx != p || list.pointerIsDowning)
        {
            
        }
        else if (itemCur != null)
        {
            // The item info is refreshed only when the list is not scrolling and the pointer is
            // not held down.
            updateShowInfo();
        }

        if (!GameCanvas.currentScreen.getCurTypetab(1))
        {
            // While the tab is not in type 1, the command list falls back to the fashion toggle
            // alone.
            setPosCmd(null);
        }

        if (isShowInfoPlus)
        {
            timeShowInfoPlus++;
            if (timeShowInfoPlus >= MainTab.limitTimeShow)
            {
                isShowInfoPlus = false;
                timeShowInfoPlus = 0;
            }
        }

        if (itemCur != null && GameCanvas.currentScreen.getCurTypetab(1))
        {
            // The info panel scrolls only while an item is selected and the tab is in type 1.
            update_cmy_Info(itemCur.hItemInfo, MainTab.hInfo - GameCanvas.hText - 5);
            update_cmx_Info(itemCur);
        }

        base.update();
    }

    public override void updatekey()
    {
        bool flag = false;
        // The selection is split into column and row so each key can move within the grid.
        int numwSlecetLoc = mainSelect % numwEquip;
        int numhSelectLoc = mainSelect / numwEquip;
        if (GameCanvas.keyMove(2))
        {
            // At the first column, moving one column back leaves the grid by switching the screen
            // to type tab 0 instead of wrapping.
            if (numwSlecetLoc > 0)
                mainSelect -= 1;
            else
                GameCanvas.currentScreen.setTypeTab(0);
            GameCanvas.clearKeyMove(2);
            flag = true;
        }
        else if (GameCanvas.keyMove(0))
        {
            if (numwSlecetLoc < numwEquip - 1)
                mainSelect += 1;
            GameCanvas.clearKeyMove(0);
            flag = true;
        }
        else if (GameCanvas.keyMove(1))
        {
            if (numhSelectLoc > 0)
                mainSelect -= (sbyte) numwEquip;
            GameCanvas.clearKeyMove(1);
            flag = true;
        }
        else if (GameCanvas.keyMove(3))
        {
            if (numhSelectLoc < numhEquip - 1)
                mainSelect += (sbyte) numwEquip;
            GameCanvas.clearKeyMove(3);
            flag = true;
        }

        int numSelect = Tab_MyInfo.maxNumEquip;
        if (isPaintFashion)
        {
            numSelect = Tab_MyInfo.maxNumFashion;
        }

        // The grid can have more cells than fashion slots, so after any move the selection is
        // clamped to the last valid slot for the current view.
        if (mainSelect > numSelect - 1)
            mainSelect = (sbyte) (numSelect - 1);

        // The selected item and its commands are rebuilt only after a key actually moved the
        // selection.
        if (flag)
            getItemCurNew();

        base.updatekey();
    }

    public override void updatePointer()
    {
        // Slots are hit-tested only in tab type 1, inside the equipment area width wEquip, and
        // while pointer 0 is selecting.
        if (GameCanvas.currentScreen.getCurTypetab(1) &&
            GameCanvas.isPointSelect(MainTab.xPaintInTab, MainTab.yPaintInTab, wEquip, MainTab.hPaintInTab, 0) &&
            GameCanvas.isPointerSelect[0])
        {
            for (int i = 0; i < mposEquip.Length; i++)
            {
                if (GameCanvas.isPointSelect(mposEquip[i][0], mposEquip[i][1], MainTab.wItemCur, MainTab.wItemCur, 0))
                {
                    int numSelect = Tab_MyInfo.maxNumEquip;
                    if (isPaintFashion)
                    {
                        numSelect = Tab_MyInfo.maxNumFashion;
                    }

                    // Cells beyond the slot count of the current view are ignored.
                    if (i >= 0 && i < numSelect)
                    {
                        if (i == mainSelect)
                        {
                            
                        }
                        else
                        {
                            mainSelect = (sbyte)i;
                        }
                        // A tap can arrive before the tab is in type 1. The tab is switched first
                        // so getMenuActionItem, which checks type 1, can find the item.
                        if (!GameCanvas.currentScreen.getCurTypetab(1))
                        {
                            GameCanvas.currentScreen.setTypeTab(1);
                            setPosCmd(getMenuActionItem());
                        }

                        getItemCurNew();
                    }
                }
            }
        }
        
        if (cmdList != null)
        {

            // Every laid-out command gets the pointer so its own tap handling runs.
            for (int i = 0; i < cmdList.size(); i++)
            {
                iCommand cmd = (iCommand)cmdList.elementAt(i);
                cmd.updatePointer();
            }
        }

        base.updatePointer();
    }

    /// <summary>
    /// Painting runs in three passes so frames cover items and items cover slot backgrounds:
    /// backgrounds, then items, then frames.
    /// </summary>
    public void paintEquipbox(mGraphics g, int xTab, int yTab, int numW, int numH)
    {
        int hImage = 0;
        int wImage = 0;
        if (AvMain.imgTab[6] != null)
        {
            // The background image is a vertical strip cut into maxNumEquip equal regions, one per
            // slot. If imgTab[6] is null, both sizes stay 0.
            wImage = mImage.getImageWidth(AvMain.imgTab[6].image);
            hImage = mImage.getImageHeight(AvMain.imgTab[6].image);
        }

        for (int row = 0; row < numH; row++)
        {
            for (int col = 0; col < numW; col++)
            {
                int numSelect = Tab_MyInfo.maxNumEquip;
                if (isPaintFashion)
                {
                    numSelect = Tab_MyInfo.maxNumFashion;
                }

                if (row * numW + col < numSelect)
                {
                    int xTab2 = xTab + MainTab.w2Box + col * (wItem + MainTab.w2Box);
                    int yTab2 = yTab + MainTab.w2Box + row * (wItem + MainTab.w2Box);
                    if (isPaintFashion)
                    {
                        // In fashion view, the first four slots use regions of imgTab[6] and the
                        // rest use imgTab[21]. Their region index restarts at 0 by subtracting 4.
                        if (row * numW + col < 4)
                        {
                            g.drawRegion(AvMain.imgTab[6], 0,
                                (row * numW + col) * (hImage / Tab_MyInfo.maxNumEquip), wImage,
                                (hImage / Tab_MyInfo.maxNumEquip), 0, xTab2 + (wItem / 2), yTab2 + (wItem / 2),
                                mGraphics.VCENTER | mGraphics.HCENTER);
                        }
                        else
                        {
                            int i = row * numW + col - 4;
                            g.drawRegion(AvMain.imgTab[21], 0,
                                (i) * (hImage / Tab_MyInfo.maxNumEquip), wImage,
                                (hImage / Tab_MyInfo.maxNumEquip), 0, xTab2 + (wItem / 2), yTab2 + (wItem / 2),
                                mGraphics.VCENTER | mGraphics.HCENTER);
                        }
                    }
                    else
                    {
                        g.drawRegion(AvMain.imgTab[6], 0,
                            (row * numW + col) * (hImage / Tab_MyInfo.maxNumEquip), wImage,
                            (hImage / Tab_MyInfo.maxNumEquip), 0, xTab2 + (wItem / 2), yTab2 + (wItem / 2),
                            mGraphics.VCENTER | mGraphics.HCENTER);
                    }
                }
            }
        }

        for (int j = 0; j < mposEquip.Length; j++)
        {
            MainItem iteml = null;
            mVector vec = Player.vecEquip;
            if (isPaintFashion)
            {
                vec = Player.vecFashion;
            }

            // An item is drawn at the slot given by its idPaintEquip, not at its position j in the
            // vector.
            iteml = (MainItem) vec.elementAt(j);

            if (iteml != null)
            {
                int idxSelect = mposEquip[iteml.idPaintEquip][0];
                int idySelect = mposEquip[iteml.idPaintEquip][1];
                iteml.paint(g, idxSelect, idySelect, wItem, true, true);
            }
        }

        for (int row = 0; row < numH; row++)
        {
            for (int col = 0; col < numW; col++)
            {
                int numSelect = Tab_MyInfo.maxNumEquip;
                if (isPaintFashion)
                {
                    numSelect = Tab_MyInfo.maxNumFashion;
                }

                if (row * numW + col < numSelect)
                {
                    int xTab2 = xTab + MainTab.w2Box + col * (wItem + MainTab.w2Box);
                    int yTab2 = yTab + MainTab.w2Box + row * (wItem + MainTab.w2Box);
                    // Each frame is drawn from its top-left corner at the slot origin, while slot
                    // backgrounds are centred in the slot.
                    g.drawRegion(AvMain.imgTab[4], 0, 0,
                        mImage.getImageWidth(AvMain.imgTab[4].image),
                        mImage.getImageHeight(AvMain.imgTab[4].image),
                        0, xTab2, yTab2, 0);
                }
            }
        }
    }

    public void paintSelect_sub(mGraphics g, int select_item, int numw, int numh)
    {
        g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab);
        // The focus position is stored so setPosInfo can place the info popup next to the most
        // recently painted selection.
        xSelect_sub = mposEquip[select_item][0];
        ySelect_sub = mposEquip[select_item][1];
        g.drawImage(AvMain.imgFocus_rec, xSelect_sub, ySelect_sub, 0);
        paintSelect_sword(g, select_item, xSelect_sub, ySelect_sub, MainTab.yPaintInTab, MainTab.hPaintInTab,
            wItem, 0);
        GameCanvas.resetTrans(g);
    }

    public override void paint(mGraphics g)
    {
        base.paint(g);
        string hp_str = string.Empty + GameScreen.player.pkPoint;
        int w2 = MainTab.xPaintInTab + MainTab.wPaintInTab - 2;
        // The pkPoint value and skull icon are drawn near the right edge of the paint area.
        AvMain.paintIconString(g, hp_str, mFont.pixel_white,
            AvMain.fraSkull, 1, 0,
            w2,
            MainTab.yPaintInTab + 2, 1, 2, null);

        string enegry_str = string.Empty + GameScreen.player.hoatdongPoint;
        // The hoatdongPoint value is placed to the left of the first value. It is moved back by
        // that value's text width, the skull frame width and a 10-pixel gap.
        int w3 = w2 - mFont.pixel_white.getWidth(hp_str) -
                 AvMain.fraSkull.frameWidth - 10;

        AvMain.paintIconString(g, enegry_str, mFont.pixel_white, AvMain.fraIconHoatDong, 1, 0, w3,
            MainTab.yPaintInTab + 2, 1, 2, null);

        if (GameCanvas.isTouch && cmdList != null && GameCanvas.getShowCmd())
        {
            for (int i = 0; i < cmdList.size(); i++)
            {
                iCommand cmd1 = (iCommand)cmdList.elementAt(i);
                cmd1.paint(g, cmd1.xCmd, cmd1.yCmd);
            }
        }

        if (AvMain.fraBg_info != null)
        {
            g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab);
            AvMain.fraBg_info.drawFrame(0, xChar, yChar - 10, 0, 3, g);
            GameCanvas.resetTrans(g);
        }

        // The box origin is 2 pixels up and left of slot 0, so the w2Box offset inside
        // paintEquipbox puts cells on the mposEquip positions.
        paintEquipbox(g, mposEquip[0][0] - 2, mposEquip[0][1] - 2, numwEquip, numhEquip);
        GameScreen.player.paintCharShow(g, xChar, yChar, 0, true, true);

        if (GameCanvas.currentScreen.getCurTypetab(1))
            paintSelect_sub(g, mainSelect, numwEquip, numhEquip);
        g.setClip(MainTab.xInfo + 2, MainTab.yInfo + 2, MainTab.wPaintInTab - 4, MainTab.hPaintInTab - 4);
        // The info area is clipped to the panel with a 2-pixel inset. It is shifted by the list
        // camera so ShowInfo draws the scrolled text.
        g.translate(0, -list.cmx);
        if (itemCur != null && GameCanvas.currentScreen.getCurTypetab(1))
        {
            ShowInfo(g, itemCur, vecInfoSS, MainTab.xInfo, MainTab.yInfo, 0);
        }
    }

    // Ham duoc goi ngay khi Tab nay duoc lua chon
    public override void beginFocus()
    {
        // The tab title shows the player's name when one is set.
        if (GameScreen.player != null && !GameScreen.player.name.Equals(string.Empty))
        {
            this.nameTab = GameScreen.player.name;
        }

        base.beginFocus();
        cmdList.removeAllElements();
        setListInfo(MainObject.vecAllInfo.size());
        resetShowInfo();
        // On touch or PC, slot 0 is preselected and its commands are built when the current view
        // has items. Otherwise no slot is selected (mainSelect is -1) until a key moves.
        if (GameCanvas.isTouchNoOrPC())
        {
            mainSelect = 0;
            mVector vec = Player.vecEquip;
            if (isPaintFashion)
            {
                vec = Player.vecFashion;
            }

            if (vec.size() > 0)
                setPosCmd(getMenuActionItem());
        }
        else
        {
            mainSelect = -1;
            setPosCmd(null);
            itemCur = null;
        }
    }

    /// <summary>
    /// Returns the action commands of the item in the selected slot, or null. A match is the item
    /// whose idPaintEquip equals mainSelect. Outside tab type 1 nothing changes and null is
    /// returned.
    /// </summary>
    public mVector getMenuActionItem()
    {
        mVector vecCmdReturn = null;
        if (GameCanvas.currentScreen != null && GameCanvas.currentScreen.getCurTypetab(1))
        {
            mVector vec = Player.vecEquip;
            if (isPaintFashion)
            {
                vec = Player.vecFashion;
            }

            if (vec.size() <= 0)
            {
                itemCur = null;
            }

            for (int i = vec.size(), k = 0; k < i; k++)
            {
                MainItem item = null;
                item = (MainItem) vec.elementAt(k);
                if (item != null)
                {
                    if (item.idPaintEquip == mainSelect)
                    {
                        // On a match, the info layout, command list and info lines all come from
                        // this item, and the search stops.
                        itemCur = item;
                        setListTabInfo(itemCur.hItemInfo, 2);
                        vecCmdReturn = itemCur.getActionEquip(itemCur.typeItem);
                        vecInfoSS = MainItem.getInfoSS(itemCur);
                        return vecCmdReturn;
                    }

                    itemCur = null;
                }
                else
                {
                    itemCur = null;
                }
            }
        }

        return vecCmdReturn;
    }

    /// <summary>
    /// Clears the shown info, then rebuilds the selection and its commands in that order, so no
    /// stale info is left for the new item.
    /// </summary>
    public void getItemCurNew()
    {
        resetShowInfo();
        setPosCmd(getMenuActionItem());
    }

    public override void updateInfo()
    {
        base.updateInfo();
        // An info update can leave mainSelect past the slot table, so it is clamped to the last
        // slot before the item is looked up.
        if (mainSelect >= mposEquip.Length)
        {
            mainSelect = (sbyte) (mposEquip.Length - 1);
        }

        getItemCurNew();
    }

    /// <summary>
    /// Lays out the soft-key or touch commands. A null vector gives only the fashion toggle.
    /// </summary>
    public override void setPosCmd(mVector vec)
    {
        left = null;
        center = null;
        cmdList.removeAllElements();
        if (vec == null)
        {
            if (GameCanvas.isTouch)
            {
                cmdList.addElement(cmdFashion);
                for (int i = 0; i < cmdList.size(); i++)
                {
                    iCommand cmd = (iCommand) cmdList.elementAt(i);
                    if (GameCanvas.isTouch)
                    {
                        cmd = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab,
                            MainTab.wInfo, cmd, i, MainTab.sizeSetPos,
                            cmdList.size());
                    }
                    else
                    {
                        if (i == 0)
                            left = cmd;
                        if (i == 1)
                            center = cmd;
                        if (i == 2)
                            right = cmd;
                    }
                }
            }
            else
            {
                center = cmdFashion;
            }

            return;
        }

        // The caller's vector is changed by having the fashion toggle appended.
        vec.addElement(cmdFashion);
        // When the commands do not fit in sizeSetPos places, one menu command is shown in their
        // place.
        if (vec.size() > MainTab.sizeSetPos)
        {
            if (GameCanvas.isTouch)
            {
                cmdMenu = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, MainTab.wInfo,
                    cmdMenu, 1, MainTab.sizeSetPos, 1);
                cmdList.addElement(cmdMenu);
            }
            else
            {
                center = cmdMenu;
            }
        }
        else
        {
            // The caller's vector becomes cmdList itself, so later changes to one show in the
            // other.
            cmdList = vec;
            for (int i = 0; i < cmdList.size(); i++)
            {
                iCommand cmd = (iCommand) cmdList.elementAt(i);
                if (GameCanvas.isTouch)
                {
                    cmd = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab,
                        MainTab.wInfo, cmd, i, MainTab.sizeSetPos,
                        cmdList.size());
                }
                else
                {
                    if (i == 0)
                        left = cmd;
                    if (i == 1)
                        center = cmd;
                    if (i == 2)
                        right = cmd;
                }
            }
        }
    }

    public override void setPosInfo()
    {
        base.setPosInfo();
        if (itemCur != null)
        {
            setListTabInfo(itemCur.hItemInfo, 2);
        }

        // The info popup sits one and a half item widths to the right of the focus position. It is
        // one and a half item widths plus the focus image height below it.
        setPosInfo(xSelect_sub + MainTab.wItemCur + MainTab.wItemCur / 2,
            ySelect_sub + mImage.getImageHeight(AvMain.imgFocus_rec.image) + MainTab.wItemCur + MainTab.wItemCur / 2);
    }

    public void initCmd()
    {
        cmdFashion = new iCommand(Lang.cmdFashion, 4, this);
    }

    /// <summary>
    /// Command index 4 is the fashion toggle built in initCmd.
    /// </summary>
    public override void commandPointer(int index, int subIndex)
    {
        switch (index)
        {
            case 4:
                isPaintFashion = !isPaintFashion;
                if (isPaintFashion)
                {
                    // The caption switches to the label of the other view. In fashion view the
                    // selection is pulled back into the fashion slot range.
                    cmdFashion.caption = Lang.Tab_trangbi;
                    if (mainSelect > Tab_MyInfo.maxNumFashion - 1)
                    {
                        mainSelect = Tab_MyInfo.maxNumFashion - 1;
                    }
                }
                else
                {
                    cmdFashion.caption = Lang.cmdFashion;
                }

                getItemCurNew();
                break;
        }

        base.commandPointer(index, subIndex);
    }
}
