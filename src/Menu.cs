using System;

/// <summary>
/// The popup menu: a caption over a column of entries (iCommands), scrolled when they do not fit.
/// startAt shows it as GameCanvas.menuCur, which then gets the keys and the pointer and is drawn
/// over the screen. Up and down move the highlight, fire or a tap picks the highlighted entry, the
/// right soft key or a tap outside closes it. Picking an entry closes the menu and performs the
/// entry; in an NPC menu (startAt_NPC) it sends the entry's sub index to the server instead.
/// Entries made with this menu as listener (the server's menus) send IdMenu and their sub index.
/// </summary>
public class Menu : AvMain
{
    /// <summary>
    /// Action id of the entries of a server menu, whose sub index is the entry's id.
    /// </summary>
    private const int CMD_MENU_SERVER = 100;

    public bool isShowMenu;

    /// <summary>
    /// Id of the server menu being shown, sent back with the entry picked.
    /// </summary>
    public int IdMenu;

    private mVector menuItems;

    private string[] strCaption;

    private int idSelect;

    /// <summary>
    /// A tap performs the entry at once; otherwise the first tap highlights it and a second one
    /// performs it.
    /// </summary>
    private bool isDirect;

    private bool isNPC;

    private short menuTypeNPC;

    private sbyte typeServerNPC;

    private int x;

    private int y;

    private int w;

    private int h;

    private int yItems;

    private int hItems;

    private int hItem;

    private ListNew list;

    /// <summary>
    /// Shows menuItems (iCommands) under caption. pos places the menu: 0 at the left, 1 at the
    /// right, any other value in the centre of the screen.
    /// </summary>
    public void startAt(mVector menuItems, int pos, string caption, bool isDirect)
    {
        this.isNPC = false;
        this.show(menuItems, pos, caption, isDirect, 0);
    }

    /// <summary>
    /// An NPC's menu: caption is what the NPC says, and picking an entry sends menuType and the
    /// entry's sub index to the server (GlobalService.dialogNPC), with isTypeServer as its type
    /// byte. idSelect is the entry highlighted first.
    /// </summary>
    public void startAt_NPC(mVector menuItems, string caption, short idNPC, short menuType, sbyte pos, int idSelect, bool isDirect, bool isTypeServer)
    {
        this.isNPC = true;
        this.menuTypeNPC = menuType;
        this.typeServerNPC = (sbyte)(isTypeServer ? 1 : 0);
        this.show(menuItems, pos, caption, isDirect, idSelect);
    }

    public void doCloseMenu()
    {
        this.isShowMenu = false;
        GameCanvas.clearKeyHold();
        GameCanvas.clearKeyPressed();
    }

    public void paintMenu(mGraphics g)
    {
        GameCanvas.resetTrans(g);
        AvMain.paintTab_menu(g, this.x, this.y, this.w, this.h, true);
        mFont font = mFont.tahoma_7b_white;
        for (int i = 0; i < this.strCaption.Length; i++)
        {
            font.drawString(g, this.strCaption[i], this.x + this.w / 2, this.y + 6 + i * font.getHeight(), 2);
        }
        g.setClip(this.x, this.yItems, this.w, this.hItems);
        g.translate(0, -this.list.cmx);
        for (int j = 0; j < this.menuItems.size(); j++)
        {
            iCommand cmd = (iCommand)this.menuItems.elementAt(j);
            int yItem = this.yItems + j * this.hItem;
            AvMain.paintbutton(g, this.x + 6, yItem, this.w - 12, iCommand.hButtonCmd, (j == this.idSelect) ? 1 : 0);
            cmd.paintCaption(g, this.x + 6, yItem, this.w - 12, iCommand.hButtonCmd);
        }
        GameCanvas.resetTrans(g);
    }

    /// <summary>
    /// Pointer handling: a drag scrolls the entries; in a direct menu a press highlights the entry
    /// under it.
    /// </summary>
    public void updateMenu()
    {
        this.list.moveCamera();
        this.list.update_Pos_UP_DOWN();
        int index = this.getIndexAtPointer();
        if (this.isDirect && GameCanvas.isPointerDown[0] && !GameCanvas.isPointerMove[0] && index >= 0)
        {
            this.idSelect = index;
        }
        if (!GameCanvas.isPointerSelect[0])
        {
            return;
        }
        GameCanvas.isPointerSelect[0] = false;
        if (index >= 0)
        {
            if (this.isDirect || index == this.idSelect)
            {
                this.select(index);
            }
            else
            {
                this.idSelect = index;
            }
        }
        else if (!GameCanvas.isPoint(this.x, this.y, this.w, this.h, 0))
        {
            this.doCloseMenu();
        }
    }

