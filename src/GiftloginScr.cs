/// <summary>
/// Shows the items in the static vecGift as a centered grid of cells labelled with a day number
/// from 1 upward, and lets the user send one of two server requests or close the screen. setScreen
/// sizes the dialog from the item count and the screen size. When the grid is too tall, setScreen
/// also builds a ListNew to scroll it. setScreen then calls setNhanLai, which creates or drops the
/// extra command and binds every command to soft-key slots on key devices or to on-screen button
/// positions on touch devices. setNhan stores which cell is current and whether isNhanHomnay is
/// set, and update and paint read that state each frame. commandPointer maps command indices -1, 0,
/// 1 and 2 to closing the screen, nhanquahangngay(2), a confirmation dialog and nhanquahangngay(3).
/// </summary>
public class GiftloginScr : MainScreen
{
    /// <summary>
    /// Dialog rectangle in screen pixels. setScreen first computes the width and height, then
    /// centers the position on MotherCanvas.hw and hh.
    /// </summary>
    private int xDia;
    private int yDia;
    private int wDia;
    private int hDia;
    /// <summary>
    /// Side of one square item cell in pixels. It is also the column pitch together with w2c.
    /// </summary>
    private int wGift;
    /// <summary>
    /// Cells per grid row. It starts at 4 and setScreen lowers it when the dialog would be wider
    /// than the screen.
    /// </summary>
    private int numw;
    /// <summary>
    /// Gap in pixels between neighbouring cells, also added below the 20-pixel title band.
    /// </summary>
    private int w2c;
    /// <summary>
    /// Static, so every instance shares it. The constructor and setScreen replace it, and paint
    /// casts each element to MainItem.
    /// </summary>
    public static mVector vecGift = new mVector();
    /// <summary>
    /// Index of the current cell. Cells with a lower index paint as past, and the cell at exactly
    /// this index paints as current.
    /// </summary>
    private int numDaNhan;
    /// <summary>
    /// numNhanLai and maxnumNhanLai appear only in the confirmation text, shown as
    /// "numNhanLai/maxnumNhanLai".
    /// </summary>
    private int numNhanLai;
    private int maxnumNhanLai;
    /// <summary>
    /// Created only when the grid is taller than the allowed height. Its cmx is the vertical scroll
    /// offset used by paint.
    /// </summary>
    public ListNew list;
    private iCommand cmdClose;
    private iCommand cmdNhan;
    private iCommand cmdNhanLai;
    /// <summary>
    /// When true, the touch button cmdNhan is neither polled nor painted, update clears the center
    /// soft key, and the current cell loses its blinking highlight.
    /// </summary>
    public bool isNhanHomnay;
    /// <summary>
    /// When true, cmdNhanLai exists and past cells get the overlay only if their item's expire is
    /// 0.
    /// </summary>
    public bool isNhanLai;

    /// <summary>
    /// The half-screen size is only a placeholder. setScreen with a fresh empty vector gives numh
    /// 0, so wDia = 4*(40+3)+8-3 = 177 and hDia = 20+3+0+2 = 25. setNhan(false, 0) then makes cell
    /// 0 current.
    /// </summary>
    public GiftloginScr()
    {
        this.cmdClose = new iCommand(Lang.close, -1, this);
        this.cmdNhan = new iCommand(Lang.nhan, 0, this);
        this.wGift = 40;
        this.w2c = 3;
        this.wDia = MotherCanvas.hw;
        this.hDia = MotherCanvas.hh;
        this.xDia = MotherCanvas.hw - this.wDia / 2;
        this.yDia = MotherCanvas.hh - this.hDia / 2;
        this.name = Lang.quadangnhap;
        this.numw = 4;
        vecGift = new mVector();
        this.setScreen(GiftloginScr.vecGift, false, 0, 0);
        this.setNhan(false, 0);
    }

