/// <summary>
/// Base of every effect the effect lists run: skill effects, their special follow-ups, hit and
/// end effects, weather and damage numbers. It holds the shared state (position, speed, target,
/// frame counters, images, particle lists) and the flight shapes the skills are built from:
/// arrows, thrown weapons, homing shots, lightning, arcs, falling weapons and smoke. Angles are
/// whole degrees as CRes gives them, 0 pointing right and 90 down; CRes.sin and CRes.cos are
/// scaled by 1000. An effect whose firer faces right has dir 2 (and dir_nguoc 0); images face left
/// and are mirrored by transform 2.
/// </summary>
public class MainEffect
{
    public int x;

    public int y;

    /// <summary>
    /// Spare coordinates: a second point, or x and y kept scaled by 1000, as each effect needs.
    /// </summary>
    public int x1000;

    public int y1000;

    public int toX;

    public int toY;

    public float vx;

    public int vy;

    public int vMax;

    public int vx1000;

    public int vy1000;

    public int xplus;

    public int yplus;

    public int xEffBegin;

    public int xSet;

    public int ySet;

    public int yO;

    public int w;

    /// <summary>
    /// Age in updates; most effects count it from -1 or 0.
    /// </summary>
    public int f;

    public int frame;

    public int fRemove;

    public int fMove;

    public int ftam;

    public int fSpeed;

    /// <summary>
    /// A counter of the effect's own; the multi-target arrow and the thrown weapon keep in it the
    /// index of the target in vec_ObjBeFire they are flying to.
    /// </summary>
    public int t;

    public int numDot;

    public int dir;

    public int dir_nguoc;

    public int dir_paint;

    public int dir_throw;

    public int idir;

    /// <summary>
    /// 0 draws the effect over the objects (high list), anything else under them (low list).
    /// </summary>
    public int levelPaint;

    public int typeEffect;

    public int id;

    public bool isRemove;

    public bool isAdd_SubEff;

    public bool isAdd_SpecATK;

    public bool isAddHP;

    public bool isEff;

    public bool isNonTarget;

    public bool isUpdateHp;

    public MainObject objFire;

    public MainObject obj_BeFire;

    public MainObject obj_Tam;

    /// <summary>
    /// The targets as Object_Effect_Skill entries (id, type and the HP the hit takes).
    /// </summary>
    public mVector vec_ObjBeFire;

    public mVector VecEff = new mVector("MainEffect VecEff");

    public mVector VecSubEff = new mVector("MainEffect VecSubEff");

    public FrameImage fraImgEff;

    public FrameImage fraImgSubEff;

    public FrameImage fraImgSub2Eff;

    public FrameImage fraImgSub3Eff;

    public MainImage mainImg;

    /// <summary>
    /// Flight angle of an arrow or homing shot, in degrees.
    /// </summary>
    public int gocT_Arc;

    public int rangeSkill;

    /// <summary>
    /// Number of hits a skill's damage is shown in; each shows hpLost / n_dame_show.
    /// </summary>
    public int n_dame_show = 1;

    public int idSmallImage = -1;

    public int idSmallImage2 = -1;

    public short idEndeff = -1;

    /// <summary>
    /// Thrown weapon: 0 while it flies to its targets, 1 while it flies back to the thrower.
    /// </summary>
    public int stt_Throw_weapon;

    public int dx_throw;

    public int dy_throw;

    public int dx_weapon;

    public int dy_weapon;

    /// <summary>
    /// The path of an arc shot (create_shoot_arc), index 0 the landing point.
    /// </summary>
    public int[] xDot;

    public int[] yDot;

    /// <summary>
    /// A small circle round a point of the arc (set_shoot_arc2).
    /// </summary>
    public int[] xDot2;

    public int[] yDot2;

    /// <summary>
    /// Arrow sheets hold three images, pointing right (0 degrees), 22.5 and 45 degrees. The 16
    /// flight directions, 22.5 degrees apart clockwise from right, are drawn from image
    /// mImageArrow[d] turned by J2ME transform mXoayArrow[d].
    /// </summary>
    public static int[] mImageArrow = new int[] { 0, 1, 2, 1, 0, 1, 2, 1, 0, 1, 2, 1, 0, 1, 2, 1 };

    public static int[] mXoayArrow = new int[] { 0, 0, 0, 4, 5, 5, 5, 2, 2, 3, 3, 7, 6, 6, 6, 1 };

    /// <summary>
    /// Transforms a spinning weapon steps through, a quarter turn each update: clockwise when it
    /// flies right, and mirrored turning the other way when it flies left.
    /// </summary>
    private static int[] spinRight = new int[] { 0, 5, 3, 6 };

