/// <summary>
/// The private chat inbox: one row per player you have private messages with (InfoMemList, newest
/// first), marked while it has unread messages. The chat command opens the conversation with the
/// selected player (GameScreen.inbox).
/// </summary>
public class Tab_Mem_ChatInbox : MainTab
{
    /// <summary>
    /// Stays null until initcmd runs, and getItemCurNew offers both commands only when this one is
    /// set, so initcmd must run before the tab gets focus for any command to show.
    /// </summary>
    public iCommand cmdChat;

    public iCommand cmdPlayerInfo;

    /// <summary>
    /// The member list passed to the constructor and kept by reference; after it changes, setList
    /// must be called so the scroll range and selection follow it.
    /// </summary>
    private mVector vecMem;

    /// <summary>
    /// The touch buttons placed by setPosCmd; they are drawn and tapped only on touch screens.
    /// </summary>
    private mVector cmdList = new mVector("Tab_Mem_ChatInbox cmdList");

    private ListNew list;

    private InfoMemList objCur;

    /// <summary>
    /// Row pitch; each row is drawn 2 pixels shorter, which leaves a gap between rows.
    /// </summary>
    private int hItem;

    public Tab_Mem_ChatInbox(string name, mVector vec)
    {
        this.indexIconTab = 10;
        this.nameTab = name;
        this.vecMem = vec;
        this.hItem = GameCanvas.hText + 8;
        this.list = new ListNew(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0, 0, 0, true);
        this.setList();
    }

    public void initcmd()
    {
        this.cmdChat = new iCommand(Lang.inbox, 2, this);
        this.cmdPlayerInfo = new iCommand(Lang.thongTin, 3, this);
    }

    /// <summary>
    /// Call after the member list changed: sets the scroll range and keeps the selection inside
    /// the list.
    /// </summary>
    public void setList()
    {
        // The scroll range is the height of all rows less the view height; for example, 10 rows
        // with hItem 20 give 200 minus hPaintInTab.
        this.list.setMaxCamera(this.vecMem.size() * this.hItem - MainTab.hPaintInTab);
        // When the list is empty, mainSelect ends at -1, because the next check needs at least one
        // member; for example, selection 3 with a list shrunk to 2 becomes 1.
        if (this.mainSelect > this.vecMem.size() - 1)
        {
            this.mainSelect = this.vecMem.size() - 1;
        }
        if (this.mainSelect < 0 && this.vecMem.size() > 0)
        {
            this.mainSelect = 0;
        }
    }

    /// <summary>
    /// Opening the tab counts as having seen the new mail notice.
    /// </summary>
    public override void beginFocus()
    {
        base.beginFocus();
        this.ispaint_Noti = false;
        this.setList();
        this.getItemCurNew(false);
    }

    public override void update()
    {
        base.update();
        this.list.moveCamera();
    }

    public override void paint(mGraphics g)
    {
        base.paint(g);
        g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab);
        // Rows are laid out in unscrolled content coordinates and shifted up by the list's scroll
        // here; resetTrans below stops the command buttons from scrolling with them.
        g.translate(0, -this.list.cmx);
        int x = MainTab.xPaintInTab + 2;
        int w = MainTab.wPaintInTab - 4;
        for (int i = 0; i < this.vecMem.size(); i++)
        {
            InfoMemList mem = (InfoMemList)this.vecMem.elementAt(i);
            if (mem == null)
            {
                continue;
            }
            int y = MainTab.yPaintInTab + 2 + i * this.hItem;
            AvMain.paintRect_Item(g, x, y, w, this.hItem - 2, 0, i == this.mainSelect, 0);
            AvMain.setTextColor(0, 2).drawString(g, mem.name, x + 6, y + (this.hItem - 2 - GameCanvas.hText) / 2, 0);
            if (mem.isNotiChat)
            {
                // The unread marker moves on one frame every 6 game ticks.
                AvMain.fraNoti.drawFrame(GameCanvas.gameTick / 6 % AvMain.fraNoti.nFrame, x + w - 8, y + (this.hItem - 2) / 2 - 1, 0, mGraphics.TOP | mGraphics.HCENTER, g);
            }
        }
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

