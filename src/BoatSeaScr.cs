/// <summary>
/// Runs a timed boat-crossing scene. setBoat loads the sea map, music and images, copies a few
/// nearby players as passengers and starts the clocks. update then moves the boat right by one
/// pixel per timeMove milliseconds, and paint draws water, boat, riders and waves at that x. The
/// methods share xb/yb for the boat, the frame counter f, and the timestamps timeStart, timeEnd and
/// timeChat. The center command asks for a faster crossing through bentau(2), and setFaster
/// switches to speed mode. When time runs out, or the speeding boat nears the right edge, doSentEnd
/// sends bentau(1). setBoat must run before update, because it sets timeMove.
/// </summary>
public class BoatSeaScr : MainScreen
{
    /// <summary>
    /// Static rider drawn at row 3 of mPosObj; when null, only the passengers are shown.
    /// </summary>
    public static MainObject objPlayer;

    private string timeStr;

    /// <summary>
    /// Passenger clones built by getObjBoat; element k is drawn at row k of mPosObj.
    /// </summary>
    private mVector vecObj = new mVector("vecObj Boat");

    /// <summary>
    /// Millisecond moment the crossing ends; doSentEnd pushes it 4 s ahead after each end request,
    /// and setFaster sets it to now.
    /// </summary>
    private long timeEnd;

    /// <summary>
    /// Last time xb was advanced; update measures elapsed movement from here.
    /// </summary>
    private long timeLast;

    private long timeStart;

    /// <summary>
    /// Next moment a random chat line may pop up above the player.
    /// </summary>
    private long timeChat;

    /// <summary>
    /// Remaining-seconds threshold: below it the faster command is hidden, and commandPointer sends
    /// its request only when more than this remain.
    /// </summary>
    private int secondCmd;

    /// <summary>
    /// Crossing length in seconds, read by setBoat; it sets both the countdown and the boat speed.
    /// </summary>
    public static int second;

    /// <summary>
    /// Cost added to the faster command's label when positive.
    /// </summary>
    public static int gem;

    /// <summary>
    /// Offsets from the boat origin for riders: rows 0–2 for passengers by their index, row 3 for
    /// objPlayer.
    /// </summary>
    private readonly int[][] mPosObj = new int[][]
    {
        new int[]
        {
            10,
            -10
        },
        new int[]
        {
            -10,
            -10
        },
        new int[]
        {
            -30,
            -10
        },
        new int[]
        {
            35,
            -17
        }
    };

    public static FrameImage fraBoad;

    public static FrameImage fraBoad1;

    public static FrameImage fraWater;

    public static FrameImage fraWave;

    /// <summary>
    /// Boat x in screen pixels, growing from 0 toward the right edge.
    /// </summary>
    private int xb;

    private int yb;

    /// <summary>
    /// Milliseconds per pixel of boat movement.
    /// </summary>
    private int timeMove;

    private int f;

    /// <summary>
    /// Vertical bob of 0 or 1 px added to the boat and its riders.
    /// </summary>
    private int ylech;

    private int xw;

    private int yw;

    /// <summary>
    /// Water tile columns (nw) and rows (nh) drawn by paint.
    /// </summary>
    private int nw;

    private int nh;

    private int f1;

    private int f2;

    public bool isSpeed;

    private iCommand cmdFaster;

    public BoatSeaScr()
    {
        this.timeStr = string.Empty;
        this.secondCmd = 2;
    }

    public static void loadImg()
    {
        if (BoatSeaScr.fraBoad == null)
        {
            BoatSeaScr.fraBoad = new FrameImage(mImage.createImage("/misc/boad.png"), 116, 87);
        }
        if (BoatSeaScr.fraBoad1 == null)
        {
            BoatSeaScr.fraBoad1 = new FrameImage(mImage.createImage("/misc/boad1.png"), 35, 35);
        }
    }

