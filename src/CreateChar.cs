/*
 * Runs the character-creation screen as a scripted two-scene cutscene that advances one frame at a
 * time. Show resets the flags and calls addNPC(0). After that, update moves every object in
 * GameScreen.vecplayers, aims the camera and calls updateNPC, which uses the scene, step and
 * timeAtk counters to drive movement, chat bubbles and fights. In scene 1 the user picks one of
 * the four Other_Players in other_Player and types a name into the static tfname; doCreateChar
 * then sends both through GlobalService, and createDone swaps the chosen figure for
 * GameScreen.player. paint interleaves vecplayers with item layer 4 by y, so nearer things cover
 * farther ones.
 */
using System;

/// <summary>
/// A single instance is kept in GameCanvas.createCharScr and returned by gI, so the instance fields
/// persist between showings and Show has to reset them.
/// </summary>
public class CreateChar : MainScreen
{
    /// <summary>
    /// When true, update points the camera at scripted targets; when false, the camera is placed at
    /// xCur - xMoveCam, yCur - yMoveCam within its limits.
    /// </summary>
    public static bool isMoveCamera = false;
    /// <summary>
    /// True only during the selection phase. While it is set, arrow keys and taps change
    /// selected_Char, and setCmd offers the select command.
    /// </summary>
    public static bool isCanSelect = false;
    /// <summary>
    /// While set, paint draws only a black screen with strBlackInfo and hides serverMess. It covers
    /// the map swap and the final hand-off.
    /// </summary>
    public static bool isfillBack = false;
    /// <summary>
    /// While set, tfname is updated and painted (not on iOS) and setCmd offers the done and back
    /// commands.
    /// </summary>
    public static bool isPaintTFname = false;
    /// <summary>
    /// Set by createDone. It lets the player object update and take keys, and it turns on infoGame
    /// painting and pointer handling.
    /// </summary>
    public static bool isCreateCharDone = false;
    /// <summary>
    /// Set by Show and cleared in scene 1 step 6, so the block that sends createChar_done runs once
    /// per showing.
    /// </summary>
    public static bool isCreate = false;

    /// <summary>
    /// Frame counter used only in scene 0 step 1: it triggers a popup at 30 and releases the step
    /// at 40 or later.
    /// </summary>
    public static int tick = 0;

    public string strBlackInfo = string.Empty;
    /// <summary>
    /// Index into other_Player, -1 until scene 1 step 3 picks one at random; from then on it stays
    /// in 0..3.
    /// </summary>
    public int selected_Char = -1;
    /// <summary>
    /// 0 while on the opening map, 1 once map 32 has been loaded in scene 1 step 0.
    /// </summary>
    public int scene;
    public int step;
    /// <summary>
    /// Per-step counter or sub-state. Each step either counts frames in it or uses small values as
    /// stages, and it is reset to 0 whenever step changes.
    /// </summary>
    public int timeAtk;
    /// <summary>
    /// Cycles 0→1→2→3→0 in npcChat, alternating popups between NPC_ThuyTinh and NPC_SonTinh.
    /// </summary>
    public int stt;

    /// <summary>
    /// Scene actors are static and rebuilt by each addNPC call, which replaces the objects from the
    /// previous scene.
    /// </summary>
    public static Other_Players NPC_Fairy;
    public static NPC NPC_MiNuong;
    public static NPC NPC_VuaHung;
    public static NPC NPC_SonTinh;
    public static NPC NPC_ThuyTinh;
    /// <summary>
    /// The four candidates in scene 1. Indices 0 and 1 stand on the left facing direction 0, and 2
    /// and 3 on the right facing direction 2.
    /// </summary>
    public static Other_Players[] other_Player;

    public static MainMonster Mon_Oc;

    /// <summary>
    /// The command indices 0, 1 and 2 given at construction are the cases of commandPointer.
    /// </summary>
    public iCommand cmdShowTf;
    public iCommand cmdSendCreate;
    public iCommand cmdBackChoseClass;
    public static PaintInfoGameScreen infoGame = new PaintInfoGameScreen();

    /// <summary>
    /// Scratch reference for the current object in paint's merge loops.
    /// </summary>
    public MainObject ob;
    public static TField tfname;
    /// <summary>
    /// False until the skill list for the chosen class has been applied to the player. doCreateChar
    /// clears it whenever new skill data is requested.
    /// </summary>
    private bool isSetSkill;
    /// <summary>
    /// Cursors into vecplayers (p) and item layer 4 (o) for paint's merge loops.
    /// </summary>
    private int p;
    private int o;

    public static MainItemMap tr;
    /// <summary>
    /// Sentinel with y = 10000 that stands in for the objects once p has run past vecplayers. Its
    /// large y always loses the comparison, so the remaining items are drawn.
    /// </summary>
    private MainObject maxob = new MainObject();

    /// <summary>
    /// Manual camera placement used when isMoveCamera is false.
    /// </summary>
    public static int xMoveCam,
        yMoveCam,
        xCur = 0,
        yCur = 0,
        timeResetCam = 0;
    /// <summary>
    /// Camera target in scene 1 whenever no actor is being followed; it is switched between the
    /// (x0, y0), (x1, y1) and (x2, y2) anchors.
    /// </summary>
    private int cx,
        cy; //dong chay camera
    /// <summary>
    /// Set at the end of addNPC(1) to NPC_Fairy's x + 20, y - 40.
    /// </summary>
    private int x1,
        y1,
        x2,
        y2; //x1 2 cho may be
    /// <summary>
    /// Set at the end of addNPC(1) to NPC_Fairy's x + 20, y - 30.
    /// </summary>
    private int x0,
        y0; //x0 2 cho mc tien
    /// <summary>
    /// Sentinel item with y = 10000 that stands in for layer 4 once o has run past it, so the
    /// remaining objects are drawn.
    /// </summary>
    public static MainItemMap maxtr = new MainItemMap();
    /// <summary>
    /// Time before which no new random candidate chatter starts. setortherChat sets it 3–5 s ahead.
    /// </summary>
    private long timeAddChat;
    /// <summary>
    /// The candidate that fights the player after creation. Its death moves scene 1 from step 3 to
    /// step 4.
    /// </summary>
    private MainObject objFocus;
    /// <summary>
    /// Separate retarget deadlines for NPC_SonTinh and NPC_ThuyTinh in moveSTTT, plus the next
    /// win-pose time.
    /// </summary>
    private long timeAddMove_ST;
    private long timeAddMove_TT;
    private long timeAddWin;
    /// <summary>
    /// Index of the last candidate given random chatter, so the same one is not picked twice in a
    /// row.
    /// </summary>
    private int idTam;
    /// <summary>
    /// Hair part ids from randomHair, one per candidate, in other_Player order.
    /// </summary>
    private short[] mtoc;

    public CreateChar()
    {
    }

    /// <summary>
    /// Creates the screen on first use and then always returns the same instance.
    /// </summary>
    public static CreateChar gI()
    {
        if (GameCanvas.createCharScr == null)
        {
            GameCanvas.createCharScr = new CreateChar();
        }
        return GameCanvas.createCharScr;
    }

    /// <summary>
    /// Resets every flag and counter to the start of scene 0. Because the instance is reused, this
    /// must run before each showing.
    /// </summary>
    public override void Show()
    {
        base.Show();
        objFocus = null;
        // The actor list is emptied before addNPC fills it, so only this screen's actors are
        // updated and painted.
        GameScreen.vecplayers.removeAllElements();
        if (GameCanvas.serverMess != null)
        {
            GameCanvas.serverMess.removeFairy();
        }
        isCreate = true;
        isfillBack = false;
        isCanSelect = false;
        isMoveCamera = true;
        isPaintTFname = false;
        isCreateCharDone = false;
        GameScreen.setObjFocus(null);
        GameCanvas.clearAll();
        scene = 0;
        timeAtk = 0;
        step = 0;
        stt = 0;
        tick = 0;
        // The name field is built once here, 70 px wide, centred horizontally and 25 px above the
        // bottom. It stays hidden until isPaintTFname is set.
        addNPC(scene);
        createTextF(MotherCanvas.hw - 35, MotherCanvas.h - 25, 70, Lang.yourname);
        cmdShowTf = new iCommand(Lang.select, 0, this);
        cmdSendCreate = new iCommand(Lang.done, 1, this);
        cmdBackChoseClass = new iCommand(Lang.back, 2, this);
        // No soft-key commands are shown at first; setCmd assigns them during scene 1 step 3.
        center = null;
        left = null;
        right = null;
    }

