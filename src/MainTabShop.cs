/// <summary>
/// Base of the item grid tabs (Tab_Inventory, Tab_Shop): vecShop is drawn as a scrolling grid of
/// numwItemBox columns, one item per cell, with the selected item's info panel and its actions.
/// Shops that sell hair or outfits reserve hLechHair pixels above the grid for a preview of the
/// player wearing the selected item.
/// </summary>
public abstract class MainTabShop : MainTab
{
    public mVector vecShop;

    public MainItem itemCur;

    /// <summary>
    /// Comparison lines for the selected item, listed in the info panel when isSubInfo is 1.
    /// </summary>
    public mVector vecInfoSS = new mVector("MainTabShop vecInfoSS");

    public sbyte isSubInfo;

    /// <summary>
    /// The bag or shop kind passed to the item's action lists and to the requests.
    /// </summary>
    public sbyte typeNPCShop;

    public sbyte typeShop;

    public short idShop;

    public int hLechHair;

    /// <summary>
    /// Preview parts in the order head, cloak, body, weapon, hat, hair; -1 shows the player's own.
    /// </summary>
    public short[] mWearing = new short[] { -1, -1, -1, -1, -1, -1 };

    public ListNew list;

    public mVector cmdList = new mVector("MainTabShop cmdList");

    private MainObject objWearing;

    /// <summary>
    /// Cells the grid has at least (the bag size), and its row count.
    /// </summary>
    private int maxSlot;

    private int numRow;

    private int wItem;

    public MainTabShop(string name, mVector vec, int maxSlot, sbyte typeNPCShop)
    {
        this.nameTab = name;
        this.vecShop = vec;
        this.maxSlot = maxSlot;
        this.typeNPCShop = typeNPCShop;
        this.wItem = mImage.getImageWidth(AvMain.imgTab[4].image);
        this.list = new ListNew(MainTab.xPaintInTab, MainTab.yPaintInTab, MainTab.wPaintInTab, MainTab.hPaintInTab, 0, 0, 0, true);
        this.setList();
    }

    /// <summary>
    /// The selected item's actions, or null while the tab content has no focus.
    /// </summary>
    public abstract mVector getMenuActionItem();

    /// <summary>
    /// Sizes the grid for the bag size or the item count, whichever is larger, filling at least the
    /// visible rows, and sets the scroll range.
    /// </summary>
    public void setList()
    {
        int pitch = this.wItem + MainTab.w2Box;
        int nCell = this.vecShop.size();
        if (nCell < this.maxSlot)
        {
            nCell = this.maxSlot;
        }
        this.numRow = (nCell + MainTab.numwItemBox - 1) / MainTab.numwItemBox;
        int rowVisible = (MainTab.hPaintInTab - this.hLechHair) / pitch;
        if (this.numRow < rowVisible)
        {
            this.numRow = rowVisible;
        }
        this.list.setMaxCamera(this.hLechHair + MainTab.w2Box + this.numRow * pitch - MainTab.hPaintInTab);
    }

    private int getNumCell()
    {
        return this.numRow * MainTab.numwItemBox;
    }

    /// <summary>
    /// Top-left of a cell in list coordinates (before the scroll).
    /// </summary>
    private int getXCell(int index)
    {
        return MainTab.xPaintInTab + MainTab.w2Box + index % MainTab.numwItemBox * (this.wItem + MainTab.w2Box);
    }

    private int getYCell(int index)
    {
        return MainTab.yPaintInTab + this.hLechHair + MainTab.w2Box + index / MainTab.numwItemBox * (this.wItem + MainTab.w2Box);
    }

    public override void beginFocus()
    {
        base.beginFocus();
        this.cmdList.removeAllElements();
        this.setList();
        if (this.mainSelect < 0 || this.mainSelect >= this.getNumCell())
        {
            this.mainSelect = 0;
        }
        this.getItemCurNew(true);
    }

    /// <summary>
    /// After the bag changed: the grid is resized and the selection read again.
    /// </summary>
    public override void updateInfo()
    {
        this.setList();
        this.getItemCurNew(false);
    }

