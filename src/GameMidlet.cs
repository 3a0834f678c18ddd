using System;

using UnityEngine;

/// <summary>
/// Entry object for the client: builds the canvas, starts it and wires the network handler. Most
/// state is static, so one instance is expected.
/// </summary>
public class GameMidlet : MIDlet, IActionListener
{
    public GameMidlet()
    {
        // Construction already runs initGame, so the canvas exists before startApp is called.
        this.initGame();
    }

    public static void setZOOM_IOS()
    {
        GameMidlet.ZOOM_IOS = (sbyte)mGraphics.zoomLevel;
    }

    public void initGame(Context c)
    {
        GameMidlet.gameCanvas = new GameCanvas(c);
        this.initGame2();
    }

    public void initGame2()
    {
        GameMidlet.gameCanvas.start();
        // The handler is attached only after the canvas is started.
        Session_ME.gI().setHandler(GlobalMessageHandler.gI());
    }

    public void initGame()
    {
        // The instance is published before MotherCanvas is built.
        GameMidlet.instance = this;
        MotherCanvas.instance = new MotherCanvas();
        GameMidlet.instance = this;
        // The zoom level is checked before GameCanvas is created.
        MotherCanvas.instance.checkZoomLevel();
        GameMidlet.gameCanvas = new GameCanvas();
    }

    protected void destroyApp(bool arg0)
    {
        Main.exit();
    }

    public void destroy()
    {
        Main.exit();
    }

    protected void pauseApp()
    {
    }

    public void startApp()
    {
        // This guard makes setup and displayMe run once. On that first call initGame runs again
        // and replaces the canvas built by the constructor.
        if (!GameMidlet.isStartGame)
        {
            this.initGame();
            GameMidlet.gameCanvas.displayMe(GameMidlet.instance);
            GameMidlet.isStartGame = true;
        }
    }

    public void exit()
    {
        // The render loop is stopped before collection and destroy notification.
        MotherCanvas.bRun = false;
        mSystem.gc();
        base.notifyDestroyed();
    }

    public void perform(int idAction, object p)
    {
    }

    public static void openUrl(string url)
    {
        mSystem.openUrl(url);
    }

    public static void saveRMSShort(string name, short[] value)
    {
        // Any exception is swallowed, so a failed save leaves no record and gives no sign to the
        // caller.
        try
        {
            ByteArrayOutputStream byteStream = new ByteArrayOutputStream();
            DataOutputStream dataStream = new DataOutputStream(byteStream);
            for (int i = 0; i < value.Length; i++)
            {
                dataStream.writeShort(value[i]);
            }
            // All shorts go into a single record under the given name.
            GameMidlet.saveRMS(name, byteStream.toByteArray());
            dataStream.close();
        }
        catch (Exception)
        {
        }
    }

    public static void saveRMS(string fileName, sbyte[] data)
    {
        Rms.saveRMS(fileName, data);
    }

    public static sbyte[] loadRMS(string filename)
    {
        return Rms.loadRMS(filename);
    }

    public static void delRMS(string fileName)
    {
    }

    public static void delAllRms()
    {
        Rms.delAllRMS();
    }

    public static string loginPlus()
    {
        return string.Empty;
    }

    public static DataInputStream openFile(string path)
    {
        try
        {
            // The path is joined to the Main.res prefix. Null comes back on failure, so callers
            // must check for it.
            return DataInputStream.getResourceAsStream(Main.res + path);
        }
        catch (Exception ex)
        {
            mSystem.printlnError(ex);
        }
        return null;
    }

    public static bool isIosNetwork()
    {
        return false;
    }

    public static string SubStr(string str, int begin, int end)
    {
        return str.Substring(begin, end - begin);
    }

    public static string format(string strformat, string str)
    {
        return string.Format(strformat, str);
    }

    public static string fixString(string chat)
    {
        return chat;
    }

    public static string connectHTTP(string url)
    {
        return mSystem.connectHTTP(url);
    }

