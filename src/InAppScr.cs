/// <summary>
/// Shows a grid of gem packs and starts a store purchase for the selected one. The constructor
/// builds one Point per entry of Lang.google_listGems, with name drawn beside a money icon and info
/// drawn in a bottom band. It then computes the row count and calls setScreen to size and center
/// the dialog and place the buy and close commands. The selection lives in select and is moved by
/// arrow keys in updatekey or by tapping a cell in updatePointer, and paint highlights it with a
/// blinking fill. The buy command passes google_productIds at the selection's index to
/// makePurchase, so that array must follow the same order as google_listGems.
/// </summary>
public class InAppScr : MainScreen
{
    private int xDia;
    private int yDia;
    private int wDia;
    private int hDia;
    private int wGift;
    /// <summary>
    /// Columns per row. It is 3 at construction and setScreen lowers it when the screen is narrow.
    /// </summary>
    private int numw;
    /// <summary>
    /// Row count used only by updatekey to bound downward moves. It is computed once in the
    /// constructor, with numw 3.
    /// </summary>
    private int numh;
    private int w2c;
    /// <summary>
    /// Static and shared by every instance. The constructor fills it from Lang.google_listGems, and
    /// paint casts each element to Point.
    /// </summary>
    public static mVector vecInApp = new mVector();
    /// <summary>
    /// Index of the highlighted pack, also used as the product-id index for makePurchase. updatekey
    /// clamps it to the last item index.
    /// </summary>
    private int select;
    public ListNew list;
    private iCommand cmdClose;
    private iCommand cmdBuy;

    public InAppScr()
    {
        this.cmdClose = new iCommand(Lang.close, -1, this);
        this.cmdBuy = new iCommand(Lang.buy, 0, this);
        this.wGift = 40;
        this.w2c = 3;
        this.wDia = MotherCanvas.hw;
        this.hDia = MotherCanvas.hh;
        this.xDia = MotherCanvas.hw - this.wDia / 2;
        this.yDia = MotherCanvas.hh - this.hDia / 2;
        this.name = Lang.gem;
        InAppScr.vecInApp = new mVector();
        for (int i = 0; i < Lang.google_listGems.Length; i++)
        {
            Point point = new Point();
            point.name = Lang.google_listGems[i][0];
            point.info = Lang.google_listGems[i][1];
            InAppScr.vecInApp.addElement(point);
        }
        // The row count is the ceiling of size/3, forced to at least 1. For example, 7 entries
        // give 7/3 + 1 = 3 rows, and no entries give 1.
        this.numw = 3;
        this.numh = ((InAppScr.vecInApp.size() % this.numw == 0) ? (InAppScr.vecInApp.size() / this.numw) : (InAppScr.vecInApp.size() / this.numw + 1));
        this.numh = ((this.numh >= 1) ? this.numh : 1);
        this.setScreen(InAppScr.vecInApp);
        this.select = 0;
    }

    public override void Show()
    {
        base.Show();
        GameMidlet.handleAllMessage();
    }