    /// <summary>
    /// Builds the actors for one scene. idmap 0 builds the opening scene; any other value builds
    /// scene 1. Positions are in tiles times LoadMap.wTile. For example, with a wTile of 24,
    /// NPC_Fairy in scene 0 starts at x = 26*24 + 5 = 629, y = 18*24 - 5 = 427.
    /// </summary>
    public void addNPC(int idmap)
    {
        if (idmap == 0)
        {
            mSound.playMus(12, mSound.volumeMusic, true);
            //fairy
            NPC_Fairy = new Other_Players(0, string.Empty, 0, 0, 26 * LoadMap.wTile + 5, 18 * LoadMap.wTile - 5);
            NPC_Fairy.setPart(-1, -1, -1, -1, -1, -1);
            GameScreen.vecplayers.addElement(NPC_Fairy);
            NPC_MiNuong = new NPC(2, 1, 1, 0, 0, Lang.NPC_Name[0], -1, string.Empty, null, string.Empty, null, 28 * LoadMap.wTile, 19 * LoadMap.wTile, false);
            NPC_MiNuong.setPart(0, 20, 33, 21, 19, 131);
            NPC_MiNuong.isPaintWeapon = false;
            NPC_MiNuong.skillDefault = new MainSkill((short)0, 20);
            NPC_MiNuong.vMax = 3;
            GameScreen.vecplayers.addElement(NPC_MiNuong);
            NPC_VuaHung = new NPC(12, 2, 2, 0, 0, Lang.NPC_Name[1], -1, "12,3", null, string.Empty, null, 31 * LoadMap.wTile, 15 * LoadMap.wTile, false);
            NPC_VuaHung.setDir(2);
            GameScreen.vecplayers.addElement(NPC_VuaHung);

            Mon_Oc = MainMonster.createMonster(3, 9, 33 * LoadMap.wTile, 19 * LoadMap.wTile, 5, 10, -1, 1, -2);
            GameScreen.vecplayers.addElement(Mon_Oc);

            // Every scene 0 actor gets isNotSetScreen set.
            NPC_Fairy.isNotSetScreen = true;
            NPC_MiNuong.isNotSetScreen = true;
            NPC_VuaHung.isNotSetScreen = true;
            Mon_Oc.isNotSetScreen = true;
        }
        else
        {
            // Scene 1 also creates NPC_SonTinh, NPC_ThuyTinh and the four candidates. NPC_SonTinh
            // and NPC_ThuyTinh start off to the sides and stay unpainted until step 1 walks them
            // in.
            mSound.playMus(14, mSound.volumeMusic, true);
            //fairy
            NPC_Fairy = new Other_Players(0, string.Empty, 0, 0, 20 * LoadMap.wTile, 14 * LoadMap.wTile + 10);
            NPC_Fairy.setPart(-1, -1, -1, -1, -1, -1);
            GameScreen.vecplayers.addElement(NPC_Fairy);
            NPC_MiNuong = new NPC(0, 2, 1, 0, 0, Lang.NPC_Name[0], -1, string.Empty, null, string.Empty, null, 24 * LoadMap.wTile + LoadMap.wTile / 2 - 5, 15 * LoadMap.wTile, false);
            NPC_MiNuong.setDir(0);
            NPC_MiNuong.setPart(0, 20, 33, 21, 19, 131);
            NPC_MiNuong.isPaintWeapon = false;
            NPC_MiNuong.skillDefault = new MainSkill((short)0, 20);
            NPC_MiNuong.vMax = 6;
            GameScreen.vecplayers.addElement(NPC_MiNuong);
            NPC_VuaHung = new NPC(12, 3, 2, 3, 0, Lang.NPC_Name[1], -1, "12,3", null, string.Empty, null, 25 * LoadMap.wTile + LoadMap.wTile / 2 + 5, 15 * LoadMap.wTile, false);
            NPC_VuaHung.setDir(2);
            GameScreen.vecplayers.addElement(NPC_VuaHung);
            NPC_SonTinh = new NPC(0, 4, 1, 0, 0, Lang.NPC_Name[2], -1, string.Empty, null, string.Empty, null, 7 * LoadMap.wTile + LoadMap.wTile / 2, 19 * LoadMap.wTile, false);
            NPC_SonTinh.setDir(0);
            NPC_SonTinh.setPart(322, 32, 33, 35, 31, 30);
            NPC_SonTinh.isPaint = false;
            NPC_SonTinh.skillDefault = new MainSkill((short)0, 20);
            NPC_SonTinh.vMax = 6;
            GameScreen.vecplayers.addElement(NPC_SonTinh);
            NPC_ThuyTinh = new NPC(0, 5, 1, 0, 0, Lang.NPC_Name[3], -1, string.Empty, null, string.Empty, null, 42 * LoadMap.wTile + LoadMap.wTile / 2, 19 * LoadMap.wTile, false);
            NPC_ThuyTinh.setDir(2);
            NPC_ThuyTinh.setPart(323, 38, 39, 41, 37, 36);
            NPC_ThuyTinh.isPaint = false;
            NPC_ThuyTinh.skillDefault = new MainSkill((short)2, 20);
            NPC_ThuyTinh.vMax = 6;
            GameScreen.vecplayers.addElement(NPC_ThuyTinh);

            // Hair comes from randomHair: entries 0 and 3 from partToc_Nu and entries 1 and 2 from
            // partToc_Nam. The draw keeps the two left-side and the two right-side hair ids apart,
            // and the pairing of candidates to tables follows that index order.
            other_Player = new Other_Players[4];
            mtoc = randomHair();
            other_Player[0] = new Other_Players(7, string.Empty, 2, 0, LoadMap.wTile + LoadMap.wTile / 2, 22 * LoadMap.wTile);
            other_Player[0].setPart(0, 57, 49, 52, 56, mtoc[0]);
            other_Player[0].setDir(0);
            other_Player[0].skillDefault = new MainSkill((short)1, 100);
            GameScreen.vecplayers.addElement(other_Player[0]);
            other_Player[1] = new Other_Players(6, string.Empty, 1, 0, 3 * LoadMap.wTile + LoadMap.wTile / 2, 22 * LoadMap.wTile);
            other_Player[1].setPart(0, 57, 49, 50, 56, mtoc[1]);
            other_Player[1].setDir(0);
            other_Player[1].skillDefault = new MainSkill((short)0, 20);
            GameScreen.vecplayers.addElement(other_Player[1]);
            other_Player[2] = new Other_Players(8, string.Empty, 3, 0, 46 * LoadMap.wTile + LoadMap.wTile / 2, 22 * LoadMap.wTile);
            other_Player[2].setPart(0, 183, 178, 59, 182, mtoc[2]);
            other_Player[2].setDir(2);
            other_Player[2].skillDefault = new MainSkill((short)2, 20);
            GameScreen.vecplayers.addElement(other_Player[2]);
            other_Player[3] = new Other_Players(9, string.Empty, 4, 0, 48 * LoadMap.wTile + LoadMap.wTile / 2, 22 * LoadMap.wTile);
            other_Player[3].setPart(0, 183, 178, 61, 182, mtoc[3]);
            other_Player[3].setDir(2);
            other_Player[3].skillDefault = new MainSkill((short)3, 100);
            GameScreen.vecplayers.addElement(other_Player[3]);
            // All candidates start hidden and unable to talk, with 150 hp. The two left ones get
            // typePK 3 and the two right ones typePK 4, which splits them into the two sides that
            // fight in setFocus.
            for (int i = 0; i < other_Player.Length; i++)
            {
                other_Player[i].isPaint = false;
                other_Player[i].isGiaoTiep = false;
                other_Player[i].hp = other_Player[i].maxHp = 150;
                if (i < 2)
                {
                    other_Player[i].typePK = 3;
                }
                else
                {
                    other_Player[i].typePK = 4;
                }
                other_Player[i].isNotSetScreen = true;
            }
            NPC_Fairy.isNotSetScreen = true;
            NPC_MiNuong.isNotSetScreen = true;
            NPC_VuaHung.isNotSetScreen = true;
            NPC_SonTinh.isNotSetScreen = true;
            NPC_ThuyTinh.isNotSetScreen = true;
            // Both rival NPCs get 2000 hp so they last through the long scripted fight in step 4.
            NPC_SonTinh.hp = NPC_SonTinh.maxHp = 2000;
            NPC_ThuyTinh.hp = NPC_ThuyTinh.maxHp = 2000;
            // Camera anchors derived from the new actors. With NPC_Fairy at (480, 346) and
            // NPC_MiNuong at (582, 360), (x1, y1) is (500, 306) and (x2, y2) is (598, 410).
            x0 = NPC_Fairy.x + 20;
            y0 = NPC_Fairy.y - 30;
            x1 = NPC_Fairy.x + 20;
            y1 = NPC_Fairy.y - 40;
            x2 = NPC_MiNuong.x + 16;
            y2 = NPC_MiNuong.y + 50;
        }
    }