    public override void updatekey()
    {
        base.updatekey();
        if (GameCanvas.keyMove(2))
        {
            GameCanvas.currentScreen.setTypeTab(0);
            GameCanvas.clearKeyMove(2);
        }
        // The change goes into a local first so the commands are rebuilt, and the row scrolled
        // into view, only when the selection really moves; up at the first row or down at the last
        // does nothing.
        int select = this.mainSelect;
        if (GameCanvas.keyMove(1))
        {
            if (select > 0)
            {
                select--;
            }
            GameCanvas.clearKeyMove(1);
        }
        else if (GameCanvas.keyMove(3))
        {
            if (select < this.vecMem.size() - 1)
            {
                select++;
            }
            GameCanvas.clearKeyMove(3);
        }
        if (select != this.mainSelect)
        {
            this.mainSelect = select;
            this.getItemCurNew(true);
        }
    }

    public override void updatePointer()
    {
        base.updatePointer();
        this.list.update_Pos_UP_DOWN();
        if (GameCanvas.isPointSelect(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0))
        {
            // The tap's row is its y less the list top and the 2-pixel padding, plus the scroll,
            // divided by the row height; for example, hItem 20, yPaintInTab 40, cmx 30 and py 75
            // give 63 / 20 = 3. Taps below the last row are ignored.
            int select = (GameCanvas.py[0] - MainTab.yPaintInTab - 2 + this.list.cmx) / this.hItem;
            if (select >= 0 && select < this.vecMem.size())
            {
                this.mainSelect = select;
                this.getItemCurNew(false);
            }
        }
        for (int i = 0; i < this.cmdList.size(); i++)
        {
            ((iCommand)this.cmdList.elementAt(i)).updatePointer();
        }
    }

    /// <summary>
    /// Reads the selected player and rebuilds the commands; when isSetList the row is scrolled
    /// into view.
    /// </summary>
    private void getItemCurNew(bool isSetList)
    {
        int yRow = this.mainSelect * this.hItem;
        // The list scrolls only when the row is above the view or its bottom is below it, and
        // setToX then puts the row at the top.
        if (isSetList && (yRow < this.list.cmx || yRow + this.hItem > this.list.cmx + MainTab.hPaintInTab))
        {
            this.list.setToX(yRow);
        }
        this.objCur = (InfoMemList)this.vecMem.elementAt(this.mainSelect);
        mVector vec = new mVector("Tab_Mem_ChatInbox cmd");
        // No member selected, or commands not yet made, leaves the tab with no commands.
        if (this.objCur != null && this.cmdChat != null)
        {
            vec.addElement(this.cmdChat);
            vec.addElement(this.cmdPlayerInfo);
        }
        this.setPosCmd(vec);
    }

    public override void setPosCmd(mVector vec)
    {
        // Old soft keys and touch buttons are cleared first, so a null or empty vector leaves
        // none.
        this.left = null;
        this.center = null;
        this.cmdList.removeAllElements();
        if (vec == null)
        {
            return;
        }
        for (int i = 0; i < vec.size(); i++)
        {
            iCommand cmd = (iCommand)vec.elementAt(i);
            // Touch screens get placed buttons, and other devices get soft keys, where only the
            // first two commands are used.
            if (GameCanvas.isTouch)
            {
                // The first command goes to the left place, the second to the right one.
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
        }
    }

    /// <summary>
    /// Index 2 opens the conversation, index 3 asks for the player's info.
    /// </summary>
    public override void commandPointer(int index, int subIndex)
    {
        // Indexes 2 and 3 are the ones initcmd gives its commands; every index still reaches the
        // base class afterwards.
        switch (index)
        {
        case 2:
            if (this.objCur != null)
            {
                GameScreen.inbox(this.objCur.id, this.objCur.name);
            }
            break;
        case 3:
            if (this.objCur != null)
            {
                GlobalService.gI().request_info(this.objCur.id);
            }
            break;
        }
        base.commandPointer(index, subIndex);
    }
}
