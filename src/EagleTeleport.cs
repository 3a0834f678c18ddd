/// <summary>
/// Animates a mount (eagle, manta or god bird) that flies to a character, picks up or drops a
/// painted copy of it in `obj`, and flies off. The constructor removes any earlier entry with the
/// same id from the static list for that mount type. It then builds the copy, sets the real
/// character's `inTeleport`, and computes the first target `toX`/`toY` and velocity through
/// `create_Speed`. Each tick, `update` moves the mount and calls the phase routine for `typeMount`
/// and `typePickThrow`. That routine uses `isGetPacked` to switch from the approach leg to the
/// departure leg and retargets at the switch. A finished mount sets `isRemove`; for the local
/// player the camera and message reading are released again.
/// </summary>
public class EagleTeleport {

    /// <summary>
    /// Holds `EAGLE` and `MANTA` instances. `findEagle_remove` matches entries here by `id`.
    /// </summary>
    public static mVector vTeleport = new mVector("vTeleport");

    /// <summary>
    /// Holds `GODBIRD` instances. When it holds more than 10 entries, a new god bird gets `vMax` 9
    /// instead of 7.
    /// </summary>
    public static mVector vTeleport_GODBIRD = new mVector("vTeleport_GODBIRD");

    // type teleport
    public sbyte typeTele;

    // type Máy
    public sbyte typeMount;

    
    /// <summary>
    /// `Di` starts the mount at the left camera edge facing `dir` 0. `Ve` starts it 10 px past the
    /// right edge facing `dir` 2.
    /// </summary>
    public const sbyte Di = 0;

    public const sbyte Ve = 1;


    /// <summary>
    /// Chooses the phase routine in `update`. Only `Pick_Up` and `Throw_Down` have a routine there.
    /// </summary>
    public sbyte typePickThrow;

    public const sbyte Pick_Up = 0;

    public const sbyte Throw_Down = 1;

    public const sbyte Pick_Up_die = 2;

    public const sbyte Throw_Down_die = 3;

    /// <summary>
    /// Returned by `getTypeMountEagle` unless the map's `mapThuyTinh` is true, in which case
    /// `MANTA` is returned.
    /// </summary>
    public const sbyte EAGLE = 0; // Ó


    public const sbyte MANTA = 1; // Cá đuối

    
    public const sbyte GODBIRD = 2;

    /// <summary>
    /// Shared by all eagles and loaded lazily by `paint` with 3 frames. Eagles do not move in
    /// `update` until its `imgFrame` exists, and `EagleDapCanh` reads its `nFrame`.
    /// </summary>
    public static FrameImage fraImg;

    /// <summary>
    /// Drawn after the carried copy, so the copy appears between the two eagle layers.
    /// </summary>
    public static FrameImage fraImg_truoc;



    /// <summary>
    /// Manta frames, loaded with 4 frames. The manta animation cycles them by `f` rather than by
    /// `frame`.
    /// </summary>
    public static FrameImage fraCaDuoi;

    /// <summary>
    /// God bird frames, loaded with 6 frames. Drawn with the same `frame` index the wing routines
    /// set.
    /// </summary>
    public static FrameImage fraChimThan;

    /// <summary>
    /// Basket image drawn at `xBag`, `yBag` under a living carried character.
    /// </summary>
    public static mImage imgGio;

    /// <summary>
    /// Copied from the character's `ID`. The constructor uses it to remove older mounts for the
    /// same character.
    /// </summary>
    public int id;
    // Tọa độ vật thể
    public int xEagle;

    public int yEagle;

    /// <summary>
    /// The point the mount currently flies to. It is replaced when a leg finishes.
    /// </summary>
    public int toX;

    public int toY;

    // hướng ws
    public int dir;

    /// <summary>
    /// Wing frame set by `EagleDapCanh` and reset to 0 by `EagleGlider`; `getdyFly` also reads it.
    /// </summary>
    public int frame;

    /// <summary>
    /// Tick counter incremented in `update`. `EagleLanding` and `EagleFlyUp` reset it after each
    /// flap, and the manta animation divides it by 3.
    /// </summary>
    public int f;

    // vận tốc vật thể
    public int vx;


    /// <summary>
    /// Vertical step per tick; zeroed when a leg ends.
    /// </summary>
    public int vy;

    // Vận tốc lớn nhất
    public int vMax;

    // Cự li chim/cá đuối và túi
    public int xBag;


    /// <summary>
    /// With `xBag`, the point where the carried copy stands or hangs, offset from the mount by
    /// `dxBag`, `dyBag`.
    /// </summary>
    public int yBag;

    // dịch
    public int dyEagle;

    /// <summary>
    /// Horizontal offset from mount to bag, set per mount type in the constructor.
    /// </summary>
    public int dxBag;

    /// <summary>
    /// Vertical offset from mount to bag: 15 or 34 for the eagle, 25 for the manta, 0 for the god
    /// bird.
    /// </summary>
    public int dyBag;

    /// <summary>
    /// Where the real character stood when a `Throw_Down` began; the copy is dropped here.
    /// </summary>
    public int xThrow;

    public int yThrow;

    public int dyfly;


    /// <summary>
    /// The copy that is painted and moved during the flight, while the real character in `obj_main`
    /// waits with `inTeleport` set.
    /// </summary>
    public MainObject obj;