    /// <summary>
    /// Uses the same sizing as the other grid, but with no label line per row and 10 pixels of
    /// horizontal padding. For numw 3 the width is 3*(40+3)+10-3 = 136. A null vector leaves
    /// everything unchanged.
    /// </summary>
    public void setScreen(mVector vec)
    {
        if (vec == null)
        {
            return;
        }
        InAppScr.vecInApp = vec;
        this.wDia = this.numw * (this.wGift + this.w2c) + 10 - this.w2c;
        int numh = InAppScr.vecInApp.size() / this.numw + ((InAppScr.vecInApp.size() % this.numw <= 0) ? 0 : 1);
        this.hDia = 20 + this.w2c + numh * (this.wGift + this.w2c) + 2;
        if (this.wDia > MotherCanvas.w)
        {
            this.wDia = MotherCanvas.w;
            // On a narrow screen numw becomes the number of 43-pixel columns that fit, and the row
            // count and height are recomputed with it.
            this.numw = (this.wDia + this.w2c - 8) / (this.wGift + this.w2c);
            numh = InAppScr.vecInApp.size() / this.numw + ((InAppScr.vecInApp.size() % this.numw <= 0) ? 0 : 1);
            this.hDia = 20 + this.w2c + numh * (this.wGift + this.w2c) + 2;
        }
        // If the grid plus one button row does not fit, the dialog takes the full screen height
        // and a ListNew scrolls the overflow. Its maximum scroll is the grid height minus the
        // visible area below the title band.
        if (this.hDia > MotherCanvas.h - (iCommand.hButtonCmd + 3))
        {
            this.hDia = MotherCanvas.h;
            int maxHList = numh * (this.wGift + this.w2c) - this.hDia + (20 + this.w2c);
            this.list = new ListNew(this.xDia, this.yDia, this.wDia, this.hDia - (20 + this.w2c), 0, 0, maxHList, true);
        }
        this.xDia = MotherCanvas.hw - this.wDia / 2;
        this.yDia = MotherCanvas.hh - this.hDia / 2;
        // Key devices get soft-key slots. Touch devices get buy centered under the dialog and
        // close drawn as a frame 5 pixels inside the top-right corner.
        if (!GameCanvas.isTouch)
        {
            base.right = this.cmdClose;
            base.center = this.cmdBuy;
        }
        else
        {
            this.cmdBuy.setPosBtn(this.xDia + this.wDia / 2 - iCommand.wButtonCmd / 2, this.yDia + this.hDia, iCommand.wButtonCmd, iCommand.hButtonCmd, this.cmdBuy.caption);
            this.cmdClose.setPosBtn(this.xDia + this.wDia - iCommand.wButtonCmd, this.yDia + this.hDia, iCommand.wButtonCmd, iCommand.hButtonCmd, this.cmdClose.caption);
            int cx = this.xDia + this.wDia - PaintInfoGameScreen.fraCloseMenu.frameWidth - 5;
            int cy = this.yDia + 5;
            this.cmdClose.setPos_FraCaption(cx, cy, string.Empty, PaintInfoGameScreen.fraCloseMenu, 2, 0);
            this.cmdClose.set_isPaint_Button(false);
            this.cmdClose.set_isPaint_Caption(false);
            this.cmdClose.typePaint = 1;
        }
    }

    public override void update()
    {
        GameCanvas.game.update();
        base.update();
        if (this.list != null)
        {
            this.list.moveCamera();
        }
    }

    /// <summary>
    /// Treats select as a cell in a numw-wide grid. Key 2 moves one column back and key 0 one
    /// column forward, both within the row. Key 1 moves one row up and key 3 one row down, within
    /// numh rows. With numw 3, select 4 is column 1, row 1, and key 1 moves it to 1.
    /// </summary>
    public override void updatekey()
    {
        base.updatekey();
        bool hasMove = false;
        int sl = this.select % this.numw;
        int sh = this.select / this.numw;
        if (GameCanvas.keyMove(2))
        {
            if (sl > 0)
            {
                this.select--;
            }
            GameCanvas.clearKeyMove(2);
            hasMove = true;
        }
        else if (GameCanvas.keyMove(0))
        {
            if (sl < this.numw - 1)
            {
                this.select++;
            }
            GameCanvas.clearKeyMove(0);
            hasMove = true;
        }
        else if (GameCanvas.keyMove(1))
        {
            if (sh > 0)
            {
                this.select -= this.numw;
            }
            GameCanvas.clearKeyMove(1);
            hasMove = true;
        }
        else if (GameCanvas.keyMove(3))
        {
            // A selection of -1 becomes the first cell on a downward move.
            if (this.select == -1)
            {
                this.select = 0;
            }
            else if (sh < this.numh - 1)
            {
                this.select += this.numw;
            }
            GameCanvas.clearKeyMove(3);
            hasMove = true;
        }
        // The clamp covers a downward move into a partial last row. With 7 items, select 5 moved
        // down gives 8, which is clamped to 6.
        if (this.select < 0)
        {
            this.select = 0;
        }
        if (this.select > InAppScr.vecInApp.size() - 1)
        {
            this.select = InAppScr.vecInApp.size() - 1;
        }
        if (hasMove)
        {
        }
    }

    /// <summary>
    /// On touch, buy is polled only while GameCanvas.currentDialog is null. On key devices the
    /// center soft key is reassigned to buy on every call.
    /// </summary>
    public override void updatePointer()
    {
        base.updatePointer();
        int tmy = 0;
        if (GameCanvas.isTouch)
        {
            if (GameCanvas.currentDialog == null)
            {
                this.cmdBuy.updatePointer();
            }
            this.cmdClose.updatePointer();
        }
        else
        {
            base.center = this.cmdBuy;
        }
        if (this.list != null)
        {
            tmy = this.list.cmx;
            if (GameCanvas.isPoint(this.xDia, 0, this.wDia, MotherCanvas.h, 0))
            {
                this.list.update_Pos_UP_DOWN();
            }
        }
        if (GameCanvas.isPointSelect(this.xDia + 5, this.yDia + 20 + this.w2c, this.wDia - 10, this.hDia - 28, 0))
        {
            // Maps a tap to a cell. The column is the x offset divided by the 43-pixel pitch, and
            // the row is the y offset plus the list's cmx divided by the same pitch. A tap 50 px
            // right and 60 px down from the grid origin, with no scroll, gives 1 + 1*3 = 4.
            // Indices outside the item range are ignored.
            int tam = (GameCanvas.px[0] - (this.xDia + 5)) / (this.wGift + this.w2c) + (GameCanvas.py[0] - (this.yDia + 20 + this.w2c) + tmy) / (this.wGift + this.w2c) * this.numw;
            int n = InAppScr.vecInApp.size();
            if (tam >= 0 && tam < n && tam != this.select)
            {
                this.select = tam;
            }
        }
    }

