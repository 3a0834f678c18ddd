/// <summary>
/// Base of everything that stands on the map: the players, NPCs, monsters, quest objects and item
/// drops that GameScreen keeps in vecplayers. x and y are the feet (bottom centre) in map pixels,
/// Direction 0 faces right and 2 faces left. Characters made of parts (players and part-drawn
/// NPCs) move through updateActionPerson; sprite objects use setActionPlayer, updatePlayerFall
/// and move.
/// </summary>
public class MainObject
{
    public const sbyte TYPE_PLAYER = 0;

    public const sbyte TYPE_MONSTER = 1;

    public const sbyte TYPE_NPC = 2;

    /// <summary>
    /// Equipment lying on the ground.
    /// </summary>
    public const sbyte TYPE_ITEM = 3;

    /// <summary>
    /// A money box lying on the ground.
    /// </summary>
    public const sbyte TYPE_ITEM_BOX = 5;

    /// <summary>
    /// A quest or event item lying on the ground.
    /// </summary>
    public const sbyte TYPE_OBJEVENT = 6;

    /// <summary>
    /// A quest object the player works on (MainObjQuest); taps and the focus prefer it.
    /// </summary>
    public const sbyte TYPE_PLAYER_OBJ = 7;

    /// <summary>
    /// A drop shown through a misc image.
    /// </summary>
    public const sbyte TYPE_NPC_EFFECT = 8;

    /// <summary>
    /// The player's own bag in the inventory tab.
    /// </summary>
    public const sbyte TYPE_INVEN_PLAYER = 0;

    /// <summary>
    /// idClass values: 0 stands for every class (Lang.mClass[0]).
    /// </summary>
    public const sbyte CLASS_ALL = 0;

    public const sbyte CLASS_SARMIN = 3;

    public const sbyte C_QUY_NHAN = 4;

    public const int A_Stand = 0;

    public const int A_Move_Left = 1;

    public const int A_Move_Right = 1;

    public const int A_Attack = PaintCharImg.ACTION_ATTACK;

    public const int A_Die = 4;

    public const int A_Climb0 = 5;

    public const int A_Jump = PaintCharImg.ACTION_JUMP;

    /// <summary>
    /// Freeing the player from the captcha: the held item is raised for a moment.
    /// </summary>
    public const int A_GiaiCuu = 9;

    /// <summary>
    /// Hurt, set by the skill effects on whoever they hit.
    /// </summary>
    private const int A_GET_HIT = 3;

    /// <summary>
    /// Victory pose (CreateChar plays it on the selected hero).
    /// </summary>
    private const int A_WIN = 8;

    public const int CYAN = AvMain.COLOR_BLUE;

    public const int color_black = AvMain.color_black;

    public const string PATH_INTEFACE = "/interface/";

    /// <summary>
    /// keyMyHold slots of the skill hotkeys on a PC: the digit keys '1' to '7' (slots 21 to 27)
    /// use hotkeys 0 to 6. PC7 is also the '3' key that uses hotkey 2 on a keypad.
    /// </summary>
    public const int PC5 = 21;

    public const int PC6 = 22;

    public const int PC7 = 23;

    public const int PC8 = 24;

    public const int PC9 = 25;

    public const int PC0 = 26;

    public const int PC1 = 27;

    /// <summary>
    /// The '0' key of a keypad (slot 20): overpower, or talk when the focus can't be fought.
    /// </summary>
    public const int KEY_OVERPOWER = 20;

    /// <summary>
    /// The hotkey that talks to a quest object in focus instead of looking for something to hit;
    /// also the pointer whose selection a tap on the player clears.
    /// </summary>
    public const int indexHotPotion = 0;

    /// <summary>
    /// Radius in pixels within which the player picks a focus; it loses it 20 pixels further.
    /// </summary>
    public const int wFocus = 120;

    /// <summary>
    /// Height of a character drawn from parts, from the feet to the top of the head.
    /// </summary>
    private const int H_PERSON = 26;

    /// <summary>
    /// Fastest fall per tick. It stays under one tile, so a fall never skips a floor.
    /// </summary>
    private static readonly int V_FALL_MAX = LoadMap.wTile - 1;

    /// <summary>
    /// Frames of a character drawn from parts, by CharInfo row.
    /// </summary>
    private const int F_RUN0 = 2;

    private const int F_RUN1 = 7;

    private const int F_JUMP = 8;

    private const int F_DIE = 9;

    private const int F_RAISE = 10;

    private const int F_CLIMB0 = 11;

    private const int F_CLIMB1 = 12;

    private const int F_HIT = 13;

    private const int F_FALL = 14;

    private const int F_WIN = 15;

    /// <summary>
    /// Layout of a character drawn from parts: CharInfo[frame][part] = {slot, dx, dy}. part is
    /// mPart.head, cloak, body, weapon, hat or hair; slot picks the image in that part's
    /// mPart.pi; dx and dy place the image's bottom centre from the feet when facing right.
    /// Frames: 0-1 stand, 2 and 7 run, 3-6 attack (Plash plays them), 8 jump, 9 dead, 10 raise,
    /// 11-12 climb, 13 hurt, 14 fall, 15 victory.
    /// </summary>
    public static sbyte[][][] CharInfo = new sbyte[][][]
    {
        new sbyte[][] { new sbyte[] { 0, 0, -13 }, new sbyte[] { 0, -3, -4 }, new sbyte[] { 0, 0, 0 }, new sbyte[] { 0, 5, -6 }, new sbyte[] { 0, 0, -22 }, new sbyte[] { 0, 0, -13 } },
        new sbyte[][] { new sbyte[] { 0, 0, -12 }, new sbyte[] { 1, -3, -3 }, new sbyte[] { 0, 0, 0 }, new sbyte[] { 0, 5, -5 }, new sbyte[] { 0, 0, -21 }, new sbyte[] { 0, 0, -12 } },
        new sbyte[][] { new sbyte[] { 0, 1, -13 }, new sbyte[] { 2, -4, -4 }, new sbyte[] { 1, 0, 0 }, new sbyte[] { 0, 4, -7 }, new sbyte[] { 0, 1, -22 }, new sbyte[] { 0, 1, -13 } },
        new sbyte[][] { new sbyte[] { 1, -1, -13 }, new sbyte[] { 3, -3, -4 }, new sbyte[] { 1, 0, 0 }, new sbyte[] { 1, -4, -12 }, new sbyte[] { 0, -1, -22 }, new sbyte[] { 0, -1, -13 } },
        new sbyte[][] { new sbyte[] { 1, 0, -13 }, new sbyte[] { 4, -3, -4 }, new sbyte[] { 1, 0, 0 }, new sbyte[] { 2, 4, -14 }, new sbyte[] { 0, 0, -22 }, new sbyte[] { 0, 0, -13 } },
        new sbyte[][] { new sbyte[] { 1, 1, -12 }, new sbyte[] { 5, -4, -3 }, new sbyte[] { 1, 1, 0 }, new sbyte[] { 3, 10, -8 }, new sbyte[] { 0, 1, -21 }, new sbyte[] { 0, 1, -12 } },
        new sbyte[][] { new sbyte[] { 1, 1, -12 }, new sbyte[] { 6, -4, -3 }, new sbyte[] { 1, 1, 0 }, new sbyte[] { 4, 9, -3 }, new sbyte[] { 0, 1, -21 }, new sbyte[] { 0, 1, -12 } },
        new sbyte[][] { new sbyte[] { 0, 1, -12 }, new sbyte[] { 7, -4, -3 }, new sbyte[] { 0, 0, 0 }, new sbyte[] { 0, 4, -6 }, new sbyte[] { 0, 1, -21 }, new sbyte[] { 0, 1, -12 } },
        new sbyte[][] { new sbyte[] { 5, 0, -13 }, new sbyte[] { 8, -3, -5 }, new sbyte[] { 2, 0, 0 }, new sbyte[] { 0, 5, -8 }, new sbyte[] { 0, 0, -22 }, new sbyte[] { 0, 0, -13 } },
        new sbyte[][] { new sbyte[] { 3, -10, -3 }, new sbyte[] { 9, 2, -2 }, new sbyte[] { 3, 0, 0 }, new sbyte[] { 5, 8, -1 }, new sbyte[] { 2, -15, -3 }, new sbyte[] { 2, -10, -3 } },
        new sbyte[][] { new sbyte[] { 6, 0, -13 }, new sbyte[] { 10, -3, -4 }, new sbyte[] { 0, 0, 0 }, new sbyte[] { 6, 0, -24 }, new sbyte[] { 0, 0, -22 }, new sbyte[] { 0, 0, -13 } },
        new sbyte[][] { new sbyte[] { 4, 0, -13 }, new sbyte[] { 10, 0, -4 }, new sbyte[] { 3, 0, 0 }, new sbyte[] { 5, 0, -8 }, new sbyte[] { 1, 0, -22 }, new sbyte[] { 1, 0, -13 } },
        new sbyte[][] { new sbyte[] { 4, 0, -14 }, new sbyte[] { 10, 0, -5 }, new sbyte[] { 3, 0, -1 }, new sbyte[] { 5, 0, -9 }, new sbyte[] { 1, 0, -23 }, new sbyte[] { 1, 0, -14 } },
        new sbyte[][] { new sbyte[] { 2, -1, -12 }, new sbyte[] { 1, -2, -3 }, new sbyte[] { 0, -1, 0 }, new sbyte[] { 0, 3, -5 }, new sbyte[] { 0, -1, -21 }, new sbyte[] { 0, -1, -12 } },
        new sbyte[][] { new sbyte[] { 5, 0, -14 }, new sbyte[] { 8, -3, -6 }, new sbyte[] { 2, 0, 0 }, new sbyte[] { 0, 5, -9 }, new sbyte[] { 0, 0, -23 }, new sbyte[] { 0, 0, -14 } },
        new sbyte[][] { new sbyte[] { 6, 0, -13 }, new sbyte[] { 0, -3, -4 }, new sbyte[] { 0, 0, 0 }, new sbyte[] { 6, 4, -20 }, new sbyte[] { 0, 0, -22 }, new sbyte[] { 0, 0, -13 } }
    };

    /// <summary>
    /// Order the parts are drawn in, back to front.
    /// </summary>
    private static readonly sbyte[] mPartOrder = new sbyte[] { mPart.cloak, mPart.body, mPart.head, mPart.hair, mPart.hat, mPart.weapon };

    /// <summary>
    /// Eyelids drawn over a standing character's head for a few ticks now and then.
    /// </summary>
    public static FrameImage fraChopmat;

    /// <summary>
    /// Debug switch: names are followed by the object id.
    /// </summary>
    public static bool isShowId;

    public static mVector VecCatalogyMonSter = new mVector("MainObject VecCatalogyMonSter");

    /// <summary>
    /// The player's stats as shown in the equipment and info tabs (MainInfoItem).
    /// </summary>
    public static mVector vecAllInfo = new mVector("MainObject vecAllInfo");

