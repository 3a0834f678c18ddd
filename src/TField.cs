using System;

/// <summary>
/// A one-line text field. Typed characters arrive through keyPressed with the key codes of
/// GameCanvas (a character as its code, 8 for backspace, -3/-4 for left/right); a field takes them
/// only while it has the focus. A tap on the field gives it the focus; a tap elsewhere takes it
/// away unless isChangeFocus is off. A password field shows stars, and an empty field without the
/// focus shows its placeholder (setStringNull).
/// </summary>
public class TField
{
    public const int INPUT_TYPE_ANY = 0;

    public const int INPUT_TYPE_NUMERIC = 2;

    public const int INPUT_TYPE_PASSWORD = 65536;

    /// <summary>
    /// Vendor mode of a Nokia keypad: its clear key sends -8.
    /// </summary>
    public const int NOKIA = 1;

    /// <summary>
    /// Characters come from a full keyboard as their own codes.
    /// </summary>
    public static bool isQwerty = true;

    private const int HEIGHT = 20;

    private static int keyClear = -8;

    public int x;

    public int y;

    public int width;

    public int height = TField.HEIGHT;

    /// <summary>
    /// Width kept free at the right end of the field for a touch button: no text there, and a tap
    /// there does not take the focus.
    /// </summary>
    public int widthTouch;

    /// <summary>
    /// The label a dialog shows for the field.
    /// </summary>
    public string title = string.Empty;

    public bool isFocus;

    public bool isChangeFocus = true;

    private string text = string.Empty;

    private string strNull = string.Empty;

    private int inputType = TField.INPUT_TYPE_ANY;

    private int maxTextLenght = 100;

    /// <summary>
    /// Caret position, as a number of characters before it.
    /// </summary>
    private int caret;

    /// <summary>
    /// First character shown: a text longer than the field shows the part around the caret.
    /// </summary>
    private int startText;

    /// <summary>
    /// Scroll of the list the field is drawn in; taps are looked for that much higher.
    /// </summary>
    private int cmy;

    public TField()
    {
    }

    public TField(string title, int inputType)
    {
        this.title = title;
        this.inputType = inputType;
    }

    public TField(string title, int x, int y, int width)
    {
        this.title = title;
        this.x = x;
        this.y = y;
        this.width = width;
    }

    public TField(string title, int x, int y, int width, int widthTouch) : this(title, x, y, width)
    {
        this.widthTouch = widthTouch;
    }

    /// <summary>
    /// Height of a field, as laid out by the screens.
    /// </summary>
    public static int getHeight()
    {
        return TField.HEIGHT;
    }

    /// <summary>
    /// Picks the key code that clears a character on the device's keypad (besides backspace).
    /// </summary>
    public static void setVendorTypeMode(int mode)
    {
        if (mode == TField.NOKIA)
        {
            TField.keyClear = -8;
        }
    }

    public string getText()
    {
        return this.text;
    }

    public void setText(string text)
    {
        this.text = text == null ? string.Empty : text;
        if (this.text.Length > this.maxTextLenght)
        {
            this.text = this.text.Substring(0, this.maxTextLenght);
        }
        this.caret = this.text.Length;
    }

    public void clearAllText()
    {
        this.setText(string.Empty);
    }

    /// <summary>
    /// The placeholder shown while the field is empty and has no focus.
    /// </summary>
    public void setStringNull(string strNull)
    {
        this.strNull = strNull;
    }

    public void setIputType(int inputType)
    {
        this.inputType = inputType;
    }

    public void setMaxTextLenght(int max)
    {
        this.maxTextLenght = max;
        this.setText(this.text);
    }

    public void setFocus(bool isFocus)
    {
        this.isFocus = isFocus;
    }

    public bool isFocused()
    {
        return this.isFocus;
    }

    /// <summary>
    /// Gives the field the focus with the caret after the last character.
    /// </summary>
    public void setPoiter()
    {
        this.isFocus = true;
        this.caret = this.text.Length;
    }

    public void setcmx(int cmx)
    {
        this.cmy = cmx;
    }