    public void setBoat()
    {
        if (BoatSeaScr.objPlayer != null)
        {
            BoatSeaScr.objPlayer.Direction = ((int)CRes.random(10) % 2 != 0) ? 2 : 0;
        }
        this.setIsSpeed(false);
        GameCanvas.loadmap.loadmap(29, -1, 0);
        MainScreen.cameraMain.setCameraWithLim(0, 60);
        MapBackGround.loadBg(18, 80);
        mSound.playMus(15, mSound.volumeMusic, true);
        // Milliseconds per pixel, so the boat spans the screen width in second seconds: second 30
        // and width 600 give 50 ms per pixel.
        this.timeMove = BoatSeaScr.second * 1000 / (int)MotherCanvas.w;
        this.nh = 4;
        this.xw = 0;
        // Water fills the bottom four tile rows, and the boat sits 10 px below the water's top
        // edge.
        this.yw = (int)MotherCanvas.h - this.nh * (int)LoadMap.wTile;
        // The column count is rounded up so a partial tile covers the right edge: width 250 with
        // 16-px tiles gives 15 + 1 = 16.
        this.nw = (int)(MotherCanvas.w / LoadMap.wTile + ((int)MotherCanvas.w % (int)LoadMap.wTile <= 0 ? 0 : 1));
        this.xb = 0;
        this.yb = this.yw + 10;
        string d;
        if (BoatSeaScr.gem <= 0)
        {
            d = Lang.dinhanh;
        }
        else
        {
            d = Lang.dinhanh + " " + BoatSeaScr.gem + " " + Lang.gem;
        }
        // Index 1 is the value commandPointer handles as the faster request.
        this.cmdFaster = new iCommand(d, 1, this);
        this.center = this.cmdFaster;
        this.getObjBoat(GameScreen.vecplayers);
        this.Show();
        // The first chat appears 10–16 s from now; start and last-move times share one clock
        // reading so the countdown and movement begin together.
        this.timeChat = (long)(mSystem.currentTimeMillis() + CRes.random(10000, 16000));
        this.timeLast = (this.timeStart = mSystem.currentTimeMillis());
        this.timeEnd = mSystem.currentTimeMillis() + (long)(BoatSeaScr.second * 1000);
    }

    /// <summary>
    /// Rebuilds vecObj with up to num copies of other players (not me, typeObject 0), each cloned
    /// into a fresh Other_Players with a random facing; an empty list returns early and keeps the
    /// previous vecObj.
    /// </summary>
    public void getObjBoat(mVector vec)
    {
        if (vec.size() < 1)
        {
            return;
        }
        int num = CRes.random(2, 4);
        // Cap at size minus one: a list of 3 allows at most 2 passengers, and a list of 1 allows
        // none.
        if (num > vec.size() - 1)
        {
            num = vec.size() - 1;
        }
        this.vecObj = new mVector();
        for (int i = 0; i < vec.size(); i++)
        {
            if (this.vecObj.size() < num)
            {
                MainObject mainObject = (MainObject)vec.elementAt(i);
                if (mainObject != null)
                {
                    if (!mainObject.me)
                    {
                        if (mainObject.typeObject == 0)
                        {
                            MainObject mainObject2 = new Other_Players(-10017, string.Empty, 0, 0, 0, 0);
                            mainObject2.setPart(-1, -1, -1, -1, -1, -1);
                            MainObject.setChangeObj_to_Obj(string.Empty, mainObject2, mainObject);
                            mainObject2.Direction = (((int)CRes.random(10) % 2 != 0) ? 2 : 0);
                            mainObject2.isPaintWeapon = false;
                            this.vecObj.addElement(mainObject2);
                        }
                    }
                }
            }
        }
    }

    public override void Show()
    {
        base.Show();
    }

