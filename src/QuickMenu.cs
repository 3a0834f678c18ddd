using System;

/// <summary>
/// The in-game menu (the triangle button at the left of the game screen): a column of the entries
/// of Lang.mQuickMenu, each with its icon from fraQuickMenu, that slides in from the left edge as
/// the sub dialog. xEff is how far it is still out of the screen (-wUni hidden, 0 open); the game
/// screen's left side moves right by wUni + xEff while it shows. Up and down or a tap pick an
/// entry, fire or the tap opens what the entry names (closing the menu at once); the soft keys, a
/// tap outside or setting isClose slide it away.
/// </summary>
public class QuickMenu : MainDialog
{
    /// <summary>
    /// Icons of the entries, by index in Lang.mQuickMenu.
    /// </summary>
    public static FrameImage[] fraQuickMenu;

    /// <summary>
    /// The triangle that opens the menu, two frames: normal and pressed.
    /// </summary>
    public static FrameImage fraTamGiac;

    public int wUni = 100;

    public int xEff;

    private const int REGISTER = 0;

    private const int INVENTORY = 1;

    private const int SKILL = 2;

    private const int PASSIVE = 3;

    private const int QUEST = 4;

    private const int CHAT = 5;

    private const int EXIT = 6;

    private const int SETTING = 7;

    private const int CLAN = 8;

    private const int FRIEND = 9;

    private const int PK = 10;

    private const int INBOX = 11;

    private const int SAOTHAN = 12;

    private const int GIFT = 13;

    private const int GEM = 14;

    private const int UNMOUNT = 15;

    private const int MAP = 16;

    private const int DAILY = 17;

    /// <summary>
    /// Action id that InputDialog is asked to take as "register the account typed in"
    /// (GlobalService.register with the first two fields).
    /// </summary>
    private const int CMD_REGISTER = 9;

    private const int H_ROW = 24;

    /// <summary>
    /// Indexes in Lang.mQuickMenu of the entries shown this time.
    /// </summary>
    private mVector vecEntry = new mVector("QuickMenu vecEntry");

    private int idSelect;

    private int yItems;

    private int hItems;

    private ListNew list = new ListNew();

    /// <summary>
    /// Shown while it is the sub dialog, sliding out included.
    /// </summary>
    public bool isShowMenu
    {
        get
        {
            return GameCanvas.subDialog == this;
        }
    }

    public void loadImg()
    {
        QuickMenu.fraQuickMenu = new FrameImage[Lang.mQuickMenu.Length];
        for (int i = 0; i < QuickMenu.fraQuickMenu.Length; i++)
        {
            mImage img = mImage.createImage("/interface/i_quickmenu_" + i + ".png");
            QuickMenu.fraQuickMenu[i] = new FrameImage(img, img.getWidth(), img.getHeight());
        }
        mImage imgTamGiac = mImage.createImage("/interface/i_tamgiac.png");
        QuickMenu.fraTamGiac = new FrameImage(imgTamGiac, imgTamGiac.getWidth(), imgTamGiac.getHeight() / 2);
    }

    /// <summary>
    /// Opens the menu with the entries that apply now: registering only for a guest account, the
    /// clan only in a clan, getting off only on a mount.
    /// </summary>
    public void startAt()
    {
        this.vecEntry.removeAllElements();
        mFont font = mFont.tahoma_7b_white;
        this.wUni = 80;
        for (int i = 0; i < Lang.mQuickMenu.Length; i++)
        {
            if ((i == QuickMenu.REGISTER && LoginScreen.typeAcc != LoginScreen.typeACC_ao) || (i == QuickMenu.CLAN && GameScreen.player.clan == null) || (i == QuickMenu.UNMOUNT && !GameScreen.player.isMount))
            {
                continue;
            }
            this.vecEntry.addElement(i);
            this.wUni = Math.Max(this.wUni, QuickMenu.fraQuickMenu[i].frameWidth + font.getWidth(Lang.mQuickMenu[i]) + 20);
        }
        this.yItems = 10 + GameCanvas.getIPdx();
        int hAll = this.vecEntry.size() * QuickMenu.H_ROW;
        this.hItems = Math.Min(hAll, MotherCanvas.h - 2 * this.yItems);
        this.list = new ListNew(0, this.yItems, this.wUni, this.hItems, 0, 0, hAll - this.hItems, true);
        this.idSelect = 0;
        this.xEff = -this.wUni;
        this.isClose = false;
        GameCanvas.clearAll();
        GameCanvas.subDialog = this;
    }