    private static int[] spinLeft = new int[] { 2, 4, 1, 7 };

    /// <summary>
    /// Points in the path of create_shoot_arc.
    /// </summary>
    private const int ARC_DOTS = 10;

    public virtual void update()
    {
        this.f++;
    }

    /// <summary>
    /// Draws the current frame of fraImgEff at (x, y), two updates a frame.
    /// </summary>
    public virtual void paint(mGraphics g)
    {
        if (this.fraImgEff != null)
        {
            this.fraImgEff.drawFrameEffectSkill(this.f / 2 % this.fraImgEff.nFrame, this.x, this.y, this.dir, 33, g);
        }
    }

    /// <summary>
    /// Draws the effect when it belongs to paint level lvPaint.
    /// </summary>
    public virtual void paint_lvPaint(mGraphics g, sbyte lvPaint)
    {
        if (this.levelPaint == lvPaint)
        {
            this.paint(g);
        }
    }

    public virtual void removeEff()
    {
        this.isRemove = true;
    }

    /// <summary>
    /// Plays the hit reaction of the target.
    /// </summary>
    public virtual void setgetHit()
    {
        if (this.obj_BeFire != null)
        {
            this.obj_BeFire.setAction(3, 13);
        }
    }

    /// <summary>
    /// Shows the damage of one target, then marks it hit so it is not shown again.
    /// </summary>
    public virtual void setshowHp(Object_Effect_Skill objEff)
    {
        this.AddNumAndEffPlus(objEff);
        objEff.set_getHit(this.n_dame_show);
    }

    public virtual void AddNumAndEffPlus(mVector vec)
    {
        if (vec == null)
        {
            return;
        }
        for (int i = 0; i < vec.size(); i++)
        {
            this.AddNumAndEffPlus((Object_Effect_Skill)vec.elementAt(i));
        }
    }

    /// <summary>
    /// Shows the bonus effects and the damage number of one target not yet hit, lowers its HP to
    /// what the server sent (a share of hpLost per hit when n_dame_show is above 1) and starts
    /// its death when the hit killed it.
    /// </summary>
    public virtual void AddNumAndEffPlus(Object_Effect_Skill objEff)
    {
        if (objEff == null || objEff.isSet_GetHit)
        {
            return;
        }
        MainObject obj = MainObject.get_Object(objEff.id, objEff.typeObj);
        if (obj == null || obj.isRemove || obj.isStop)
        {
            return;
        }
        Effect_Skill.setAddEffPlus(objEff, obj, this.objFire);
        if (objEff.hpLost > 0)
        {
            int lost = this.n_dame_show > 1 ? objEff.hpLost / this.n_dame_show : objEff.hpLost;
            if (objEff.hpCur < obj.hp)
            {
                obj.setHp_Mp(0, this.n_dame_show > 1 ? obj.hp - lost : objEff.hpCur);
            }
            obj.setShowHp();
            GameScreen.addEffectNum(string.Empty + lost, obj.x, obj.y + obj.dy - obj.h, (sbyte)(obj.me ? 5 : 1));
        }
        Effect_Skill.setObjDie(objEff);
    }

    /// <summary>
    /// Takes the damage the server sent for a skill the local player already started: each entry
    /// of vec gives its HP and bonus effects to this effect's entry of the same target, or joins
    /// the targets when the effect has none for it. The numbers then show when the effect hits.
    /// </summary>
    public void replaceHP(mVector vec)
    {
        if (vec == null)
        {
            return;
        }
        if (this.vec_ObjBeFire == null)
        {
            this.vec_ObjBeFire = vec;
            return;
        }
        for (int i = 0; i < vec.size(); i++)
        {
            Object_Effect_Skill src = (Object_Effect_Skill)vec.elementAt(i);
            Object_Effect_Skill dst = Object_Effect_Skill.getObj_Eff(this.vec_ObjBeFire, src.id, src.typeObj);
            if (dst == null)
            {
                this.vec_ObjBeFire.addElement(src);
                continue;
            }
            dst.setHP(src.hpLost, src.hpCur);
            dst.isSet_ObjDie = src.isSet_ObjDie;
            dst.specSkill_iSkill = src.specSkill_iSkill;
            dst.mEffTypePlus = src.mEffTypePlus;
            dst.mEff_HP_Plus = src.mEff_HP_Plus;
            dst.mEff_Time_Plus = src.mEff_Time_Plus;
            dst.effSPec = src.effSPec;
        }
    }

    /// <summary>
    /// The arrow frame (0..15) of a flight angle: the nearest of the 16 directions.
    /// </summary>
    public static int setFrameAngle(int angle)
    {
        return (CRes.fixangle(angle) * 2 + 22) / 45 % 16;
    }