    /// <summary>
    /// The real character. Clearing its `inTeleport` hands control back and stops `obj` from being
    /// painted.
    /// </summary>
    public MainObject obj_main;

    public bool isRemove;

    /// <summary>
    /// True when the carried character is the local player; only then are camera and message flags
    /// touched.
    /// </summary>
    public bool isMe;

    /// <summary>
    /// Deadline of `timeNow` plus 5000 ms. Past it, pick-up routines stop and throw-down routines
    /// hand the character back.
    /// </summary>
    private long timeStart;

    /// <summary>
    /// `dapcanh` counts calls within one wing flap; `timeDapCanh` is the number of ticks of `f` to
    /// glide before the next flap.
    /// </summary>
    private int dapcanh, timeDapCanh;


    /// <summary>
    /// For `Pick_Up`: false while approaching, true while carrying away. For `Throw_Down`: true
    /// while carrying in, false after the drop.
    /// </summary>
    private bool isGetPacked;


    /// <summary>
    /// Counts ticks after a dead character is dropped; after more than 20 it is handed back.
    /// </summary>
    private int tick;

    // Khoi tao
    public EagleTeleport(sbyte typeMount, sbyte typeTele, MainObject obj_Tele, sbyte typePickThrow)
    {
        this.typeMount = typeMount;
        // Starts the 5000 ms deadline that every phase routine compares against
        // `GameCanvas.timeNow`.
        timeStart = GameCanvas.timeNow + 5000;
        this.typeTele = typeTele;
        this.typePickThrow = typePickThrow;
        // With no character, `id`, `obj` and every position stay unset.
        if (obj_Tele == null) return;
        id = obj_Tele.ID;
        // Removes older mounts for this id so that two animations do not carry the same character
        // once this one is added.
        if (this.typeMount == GODBIRD)
        {
            EagleTeleport.findGOD_BIRD_remove(id);
        }
        else
        {
            EagleTeleport.findEagle_remove(id);
        }

        // Flags the real character as carried; `paint` only draws `obj` while this is set.
        obj_Tele.inTeleport = true;
        if (obj_Tele.me)
        {
            isMe = true;
        }
        obj_main = obj_Tele;
        // The god bird carries a quest object built from `idCatNPC`. The others carry an
        // `Other_Players` copy that `setChangeObj_to_Obj` gives the original's look.
        if (this.typeMount == GODBIRD)
        {
            obj = MainObjQuest.createObjquest(obj_Tele.ID, obj_Tele.idCatNPC, obj_Tele.x, obj_Tele.y);
        }
        else
        {
            obj = new Other_Players(obj_Tele.ID, obj_Tele.name, obj_Tele.idClass, obj_Tele.gender, obj_Tele.x, obj_Tele.y);
            MainObject.setChangeObj_to_Obj(obj.name, obj, obj_Tele);
        }

        obj.isDie = obj_main.isDie;

        obj.typePK = -1;

        obj.isPaintHp = false;
        // A dead character turns off collisions and derives the direction from its `Direction` (0
        // gives `Di`, anything else `Ve`), overriding the caller. The local `typeTele` is updated
        // too, so the start position below follows it.
        if (obj.isDie)
        {
            obj.isNot_Check_Collides = true;
            typeTele = (obj.Direction == 0) ? Di : Ve;
            this.typeTele = typeTele;
        }

        // A throw-down lands where the real character currently stands.
        if (typePickThrow == Throw_Down)
        {
            xThrow = obj_main.x;
            yThrow = obj_main.y;
        }

        // Starts at the left camera edge for `Di`, or 10 px beyond the right edge for `Ve`, 10 px
        // above the camera top.
        xEagle = typeTele == Di ? MainScreen.cameraMain.xCam : MainScreen.cameraMain.xCam + MotherCanvas.w + 10;

        yEagle = MainScreen.cameraMain.yCam - 10;

        vMax = 5;

        // The god bird instead starts 40 px beside the character and flies at 7, or 9 when more
        // than 10 god birds are listed.
        if (this.typeMount == GODBIRD)
        {
            xEagle = typeTele == Di ? obj_main.x - 40 : obj_main.x + 40;
            vMax = 7;
            if (vTeleport_GODBIRD.size() > 10)
                vMax = 9;
        }

        // `dir` 2 flips the sign of every horizontal offset below.
        dir = typeTele == Di ? 0 : 2;

        // For a dead character the eagle's bag hangs 15 px straight below. For a living one it
        // hangs 34 px below and 6 px toward the travel direction.
        if (typeMount == EAGLE)
        {
            if (obj.isDie)
            {
                dxBag = 0;
                dyBag = 15;
            }
            else
            {
                dxBag = typeTele == Di ? 6 : -6;
                dyBag = 34;
            }

            if (typePickThrow == Pick_Up)
            {
                yBag = obj.y;
                if (obj.isDie)
                {
                    xBag = obj.x;
                }
                else
                {
                    // Tries offsets from a random 20–30 down to 0 ahead of the character and keeps
                    // the first one where `isBlock` is true, else the character's own x. Example:
                    // random 25 with `dir` 0 and the first block at offset 22 gives `xBag = obj.x
                    // + 22`.
                    int dx_soiA = CRes.random(20, 30);
                    for (int i = dx_soiA; i >= 0; i--)
                    {
                        xBag = obj.x + i * (dir == 2 ? -1 : 1);
                        if (GameCanvas.loadmap.isBlock(xBag, yBag)) break;
                    }
                    // Keeps the bag at least 16 px from the map's left side. Past `maxWMap` it is
                    // placed at `maxWMap - 16`.
                    if (xBag < 16)
                    {
                        xBag = 16;
                    }
                    if (xBag > GameCanvas.loadmap.maxWMap)
                    {
                        xBag = GameCanvas.loadmap.maxWMap - 16;
                    }
                }

                // Aims the mount so the bag lands on the chosen point: `xBag` 200 and `dxBag` 6
                // give `toX` 194; `yBag` 300 and `dyBag` 34 give `toY` 266.
                toX = xBag - dxBag;
                toY = yBag - dyBag;

                isGetPacked = false;
            }
            else if (typePickThrow == Throw_Down)
            {
                // Nếu xét ngược lại
                isGetPacked = true;
                // The copy starts in the bag under the arriving eagle, 5 px above the bag point,
                // and is carried to the throw point.
                if (obj.isDie)
                {
                    xBag = xEagle - dxBag;
                    yBag = yEagle + dyBag + 3;
                    obj.x = xBag;
                    obj.y = yBag - 5;
                    toX = xThrow;
                }
                else
                {
                    xBag = xEagle - dxBag;
                    yBag = yEagle + dyBag + 3;
                    obj.x = xBag;
                    obj.y = yBag - 5;
                    // The loop's condition reads `xBag`, `yBag`, which it does not change. So
                    // `toX` is `xThrow + dxBag` shifted against travel by the starting offset when
                    // `isBlock` holds there, and by 0 otherwise.
                    int dx_soiA = CRes.random(20, 30);
                    for (int i = dx_soiA; i >= 0; i--)
                    {
                        toX = xThrow + dxBag + i * (dir == 2 ? 1 : -1);
                        if (GameCanvas.loadmap.isBlock(xBag, yBag)) break;
                    }
                }

                // Stops the eagle `dyBag` above the landing height, so the bag reaches the ground.
                toY = yThrow - dyBag;
            }
        }
        else if (typeMount == MANTA)
        {
            // The manta carries the copy 12 px ahead and 25 px above its own anchor.
            dxBag = 12;
            dyBag = 25;
            if (typePickThrow == Pick_Up)
            {
                if (obj.isDie)
                {
                    // Example for a living character, `dir` 0, `obj.x` 100: `toX` 115 and `xBag`
                    // 127, so the character walks forward onto the manta. A dead one is met 10 px
                    // behind and does not move.
                    toX = obj.x + 10 * (dir == 2 ? 1 : -1);
                    xBag = obj.x;
                }
                else
                {
                    toX = obj.x + 15 * (dir == 2 ? -1 : 1);
                    xBag = toX + dxBag * (dir == 2 ? -1 : 1);
                }

                toY = obj.y + 30;

                yBag = obj.y;

                isGetPacked = false;
            }
            else if (typePickThrow == Throw_Down)
            {
                // Nếu xét ngược lại
                isGetPacked = true;
                // The copy starts on the manta's back; the manta flies to 30 px below the landing
                // point.
                obj.x = xEagle + dxBag * (dir == 2 ? -1 : 1);
                obj.y = yEagle - dyBag + getdyFly();
                toX = xThrow;
                toY = yThrow + 30;
            }
        }
        else if (typeMount == GODBIRD)
        {
            // The god bird has no offset: it stops at the character's top (`obj.y - obj.h`), and
            // the copy hangs `obj.h` below it.
            dxBag = 0;
            dyBag = 0;
            if (typePickThrow == Pick_Up)
            {
                toX = obj.x;
                xBag = obj.x;
                toY = obj.y - obj.h;

                yBag = obj.y;

                isGetPacked = false;
            }
            else if (typePickThrow == Throw_Down)
            {
                // Nếu xét ngược lại
                isGetPacked = true;
                obj.x = xEagle + dxBag * (dir == 2 ? -1 : 1);
                obj.y = yEagle - dyBag + getdyFly();
                toX = xThrow;
                toY = yThrow - obj.h;
            }
        }
        // Sets the velocity for the approach leg.
        create_Speed(xEagle, yEagle, toX, toY, vMax);

        // For other players outside the camera view, unless `isNotSetScreen` is set, the mount is
        // cancelled at once and the character is handed straight back.
        bool isPaint = true;
        // kiem tra obj co trong vung chup cua cam khong 
        if (!obj_Tele.me && !GameScreen.setIsInScreen(obj_Tele.x - obj_Tele.w / 2, obj_Tele.y - obj_Tele.h, obj_Tele.w, obj_Tele.h) && !obj_Tele.isNotSetScreen)
        {
            isPaint = false;
        }
        if (!isPaint)
        {
            removeEagle();
        }
    }