    public static mVector vecAllInfo_Resist = new mVector("MainObject vecAllInfo_Resist");

    public int ID;

    public sbyte typeObject;

    public string name = string.Empty;

    public sbyte idClass;

    public sbyte gender;

    public short Lv;

    public int x;

    public int y;

    public int w;

    public int h;

    /// <summary>
    /// Drawing offset added to x and y (water, hurt shake).
    /// </summary>
    public int dx;

    public int dy;

    public int vx;

    public int vy;

    public int vMax;

    public int toX;

    public int toY;

    /// <summary>
    /// Home point: where a monster wanders around and an NPC paces.
    /// </summary>
    public int xAnchor;

    public int yAnchor;

    /// <summary>
    /// For the player, the position last sent to the server; for a flying monster, the point it
    /// hovers at.
    /// </summary>
    public int xStand;

    public int yStand;

    /// <summary>
    /// Where a monster stood when it began an attack, to walk back to.
    /// </summary>
    public int xLast;

    public int yLast;

    /// <summary>
    /// Paint order key; GameScreen sorts vecplayers by it (CRes.quickSort).
    /// </summary>
    public int ySort;

    /// <summary>
    /// Gap between the top of the object and its name.
    /// </summary>
    public int yLech;

    /// <summary>
    /// Sideways offset while a skill plays; Plash stores a small signed value in it.
    /// </summary>
    public byte xLechSKill;

    public int Action;

    public int Direction;

    /// <summary>
    /// Tick counter of the current action.
    /// </summary>
    public int f;

    /// <summary>
    /// CharInfo row drawn for a character made of parts.
    /// </summary>
    public int frame;

    /// <summary>
    /// Frame table of a sprite object: mAction[Action][f] is the strip frame.
    /// </summary>
    public sbyte[][] mAction;

    /// <summary>
    /// Number of frames in a monster's sprite strip.
    /// </summary>
    public int n_frame;

    /// <summary>
    /// Frames of the attack playing (a Plash row); the slash effects follow it.
    /// </summary>
    public short[] arrFrame;

    public int hp;

    public int maxHp;

    public int mp;

    public int maxMp;

    /// <summary>
    /// hp and mp as the bars show them, easing toward the real values.
    /// </summary>
    public int hpPaint;

    public int mpPaint;

    /// <summary>
    /// HP to come back with once a teleport to the village ends (isHoiSinhVeLang).
    /// </summary>
    public int hpHs;

    public bool isHoiSinhVeLang;

    public bool me;

    public bool isDie;

    /// <summary>
    /// Hp reached 0 from a hit; the next hit effect starts the death.
    /// </summary>
    public bool waitfordie;

    public bool isRemove;

    /// <summary>
    /// The server removed the object; the screens drop it after five more frames.
    /// </summary>
    public bool isStop;

    public int timeStop;

    public bool isPaint = true;

    /// <summary>
    /// Painted even off screen.
    /// </summary>
    public bool isNotSetScreen;

    /// <summary>
    /// Painted in the first pass, under the map's front layer.
    /// </summary>
    public bool isPaintAfterTile;

    public bool isPaintHp = true;

    public bool isPaintWeapon = true;

    public bool isShowHat = true;

    /// <summary>
    /// Names that overlap another one are left out (GameScreen.checkIsPileName).
    /// </summary>
    public bool isPileName;

    public bool inAir;

    public bool inWater;

    public bool inClimb;

    /// <summary>
    /// Hanging from the edge of a wall after jumping at it.
    /// </summary>
    public bool inCliff;

    /// <summary>
    /// Attacking.
    /// </summary>
    public bool inFire;

    /// <summary>
    /// Coming back to life; the object rises out of the ground.
    /// </summary>
    public bool inRespawn;

    public bool inTeleport;

    public bool inBenTau;

    public bool inCantFightZone;

    public bool doubleJump;

    public int countJump;

    public bool isaddEffMove;

    /// <summary>
    /// Pass through tiles: server moves and scripted flights.
    /// </summary>
    public bool isNot_Check_Collides;

    public bool isCheat_XuyenTuong;

    /// <summary>
    /// Walking a queued server move (vecMove).
    /// </summary>
    public bool isMoveToPoint;

    /// <summary>
    /// The queue was cut short; the walk in progress stops.
    /// </summary>
    public bool isRemoveVecMove;

    public bool isMonAutoMove;

    public bool isDontMove;

    public mVector vecMove = new mVector("MainObject vecMove");

    public MovePoint movePoint;

    /// <summary>
    /// Movement style of a monster, NPC or quest object (catalogue typeMove).
    /// </summary>
    public sbyte typeMove;

    public int rangeMove;

    public sbyte typeBoss;

    public sbyte typePK = -1;

    public int typeAtk;

    /// <summary>
    /// Special attack state of a boss: -1 none, 0 charging, 1 attacking, 2 ending.
    /// </summary>
    public int isAtk_Special_Charge = -1;

    public short idCatMonster;

    public int idCatNPC;

    public sbyte typepaintNPC;

    public sbyte typeColorHP;

    /// <summary>
    /// Action a monster returns to after being hurt.
    /// </summary>
    public int reAct;

    /// <summary>
    /// How a monster comes back: 1 rises out of the ground.
    /// </summary>
    public int typeRespawn = 1;

    /// <summary>
    /// Visible height during a rise out of the ground, and its drawing offset.
    /// </summary>
    public int hRespawn;

    public int yRep;

    public int hFish;

    /// <summary>
    /// How far the object sinks into water.
    /// </summary>
    public int yWater;

    public MainObject obj_focus;

    public mVector vecSkillFires = new mVector("MainObject vecSkillFires");

    public Start_Skill skillCurrent;

    public MainSkill skillDefault;

    public Plash plashNow;

    public mVector vecEffects_spec = new mVector("MainObject vecEffects_spec");

    /// <summary>
    /// Aura icons shown on the player's bar (Point.frame is the aura kind).
    /// </summary>
    public mVector vecEffAura = new mVector("MainObject vecEffAura");

    public bool isChoang;

    public bool isDongBang;

    public bool isTangHinh;

    public bool isCamlang;

    public bool isThieuDot;

    public bool isTrungDoc;

    public bool isLanhBuot;

    public bool isDienGiat;

    public bool isHoangSo;

    public bool isBoss_soitinh_hutmau;

    public bool isBuffKiemBang;

    /// <summary>
    /// An effect sits where the name goes, so the name moves up.
    /// </summary>
    public bool isLechName;

    public bool isAura_Bua;

    public bool isAura_Cung;

    public bool isAura_Kiem;

    public bool isAura_Gay;

    public short head = -1;

    public short cloak = -1;

    public short body = -1;

    public short weapon = -1;

    public short hat = -1;

    public short hair = -1;

    /// <summary>
    /// Backpack worn in an instance map; -1 for none.
    /// </summary>
    public int backpack = -1;

    public bool isMount;

    public PopupChat chat;

    /// <summary>
    /// Bubble that stays up: the shop sign of a player selling.
    /// </summary>
    public PopupChat chatAuto;

    /// <summary>
    /// Text that becomes the chat bubble on the next update.
    /// </summary>
    public string strChatPopup;

    public string[] randomChat;

    public string chatGiaoTiep = string.Empty;

    public string[] cmdGiaotiep;

    public bool isGiaoTiep = true;

    public short gemGiaoTiep;

    public long timeChatSell;

    public bool isChatSell;

    public string strSellChat = string.Empty;

    public mVector vecChatSell = new mVector("MainObject vecChatSell");

    public sbyte iconBoard = -1;

    /// <summary>
    /// Quest marker: 0 none, 1 a quest to take, 2 a quest to hand in, 3 a quest under way.
    /// </summary>
    public int typeQuest;

    public int colorName;

    public MainClan clan;

    public short precent_lv;

    public sbyte mili_lv;

    public int phantramLv;

    public short pkPoint;

    public int pvpPoint;

    public short hoatdongPoint;

    public short overpowerMax = 1;

    public short overpowerPoint;

    public short overpowerPaint;

    public bool isOverPower;

    public short second_overpower;

    public long time_overpower;

    public sbyte typeSentMove;

    public bool istestSkill;

    public bool isFriend;

    public int rankShow;

    public sbyte typeRankShow;

    public string nameRankShow = string.Empty;

    public int numRank;

    /// <summary>
    /// Name colour in the ranking list.
    /// </summary>
    public sbyte clName;

    public bool isCollect;

    /// <summary>
    /// The collect bar is up: this object is being collected, or is the player collecting.
    /// </summary>
    public bool isPaint_collectBar;

    public bool isSend;

    public short IdIcon;

    /// <summary>
    /// The map the object stands on, kept up to date by update.
    /// </summary>
    public LoadMap mapLoad;

    /// <summary>
    /// Camera of the screen the object is drawn on (an item drop keeps it up to date).
    /// </summary>
    public mCamera camera;

    /// <summary>
    /// Seconds the next bubble made from strChatPopup stays up; 0 lets the bubble decide.
    /// </summary>
    private int timeChat;

    private long timeShowHp;

    /// <summary>
    /// Ticks left between two attacks of setAtk_obj.
    /// </summary>
    private int tickAtk;

    private bool isStunNam;

    /// <summary>
    /// The object pulling this one toward it.
    /// </summary>
    private MainObject objHut;

    /// <summary>
    /// Top of the wall this character hangs from.
    /// </summary>
    private int yCliff;

    private MainObject objCollect;

    private long timeBeginCollect;

    private long timeEndCollect;

    private FrameImage fraMount;

    /// <summary>
    /// Trail left by a jump: Effect_End type and ticks still to go.
    /// </summary>
    private int typeEffMove;

    private int tickEffMove;

    private sbyte[] arrMount;

    /// <summary>
    /// Server effects attached to the object (addDataEff).
    /// </summary>
    private mVector vecDataEff = new mVector("MainObject vecDataEff");

    public MainObject()
    {
        this.mapLoad = GameCanvas.loadmap;
    }

    public MainObject(int ID, sbyte typeObject, string name, sbyte idClass, sbyte gender, int x, int y, int w, int h)
        : this()
    {
        this.ID = ID;
        this.typeObject = typeObject;
        this.name = name;
        this.idClass = idClass;
        this.gender = gender;
        this.x = x;
        this.y = y;
        this.w = w;
        this.h = h;
        this.xAnchor = this.xStand = this.xLast = this.toX = x;
        this.yAnchor = this.yStand = this.yLast = this.toY = y;
        this.ySort = y;
    }

    /// <summary>
    /// The object with this id and type in the map's list (GameScreen.vecplayers), or null; the
    /// player counts only once it is in the list (ReadMessenge.mainCharInfo adds it when not).
    /// </summary>
    public static MainObject get_Object(int ID, int typeObject)
    {
        return MainObject.get_Object_vec(ID, typeObject, GameScreen.vecplayers);
    }

