/*
 * Acts as the game's central canvas: static fields hold the screens, tabs, dialogs, menu, server
 * list and the per-frame key and pointer state that the rest of the game reads. initGame loads
 * resources and builds every screen once, then update runs each frame, giving input to only the
 * topmost layer (current dialog, open menu, sub-dialog, chat field, current screen) before
 * updating the current screen. paint draws those same layers bottom to top on the instance
 * graphics object, then server messages and overlays. Raw key codes are folded into numbered slots
 * of keyMyPressed and keyMyHold, and pointer callbacks fill px/py and flag arrays whose click and
 * select flags last one frame.
 */
using System;

using UnityEngine;

public class GameCanvas : MotherCanvas, IActionListener
{
    public static string errIphone = string.Empty;
    public static string errIphoneUp = string.Empty;
    public static string errIphoneRen = string.Empty;
    public static string errIphoneCMD = string.Empty;
    public static string errIphoneRenUpd = string.Empty;
    public static string errIphoneRenPnt = string.Empty;

    /// <summary>
    /// Line height in pixels; paint also uses it to space the debug lines from vecc upward from the
    /// bottom edge.
    /// </summary>
    public static int hText = 12;
    public static int hFontBorder;
    public static int hFontF;
    public static int hNormal;
    public static int hCommand = 21;
    /// <summary>
    /// paint draws into this object, not into the gx argument it receives.
    /// </summary>
    public mGraphics g = new mGraphics();

    /// <summary>
    /// While positive, paint covers the whole screen with a solid fill and update lowers it by h/10
    /// each frame; starting from h = 320 it drops by 32 per frame and the cover lasts ten frames.
    /// </summary>
    public static int hLoad = 0;

    /// <summary>
    /// initGame sets isSmallScreen when the canvas width is below this value.
    /// </summary>
    public static int wMin = 240;

    public static int hMin = 160;

    public static bool isSmallScreen = false;

    public static bool isTouch;

    public static bool isVN_Language = true;

    public static bool isDisConnect = false;

    public static sbyte device = 0;

    public static int ram = 0;

    public static string model = "";

    public static string imei = "";

    public static sbyte IndexRes = -1;

    /// <summary>
    /// Row index into listServer, portServer and langServer; connect clamps it to the last row
    /// before use.
    /// </summary>
    public static sbyte IndexServer = 0;

    public static string strListserver;

    /// <summary>
    /// Each row is {display name, host}; connect reads column 1 as the host. getServerList replaces
    /// the whole table.
    /// </summary>
    public static string[][] listServer = new string[][] { 
        new string[] { "Local", "localhost" }, 
        new string[] { "203.0.113.10", "203.0.113.10" }
    };

    /// <summary>
    /// Port for each row of listServer, at the same index.
    /// </summary>
    public static int[] portServer = new int[]{
        19189,
        19189 
    };

    /// <summary>
    /// Language code for each row of listServer; code 0 sets isVN_Language to true, any other value
    /// sets it to false.
    /// </summary>
    public static int[] langServer = new int[2];

    public static string linkIP = "http://portal.example";
    /// <summary>
    /// Frame counter that wraps to 0 after 9999; timeNow is refreshed only when it is a multiple of
    /// 5.
    /// </summary>
    public static int gameTick;

    /// <summary>
    /// Current position of each of the two tracked pointers, indexed by the pointer index from the
    /// pointer callbacks.
    /// </summary>
    public static int[] px = new int[2];
    public static int[] py = new int[2];
    /// <summary>
    /// Where each pointer was pressed; drags are measured against this to decide whether the
    /// pointer moved.
    /// </summary>
    public static int[] pxLast = new int[2];
    public static int[] pyLast = new int[2];
    public static int[] pxFirst = new int[2];
    public static int[] pyFirst = new int[2];
    /// <summary>
    /// Four-slot ring of the latest drag positions, written at curPos.
    /// </summary>
    public static Position[] arrPos = new Position[4];
    /// <summary>
    /// Cached clock in milliseconds, refreshed every fifth frame, so it can trail the real clock by
    /// up to four frames.
    /// </summary>
    public static long timeNow = 0L;
    public static long clockServer = 0L;
    /// <summary>
    /// 55 logical key slots; mapKeyPress sets a slot in both keyMyPressed and keyMyHold,
    /// mapKeyRelease clears both.
    /// </summary>
    public static bool[] keyMyPressed = new bool[55];
    public static bool[] keyMyReleased = new bool[55];
    public static bool[] keyMyHold = new bool[55];
    /// <summary>
    /// Per-pointer state flags; isPointerClick and isPointerSelect are cleared at the end of each
    /// update, so they are seen for one frame only.
    /// </summary>
    public static bool[] isPointerDown = new bool[2];
    public static bool[] isPointerRelease = new bool[2];
    public static bool[] isPointerSelect = new bool[2];
    public static bool[] isPointerMove = new bool[2];
    public static bool[] isPointerClick = new bool[2];
    public static bool isBB;
    /// <summary>
    /// The menu that update and paint consult; ShowMenu swaps the reference, and it is drawn and
    /// updated only while its isShowMenu is true.
    /// </summary>
    public static Menu menuCur = new Menu();
    public static Menu menu = new Menu();


    public static QuickMenu quickmenu = new QuickMenu();
    public static Lang language = new Lang();
    public static ServerMess serverMess = new ServerMess();
    public static SaveImageRMS saveImage = new SaveImageRMS();
    public static string infoDisConnect = string.Empty;
    /// <summary>
    /// Debug text lines drawn at the bottom right by paint; addTest keeps at most 20.
    /// </summary>
    public static mVector vecc = new mVector();
    public static string errAtk = string.Empty;
    public static bool isShowText = false;
    public static bool isFirstStartGame = false;
    /// <summary>
    /// While true, keyPressed drops every press; keyReleased does not check it, so releases still
    /// clear their slots.
    /// </summary>
    public static bool isLockKey = false;
    public static GameCanvas instance;

