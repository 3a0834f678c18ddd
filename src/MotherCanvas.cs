using UnityEngine;

/// <summary>
/// Base of GameCanvas, in place of the phone's Canvas: the game-pixel screen size shared by every
/// screen, and the key, pointer, paint and update entry points that GameCanvas overrides. The
/// engine host (Main) drives those entry points once a canvas is displayed.
/// </summary>
public class MotherCanvas
{
    /// <summary>
    /// Game-pixel width and height (the engine's Screen size divided by mGraphics.zoomLevel), with
    /// their halves and quarters.
    /// </summary>
    public static int w;

    public static int h;

    public static int hw;

    public static int hh;

    public static int w4;

    public static int h4;

    /// <summary>
    /// The displayed canvas.
    /// </summary>
    public static MotherCanvas instance;

    /// <summary>
    /// True while the canvas runs; GameMidlet.exit clears it.
    /// </summary>
    public static bool bRun;

    public MotherCanvas()
    {
    }

    public MotherCanvas(Context context) : this()
    {
    }

    /// <summary>
    /// Picks the zoom from the saved screen-size option (SaveRms.loadLvScr: "large screen", on by
    /// default, draws every game pixel as 2 x 2), then derives the game-pixel size from the engine's
    /// Screen size.
    /// </summary>
    public void checkZoomLevel()
    {
        mGraphics.zoomLevel = SaveRms.loadLvScr() ? 2 : 1;
        MotherCanvas.w = Screen.width / mGraphics.zoomLevel;
        MotherCanvas.h = Screen.height / mGraphics.zoomLevel;
        MotherCanvas.hw = MotherCanvas.w / 2;
        MotherCanvas.hh = MotherCanvas.h / 2;
        MotherCanvas.w4 = MotherCanvas.w / 4;
        MotherCanvas.h4 = MotherCanvas.h / 4;
    }

    public void start()
    {
        MotherCanvas.bRun = true;
    }

    /// <summary>
    /// Makes this canvas the displayed one and starts it.
    /// </summary>
    public void displayMe(GameMidlet midlet)
    {
        MotherCanvas.instance = this;
        this.start();
    }

    /// <summary>
    /// The PC build has a mouse, which the host reports as pointer index 0.
    /// </summary>
    public bool hasPointerEvents()
    {
        return true;
    }

    public virtual void keyPressed(int keyCode)
    {
    }

    public virtual void keyReleased(int keyCode)
    {
    }

    public virtual void onPointerPressed(int x, int y, int index)
    {
    }

    public virtual void onPointerDragged(int x, int y, int index)
    {
    }

    public virtual void onPointerReleased(int x, int y, int index)
    {
    }

    public virtual void paint(mGraphics g)
    {
    }

    public virtual void update()
    {
    }
}
