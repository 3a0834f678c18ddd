/*
 * Shows the player's quests as a scrolling list in two sections, each sorted by typeMainSub.
 * Quests with status 1 or 2 come first, then non-achievement quests with status 0 under a "can
 * receive" header. set_vecQuest rebuilds both sections and the scroll list whenever the tab gains
 * focus. Keys and taps then change mainSelect, one index over both sections, where values from
 * beginCan on belong to vecCanReceive. getQuestCurNew turns that index into questCur, its action
 * commands, the highlight position and the info height; paint draws the rows under the scroll
 * offset and the info panel and commands without it.
 */
using System;

public class Tab_Quest : MainTab {
    public static iCommand cmdHuy = null;
    public ListNew list;
    /// <summary>
    /// Quest the selection points at; getQuestCurNew nulls it first and sets it again only when
    /// mainSelect is in range, so it stays null when both lists are empty.
    /// </summary>
    MainQuest questCur;
    public static bool isNewQuest = false;
    int xQuest, yQuest;
    int hPlus;
    /// <summary>
    /// Top of the first can-receive row, set by set_vecQuest only when that section has entries; it
    /// lies one header height below the last main row.
    /// </summary>
    int yCan;
    /// <summary>
    /// Equals vecMain.size(): selection indices below it address vecMain, and indices from it on
    /// address vecCanReceive at mainSelect - beginCan.
    /// </summary>
    int beginCan;
    int xSelect, ySelect;
    int hQuest, wQuest;
    public mVector vecMain = new mVector("vecMain");
    public mVector vecCanReceive = new mVector("vecCanReceive");
    public mVector cmdList = new mVector("vecCmd");
    /// <summary>
    /// Total rows in both sections; the upper bound for mainSelect in key moves, taps and
    /// updateInfo.
    /// </summary>
    int vecsize;
    /// <summary>
    /// Gap between rows, so each row occupies hQuest + h2q pixels vertically.
    /// </summary>
    int h2q;
    mFont fpaint;
    /// <summary>
    /// Set by key moves so getQuestCurNew scrolls the list to the new row; taps clear it, so a tap
    /// never scrolls.
    /// </summary>
    bool isSetList;

    public Tab_Quest(String name) {
        typeTab = 5;
        nameTab = name;
        list = new ListNew();
        indexIconTab = 4;
        fpaint = AvMain.setTextColor(0, 2);
        // Two text lines plus 10 px padding, which fits a quest name that paintQuest draws on two
        // lines.
        hQuest = GameCanvas.hText * 2 + 10;
        wQuest = MainTab.wPaintInTab - 10;
        initCmd();
        xQuest = MainTab.xPaintInTab + 5;
        hPlus = 5;
        yQuest = MainTab.yPaintInTab + hPlus;
        h2q = 5;
    }

    public override void beginFocus() {
        base.beginFocus();
        cmdList.removeAllElements();
        // set_vecQuest runs last because it rebuilds both sections, replaces the scroll list and
        // resets the selection to the first row.
        resetShowInfo();
        set_vecQuest();
    }

    void initCmd() {
        cmdHuy = new iCommand(Lang.huy, 2, this);
    }
    public override void update() {
        base.update();
        int pre = list.cmx;
        list.moveCamera();
        // While the camera moves or a finger is down, the info popup is reset instead of advanced.
        if (list.cmx != pre || list.pointerIsDowning) {
            resetShowInfo();
        } else {
            updateShowInfo();
        }
        if (questCur != null) {
            // Info content height is one hText per description line plus the height of the quest's
            // item rows at the info width.
            update_cmy_Info(questCur.contentPaint.Length * GameCanvas.hText + questCur.gethVecItem(MainTab.wInfo, true), MainTab.hInfo - 5);
        }
    }

