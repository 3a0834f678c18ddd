using System;

/// <summary>
/// A button: a caption, an action id (indexMenu) with a sub index, and whom to tell when it is
/// chosen. perform() runs its IAction when it has one, else calls the listener's
/// commandPointer(indexMenu, subIndex); a command made with neither goes to the open dialog's
/// commandTab(indexMenu, subIndex) (the current dialog, else the sub dialog). It is drawn as a
/// framed button with its caption, as a frame image (setPos_FraCaption) or as an icon
/// (setPos_OnlyIcon), and a tap on its own rectangle performs it.
/// </summary>
public class iCommand : ICommandListener
{
    /// <summary>
    /// Size of a soft key and of most dialog buttons.
    /// </summary>
    public static int wButtonCmd = 60;

    public static int hButtonCmd = 21;

    /// <summary>
    /// Round background drawn behind the icon buttons that ask for it in setPos_OnlyIcon.
    /// </summary>
    public static mImage imgBtnBg_0;

    public string caption;

    public int indexMenu;

    public int subIndex;

    /// <summary>
    /// Where the button is laid out; its taps are looked for there.
    /// </summary>
    public int xCmd;

    public int yCmd;

    /// <summary>
    /// Where the button is on screen: xCmd less the scroll given to setCmx.
    /// </summary>
    public int cmx;

    public int cmy;

    public int wBtn = iCommand.wButtonCmd;

    public int hBtn = iCommand.hButtonCmd;

    /// <summary>
    /// Highlighted: set by key navigation, and while the pointer holds the button down.
    /// </summary>
    public bool isSelect;

    /// <summary>
    /// 1 makes paint draw the frame image given to setPos_FraCaption.
    /// </summary>
    public int typePaint;

    private AvMain listener;

    private IAction action;

    /// <summary>
    /// Set by setPos_FraCaption and setPos_OnlyIcon: such a button takes its own taps even as a
    /// soft key.
    /// </summary>
    private bool isPos;

    private bool isSelectByPointer;

    private int dxScroll;

    private bool isPaintButton = true;

    private bool isPaintCaption = true;

    private FrameImage fraCaption;

    private int nFrameCaption;

    private int beginFrameCaption;

    private int w2wCaption;

    private int dxCaption;

    private int dyCaption;

    private FrameImage fraImage;

    private int nFrameImage;

    private int beginFrameImage;

    private FrameImage icon;

    private FrameImage iconFocus;

    private int frameIcon;

    private int frameIconFocus;

    private int dFocus;

    private bool isPaintBg;

    private bool isInverse;

    /// <summary>
    /// Until this time (ms) the button cannot be chosen; 0 when it is free.
    /// </summary>
    private long timeCanClick;

    private bool isPaintTime;

    private string captionAfterTime;

    private int gemCanClick;

    /// <summary>
    /// An empty command; with indexMenu -1 a dialog that runs it just closes.
    /// </summary>
    public iCommand() : this(string.Empty, -1)
    {
    }

    public iCommand(string caption, int indexMenu)
    {
        this.caption = caption;
        this.indexMenu = indexMenu;
    }

    public iCommand(string caption, IAction action) : this(caption, -1)
    {
        this.action = action;
    }

    public iCommand(string caption, int indexMenu, AvMain listener) : this(caption, indexMenu)
    {
        this.listener = listener;
    }

    public iCommand(string caption, int indexMenu, int subIndex) : this(caption, indexMenu)
    {
        this.subIndex = subIndex;
    }

    public iCommand(string caption, int indexMenu, int subIndex, AvMain listener) : this(caption, indexMenu, listener)
    {
        this.subIndex = subIndex;
    }

    public void perform()
    {
        if (!this.isCanClick())
        {
            return;
        }
        if (this.action != null)
        {
            this.action.perform();
        }
        else if (this.listener != null)
        {
            this.listener.commandPointer(this.indexMenu, this.subIndex);
        }
        else if (GameCanvas.currentDialog != null)
        {
            GameCanvas.currentDialog.commandTab(this.indexMenu, this.subIndex);
        }
        else if (GameCanvas.subDialog != null)
        {
            GameCanvas.subDialog.commandTab(this.indexMenu, this.subIndex);
        }
    }

    public void setPosBtn(int x, int y, int w, int h, string caption)
    {
        this.xCmd = this.cmx = x;
        this.yCmd = this.cmy = y;
        this.wBtn = w;
        this.hBtn = h;
        this.caption = caption;
        this.dxScroll = 0;
    }

    /// <summary>
    /// The button is drawn the whole image, fra frames from beginFrame (the next one while
    /// pressed); it takes the frame's size.
    /// </summary>
    public void setPos_FraCaption(int x, int y, string caption, FrameImage fra, int nFrame, int beginFrame)
    {
        this.setPosBtn(x, y, fra.frameWidth, fra.frameHeight, caption);
        this.fraImage = fra;
        this.nFrameImage = nFrame;
        this.beginFrameImage = beginFrame;
        this.isPos = true;
    }