    /// <summary>
    /// update and paint call this screen with no null check, so it has to be set before the first
    /// frame.
    /// </summary>
    public static MainScreen currentScreen;
    public static GameScreen game;
    public static LoginScreen loginScr;
    public static CreateChar createCharScr;
    public static SelectCharScreen selectCharScr;
    public static LoadingScreen loadScr;
    public static DownImgScr downImgScr;
    public static LoadMap loadmap, mapCutScene, mapLoading;
    public static ListPlayerScr listplayerScr;
    public static ListItemScr listItemScr;
    public static CutSceneScr cutSceneScr;
    public static BoatSeaScr boatSeaScr;
    public static SplashScr splashScr;
    public static TabScreen tabAllScr, tabShopScr, tabClanScr, tabChatScr, tabDailyScr;
    public static Tab_Inventory tabInven, tabInvenClan, tabChest;
    public static Tab_MyInfo tabMyInfo;
    public static Tab_Equip tabEquip;
    public static Tab_Skill tabSkill_Active, tabSkill_Passive;
    public static Tab_Quest tabQuest;
    public static Tab_InvenSell tabInvenSell;
    public static Tab_Clan_Home tabClan_Home;
    public static Tab_Clan_Member tabClan_Member;
    public static Tab_Clan_Chat tabClan_Chat;
    public static Tab_Clan_History tabClan_History;
    public static Tab_Chat_World tab_ChatWorld;
    public static Tab_Clan_Chat tab_Friend;
    public static Tab_Chat_Inbox tab_ChatInbox;
    public static Tab_Mem_ChatInbox tab_Mem_ChatInbox;
    public static Tab_Chat_System tab_Chat_System;
    public static Tab_Daily_Day tab_Daily_Day;
    public static Tab_Daily_Week tab_Daily_Week;
    public static Tab_lvupStone tab_lvupStone;
    public static Tab_splitStone tab_splitStone;
    public static Tab_lvupItem tab_lvupItem;
    public static Tab_RepairItem tab_repairItem;
    public static GiftloginScr giftloginScr;
    public static InAppScr inAppScr;
    public static WorldMap worldmap;
    public static SaveRms saveRms;
    /// <summary>
    /// currentDialog takes input ahead of subDialog, and paint draws it over subDialog.
    /// </summary>
    public static MainDialog currentDialog, subDialog;
    public static ReadMessenge readMessenge;
    public static RequestPopup requestPopup;

    /// <summary>
    /// Minimum player level for addTab_chatsell to add the sale tab.
    /// </summary>
    public const int LV_CHATSELL = 10;
    public static int keyAsciiPress;
    /// <summary>
    /// Allocated only when the canvas reports pointer events; otherwise it stays null.
    /// </summary>
    public static mVector listPoint;
    /// <summary>
    /// These match the key slots filled for codes -6 (slot 12) and -7 (slot 13) in mapKeyPress.
    /// </summary>
    public const sbyte OLD_LEFT = 12;
    public const sbyte OLD_RIGHT = 13;
    public const sbyte NEW_LEFT = 40;
    public const sbyte NEW_RIGHT = 41;
    public const sbyte NEW_CENTER = 5;
    /// <summary>
    /// Makes device_info go out once per connection: update clears it after sending and sets it
    /// again whenever the session is down, so the next connection sends it again.
    /// </summary>
    private bool isSendInfo = true;

    /// <summary>
    /// Write position in arrPos, advanced before each write and wrapped after 3.
    /// </summary>
    public static int curPos = 0;

    public GameCanvas(Context context) : base(context)
    {
        this.initGame();
    }
    public GameCanvas()
    {
        this.initGame();
    }
    /// <summary>
    /// Setup order matters here: the instance and device values come first, isSmallScreen is
    /// decided before addTabStart reads it, and all screens exist before addTabStart and the splash
    /// screen run.
    /// </summary>
    public void initGame()
    {
        isFirstStartGame = true;
        instance = this;
        device = 4;
        imei = mSystem.getImei();
        model = mSystem.getModel();
        ram = mSystem.getRam();
        TField.setVendorTypeMode(TField.NOKIA);
        isTouch = this.hasPointerEvents();
        Lang.loadLang();
        mFont.loadmFont();

        requestPopup = new RequestPopup();
        // With wMin = 240, a 220-pixel wide canvas gives -20, so it counts as small and the
        // inventory screen gets a separate equipment tab.
        if (w - wMin < 0)
        {
            isSmallScreen = true;
        }
        if (isTouch)
        {
            listPoint = new mVector("GameCanvas listPoint");
        }
        CRes.loadSinCos();
        mSound.init();

        CreateImageStatic.LoadImage();
        MainScreen.cameraMain = new mCamera();
        MainScreen.cameraSub = new mCamera();
        readMessenge = new ReadMessenge();
        game = new GameScreen();
        loginScr = new LoginScreen();
        loadmap = new LoadMap();
        mapLoading = new LoadMap();
        mapCutScene = new LoadMap();
        createCharScr = new CreateChar();
        selectCharScr = new SelectCharScreen();
        // addTabStart below builds a new tabAllScr in place of this one.
        tabAllScr = new TabScreen();
        tabShopScr = new TabScreen();
        tabClanScr = new TabScreen();
        tabChatScr = new TabScreen();
        tabDailyScr = new TabScreen();
        worldmap = new WorldMap();
        loadScr = new LoadingScreen();
        downImgScr = new DownImgScr();
        listplayerScr = new ListPlayerScr();
        listItemScr = new ListItemScr();
        cutSceneScr = new CutSceneScr();
        boatSeaScr = new BoatSeaScr();
        giftloginScr = new GiftloginScr();
        inAppScr = new InAppScr();
        splashScr = new SplashScr();
        // Builds the main tab screen; it reads isSmallScreen, so it must follow the width check
        // above.
        addTabStart();
        saveRms = new SaveRms();
        // Saved settings are read only after every screen and tab object exists.
        saveRms.loadBeginGame();
        InputDialog.initCmd();
        splashScr.Show();
        MsgConfig.loadRmsConfig();
        SaveRms.loadErrIphone();
        FrameImage.init();
    }