    /// <summary>
    /// Aims the effect from (x, y) at speed v: at the middle of obj's body, or at (toX, toY) when
    /// obj is null. Sets vMax to v, the angle, the step (vx, vy) and the arrow frame.
    /// </summary>
    public void create_Arrow(int v, MainObject obj)
    {
        if (obj != null)
        {
            this.toX = obj.x;
            this.toY = obj.y + obj.dy - obj.h / 2;
        }
        this.vMax = v;
        this.aimAt(v);
        this.frame = MainEffect.setFrameAngle(this.gocT_Arc);
    }

    /// <summary>
    /// Aims point p at speed v, at the middle of obj's body or at (p.toX, p.toY) when obj is null.
    /// With isEndEff, p's frame becomes the arrow frame of its flight; otherwise p keeps its own.
    /// </summary>
    public void create_Arrow(int v, MainObject obj, bool isEndEff, Point p)
    {
        if (obj != null)
        {
            p.toX = obj.x;
            p.toY = obj.y + obj.dy - obj.h / 2;
        }
        p.create_Arrow(v);
        if (isEndEff)
        {
            p.frame = MainEffect.setFrameAngle(p.gocT_Arc);
        }
    }

    /// <summary>
    /// Draws an arrow-sheet image flying in direction frame (from setFrameAngle) at (x, y).
    /// isPaintBlack is passed false by every caller; the images have no dark version.
    /// </summary>
    public void paint_Arrow(mGraphics g, FrameImage fra, int frame, int x, int y, int anchor, bool isPaintBlack)
    {
        if (fra == null)
        {
            return;
        }
        int d = frame % MainEffect.mImageArrow.Length;
        fra.drawFrameEffectSkill(MainEffect.mImageArrow[d], x, y, MainEffect.mXoayArrow[d], anchor, g);
    }

    /// <summary>
    /// Arrow that hits the targets one after another: aims at speed v at the first live target of
    /// vec_ObjBeFire from index t (the caller sets t to 0).
    /// </summary>
    public void create_Arrow_multi_Target(int v)
    {
        MainObject obj = this.nextTarget();
        this.create_Arrow(v, obj != null ? obj : this.obj_BeFire);
    }

    /// <summary>
    /// Flies the multi-target arrow to (toX, toY) once f reaches fMove. On arrival it plays end
    /// effect idEndEff (none for -1), hits target t, and turns to the next live target; after the
    /// last one the effect ends.
    /// </summary>
    public void update_Arrow_multi_Target(int toX, int toY, int fMove, int idEndEff)
    {
        this.moveTo_xy(toX, toY, fMove, -1);
        if (this.x != toX || this.y != toY)
        {
            return;
        }
        if (idEndEff != -1)
        {
            GameScreen.addEffectEnd(idEndEff, this.x, this.y, 0, this.dir);
        }
        this.hitTarget(this.t);
        this.t++;
        MainObject next = this.nextTarget();
        if (next == null)
        {
            this.removeEff();
        }
        else
        {
            this.create_Arrow(this.vMax, next);
        }
    }

    /// <summary>
    /// One step of (vx, vy) toward (toX, toY), not before f reaches fMove (-1: at once), landing on
    /// it exactly. With an end effect (idEndEff not -1), arriving plays it there and ends the
    /// effect, which applies the hit; with -1 the caller handles the arrival.
    /// </summary>
    public void moveTo_xy(int toX, int toY, int fMove, int idEndEff)
    {
        if (this.f < fMove)
        {
            return;
        }
        this.x = Point.stepTo(this.x, toX, (int)this.vx);
        this.y = Point.stepTo(this.y, toY, this.vy);
        if (idEndEff != -1 && this.x == toX && this.y == toY)
        {
            GameScreen.addEffectEnd(idEndEff, this.x, this.y, 0, this.dir);
            this.removeEff();
        }
    }

    /// <summary>
    /// The same step for point p, not before p.f reaches fMove; arriving plays end effect
    /// idEndEff there (none for -1).
    /// </summary>
    public void moveTo_xy(int toX, int toY, int fMove, int idEndEff, Point p)
    {
        if (p.f < fMove)
        {
            return;
        }
        p.x = Point.stepTo(p.x, toX, (int)p.vx);
        p.y = Point.stepTo(p.y, toY, (int)p.vy);
        if (idEndEff != -1 && p.x == toX && p.y == toY)
        {
            GameScreen.addEffectEnd(idEndEff, p.x, p.y, 0, this.dir);
        }
    }

