/// <summary>
/// Runs an item-repair tab in which items of typeObject 3 whose enchantPointOriginal exceeds
/// enchantPointMax are copied from vecMainItem into a grid, and one of them can be copied into a
/// single slot above it. mainSelect picks the slot (0) or the grid (1), and select_1 picks the grid
/// cell; getItemCurNew turns these into itemCur and its commands. The repair command opens a
/// confirmation with the gem price, after which setDone_vec loads the result and sets stt to 1, so
/// update plays the effect and only the next command is offered until doBegin restarts. The
/// paintSelect methods store xSelect and ySelect, which scrolling and info placement read later.
/// </summary>
public class Tab_RepairItem : MainTab {
    /// <summary>
    /// Gem cost per missing enchant point, multiplied in GetPriceRepair.
    /// </summary>
    public static int priceRepair = 1;
    /// <summary>
    /// Static commands created by initCmd, which has to run before getMenuActionItem offers them;
    /// their indices 2, 3 and 4 select the cases in commandPointer.
    /// </summary>
    public static iCommand cmdAddItemMain;
    public static iCommand cmdRepair;
    public static iCommand cmdNext;
    public ListNew list;
    MainItem itemCur;
    /// <summary>
    /// Copy of the item placed in the slot; null while the slot is empty.
    /// </summary>
    MainItem itemMain;
    mVector cmdList = new mVector("Tab_RepairItem cmdList");
    mVector vecItem = new mVector("Tab_RepairItem vecItem");
    /// <summary>
    /// Source items this tab filters; the constructor stores the caller's vector itself.
    /// </summary>
    mVector vecMainItem = new mVector("Tab_RepairItem vecItem");
    /// <summary>
    /// Grid columns and rows; after setList there are never fewer than 2 rows.
    /// </summary>
    int MAXnumwBox, MAXnumhBox;
    /// <summary>
    /// Gap above the slot and between the slot and the grid.
    /// </summary>
    int w2c;
    int wItem;
    /// <summary>
    /// Top-left corner of the focus frame, written only while painting.
    /// </summary>
    int xSelect, ySelect;
    int select_0, select_1;
    int xItemMain, yItemMain;
    int yVec;
    /// <summary>
    /// 0 while choosing and repairing; 1 from setDone_vec until doBegin.
    /// </summary>
    int stt;
    /// <summary>
    /// Frames counted since stt became 1; it drives the timed effect in update.
    /// </summary>
    int tam;
    /// <summary>
    /// Hides the sword focus from setDone_vec until 20 frames later.
    /// </summary>
    bool isPaintFocus;
    public Tab_RepairItem(string name, mVector vec) {
        isShowHanhTrang = true;
        indexIconTab = 7;
        typeTab = 12;
        vecMainItem = vec;
        nameTab = name;
        list = new ListNew(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0, 0, 10, true);
        wItem = mImage.getImageWidth(AvMain.imgTab[4].image);
        w2c = 20;
        xItemMain = MainTab.xPaintInTab + (MainTab.wPaintInTab - wItem) / 2;
        yItemMain = MainTab.yPaintInTab + w2c;
        // vecItem is still empty here, so the grid gets its minimum of two rows.
        setList();
        // Runs before mainSelect is set. With an empty grid it selects the slot, leaving itemCur
        // null, and mainSelect is then overwritten with 1 below.
        getItemCurNew(false);
        mainSelect = 1;//phan main hay vec
        select_0 = select_1 = 0;
        stt = 0;
        tam = 0;
        isPaintFocus = true;
    }