    public override void updatekey() {
        base.updatekey();

        bool isAction = false;
        // Keys act only while the list half of the tab (type 1) has focus.
        if (GameCanvas.currentScreen.getCurTypetab(1)) {
            if (GameCanvas.keyMove(1)) {
                GameCanvas.clearKeyMove(1);
                mainSelect--;
                if (mainSelect < 0) {
                    mainSelect = 0;
                }
                isAction = true;
            } else if (GameCanvas.keyMove(3)) {
                GameCanvas.clearKeyMove(3);
                mainSelect++;
                // With empty lists vecsize - 1 is -1, so mainSelect becomes -1 and getQuestCurNew
                // leaves questCur null.
                if (mainSelect > vecsize - 1) {
                    mainSelect = (sbyte)(vecsize - 1);
                }
                isAction = true;
            }
            if (GameCanvas.keyMove(2)) {
                // Key 2 hands focus back to the tab bar (type 0).
                GameCanvas.currentScreen.setTypeTab(0);
                GameCanvas.clearKeyMove(2);
                isAction = true;
            }

            if (isAction) {
                // Key moves request scrolling so that the newly selected row is brought into view.
                isSetList = true;
                getQuestCurNew();
            }
        }
    }

    public override void updatePointer() {
        base.updatePointer();
        if (GameCanvas.isPoint(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0)) {
            list.update_Pos_UP_DOWN();
        }

        // Command buttons react only when no sell-item popup request is queued; paint applies the
        // same condition.
        if (cmdList != null && GameCanvas.requestPopup.vecRequest_sellItem.size() <= 0) {
            for (int i = 0; i < cmdList.size(); i++) {
                iCommand c = (iCommand)cmdList.elementAt(i);
                c.updatePointer();
            }
        }
        if (GameCanvas.isPointSelect(xQuest, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0)) {
            int _py = 0;

            // The can-receive section is tested first because it lies below the main one; both
            // section tops are shifted by the scroll offset before comparing with py.
            if (vecCanReceive.size() > 0 && GameCanvas.py[0] > yCan - list.cmx) {
                _py = yCan - list.cmx;
                updatePointer_Quest(_py, vecCanReceive, beginCan);

            } else if (vecMain.size() > 0 && GameCanvas.py[0] > yQuest - list.cmx) {
                _py = yQuest - list.cmx;
                updatePointer_Quest(_py, vecMain, 0);
            }
        }
    }

    void updatePointer_Quest(int yQ, mVector vec, int selectBegin) {
        // Row index is the distance below the section top divided by the row pitch, plus the
        // section's first global index. For example, hText 12 gives a pitch of 34 + 5 = 39, so a
        // tap 80 px below yCan with beginCan 3 gives 80 / 39 = 2, then 5.
        int number = (GameCanvas.py[0] - yQ) / (hQuest + h2q) + selectBegin;
        int size = vecsize;
        // The bound is the total of both sections, not the size of vec.
        if (number >= 0 && number < size) {
            if (number == mainSelect) {
            } else {
                mainSelect = (sbyte)number;
            }
            if (!GameCanvas.currentScreen.getCurTypetab(1)) {
                GameCanvas.currentScreen.setTypeTab(1);
            }
            isSetList = false;
            getQuestCurNew();

        }
    }

