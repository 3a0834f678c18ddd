/// <summary>
/// A moving line segment of Effect_End's star and light bursts: ends (x0, y0) and (x1, y1) and
/// step (vx, vy), all in thousandths of a pixel as the caller gives them. The caller also keeps
/// its drawing state here: type, the frame image and frame sequence, the delay fRe and the age f.
/// </summary>
public class Line
{
    public int x0;

    public int y0;

    public int x1;

    public int y1;

    public int vx;

    public int vy;

    public bool is2Line;

    public int type;

    public int f;

    public int fRe;

    public int[] frame;

    public FrameImage fraImgEff;

    public void setLine(float x0, float y0, float x1, float y1, float vx, float vy, bool is2Line)
    {
        this.x0 = (int)x0;
        this.y0 = (int)y0;
        this.x1 = (int)x1;
        this.y1 = (int)y1;
        this.vx = (int)vx;
        this.vy = (int)vy;
        this.is2Line = is2Line;
    }

    /// <summary>
    /// Moves both ends one step and ages the line by one update.
    /// </summary>
    public void update()
    {
        this.update_not_F();
        this.f++;
    }

    public void update_not_F()
    {
        this.x0 += this.vx;
        this.y0 += this.vy;
        this.x1 += this.vx;
        this.y1 += this.vy;
    }
}