    /// <summary>
    /// Saves the raw string first, then splits it on commas into entries of the form
    /// name:host:port:lang, keeping every piece but the last. For "a:h1:1000:0,b:h2:2000:1,x" that
    /// gives two rows, and with isFrist true IndexServer becomes 1, the last row. Ports are parsed
    /// as short and languages as sbyte, so values out of those ranges, or entries with fewer than
    /// four fields, throw after the string has already been saved. When isFrist is false the
    /// existing IndexServer must be below the new row count, since langServer is indexed with it
    /// directly.
    /// </summary>
    public static void getServerList(string str, bool isFrist)
    {
        if (str == null)
        {
            return;
        }
        if (str.Length == 0)
        {
            return;
        }
        saveRms.saveListServer(str);
        string[] array = mFont.split(str.Trim(), ",");
        listServer = mSystem.new_M_String(array.Length - 1, 2);
        portServer = new int[array.Length - 1];
        langServer = new int[array.Length - 1];
        if (isFrist)
        {
            IndexServer = (sbyte)(array.Length - 2);
        }
        for (int i = 0; i < array.Length - 1; i++)
        {
            string[] array2 = mFont.split(array[i].Trim(), ":");
            listServer[i][0] = array2[0];
            listServer[i][1] = array2[1];
            portServer[i] = (int)short.Parse(array2[2]);
            langServer[i] = (int)sbyte.Parse(array2[3].Trim());
        }
        if (langServer[(int)IndexServer] == 0)
        {
            isVN_Language = true;
        }
        else
        {
            isVN_Language = false;
        }
    }
    /// <summary>
    /// Builds a fresh tabAllScr from inventory, equipment (small screens only), info, active
    /// skills, passive skills and quests, in that order. The stone, item and repair tabs and the
    /// clan-inventory and chest tabs are created and initialised but are not added to tabAllScr;
    /// they are only kept in their static fields.
    /// </summary>
    public static void addTabStart()
    {
        tabAllScr = new TabScreen();
        mVector mVector = new mVector("addTabStart");
        tabInven = new Tab_Inventory(Lang.Tab_hanhtrang, Player.vecInventory, 0);
        tabInven.initCmd();
        mVector.addElement(tabInven);
        if (isSmallScreen)
        {
            tabEquip = new Tab_Equip(Lang.Tab_trangbi);
            tabEquip.initCmd();
            mVector.addElement(tabEquip);
            tabMyInfo = new Tab_MyInfo(Lang.Tab_Thongtin);
            tabMyInfo.initCmd();
            mVector.addElement(tabMyInfo);
        }
        else
        {
            tabMyInfo = new Tab_MyInfo(Lang.Tab_Thongtin);
            tabMyInfo.initCmd();
            mVector.addElement(tabMyInfo);
        }
        tabSkill_Active = new Tab_Skill(Lang.Tab_kynang, Skill_Info.vecPaint_Active_Sk, Skill_Info.vecPaint_Active_Sk_Left, Skill_Info.vecPaint_Active_Sk_Right, 0);
        mVector.addElement(tabSkill_Active);
        tabSkill_Passive = new Tab_Skill(Lang.Tab_noitai, Skill_Info.vecPaint_Passive_Sk, null, null, 1);
        mVector.addElement(tabSkill_Passive);
        tabQuest = new Tab_Quest(Lang.quest);
        mVector.addElement(tabQuest);
        tab_lvupStone = new Tab_lvupStone(Lang.level_up);
        tab_lvupStone.initCmd();
        tab_splitStone = new Tab_splitStone(Lang.split, Player.vecInventory);
        tab_splitStone.initCmd();
        tab_lvupItem = new Tab_lvupItem(Lang.enhancement);
        tab_lvupItem.initCmd();
        tab_repairItem = new Tab_RepairItem(Lang.repair, Player.vecInventory);
        tab_repairItem.initCmd();
        tabAllScr.addVecTab(mVector);
        tabInvenClan = new Tab_Inventory(Lang.Tab_hanhtrangClan, Player.vecInvenClan, 1);
        tabInvenClan.initCmd();
        tabChest = new Tab_Inventory(Lang.Tab_kho, Player.vecChest, 4);
        tabChest.initCmd();
    }
    /// <summary>
    /// Does nothing without a player; otherwise player.clan must be non-null, because its member,
    /// chat and history vectors are handed to the new tabs.
    /// </summary>
    public static void addTab_Clan()
    {
        mVector mVector = new mVector("addTab_Clan");
        if (GameScreen.player != null)
        {
            tabClan_Home = new Tab_Clan_Home(GameScreen.player.clan);
            tabClan_Home.initcmd();
            mVector.addElement(tabClan_Home);
            tabClan_Member = new Tab_Clan_Member(Lang.Tab_thanhvienClan, GameScreen.player.clan.vecMem);
            tabClan_Member.initcmd();
            mVector.addElement(tabClan_Member);
            tabClan_Chat = new Tab_Clan_Chat(Lang.Tab_chatClan, GameScreen.player.clan.vecChat);
            mVector.addElement(tabClan_Chat);
            tabClan_History = new Tab_Clan_History(Lang.Tab_HistoryClan, GameScreen.player.clan.vecHistory);
            tabClan_History.initcmd();
            mVector.addElement(tabClan_History);
            tabClanScr.addVecTab(mVector);
        }
    }
    /// <summary>
    /// Builds the inbox, world chat and system chat tabs in that order, but only when a player
    /// exists.
    /// </summary>
    public static void addTab_Chat()
    {
        mVector mVector = new mVector("addTab_Chat");
        if (GameScreen.player != null)
        {
            tab_Mem_ChatInbox = new Tab_Mem_ChatInbox(Lang.inbox, Player.vecChatInbox);
            tab_Mem_ChatInbox.initcmd();
            mVector.addElement(tab_Mem_ChatInbox);
            tab_ChatWorld = new Tab_Chat_World(Lang.Tab_chatWorld, GameScreen.infoGame.vecChatWorld);
            tab_ChatWorld.initcmd();
            mVector.addElement(tab_ChatWorld);
            tab_Chat_System = new Tab_Chat_System(Lang.system, Player.vecChatSystem);
            tab_Chat_System.initcmd();
            mVector.addElement(tab_Chat_System);
            tabChatScr.addVecTab(mVector);
        }
    }
    /// <summary>
    /// Adds the day and week tabs to tabDailyScr, only when a player exists.
    /// </summary>
    public static void addTab_Daily()
    {
        mVector mVector = new mVector("addTab_Daily");
        if (GameScreen.player != null)
        {
            tab_Daily_Day = new Tab_Daily_Day(Lang.Day);
            mVector.addElement(tab_Daily_Day);
            tab_Daily_Week = new Tab_Daily_Week(Lang.Week);
            mVector.addElement(tab_Daily_Week);
            tabDailyScr.addVecTab(mVector);
        }
    }

    /// <summary>
    /// GameScreen.player must be non-null on entry because its level is read before any null check.
    /// The sale tab is added only at level 10 or above and only when there are sell coins or sell
    /// chat entries.
    /// </summary>
    public static void addTab_chatsell()
    {
        if (GameScreen.player.Lv >= LV_CHATSELL)
        {
            if (Player.ChestSellcoin > 0 || ((GameScreen.player != null) && (GameScreen.player.vecChatSell.size() > 0)))
            {
            // The vector is tabAllScr's own tab list: tabs of typeTab 7 are removed from it, the
            // new sale tab is appended, and the same list is passed back to addVecTab.
            mVector mVector = tabAllScr.vecTabs;
                for (int i = 0; i < tabAllScr.vecTabs.size(); i++)
            {
                    MainTab mainTab = (MainTab)tabAllScr.vecTabs.elementAt(i);
                    if (mainTab != null && ((MainTab)tabAllScr.vecTabs.elementAt(i)).typeTab == 7)
                {
                        tabAllScr.vecTabs.removeElement(mainTab);
                    }
                }

                int id = -1;
                if (GameScreen.player != null)
                    id = GameScreen.player.ID;
                tabInvenSell = new Tab_InvenSell(Lang.cuahang, id);
                tabInvenSell.initCmd();
                mVector.addElement(tabInvenSell);
                tabAllScr.addVecTab(mVector);
        }
    }
    }
    /// <summary>
    /// Draws the layers bottom to top: screen, sub-dialog, then either the current dialog or, if
    /// none, the open menu or else the chat field; server messages and overlays come last.
    /// </summary>
    public override void paint(mGraphics gx) {
        int tam = 0;
        // tam records the last stage reached; if any stage throws, the rest of the frame is
        // skipped and saveErrIphone stores that stage number for later inspection.
        try
        {
            tam = 1;
            tam = 2;
            currentScreen.paint(g);
            tam = 3;
            tam = 4;
            if (subDialog != null)
            {
                tam = 5;
                subDialog.paint(g);
                tam = 6;
            }
            tam = 7;
            if (currentDialog != null)
            {
                tam = 8;
                currentDialog.paint(g);
                tam = 9;
            }
            else
            {
                tam = 10;
                if (menuCur.isShowMenu)
                {
                    tam = 11;
                    menuCur.paintMenu(g);
                    tam = 12;
                }
                else
                {
                    if (ChatTextField.isShow)
                    {
                        ChatTextField.gI().paint(g);
                    }
                }
                tam = 13;
            }
            tam = 14;
            serverMess.paint(g);
            tam = 15;
            tam = 16;
            // Clears the translation and clip left by the layers above, so the cover and debug
            // text are placed in plain screen coordinates.
            resetTrans(g);
            tam = 17;
            if (hLoad > 0)
            {
                tam = 18;
                g.setColor(1313820);
                tam = 19;
                g.fillRect(0, 0, GameCanvas.w, GameCanvas.h);
                tam = 20;
            }
            tam = 21;
            for (int i = 0; i < vecc.size(); i++)
            {
                mFont.tahoma_7b_black.drawString(g, (string)vecc.elementAt(i), GameCanvas.w, GameCanvas.h - hText - i * (hText + 0), 1);
                // The white copy, one pixel up and left of the black one, leaves the black text
                // showing as a shadow.
                mFont.tahoma_7b_white.drawString(g, (string)vecc.elementAt(i), GameCanvas.w - 1, GameCanvas.h - hText - i * (hText + 0) - 1, 1);
            }
            tam = 26;
        }catch (Exception) {SaveRms.saveErrIphone( 5 , "Err gamecavas pnt trycatch " + tam); };

    }