    public void doBegin() {
        itemMain = null;
        // Rebuilds the grid from vecMainItem, which also recomputes its size and scroll range.
        getvecItem();
        mainSelect = 1;
        select_0 = select_1 = 0;
        stt = 0;
        tam = 0;
        getItemCurNew(true);
        isPaintFocus = true;
    }
    public void setList() {
        int count = vecItem.size();
        MAXnumwBox = MainTab.numwItemBox;
        // Rows are the ceiling of count / columns; for example, 7 items in 5 columns give 2 rows.
        MAXnumhBox = count % MAXnumwBox == 0 ? count / MAXnumwBox : count / MAXnumwBox + 1;
        if (MAXnumhBox < 2) {
            MAXnumhBox = 2;
        }
        // Bottom-aligns the grid with the tab area, but never above the slot plus two gaps. For
        // example, hPaintInTab 200, wItem 30, w2Box 4 and 2 rows put the grid 200 - 68 = 132 px
        // below the top, which is above the minimum of 70.
        yVec = MainTab.yPaintInTab + (MainTab.hPaintInTab - MAXnumhBox * (wItem + MainTab.w2Box));
        if (yVec < MainTab.yPaintInTab + (w2c * 2 + wItem)) {
            yVec = MainTab.yPaintInTab + (w2c * 2 + wItem);
        }
        // Scroll range is how far the grid runs past the tab's bottom: 0 in the example above, and
        // with 6 rows 70 + 204 - 200 = 74.
        int h = yVec + MAXnumhBox * (wItem + MainTab.w2Box) - (MainTab.yPaintInTab + MainTab.hPaintInTab);
        list.setMaxCamera(h);
    }

    public void getvecItem() {
        vecItem.removeAllElements();
        for (int i = 0; i < vecMainItem.size(); i++) {
            MainItem item = (MainItem)vecMainItem.elementAt(i);
            if (item != null) {
                MainItem item2 = new MainItem();
                // Only typeObject 3 items that have lost enchant points are listed, each as a copy
                // made by setItemtoItem with argument 0; the fresh MainItem above is replaced by
                // that copy.
                if (item.typeObject == 3 && item.enchantPointOriginal > item.enchantPointMax) {
                    item2 = MainItem.setItemtoItem(item, 0);
                    vecItem.addElement(item2);
                }
            }
        }
        setList();
    }

    public void setItemMain(MainItem item) {
        if (item != null) {
            itemMain = new MainItem();
            // The slot holds a copy made with argument 1, not the grid entry itself.
            itemMain = MainItem.setItemtoItem(item, 1);
        } else {
            itemMain = null;
        }
    }

    public override void update() {
        base.update();
        int pre = list.cmx;
        list.moveCamera();
        if (list.cmx != pre || list.pointerIsDowning)
        {
            resetShowInfo();
        }
        else if (itemCur != null)
        {
            updateShowInfo();
        }
        if (itemCur != null)
        {
            update_cmy_Info(itemCur.hItemInfo, MainTab.hInfo - GameCanvas.hText - 5);
            update_cmx_Info(itemCur);
        }

        int cmx = 0;
        if (list != null)
        {
            cmx = list.cmx;
        }

        if (stt == 1)
        {
            tam++;
            // On the second frame after the result, sound 46 and effect 155 start at the slot's
            // centre, shifted by the scroll.
            if (tam == 2)
            {
                mSound.playSound(-1, -1, 46, mSound.volumeSound);
                createEff(155, 0, xItemMain + wItem / 2, yItemMain + wItem / 2 - cmx, 0, 0);
            }
            // At frame 20 the focus frame reappears; tam keeps counting after that with no further
            // effect.
            if (tam == 20)
            {
                isPaintFocus = true;
            }
        }
    }

    public override void beginFocus() {
        base.beginFocus();
        cmdList.removeAllElements();
        setPosCmd(getMenuActionItem());
        resetShowInfo();
    }

    public override void paint(mGraphics g) {
        base.paint(g);
        g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab);
        g.translate(0, -list.cmx);

        paintItembox(g);

        // Only the focused half of the tab shows a selection frame, and drawing it also sets
        // xSelect and ySelect.
        if (GameCanvas.currentScreen.getCurTypetab(1)) {
            if (mainSelect == 0) {
                paintSelect_0(g, select_0);
            } else if (mainSelect == 1) {
                paintSelect_1(g, select_1, MAXnumwBox, MAXnumhBox);
            }
        }

