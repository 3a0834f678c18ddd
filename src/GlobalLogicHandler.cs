/// <summary>
/// Turns connection events into screen actions: a failed connection opens a dialog offering the
/// reconnect command, success does nothing, and a disconnect defers to GameCanvas.dialogDisconect.
/// gI lazily creates one shared instance.
/// </summary>
public class GlobalLogicHandler
{
    public static GlobalLogicHandler instance;
    public GlobalLogicHandler()
    {
    }

    public static GlobalLogicHandler gI()
    {
        if (instance == null)
        {
            instance = new GlobalLogicHandler();
        }
        return instance;
    }

    public void onConnectFail()
    {
        string notice = Lang.connectfail;
        // Disconnect text longer than 10 characters replaces the default notice and is then
        // cleared, so it is shown only once.
        if (GameCanvas.infoDisConnect != null
            && GameCanvas.infoDisConnect.Length > 10)
        {
            notice = GameCanvas.infoDisConnect;
			GameCanvas.infoDisConnect = string.Empty;
        }
        mVector menu = new mVector();
        menu.addElement(GameCanvas.game.cmdReConnect);
        GameCanvas.Start_Normal_DiaLog(notice, menu, false, false);
    }

    public void onConnectOK()
    {
    }
    public static void onDisconnect()
    {
        GameCanvas.dialogDisconect();
    }
}