    public void CheckPerGPS()
    {
        this.getLocation();
    }

    public void getLocation()
    {
        // Both coordinates are stored as strings before sendGPS is called.
        GameMidlet.longitude = GPS.Longitude;
        GameMidlet.latitude = GPS.Latitude;
        GlobalService.gI().sendGPS();
    }

    /// <summary>
    /// Buys the gem pack productId through the store's billing. A paid purchase goes to the server
    /// (handleAllMessage); the server's PURCHASE_MESSAGE reply ends the store's waiting dialog
    /// (ReadMessenge.inapp) and comes to handleMessage. An unpaid one sends nothing: the billing's
    /// answer comes the same way, as a PURCHASE_MESSAGE of the device's own that says the purchase
    /// failed.
    /// </summary>
    public static void makePurchase(string productId)
    {
        if (Purchasing.Buy(productId) == null)
        {
            mSystem.println("purchase not paid: " + productId);
            Message failed = new Message(Cmd_Message.PURCHASE_MESSAGE);
            failed.writer().writeUTF(Lang.notiInappFalse);
            Session_ME.gI().post(new Message(Cmd_Message.PURCHASE_MESSAGE, failed.getData()));
            return;
        }
        GameMidlet.handleAllMessage();
    }

    /// <summary>
    /// Hands each paid purchase that the billing still holds to the server (PURCHASE_MESSAGE 9)
    /// and finishes it with the billing. While the session is not connected they stay with the
    /// billing for the next call; the store screen makes one when it opens.
    /// </summary>
    public static void handleAllMessage()
    {
        if (!Session_ME.gI().isConnected())
        {
            return;
        }
        Purchasing.Receipt[] receipts = Purchasing.GetUnfinished();
        for (int i = 0; i < receipts.Length; i++)
        {
            GlobalService.gI().inapp_andr(receipts[i].productId, receipts[i].token, receipts[i].orderId);
            Purchasing.Finish(receipts[i]);
        }
    }

    /// <summary>
    /// The server's PURCHASE_MESSAGE reply to a purchase: a text for the player, shown in a
    /// dialog with only a close button.
    /// </summary>
    public static void handleMessage(Message msg)
    {
        GameCanvas.Start_Normal_Only_CmdClose_DiaLog(msg.reader().readUTF(), false);
    }

    public static GameCanvas gameCanvas;

    public static GameMidlet instance;

    public static bool isStartGame;

    public static string version = "0.4.8";

    public static string subversion = string.Empty;

    public static short versionServer = 0;

    public static bool lowGraphic = false;

    public const sbyte NONE = 0;

    public const sbyte NOKIA_STORE = 1;

    public const sbyte GOOGLE_STORE = 2;

    /// <summary>
    /// Holds one of NONE, NOKIA_STORE or GOOGLE_STORE.
    /// </summary>
    public static sbyte currentIAPStore = 0;

    public const sbyte DEVICE_TYPE_JAVA = 0;

    public const sbyte DEVICE_TYPE_ANDROID = 1;

    public const sbyte DEVICE_TYPE_IOS = 2;

    public const sbyte DEVICE_TYPE_WINPHONE = 3;

    public const sbyte DEVICE_TYPE_PC = 4;

    public const sbyte DEVICE_TYPE_ANDROID_STORE = 5;

    public const sbyte DEVICE_TYPE_IOS_STORE = 6;

    /// <summary>
    /// Fixed to the DEVICE_TYPE_PC value, 4.
    /// </summary>
    public const sbyte DEVICE = 4;

    public static sbyte langServer = 0;

    public static sbyte ZOOM_IOS = 1;

    public static string latitude = string.Empty;

    public static string longitude = string.Empty;

    /// <summary>
    /// Gem pack ids, ordered from smallest to largest pack.
    /// </summary>
    public static string[] google_productIds = new string[]
    {
        "stptgem25",
        "stptgem150",
        "stptgem350",
        "stptgem800",
        "stptgem2500"
    };
}
