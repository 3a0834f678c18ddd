/// <summary>
/// Tile codes of the map that characters test against, the same codes LoadMap stores per cell.
/// </summary>
public class Tile
{
    /// <summary>
    /// A ladder cell: characters climb it with up and down and can stand on its top.
    /// </summary>
    public const int CLIMB = LoadMap.T_MAP_Ladder;
}
