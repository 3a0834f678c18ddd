using System;

/// <summary>
/// The chat box opened over the game (GameScreen's chat command): a text field with a send and a
/// close button. While isShow, GameCanvas hands it the keys and the pointer instead of the screen.
/// Enter or the send button sends the text through GlobalService.player_chat with the kind of chat
/// given to setChat (0 normal, 1 world, 2 clan) and closes the box.
/// </summary>
public class ChatTextField : AvMain
{
    public static bool isShow;

    private static ChatTextField instance;

    private const int CMD_SEND = 0;

    private const int CMD_CLOSE = 1;

    private TField tf;

    private iCommand cmdSend;

    private iCommand cmdClose;

    private int typeChat;

    private int x;

    private int y;

    private int w;

    private int h;

    public static ChatTextField gI()
    {
        if (ChatTextField.instance == null)
        {
            ChatTextField.instance = new ChatTextField();
        }
        return ChatTextField.instance;
    }

    /// <summary>
    /// Opens the box, empty and focused, for a chat of kind typeChat.
    /// </summary>
    public void setChat(int typeChat)
    {
        this.typeChat = typeChat;
        this.w = Math.Min(MotherCanvas.w - 20, 220);
        this.h = 24 + TField.getHeight() + iCommand.hButtonCmd + 12;
        this.x = MotherCanvas.hw - this.w / 2;
        this.y = MotherCanvas.hh - this.h / 2;
        this.tf = new TField(Lang.chat, this.x + 10, this.y + 22, this.w - 20);
        this.tf.isChangeFocus = false;
        this.tf.setMaxTextLenght(70);
        this.tf.setStringNull(Lang.chat);
        this.tf.setPoiter();
        int yCmd = this.tf.y + this.tf.height + 6;
        this.cmdSend = new iCommand(Lang.ok, ChatTextField.CMD_SEND, this);
        this.cmdSend.setPosBtn(MotherCanvas.hw - iCommand.wButtonCmd - 3, yCmd, iCommand.wButtonCmd, iCommand.hButtonCmd, Lang.ok);
        this.cmdClose = new iCommand(Lang.close, ChatTextField.CMD_CLOSE, this);
        this.cmdClose.setPosBtn(MotherCanvas.hw + 3, yCmd, iCommand.wButtonCmd, iCommand.hButtonCmd, Lang.close);
        GameCanvas.clearAll();
        ChatTextField.isShow = true;
    }

    public void keyPressed(int keyCode)
    {
        this.tf.keyPressed(keyCode);
    }

    /// <summary>
    /// Enter sends, the right soft key closes.
    /// </summary>
    public override void updatekey()
    {
        this.tf.update();
        if (GameCanvas.keyMyPressed[5] || GameCanvas.keyMyHold[5])
        {
            GameCanvas.clearKeyPressed(5);
            GameCanvas.clearKeyHold(5);
            this.cmdSend.perform();
        }
        else if (GameCanvas.keyMyHold[13])
        {
            GameCanvas.clearKeyHold(13);
            this.cmdClose.perform();
        }
    }

    /// <summary>
    /// The buttons take their taps; a tap outside the box closes it.
    /// </summary>
    public override void updatePointer()
    {
        this.tf.updatePointer();
        this.cmdSend.updatePointer();
        this.cmdClose.updatePointer();
        if (GameCanvas.isPointerSelect[0] && !GameCanvas.isPoint(this.x, this.y, this.w, this.h, 0))
        {
            this.cmdClose.perform();
        }
    }

    public override void paint(mGraphics g)
    {
        GameCanvas.resetTrans(g);
        AvMain.paintTab_menu(g, this.x, this.y, this.w, this.h, true);
        mFont.tahoma_7b_white.drawString(g, Lang.chat, MotherCanvas.hw, this.y + 6, 2);
        this.tf.paint(g);
        this.cmdSend.paint(g, this.cmdSend.xCmd, this.cmdSend.yCmd);
        this.cmdClose.paint(g, this.cmdClose.xCmd, this.cmdClose.yCmd);
    }

    public override void commandPointer(int index, int subIndex)
    {
        if (index == ChatTextField.CMD_SEND)
        {
            string text = this.tf.getText().Trim();
            if (text.Length > 0)
            {
                GlobalService.gI().player_chat(text, (sbyte)this.typeChat, string.Empty, -1);
            }
        }
        ChatTextField.isShow = false;
        GameCanvas.clearAll();
    }
}
