/// <summary>
/// Move types a character reports with each position (GlobalService.player_move) and that other
/// clients replay from their move queue (MovePoint.typeMove).
/// </summary>
public class PlayerFake
{
    /// <summary>
    /// Walking or standing on the ground.
    /// </summary>
    public const sbyte WALK = 0;

    /// <summary>
    /// On a ladder.
    /// </summary>
    public const sbyte IN_CLIMB = 3;
}
