/// <summary>
/// A general moving point: the particles and projectiles of effects, the coins of a dropped item,
/// the jars of the lucky jar, map exits, server alerts and other small records. x and y are pixels
/// (some effects keep them scaled by 1000), vx and vy the step added each update, f the age in
/// updates. Fields that a use does not need stay at their defaults.
/// </summary>
public class Point
{
    public int x;

    public int y;

    public int x1000;

    public int y1000;

    public int x2;

    public int y2;

    public int toX;

    public int toY;

    public float vx;

    public float vy;

    public int v;

    public int va;

    public int vMax;

    public int f;

    public int fRe;

    public int fSmall;

    public int ftam;

    public int frame;

    public int maxframe;

    public int num_per_frame = 1;

    public int dir;

    public int dirThrow;

    public int idir;

    public int dis;

    public int goc;

    public int gocT_Arc;

    public int h;

    public int levelPaint;

    public int color;

    public short id;

    public sbyte type;

    public long time;

    public long timecount;

    public bool isChange;

    public bool isPaint = true;

    public bool isRemove;

    public bool isSmall;

    public string name;

    public string info;

    public FrameImage fraImgEff;

    public MainObject objFocus;

    public Item_Drop itemDrop;

    /// <summary>
    /// Corners of the lightning bolt made by createLighting, and of its side branch; null until a
    /// bolt is made.
    /// </summary>
    private mVector vecLight;

    private mVector vecLightSub;

    public Point()
    {
    }