    /// <summary>
    /// Runs every frame in scene 1 step 3 until creation is done. When both phase flags are false,
    /// the commands stay as they were.
    /// </summary>
    public void setCmd()
    {
        if (isCanSelect)
        {
            // The centre command is offered only once a candidate is selected.
            if (selected_Char >= 0)
            {
                center = cmdShowTf;
            }
            else
            {
                center = null;
            }
            left = null;
            right = null;
        }
        if (isPaintTFname)
        {
            center = null;
            // On iOS no soft keys are set here, and the name field is also not painted there.
            if (!GameCanvas.isIos())
            {
                left = cmdSendCreate;
                right = cmdBackChoseClass;
            }
        }
    }

    /// <summary>
    /// Creates the static name field with strNull as both its label and its empty-text placeholder.
    /// updatePointer is called at once only on devices that are neither touch nor PC.
    /// </summary>
    public void createTextF(int x, int y, int w, string strNull)
    {
        tfname = new TField(strNull, x, y, w);
        tfname.setStringNull(strNull);
        if (GameCanvas.isTouchNoOrPC())
        {
        }
        else
        {
            tfname.updatePointer();
        }
    }

    /// <summary>
    /// Handles the three commands built in Show: 0 ends selection, 1 sends the name, 2 returns to
    /// selection. The base handler runs after each case.
    /// </summary>
    public override void commandPointer(int index, int subIndex)
    {
        switch (index)
        {
            // isPaintTFname is not set here. updateNPC step 3 sets it once the fairy's message has
            // been shown and the message queue is free.
            case 0:
                GameCanvas.end_Dialog("CreateChar commandPointer 0");
                if (GameCanvas.currentScreen == this)
                {
                    center = null;
                    isCanSelect = false;
                    GameCanvas.serverMess.addVecMess(Lang.createChar_ongbutchat[7], NPC_Fairy, true);
                    if (tfname != null)
                    {
                        tfname.setPoiter();
                    }
                    cx = x1;
                    cy = y1;
                }
                break;
            case 1:
                //doDone
                if (tfname != null && tfname.getText().Length > 0)
                {
                    doCreateChar();
                }
                break;
            case 2:
                //Back Chosechar
                isPaintTFname = false;
                isCanSelect = true;
                GameCanvas.serverMess.addVecMess(Lang.createChar_ongbutchat[6], NPC_Fairy, true);
                // Announces the current candidate again. This relies on selected_Char still being
                // in 0..3 from the earlier selection.
                setortherChat(selected_Char, Lang.createchar_selectChar[selected_Char], 5);
                cx = x2;
                cy = y2;
                break;
        }
        base.commandPointer(index, subIndex);
    }

    /// <summary>
    /// Turns the chosen candidate into GameScreen.player. It copies the lower-cased name, the look
    /// and the class, sets hp to 1000, and swaps the candidate out of vecplayers.
    /// </summary>
    public void createDone()
    {
        left = null;
        right = null;
        center = null;
        isCanSelect = false;
        isPaintTFname = false;
        isCreateCharDone = true;
        GameScreen.player = new Player(1, string.Empty, 0, 0, 10 * LoadMap.wTile, 18 * LoadMap.wTile);
        MainObject.setChangeObj_to_Obj(tfname.getText().ToLower(), GameScreen.player, other_Player[selected_Char]);
        GameScreen.player.idClass = other_Player[selected_Char].idClass;
        GameScreen.player.hp = GameScreen.player.maxHp = 1000;
        GameScreen.removePlayer(other_Player[selected_Char]);
        // The chosen candidate is marked dead, so the check in scene 1 step 5 that all four
        // candidates are dead can pass once the other three fall.
        other_Player[selected_Char].isDie = true;
        GameScreen.vecplayers.addElement(GameScreen.player);
    }

    /// <summary>
    /// Sends the lower-cased name and the chosen class to the server and shows a waiting dialog. If
    /// the stored skill data belongs to another class, it also requests new skill data and clears
    /// isSetSkill, so step 3 applies the list after the data arrives.
    /// </summary>
    public void doCreateChar()
    {
        GameCanvas.connect();
        if (tfname != null)
        {
            tfname.isFocus = false;
            GlobalService.gI().createChar(tfname.getText().ToLower(), other_Player[selected_Char].idClass);
        }
        if (GlobalService.VerSkill_idClass != other_Player[selected_Char].idClass)
        {
            isSetSkill = false;
            GlobalService.gI().get_DATA_Skill(other_Player[selected_Char].idClass);
        }
        GameCanvas.Start_Waiting_DiaLog(Lang.waiting, false);
        //DO create Char
    }

    /// <summary>
    /// Paints the visible items of one LoadMap.mItemMap layer. tr is a shared static, so it is left
    /// pointing at the last item examined.
    /// </summary>
    public void paintItemMap(mGraphics g, int index)
    {
        for (int i = 0; i < LoadMap.mItemMap[index].size(); i++)
        {
            tr = (MainItemMap)LoadMap.mItemMap[index].elementAt(i);
            if (tr.isInScreen())
            {
                tr.paint(g);
            }
        }
    }

