/// <summary>
/// Runs one skill effect from setup to removal. The constructor stores the caster, the target list
/// and an optional start point. set_New_Effect then places the effect from the caster or that
/// point, picks the main target, and calls setSkillTarget or setSkillNonTarget, which set the
/// timers (f, fMove, fRemove, ftam), the images and the Point particles in VecEff according to
/// typeEffect. The counter f starts at -1 and each update() call raises it, then dispatches to
/// updateTarget or updateNontarget depending on whether obj_BeFire is null; paint() picks its
/// branch the same way, so the setup, update and paint branches of a type must stay in step. Damage
/// display goes through removeEff, set_objHP_butnot_removeEff and setshowHp into AddNumAndEffPlus,
/// which reads the Object_Effect_Skill entries of vec_ObjBeFire and skips entries already flagged
/// isSet_GetHit. Several boss types keep running until isAdd_SpecATK turns true or, when
/// isUpdateRemove is set, until removeEff has been called twice.
/// </summary>
public class Effect_Skill : MainEffect {
    /// <summary>
    /// Each constant is a typeEffect value. The switches in this class test the literal numbers,
    /// not these names, so editing a constant here moves no behaviour; the two must be kept in step
    /// by hand.
    /// </summary>
    public const short wind_slash = 5;

    public const short thunder_shock = 6;

    public const short throwing_axe = 4;

    /// <summary>
    /// In most switches a base id and two variant ids share one branch, for example 1 with 52 and
    /// 53, or 7 with 54 and 55. Inside that branch the variants mostly differ in the images and end
    /// effects chosen.
    /// </summary>
    public const short arrow_bancung = 1;

    public const short arrow_banhonloan = 7;

    public const short arrow_ngudoctien = 8;

    public const short arrow_tanghinh = 9;

    public const short arrow_maiphuc = 10;

    public const short arrow_phitien = 52;

    public const short arrow_luctien = 53;

    public const short arrow_kynangbaccao = 54;

    public const short arrow_tamdoc = 55;

    public const short arrow_hoadoctien = 56;

    public const short arrow_bangdoctien = 57;

    public const short arrow_tanghinh_tangsatthuong = 58;

    public const short arrow_tanghinh_hoiphucnangluong = 59;

    public const short arrow_muaphitien = 60;

    public const short arrow_amsat = 61;

    /// <summary>
    /// In the switches the axe ids form the groups 11/85/86, 12/89/90, 13/91/92 and 87/88/93, while
    /// 0, 83 and 84 share the short melee branch with 2, 62 and 63.
    /// </summary>
    public const short axe_bocui = 0;

    public const short axe_hoalong = 93;

    public const short axe_dongtho = 11;

    public const short axe_nguoituongda = 12;

    public const short axe_cunensonthan = 13;

    public const short axe_riubac = 83;

    public const short axe_riulua = 84;

    public const short axe_choangvang = 85;

    public const short axe_riudianguc = 86;

    public const short axe_banhxelua = 87;

    public const short axe_matdatchetchoc = 88;

    public const short axe_nguoituongda_phatno = 89;

    public const short axe_nguoituongda_bungchay = 90;

    public const short axe_cunensonthan_nangcap = 91;

    public const short axe_cunensonthan_riuphanno = 92;

    /// <summary>
    /// Staff ids form the groups 3/73/74, 14/75/76, 15/77/78, 16/79/80 and 17/81/82; type 78 is
    /// also the single value that getIdEffSpec maps to a spec id.
    /// </summary>
    public const short staff_chuongphep = 3;

    public const short staff_songchuong = 14;

    public const short staff_quacaudien = 15;

    public const short staff_tutruong = 16;

    public const short staff_phanset = 17;

    public const short staff_bongngusac = 73;

    public const short staff_giaiphong = 74;

    public const short staff_tamchuong = 75;

    public const short staff_phapthuat = 76;

    public const short staff_causet = 77;

    public const short staff_tichtu = 78;

    public const short staff_tutruong_khoahoiphuc = 79;

    public const short staff_tutruong_hieuunghoiphuc = 80;

    public const short staff_phanset_baosam = 81;

    public const short staff_phanset_samchop = 82;

    /// <summary>
    /// Sword ids form the groups 18/64/65, 19/67, 20/68/69 and 21/70/72, while 66 has its own
    /// setup, update and paint branches.
    /// </summary>
    public const short sword_chemkiem = 2;

    public const short sword_loankiem = 19;

    public const short sword_xuyenthung = 18;

    public const short sword_banggioi = 20;

    public const short sword_guomthanbi = 21;

    public const short sword_xuathon = 62;

    public const short sword_kiembang = 63;

    public const short sword_kiemkhi = 64;

    public const short sword_baoho = 65;

    public const short sword_hoitu = 66;

    public const short sword_mattrang = 67;

    public const short sword_handoc = 68;

    public const short sword_khacchesinhluc = 69;

    public const short sword_thantoc = 70;

    public const short sword_quybang = 72;

    /// <summary>
    /// Ids from 22 upward belong to monster and boss attacks. Most have one case each in
    /// setSkillTarget, updateTarget and paintTarget, and the boss ones are also repeated in the
    /// non-target switches.
    /// </summary>
    public const short chicken_ball_shoot = 22;

    public const short witch_shoot_ball = 23;

    public const short horse_stabbed = 24;

    public const short monster_shoot_purple = 24;

    public const short monster_shoot_blue = 25;

    public const short monster_shoot_black = 26;

    public const short monster_shoot_green = 27;

    public const short monster_hit_green = 28;

    public const short monster_hit_red = 29;

    public const short monster_hit_tri_red = 30;

    public const short monster_hit_tri_blue = 31;

    public const short monster_fly_hit = 32;

    public const short monster_fly_tri_hit = 33;

    public const short boss_shoot_seed = 34;

    public const short boss_shoot_root = 35;

    public const short monster_hit_eff_96 = 36;

    public const short monster_hit_eff_97 = 37;

    public const short monster_hit_eff_98 = 38;

    public const short monster_hit_eff_99 = 39;

    public const short monster_smoke_blue = 40;

    public const short monster_smoke_red = 41;

    public const short monster_smoke_green = 42;

    public const short monster_smoke_yellow = 43;

    public const short monster_hit_eff_104 = 44;

    public const short monster_hit_eff_94 = 45;

    public const short monster_hit_eff_101 = 46;

    public const short monster_hit_eff_103 = 47;

    public const short monster_hit_eff_109 = 48;

    public const short monster_hit_eff_115 = 49;

    public const short monster_hit_eff_102 = 50;

    public const short boss_rock_fall = 51;

    public const short monster_hit_eff_78 = 94;

    public const short horse_thunder = 95;

    public const short elephant_shoot_wind = 96;

    public const short elephant_attack_with_hose = 97;

    public const short test_skill = 98;

    public const short xerath3 = 100;

    public const short monster_bubble_pink = 101;

    public const short monster_bubble_cyan = 102;

    public const short monster_bubble_green = 103;

    public const short monster_bubble_blue = 104;

    public const short monster_hit_eff_107 = 105;

    public const short monster_hit_eff_108 = 106;

    public const short monster_hit_eff_24 = 107;

    public const short monster_hit_eff_124 = 108;

    public const short monster_hit_eff_125 = 109;

    public const short monster_hit_eff_126 = 110;

    public const short boss_peck = 111;

    public const short boss_flamethrower = 112;

    public const short monster_hit_eff_118 = 113;

    public const short monster_hit_eff_119 = 114;

    public const short monster_hit_eff_127 = 115;

    public const short monster_hit_eff_120 = 116;

    public const short monster_hit_eff_112 = 117;

    public const short monster_hit_eff_114 = 118;

    public const short boss_snail_bomb = 119;

    public const short boss_voi_damchan = 120;

    public const short boss_ga_phunlua = 121;

    public const short boss_ngua_set = 122;

    public const short boss_ngua_gioAoe = 123;

    public const short boss_ngua_kick = 124;

    public const short boss_ngua_gio = 125;

    public const short boss_quyrong_phunlua = 126;

    public const short boss_quyrong_luaChay = 127;

    public const short boss_quyrong_baolua = 128;

    public const short boss_quyrong_thienthach = 129;

    public const short monster_hit_eff_21 = 130;

    public const short monster_hit_eff_212 = 131;

    public const short boss_rua_bite = 132;

    public const short boss_rua_iceBeam = 133;

    public const short boss_giaolong_hit = 134;

    public const short boss_giaolong_spec = 135;

    public const short monster_nemchuoi = 136;

    public const short boss_khi_nemchuoi = 137;

    public const short boss_khi_nokhi = 138;

    public const short boss_khi_khicon = 139;

    public const short monster_atk_physic = 140;

    public const short boss_motmat_shoot_green = 141;

    public const short boss_motmat_damchan = 142;

    /// <summary>
    /// These ids do not fit an sbyte but do fit a short. They are matched only by the 1001 to 1003
    /// cases of the target-side switches and by setSoundSkill, which leaves the sound id at -1 for
    /// them.
    /// </summary>
    public const short boss_soitinh_baytoi = 1001;

    public const short boss_soitinh_hutmau = 1002;

    public const short boss_soitinh_buffdam = 1003;

    /// <summary>
    /// Ground line found by set_sword_guomthanbi: the first y below the target at which isBlock
    /// reports solid. It is the height of that type's ground effects and the bottom edge of its
    /// paint clip. It stays -1 if no solid pixel is met within MotherCanvas.h.
    /// </summary>
    private int yStand = -1;

    /// <summary>
    /// Updates per animation frame. Most paint branches draw frame (f / n_frame_paint) % nFrame, so
    /// with 3 and a 4-frame image, f = 7 shows frame 2 and f = 12 wraps back to frame 0. Several
    /// setups size fRemove as nFrame * n_frame_paint so that one loop plays before removal.
    /// </summary>
    private int n_frame_paint;

    private int xStand;

    /// <summary>
    /// Start offsets chosen by setDx_Dy from the caster's facing and added to the start point in
    /// set_New_Effect. Types 116, 46 and 47 later reuse them as a per-update velocity, and type 35
    /// uses them to build both of its endpoints.
    /// </summary>
    private int dx_Skill;

    /// <summary>
    /// Vertical start offset from setDx_Dy, for example -7 for types 1, 7 and 52 to 55.
    /// set_boss_snail_bomb overwrites it with 10, and set_boss_khi_khicon places each particle at
    /// objFire.y + dy_Skill, which is -25 for type 139.
    /// </summary>
    private int dy_Skill;

    /// <summary>
    /// Deadline in GameCanvas.timeNow units for the snail bomb. While isUpdateRemove holds it is
    /// moved to timeNow + 500 on every update; after that it stays fixed, so the shake, wind-up and
    /// blast phases are all timed from it.
    /// </summary>
    private long timeCreate;

    /// <summary>
    /// MonsterWalk that the snail bomb draws instead of an image. It is created in
    /// set_boss_snail_bomb, moved in upd_boss_snail_bomb and painted in pnt_boss_snail_bomb.
    /// </summary>
    private MainObject mon;

    /// <summary>
    /// When true, removeEff does not end the effect; it resets f to 0 and clears this flag instead.
    /// set_boss_snail_bomb, set_boss_quyrong_luachay, set_boss_quyrong_baolua and
    /// set_boss_giaolong_spec set it, so the first removeEff call only ends their looping phase and
    /// a later call removes them.
    /// </summary>
    private bool isUpdateRemove;

    /// <summary>
    /// Frame sequence indexed by a particle's own counter. set_boss_voi_damchan replaces it with 17
    /// entries that hold each image frame for four updates, and set_boss_snail_bomb replaces it
    /// with four entries.
    /// </summary>
    public sbyte[] nFrame = new sbyte[10];

    /// <summary>
    /// Static table whose first row is empty and whose other rows each hold three shorts.
    /// </summary>
    public static short[][] arrInfoEff = new short[][] {
            new short[0],
            new short[] { 50, 36, 5 },
            new short[] { 22, 22, 4 },
            new short[] { 14, 14, 4 },
            new short[] { 29, 27, 4 },
            new short[] { 15, 14, 4 },
            new short[] { 26, 26, 4 },
            new short[] { 17, 17, 3 },
            new short[] { 13, 13, 4 },
            new short[] { 28, 24, 6 },
            new short[] { 17, 17, 3 },
            new short[] { 13, 13, 4 },
            new short[] { 28, 24, 6 },
            new short[] { 26, 26, 4 },
            new short[] { 50, 36, 5 },
            new short[] { 26, 26, 4 },
            new short[] { 19, 19, 6 },
            new short[] { 13, 13, 4 },
            new short[] { 27, 27, 6 },
            new short[] { 19, 19, 6 },
            new short[] { 13, 13, 4 },
            new short[] { 26, 26, 4 },
            new short[] { 27, 27, 6 },
            new short[] { 32, 32, 8 },
            new short[] { 8, 8, 6 },
            new short[] { 25, 25, 5 },
            new short[] { 11, 11, 6 },
            new short[] { 11, 11, 6 },
            new short[] { 27, 27, 5 },
            new short[] { 27, 27, 5 },
            new short[] { 22, 22, 5 },
            new short[] { 26, 26, 4 },
            new short[] { 25, 25, 5 },
            new short[] { 32, 32, 10 },
            new short[] { 32, 32, 3 },
            new short[] { 32, 32, 8 },
            new short[] { 30, 30, 3 },
            new short[] { 38, 49, 2 },
            new short[] { 36, 39, 2 },
            new short[] { 64, 11, 4 },
            new short[] { 45, 45, 3 },
            new short[] { 27, 55, 2 },
            new short[] { 10, 10, 4 },
            new short[] { 24, 22, 5 },
            new short[] { 32, 42, 3 },
            new short[] { 34, 34, 4 },
            new short[] { 17, 17, 3 },
            new short[] { 17, 17, 3 },
            new short[] { 17, 17, 1 },
            new short[] { 8, 8, 6 },
            new short[] { 16, 16, 5 },
            new short[] { 15, 15, 4 },
            new short[] { 12, 12, 8 },
            new short[] { 20, 77, 1 },
            new short[] { 25, 14, 2 },
            new short[] { 42, 30, 5 },
            new short[] { 45, 45, 6 },
            new short[] { 9, 9, 8 },
            new short[] { 9, 9, 8 },
            new short[] { 9, 9, 8 },
            new short[] { 9, 9, 8 },
            new short[] { 9, 9, 8 },
            new short[] { 9, 9, 8 },
            new short[] { 9, 9, 8 },
            new short[] { 9, 9, 8 },
            new short[] { 9, 9, 8 },
            new short[] { 9, 9, 8 },
            new short[] { 9, 9, 8 },
            new short[] { 11, 14, 8 },
            new short[] { 9, 11, 8 },
            new short[] { 20, 20, 3 },
            new short[] { 32, 23, 2 },
            new short[] { 12, 12, 3 },
            new short[] { 16, 16, 4 },
            new short[] { 31, 28, 4 },
            new short[] { 40, 30, 6 },
            new short[] { 32, 29, 6 },
            new short[] { 16, 20, 6 },
            new short[] { 36, 28, 5 },
            new short[] { 58, 15, 1 },
            new short[] { 74, 18, 1 },
            new short[] { 23, 15, 1 },
            new short[] { 76, 15, 1 },
            new short[] { 87, 18, 1 },
            new short[] { 25, 25, 5 },
            new short[] { 19, 19, 6 },
            new short[] { 19, 19, 6 },
            new short[] { 19, 19, 6 },
            new short[] { 19, 19, 6 },
            new short[] { 16, 16, 4 },
            new short[] { 16, 16, 4 },
            new short[] { 17, 23, 4 },
            new short[] { 17, 23, 4 },
            new short[] { 19, 16, 4 },
            new short[] { 19, 16, 4 },
            new short[] { 23, 35, 3 },
            new short[] { 34, 17, 2 },
            new short[] { 25, 24, 2 },
            new short[] { 36, 24, 3 },
            new short[] { 18, 28, 3 },
            new short[] { 24, 38, 6 },
            new short[] { 7, 7, 2 },
            new short[] { 7, 7, 4 },
            new short[] { 7, 7, 4 },
            new short[] { 32, 28, 4 },
            new short[] { 13, 13, 4 },
            new short[] { 16, 32, 5 },
            new short[] { 16, 32, 4 },
            new short[] { 16, 32, 4 },
            new short[] { 32, 32, 2 },
            new short[] { 32, 32, 4 },
            new short[] { 32, 32, 5 },
            new short[] { 32, 32, 2 },
            new short[] { 32, 32, 2 },
            new short[] { 13, 13, 4 },
            new short[] { 26, 21, 3 },
            new short[] { 34, 28, 4 },
            new short[] { 17, 17, 3 },
            new short[] { 23, 37, 4 },
            new short[] { 22, 26, 5 },
            new short[] { 22, 19, 4 },
            new short[] { 40, 40, 4 },
            new short[] { 42, 51, 5 },
            new short[] { 13, 13, 4 },
            new short[] { 8, 7, 6 },
            new short[] { 8, 7, 6 },
            new short[] { 8, 7, 6 },
            new short[] { 24, 31, 9 },
            new short[] { 22, 16, 6 },
            new short[] { 23, 35, 6 },
            new short[] { 12, 27, 4 },
            new short[] { 27, 27, 3 },
            new short[] { 33, 33, 2 },
            new short[] { 42, 30, 5 },
            new short[] { 13, 13, 4 },
            new short[] { 13, 13, 4 },
            new short[] { 13, 13, 4 },
            new short[] { 13, 13, 4 },
            new short[] { 22, 22, 9 },
            new short[] { 22, 22, 9 },
            new short[] { 27, 27, 4 },
            new short[] { 18, 15, 3 },
            new short[] { 18, 15, 3 },
            new short[] { 15, 32, 4 },
            new short[] { 14, 14, 4 },
            new short[] { 34, 34, 4 },
            new short[] { 29, 29, 8 },
            new short[] { 34, 34, 4 },
            new short[] { 17, 17, 6 },
            new short[] { 45, 32, 5 },
            new short[] { 45, 45, 4 },
            new short[] { 52, 33, 7 },
            new short[] { 46, 54, 4 },
            new short[] { 14, 26, 4 },
            new short[] { 16, 26, 4 },
            new short[] { 21, 21, 4 },
            new short[] { 24, 10, 2 },
            new short[] { 3, 16, 5 },
            new short[] { 3, 15, 3 },
            new short[] { 12, 16, 4 },
            new short[] { 26, 30, 1 },
            new short[] { 4, 18, 2 },
            new short[] { 24, 15, 4 },
            new short[] { 30, 25, 3 },
            new short[] { 21, 16, 4 },
            new short[] { 26, 13, 4 },
            new short[] { 26, 15, 4 },
            new short[] { 20, 10, 4 },
            new short[] { 25, 16, 4 },
            new short[] { 10, 30, 1 },
            new short[] { 4, 6, 2 },
            new short[] { 20, 25, 4 },
            new short[] { 20, 25, 4 },
            new short[] { 40, 40, 4 },
            new short[] { 40, 40, 4 },
            new short[] { 40, 40, 4 },
            new short[] { 35, 35, 2 },
            new short[] { 35, 35, 2 },
            new short[] { 25, 25, 2 },
            new short[] { 25, 25, 2 },
            new short[] { 13, 16, 6 },
            new short[] { 9, 9, 5 },
            new short[] { 9, 9, 5 },
            new short[] { 9, 9, 5 },
            new short[] { 16, 16, 2 },
            new short[] { 20, 19, 2 },
            new short[] { 8, 8, 6 },
            new short[] { 26, 19, 6 },
            new short[] { 20, 20, 4 },
            new short[] { 20, 20, 2 },
            new short[] { 12, 12, 5 },
            new short[] { 20, 77, 1 },
            new short[] { 19, 12, 2 },
            new short[] { 25, 25, 2 },
            new short[] { 12, 12, 2 },
            new short[] { 16, 12, 5 },
            new short[] { 21, 34, 8 },
            new short[] { 65, 19, 1 },
            new short[] { 11, 11, 4 },
            new short[] { 11, 15, 3 },
            new short[] { 17, 5, 2 },
            new short[] { 106, 30, 1 },
            new short[] { 77, 28, 1 },
            new short[] { 38, 24, 1 },
            new short[] { 71, 28, 1 },
            new short[] { 24, 10, 2 },
            new short[] { 12, 27, 4 },
            new short[] { 19, 19, 6 },
            new short[] { 19, 19, 6 },
            new short[] { 12, 12, 6 },
            new short[] { 19, 18, 2 },
            new short[] { 25, 28, 1 },
            new short[] { 4, 4, 3 },
            new short[] { 50, 50, 3 },
            new short[] { 4, 4, 3 },
            new short[] { 25, 15, 2 },
            new short[] { 54, 16, 2 },
            new short[] { 29, 22, 3 },
            new short[] { 11, 11, 4 },
            new short[] { 22, 22, 4 },
            new short[] { 7, 9, 3 },
            new short[] { 60, 17, 4 }
    };

    /// <summary>
    /// Cursor into pos. Because it is static, all instances share it; setAddEffPlus resets it to 0
    /// at the start of each call, so placement restarts for every target.
    /// </summary>
    public static int ipos = 0;

    /// <summary>
    /// Offsets from a target's head point for stacked bonus effects, used in turn by setAddEffPlus.
    /// The first effect goes at (-10, -15), the second at (10, -5), the fifth at (0, 0), and a
    /// sixth wraps back to row 0.
    /// </summary>
    public static int[][] pos = new int[][] {
            new int[] { -10, -15 },
            new int[] { 10, -5 },
            new int[] { -10, -5 },
            new int[] { 10, -10 },
            new int[2]
    };

    /// <summary>
    /// Resets the removal and hit flags, then delegates setup. Any exception from set_New_Effect is
    /// caught and logged with the type and start point, so construction still completes and the
    /// caller gets an object whose fields may be only partly set.
    /// </summary>
    public Effect_Skill(int id, int typeSkill, int rangeSkill, MainObject objFire, MainObject objBeFire, mVector vecObjBeFire, int x, int y, int w) {
        this.isRemove = false;
        this.isAdd_SubEff = false;
        this.isUpdateHp = true;
        this.isUpdateRemove = false;
        try {
            this.id = id;
            this.set_New_Effect(typeSkill, rangeSkill, objFire, objBeFire, vecObjBeFire, x, y, w);
        } catch (System.Exception ex) {
            mSystem.printlnErr(" create Effect_Skill: set_New_Effect:" + ex.ToString());
            mSystem.printlnErr(
                    " create Effect_Skill: set_New_Effect: " + typeSkill + ": " + x + ":" + y
                            +
                            ":" + w);
            if (objFire == null) {
                mSystem.printlnErr(" create Effect_Skill: set_New_Effect: objFire nul");
            }
            if (objBeFire == null) {
                mSystem.printlnErr(" create Effect_Skill:  obj be fire nullllllll");
            }
        }
    }