    /// <summary>
    /// Steps point p across only, by p.vx, landing on toX exactly.
    /// </summary>
    public void moveTo_x(int toX, Point p)
    {
        p.x = Point.stepTo(p.x, toX, (int)p.vx);
    }

    /// <summary>
    /// Sets out to fall (or fly) in a straight line to (toX, toY) in nFrame updates; moveTo_xy
    /// then does the steps.
    /// </summary>
    public void create_Speed_Time(int nFrame, int toX, int toY)
    {
        this.toX = toX;
        this.toY = toY;
        if (nFrame < 1)
        {
            nFrame = 1;
        }
        this.vx = MainEffect.divUp(toX - this.x, nFrame);
        this.vy = MainEffect.divUp(toY - this.y, nFrame);
    }

    /// <summary>
    /// Throws the firer's weapon (thrower objFire) at speed v at the first live target of
    /// vec_ObjBeFire, or at obj_BeFire. throw_weapon_to_vecObj then flies it.
    /// </summary>
    public void create_Throw_Weapon(int v, MainObject objFire)
    {
        this.t = 0;
        MainObject obj = this.nextTarget();
        this.create_Arrow(v, obj != null ? obj : this.obj_BeFire);
        this.stt_Throw_weapon = 0;
        this.dir_throw = objFire.Direction == 0 ? 2 : 0;
    }

    /// <summary>
    /// Flies the spinning weapon (small image idImage) to obj_BeFire. On arrival it plays end
    /// effect idEffHit there; with isHit it also shows the target's damage; then with isBack the
    /// weapon flies back to the thrower before the effect ends, otherwise the effect ends there.
    /// </summary>
    public void throw_weapon_to_Obj(int idImage, int idEffHit, bool isBack, bool isHit)
    {
        if (!this.throwArrives(idImage, idEffHit))
        {
            return;
        }
        if (isHit && this.obj_BeFire != null && this.vec_ObjBeFire != null)
        {
            this.obj_BeFire.setAction(3, 14);
            Object_Effect_Skill objEff = Object_Effect_Skill.getObj_Eff(this.vec_ObjBeFire, this.obj_BeFire.ID, this.obj_BeFire.typeObject);
            if (objEff != null)
            {
                this.setshowHp(objEff);
            }
        }
        this.endThrow(isBack);
    }

    /// <summary>
    /// Spins the weapon (small image idImage) on its way out or back; true when it has just
    /// reached (toX, toY), where end effect idEffHit then plays.
    /// </summary>
    private bool throwArrives(int idImage, int idEffHit)
    {
        this.idSmallImage = idImage;
        this.spinWeapon();
        if (this.stt_Throw_weapon != 0)
        {
            this.flyBack();
            return false;
        }
        this.moveTo_xy(this.toX, this.toY, this.fMove, -1);
        if (this.x != this.toX || this.y != this.toY)
        {
            return false;
        }
        GameScreen.addEffectEnd(idEffHit, this.x, this.y, 0, this.dir_throw);
        return true;
    }

    /// <summary>
    /// As throw_weapon_to_Obj, but the weapon visits every live target of vec_ObjBeFire in turn
    /// (index t) before it comes back or the effect ends.
    /// </summary>
    public void throw_weapon_to_vecObj(int idImage, int idEffHit, bool isBack, bool isHit)
    {
        if (!this.throwArrives(idImage, idEffHit))
        {
            return;
        }
        if (isHit)
        {
            this.hitTarget(this.t);
        }
        this.t++;
        MainObject next = this.nextTarget();
        if (next != null)
        {
            this.aimAtBody(next);
        }
        else
        {
            this.endThrow(isBack);
        }
    }

    /// <summary>
    /// Draws the spinning weapon, centred on (x, y), and the swish of fraImgSubEff over it.
    /// </summary>
    public void paint_throw_weapon(mGraphics g)
    {
        if (this.idSmallImage == -1)
        {
            return;
        }
        SmallImage.drawSmallImage(g, this.idSmallImage, this.x + this.dx_weapon, this.y + this.dy_weapon, this.dir, 0);
        if (this.fraImgSubEff != null)
        {
            this.fraImgSubEff.drawFrame(this.frame, this.x + this.dx_throw, this.y + this.dy_throw, this.dir_throw, g);
        }
    }

