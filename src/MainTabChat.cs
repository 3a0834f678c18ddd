/// <summary>
/// Base of the chat tabs you can write in: world chat (type 1), clan chat (2) and a private chat
/// with one player (3, idObjChat and the tab name being that player). The messages are drawn as in
/// MainTab_ChatDetail, with a text field under them; Enter or the chat command sends the line with
/// GlobalService.player_chat of the tab's type, or Clan_CMD CLAN_CHAT for the clan's.
/// </summary>
public class MainTabChat : MainTab
{
    public ChatDetail chatcur;

    /// <summary>
    /// Actions on a world chat message (built by Tab_Chat_World.initcmd).
    /// </summary>
    public iCommand cmdPlayerInfo;

    public iCommand cmdChatInbox;

    public iCommand cmdChat;

    public TField tfChat;

    public ScrollNew scroll = new ScrollNew();

    private sbyte typeChat;

    private int idObjChat;

    private mVector vecChat;

    private ListNew list;

    private mVector cmdList = new mVector("MainTabChat cmdList");

    /// <summary>
    /// Height of the message list; the text field takes the rest of the tab.
    /// </summary>
    private int hList;

    public MainTabChat(sbyte typeChat, string name, int idObjChat, mVector vec)
        : base()
    {
        this.indexIconTab = 4;
        this.nameTab = name;
        this.typeChat = typeChat;
        this.idObjChat = idObjChat;
        this.vecChat = vec;
        this.mainSelect = -1;
        this.hList = MainTab.hPaintInTab - TField.getHeight() - 4;
        this.list = new ListNew(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, this.hList, 0, 0, 0, true);
        this.scroll.setInfo(MainTab.xPaintInTab + MainTab.wPaintInTab, MainTab.yPaintInTab, this.hList, AvMain.color_gray_light_bg);
        this.tfChat = new TField();
        this.tfChat.x = MainTab.xPaintInTab + 2;
        this.tfChat.y = MainTab.yPaintInTab + this.hList + 2;
        this.tfChat.width = MainTab.wPaintInTab - 4;
        this.tfChat.setMaxTextLenght(70);
        this.tfChat.setStringNull(Lang.chat);
        this.cmdChat = new iCommand(Lang.chat, 4, this);
        this.setList(typeChat);
    }

    /// <summary>
    /// Builds the actions offered on a selected message; a tab without such actions has none.
    /// </summary>
    public virtual void initcmd()
    {
    }

    /// <summary>
    /// Called when messages arrived: takes the current list of that kind (world, the clan's, or the
    /// one kept for this private chat) and sets the scroll range. A view that was at the newest
    /// message follows it down.
    /// </summary>
    public void setList(int type)
    {
        mVector vec = null;
        if (type == 1)
        {
            vec = GameScreen.infoGame.vecChatWorld;
        }
        else if (type == 2)
        {
            if (GameScreen.player != null && GameScreen.player.clan != null)
            {
                vec = GameScreen.player.clan.vecChat;
            }
        }
        else if (type == 3)
        {
            InfoMemList mem = Player.getMemChatInbox(this.idObjChat);
            if (mem != null)
            {
                vec = mem.vecChat;
            }
        }
        if (vec != null)
        {
            this.vecChat = vec;
        }
        bool isAtEnd = this.list.cmx >= this.list.cmxLim - 5;
        int maxCamera = ChatDetail.getH(this.vecChat.size(), this.vecChat) - this.hList;
        this.list.setMaxCamera(maxCamera);
        if (isAtEnd)
        {
            this.list.setToX(maxCamera);
        }
    }

    public override void beginFocus()
    {
        base.beginFocus();
        this.setList(this.typeChat);
        this.list.setToX(this.list.cmxLim);
        this.setPosCmd(this.getVec());
    }

    public override void update()
    {
        base.update();
        this.list.moveCamera();
        this.scroll.setYScrool(this.list.cmx, this.list.cmxLim);
        this.tfChat.update();
        // The notice goes once the newest messages are in view.
        if (this.list.cmx > this.list.cmxLim - 5 && this.ispaint_Noti)
        {
            this.ispaint_Noti = false;
        }
    }