    public static MainObject get_Object_vec(int ID, int typeObject, mVector vec)
    {
        for (int i = 0; i < vec.size(); i++)
        {
            MainObject obj = (MainObject)vec.elementAt(i);
            if (obj != null && obj.ID == ID && obj.typeObject == typeObject)
            {
                return obj;
            }
        }
        return null;
    }

    /// <summary>
    /// The first object on the map made from catalogue entry idCat, or null.
    /// </summary>
    public static MainObject get_Object_idCatNPC(int idCat, int typeObject)
    {
        for (int i = 0; i < GameScreen.vecplayers.size(); i++)
        {
            MainObject obj = (MainObject)GameScreen.vecplayers.elementAt(i);
            if (obj != null && obj.idCatNPC == idCat && obj.typeObject == typeObject)
            {
                return obj;
            }
        }
        return null;
    }

    /// <summary>
    /// The boss on the map (a monster of typeBoss 2) while it is alive, or null.
    /// </summary>
    public static MainObject get_Boss_inmap()
    {
        for (int i = 0; i < GameScreen.vecplayers.size(); i++)
        {
            MainObject obj = (MainObject)GameScreen.vecplayers.elementAt(i);
            if (obj != null && obj.typeObject == MainObject.TYPE_MONSTER && obj.typeBoss == 2 && !obj.isDie && obj.maxHp > 0)
            {
                return obj;
            }
        }
        return null;
    }

    public static int getDistance(int x1, int y1, int x2, int y2)
    {
        return CRes.distance(x1, y1, x2, y2);
    }

    public static int getDistance(int dx, int dy)
    {
        return CRes.distance(0, 0, dx, dy);
    }

    /// <summary>
    /// Turns objMain toward obj. Nothing changes when either is missing or they share an x.
    /// </summary>
    public static void setDir_ObjFocus(MainObject obj, MainObject objMain)
    {
        if (obj == null || objMain == null)
        {
            return;
        }
        if (obj.x < objMain.x)
        {
            objMain.setDir(2);
        }
        else if (obj.x > objMain.x)
        {
            objMain.setDir(0);
        }
    }

    public static void setDir_Face2Face(MainObject obj1, MainObject obj2)
    {
        MainObject.setDir_ObjFocus(obj1, obj2);
        MainObject.setDir_ObjFocus(obj2, obj1);
    }

    /// <summary>
    /// Makes objTo look like objFrom and stand where it stands, under the given name: parts,
    /// class, level, life, facing, PK side and clan. Ids and states such as death are left
    /// alone.
    /// </summary>
    public static void setChangeObj_to_Obj(string name, MainObject objTo, MainObject objFrom)
    {
        if (objTo == null || objFrom == null)
        {
            return;
        }
        objTo.name = name;
        objTo.x = objFrom.x;
        objTo.y = objFrom.y;
        objTo.xAnchor = objFrom.x;
        objTo.yAnchor = objFrom.y;
        objTo.setPart(objFrom.head, objFrom.cloak, objFrom.body, objFrom.weapon, objFrom.hat, objFrom.hair);
        objTo.backpack = objFrom.backpack;
        objTo.idClass = objFrom.idClass;
        objTo.gender = objFrom.gender;
        objTo.Lv = objFrom.Lv;
        objTo.hp = objFrom.hp;
        objTo.maxHp = objFrom.maxHp;
        objTo.setDir(objFrom.Direction);
        objTo.typePK = objFrom.typePK;
        objTo.clan = objFrom.clan;
        objTo.isShowHat = objFrom.isShowHat;
        objTo.isPaintWeapon = objFrom.isPaintWeapon;
    }

    public void setDir(int dir)
    {
        this.Direction = dir;
    }

    /// <summary>
    /// Boat passengers turn around now and then.
    /// </summary>
    public void updateDir()
    {
        if (CRes.random(120) == 0)
        {
            this.setDir((this.Direction == 2) ? 0 : 2);
        }
    }

    public void setySort()
    {
        this.ySort = this.me ? (this.y + 1) : this.y;
    }

    /// <summary>
    /// Changes the action and restarts its ticks; the same action again changes nothing.
    /// </summary>
    public void setAction(int action, int from)
    {
        if (this.Action != action)
        {
            this.Action = action;
            this.f = 0;
        }
    }

    /// <summary>
    /// Back to standing still; an attack in progress keeps playing.
    /// </summary>
    public virtual void resetAction()
    {
        this.vx = 0;
        if (!this.inAir)
        {
            this.vy = 0;
        }
        this.setAction(MainObject.A_Stand, 0);
        this.frame = 0;
    }

    public void reset_vx_vy()
    {
        this.vx = 0;
        this.vy = 0;
    }

    /// <summary>
    /// Stops a walk and stands.
    /// </summary>
    public void resetMove()
    {
        this.vx = 0;
        this.vy = 0;
        if (this.Action == MainObject.A_Move_Right)
        {
            this.setAction(MainObject.A_Stand, 0);
        }
    }

    public virtual sbyte setSpeed()
    {
        return (sbyte)(this.isMount ? 6 : 4);
    }

    /// <summary>
    /// Upward speed given to a jump.
    /// </summary>
    public int setYjump()
    {
        return -9;
    }

    /// <summary>
    /// Stunned, frozen, knocked down or pulled: no moving, no skills.
    /// </summary>
    public bool isCC()
    {
        return this.isChoang || this.isDongBang || this.isStunNam || this.objHut != null;
    }

    public bool isCantMove()
    {
        return this.isDie || this.isCC() || this.inTeleport || this.isPaint_collectBar;
    }

    /// <summary>
    /// Someone else's invisibility: others do not see the object at all.
    /// </summary>
    public bool checkTangHinh_not_Me()
    {
        return this.isTangHinh && !this.me;
    }

    public bool checkIsItem()
    {
        return this is Item_Drop;
    }

    public bool checkDie()
    {
        return this.isDie || this.Action == MainObject.A_Die;
    }

    /// <summary>
    /// The object can't be targeted or talked to: gone, leaving, hidden or riding a mount away.
    /// </summary>
    public bool returnAction()
    {
        return this.isRemove || this.isStop || !this.isPaint || this.inTeleport;
    }

    /// <summary>
    /// Whether this object may attack obj. Monsters can be hit unless they are on this object's
    /// PK side; players only when both carry a PK flag, the flags differ and this object is not in
    /// a no-fight zone. Nothing else can be fought.
    /// </summary>
    public bool setFightPk(MainObject obj)
    {
        if (obj == null || obj == this || obj.isDie || obj.returnAction())
        {
            return false;
        }
        if (obj.typeObject == MainObject.TYPE_MONSTER)
        {
            return obj.typePK == -1 || obj.typePK != this.typePK;
        }
        if (obj.typeObject == MainObject.TYPE_PLAYER)
        {
            return !this.inCantFightZone && this.typePK != -1 && obj.typePK != -1 && this.typePK != obj.typePK;
        }
        return false;
    }

    /// <summary>
    /// Whether obj is left out of the focus search: itself, gone, dead monsters and hidden
    /// players.
    /// </summary>
    public bool CheckSkipFocus(MainObject obj)
    {
        return obj == null || obj == this || obj.returnAction() || obj.checkTangHinh_not_Me() || (obj.typeObject == MainObject.TYPE_MONSTER && obj.isDie);
    }

    /// <summary>
    /// A player this object may not fight shows a white flag and is skipped by the automatic
    /// focus.
    /// </summary>
    public bool CheckSkipWhiteFlag(MainObject obj)
    {
        return obj.typeObject == MainObject.TYPE_PLAYER && !this.setFightPk(obj);
    }

    /// <summary>
    /// The nearest object within range tiles that is not of type typeSkip (-1 skips nothing).
    /// Item drops and objects that can't be targeted are left out.
    /// </summary>
    public MainObject find_objFocus(int range, int typeSkip)
    {
        MainObject result = null;
        int min = range * LoadMap.wTile + 1;
        for (int i = 0; i < GameScreen.vecplayers.size(); i++)
        {
            MainObject obj = (MainObject)GameScreen.vecplayers.elementAt(i);
            if (this.CheckSkipFocus(obj) || obj.typeObject == typeSkip || obj.checkIsItem())
            {
                continue;
            }
            int d = MainObject.getDistance(this.x, this.y, obj.x, obj.y);
            if (d < min)
            {
                min = d;
                result = obj;
            }
        }
        return result;
    }

    /// <summary>
    /// The nearest living object of type type1 or type2 within range pixels, or null.
    /// </summary>
    public MainObject findObjInRange(int range, int type1, int type2)
    {
        MainObject result = null;
        int min = range + 1;
        for (int i = 0; i < GameScreen.vecplayers.size(); i++)
        {
            MainObject obj = (MainObject)GameScreen.vecplayers.elementAt(i);
            if (obj == null || obj == this || obj.isDie || obj.returnAction() || (obj.typeObject != type1 && obj.typeObject != type2))
            {
                continue;
            }
            int d = MainObject.getDistance(this.x, this.y, obj.x, obj.y);
            if (d < min)
            {
                min = d;
                result = obj;
            }
        }
        return result;
    }

    /// <summary>
    /// The other objects within range pixels of this one, nearest first.
    /// </summary>
    public mVector findVecNearFocus(int range)
    {
        mVector vec = new mVector("findVecNearFocus");
        for (int i = 0; i < GameScreen.vecplayers.size(); i++)
        {
            MainObject obj = (MainObject)GameScreen.vecplayers.elementAt(i);
            if (obj == null || obj == this || obj.returnAction())
            {
                continue;
            }
            int d = MainObject.getDistance(this.x, this.y, obj.x, obj.y);
            if (d > range)
            {
                continue;
            }
            int j = 0;
            while (j < vec.size())
            {
                MainObject near = (MainObject)vec.elementAt(j);
                if (MainObject.getDistance(this.x, this.y, near.x, near.y) > d)
                {
                    break;
                }
                j++;
            }
            vec.insertElementAt(obj, j);
        }
        return vec;
    }

    /// <summary>
    /// Moves the focus on to the next object within wFocus, in map order after the current one,
    /// skipping what can't be focused and monsters this object may not fight.
    /// </summary>
    public void nextFocus()
    {
        int n = GameScreen.vecplayers.size();
        int start = (GameScreen.objFocus == null) ? 0 : (GameScreen.vecplayers.getIndexOf(GameScreen.objFocus) + 1);
        for (int i = 0; i < n; i++)
        {
            MainObject obj = (MainObject)GameScreen.vecplayers.elementAt((start + i) % n);
            if (obj == GameScreen.objFocus || this.CheckSkipFocus(obj) || obj.checkIsItem())
            {
                continue;
            }
            if (obj.typeObject == MainObject.TYPE_MONSTER && !this.setFightPk(obj))
            {
                continue;
            }
            if (MainObject.getDistance(this.x, this.y, obj.x, obj.y) <= MainObject.wFocus)
            {
                GameScreen.setObjFocus(obj);
                return;
            }
        }
    }

