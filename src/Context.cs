/// <summary>
/// Stands where an Android build hands the game its activity context (GameCanvas(Context),
/// GameMidlet.initGame(Context)). Nothing here reads it, so it holds nothing.
/// </summary>
public class Context
{
}
