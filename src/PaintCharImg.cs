/// <summary>
/// Action codes of a character drawn from its parts (MainObject.Action). Attack and jump keep the
/// codes sprite objects use for attacking and for being off the ground.
/// </summary>
public class PaintCharImg
{
    public const int ACTION_ATTACK = 2;

    /// <summary>
    /// Any time off the ground, going up or coming down.
    /// </summary>
    public const int ACTION_JUMP = 6;

    /// <summary>
    /// An attack started in the air; the character keeps falling while it plays.
    /// </summary>
    public const int ACTION_JUMP_ATTACK = 7;
}