    /// <summary>
    /// Whether the two objects' boxes touch.
    /// </summary>
    public bool isCollides(MainObject obj)
    {
        return CRes.abs(this.x - obj.x) <= (this.w + obj.w) / 2 && this.y - this.h <= obj.y && obj.y - obj.h <= this.y;
    }

    /// <summary>
    /// Whether obj is within range on both axes, measured where the two are drawn.
    /// </summary>
    public bool isCollides_range(MainObject obj, int range)
    {
        return CRes.abs(this.x - obj.x) <= range && CRes.abs(this.y + this.dy - (obj.y + obj.dy)) <= range;
    }

    /// <summary>
    /// Tile code under a pixel of the object's map; 0 (empty) without a map.
    /// </summary>
    private int getTile(int px, int py)
    {
        return (this.mapLoad == null) ? 0 : this.mapLoad.getTile(px, py);
    }

    /// <summary>
    /// Walls stop a character from the side.
    /// </summary>
    private bool isWall(int px, int py)
    {
        int tile = this.getTile(px, py);
        return tile == LoadMap.T_MAP_Block_Top_Left_Right || tile == LoadMap.T_MAP_Block_All;
    }

    /// <summary>
    /// Standing: the feet are on the top edge of a tile that carries weight.
    /// </summary>
    private bool isOnGround()
    {
        return this.y % LoadMap.wTile == 0 && LoadMap.checkBlock(this.getTile(this.x, this.y));
    }

    /// <summary>
    /// Whether the body would hit a wall with its leading side at px.
    /// </summary>
    private bool isWallAhead(int px)
    {
        int hBody = (this.h > 1) ? this.h : 1;
        return this.isWall(px, this.y - 1) || this.isWall(px, this.y - hBody / 2);
    }

    public void move(int vx, int vy)
    {
        this.x += vx;
        this.y += vy;
    }

    /// <summary>
    /// Sets the speed that brings the object to toX, never past it, and turns it that way.
    /// </summary>
    public void moveX()
    {
        int d = this.toX - this.x;
        if (d == 0)
        {
            this.vx = 0;
            return;
        }
        this.vx = (d > 0) ? System.Math.Min(d, this.vMax) : System.Math.Max(d, -this.vMax);
        this.setDir((d > 0) ? 0 : 2);
    }

    /// <summary>
    /// Paces around xCenter: past either end of the range it heads back, inside it keeps going or
    /// sets off in a random direction.
    /// </summary>
    public void moveX_in_Range(int xCenter, int range)
    {
        if (this.x <= xCenter - range)
        {
            this.vx = this.vMax;
        }
        else if (this.x >= xCenter + range)
        {
            this.vx = -this.vMax;
        }
        else if (this.vx == 0)
        {
            this.vx = (CRes.random(2) == 0) ? this.vMax : -this.vMax;
        }
        if (this.vx != 0)
        {
            this.setDir((this.vx > 0) ? 0 : 2);
        }
    }

    /// <summary>
    /// moveX_in_Range on both axes for something that flies; it drifts up and down slowly.
    /// </summary>
    public void fly_in_Range(int xCenter, int yCenter, int range)
    {
        this.moveX_in_Range(xCenter, range);
        int vDrift = (this.vMax > 1) ? (this.vMax / 2) : 1;
        if (this.y <= yCenter - range)
        {
            this.vy = vDrift;
        }
        else if (this.y >= yCenter + range)
        {
            this.vy = -vDrift;
        }
        else if (this.vy == 0)
        {
            this.vy = (CRes.random(2) == 0) ? vDrift : -vDrift;
        }
    }

    /// <summary>
    /// Sets a straight-line speed of about v that covers (dx, dy) without overshooting it.
    /// </summary>
    public void fly_toX_toY(int dx, int dy, int v)
    {
        int steps = (v > 0) ? (MainObject.getDistance(dx, dy) / v) : 1;
        if (steps == 0)
        {
            steps = 1;
        }
        this.vx = dx / steps;
        this.vy = dy / steps;
        if (CRes.abs(this.vx) > CRes.abs(dx))
        {
            this.vx = dx;
        }
        if (CRes.abs(this.vy) > CRes.abs(dy))
        {
            this.vy = dy;
        }
    }

    /// <summary>
    /// Flies after obj's head at speed v until within range of it.
    /// </summary>
    public void fly_follow(MainObject obj, int range, int v)
    {
        int dxF = obj.x - this.x;
        int dyF = obj.y - obj.h - this.y;
        if (CRes.abs(dxF) <= range && CRes.abs(dyF) <= range)
        {
            this.vx = 0;
            this.vy = 0;
            return;
        }
        this.fly_toX_toY(dxF, dyF, v);
        if (this.vx != 0)
        {
            this.setDir((this.vx > 0) ? 0 : 2);
        }
    }

    /// <summary>
    /// A flying monster with nothing to do hovers around its stand point.
    /// </summary>
    public void updateStand_whileFly(int range)
    {
        this.fly_in_Range(this.xStand, this.yStand, range);
    }

    /// <summary>
    /// Flies toward (xTo, yTo) at speed v, each tick moving at most limX across and limY up or
    /// down; within near pixels it lands on the point.
    /// </summary>
    public void setXY_with_dxdy(int xTo, int yTo, int near, int limX, int limY, int v)
    {
        int dxT = xTo - this.x;
        int dyT = yTo - this.y;
        if (CRes.abs(dxT) <= near && CRes.abs(dyT) <= near)
        {
            this.x = xTo;
            this.y = yTo;
            this.vx = 0;
            this.vy = 0;
            return;
        }
        this.fly_toX_toY(dxT, dyT, v);
        this.vx = System.Math.Max(-limX, System.Math.Min(limX, this.vx));
        this.vy = System.Math.Max(-limY, System.Math.Min(limY, this.vy));
        if (this.vx != 0)
        {
            this.setDir((this.vx > 0) ? 0 : 2);
        }
    }

    /// <summary>
    /// One tick of an approach to a target box of wTo by hTo centred on (xTo, yTo), at speed v;
    /// onGround approaches along x only. Returns false, with the speed cleared, once within near
    /// pixels of the box or when the target is more than maxX or maxY away, which ends the
    /// approach.
    /// </summary>
    public bool setXY_with_dxdyNew(int xTo, int yTo, int wTo, int hTo, int maxX, int maxY, int v, int near, bool onGround)
    {
        int dxT = xTo - this.x;
        int dyT = onGround ? 0 : (yTo - this.y);
        bool arrived = CRes.abs(dxT) <= System.Math.Abs(wTo) / 2 + near && CRes.abs(dyT) <= System.Math.Abs(hTo) / 2 + near;
        if (arrived || CRes.abs(dxT) > maxX || CRes.abs(dyT) > maxY)
        {
            this.vx = 0;
            this.vy = 0;
            return false;
        }
        this.fly_toX_toY(dxT, dyT, v);
        if (this.vx != 0)
        {
            this.setDir((this.vx > 0) ? 0 : 2);
        }
        return true;
    }

    /// <summary>
    /// Walks the queue of server positions (vecMove): heads for the first point at vMax, or
    /// twice that when more than two points wait, and drops it on arrival. A point more than ten
    /// tiles away, or any point when jump is set, is reached at once. keepDir leaves the facing
    /// alone. For a player the point's move type says whether it climbs, flies or walks there.
    /// </summary>
    public void move_toX_toY(bool jump, bool keepDir)
    {
        if (this.isRemoveVecMove)
        {
            this.isRemoveVecMove = false;
            this.isMoveToPoint = false;
        }
        if (this.vecMove.size() == 0)
        {
            if (this.isMoveToPoint)
            {
                this.isMoveToPoint = false;
                this.vx = 0;
                this.vy = 0;
            }
            return;
        }
        MovePoint point = (MovePoint)this.vecMove.firstElement();
        int dxP = point.toX - this.x;
        int dyP = point.toY - this.y;
        if (jump || MainObject.getDistance(dxP, dyP) > 10 * LoadMap.wTile)
        {
            this.x = point.toX;
            this.y = point.toY;
            dxP = 0;
            dyP = 0;
        }
        if (dxP == 0 && dyP == 0)
        {
            this.vecMove.removeElementAt(0);
            this.vx = 0;
            this.vy = 0;
            this.isMoveToPoint = this.vecMove.size() > 0;
            if (!this.isMoveToPoint && this.typeObject == MainObject.TYPE_PLAYER && point.typeMove == PlayerFake.WALK)
            {
                this.inAir = false;
            }
            return;
        }
        this.isMoveToPoint = true;
        if (this.typeObject == MainObject.TYPE_PLAYER)
        {
            this.inClimb = point.typeMove == PlayerFake.IN_CLIMB;
            this.inAir = point.typeMove != PlayerFake.WALK && !this.inClimb;
        }
        this.fly_toX_toY(dxP, dyP, (this.vecMove.size() > 2) ? (this.vMax * 2) : this.vMax);
        if (!keepDir && dxP != 0)
        {
            this.setDir((dxP > 0) ? 0 : 2);
        }
    }

    /// <summary>
    /// A jump leaves a trail of Effect_End type under the jumper for the next nTick ticks.
    /// </summary>
    public void addEffect_Move(int type, int nTick)
    {
        this.isaddEffMove = true;
        this.typeEffMove = type;
        this.tickEffMove = nTick;
    }

    /// <summary>
    /// A boss is in its special attack (actions 12 and 13), which owns the animation.
    /// </summary>
    public bool isSpecAtk()
    {
        return this.Action == 12 || this.Action == 13;
    }

    /// <summary>
    /// Stops a sprite object walking into a wall.
    /// </summary>
    public void set_Collides_Left_Right(int x, int y, int w, int h)
    {
        if (this.vx == 0 || this.isNot_Check_Collides)
        {
            return;
        }
        int side = (this.vx > 0) ? (w / 2) : (-w / 2);
        if (this.isWall(x + this.vx + side, y - 1) || this.isWall(x + this.vx + side, y - h / 2))
        {
            this.vx = 0;
        }
    }

    /// <summary>
    /// The player steps left (dir 2) or right (dir 0) at vMax unless a wall is in the way.
    /// </summary>
    public void set_Collides_Move(int x, int y, int w, int h, int dir)
    {
        this.setDir(dir);
        int v = (dir == 2) ? (-this.vMax) : this.vMax;
        int side = (dir == 2) ? (-w / 2) : (w / 2);
        this.vx = this.isWallAhead(x + v + side) ? 0 : v;
    }