    /// <summary>
    /// Fixes the origin, the direction and the main target, then hands over to the per-type setup.
    /// When xf is nonzero, a hidden MainObject at (xf, yf) stands in for the caster inside this
    /// method only; this.objFire keeps the real caster for later updates.
    /// </summary>
    private void set_New_Effect(
            int typeEffect, int rangeSkill, MainObject objFire, MainObject obj_BeFire_aoe, mVector vec_BeFire, int xf, int yf,
            int wf) {
        // typeEffect must be stored before setDx_Dy runs below, because setDx_Dy switches on it to
        // choose the offsets.
        this.typeEffect = typeEffect;
        this.objFire = objFire;
        this.vec_ObjBeFire = vec_BeFire;
        // An effect with id -1 and no caster stops here, so f and the position keep their
        // defaults.
        if (id == -1 && this.objFire == null) {
            return;
        }
        if (objFire != null) {
            // The caster's Direction is passed in, not the dir field that is computed later in
            // this method, so the offsets follow the way the caster faces.
            setDx_Dy((sbyte) objFire.Direction);
        }
        // f = -1 makes paint skip the effect until the first update raises f to 0.
        f = -1;
        n_frame_paint = 1;
        this.levelPaint = 0;
        this.rangeSkill = rangeSkill;
        if (xf != 0) {
            obj_Tam = new MainObject();
            obj_Tam.x = xf;
            obj_Tam.y = yf;
            objFire = obj_Tam;
            obj_Tam.isPaint = false;
        }
        // Example: for type 1, a caster at x 100 with Direction 0 gets dx_Skill 7, so the effect
        // starts at x 107; given xf 300, it starts at 307.
        if (xf == 0) {
            this.x = objFire.x + dx_Skill;
        } else {
            this.x = xf + dx_Skill;
        }
        // Without a given y, the start height adds objFire.dy as well as dy_Skill to the caster's
        // y.
        if (yf == 0) {
            this.y = objFire.y + objFire.dy + dy_Skill;
        } else {
            this.y = yf + dy_Skill;
        }
        // A non-positive width is stored as 0. Width sizes the area effects built by
        // set_boss_voi_damchan, set_boss_quyrong_luachay and set_boss_giaolong_spec.
        if (wf <= 0) {
            w = 0;
        } else {
            this.w = wf;
        }
        // Defaults that setup branches may override: fMove 0 means no delay, and n_dame_show 1
        // means one display shows the whole hpLost.
        fMove = 0;
        n_dame_show = 1;
        if (objFire != null) {
            if (objFire == GameScreen.player) {
                if (GameCanvas.currentScreen == GameCanvas.game) {
                    isEff = true;
                } else {
                    isEff = false;
                }
            } else {
                isEff = false;
            }
        }
        // Without an explicit target, the main target is the object of the first list entry. Later
        // entries are looked up but not kept, and if the first lookup fails, obj_BeFire is not
        // assigned here.
        if (obj_BeFire_aoe == null) {
            if (vec_ObjBeFire != null && (vec_ObjBeFire.size() != 0)) {
                int i = 0;
                while (i < vec_ObjBeFire.size()) {
                    Object_Effect_Skill objEff = (Object_Effect_Skill) vec_ObjBeFire.elementAt(i);
                    MainObject objBeFire = MainObject.get_Object(objEff.id, objEff.typeObj);
                    if (objBeFire != null) {
                        if (i == 0) {
                            this.obj_BeFire = objBeFire;
                        }
                    }
                    i++;
                }
            }
        } else {
            this.obj_BeFire = obj_BeFire_aoe;
        }
        // dir is 2 when the caster's Direction is 0, and 0 otherwise. With a given start point and
        // a target, dir instead faces the target: 2 when x <= target x. dir_nguoc is 2 when dir is
        // 0, and 0 otherwise.
        if (xf == 0) {
            if (objFire != null) {
                dir = objFire.Direction == 0 ? 2 : 0;
            }
        } else if (obj_BeFire != null) {
            dir = x <= obj_BeFire.x ? 2 : 0;
        } else if (objFire != null) {
            dir = objFire.Direction == 0 ? 2 : 0;
        }
        dir_nguoc = dir == 0 ? 2 : 0;
        // Update and paint choose their branch from obj_BeFire alone. An explicit target with an
        // empty list is therefore set up through setSkillNonTarget but updated and painted through
        // the target branches.
        if (obj_BeFire == null || vec_ObjBeFire == null || vec_ObjBeFire.size() == 0) {
            this.isNonTarget = true;
            setSkillNonTarget();
        } else {
            isNonTarget = false;
            setSkillTarget();
        }
        // Off-screen removal, skipped for the isSkill_SPEC types. An effect cast by someone other
        // than the player is removed at once when that caster's box is off screen, unless the
        // caster has isNotSetScreen set.
        if (!isSkill_SPEC(this.typeEffect)) {
            bool is_paint = true;
            if (objFire != null) {
                MainObject objInMap = GameScreen.findCharInMap(objFire.ID, objFire.typeObject);
                if (objInMap != null && GameScreen.player != null) {
                    if (objInMap != GameScreen.player) {
                        if (!GameScreen.setIsInScreen(objInMap.x - objInMap.w / 2, objInMap.y - objInMap.h, objInMap.w, objInMap.h)) {
                            if (!objInMap.isNotSetScreen) {
                                is_paint = false;
                            }
                        }
                    }
                }
            }
            // A given start point is tested as well: if the 20 by 20 box around (x, y) is off
            // screen, the effect is removed.
            if (xf != 0) {
                if (yf != 0) {
                    if (!GameScreen.setIsInScreen(x - 10, y - 10, 20, 20)) {
                        is_paint = false;
                    }
                }
            }
            if (!is_paint) {
                removeEff();
            }
        }
    }