    /// <summary>
    /// Slides in, or out once isClose is set (it then stops being the sub dialog); takes keys and
    /// the pointer only while fully open.
    /// </summary>
    public override void update()
    {
        if (this.isClose)
        {
            this.xEff -= this.wUni / 4 + 1;
            if (this.xEff <= -this.wUni)
            {
                this.close();
            }
            return;
        }
        this.xEff /= 2;
        this.list.moveCamera();
        if (this.xEff != 0)
        {
            return;
        }
        this.updateKeyMenu();
        if (!this.isClose)
        {
            this.updatePointerMenu();
        }
    }

    public override void paint(mGraphics g)
    {
        GameCanvas.resetTrans(g);
        int x = this.xEff;
        AvMain.paintTab_menu(g, x, 0, this.wUni, MotherCanvas.h, false);
        QuickMenu.fraTamGiac.drawFrame(0, x + this.wUni, this.yItems, 2, g);
        mFont font = mFont.tahoma_7b_white;
        g.setClip(x, this.yItems, this.wUni, this.hItems);
        g.translate(0, -this.list.cmx);
        for (int i = 0; i < this.vecEntry.size(); i++)
        {
            int id = (int)this.vecEntry.elementAt(i);
            int yRow = this.yItems + i * QuickMenu.H_ROW;
            if (i == this.idSelect)
            {
                g.setColor(AvMain.color_brown_light_bg_select);
                g.fillRect(x + 3, yRow, this.wUni - 6, QuickMenu.H_ROW - 2);
            }
            FrameImage icon = QuickMenu.fraQuickMenu[id];
            icon.drawFrame(0, x + 6, yRow + (QuickMenu.H_ROW - 2 - icon.frameHeight) / 2, 0, g);
            font.drawString(g, Lang.mQuickMenu[id], x + 10 + icon.frameWidth, yRow + (QuickMenu.H_ROW - 2 - font.getHeight()) / 2, 0);
        }
        GameCanvas.resetTrans(g);
    }

    private void updateKeyMenu()
    {
        if (GameCanvas.keyMove(1))
        {
            this.setSelect(this.idSelect - 1);
            GameCanvas.clearKeyMove(1);
        }
        else if (GameCanvas.keyMove(3))
        {
            this.setSelect(this.idSelect + 1);
            GameCanvas.clearKeyMove(3);
        }
        if (GameCanvas.keyMyPressed[5] || GameCanvas.keyMyHold[5])
        {
            GameCanvas.clearKeyPressed(5);
            GameCanvas.clearKeyHold(5);
            this.doEntry(this.idSelect);
        }
        else if (GameCanvas.keyMyHold[12] || GameCanvas.keyMyHold[13])
        {
            GameCanvas.clearKeyHold(12);
            GameCanvas.clearKeyHold(13);
            this.isClose = true;
        }
    }

    private void updatePointerMenu()
    {
        this.list.update_Pos_UP_DOWN();
        if (!GameCanvas.isPointerSelect[0])
        {
            return;
        }
        GameCanvas.isPointerSelect[0] = false;
        if (GameCanvas.isPoint(0, this.yItems, this.wUni, this.hItems, 0))
        {
            int index = (GameCanvas.py[0] - this.yItems + this.list.cmx) / QuickMenu.H_ROW;
            if (index < this.vecEntry.size())
            {
                this.idSelect = index;
                this.doEntry(index);
            }
        }
        else if (!GameCanvas.isPoint(0, 0, this.wUni, MotherCanvas.h, 0))
        {
            this.isClose = true;
        }
    }

    private void setSelect(int idSelect)
    {
        this.idSelect = AvMain.resetSelect(idSelect, this.vecEntry.size() - 1, true);
        this.list.setToX(this.idSelect * QuickMenu.H_ROW - (this.hItems - QuickMenu.H_ROW) / 2);
    }

