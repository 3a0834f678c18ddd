/// <summary>
/// A dialog with one or more text fields, an OK button and a Close button. The OK button copies the
/// caller's command (caption, indexMenu, subIndex) with this dialog as its listener, so the request
/// is sent here from the typed text; indexMenu picks the request, as in the static cmd* templates.
/// Callers keep it in GameCanvas.subDialog.
/// </summary>
public class InputDialog : MainDialog
{
    private const sbyte CMD_CLOSE = -1;

    private const sbyte CMD_KIEMDUYET = 1;

    private const sbyte CMD_AUTO_CHATSELL = 2;

    private const sbyte CMD_CLAN_SLOGAN = 3;

    private const sbyte CMD_CLAN_DONATE_COIN = 4;

    private const sbyte CMD_CLAN_DONATE_GEM = 5;

    private const sbyte CMD_COIN_CHATSELL = 6;

    private const sbyte CMD_COIN_CHATSELL_POTION = 7;

    private const sbyte CMD_SERVER = 8;

    /// <summary>
    /// Registers the "new play" account with the first two fields, name and password (QuickMenu).
    /// </summary>
    private const sbyte CMD_REGISTER = 9;

    /// <summary>
    /// Templates for the requests this dialog can send: callers copy caption and indexMenu (and put
    /// an item slot in subIndex). initCmd builds them once Lang is loaded.
    /// </summary>
    public static iCommand cmdKiemduyet;

    public static iCommand cmdSendAutoChatSell;

    public static iCommand cmdSendChangeClanSlogan;

    public static iCommand cmdSendClanDonateCoin;

    public static iCommand cmdSendClanDonateGem;

    public static iCommand cmdSendCoinChatSell;

    public static iCommand cmdSendCoinChatSell_Potion;

    private TField[] tfs = new TField[0];

    private string nameDia = string.Empty;

    private string[] strNoti = new string[0];

    private iCommand cmdOk;

    private iCommand cmdClose;

    private mFont font = mFont.pixel_white;

    private int wLabel;

    private int hRow;

    /// <summary>
    /// Unit price and money name of a shop input (setinfoSmallNew); the total is shown under the
    /// field. A price of 0 shows no total.
    /// </summary>
    private int price;

    private string xuluong = string.Empty;

    public static void initCmd()
    {
        InputDialog.cmdKiemduyet = new iCommand(Lang.register, InputDialog.CMD_KIEMDUYET);
        InputDialog.cmdSendAutoChatSell = new iCommand(Lang.ok, InputDialog.CMD_AUTO_CHATSELL);
        InputDialog.cmdSendChangeClanSlogan = new iCommand(Lang.change, InputDialog.CMD_CLAN_SLOGAN);
        InputDialog.cmdSendClanDonateCoin = new iCommand(Lang.donate, InputDialog.CMD_CLAN_DONATE_COIN);
        InputDialog.cmdSendClanDonateGem = new iCommand(Lang.donate, InputDialog.CMD_CLAN_DONATE_GEM);
        InputDialog.cmdSendCoinChatSell = new iCommand(Lang.chatSell, InputDialog.CMD_COIN_CHATSELL);
        InputDialog.cmdSendCoinChatSell_Potion = new iCommand(Lang.chatSell, InputDialog.CMD_COIN_CHATSELL_POTION);
    }

    /// <summary>
    /// One field under the wrapped info text.
    /// </summary>
    public void setinfo(string info, iCommand cmd, bool isNum, string name, int maxTextLenght)
    {
        TField tf = new TField();
        tf.setMaxTextLenght(maxTextLenght);
        if (isNum)
        {
            tf.setIputType(TField.INPUT_TYPE_NUMERIC);
        }
        this.tfs = new TField[] { tf };
        this.price = 0;
        this.init(info, name, new iCommand(cmd.caption, cmd.indexMenu, cmd.subIndex, this), null);
    }

    /// <summary>
    /// A form of the given fields, each labelled with its title; noti is shown under them.
    /// </summary>
    public void setinfo(TField[] info, string name, iCommand cmd, string noti)
    {
        this.tfs = info;
        this.price = 0;
        this.init(null, name, new iCommand(cmd.caption, cmd.indexMenu, cmd.subIndex, this), noti);
    }

    /// <summary>
    /// A form asked for by the server: labels, length limits and input types (1 numeric, 2
    /// password, anything else free text). OK sends all the texts back with Id.
    /// </summary>
    public void setinfo_server(string[] info, short[] maxtext, sbyte[] typetext, string name, short Id, string noti)
    {
        this.tfs = new TField[info.Length];
        for (int i = 0; i < info.Length; i++)
        {
            int inputType = TField.INPUT_TYPE_ANY;
            if (typetext[i] == 1)
            {
                inputType = TField.INPUT_TYPE_NUMERIC;
            }
            else if (typetext[i] == 2)
            {
                inputType = TField.INPUT_TYPE_PASSWORD;
            }
            this.tfs[i] = new TField(info[i], inputType);
            this.tfs[i].setMaxTextLenght(maxtext[i]);
        }
        this.price = 0;
        this.init(null, name, new iCommand(Lang.ok, InputDialog.CMD_SERVER, Id, this), noti);
    }