        paintEff(g, 0);
        //paint info
        ShowInfo(g, itemCur, null, MainTab.xInfo, MainTab.yInfo, 0);
        GameCanvas.resetTrans(g);
        if (isPaintFocus && GameCanvas.currentScreen.getCurTypetab(1)) {
            // Drawn after the translation reset, so it receives list.cmx to place itself.
            paintSelect_sword(g, mainSelect, xSelect, ySelect, MainTab.yPaintInTab, MainTab.hPaintInTab, wItem, list.cmx);
        }
        // Uses the same condition as updatePointer: touch buttons appear only while commands are
        // shown and no sell-item request is queued.
        if (GameCanvas.isTouch && cmdList != null && GameCanvas.getShowCmd() && GameCanvas.requestPopup.vecRequest_sellItem.size() <= 0) {
            for (int i = 0; i < cmdList.size(); i++) {
                iCommand c = (iCommand)cmdList.elementAt(i);
                c.paint(g, c.xCmd, c.yCmd);
            }
        }
    }
    public void paintSelect_0(mGraphics g, int select_item) {
        if (select_item < 0) return;
        xSelect = xItemMain;
        ySelect = yItemMain;
        g.drawImage(AvMain.imgFocus_rec, xSelect, ySelect, 0);
    }
    public void paintSelect_1(mGraphics g, int select_item, int numw, int numh) {
        if (select_item < 0) return;
        // Converts the cell index to a column and row; for example, 7 with 5 columns is column 2,
        // row 1.
        int _x = select_item % numw;
        int _y = select_item / numw;
        xSelect = MainTab.xPaintInTab + MainTab.w2Box + _x * (wItem + MainTab.w2Box);
        ySelect = yVec + _y * (wItem + MainTab.w2Box);
        g.drawImage(AvMain.imgFocus_rec, xSelect, ySelect, 0);
    }
    public void paintItembox(mGraphics g) {
        // Items are drawn first and the cell frames over them, for every cell of the MAXnumhBox by
        // MAXnumwBox grid, including cells with no item.
        for (int i = 0; i < vecItem.size(); i++) {
            MainItem obj = (MainItem)vecItem.elementAt(i);
            if (obj != null) {
                int xi = MainTab.xPaintInTab + MainTab.w2Box;
                int yi = yVec;
                obj.paint(g, xi + (i % MAXnumwBox) * (wItem + MainTab.w2Box), yi + (i / MAXnumwBox) * (wItem + MainTab.w2Box), wItem, true, true);
            }
        }
        for (int i = 0; i < MAXnumhBox; i++) {
            for (int j = 0; j < MAXnumwBox; j++) {
                int xi = MainTab.xPaintInTab + MainTab.w2Box + j * (wItem + MainTab.w2Box);
                int yi = yVec + (i) * (wItem + MainTab.w2Box);
                g.drawRegion(AvMain.imgTab[4], 0, 0, wItem, wItem, 0, xi, yi, 0);
            }
        }
        if (itemMain != null) {
            itemMain.paint(g, xItemMain, yItemMain, wItem, true, false);
            // The upgrade level is written to the right of the slot.
            mFont.small_white.drawString(g, "+" + itemMain.lv_upGradeItem, xItemMain + 1 + wItem, yItemMain + wItem / 2 - 3, 0);
        }
        g.drawRegion(AvMain.imgTab[4], 0, 0, wItem, wItem, 0, xItemMain, yItemMain, 0);
    }
    public override void updatekey() {
        base.updatekey();
        bool isAction = false;
        if (GameCanvas.currentScreen.getCurTypetab(1)) {//dang focus vao vec thi dzu xuong cai vec
            int _x = select_1 % MAXnumwBox;
            int _y = select_1 / MAXnumwBox;

            if (mainSelect == 0) {
                // On the slot, key 2 leaves for the tab bar and key 3 drops to the grid's first
                // cell.
                if (GameCanvas.keyMove(2)) {
                    GameCanvas.currentScreen.setTypeTab(0);
                    GameCanvas.clearKeyMove(2);
                    isAction = true;
                } else if (GameCanvas.keyMove(3)) {
                    mainSelect = 1;
                    select_1 = 0;
                    GameCanvas.clearKeyMove(3);
                    isAction = true;
                }
            } else if (mainSelect == 1) {
                if (GameCanvas.keyMove(2)) {
                    // Key 2 moves one column left, or leaves the tab from column 0.
                    if (_x > 0) {
                        select_1--;
                    } else {
                        GameCanvas.currentScreen.setTypeTab(0);
                    }
                    GameCanvas.clearKeyMove(2);
                    isAction = true;
                } else if (GameCanvas.keyMove(0)) {
                    // Key 0 moves right until the last column of the grid.
                    if (_x < MAXnumwBox - 1) {
                        select_1++;
                    }
                    GameCanvas.clearKeyMove(0);
                    isAction = true;
                } else if (GameCanvas.keyMove(1)) {
                    // Key 1 moves a row up, or from the top row to the slot.
                    if (_y > 0) {
                        select_1 -= MAXnumwBox;
                    } else {
                        select_0 = 4;
                        mainSelect = 0;//item
                    }
                    GameCanvas.clearKeyMove(1);
                    isAction = true;
                } else if (GameCanvas.keyMove(3)) {
                    // Key 3 moves a row down while a lower grid row exists.
                    if (select_1 == -1) {
                        select_1 = 0;
                    } else if (_y < MAXnumhBox - 1) {
                        select_1 += MAXnumwBox;
                    }
                    GameCanvas.clearKeyMove(3);
                    isAction = true;
                }
            }
            if (isAction) {
                getItemCurNew(true);
            }
        }
    }
    public override void updatePointer() {
        base.updatePointer();
        list.update_Pos_UP_DOWN();//xetr de luot
        if (GameCanvas.requestPopup.vecRequest_sellItem.size() <= 0 && cmdList != null) {
            for (int i = 0; i < cmdList.size(); i++) {
                iCommand c = (iCommand)cmdList.elementAt(i);
                c.updatePointer();
            }
        }
        if (GameCanvas.isPointSelect(xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0)) {
            // A tap on the slot selects it; the same tap is still tested against the grid below.
            if (GameCanvas.isPoint(xItemMain, yItemMain, wItem, wItem, 0)) {
                mainSelect = 0;//item
                select_0 = 0;//item
                getItemCurNew(false);
                if (!GameCanvas.currentScreen.getCurTypetab(1)) {
                    GameCanvas.currentScreen.setTypeTab(1);
                }
            }
            // Grid cell under the touch, with list.cmx added back so the scroll is accounted for.
            int number_1 = (GameCanvas.px[0] - xPaintInTab) / (wItem + MainTab.w2Box)
                + ((GameCanvas.py[0] - (yVec) + list.cmx) / (wItem + MainTab.w2Box)) * MAXnumwBox;
            int size_1 = vecItem.size();
            // Accepted only on an existing item and inside the grid as judged by isPointInGrid.
            // For example, 70 px right of the tab edge and 40 px below yVec after scroll, with a
            // pitch of 34 and 5 columns, gives column 2, row 1, index 7.
            if (number_1 >= 0 && number_1 < size_1 && isPointInGrid(xPaintInTab, yVec, list.cmx, wItem + MainTab.w2Box, MAXnumwBox)) {
                mainSelect = 1;//vec
                if (select_1 == number_1) {
                } else {
                    select_1 = number_1;
                }
                getItemCurNew(false);
                if (!GameCanvas.currentScreen.getCurTypetab(1)) {
                    GameCanvas.currentScreen.setTypeTab(1);
                }
            }
        }
    }
    public void getItemCurNew(bool isSetList) {
        // Clears type 2 popup requests and the current commands before picking the new item.
        GameCanvas.requestPopup.removeVec_type(2);
        resetShowInfo();
        setPosCmd(null);
        // An empty grid forces the slot, where itemCur may be null.
        if (vecItem.size() <= 0) mainSelect = 0;
        if (mainSelect == 0) {
            itemCur = itemMain;
            setPosCmd(getMenuActionItem());
        } else if (mainSelect == 1) {
            itemCur = (MainItem)vecItem.elementAt(select_1);
            setPosCmd(getMenuActionItem());
        }
        if (isSetList) {
            // The scroll target comes from ySelect, which holds the focus position from the last
            // paint.
            list.setToX(ySelect - MainTab.hPaintInTab);
            isSetList = false;
        }
    }

    public mVector getMenuActionItem() {
        mVector vecCmd = new mVector();
        if (GameCanvas.currentScreen != null) {
            if (stt == 0) {
                // In stt 0, a qualifying grid item offers cmdAddItemMain and a filled slot offers
                // cmdRepair; in stt 1 only cmdNext is offered. With no current screen the vector
                // is empty, never null.
                if (mainSelect == 1 && itemCur != null && itemCur.typeObject == 3 && itemCur.enchantPointOriginal > itemCur.enchantPointMax) {
                    vecCmd.addElement(cmdAddItemMain);
                }
                if (itemMain != null) {
                    vecCmd.addElement(cmdRepair);
                }
                list_Info.resetList();
            } else if (stt == 1) {
                vecCmd.addElement(cmdNext);
            }
        }
        return vecCmd;
    }

    public override void setPosInfo() {
        base.setPosInfo();
        if (itemCur != null) {
            setListTabInfo(itemCur.hItemInfo, 2);
        }
        // Places the info popup beside the focus frame, lowered by one cell and half an item.
        setPosInfo(xSelect + MainTab.wItemCur + MainTab.wItemCur / 2, ySelect + mImage.getImageHeight(AvMain.imgFocus_rec.image) - 5
            + mImage.getImageWidth(AvMain.imgTab[4].image) + wItem / 2);
    }
    public override void setPosCmd(mVector vec) {
        left = null;
        center = null;
        cmdList.removeAllElements();
        if (vec == null) return;
        // Unlike the quest layout, sizeSetPos or more commands already collapse into the menu
        // button.
        if (vec.size() > MainTab.sizeSetPos - 1) {
            if (GameCanvas.isTouch) {
                cmdMenu = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, -12, cmdMenu, 1, MainTab.sizeSetPos - 1, 1);
                cmdList.addElement(cmdMenu);
            } else {
                center = cmdMenu;
            }
        } else {
            cmdList = vec;
            for (int i = 0; i < cmdList.size(); i++) {
                iCommand c = (iCommand)cmdList.elementAt(i);
                int pos = 0;
                // On touch the first command takes position 0 and every later one position 2; for
                // example, two commands go to 0 and 2.
                if (i > 0) {
                    pos = 2;
                }
                if (GameCanvas.isTouch) {
                    c = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, -12, c, pos, MainTab.sizeSetPos - 1, cmdList.size());
                } else {
                    if (i == 0) {
                        left = c;
                    }
                    if (i == 1) {
                        center = c;
                    }
                    if (i == 2) {
                        right = c;
                    }
                }
            }
        }
    }

    void doWarrningItem() {
        if (itemMain == null) return;
        string nameItem = itemMain.name;
        // The price is padded with spaces and placed between Lang.withPrice and Lang.gem in the
        // question.
        string s_gem = " " + GetPriceRepair(itemMain) + " ";
        string menu = Lang.repair + " " + nameItem + " " + Lang.withPrice + s_gem + Lang.gem + "?";

        mVector vec = new mVector();
        vec.addElement(itemMain);
        mVector vecCmd = new mVector();
        vecCmd.addElement(GameCanvas.requestPopup.cmdRepairItem);
        // The popup receives the slot item and cmdRepairItem.
        GameCanvas.Start_Request_lvUpStone_Popup(menu, vec, vecCmd);
    }

    public static int GetPriceRepair(MainItem itemMain) {
        // For example, enchantPointOriginal 15, enchantPointMax 10 and priceRepair 1 cost 5 gems.
        return (itemMain.enchantPointOriginal - itemMain.enchantPointMax) * priceRepair;
    }
    public void initCmd() {
        cmdAddItemMain = new iCommand(Lang.bovao, 2, this);
        cmdRepair = new iCommand(Lang.repair, 3, this);
        cmdNext = new iCommand(Lang.next, 4, this);
    }
    public override void commandPointer(int index, int subIndex) {
        switch (index) {
            case 1:
                mVector vecCmd = getMenuActionItem();
                if (vecCmd != null) {
                    GameCanvas.menu.startAt(vecCmd, 2, Lang.choose, true);
                }
                break;
            case 2:
                // Case 2 copies the selected grid item into the slot and refreshes the commands
                // without scrolling.
                if (itemCur != null) {
                    setItemMain(itemCur);
                }
                getItemCurNew(false);
                break;
            case 3:
                doWarrningItem();
                break;
            case 4:
                doBegin();
                break;
        }
        // The base handler runs after the tab's own cases.
        base.commandPointer(index, subIndex);
    }
    public override void setDone_vec(MainItem it, mVector vec) {
        setItemMain(it);
        // The grid takes vec itself when one is given, and otherwise stays empty. setList is not
        // called, so the row count and yVec keep their previous values.
        vecItem.removeAllElements();
        if (vec != null) {
            vecItem = vec;
        }
        mainSelect = 0;//phan main hay vec
        select_0 = select_1 = 0;
        // Result phase: update counts tam from 0, the focus frame is hidden and the slot is
        // selected.
        stt = 1;
        tam = 0;
        isPaintFocus = false;
        getItemCurNew(true);
    }
}