    private void close()
    {
        this.xEff = -this.wUni;
        if (GameCanvas.subDialog == this)
        {
            GameCanvas.subDialog = null;
        }
    }

    /// <summary>
    /// Closes the menu at once, then opens what the entry at index names.
    /// </summary>
    private void doEntry(int index)
    {
        if (index < 0 || index >= this.vecEntry.size())
        {
            return;
        }
        this.close();
        GameCanvas.clearAll();
        switch ((int)this.vecEntry.elementAt(index))
        {
        case QuickMenu.REGISTER:
        {
            TField[] tfRegister = new TField[]
            {
                new TField(Lang.username, TField.INPUT_TYPE_ANY),
                new TField(Lang.password, TField.INPUT_TYPE_PASSWORD)
            };
            GameCanvas.subDialog = GameCanvas.Start_Input_Dialog(tfRegister, Lang.register, new iCommand(Lang.register, QuickMenu.CMD_REGISTER), string.Empty);
            break;
        }
        case QuickMenu.INVENTORY:
            GameCanvas.tabInven.setTypeInven(0);
            this.showTabAll(GameCanvas.tabInven);
            break;
        case QuickMenu.SKILL:
            this.showTabAll(GameCanvas.tabSkill_Active);
            break;
        case QuickMenu.PASSIVE:
            this.showTabAll(GameCanvas.tabSkill_Passive);
            break;
        case QuickMenu.QUEST:
            this.showTabAll(GameCanvas.tabQuest);
            break;
        case QuickMenu.CHAT:
            ChatTextField.gI().setChat(0);
            break;
        case QuickMenu.EXIT:
        {
            mVector vecCmd = new mVector("QuickMenu exit");
            vecCmd.addElement(GameCanvas.game.cmdLogOut);
            GameCanvas.Start_Normal_DiaLog(Lang.hoithoat, vecCmd, true, false);
            break;
        }
        case QuickMenu.SETTING:
        {
            MsgConfig config = new MsgConfig();
            config.setinfoConfig();
            GameCanvas.Start_Current_Dialog(config);
            break;
        }
        case QuickMenu.CLAN:
            GameCanvas.tabClanScr.idSelect = 0;
            GameCanvas.tabClanScr.Show(GameCanvas.game);
            break;
        case QuickMenu.FRIEND:
            if (Player.vecFriend.size() > 0)
            {
                GameCanvas.listplayerScr.Show(GameCanvas.game, ReadMessenge.LISTPLAYER_FRIEND, 0, Lang.friend, string.Empty, -1, Player.vecFriend, null, false);
            }
            else
            {
                GameCanvas.Start_Normal_Only_CmdClose_DiaLog(Lang.donthave + " " + Lang.friend, false);
            }
            break;
        case QuickMenu.PK:
            GameScreen.infoGame.setMenuPK();
            break;
        case QuickMenu.INBOX:
            GameCanvas.tabChatScr.idSelect = 0;
            GameCanvas.tabChatScr.Show(GameCanvas.game);
            break;
        case QuickMenu.SAOTHAN:
            GlobalService.gI().saothan();
            break;
        case QuickMenu.GIFT:
            GameCanvas.giftloginScr.Show();
            break;
        case QuickMenu.GEM:
            GameCanvas.inAppScr.Show();
            break;
        case QuickMenu.UNMOUNT:
            Player.remove_auto_mp_hp(Player.potion_mount_autouse);
            GlobalService.gI().mount_remove();
            break;
        case QuickMenu.MAP:
            GameCanvas.worldmap.Show();
            break;
        case QuickMenu.DAILY:
            GameCanvas.tabDailyScr.idSelect = 0;
            GameCanvas.tabDailyScr.Show(GameCanvas.game);
            break;
        }
    }

    /// <summary>
    /// Opens the main tab screen on the given tab.
    /// </summary>
    private void showTabAll(MainTab tab)
    {
        GameCanvas.tabAllScr.idSelect = Math.Max(0, GameCanvas.tabAllScr.vecTabs.getIndexOf(tab));
        GameCanvas.tabAllScr.Show(GameCanvas.game);
    }
}