    /// <summary>
    /// An amount field that starts at defValue, with the total cost (amount x price, in xuluong)
    /// shown under it.
    /// </summary>
    public void setinfoSmallNew(string info, iCommand cmd, bool isNum, int defValue, int price, string name, string xuluong)
    {
        TField tf = new TField();
        if (isNum)
        {
            tf.setIputType(TField.INPUT_TYPE_NUMERIC);
        }
        tf.setText(string.Empty + defValue);
        this.tfs = new TField[] { tf };
        this.price = price;
        this.xuluong = xuluong;
        this.init(info, name, new iCommand(cmd.caption, cmd.indexMenu, cmd.subIndex, this), null);
    }

    /// <summary>
    /// Lays the dialog out in the middle of the screen: info lines, one row per field (label on the
    /// left), the total line of a shop input, the notice, then OK and Close.
    /// </summary>
    private void init(string info, string name, iCommand cmdOk, string noti)
    {
        this.nameDia = (name != null) ? name : string.Empty;
        this.cmdOk = cmdOk;
        this.cmdClose = new iCommand(Lang.close, InputDialog.CMD_CLOSE, this);
        this.backCMD = this.cmdClose;
        this.wDia = MotherCanvas.w - 30;
        if (this.wDia > 220)
        {
            this.wDia = 220;
        }
        int wText = this.wDia - 20;
        this.strinfo = (info != null) ? this.font.splitFontArray(info, wText) : new string[0];
        this.strNoti = (noti != null && noti.Length > 0) ? this.font.splitFontArray(noti, wText) : new string[0];
        this.wLabel = 0;
        for (int i = 0; i < this.tfs.Length; i++)
        {
            string title = this.tfs[i].title;
            if (title != null && title.Length > 0 && this.font.getWidth(title) + 5 > this.wLabel)
            {
                this.wLabel = this.font.getWidth(title) + 5;
            }
        }
        if (this.wLabel > wText / 2)
        {
            this.wLabel = wText / 2;
        }
        this.hRow = TField.getHeight() + 4;
        int nLine = this.strinfo.Length + this.strNoti.Length + ((this.price > 0) ? 1 : 0);
        this.hDia = 10 + nLine * GameCanvas.hText + this.tfs.Length * this.hRow + 5 + iCommand.hButtonCmd + 5;
        this.xDia = MotherCanvas.hw - this.wDia / 2;
        this.yDia = MotherCanvas.hh - this.hDia / 2;
        int yField = this.yDia + 5 + this.strinfo.Length * GameCanvas.hText;
        for (int i = 0; i < this.tfs.Length; i++)
        {
            this.tfs[i].x = this.xDia + 10 + this.wLabel;
            this.tfs[i].y = yField + i * this.hRow + 2;
            this.tfs[i].width = wText - this.wLabel;
            this.tfs[i].setFocus(i == 0);
        }
        int yCmd = this.yDia + this.hDia - iCommand.hButtonCmd - 5;
        this.cmdOk.setPosBtn(MotherCanvas.hw - iCommand.wButtonCmd - 5, yCmd, iCommand.wButtonCmd, iCommand.hButtonCmd, this.cmdOk.caption);
        this.cmdClose.setPosBtn(MotherCanvas.hw + 5, yCmd, iCommand.wButtonCmd, iCommand.hButtonCmd, this.cmdClose.caption);
    }

    public override void paint(mGraphics g)
    {
        GameCanvas.resetTrans(g);
        AvMain.paint_MainTab(g, this.xDia, this.yDia, this.wDia, this.hDia, -1, 0, 0, true);
        AvMain.paintTabName(g, this.xDia, this.yDia, this.wDia, this.nameDia, 0);
        int y = this.yDia + 5;
        for (int i = 0; i < this.strinfo.Length; i++)
        {
            this.font.drawString(g, this.strinfo[i], MotherCanvas.hw, y, 2);
            y += GameCanvas.hText;
        }
        for (int i = 0; i < this.tfs.Length; i++)
        {
            string title = this.tfs[i].title;
            if (title != null && title.Length > 0)
            {
                this.font.drawString(g, title, this.xDia + 10, this.tfs[i].y + (TField.getHeight() - GameCanvas.hText) / 2, 0);
            }
            this.tfs[i].paint(g);
            y += this.hRow;
        }
        if (this.price > 0)
        {
            int num = this.getNumber(0);
            this.font.drawString(g, "= " + ((num > 0) ? ((long)num * this.price) : 0L) + " " + this.xuluong, MotherCanvas.hw, y, 2);
            y += GameCanvas.hText;
        }
        for (int i = 0; i < this.strNoti.Length; i++)
        {
            mFont.pixel_yellow.drawString(g, this.strNoti[i], MotherCanvas.hw, y, 2);
            y += GameCanvas.hText;
        }
        GameCanvas.resetTrans(g);
        this.cmdOk.paint(g, this.cmdOk.xCmd, this.cmdOk.yCmd);
        this.cmdClose.paint(g, this.cmdClose.xCmd, this.cmdClose.yCmd);
    }

