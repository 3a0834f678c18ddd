using System;

/// <summary>
/// The scroll of a list shown in the rectangle (x, y, w, h): cmx is how far it is scrolled (down,
/// or right for a sideways list), from 0 to cmxLim. A drag that starts inside the rectangle moves
/// it with the pointer; let go, it runs on at the drag's last speed and slows down. setToX asks
/// for a position that moveCamera then eases to, one step a frame.
/// </summary>
public class ListNew
{
    public int x;

    public int y;

    public int w;

    public int h;

    public int cmx;

    public int cmxLim;

    /// <summary>
    /// True while a press that began inside the list is held.
    /// </summary>
    public bool pointerIsDowning;

    private int cmtoX;

    /// <summary>
    /// setToX eases there (key navigation) when true, and jumps there when false.
    /// </summary>
    private bool isUpdateKey;

    private bool isDragging;

    private int pDrag;

    private int pLast;

    private int cmxDrag;

    /// <summary>
    /// Speed, in pixels a frame, that the list keeps after a drag.
    /// </summary>
    private int vScroll;

    public ListNew()
    {
    }

    public ListNew(int x, int y, int w, int h, int cmx, int cmtoX, int cmxLim, bool updateKey)
    {
        this.updatePos(x, y, w, h);
        this.cmx = cmx;
        this.cmtoX = cmtoX;
        this.setMaxCamera(cmxLim);
        this.isUpdateKey = updateKey;
    }

    public void updatePos(int x, int y, int w, int h)
    {
        this.x = x;
        this.y = y;
        this.w = w;
        this.h = h;
    }

    /// <summary>
    /// A limit below 0 (the content fits) leaves nothing to scroll.
    /// </summary>
    public void setMaxCamera(int cmxLim)
    {
        this.cmxLim = Math.Max(0, cmxLim);
    }

    public void setToX(int x)
    {
        this.cmtoX = Math.Max(0, Math.Min(x, this.cmxLim));
        this.vScroll = 0;
        if (!this.isUpdateKey)
        {
            this.cmx = this.cmtoX;
        }
    }

    public void resetList()
    {
        this.cmx = 0;
        this.cmtoX = 0;
        this.vScroll = 0;
        this.pointerIsDowning = false;
        this.isDragging = false;
    }

    /// <summary>
    /// One frame of movement: the speed left by a drag carries the aim on (a tenth less each
    /// frame, stopping at either end), and cmx goes a third of the way to the aim.
    /// </summary>
    public void moveCamera()
    {
        if (this.pointerIsDowning)
        {
            return;
        }
        if (this.vScroll != 0)
        {
            this.cmtoX += this.vScroll;
            this.vScroll = this.vScroll * 9 / 10;
            if (this.cmtoX < 0 || this.cmtoX > this.cmxLim)
            {
                this.vScroll = 0;
            }
        }
        this.cmtoX = Math.Max(0, Math.Min(this.cmtoX, this.cmxLim));
        if (this.cmx != this.cmtoX)
        {
            int step = (this.cmtoX - this.cmx) / 3;
            if (step == 0)
            {
                step = this.cmtoX > this.cmx ? 1 : -1;
            }
            this.cmx += step;
        }
    }

    /// <summary>
    /// Drag with pointer 0 along y.
    /// </summary>
    public void update_Pos_UP_DOWN()
    {
        this.updateDrag(GameCanvas.py[0]);
    }

    /// <summary>
    /// Drag with pointer 0 along x.
    /// </summary>
    public void updatePos_LEFT_RIGHT()
    {
        this.updateDrag(GameCanvas.px[0]);
    }

    /// <summary>
    /// The list follows the pointer once GameCanvas counts the press as a drag (15 pixels), from
    /// where it was at that moment.
    /// </summary>
    private void updateDrag(int p)
    {
        if (GameCanvas.isPointerDown[0])
        {
            if (!this.pointerIsDowning)
            {
                if (!GameCanvas.isPointLast(this.x, this.y, this.w, this.h, 0))
                {
                    return;
                }
                this.pointerIsDowning = true;
                this.isDragging = false;
                this.vScroll = 0;
            }
            if (GameCanvas.isPointerMove[0])
            {
                if (!this.isDragging)
                {
                    this.isDragging = true;
                    this.pDrag = p;
                    this.pLast = p;
                    this.cmxDrag = this.cmx;
                }
                this.vScroll = this.pLast - p;
                this.pLast = p;
                this.cmx = this.cmtoX = Math.Max(0, Math.Min(this.cmxDrag + this.pDrag - p, this.cmxLim));
            }
        }
        else if (this.pointerIsDowning)
        {
            this.pointerIsDowning = false;
            if (!this.isDragging)
            {
                this.vScroll = 0;
            }
            this.isDragging = false;
        }
    }
}
