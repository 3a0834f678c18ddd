using System;

/// <summary>
/// A thin scroll bar in the 3 pixels left of x, from y down h pixels: a track in the given colour
/// and a lighter thumb whose length and place follow the list's scroll (setYScrool).
/// </summary>
public class ScrollNew
{
    private int x;

    private int y;

    private int h;

    private int color;

    private int cmy;

    private int cmyLim;

    public void setInfo(int x, int y, int h, int color)
    {
        this.x = x;
        this.y = y;
        this.h = h;
        this.color = color;
    }

    public void setYScrool(int cmy, int cmyLim)
    {
        this.cmy = cmy;
        this.cmyLim = cmyLim;
    }

    /// <summary>
    /// Draws nothing when there is nothing to scroll.
    /// </summary>
    public void paint(mGraphics g)
    {
        if (this.cmyLim <= 0 || this.h <= 0)
        {
            return;
        }
        g.setColor(this.color);
        g.fillRect(this.x - 3, this.y, 2, this.h);
        int hThumb = Math.Max(10, this.h * this.h / (this.h + this.cmyLim));
        if (hThumb > this.h)
        {
            hThumb = this.h;
        }
        int cm = Math.Max(0, Math.Min(this.cmy, this.cmyLim));
        g.setColor(AvMain.color_yellow_lemon);
        g.fillRect(this.x - 3, this.y + (this.h - hThumb) * cm / this.cmyLim, 2, hThumb);
    }
}