    /// <summary>
    /// Homing shot aimed at obj_BeFire (or (toX, toY)): it leaves (x, y) 30 degrees off the
    /// straight line, lifted on the side the firer faces, or at a random angle up to 60 degrees
    /// off with isRandom. vMax is the number of updates (counted in f) it has to reach the target.
    /// </summary>
    public void createDanFocus(bool isRandom, MainObject objFire)
    {
        if (this.obj_BeFire != null)
        {
            this.toX = this.obj_BeFire.x;
            this.toY = this.obj_BeFire.y + this.obj_BeFire.dy - this.obj_BeFire.h / 2;
        }
        int aim = CRes.angle(this.toX - this.x, this.toY - this.y);
        int tilt = objFire != null && objFire.Direction != 0 ? 30 : -30;
        this.gocT_Arc = CRes.fixangle(aim + (isRandom ? CRes.random_Am_0(61) : tilt));
        int left = this.vMax - this.f < 1 ? 1 : this.vMax - this.f;
        int speed = CRes.distance(this.x, this.y, this.toX, this.toY) / left;
        this.vx = CRes.cos(this.gocT_Arc) * speed / 1000;
        this.vy = CRes.sin(this.gocT_Arc) * speed / 1000;
    }

    /// <summary>
    /// Homing shot for point p (its target is set later): p's age restarts at 0 and it leaves
    /// upward and forward (as the effect faces), spread index * 30 degrees, or at random up to 45
    /// degrees with isRandom. p.vMax is the number of updates it has to reach its target.
    /// </summary>
    public void createDanFocus(bool isRandom, int index, Point p)
    {
        p.f = 0;
        bool isRight = this.dir == 2;
        int spread = isRandom ? CRes.random_Am_0(46) : index * 30;
        p.gocT_Arc = CRes.fixangle(isRight ? 315 + spread : 225 - spread);
    }

    /// <summary>
    /// One update of the homing shot toward the middle of obj_BeFire (or (toX, toY)): from f =
    /// fStart on it turns toward the target, at a speed that brings it there by f = vMax. On
    /// arrival f jumps to fRemove, so the effect ends on the next update.
    /// </summary>
    public void updateAngleXP(int fStart)
    {
        if (this.obj_BeFire != null)
        {
            this.toX = this.obj_BeFire.x;
            this.toY = this.obj_BeFire.y + this.obj_BeFire.dy - this.obj_BeFire.h / 2;
        }
        int sx;
        int sy;
        if (MainEffect.stepHoming(this.x, this.y, this.toX, this.toY, this.vMax - this.f, this.f >= fStart, ref this.gocT_Arc, out sx, out sy))
        {
            this.x = this.toX;
            this.y = this.toY;
            this.f = this.fRemove;
            return;
        }
        this.vx = sx;
        this.vy = sy;
        this.x += sx;
        this.y += sy;
    }

    /// <summary>
    /// The same for point p homing on focus (or on (p.toX, p.toY) when focus is null), counted in
    /// p.f against p.vMax; on arrival p.f jumps to p.fRe.
    /// </summary>
    public void updateAngleXP(int fStart, MainObject focus, Point p)
    {
        if (focus != null)
        {
            p.toX = focus.x;
            p.toY = focus.y + focus.dy - focus.h / 2;
        }
        int sx;
        int sy;
        if (MainEffect.stepHoming(p.x, p.y, p.toX, p.toY, p.vMax - p.f, p.f >= fStart, ref p.gocT_Arc, out sx, out sy))
        {
            p.x = p.toX;
            p.y = p.toY;
            p.f = p.fRe;
            return;
        }
        p.vx = sx;
        p.vy = sy;
        p.x += sx;
        p.y += sy;
    }

    /// <summary>
    /// Lightning bolt from (x0, y0) to (x1, y1), in place of the one before: corners about range/2
    /// pixels apart zigzag up to range/4 pixels off the line (VecEff), and with isBranch a short
    /// fork leaves it (VecSubEff).
    /// </summary>
    public void createLighting(int x0, int y0, int x1, int y1, bool isBranch, int range)
    {
        Point.makeLighting(this.VecEff, this.VecSubEff, x0, y0, x1, y1, isBranch, range);
    }

    /// <summary>
    /// Draws the bolt of createLighting in color, with a core of color2.
    /// </summary>
    public void paintLighting(mGraphics g, int color, int color2)
    {
        Point.drawLighting(g, this.VecEff, this.VecSubEff, color, color2);
    }

    /// <summary>
    /// Lobbed path from (x0, y0) to (x1, y1) in xDot/yDot: ARC_DOTS points, index 0 the landing
    /// point and the last index the launch point, rising a third of the distance across (plus 20
    /// pixels) above the straight line at the middle.
    /// </summary>
    public void create_shoot_arc(int x0, int y0, int x1, int y1)
    {
        int last = MainEffect.ARC_DOTS - 1;
        int top = CRes.abs(x1 - x0) / 3 + 20;
        this.xDot = new int[MainEffect.ARC_DOTS];
        this.yDot = new int[MainEffect.ARC_DOTS];
        for (int i = 0; i < MainEffect.ARC_DOTS; i++)
        {
            // k counts the steps from the launch point.
            int k = last - i;
            this.xDot[i] = x0 + (x1 - x0) * k / last;
            this.yDot[i] = y0 + (y1 - y0) * k / last - 4 * top * k * (last - k) / (last * last);
        }
    }

