/// <summary>
/// Shows a tab with a scrollable, vertically stacked list of chat entries, lets the player pick one
/// with arrow keys or touch, and turns the picked entry's actions into commands. A ListNew supplies
/// the scroll camera (cmx, capped at cmxLim), which update, paint and pointer hit-testing all read.
/// ChatDetail's static helpers measure entry heights, step the selection and draw the rows. Each
/// selection change runs getItemCurNew, which refreshes chatcur and then setPosCmd, so the command
/// buttons or soft keys follow the selected chat.
/// </summary>
public class MainTab_ChatDetail : MainTab
{
    public ScrollNew scroll = new ScrollNew();

    public iCommand cmdChoVaoClan, cmdTuChoiChoVaoClan, cmdPlayerInfo, cmdNhanQuaClan, cmdNhanQuaChatSysTem, cmdChatInbox;

    public ChatDetail chatcur;

    ListNew list;

    mVector cmdList = new mVector("Tab_Clan_History cmdList");

    mVector vecChat = new mVector();

    /// <summary>
    /// Height removed from the bottom of the list area in every size and clip calculation; the
    /// constructor sets it to 0, so the list fills the whole tab area.
    /// </summary>
    int hPlus;

    public MainTab_ChatDetail(string name, mVector vec)
        : base()
    {
        this.indexIconTab = 4;

        this.nameTab = name;
        this.vecChat = vec;

        int lo = 0;
        this.hPlus = 0;
        // The list and scrollbar are sized once from the tab's paint area, and the scrollbar sits
        // just right of that area.
        list = new ListNew(xPaintInTab, yPaintInTab, wPaintInTab, hPaintInTab - this.hPlus, 0, 0, lo, true);
        scroll.setInfo(xPaintInTab + wPaintInTab, yPaintInTab, hPaintInTab - this.hPlus, color_gray_light_bg);
    }

    public override void beginFocus()
    {
        base.beginFocus();

        this.cmdList.removeAllElements();
        // Commands are rebuilt from chatcur's actions. With no chat selected, getVec returns an
        // empty vector, which leaves no commands.
        setPosCmd(getVec());

        resetShowInfo();
    }

    public void setList()
    {
        int h = ChatDetail.getH(this.vecChat.size(), this.vecChat);

        // The maximum camera offset is the full content height (getH over every entry) minus the
        // visible height; for example, 500 px of chats in a 300 px area allows scrolling 200 px.
        int d = h - (hPaintInTab - this.hPlus);
        list.setMaxCamera(d);
    }

    public override void update()
    {
        base.update();
        list.moveCamera();
        scroll.setYScrool(list.cmx, list.cmxLim);

        // Scrolling to within 5 px of the bottom clears the notice flag; for example, cmx 196 with
        // cmxLim 200 clears it.
        if (list.cmx > list.cmxLim - 5 && ispaint_Noti)
        {
            ispaint_Noti = false;
        }
    }

    public override void paint(mGraphics g)
    {
        base.paint(g);

        g.setClip(xPaintInTab, yPaintInTab, wPaintInTab, hPaintInTab - hPlus);

        int plusRight = 0;

        if (list.cmxLim > 0)
        {
            scroll.paint(g);
            // When the list can scroll, the highlight is narrowed by 3 px so it does not cover the
            // scrollbar.
            plusRight = 3;
        }

        // From here rows are drawn in content coordinates, and the visible band passed to
        // chatClanPaint is shifted by cmx to match. resetTrans undoes the shift before commands
        // are painted in screen space.
        g.translate(0, -list.cmx);
        if (mainSelect >= 0)
        {
            int hSSS = ChatDetail.getHSelect(mainSelect, this.vecChat);

            ChatDetail _OBJ = (ChatDetail)vecChat.elementAt(mainSelect);
            if (_OBJ != null)
            {
                g.setColor(color_gray_light_bg);
                g.fillRect(xPaintInTab, _OBJ.y, wPaintInTab - plusRight, hSSS);
            }
        }

        ChatDetail.chatClanPaint(g, this.vecChat, xPaintInTab + 5, yPaintInTab,
            wPaintInTab - 10, yPaintInTab + list.cmx, yPaintInTab + (hPaintInTab - this.hPlus) + list.cmx);

        GameCanvas.resetTrans(g);

        if (GameCanvas.isTouch && cmdList != null && GameCanvas.getShowCmd())
        {
            for (int i = 0; i < cmdList.size(); i++)
            {
                iCommand _OBJ = (iCommand)cmdList.elementAt(i);
                _OBJ.paint(g, _OBJ.xCmd, _OBJ.yCmd);
            }
        }
    }

    public override void keypress(int keyCode)
    {
        base.keypress(keyCode);
    }

