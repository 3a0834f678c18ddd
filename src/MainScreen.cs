/// <summary>
/// Base of every full screen. GameCanvas.currentScreen is the one shown: it gets update and paint
/// every frame, and keys and touches when no dialog, menu or chat field is on top. The commands,
/// colours and drawing helpers come from AvMain.
/// </summary>
public class MainScreen : AvMain
{
    /// <summary>
    /// The game world camera, the second camera GameCanvas creates, and the loading screen's own.
    /// </summary>
    public static mCamera cameraMain;

    public static mCamera cameraSub;

    public static mCamera cameraLoading;

    /// <summary>
    /// The screen shown last.
    /// </summary>
    public static MainScreen mainScreen;

    /// <summary>
    /// Which part of a tab screen has the keys: 0 the tab strip, 1 the tab content, 2 a sub panel
    /// of the content (TabScreen.TAB, INFO, INFO_Sub). Shared by all screens, so a tab screen can
    /// set it before it becomes current.
    /// </summary>
    public static sbyte typeTab;

    /// <summary>
    /// Where Show(MainScreen) was called from; a close or back command returns there.
    /// </summary>
    public MainScreen lastScreen;

    public string name = string.Empty;

    /// <summary>
    /// Which bag a shop screen works with (1 is the clan bag); Show resets it to 0.
    /// </summary>
    public sbyte typeInven;

    /// <summary>
    /// Makes this the current screen.
    /// </summary>
    public virtual void Show()
    {
        this.typeInven = 0;
        MainScreen.mainScreen = this;
        GameCanvas.currentScreen = this;
    }

    /// <summary>
    /// Shows this screen and remembers screen as the one to go back to. Passing the screen itself
    /// (as "lastScreen.Show(lastScreen)" does when returning) keeps the screen it was opened from.
    /// </summary>
    public virtual void Show(MainScreen screen)
    {
        if (screen != this)
        {
            this.lastScreen = screen;
        }
        this.Show();
    }

    /// <summary>
    /// A raw key code from GameCanvas, before it is mapped to the key arrays. Screens with text
    /// fields pass it to the focused field; the base screen has none.
    /// </summary>
    public virtual void keyPress(int keyCode)
    {
    }

    /// <summary>
    /// The device back key: runs the screen's back command when it has one.
    /// </summary>
    public virtual void keyBack()
    {
        if (this.backCMD != null)
        {
            this.backCMD.perform();
        }
    }

    public void setTypeTab(int type)
    {
        MainScreen.typeTab = (sbyte)type;
    }

    public bool getCurTypetab(int type)
    {
        return MainScreen.typeTab == type;
    }

    public void setTypeInven(sbyte type)
    {
        this.typeInven = type;
    }
}