    /// <summary>
    /// Gravity for a sprite object, as a speed that move applies: a rising object slows and stops
    /// under a solid ceiling, a falling one speeds up and stops exactly on the first floor it
    /// reaches, and a standing one keeps still. Water slows the fall.
    /// </summary>
    public void updatePlayerFall()
    {
        if (this.vy < 0)
        {
            if (this.getTile(this.x, this.y + this.vy - this.h) == LoadMap.T_MAP_Block_All)
            {
                this.vy = 0;
            }
            else
            {
                this.vy++;
            }
            return;
        }
        if (this.isOnGround())
        {
            this.vy = 0;
            return;
        }
        int vFall = this.inWater ? 2 : MainObject.V_FALL_MAX;
        if (this.vy < vFall)
        {
            this.vy++;
        }
        if (this.vy > vFall)
        {
            this.vy = vFall;
        }
        int yFloor = (this.y / LoadMap.wTile + 1) * LoadMap.wTile;
        if (yFloor <= this.y + this.vy && LoadMap.checkBlock(this.getTile(this.x, yFloor)))
        {
            this.vy = yFloor - this.y;
        }
    }

    public void updateInWater()
    {
        this.inWater = this.mapLoad != null && this.mapLoad.isWater(this.x, this.y - 1);
    }

    /// <summary>
    /// Picks stand, move or fall for a sprite object from its speed; landing ends the fall.
    /// Other actions (attacks, hurt, death) are left to play out. Flying monsters, fish and
    /// objects on a server move never fall.
    /// </summary>
    public void setActionPlayer()
    {
        if (this.Action != MainObject.A_Stand && this.Action != MainObject.A_Move_Right && this.Action != MainObject.A_Jump)
        {
            return;
        }
        bool canFall = !this.isNot_Check_Collides && !this.isMoveToPoint && !(this.typeObject == MainObject.TYPE_MONSTER && (CatalogyMonster.isMon_Fly(this.typeMove) || CatalogyMonster.isMon_Fish(this.typeMove)));
        if (canFall)
        {
            if (!this.isOnGround())
            {
                this.setAction(MainObject.A_Jump, 0);
                return;
            }
            if (this.vy > 0)
            {
                this.vy = 0;
            }
        }
        if (this.vx != 0 || this.vy != 0)
        {
            this.setAction(MainObject.A_Move_Right, 0);
        }
        else
        {
            this.setAction(MainObject.A_Stand, 0);
        }
    }

    /// <summary>
    /// Drawing offset: a hurt object shakes sideways and one in water sinks by yWater.
    /// </summary>
    public void setDx_Dy()
    {
        this.dx = (this.Action == MainObject.A_GET_HIT) ? (((this.f % 2) == 0) ? 1 : -1) : 0;
        this.dy = this.inWater ? this.yWater : 0;
    }

    /// <summary>
    /// Starts climbing when the object was placed on a ladder and is not standing on anything.
    /// </summary>
    public void setClimb()
    {
        this.inClimb = this.getTile(this.x, this.y - 1) == Tile.CLIMB && !this.isOnGround();
        if (this.inClimb)
        {
            this.inAir = false;
            this.vy = 0;
            this.setAction(MainObject.A_Climb0, 0);
        }
    }

    /// <summary>
    /// From hanging on a wall edge, climbs onto the top of the wall.
    /// </summary>
    public void update_moveCliff()
    {
        if (!this.inCliff)
        {
            return;
        }
        this.inCliff = false;
        this.y = this.yCliff;
        this.x += ((this.Direction == 2) ? (-1) : 1) * (this.w / 2 + 4);
        this.vx = 0;
        this.vy = 0;
        this.setAction(MainObject.A_Stand, 0);
    }

    /// <summary>
    /// One tick of a character made of parts: moves it (walking against walls, jumping and
    /// falling under gravity, climbing ladders, hanging from wall edges, or straight along a
    /// server move), plays the attack, and picks the action and the CharInfo frame to draw.
    /// </summary>
    public void updateActionPerson()
    {
        this.f++;
        if (this.isDie)
        {
            this.setAction(MainObject.A_Die, 0);
            this.frame = MainObject.F_DIE;
            this.vx = 0;
            this.movePerson();
            return;
        }
        this.movePerson();
        if (this.plashNow != null)
        {
            this.updateActionFire();
            if (this.plashNow != null)
            {
                this.Action = this.inAir ? PaintCharImg.ACTION_JUMP_ATTACK : MainObject.A_Attack;
                return;
            }
        }
        if (this.Action == MainObject.A_GET_HIT && this.f < 4)
        {
            this.frame = MainObject.F_HIT;
            return;
        }
        if (this.Action == MainObject.A_WIN && this.f < 30)
        {
            this.frame = MainObject.F_WIN;
            return;
        }
        if (this.Action == MainObject.A_GiaiCuu && this.f < 8)
        {
            this.frame = MainObject.F_RAISE;
            return;
        }
        if (this.inClimb || this.inCliff)
        {
            this.setAction(MainObject.A_Climb0, 0);
            this.frame = (this.vy != 0 && (this.f / 3) % 2 == 1) ? MainObject.F_CLIMB1 : MainObject.F_CLIMB0;
        }
        else if (this.inAir)
        {
            this.setAction(MainObject.A_Jump, 0);
            this.frame = (this.vy < 0) ? MainObject.F_JUMP : MainObject.F_FALL;
        }
        else if (this.vx != 0)
        {
            this.setAction(MainObject.A_Move_Right, 0);
            this.frame = ((this.f / 2) % 2 == 0) ? MainObject.F_RUN0 : MainObject.F_RUN1;
        }
        else
        {
            this.setAction(MainObject.A_Stand, 0);
            this.frame = (this.f / 8) % 2;
        }
    }

    /// <summary>
    /// Plays the attack one tick: the frame comes from the Plash, whose frame row is kept in
    /// arrFrame for the slash effects, and when it ends the character stands again.
    /// </summary>
    public virtual void updateActionFire()
    {
        this.arrFrame = Plash.mframePlash[this.plashNow.typePlash];
        int fr = this.plashNow.update();
        if (fr < 0)
        {
            this.plashNow = null;
            this.inFire = false;
            this.setAction(MainObject.A_Stand, 0);
            return;
        }
        this.frame = fr;
    }

    /// <summary>
    /// Moves a character made of parts by its speed. Server moves and objects that pass through
    /// tiles move straight; otherwise tiles are obeyed.
    /// </summary>
    private void movePerson()
    {
        if (this.isMoveToPoint || this.isNot_Check_Collides || this.mapLoad == null)
        {
            this.move(this.vx, this.vy);
            return;
        }
        if (this.inClimb)
        {
            this.moveClimb();
            return;
        }
        if (this.inCliff)
        {
            if (!this.inAir)
            {
                this.vy = 0;
                return;
            }
            this.inCliff = false;
        }
        if (this.vx != 0)
        {
            int side = (this.vx > 0) ? (this.w / 2) : (-this.w / 2);
            if (this.isWallAhead(this.x + this.vx + side))
            {
                this.grabCliff(this.x + this.vx + side);
                this.vx = 0;
            }
            else
            {
                this.x += this.vx;
            }
        }
        if (this.inCliff)
        {
            return;
        }
        if (!this.inAir && !this.isOnGround())
        {
            this.inAir = true;
        }
        this.updateInWater();
        if (this.inAir)
        {
            if (this.vy < -MainObject.V_FALL_MAX)
            {
                this.vy = -MainObject.V_FALL_MAX;
            }
            this.updatePlayerFall();
            this.y += this.vy;
            if (this.vy >= 0 && this.isOnGround())
            {
                this.inAir = false;
                this.vy = 0;
            }
        }
    }

    /// <summary>
    /// On a ladder: leaving it at the top puts the character on the ladder's top tile, at the
    /// bottom on the floor below or in the air if there is none, and stepping off sideways on
    /// the ground or in the air.
    /// </summary>
    private void moveClimb()
    {
        this.x += this.vx;
        this.y += this.vy;
        if (this.vy < 0)
        {
            if (this.getTile(this.x, this.y - 1) != Tile.CLIMB)
            {
                this.y = ((this.y - 1) / LoadMap.wTile + 1) * LoadMap.wTile;
                this.inClimb = false;
                this.vy = 0;
            }
        }
        else if (this.vy > 0)
        {
            if (this.getTile(this.x, this.y) != Tile.CLIMB)
            {
                this.inClimb = false;
                if (LoadMap.checkBlock(this.getTile(this.x, this.y)))
                {
                    this.y = this.y / LoadMap.wTile * LoadMap.wTile;
                    this.vy = 0;
                }
                else
                {
                    this.inAir = true;
                }
            }
        }
        else if (this.getTile(this.x, this.y - 1) != Tile.CLIMB && this.getTile(this.x, this.y) != Tile.CLIMB)
        {
            this.inClimb = false;
            this.inAir = !this.isOnGround();
        }
    }

    /// <summary>
    /// A character falling against a wall whose top is within its height hangs from that top.
    /// </summary>
    private void grabCliff(int xWall)
    {
        if (!this.inAir || this.vy < 0)
        {
            return;
        }
        int yTop = (this.y - 1) / LoadMap.wTile * LoadMap.wTile;
        if (yTop >= this.y - this.h && this.isWall(xWall, yTop) && !LoadMap.checkBlock(this.getTile(xWall, yTop - 1)))
        {
            this.inCliff = true;
            this.inAir = false;
            this.vy = 0;
            this.yCliff = yTop;
            this.y = yTop + this.h / 2;
        }
    }

    /// <summary>
    /// Begins an attack of a character made of parts; updateActionFire plays it.
    /// </summary>
    public virtual void setDataBeginSkill(MainSkill skill, mVector vec)
    {
        this.plashNow = new Plash(skill, this, vec);
        this.resetAction();
        this.setAction(MainObject.A_Attack, 0);
        this.inFire = true;
    }

    /// <summary>
    /// Shows a skill someone used from here at once. Objects that queue their skills override
    /// this.
    /// </summary>
    public virtual void addSkillFire(MainSkill skill, mVector vec)
    {
        GameScreen.addEffectSkill(skill, this, vec);
    }

    /// <summary>
    /// A scripted attack on obj with skillDefault, dealing dame. It starts only while this object
    /// is idle, and when delay is above 0 only every delay calls. canKill lets the hit finish obj;
    /// otherwise obj keeps at least 1 hp.
    /// </summary>
    public void setAtk_obj(MainObject obj, int delay, int dame, bool canKill)
    {
        if (obj == null || obj.isDie || this.isDie || this.skillDefault == null || this.plashNow != null || this.inFire)
        {
            return;
        }
        if (delay > 0)
        {
            this.tickAtk++;
            if (this.tickAtk < delay)
            {
                return;
            }
        }
        this.tickAtk = 0;
        MainObject.setDir_ObjFocus(obj, this);
        Object_Effect_Skill target = new Object_Effect_Skill(obj.ID, obj.typeObject);
        int hpCur = obj.hp - dame;
        if (hpCur <= 0)
        {
            if (canKill)
            {
                hpCur = 0;
                target.isSet_ObjDie = true;
            }
            else
            {
                hpCur = 1;
            }
        }
        target.setHP(obj.hp - hpCur, hpCur);
        mVector vec = new mVector("setAtk_obj");
        vec.addElement(target);
        this.skillDefault.x = obj.x;
        this.skillDefault.y = obj.y;
        this.setDataBeginSkill(this.skillDefault, vec);
    }