    public Point(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    /// <summary>
    /// A point at (x, y), whole pixels of which are kept, heading at angle goc (degrees).
    /// </summary>
    public Point(float x, float y, int goc)
    {
        this.x = (int)x;
        this.y = (int)y;
        this.goc = goc;
    }

    /// <summary>
    /// One step of (vx, vy), and one more update of age.
    /// </summary>
    public void update()
    {
        this.update_not_f();
        this.f++;
    }

    public void update_not_f()
    {
        this.x += (int)this.vx;
        this.y += (int)this.vy;
    }

    /// <summary>
    /// Steps at most vx pixels across and vy pixels down toward (toX, toY), landing on it exactly.
    /// </summary>
    public void autoMoveTo_XY(int vx, int vy, int toX, int toY)
    {
        this.x = Point.stepTo(this.x, toX, vx);
        this.y = Point.stepTo(this.y, toY, vy);
    }

    /// <summary>
    /// Aims at (toX, toY) with speed v: sets the step (vx, vy) along the angle CRes gives, and
    /// keeps the angle in gocT_Arc.
    /// </summary>
    public void create_Arrow(int v)
    {
        this.v = v;
        this.gocT_Arc = CRes.angle(this.toX - this.x, this.toY - this.y);
        this.vx = CRes.cos(this.gocT_Arc) * v / 1000;
        this.vy = CRes.sin(this.gocT_Arc) * v / 1000;
    }

    /// <summary>
    /// One step toward (toX, toY) at the speed of the current step (v when that is set, else the
    /// larger of |vx| and |vy|), landing on it exactly once it is within one step.
    /// </summary>
    public void moveTo_xy(int toX, int toY)
    {
        int dx = toX - this.x;
        int dy = toY - this.y;
        int speed = this.v > 0 ? this.v : (int)System.Math.Max(CRes.abs(this.vx), CRes.abs(this.vy));
        if (speed < 1)
        {
            speed = 1;
        }
        if (CRes.abs(dx) <= speed && CRes.abs(dy) <= speed)
        {
            this.x = toX;
            this.y = toY;
            return;
        }
        // The longer axis moves the whole speed, the other its share, so the point always closes in.
        int far = System.Math.Max(CRes.abs(dx), CRes.abs(dy));
        this.x += dx * speed / far;
        this.y += dy * speed / far;
    }

    /// <summary>
    /// Makes a lightning bolt from (x0, y0) to (x1, y1), replacing the one before; see
    /// makeLighting for isBranch and range.
    /// </summary>
    public void createLighting(int x0, int y0, int x1, int y1, bool isBranch, int range)
    {
        if (this.vecLight == null)
        {
            this.vecLight = new mVector("Point vecLight");
            this.vecLightSub = new mVector("Point vecLightSub");
        }
        Point.makeLighting(this.vecLight, this.vecLightSub, x0, y0, x1, y1, isBranch, range);
    }

    public void paintLighting(mGraphics g, int color, int color2)
    {
        if (this.vecLight != null)
        {
            Point.drawLighting(g, this.vecLight, this.vecLightSub, color, color2);
        }
    }

    /// <summary>
    /// Takes the bolt away, so paintLighting draws nothing until the next createLighting.
    /// </summary>
    public void resetLightting()
    {
        if (this.vecLight != null)
        {
            this.vecLight.removeAllElements();
            this.vecLightSub.removeAllElements();
        }
    }

    /// <summary>
    /// pos moved toward to by at most |v| (at least 1) pixels, landing on to exactly.
    /// </summary>
    internal static int stepTo(int pos, int to, int v)
    {
        int d = to - pos;
        int step = CRes.abs(v);
        if (step < 1)
        {
            step = 1;
        }
        if (CRes.abs(d) <= step)
        {
            return to;
        }
        return d > 0 ? pos + step : pos - step;
    }

    /// <summary>
    /// Fills vec with the corners of a zigzag bolt from (x0, y0) to (x1, y1): a corner every
    /// range/2 pixels, each pushed up to range/4 pixels off the straight line. With isBranch, sub
    /// gets a short fork of three corners leaving the bolt at a middle corner, 45 degrees off its
    /// course. Both lists are emptied first.
    /// </summary>
    internal static void makeLighting(mVector vec, mVector sub, int x0, int y0, int x1, int y1, bool isBranch, int range)
    {
        vec.removeAllElements();
        sub.removeAllElements();
        int step = range / 2 < 2 ? 2 : range / 2;
        int jitter = range / 4 < 1 ? 1 : range / 4;
        int n = CRes.distance(x0, y0, x1, y1) / step + 1;
        int angle = CRes.angle(x1 - x0, y1 - y0);
        for (int i = 0; i <= n; i++)
        {
            Point p = new Point(x0 + (x1 - x0) * i / n, y0 + (y1 - y0) * i / n);
            if (i > 0 && i < n)
            {
                int off = CRes.random_Am_0(jitter + 1);
                p.x += CRes.cos(angle + 90) * off / 1000;
                p.y += CRes.sin(angle + 90) * off / 1000;
            }
            vec.addElement(p);
        }
        if (isBranch && n > 1)
        {
            Point from = (Point)vec.elementAt(1 + CRes.random(n - 1));
            int branchAngle = angle + (CRes.random(2) == 0 ? 45 : -45);
            Point last = new Point(from.x, from.y);
            sub.addElement(last);
            for (int i = 0; i < 3; i++)
            {
                Point p = new Point(last.x + CRes.cos(branchAngle) * step / 2000, last.y + CRes.sin(branchAngle) * step / 2000);
                p.x += CRes.random_Am_0(jitter / 2 + 1);
                p.y += CRes.random_Am_0(jitter / 2 + 1);
                sub.addElement(p);
                last = p;
            }
        }
    }

    /// <summary>
    /// Draws the bolt in color with a one-pixel core of color2 beside it, and the branch in color.
    /// </summary>
    internal static void drawLighting(mGraphics g, mVector vec, mVector sub, int color, int color2)
    {
        g.setColor(color);
        Point.drawPolyline(g, vec, 1);
        Point.drawPolyline(g, sub, 0);
        g.setColor(color2);
        Point.drawPolyline(g, vec, 0);
    }

    private static void drawPolyline(mGraphics g, mVector vec, int dx)
    {
        for (int i = 1; i < vec.size(); i++)
        {
            Point a = (Point)vec.elementAt(i - 1);
            Point b = (Point)vec.elementAt(i);
            g.drawLine(a.x + dx, a.y, b.x + dx, b.y);
        }
    }
}