    /// <summary>
    /// Only stores state and changes no layout, so it can be called at any time. paint and update
    /// pick up the new values on the next frame.
    /// </summary>
    public void setNhan(bool isNhanHomnay, int numDaNhan)
    {
        this.isNhanHomnay = isNhanHomnay;
        this.numDaNhan = numDaNhan;
    }

    /// <summary>
    /// Creates a new cmdNhanLai with index 1 whenever isNhanLai is true, so any position set on the
    /// previous object is lost. The touch branch therefore lays out all buttons again. An exception
    /// during layout is swallowed, and the fields assigned before it keep their new values.
    /// </summary>
    public void setNhanLai(bool isNhanLai, int numNhanLai, int maxnumNhanLai)
    {
        try
        {
            this.isNhanLai = isNhanLai;
            this.numNhanLai = numNhanLai;
            this.maxnumNhanLai = maxnumNhanLai;
            if (this.isNhanLai)
            {
                this.cmdNhanLai = new iCommand(Lang.nhanBoSung, 1, this);
            }
            else
            {
                this.cmdNhanLai = null;
            }
            // Without touch, close takes the right soft key, cmdNhan the center key, and the extra
            // command the left key, or null when there is none.
            if (!GameCanvas.isTouch)
            {
                base.right = this.cmdClose;
                base.center = this.cmdNhan;
                if (this.cmdNhanLai != null)
                {
                    base.left = this.cmdNhanLai;
                }
                else
                {
                    base.left = null;
                }
            }
            else
            {
                if (this.cmdNhanLai != null)
                {
                    // With the extra command, it sits at the bottom-left just under the dialog
                    // edge (yDia + hDia), and cmdNhan sits at the bottom-right.
                    this.cmdNhanLai.setPosBtn(this.xDia, this.yDia + this.hDia, iCommand.wButtonCmd, iCommand.hButtonCmd, this.cmdNhanLai.caption);
                    this.cmdNhan.setPosBtn(this.xDia + this.wDia - iCommand.wButtonCmd, this.yDia + this.hDia, iCommand.wButtonCmd, iCommand.hButtonCmd, this.cmdNhan.caption);
                    this.cmdClose.setPosBtn(this.xDia + this.wDia - iCommand.wButtonCmd, this.yDia + this.hDia, iCommand.wButtonCmd, iCommand.hButtonCmd, this.cmdClose.caption);
                }
                else
                {
                    // Without the extra command, cmdNhan is centered horizontally under the
                    // dialog.
                    this.cmdNhan.setPosBtn(this.xDia + this.wDia / 2 - iCommand.wButtonCmd / 2, this.yDia + this.hDia, iCommand.wButtonCmd, iCommand.hButtonCmd, this.cmdNhan.caption);
                    this.cmdClose.setPosBtn(this.xDia + this.wDia - iCommand.wButtonCmd, this.yDia + this.hDia, iCommand.wButtonCmd, iCommand.hButtonCmd, this.cmdClose.caption);
                }
                // The close command is given the fraCloseMenu frame 5 pixels inside the top-right
                // corner, with button and caption painting switched off.
                int cx = this.xDia + this.wDia - PaintInfoGameScreen.fraCloseMenu.frameWidth - 5;
                int cy = this.yDia + 5;
                this.cmdClose.setPos_FraCaption(cx, cy, string.Empty, PaintInfoGameScreen.fraCloseMenu, 2, 0);
                this.cmdClose.set_isPaint_Button(false);
                this.cmdClose.set_isPaint_Caption(false);
                this.cmdClose.typePaint = 1;
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Returns without any change on a null vector. The width is numw cells plus 8 pixels of
    /// padding minus one trailing gap. The row count is the ceiling of size/numw: for example, 10
    /// items with numw 4 give 2 + 1 = 3 rows.
    /// </summary>
    public void setScreen(mVector vec, bool isNhanLai, int numNhanLai, int maxnumNhanLai)
    {
        if (vec == null)
        {
            return;
        }
        mSystem.println(">>>set screen: " + isNhanLai + "  " + numNhanLai + "/" + maxnumNhanLai);
        // Runs before xDia and yDia are recomputed, so the touch positions it sets use the old
        // rectangle. The block at the end of this method sets them again.
        this.setNhanLai(isNhanLai, numNhanLai, maxnumNhanLai);
        GiftloginScr.vecGift = vec;
        this.numw = 4;
        this.wDia = this.numw * (this.wGift + this.w2c) + 8 - this.w2c;
        int numh = GiftloginScr.vecGift.size() / this.numw + ((GiftloginScr.vecGift.size() % this.numw <= 0) ? 0 : 1);
        // Each row holds a cell, a gap and one line of the label font. The rows sit under the
        // 20+w2c title band, with a 2-pixel bottom margin.
        this.hDia = 20 + this.w2c + numh * (this.wGift + this.w2c + mFont.tahoma_7b_black.getHeight()) + 2;
        // When the grid is too wide, the dialog takes the full screen width and numw becomes the
        // number of 43-pixel columns that fit after padding. For example, a width of 150 gives
        // (150+3-8)/43 = 3 columns. Rows and height are then recomputed with the new numw.
        if (this.wDia > MotherCanvas.w)
        {
            this.wDia = MotherCanvas.w;
            this.numw = (this.wDia + this.w2c - 8) / (this.wGift + this.w2c);
            numh = GiftloginScr.vecGift.size() / this.numw + ((GiftloginScr.vecGift.size() % this.numw <= 0) ? 0 : 1);
            this.hDia = 20 + this.w2c + numh * (this.wGift + this.w2c + mFont.tahoma_7b_black.getHeight()) + 2;
        }
        // The height is capped to leave room for two button rows of hButtonCmd+3. Only in that
        // case is a ListNew built, with a maximum scroll equal to the full grid height minus the
        // capped height, plus the title band and 5 extra pixels.
        if (this.hDia > MotherCanvas.h - 2 * (iCommand.hButtonCmd + 3))
        {
            this.hDia = MotherCanvas.h - 2 * (iCommand.hButtonCmd + 3);
            int maxHList = numh * (this.wGift + this.w2c + mFont.tahoma_7b_black.getHeight()) - this.hDia + (20 + this.w2c) + 5;
            this.list = new ListNew(this.xDia, this.yDia, this.wDia, this.hDia - (20 + this.w2c), 0, 0, maxHList, true);
        }
        // Centering must come after the final width and height are known, and the button layout
        // below depends on it.
        this.xDia = MotherCanvas.hw - this.wDia / 2;
        this.yDia = MotherCanvas.hh - this.hDia / 2;
        if (!GameCanvas.isTouch)
        {
            base.right = this.cmdClose;
            base.center = this.cmdNhan;
            if (this.cmdNhanLai != null)
            {
                base.left = this.cmdNhanLai;
            }
            else
            {
                base.left = null;
            }
        }
        else
        {
            if (this.cmdNhanLai != null)
            {
                this.cmdNhanLai.setPosBtn(this.xDia, this.yDia + this.hDia, iCommand.wButtonCmd, iCommand.hButtonCmd, this.cmdNhanLai.caption);
                this.cmdNhan.setPosBtn(this.xDia + this.wDia - iCommand.wButtonCmd, this.yDia + this.hDia, iCommand.wButtonCmd, iCommand.hButtonCmd, this.cmdNhan.caption);
                this.cmdClose.setPosBtn(this.xDia + this.wDia - iCommand.wButtonCmd, this.yDia + this.hDia, iCommand.wButtonCmd, iCommand.hButtonCmd, this.cmdClose.caption);
            }
            else
            {
                this.cmdNhan.setPosBtn(this.xDia + this.wDia / 2 - iCommand.wButtonCmd / 2, this.yDia + this.hDia, iCommand.wButtonCmd, iCommand.hButtonCmd, this.cmdNhan.caption);
                this.cmdClose.setPosBtn(this.xDia + this.wDia - iCommand.wButtonCmd, this.yDia + this.hDia, iCommand.wButtonCmd, iCommand.hButtonCmd, this.cmdClose.caption);
            }
            int cx = this.xDia + this.wDia - PaintInfoGameScreen.fraCloseMenu.frameWidth - 5;
            int cy = this.yDia + 5;
            this.cmdClose.setPos_FraCaption(cx, cy, string.Empty, PaintInfoGameScreen.fraCloseMenu, 2, 0);
            this.cmdClose.set_isPaint_Button(false);
            this.cmdClose.set_isPaint_Caption(false);
            this.cmdClose.typePaint = 1;
        }
    }

    /// <summary>
    /// The game screen underneath updates first, then this screen, then the list scrolls. On touch
    /// devices the buttons are polled directly. On key devices the center soft key is cleared every
    /// frame once isNhanHomnay is set, so cmdNhan can no longer be chosen.
    /// </summary>
    public override void update()
    {
        GameCanvas.game.update();
        base.update();
        if (this.list != null)
        {
            this.list.moveCamera();
        }
        if (GameCanvas.isTouch)
        {
            if (!this.isNhanHomnay)
            {
                this.cmdNhan.updatePointer();
            }
            if (this.cmdNhanLai != null)
            {
                this.cmdNhanLai.updatePointer();
            }
            this.cmdClose.updatePointer();
        }
        else if (this.isNhanHomnay)
        {
            base.center = null;
        }
    }

    /// <summary>
    /// Drag scrolling applies only while the pointer is inside the dialog's horizontal span, over
    /// the full screen height.
    /// </summary>
    public override void updatePointer()
    {
        base.updatePointer();
        if (this.list != null && GameCanvas.isPoint(this.xDia, 0, this.wDia, MotherCanvas.h, 0))
        {
            this.list.update_Pos_UP_DOWN();
        }
    }

    /// <summary>
    /// Draws the game behind the dialog, then the panel, title strip and name. It then clips to the
    /// area below the title band and translates by -list.cmx, so the rows scroll inside the clip.
    /// </summary>
    public override void paint(mGraphics g)
    {
        GameCanvas.game.paint(g);
        base.paint(g);
        AvMain.paintTab_menu(g, this.xDia, this.yDia, this.wDia, this.hDia, true);
        g.setColor(MainScreen.color_brown_yellow);
        g.fillRoundRect(this.xDia + 15, this.yDia + 5, this.wDia - 30, 16, 4, 4);
        mFont.tahoma_7b_black.drawString(g, this.name, this.xDia + this.wDia / 2, this.yDia + 8, 2);
        g.setClip(this.xDia, this.yDia + 20 + this.w2c, this.wDia, this.hDia - 30);
        if (this.list != null)
        {
            g.translate(0, -this.list.cmx);
        }
        for (int i = 0; i < GiftloginScr.vecGift.size(); i++)
        {
            MainItem itemGift = (MainItem)GiftloginScr.vecGift.elementAt(i);
            if (itemGift != null)
            {
                // xStart centers the numw-column block inside wDia. Each cell's x follows its
                // column (i % numw) and its y follows its row (i / numw). With wDia 177 and numw
                // 4, xStart = xDia + (177-172)/2 + 2 = xDia + 4, and item 5 lands in column 1, row
                // 1.
                int xStart = this.xDia + (this.wDia - this.numw * (this.wGift + this.w2c)) / 2 + 2;
                int x = xStart + i % this.numw * (this.wGift + this.w2c);
                int y = this.yDia + 20 + this.w2c + i / this.numw * (this.wGift + this.w2c + mFont.tahoma_7b_black.getHeight());
                int yText = y - 2;
                // On PC the day label is drawn 2 pixels lower than on other platforms.
                if (GameCanvas.isPc())
                {
                    yText = y;
                }
                mFont.tahoma_7b_black.drawString(g, Lang.Day + " " + (i + 1), x + this.wGift / 2, yText, 2);
                int yIcon = y + mFont.tahoma_7b_black.getHeight() - 1;
                // The background shows the state. Cells before numDaNhan are dark. The cell at
                // numDaNhan blinks between two colors (12 of every 20 ticks, then 8) unless
                // isNhanHomnay is set, in which case it is plain light brown. Later cells are
                // light brown.
                if (i < this.numDaNhan)
                {
                    g.setColor(MainScreen.color_brown_dark);
                    g.fillRect(x, yIcon, this.wGift, this.wGift);
                }
                else if (i == this.numDaNhan)
                {
                    if (!this.isNhanHomnay)
                    {
                        g.setColor(MainScreen.color_yellow_lemon);
                        g.fillRect(x, yIcon, this.wGift, this.wGift);
                        if (GameCanvas.gameTick % 20 < 12)
                        {
                            g.setColor(6632731);
                        }
                        else
                        {
                            g.setColor(MainScreen.color_brown_light);
                        }
                        g.fillRect(x + 1, yIcon + 1, this.wGift - 2, this.wGift - 2);
                    }
                    else
                    {
                        g.setColor(MainScreen.color_brown_light);
                        g.fillRect(x, yIcon, this.wGift, this.wGift);
                    }
                }
                else
                {
                    g.setColor(MainScreen.color_brown_light);
                    g.fillRect(x, yIcon, this.wGift, this.wGift);
                }
                itemGift.paint(g, x, yIcon, this.wGift, true, true);
                // Only past cells can get the overlay. With isNhanLai set, a past item gets it
                // only when its expire is 0, so other past items are drawn without it.
                bool boo = false;
                if (i < this.numDaNhan)
                {
                    if (this.isNhanLai)
                    {
                        if (itemGift.expire == 0)
                        {
                            boo = true;
                        }
                    }
                    else
                    {
                        boo = true;
                    }
                }
                if (boo)
                {
                    AvMain.paintImgDeley(g, x, yIcon, this.wGift, this.wGift);
                }
            }
        }
        // The transform is reset before the buttons are drawn so they are neither clipped nor
        // scrolled with the grid.
        GameCanvas.resetTrans(g);
        if (GameCanvas.isTouch)
        {
            if (!this.isNhanHomnay)
            {
                this.cmdNhan.paint(g, this.cmdNhan.cmx, this.cmdNhan.cmy);
            }
            if (this.cmdNhanLai != null)
            {
                this.cmdNhanLai.paint(g, this.cmdNhanLai.cmx, this.cmdNhanLai.cmy);
            }
            this.cmdClose.paint(g, this.cmdClose.cmx, this.cmdClose.cmy);
        }
    }

    /// <summary>
    /// Index -1 shows the game screen in place of this one. Index 0 sends nhanquahangngay(2) and
    /// opens a waiting dialog. Index 1 sends nothing itself: it opens a dialog showing
    /// numNhanLai/maxnumNhanLai whose OK command has index 2 on this screen. Index 2 then sends
    /// nhanquahangngay(3).
    /// </summary>
    public override void commandPointer(int index, int subIndex)
    {
        base.commandPointer(index, subIndex);
        switch (index)
        {
            case -1:
                GameCanvas.game.Show();
                break;
            case 0:
                GlobalService.gI().nhanquahangngay(2);
                GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
                break;
            case 1:
            {
                mVector menu = new mVector("login check");
                iCommand cmd = new iCommand(Lang.ok, 2, this);
                menu.addElement(cmd);
                GameCanvas.Start_Normal_DiaLog(string.Concat(new string[]
                {
                    Lang.noti_Nhanlai,
                    " ",
                    this.numNhanLai.ToString(),
                    "/",
                    this.maxnumNhanLai.ToString(),
                    " ",
                    Lang.noti_Nhanlai2
                }), menu, true, false);
                break;
            }
            case 2:
                GlobalService.gI().nhanquahangngay(3);
                GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
                break;
        }
    }
}