    public override void update()
    {
        this.f++;
        this.timeStr = CRes.getTimeCountDown(this.timeStart, (long)BoatSeaScr.second, false, false);
        // Whole seconds remaining; truncation toward zero means it only turns negative once more
        // than a full second has passed timeEnd.
        int num = (int)((this.timeEnd - mSystem.currentTimeMillis()) / 1000L);
        if (num < this.secondCmd)
        {
            this.center = null;
        }
        int num2 = (int)(mSystem.currentTimeMillis() - this.timeLast);
        if (num2 >= this.timeMove)
        {
            // Converts elapsed time to pixels, rounding up when the remainder is within 3 ms of a
            // full step. With timeMove 50 and 148 ms elapsed this gives 2, then |148 - 100 - 50| =
            // 2 < 3, so 3. timeLast is reset to now, so the leftover milliseconds are dropped.
            int num3 = num2 / this.timeMove;
            if (CRes.abs(num2 - num3 * this.timeMove - this.timeMove) < 3)
            {
                num3++;
            }
            this.xb += num3;
            this.timeLast = mSystem.currentTimeMillis();
        }
        // The boat sits 1 px lower for 5 of every 12 frames.
        if (this.f % 12 < 5)
        {
            this.ylech = 1;
        }
        else
        {
            this.ylech = 0;
        }
        // In speed mode the boat gains 2 px per frame and the end is only checked near the right
        // edge; otherwise the end is checked every frame from the remaining time.
        if (this.isSpeed)
        {
            this.xb += 2;
            if (this.xb > (int)MotherCanvas.w - 10)
            {
                this.doSentEnd(num);
            }
        }
        else
        {
            this.doSentEnd(num);
        }
        if (BoatSeaScr.objPlayer != null)
        {
            BoatSeaScr.objPlayer.updateDir();
            BoatSeaScr.objPlayer.updateChat(this.xb + this.mPosObj[3][0], this.yb + this.ylech + this.mPosObj[3][1] + 10);
            // A new line is chosen only after timeChat has passed and no chat is showing; speeding
            // uses a separate pool of lines and a shorter 2–3 s gap.
            if (mSystem.currentTimeMillis() - this.timeChat > 0L && BoatSeaScr.objPlayer.chat == null)
            {
                if (!this.isSpeed)
                {
                    int num4 = CRes.random(Lang.boatSea_chat.Length);
                    BoatSeaScr.objPlayer.strChatPopup = Lang.boatSea_chat[num4];
                    this.timeChat = (long)(mSystem.currentTimeMillis() + CRes.random(10000, 16000));
                }
                else
                {
                    int num5 = CRes.random(Lang.boatSea_chatSpeed.Length);
                    BoatSeaScr.objPlayer.strChatPopup = Lang.boatSea_chatSpeed[num5];
                    this.timeChat = (long)(mSystem.currentTimeMillis() + CRes.random(2000, 3000));
                }
            }
        }
        for (int i = 0; i < this.vecObj.size(); i++)
        {
            MainObject mainObject = (MainObject)this.vecObj.elementAt(i);
            if (mainObject != null)
            {
                mainObject.updateDir();
            }
        }
        base.update();
    }