    public void keyPressed(int keyCode)
    {
        if (!this.isFocus)
        {
            return;
        }
        if (keyCode == 8 || keyCode == TField.keyClear)
        {
            if (this.caret > 0)
            {
                this.text = this.text.Remove(this.caret - 1, 1);
                this.caret--;
            }
        }
        else if (keyCode == -3)
        {
            if (this.caret > 0)
            {
                this.caret--;
            }
        }
        else if (keyCode == -4)
        {
            if (this.caret < this.text.Length)
            {
                this.caret++;
            }
        }
        else if (keyCode >= 32 && this.text.Length < this.maxTextLenght)
        {
            char c = (char)keyCode;
            if (this.inputType == TField.INPUT_TYPE_NUMERIC && (c < '0' || c > '9'))
            {
                return;
            }
            this.text = this.text.Insert(this.caret, c.ToString());
            this.caret++;
        }
    }

    /// <summary>
    /// Keeps the caret inside the text and inside the visible part of the field.
    /// </summary>
    public void update()
    {
        if (this.caret > this.text.Length)
        {
            this.caret = this.text.Length;
        }
        if (this.startText > this.caret)
        {
            this.startText = this.caret;
        }
        string show = this.getTextShow();
        while (this.startText < this.caret && TField.getFont().getWidth(show.Substring(this.startText, this.caret - this.startText)) > this.getWidthText())
        {
            this.startText++;
        }
    }

    /// <summary>
    /// Key handling of the chat field: Enter sends what was typed as a chat of the game screen's
    /// current kind (normal, world, clan or battle), empties the field and lets the focus go.
    /// </summary>
    public void updatekey()
    {
        if (!GameCanvas.keyMyPressed[5] && !GameCanvas.keyMyHold[5])
        {
            return;
        }
        GameCanvas.clearKeyPressed(5);
        GameCanvas.clearKeyHold(5);
        string chat = this.text.Trim();
        if (chat.Length > 0)
        {
            GlobalService.gI().player_chat(chat, GameScreen.infoGame.typeChat, string.Empty, -1);
        }
        this.clearAllText();
        this.setFocus(false);
    }

    public void updatePointer()
    {
        if (!GameCanvas.isPointerSelect[0])
        {
            return;
        }
        if (GameCanvas.isPoint(this.x, this.y - this.cmy, this.width - this.widthTouch, this.height, 0))
        {
            this.setPoiter();
        }
        else if (this.isChangeFocus)
        {
            this.setFocus(false);
        }
    }

    /// <summary>
    /// Draws the field in the text-field frame, its text (or placeholder) and, with the focus, a
    /// blinking caret.
    /// </summary>
    public void paint(mGraphics g)
    {
        AvMain.paintRectText(g, this.x, this.y, this.width, this.height, this.isFocus);
        this.paintText(g, TField.getFont());
    }

    /// <summary>
    /// The flat look of small fields (settings): a filled box with a border, lighter with the
    /// focus, and the text in the pixel font.
    /// </summary>
    public void paintNew(mGraphics g)
    {
        g.setColor(this.isFocus ? AvMain.color_brown_light : AvMain.color_brown_dark);
        g.fillRect(this.x, this.y, this.width, this.height);
        g.setColor(this.isFocus ? AvMain.color_yellow_lemon : AvMain.color_brown);
        g.drawRect(this.x, this.y, this.width - 1, this.height - 1);
        this.paintText(g, mFont.pixel_white);
    }

    /// <summary>
    /// Draws the characters from startText that fit in the field, so nothing spills out of it.
    /// </summary>
    private void paintText(mGraphics g, mFont font)
    {
        int xText = this.x + 4;
        if (this.text.Length == 0 && !this.isFocus)
        {
            mFont.pixel_white.drawString(g, this.strNull, xText, this.y + (this.height - mFont.pixel_white.getHeight()) / 2, 0);
            return;
        }
        string show = this.getTextShow();
        int start = Math.Min(this.startText, show.Length);
        int end = start;
        while (end < show.Length && font.getWidth(show.Substring(start, end + 1 - start)) <= this.getWidthText())
        {
            end++;
        }
        int yText = this.y + (this.height - font.getHeight()) / 2;
        font.drawString(g, show.Substring(start, end - start), xText, yText, 0);
        if (this.isFocus && this.caret >= start && this.caret <= end && GameCanvas.gameTick / 6 % 2 == 0)
        {
            g.setColor(AvMain.color_white);
            g.fillRect(xText + font.getWidth(show.Substring(start, this.caret - start)), yText, 1, font.getHeight());
        }
    }

    private int getWidthText()
    {
        return this.width - this.widthTouch - 8;
    }

    private string getTextShow()
    {
        if (this.inputType == TField.INPUT_TYPE_PASSWORD)
        {
            return new string('*', this.text.Length);
        }
        return this.text;
    }

    private static mFont getFont()
    {
        return mFont.tahoma_7b_white;
    }
}