    /// <summary>
    /// n points on a circle of radius r round (cx, cy) in xDot2/yDot2, the first at angle goc and
    /// the rest clockwise; a shot that steps one point each update goes round in n updates, which
    /// is left in vMax.
    /// </summary>
    public void set_shoot_arc2(int n, int cx, int cy, int r, int goc)
    {
        this.xDot2 = new int[n];
        this.yDot2 = new int[n];
        for (int i = 0; i < n; i++)
        {
            int angle = goc + i * 360 / n;
            this.xDot2[i] = cx + CRes.cos(angle) * r / 1000;
            this.yDot2[i] = cy + CRes.sin(angle) * r / 1000;
        }
        this.vMax = n;
    }

    /// <summary>
    /// Every interval updates (as f counts) adds end effect type at (x, y) to VecSubEff, the
    /// trail of the effect, and runs the trail one update, dropping the pieces that ended.
    /// </summary>
    public void addSubEffect(int type, int x, int y, int interval, int levelPaint, int dir)
    {
        for (int i = this.VecSubEff.size() - 1; i >= 0; i--)
        {
            MainEffect eff = (MainEffect)this.VecSubEff.elementAt(i);
            eff.update();
            if (eff.isRemove)
            {
                this.VecSubEff.removeElementAt(i);
            }
        }
        if (interval <= 0 || this.f % interval == 0)
        {
            this.VecSubEff.addElement(new Effect_End(type, x, y, levelPaint, dir));
        }
    }

    public void paintSubEffect(mGraphics g)
    {
        for (int i = 0; i < this.VecSubEff.size(); i++)
        {
            MainEffect eff = (MainEffect)this.VecSubEff.elementAt(i);
            if (!eff.isRemove)
            {
                eff.paint(g);
            }
        }
    }

    /// <summary>
    /// Judgment from the sky: fra repeated from (x, y) up past the top of the camera, and the
    /// strike sub on the ground at (x, y); both two updates a frame.
    /// </summary>
    public void paint_Magic_Judgment(mGraphics g, FrameImage fra, int x, int y, FrameImage sub)
    {
        if (fra != null)
        {
            int count = (y - MainScreen.cameraMain.yCam) / fra.frameHeight + 1;
            for (int i = 0; i < count; i++)
            {
                fra.drawFrameEffectSkill((this.f / 2 + i) % fra.nFrame, x, y - i * fra.frameHeight, 0, 33, g);
            }
        }
        if (sub != null)
        {
            sub.drawFrameEffectSkill(this.f / 2 % sub.nFrame, x, y, 0, 33, g);
        }
    }

    /// <summary>
    /// The elephant blows three ice shards from its trunk at the middle of obj_BeFire, four
    /// updates apart; they are points of VecEff.
    /// </summary>
    public void createElephantShootIce(MainObject objFire)
    {
        int side = objFire.Direction == 0 ? 1 : -1;
        for (int i = 0; i < 3; i++)
        {
            Point shard = new Point(objFire.x + side * objFire.w / 2, objFire.y + objFire.dy - objFire.h / 2);
            shard.toX = this.obj_BeFire.x + CRes.random_Am_0(8);
            shard.toY = this.obj_BeFire.y + this.obj_BeFire.dy - this.obj_BeFire.h / 2 + CRes.random_Am_0(8);
            shard.create_Arrow(10);
            shard.ftam = i * 4;
            this.VecEff.addElement(shard);
        }
    }

    /// <summary>
    /// Flies each shard once its delay (ftam) is over; a shard that lands bursts into end effect
    /// 106 and leaves VecEff. After fRemove the shards still flying are dropped. The caller ends
    /// the effect once VecEff is empty.
    /// </summary>
    public void updateElephantShootIce()
    {
        for (int i = 0; i < this.VecEff.size(); i++)
        {
            Point shard = (Point)this.VecEff.elementAt(i);
            shard.f++;
            if (shard.f <= shard.ftam)
            {
                continue;
            }
            shard.moveTo_xy(shard.toX, shard.toY);
            if (shard.x == shard.toX && shard.y == shard.toY)
            {
                GameScreen.addEffectEnd(106, shard.x, shard.y, 0, this.dir);
                this.VecEff.removeElementAt(i);
                i--;
            }
        }
        if (this.f > this.fRemove)
        {
            this.VecEff.removeAllElements();
        }
    }