    public override void paint(mGraphics g)
    {
        base.paint(g);
        g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, this.hList);
        int plusRight = 0;
        if (this.list.cmxLim > 0)
        {
            this.scroll.paint(g);
            plusRight = 3;
        }
        g.translate(0, -this.list.cmx);
        ChatDetail select = ChatDetail.getChatDetail(this.vecChat, this.mainSelect);
        if (select != null)
        {
            g.setColor(AvMain.color_gray_light_bg);
            g.fillRect(MainTab.xPaintInTab, select.y, MainTab.wPaintInTab - plusRight, ChatDetail.getHSelect(this.mainSelect, this.vecChat));
        }
        ChatDetail.chatClanPaint(g, this.vecChat, MainTab.xPaintInTab + 5, MainTab.yPaintInTab, MainTab.wPaintInTab - 10, MainTab.yPaintInTab + this.list.cmx, MainTab.yPaintInTab + this.hList + this.list.cmx);
        GameCanvas.resetTrans(g);
        this.tfChat.paint(g);
        GameCanvas.resetTrans(g);
        if (GameCanvas.isTouch && GameCanvas.getShowCmd())
        {
            for (int i = 0; i < this.cmdList.size(); i++)
            {
                iCommand cmd = (iCommand)this.cmdList.elementAt(i);
                cmd.paint(g, cmd.xCmd, cmd.yCmd);
            }
        }
    }

    /// <summary>
    /// Raw keys are typed into the text field while it has the focus.
    /// </summary>
    public override void keypress(int keyCode)
    {
        if (this.tfChat.isFocused())
        {
            this.tfChat.keyPressed(keyCode);
        }
        base.keypress(keyCode);
    }

    /// <summary>
    /// While typing, Enter sends and the up arrow leaves the field; letters are not read as moves.
    /// Otherwise up and down pick a message, left goes back to the tab strip, and Enter with no
    /// centre command starts typing.
    /// </summary>
    public override void updatekey()
    {
        if (this.tfChat.isFocused())
        {
            if (GameCanvas.keyMyHold[5])
            {
                GameCanvas.clearKeyHold(5);
                GameCanvas.clearKeyPressed(5);
                this.doSendChat();
            }
            else if (GameCanvas.keyMyHold[2])
            {
                GameCanvas.clearKeyHold(2);
                this.tfChat.setFocus(false);
            }
            return;
        }
        base.updatekey();
        if (GameCanvas.keyMyHold[5])
        {
            GameCanvas.clearKeyHold(5);
            GameCanvas.clearKeyPressed(5);
            this.tfChat.setPoiter();
            return;
        }
        bool isChange = false;
        if (GameCanvas.keyMove(2))
        {
            GameCanvas.currentScreen.setTypeTab(0);
            GameCanvas.clearKeyMove(2);
        }
        if (GameCanvas.keyMove(1))
        {
            this.mainSelect = ChatDetail.findMain_index(1, this.vecChat, this.mainSelect);
            isChange = true;
            GameCanvas.clearKeyMove(1);
        }
        else if (GameCanvas.keyMove(3))
        {
            this.mainSelect = ChatDetail.findMain_index(0, this.vecChat, this.mainSelect);
            isChange = true;
            GameCanvas.clearKeyMove(3);
        }
        if (isChange)
        {
            this.getItemCurNew(true);
        }
    }

    public override void updatePointer()
    {
        base.updatePointer();
        this.tfChat.updatePointer();
        if (GameCanvas.isPoint(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, this.hList, 0))
        {
            this.list.update_Pos_UP_DOWN();
        }
        if (GameCanvas.isPointSelect(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, this.hList, 0))
        {
            // The row under the touch is the last one whose top is at or above it.
            int yTouch = GameCanvas.py[0] - MainTab.yPaintInTab + this.list.cmx;
            for (int i = this.vecChat.size() - 1; i >= 0; i--)
            {
                if (yTouch >= ChatDetail.getH(i, this.vecChat))
                {
                    this.mainSelect = ChatDetail.findMain_index(2, this.vecChat, i);
                    this.getItemCurNew(false);
                    break;
                }
            }
        }
        for (int i = 0; i < this.cmdList.size(); i++)
        {
            ((iCommand)this.cmdList.elementAt(i)).updatePointer();
        }
    }

    /// <summary>
    /// Reads the selected message and rebuilds the commands; when isSetList its top is scrolled
    /// into view.
    /// </summary>
    public void getItemCurNew(bool isSetList)
    {
        if (isSetList)
        {
            this.resetInfoList(0);
            this.list.setToX(ChatDetail.getH(this.mainSelect, this.vecChat));
        }
        this.chatcur = ChatDetail.getChatDetail(this.vecChat, this.mainSelect);
        this.setPosCmd(this.getVec());
    }

    /// <summary>
    /// The chat command, then the selected message's actions.
    /// </summary>
    public mVector getVec()
    {
        mVector vec = new mVector("MainTabChat getVec");
        vec.addElement(this.cmdChat);
        if (this.chatcur != null)
        {
            vec.addElementVecCmd(this.chatcur.getAction());
        }
        return vec;
    }

    public override void setPosCmd(mVector vec)
    {
        this.left = null;
        this.center = null;
        this.cmdList.removeAllElements();
        if (vec == null)
        {
            return;
        }
        // More actions than button places: one menu command instead.
        if (vec.size() > MainTab.sizeSetPos - 1)
        {
            if (GameCanvas.isTouch)
            {
                this.cmdMenu = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, -12, this.cmdMenu, 1, MainTab.sizeSetPos - 1, 1);
                this.cmdList.addElement(this.cmdMenu);
            }
            else
            {
                this.center = this.cmdMenu;
            }
            return;
        }
        for (int i = 0; i < vec.size(); i++)
        {
            iCommand cmd = (iCommand)vec.elementAt(i);
            if (GameCanvas.isTouch)
            {
                // The first command goes to the left place, any other to the right one.
                this.cmdList.addElement(MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, -12, cmd, (i > 0) ? 2 : 0, MainTab.sizeSetPos - 1, vec.size()));
            }
            else if (i == 0)
            {
                this.left = cmd;
            }
            else if (i == 1)
            {
                this.center = cmd;
            }
            else if (i == 2)
            {
                this.right = cmd;
            }
        }
    }

    /// <summary>
    /// Sends the typed line as a chat of this tab's type (the clan's as its own request) and
    /// empties the field.
    /// </summary>
    private void doSendChat()
    {
        string text = this.tfChat.getText().Trim();
        if (text.Length > 0 && this.typeChat == 2)
        {
            GlobalService.gI().Clan_CMD(ReadMessenge.CLAN_CHAT, text, 0, 0);
        }
        else if (text.Length > 0)
        {
            GlobalService.gI().player_chat(text, this.typeChat, this.nameTab, this.idObjChat);
        }
        this.tfChat.clearAllText();
    }

    /// <summary>
    /// Index 1 lists the actions as a menu, index 4 sends the typed line.
    /// </summary>
    public override void commandPointer(int index, int subIndex)
    {
        switch (index)
        {
        case 1:
            GameCanvas.menu.startAt(this.getVec(), 2, Lang.choose, true);
            break;
        case 4:
            this.doSendChat();
            break;
        }
        base.commandPointer(index, subIndex);
    }
}