    /// <summary>
    /// Setup when there is no target list. Melee-style types are shifted 15 px and removed at once,
    /// so they draw nothing, and with isNonTarget set removeEff skips the damage step. Bow types
    /// become free-flying arrows, and boss types call their own set_ methods.
    /// </summary>
    private void setSkillNonTarget() {
        switch (typeEffect) {
            // Type 138 is a plain timer: updateNontarget removes it once f passes 5.
            case 138:
                fRemove = 5;
                break;
            case 139:
                set_boss_khi_khicon();
                break;
            case 83:
            case 84:
            case 85:
            case 86:
            case 87:
            case 88:
            case 91:
            case 92:
            case 93:
            case 0:
            case 4:
            case 11:
            case 13:
                // Shift by +15 when dir_nguoc is 0 and by -15 otherwise, then remove immediately.
                x = dir_nguoc == 0 ? x + 15 : x - 15;
                this.removeEff();
                break;
            case 52:
            case 53:
            case 54:
            case 55:
            case 56:
            case 57:
            case 60:
            case 61:
            case 1:
            case 7:
            case 8:
            case 10:
                // Every bow type starts from image 7, and the later tests replace it for 7/54,
                // 8/53/55, 10, 56 and 57; the last matching test wins.
                this.fraImgEff = new FrameImage(7);
                if ((typeEffect == 7) ||
                        (typeEffect == 54)) {
                    this.fraImgEff = new FrameImage(47);
                }
                if ((typeEffect == 8) ||
                        (typeEffect == 53) ||
                        (typeEffect == 55)) {
                    this.fraImgEff = new FrameImage(10);
                }
                if (typeEffect == 10) {
                    this.fraImgEff = new FrameImage(46);
                }
                if (typeEffect == 56) {
                    this.fraImgEff = new FrameImage(141);
                }
                if (typeEffect == 57) {
                    this.fraImgEff = new FrameImage(142);
                }
                // For fMove = 4 updates the arrow keeps a level frame. frame holds the level frame
                // for the facing side, and fSpeed holds the tilted frame used once it descends or
                // sticks.
                this.fMove = 4;
                if (dir_nguoc == 0) {
                    frame = setFrameAngle(0);
                    fSpeed = setFrameAngle(45);
                    // vx takes its sign from dir_nguoc: positive when dir_nguoc is 0.
                    this.vx = CRes.random(2, 4);
                } else {
                    this.frame = setFrameAngle(180);
                    fSpeed = setFrameAngle(130);
                    this.vx = -CRes.random(2, 4);
                }
                // vy starts negative and updateNontarget adds 1 per update, so y first falls and
                // then grows, giving an arc.
                this.vy = -CRes.random(3, 7);
                break;
            case 62:
            case 63:
            case 64:
            case 65:
            case 70:
            case 72:
            case 2:
            case 18:
            case 19:
            case 21:
                x = dir_nguoc == 0 ? x + 15 : x - 15;
                this.removeEff();
                break;
            case 73:
            case 74:
            case 75:
            case 76:
            case 77:
            case 78:
            case 81:
            case 82:
            case 3:
            case 14:
            case 15:
            case 17:
                x = dir_nguoc == 0 ? x + 15 : x - 15;
                this.removeEff();
                break;
            // x already includes dx_Skill, so the effect sits at caster x + 2 * dx_Skill and toX
            // lands back on the caster's x. For example, caster x 200 and dx_Skill 40 give x 280
            // and toX 200; y and toY work the same way with dy_Skill.
            case 35:
                set_boss_shoot_root(x + dx_Skill, y + dy_Skill, x - dx_Skill, y - dy_Skill);
                break;
            case 119:
                set_boss_snail_bomb();
                break;
            case 120:
                set_boss_voi_damchan();
                break;
            case 121:
                set_boss_ga_phunlua();
                break;
            case 125:
                set_boss_ngua_gio();
                break;
            case 122:
                set_boss_ngua_set();
                break;
            case 124:
                set_boss_ngua_kick();
                break;
            case 123:
                set_boss_ngua_gioAoe();
                break;
            case 127:
                set_boss_quyrong_luachay();
                break;
            case 128:
                set_boss_quyrong_baolua();
                break;
            case 129:
                set_boss_quyrong_thienthach();
                break;
            case 133:
                set_boss_rua_iceBeam();
                break;
            case 135:
                set_boss_giaolong_spec();
                break;
            case 142:
                set_boss_motmat_damchan();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Per-type setup when a target list exists. Each branch sets what the matching updateTarget
    /// branch reads: fRemove (updates before removal), fMove (a delay or travel count), ftam (a
    /// spare per-type value such as an end-effect id or a landing update), plus images and VecEff
    /// particles.
    /// </summary>
    private void setSkillTarget() {
        switch (typeEffect) {
            case 139:
                set_boss_khi_khicon();
                break;
            case 138:
                fRemove = 5;
                break;
            case 134:
                set_boss_giaolong_hit();
                break;
            case 132:
                set_boss_rua_bite();
                break;
            case 131:
                set_monster_hit_eff_212();
                break;
            // Type 130 queues its hit effect at the target right away and ends once f passes 3.
            case 130:
                this.fRemove = 3;
                GameScreen.addEffectEnd(3, obj_BeFire.x, obj_BeFire.y + obj_BeFire.dy
                                - obj_BeFire.h / 2 +
                                obj_BeFire.dy, 0, dir);
                break;
            case 1001:
                set_boss_soitinh_baytoi();
                break;
            case 1002:
            case 1003:
                fRemove = 5;
                break;
            // Melee group: paintTarget has an empty case for these types, so the visible hit is
            // the end effect 150 queued here, and damage is applied by removeEff once f passes
            // fRemove = 6.
            case 0:
            case 2:
            case 62:
            case 63:
            case 83:
            case 84:
                fRemove = 6;
                GameScreen.addEffectEnd(150, obj_BeFire.x, obj_BeFire.y - obj_BeFire.h / 2 + obj_BeFire.dy, 0, dir);
                break;
            case 19:
            case 67:
                set_sword_loankiem();
                break;
            case 66:
                set_sword_hoitu();
                break;
            case 18:
            case 64:
            case 65:
                set_sword_xuyenthung();
                break;
            // These types do nothing visible of their own; after fMove = 5 updates, updateTarget
            // creates an Effect_Spec and ends the effect.
            case 20:
            case 68:
            case 69:
                fMove = 5;
                break;
            case 21:
            case 70:
            case 72:
                set_sword_guomthanbi();
                break;
            case 1:
            case 52:
            case 53:
                // Types 1/52/53 fly straight at the target at speed 15 through create_Arrow.
                // idEndeff (23 for 53, 150 otherwise) and fMove 4 are passed to moveTo_xy in
                // updateTarget.
                if (typeEffect == 53) {
                    this.idEndeff = 23;
                    this.fraImgEff = new FrameImage(10);
                } else {
                    this.idEndeff = 150;
                    this.fraImgEff = new FrameImage(7);
                }
                create_Arrow(15, obj_BeFire);
                this.fMove = 4;
                break;
            case 7:
            case 54:
            case 55:
                this.t = 0;
                if (typeEffect == 55) {
                    this.idEndeff = 23;
                    this.fraImgEff = new FrameImage(10);
                } else {
                    this.idEndeff = 21;
                    this.fraImgEff = new FrameImage(47);
                }
                // The multi-target arrow is set up by create_Arrow_multi_Target; t is reset first,
                // and fMove 7 is later passed to update_Arrow_multi_Target.
                create_Arrow_multi_Target(15);
                this.fMove = 7;
                break;
            case 8:
            case 56:
            case 57:
                set_arrow_ngudoctien();
                break;
            // End effect 27 is attached to the target at launch; while the arrow flies,
            // updateTarget adds sub effect 26 at its position on each update and passes end id 21
            // to moveTo_xy.
            case 10:
            case 60:
            case 61:
                this.fraImgEff = new FrameImage(46);
                create_Arrow(15, obj_BeFire);
                GameScreen.addEffectEnd(27, 0, x, y, obj_BeFire, 0, dir, 0);
                this.fMove = 16;
                break;
            // No visuals of its own: after fMove = 5 updates, updateTarget creates an Effect_Spec
            // of kind 9 and flags the effect removed.
            case 9:
            case 58:
            case 59:
                fMove = 5;
                break;
            case 3:
            case 73:
            case 74:
                set_staff_chuongphep();
                break;
            case 14:
            case 75:
            case 76:
                set_staff_songchuong();
                break;
            case 15:
            case 77:
            case 78:
                set_staff_caudien();
                break;
            case 17:
            case 81:
            case 82:
                // Draws nothing for fMove = 18 updates, queues effect 47 at the target when f
                // reaches fMove, and ends after CRes.random(15, 20) more updates.
                this.fraImgEff = new FrameImage(53);
                this.fraImgSubEff = new FrameImage(54);
                this.fMove = 18;
                this.fRemove = CRes.random(15, 20) + fMove;
                break;
            case 16:
            case 79:
            case 80:
                fRemove = 5;
                break;
            case 4:
                // The thrown image comes from objFire.getId_img(2, 3). idir 2 and stt_Throw_weapon
                // 0 are the start state that throw_weapon_to_vecObj advances on each update.
                this.idSmallImage = objFire.getId_img(2, 3);
                this.fraImgSubEff = new FrameImage(4);
                create_Throw_Weapon(15, objFire);
                this.idir = 2;
                this.stt_Throw_weapon = 0;
                break;
            case 5:
                this.fraImgEff = new FrameImage(16);
                this.fraImgSubEff = new FrameImage(17);
                create_Arrow(15, obj_BeFire);
                this.fMove = 8;
                break;
            // The bolt ends at the target's feet. The endpoint is rebuilt from angle and distance,
            // and CRes.cos and CRes.sin are divided by 1000, so they are read as values scaled by
            // 1000. The bolt is drawn once by createLighting and removed after 10 updates.
            case 6:
                this.toX = obj_BeFire.x;
                this.toY = obj_BeFire.y;
                int angle = CRes.angle(toX - x, toY - y);
                int distance = CRes.abs(MainObject.getDistance(x, y, toX, toY));
                this.x1000 = x + CRes.cos(angle) * distance / 1000;
                this.y1000 = y + CRes.sin(angle) * distance / 1000;
                this.fRemove = 10;
                createLighting(x, y, x1000, y1000, true, 40);
                GameScreen.addEffectEnd(3, x1000, y1000, 0, dir);
                break;
            case 11:
            case 85:
            case 86:
                set_axe_dongtho();
                break;
            case 87:
            case 88:
            case 93:
                set_axe_hoalong();
                break;
            case 12:
            case 89:
            case 90:
                fRemove = 10;
                break;
            case 13:
            case 91:
            case 92:
                // A heavy object appears 35 px below the camera top above the target, waits fMove
                // = 10 updates, then moves to the ground under the target; fRemove 30 is kept in
                // ftam until the landing update replaces it.
                this.fRemove = 30;
                this.ftam = fRemove;
                this.fMove = 10;
                this.fraImgEff = new FrameImage(38);
                this.x = obj_BeFire.x;
                this.y = MainScreen.cameraMain.yCam + 35;
                this.toX = obj_BeFire.x;
                // Search downward one tile at a time, at the target's x, for the first solid point
                // within one screen height.
                int dyGround = 0;
                while (dyGround < MotherCanvas.h) {
                    if (GameCanvas.loadmap.isBlock(obj_BeFire.x, obj_BeFire.y + dyGround)) {
                        // The hit row is rounded down to a tile boundary. With wTile 24, a block
                        // first found at y 148 gives toY = 148 / 24 * 24 = 144. If no block
                        // appears within MotherCanvas.h, toY keeps its earlier value.
                        int yTile = (obj_BeFire.y + dyGround) / LoadMap.wTile * LoadMap.wTile;
                        this.toY = yTile;
                        break;
                    }
                    dyGround += LoadMap.wTile;
                }
                create_Speed_Time(7, toX, toY);
                break;
            // Five rocks fall around the target and each lands on the ground below its own column.
            // ftam is borrowed first as the middle index and later as the landed count.
            case 51:
                this.fMove = 10;
                this.fraImgEff = new FrameImage(169);
                int numRock = 5;
                // ftam = (5 - 1) / 2 = 2, the index of the middle rock, so i - ftam runs from -2
                // to 2.
                this.ftam = (numRock - 1) / 2;
                this.vMax = 15;
                for (int i = 0; i < numRock; i++) {
                    Point rock = new Point();
                    // Rocks sit at -2 to 2 frame widths from the target, each gap widened by
                    // CRes.random(10). Rock 2 starts at yCam + 10, and the others start at smaller
                    // y by 10 plus CRes.random(10) for each step away from the middle.
                    rock.x = obj_BeFire.x + (i - ftam) * (fraImgEff.frameWidth + CRes.random(10));
                    if (i < ftam) {
                        rock.y = MainScreen.cameraMain.yCam + 10 + (i - ftam) * (10 + CRes.random(10));
                    } else {
                        rock.y = MainScreen.cameraMain.yCam + 10 - (i - ftam) * (10 + CRes.random(10));
                    }
                    rock.fRe = 30;
                    // toX leaves out the random spread, so a rock moving to (toX, toY) ends on an
                    // exact frame-width slot.
                    rock.toX = obj_BeFire.x + (i - ftam) * fraImgEff.frameWidth;
                    int dyRock = 0;
                    while (dyRock < MotherCanvas.h) {
                        if (GameCanvas.loadmap.isBlock(rock.x, obj_BeFire.y + dyRock)) {
                            int yRockTile = (obj_BeFire.y + dyRock) / LoadMap.wTile * LoadMap.wTile;
                            rock.toY = yRockTile;
                            break;
                        }
                        dyRock += LoadMap.wTile;
                    }
                    rock.vy = 10;
                    rock.isPaint = true;
                    VecEff.addElement(rock);
                }
                // Reset so that updateTarget can count landed rocks in ftam.
                this.ftam = 0;
                break;
            // Effect 99 is queued at the caster, and the effect ends once f passes 21.
            case 22:
                fRemove = 21;
                GameScreen.addEffectEnd(99, objFire.x, objFire.y, 0, dir);
                break;
            case 97:
                this.fraImgEff = new FrameImage(78);
                this.fRemove = 10;
                break;
            // fRemove is set to 50, but updateTarget removes this type as soon as the particles
            // made by createElephantShootIce are gone.
            case 96:
                this.fraImgEff = new FrameImage(50);
                this.fRemove = 50;
                createElephantShootIce(objFire);
                break;
            // Balls are spawned later by updateTarget: fMove 10 is the start delay and fRemove 70
            // is the last update that may spawn one.
            case 23:
                this.fraImgEff = new FrameImage(72);
                this.fraImgSubEff = new FrameImage(73);
                this.fRemove = 70;
                this.fMove = 10;
                break;
            // The target's position at cast time is stored as VecEff element 0; later strikes and
            // the final effect use that point even if the target moves.
            case 95:
                this.fRemove = 100;
                Point thunderPoint = new Point(obj_BeFire.x, obj_BeFire.y);
                VecEff.addElement(thunderPoint);
                GameScreen.addEffectEnd(107, thunderPoint.x, thunderPoint.y, 0, dir);
                break;
            // Type 98 queues effect 103 at the caster and removes itself during setup.
            case 98:
                GameScreen.addEffectEnd(103, objFire.x, objFire.y, 0, dir);
                removeEff();
                break;
            // Aimed projectiles: the image depends on the type, and type 24 also queues effect 113
            // at the start point.
            case 24:
            case 25:
            case 26:
            case 27:
            case 141:
                this.fRemove = 60;
                if (typeEffect == 24) {
                    this.fraImgEff = new FrameImage(85);
                    GameScreen.addEffectEnd(113, x, y, 0, dir);
                } else if (typeEffect == 25) {
                    this.fraImgEff = new FrameImage(86);
                } else if (typeEffect == 26) {
                    this.fraImgEff = new FrameImage(87);
                } else if (typeEffect == 27) {
                    this.fraImgEff = new FrameImage(88);
                } else if (typeEffect == 141) {
                    this.fraImgEff = new FrameImage(184);
                }
                // createDanFocus(false, objFire) sets up the projectile with top speed vMax 30,
                // and setFrameAngle turns its angle gocT_Arc into a sprite frame.
                this.vMax = 30;
                createDanFocus(false, objFire);
                this.frame = setFrameAngle(gocT_Arc);
                break;
            case 101:
            case 102:
            case 103:
            case 104:
                this.fRemove = 60;
                if (typeEffect == 101) {
                    this.fraImgEff = new FrameImage(134);
                } else if (typeEffect == 102) {
                    this.fraImgEff = new FrameImage(135);
                } else if (typeEffect == 103) {
                    this.fraImgEff = new FrameImage(136);
                } else if (typeEffect == 104) {
                    this.fraImgEff = new FrameImage(137);
                }
                this.vMax = 30;
                createDanFocus(false, objFire);
                this.frame = setFrameAngle(gocT_Arc);
                break;
            // Hit animations that play once at the start point; the type only chooses the image.
            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
            case 37:
            case 39:
            case 44:
            case 45:
            case 48:
            case 49:
            case 113:
            case 114:
            case 117:
                if (typeEffect == 117) {
                    this.fraImgEff = new FrameImage(112);
                } else if (typeEffect == 28) {
                    this.fraImgEff = new FrameImage(89);
                } else if (typeEffect == 29) {
                    this.fraImgEff = new FrameImage(90);
                } else if (typeEffect == 30) {
                    this.fraImgEff = new FrameImage(91);
                } else if (typeEffect == 31) {
                    this.fraImgEff = new FrameImage(92);
                } else if (typeEffect == 32) {
                    this.fraImgEff = new FrameImage(93);
                } else if (typeEffect == 37) {
                    this.fraImgEff = new FrameImage(97);
                } else if (typeEffect == 39) {
                    this.fraImgEff = new FrameImage(99);
                } else if (typeEffect == 45) {
                    this.fraImgEff = new FrameImage(94);
                } else if (typeEffect == 44) {
                    this.fraImgEff = new FrameImage(104);
                } else if (typeEffect == 48) {
                    this.fraImgEff = new FrameImage(109);
                } else if (typeEffect == 49) {
                    this.fraImgEff = new FrameImage(115);
                } else if (typeEffect == 113) {
                    this.fraImgEff = new FrameImage(118);
                } else if (typeEffect == 114) {
                    this.fraImgEff = new FrameImage(119);
                }
                // fRemove = nFrame * n_frame_paint, so the animation plays once: a 5-frame image
                // lasts 15 updates before removal.
                this.n_frame_paint = 3;
                this.fRemove = fraImgEff.nFrame * n_frame_paint;
                this.ftam = 150;
                this.fMove = fRemove;
                break;
            case 94:
                // Only type 94 reaches this case, so the inner test always holds; fMove 4 is set,
                // but its updateTarget case checks only fRemove.
                if (typeEffect == 94) {
                    this.fraImgEff = new FrameImage(78);
                    this.fMove = 4;
                }
                this.n_frame_paint = 3;
                this.fRemove = fraImgEff.nFrame * n_frame_paint;
                this.ftam = 150;
                break;
            case 36:
            case 38:
                if (typeEffect == 36) {
                    this.fraImgEff = new FrameImage(96);
                } else if (typeEffect == 38) {
                    this.fraImgEff = new FrameImage(98);
                }
                // fRemove uses 4 updates per frame while painting uses 2, so the animation cycles
                // twice: a 4-frame image lasts 16 updates.
                this.n_frame_paint = 2;
                this.fRemove = fraImgEff.nFrame * 4;
                break;
            case 33:
                this.fRemove = 15;
                this.fraImgEff = new FrameImage(93);
                this.fraImgSubEff = new FrameImage(93);
                // Two extra copies of the hit image are placed 10 px ahead along dir_paint, at
                // heights y - 10 and y - 3, each living 2 * nFrame of its own counter.
                dir_paint = dir_nguoc == 2 ? 1 : -1;
                for (int i = 0; i < 2; i++) {
                    Point hit = new Point();
                    if (i == 0) {
                        hit.x = x + 10 * dir_paint;
                        hit.y = y - 10;
                    } else {
                        hit.x = x + 10 * dir_paint;
                        hit.y = y - 3;
                    }
                    hit.fRe = 2 * fraImgEff.nFrame;
                    VecEff.addElement(hit);
                }
                break;
            case 34:
                // Three seeds travel along an arc to the target; n_dame_show 3 splits the shown
                // damage into thirds.
                this.n_dame_show = 3;
                this.toX = obj_BeFire.x;
                this.toY = obj_BeFire.y;
                this.fraImgEff = new FrameImage(102);
                create_shoot_arc(x, y, toX, toY);
                dir_paint = dir_nguoc == 2 ? -1 : 1;
                for (int i = 0; i < 3; i++) {
                    Point seed = new Point();
                    seed.f = i;
                    // idir starts at the last xDot index, and updateTarget walks it down to 0, so
                    // each seed follows the arc from its last point to its first.
                    seed.idir = xDot.Length - 1;
                    // set_shoot_arc2 fills xDot2/yDot2 around the chosen arc point. dirThrow 0, 4
                    // and 7 pick different entries there, so the three seeds start spread apart.
                    set_shoot_arc2(20, xDot[seed.idir], yDot[seed.idir], 3, 0);
                    if (i == 1) {
                        seed.dirThrow = 4;
                    } else if (i == 2) {
                        seed.dirThrow = 7;
                    } else {
                        seed.dirThrow = 0;
                    }
                    seed.x = xDot2[seed.dirThrow];
                    seed.y = yDot2[seed.dirThrow];
                    // Each seed's lifetime is vMax * 3 of its own counter, using vMax as it stands
                    // after the arc setup.
                    seed.fRe = vMax * 3;
                    VecEff.addElement(seed);
                }
                break;
            case 50:
            case 118:
            case 136:
            case 137:
                this.toX = obj_BeFire.x;
                this.toY = obj_BeFire.y;
                // ftam holds the end effect id queued at impact: 3 for type 50 and 119 for the
                // others.
                if (typeEffect == 50) {
                    this.fraImgEff = new FrameImage(102);
                    this.ftam = 3;
                } else if (typeEffect == 118) {
                    this.fraImgEff = new FrameImage(114);
                    this.ftam = 119;
                } else if (typeEffect == 136) {
                    this.fraImgEff = new FrameImage(218);
                    this.ftam = 119;
                } else if (typeEffect == 137) {
                    this.fraImgEff = new FrameImage(219);
                    this.ftam = 119;
                }
                create_shoot_arc(x, y, toX, toY);
                dir_paint = dir_nguoc == 2 ? -1 : 1;
                // The loop runs once, so only the dirThrow 0 branch is reached and one shot is
                // made.
                for (int i = 0; i < 1; i++) {
                    Point shot = new Point();
                    shot.f = i;
                    shot.idir = xDot.Length - 1;
                    set_shoot_arc2(5, xDot[shot.idir], yDot[shot.idir], 3, 0);
                    if (i == 1) {
                        shot.dirThrow = 4;
                    } else if (i == 2) {
                        shot.dirThrow = 7;
                    } else {
                        shot.dirThrow = 0;
                    }
                    shot.x = xDot2[shot.dirThrow];
                    shot.y = yDot2[shot.dirThrow];
                    shot.fRe = vMax * 4;
                    VecEff.addElement(shot);
                }
                break;
            case 35:
                set_boss_shoot_root(x + dx_Skill, y + dy_Skill, x - dx_Skill, y - dy_Skill);
                break;
            case 40:
            case 41:
            case 42:
            case 43:
                if (typeEffect == 40) {
                    this.fraImgEff = new FrameImage(124);
                } else if (typeEffect == 42) {
                    this.fraImgEff = new FrameImage(49);
                } else if (typeEffect == 41) {
                    this.fraImgEff = new FrameImage(125);
                } else if (typeEffect == 43) {
                    this.fraImgEff = new FrameImage(126);
                }
                // fMove is set to the image's frame count, and set_smoke_aoe(5, 180, 5) builds the
                // smoke particles that update_eff_smoke_aoe moves.
                this.fRemove = 30;
                this.fMove = fraImgEff.nFrame;
                set_smoke_aoe(5, 180, 5);
                break;
            case 100:
                // Drawn on paint level 1, then createXerath3 computes the arc.
                this.levelPaint = 1;
                createXerath3();
                break;
            case 105:
            case 106:
                if (typeEffect == 105) {
                    this.fraImgEff = new FrameImage(107);
                } else if (typeEffect == 106) {
                    this.fraImgEff = new FrameImage(108);
                }
                // Same one-loop lifetime as the hit group above: nFrame * 3 updates.
                this.n_frame_paint = 3;
                this.fRemove = fraImgEff.nFrame * n_frame_paint;
                break;
            case 107:
            case 108:
            case 109:
            case 110:
                if (typeEffect == 107) {
                    this.fraImgEff = new FrameImage(24);
                } else if (typeEffect == 108) {
                    this.fraImgEff = new FrameImage(124);
                } else if (typeEffect == 109) {
                    this.fraImgEff = new FrameImage(125);
                } else if (typeEffect == 110) {
                    this.fraImgEff = new FrameImage(126);
                }
                // Ten sparks start at (x, y). With fSmall = 2 * i, spark i waits 2 * i updates
                // before it moves or shows. The sign of vx follows dir_nguoc (negative when it is
                // 2), and vy is -CRes.random(3).
                this.n_frame_paint = 3;
                for (int i = 0; i < 10; i++) {
                    Point spark = new Point();
                    spark.vx = CRes.random(2, 4) * (dir_nguoc == 2 ? -1 : 1);
                    spark.vy = -CRes.random(3);
                    spark.x = x;
                    spark.y = y;
                    spark.fSmall = CRes.random(10);
                    spark.fSmall = i * 2;
                    spark.fRe = fraImgEff.nFrame * n_frame_paint;
                    VecEff.addElement(spark);
                }
                break;
            case 111:
                // Three pecks, each showing a third of the damage, started with delays of 0, 4 and
                // 8 updates through ftam.
                this.n_dame_show = 3;
                this.n_frame_paint = 3;
                for (int i = 0; i < n_dame_show; i++) {
                    Point peck = new Point();
                    if (i == 0) {
                        peck.fraImgEff = new FrameImage(94);
                    } else {
                        peck.fraImgEff = new FrameImage(93);
                    }
                    peck.x = x;
                    peck.y = y;
                    peck.fRe = peck.fraImgEff.nFrame;
                    // Peck dir values depend on the caster's facing: 0 or 1 for Direction 0 and 2
                    // or 3 otherwise, with the odd value used by peck 1.
                    if (objFire.Direction == 0) {
                        if (i == 1) {
                            peck.dir = 1;
                        } else {
                            peck.dir = 0;
                        }
                    } else {
                        if (i == 1) {
                            peck.dir = 3;
                        } else {
                            peck.dir = 2;
                        }
                    }
                    peck.ftam = 4 * i;
                    VecEff.addElement(peck);
                }
                break;
            case 112:
                // A row of flame segments from the start point. n_dame_show 4 splits the damage
                // over four displays timed by updateTarget, and isAdd_SubEff starts false because
                // it later marks that the row has stopped.
                this.isAdd_SubEff = false;
                this.n_frame_paint = 3;
                this.n_dame_show = 4;
                this.fraImgEff = new FrameImage(71);
                this.fraImgSubEff = new FrameImage(70);
                // Segments overlap by 11 px, so the step is frameWidth - 11. x1000 is maxWMap - x
                // when dir is 2 and x otherwise, and it later serves as the clip width in
                // paintTarget.
                int stepFlame = fraImgEff.frameWidth - 11;
                this.x1000 = dir == 2 ? GameCanvas.loadmap.maxWMap - x : x;
                // The segment count is x1000 / stepFlame; for example frameWidth 40 and x1000 300
                // give a step of 29 and 10 segments.
                for (int count = x1000 / stepFlame, i = 0; i < count; i++) {
                    Point flame = new Point();
                    if (dir == 0) {
                        flame.vx = -20;
                        flame.x = x + i * stepFlame;
                    } else {
                        flame.vx = 20;
                        flame.x = x - fraImgEff.frameWidth - (i * stepFlame);
                    }
                    flame.y = y;
                    flame.ftam = 4;
                    flame.fRe = 16;
                    flame.fraImgEff = fraImgEff;
                    VecEff.addElement(flame);
                }
                break;
            case 115:
                // Like the basic arrow but launched at speed 5, with end effect id 21 passed to
                // moveTo_xy.
                this.fraImgEff = new FrameImage(127);
                this.idEndeff = 21;
                create_Arrow(5, obj_BeFire);
                this.fMove = 4;
                break;
            case 116:
                // For the first fMove = 15 updates the projectile moves straight by
                // dx_Skill/dy_Skill on each update, showing frames 0 to 2; after that it is
                // steered by updateAngleXP and shows frame 3.
                this.fRemove = 60;
                this.fraImgEff = new FrameImage(120);
                this.vMax = 30;
                createDanFocus(false, objFire);
                this.frame = 0;
                this.fMove = 15;
                this.n_frame_paint = 4;
                break;
            case 46:
            case 47:
                // ftam holds the impact effect id (23 or 118), queued when the projectile is done.
                // The image frames cycle every 4 updates.
                if (typeEffect == 46) {
                    this.fraImgEff = new FrameImage(101);
                    this.ftam = 23;
                } else if (typeEffect == 47) {
                    this.fraImgEff = new FrameImage(103);
                    this.ftam = 118;
                }
                this.fRemove = 60;
                this.vMax = 40;
                createDanFocus(false, objFire);
                this.frame = 0;
                this.fMove = 1;
                this.n_frame_paint = 4;
                break;
            case 119:
                set_boss_snail_bomb();
                break;
            case 120:
                set_boss_voi_damchan();
                break;
            case 121:
                set_boss_ga_phunlua();
                break;
            case 125:
                set_boss_ngua_gio();
                break;
            case 122:
                set_boss_ngua_set();
                break;
            case 124:
                set_boss_ngua_kick();
                break;
            case 123:
                set_boss_ngua_gioAoe();
                break;
            case 126:
                set_boss_quyrong_phunlua();
                break;
            case 127:
                set_boss_quyrong_luachay();
                break;
            case 128:
                set_boss_quyrong_baolua();
                break;
            case 129:
                set_boss_quyrong_thienthach();
                break;
            case 133:
                set_boss_rua_iceBeam();
                break;
            case 135:
                set_boss_giaolong_spec();
                break;
            case 140:
                // Type 140 queues two effects at the target's middle right away and ends once f
                // passes 3.
                this.fRemove = 3;
                GameScreen.addEffectEnd(78, obj_BeFire.x, obj_BeFire.y - obj_BeFire.h / 2, 0, dir);
                GameScreen.addEffectEnd(150, obj_BeFire.x, obj_BeFire.y - obj_BeFire.h / 2, 0, dir);
                break;
            case 142:
                set_boss_motmat_damchan();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Computes a ballistic arc with gravity xplus = 4. Upward speed starts at xplus * yplus = 24;
    /// vy1000 goes up by 4 on each update before y moves. sumUp is -(4 * (1 + 2 + ... + 6)) = -84.
    /// </summary>
    private void createXerath3() {
        this.xplus = 4;
        this.yplus = 6;
        int sumUp = 0;
        for (int i = 1; i <= yplus; i++) {
            sumUp -= i * xplus;
        }
        this.fraImgEff = new FrameImage(102);
        this.fraImgSubEff = new FrameImage(102);
        this.fraImgSub2Eff = new FrameImage(102);
        this.x1000 = x * 1000;
        this.y1000 = y;
        this.toX = obj_BeFire.x;
        this.toY = obj_BeFire.y + obj_BeFire.dy;
        // When the target is not high enough for the base 5 updates, more updates are added until
        // the drop balances the rise. For a target at the same height, remain is -84, and adding 4
        // + 8 + ... + 24 reaches 0 at i = 6, so nFrameFly = 5 + 6 = 11.
        int remain = sumUp - (toY - y);
        int nFrameFly = yplus - 1;
        if (remain < 0) {
            for (int i = 1; i < 60; i++) {
                remain += i * xplus;
                if (remain >= 0) {
                    nFrameFly += i;
                    break;
                }
            }
        }
        // x1000 is x scaled by 1000, while y1000 stays in plain pixels. vx1000 spreads the
        // horizontal distance evenly over nFrameFly updates; nFrameFly is at least 5, so the
        // division is safe.
        this.vy1000 = -(xplus * yplus);
        this.vx1000 = (toX - x) * 1000 / nFrameFly;
        this.fRemove = nFrameFly;
    }

    /// <summary>
    /// One update: advance f, then run the target or non-target branch depending on obj_BeFire.
    /// </summary>
    public override void update() {
        this.f++;
        if (obj_BeFire == null) {
            updateNontarget();
        } else {
            updateTarget();
        }
        if (objFire != null) {
            // If the caster has died and isAdd_SpecATK is still false, the effect is removed once
            // f passes 300.
            if ((objFire.isDie) && (!isAdd_SpecATK)) {
                if (f > 300) {
                    removeEff();
                }
            }
        }
    }

    /// <summary>
    /// Per-update logic for effects without a main target: free-flying bow arrows, the 138 timer,
    /// and the boss types.
    /// </summary>
    private void updateNontarget() {
        switch (typeEffect) {
            case 139:
                upd_boss_khi_khicon();
                break;
            case 138:
                if (f > fRemove) {
                    this.removeEff();
                }
                break;
            case 52:
            case 53:
            case 54:
            case 55:
            case 56:
            case 57:
            case 60:
            case 61:
            case 7:
            case 8:
            case 10:
            case 1:
                // For the first fMove updates the arrow only keeps its level frame and does not
                // move.
                if (f < fMove) {
                    if (dir_nguoc == 0) {
                        frame = setFrameAngle(0);
                    } else {
                        frame = setFrameAngle(180);
                    }
                    return;
                }
                // On touching a solid tile the arrow sticks: its speed goes to zero and it shows
                // the tilted frame. ftam keeps the last flying update, so f - ftam counts updates
                // since it stuck, and the arrow is removed after 40.
                if (GameCanvas.loadmap.isBlock(x, y)) {
                    frame = fSpeed;
                    this.vx = 0;
                    this.vy = 0;
                    if ((f - ftam) > 40) {
                        removeEff();
                    }
                } else {
                    this.ftam = f;
                    if (vy > 0) {
                        frame = fSpeed;
                    }
                    // In flight, gravity adds 1 to vy before moving; vx is cast to int each time.
                    this.vy++;
                    this.x += (int)vx;
                    this.y += vy;
                }
                break;
            case 35:
                upd_boss_shoot_root();
                break;
            case 119:
                upd_boss_snail_bomb();
                break;
            case 120:
                upd_boss_voi_damchan();
                break;
            case 121:
                upd_boss_ga_phunlua();
                break;
            case 125:
                upd_boss_ngua_gio();
                break;
            case 122:
                upd_boss_ngua_set();
                break;
            case 124:
                upd_boss_ngua_kick();
                break;
            case 123:
                upd_boss_ngua_gioAoe();
                break;
            case 127:
                upd_boss_quyrong_luachay();
                break;
            case 128:
                upd_boss_quyrong_baolua();
                break;
            case 129:
                upd_boss_quyrong_thienthach();
                break;
            case 133:
                upd_boss_rua_iceBeam();
                break;
            case 135:
                upd_boss_giaolong_spec();
                break;
            case 142:
                upd_boss_motmat_damchan();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Per-update logic for effects with a main target; each case reads the timers that the
    /// matching setSkillTarget branch set.
    /// </summary>
    private void updateTarget() {
        switch (typeEffect) {
            case 140:
                if (f > fRemove) {
                    this.removeEff();
                }
                break;
            case 139:
                upd_boss_khi_khicon();
                break;
            case 138:
                if (f > fRemove) {
                    this.removeEff();
                }
                break;
            case 134:
                upd_boss_giaolong_hit();
                break;
            case 132:
                upd_boss_rua_bite();
                break;
            case 131:
                upd_monster_hit_eff_212();
                break;
            case 130:
                if (f > fRemove) {
                    this.removeEff();
                }
                break;
            case 1001:
                upd_boss_soitinh_baytoi();
                break;
            case 1002:
                if (f > fRemove) {
                    this.removeEff();
                }
                break;
            case 1003:
                // Type 1003 queues effect 31 on its first update and again when f reaches fRemove,
                // then ends.
                if (f >= fRemove) {
                    GameScreen.addEffectEnd(31, x, y, 0, dir);
                    this.removeEff();
                }
                if (f == 1) {
                    GameScreen.addEffectEnd(31, x, y, 0, dir);
                }
                break;
            case 0:
            case 2:
            case 62:
            case 63:
            case 83:
            case 84:
                if (f > fRemove) {
                    this.removeEff();
                }
                break;
            case 19:
            case 67:
                upd_sword_loankiem();
                break;
            case 66:
                upd_sword_hoitu();
                break;
            case 18:
            case 64:
            case 65:
                upd_sword_xuyenthung();
                break;
            case 21:
            case 70:
            case 72:
                upd_sword_guomthanbi();
                break;
            case 20:
            case 68:
            case 69:
                if (f > fMove) {
                    // Once f passes fMove, an Effect_Spec of kind 4 is handed to GameScreen if
                    // CreateChar.isCreate is set, and the effect ends.
                    if (CreateChar.isCreate) {
                        Effect_Spec effSpec = new Effect_Spec(4, objFire, obj_BeFire, 50, vec_ObjBeFire, -1, -1);
                        GameScreen.addEffectSpec(effSpec, GameScreen.vecplayers);
                    }
                    this.removeEff();
                }
                break;
            case 1:
            case 52:
            case 53:
                // toX/toY and fMove were prepared by create_Arrow in setup; moveTo_xy steps toward
                // that point and receives the end effect id.
                moveTo_xy(toX, toY, fMove, (int) idEndeff);
                break;
            case 7:
            case 54:
            case 55:
                update_Arrow_multi_Target(toX, toY, fMove, idEndeff);
                break;
            case 8:
            case 56:
            case 57:
                update_arrow_ngudoctien();
                break;
            case 10:
            case 60:
            case 61:
                moveTo_xy(toX, toY, fMove, 21);
                // A trail puff (sub effect 26) is added at the current position on each update.
                this.addSubEffect(26, x, y, 1, 1, dir);
                break;
            case 9:
            case 58:
            case 59:
                if (f > fMove) {
                    if (CreateChar.isCreate) {
                        Effect_Spec effSpec = new Effect_Spec(9, objFire, obj_BeFire, 50, vec_ObjBeFire, -1, -1);
                        GameScreen.addEffectSpec(effSpec, GameScreen.vecplayers);
                    }
                    // This group sets isRemove directly instead of calling removeEff, so
                    // removeEff's damage display, getHit action and VecEff clearing do not run for
                    // it.
                    this.isRemove = true;
                }
                break;
            case 3:
            case 73:
            case 74:
                upd_staff_chuongphep();
                break;
            case 14:
            case 75:
            case 76:
                upd_staff_songchuong();
                break;
            case 15:
            case 77:
            case 78:
                upd_staff_caudien();
                break;
            case 17:
            case 81:
            case 82:
                // The strike effect is queued exactly when f equals fMove; painting also starts
                // there.
                if (f > fRemove) {
                    this.removeEff();
                }
                if (f == fMove) {
                    GameScreen.addEffectEnd(47, obj_BeFire.x, obj_BeFire.y, 0, dir);
                }
                break;
            case 16:
            case 79:
            case 80:
                if (f > fRemove) {
                    if (CreateChar.isCreate) {
                        // Once f passes fRemove, an Effect_Spec of kind 10 is handed to GameScreen
                        // when CreateChar.isCreate is set, and the effect ends.
                        Effect_Spec effSpec = new Effect_Spec(10, objFire, obj_BeFire, 50, vec_ObjBeFire, -1, -1);
                        GameScreen.addEffectSpec(effSpec, GameScreen.vecplayers);
                    }
                    this.removeEff();
                }
                break;
            case 4:
                // The throw is driven by throw_weapon_to_vecObj using the image chosen at setup.
                throw_weapon_to_vecObj(idSmallImage, 0, true, true);
                break;
            case 6:
                if (f >= fRemove) {
                    this.removeEff();
                }
                break;
            case 5:
                moveTo_xy(toX, toY, fMove, 2);
                this.addSubEffect(15, x, y, 3, 1, dir);
                break;
            case 11:
            case 85:
            case 86:
                upd_axe_dongtho();
                break;
            case 87:
            case 88:
            case 93:
                upd_axe_hoalong();
                break;
            case 12:
            case 89:
            case 90:
                upd_axe_nguoituongda();
                break;
            case 13:
            case 91:
            case 92:
                // Before landing, the object starts moving only after fMove updates. After landing
                // (isAdd_SubEff true), it stays for 60 updates counted from ftam.
                if (!isAdd_SubEff) {
                    if (f > fMove) {
                        moveTo_xy(toX, toY, fMove, -1);
                        // A flying target is dragged down with the object: its y is raised to the
                        // object's y whenever the object is lower.
                        if (CatalogyMonster.isMon_Fly(obj_BeFire.typeMove)) {
                            if (y > obj_BeFire.y) {
                                obj_BeFire.y = y;
                            }
                        }
                        if ((x == toX) && (y == toY)) {
                            this.isAdd_SubEff = true;
                            if (!GameMidlet.lowGraphic) {
                                GameScreen.addEffectEnd(29, x - 3, y, 0, 0);
                                GameScreen.addEffectEnd(29, x + 3, y, 0, 0);
                                GameScreen.addEffectEnd(52, x - 5, y, 0, 0);
                                GameScreen.addEffectEnd(52, x + 5, y, 0, 0);
                            }
                            // At landing, damage is shown on every unflagged target with hpLost >
                            // 0, and ftam records the landing update.
                            set_objHP_butnot_removeEff(0);
                            ftam = f;
                        }
                    }
                } else if ((f - ftam) >= 60) {
                    removeEff();
                } else if (!GameMidlet.lowGraphic) {
                    // During the first 40 updates after landing, dust effects are added on game
                    // ticks divisible by 10, except with lowGraphic.
                    if ((f - ftam) < 40) {
                        if ((GameCanvas.gameTick % 10) == 0) {
                            GameScreen.addEffectEnd(52, x - 5, y, 0, 0);
                            GameScreen.addEffectEnd(52, x + 5, y, 0, 0);
                        }
                    }
                }
                break;
            case 51:
                // Rocks wait fMove updates, then fall. Their speed grows by 1 per update up to
                // vMax (15), and a flying target is pushed down like in the 13 group.
                if (f > fMove) {
                    for (int i = 0; i < VecEff.size(); i++) {
                        Point obj = (Point) VecEff.elementAt(i);
                        obj.vy++;
                        if (obj.vy > vMax) {
                            obj.vy = vMax;
                        }
                        obj.moveTo_xy(obj.toX, obj.toY);
                        if (CatalogyMonster.isMon_Fly(obj_BeFire.typeMove)) {
                            if (obj.y > obj_BeFire.y) {
                                obj_BeFire.y = obj.y;
                            }
                        }
                        if ((obj.x == obj.toX) && (obj.y == obj.toY)) {
                            // isPaint marks a rock still in the air; on landing it shakes the
                            // screen, queues dust effects, hides the rock and adds 1 to ftam.
                            if (obj.isPaint) {
                                GameCanvas.loadmap.timeVibrateScreen = 20;
                                GameScreen.addEffectEnd(117, obj.x - 3, obj.y, 0, 0);
                                GameScreen.addEffectEnd(117, obj.x + 3, obj.y, 0, 0);
                                GameScreen.addEffectEnd(116, obj.x, obj.y, 0, 0);
                                obj.isPaint = false;
                                ftam += 1;
                            }
                            // The effect ends when the landed count in ftam equals the rock count;
                            // the test runs inside the loop right after a landing is counted.
                            if (ftam == VecEff.size()) {
                                this.removeEff();
                            }
                        }
                    }
                }
                break;
            case 22:
            case 97:
                if (f > fRemove) {
                    this.removeEff();
                }
                break;
            case 96:
                // Ends as soon as createElephantShootIce's particles are gone;
                // updateElephantShootIce runs even on that last update.
                if (VecEff.size() == 0) {
                    this.removeEff();
                }
                updateElephantShootIce();
                break;
            case 23:
                if (f < fMove) {
                    return;
                }
                // A ball is spawned on every fourth update that is at least fMove and at least
                // nFrame, up to fRemove. With an 8-frame image that means updates 12, 16, ... 68.
                if ((f % 4) == 0) {
                    if (f >= fraImgEff.nFrame) {
                        if (f <= fRemove) {
                            createWitchShootBall(objFire, 127);
                        }
                    }
                }
                if (VecEff.size() != 0) {
                    updateWitchShootBall();
                }
                break;
            case 95:
                // Element 0 is the strike point stored at setup, so VecEff must not be cleared
                // before this case runs.
                Point effect_one = (Point) VecEff.elementAt(0);
                if (f > fRemove) {
                    GameScreen.addEffectEnd(108, effect_one.x, effect_one.y, 0, dir);
                    this.removeEff();
                }
                // During the last 10 updates the background blinks on every third update, and a
                // strike effect is queued every 10 updates until fRemove.
                if (f > (fRemove - 10)) {
                    if ((f % 3) == 0) {
                        MapBackGround.BlinkBackGroud();
                    }
                }
                if ((f % 10) == 0) {
                    GameScreen.addEffectEnd(107, effect_one.x, effect_one.y, 0, dir);
                }
                break;
            case 24:
            case 25:
            case 26:
            case 27:
            case 141:
                // The projectile is steered and its frame refreshed only while f < fRemove. It is
                // removed after fRemove once VecEff is empty, with a type-specific end effect (23
                // for 141, 150 at the target otherwise).
                if (f < fRemove) {
                    updateAngleXP(fMove);
                    frame = setFrameAngle(gocT_Arc);
                }
                if (VecEff.size() == 0) {
                    if (f > fRemove) {
                        if (typeEffect == 141) {
                            GameScreen.addEffectEnd(23, x, y, 0, dir);
                        } else {
                            GameScreen.addEffectEnd(150, obj_BeFire.x, y, 0, dir);
                        }
                        this.removeEff();
                    }
                }
                break;
            case 101:
            case 102:
            case 103:
            case 104:
                if (f < fRemove) {
                    updateAngleXP(fMove);
                    frame = 0;
                }
                if (VecEff.size() == 0) {
                    if (f > fRemove) {
                        GameScreen.addEffectEnd(150, obj_BeFire.x, y, 0, dir);
                        this.removeEff();
                    }
                }
                break;
            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
            case 36:
            case 37:
            case 38:
            case 39:
            case 44:
            case 45:
            case 48:
            case 49:
            case 94:
            case 113:
            case 114:
            case 117:
                if (f >= fRemove) {
                    this.removeEff();
                }
                break;
            case 33:
                // Each hit copy advances its own counter; the effect ends on the update where the
                // last copy's counter equals its fRe.
                if (f >= 1) {
                    for (int i = 0; i < VecEff.size(); i++) {
                        Point point = (Point) VecEff.elementAt(i);
                        point.update();
                        if (point.f == point.fRe) {
                            if (i == (VecEff.size() - 1)) {
                                removeEff();
                            }
                        }
                    }
                }
                break;
            case 34:
                // Each update re-centres the secondary arc on the seed's current primary arc
                // point, places the seed at its dirThrow entry, and moves one arc point on.
                for (int i = 0; i < VecEff.size(); i++) {
                    Point point = (Point) VecEff.elementAt(i);
                    point.update();
                    set_shoot_arc2(10, xDot[point.idir], yDot[point.idir], 5, 0);
                    point.x = xDot2[point.dirThrow];
                    point.y = yDot2[point.dirThrow];
                    // When a seed runs past the first arc point, removeEff is called and the hit
                    // effect 150 is queued at the target.
                    point.idir -= 1;
                    if (point.idir < 0) {
                        point.idir = 0;
                        removeEff();
                        GameScreen.addEffectEnd(150, obj_BeFire.x, obj_BeFire.y, 0, obj_BeFire.Direction);
                    }
                    point.dirThrow -= 1;
                    // dirThrow cycles downward and wraps to the last xDot2 index, so the seed
                    // keeps circling around the moving arc point.
                    if (point.dirThrow < 0) {
                        point.dirThrow = xDot2.Length - 1;
                    }
                }
                break;
            case 50:
            case 118:
            case 136:
            case 137:
                // Same path as type 34, but idir and dirThrow step only on even counter values, so
                // the shot moves at half that pace. At impact it queues the end effect id stored
                // in ftam and plays sound 13.
                for (int i = 0; i < VecEff.size(); i++) {
                    Point point = (Point) VecEff.elementAt(i);
                    point.update();
                    set_shoot_arc2(20, xDot[point.idir], yDot[point.idir], 5, 0);
                    point.x = xDot2[point.dirThrow];
                    point.y = yDot2[point.dirThrow];
                    if ((point.f % 2) == 0) {
                        point.idir -= 1;
                    }
                    if (point.idir < 0) {
                        point.idir = 0;
                        removeEff();
                        GameScreen.addEffectEnd(ftam, obj_BeFire.x, obj_BeFire.y, 0, obj_BeFire.Direction);
                        mSound.playSound(obj_BeFire.x, obj_BeFire.y, 13, mSound.volumeSound);
                    }
                    if ((point.f % 2) == 0) {
                        point.dirThrow -= 1;
                    }
                    if (point.dirThrow < 0) {
                        point.dirThrow = xDot2.Length - 1;
                    }
                }
                break;
            case 35:
                upd_boss_shoot_root();
                break;
            case 40:
            case 41:
            case 42:
            case 43:
                update_eff_smoke_aoe();
                break;
            case 100:
                updatexerath3();
                break;
            case 105:
            case 106:
                if (f >= fRemove) {
                    this.removeEff();
                }
                break;
            case 107:
            case 108:
            case 109:
            case 110:
                // A spark starts once f passes its fSmall delay and is dropped when its counter
                // passes fRe; the effect ends when none remain.
                for (int i = 0; i < VecEff.size(); i++) {
                    Point point = (Point) VecEff.elementAt(i);
                    if (point != null) {
                        if (f > point.fSmall) {
                            point.update();
                            if (point.f > point.fRe) {
                                VecEff.removeElement(point);
                                if (VecEff.size() == 0) {
                                    removeEff();
                                }
                            }
                        }
                    }
                }
                break;
            case 111:
                for (int i = 0; i < VecEff.size(); i++) {
                    Point point = (Point) VecEff.elementAt(i);
                    if (point != null) {
                        // A peck runs once f passes its ftam delay. A finished peck is dropped;
                        // while others remain the target takes a hit through setshowHp and
                        // setgetHit, and the last one calls removeEff. With n_dame_show 3, each
                        // display shows a third of hpLost.
                        if (f > point.ftam) {
                            point.update();
                            if (point.f > point.fRe) {
                                VecEff.removeElement(point);
                                if (VecEff.size() == 0) {
                                    removeEff();
                                    GameScreen.addEffectEnd(150, obj_BeFire.x, obj_BeFire.y + obj_BeFire.dy, 0, obj_BeFire.Direction);
                                } else {
                                    Object_Effect_Skill objEff = Object_Effect_Skill.getObj_Eff(vec_ObjBeFire, obj_BeFire.ID, obj_BeFire.typeObject);
                                    setshowHp(objEff);
                                    setgetHit();
                                    GameScreen.addEffectEnd(150, obj_BeFire.x, obj_BeFire.y + obj_BeFire.dy, 0, obj_BeFire.Direction);
                                }
                            }
                        }
                    }
                }
                break;
            case 112:
                // Segments start after their ftam delay of 4 updates; the effect ends when any
                // started segment's counter passes fRe 16.
                for (int i = 0; i < VecEff.size(); i++) {
                    Point point = (Point) VecEff.elementAt(i);
                    if (point != null) {
                        if (f > point.ftam) {
                            if (i == 0) {
                                // Only the first segment checks the map bounds. Once it passes
                                // them, isAdd_SubEff is set and stops the vx of each segment
                                // updated from then on.
                                if (point.vx > 0) {
                                    if ((point.x + fraImgEff.frameWidth) > (GameCanvas.loadmap.maxWMap + 20)) {
                                        point.vx = 0;
                                        this.isAdd_SubEff = true;
                                    }
                                } else if (point.vx < -10) {
                                    if (point.x < 0) {
                                        this.isAdd_SubEff = true;
                                    }
                                }
                            }
                            if (isAdd_SubEff) {
                                point.vx = 0;
                            }
                            point.update();
                            if (point.f > point.fRe) {
                                removeEff();
                            } else if (i == 0) {
                                // Damage is shown when the first segment's counter is 3, 7, 11 or
                                // 15, which gives four displays within fRe 16, matching
                                // n_dame_show 4.
                                if ((point.f % 4) == 3) {
                                    Object_Effect_Skill objEff = Object_Effect_Skill.getObj_Eff(vec_ObjBeFire, obj_BeFire.ID, obj_BeFire.typeObject);
                                    setshowHp(objEff);
                                    setgetHit();
                                    GameScreen.addEffectEnd(0, obj_BeFire.x, obj_BeFire.y + obj_BeFire.dy, 0, obj_BeFire.Direction);
                                }
                            }
                        }
                    }
                }
                break;
            case 115:
                moveTo_xy(toX, toY, fMove, (int) idEndeff);
                break;
            case 116:
                if (f < fMove) {
                    this.x += dx_Skill;
                    this.y += dy_Skill;
                    // During the straight phase, frames 0, 1 and 2 each last n_frame_paint (4)
                    // updates; with fMove 15 the straight phase ends on frame 2.
                    if (f > (n_frame_paint * 2)) {
                        frame = 2;
                    } else if (f > n_frame_paint) {
                        frame = 1;
                    } else {
                        frame = 0;
                    }
                } else if (f < fRemove) {
                    updateAngleXP(fMove);
                    frame = 3;
                }
                if (VecEff.size() == 0) {
                    if (f > fRemove) {
                        this.removeEff();
                    }
                }
                break;
            case 46:
            case 47:
                // Frames cycle every n_frame_paint updates. Movement is straight by
                // dx_Skill/dy_Skill for fMove = 1 update, then steered by updateAngleXP until
                // fRemove.
                frame = (f / n_frame_paint) % fraImgEff.nFrame;
                if (f < fMove) {
                    this.x += dx_Skill;
                    this.y += dy_Skill;
                } else if (f < fRemove) {
                    updateAngleXP(fMove);
                }
                if (VecEff.size() == 0) {
                    if (f > fRemove) {
                        GameScreen.addEffectEnd(ftam, obj_BeFire.x, y, 0, dir);
                        this.removeEff();
                    }
                }
                break;
            case 119:
                upd_boss_snail_bomb();
                break;
            case 120:
                upd_boss_voi_damchan();
                break;
            case 121:
                upd_boss_ga_phunlua();
                break;
            case 125:
                upd_boss_ngua_gio();
                break;
            case 122:
                upd_boss_ngua_set();
                break;
            case 124:
                upd_boss_ngua_kick();
                break;
            case 123:
                upd_boss_ngua_gioAoe();
                break;
            case 126:
                upd_boss_quyrong_phunlua();
                break;
            case 127:
                upd_boss_quyrong_luachay();
                break;
            case 128:
                upd_boss_quyrong_baolua();
                break;
            case 129:
                upd_boss_quyrong_thienthach();
                break;
            case 135:
                upd_boss_giaolong_spec();
                break;
            case 133:
                upd_boss_rua_iceBeam();
                break;
            case 142:
                upd_boss_motmat_damchan();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Advances the arc from createXerath3: gravity first, then position. When f reaches fRemove
    /// the position snaps to the target and a landing effect is queued 10 px lower.
    /// </summary>
    private void updatexerath3() {
        this.vy1000 += xplus;
        this.x1000 += vx1000;
        this.y1000 += vy1000;
        if (f == fRemove) {
            this.x1000 = toX * 1000;
            this.y1000 = toY;
            GameScreen.addEffectEnd(29, toX, toY + 10, 0, dir);
        }
        if (f >= fRemove) {
            if (VecEff.size() == 0) {
                this.removeEff();
            }
        } else {
            // Until landing, one trail point is added per update at the current position, and
            // image fraImgSubEff is used when CRes.random(3) returns 0.
            for (int i = 0; i < 1; i++) {
                Point trail = new Point();
                trail.x = x1000 / 1000;
                trail.y = y1000;
                if (CRes.random(3) == 0) {
                    trail.fraImgEff = fraImgSubEff;
                } else {
                    trail.fraImgEff = fraImgSub2Eff;
                }
                VecEff.addElement(trail);
            }
        }
        // Trail points live 8 updates; i is stepped back after a removal so the element that moved
        // into that slot is not skipped.
        for (int i = 0; i < VecEff.size(); i++) {
            Point trail = (Point) VecEff.elementAt(i);
            trail.f++;
            if (trail.f >= 8) {
                VecEff.removeElement(trail);
                i--;
            }
        }
    }

    /// <summary>
    /// Nothing is drawn once the effect is removed or while f is -1, that is, before the first
    /// update and after removeEff.
    /// </summary>
    public override void paint(mGraphics g) {
        if (isRemove || f == -1) {
            return;
        }
        if (obj_BeFire == null) {
            paintNontarget(g);
        } else {
            paintTarget(g);
        }
    }

    /// <summary>
    /// Only bow arrows, type 139 and the boss types draw without a main target; other non-target
    /// types draw nothing.
    /// </summary>
    private void paintNontarget(mGraphics g) {
        switch (typeEffect) {
            case 139:
                pnt_boss_khi_khicon(g);
                break;
            case 52:
            case 53:
            case 54:
            case 55:
            case 56:
            case 57:
            case 60:
            case 61:
            case 7:
            case 8:
            case 10:
            case 1:
                paint_Arrow(g, fraImgEff, frame, x, y, mGraphics.VCENTER | mGraphics.HCENTER, false);
                break;
            case 35:
                pnt_boss_shoot_root(g);
                break;
            case 119:
                pnt_boss_snail_bomb(g);
                break;
            case 120:
                pnt_boss_voi_damchan(g);
                break;
            case 121:
                pnt_boss_ga_phunlua(g);
                break;
            case 125:
                pnt_boss_ngua_gio(g);
                break;
            case 122:
                pnt_boss_ngua_set(g);
                break;
            case 124:
                pnt_boss_ngua_kick(g);
                break;
            case 123:
                pnt_boss_ngua_gioAoe(g);
                break;
            case 127:
                pnt_boss_quyrong_luachay(g);
                break;
            case 128:
                pnt_boss_quyrong_baolua(g);
                break;
            case 129:
                pnt_boss_quyrong_thienthach(g);
                break;
            case 133:
                pnt_boss_rua_iceBeam(g);
                break;
            case 135:
                pnt_boss_giaolong_spec(g);
                break;
            case 142:
                pnt_boss_motmat_damchan(g);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Drawing for effects with a main target. Cases that break with no call, such as the melee
    /// group and 95, rely on the end effects queued elsewhere.
    /// </summary>
    private void paintTarget(mGraphics g) {
        switch (typeEffect) {
            case 139:
                pnt_boss_khi_khicon(g);
                break;
            case 134:
                pnt_boss_giaolong_hit(g);
                break;
            case 131:
                pnt_monster_hit_eff_212(g);
                break;
            case 1001:
                pnt_boss_soitinh_baytoi(g);
                break;
            case 0:
            case 2:
            case 62:
            case 63:
            case 83:
            case 84:
                break;
            case 19:
            case 67:
                pnt_sword_loankiem(g);
                break;
            case 66:
                pnt_sword_hoitu(g);
                break;
            case 18:
            case 64:
            case 65:
                pnt_sword_xuyenthung(g);
                break;
            case 21:
            case 70:
            case 72:
                pnt_sword_guomthanbi(g);
                break;
            case 1:
            case 3:
            case 7:
            case 8:
            case 10:
            case 52:
            case 53:
            case 54:
            case 55:
            case 56:
            case 57:
            case 60:
            case 61:
            case 73:
            case 74:
                paint_Arrow(g, fraImgEff, frame, x, y, mGraphics.VCENTER | mGraphics.HCENTER, false);
                break;
            case 14:
            case 75:
            case 76:
                pnt_staff_songchuong(g);
                break;
            case 15:
            case 77:
            case 78:
                pnt_staff_caudien(g);
                break;
            case 17:
            case 81:
            case 82:
                // Nothing is drawn before fMove; after that the strike appears at the target's
                // current position.
                if (f < fMove) {
                    return;
                }
                paint_Magic_Judgment(g, fraImgEff, obj_BeFire.x, obj_BeFire.y + obj_BeFire.dy, fraImgSubEff);
                break;
            case 4:
                if (f < fMove) {
                    return;
                }
                paint_throw_weapon(g);
                break;
            case 6:
                // The two ints are the lightning colours passed to paintLighting;
                // pnt_staff_caudien passes the same pair in decimal form for types other than 77.
                paintLighting(g, 0xFFF600, 0xFFFFFF);
                break;
            case 5:
                // Drawing starts at update 4, with the trail drawn under the arrow.
                if (f >= 4) {
                    paintSubEffect(g);
                    paint_Arrow(g, fraImgEff, frame, x, y, mGraphics.VCENTER | mGraphics.HCENTER, false);
                }
                break;
            case 11:
            case 85:
            case 86:
                pnt_axe_dongtho(g);
                break;
            case 13:
            case 91:
            case 92:
                // The falling object blinks on even game ticks until fMove - 2. It is then drawn
                // steadily for 40 updates counted from ftam, and afterwards it blinks again until
                // removal.
                if (f < fMove - 2) {
                    if ((GameCanvas.gameTick % 2) == 0) {
                        fraImgEff.drawFrame(1, x, y, 0, 33, g);
                    }
                } else if ((f - ftam) < 40) {
                    fraImgEff.drawFrame(0, x, y, 0, 33, g);
                } else if ((GameCanvas.gameTick % 2) == 0) {
                    fraImgEff.drawFrame(1, x, y, 0, 33, g);
                }
                break;
            case 51:
                for (int i = 0; i < VecEff.size(); i++) {
                    Point point = (Point) VecEff.elementAt(i);
                    if (point.isPaint) {
                        // Rocks still in the air blink on even game ticks until fMove - 2, then
                        // are drawn steadily until they land and isPaint is cleared.
                        if (f < (fMove - 2)) {
                            if ((GameCanvas.gameTick % 2) == 0) {
                                fraImgEff.drawFrame(0, point.x, point.y, 0, 33, g);
                            }
                        } else {
                            fraImgEff.drawFrame(0, point.x, point.y, 0, 33, g);
                        }
                    }
                }
                break;
            case 97:
                if (fraImgEff != null) {
                    fraImgEff.drawFrameEffectSkill(f / 2, x, y, dir_nguoc, 33, g);
                }
                break;
            case 96:
                paintElephantShootIce(g, fraImgEff);
                break;
            case 23:
                if (fraImgEff != null) {
                    if (f <= fRemove) {
                        // The witch's cast image is drawn at the caster until fRemove, cycling one
                        // frame per update, and the balls are drawn on top.
                        fraImgEff.drawFrameEffectSkill(f % fraImgEff.nFrame, objFire.x, objFire.y + objFire.dy, dir, 33, g);
                    }
                }
                paintWitchShootBall(g, fraImgSubEff);
                break;
            case 95:
                break;
            case 24:
            case 25:
            case 26:
            case 27:
            case 101:
            case 102:
            case 103:
            case 104:
            case 141:
                paint_Arrow(g, fraImgEff, frame, x, y, mGraphics.VCENTER | mGraphics.HCENTER, false);
                break;
            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
            case 36:
            case 37:
            case 38:
            case 39:
            case 44:
            case 45:
            case 48:
            case 49:
            case 94:
            case 113:
            case 114:
            case 117:
                if (fraImgEff != null) {
                    fraImgEff.drawFrameEffectSkill((f / n_frame_paint) % fraImgEff.nFrame, x, y, dir_nguoc, 33, g);
                }
                break;
            case 33:
                if (fraImgEff != null) {
                    fraImgEff.drawFrameEffectSkill((f / n_frame_paint) % fraImgEff.nFrame, x, y, dir_nguoc, 33, g);
                    for (int i = 0; i < VecEff.size(); i++) {
                        Point point = (Point) VecEff.elementAt(i);
                        if (point.f < point.fRe) {
                            // The main copy cycles with f, and each extra copy cycles with its own
                            // counter until it reaches fRe.
                            fraImgEff.drawFrameEffectSkill((point.f / n_frame_paint) % fraImgEff.nFrame, point.x, point.y, dir_nguoc, 33, g);
                        }
                    }
                }
                break;
            case 34:
            case 50:
            case 118:
            case 136:
            case 137:
                for (int i = 0; i < VecEff.size(); i++) {
                    Point point = (Point) VecEff.elementAt(i);
                    // Particles are drawn with their own counter, two updates per frame, until
                    // they reach fRe.
                    if (point.f < point.fRe) {
                        fraImgEff.drawFrameEffectSkill((point.f / 2) % fraImgEff.nFrame, point.x, point.y, dir, 33, g);
                    }
                }
                break;
            case 35:
                pnt_boss_shoot_root(g);
                break;
            case 40:
            case 41:
            case 42:
            case 43:
                for (int i = 0; i < VecEff.size(); i++) {
                    Point point = (Point) VecEff.elementAt(i);
                    if (fraImgEff != null) {
                        // Smoke particle positions are stored scaled by 1000. Frame 0 is used
                        // while vMax is positive; otherwise each particle's own frame is used.
                        if (vMax > 0) {
                            fraImgEff.drawFrameEffectSkill(0, point.x / 1000, point.y / 1000, 0, 3, g);
                        } else {
                            fraImgEff.drawFrameEffectSkill(point.frame, point.x / 1000, point.y / 1000, 0, 3, g);
                        }
                    }
                }
                break;
            case 100:
                if (f <= fRemove) {
                    // x1000 is scaled by 1000 but y1000 is plain pixels, matching createXerath3;
                    // trail points cycle their image every 2 of their updates.
                    fraImgEff.drawFrame(1, x1000 / 1000, y1000, dir, 3, g);
                }
                for (int i = 0; i < VecEff.size(); i++) {
                    Point point = (Point) VecEff.elementAt(i);
                    point.fraImgEff.drawFrame(point.f / 2, point.x, point.y, dir, 3, g);
                }
                break;
            case 105:
            case 106:
                // The image is drawn twice, side by side, the second copy one frame width to the
                // right and flipped with transform 2.
                if (f <= fRemove) {
                    fraImgEff.drawFrameEffectSkill((f / n_frame_paint) % fraImgEff.nFrame, x, y, 0, 33, g);
                    fraImgEff.drawFrameEffectSkill((f / n_frame_paint) % fraImgEff.nFrame, x + fraImgEff.frameWidth, y, 2, 33, g);
                }
                break;
            case 107:
            case 108:
            case 109:
            case 110:
                for (int i = 0; i < VecEff.size(); i++) {
                    Point point = (Point) VecEff.elementAt(i);
                    if (point != null) {
                        if (f > point.fSmall) {
                            if (point.f < point.fRe) {
                                fraImgEff.drawFrameEffectSkill((point.f / n_frame_paint) % fraImgEff.nFrame, point.x, point.y, 0, 33, g);
                            }
                        }
                    }
                }
                break;
            case 111:
                for (int i = 0; i < VecEff.size(); i++) {
                    Point point = (Point) VecEff.elementAt(i);
                    if (point != null) {
                        if (f > point.ftam) {
                            if (point.f < point.fRe) {
                                point.fraImgEff.drawFrameEffectSkill((point.f / n_frame_paint) % point.fraImgEff.nFrame, point.x, point.y, point.dir, 33, g);
                            }
                        }
                    }
                }
                break;
            case 112:
                // For the first 6 updates only the head image plays. After that the head
                // alternates frames 1 and 2, the mouth image sits 17 px ahead, and the flame
                // segments are clipped to a 50 px band of width x1000.
                if (f < 6) {
                    fraImgSubEff.drawFrameEffectSkill((f / n_frame_paint) % fraImgSubEff.nFrame, x, y, dir, 33, g);
                } else {
                    fraImgSubEff.drawFrameEffectSkill(f % 6 > 2 ? 2 : 1, x, y, dir, 33, g);
                    int xMouth = dir == 2 ? x + 17 : x - 17;
                    fraImgEff.drawFrameEffectSkill((f / n_frame_paint) % fraImgEff.nFrame, xMouth, y, dir, 33, g);
                    if (dir == 2) {
                        g.setClip(x, y - 30, x1000, 50);
                    } else {
                        g.setClip(0, y - 30, x1000, 50);
                    }
                    for (int i = 0; i < VecEff.size(); i++) {
                        Point point = (Point) VecEff.elementAt(i);
                        if (point != null) {
                            if (f > point.ftam) {
                                if (point.f < point.fRe) {
                                    point.fraImgEff.drawFrameEffectSkill((f / n_frame_paint) % point.fraImgEff.nFrame, point.x, point.y, dir, 33, g);
                                }
                            }
                        }
                    }
                }
                break;
            case 46:
            case 47:
            case 115:
            case 116:
                paint_Arrow(g, fraImgEff, frame, x, y, mGraphics.VCENTER | mGraphics.HCENTER, false);
                break;
            case 119:
                pnt_boss_snail_bomb(g);
                break;
            case 120:
                pnt_boss_voi_damchan(g);
                break;
            case 121:
                pnt_boss_ga_phunlua(g);
                break;
            case 125:
                pnt_boss_ngua_gio(g);
                break;
            case 122:
                pnt_boss_ngua_set(g);
                break;
            case 124:
                pnt_boss_ngua_kick(g);
                break;
            case 123:
                pnt_boss_ngua_gioAoe(g);
                break;
            case 126:
                pnt_boss_quyrong_phunlua(g);
                break;
            case 127:
                pnt_boss_quyrong_luachay(g);
                break;
            case 128:
                pnt_boss_quyrong_baolua(g);
                break;
            case 129:
                pnt_boss_quyrong_thienthach(g);
                break;
            case 133:
                pnt_boss_rua_iceBeam(g);
                break;
            case 135:
                pnt_boss_giaolong_spec(g);
                break;
            case 142:
                pnt_boss_motmat_damchan(g);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The parameter dir is the caster's Direction and hides the dir field, which is not yet
    /// computed when set_New_Effect calls this. Types not listed keep dx_Skill and dy_Skill at
    /// their current values.
    /// </summary>
    public void setDx_Dy(sbyte dir) {
        switch (typeEffect) {
            case 139:
                dy_Skill = -25;
                break;
            case 0:
            case 2:
            case 62:
            case 63:
            case 83:
            case 84:
                this.dx_Skill = 0;
                this.dy_Skill = 0;
                break;
            case 19:
            case 66:
            case 67:
                // Example: a caster facing Direction 0 gets dx 9 for these types and a caster
                // facing any other way gets -9; the effect then starts 10 px above the caster's
                // drawn height.
                if (dir == 0) {
                    dx_Skill = 9;
                } else {
                    dx_Skill = -9;
                }
                this.dy_Skill = -10;
                break;
            case 87:
            case 88:
            case 93:
                if (dir == 0) {
                    dx_Skill = 9;
                } else {
                    dx_Skill = -9;
                }
                this.dy_Skill = -5;
                break;
            case 18:
            case 64:
            case 65:
                this.dy_Skill = -6;
                break;
            case 4:
                if (dir == 0) {
                    this.dx_Skill = 10;
                    this.dy_Skill = -10;
                } else {
                    this.dx_Skill = -15;
                    this.dy_Skill = -10;
                }
                break;
            case 1:
            case 7:
            case 52:
            case 53:
            case 54:
            case 55:
                // The two sides are not mirror images: Direction 0 gives +7, the other side -8,
                // both 7 px up.
                if (dir == 0) {
                    this.dx_Skill = 7;
                    this.dy_Skill = -7;
                } else {
                    this.dx_Skill = -8;
                    this.dy_Skill = -7;
                }
                break;
            case 10:
            case 60:
            case 61:
                if (dir == 0) {
                    this.dx_Skill = 8;
                    this.dy_Skill = -6;
                } else {
                    this.dx_Skill = -9;
                    this.dy_Skill = -6;
                }
                break;
            case 8:
            case 56:
            case 57:
                if (dir == 0) {
                    this.dx_Skill = 8;
                    this.dy_Skill = -8;
                } else {
                    this.dx_Skill = -9;
                    this.dy_Skill = -8;
                }
                break;
            case 9:
            case 58:
            case 59:
                this.dx_Skill = 0;
                this.dy_Skill = -7;
                break;
            case 3:
            case 14:
            case 73:
            case 74:
            case 75:
            case 76:
                if (dir == 0) {
                    this.dx_Skill = 5;
                } else {
                    this.dx_Skill = -5;
                }
                this.dy_Skill = -7;
                break;
            case 6:
                if (dir == 0) {
                    this.dx_Skill = 20;
                    this.dy_Skill = -7;
                } else {
                    this.dx_Skill = -20;
                    this.dy_Skill = -7;
                }
                break;
            case 5:
                if (dir == 0) {
                    this.dx_Skill = 16;
                    this.dy_Skill = -7;
                } else {
                    this.dx_Skill = -17;
                    this.dy_Skill = -7;
                }
                break;
            case 11:
            case 85:
            case 86:
                if (dir == 0) {
                    this.dx_Skill = 20;
                    this.dy_Skill = -10;
                } else {
                    this.dx_Skill = -20;
                    this.dy_Skill = -10;
                }
                break;
            case 12:
            case 89:
            case 90:
                this.dx_Skill = 0;
                this.dy_Skill = 4;
                break;
            case 24:
            case 25:
            case 26:
            case 27:
            case 101:
            case 102:
            case 103:
            case 104:
            case 141:
                if (dir == 0) {
                    this.dx_Skill = 5;
                    this.dy_Skill = -5;
                } else {
                    this.dx_Skill = -5;
                    this.dy_Skill = -5;
                }
                break;
            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
            case 33:
            case 37:
            case 39:
            case 44:
            case 45:
            case 113:
            case 114:
            case 117:
                if (dir == 0) {
                    this.dx_Skill = 10;
                    this.dy_Skill = 5;
                } else {
                    this.dx_Skill = -10;
                    this.dy_Skill = 5;
                }
                break;
            case 115:
                if (dir == 0) {
                    this.dx_Skill = 20;
                    this.dy_Skill = -5;
                } else {
                    this.dx_Skill = -20;
                    this.dy_Skill = -5;
                }
                break;
            case 46:
            case 47:
            case 116:
                if (dir == 0) {
                    this.dx_Skill = 7;
                    this.dy_Skill = -7;
                } else {
                    this.dx_Skill = -7;
                    this.dy_Skill = -7;
                }
                break;
            case 34:
                if (dir == 0) {
                    this.dx_Skill = 25;
                    this.dy_Skill = -30;
                } else {
                    this.dx_Skill = -25;
                    this.dy_Skill = -30;
                }
                break;
            case 50:
            case 118:
            case 136:
            case 137:
                if (dir == 0) {
                    this.dx_Skill = 10;
                    this.dy_Skill = -5;
                } else {
                    this.dx_Skill = -10;
                    this.dy_Skill = -5;
                }
                break;
            case 35:
                if (dir == 0) {
                    dx_Skill = 40;
                    this.dy_Skill = -20;
                } else {
                    this.dx_Skill = -40;
                    this.dy_Skill = -20;
                }
                break;
            case 111:
                if (dir == 0) {
                    this.dx_Skill = -15;
                    this.dy_Skill = -15;
                } else {
                    this.dx_Skill = 15;
                    this.dy_Skill = -15;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Ends the effect unless isUpdateRemove is set. It clears the particles, shows damage and hit
    /// actions for targeted effects, hides the effect with f = -1, flags matching specs to play,
    /// and shows the caster again after the 18/64/65 dash.
    /// </summary>
    public override void removeEff() {
        if (!isUpdateRemove) {
            if (VecEff.size() > 0) {
                VecEff.removeAllElements();
            }
            if (VecSubEff.size() > 0) {
                VecSubEff.removeAllElements();
            }
            // Damage display at removal runs only for targeted effects and only while isEff is
            // false. upd_sword_hoitu and upd_staff_songchuong set isEff = true before calling
            // here, because they have already shown each hit.
            if (!isNonTarget) {
                if (!isEff) {
                    AddNumAndEffPlus(this.vec_ObjBeFire);
                }
                setgetHit();
            }
            isRemove = true;
            this.f = -1;
            setPlayEffSpec();
            // The dash types hide the caster at setup; it is made visible again here in case the
            // effect ends before upd_sword_xuyenthung shows it.
            if (((typeEffect == 18) ||
                    (typeEffect == 65)) ||
                    (typeEffect == 64)) {
                if (objFire != null) {
                    if (!objFire.isPaint) {
                        objFire.isPaint = true;
                    }
                }
            }
        } else {
            // First call on a persistent effect: f restarts at 0 and the flag is cleared, so the
            // next removeEff call really removes it.
            this.f = 0;
            this.isUpdateRemove = false;
        }
    }

    /// <summary>
    /// Starts the death of the entry's object unless it is already dead. It dies when the entry
    /// forces it through isSet_ObjDie, or when its hp is 0 or less, its Action is not 4 and
    /// waitfordie is set.
    /// </summary>
    public static void setObjDie(Object_Effect_Skill objEff) {
        if (objEff != null) {
            MainObject obj = MainObject.get_Object(objEff.id, objEff.typeObj);
            if (obj != null && !obj.isDie) {
                if (objEff.isSet_ObjDie) {
                    obj.beginDie();
                } else if (obj.hp <= 0 && obj.Action != 4 && obj.waitfordie) {
                    obj.beginDie();
                }
            }
        }
    }

    /// <summary>
    /// Uses the spec id from getIdEffSpec and flags every matching Effect_Spec on each listed
    /// target to play; for -1 nothing happens.
    /// </summary>
    public void setPlayEffSpec() {
        int idEff_SPEC = getIdEffSpec();
        if (idEff_SPEC != -1) {
            for (int i = 0; i < vec_ObjBeFire.size(); i++) {
                MainObject objBeFire = Object_Effect_Skill.getMainObj(vec_ObjBeFire, i);
                for (int j = 0; j < objBeFire.vecEffects_spec.size(); j++) {
                    Effect_Spec effSpec = (Effect_Spec) objBeFire.vecEffects_spec.elementAt(j);
                    if (idEff_SPEC == effSpec.typeEffect) {
                        effSpec.isPlay = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only type 78 maps to a spec id (404); every other type returns -1.
    /// </summary>
    public short getIdEffSpec() {
        short idEff_SPEC = (short) -1;
        switch (typeEffect) {
            case 78:
                idEff_SPEC = 404;
                break;
            default:
                break;
        }
        return idEff_SPEC;
    }

    /// <summary>
    /// isSkill_AOE_SPEC types put each listed object not yet flagged isSet_GetHit into action 3 and
    /// pass n_dame_show to set_getHit. Other types only set action 3 on the main target.
    /// </summary>
    public override void setgetHit() {
        if (isSkill_AOE_SPEC(typeEffect)) {
            for (int i = 0; i < vec_ObjBeFire.size(); i++) {
                Object_Effect_Skill objEff = (Object_Effect_Skill) vec_ObjBeFire.elementAt(i);
                if (!objEff.isSet_GetHit) {
                    MainObject objBeFire = MainObject.get_Object(objEff.id, objEff.typeObj);
                    if (objBeFire != null) {
                        objBeFire.setAction(3, 1);
                        objEff.set_getHit(n_dame_show);
                    }
                }
            }
        } else if (obj_BeFire != null) {
            obj_BeFire.setAction(3, 2);
        }
    }

    /// <summary>
    /// Shows the damage for one entry, then passes n_dame_show to the entry's set_getHit.
    /// </summary>
    public override void setshowHp(Object_Effect_Skill objEff) {
        AddNumAndEffPlus(objEff);
        objEff.set_getHit(n_dame_show);
    }

    /// <summary>
    /// Applies one entry's damage to its object and shows the number. It returns early for a null
    /// entry, an entry already flagged isSet_GetHit, or an object that is missing, removed or
    /// stopped.
    /// </summary>
    public override void AddNumAndEffPlus(Object_Effect_Skill objEff) {
        if (objEff == null) {
            return;
        }
        if (objEff.isSet_GetHit) {
            return;
        }
        MainObject obj = MainObject.get_Object(objEff.id, objEff.typeObj);
        if (obj == null || obj.isRemove || obj.isStop) {
            return;
        }
        if (isUpdateHp) {
            if (objFire != null) {
                if (objFire.me) {
                    // On the character-creation screen, hits by the local caster get a random
                    // hpLost of 10 to 20, with hpCur computed from obj_BeFire's hp.
                    if (GameCanvas.currentScreen == GameCanvas.createCharScr) {
                        objEff.hpLost = CRes.random(10, 20);
                        objEff.hpCur = obj_BeFire.hp - objEff.hpLost;
                    }
                }
            }
            // hp only moves down, toward hpCur. With n_dame_show > 1 it drops by an equal share
            // per call: hp 200, hpCur 110, hpLost 90 and three displays give 170, 140, then 110,
            // after which hpCur < hp no longer holds. Otherwise hp is set straight to hpCur.
            if (objEff.hpLost > 0) {
                if (objEff.hpCur < obj.hp) {
                    if (n_dame_show > 1) {
                        obj.setHp_Mp(0, obj.hp - (objEff.hpLost / n_dame_show));
                    } else {
                        obj.setHp_Mp(0, objEff.hpCur);
                    }
                }
                obj.setShowHp();
            }
        }
        if (objEff.hpLost > 0) {
            obj.set_moveX_atked(1, objFire);
        }
        // Bonus effects run before the number is drawn. Types 25 and 26 draw their own number and
        // zero hpLost, so the plain number below is skipped.
        setAddEffPlus(objEff, obj, objFire);
        if (objEff.hpLost > 0) {
            // Colour 5 is used when the hit object is the local player, and colour 1 otherwise;
            // split hits show hpLost / n_dame_show, e.g. 90 over 3 shows "30".
            sbyte color_num = 1;
            if (obj.me) {
                color_num = 5;
            }
            string num = string.Empty + objEff.hpLost;
            if (n_dame_show > 1) {
                num = string.Empty + (objEff.hpLost / n_dame_show);
            }
            GameScreen.addEffectNum(num, obj.x, obj.y + obj.dy - obj.h, color_num);
        }
        setObjDie(objEff);
    }

    /// <summary>
    /// Shows damage for the whole list on isSkill_AOE_SPEC types, or only for the main target's
    /// entry otherwise, then clears isEff.
    /// </summary>
    public override void AddNumAndEffPlus(mVector vec) {
        if (vec == null || vec.size() == 0) {
            return;
        }
        if (isSkill_AOE_SPEC(typeEffect)) {
            for (int i = 0; i < vec.size(); i++) {
                Object_Effect_Skill objEff = (Object_Effect_Skill) vec.elementAt(i);
                AddNumAndEffPlus(objEff);
            }
        } else if (obj_BeFire != null) {
            Object_Effect_Skill objEff = Object_Effect_Skill.getObj_Eff(vec, obj_BeFire.ID, obj_BeFire.typeObject);
            AddNumAndEffPlus(objEff);
        }
        if (isEff) {
            isEff = false;
        }
    }

    /// <summary>
    /// Draws the bonus effects listed in the entry's mEffTypePlus once per entry, at the pos
    /// offsets in turn. Types 25 and 26 carry hpLost into their own effect and then zero it.
    /// </summary>
    public static void setAddEffPlus(Object_Effect_Skill objEff, MainObject obj, MainObject objFire) {
        if (objEff == null || obj == null) {
            return;
        }
        if (objEff.isSet_EffPlus) {
            return;
        }
        int count = objEff.mEffTypePlus.Length;
        ipos = 0;
        for (int i = 0; i < count; i++) {
            int x_plus = (obj.x + pos[ipos][0]);
            int y_plus = (obj.y + obj.dy - obj.h) + pos[ipos][1];
            ipos += 1;
            if (ipos > (pos.Length - 1)) {
                ipos = 0;
            }
            switch (objEff.mEffTypePlus[i]) {
                case 24:
                    GameScreen.addEffectEnd(110, x_plus, y_plus, 0, 0);
                    break;
                case 25:
                    int objFireDir = 0;
                    if (objFire != null) {
                        objFireDir = objFire.Direction;
                    }
                    // The critical-hit effect id defaults to 66; monsters (typeObject 1) get
                    // theirs from Effect_End.set_TypeCrit_Mon.
                    short idCrit = (short) 66;
                    if (obj.typeObject == 1) {
                        idCrit = Effect_End.set_TypeCrit_Mon(obj.idCatMonster);
                    }
                    GameScreen.addEffectEnd((int) idCrit, obj.x, obj.y + obj.dy - obj.h / 2, 0, objFireDir);
                    GameScreen.addEffectEnd(109, objEff.hpLost, x_plus, y_plus, 0, 0);
                    objEff.hpLost = 0;
                    break;
                case 26:
                    GameScreen.addEffectEnd(112, objEff.hpLost, x_plus, y_plus, 0, 0);
                    objEff.hpLost = 0;
                    break;
                case 27:
                    GameScreen.addEffectEnd(114, obj.x, obj.y + obj.dy, 0, 0);
                    GameScreen.addEffectEnd(111, x_plus, y_plus, 0, 0);
                    break;
                // A -1 type hands the Effect_Spec stored at the same index in effSPec to
                // GameScreen, if there is one.
                case -1:
                    if (objEff.effSPec[i] != null) {
                        GameScreen.addEffectSpec(objEff.effSPec[i], GameScreen.vecplayers);
                    }
                    break;
            }
            // isSet_EffPlus is set inside the loop, so an entry with no bonus types stays
            // unflagged.
            objEff.isSet_EffPlus = true;
        }
    }

    /// <summary>
    /// Refreshes HP display for a whole list. Entries whose object no longer exists are dropped,
    /// and i is stepped back so the next entry is not skipped. With isAdd, bonus effects and
    /// numbers are shown too.
    /// </summary>
    public static void setHP(mVector vec, MainObject objFire, bool isAdd) {
        for (int i = 0; i < vec.size(); i++) {
            Object_Effect_Skill objEff = (Object_Effect_Skill) vec.elementAt(i);
            if (objEff != null) {
                MainObject obj = MainObject.get_Object(objEff.id, objEff.typeObj);
                if (obj == null) {
                    vec.removeElement(objEff);
                    i--;
                    continue;
                }
                if (objEff.hpCur < obj.hp) {
                    obj.setShowHp();
                }
                if (isAdd) {
                    setAddEffPlus(objEff, obj, objFire);
                    sbyte color_num = 1;
                    if (obj.me) {
                        color_num = 5;
                    }
                    string num = string.Empty + objEff.hpLost;
                    // The number is shown only when hpLost is nonzero and the local player is the
                    // caster or the target, or lowGraphic is off.
                    if (((objFire == GameScreen.player) || (obj == GameScreen.player) ||
                            (!GameMidlet.lowGraphic)) &&
                            (objEff.hpLost != 0)) {
                        GameScreen.addEffectNum(num, obj.x, obj.y + obj.dy - obj.h, color_num);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The arrow moves toward a point at full range. From fMove on, each update shows damage with
    /// end effect 23 for targets not yet flagged, and reaching the end point queues effect 23 and
    /// removes the effect.
    /// </summary>
    public void update_arrow_ngudoctien() {
        moveTo_xy(toX, toY, fMove, -1);
        if (f >= fMove) {
            set_objHP_butnot_removeEff(23);
        }
        if ((x == toX) && (y == toY)) {
            GameScreen.addEffectEnd(23, x, y, 0, 0);
            removeEff();
        }
    }

    /// <summary>
    /// Types listed here skip the off-screen removal in set_New_Effect.
    /// </summary>
    public static bool isSkill_SPEC(int typeSkill) {
        if (typeSkill == 35 ||
                typeSkill == 119 ||
                typeSkill == 120 ||
                typeSkill == 121 ||
                typeSkill == 125 ||
                typeSkill == 123 ||
                typeSkill == 122 ||
                typeSkill == 127 ||
                typeSkill == 128 ||
                typeSkill == 129 ||
                typeSkill == 133 ||
                typeSkill == 135 || typeSkill == 139 || typeSkill == 138 ||
                typeSkill == 142) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True for 119, 127, 128 and 135, the four types whose setup sets isUpdateRemove.
    /// </summary>
    public static bool isSkill_SPEC_bomb(int typeSkill) {
        if (typeSkill == 119 ||
                typeSkill == 127 ||
                typeSkill == 128 || typeSkill == 135) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True for the 19 monster and boss attack types listed.
    /// </summary>
    public static bool isSkill_MonWalk_DontMove(int typeSkill) {
        if (typeSkill == 24 || typeSkill == 34 || typeSkill == 25 || typeSkill == 26 || typeSkill == 51
                || typeSkill == 45 || typeSkill == 102 || typeSkill == 103 || typeSkill == 94 || typeSkill == 27
                || typeSkill == 115 || typeSkill == 116 || typeSkill == 47 || typeSkill == 118 || typeSkill == 131
                || typeSkill == 136 || typeSkill == 137 || typeSkill == 139 || typeSkill == 141) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Types that treat the whole vec_ObjBeFire list as hit: setgetHit and
    /// AddNumAndEffPlus(mVector) act on every entry instead of only the main target.
    /// </summary>
    public static bool isSkill_AOE_SPEC(int typeSkill) {
        if (typeSkill == 4 || typeSkill == 11 || typeSkill == 7 || typeSkill == 8 || typeSkill == 15
                || typeSkill == 18 || typeSkill == 13 || typeSkill == 54 || typeSkill == 55 || typeSkill == 57
                || typeSkill == 56 || typeSkill == 65 || typeSkill == 64 || typeSkill == 19 || typeSkill == 67
                || typeSkill == 21 || typeSkill == 70 || typeSkill == 72 || typeSkill == 14 || typeSkill == 75
                || typeSkill == 76 || typeSkill == 77 || typeSkill == 78 || typeSkill == 79 || typeSkill == 80
                || typeSkill == 85 || typeSkill == 86 || typeSkill == 93 || typeSkill == 87 || typeSkill == 88
                || typeSkill == 91 || typeSkill == 92) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True for the melee group and the axe types 11, 85, 86, 87, 88 and 93; the same list gets -10
    /// from yFix_monsterFly.
    /// </summary>
    public static bool isSkill_Fix_xy(int typeSkill) {
        if (typeSkill == 0 || typeSkill == 2 || typeSkill == 11 || typeSkill == 62 || typeSkill == 63
                || typeSkill == 83 || typeSkill == 84 || typeSkill == 85 || typeSkill == 86 || typeSkill == 93
                || typeSkill == 87 || typeSkill == 88) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns -10 for the isSkill_Fix_xy types and 0 for all others; the 17/81/82 branch also
    /// gives 0.
    /// </summary>
    public static int yFix_monsterFly(int typeSkill) {
        int value = 0;
        if (typeSkill == 0 ||
                typeSkill == 2 ||
                typeSkill == 11 ||
                typeSkill == 62 ||
                typeSkill == 63 ||
                typeSkill == 83 ||
                typeSkill == 84 ||
                typeSkill == 85 ||
                typeSkill == 86 ||
                typeSkill == 93 ||
                typeSkill == 87 || typeSkill == 88) {
            value = -10;
        } else if (typeSkill == 17 ||
                typeSkill == 81 || typeSkill == 82) {
            value = 0;
        }
        return value;
    }

    /// <summary>
    /// Sets up an arrow that flies past the target to full range. Its end point tilts by the angle
    /// toward the target's middle, and the arrow shows damage on targets as it travels.
    /// </summary>
    private void set_arrow_ngudoctien() {
        if (typeEffect == 56) {
            fraImgEff = new FrameImage(141);
        } else if (typeEffect == 57) {
            fraImgEff = new FrameImage(142);
        } else {
            fraImgEff = new FrameImage(10);
        }
        // Without a range from the caller, the range is read from the caster class's skill in
        // column 2 of listSkill_parent.
        if (rangeSkill <= 0) {
            rangeSkill = Skill_Info.getSkill_idParent(Skill_Info.listSkill_parent[(int) objFire.idClass][2],
                    Skill_Info.vec_Active_Skill).getSkill_range();
        }
        if (obj_BeFire != null) {
            int yObj_BeFire = obj_BeFire.y + obj_BeFire.dy + dy_Skill;
            int xhuyen = obj_BeFire.x - x;
            int dhuyen = yObj_BeFire - obj_BeFire.h / 2 - y;
            int gocTam = CRes.angle(xhuyen, dhuyen);
            gocTam = CRes.fixangle(gocTam % 360);
            // CRes.tan is divided by 1000, so it is read as a value scaled by 1000. If it returns
            // 500, a range of 120 gives 120 * 500 / 1000 = 60 px of vertical travel, upward or
            // downward depending on which side of y the target lies.
            int toTam = rangeSkill * CRes.tan(gocTam);
            toTam = CRes.abs(toTam / 1000);
            if (obj_BeFire != null) {
                if (y > yObj_BeFire) {
                    toY = y - toTam;
                } else if (y < yObj_BeFire) {
                    toY = y + toTam;
                } else {
                    toY = y;
                }
            }
            // The end point is one full range from the start, on the side picked by dir_nguoc:
            // leftward (negative) when dir_nguoc is 2.
            toX = x + ((dir_nguoc == 2) ? -(rangeSkill) : rangeSkill);
        }
        create_Arrow(15, null);
        fMove = 7;
    }

    /// <summary>
    /// Three blades fly to full range on the dir_nguoc side, starting after 0, 5 and 11 updates.
    /// Blades 1 and 2 drift upward and downward by up to 2 px per update.
    /// </summary>
    private void set_sword_loankiem() {
        fRemove = 30;
        fraImgEff = new FrameImage(145);
        if (rangeSkill <= 0) {
            rangeSkill = Skill_Info.getSkill_idParent(Skill_Info.listSkill_parent[(int) objFire.idClass][1],
                    Skill_Info.vec_Active_Skill).getSkill_range();
        }
        for (int i = 0; i < 3; i++) {
            Point blade = new Point();
            blade.x = x;
            blade.y = y;
            blade.toX = blade.x + ((dir_nguoc == 0) ? (rangeSkill) : (-rangeSkill));
            blade.toY = blade.y;
            blade.v = 15;
            create_Arrow(blade.v, null, true, blade);
            if (i == 1) {
                blade.fSmall = 5;
                blade.vy = -1;
            } else if (i == 2) {
                blade.fSmall = 11;
                blade.vy = 1;
            } else {
                blade.fSmall = 0;
            }
            blade.dir = dir_nguoc;
            blade.isChange = true;
            blade.isPaint = true;
            blade.ftam = 0;
            VecEff.addElement(blade);
        }
    }

    /// <summary>
    /// Advances each blade once its fSmall delay has passed; its image frame grows by 1 on game
    /// ticks divisible by 3, up to nFrame. Blade 0 steps straight and shows damage on the way; the
    /// others move only in x and add their vertical drift.
    /// </summary>
    private void upd_sword_loankiem() {
        for (int i = 0; i < VecEff.size(); i++) {
            Point blade = (Point) VecEff.elementAt(i);
            blade.f += 1;
            if (blade.f >= blade.fSmall) {
                if ((GameCanvas.gameTick % 3) == 0) {
                    blade.ftam += 1;
                }
                if (blade.ftam >= fraImgEff.nFrame) {
                    blade.ftam = fraImgEff.nFrame;
                }
                if (i == 0) {
                    moveTo_xy(blade.toX, blade.toY, -1, -1, blade);
                    set_objHP_butnot_removeEff(2);
                } else {
                    moveTo_x(blade.toX, blade);
                    // The drift speeds up by 1 per update until its size passes 2, then stays at
                    // ±2 and stops changing.
                    if (blade.isChange) {
                        if (blade.vy < 0) {
                            blade.vy -= 1;
                            if (CRes.abs(blade.vy) > 2) {
                                blade.vy = -2;
                                blade.isChange = false;
                            }
                        } else if (blade.vy > 0) {
                            blade.vy += 1;
                            if (CRes.abs(blade.vy) > 2) {
                                blade.vy = 2;
                                blade.isChange = false;
                            }
                        }
                    }
                    blade.y += (int)blade.vy;
                }
                // A blade that reaches toX queues effect 2 and is dropped, with i stepped back.
                // The effect ends when no blades remain or f reaches fRemove (30).
                if (blade.x == blade.toX) {
                    blade.vy = 0;
                    GameScreen.addEffectEnd(2, blade.x, blade.y, 0, 0);
                    VecEff.removeElement(blade);
                    i--;
                }
            }
        }
        if (VecEff.size() == 0) {
            removeEff();
        } else if (f >= fRemove) {
            removeEff();
        }
    }

    /// <summary>
    /// Blades are drawn only after their start delay, using the frame in ftam.
    /// </summary>
    private void pnt_sword_loankiem(mGraphics g) {
        for (int i = 0; i < VecEff.size(); i++) {
            Point blade = (Point) VecEff.elementAt(i);
            if (blade.isPaint) {
                if (blade.f >= blade.fSmall) {
                    fraImgEff.drawFrameEffectSkill(blade.ftam, blade.x, blade.y, blade.dir, mGraphics.VCENTER | mGraphics.HCENTER, g);
                }
            }
        }
    }

    /// <summary>
    /// Three blades first fly away from the target side, to full range with toY offsets of 0, -20
    /// and +20. They then turn and home in on the target, each showing a third of the damage
    /// (n_dame_show 3); fRemove 200 caps the whole effect.
    /// </summary>
    private void set_sword_hoitu() {
        n_dame_show = 3;
        fRemove = 200;
        fraImgEff = new FrameImage(117);
        if (rangeSkill <= 0) {
            rangeSkill = Skill_Info.getSkill_idParent(Skill_Info.listSkill_parent[(int) objFire.idClass][1],
                    Skill_Info.vec_Active_Skill).getSkill_range();
        }
        for (int i = 0; i < 3; i++) {
            Point blade = new Point();
            blade.x = x;
            blade.y = y;
            blade.toX = blade.x + ((dir_nguoc == 0) ? (-rangeSkill) : (rangeSkill));
            if (i == 1) {
                blade.fSmall = 5;
                blade.toY = blade.y - 20;
            } else if (i == 2) {
                blade.fSmall = 11;
                blade.toY = blade.y + 20;
            } else {
                blade.fSmall = 0;
                blade.toY = blade.y;
            }
            blade.v = 14;
            create_Arrow(blade.v, null, true, blade);
            blade.dir = dir_nguoc;
            blade.isChange = true;
            blade.isPaint = true;
            blade.isSmall = true;
            VecEff.addElement(blade);
        }
    }

    /// <summary>
    /// Phase 1 (isChange): after its delay, a blade's vx shrinks toward 0 on even game ticks. When
    /// vx hits 0 or the blade reaches toX, it switches to homing with fRe 150 and top speed 50.
    /// </summary>
    public void upd_sword_hoitu() {
        for (int i = 0; i < VecEff.size(); i++) {
            Point blade = (Point) VecEff.elementAt(i);
            blade.f += 1;
            if (blade.isChange) {
                if (blade.f > blade.fSmall) {
                    if ((GameCanvas.gameTick % 2) == 0) {
                        if (blade.vx < 0) {
                            blade.vx += 1;
                        } else {
                            blade.vx -= 1;
                        }
                    }
                    if (blade.vx == 0) {
                        blade.isSmall = false;
                    }
                    moveTo_xy(blade.toX, blade.toY, -1, -1, blade);
                }
                if ((!blade.isSmall) || (blade.x == blade.toX)) {
                    blade.isChange = false;
                    blade.fRe = 150;
                    blade.vMax = 50;
                    createDanFocus(false, i, blade);
                    blade.frame = setFrameAngle(blade.gocT_Arc);
                }
            } else {
                if (blade.f < blade.fRe) {
                    updateAngleXP(0, obj_BeFire, blade);
                    blade.frame = setFrameAngle(blade.gocT_Arc);
                }
                // When a blade's counter passes fRe, it hits: effect 2, action 3 on the target,
                // and its share of the damage through setshowHp.
                if (blade.f > blade.fRe) {
                    VecEff.removeElement(blade);
                    i--;
                    GameScreen.addEffectEnd(2, obj_BeFire.x, blade.y, 0, dir);
                    obj_BeFire.setAction(3, 3);
                    Object_Effect_Skill objEff = Object_Effect_Skill.getObj_Eff(vec_ObjBeFire, obj_BeFire.ID, obj_BeFire.typeObject);
                    setshowHp(objEff);
                }
                if (VecEff.size() == 0) {
                    GameScreen.addEffectEnd(2, obj_BeFire.x, blade.y, 0, dir);
                    // isEff is set before removeEff so that removal does not show the damage
                    // again.
                    isEff = true;
                    removeEff();
                }
            }
            addSubEffect(15, blade.x, blade.y, 4, 1, dir);
        }
        if (f >= fRemove) {
            isEff = true;
            removeEff();
        }
    }

    private void pnt_sword_hoitu(mGraphics g) {
        for (int i = 0; i < VecEff.size(); i++) {
            Point blade = (Point) VecEff.elementAt(i);
            if (blade.isPaint) {
                if (blade.f > blade.fSmall) {
                    paint_Arrow(g, fraImgEff, blade.frame, blade.x, blade.y, mGraphics.VCENTER | mGraphics.HCENTER, false);
                }
            }
        }
    }

    /// <summary>
    /// Dash through the target. The arrow goes to a point one range past the target, and the caster
    /// is hidden and moved onto the target's position (stored in x1000/y1000) right away.
    /// </summary>
    private void set_sword_xuyenthung() {
        fraImgEff = new FrameImage(40);
        if (rangeSkill <= 0) {
            rangeSkill = Skill_Info.getSkill_idParent(Skill_Info.listSkill_parent[(int) objFire.idClass][2],
                    Skill_Info.vec_Active_Skill).getSkill_range();
        }
        if (obj_BeFire != null) {
            int yObj_BeFire = obj_BeFire.y + obj_BeFire.dy + dy_Skill;
            int xhuyen = obj_BeFire.x - x;
            int dhuyen = yObj_BeFire - obj_BeFire.h / 2 - y;
            int gocTam = CRes.angle(xhuyen, dhuyen);
            gocTam = CRes.fixangle(gocTam % 360);
            int toTam = rangeSkill * CRes.tan(gocTam);
            toTam = CRes.abs(toTam / 1000);
            if (obj_BeFire != null) {
                if (y > yObj_BeFire) {
                    toY = y - toTam;
                } else if (y < yObj_BeFire) {
                    toY = y + toTam;
                } else {
                    toY = y;
                }
            }
            toY = toY - obj_BeFire.h / 2;
            toX = obj_BeFire.x + ((dir_nguoc == 2) ? -(rangeSkill) : rangeSkill);
        }
        create_Arrow(15, null);
        fMove = 2;
        x1000 = obj_BeFire.x;
        y1000 = (obj_BeFire.y + obj_BeFire.dy) - 2;
        // Monsters (typeObject 1) use yAnchor - 2 as the landing height instead of y + dy - 2.
        if (obj_BeFire.typeObject == 1) {
            y1000 = obj_BeFire.yAnchor - 2;
        }
        if (GameCanvas.loadmap.isBlock(x1000, y1000)) {
            x1000 = obj_BeFire.x;
        }
        objFire.isPaint = false;
        GameScreen.addEffectEnd(62, x, y - 6, 0, dir);
        objFire.x = x1000;
        objFire.y = y1000;
    }

    private void upd_sword_xuyenthung() {
        // From fMove on, when the 20 by 20 box at the effect touches the target and its entry is
        // not yet flagged, the caster reappears with effect 60, the target takes action 3 and the
        // damage is shown; type 64 adds effect 124.
        if (f >= fMove) {
            moveTo_xy(toX, toY, -1, -1);
            Object_Effect_Skill objEff = Object_Effect_Skill.getObj_Eff(vec_ObjBeFire, obj_BeFire.ID, obj_BeFire.typeObject);
            if (!objEff.isSet_GetHit) {
                if (CRes.checkCollides(x, y, 20, 20, obj_BeFire.x, obj_BeFire.y, obj_BeFire.w, obj_BeFire.h)) {
                    if (typeEffect == 64) {
                        GameScreen.addEffectEnd(124, obj_BeFire.x, (obj_BeFire.y + obj_BeFire.dy) - (obj_BeFire.h / 2), 0, 0);
                    }
                    if (objFire != null) {
                        GameScreen.addEffectEnd(60, objFire.x, objFire.y + objFire.dy, 0, 0);
                        objFire.isPaint = true;
                        if (objFire.plashNow != null) {
                            objFire.plashNow.setIsNextf(true);
                        }
                    }
                    obj_BeFire.setAction(3, 4);
                    if (objEff != null) {
                        setshowHp(objEff);
                    }
                }
            }
        }
        // On reaching the end point, the caster is shown again, the local player sends
        // isSend_TypeMove(0), effect 56 is queued and the effect ends.
        if ((x == toX) && (y == toY)) {
            if (objFire != null) {
                objFire.isPaint = true;
                if (objFire.me) {
                    GameScreen.player.isSend_TypeMove(0);
                }
            }
            GameScreen.addEffectEnd(56, x, y, 0, 0);
            removeEff();
        }
    }

    private void pnt_sword_xuyenthung(mGraphics g) {
        paint_Arrow(g, fraImgEff, frame, x, y, mGraphics.VCENTER | mGraphics.HCENTER, false);
    }

    /// <summary>
    /// Single projectile aimed at the target with top speed 30, removed with hit effect 150 after
    /// fRemove 60 once VecEff is empty; a trail (sub effect 16) is added on each update.
    /// </summary>
    private void set_staff_chuongphep() {
        fRemove = 60;
        fraImgEff = new FrameImage(19);
        fraImgSubEff = new FrameImage(20);
        vMax = 30;
        createDanFocus(false, objFire);
        frame = setFrameAngle(gocT_Arc);
    }

    public void upd_staff_chuongphep() {
        if (f < fRemove) {
            updateAngleXP(fMove);
            frame = setFrameAngle(gocT_Arc);
        }
        if (VecEff.size() == 0) {
            if (f > fRemove) {
                GameScreen.addEffectEnd(150, obj_BeFire.x, y, 0, dir);
                this.removeEff();
            }
        }
        addSubEffect(16, x, y, 4, 1, dir);
    }

    /// <summary>
    /// Two balls, three for type 75, each start up to CRes.random(15) px from (x, y) and home in on
    /// list entry i % count. With 3 balls and 2 targets, they go to targets 0, 1 and 0.
    /// </summary>
    private void set_staff_songchuong() {
        int numEff = 2;
        if (typeEffect == 75) {
            numEff = 3;
        }
        fraImgSubEff = new FrameImage(20);
        fraImgEff = new FrameImage(19);
        fraImgSub2Eff = new FrameImage(207);
        fraImgSub3Eff = new FrameImage(208);
        for (int i = 0; i < numEff; i++) {
            Point ball = new Point();
            ball.x = x + CRes.random(15);
            ball.y = y + CRes.random(15);
            ball.vMax = 30;
            ball.fRe = 60;
            createDanFocus(true, 0, ball);
            ball.frame = setFrameAngle(ball.gocT_Arc);
            ball.objFocus = Object_Effect_Skill.getMainObj(vec_ObjBeFire, i % vec_ObjBeFire.size());
            ball.fraImgEff = new FrameImage(19);
            if (typeEffect == 76) {
                if (i == 0) {
                    ball.fraImgEff = new FrameImage(207);
                } else {
                    ball.fraImgEff = new FrameImage(208);
                }
            }
            VecEff.addElement(ball);
        }
    }

    /// <summary>
    /// Each ball is steered until its counter reaches fRe 60. When the counter passes fRe, it hits
    /// its own target with effect 150, action 3 and setshowHp. After the last ball, isEff is set so
    /// removeEff does not show the damage again.
    /// </summary>
    public void upd_staff_songchuong() {
        for (int i = 0; i < VecEff.size(); i++) {
            Point ball = (Point) VecEff.elementAt(i);
            ball.f += 1;
            if (ball.f < ball.fRe) {
                updateAngleXP(0, ball.objFocus, ball);
                ball.frame = setFrameAngle(ball.gocT_Arc);
            }
            if (ball.f > ball.fRe) {
                VecEff.removeElement(ball);
                i--;
                GameScreen.addEffectEnd(150, ball.objFocus.x, ball.y, 0, dir);
                ball.objFocus.setAction(3, 5);
                Object_Effect_Skill objEff = Object_Effect_Skill.getObj_Eff(vec_ObjBeFire, ball.objFocus.ID, ball.objFocus.typeObject);
                setshowHp(objEff);
            }
            if (VecEff.size() == 0) {
                GameScreen.addEffectEnd(150, ball.objFocus.x, ball.y, 0, dir);
                isEff = true;
                removeEff();
            }
            addSubEffect(16, ball.x, ball.y, 4, 1, dir);
        }
    }

    private void pnt_staff_songchuong(mGraphics g) {
        for (int i = 0; i < VecEff.size(); i++) {
            Point ball = (Point) VecEff.elementAt(i);
            if (ball.fraImgEff == null) {
                return;
            }
            if (ball.f < ball.fRe) {
                // Images are laid out in groups of three frames per direction: mImageArrow picks
                // the group for ball.frame, and mXoayArrow the transform. Images with more than
                // three frames alternate frames 0 and 3; smaller ones cycle.
                int arrow_nFrame = ball.fraImgEff.nFrame / 3;
                int arrow_frame;
                if (ball.fraImgEff.nFrame > 3) {
                    arrow_frame = ball.f % 2 == 0 ? 0 : 3;
                } else {
                    arrow_frame = ball.f % arrow_nFrame;
                }
                // Three copies are drawn per ball, at (-5, +3), (0, 0) and (-5, -3) from it.
                for (int j = 0; j < 3; j++) {
                    ball.fraImgEff.drawFrameEffectSkill(
                            arrow_nFrame * mImageArrow[ball.frame] + arrow_frame,
                            ball.x + (j % 2 == 0 ? -5 : 0),
                            ball.y + (j % 2 == 0 ? (j == 0 ? 3 : -3) : 0),
                            mXoayArrow[ball.frame], mGraphics.VCENTER | mGraphics.HCENTER, g);
                }
            }
        }
    }

    /// <summary>
    /// Chain lightning: the bolt source sits one image height above the tallest listed target, and
    /// updates walk down the list one target at a time using ftam as the index and fSpeed as a step
    /// counter.
    /// </summary>
    private void set_staff_caudien() {
        fraImgEff = new FrameImage(45);
        if (typeEffect == 77) {
            fraImgEff = new FrameImage(147);
        }
        fraImgSubEff = new FrameImage(39);
        fRemove = 100;
        fMove = 7;
        ftam = 0;
        fSpeed = 0;
        n_dame_show = 3;
        x = obj_BeFire.x;
        y = ((obj_BeFire.y + obj_BeFire.dy) - obj_BeFire.h
                -
                fraImgEff.frameHeight);
        for (int i = 0; i < vec_ObjBeFire.size(); i++) {
            Object_Effect_Skill objEff = (Object_Effect_Skill) vec_ObjBeFire.elementAt(i);
            MainObject obj = MainObject.get_Object(objEff.id, objEff.typeObj);
            if (obj == null) {
                continue;
            }
            // yN is the point one image height above an object's top. Taking the smallest yN keeps
            // the source above every listed object.
            int yN = ((obj.y + obj.dy) - obj.h) - fraImgEff.frameHeight;
            if (y > yN) {
                y = yN;
            }
        }
        GameScreen.addEffectEnd(40, x, y, 0, dir);
        GameScreen.addEffectEnd(128, obj_BeFire.x, obj_BeFire.y + obj_BeFire.dy, 0, dir);
        isAdd_SubEff = true;
    }

    /// <summary>
    /// Particle vectors are cleared on each update because the bolts are redrawn from
    /// createLighting state alone.
    /// </summary>
    public void upd_staff_caudien() {
        if (VecEff.size() != 0) {
            VecEff.removeAllElements();
        }
        if (VecSubEff.size() != 0) {
            VecSubEff.removeAllElements();
        }
        // For the current target, each game tick divisible by 3 raises fSpeed and shows a hit. At
        // fSpeed 3 the entry is flagged, and at fSpeed 4 ftam moves to the next entry. About 12
        // game ticks are spent per target.
        if ((f > fMove) && isAdd_SubEff) {
            Object_Effect_Skill objEff_nextf = (Object_Effect_Skill) vec_ObjBeFire.elementAt(ftam);
            MainObject obj_nextf = MainObject.get_Object(objEff_nextf.id, objEff_nextf.typeObj);
            // If the current entry's object cannot be found, ftam does not advance, and the effect
            // ends only when f passes fRemove.
            if (obj_nextf != null) {
                if (!objEff_nextf.isSet_GetHit) {
                    int xStart = x;
                    int yStart = y;
                    int angle = CRes.angle(obj_nextf.x - xStart, obj_nextf.y - yStart);
                    int distance = CRes.abs(MainObject.getDistance(xStart, yStart, obj_nextf.x, obj_nextf.y));
                    x1000 = xStart + CRes.cos(angle) * distance / 1000;
                    y1000 = yStart + CRes.sin(angle) * distance / 1000;
                    createLighting(xStart, yStart, x1000, y1000, true, 40);
                    if ((GameCanvas.gameTick % 3) == 0) {
                        fSpeed++;
                        obj_nextf.setAction(3, 6);
                        setshowHp(objEff_nextf);
                    }
                    if (fSpeed == 1) {
                        if (typeEffect != 77) {
                            GameScreen.addEffectEnd(126, obj_nextf.x, (obj_nextf.y + obj_nextf.dy) - 5, 0, 0);
                        } else {
                            GameScreen.addEffectEnd(131, obj_nextf.x, (obj_nextf.y + obj_nextf.dy) - 5, 0, 0);
                        }
                    }
                    if (fSpeed == 3) {
                        objEff_nextf.isSet_GetHit = true;
                    }
                } else {
                    if ((GameCanvas.gameTick % 3) == 0) {
                        fSpeed++;
                    }
                    if (fSpeed == 4) {
                        ftam++;
                        fSpeed = 0;
                        // After the last target, f jumps to fRemove - 10, so the effect ends 10
                        // updates later and isAdd_SubEff stops the chain.
                        if (ftam > (vec_ObjBeFire.size() - 1)) {
                            f = (fRemove - 10);
                            this.isAdd_SubEff = false;
                        }
                    }
                }
            }
        }
        if (f > fRemove) {
            if (typeEffect != 78) {
                GameScreen.addEffectEnd(40, x, y, 0, dir);
            }
            this.removeEff();
        }
    }

    /// <summary>
    /// The source image and the bolts are drawn from fMove on; type 77 swaps in a different first
    /// lightning colour.
    /// </summary>
    public void pnt_staff_caudien(mGraphics g) {
        int color_lighting_1 = 16774656;
        int color_lighting_2 = 16777215;
        if (typeEffect == 77) {
            color_lighting_1 = 16481120;
            color_lighting_2 = 16777215;
        }
        if (f >= fMove) {
            if (fraImgEff != null) {
                fraImgEff.drawFrameEffectSkill((f / 2) % fraImgEff.nFrame, x, y, 0, 3, g);
            }
            paintLighting(g, color_lighting_1, color_lighting_2);
        }
    }

    /// <summary>
    /// Three ground cracks, 10 px apart along dir_paint, start at the target's ground height, or at
    /// the caster's when the target flies. fRemove is (3 + 1) * 2 + 5 = 13.
    /// </summary>
    public void set_axe_dongtho() {
        if (!CatalogyMonster.isMon_Fly(obj_BeFire.typeMove)) {
            this.y = obj_BeFire.y + dy_Skill;
        } else {
            this.y = objFire.y + dy_Skill;
        }
        fraImgEff = new FrameImage(43);
        dir_paint = dir == 2 ? 1 : -1;
        for (int i = 0; i < 3; i++) {
            Point crack = new Point();
            crack.x = x + i * 10 * dir_paint;
            crack.y = y;
            crack.fRe = 2 * fraImgEff.nFrame;
            VecEff.addElement(crack);
        }
        fRemove = (VecEff.size() + 1) * 2 + 5;
    }

    /// <summary>
    /// Crack 0 starts at once, and each later crack starts once the one before it has a counter
    /// above 2, so they ripple outward. Damage is shown with effect 150 once a later crack passes
    /// 2, and the effect ends when the last crack's counter equals fRe.
    /// </summary>
    public void upd_axe_dongtho() {
        for (int i = 0; i < VecEff.size(); i++) {
            Point crack = (Point) VecEff.elementAt(i);
            if (i > 0) {
                Point prev = (Point) VecEff.elementAt(i - 1);
                if (prev.f > 2) {
                    crack.update();
                    if (crack.f > 2) {
                        set_objHP_butnot_removeEff(150);
                    }
                    if (crack.f == crack.fRe && i == VecEff.size() - 1) {
                        removeEff();
                    }
                }
            } else {
                crack.update();
                // When the first crack finishes, hit effect 150 is queued on each listed object
                // that still exists.
                if (crack.f == crack.fRe) {
                    for (int j = 0; j < vec_ObjBeFire.size(); j++) {
                        Object_Effect_Skill objEff = (Object_Effect_Skill) vec_ObjBeFire.elementAt(j);
                        MainObject obj = MainObject.get_Object(objEff.id, objEff.typeObj);
                        if (obj != null) {
                            GameScreen.addEffectEnd(150, obj.x, obj.y + obj.dy - obj.h / 2, 0, dir);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Drawing follows the same start rule as the update, so a crack appears only once it has begun
    /// counting.
    /// </summary>
    public void pnt_axe_dongtho(mGraphics g) {
        if (fraImgEff != null) {
            for (int i = 0; i < VecEff.size(); i++) {
                Point crack = (Point) VecEff.elementAt(i);
                if (i > 0) {
                    Point prev = (Point) VecEff.elementAt(i - 1);
                    if (prev.f > 2) {
                        if (crack.f < crack.fRe) {
                            fraImgEff.drawFrameEffectSkill((crack.f / 2) % fraImgEff.nFrame, crack.x, crack.y, dir, 3, g);
                        }
                    }
                } else {
                    if (crack.f < crack.fRe) {
                        fraImgEff.drawFrameEffectSkill((crack.f / 2) % fraImgEff.nFrame, crack.x, crack.y, dir, 3, g);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays effect 135 at once; the damage effects come after fRemove = 7 updates.
    /// </summary>
    public void set_axe_hoalong() {
        fRemove = 7;
        GameScreen.addEffectEnd(135, x, y, 0, dir);
    }

    /// <summary>
    /// After fRemove, hit effect 0 is queued on each listed object that exists, then the effect
    /// ends.
    /// </summary>
    public void upd_axe_hoalong() {
        if (f > fRemove) {
            for (int i = 0; i < vec_ObjBeFire.size(); i++) {
                MainObject obj = Object_Effect_Skill.getMainObj(vec_ObjBeFire, i);
                if (obj != null) {
                    GameScreen.addEffectEnd(0, obj.x, obj.y + obj.dy - obj.h / 2, 0, dir);
                }
            }
            removeEff();
        }
    }

    /// <summary>
    /// Effect 31 is queued on the first update and again at fRemove (10). At the end, an
    /// Effect_Spec of kind 7 is also handed over when CreateChar.isCreate is set.
    /// </summary>
    public void upd_axe_nguoituongda() {
        if (f >= fRemove) {
            if (CreateChar.isCreate) {
                Effect_Spec effSpec = new Effect_Spec(7, objFire, obj_BeFire, 500, vec_ObjBeFire, -1, -1);
                GameScreen.addEffectSpec(effSpec, GameScreen.vecplayers);
            }
            GameScreen.addEffectEnd(31, x, y, 0, dir);
            removeEff();
        }
        if (f == 1) {
            GameScreen.addEffectEnd(31, x, y, 0, dir);
        }
    }

    /// <summary>
    /// A blade rises from below the ground under the target. yStand is found by scanning down one
    /// pixel at a time, and the blade starts 50 px below it.
    /// </summary>
    public void set_sword_guomthanbi() {
        fraImgEff = new FrameImage(41);
        fRemove = 40;
        fMove = 5;
        x = obj_BeFire.x;
        for (int i = 0; i < MotherCanvas.h; i++) {
            if (GameCanvas.loadmap.isBlock(obj_BeFire.x, obj_BeFire.y + i)) {
                yStand = obj_BeFire.y + i;
                break;
            }
        }
        y = (yStand + 50);
        // The rise stops where the image top is 20 px inside the target's top edge.
        toY = obj_BeFire.y + obj_BeFire.dy - obj_BeFire.h + fraImgEff.frameHeight - 20;
        vMax = 5;
        isAdd_SubEff = true;
    }

    /// <summary>
    /// Shows damage on each listed entry that has hpLost &gt; 0 and is not yet flagged, optionally
    /// queuing end effect effend at the object's middle; -1 means no end effect.
    /// </summary>
    public void set_objHP_butnot_removeEff(short effend) {
        if (vec_ObjBeFire == null) {
            return;
        }
        for (int i = 0; i < vec_ObjBeFire.size(); i++) {
            Object_Effect_Skill obj_eff = (Object_Effect_Skill) vec_ObjBeFire.elementAt(i);
            if (obj_eff.hpLost <= 0) {
                continue;
            }
            if (!obj_eff.isSet_GetHit) {
                MainObject obj = MainObject.get_Object(obj_eff.id, obj_eff.typeObj);
                if (obj == null) {
                    continue;
                }
                if (effend != -1) {
                    GameScreen.addEffectEnd((int) effend, obj.x, obj.y + obj.dy - obj.h / 2, 0, 0);
                }
                setshowHp(obj_eff);
            }
        }
    }

    /// <summary>
    /// Launches each listed object that is on the ground: vy is set to -CRes.random(25, 35) and
    /// applied once, and inAir is marked. effend -1 means no effect is queued.
    /// </summary>
    public void set_obj_hattung(short effend) {
        if (vec_ObjBeFire == null) {
            return;
        }
        for (int i = 0; i < vec_ObjBeFire.size(); i++) {
            Object_Effect_Skill obj_eff = (Object_Effect_Skill) vec_ObjBeFire.elementAt(i);
            MainObject obj = MainObject.get_Object(obj_eff.id, obj_eff.typeObj);
            if (obj == null) {
                continue;
            }
            if (!obj.inAir) {
                obj.vy = -CRes.random(25, 35);
                obj.y += obj.vy;
                obj.inAir = true;
            }
            if (effend != -1) {
                GameScreen.addEffectEnd(
                    (int) effend, obj.x, obj.y - obj.h / 2, 0, 0);
            }
        }
    }

    /// <summary>
    /// The rise speed grows by 2 on each update and is clamped at toY. Damage is shown on every
    /// update at the top.
    /// </summary>
    public void upd_sword_guomthanbi() {
        vMax += 2;
        if (y > toY) {
            y -= vMax;
            if (y < toY) {
                y = toY;
            }
        }
        if (y == toY) {
            set_objHP_butnot_removeEff(2);
        }
        // Ground effects appear at yStand when f reaches fMove (5). For the last 5 updates the
        // blade shakes 2 px sideways, and after fRemove it ends with effect 30.
        if (f == fMove) {
            GameScreen.addEffectEnd(53, x + 10, yStand, 0, dir);
            GameScreen.addEffectEnd(53, x - 10, yStand, 0, dir);
            GameScreen.addEffectEnd(65, x, yStand, 0, dir);
        }
        if ((f == (fRemove - 5))) {
            GameScreen.addEffectEnd(65, x, y, 0, dir);
        }
        if (f > (fRemove - 5)) {
            x += (((f % 2) == 0) ? 2 : -2);
        }
        if (f > fRemove) {
            removeEff();
            GameScreen.addEffectEnd(30, x, y, 0, dir);
        }
    }

    /// <summary>
    /// The clip stops at yStand, so the part of the blade still under ground is hidden. Before
    /// update 5 the blade blinks, it is steady until the last 5 updates, then it flickers between
    /// frames 1 and 0.
    /// </summary>
    public void pnt_sword_guomthanbi(mGraphics g) {
        g.setClip(MainScreen.cameraMain.xCam, MainScreen.cameraMain.yCam, MotherCanvas.w, (yStand -
            MainScreen.cameraMain.yCam));
        if (f >= (fRemove - 5)) {
            fraImgEff.drawFrame(
                ((GameCanvas.gameTick % 2) == 0) ? 1 : 0,
                x, y, 0, 33, g);
        } else if (f > 5) {
            fraImgEff.drawFrame(0, x, y, 0, 33, g);
        } else if ((GameCanvas.gameTick % 2) == 0) {
            fraImgEff.drawFrame(1, x, y, 0, 33, g);
        }
        GameCanvas.resetTransGameScr(g);
    }

    /// <summary>
    /// Type 35 draws nothing. Its endpoints are stored, and isAdd_SubEff makes the first update
    /// shake the screen and queue effect 115 at (toX, toY).
    /// </summary>
    private void set_boss_shoot_root(int x, int y, int tox, int toy) {
        this.x = x;
        this.y = y;
        this.toX = tox;
        this.toY = toy;
        this.ftam = 0;
        dir_paint = (dir_nguoc == 2) ? -1 : 1;
        isAdd_SubEff = true;
        isAdd_SpecATK = false;
    }

    /// <summary>
    /// After the first update the effect waits until isAdd_SpecATK becomes true, then ends; in the
    /// target case it also needs a list.
    /// </summary>
    private void upd_boss_shoot_root() {
        if (isAdd_SubEff) {
            GameCanvas.loadmap.timeVibrateScreen = 30;
            GameScreen.addEffectEnd(115, toX, toY, 0, 0);
            isAdd_SubEff = false;
        }
        if (isAdd_SpecATK) {
            if (isNonTarget) {
                removeEff();
            } else {
                if (vec_ObjBeFire != null) {
                    removeEff();
                }
            }
        }
    }

    private void pnt_boss_shoot_root(mGraphics g) {}

    /// <summary>
    /// A snail monster rises 10 px out of the ground, then shakes and bursts. isUpdateRemove keeps
    /// it alive until removeEff has been called once, and the blast follows from timeCreate.
    /// </summary>
    private void set_boss_snail_bomb() {
        isUpdateRemove = true;
        levelPaint = 1;
        string url = "/mon/mon_9" + ".png";
        fraImgEff = new FrameImage(
            mImage.createImage(url),
            30, 20);
        nFrame = new sbyte[] {
            0, 0, 1, 1
        };
        timeCreate = GameCanvas.timeNow + 3000;
        dy_Skill = 10;
        mon = new MonsterWalk(9, 0, 0, 6, string.Empty, x, y + dy_Skill, 10, 10, 5, 1, -1);
        mon.vMax = 1;
        dx_throw = 0;
        isAddHP = true;
        mon.isNot_Check_Collides = true;
        GameScreen.addEffectEnd(29, x, y, 0, 0);
    }

    /// <summary>
    /// While isUpdateRemove holds, the monster rises 2 px per update and then updates normally, and
    /// timeCreate keeps moving to timeNow + 500. After that, the first 200 time units shake it 2 px
    /// sideways, the next 300 show action 2, and then effect 118 is queued and the effect ends.
    /// </summary>
    private void upd_boss_snail_bomb() {
        if (isUpdateRemove) {
            if (mon != null) {
                if (mon.y > y) {
                    mon.y -= 2;
                    if (mon.y < y) {
                        mon.y = y;
                    }
                } else {
                    mon.update();
                }
            }
            timeCreate = GameCanvas.timeNow + 500;
        } else if (GameCanvas.timeNow - timeCreate < -300) {
            x += ((f % 2) == 0) ? 2 : -2;
            if (mon != null) {
                mon.x = x;
                mon.setAction(3, 7);
                mon.f = 2;
            }
        } else if (GameCanvas.timeNow - timeCreate < 0) {
            if (mon != null) {
                mon.setAction(2, 8);
                mon.f = 2;
            }
        } else {
            GameScreen.addEffectEnd(118, x, y - 10, 0, 0);
            removeEff();
        }
    }

    private void pnt_boss_snail_bomb(mGraphics g) {
        if (mon != null) {
            // While the monster is still below y, a 40 by 30 clip above y hides the part under
            // ground.
            if (mon.y > y) {
                g.setClip(x - 20, y - 30, 40, 30);
            }
            if ((GameCanvas.timeNow - timeCreate) <= 0) {
                mon.paint(g);
            } else if ((f % 2) == 0) {
                mon.paint(g);
            }
            if (mon.y > y) {
                GameCanvas.resetTransGameScr(g);
            }
        }
    }

    /// <summary>
    /// Ground cracks across width w, with columns frame_w = frameWidth - 7 apart and the count
    /// rounded up. For w 100 and frame_w 20 there are 5 columns at x - 50, -30, -10 and +10, and
    /// the last at x + 50.
    /// </summary>
    private void set_boss_voi_damchan() {
        fraImgEff = new FrameImage(149);
        fRemove = 60;
        nFrame = new sbyte[] {
            0, 0, 0, 0, 1, 1, 1, 1, 2, 2,
            2, 2, 3, 3, 3, 3, 4
        };
        VecEff = new mVector();
        int frame_w = fraImgEff.frameWidth - 7;
        int col = w / frame_w;
        if ((w % frame_w) != 0) {
            col++;
        }
        for (int i = 0; i < col; i++) {
            Point crack = new Point();
            crack.ftam = CRes.random(10, 20);
            if (i != (col - 1)) {
                crack.x = (x - (w / 2)) + (i * frame_w);
            } else {
                crack.x = x + (w / 2);
            }
            crack.y = y;
            crack.f = 0;
            // Each crack starts after CRes.random(10, 20) updates and lives nFrame.Length + 12 =
            // 29 of its own updates, holding the last image frame after the sequence ends.
            crack.fRe = (nFrame.Length + 12);
            VecEff.addElement(crack);
        }
    }

    /// <summary>
    /// Until isAdd_SpecATK turns true, f is held at 0 and the screen shakes on game ticks divisible
    /// by 10. After that, cracks appear after their delay and damage is shown on every update after
    /// update 5.
    /// </summary>
    private void upd_boss_voi_damchan() {
        if (!isAdd_SpecATK) {
            f = 0;
            if ((GameCanvas.gameTick % 10) == 0) {
                GameCanvas.loadmap.timeVibrateScreen = 110;
                int xnext = x + CRes.random_Am_0(30);
                GameScreen.addEffectEnd(29, xnext, y, 0, 0);
            }
        } else {
            if (f > 5) {
                set_objHP_butnot_removeEff(-1);
            }
            for (int i = 0; i < VecEff.size(); i++) {
                Point crack = (Point) VecEff.elementAt(i);
                if (f > crack.ftam) {
                    if (crack.f == 0) {
                        GameScreen.addEffectEnd(29, crack.x, crack.y, 0, 0);
                    }
                    crack.update();
                    if (crack.f > crack.fRe) {
                        VecEff.removeElement(crack);
                    }
                    // The effect ends when no cracks remain or f passes fRemove (60).
                    if ((VecEff.size() <= 0) || (f > fRemove)) {
                        removeEff();
                    }
                }
            }
        }
    }

    private void pnt_boss_voi_damchan(mGraphics g) {
        for (int i = 0; i < VecEff.size(); i++) {
            Point crack = (Point) VecEff.elementAt(i);
            if (f > crack.ftam) {
                // Past the end of the sequence, the last frame is drawn with a one-pixel jitter on
                // odd game ticks.
                if (crack.f > (nFrame.Length - 1)) {
                    fraImgEff.drawFrame(nFrame[nFrame.Length - 1],
                            crack.x + (GameCanvas.gameTick % 2 == 0 ? 0 : 1), crack.y, 0, 33, g);
                } else {
                    fraImgEff.drawFrame(nFrame[crack.f], crack.x, crack.y, 0, 33, g);
                }
            }
        }
    }

    /// <summary>
    /// Flame from the caster's head. The head point sits 35 px beside the caster (to the left when
    /// dir is 2), and two points mark the flame's near and far ends, the far one aiming at the map
    /// edge stored in x1000.
    /// </summary>
    private void set_boss_ga_phunlua() {
        this.isAdd_SubEff = false;
        this.n_frame_paint = 3;
        this.n_dame_show = 4;
        this.fraImgEff = new FrameImage(71);
        this.fraImgSubEff = new FrameImage(70);
        this.dir = objFire.Direction;
        this.x = objFire.x + 35;
        if (dir == 2) {
            x = objFire.x - 35;
        }
        this.y = (objFire.y - (objFire.h / 2)) + 2;
        ftam = fraImgEff.frameWidth - 5;
        for (int i = 0; i < 2; i++) {
            Point flame = new Point();
            if (dir == 0) {
                flame.x = x + (i * ftam);
                flame.x1000 = GameCanvas.loadmap.maxWMap;
            } else {
                flame.x = (x - fraImgEff.frameWidth) - (i * ftam);
                flame.x1000 = 0;
            }
            flame.y = (y - (fraImgEff.frameHeight / 2)) - 2;
            flame.fraImgEff = fraImgEff;
            VecEff.addElement(flame);
        }
    }

    /// <summary>
    /// Until isAdd_SpecATK turns true, the far end moves halfway to its edge every third of its
    /// updates. For example 100 toward 900 gives 500, then 700, then 800.
    /// </summary>
    private void upd_boss_ga_phunlua() {
        if (!isAdd_SpecATK) {
            for (int i = 0; i < VecEff.size(); i++) {
                Point flame = (Point) VecEff.elementAt(i);
                flame.update();
                if ((i != 0) && ((flame.f % 3) == 0)) {
                    flame.x = (flame.x1000 + flame.x) / 2;
                }
            }
        } else {
            removeEff();
        }
    }

    /// <summary>
    /// Segments are drawn every ftam = frameWidth - 5 px between the two end points, with the count
    /// rounded up and the last segment pinned to the far end.
    /// </summary>
    private void pnt_boss_ga_phunlua(mGraphics g) {
        fraImgSubEff.drawFrameEffectSkill((f % 6) > 2 ? 2 : 1, x, y, 0, 3, g);
        for (int i = 0; i < VecEff.size(); i++) {
            Point flame = (Point) VecEff.elementAt(i);
            flame.fraImgEff.drawFrameEffectSkill((f / n_frame_paint) % flame.fraImgEff.nFrame, flame.x, flame.y, dir, 0, g);
        }
        Point first = (Point) VecEff.elementAt(0);
        Point last = (Point) VecEff.elementAt(1);
        int xFire = CRes.abs(first.x - last.x) / ftam;
        xFire += CRes.abs(first.x - last.x) % ftam == 0 ? 0 : 1;
        for (int i = 0; i < xFire; i++) {
            int xf = first.x + (ftam / 2) + (i * ftam);
            if (i == xFire - 1) {
                xf = last.x - (ftam / 2);
            }
            if (dir == 2) {
                xf = first.x - ftam - (i * ftam);
                if (i == xFire - 1) {
                    xf = last.x + ftam;
                }
            }
            fraImgEff.drawFrameEffectSkill((f / n_frame_paint) % fraImgEff.nFrame, xf, last.y, dir, 0, g);
        }
    }

    /// <summary>
    /// The wind appears after a random fMove of 1 to 20 updates and lasts CRes.random(5, 10) more
    /// updates once isAdd_SpecATK is set.
    /// </summary>
    private void set_boss_ngua_gio() {
        this.fraImgEff = new FrameImage(121);
        this.fMove = CRes.random(1, 20);
        fRemove = CRes.random(5, 10) + fMove;
        n_frame_paint = 3;
    }

    private void upd_boss_ngua_gio() {
        // When f reaches fMove, the wind lands: effect 29, the targets are launched, and damage is
        // shown.
        if (f == fMove) {
            GameScreen.addEffectEnd(29, x, y, 0, dir);
            set_obj_hattung(-1);
            set_objHP_butnot_removeEff(-1);
        }
        if (isAdd_SpecATK) {
            ftam += 1;
            if (ftam > fRemove) {
                removeEff();
            }
        }
        // Effects created with id -1 end once f passes 10.
        if (id == -1 && f > 10) {
            removeEff();
        }
    }

    private void pnt_boss_ngua_gio(mGraphics g) {
        if (f < fMove) {
            return;
        }
        fraImgEff.drawFrameEffectSkill((f / n_frame_paint) % fraImgEff.nFrame, x, y, dir, 33, g);
    }

    /// <summary>
    /// Wind columns one frame width apart, from the caster toward x; the count is |x - caster x| /
    /// frameWidth. Column 0 starts active.
    /// </summary>
    private void set_boss_ngua_gioAoe() {
        this.fraImgEff = new FrameImage(121);
        this.fRemove = 40;
        this.n_frame_paint = 2;
        int frameW = fraImgEff.frameWidth;
        int count = CRes.abs(x - objFire.x) / frameW;
        for (int i = 0; i < count; i++) {
            Point wind = new Point();
            wind.y = y;
            wind.x = objFire.x + (i * frameW);
            if (objFire.Direction == 2) {
                wind.x = objFire.x - (i * frameW);
            }
            wind.fRe = 10;
            wind.isChange = false;
            if (i == 0) {
                wind.isChange = true;
            }
            VecEff.addElement(wind);
        }
    }

    /// <summary>
    /// While objFire.returnAction() is false, a column becomes active once the caster has passed
    /// it, plays for fRe 10 updates and is dropped. When the caster is within 5 px of x,
    /// isAdd_SpecATK is set and no columns remain, the targets are launched and damaged.
    /// </summary>
    private void upd_boss_ngua_gioAoe() {
        if (objFire != null && !objFire.returnAction()) {
            for (int i = 0; i < VecEff.size(); i++) {
                Point wind = (Point) VecEff.elementAt(i);
                if (objFire.Direction == 2) {
                    if (wind.x > objFire.x) {
                        wind.isChange = true;
                    }
                } else {
                    if (wind.x < objFire.x) {
                        wind.isChange = true;
                    }
                }
                if (wind.isChange == true) {
                    wind.update();
                    if (wind.f == 2) {
                        GameScreen.addEffectEnd(29, wind.x, wind.y, 0, dir);
                    }
                }
                if (wind.f > wind.fRe) {
                    VecEff.removeElement(wind);
                }
            }
            if ((CRes.abs(x - objFire.x) <= 5) &&
                (isAdd_SpecATK == true) && (VecEff.size() <= 0)) {
                set_obj_hattung(-1);
                set_objHP_butnot_removeEff(-1);
                removeEff();
            }
        } else {
            set_obj_hattung(-1);
            set_objHP_butnot_removeEff(-1);
            removeEff();
        }
    }

    private void pnt_boss_ngua_gioAoe(mGraphics g) {
        for (int i = 0; i < VecEff.size(); i++) {
            Point wind = (Point) VecEff.elementAt(i);
            if (wind.f > 1) {
                fraImgEff.drawFrameEffectSkill((wind.f / n_frame_paint) % fraImgEff.nFrame, wind.x, wind.y, dir, 33, g);
            }
        }
    }

    /// <summary>
    /// The strike appears after a random fMove of 1 to 9 updates and lasts CRes.random(3, 7) more
    /// updates after isAdd_SpecATK is set.
    /// </summary>
    private void set_boss_ngua_set() {
        this.fraImgEff = new FrameImage(191);
        this.fraImgSubEff = new FrameImage(192);
        this.fMove = CRes.random(1, 10);
        fRemove = CRes.random(3, 7) + fMove;
    }

    private void upd_boss_ngua_set() {
        if (isAdd_SpecATK) {
            ftam += 1;
            if (ftam > fRemove) {
                removeEff();
            }
        }
        // The effect ends anyway once f passes 100.
        if (f > 100) {
            removeEff();
        }
    }

    private void pnt_boss_ngua_set(mGraphics g) {
        if (f < fMove) {
            return;
        }
        paint_Magic_Judgment(g, fraImgEff, x, y, fraImgSubEff);
    }

    /// <summary>
    /// The kick effect faces the target: transform 0 when the target is on the left of x, and 2
    /// otherwise. The hit effect follows after fRemove = 2 updates.
    /// </summary>
    private void set_boss_ngua_kick() {
        fRemove = 2;
        int atk_dir = dir;
        if (x > obj_BeFire.x) {
            atk_dir = 0;
        } else {
            atk_dir = 2;
        }
        GameScreen.addEffectEnd(151, objFire.x, objFire.y, 0, atk_dir);
    }

    private void upd_boss_ngua_kick() {
        if (f > fRemove) {
            GameScreen.addEffectEnd(150, obj_BeFire.x, obj_BeFire.y + obj_BeFire.dy - (obj_BeFire.h / 2), 0, dir);
            removeEff();
        }
    }

    private void pnt_boss_ngua_kick(mGraphics g) {}

    /// <summary>
    /// Fireball with a charge phase: until fMove - 2 (12) updates, effect 122 is queued on game
    /// ticks divisible by 3 and the charge image is drawn. After that the ball is steered with top
    /// speed 65, and impact effect 118 (stored in ftam) is queued.
    /// </summary>
    private void set_boss_quyrong_phunlua() {
        this.fraImgEff = new FrameImage(113);
        this.fraImgSubEff = new FrameImage(73);
        this.ftam = 118;
        this.fRemove = 60;
        this.vMax = 65;
        createDanFocus(false, objFire);
        this.frame = 0;
        this.fMove = 14;
        this.n_frame_paint = 4;
    }

    private void upd_boss_quyrong_phunlua() {
        if (f < fMove - 2) {
            if ((GameCanvas.gameTick % 3) == 0) {
                GameScreen.addEffectEnd(122, x, y, 1, 0);
            }
        } else {
            frame = (f / n_frame_paint) % fraImgEff.nFrame;
            if (f < fRemove) {
                updateAngleXP(fMove);
            }
            if (VecEff.size() == 0) {
                if (f > fRemove) {
                    GameScreen.addEffectEnd(ftam, obj_BeFire.x, y, 0, dir);
                    this.removeEff();
                }
            }
        }
    }

    private void pnt_boss_quyrong_phunlua(mGraphics g) {
        if (f < fMove - 2) {
            fraImgSubEff.drawFrameEffectSkill((f / n_frame_paint) % fraImgSubEff.nFrame, x, y, dir, 3, g);
        } else {
            paint_Arrow(g, fraImgEff, frame, x, y, mGraphics.VCENTER | mGraphics.HCENTER, false);
        }
    }

    /// <summary>
    /// Fire tiles across width w, with the count rounded up and at least 1, centred on x. For w 100
    /// and frameWidth 30 there are 4 tiles at x - 45, -15, +15 and +45.
    /// </summary>
    private void set_boss_quyrong_luachay() {
        isUpdateRemove = true;
        fraImgEff = new FrameImage(143);
        n_frame_paint = 3;
        int nFrame = w / fraImgEff.frameWidth;
        if ((w % fraImgEff.frameWidth) != 0) {
            nFrame++;
        }
        if (nFrame <= 0) {
            nFrame = 1;
        }
        for (int i = 0; i < nFrame; i++) {
            Point fire = new Point();
            fire.x = x - ((nFrame - 1) * fraImgEff.frameWidth) / 2 + i * fraImgEff.frameWidth;
            fire.y = y + 5;
            // Each tile shows once its counter, which starts at CRes.random(14), passes
            // CRes.random(15, 20), so tiles light at different times.
            fire.f = CRes.random(14);
            fire.ftam = CRes.random(15, 20);
            VecEff.addElement(fire);
        }
    }

    /// <summary>
    /// The fire stays while isUpdateRemove holds. After the first removeEff clears it, the next
    /// update calls removeEff again and the effect ends.
    /// </summary>
    private void upd_boss_quyrong_luachay() {
        if (!this.isUpdateRemove) {
            this.removeEff();
        } else {
            for (int i = 0; i < VecEff.size(); i++) {
                Point fire = (Point) VecEff.elementAt(i);
                fire.f++;
                if (fire.f > fire.ftam) {
                    fire.update_not_f();
                    if (CRes.random(10) < 3) {
                        GameScreen.addEffectEnd(152, fire.x + CRes.random_Am_0(10),
                                fire.y - 10 + CRes.random_Am_0(10), 0, dir_nguoc);
                    }
                }
            }
        }
    }

    private void pnt_boss_quyrong_luachay(mGraphics g) {
        for (int i = 0; i < VecEff.size(); i++) {
            Point fire = (Point) VecEff.elementAt(i);
            if (fire.f > fire.ftam) {
                fraImgEff.drawFrameEffectSkill((fire.f / n_frame_paint) % fraImgEff.nFrame, fire.x, fire.y, dir, 33, g);
            }
        }
    }

    /// <summary>
    /// Repeated fireballs. Each ball starts at the launch point kept in x1000/y1000 (90 px below
    /// the caster's top) and falls near xEffBegin, the original x, at a random speed of 10 to 15.
    /// </summary>
    private void set_boss_quyrong_baolua() {
        isUpdateRemove = true;
        fraImgEff = new FrameImage(113);
        fraImgSubEff = new FrameImage(73);
        ftam = 118;
        fRemove = 60;
        vMax = CRes.random(10, 15);
        xEffBegin = x;
        toX = x + CRes.random_Am_0(10);
        toY = y;
        x1000 = x = objFire.x;
        y1000 = y = objFire.y - objFire.h + 90;
        create_Arrow(vMax, null);
        frame = 0;
        fMove = 5;
        n_frame_paint = 4;
    }

    private void upd_boss_quyrong_baolua() {
        moveTo_xy(toX, toY, fMove, -1);
        // A ball counts as arrived within one step of its target, queues impact effect 118, and,
        // while isUpdateRemove holds, restarts from the launch point with a new speed, a delay of
        // CRes.random(5) and a new spot within CRes.random_Am_0(10) of xEffBegin.
        if (CRes.abs(x - toX) < CRes.abs(vMax) &&
                CRes.abs(y - toY) < CRes.abs(vMax)) {
            GameScreen.addEffectEnd(ftam, toX, toY, 0, 0);
            if (!this.isUpdateRemove) {
                this.removeEff();
            } else {
                f = 0;
                fMove = CRes.random(5);
                vMax = CRes.random(10, 15);
                x = x1000;
                y = y1000;
                toX = xEffBegin + CRes.random_Am_0(10);
                create_Arrow(vMax, null);
            }
        }
    }

    private void pnt_boss_quyrong_baolua(mGraphics g) {
        paint_Arrow(g, fraImgEff, frame, x, y, mGraphics.VCENTER | mGraphics.HCENTER, false);
    }

    /// <summary>
    /// CRes.random(1, 4) meteors start 10 to 40 px above the camera top and fall to (x + their
    /// random offset, y). Frame 0 meteors fall faster (12 to 14 against 9 to 11) and use end effect
    /// 134 instead of 133.
    /// </summary>
    private void set_boss_quyrong_thienthach() {
        fRemove = 60;
        fraImgEff = new FrameImage(196);
        for (int count = CRes.random(1, 4), i = 0; i < count; i++) {
            Point meteor = new Point();
            int dxRandom = CRes.random(10);
            meteor.x = x + dxRandom;
            meteor.y = MainScreen.cameraMain.yCam - CRes.random(10, 40);
            meteor.frame = CRes.random(0, 3);
            meteor.vMax = CRes.random(9, 11);
            if (meteor.frame == 0) {
                meteor.vMax = CRes.random(12, 14);
            }
            meteor.toX = x + dxRandom;
            meteor.toY = y;
            create_Arrow(meteor.vMax, null, false, meteor);
            meteor.fRe = fRemove;
            VecEff.addElement(meteor);
        }
        GameCanvas.loadmap.timeVibrateScreen = 130;
    }

    private void upd_boss_quyrong_thienthach() {
        for (int i = 0; i < VecEff.size(); i++) {
            Point meteor = (Point) VecEff.elementAt(i);
            bool isFalling = true;
            if (meteor != null) {
                // Near its target, a meteor whose next step is solid snaps to the top of that
                // tile, queues its end effect there and is dropped.
                if (CRes.abs(meteor.x - meteor.toX) < 20 && CRes.abs(meteor.y - meteor.toY) < 20
                        && GameCanvas.loadmap.isBlock(meteor.x + (int)meteor.vx, meteor.y + (int)meteor.vy)) {
                    int yTile = (meteor.y + (int)meteor.vy) / LoadMap.wTile;
                    meteor.y = yTile * LoadMap.wTile;
                    meteor.vy = 0;
                    meteor.f = meteor.fRe;
                    isFalling = false;
                    int idEffEnd = 133;
                    if (meteor.frame == 0) {
                        idEffEnd = 134;
                    }
                    int yEffEnd = isFalling ? meteor.toY : meteor.y;
                    GameScreen.addEffectEnd(idEffEnd, meteor.x, yEffEnd, 0, 0);
                    VecEff.removeElement(meteor);
                    i--;
                    continue;
                }
                meteor.update();
                // Otherwise a meteor ends within one step of (toX, toY), or when its counter
                // passes fRe, and its end effect is queued at toY. The effect ends when no meteors
                // remain or f passes fRemove.
                if (CRes.abs(meteor.x - meteor.toX) < CRes.abs(meteor.vMax) && CRes.abs(meteor.y - meteor.toY) < CRes.abs(meteor.vMax)
                        || meteor.f > meteor.fRe) {
                    int idEffEnd = 133;
                    if (meteor.frame == 0) {
                        idEffEnd = 134;
                    }
                    int yEffEnd = isFalling ? meteor.toY : meteor.y;
                    GameScreen.addEffectEnd(idEffEnd, meteor.x, yEffEnd, 0, 0);
                    VecEff.removeElement(meteor);
                    i--;
                }
            }
        }
        if (VecEff.size() == 0 || f > fRemove) {
            removeEff();
        }
    }

    private void pnt_boss_quyrong_thienthach(mGraphics g) {
        if (f < fRemove) {
            for (int i = 0; i < VecEff.size(); i++) {
                Point meteor = (Point) VecEff.elementAt(i);
                // The drawn frame alternates between meteor.frame and meteor.frame + 4 every 2 of
                // the meteor's updates.
                fraImgEff.drawFrame(meteor.frame + meteor.f / 2 % 2 * 4, meteor.x, meteor.y, meteor.dir, 3, g);
            }
        }
    }

    /// <summary>
    /// Leap past the target like the dash type, but the caster is moved beside the target rather
    /// than onto it: w to one side for dir 0, or w + 5 to the other, using y without dy.
    /// </summary>
    private void set_boss_soitinh_baytoi() {
        fraImgEff = new FrameImage(211);
        if (rangeSkill <= 0) {
            rangeSkill = Skill_Info.getSkill_idParent(Skill_Info.listSkill_parent[(int) objFire.idClass][2],
                    Skill_Info.vec_Active_Skill).getSkill_range();
        }
        if (obj_BeFire != null) {
            int yObj_BeFire = obj_BeFire.y + dy_Skill;
            int xhuyen = obj_BeFire.x - x;
            int dhuyen = yObj_BeFire - obj_BeFire.h / 2 - y;
            int gocTam = CRes.angle(xhuyen, dhuyen);
            gocTam = CRes.fixangle(gocTam % 360);
            int toTam = rangeSkill * CRes.tan(gocTam);
            toTam = CRes.abs(toTam / 1000);
            if (obj_BeFire != null) {
                if (y > yObj_BeFire) {
                    toY = y - toTam;
                } else if (y < yObj_BeFire) {
                    toY = y + toTam;
                } else {
                    toY = y;
                }
            }
            toY = toY - obj_BeFire.h / 2;
            toX = obj_BeFire.x + (dir_nguoc == 2 ? -rangeSkill : rangeSkill);
        }
        create_Arrow(15, null);
        fMove = 2;
        if (dir == 0) {
            x1000 = obj_BeFire.x - obj_BeFire.w;
        } else {
            x1000 = obj_BeFire.x + obj_BeFire.w + 5;
        }
        y1000 = obj_BeFire.y - 2;
        if (obj_BeFire.typeObject == 1) {
            y1000 = obj_BeFire.yAnchor - 2;
        }
        if (GameCanvas.loadmap.isBlock(x1000, y1000)) {
            x1000 = obj_BeFire.x;
        }
        objFire.isPaint = false;
        objFire.x = x1000;
        objFire.y = y1000;
    }

    /// <summary>
    /// On touching the target, the caster reappears with effect 79 and the effect ends at once,
    /// before the target's hit and damage are applied in the same call.
    /// </summary>
    private void upd_boss_soitinh_baytoi() {
        if (f >= fMove) {
            moveTo_xy(toX, toY, -1, -1);
            Object_Effect_Skill objEff = Object_Effect_Skill.getObj_Eff(vec_ObjBeFire, obj_BeFire.ID, obj_BeFire.typeObject);
            if (!objEff.isSet_GetHit) {
                if (CRes.checkCollides(x, y, 20, 20, obj_BeFire.x, obj_BeFire.y, obj_BeFire.w, obj_BeFire.h)) {
                    if (objFire != null) {
                        GameScreen.addEffectEnd(79, objFire.x, objFire.y + objFire.dy, 0, 0);
                        objFire.isPaint = true;
                        if (objFire.plashNow != null) {
                            objFire.plashNow.setIsNextf(true);
                        }
                        removeEff();
                    }
                    obj_BeFire.setAction(3, 4);
                    if (objEff != null) {
                        setshowHp(objEff);
                    }
                }
            }
        }
        if ((x == toX) && (y == toY)) {
            if (objFire != null) {
                objFire.isPaint = true;
                if (objFire.me) {
                    GameScreen.player.isSend_TypeMove(0);
                }
            }
            GameScreen.addEffectEnd(56, x, y, 0, 0);
            removeEff();
        }
    }

    /// <summary>
    /// The leap image blinks, drawn only on even game ticks.
    /// </summary>
    private void pnt_boss_soitinh_baytoi(mGraphics g) {
        if ((GameCanvas.gameTick % 2) == 0) {
            paint_Arrow(g, fraImgEff, frame, x, y, mGraphics.VCENTER | mGraphics.HCENTER, false);
        }
    }

    /// <summary>
    /// Maps a skill type to a sound id and plays it at the object's position, or at (-1, -1) when
    /// obj is null. Unlisted types and the 138/139/1001 to 1003 group leave the id at -1, which is
    /// still passed to mSound.playSound. Exceptions are caught and logged with the type.
    /// </summary>
    public static void setSoundSkill(MainObject obj, int typeEffect) {
        try {
            int x = -1;
            int y = -1;
            if (obj != null) {
                x = obj.x;
                y = obj.y;
            }
            int idSound = -1;
            switch (typeEffect) {
                case 140:
                    idSound = 0;
                    break;
                case 139:
                case 138:
                case 1001:
                case 1002:
                case 1003:
                    break;
                case 1:
                case 52:
                case 53:
                    idSound = 2;
                    break;
                case 7:
                case 54:
                case 55:
                    idSound = 3;
                    break;
                case 8:
                case 56:
                case 57:
                    idSound = 2;
                    break;
                case 9:
                case 58:
                case 59:
                    idSound = 3;
                    break;
                case 10:
                case 60:
                case 61:
                    idSound = 23;
                    break;
                case 0:
                case 83:
                case 84:
                    idSound = 0;
                    break;
                case 11:
                case 85:
                case 86:
                    idSound = 13;
                    break;
                case 87:
                case 88:
                case 93:
                    idSound = 1;
                    break;
                case 12:
                case 89:
                case 90:
                    idSound = 8;
                    break;
                case 13:
                case 91:
                case 92:
                    idSound = 21;
                    break;
                case 3:
                case 73:
                case 74:
                    idSound = 6;
                    break;
                case 14:
                case 75:
                case 76:
                    idSound = 7;
                    break;
                case 15:
                case 77:
                case 78:
                    idSound = 7;
                    break;
                case 16:
                case 79:
                case 80:
                    idSound = 26;
                    break;
                case 17:
                case 81:
                case 82:
                    idSound = 6;
                    break;
                case 2:
                case 62:
                case 63:
                    idSound = 5;
                    break;
                case 18:
                case 64:
                case 65:
                    idSound = 4;
                    break;
                case 19:
                case 66:
                case 67:
                    idSound = 4;
                    break;
                case 20:
                case 68:
                case 69:
                    idSound = 4;
                    break;
                case 21:
                case 70:
                case 72:
                    idSound = 9;
                    break;
                default:
                    break;
            }
            mSound.playSound(x, y, idSound, mSound.volumeSound);
        } catch (System.Exception) {
            mSystem.printlnErr("err PlaySkill: " + typeEffect);
        }
    }

    /// <summary>
    /// Five pieces burst from the caster's middle: left, up-left, up, up-right and right. The outer
    /// two use frame 1 and the rest frame 0, and pieces 0 to 2 face transform 0 while 3 and 4 face
    /// 2. The effect ends after 20 updates.
    /// </summary>
    private void set_monster_hit_eff_212() {
        if (objFire == null) {
            removeEff();
            return;
        }
        int frame_nums = 5;
        fRemove = 20;
        for (int i = 0; i < frame_nums; i++) {
            Point piece = new Point();
            piece.x = objFire.x;
            piece.y = objFire.y + objFire.dy - objFire.h / 2;
            piece.fraImgEff = new FrameImage(212);
            if (i == 0 || i == (frame_nums - 1)) {
                piece.frame = 1;
            } else {
                piece.frame = 0;
            }
            if (i < 3) {
                piece.dir = 0;
            } else {
                piece.dir = 2;
            }
            if (i == 0) {
                piece.vx = -1;
                piece.vy = 0;
            } else if (i == 1) {
                piece.vx = -1;
                piece.vy = -1;
                piece.x = objFire.x - 2;
                piece.y = objFire.y + objFire.dy - objFire.h / 2 - 2;
            } else if (i == 2) {
                piece.vx = 0;
                piece.vy = -1;
            } else if (i == 3) {
                piece.vx = 1;
                piece.vy = -1;
                piece.x = objFire.x + 2;
                piece.y = objFire.y + objFire.dy - objFire.h / 2 - 2;
            } else if (i == 4) {
                piece.vx = 1;
                piece.vy = 0;
            }
            VecEff.addElement(piece);
        }
    }

    /// <summary>
    /// Pieces 0 and 4 rise 1 px on every second update of their own. Piece 2 alternates between 2
    /// and 1 px up, so it climbs fastest.
    /// </summary>
    private void upd_monster_hit_eff_212() {
        if (f > fRemove) {
            removeEff();
        }
        for (int i = 0; i < VecEff.size(); i++) {
            Point piece = (Point) VecEff.elementAt(i);
            if (piece != null) {
                if (i == 0 || i == 4) {
                    if (piece.f % 2 == 0) {
                        piece.vy = -1;
                    } else {
                        piece.vy = 0;
                    }
                }
                if (i == 2) {
                    if (piece.f % 2 == 0) {
                        piece.vy = -2;
                    } else {
                        piece.vy = -1;
                    }
                }
                piece.update();
            }
        }
    }

    private void pnt_monster_hit_eff_212(mGraphics g) {
        for (int i = 0; i < VecEff.size(); i++) {
            Point piece = (Point) VecEff.elementAt(i);
            if (piece != null) {
                piece.fraImgEff.drawFrame(piece.frame, piece.x, piece.y, piece.dir, 0, g);
            }
        }
    }

    /// <summary>
    /// Bite: effects 83 and 150 are queued at the target at once, and the effect ends once f passes
    /// 3.
    /// </summary>
    private void set_boss_rua_bite() {
        this.fRemove = 3;
        GameScreen.addEffectEnd(83, obj_BeFire.x, obj_BeFire.y - obj_BeFire.h / 2, 0, dir);
        GameScreen.addEffectEnd(150, obj_BeFire.x, obj_BeFire.y - obj_BeFire.h / 2, 0, dir);
    }

    private void upd_boss_rua_bite() {
        if (f > fRemove) {
            removeEff();
        }
    }

    /// <summary>
    /// After fRemove (6), effect 86 is queued at the target's middle and the effect ends.
    /// </summary>
    private void upd_boss_giaolong_hit() {
        if (f > fRemove) {
            removeEff();
            GameScreen.addEffectEnd(86, obj_BeFire.x, obj_BeFire.y + obj_BeFire.dy - obj_BeFire.h / 2, 0, dir);
        }
    }

    /// <summary>
    /// The drawn transform follows the caster's facing, 0 for Direction 0 and 2 otherwise.
    /// </summary>
    private void set_boss_giaolong_hit() {
        this.n_frame_paint = 3;
        this.fRemove = 6;
        this.fraImgEff = new FrameImage(213);
        if (objFire != null) {
            this.dir_paint = objFire.Direction == 0 ? 0 : 2;
        }
    }

    private void pnt_boss_giaolong_hit(mGraphics g) {
        if (fraImgEff != null) {
            fraImgEff.drawFrameEffectSkill(f / n_frame_paint % fraImgEff.nFrame, x, y, dir_paint, 33, g);
        }
    }

    /// <summary>
    /// Projectiles fly from 35 px in front of the caster's top down to ground slots across width w,
    /// with the count rounded up. Each then burns in place. isUpdateRemove keeps them until
    /// removeEff has been called once.
    /// </summary>
    private void set_boss_giaolong_spec() {
        this.isUpdateRemove = true;
        this.fraImgSubEff = new FrameImage(184);
        this.fraImgEff = new FrameImage(215);
        this.n_frame_paint = 3;
        int reps = w / fraImgEff.frameWidth;
        if (w % fraImgEff.frameWidth != 0) {
            reps++;
        }
        int dirSign = 0;
        int xStart = x;
        int yStart = y - 30;
        if (objFire != null) {
            dirSign = objFire.Direction == 0 ? 1 : -1;
            xStart = objFire.x;
            yStart = objFire.y - objFire.h;
        }
        for (int i = 0; i < reps; i++) {
            Point point = new Point();
            point.x = xStart + 35 * dirSign;
            point.y = yStart;
            point.toX = (x - w / 2) + (i * fraImgEff.frameWidth);
            point.toY = y + 5;
            point.isChange = false;
            point.create_Arrow(15);
            VecEff.addElement(point);
        }
    }

    /// <summary>
    /// Landed points are counted before they switch over on this update. Once isUpdateRemove is
    /// cleared and every point has landed, the effect ends.
    /// </summary>
    private void upd_boss_giaolong_spec() {
        int numLanded = 0;
        for (int i = 0; i < VecEff.size(); i++) {
            Point ele = (Point) VecEff.elementAt(i);
            ele.f++;
            if (!ele.isChange) {
                ele.moveTo_xy(ele.toX, ele.toY);
                if (ele.x == ele.toX && ele.y == ele.toY) {
                    ele.isChange = true;
                    ele.f = 0;
                    ele.frame = 0;
                }
            } else {
                numLanded++;
                // A landed point shows frame 1 after 2 updates and sometimes adds effect 206 (when
                // CRes.random(10) is below 3).
                if (ele.f > 2) {
                    ele.frame = 1;
                    if (CRes.random(10) < 3) {
                        GameScreen.addEffectEnd(206, ele.x + CRes.random_Am_0(10), ele.y - 10 + CRes.random_Am_0(10), 1, dir_nguoc);
                    }
                }
            }
        }
        if (!this.isUpdateRemove && numLanded == VecEff.size()) {
            removeEff();
        }
    }

    private void pnt_boss_giaolong_spec(mGraphics g) {
        for (int i = 0; i < VecEff.size(); i++) {
            Point ele = (Point) VecEff.elementAt(i);
            if (!ele.isChange) {
                fraImgSubEff.drawFrameEffectSkill(ele.f / n_frame_paint % fraImgSubEff.nFrame, ele.x, ele.y, dir, 33, g);
            } else {
                fraImgEff.drawFrameEffectSkill(ele.frame, ele.x, ele.y, dir, 33, g);
            }
        }
    }

    /// <summary>
    /// Same two-point beam as set_boss_ga_phunlua, with the head 90 px from the caster and other
    /// images; the far end heads for the map edge in x1000.
    /// </summary>
    private void set_boss_rua_iceBeam() {
        isAdd_SubEff = false;
        n_frame_paint = 3;
        n_dame_show = 4;
        fraImgEff = new FrameImage(216);
        fraImgSubEff = new FrameImage(123);
        dir = objFire.Direction;
        x = objFire.x + 90;
        if (dir == 2) {
            x = objFire.x - 90;
        }
        y = (objFire.y - objFire.h / 2) + 3;
        ftam = fraImgEff.frameWidth - 5;
        for (int i = 0; i < 2; i++) {
            Point point = new Point();
            if (dir == 0) {
                point.x = x + i * ftam;
                point.x1000 = GameCanvas.loadmap.maxWMap;
            } else {
                point.x = (x - fraImgEff.frameWidth) - i * ftam;
                point.x1000 = 0;
            }
            point.y = (y - fraImgEff.frameHeight / 2) - 2;
            point.fraImgEff = fraImgEff;
            VecEff.addElement(point);
        }
    }

    /// <summary>
    /// Until isAdd_SpecATK is set, the far end moves halfway to its edge every third of its
    /// updates; afterwards the effect ends.
    /// </summary>
    private void upd_boss_rua_iceBeam() {
        if (!isAdd_SpecATK) {
            for (int i = 0; i < VecEff.size(); i++) {
                Point point = (Point) VecEff.elementAt(i);
                point.update();
                if (i != 0 && point.f % 3 == 0) {
                    point.x = (point.x1000 + point.x) / 2;
                }
            }
        } else {
            removeEff();
        }
    }

    /// <summary>
    /// The head alternates frames 1 and 2 every 3 updates, and beam segments fill the gap every
    /// ftam = frameWidth - 5 px.
    /// </summary>
    private void pnt_boss_rua_iceBeam(mGraphics g) {
        fraImgSubEff.drawFrameEffectSkill(f % 6 <= 2 ? 1 : 2, x, y, 0, 3, g);
        for (int i = 0; i < VecEff.size(); i++) {
            Point point = (Point) VecEff.elementAt(i);
            point.fraImgEff.drawFrameEffectSkill((f / n_frame_paint) % point.fraImgEff.nFrame, point.x, point.y, dir, 0, g);
        }
        Point point1 = (Point) VecEff.elementAt(0);
        Point point2 = (Point) VecEff.elementAt(1);
        int num = CRes.abs(point1.x - point2.x) / ftam;
        num += CRes.abs(point1.x - point2.x) % ftam != 0 ? 1 : 0;
        for (int i = 0; i < num; i++) {
            int xBeam = (point1.x + ftam / 2) + i * ftam;
            if (i == num - 1) {
                xBeam = point2.x - ftam / 2;
            }
            if (dir == 2) {
                xBeam = point1.x - ftam - i * ftam;
                if (i == num - 1) {
                    xBeam = point2.x + ftam;
                }
            }
            fraImgEff.drawFrameEffectSkill((f / n_frame_paint) % fraImgEff.nFrame, xBeam, point2.y, dir, 0, g);
        }
    }

    /// <summary>
    /// Three particles start near the caster after 4, 10 and 19 updates. Each drifts sideways by
    /// its x1000 step (0 to 2 in the caster's facing direction) and rises 1 px every second update;
    /// the effect ends after 50 updates.
    /// </summary>
    private void set_boss_khi_khicon() {
        fraImgEff = new FrameImage(220);
        if (objFire != null) {
            GameScreen.addEffectEnd(124, objFire.x, objFire.y + objFire.dy - objFire.h / 2, 0, 0);
            mSound.playSound(objFire.x, objFire.y, 52, mSound.volumeSound + 2.0F);
        }
        fRemove = 50;
        int num = 3;
        n_frame_paint = 3;
        for (int i = 0; i < num; i++) {
            Point point = new Point();
            point.x = x;
            point.y = y;
            point.x2 = 0;
            point.x1000 = CRes.random(10) % 2 == 0 ? 1 : -1;
            if (objFire != null) {
                // With a caster, dx_Skill becomes +10 or -10 by facing, and each particle starts
                // up to 20 px either side of that, at objFire.y + dy_Skill.
                dx_Skill = 10;
                if (objFire.Direction == 0) {
                    point.x1000 = CRes.random(0, 2);
                } else {
                    point.x1000 = -CRes.random(0, 2);
                    dx_Skill = -10;
                }
                point.x = (objFire.x + CRes.random_Am_0(20)) + dx_Skill;
                point.y = objFire.y + dy_Skill;
            }
            if (i == 0) {
                point.ftam = 4;
            } else if (i == 1) {
                point.ftam = 10;
            } else {
                point.ftam = 19;
            }
            VecEff.addElement(point);
        }
    }

    private void upd_boss_khi_khicon() {
        if (f > fRemove) {
            removeEff();
        }
        // Effect 124 is queued at the caster again on update 10, matching the one queued at setup.
        if (objFire != null && f == 10) {
            GameScreen.addEffectEnd(124, objFire.x, objFire.y + objFire.dy - objFire.h / 2, 0, 0);
        }
        for (int i = 0; i < VecEff.size(); i++) {
            Point point = (Point) VecEff.elementAt(i);
            point.update();
            if (point.f > point.ftam) {
                if (point.f % 2 == 0) {
                    point.y--;
                }
                point.x += point.x1000;
            }
        }
    }

    private void pnt_boss_khi_khicon(mGraphics g) {
        for (int i = 0; i < VecEff.size(); i++) {
            Point point = (Point) VecEff.elementAt(i);
            if (point.f > point.ftam && fraImgEff != null) {
                fraImgEff.drawFrameEffectSkill(point.f / n_frame_paint % fraImgEff.nFrame, point.x, point.y, point.dir, 0, g);
            }
        }
    }

    /// <summary>
    /// Stomp: until isAdd_SpecATK is set, the screen shakes and dust effects appear on game ticks
    /// divisible by 10.
    /// </summary>
    private void set_boss_motmat_damchan() {
        fraImgEff = new FrameImage(221);
        fRemove = 60;
        n_frame_paint = 3;
    }

    /// <summary>
    /// f keeps counting during the shake phase, so if isAdd_SpecATK turns true after more than 60
    /// updates, the effect ends on the next update.
    /// </summary>
    private void upd_boss_motmat_damchan() {
        if (!isAdd_SpecATK) {
            if (GameCanvas.gameTick % 10 == 0) {
                GameCanvas.loadmap.timeVibrateScreen = 110;
                int xShake = x + CRes.random_Am_0(30);
                GameScreen.addEffectEnd(29, xShake, y, 0, 0);
            }
        } else if (f > fRemove) {
            removeEff();
        }
    }

    private void pnt_boss_motmat_damchan(mGraphics g) {
        // The stomp image is drawn only during the shake phase, 2 px below y.
        if (!isAdd_SpecATK && fraImgEff != null) {
            fraImgEff.drawFrameEffectSkill(f / n_frame_paint % fraImgEff.nFrame, x, y + 2, dir, 33, g);
        }
    }
}