    /// <summary>
    /// Selection sort in place by the rank of typeMainSub in uutien: 1 first, then 0, then 2, and
    /// any other value last with rank uutien.Length + 1. The inner loop walks from the end and
    /// replaces max only on a strictly better rank, so the sort is not stable: among equal ranks
    /// the entry nearest the end moves up. For example, types 2, 0, 1 become 1, 0, 2 after one
    /// swap. Null entries are never compared, and the same vector is returned.
    /// </summary>
    public static mVector sortListQuest(mVector vec) {
        int i, j, max;
        int n = vec.size();
        int[] uutien = new int[]{1, 0, 2};
        for (i = 0; i < n - 1; i++) {
            max = i;
            for (j = n - 1; j > i; j--) {
                MainQuest quest1 = (MainQuest)vec.elementAt(max);
                MainQuest quest2 = (MainQuest)vec.elementAt(j);
                if (quest1 != null && quest2 != null) {
                    int index1 = uutien.Length + 1;
                    int index2 = uutien.Length + 1;
                    for (int x = 0; x < uutien.Length; x++) {
                        if (quest1.typeMainSub == uutien[x]) {
                            index1 = x;
                        }
                        if (quest2.typeMainSub == uutien[x]) {
                            index2 = x;
                        }
                    }
                    if (index2 < index1) {
                        max = j;
                    }
                }
            }
            if (max != i) {
                CRes.swapIndexVec(vec, i, max);
            }
        }
        return vec;
    }
    public void set_vecQuest() {
        mainSelect = 0;
        vecMain.removeAllElements();
        vecCanReceive.removeAllElements();
        for (int i = 0; i < Player.vecQuest.size(); i++) {
            MainQuest quest = (MainQuest)Player.vecQuest.elementAt(i);
            if (quest != null) {
                // Status 1 or 2 goes to the main section, and status 0 goes to the can-receive
                // section only for non-achievement quests; any other quest is not listed.
                if (quest.statusQuest == 1 || quest.statusQuest == 2) {
                    vecMain.addElement(quest);
                } else if (!quest.isAchievementQuest() && quest.statusQuest == 0) { 
                    vecCanReceive.addElement(quest);
                } else {
                    continue;
                }
            }
        }
        isSetList = false;
        sortListQuest(vecMain);
        sortListQuest(vecCanReceive);
        vecsize = vecMain.size() + vecCanReceive.size();
        // Number of header-height slots in the scroll height; 2 when the can-receive header is
        // present.
        int iPlus1 = 1;
        if (vecCanReceive.size() > 0) {
            iPlus1 = 2;
        }
        if (vecCanReceive.size() > 0) {
            // Skips every main row and the can-receive header, which paint draws just above yCan.
            yCan = yQuest + vecMain.size() * (hQuest + h2q) + (fpaint.getHeight() + 2);
        }
        // Scroll range is the content height (all rows plus the header slots) minus the visible
        // height and the top padding hPlus.
        int hQ = vecsize * (hQuest + h2q) + iPlus1 * (fpaint.getHeight() + 2) - (MainTab.hPaintInTab + hPlus);

        // The list is replaced, not updated, on each rebuild.
        list = new ListNew(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0, 0, hQ, true);
        beginCan = vecMain.size();
        getQuestCurNew();
    }

    void paintQuest(mGraphics g, mVector vec, int x, int y, int begin) {
        for (int j = 0; j < vec.size(); j++) {
            int iy = y + j * (hQuest + h2q);
            MainQuest ql = (MainQuest)vec.elementAt(j);
            // mainSelect - begin turns the global index into this section's index. The selected
            // row skips its background because paint has already drawn the highlighted frame at
            // ySelect.
            if (j != mainSelect - begin) {
                AvMain.paintRect_Item(g, x, iy, wQuest, hQuest, 0, false, 0);
                // typeMainSub 1 or 5 gets the fixed corner image; other types pick a frame of
                // fraCorner through setColorIcon.
                if (ql.typeMainSub == 1 || ql.typeMainSub == 5) {
                    g.drawImage(AvMain.imgMain_Corner, x + wQuest - AvMain.imgMain_Corner.getWidth(), iy + hQuest - AvMain.imgMain_Corner.getHeight() - 1, 0);
                } else {
                    AvMain.fraCorner.drawFrame(ql.setColorIcon(), x + wQuest - AvMain.fraCorner.frameWidth, iy + hQuest - AvMain.fraCorner.frameHeight - 1, 0, g);
                }

            }
            // Line i is drawn at hQuest / 2 + (i - 1) * font height, so two lines straddle the
            // row's middle and a single line is centred on it; namepaint needs at least one entry.
            if (ql.namepaint.Length > 1) {
                for (int i = 0; i < ql.namepaint.Length; i++) {
                    fpaint.drawString(g, ql.namepaint[i], x + 5, iy + hQuest / 2 + i * fpaint.getHeight() - fpaint.getHeight(), 0);
                }
            } else {
                fpaint.drawString(g, ql.namepaint[0], x + 5, iy + hQuest / 2 - fpaint.getHeight() / 2, 0);
            }

        }
    }
    public override void paint(mGraphics g) {
        base.paint(g);
        // Clipped to the list area, starting 2 px below its top; the translation by -list.cmx
        // applies the scroll to the highlight and every row.
        g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab + 2, MainTab.wPaintInTab, MainTab.hPaintInTab - 2);
        g.translate(0, -list.cmx);
        if (questCur != null) {
            AvMain.paintRect_Item(g, xQuest, ySelect, wQuest, hQuest, 0, true, 0);
        }