    /// <summary>
    /// Reads the item under the selection, rebuilds its commands and, when isSetList, scrolls its
    /// row into view.
    /// </summary>
    public virtual void getItemCurNew(bool isSetList)
    {
        this.resetShowInfo();
        this.itemCur = (MainItem)this.vecShop.elementAt(this.mainSelect);
        this.setPosCmd(this.getMenuActionItem());
        if (isSetList)
        {
            int pitch = this.wItem + MainTab.w2Box;
            int yRow = this.hLechHair + MainTab.w2Box + this.mainSelect / MainTab.numwItemBox * pitch;
            if (yRow < this.list.cmx + this.hLechHair || yRow + pitch > this.list.cmx + MainTab.hPaintInTab)
            {
                this.list.setToX(yRow - this.hLechHair - MainTab.w2Box);
            }
        }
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
        // More actions than button places: one menu command instead (a button on touch screens,
        // the centre soft key otherwise).
        if (vec.size() > MainTab.sizeSetPos)
        {
            if (GameCanvas.isTouch)
            {
                this.cmdMenu = MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, MainTab.wInfo, this.cmdMenu, 1, MainTab.sizeSetPos, 1);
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
            if (cmd == null)
            {
                continue;
            }
            if (GameCanvas.isTouch)
            {
                this.cmdList.addElement(MainTab.setPosCMD(MainTab.xTab, MainTab.yTab, MainTab.wTab, MainTab.hTab, MainTab.wInfo, cmd, i, MainTab.sizeSetPos, vec.size()));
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
    /// On small screens the floating info box opens beside the selected cell.
    /// </summary>
    public override void setPosInfo()
    {
        base.setPosInfo();
        if (this.itemCur != null)
        {
            this.setListTabInfo(this.itemCur.hItemInfo, 2);
        }
        int x = this.getXCell(this.mainSelect);
        int y = this.getYCell(this.mainSelect) - this.list.cmx;
        this.setPosInfo(x + MainTab.wItemCur + MainTab.wItemCur / 2, y + this.wItem + this.wItem / 2);
    }

    /// <summary>
    /// Sets one preview part (index as in mWearing; 5 is the hair).
    /// </summary>
    public void addWearingHair(int index, int idPart)
    {
        this.mWearing[index] = (short)idPart;
        this.setObjWearing();
    }

    /// <summary>
    /// Previews an outfit: its parts are copied into mWearing from index begin. A negative begin or
    /// a null outfit clears the preview back to the player's own parts.
    /// </summary>
    public void addWearingFashion(int begin, short[] wearing)
    {
        for (int i = 0; i < this.mWearing.Length; i++)
        {
            this.mWearing[i] = -1;
        }
        if (begin >= 0 && wearing != null)
        {
            for (int i = begin; i < this.mWearing.Length && i - begin < wearing.Length; i++)
            {
                this.mWearing[i] = wearing[i - begin];
            }
        }
        this.setObjWearing();
    }

    private void setObjWearing()
    {
        MainObject player = GameScreen.player;
        if (player == null)
        {
            this.objWearing = null;
            return;
        }
        this.objWearing = new MainObject();
        this.objWearing.head = (this.mWearing[0] >= 0) ? this.mWearing[0] : player.head;
        this.objWearing.cloak = (this.mWearing[1] >= 0) ? this.mWearing[1] : player.cloak;
        this.objWearing.body = (this.mWearing[2] >= 0) ? this.mWearing[2] : player.body;
        this.objWearing.weapon = (this.mWearing[3] >= 0) ? this.mWearing[3] : player.weapon;
        this.objWearing.hat = (this.mWearing[4] >= 0) ? this.mWearing[4] : player.hat;
        this.objWearing.hair = (this.mWearing[5] >= 0) ? this.mWearing[5] : player.hair;
    }

    public override void update()
    {
        base.update();
        int cmx = this.list.cmx;
        this.list.moveCamera();
        // While the grid scrolls or is dragged the info popup is hidden.
        if (this.list.cmx != cmx || this.list.pointerIsDowning)
        {
            this.resetShowInfo();
        }
        if (this.itemCur != null)
        {
            this.update_cmy_Info(this.itemCur.hItemInfo, MainTab.hInfo - GameCanvas.hText - 5);
            this.update_cmx_Info(this.itemCur);
        }
    }

    public override void paint(mGraphics g)
    {
        base.paint(g);
        if (this.hLechHair > 0 && this.objWearing != null)
        {
            this.objWearing.paintCharShow(g, MainTab.xPaintInTab + MainTab.wPaintInTab / 2, MainTab.yPaintInTab + this.hLechHair - 2, 0, true, false);
        }
        g.setClip(MainTab.xPaintInTab, MainTab.yPaintInTab + this.hLechHair, MainTab.wPaintInTab, MainTab.hPaintInTab - this.hLechHair);
        g.translate(0, -this.list.cmx);
        int nCell = this.getNumCell();
        for (int i = 0; i < nCell; i++)
        {
            MainItem item = (MainItem)this.vecShop.elementAt(i);
            if (item != null)
            {
                item.paint(g, this.getXCell(i), this.getYCell(i), this.wItem, true, true);
            }
            g.drawRegion(AvMain.imgTab[4], 0, 0, this.wItem, this.wItem, 0, this.getXCell(i), this.getYCell(i), 0);
        }
        bool isFocus = GameCanvas.currentScreen.getCurTypetab(1) && this.mainSelect >= 0;
        if (isFocus)
        {
            g.drawImage(AvMain.imgFocus_rec, this.getXCell(this.mainSelect), this.getYCell(this.mainSelect), 0);
        }
        this.ShowInfo(g, this.itemCur, (this.isSubInfo == 1) ? this.vecInfoSS : null, MainTab.xInfo, MainTab.yInfo, this.typeTab);
        GameCanvas.resetTrans(g);
        if (isFocus)
        {
            this.paintSelect_sword(g, this.mainSelect, this.getXCell(this.mainSelect), this.getYCell(this.mainSelect), MainTab.yPaintInTab + this.hLechHair, MainTab.hPaintInTab - this.hLechHair, this.wItem, this.list.cmx);
        }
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
    /// Arrow keys move through the grid while the content has focus; left from the first column
    /// gives the focus back to the tab strip.
    /// </summary>
    public override void updatekey()
    {
        base.updatekey();
        if (!GameCanvas.currentScreen.getCurTypetab(1))
        {
            return;
        }
        int numw = MainTab.numwItemBox;
        int select = this.mainSelect;
        if (GameCanvas.keyMove(2))
        {
            if (select % numw > 0)
            {
                select--;
            }
            else
            {
                GameCanvas.currentScreen.setTypeTab(0);
                this.setPosCmd(null);
            }
            GameCanvas.clearKeyMove(2);
        }
        else if (GameCanvas.keyMove(0))
        {
            if (select % numw < numw - 1 && select + 1 < this.getNumCell())
            {
                select++;
            }
            GameCanvas.clearKeyMove(0);
        }
        else if (GameCanvas.keyMove(1))
        {
            if (select >= numw)
            {
                select -= numw;
            }
            GameCanvas.clearKeyMove(1);
        }
        else if (GameCanvas.keyMove(3))
        {
            if (select + numw < this.getNumCell())
            {
                select += numw;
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
        int yGrid = MainTab.yPaintInTab + this.hLechHair;
        int hGrid = MainTab.hPaintInTab - this.hLechHair;
        if (GameCanvas.isPoint(MainTab.xPaintInTab, yGrid, MainTab.wPaintInTab, hGrid, 0))
        {
            this.list.update_Pos_UP_DOWN();
        }
        if (GameCanvas.isPointSelect(MainTab.xPaintInTab, yGrid, MainTab.wPaintInTab, hGrid, 0))
        {
            int pitch = this.wItem + MainTab.w2Box;
            int col = (GameCanvas.px[0] - MainTab.xPaintInTab - MainTab.w2Box) / pitch;
            int row = (GameCanvas.py[0] - yGrid - MainTab.w2Box + this.list.cmx) / pitch;
            int select = row * MainTab.numwItemBox + col;
            if (col >= 0 && col < MainTab.numwItemBox && row >= 0 && select < this.getNumCell())
            {
                this.mainSelect = select;
                if (!GameCanvas.currentScreen.getCurTypetab(1))
                {
                    GameCanvas.currentScreen.setTypeTab(1);
                }
                this.getItemCurNew(false);
            }
        }
        // A confirmation popup (RequestPopup) lies over the command row while it shows, and takes
        // its taps.
        for (int i = 0; i < this.cmdList.size() && GameCanvas.requestPopup.vecRequest_sellItem.size() == 0; i++)
        {
            ((iCommand)this.cmdList.elementAt(i)).updatePointer();
        }
    }

    /// <summary>
    /// Index 1 is the menu command: it lists the selected item's actions.
    /// </summary>
    public override void commandPointer(int index, int subIndex)
    {
        if (index == 1)
        {
            mVector vec = this.getMenuActionItem();
            if (vec != null)
            {
                GameCanvas.menu.startAt(vec, 2, Lang.choose, true);
            }
        }
        base.commandPointer(index, subIndex);
    }
}
