/// <summary>
/// A pointer position: GameCanvas keeps the last drag points, each with the pointer index that
/// made it.
/// </summary>
public class Position
{
    public int x;

    public int y;

    public int index;

    public Position(int x, int y, int index)
    {
        this.x = x;
        this.y = y;
        this.index = index;
    }
}