    /// <summary>
    /// Reports the player's own skill and its targets to the server.
    /// </summary>
    public void sendFire(MainSkill skill, mVector vec)
    {
        if (GameCanvas.currentScreen == GameCanvas.createCharScr || this.istestSkill)
        {
            return;
        }
        GlobalService.gI().player_attack(skill.idTemplate, vec);
    }

    /// <summary>
    /// A hit pushes the object dis pixels away from the attacker, unless a wall is there. Bosses
    /// and rooted monsters do not move.
    /// </summary>
    public void set_moveX_atked(int dis, MainObject objFire)
    {
        if (objFire == null || this.isDie || this.typeBoss == 2 || (this.typeObject == MainObject.TYPE_MONSTER && CatalogyMonster.isMon_DontMove_Tree(this.typeMove)))
        {
            return;
        }
        int step = (objFire.x < this.x) ? dis : (-dis);
        if (this.isNot_Check_Collides || !this.isWallAhead(this.x + step + ((step > 0) ? (this.w / 2) : (-this.w / 2))))
        {
            this.x += step;
        }
    }

    /// <summary>
    /// Per-tick upkeep shared by every object: the map it lives in, its chat
    /// bubbles, the bars easing toward hp and mp, its special effects, a rise from the ground,
    /// being pulled, a collect in progress and a revival waiting for a teleport to end.
    /// </summary>
    public virtual void update()
    {
        MainScreen screen = GameCanvas.currentScreen;
        if (screen != null && screen == GameCanvas.loadScr)
        {
            this.mapLoad = GameCanvas.mapLoading;
        }
        else if (screen != null && screen == GameCanvas.cutSceneScr)
        {
            this.mapLoad = GameCanvas.mapCutScene;
        }
        else
        {
            this.mapLoad = GameCanvas.loadmap;
        }
        this.updateChat(this.x + this.dx, this.y + this.dy - this.getHeightPaint() - this.yLech - 12);
        this.hpPaint = MainObject.easeTo(this.hpPaint, this.hp);
        this.mpPaint = MainObject.easeTo(this.mpPaint, this.mp);
        for (int i = 0; i < this.vecEffects_spec.size(); i++)
        {
            MainEffect eff = (MainEffect)this.vecEffects_spec.elementAt(i);
            eff.update();
            if (eff.isRemove)
            {
                this.vecEffects_spec.removeElement(eff);
                i--;
            }
        }
        if (this.inRespawn)
        {
            this.hRespawn += 2;
            this.yRep = -this.hRespawn;
            if (this.hRespawn >= this.h)
            {
                this.inRespawn = false;
                this.hRespawn = 0;
                this.yRep = 0;
            }
        }
        if (this.objHut != null && !this.isDie)
        {
            int d = this.objHut.x - this.x;
            if (CRes.abs(d) > 20)
            {
                this.x += (d > 0) ? 2 : (-2);
            }
        }
        if (this.isaddEffMove)
        {
            if (this.tickEffMove % 2 == 0)
            {
                GameScreen.addEffectEnd(this.typeEffMove, this.x, this.y, 1, this.Direction);
            }
            this.tickEffMove--;
            this.isaddEffMove = this.tickEffMove > 0;
        }
        if (this.objCollect != null)
        {
            this.updateCollect();
        }
        if (this.isHoiSinhVeLang && !this.inTeleport)
        {
            this.isHoiSinhVeLang = false;
            this.repspawn(this.hpHs);
        }
    }

    /// <summary>
    /// Halfway to the target each tick, snapping once within 2.
    /// </summary>
    private static int easeTo(int paint, int value)
    {
        paint = (paint + value) / 2;
        if (CRes.abs(paint - value) < 2)
        {
            paint = value;
        }
        return paint;
    }

    /// <summary>
    /// Height from the feet to the top of what is drawn: the sprite for sprite objects, a fixed
    /// height for characters made of parts.
    /// </summary>
    private int getHeightPaint()
    {
        return (this.mAction == null) ? MainObject.H_PERSON : this.h;
    }

    /// <summary>
    /// Keys drive only the local player, which overrides this.
    /// </summary>
    public virtual void updatekey()
    {
    }

    /// <summary>
    /// Turns strChatPopup into a bubble, keeps the bubbles over (x, y) and drops the chat bubble
    /// once it has run out.
    /// </summary>
    public void updateChat(int x, int y)
    {
        if (this.strChatPopup != null)
        {
            this.addChat(this.strChatPopup, null, this.timeChat);
            this.strChatPopup = null;
            this.timeChat = 0;
        }
        if (this.chat != null)
        {
            this.chat.update();
            this.chat.updatePos(x, y);
            if (this.chat.setOff())
            {
                this.chat = null;
            }
        }
        if (this.chatAuto != null)
        {
            this.chatAuto.update();
            this.chatAuto.updatePos(x, (this.chat == null) ? y : (y - this.chat.h - 16));
        }
    }

    /// <summary>
    /// Shows a chat bubble for seconds (0 lets its length decide), with an optional picture.
    /// </summary>
    public void addChat(string str, mImage img, int seconds)
    {
        this.chat = new PopupChat();
        this.chat.setChat(str, img, seconds);
        this.chat.updatePos(this.x, this.y - this.getHeightPaint() - this.yLech - 12);
    }

    /// <summary>
    /// A chat bubble that lists items under its text.
    /// </summary>
    public void addChat_Item(string str, mVector vecItem, int seconds)
    {
        this.chat = new PopupChat();
        this.chat.setChatItem(str, vecItem, seconds);
        this.chat.updatePos(this.x, this.y - this.getHeightPaint() - this.yLech - 12);
    }

    /// <summary>
    /// Seconds the bubble made from the next strChatPopup stays up.
    /// </summary>
    public void setTimeChat(int second)
    {
        this.timeChat = second;
    }

    /// <summary>
    /// A seller's shop sign: a bubble that stays up while the text is not empty.
    /// </summary>
    public void setStrChatSell(string str)
    {
        this.strSellChat = str;
        if (str.Equals(string.Empty))
        {
            this.chatAuto = null;
            return;
        }
        this.chatAuto = new PopupChat();
        this.chatAuto.setChat(str, null, -1);
    }

    /// <summary>
    /// Sets hp (type 0) or mp (type 1). Hp at 0 or below waits for the death the next hit starts.
    /// </summary>
    public void setHp_Mp(sbyte type, int value)
    {
        if (type == 0)
        {
            this.hp = (value < 0) ? 0 : value;
            if (this.hp == 0 && !this.isDie)
            {
                this.waitfordie = true;
            }
        }
        else
        {
            this.mp = (value < 0) ? 0 : value;
        }
    }

    /// <summary>
    /// Brings up the hp bar: the monster bar on the screen for a monster, and the small bar over
    /// the object for three seconds.
    /// </summary>
    public void setShowHp()
    {
        if (this.typeObject == MainObject.TYPE_MONSTER && GameScreen.infoGame != null)
        {
            GameScreen.infoGame.set_HPMon(this);
        }
        this.timeShowHp = GameCanvas.timeNow + 3000;
    }

    /// <summary>
    /// The name colour of a monster: the colour the server marked it with, or its own.
    /// </summary>
    public int setColorNameMonster()
    {
        return (this.typeColorHP > 0) ? this.typeColorHP : this.colorName;
    }

    /// <summary>
    /// PK side from the server (-1 none).
    /// </summary>
    public void setpkEff(sbyte pkEff)
    {
        this.typePK = pkEff;
    }

    public void setFriend()
    {
        this.isFriend = false;
        for (int i = 0; i < Player.vecFriend.size(); i++)
        {
            MainObject friend = (MainObject)Player.vecFriend.elementAt(i);
            if (friend != null && friend.ID == this.ID)
            {
                this.isFriend = true;
                return;
            }
        }
    }

    /// <summary>
    /// Quest marker of an NPC from the player's quests that name it: one to hand in comes first,
    /// then one to take, then one under way.
    /// </summary>
    public void setTypeQuest()
    {
        this.typeQuest = 0;
        if (this.typeObject != MainObject.TYPE_NPC)
        {
            return;
        }
        for (int i = 0; i < Player.vecQuest.size(); i++)
        {
            MainQuest quest = (MainQuest)Player.vecQuest.elementAt(i);
            if (quest == null || quest.idNPC != this.idCatNPC)
            {
                continue;
            }
            if (quest.statusQuest == 2)
            {
                this.typeQuest = 2;
                return;
            }
            if (quest.statusQuest == 0)
            {
                this.typeQuest = 1;
            }
            else if (quest.statusQuest == 1 && this.typeQuest == 0)
            {
                this.typeQuest = 3;
            }
        }
    }

    public void setGemGiaoTiep(short gem)
    {
        this.gemGiaoTiep = gem;
    }

    public void setIsCollect(bool isCollect)
    {
        this.isCollect = isCollect;
    }

    /// <summary>
    /// The player starts (or stops) collecting obj for time milliseconds; the bar is drawn over
    /// the player. Moving, getting hit or dying cancels it.
    /// </summary>
    public void setIncollect(bool isIn, int time, MainObject obj)
    {
        this.isPaint_collectBar = isIn;
        this.objCollect = isIn ? obj : null;
        this.timeBeginCollect = GameCanvas.timeNow;
        this.timeEndCollect = GameCanvas.timeNow + time;
    }

    private void updateCollect()
    {
        MainObject obj = this.objCollect;
        if (this.isDie || this.vx != 0 || this.inAir || this.inClimb || this.Action == MainObject.A_GET_HIT || obj.returnAction())
        {
            this.setIncollect(false, 0, null);
            obj.sent_Collect(1);
        }
        else if (GameCanvas.timeNow >= this.timeEndCollect)
        {
            this.setIncollect(false, 0, null);
            obj.sent_Collect(2);
        }
    }

    /// <summary>
    /// Collect of this object: 0 started, 1 cancelled, 2 finished. The object keeps its bar up
    /// while being collected.
    /// </summary>
    public virtual void sent_Collect(sbyte type)
    {
        this.isPaint_collectBar = type == 0;
    }

    /// <summary>
    /// Puts on this object its own copy of a special effect the server sent for several
    /// objects, carrying the hp this object loses.
    /// </summary>
    public void addEffectSpec(Effect_Spec eff, int hpLost, int hpCur)
    {
        this.addEffectSpec(eff.typeEffect, eff.objFire, eff.timeEff, hpLost, hpCur, eff.vec_ObjBeFire, eff.xSet, eff.ySet);
    }