    public override void paint(mGraphics g)
    {
        // The background is drawn in camera space, then the transform is reset so everything after
        // it uses screen coordinates.
        g.translate(-MainScreen.cameraMain.xCam, -MainScreen.cameraMain.yCam);
        MapBackGround.paintBg(g);
        GameCanvas.resetTrans(g);
        if (!this.isSpeed)
        {
            mFont.num_dame_red_2.drawString(g, this.timeStr, MotherCanvas.hw, (int)MotherCanvas.h4, 2);
        }
        // Each column draws a top surface frame (0/1) and nh - 1 deeper frames (2/3), switching
        // every 4 frames. A missing image is created here and first drawn on the next frame; the
        // boat and wave images load the same way.
        if (BoatSeaScr.fraWater != null && BoatSeaScr.fraWater.imgFrame != null)
        {
            for (int i = 0; i < this.nw; i++)
            {
                BoatSeaScr.fraWater.drawFrame((this.f / 4 % 2 != 0) ? 1 : 0, this.xw + i * (int)LoadMap.wTile, (int)this.yw, 0, g);
                for (int j = 0; j < this.nh - 1; j++)
                {
                    BoatSeaScr.fraWater.drawFrame((this.f / 4 % 2 != 0) ? 3 : 2, this.xw + i * (int)LoadMap.wTile, (int)this.yw + (j + 1) * (int)LoadMap.wTile, 0, g);
                }
            }
        }
        else
        {
            BoatSeaScr.fraWater = new FrameImage(LoadMap.getImageTileWater(6), 16, 16);
        }
        // Hull frame 0 is drawn first and frame 1 last, so the riders appear between the two
        // layers, inside the boat.
        if (BoatSeaScr.fraBoad != null && BoatSeaScr.fraBoad.imgFrame != null)
        {
            int num = this.yb + this.ylech;
            BoatSeaScr.fraBoad.drawFrame(0, this.xb, num, 0, 33, g);
            if (BoatSeaScr.fraBoad1 != null && BoatSeaScr.fraBoad1.imgFrame != null)
            {
                BoatSeaScr.fraBoad1.drawFrame(GameCanvas.gameTick / 3 % BoatSeaScr.fraBoad1.nFrame, this.xb, num - 37, 0, 33, g);
            }
            else
            {
                BoatSeaScr.fraBoad1 = AvMain.getFraImage("/misc/", "boad1", 2);
            }
            if (BoatSeaScr.objPlayer != null)
            {
                BoatSeaScr.objPlayer.paintCharShow(g, this.xb + this.mPosObj[3][0], num + this.mPosObj[3][1], BoatSeaScr.objPlayer.Direction, false, false);
                if (BoatSeaScr.objPlayer.chat != null)
                {
                    if (BoatSeaScr.objPlayer.chat.strChat != null)
                    {
                        BoatSeaScr.objPlayer.chat.paint(g);
                    }
                }
            }
            for (int k = 0; k < this.vecObj.size(); k++)
            {
                MainObject mainObject = (MainObject)this.vecObj.elementAt(k);
                if (mainObject != null)
                {
                    mainObject.paintCharShow(g, this.xb + this.mPosObj[k][0], num + this.mPosObj[k][1], mainObject.Direction, false, false);
                }
            }
            BoatSeaScr.fraBoad.drawFrame(1, this.xb, num, 0, 33, g);
        }
        else
        {
            BoatSeaScr.fraBoad = AvMain.getFraImage("/misc/", "boad", 2);
        }
        if (BoatSeaScr.fraWave != null && BoatSeaScr.fraWave.imgFrame != null)
        {
            // Four wave frames trail from 40 px left of the boat; they animate every 3 frames
            // while speeding instead of every 4.
            for (int i = 0; i < 4; i++)
            {
                int frame = this.f / 4 % BoatSeaScr.fraWave.nFrame;
                if (this.isSpeed)
                {
                    frame = this.f / 3 % BoatSeaScr.fraWave.nFrame;
                }
                BoatSeaScr.fraWave.drawFrame(frame, this.xb - 40 + i * (int)BoatSeaScr.fraWave.frameWidth, this.yb + 9, 0, 33, g);
            }
        }
        else
        {
            BoatSeaScr.fraWave = new FrameImage(LoadMap.getImageTileSong(6), 24, 24);
        }
        GameScreen.infoGame.paint_MyMonney(g, mFont.small_white);
        base.paint(g);
    }

    public void setIsSpeed(bool iss)
    {
        this.isSpeed = iss;
    }

    /// <summary>
    /// Index 1 sends the faster request only when more than secondCmd seconds remain, and opens a
    /// waiting dialog if none is open; other indices do nothing.
    /// </summary>
    public override void commandPointer(int index, int subIndex)
    {
        switch (index)
        {
            case 0:
                break;
            case 1:
            {
                int num = (int)((this.timeEnd - mSystem.currentTimeMillis()) / 1000L);
                if (num > this.secondCmd)
                {
                    GlobalService.gI().bentau(2);
                    if (GameCanvas.currentDialog == null)
                    {
                        GameCanvas.Start_Waiting_DiaLog(Lang.waiting, false);
                    }
                }
                break;
            }
            default:
                return;
        }
    }

    /// <summary>
    /// Acts only after time is up: opens a waiting dialog, sends bentau(1), and moves timeEnd 4 s
    /// ahead so the request is not resent on every frame during that window.
    /// </summary>
    private void doSentEnd(int secondCur)
    {
        if (secondCur < 0)
        {
            if (GameCanvas.currentDialog == null)
            {
                GameCanvas.Start_Waiting_DiaLog(Lang.waiting, false);
            }
            this.timeEnd = mSystem.currentTimeMillis() + 4000L;
            GlobalService.gI().bentau(1);
        }
    }

    /// <summary>
    /// Enters speed mode, removes the faster command, and sets timeEnd and timeChat to now so a
    /// speed chat line can appear on the next update; the end request then waits for the boat to
    /// pass width - 10.
    /// </summary>
    public void setFaster()
    {
        this.setIsSpeed(true);
        this.center = null;
        this.timeEnd = (this.timeChat = GameCanvas.timeNow);
    }
}