    /// <summary>
    /// Each line is prefixed with the list size before adding. Once the list holds 20, the next
    /// line gets "20-:", the oldest line is dropped, and every later line also gets "20-:".
    /// </summary>
    public static void addTest(string str)
    {
        vecc.addElement(vecc.size() + "-:" + str);
        if (vecc.size() > 20)
        {
            vecc.removeElementAt(0);
        }
    }
    /// <summary>
    /// Per-frame step: timers and network state first, then input for only the topmost layer, then
    /// the current screen's own update, then clearing of the one-frame pointer flags.
    /// </summary>
    public override void update()
    {

        int tam = 0;
        gameTick++;
        tam = 1;
        if (gameTick > 9999)
        {
            gameTick = 0;
        }
        if (gameTick % 5 == 0)
        {
            timeNow = mSystem.currentTimeMillis();
        }
        if (hLoad > 0)
        {
            hLoad -= GameCanvas.h / 10;
        }
        tam = 2;
        // device_info goes out on the first frame after a connection comes up; any frame with the
        // session down sets the flag again.
        if (Session_ME.gI().isConnected())
        {
            tam = 3;
            if (isSendInfo)
            {
                tam = 4;
                GlobalService.gI().device_info();
                tam = 5;
                isSendInfo = false;
                tam = 6;
            }
            tam = 7;
        }
        else
        {
            tam = 8;
            isSendInfo = true;
            tam = 9;
        }
        tam = 10;
        readMessenge.updateReadSkill();
        tam = 11;
        GlobalMessageHandler.gI().updateStopReadMessage();
        tam = 12;
        // Input goes to the first layer present: current dialog, open menu, sub-dialog, chat
        // field, current screen. This order differs from the paint order, where the sub-dialog
        // sits under the menu.
        if (currentDialog != null)
        {
            tam = 13;
            currentDialog.update();
            tam = 14;
        }
        else if (menuCur.isShowMenu)
        {
            tam = 15;
            menuCur.updateMenu();
            tam = 16;
            menuCur.updateMenuKey();
            tam = 17;
        }
        else
        {
            tam = 18;
            if (subDialog != null)
            {
                tam = 18;
                subDialog.update();
                tam = 19;
            }
            else
            {
                tam = 20;
                if (ChatTextField.isShow)
                {
                    tam = 21;
                    ChatTextField.gI().updatekey();
                    ChatTextField.gI().updatePointer();
                    tam = 22;
                }
                else
                {
                    tam = 23;
                    currentScreen.updatekey();
                    currentScreen.updatePointer();
                    tam = 24;
                }
                tam = 25;
            }
            tam = 26;
        }
        tam = 27;
        // Runs every frame even while a dialog or menu holds the input.
        currentScreen.update();
        tam = 28;
        // Countdown in frames; isMoveCamera is set only on the frame the count reaches exactly
        // zero.
        if (GameScreen.timeResetCam > 0)
        {
            tam = 29;
            GameScreen.timeResetCam--;
            tam = 30;
            if (GameScreen.timeResetCam == 0)
            {
                GameScreen.isMoveCamera = true;
            }
            tam = 31;
        }
        tam = 32;
        // Click and select are cleared after every handler has run, so a release set by
        // onPointerReleased is seen by exactly one update.
        for (int i = 0; i < isPointerClick.Length; i++)
        {
            isPointerClick[i] = false;
        }
        tam = 33;
        for (int i = 0; i < isPointerSelect.Length; i++)
        {
            isPointerSelect[i] = false;
        }
        tam = 34;
        serverMess.update();
        tam = 35;
        MapBackGround.updateBg();
        tam = 39;
    }

    public static void ShowMenu(Menu menu)
    {
        menuCur = menu;
    }
    /// <summary>
    /// Translating by the negative of the current offset returns the origin to the screen corner,
    /// and the clip is reset to the full canvas.
    /// </summary>
    public static void resetTrans(mGraphics g)
    {
        g.translate(-g.getTranslateX(), -g.getTranslateY());
        g.translate(0, 0);
        g.setClip(0, 0, GameCanvas.w, GameCanvas.h);
    }
    /// <summary>
    /// After the reset, the camera offset is applied: with the camera at (100, 50), a world point
    /// at (120, 60) is drawn at (20, 10).
    /// </summary>
    public static void resetTransGameScr(mGraphics g)
    {
        g.translate(-g.getTranslateX(), -g.getTranslateY());
        g.translate(0, 0);
        g.setClip(0, 0, GameCanvas.w, GameCanvas.h);
        g.translate(-MainScreen.cameraMain.xCam, -MainScreen.cameraMain.yCam);
    }