    /// <summary>
    /// Starts a special effect of the given type on this object. An effect of the same type
    /// already on it is dropped first.
    /// </summary>
    public void addEffectSpec(int type, MainObject objFire, short time, int hpLost, int hpCur, mVector vec, int xset, int yset)
    {
        for (int i = 0; i < this.vecEffects_spec.size(); i++)
        {
            MainEffect old = (MainEffect)this.vecEffects_spec.elementAt(i);
            if (old.typeEffect == type)
            {
                this.vecEffects_spec.removeElement(old);
                i--;
            }
        }
        Effect_Spec spec = new Effect_Spec(type, objFire, this, time, vec, xset, yset);
        spec.setInfo(hpLost, hpCur);
        this.vecEffects_spec.addElement(spec);
    }

    /// <summary>
    /// Ends the special effect of that type, letting it play its ending.
    /// </summary>
    public void removeEffectSpec(short type)
    {
        for (int i = 0; i < this.vecEffects_spec.size(); i++)
        {
            MainEffect eff = (MainEffect)this.vecEffects_spec.elementAt(i);
            if (eff.typeEffect == type)
            {
                eff.removeEff();
            }
        }
    }

    /// <summary>
    /// Effects drawn behind the object (any level other than 0).
    /// </summary>
    public void paintEffSpec_Behind(mGraphics g)
    {
        this.paintEffSpec(g, false);
    }

    /// <summary>
    /// Effects drawn over the object (level 0).
    /// </summary>
    public void paintEffSpec_Front(mGraphics g)
    {
        this.paintEffSpec(g, true);
    }

    private void paintEffSpec(mGraphics g, bool isFront)
    {
        if (!this.isPaint || this.inTeleport || this.checkTangHinh_not_Me())
        {
            return;
        }
        for (int i = 0; i < this.vecEffects_spec.size(); i++)
        {
            MainEffect eff = (MainEffect)this.vecEffects_spec.elementAt(i);
            if ((eff.levelPaint == 0) == isFront)
            {
                eff.paint(g);
            }
        }
    }

    /// <summary>
    /// Rebuilds the aura icons from the aura flags, in the order Bua, Cung, Kiem, Gay.
    /// </summary>
    public void addVecEff()
    {
        this.vecEffAura.removeAllElements();
        bool[] auras = new bool[] { this.isAura_Bua, this.isAura_Cung, this.isAura_Kiem, this.isAura_Gay };
        for (int i = 0; i < auras.Length; i++)
        {
            if (auras[i])
            {
                Point point = new Point();
                point.frame = i;
                this.vecEffAura.addElement(point);
            }
        }
    }

    /// <summary>
    /// Knocked to the ground by a stomp: can't act until isReset_biStun_nam.
    /// </summary>
    public void isSet_biStun_nam()
    {
        this.isStunNam = true;
        this.vx = 0;
    }

    public void isReset_biStun_nam()
    {
        this.isStunNam = false;
    }

    /// <summary>
    /// Pulled toward objFire, two pixels a tick, until isReset_bihut.
    /// </summary>
    public void isSet_bihut(MainObject objFire)
    {
        this.objHut = objFire;
        this.vx = 0;
    }

    public void isReset_bihut()
    {
        this.objHut = null;
    }

    /// <summary>
    /// Kicked away to (x, y).
    /// </summary>
    public void isSet_bidavang(int x, int y)
    {
        if (this.isDie || this.typeBoss == 2)
        {
            return;
        }
        this.x = x;
        this.y = y;
        this.vx = 0;
        this.vy = 0;
    }

    /// <summary>
    /// Server effect attached to the object: drawn from the effect image idEff, nLan times
    /// through (0 or less keeps it until removeDataEff). Effects tied to a skill (idEffSkill of 0
    /// or more) are drawn over the object (level 0), the others under it. A Point serves as the
    /// record: id, fraImgEff, levelPaint, f the ticks shown and maxframe the number of runs.
    /// </summary>
    public void addDataEff(short idEff, int idEffSkill, sbyte nLan)
    {
        this.removeDataEff(idEff);
        Point point = new Point();
        point.id = idEff;
        point.fraImgEff = new FrameImage(idEff);
        point.levelPaint = (idEffSkill >= 0) ? 0 : 1;
        point.maxframe = nLan;
        this.vecDataEff.addElement(point);
    }