        paintQuest(g, vecMain, xQuest, yQuest, 0);
        if (vecCanReceive.size() > 0) {
            fpaint.drawString_border(g, Lang.Nv + " " + Lang.canReceive + ":", MainTab.xPaintInTab + MainTab.wPaintInTab / 2, yCan - fpaint.getHeight() - 2, 2, AvMain.setTextColor(7, 2));
            paintQuest(g, vecCanReceive, xQuest, yCan, beginCan);
        }
        // Translation is reset before the info panel and the commands, so they stay fixed while
        // the list scrolls.
        GameCanvas.resetTrans(g);
        ShowInfo_Quest(g, questCur, MainTab.xInfo, MainTab.yInfo);
        GameCanvas.resetTrans(g);
        if (GameCanvas.isTouch && cmdList != null && GameCanvas.getShowCmd() && GameCanvas.requestPopup.vecRequest_sellItem.size() <= 0) {
            for (int i = 0; i < cmdList.size(); i++) {
                iCommand c = (iCommand)cmdList.elementAt(i);
                c.paint(g, c.xCmd, c.yCmd);
            }
        }
    }
    public override void updateInfo() {
        base.updateInfo();
        // Pulls a selection left past the end back to the last row after vecsize shrank.
        if (mainSelect >= vecsize) {
            mainSelect = vecsize - 1;
        }

        getQuestCurNew();
    }
    public void getQuestCurNew() {
        resetShowInfo();
        cmdList.removeAllElements();
        questCur = null;
        if (mainSelect >= 0 && mainSelect < vecsize) {
            resetInfoList(0);
            MainQuest _questCur;
            if (mainSelect >= beginCan) {
                _questCur = (MainQuest)vecCanReceive.elementAt(mainSelect - beginCan);
            } else {
                _questCur = (MainQuest)vecMain.elementAt(mainSelect);
            }
            if (questCur == null || questCur != _questCur) {
                questCur = _questCur;
                if (questCur != null) {
                    setPosCmd(getMenuActionItem());
                }
            }

            int iplus1;
            // Rows of the can-receive section sit one header height lower than their index alone
            // gives.
            if (mainSelect >= beginCan) {
                iplus1 = 1;
            } else {
                iplus1 = 0;
            }
            if (isSetList) {
                // Scrolls so the selected row ends at the bottom of the visible area: row top plus
                // header plus gap, minus the view height less hPlus and one row pitch.
                list.setToX(mainSelect * (hQuest + h2q) + iplus1 * (fpaint.getHeight() + 2) + h2q - (MainTab.hPaintInTab - hPlus - (hQuest + h2q)));
                isSetList = false;
            }

            xSelect = xQuest + MainTab.wPaintInTab;
            // For the second section this equals yCan + (mainSelect - beginCan) * pitch, because
            // yCan already holds beginCan rows and the header; for example, beginCan 3 and
            // mainSelect 4 give yQuest + 4 * pitch + header.
            ySelect = yQuest + mainSelect * (hQuest + h2q) + iplus1 * (fpaint.getHeight() + 2);
            if (questCur != null) {
                setListTabInfo(questCur.contentPaint.Length * GameCanvas.hText + questCur.gethVecItem(MainTab.wInfo, true), 0);
            }
        }
    }

    /// <summary>
    /// Resolves the quest from mainSelect again without a range check, so callers need 0 &lt;=
    /// mainSelect &lt; vecsize. It also sets questCur and the info height, and returns the quest's
    /// own action list.
    /// </summary>
    public mVector getMenuActionItem() {
        mVector vecCmd = null;
        MainQuest _questCur;
        if (mainSelect >= beginCan) {
            _questCur = (MainQuest)vecCanReceive.elementAt(mainSelect - beginCan);
        } else {
            _questCur = (MainQuest)vecMain.elementAt(mainSelect);
        }
        if (_questCur != null) {
            questCur = _questCur;
            setListTabInfo(questCur.contentPaint.Length * GameCanvas.hText + questCur.gethVecItem(MainTab.wInfo, true), 0);
        } else {
            questCur = null;
        }

        if (questCur != null) {
            vecCmd = questCur.getActionInven();
            list_Info.resetList();
        }

        return vecCmd;
    }

    public override void setPosInfo() {
        base.setPosInfo();
        if (questCur != null) {
            setListTabInfo(questCur.contentPaint.Length * GameCanvas.hText + questCur.gethVecItem(MainTab.wInfo, true), 0);
        }
        // Places the info popup beside the highlighted row, shifted by the scroll and by the focus
        // image height.
        setPosInfo(xSelect + hQuest + hQuest / 2, ySelect - list.cmx + mImage.getImageHeight(AvMain.imgFocus_rec.image) + hQuest + hQuest / 2);

    }
    public override void commandPointer(int index, int subIndex) {
        base.commandPointer(index, subIndex);
        switch (index) {
            case 1:
                mVector vecCmd = getMenuActionItem();
                if (vecCmd != null) {
                    GameCanvas.menu.startAt(vecCmd, 2, Lang.choose, true);
                }
                break;
            case 2:
                // Case 2 (cmdHuy) shows a wait dialog, queues the cancel confirmation, closes that
                // dialog and then opens a new wait dialog.
                GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
                doCancelQuest();
                GameCanvas.end_Dialog("Tab_Quest commandPointer 2");
                GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
                break;
        }
    }
    void doCancelQuest() {
        mVector vecCmd = new mVector();
        vecCmd.addElement(GameCanvas.requestPopup.cmdQuest_cancel);
        // The confirmation carries questCur.ID and cmdQuest_cancel, so questCur must be non-null
        // here.
        GameCanvas.Start_Request_Buy_Popup(Lang.notified_quest_cancel, null, questCur.ID, vecCmd);
    }
    public override void setPosCmd(mVector vec) {
        left = null;
        center = null;
        cmdList.removeAllElements();
        if (vec == null) return;
        // More commands than sizeSetPos collapse into the single menu button on touch, or the
        // centre soft key otherwise; that opens the full list through commandPointer case 1.
        if (vec.size() > MainTab.sizeSetPos) {
            if (GameCanvas.isTouch) {
                cmdMenu = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, MainTab.wInfo, cmdMenu, 1, MainTab.sizeSetPos, 1);
                cmdList.addElement(cmdMenu);
            } else {
                center = cmdMenu;
            }
        } else {
            // cmdList then refers to vec itself, so the next clear in setPosCmd or beginFocus
            // empties that same vector.
            cmdList = vec;
            for (int i = 0; i < cmdList.size(); i++) {
                iCommand c = (iCommand)cmdList.elementAt(i);
                if (GameCanvas.isTouch) {
                    c = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, MainTab.wInfo, c, i, MainTab.sizeSetPos, cmdList.size());
                } else {
                    // Without touch, the first three commands map to the left, centre and right
                    // soft keys.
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
}