    /// <summary>
    /// An icon button of w x h: icon (iconFocus while pressed or set inverse) centred in it,
    /// shifted dFocus pixels while pressed, over imgBtnBg_0 when typeBg is 1.
    /// </summary>
    public void setPos_OnlyIcon(int x, int y, int w, int h, FrameImage icon, int frameIcon, FrameImage iconFocus, int frameIconFocus, int dFocus, int typeBg)
    {
        this.setPosBtn(x, y, w, h, this.caption);
        this.icon = icon;
        this.frameIcon = frameIcon;
        this.iconFocus = iconFocus;
        this.frameIconFocus = frameIconFocus;
        this.dFocus = dFocus;
        this.isPaintBg = typeBg == 1;
        this.isPos = true;
    }

    /// <summary>
    /// An icon beside the caption: nFrame frames of fra from beginFrame, animated, w2w pixels from
    /// the text and moved by (dx, dy); isPaintCaption false leaves the icon alone.
    /// </summary>
    public void setFraCaption(FrameImage fra, int nFrame, int beginFrame, int w2w, int dx, int dy, bool isPaintCaption)
    {
        this.fraCaption = fra;
        this.nFrameCaption = nFrame;
        this.beginFrameCaption = beginFrame;
        this.w2wCaption = w2w;
        this.dxCaption = dx;
        this.dyCaption = dy;
        this.isPaintCaption = isPaintCaption;
    }

    public void set_isPaint_Button(bool isPaint)
    {
        this.isPaintButton = isPaint;
    }

    public void set_isPaint_Caption(bool isPaint)
    {
        this.isPaintCaption = isPaint;
    }

    /// <summary>
    /// Shows the icon lit (its focus icon) while iss is true, as for a switched-on toggle.
    /// </summary>
    public void setInverse(bool iss)
    {
        this.isInverse = iss;
    }

    /// <summary>
    /// The button is drawn scrolled left by cmx; its taps are looked for there too.
    /// </summary>
    public void setCmx(int cmx)
    {
        this.dxScroll = cmx;
        this.cmx = this.xCmd - cmx;
    }

    /// <summary>
    /// The button cannot be chosen for the next second seconds; meanwhile its caption counts them
    /// down, and afterwards it reads captionAfter.
    /// </summary>
    public void set_timeCanClick(int second, string captionAfter)
    {
        this.timeCanClick = mSystem.currentTimeMillis() + second * 1000L;
        this.isPaintTime = true;
        this.captionAfterTime = captionAfter;
    }

    /// <summary>
    /// The button cannot be chosen for the next second seconds, with no countdown shown.
    /// </summary>
    public void set_timeCanClick_notPaint(int second)
    {
        this.timeCanClick = mSystem.currentTimeMillis() + second * 1000L;
        this.isPaintTime = false;
        this.captionAfterTime = null;
    }

    /// <summary>
    /// The button can be chosen only while the player has at least gem gems; it is greyed out
    /// otherwise.
    /// </summary>
    public void set_gemCanClick(int gem)
    {
        this.gemCanClick = gem;
    }

    public bool isPosCmd()
    {
        return this.isPos;
    }

    /// <summary>
    /// Pressed look for a button drawn at (x, y, w, h) by someone else (a soft key).
    /// </summary>
    public void updateFocusCmd(int x, int y, int w, int h)
    {
        if (GameCanvas.isPointerDown[0] && GameCanvas.isPoint(x, y, w, h, 0))
        {
            this.isSelect = true;
            this.isSelectByPointer = true;
        }
        else if (this.isSelectByPointer)
        {
            this.isSelect = false;
            this.isSelectByPointer = false;
        }
    }

    /// <summary>
    /// Highlights the button while pointer 0 holds it, and performs it on a tap (a release
    /// without a drag) inside it. The tap is used up, so nothing under the button takes it too.
    /// </summary>
    public void updatePointer()
    {
        int x = this.xCmd - this.dxScroll;
        this.updateFocusCmd(x, this.yCmd, this.wBtn, this.hBtn);
        if (GameCanvas.isPointSelect(x, this.yCmd, this.wBtn, this.hBtn, 0))
        {
            GameCanvas.isPointerSelect[0] = false;
            this.perform();
        }
    }

    public void paint(mGraphics g, int x, int y)
    {
        if (this.isPaintButton)
        {
            AvMain.paintbutton(g, x, y, this.wBtn, this.hBtn, this.isSelect ? 1 : 0);
        }
        if (this.typePaint == 1 && this.fraImage != null)
        {
            this.paintImage(g, x, y, 1);
        }
        this.paintCaption(g, x, y, this.wBtn, this.hBtn);
    }