    /// <summary>
    /// Drawing order sets what covers what: background, item layers 0–2, map tiles, change-map
    /// points, layer 3, low effects, then actors merged with layer 4, high effects and numbers,
    /// then chat bubbles, and finally the screen-space UI. Each block catches its own exceptions,
    /// so a failing actor does not stop the rest of the frame.
    /// </summary>
    public override void paint(mGraphics g)
    {
        try
        {
            g.setColor(color_black);
            g.fillRect(0, 0, MotherCanvas.w, MotherCanvas.h);
            // The black screen draws only the centred info text and hides server messages; when it
            // is cleared, those messages are shown again.
            if (isfillBack)
            {
                mFont.tahoma_7b_white.drawString(g, strBlackInfo, MotherCanvas.hw, MotherCanvas.hh, 2);
                if (GameCanvas.serverMess != null)
                {
                    GameCanvas.serverMess.ispaint = false;
                }
            }
            else
            {
                if (GameCanvas.serverMess != null)
                {
                    GameCanvas.serverMess.ispaint = true;
                }
                // From here on, drawing uses world coordinates. resetTrans below switches back
                // before the UI is drawn.
                g.translate(-cameraMain.xCam, -cameraMain.yCam);
                MapBackGround.paintBg(g);
                paintItemMap(g, 0);
                paintItemMap(g, 1);
                paintItemMap(g, 2);
                GameCanvas.loadmap.paint(g, false);
                GameCanvas.loadmap.paintChangeMapPoint(g);
                paintItemMap(g, 3);
                EffectManager.lowEffects.paintAll(g);
                //Paint Player
                try
                {
                    // Merges vecplayers (already sorted by update) with item layer 4. An object is
                    // drawn before the current item when its y is less than the item's y plus one
                    // tile; for example, with wTile 24, an object at y 100 goes before an item at
                    // y 90 because 100 < 114, so the item covers it. The loop ends when both
                    // cursors have run out.
                    p = 0;
                    o = 0;
                    maxob.y = 10000;
                    maxtr.y = 10000;
                    while (true)
                    {
                        if (p >= GameScreen.vecplayers.size() && o >= LoadMap.mItemMap[4].size())
                        {
                            break;
                        }
                        //target
                        ob = maxob;
                        tr = maxtr;
                        if (p < GameScreen.vecplayers.size())
                        {
                            ob = (MainObject)GameScreen.vecplayers.elementAt(p);
                        }
                        if (o < LoadMap.mItemMap[4].size())
                        {
                            tr = (MainItemMap)LoadMap.mItemMap[4].elementAt(o);
                        }
                        // The tr == null branch also advances o, so a null item cannot stall the
                        // loop.
                        if (tr == null || ob.y < tr.y + LoadMap.wTile)
                        {
                            if (ob.isPaint)
                            {
                                ob.paintEffSpec_Behind(g);
                                ob.paint(g);
                                ob.paintEffSpec_Front(g);
                            }
                            p++;
                            if (tr == null)
                            {
                                o++;
                            }
                        }
                        else
                        {
                            if (tr.isInScreen())
                            {
                                tr.paint(g);
                            }
                            o++;
                        }
                    }
                }
                catch (Exception e)
                {
                    mSystem.printlnErr(e.StackTrace);
                    mSystem.printlnErr("loi createchar paint Doi tuong");
                }
                EffectManager.hiEffects.paintAll(g);
                EffectManager.vecEffNum.paintAll(g);
                //dialog
                try
                {
                    // Second pass in the same order that draws only chat bubbles, so every bubble
                    // lands above all bodies and items. Items are skipped without painting.
                    p = 0;
                    o = 0;
                    maxob.y = 10000;
                    maxtr.y = 10000;
                    while (true)
                    {
                        if (p >= GameScreen.vecplayers.size() && o >= LoadMap.mItemMap[4].size())
                        {
                            break;
                        }
                        //target
                        ob = maxob;
                        tr = maxtr;
                        if (p < GameScreen.vecplayers.size())
                        {
                            ob = (MainObject)GameScreen.vecplayers.elementAt(p);
                        }
                        if (o < LoadMap.mItemMap[4].size())
                        {
                            tr = (MainItemMap)LoadMap.mItemMap[4].elementAt(o);
                        }
                        if (tr == null || ob.y < tr.y + LoadMap.wTile)
                        {
                            if (ob.chat != null && ob.chat.strChat != null)
                            {
                                ob.chat.paint(g);
                            }
                            if (ob.chatAuto != null && ob.chatAuto.strChat != null)
                            {
                                ob.chatAuto.paint(g);
                            }
                            p++;
                            if (tr == null)
                            {
                                o++;
                            }
                        }
                        else
                        {
                            o++;
                        }
                    }
                }
                catch (Exception e)
                {
                    mSystem.printlnErr(e.StackTrace);
                    mSystem.printlnErr("----------Loi gameScr paint doi tuong");
                }
                if (isCreateCharDone)
                {
                    infoGame.paint(g);
                }
                // Draws a bobbing focus marker above the selected candidate in scene 1 while it
                // has no chat bubble. The offset d cycles 5..10; for example, gameTick 13 gives 13
                // % 6 + 5 = 6 px.
                if (isCanSelect || isPaintTFname)
                {
                    if (scene == 1)
                    {
                        if (other_Player[selected_Char] != null)
                        {
                            if (other_Player[selected_Char].chat == null)
                            {
                                int d = GameCanvas.gameTick % 6 + 5;
                                // Both the anchor and the draw transform follow the candidate's
                                // facing, so the marker points the same way as the candidate.
                                int anchor = other_Player[selected_Char].Direction == 0 ? (mGraphics.RIGHT | mGraphics.BOTTOM) : (mGraphics.LEFT | mGraphics.BOTTOM);
                                int t = other_Player[selected_Char].Direction == 0 ? 0 : 2;
                                g.drawRegion(AvMain.imgFocus, 0, 0, 15, 15, t, other_Player[selected_Char].x, other_Player[selected_Char].y - 40 + d, anchor);
                            }
                        }
                    }
                }
                GameCanvas.resetTrans(g);
                // The name field is drawn in screen space after resetTrans.
                if (isPaintTFname && !GameCanvas.isIos())
                {
                    tfname.paint(g);
                }
                base.paint(g);
            }
        }
        catch (Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    /// <summary>
    /// Each frame: updates and prunes actors, sorts them for painting, updates messages, effects
    /// and the HUD, aims and steps the camera, updates the map, runs the cutscene script, and
    /// finally updates the name field. A single catch covers the whole frame.
    /// </summary>
    public override void update()
    {
        try
        {
            for (int i = 0; i < GameScreen.vecplayers.size(); i++)
            {
                MainObject ob1 = (MainObject)GameScreen.vecplayers.elementAt(i);
                // A stopped object counts frames and is flagged for removal once timeStop reaches
                // 5. It is removed from the list on the next frame it is visited.
                if (ob1.isStop && !ob1.isRemove)
                {
                    ob1.timeStop++;
                    if (ob1.timeStop >= 5)
                    {
                        ob1.isRemove = true;
                    }
                    continue;
                }
                if (ob1 == null || ob1.isRemove)
                {
                    // After a removal, i is decremented so the element that moved into slot i is
                    // not skipped.
                    GameScreen.vecplayers.removeElementAt(i);
                    i--;
                    continue;
                }
                else
                {
                    // The local player object only moves after createDone; every other object
                    // updates every frame.
                    if (ob1.me)
                    {
                        if (isCreateCharDone)
                        {
                            ob1.update();
                        }
                    }
                    else
                    {
                        ob1.update();
                    }
                    // The player's ySort is one more than its y, so at equal y it counts as lower
                    // on screen than the other actors.
                    if (ob1 == GameScreen.player)
                    {
                        ob1.ySort = ob1.y + 1;
                    }
                    else
                    {
                        ob1.ySort = ob1.y;
                    }
                }
            }
            CRes.quickSort(GameScreen.vecplayers);
            GameCanvas.serverMess.update();
            EffectManager.update();
            infoGame.update();
            // Camera target. Scene 0 centres on NPC_VuaHung. In scene 1 after creation, the camera
            // follows the player in step 3 and NPC_MiNuong from step 4 once timeAtk is past 1; at
            // all other times it centres on cx, cy.
            if (isMoveCamera)
            {
                if (scene == 0)
                {
                    cameraMain.moveCamera(NPC_VuaHung.x - MotherCanvas.hw, NPC_VuaHung.y - MotherCanvas.hh);
                }
                else if (scene == 1)
                {
                    if (isCreateCharDone)
                    {
                        if (step > 4 || (step == 4 && timeAtk > 1))
                        {
                            cameraMain.moveCamera(NPC_MiNuong.x - MotherCanvas.hw, NPC_MiNuong.y - MotherCanvas.hh);
                        }
                        else if (step == 3)
                        {
                            cameraMain.moveCamera(GameScreen.player.x - MotherCanvas.hw, GameScreen.player.y - MotherCanvas.hh);
                        }
                        else
                        {
                            cameraMain.moveCamera(cx - MotherCanvas.hw, cy - MotherCanvas.hh);
                        }
                    }
                    else
                    {
                        cameraMain.moveCamera(cx - MotherCanvas.hw, cy - MotherCanvas.hh);
                    }
                }
            }
            else
            {
                cameraMain.setCameraWithLim(xCur - xMoveCam, yCur - yMoveCam);
            }
            cameraMain.UpdateCamera();
            GameCanvas.loadmap.update();
            updateNPC();
            if (isPaintTFname && tfname != null)
            {
                tfname.update();
            }
        }
        catch (Exception e)
        {
            mSystem.printlnErr(e.StackTrace);
        }
    }

    /// <summary>
    /// The cutscene script. Scene 0 runs steps 0–3 and then switches to scene 1, which runs steps
    /// 0–6. Each step waits on a frame count in timeAtk or on GameCanvas.serverMess.isFree or a
    /// bubble clearing before going on, so nothing advances while a message is still being shown.
    /// </summary>
    public void updateNPC()
    {
        if (NPC_Fairy != null)
        {
            // The fairy is pinned every frame, and the player always has double jump.
            NPC_Fairy.isDontMove = true;
        }
        if (GameScreen.player != null)
        {
            GameScreen.player.doubleJump = true;
        }
        if (scene == 0)
        {
            isPaintTFname = false;
            //other
            MainObject.setDir_ObjFocus(NPC_MiNuong, NPC_VuaHung);
            if (step == 0)
            {
                NPC_MiNuong.obj_focus = null;
                // timeAtk 0 queues the opening line once. At 1, NPC_MiNuong paces within 15 px of
                // her anchor until the queue is free, and is then sent to 20 px left of Mon_Oc's
                // anchor.
                if (timeAtk == 0)
                {
                    GameCanvas.serverMess.addVecMess(Lang.createChar_ongbutchat[0], NPC_Fairy, true);
                    timeAtk = 1;
                }
                if (timeAtk == 1)
                {
                    NPC_MiNuong.moveX_in_Range(NPC_MiNuong.xAnchor, 15);
                    if (GameCanvas.serverMess.isFree)
                    {
                        GameCanvas.serverMess.addVecMess(Lang.createChar_ongbutchat[1], NPC_Fairy, true);
                        NPC_MiNuong.toX = Mon_Oc.xAnchor - 20;
                        step = 1;
                        timeAtk = 0;
                    }
                }
            }
            else if (step == 1)
            {
                // NPC_MiNuong walks only while no message is showing. tick fires her popup at
                // frame 30, and from frame 40 on, once her bubble has cleared, the approach stages
                // start.
                if (GameCanvas.serverMess.isFree)
                {
                    NPC_MiNuong.moveX();
                    MainObject.setDir_ObjFocus(Mon_Oc, NPC_MiNuong);
                    if (timeAtk == 0)
                    {
                        tick++;
                        if (tick == 30)
                        {
                            NPC_MiNuong.strChatPopup = Lang.createChar_minuongchat[3];
                        }
                        if (tick >= 40 && NPC_MiNuong.chat == null)
                        {
                            tick = 0;
                            timeAtk = 1;
                        }
                    }
                }
                // The approach stages switch as she gets closer to toX: more than 5, 3 and then 2
                // tiles past toX minus that distance. For example, with toX 780 and wTile 24, the
                // stages change at x > 660, x > 708 and x > 732.
                if (timeAtk == 1 && NPC_MiNuong.x > NPC_MiNuong.toX - 5 * LoadMap.wTile)
                {
                    GameCanvas.serverMess.removeText();
                    MainObject.setDir_ObjFocus(NPC_MiNuong, Mon_Oc);
                    Mon_Oc.toX = Mon_Oc.xAnchor;
                    timeAtk = 2;
                }
                if (timeAtk == 2 && NPC_MiNuong.x > NPC_MiNuong.toX - 3 * LoadMap.wTile)
                {
                    timeAtk = 3;
                }
                if (timeAtk == 3 && NPC_MiNuong.x > NPC_MiNuong.toX - 2 * LoadMap.wTile)
                {
                    timeAtk = 0;
                    step = 2;
                }
            }
            else if (step == 2)
            {
                MainObject.setDir_ObjFocus(Mon_Oc, NPC_MiNuong);
                MainObject.setDir_ObjFocus(NPC_MiNuong, Mon_Oc);
                // Each actor stops within a small tolerance of its target: 10 px for NPC_MiNuong,
                // 5 px for Mon_Oc, which is then held in place. NPC_MiNuong's weapon appears when
                // she stops.
                if (CRes.abs(NPC_MiNuong.x - NPC_MiNuong.toX) > 10)
                {
                    NPC_MiNuong.moveX();
                }
                else
                {
                    NPC_MiNuong.vx = 0;
                    NPC_MiNuong.isPaintWeapon = true;
                }
                if (CRes.abs(Mon_Oc.x - Mon_Oc.toX) > 5)
                {
                    Mon_Oc.moveX();
                }
                else
                {
                    Mon_Oc.vx = 0;
                    Mon_Oc.isDontMove = true;
                }
                // One attack starts each time NPC_MiNuong returns to Action 0. After six attacks
                // Mon_Oc is released and step 3 begins.
                if (NPC_MiNuong.Action == 0)
                {
                    NPC_MiNuong.setAtk_obj(Mon_Oc, 0, 15, false);
                    timeAtk++;
                    if (timeAtk == 6)
                    {
                        timeAtk = 0;
                        Mon_Oc.isDontMove = false;
                        step = 3;
                    }
                }
            }
            else if (step == 3)
            {
                // Mon_Oc runs at speed 8, ignoring collisions, to the right edge of the current
                // view. Once there it is removed, and timeAtk counts frames: popups at 20 and 40,
                // and at 100 the black screen starts scene 1.
                Mon_Oc.toX = cameraMain.xCam + MotherCanvas.w;
                Mon_Oc.vMax = 8;
                Mon_Oc.isNot_Check_Collides = true;
                if (CRes.abs(Mon_Oc.x - Mon_Oc.toX) > 10)
                {
                    Mon_Oc.moveX();
                }
                else
                {
                    GameScreen.removePlayer(Mon_Oc);
                    timeAtk++;
                    if (timeAtk == 20)
                    {
                        MainObject.setDir_ObjFocus(NPC_VuaHung, NPC_MiNuong);
                        NPC_MiNuong.strChatPopup = Lang.createChar_minuongchat[0];
                    }
                    if (timeAtk == 40)
                    {
                        NPC_VuaHung.strChatPopup = Lang.createChar_ongbutchat[2];
                        GameCanvas.serverMess.addVecMess(Lang.createChar_vuahungchat[0], NPC_Fairy, true);
                    }
                    if (timeAtk == 100)
                    {
                        timeAtk = 0;
                        scene = 1;
                        step = 0;
                        isfillBack = true;
                        strBlackInfo = Lang.strBlackInfo;
                    }
                }
            }
        }
        else if (scene == 1)
        {
            if (objFocus != null)
            {
                GameScreen.setObjFocus(objFocus);
            }
            if (step == 0)
            {
                // Frame 20 unloads the current map and its items and loads map 32 with background
                // 10. On frame 30, if loading has finished, the scene 1 actors are built and the
                // black screen is lifted. After frame 50, step 1 starts with the camera on (x0,
                // y0).
                timeAtk++;
                if (timeAtk == 20)
                {
                    GameScreen.removeLoadMap();
                    GameCanvas.serverMess.removeFairy();
                    GameCanvas.loadmap.removeItemMap();
                    GameCanvas.loadmap.loadmap(32, -1, 0);
                    MapBackGround.loadBg(10, 0);
                }
                if (timeAtk == 30 && !GameCanvas.loadmap.isLoadMap)
                {
                    addNPC(1);
                    isfillBack = false;
                }
                if (timeAtk > 50)
                {
                    timeAtk = 0;
                    step = 1;
                    cx = x0;
                    cy = y0;
                    GameCanvas.serverMess.addVecMess(Lang.createChar_ongbutchat[3], NPC_Fairy, true);
                }
            }
            else if (step == 1)
            {
                // When the queue is free, the rivals and candidates are revealed and given walk
                // targets. NPC_SonTinh's and NPC_ThuyTinh's anchors are moved to those targets so
                // that moveSTTT later wanders around the new spots.
                if (timeAtk == 0 && GameCanvas.serverMess.isFree)
                {
                    GameCanvas.serverMess.addVecMess(Lang.createChar_ongbutchat[4], NPC_Fairy, true);
                    NPC_SonTinh.isPaint = true;
                    NPC_ThuyTinh.isPaint = true;
                    for (int i = 0; i < other_Player.Length; i++)
                    {
                        other_Player[i].isPaint = true;
                    }
                    NPC_SonTinh.toX = 22 * LoadMap.wTile + LoadMap.wTile / 2;
                    NPC_SonTinh.xAnchor = NPC_SonTinh.toX;
                    NPC_ThuyTinh.toX = 27 * LoadMap.wTile + LoadMap.wTile / 2;
                    NPC_ThuyTinh.xAnchor = NPC_ThuyTinh.toX;
                    other_Player[0].toX = 19 * LoadMap.wTile + LoadMap.wTile / 2;
                    other_Player[1].toX = 21 * LoadMap.wTile + LoadMap.wTile / 2;
                    other_Player[2].toX = 28 * LoadMap.wTile + LoadMap.wTile / 2;
                    other_Player[3].toX = 30 * LoadMap.wTile + LoadMap.wTile / 2;
                    timeAtk = 1;
                }
                // Movement and dialogue run only while no message is showing.
                if (timeAtk > 0 && GameCanvas.serverMess.isFree)
                {
                    cx = x2;
                    cy = y2;
                    NPC_SonTinh.moveX();
                    NPC_ThuyTinh.moveX();
                    for (int i = 0; i < other_Player.Length; i++)
                    {
                        other_Player[i].moveX();
                    }
                    if (timeAtk == 1)
                    {
                        // Arrival is tested with exact equality, so the exchange starts only when
                        // both rivals stand exactly on toX.
                        if (NPC_SonTinh.x == NPC_SonTinh.toX && NPC_ThuyTinh.x == NPC_ThuyTinh.toX)
                        {
                            NPC_SonTinh.strChatPopup = Lang.createChar_sontinhchat[0];
                            // NPC_SonTinh ends up left of NPC_VuaHung and NPC_ThuyTinh right of
                            // him, so setDir(2) turns NPC_VuaHung and NPC_MiNuong toward
                            // NPC_SonTinh and setDir(0) toward NPC_ThuyTinh as each rival speaks.
                            NPC_VuaHung.setDir(2);
                            NPC_MiNuong.setDir(2);
                            timeAtk = 2;
                        }
                    }
                    else if (timeAtk == 2)
                    {
                        if (NPC_SonTinh.chat == null)
                        {
                            NPC_ThuyTinh.strChatPopup = Lang.createChar_thuytinhchat[0];
                            NPC_VuaHung.setDir(0);
                            NPC_MiNuong.setDir(0);
                            timeAtk = 3;
                        }
                    }
                    else if (timeAtk == 3)
                    {
                        if (NPC_ThuyTinh.chat == null)
                        {
                            NPC_SonTinh.strChatPopup = Lang.createChar_sontinhchat[1];
                            NPC_VuaHung.setDir(2);
                            NPC_MiNuong.setDir(2);
                            timeAtk = 4;
                        }
                    }
                    else if (timeAtk == 4)
                    {
                        if (NPC_SonTinh.chat == null)
                        {
                            NPC_ThuyTinh.strChatPopup = Lang.createChar_thuytinhchat[1];
                            NPC_VuaHung.setDir(0);
                            NPC_MiNuong.setDir(0);
                            timeAtk = 5;
                        }
                    }
                    else if (timeAtk == 5)
                    {
                        if (NPC_ThuyTinh.chat == null)
                        {
                            GameCanvas.serverMess.addVecMess(Lang.createChar_ongbutchat[5], NPC_Fairy, true);
                            NPC_VuaHung.setDir(2);
                            NPC_MiNuong.setDir(0);
                            timeAtk = 6;
                            cx = x1;
                            cy = y1;
                        }
                    }
                    else if (timeAtk == 6 && GameCanvas.serverMess.isFree)
                    {
                        cx = x2;
                        cy = y2 - 40;
                        NPC_VuaHung.strChatPopup = Lang.createChar_vuahungchat[1];
                        step = 2;
                        timeAtk = 0;
                    }
                }
            }
            else if (step == 2)
            {
                // Runs the rivals' banter for at least 80 frames, and longer if NPC_VuaHung's
                // bubble is still up. Then the fairy speaks and selection starts.
                if (timeAtk >= 0)
                {
                    npcChat();
                    timeAtk++;
                    if (NPC_VuaHung.chat == null && timeAtk >= 80)
                    {
                        cx = x1;
                        cy = y1;
                        GameCanvas.serverMess.addVecMess(Lang.createChar_ongbutchat[6], NPC_Fairy, true);
                        timeAtk = 0;
                        step = 3;
                    }
                }
            }
            else if (step == 3)
            {
                // The banter continues during selection and the fight.
                npcChat();
                if (!isCreateCharDone)
                {
                    setCmd();
                    // Selection opens with a random candidate already selected and announced.
                    if (timeAtk == 0 && GameCanvas.serverMess.isFree)
                    {
                        cx = x2;
                        cy = y2;
                        isCanSelect = true;
                        isPaintTFname = false;
                        timeAtk = 1;
                        selected_Char = (sbyte)CRes.random(other_Player.Length);
                        setortherChat(selected_Char, Lang.createchar_selectChar[selected_Char], 5);
                    }
                    if (timeAtk == 1)
                    {
                        // Command 0 cleared isCanSelect. Once the fairy's message has finished,
                        // the name field appears.
                        if (!isCanSelect && !isPaintTFname)
                        {
                            if (GameCanvas.serverMess.isFree)
                            {
                                cx = x2;
                                cy = y2;
                                isPaintTFname = true;
                            }
                        }
                        // While selecting, a random other candidate chats when the selected one's
                        // bubble is gone and the chatter deadline has passed. A pick equal to the
                        // selection or to idTam is dropped, and another is tried on a later frame.
                        if (isCanSelect && !isPaintTFname && other_Player[selected_Char].chat == null && GameCanvas.timeNow - timeAddChat > 0)
                        {
                            sbyte ran = (sbyte)CRes.random(other_Player.Length);
                            int ran1 = CRes.random(Lang.createchar_selectChar_rChat.Length);
                            if (ran != selected_Char && idTam != ran)
                            {
                                idTam = ran;
                                setortherChat(ran, Lang.createchar_selectChar_rChat[ran1], 0);
                            }
                        }
                    }
                    // The selected candidate repeats its win pose every 4–5 s.
                    if (GameCanvas.timeNow - timeAddWin > 0)
                    {
                        setortherWin();
                    }
                }
                else if (isCreateCharDone)
                {
                    // The skill list is applied once, on the first frame where the stored skill
                    // class matches the chosen class.
                    if (!isSetSkill && GlobalService.VerSkill_idClass == other_Player[selected_Char].idClass)
                    {
                        GameScreen.player.setListSkill_createChar();
                        isSetSkill = true;
                    }
                    // setFocus runs every frame after creation, so the fight pairings and the
                    // player's speed are reapplied constantly.
                    setFocus();
                }
                // When the player's opponent reaches 0 hp, its death starts and step 4 begins.
                if (objFocus != null)
                {
                    if (objFocus.hp <= 0)
                    {
                        objFocus.beginDie();
                        step = 4;
                        timeAtk = 0;
                    }
                    else
                    {
                        GameScreen.objFocus = objFocus;
                    }
                }
            }
            else if (step == 4)
            {
                // Freezes the rivals and clears their bubbles, then asks NPC_VuaHung to speak.
                // timeAtk stays 0, and this block repeats, until his bubble has appeared.
                if (timeAtk == 0)
                {
                    cx = x2;
                    cy = y2 - 40;
                    PaintInfoGameScreen.isPaint_PointerSkill = false;
                    NPC_SonTinh.vx = 0;
                    if (NPC_SonTinh.chat != null)
                    {
                        NPC_SonTinh.chat = null;
                    }
                    NPC_ThuyTinh.vx = 0;
                    if (NPC_ThuyTinh.chat != null)
                    {
                        NPC_ThuyTinh.chat = null;
                    }
                    NPC_VuaHung.strChatPopup = Lang.createChar_vuahungchat[2];
                    if (NPC_VuaHung.chat != null)
                    {
                        timeAtk = 1;
                    }
                }
                // After NPC_VuaHung finishes, the rivals get targets 10 px further apart, with
                // NPC_SonTinh moving left and NPC_ThuyTinh moving right.
                if (timeAtk == 1 && NPC_VuaHung.chat == null)
                {
                    NPC_SonTinh.toX = NPC_SonTinh.xAnchor - 10;
                    NPC_ThuyTinh.toX = NPC_ThuyTinh.xAnchor + 10;
                    timeAtk = 2;
                }
                if (timeAtk == 2)
                {
                    NPC_SonTinh.moveX();
                    NPC_ThuyTinh.moveX();
                    MainObject.setDir_ObjFocus(NPC_SonTinh, NPC_ThuyTinh);
                    MainObject.setDir_ObjFocus(NPC_ThuyTinh, NPC_SonTinh);
                    // With both rivals in place, NPC_MiNuong speaks and is aimed at 10 px right of
                    // NPC_SonTinh. She moves during timeAtk 3 while her bubble shows.
                    if (NPC_SonTinh.x == NPC_SonTinh.toX && NPC_ThuyTinh.x == NPC_ThuyTinh.toX)
                    {
                        NPC_MiNuong.strChatPopup = Lang.createChar_minuongchat[1];
                        NPC_MiNuong.toX = NPC_SonTinh.x + 10;
                        if (NPC_MiNuong.chat != null)
                        {
                            timeAtk = 3;
                        }
                    }
                }
                if (timeAtk == 3)
                {
                    if (NPC_MiNuong.chat == null)
                    {
                        NPC_MiNuong.y++;
                        NPC_SonTinh.strChatPopup = "?!?";
                        NPC_ThuyTinh.strChatPopup = "?!?";
                        NPC_MiNuong.isPaintWeapon = true;
                        NPC_MiNuong.inAir = true;
                        timeAtk = 4;
                    }
                    else
                    {
                        NPC_MiNuong.moveX();
                    }
                }
                // NPC_MiNuong attacks NPC_SonTinh until it is dead, then NPC_ThuyTinh, and then
                // moves on to step 5. Meanwhile moveSTTT keeps the surviving rival wandering and
                // attacking.
                if (timeAtk >= 4)
                {
                    moveSTTT(2000);
                    if (!NPC_SonTinh.isDie)
                    {
                        NPC_MiNuong.setAtk_obj(NPC_SonTinh, 0, 400, true);
                    }
                    else if (!NPC_ThuyTinh.isDie)
                    {
                        NPC_MiNuong.setAtk_obj(NPC_ThuyTinh, 0, 400, true);
                    }
                    else
                    {
                        NPC_MiNuong.y++;
                        NPC_MiNuong.inAir = true;
                        step = 5;
                        timeAtk = 0;
                    }
                }
            }
            else if (step == 5)
            {
                // Each frame NPC_MiNuong attacks every candidate still alive. The chosen one
                // already counts as dead from createDone.
                for (int i = 0; i < other_Player.Length; i++)
                {
                    if (!other_Player[i].isDie)
                    {
                        NPC_MiNuong.setAtk_obj(other_Player[i], 0, 200, true);
                    }
                }
                // When all four are down, she turns on the player. The player is marked dead after
                // 100 frames or when hp reaches 0, and the death leads to step 6.
                if (other_Player[0].isDie && other_Player[1].isDie && other_Player[2].isDie && other_Player[3].isDie)
                {
                    if (!GameScreen.player.isDie)
                    {
                        timeAtk++;
                        if (timeAtk > 100 || GameScreen.player.hp <= 0)
                        {
                            GameScreen.player.isDie = true;
                        }
                        NPC_MiNuong.setAtk_obj(GameScreen.player, 0, 500, true);
                        if (GameCanvas.timeNow - timeAddChat > 0)
                        {
                            NPC_MiNuong.strChatPopup = Lang.createChar_minuongchat[4];
                        }
                        timeAddChat = GameCanvas.timeNow + CRes.random(3000, 5000);
                    }
                    else
                    {
                        NPC_MiNuong.resetAction();
                        NPC_MiNuong.strChatPopup = Lang.createChar_minuongchat[2];
                        step = 6;
                        timeAtk = 0;
                    }
                }
            }
            else if (step == 6)
            {
                // Each frame waits for NPC_MiNuong's last bubble to clear. It then hides the
                // scene, revives the player, clears its special effects, resets its speed, shows
                // the info HUD and reports creation done. Clearing isCreate keeps this from
                // running twice.
                timeAtk++;
                GameCanvas.connect();
                if (isCreate && NPC_MiNuong.chat == null)
                {
                    isfillBack = true;
                    GameCanvas.serverMess.removeFairy();
                    GameScreen.player.isDie = false;
                    GameScreen.player.vecEffects_spec.removeAllElements();
                    GameScreen.player.vMax = GameScreen.player.setSpeed();
                    //remove MapHutMay
                    GameScreen.removeLoadMap();
                    PaintInfoGameScreen.setShowInfo(true);
                    GlobalService.gI().createChar_done();
                    isCreate = false;
                }
            }
        }
    }

    /// <summary>
    /// Starts the death of the chosen candidate's same-side partner: 0 and 1 are paired, and so are
    /// 2 and 3. Any other value does nothing.
    /// </summary>
    public void setDie()
    {
        if (selected_Char == 0)
        {
            other_Player[1].beginDie();
        }
        else if (selected_Char == 1)
        {
            other_Player[0].beginDie();
        }
        else if (selected_Char == 2)
        {
            other_Player[3].beginDie();
        }
        else if (selected_Char == 3)
        {
            other_Player[2].beginDie();
        }
    }

    /// <summary>
    /// Sets up the fight after creation, according to the chosen candidate. One candidate from the
    /// opposite side becomes objFocus and attacks the player, and the remaining two fight each
    /// other. For example, with selection 0, candidate 3 attacks the player while 1 and 2 fight.
    /// </summary>
    public void setFocus()
    {
        GameScreen.player.vMax = GameScreen.player.setSpeed();
        if (selected_Char == 0)
        {
            objFocus = other_Player[3];
            other_Player[1].setAtk_obj(other_Player[2], 30, 9, true);
            other_Player[2].setAtk_obj(other_Player[1], 40, 9, true);
            other_Player[3].setAtk_obj(GameScreen.player, 60, 9, false);
        }
        else if (selected_Char == 1)
        {
            other_Player[0].setAtk_obj(other_Player[3], 30, 9, true);
            objFocus = other_Player[2];
            other_Player[2].setAtk_obj(GameScreen.player, 40, 9, false);
            other_Player[3].setAtk_obj(other_Player[0], 60, 9, true);
        }
        else if (selected_Char == 2)
        {
            other_Player[0].setAtk_obj(other_Player[3], 30, 9, true);
            other_Player[1].setAtk_obj(GameScreen.player, 40, 9, true);
            // With selection 2, the player's opponent is candidate 1, and candidate 3 fights
            // candidate 0.
            objFocus = other_Player[1];
            other_Player[3].setAtk_obj(other_Player[0], 60, 9, false);
        }
        else if (selected_Char == 3)
        {
            other_Player[0].setAtk_obj(GameScreen.player, 30, 9, false);
            other_Player[1].setAtk_obj(other_Player[2], 40, 9, true);
            other_Player[2].setAtk_obj(other_Player[1], 60, 9, true);
            objFocus = other_Player[0];
        }
        if (objFocus != null)
        {
            GameScreen.setObjFocus(objFocus);
        }
    }

    /// <summary>
    /// For each living rival: once its deadline passes, it gets a new target from its anchor plus
    /// CRes.random_Am(20, 32), and a new deadline between time and time + 1000 ms ahead. A rival
    /// standing exactly on its target attacks the other rival; otherwise it walks.
    /// </summary>
    private void moveSTTT(int time)
    {
        if (!NPC_SonTinh.isDie)
        {
            if (GameCanvas.timeNow - timeAddMove_ST > 0)
            {
                NPC_SonTinh.toX = NPC_SonTinh.xAnchor + CRes.random_Am(20, 32);
                timeAddMove_ST = GameCanvas.timeNow + CRes.random(time, (time + 1000));
            }
            if (NPC_SonTinh.toX == NPC_SonTinh.x)
            {
                NPC_SonTinh.setAtk_obj(NPC_ThuyTinh, 0, 15, false);
            }
            else
            {
                NPC_SonTinh.moveX();
            }
        }
        if (!NPC_ThuyTinh.isDie)
        {
            if (GameCanvas.timeNow - timeAddMove_TT > 0)
            {
                NPC_ThuyTinh.toX = NPC_ThuyTinh.xAnchor + CRes.random_Am(20, 32);
                timeAddMove_TT = GameCanvas.timeNow + CRes.random(time, (time + 1000));
            }
            if (NPC_ThuyTinh.toX == NPC_ThuyTinh.x)
            {
                NPC_ThuyTinh.setAtk_obj(NPC_SonTinh, 15, 15, false);
            }
            else
            {
                NPC_ThuyTinh.moveX();
            }
        }
    }

    /// <summary>
    /// Keeps the rivals wandering and facing each other, and alternates random popups from
    /// Lang.createchar_strNPC. Each one waits until the previous speaker's bubble has cleared.
    /// </summary>
    public void npcChat()
    {
        moveSTTT(2000);
        MainObject.setDir_Face2Face(NPC_ThuyTinh, NPC_SonTinh);
        if (stt == 0)
        {
            int ran = CRes.random(Lang.createchar_strNPC.Length);
            NPC_ThuyTinh.strChatPopup = Lang.createchar_strNPC[ran];
            stt = 1;
        }
        else if (stt == 1)
        {
            if (NPC_ThuyTinh.chat == null)
            {
                stt = 2;
            }
        }
        else if (stt == 2)
        {
            int ran = CRes.random(Lang.createchar_strNPC.Length);
            NPC_SonTinh.strChatPopup = Lang.createchar_strNPC[ran];
            stt = 3;
        }
        else if (stt == 3)
        {
            if (NPC_SonTinh.chat == null)
            {
                stt = 0;
            }
        }
    }

    //========== key/pointer
    public override void updatekey()
    {
        base.updatekey();
        bool isUpdateChat = false;
        if (isCanSelect)
        {
            if (GameCanvas.keyMove(2))
            {
                selected_Char--;
                if (selected_Char < 0)
                {
                    selected_Char = 3;
                }
                isUpdateChat = true;
                GameCanvas.clearKeyMove(2);
            }
            else if (GameCanvas.keyMove(0))
            {
                selected_Char++;
                if (selected_Char > 3)
                {
                    selected_Char = 0;
                }
                isUpdateChat = true;
                GameCanvas.clearKeyMove(0);
            }
        }
        if (isUpdateChat)
        {
            isUpdateChat = false;
            setChatOther();
        }
        // Player input is handled only after creation.
        if (GameScreen.player != null)
        {
            if (isCreateCharDone)
            {
                GameScreen.player.updatekey();
            }
        }
    }

    /// <summary>
    /// Clears all candidate bubbles, then poses and announces the new selection.
    /// </summary>
    public void setChatOther()
    {
        for (int i = 0; i < other_Player.Length; i++)
        {
            if (other_Player[i].chat != null)
            {
                other_Player[i].chat = null;
            }
        }
        setortherWin();
        setortherChat(selected_Char, Lang.createchar_selectChar[selected_Char], 5);
    }

    /// <summary>
    /// In the name phase, taps go to the field and the done command. While selecting, the first
    /// pointer is converted to world coordinates by adding the camera offset, and a candidate
    /// within 20 px of that point becomes the selection. For example, a tap at screen (100, 200)
    /// with the camera at (400, 150) tests the world point (500, 350).
    /// </summary>
    public override void updatePointer()
    {
        base.updatePointer();
        if (tfname != null && isPaintTFname)
        {
            tfname.updatePointer();
            cmdSendCreate.updatePointer();
        }
        if (isCreateCharDone)
        {
            infoGame.updatePointer();
        }
        if (isCanSelect)
        {
            if (GameCanvas.isPointerDown[0] || GameCanvas.isPointerMove[0])
            {
                int pointX = GameCanvas.px[0] + cameraMain.xCam;
                int pointY = GameCanvas.py[0] + cameraMain.yCam;
                for (int i = 0; i < other_Player.Length; i++)
                {
                    int dis = MainObject.getDistance(pointX, pointY, other_Player[i].x, other_Player[i].y);
                    // The loop does not stop at the first hit, so when two candidates are within
                    // 20 px the later index wins.
                    if (dis <= 20 && selected_Char != i)
                    {
                        selected_Char = (sbyte)i;
                        setChatOther();
                    }
                }
            }
        }
    }

    public override void keyPress(int keyCode)
    {
        // Typed keys go to the name field only while it has focus. The base handler always sees
        // them too.
        if (tfname != null && tfname.isFocused())
        {
            tfname.keyPressed(keyCode);
        }
        base.keyPress(keyCode);
    }

    public void removePlayer()
    {
        GameScreen.vecplayers.removeAllElements();
    }

    /// <summary>
    /// Plays action 8 on the selection, if there is one, and always pushes the next pose 4–5 s
    /// ahead.
    /// </summary>
    private void setortherWin()
    {
        if (selected_Char >= 0)
        {
            other_Player[selected_Char].setAction(8, 0);
        }
        timeAddWin = GameCanvas.timeNow + CRes.random(4000, 5000);
    }

    /// <summary>
    /// Gives candidate i a popup, delays the next random chatter by 3–5 s, and passes second to
    /// setTimeChat. Selection announcements pass 5 and random chatter passes 0.
    /// </summary>
    private void setortherChat(int i, string chat, int second)
    {
        other_Player[i].strChatPopup = chat;
        timeAddChat = GameCanvas.timeNow + CRes.random(3000, 5000);
        other_Player[i].setTimeChat(second);
    }

    /// <summary>
    /// Returns four hair ids. Entries 0 and 3 are drawn from partToc_Nu and kept different from
    /// each other, and entries 1 and 2 from partToc_Nam, also kept different. Up to 1000 redraws
    /// are tried; if every redraw matches, the pair keeps the same id.
    /// </summary>
    public static short[] randomHair()
    {
        short[] id_NamNu = new short[4];
        id_NamNu[0] = partToc_Nu[CRes.random(partToc_Nu.Length)];
        for (int i = 0; i < 1000; i++)
        {
            int ran = CRes.random(partToc_Nu.Length);
            id_NamNu[3] = partToc_Nu[ran];
            if (id_NamNu[3] != id_NamNu[0])
            {
                break;
            }
        }
        id_NamNu[1] = partToc_Nam[CRes.random(partToc_Nam.Length)];
        for (int i = 0; i < 1000; i++)
        {
            int ran = CRes.random(partToc_Nam.Length);
            id_NamNu[2] = partToc_Nam[ran];
            if (id_NamNu[2] != id_NamNu[1])
            {
                break;
            }
        }
        return id_NamNu;
    }

    /// <summary>
    /// Each table needs at least two distinct ids for randomHair's different-pair draws to succeed.
    /// </summary>
    public static short[] partToc_Nam = new short[] { 1, 45, 54 };
    public static short[] partToc_Nu = new short[] { 2, 46, 55 };
}
