using UnityEngine;

/// <summary>
/// The component that the engine calls: it starts GameMidlet, runs the canvas once a frame, paints
/// it on each repaint and hands the engine's key and mouse events to it.
/// </summary>
public class Main : MonoBehaviour
{
    /// <summary>
    /// Prefix of every bundled resource path, e.g. "res" + "/map/item_Table_sttt_data".
    /// </summary>
    public static string res = "res";

    private mGraphics g = new mGraphics();

    public void Start()
    {
        // The game is written for 50 ms per frame (see Player.maxtickAuto).
        Application.targetFrameRate = 20;
        new GameMidlet().startApp();
    }

    public void Update()
    {
        // Messages the reader thread queued are handled here, on the game's thread, before the
        // canvas updates.
        Session_ME.gI().update();
        GameCanvas.instance.update();
    }

    public void OnGUI()
    {
        Event e = Event.current;
        switch (e.type)
        {
            case EventType.Repaint:
                GameCanvas.instance.paint(this.g);
                break;
            case EventType.KeyDown:
                // The device's back key comes as Escape.
                if (e.keyCode == KeyCode.Escape)
                {
                    GameCanvas.currentScreen.keyBack();
                }
                int pressed = Main.gameKey(e);
                if (pressed != 0)
                {
                    GameCanvas.instance.keyPressed(pressed);
                }
                break;
            case EventType.KeyUp:
                int released = Main.gameKey(e);
                if (released != 0)
                {
                    GameCanvas.instance.keyReleased(released);
                }
                break;
            case EventType.MouseDown:
                if (e.button == 0)
                {
                    GameCanvas.instance.onPointerPressed(Main.gameX(e), Main.gameY(e), 0);
                }
                break;
            case EventType.MouseDrag:
                if (e.button == 0)
                {
                    GameCanvas.instance.onPointerDragged(Main.gameX(e), Main.gameY(e), 0);
                }
                break;
            case EventType.MouseUp:
                if (e.button == 0)
                {
                    GameCanvas.instance.onPointerReleased(Main.gameX(e), Main.gameY(e), 0);
                }
                break;
        }
    }

    /// <summary>
    /// The J2ME key code that GameCanvas.mapKeyPress reads, or 0 for a key the game does not use.
    /// Arrows are -1..-4, Return is fire (-5), F1 and F2 the left and right soft keys,
    /// Tab the target change (-26); any other key gives the character it types, so w/a/s/d move
    /// and the digits are the skill keys.
    /// </summary>
    private static int gameKey(Event e)
    {
        switch (e.keyCode)
        {
            case KeyCode.UpArrow:
                return -1;
            case KeyCode.DownArrow:
                return -2;
            case KeyCode.LeftArrow:
                return -3;
            case KeyCode.RightArrow:
                return -4;
            case KeyCode.Return:
                return -5;
            case KeyCode.F1:
                return -6;
            case KeyCode.F2:
                return -7;
            case KeyCode.Tab:
                return -26;
            case KeyCode.Backspace:
                return 8;
        }
        // Control characters belong to the keys above, so they are not passed on twice.
        if (e.character >= ' ')
        {
            return e.character;
        }
        // A key-up carries no character. A printable key's KeyCode value is the character it
        // types unshifted (KeyCode.A is 'a', KeyCode.Alpha5 is '5').
        if (e.type == EventType.KeyUp && e.keyCode >= KeyCode.Space && e.keyCode <= KeyCode.Z)
        {
            return (int)e.keyCode;
        }
        return 0;
    }

    /// <summary>
    /// The mouse position is in screen pixels; the game draws each of its pixels zoomLevel
    /// screen pixels wide.
    /// </summary>
    private static int gameX(Event e)
    {
        return (int)e.mousePosition.x / mGraphics.zoomLevel;
    }

    private static int gameY(Event e)
    {
        return (int)e.mousePosition.y / mGraphics.zoomLevel;
    }

    /// <summary>
    /// Called by GameMidlet.destroy and destroyApp: ends the program.
    /// </summary>
    public static void exit()
    {
        Application.Quit();
    }
}
