/// <summary>
/// Plain data holder for an x and y position, with optional follow, damage and count fields; owner,
/// HP and index start at -1.
/// </summary>
public class MyPosition
{
    public int x;
    public int y;
    public int dame;
    public MyPosition(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
    public MyPosition(int x, int y, int fol)
    {
        this.x = x;
        this.y = y;
        this.follow = (sbyte)fol;
    }
    public int owner = -1;
    public int HP = -1;
    public short index = -1;
    public sbyte follow;
    public sbyte count;
    public sbyte catalory;
    public MyPosition()
    {
    }
}