    public void removeDataEff(short idEff)
    {
        for (int i = 0; i < this.vecDataEff.size(); i++)
        {
            Point point = (Point)this.vecDataEff.elementAt(i);
            if (point.id == idEff)
            {
                this.vecDataEff.removeElementAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Draws the server effects that go under the object, with their feet at (x, y).
    /// </summary>
    public void paintBottomDataEff(mGraphics g, int x, int y, int dir)
    {
        this.paintDataEff(g, x, y, dir, false);
    }

    /// <summary>
    /// Draws the server effects that go over the object and moves every effect on a frame.
    /// </summary>
    public void paintTopDataEff(mGraphics g, int x, int y, int dir)
    {
        this.paintDataEff(g, x, y, dir, true);
        for (int i = 0; i < this.vecDataEff.size(); i++)
        {
            Point point = (Point)this.vecDataEff.elementAt(i);
            point.f++;
            FrameImage fra = point.fraImgEff;
            if (fra.imgFrame != null && point.maxframe > 0 && point.f / 2 >= fra.nFrame * point.maxframe)
            {
                this.vecDataEff.removeElementAt(i);
                i--;
            }
        }
    }

    private void paintDataEff(mGraphics g, int x, int y, int dir, bool isTop)
    {
        for (int i = 0; i < this.vecDataEff.size(); i++)
        {
            Point point = (Point)this.vecDataEff.elementAt(i);
            FrameImage fra = point.fraImgEff;
            if ((point.levelPaint == 0) == isTop && fra.imgFrame != null)
            {
                fra.drawFrameEffectSkill(point.f / 2 % fra.nFrame, x, y, dir, mGraphics.BOTTOM | mGraphics.HCENTER, g);
            }
        }
    }

    /// <summary>
    /// Dies: hp 0, the attack and the movement stop, and the death action starts.
    /// </summary>
    public virtual void beginDie()
    {
        this.resetAction();
        this.plashNow = null;
        this.inFire = false;
        this.isDie = true;
        this.waitfordie = false;
        this.hp = 0;
        this.inClimb = false;
        this.inCliff = false;
        this.setAction(MainObject.A_Die, 0);
        this.frame = MainObject.F_DIE;
    }

    /// <summary>
    /// Comes back to life with hpObj (a negative value means full hp) and rises out of the
    /// ground.
    /// </summary>
    public virtual void repspawn(int hpObj)
    {
        this.isDie = false;
        this.waitfordie = false;
        this.hp = (hpObj < 0) ? this.maxHp : hpObj;
        if (this.hp > this.maxHp)
        {
            this.maxHp = this.hp;
        }
        this.hpPaint = this.hp;
        this.resetAction();
        this.inRespawn = true;
        this.hRespawn = 0;
        this.yRep = 0;
    }

    /// <summary>
    /// A monster added with typeAdd 0 or more appears by rising out of the ground.
    /// </summary>
    public void set_repspawn(sbyte typeAdd)
    {
        if (typeAdd >= 0)
        {
            this.inRespawn = true;
            this.hRespawn = 0;
            this.yRep = 0;
        }
    }

    /// <summary>
    /// Clears what a fight left: the hurt action, the speed and the focus.
    /// </summary>
    public virtual void resetGetHit()
    {
        this.f = 0;
        this.vx = 0;
        this.vy = 0;
        this.obj_focus = null;
        this.setAction(this.reAct, 0);
    }

    /// <summary>
    /// From now on the server moves this monster; it idles around its anchor.
    /// </summary>
    public virtual void setMonServerMove()
    {
        this.isMonAutoMove = true;
        this.xStand = this.xAnchor;
        this.yStand = this.yAnchor;
    }

    /// <summary>
    /// Gets on (or off) a mount: effect image mountId, played through the width frames listed in
    /// arrMount. The speed follows.
    /// </summary>
    public void setMount(bool isMount, short mountId, sbyte width, sbyte[] arrMount)
    {
        this.isMount = isMount;
        this.fraMount = (isMount && width > 0) ? new FrameImage(mountId) : null;
        this.arrMount = arrMount;
        this.vMax = this.setSpeed();
    }

    /// <summary>
    /// Part ids of a character made of parts; -1 leaves a part out.
    /// </summary>
    public void setPart(short head, short cloak, short body, short weapon, short hat, short hair)
    {
        this.head = head;
        this.cloak = cloak;
        this.body = body;
        this.weapon = weapon;
        this.hat = hat;
        this.hair = hair;
    }

    /// <summary>
    /// Parts from text: "head,cloak,body,weapon,hat,hair"; an empty field counts as 0.
    /// </summary>
    public virtual void setPartString(string strPart)
    {
        if (strPart == null || strPart.Equals(string.Empty))
        {
            return;
        }
        string[] array = CRes.split(strPart, ",", 0);
        if (array.Length < 6)
        {
            return;
        }
        short[] parts = new short[6];
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i] = array[i].Equals(string.Empty) ? (short)0 : short.Parse(array[i]);
        }
        this.setPart(parts[0], parts[1], parts[2], parts[3], parts[4], parts[5]);
    }

    /// <summary>
    /// Talking to the object: keys and taps are cleared and the player turns to it.
    /// </summary>
    public virtual void Giaotiep()
    {
        GameCanvas.clearAll();
        if (GameScreen.player != null && GameScreen.player != this)
        {
            MainObject.setDir_ObjFocus(this, GameScreen.player);
        }
    }

    /// <summary>
    /// Asks the server for this NPC's talk.
    /// </summary>
    public void GiaotiepNPC()
    {
        GlobalService.gI().giaotiepNPC((short)this.idCatNPC, this.ID);
    }

    /// <summary>
    /// The menu for another player: information, duel, friend, private chat, and its shop while
    /// it sells; clan invitations go both ways depending on who has a clan.
    /// </summary>
    public void GiaotiepOtherPlayer()
    {
        GameScreen game = GameCanvas.game;
        mVector vecCmd = new mVector("GiaotiepOtherPlayer");
        vecCmd.addElement(game.cmdPlayerInfo);
        vecCmd.addElement(game.cmdPVPrequest);
        if (!this.isFriend)
        {
            vecCmd.addElement(game.cmdAddFriend);
        }
        vecCmd.addElement(game.cmdChatInbox);
        if (this.isChatSell)
        {
            vecCmd.addElement(game.cmdOpenPlayerShop);
        }
        MainClan myClan = GameScreen.player.clan;
        if (myClan != null && this.clan == null)
        {
            vecCmd.addElement(game.cmdClanrequest);
        }
        else if (myClan == null && this.clan != null)
        {
            vecCmd.addElement(game.cmdClanXinvao);
        }
        GameCanvas.menu.startAt(vecCmd, 2, this.name, true);
    }

    /// <summary>
    /// Tapping the object: the player walks over to it.
    /// </summary>
    public virtual void setTouchPoint()
    {
        GameScreen.player.setAutoMove(this.x, this.y);
    }

    /// <summary>
    /// The player used hotkey value on this object: 10 talks to it, a skill hits it.
    /// </summary>
    public virtual void setFireObject(int value)
    {
        if (value == Player.indexGiaoTiep)
        {
            this.Giaotiep();
        }
        else
        {
            GameScreen.player.beginPlayerFire(value);
        }
    }

    /// <summary>
    /// Shared drawing of every object: while the player collects something, the collect bar over
    /// its head.
    /// </summary>
    public virtual void paint(mGraphics g)
    {
        if (this.objCollect == null || !this.isPaint_collectBar)
        {
            return;
        }
        int wBar = 30;
        int xBar = this.x - wBar / 2;
        int yBar = this.y - this.getHeightPaint() - this.yLech - 20;
        long total = this.timeEndCollect - this.timeBeginCollect;
        int wFill = (total <= 0) ? wBar : (int)((GameCanvas.timeNow - this.timeBeginCollect) * wBar / total);
        g.setColor(AvMain.color_black);
        g.fillRect(xBar - 1, yBar - 1, wBar + 2, 5);
        g.setColor(AvMain.color_yellow);
        g.fillRect(xBar, yBar, System.Math.Min(wFill, wBar), 3);
    }

    /// <summary>
    /// Draws a character made of parts where it stands, with its mount, its server effects, its
    /// hp bar and, for a colour of 0 or more, its name in that colour.
    /// </summary>
    public void paintPlayer(mGraphics g, int color)
    {
        if (!this.isPaint || this.inTeleport || this.checkTangHinh_not_Me())
        {
            return;
        }
        if (!this.isNotSetScreen && !GameScreen.setIsInScreen(this.x - MainObject.H_PERSON / 2, this.y - MainObject.H_PERSON, MainObject.H_PERSON, MainObject.H_PERSON))
        {
            return;
        }
        int xp = this.x + this.dx + (sbyte)this.xLechSKill;
        int yp = this.y + this.dy;
        if (this.isMount && this.fraMount != null && this.fraMount.imgFrame != null && this.arrMount != null && this.arrMount.Length > 0)
        {
            int idx = this.arrMount[(GameCanvas.gameTick / 3) % this.arrMount.Length];
            this.fraMount.drawFrame(idx, xp, yp, this.Direction, mGraphics.BOTTOM | mGraphics.HCENTER, g);
            yp -= this.fraMount.frameHeight / 2;
        }
        this.paintBottomDataEff(g, xp, yp, this.Direction);
        this.paintBody(g, xp, yp, this.frame, this.Direction, this.isShowHat, true, this.isPaintWeapon);
        if (this.frame <= 1 && MainObject.fraChopmat != null && MainObject.fraChopmat.imgFrame != null && (GameCanvas.gameTick + this.ID) % 60 < 3)
        {
            sbyte[] headInfo = MainObject.CharInfo[this.frame][mPart.head];
            int xEye = xp + ((this.Direction == 2) ? (-headInfo[1] - 2) : (headInfo[1] + 2));
            MainObject.fraChopmat.drawFrame(0, xEye, yp + headInfo[2] - 6, this.Direction, mGraphics.BOTTOM | mGraphics.HCENTER, g);
        }
        this.paintTopDataEff(g, xp, yp, this.Direction);
        if (!this.me)
        {
            this.paintHp(g);
        }
        if (color >= 0)
        {
            this.paintName(g, color);
        }
    }

    /// <summary>
    /// Draws the parts of frame fr with the feet at (x, y), facing dir. The hat, cloak and weapon
    /// can be left out.
    /// </summary>
    private void paintBody(mGraphics g, int x, int y, int fr, int dir, bool isHat, bool isCloak, bool isWeapon)
    {
        for (int i = 0; i < MainObject.mPartOrder.Length; i++)
        {
            int type = MainObject.mPartOrder[i];
            if ((type == mPart.hat && !isHat) || (type == mPart.cloak && !isCloak) || (type == mPart.weapon && !isWeapon))
            {
                continue;
            }
            sbyte[] info = MainObject.CharInfo[fr][type];
            this.paintPart(g, type, fr, x + ((dir == 2) ? (-info[1]) : info[1]), y + info[2], dir);
        }
    }

    /// <summary>
    /// Draws the image of this object's part of that type in frame fr, bottom centre at (x, y).
    /// </summary>
    private void paintPart(mGraphics g, int type, int fr, int x, int y, int dir)
    {
        int idImage = this.getId_img(fr, type);
        if (idImage >= 0)
        {
            SmallImage.drawSmallImage(g, idImage, x, y, (dir == 2) ? 2 : 0, mGraphics.BOTTOM | mGraphics.HCENTER);
        }
    }

    private int getPartId(int type)
    {
        switch (type)
        {
            case mPart.head:
                return this.head;
            case mPart.cloak:
                return this.cloak;
            case mPart.body:
                return this.body;
            case mPart.weapon:
                return this.weapon;
            case mPart.hat:
                return this.hat;
            default:
                return this.hair;
        }
    }

    /// <summary>
    /// The small image id of this object's part of that type in frame fr, or -1 when the part
    /// is unset or its data has not arrived: a thrown weapon is drawn with it.
    /// </summary>
    public int getId_img(int fr, int type)
    {
        int idPart = this.getPartId(type);
        if (idPart < 0 || idPart >= CharPartInfo.parts.Length || CharPartInfo.parts[idPart] == null || CharPartInfo.parts[idPart].type != type)
        {
            return -1;
        }
        return mPart.getId_img(idPart, fr, type);
    }

    /// <summary>
    /// The character standing, for portraits and lists: paintFashion adds the hat and the cloak,
    /// paintStineHouse the weapon.
    /// </summary>
    public void paintCharShow(mGraphics g, int x, int y, int dir, bool paintFashion, bool paintStineHouse)
    {
        this.paintBody(g, x, y, 0, dir, paintFashion, paintFashion, paintStineHouse);
    }

    /// <summary>
    /// Only the head, hair and hat of frame fr, with the bottom of the head at (x, y).
    /// </summary>
    public void paintHead(mGraphics g, int x, int y, int dir, int fr)
    {
        sbyte[] headInfo = MainObject.CharInfo[fr][mPart.head];
        sbyte[] types = new sbyte[] { mPart.head, mPart.hair, mPart.hat };
        for (int i = 0; i < types.Length; i++)
        {
            sbyte[] info = MainObject.CharInfo[fr][types[i]];
            int dxPart = info[1] - headInfo[1];
            this.paintPart(g, types[i], fr, x + ((dir == 2) ? (-dxPart) : dxPart), y + info[2] - headInfo[2], dir);
        }
    }

    /// <summary>
    /// The portrait in the guide panel: a character made of parts standing at its bottom left.
    /// NPCs and quest objects draw their picture over it.
    /// </summary>
    public virtual void paintBigAvatar(mGraphics g, int x, int y)
    {
        this.paintBody(g, x + 20, y, 0, 0, true, true, true);
    }

    /// <summary>
    /// The name over the object in color: the clan tag first, the PK flag to its left, and above
    /// it the quest marker and the NPC's board. Names that overlap others are left out unless the
    /// object is in focus.
    /// </summary>
    public void paintName(mGraphics g, int color)
    {
        if (this.isPileName && GameScreen.objFocus != this)
        {
            return;
        }
        int yName = this.y + this.dy - this.getHeightPaint() - this.yLech - ((this.isLechName ? 12 : 0) + (this.isMount ? 18 : 0)) - 10;
        this.paintname_xy(g, this.x + this.dx, yName, color);
        if (this.typePK >= 0 && this.typeObject == MainObject.TYPE_PLAYER && MainObject.hasFrame(AvMain.fraPk, this.typePK * 3 + 2))
        {
            int wName = AvMain.setTextColor(color, 2).getWidth(this.getNameShow());
            AvMain.fraPk.drawFrame(this.typePK * 3 + GameCanvas.gameTick / 4 % 3, this.x + this.dx - wName / 2 - 8, yName + 5, 0, mGraphics.VCENTER | mGraphics.HCENTER, g);
        }
        int yIcon = yName - 2;
        if (this.typeQuest > 0 && MainObject.hasFrame(AvMain.fraQuest, this.typeQuest - 1))
        {
            AvMain.fraQuest.drawFrame(this.typeQuest - 1, this.x + this.dx, yIcon, 0, mGraphics.BOTTOM | mGraphics.HCENTER, g);
            yIcon -= AvMain.fraQuest.frameHeight;
        }
        if (this.iconBoard > -1 && MainObject.hasFrame(AvMain.fraIconNpc, this.iconBoard))
        {
            AvMain.fraIconNpc.drawFrame(this.iconBoard, this.x + this.dx, yIcon, 0, mGraphics.BOTTOM | mGraphics.HCENTER, g);
        }
    }

    /// <summary>
    /// Whether the image strip has loaded and holds that frame.
    /// </summary>
    private static bool hasFrame(FrameImage fra, int frame)
    {
        return fra != null && fra.imgFrame != null && frame < fra.nFrame;
    }

    /// <summary>
    /// Name and clan tag as shown, followed by the id when isShowId is on.
    /// </summary>
    private string getNameShow()
    {
        string text = (this.clan != null) ? ("[" + this.clan.shortName + "] " + this.name) : this.name;
        return MainObject.isShowId ? (text + " " + this.ID) : text;
    }

    /// <summary>
    /// The name, centred on x with its top at y, in color with a dark border.
    /// </summary>
    public void paintname_xy(mGraphics g, int x, int y, int color)
    {
        AvMain.setTextColor(color, 2).drawString_border(g, this.getNameShow(), x, y, 2, mFont.tahoma_small_black);
    }

    /// <summary>
    /// A small hp bar over the object after it was hit, or while it is in focus.
    /// </summary>
    public void paintHp(mGraphics g)
    {
        if (!this.isPaintHp || this.isDie || this.maxHp <= 0 || (GameCanvas.timeNow > this.timeShowHp && GameScreen.objFocus != this))
        {
            return;
        }
        int wBar = 24;
        int xBar = this.x + this.dx - wBar / 2;
        int yBar = this.y + this.dy - this.getHeightPaint() - 4;
        int wFill = this.hpPaint * wBar / this.maxHp;
        g.setColor(AvMain.color_black);
        g.fillRect(xBar - 1, yBar - 1, wBar + 2, 4);
        g.setColor(AvMain.color_red);
        g.fillRect(xBar, yBar, System.Math.Max(0, System.Math.Min(wFill, wBar)), 2);
    }
}