    /// <summary>
    /// Cell i is placed in column i % numw and row i / numw, matching setScreen. The selected cell
    /// gets the same two-color blink as the other grid before the texts are drawn on top.
    /// </summary>
    public override void paint(mGraphics g)
    {
        GameCanvas.game.paint(g);
        base.paint(g);
        AvMain.paintTab_menu(g, this.xDia, this.yDia, this.wDia, this.hDia, true);
        g.setColor(MainScreen.color_brown_yellow);
        g.fillRoundRect(this.xDia + 15, this.yDia + 5, this.wDia - 30, 16, 4, 4);
        mFont.tahoma_7b_black.drawString(g, this.name, this.xDia + this.wDia / 2, this.yDia + 8, 2);
        g.setClip(this.xDia + 5, this.yDia + 20 + this.w2c, this.wDia - 10, this.hDia - 28);
        if (this.list != null)
        {
            g.translate(0, -this.list.cmx);
        }
        for (int i = 0; i < InAppScr.vecInApp.size(); i++)
        {
            Point itemGem = (Point)InAppScr.vecInApp.elementAt(i);
            if (itemGem != null)
            {
                int xStart = this.xDia + (this.wDia - this.numw * (this.wGift + this.w2c)) / 2 + 2;
                int x = xStart + i % this.numw * (this.wGift + this.w2c);
                int y = this.yDia + 20 + this.w2c + i / this.numw * (this.wGift + this.w2c);
                g.setColor(MainScreen.color_brown_dark);
                g.fillRoundRect(x, y, this.wGift, this.wGift, 4, 4);
                // wPrice is the icon width plus the text width plus 1, so the icon and name are
                // centered together in the cell.
                int wPrice = AvMain.fra_Money.frameWidth + mFont.small_white.getWidth(itemGem.name) + 1;
                int xPrice = x + this.wGift / 2 - wPrice / 2;
                int yPrice = y + 5;
                int xInfo = x + this.wGift / 2 + 2;
                int yInfo = y + this.wGift - 9;
                if (this.select == i)
                {
                    g.setColor(MainScreen.color_yellow_lemon);
                    g.fillRoundRect(x, y, this.wGift, this.wGift, 4, 4);
                    if (GameCanvas.gameTick % 20 < 12)
                    {
                        g.setColor(6632731);
                    }
                    else
                    {
                        g.setColor(MainScreen.color_brown_light);
                    }
                    g.fillRoundRect(x + 1, y + 1, this.wGift - 2, this.wGift - 2, 4, 4);
                }
                g.setColor(MainScreen.color_brown);
                g.fillRoundRect(x + 1, yInfo - 1, this.wGift - 2, 9, 4, 4);
                AvMain.fra_Money.drawFrame(1, xPrice, yPrice, 0, g);
                mFont.small_white.drawString(g, itemGem.name, xPrice + AvMain.fra_Money.frameWidth + 1, yPrice + 1, 0);
                mFont.small_yellow.drawString(g, itemGem.info, xInfo, yInfo, 2);
            }
        }
        // The transform is reset so the buttons are drawn outside the scrolled, clipped grid.
        GameCanvas.resetTrans(g);
        if (GameCanvas.isTouch)
        {
            if (GameCanvas.currentDialog == null)
            {
                this.cmdBuy.paint(g, this.cmdBuy.cmx, this.cmdBuy.cmy);
            }
            this.cmdClose.paint(g, this.cmdClose.cmx, this.cmdClose.cmy);
        }
    }

    /// <summary>
    /// Index -1 shows the game screen in place of this one. Index 0 starts a purchase for
    /// google_productIds[select] and opens a waiting dialog.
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
                GameMidlet.makePurchase(GameMidlet.google_productIds[this.select]);
                GameCanvas.Start_Waiting_DiaLog(Lang.pleaseWaiting, false);
                break;
        }
    }
}