    public override void updatekey()
    {
        base.updatekey();
        bool isChange = false;

        // Key direction 2 leaves the list by switching the screen to tab type 0.
        if (GameCanvas.keyMove(2))
        {
            GameCanvas.currentScreen.setTypeTab(0);
            GameCanvas.clearKeyMove(2);
        }

        if (GameCanvas.keyMove(1))
        {
            // findMain_index with mode 1 or 0 steps the selection one way or the other, and
            // getItemCurNew(true) then moves the camera to the new entry.
            this.mainSelect = ChatDetail.findMain_index(1, vecChat, this.mainSelect);
            isChange = true;
            GameCanvas.clearKeyMove(1);
        }
        else if (GameCanvas.keyMove(3))
        {
            this.mainSelect = ChatDetail.findMain_index(0, vecChat, this.mainSelect);
            isChange = true;
            GameCanvas.clearKeyMove(3);
        }

        if (isChange)
        {
            getItemCurNew(true);
        }
    }

    public override void updatePointer()
    {

        base.updatePointer();

        list.update_Pos_UP_DOWN();

        if (GameCanvas.isPointSelect(xPaintInTab, yPaintInTab, wPaintInTab, (hPaintInTab - this.hPlus), 0))
        {
            int index = 0;

            // Maps the touch to an entry. Content y is py minus the area top plus the camera; for
            // example, py 150, top 50 and cmx 30 give 130. The scan from the highest index down
            // picks the largest i whose getH offset is not above that y. A result equal to size is
            // rejected below, and if nothing matches, index stays 0.
            for (int i = vecChat.size(); i >= 0; i--)
            {
                if (GameCanvas.py[0] - yPaintInTab + list.cmx >= ChatDetail.getH(i, vecChat))
                {
                    index = i;
                    break;
                }
            }
            int sizeIndex = vecChat.size();
            if (index >= 0 && index < sizeIndex)
            {
                this.mainSelect = ChatDetail.findMain_index(2, vecChat, index);
                getItemCurNew(false);
            }
        }

        if (cmdList != null)
        {
            for (int i = 0; i < cmdList.size(); i++)
            {
                iCommand _OBJ = (iCommand)cmdList.elementAt(i);
                _OBJ.updatePointer();
            }
        }
    }

    public void getItemCurNew(bool isSetList)
    {
        if (isSetList)
        {
            resetInfoList(0);

            // The camera jumps to the height offset of the selected entry so that entry comes into
            // view.
            int subtring = ChatDetail.getH(this.mainSelect, vecChat);

            list.setToX(subtring);
        }

        chatcur = ChatDetail.getChatDetail(vecChat, this.mainSelect);

        setPosCmd(getVec());
    }

    public override void setPosCmd(mVector vec)
    {
        left = null;
        center = null;
        this.cmdList.removeAllElements();

        if (vec == null)
        {
            return;
        }

        // When the actions outnumber the command slots, a single menu command is shown instead;
        // otherwise each action gets its own slot.
        if (vec.size() > sizeSetPos - 1)
        {
            if (GameCanvas.isTouch)
            {
                this.cmdMenu = MainTab.setPosCMD(xTab, yTab, wTab, hTab, -12, cmdMenu, 1, sizeSetPos - 1, 1);
                this.cmdList.addElement(cmdMenu);
            }
            else
            {
                center = this.cmdMenu;
            }
        }
        else
        {
            // cmdList now refers to the passed vector itself. On touch, the first command is laid
            // out with idAction 0 and the rest with 2; without touch, the first three become the
            // left, center and right soft keys.
            this.cmdList = vec;

            for (int i = 0; i < cmdList.size(); i++)
            {
                iCommand _OBJ = (iCommand)cmdList.elementAt(i);
                int idAction = 0;

                if (i > 0)
                {
                    idAction = 2;
                }

                if (GameCanvas.isTouch)
                {
                    _OBJ = MainTab.setPosCMD(xTab, yTab, wTab, hTab, -12, _OBJ, idAction, sizeSetPos - 1, this.cmdList.size());
                }
                else
                {
                    if (i == 0)
                    {
                        left = _OBJ;
                    }

                    if (i == 1)
                    {
                        center = _OBJ;
                    }

                    if (i == 2)
                    {
                        right = _OBJ;
                    }
                }
            }
        }
    }

    public mVector getVec()
    {
        mVector vec = new mVector();

        if (chatcur != null)
        {
            vec = chatcur.getAction();
        }

        return vec;
    }

    public virtual void initcmd()
    {

    }

    public override void commandPointer(int index, int subIndex)
    {
        if (index == 1)
        {
            // Index 1 fetches the selected chat's actions again and opens them in the shared
            // choice menu before the base handling runs.
            mVector vec = getVec();
            if (vec != null)
            {
                GameCanvas.menu.startAt(vec, 2, Lang.choose, true);
            }
        }

        base.commandPointer(index, subIndex);
    }

}