    public void updateMenuKey()
    {
        if (!this.isShowMenu)
        {
            return;
        }
        bool isChanged = false;
        if (GameCanvas.keyMove(1))
        {
            this.idSelect--;
            isChanged = true;
            GameCanvas.clearKeyMove(1);
        }
        else if (GameCanvas.keyMove(3))
        {
            this.idSelect++;
            isChanged = true;
            GameCanvas.clearKeyMove(3);
        }
        if (isChanged)
        {
            this.idSelect = AvMain.resetSelect(this.idSelect, this.menuItems.size() - 1, true);
            this.list.setToX(this.idSelect * this.hItem - (this.hItems - this.hItem) / 2);
        }
        if (GameCanvas.keyMyPressed[5] || GameCanvas.keyMyHold[5])
        {
            GameCanvas.clearKeyPressed(5);
            GameCanvas.clearKeyHold(5);
            this.select(this.idSelect);
        }
        else if (GameCanvas.keyMyHold[13])
        {
            this.doCloseMenu();
        }
    }

    /// <summary>
    /// An entry of a server menu (action CMD_MENU_SERVER) was picked.
    /// </summary>
    public override void commandPointer(int index, int subIndex)
    {
        if (index == Menu.CMD_MENU_SERVER)
        {
            GlobalService.gI().menuServer((sbyte)this.IdMenu, (sbyte)subIndex);
        }
    }

    private void show(mVector menuItems, int pos, string caption, bool isDirect, int idSelect)
    {
        this.menuItems = menuItems;
        this.isDirect = isDirect;
        mFont font = mFont.tahoma_7b_white;
        this.w = 100;
        for (int i = 0; i < menuItems.size(); i++)
        {
            iCommand cmd = (iCommand)menuItems.elementAt(i);
            this.w = Math.Max(this.w, font.getWidth(cmd.caption.Replace('\n', ' ')) + 40);
        }
        this.w = Math.Min(this.w, MotherCanvas.w - 20);
        this.strCaption = (caption == null || caption.Length == 0) ? new string[0] : font.splitFontArray(caption, this.w - 16);
        int hCaption = this.strCaption.Length * font.getHeight() + 8;
        this.hItem = iCommand.hButtonCmd + 3;
        int hAll = menuItems.size() * this.hItem;
        this.hItems = Math.Min(hAll, MotherCanvas.h - 40 - hCaption);
        this.h = hCaption + this.hItems + 8;
        this.x = MotherCanvas.hw - this.w / 2;
        if (pos == 0)
        {
            this.x = 5;
        }
        else if (pos == 1)
        {
            this.x = MotherCanvas.w - this.w - 5;
        }
        this.y = MotherCanvas.hh - this.h / 2;
        this.yItems = this.y + hCaption;
        this.list = new ListNew(this.x, this.yItems, this.w, this.hItems, 0, 0, hAll - this.hItems, true);
        this.idSelect = AvMain.resetSelect(idSelect, menuItems.size() - 1, false);
        this.list.setToX(this.idSelect * this.hItem - (this.hItems - this.hItem) / 2);
        this.isShowMenu = true;
        GameCanvas.ShowMenu(this);
        GameCanvas.clearKeyHold();
        GameCanvas.clearKeyPressed();
    }

    /// <summary>
    /// The entry under pointer 0, or -1.
    /// </summary>
    private int getIndexAtPointer()
    {
        if (!GameCanvas.isPoint(this.x + 6, this.yItems, this.w - 12, this.hItems, 0))
        {
            return -1;
        }
        int dy = GameCanvas.py[0] - this.yItems + this.list.cmx;
        int index = dy / this.hItem;
        if (index >= this.menuItems.size() || dy % this.hItem > iCommand.hButtonCmd)
        {
            return -1;
        }
        return index;
    }

    private void select(int index)
    {
        if (index < 0 || index >= this.menuItems.size())
        {
            return;
        }
        iCommand cmd = (iCommand)this.menuItems.elementAt(index);
        this.doCloseMenu();
        if (this.isNPC)
        {
            GlobalService.gI().dialogNPC(this.menuTypeNPC, (sbyte)cmd.subIndex, this.typeServerNPC);
        }
        else
        {
            cmd.perform();
        }
    }
}
