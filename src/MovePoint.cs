/// <summary>
/// One position in an object's move queue (MainObject.vecMove), as the server sent it.
/// </summary>
public class MovePoint
{
    public int toX;

    public int toY;

    /// <summary>
    /// The move type reported with the point (PlayerFake.WALK, PlayerFake.IN_CLIMB, or one of
    /// the in-air types).
    /// </summary>
    public sbyte typeMove;

    public MovePoint(int toX, int toY, sbyte typeMove)
    {
        this.toX = toX;
        this.toY = toY;
        this.typeMove = typeMove;
    }
}