    /// <summary>
    /// Draws the caption, each line centred in the w x h box (with the countdown of
    /// set_timeCanClick, greyed while the button cannot be chosen), or the icon of setFraCaption
    /// with the caption beside it, the pair centred.
    /// </summary>
    public void paintCaption(mGraphics g, int x, int y, int w, int h)
    {
        if (!this.isPaintCaption && this.fraCaption == null)
        {
            return;
        }
        string text = this.isPaintCaption ? this.getCaptionPaint() : string.Empty;
        int xCenter = x + w / 2;
        int dy = this.isSelect ? 1 : 0;
        mFont font = this.isCanClick() ? mFont.tahoma_7b_white : mFont.tahoma_7b_brown;
        if (this.fraCaption != null)
        {
            int yIcon = y + (h - this.fraCaption.frameHeight) / 2 + this.dyCaption + dy;
            AvMain.paintIconString(g, text, font, this.fraCaption, this.nFrameCaption, this.beginFrameCaption, xCenter + this.dxCaption, yIcon, 2, this.w2wCaption, mFont.tahoma_7b_black);
            return;
        }
        string[] lines = text.Split('\n');
        int hLine = font.getHeight();
        int yLine = y + (h - lines.Length * hLine) / 2 + dy;
        for (int i = 0; i < lines.Length; i++)
        {
            if (font == mFont.tahoma_7b_white)
            {
                mFont.tahoma_7b_black.drawString(g, lines[i], xCenter + 1, yLine + i * hLine + 1, 2);
            }
            font.drawString(g, lines[i], xCenter, yLine + i * hLine, 2);
        }
    }

    /// <summary>
    /// Draws only the frame image of setPos_FraCaption; while the button is selected the frame
    /// dFrame further on, when the strip has it.
    /// </summary>
    public void paintImage(mGraphics g, int x, int y, int dFrame)
    {
        int frame = this.beginFrameImage;
        if (this.isSelect && dFrame < this.nFrameImage)
        {
            frame += dFrame;
        }
        this.fraImage.drawFrame(frame, x, y, 0, g);
    }

    /// <summary>
    /// Draws the icon of setPos_OnlyIcon in its w x h box: align 0 at the left, 1 at the right, 2
    /// centred. isFocus shows the focus icon as if pressed.
    /// </summary>
    public void paintIcon(mGraphics g, int x, int y, bool isFocus, int align)
    {
        if (this.isPaintBg)
        {
            g.drawImage(iCommand.imgBtnBg_0, x + this.wBtn / 2, y + this.hBtn / 2, mGraphics.HCENTER | mGraphics.VCENTER);
        }
        bool isLight = isFocus || this.isSelect || this.isInverse;
        FrameImage fra = isLight ? this.iconFocus : this.icon;
        int frame = isLight ? this.frameIconFocus : this.frameIcon;
        int d = this.isSelect ? this.dFocus : 0;
        int xIcon = x + (this.wBtn - fra.frameWidth) / 2;
        if (align == 0)
        {
            xIcon = x;
        }
        else if (align == 1)
        {
            xIcon = x + this.wBtn - fra.frameWidth;
        }
        fra.drawFrame(frame, xIcon + d, y + (this.hBtn - fra.frameHeight) / 2 + d, 0, g);
    }

    /// <summary>
    /// Draws the button frame and its caption, without icons: the text starts dxText pixels in and
    /// is aligned 0 left, 1 right or 2 centred in the rest of the button.
    /// </summary>
    public void paintOnlyCaption(mGraphics g, int x, int y, int dxText, int align)
    {
        AvMain.paintbutton(g, x, y, this.wBtn, this.hBtn, this.isSelect ? 1 : 0);
        int xText = x + dxText + (this.wBtn - dxText) / 2;
        if (align == 0)
        {
            xText = x + dxText + 4;
        }
        else if (align == 1)
        {
            xText = x + this.wBtn - 4;
        }
        AvMain.Font3dWhite(g, this.caption, xText, y + this.hBtn / 2 + (this.isSelect ? 1 : 0), align);
    }

    private string getCaptionPaint()
    {
        int second = this.getSecondLeft();
        if (this.isPaintTime && second > 0)
        {
            return this.caption + " (" + second + ")";
        }
        return this.caption;
    }

    private bool isCanClick()
    {
        return this.getSecondLeft() <= 0 && Player.Chestgem >= this.gemCanClick;
    }

    /// <summary>
    /// Whole seconds until the button can be chosen, rounded up. When the wait is over the
    /// caption waiting for it takes the button.
    /// </summary>
    private int getSecondLeft()
    {
        if (this.timeCanClick == 0)
        {
            return 0;
        }
        long left = this.timeCanClick - mSystem.currentTimeMillis();
        if (left > 0)
        {
            return (int)((left + 999) / 1000);
        }
        this.timeCanClick = 0;
        if (this.captionAfterTime != null)
        {
            this.caption = this.captionAfterTime;
            this.captionAfterTime = null;
        }
        return 0;
    }
}