    public void paintElephantShootIce(mGraphics g, FrameImage fra)
    {
        if (fra == null)
        {
            return;
        }
        for (int i = 0; i < this.VecEff.size(); i++)
        {
            Point shard = (Point)this.VecEff.elementAt(i);
            if (shard.f > shard.ftam)
            {
                fra.drawFrameEffectSkill(shard.f / 2 % fra.nFrame, shard.x, shard.y, shard.vx > 0 ? 2 : 0, 3, g);
            }
        }
    }

    /// <summary>
    /// The witch fires one ball from her hand (objFire) at the middle of obj_BeFire, a little
    /// spread; it bursts into end effect idEndEff on arrival. Balls are points of VecEff.
    /// </summary>
    public void createWitchShootBall(MainObject objFire, int idEndEff)
    {
        int side = objFire.Direction == 0 ? 1 : -1;
        Point ball = new Point(objFire.x + side * 12, objFire.y + objFire.dy - objFire.h / 2);
        ball.toX = this.obj_BeFire.x + CRes.random_Am_0(10);
        ball.toY = this.obj_BeFire.y + this.obj_BeFire.dy - this.obj_BeFire.h / 2 + CRes.random_Am_0(10);
        ball.id = (short)idEndEff;
        ball.create_Arrow(9);
        this.VecEff.addElement(ball);
    }

    /// <summary>
    /// Flies the balls; a ball that lands bursts, makes the target flinch and leaves VecEff. The
    /// effect ends when no ball is left after fRemove.
    /// </summary>
    public void updateWitchShootBall()
    {
        for (int i = 0; i < this.VecEff.size(); i++)
        {
            Point ball = (Point)this.VecEff.elementAt(i);
            ball.f++;
            ball.moveTo_xy(ball.toX, ball.toY);
            if (ball.x == ball.toX && ball.y == ball.toY)
            {
                GameScreen.addEffectEnd(ball.id, ball.x, ball.y, 0, this.dir);
                if (this.obj_BeFire != null)
                {
                    this.obj_BeFire.setAction(3, 15);
                }
                this.VecEff.removeElementAt(i);
                i--;
            }
        }
        if (this.VecEff.size() == 0 && this.f > this.fRemove)
        {
            this.removeEff();
        }
    }

    public void paintWitchShootBall(mGraphics g, FrameImage fra)
    {
        if (fra == null)
        {
            return;
        }
        for (int i = 0; i < this.VecEff.size(); i++)
        {
            Point ball = (Point)this.VecEff.elementAt(i);
            fra.drawFrameEffectSkill(ball.f / 2 % fra.nFrame, ball.x, ball.y, ball.vx > 0 ? 2 : 0, 3, g);
        }
    }

    /// <summary>
    /// Smoke over an area: n puffs leave (x, y), spread evenly over range degrees round straight
    /// up, at speed vMax = speed. Puffs are points of VecEff kept scaled by 1000.
    /// </summary>
    public void set_smoke_aoe(int n, int range, int speed)
    {
        this.vMax = speed;
        for (int i = 0; i < n; i++)
        {
            int angle = n > 1 ? 270 - range / 2 + i * range / (n - 1) : 270;
            this.VecEff.addElement(new Point(this.x * 1000, this.y * 1000, CRes.fixangle(angle)));
        }
    }

    /// <summary>
    /// Puffs drift out while vMax, which drops by one every third update, is above 0; then each
    /// plays its frames through once, two updates a frame. The effect ends at fRemove.
    /// </summary>
    public void update_eff_smoke_aoe()
    {
        for (int i = 0; i < this.VecEff.size(); i++)
        {
            Point puff = (Point)this.VecEff.elementAt(i);
            if (this.vMax > 0)
            {
                puff.x += CRes.cos(puff.goc) * this.vMax;
                puff.y += CRes.sin(puff.goc) * this.vMax;
            }
            else if (this.fraImgEff != null && puff.frame < this.fraImgEff.nFrame - 1 && this.f % 2 == 0)
            {
                puff.frame++;
            }
        }
        if (this.vMax > 0 && this.f % 3 == 0)
        {
            this.vMax--;
        }
        if (this.f >= this.fRemove)
        {
            this.removeEff();
        }
    }

    /// <summary>
    /// Sets the angle toward (toX, toY) and a step (vx, vy) of v pixels along it.
    /// </summary>
    private void aimAt(int v)
    {
        this.gocT_Arc = CRes.angle(this.toX - this.x, this.toY - this.y);
        this.vx = CRes.cos(this.gocT_Arc) * v / 1000;
        this.vy = CRes.sin(this.gocT_Arc) * v / 1000;
    }

