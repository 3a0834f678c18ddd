/// <summary>
/// Tab indexes of the main tab screen (GameCanvas.tabAllScr), in the order addTabStart adds them.
/// </summary>
public class Tab_All_Screen
{
    public const sbyte INVENTORY = 0;
}