    /// <summary>
    /// Forwards the raw code to the first of current dialog, sub-dialog, chat field or current
    /// screen (the menu is not in this chain), then marks the matching slot as pressed and held.
    /// Codes with no case only reach the forwarded receiver.
    /// </summary>
    public void mapKeyPress(int keyCode)
    {
        if (currentDialog != null)
        {
            ((MainDialog)currentDialog).keypress(keyCode);
        }
        else if (subDialog != null)
        {
            ((MainDialog)subDialog).keypress(keyCode);
        }
        else if (ChatTextField.isShow)
        {
            ChatTextField.gI().keyPressed(keyCode);
        }
        else
        {
            currentScreen.keyPress(keyCode);
        }
        switch (keyCode)
        {
            case -1://up
                keyMyHold[2] = true;
                keyMyPressed[2] = true;
                break;
            case -2://down
                keyMyHold[8] = true;
                keyMyPressed[8] = true;
                break;
            case -3://left
                keyMyHold[4] = true;
                keyMyPressed[4] = true;
                break;
            case -4://right
                keyMyHold[6] = true;
                keyMyPressed[6] = true;
                break;
            case -5://enter
            case 10:
                keyMyHold[5] = true;
                keyMyPressed[5] = true;
                break;
            case '0':
            case '1':
            case '2':
            case '3':
            case '4':
            case '5':
            case '6':
            case '7':
            case '8':
            case '9':
                // Maps '0' (48) to slot 20 up to '9' (57) to slot 29; '2', '4', '6', '8' and '5'
                // land in slots 22, 24, 26, 28 and 25, which keyMove and keyFire read when isPc is
                // false.
                keyMyHold[keyCode - 28] = true;
                keyMyPressed[keyCode - 28] = true;
                break;
            case '*':
                keyMyHold[10] = true;
                keyMyPressed[10] = true;
                break;
            case '#':
                keyMyHold[11] = true;
                keyMyPressed[11] = true;
                break;
            case -6:
                keyMyHold[12] = true;
                keyMyPressed[12] = true;
                break;
            case -7:
                keyMyHold[13] = true;
                keyMyPressed[13] = true;
                break;
            case -26:
                keyMyHold[19] = true;
                keyMyPressed[19] = true;
                break;
            // Slot 16 is the one keyEnter reads.
            case 8://Backspace 
                keyMyHold[16] = true;
                keyMyPressed[16] = true;
                break;
            case 'w':
                keyMyHold[15] = true;
                keyMyPressed[15] = true;
                break;
            case 's':
                keyMyHold[14] = true;
                keyMyPressed[14] = true;
                break;
            case 'a':
                keyMyHold[18] = true;
                keyMyPressed[18] = true;
                break;
            case 'd':
                keyMyHold[17] = true;
                keyMyPressed[17] = true;
                break;
            case 'q':
                keyMyHold[30] = true;
                keyMyPressed[30] = true;
                break;
            case '-':
                keyMyHold[31] = true;
                keyMyPressed[31] = true;
                break;
            case 32: //space
                keyMyHold[21] = true;
                keyMyPressed[21] = true;
                break;
        }


    }
    /// <summary>
    /// Clears both the held and pressed slot for the code; nothing is forwarded to screens. Codes
    /// with no case here, such as '-', leave their slots set until one of the clear methods runs.
    /// </summary>
    public void mapKeyRelease(int keyCode)
    {

        switch (keyCode)
        {
            case -1://up
                keyMyHold[2] = false;
                keyMyPressed[2] = false;
                break;
            case -2://down
                keyMyHold[8] = false;
                keyMyPressed[8] = false;
                break;
            case -3://left
                keyMyHold[4] = false;
                keyMyPressed[4] = false;
                break;
            case -4://right
                keyMyHold[6] = false;
                keyMyPressed[6] = false;
                break;

            case -5://enter
            case 10:
                keyMyHold[5] = false;
                keyMyPressed[5] = false;
                break;

            case '0':
            case '1':
            case '2':
            case '3':
            case '4':
            case '5':
            case '6':
            case '7':
            case '8':
            case '9':

                keyMyHold[keyCode - 28] = false;
                keyMyPressed[keyCode - 28] = false;
                break;
            case '*':
                keyMyHold[10] = false;
                keyMyPressed[10] = false;
                break;
            case '#':
                keyMyHold[11] = false;
                keyMyPressed[11] = false;
                break;
            case -6:
                keyMyHold[12] = false;
                keyMyPressed[12] = false;
                break;
            case -7:
                keyMyHold[13] = false;
                keyMyPressed[13] = false;
                break;
            case 8:
                keyMyHold[16] = false;
                keyMyPressed[16] = false;
                break;
            case -26:
                keyMyHold[19] = false;
                keyMyPressed[19] = false;
                break;
            case 'w':
                keyMyHold[15] = false;
                keyMyPressed[15] = false;
                break;
            case 's':
                keyMyHold[14] = false;
                keyMyPressed[14] = false;
                break;
            case 'a':
                keyMyHold[18] = false;
                keyMyPressed[18] = false;
                break;
            case 'd':
                keyMyHold[17] = false;
                keyMyPressed[17] = false;
                break;
            case 'q':
                keyMyHold[30] = false;
                keyMyPressed[30] = false;
                break;
            case 32: //space
                keyMyHold[21] = false;
                keyMyPressed[21] = false;
                break;
        }

    }

    /// <summary>
    /// In QWERTY mode keyAsciiPress keeps digits, codes 65 to 122 (which also covers the symbols
    /// between 'Z' and 'a'), and codes 8, 10, 13 and 32. Code 13 is stored but has no slot in
    /// mapKeyPress.
    /// </summary>
    public override void keyPressed(int keyCode)
    {
        if (isLockKey)
        {
            return;
        }
        if (TField.isQwerty)
        {
            if (((keyCode >= 48) && (keyCode <= 57)) || ((keyCode >= 65) && (keyCode <= 122))
                    || (keyCode == 10) || (keyCode == 8) || (keyCode == 13) || (keyCode == 32))
            {
                keyAsciiPress = keyCode;
            }
        }
        mapKeyPress(keyCode);

    }