    /// <summary>
    /// Removes every entry with this id; `i--` rechecks the slot after a removal so the element
    /// shifted into it is not skipped.
    /// </summary>
    public static void findEagle_remove(int id)
    {
        for (int i = 0; i < vTeleport.size(); i++)
        {
            EagleTeleport buffTo = (EagleTeleport)vTeleport.elementAt(i);
            if (buffTo != null)
            {
                if (buffTo.id == id)
                {
                    vTeleport.removeElement(buffTo);
                    i--;
                }
            }
        }
    }
    public static void findGOD_BIRD_remove(int id)
    {
        for (int i = 0; i < vTeleport_GODBIRD.size(); i++)
        {
            EagleTeleport buffTo = (EagleTeleport)vTeleport_GODBIRD.elementAt(i);
            if (buffTo != null)
            {
                if (buffTo.id == id)
                {
                    vTeleport_GODBIRD.removeElement(buffTo);
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// Adds without checking ids; the constructor has already removed earlier entries for the same
    /// id.
    /// </summary>
    public static void addTeleport(EagleTeleport p)
    {
        vTeleport.addElement(p);
    }
    public static void addTeleport_GODBIRD(EagleTeleport p)
    {
        vTeleport_GODBIRD.addElement(p);
    }

    /// <summary>
    /// Vertical bob added to the carried copy. The eagle and god bird lift it 2 px on frames 1 and
    /// 2 only while carrying; the manta always lifts it 4 px.
    /// </summary>
    public int getdyFly()
    {
        int dyfly = 0;

        if (typeMount == EAGLE || typeMount == GODBIRD)
        {
            if (isGetPacked)
            {
                if (frame == 1)
                {
                    dyfly = -2;
                }
                else if (frame == 2)
                {
                    dyfly = -2;
                }
            }
        }
        else if (typeMount == MANTA)
        {
            dyfly = -4;
        }
        return dyfly;
    }

    // Ve Eagle
    public void paint(mGraphics g)
    {
        // The eagle is drawn in three layers: back frames, then the copy and basket, then front
        // frames, so the copy appears inside. A layer whose image is missing requests loading and
        // is skipped this tick.
        if (typeMount == EAGLE)
        {
            if (fraImg != null && fraImg.imgFrame != null)
            {
                fraImg.drawFrame(frame, xEagle, yEagle + dyEagle, dir, mGraphics.BOTTOM | mGraphics.HCENTER, g);
            }
            else
            {
                fraImg = (AvMain.getFraImage("/misc/", "m_thuxaphu", 3));
            }
            //obj
            if (obj != null && obj_main.inTeleport)
            {
                obj.paint(g);
                if (!obj.isDie)
                {
                    if (imgGio != null)
                    {
                        g.drawImage(imgGio, xBag, yBag, mGraphics.BOTTOM | mGraphics.HCENTER);
                    }
                    else
                    {
                        imgGio = AvMain.getImage("/misc/", "m_thuxaphu_gio");
                    }
                }
            }
            // xa phu truoc
            if (fraImg_truoc != null && fraImg_truoc.imgFrame != null)
            {
                fraImg_truoc.drawFrame(frame, xEagle, yEagle + dyEagle, dir, mGraphics.BOTTOM | mGraphics.HCENTER, g);
            }
            else
            {
                fraImg_truoc = (AvMain.getFraImage("/misc/", "m_thuxaphu_truoc", 1));
            }
        }
        else if (typeMount == MANTA)
        {// Manta Ray
            if (fraCaDuoi != null && fraCaDuoi.imgFrame != null)
            {
                // Advances one animation frame every 3 ticks: `f` 7 with 4 frames shows frame 2.
                fraCaDuoi.drawFrame((f / 3) % fraCaDuoi.nFrame, xEagle, yEagle, dir, mGraphics.BOTTOM | mGraphics.HCENTER, g);
            }
            else
            {
                fraCaDuoi = (AvMain.getFraImage("/misc/", "m_thuxaphu_tt", 4));
            }


            //obj
            if (obj != null && obj_main.inTeleport)
            {
                obj.paint(g);
            }
        }
        else if (typeMount == GODBIRD)
        {
            if (fraChimThan != null && fraChimThan.imgFrame != null)
            {
                fraChimThan.drawFrame(frame, xEagle, yEagle, dir, mGraphics.BOTTOM | mGraphics.HCENTER, g);
            }
            else
            {
                fraChimThan = (AvMain.getFraImage("/misc/", "m_thuxaphu_chimthan", 6));
            }
            if (obj != null && obj_main.inTeleport)
            {
                obj.paint(g);
            }
        }
    }

    /// <summary>
    /// Nothing moves until the mount's image is loaded. Position advances by `vx`, `vy` here and
    /// again in the phase routine's `moveTo_xy`, so the mount can step twice per tick.
    /// </summary>
    public void update()
    {
        if (typeMount == EAGLE)
        {
            if (fraImg != null && fraImg.imgFrame != null)
            {
                f++;
                xEagle += vx;
                yEagle += vy;

                if (obj != null && obj_main.inTeleport)
                {
                    // A dead copy is held on frame 9 each tick.
                    if (obj.isDie)
                    {
                        obj.frame = 9;
                    }
                }

                switch (typePickThrow)
                {
                    case Pick_Up:
                        updateEaglePickUpObject();
                        break;
                    case Throw_Down:
                        updateEagleThrowDownObject();
                        break;
                }
            }
        }
        else if (typeMount == MANTA)
        {
            if (fraCaDuoi != null && fraCaDuoi.imgFrame != null)
            {
                f++;
                xEagle += vx;
                yEagle += vy;

                if (obj != null && obj_main.inTeleport)
                {
                    // The copy runs its own update only when not carried: before pick-up, or after
                    // a throw-down drop.
                    if (!isGetPacked)
                    {
                        obj.update();
                    }
                    if (obj.isDie)
                    {
                        obj.frame = 9;
                    }
                }
                switch (typePickThrow)
                {
                    case Pick_Up:
                        updateMantaPickUpObject();
                        break;
                    case Throw_Down:
                        updateMantaThrowDownObject();
                        break;
                }
            }
        }
        else if (typeMount == GODBIRD)
        {
            if (fraChimThan != null && fraChimThan.imgFrame != null)
            {
                f++;
                xEagle += vx;
                yEagle += vy;

                if (obj != null && obj_main.inTeleport)
                {
                    if (!isGetPacked)
                    {
                        obj.update();
                    }
                    if (obj.isDie)
                    {
                        obj.frame = 9;
                    }
                }
                switch (typePickThrow)
                {
                    case Pick_Up:
                        updateGodBirdPickUpObject();
                        break;
                    case Throw_Down:
                        updateGodBirdThrowDownObject();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Ends the animation immediately. The real character takes the copy's direction and gets its
    /// carried flag and collisions back. For the local player, messages and camera resume.
    /// </summary>
    private void removeEagle()
    {
        isRemove = true;
        vx = 0;
        vy = 0;
        obj_main.setDir(obj.Direction);
        obj_main.inTeleport = false;
        obj_main.isNot_Check_Collides = false;
        if (isMe)
        {
            GlobalMessageHandler.isStopReadMess = false;
            GameScreen.isMoveCamera = true;
        }

    }

    /// <summary>
    /// Runs the eagle's pick-up in two legs. Past the deadline it ends the animation and returns
    /// before moving.
    /// </summary>
    private void updateEaglePickUpObject()
    {
        if ((GameCanvas.timeNow - timeStart) > 0)
        {
            vx = 0;
            vy = 0;
            isRemove = true;
            if (isMe)
            {
                GlobalMessageHandler.isStopReadMess = false;
                GameScreen.isMoveCamera = true;
            }
            return;
        }
        // Freezes the local player's camera and pins `GameScreen.xCur`/`yCur` to the camera during
        // the flight.
        if (isMe)
        {
            GameScreen.isMoveCamera = false;
        }
        GameScreen.xCur = MainScreen.cameraMain.xCam;
        GameScreen.yCur = MainScreen.cameraMain.yCam;
        if (!obj.isDie)
        {
            obj.setDir(dir);
        }
        if (!isGetPacked)
        {
            // Approach leg. When within 5 px on both axes, it retargets to the far camera edge
            // (`Ve` to `xCam`, `Di` to `xCam + w`), 30 px above the camera top.
            moveTo_xy(toX, toY);
            if (CRes.abs(xEagle - toX) <= 5 && CRes.abs(yEagle - toY) <= 5)
            {
                vx = 0;
                vy = 0;
                isGetPacked = true;
                toX = typeTele == Ve ? MainScreen.cameraMain.xCam : MainScreen.cameraMain.xCam + MotherCanvas.w;
                toY = MainScreen.cameraMain.yCam - 30;
                create_Speed(xEagle, yEagle, toX, toY, vMax);
            }

            EagleLanding(); //Vạy cánh hạ cánh
            // A living copy walks toward the bag until within 5 px, then snaps into it 5 px above
            // `yBag`; a dead copy stays at the bag point.
            if (!obj.isDie)
            {
                if (CRes.abs(obj.x - xBag) > 5) // Cự  li target được giữ
                {
                    obj.toX = xBag;
                    obj.moveX();
                    obj.move(obj.vx, obj.vy);
                }
                else
                {
                    obj.x = xBag;
                    obj.y = yBag - 5;
                }
            }
            else
            { obj.x = xBag; obj.y = yBag; }
        }
        else
        {
            // Departure leg. It finishes as soon as the height is within 5 px, whatever the
            // horizontal distance.
            moveTo_xy(toX, toY);
            if (CRes.abs(yEagle - toY) <= 5)
            {
                vx = 0;
                vy = 0;
                isRemove = true;
                if (isMe)
                {
                    GlobalMessageHandler.isStopReadMess = false;
                    GameScreen.isMoveCamera = true;
                }
                return;
            }
            EagleFlyUp(); // vẫy cánh bay lên
            // The bag follows the eagle with its wing bob, carrying the copy.
            xBag = xEagle + dxBag;
            yBag = yEagle + dyBag + getdyFly();
            obj.x = xBag;
            obj.y = yBag - 5;
        }
    }

    /// <summary>
    /// Past the deadline the character is handed back, but the eagle keeps flying until it leaves.
    /// </summary>
    private void updateEagleThrowDownObject()
    {
        if ((GameCanvas.timeNow - timeStart) > 0)
        {
            obj_main.setDir(obj.Direction);
            obj.inTeleport = true;
            obj_main.inTeleport = false;
            obj_main.isNot_Check_Collides = false;
        }
        // Carrying leg. When within 5 px of the target it drops the copy to `yThrow`, resets
        // `tick` and retargets to the far camera edge.
        if (isGetPacked)
        {
            obj.setDir(dir);
            EagleLanding(); //Vạy cánh hạ cánh
            moveTo_xy(toX, toY);
            xBag = xEagle + dxBag;
            yBag = yEagle + dyBag + getdyFly();
            obj.x = xBag;
            obj.y = yBag - 5;
            if (CRes.abs(xEagle - toX) <= 5 && CRes.abs(yEagle - toY) <= 5)
            {
                vx = 0;
                vy = 0;
                isGetPacked = false;
                toX = typeTele == Ve ? MainScreen.cameraMain.xCam : MainScreen.cameraMain.xCam + MotherCanvas.w;
                toY = MainScreen.cameraMain.yCam - 30;
                create_Speed(xEagle, yEagle, toX, toY, vMax);
                yBag = yThrow;
                obj.y = yThrow;
                tick = 0;
            }
        }
        else
        {
            // Departure leg. The mount is only removed after reaching height and after the
            // character has been handed back.
            moveTo_xy(toX, toY);
            if (CRes.abs(yEagle - toY) <= 5)
            {
                vx = 0;
                vy = 0;
                if (isMe)
                {
                    GameScreen.isMoveCamera = true;
                }
                if (!obj_main.inTeleport)
                {
                    isRemove = true;
                    return;
                }
            }
            EagleFlyUp(); // vẫy cánh bay lên
            if (obj_main.inTeleport)
            {
                // A living copy walks to `xThrow`, and control returns once it is within 5 px; a
                // dead copy returns after more than 20 ticks.
                if (!obj.isDie)
                {

                    if (CRes.abs(obj.x - xThrow) > 5)
                    {
                        obj.toX = xThrow;
                        obj.moveX();
                        obj.move(obj.vx, obj.vy);
                    }
                    else
                    {
                        obj_main.setDir(obj.Direction);
                        obj.inTeleport = true;
                        obj_main.inTeleport = false;
                        obj_main.isNot_Check_Collides = false;
                    }
                }
                else
                {
                    tick++;
                    if (tick > 20)
                    {
                        obj_main.setDir(obj.Direction);
                        obj.inTeleport = true;
                        obj_main.inTeleport = false;
                        obj_main.isNot_Check_Collides = false;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Manta pick-up. Unlike the eagle, the timeout does not return, so the rest of the routine
    /// still runs that tick.
    /// </summary>
    private void updateMantaPickUpObject()
    {
        if ((GameCanvas.timeNow - timeStart) > 0)
        {
            vx = 0;
            vy = 0;
            isRemove = true;
            if (isMe)
            {
                GlobalMessageHandler.isStopReadMess = false;
                GameScreen.isMoveCamera = true;
            }
        }
        if (isMe)
        {
            GameScreen.isMoveCamera = false;
        }
        GameScreen.xCur = MainScreen.cameraMain.xCam;
        GameScreen.yCur = MainScreen.cameraMain.yCam;
        if (obj.isDie)
        {
            obj.setDir(dir);
        }
        if (!isGetPacked)
        {
            moveTo_xy(toX, toY);
            // The manta waits at `toX` while a living copy walks to `xBag`. Pick-up happens once
            // the copy is within 5 px or exactly there; a dead copy is picked up on arrival.
            if (CRes.abs(xEagle - toX) <= 5 && CRes.abs(yEagle - toY) <= 5)
            {
                bool check = false;
                if (!obj.isDie)
                {
                    if (obj.x != xBag)
                    {
                        if (CRes.abs(obj.x - xBag) > 5) // Cự  li target được giữ
                        {
                            obj.toX = xBag;
                            obj.moveX();
                            obj.move(obj.vx, obj.vy);
                        }
                        else
                        {
                            check = true;
                            vx = 0;
                            vy = 0;
                            obj.x = xBag;
                            obj.y = yBag;
                        }
                    }
                    else check = true;
                }
                else check = true;
                if (check)
                {
                    vx = 0;
                    vy = 0;
                    obj.x = xBag;
                    obj.y = yBag;
                    isGetPacked = true;
                    toX = typeTele == Ve ? MainScreen.cameraMain.xCam : MainScreen.cameraMain.xCam + MotherCanvas.w;
                    toY = MainScreen.cameraMain.yCam - 30;
                    create_Speed(xEagle, yEagle, toX, toY, vMax);
                }
            }
        }
        else
        {
            moveTo_xy(toX, toY);
            if (CRes.abs(yEagle - toY) <= 5)
            {
                vx = 0;
                vy = 0;
                isRemove = true;
                if (isMe)
                {
                    GlobalMessageHandler.isStopReadMess = false;
                    GameScreen.isMoveCamera = true;
                }
                return;
            }
            // The copy rides 12 px ahead, 25 px above the manta plus its 4 px bob.
            obj.x = xEagle + dxBag * (dir == 2 ? -1 : 1);
            obj.y = yEagle - dyBag + getdyFly();
        }
    }
    /// <summary>
    /// Manta drop. Unlike the eagle, a living character is handed back on the first departure tick
    /// without walking.
    /// </summary>
    private void updateMantaThrowDownObject()
    {
        if ((GameCanvas.timeNow - timeStart) > 0)
        {
            obj_main.setDir(obj.Direction);
            obj.inTeleport = true;
            obj_main.inTeleport = false;
            obj_main.isNot_Check_Collides = false;
        }
        if (isGetPacked)
        {
            obj.setDir(dir);
            moveTo_xy(toX, toY);
            obj.x = xEagle + dxBag * (dir == 2 ? -1 : 1);
            obj.y = yEagle - dyBag + getdyFly();
            if (CRes.abs(xEagle - toX) <= 5 && CRes.abs(yEagle - toY) <= 5)
            {
                vx = 0;
                vy = 0;
                isGetPacked = false;
                toX = typeTele == Ve ? MainScreen.cameraMain.xCam : MainScreen.cameraMain.xCam + MotherCanvas.w;
                toY = MainScreen.cameraMain.yCam - 30;
                create_Speed(xEagle, yEagle, toX, toY, vMax);
                obj.y = yThrow;
                tick = 0;
            }
        }
        else
        {
            moveTo_xy(toX, toY);
            if (CRes.abs(yEagle - toY) <= 5)
            {
                vx = 0;
                vy = 0;
                if (isMe)
                {
                    GameScreen.isMoveCamera = true;
                }
                if (!obj_main.inTeleport)
                {
                    isRemove = true;
                    return;
                }
            }
            if (obj_main.inTeleport)
            {
                if (!obj.isDie)
                {
                    obj_main.setDir(obj.Direction);
                    obj.inTeleport = true;
                    obj_main.inTeleport = false;
                    obj_main.isNot_Check_Collides = false;
                }
                else
                {
                    tick++;
                    if (tick > 20)
                    {
                        obj_main.setDir(obj.Direction);
                        obj.inTeleport = true;
                        obj_main.inTeleport = false;
                        obj_main.isNot_Check_Collides = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// God bird pick-up. On arrival it takes the copy at once, then climbs to a point 40 px beside
    /// the real character at 30 px above the camera top.
    /// </summary>
    private void updateGodBirdPickUpObject()
    {
        if ((GameCanvas.timeNow - timeStart) > 0)
        {
            vx = 0;
            vy = 0;
            isRemove = true;
            if (isMe)
            {
                GlobalMessageHandler.isStopReadMess = false;
                GameScreen.isMoveCamera = true;
            }
        }
        if (isMe)
        {
            GameScreen.isMoveCamera = false;
        }
        GameScreen.xCur = MainScreen.cameraMain.xCam;
        GameScreen.yCur = MainScreen.cameraMain.yCam;
        if (obj.isDie)
        {
            obj.setDir(dir);
        }
        if (!isGetPacked)
        {
            moveTo_xy(toX, toY);
            EagleLanding(); //Vạy cánh hạ cánh
            if (CRes.abs(xEagle - toX) <= 5 && CRes.abs(yEagle - toY) <= 5)
            {
                bool check = false;

                check = true;

                if (check)
                {
                    vx = 0;
                    vy = 0;
                    obj.x = xBag;
                    obj.y = yBag;
                    isGetPacked = true;
                    toX = typeTele == Ve ? obj_main.x - 40 : obj_main.x + 40;
                    toY = MainScreen.cameraMain.yCam - 30;
                    create_Speed(xEagle, yEagle, toX, toY, vMax);
                }
            }
        }
        else
        {
            moveTo_xy(toX, toY);
            if (CRes.abs(yEagle - toY) <= 5)
            {
                vx = 0;
                vy = 0;
                isRemove = true;
                if (isMe)
                {
                    GlobalMessageHandler.isStopReadMess = false;
                    GameScreen.isMoveCamera = true;
                }
                return;
            }
            EagleFlyUp(); // vẫy cánh bay lên
            // The copy hangs one body height below the bird.
            obj.x = xEagle + dxBag * (dir == 2 ? -1 : 1);
            obj.y = yEagle - dyBag + getdyFly() + obj.h;
        }
    }
    /// <summary>
    /// God bird drop. The departure target is again 40 px beside the real character, not the camera
    /// edge.
    /// </summary>
    private void updateGodBirdThrowDownObject()
    {
        if ((GameCanvas.timeNow - timeStart) > 0)
        {
            obj_main.setDir(obj.Direction);
            obj.inTeleport = true;
            obj_main.inTeleport = false;
            obj_main.isNot_Check_Collides = false;
        }
        if (isGetPacked)
        {
            obj.setDir(dir);
            EagleLanding(); //Vạy cánh hạ cánh
            moveTo_xy(toX, toY);
            obj.x = xEagle + dxBag * (dir == 2 ? -1 : 1);
            obj.y = yEagle - dyBag + getdyFly() + obj.h;

            if (CRes.abs(xEagle - toX) <= 5 && CRes.abs(yEagle - toY) <= 5)
            {
                vx = 0;
                vy = 0;
                isGetPacked = false;
                toX = typeTele == Ve ? obj_main.x - 40 : obj_main.x + 40;
                toY = MainScreen.cameraMain.yCam - 30;
                create_Speed(xEagle, yEagle, toX, toY, vMax);
                obj.y = yThrow;
                tick = 0;
            }
        }
        else
        {
            moveTo_xy(toX, toY);
            if (CRes.abs(yEagle - toY) <= 5)
            {
                vx = 0;
                vy = 0;
                if (isMe)
                {
                    GameScreen.isMoveCamera = true;
                }
                if (!obj_main.inTeleport)
                {
                    isRemove = true;
                    return;
                }
            }
            EagleFlyUp(); // vẫy cánh bay lên
            if (obj_main.inTeleport)
            {
                if (!obj.isDie)
                {
                    obj_main.setDir(obj.Direction);
                    obj.inTeleport = true;
                    obj_main.inTeleport = false;
                    obj_main.isNot_Check_Collides = false;
                }
                else
                {
                    tick++;
                    if (tick > 20)
                    {
                        obj_main.setDir(obj.Direction);
                        obj.inTeleport = true;
                        obj_main.inTeleport = false;
                        obj_main.isNot_Check_Collides = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resting wing pose between flaps.
    /// </summary>
    private void EagleGlider()
    {
        frame = 0;
        dyEagle = 0;
    }

    /// <summary>
    /// Advances one flap, showing each frame for 3 calls, and returns false once the flap ends or
    /// when images are missing.
    /// </summary>
    private bool EagleDapCanh()
    {//Eagle vay canh
        if (fraImg != null && fraImg.imgFrame != null)
        {
            dapcanh++;
            if (dapcanh / 3 < fraImg.nFrame)
            {
                frame = (dapcanh / 3) % fraImg.nFrame;
                // Lowers the eagle by 0, 5 or 14 px for frames 0, 1 and 2 (14 also for any later
                // frame), making it dip while flapping.
                dyEagle = frame == 0 ? 0 : (frame == 1 ? 5 : 14);
                return true;
            }
        }
        return false;
    }

    // hạ xuống
    private void EagleLanding()
    {
        // Glides while `f < timeDapCanh`, then flaps. After each flap it draws a new pause with
        // `CRes.random(5, 10)` and resets the counters. The first call flaps at once because
        // `timeDapCanh` starts at 0.
        if (f >= timeDapCanh)
        {
            if (!EagleDapCanh())
            {
                timeDapCanh = CRes.random(5, 10);
                dapcanh = 0;
                f = 0;
            }
        }
        else
        {
            EagleGlider();
        }
    }

    // Bay len va vay canh
    private void EagleFlyUp()
    {
        // Same as `EagleLanding`, but first replaces any pause above 10 with a fresh random one.
        if (timeDapCanh > 10)
        {
            timeDapCanh = CRes.random(5, 10);
        }
        if (f >= timeDapCanh)
        {
            if (!EagleDapCanh())
            {
                timeDapCanh = CRes.random(5, 10);
                dapcanh = 0;
                f = 0;
            }
        }
        else
        {
            EagleGlider();
        }
    }


    // Speed
    public void create_Speed(int x, int y, int xt, int yt, int vMax)
    {
        // Splits the trip into `distance / vMax` steps, at least 1, and divides `dx`, `dy` by that
        // count with integer truncation.
        this.vMax = vMax;
        int vx = 0;
        int vy = 0;
        int dx = xt - x;
        int dy = yt - y;
        int speed = (int)(MainObject.getDistance(dx, dy) / vMax);
        if (speed == 0)
        {
            speed = 1;
        }
        // Example with `dx` 300, `dy` -40, `vMax` 5 and a distance of 302: 60 steps, `vx` 5 and
        // `vy` 0. `vy` is then forced to -1 so that axis still moves.
        vx = dx / speed;
        vy = dy / speed;
        // lấy ít nhất từ hướng có quảng đường đi ít nhất
        if (vx == 0 && dx < speed)
        {
            vx = dx < 0 ? -1 : 1;
        }
        if (vy == 0 && dy < speed)
        {
            vy = dy < 0 ? -1 : 1;
        }
        // Neu van toc vx lon hon kheo cach, lam cho target qua dich nen can xet
        if (CRes.abs(vx) > CRes.abs(dx))
        {
            // Keeps a step from overshooting its axis. With `dx` 0, `vx` first becomes 1 and then
            // is clamped back to 0.
            vx = dx;
        }
        if (CRes.abs(vy) > CRes.abs(dy))
        {
            vy = dy;
        }
        this.vx = vx;
        this.vy = vy;
    }


    // Dac Tinh Vat The
    public void moveTo_xy(int toX, int toY)
    {
        // Chuyen dong x
        if (CRes.abs(xEagle - toX) <= CRes.abs(vx))
        {
            // Within one step of the target, an axis snaps to it and stops; otherwise it moves by
            // one step. Example: `xEagle` 97, target 100, `vx` 5 snaps to 100.
            xEagle = toX;
            vx = 0;
        }
        else
        {
            xEagle += vx;
        }
        // chuyen dong y
        if (CRes.abs(yEagle - toY) <= CRes.abs(vy))
        {
            yEagle = toY;
            vy = 0;
        }
        else
        {
            yEagle += vy;
        }
    }
    /// <summary>
    /// Returns `MANTA` on maps where `mapThuyTinh` is true; with no map loaded, or otherwise,
    /// returns `EAGLE`.
    /// </summary>
    public static sbyte getTypeMountEagle()
    {
        sbyte typeMount = EAGLE;
        if (GameCanvas.loadmap != null && GameCanvas.loadmap.mapThuyTinh())
        {
            typeMount = MANTA;
        }
        return typeMount;
    }
}
