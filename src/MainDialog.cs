/// <summary>
/// Base of the dialogs held in GameCanvas.currentDialog and GameCanvas.subDialog. GameCanvas calls
/// only update, paint and keypress on a dialog, so a dialog's update runs its own key and pointer
/// handling. The commands, colours and drawing helpers come from AvMain.
/// </summary>
public class MainDialog : AvMain
{
    /// <summary>
    /// The dialog box in screen pixels.
    /// </summary>
    public int xDia;

    public int yDia;

    public int wDia;

    public int hDia;

    /// <summary>
    /// The kind of dialog; each subclass gives its own meaning.
    /// </summary>
    public sbyte type;

    /// <summary>
    /// The message, already wrapped to the box width.
    /// </summary>
    public string[] strinfo = new string[0];

    /// <summary>
    /// A dialog with isClose set survives GameCanvas.end_Dialog and must be closed by its own
    /// command.
    /// </summary>
    public bool isClose;

    /// <summary>
    /// False for a dialog that covers the screen with its own panels, so a tab screen under it
    /// draws only the game scene.
    /// </summary>
    public bool isShowBg = true;

    /// <summary>
    /// Whether the back key runs backCMD; dialogs without a close command clear it.
    /// </summary>
    public bool isBack = true;

    public override void updatekey()
    {
        if (this.isBack)
        {
            this.updatekeyPC();
        }
        base.updatekey();
    }
}