    private void aimAtBody(MainObject obj)
    {
        this.toX = obj.x;
        this.toY = obj.y + obj.dy - obj.h / 2;
        this.aimAt(this.vMax);
    }

    /// <summary>
    /// The first live target of vec_ObjBeFire from index t on, t moved to it; null when none is
    /// left.
    /// </summary>
    private MainObject nextTarget()
    {
        if (this.vec_ObjBeFire == null)
        {
            return null;
        }
        for (; this.t < this.vec_ObjBeFire.size(); this.t++)
        {
            MainObject obj = Object_Effect_Skill.getMainObj(this.vec_ObjBeFire, this.t);
            if (obj != null)
            {
                return obj;
            }
        }
        return null;
    }

    /// <summary>
    /// Target i of vec_ObjBeFire flinches and shows its damage.
    /// </summary>
    private void hitTarget(int i)
    {
        if (this.vec_ObjBeFire == null || i >= this.vec_ObjBeFire.size())
        {
            return;
        }
        Object_Effect_Skill objEff = (Object_Effect_Skill)this.vec_ObjBeFire.elementAt(i);
        MainObject obj = Object_Effect_Skill.getMainObj(this.vec_ObjBeFire, i);
        if (obj != null)
        {
            obj.setAction(3, 14);
            this.setshowHp(objEff);
        }
    }

    /// <summary>
    /// A quarter turn of the thrown weapon: its transform, the offsets that keep it centred on
    /// (x, y) (the image's sides swap when it lies on its side), and the next swish frame.
    /// </summary>
    private void spinWeapon()
    {
        this.idir = (this.idir + 1) % 4;
        bool isRight = this.vx >= 0;
        this.dir = isRight ? MainEffect.spinRight[this.idir] : MainEffect.spinLeft[this.idir];
        this.dir_throw = isRight ? 2 : 0;
        if (this.idSmallImage >= 0)
        {
            mImage img = ObjectData.getImageAll(ObjectData.IMAGE_TYPE_CHAR_PART, (short)this.idSmallImage, ObjectData.hashImageCharPart).img;
            if (img != null)
            {
                bool isTurned = this.dir >= 4;
                this.dx_weapon = -(isTurned ? img.getHeight() : img.getWidth()) / 2;
                this.dy_weapon = -(isTurned ? img.getWidth() : img.getHeight()) / 2;
            }
        }
        if (this.fraImgSubEff != null)
        {
            this.frame = this.f % this.fraImgSubEff.nFrame;
            this.dx_throw = -this.fraImgSubEff.frameWidth / 2;
            this.dy_throw = -this.fraImgSubEff.frameHeight / 2;
        }
    }

    private void endThrow(bool isBack)
    {
        if (isBack && this.objFire != null)
        {
            this.stt_Throw_weapon = 1;
        }
        else
        {
            this.removeEff();
        }
    }

    /// <summary>
    /// The weapon flies back to the thrower's hand, following it, and the effect ends there.
    /// </summary>
    private void flyBack()
    {
        this.aimAtBody(this.objFire);
        this.moveTo_xy(this.toX, this.toY, -1, -1);
        if (this.x == this.toX && this.y == this.toY)
        {
            this.removeEff();
        }
    }

    /// <summary>
    /// One update of a homing shot at (x, y) flying at angle goc toward (toX, toY) with left
    /// updates of its budget. When isTurn it turns halfway to the target each update (straight
    /// at it for the last three); its speed covers the distance in the updates left. Returns true
    /// when it arrives; otherwise (sx, sy) is the step to take.
    /// </summary>
    private static bool stepHoming(int x, int y, int toX, int toY, int left, bool isTurn, ref int goc, out int sx, out int sy)
    {
        sx = 0;
        sy = 0;
        int dist = CRes.distance(x, y, toX, toY);
        if (left <= 1 || dist <= 2)
        {
            return true;
        }
        if (isTurn)
        {
            int aim = CRes.angle(toX - x, toY - y);
            int diff = CRes.fixangle(aim - goc + 180) - 180;
            goc = left <= 3 ? aim : CRes.fixangle(goc + diff / 2);
        }
        int speed = dist / left < 2 ? 2 : dist / left;
        sx = CRes.cos(goc) * speed / 1000;
        sy = CRes.sin(goc) * speed / 1000;
        return false;
    }

    /// <summary>
    /// d / n rounded away from zero.
    /// </summary>
    private static int divUp(int d, int n)
    {
        return d >= 0 ? (d + n - 1) / n : -((-d + n - 1) / n);
    }
}