    /// <summary>
    /// Resets keyAsciiPress on any release, so only the key currently down is reported.
    /// </summary>
    public override void keyReleased(int keyCode)
    {
        if (TField.isQwerty)
        {
            keyAsciiPress = 0;
        }
        mapKeyRelease(keyCode);

    }
    //Support input key
    public static bool isKeyPressed(int index)
    {
        if (keyMyPressed[index])
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Negative indices are ignored; indices above 1 throw, since the pointer arrays hold two
    /// entries. isPointerSelect is left as it is.
    /// </summary>
    public static void clearPointer(int index)
    {
        if (index < 0)
        {
            return;
        }
        isPointerRelease[index] = false;
        isPointerDown[index] = false;
        isPointerMove[index] = false;
        isPointerClick[index] = false;
    }
    /// <summary>
    /// Also clears down and release for both pointers, so a release not yet handled this frame is
    /// lost.
    /// </summary>
    public static void clearKeyPressed()
    {
        for (int i = 0; i < isPointerRelease.Length; i++)
        {
            isPointerRelease[i] = false;
            isPointerDown[i] = false;
        }
        for (int i = 0; i < GameCanvas.keyMyPressed.Length; i++)
        {
            GameCanvas.keyMyPressed[i] = false;
        }
    }

    public static void clearKeyPressed(int keycode)
    {
        for (int i = 0; i < isPointerRelease.Length; i++)
        {
            isPointerRelease[i] = false;
            isPointerDown[i] = false;
        }
        GameCanvas.keyMyPressed[keycode] = false;
    }

    public static void clearKeyHold()
    {
        for (int i = 0; i < isPointerRelease.Length; i++)
        {
            isPointerRelease[i] = false;
            isPointerDown[i] = false;
        }
        for (int i = 0; i < GameCanvas.keyMyHold.Length; i++)
        {
            GameCanvas.keyMyHold[i] = false;
        }
    }

    public static void clearKeyHold(int keycode)
    {
        for (int i = 0; i < isPointerRelease.Length; i++)
        {
            isPointerRelease[i] = false;
            isPointerDown[i] = false;
        }
        GameCanvas.keyMyHold[keycode] = false;
    }

    public static void clearKeyReleased()
    {
        for (int i = 0; i < isPointerRelease.Length; i++)
        {
            isPointerRelease[i] = false;
            isPointerDown[i] = false;
        }
        for (int i = 0; i < GameCanvas.keyMyReleased.Length; i++)
        {
            GameCanvas.keyMyReleased[i] = false;
        }
    }

    /// <summary>
    /// Clears every key slot and pointer flag; positions in px, py and arrPos are kept.
    /// </summary>
    public static void clearAll()
    {
        clearKeyHold();
        clearKeyPressed();
        clearKeyReleased();
        for (int i = 0; i < isPointerRelease.Length; i++)
        {
            isPointerDown[i] = false;
            isPointerSelect[i] = false;
            isPointerMove[i] = false;
            isPointerClick[i] = false;
        }
    }

    /// <summary>
    /// Only starts a session when none is connected. The handler is set before connecting; an
    /// out-of-range IndexServer is lowered to the last row, e.g. three rows and IndexServer 5 gives
    /// row 2. infoDisConnect is emptied so an old message is not shown on the next disconnect.
    /// </summary>
    public static void connect()
    {
        if (!Session_ME.gI().isConnected())
        {
            Session_ME.gI().setHandler(GlobalMessageHandler.gI());
            if (IndexServer > (listServer.Length - 1))
            {
                IndexServer = (sbyte)(listServer.Length - 1);
            }
            string ip = listServer[(int)IndexServer][1];
            int port = (int)portServer[(int)IndexServer];
            Session_ME.gI().connect(ip, port);
            infoDisConnect = string.Empty;
        }
    }
    public static int getSecond()
    {
        return (int)(mSystem.currentTimeMillis() / 1000L);
    }
    /// <summary>
    /// True while the pointer is down or on its release frame and its current point lies inside the
    /// box.
    /// </summary>
    public static bool isPointer(int x, int y, int w, int h, int index)
    {
        if (!isPointerDown[index] && !isPointerRelease[index])
        {
            return false;
        }
        return isPoint(x, y, w, h, index);
    }
    public static bool isPointSelect(int x, int y, int w, int h, int index)
    {
        if (!isPointerSelect[index])
        {
            return false;
        }
        return isPoint(x, y, w, h, index);
    }
    /// <summary>
    /// Bounds are inclusive on both ends: x = 10, w = 20 accepts px from 10 to 30.
    /// </summary>
    public static bool isPoint(int x, int y, int w, int h, int index)
    {
        if (((px[index] >= x) && (px[index] <= (x + w))) && ((py[index] >= y) && (py[index] <= (y + h))))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Tests the press point rather than the current point.
    /// </summary>
    public static bool isPointLast(int x, int y, int w, int h, int index)
    {
        if (((pxLast[index] >= x) && (pxLast[index] <= (x + w))) && ((pyLast[index] >= y) && (pyLast[index] <= (y + h))))
        {
            return true;
        }
        return false;
    }
    public static bool keyQ()
    {
        if (keyMyHold[30])
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Reads slot 16, which code 8 sets.
    /// </summary>
    public static bool keyEnter()
    {
        if (keyMyHold[16])
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Because isPc returns true here, fire is slot 5 (codes -5 and 10) or slot 16 (code 8); the
    /// other branch uses digit '5' in slot 25.
    /// </summary>
    public static bool keyFire()
    {
        if (isPc())
        { if (keyMyHold[5] || keyEnter()) { return true; } }
        else
        { if (keyMyHold[5] || keyMyHold[25]) { return true; } }
        return false;
    }
    /// <summary>
    /// Dir 0 is right, 1 up, 2 left and 3 down. With isPc true each direction pairs an arrow slot
    /// with a letter slot: up 2 and 'w' 15, down 8 and 's' 14, left 4 and 'a' 18, right 6 and 'd'
    /// 17. Only hold slots are read, so the result stays true while the key is down.
    /// </summary>
    public static bool keyMove(int Dir)
    {
        if (isPc())
        {
            switch (Dir)
            {
                case 1:
                    if (keyMyHold[2] || keyMyHold[15])
                    {
                        return true;
                    }
                    break;
                case 3:
                    if (keyMyHold[8] || keyMyHold[14])
                    {
                        return true;
                    }
                    break;
                case 2:
                    if (keyMyHold[4] || keyMyHold[18])
                    {
                        return true;
                    }
                    break;
                case 0:
                    if (keyMyHold[6] || keyMyHold[17])
                    {
                        return true;
                    }
                    break;
            }
        }
        else
        {
            switch (Dir)
            {
                case 1:
                    if (keyMyHold[2] || keyMyHold[22])
                    {
                        return true;
                    }
                    break;
                case 3:
                    if (keyMyHold[8] || keyMyHold[28])
                    {
                        return true;
                    }
                    break;
                case 2:
                    if (keyMyHold[4] || keyMyHold[24])
                    {
                        return true;
                    }
                    break;
                case 0:
                    if (keyMyHold[6] || keyMyHold[26])
                    {
                        return true;
                    }
                    break;
            }
        }
        return false;
    }
    public static void clearKeyQ()
    {
        keyMyHold[30] = false;
    }
    public static void clearKeyEnter()
    {
        keyMyHold[16] = false;
    }
    /// <summary>
    /// Clears the same slots keyFire reads, so an action already taken is not repeated on the next
    /// frame while the key is held.
    /// </summary>
    public static void clearKeyFire()
    {
        keyMyHold[5] = false;
        if (isPc())
        {
            clearKeyEnter();
        }
        else
        {
            keyMyHold[25] = false;
        }
    }
    /// <summary>
    /// Clears the same slot pair that keyMove reads for Dir.
    /// </summary>
    public static void clearKeyMove(int Dir)
    {
        if (isPc())
        {
            switch (Dir)
            {
                case 1:
                    keyMyHold[2] = false;
                    keyMyHold[15] = false;
                    break;
                case 3:
                    keyMyHold[8] = false;
                    keyMyHold[14] = false;
                    break;
                case 2:
                    keyMyHold[4] = false;
                    keyMyHold[18] = false;
                    break;
                case 0:
                    keyMyHold[6] = false;
                    keyMyHold[17] = false;
                    break;
            }
        }
        else
        {
            switch (Dir)
            {
                case 1:
                    keyMyHold[2] = false;
                    keyMyHold[22] = false;
                    break;
                case 3:
                    keyMyHold[8] = false;
                    keyMyHold[28] = false;
                    break;
                case 2:
                    keyMyHold[4] = false;
                    keyMyHold[24] = false;
                    break;
                case 0:
                    keyMyHold[6] = false;
                    keyMyHold[26] = false;
                    break;
            }
        }
    }
    /// <summary>
    /// Has the same effect as checking slot value in both arrays, except that an index out of range
    /// returns false instead of throwing.
    /// </summary>
    public static bool UseKey(int value)
    {
        for (int i = 0; i < keyMyHold.Length; i++)
        {
            if (i == value)
            {
                if (keyMyHold[i] || keyMyPressed[i])
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// True when any of the 55 slots is held or pressed.
    /// </summary>
    public static bool AnyKey()
    {
        for (int i = 0; i < keyMyHold.Length; i++)
        {
            if ((keyMyHold[i] || keyMyPressed[i]))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Splits seconds into days, hours, minutes and seconds by integer division. Days appear only
    /// when above zero; other fields are written without padding, and "00" is used only for zero.
    /// 3605 gives "1:00:5", and 90061 gives "1" + Lang.day + "1:1:1". Negative input gives
    /// "00:00:00".
    /// </summary>
    public static string getTextTime(int time)
    {
        int ngay = (int)((long)time / 86400L);
        int gio = (int)((long)(time - ngay * 24 * 3600) / 3600L);
        int phut = (int)((long)(time - ngay * 24 * 3600 - gio * 3600) / 60L);
        int giay = time - ngay * 24 * 3600 - gio * 3600 - phut * 60;
        string txt = "";
        if (ngay > 0)
        {
            txt += ngay + Lang.day;
        }
        if (gio > 0)
        {
            txt += gio + ":";
        }
        else
        {
            txt += "00:";
        }
        if (phut > 0)
        {
            txt += phut + ":";
        }
        else
        {
            txt += "00:";
        }
        if (giay > 0)
        {
            txt += giay;
        }
        else
        {
            txt += "00";
        }
        return txt;
    }
    public static long getTime()
    {
        return mSystem.currentTimeMillis();
    }

    public static void Start_Current_Dialog(MainDialog dgl)
    {
        GameCanvas.currentDialog = dgl;
    }
    /// <summary>
    /// Keeps one trailing popup when the list already holds two or more: a popup for the same
    /// object type and ID as the last one is dropped, otherwise the last one is replaced. With [A,
    /// B] where B targets X, a call for X changes nothing, and a call for Y gives [A, new].
    /// </summary>
    public static void Start_GiaoTiep_Popup(MainObject obj)
    {
        PopupGiaoTiep pup = new PopupGiaoTiep();
        pup.createGiaoTiep(obj);
        if (PopupGiaoTiep.vecGiaoTiep.size() > 1)
        {
            PopupGiaoTiep pupEnd = ((PopupGiaoTiep)PopupGiaoTiep.vecGiaoTiep.elementAt(PopupGiaoTiep.vecGiaoTiep.size() - 1));
            if ((pupEnd.obj.typeObject == obj.typeObject) && (pupEnd.obj.ID == obj.ID))
            {
                return;
            }
            PopupGiaoTiep.vecGiaoTiep.removeElementAt(PopupGiaoTiep.vecGiaoTiep.size() - 1);
        }
        PopupGiaoTiep.vecGiaoTiep.addElement(pup);
    }

    /// <summary>
    /// The new popup becomes requestPopup and is appended to the vecRequest_mics list reached
    /// through that same popup.
    /// </summary>
    public static void Start_Request_Popup(short id, sbyte type, string info)
    {
        RequestPopup pup = new RequestPopup();
        pup.createRequest(id, type, info);
        requestPopup = pup;
        ((RequestPopup)requestPopup).vecRequest_mics.addElement(pup);
    }
    /// <summary>
    /// This and the other Start_ dialog methods overwrite currentDialog, so any dialog already open
    /// is dropped without its own close handling.
    /// </summary>
    public static void Start_Count_DiaLog(string info, int secondCount, iCommand cmdAutoDo, bool isCmdClose)
    {
        MsgDialog dlg = new MsgDialog();
        dlg.setinfoCount(info, secondCount, cmdAutoDo, isCmdClose);
        currentDialog = dlg;

    }
    public static void Start_Normal_DiaLog(string info, mVector vecCmd, bool isCmdClose, bool isClose)
    {
        MsgDialog dlg = new MsgDialog();
        dlg.setinfo(info, vecCmd, isCmdClose);
        // end_Dialog leaves a dialog in place while its isClose is true.
        dlg.isClose = isClose;
        currentDialog = dlg;
    }
    public static void Start_OpenWeb_DiaLog(string info, string link, mVector vecCmd, bool isCmdClose, bool isClose)
    {
        MsgDialog dlg = new MsgDialog();
        dlg.setinfo(info, vecCmd, isCmdClose);
        dlg.link = link;
        dlg.isClose = isClose;
        currentDialog = dlg;
    }

    public static void Start_Normal_Only_CmdClose_DiaLog(string info, bool isClose)
    {
        mVector vec = new mVector("Start_Normal_Only_CmdClose_DiaLog");
        GameCanvas.Start_Normal_DiaLog(info, vec, true, isClose);
    }
    public static void Start_Waiting_DiaLog(string info, bool isCmdClose)
    {
        MsgDialog dlg = new MsgDialog();
        dlg.setWaitinginfo(info, isCmdClose);
        currentDialog = dlg;
    }

    public static void Start_Sell_Item_DiaLog(string info, MainItem item, int num, sbyte typeInven)
    {
        MsgDialog dlg = new MsgDialog();
        dlg.set_SellIem_info(info, item, num, typeInven);
        currentDialog = dlg;
    }

    public static void Start_Request_Sell_Popup(string info, MainItem item, int num, sbyte typeInven)
    {
        RequestPopup pup = new RequestPopup();
        pup.createRequest_SellItem(info, item, num, typeInven);
        requestPopup = pup;
        ((RequestPopup)requestPopup).vecRequest_sellItem.addElement(pup);
    }
    public static void Start_Request_Buy_Popup(string info, MainItem item, short idShop, mVector veccmd)
    {
        RequestPopup pup = new RequestPopup();
        pup.createRequest_BuyItem(info, item, idShop, veccmd);
        requestPopup = pup;
        ((RequestPopup)requestPopup).vecRequest_sellItem.addElement(pup);
    }

    public static void Start_Request_lvUpStone_Popup(string info, mVector vecItem, mVector veccmd)
    {
        RequestPopup pup = new RequestPopup();
        pup.createRequest_lvUPStone(info, vecItem, veccmd);
        requestPopup = pup;
        ((RequestPopup)requestPopup).vecRequest_sellItem.addElement(pup);
    }

    public static void Start_Menu_DiaLog(string info, mVector vecCmd)
    {
        MsgDialog dlg = new MsgDialog();
        dlg.setinfo_menu(info, vecCmd);
        currentDialog = dlg;
    }

    /// <summary>
    /// The Start_ input-dialog methods only build and return the dialog; the caller has to install
    /// it.
    /// </summary>
    public static InputDialog Start_Input_Dialog(string info, iCommand cmd, bool isNum, string name, int maxTextLenght)
    {

        InputDialog dlg = new InputDialog();

        dlg.setinfo(info, cmd, isNum, name, maxTextLenght);
        return dlg;
    }
    public static InputDialog Start_Input_Dialog(TField[] info, string name, iCommand cmd, string noti)
    {

        InputDialog dlg = new InputDialog();

        dlg.setinfo(info, name, cmd, noti);
        return dlg;
    }
    public static InputDialog Start_Input_Dialog_Server(string[] info, short[] maxtext, sbyte[] typetext, string name, short Id, string noti)
    {
        InputDialog dlg = new InputDialog();

        dlg.setinfo_server(info, maxtext, typetext, name, Id, noti);
        return dlg;
    }

    public static InputDialog Start_ShopInput_Dialog(string info, iCommand cmd, bool isNum, int defValue, int price, string name, string xuluong)
    {
        InputDialog dlg = new InputDialog();

        dlg.setinfoSmallNew(info, cmd, isNum, defValue, price, name, xuluong);
        return dlg;
    }

    /// <summary>
    /// Does nothing while the revive panel or the other-character info is showing. Otherwise it
    /// clears the sub-dialog, and the current dialog only if its isClose is false.
    /// </summary>
    public static void end_Dialog(string str)
    {
        if (!PaintInfoGameScreen.isPaint_hoisinh && !MsgOtherCharInfo.isShow)
        {
            mSystem.println("--end dialog:  " + str);
            if (currentDialog != null && !currentDialog.isClose)
            {
                currentDialog = null;
            }
            GameCanvas.subDialog = null;
        }
    }

    /// <summary>
    /// Commands can show only when no menu is open and neither dialog is set.
    /// </summary>
    public static bool getShowCmd()
    {
        if (menuCur.isShowMenu == false && currentDialog == null && subDialog == null)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// A drag counts as movement once it is 15 pixels or more from the press point on either axis:
    /// a press at (100, 100) moved to (110, 114) is not a move, (115, 100) is. Once set, the move
    /// flag stays until the next press or release.
    /// </summary>
    public override void onPointerDragged(int x, int y, int index)
    {

        isPointerSelect[index] = false;
        px[index] = x;
        py[index] = y;
        if (!isPointerMove[index])
        {
            if ((CRes.abs(px[index] - pxLast[index]) >= 15) || (CRes.abs(py[index] - pyLast[index]) >= 15))
            {
                isPointerMove[index] = true;
            }
        }

        // curPos is advanced before the write, so the first drag fills slot 1 and slot 0 is filled
        // on the fourth.
        curPos++;
        if (curPos > 3)
        {
            curPos = 0;
        }
        arrPos[curPos] = new Position(x, y, index);

    }

    /// <summary>
    /// Starts a fresh gesture: the press point becomes the current, last and first position, and
    /// earlier move and select state is cleared.
    /// </summary>
    public override void onPointerPressed(int x, int y, int index)
    {

        isPointerDown[index] = true;
        isPointerRelease[index] = false;
        isPointerMove[index] = false;
        isPointerSelect[index] = false;
        pxLast[index] = x;
        pyLast[index] = y;
        pxFirst[index] = px[index] = x;
        pyFirst[index] = py[index] = y;


    }
    /// <summary>
    /// Every release sets click; select is set only when no drag crossed the 15-pixel threshold.
    /// Both are cleared at the end of the next update.
    /// </summary>
    public override void onPointerReleased(int x, int y, int index)
    {

        if (!isPointerMove[index])
        {
            isPointerSelect[index] = true;
        }
        isPointerDown[index] = false;
        isPointerRelease[index] = true;
        isPointerMove[index] = false;
        isPointerClick[index] = true;
        px[index] = x;
        py[index] = y;

    }

    #region interface


    public void perform(int idAction, object p)
    {
    }

    #endregion

    #region Disconect
    /// <summary>
    /// With isPc returning true only isDisConnect is set. In the other branch a stored message
    /// longer than ten characters replaces the default text and is used once, and the reconnect
    /// command is left out on the login screen.
    /// </summary>
    public static void dialogDisconect()
    {
        if (isPc())
        {
            isDisConnect = true;
        }
        else
        {
            string text = Lang.disconnect;
            if (infoDisConnect != null && infoDisConnect.Length > 10)
            {
                text = infoDisConnect;
                infoDisConnect = string.Empty;
            }
            mVector vec = new mVector("GlobalLogicHandler vec");
            if (currentScreen != loginScr)
            {
                vec.addElement(game.cmdReConnect);
            }
            vec.addElement(new iCommand(Lang.exit, 0));

            Start_Normal_DiaLog(text, vec, false, false);
        }
    }
    #endregion

    /// <summary>
    /// Returns true here, since isPc always returns true.
    /// </summary>
    public static bool isTouchAndKey()
    {
        if (TField.isQwerty || isPc())
        {
            return true;
        }
        return false;
    }
    public static bool isTouchNoOrPC()
    {
        if (!isTouch || isTouchAndKey())
        {
            return true;
        }
        return false;
    }

    public static bool isJ2ME()
    {
        return false;
    }

    public static bool isPc()
    {
        return true;
    }

    #region iOS
    public static bool isIos()
    {
        return false;
    }

    public static bool isIosStore()
    {
        return false;
    }
    #endregion

    public static bool isGDX()
    {
        if (isPc() || isIos())
        {
            return true;
        }
        return false;
    }

    public static bool isAndroid()
    {
        return false;
    }

    public static bool isAndroidStore()
    {
        return false;
    }

    public static bool isStore()
    {
        return false;
    }
    /// <summary>
    /// Unlike isTabClanScreen below, this also counts the daily tab screen.
    /// </summary>
    public static bool isTabScreen()
    {
        if (currentScreen == tabAllScr || currentScreen == tabShopScr || currentScreen == tabClanScr || currentScreen == tabChatScr || currentScreen == tabDailyScr)
        {
            return true;
        }
        return false;
    }
    public static bool isTabClanScreen()
    {
        if (currentScreen == tabAllScr || currentScreen == tabShopScr || currentScreen == tabClanScr || currentScreen == tabChatScr)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gives 20 only on iOS; isIos returns false here, so the result is 0.
    /// </summary>
    public static int getIPdx()
    {
        if (isIos())
        {
            return 20;
        }
        return 0;
    }

    public void onProviderDisabled(string arg0)
    {
    }

    public void onProviderEnabled(string provider)
    {
    }

    public void onStatusChanged(string provider, int status, Bundle extras)
    {
    }
}