    public override void update()
    {
        base.update();
        for (int i = 0; i < this.tfs.Length; i++)
        {
            this.tfs[i].update();
        }
        this.updatePointer();
        this.updatekey();
    }

    /// <summary>
    /// Up and down arrows move the focus between fields and Enter is OK. Letters are not read here,
    /// because they are typed into the field.
    /// </summary>
    public override void updatekey()
    {
        int focus = this.getFocus();
        if (GameCanvas.keyMyHold[2] || GameCanvas.keyMyHold[8])
        {
            int next = focus + (GameCanvas.keyMyHold[2] ? -1 : 1);
            GameCanvas.clearKeyHold(2);
            GameCanvas.clearKeyHold(8);
            if (next >= 0 && next < this.tfs.Length)
            {
                for (int i = 0; i < this.tfs.Length; i++)
                {
                    this.tfs[i].setFocus(i == next);
                }
            }
        }
        if (GameCanvas.keyMyHold[5])
        {
            GameCanvas.clearKeyHold(5);
            GameCanvas.clearKeyPressed(5);
            this.cmdOk.perform();
            return;
        }
        base.updatekey();
    }

    public override void updatePointer()
    {
        for (int i = 0; i < this.tfs.Length; i++)
        {
            this.tfs[i].updatePointer();
        }
        this.cmdOk.updatePointer();
        this.cmdClose.updatePointer();
        base.updatePointer();
    }

    /// <summary>
    /// Raw keys go to the focused field.
    /// </summary>
    public override void keypress(int keyCode)
    {
        int focus = this.getFocus();
        if (focus >= 0)
        {
            this.tfs[focus].keyPressed(keyCode);
        }
        base.keypress(keyCode);
    }

    public override void commandPointer(int index, int subIndex)
    {
        switch (index)
        {
        case InputDialog.CMD_CLOSE:
            this.close();
            break;
        case InputDialog.CMD_KIEMDUYET:
            GlobalService.gI().kiemduyet(this.getText(0), this.getText(1), this.getText(2), this.getText(3), this.getText(4), this.getText(5), this.getText(6));
            this.close();
            break;
        case InputDialog.CMD_AUTO_CHATSELL:
            if (GameScreen.player != null)
            {
                GameScreen.player.setStrChatSell(this.getText(0));
            }
            this.close();
            break;
        case InputDialog.CMD_CLAN_SLOGAN:
            GlobalService.gI().Clan_CMD(ReadMessenge.CLAN_CHANGE_SLOGAN, this.getText(0), 0, 0);
            this.close();
            break;
        case InputDialog.CMD_CLAN_DONATE_COIN:
        case InputDialog.CMD_CLAN_DONATE_GEM:
        {
            // The donate type goes in Clan_CMD's rank byte: 0 for coins, 2 for gems.
            int amount = this.getNumber(0);
            if (amount > 0)
            {
                GlobalService.gI().Clan_CMD(ReadMessenge.CLAN_DONATE, string.Empty, amount, (sbyte)((index == InputDialog.CMD_CLAN_DONATE_COIN) ? 0 : 2));
                this.close();
            }
            break;
        }
        case InputDialog.CMD_COIN_CHATSELL:
        {
            // subIndex is the item's inventory slot.
            int coin = this.getNumber(0);
            if (coin > 0)
            {
                GlobalService.gI().chatsell_additem((short)subIndex, coin);
                this.close();
            }
            break;
        }
        case InputDialog.CMD_COIN_CHATSELL_POTION:
        {
            int num = this.getNumber(0);
            int coin = this.getNumber(1);
            if (num > 0 && coin > 0)
            {
                GlobalService.gI().chatsell_addpotion((short)subIndex, (short)num, coin);
                this.close();
            }
            break;
        }
        case InputDialog.CMD_REGISTER:
            GlobalService.gI().register(this.getText(0), this.getText(1));
            this.close();
            break;
        case InputDialog.CMD_SERVER:
        {
            string[] texts = new string[this.tfs.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i] = this.getText(i);
            }
            GlobalService.gI().inputServer((short)subIndex, texts);
            this.close();
            break;
        }
        }
        base.commandPointer(index, subIndex);
    }

    private void close()
    {
        if (GameCanvas.subDialog == this)
        {
            GameCanvas.subDialog = null;
        }
        if (GameCanvas.currentDialog == this)
        {
            GameCanvas.currentDialog = null;
        }
        GameCanvas.clearAll();
    }

    private int getFocus()
    {
        for (int i = 0; i < this.tfs.Length; i++)
        {
            if (this.tfs[i].isFocused())
            {
                return i;
            }
        }
        return -1;
    }

    private string getText(int i)
    {
        if (i < this.tfs.Length)
        {
            return this.tfs[i].getText().Trim();
        }
        return string.Empty;
    }

    /// <summary>
    /// The field's text as a number, or -1 when it is not one.
    /// </summary>
    private int getNumber(int i)
    {
        int value;
        if (int.TryParse(this.getText(i), out value))
        {
            return value;
        }
        return -1;
    }
}
