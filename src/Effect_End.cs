/*
 * Runs short-lived visual effects in a 2D game. Each instance is created with a numeric type, and
 * create_Effect loads frame images and sets the tick limits fRemove and fMove, a frame sequence
 * nFrame, and initial particles for that type. After that, update increments the tick counter f
 * once per call and moves particles or ends the effect, and paint draws from the same fields under
 * the same type switch. Particles live in VecEffEnd (Point objects) or in the inherited VecEff
 * (Points or Lines). Many types start further effects through GameScreen.addEffectEnd or
 * addEffectCast, so one effect can be a chain such as 103, then 104, then 105. removeEff only sets
 * isRemove, and once that is set paint draws nothing.
 */
using System;

public class Effect_End : MainEffect
{
	/// <summary>
	/// Type ids passed as the first constructor argument. create_Effect, paint and update switch on
	/// the raw numbers, not on these names, so a changed value here must also be changed in every
	/// switch that uses it.
	/// </summary>
	public const short End_fire = 0;

	public const short End_posion = 1;

	public const short End_ice = 2;

	public const short End_elec = 3;

	public const short End_Crit = 4;

	public const short End_Smoke = 5;

	public const short slash_Gold = 6;

	public const short slash_Blue = 7;

	public const short slash_Fire = 8;

	public const short cast_magic_1 = 9;

	public const short cast_magic_2 = 10;

	public const short cast_arrow_1 = 11;

	public const short cast_arrow_2 = 12;

	public const short sub_Axe = 13;

	public const short sub_Arrow = 14;

	public const short sub_Sword = 15;

	public const short sub_Magic = 16;

	public const short sub_FireAxe = 17;

	public const short sub_Arrow_2 = 18;

	public const short cast_throwing_axe = 19;

	public const short cast_throwing_fire_axe = 20;

	public const short End_Arrow_Penetration = 21;

	public const short sub_Arrow_Poison = 22;

	public const short End_Arrow_Poison = 23;

	public const short cast_Arrow_Buff_Invisible = 24;

	public const short cast_Arrow_Daggers = 25;

	public const short sub_Arrow_Daggers = 26;

	public const short End_Arrow_Daggers = 27;

	public const short sub_seismic_axe = 28;

	public const short End_Rock = 29;

	public const short End_Rock_Ice = 30;

	public const short End_Rock_No_Gravity = 31;

	public const short End_Rock_Ice_No_Gravity = 32;

	public const short End_Poison = 33;

	public const short End_Poison_Delay = 34;

	public const short cast_End_Giant_Axe = 35;

	public const short slash_Gold_Giant_Axe = 36;

	public const short End_Magic_Heal_Wand = 37;

	public const short End_Magic_Heal_Wand_Ice = 38;

	public const short End_Heal = 39;

	public const short End_Magic_Electric = 40;

	/// <summary>
	/// The ids jump from 40 to 43 here, so 41 and 42 have no effect in this class.
	/// </summary>
	public const short cast_Electric_Rays_Circle = 43;

	public const short cast_Electric_Rays_MyRandom = 44;

	public const short cast_Electric_Rays_MyRandom_Angle = 45;

	public const short End_End_Magic_Electric_Ball = 46;

	public const short sub_End_Magic_Judgment = 47;

	public const short End_Blow_Magic_Judgment = 48;

	public const short cast_Magic_Judgment = 49;

	public const short cast_Magic_Magnetic = 50;

	public const short cast_White_Screen = 51;

	public const short End_Ground_Explosion_Fire = 52;

	public const short End_Ground_Explosion_Ice = 53;

	public const short sub_Sword_BreakThrough = 54;

	public const short End_Sword_BreakThrough = 55;

	public const short sub_Sword_Frozen_Ice = 56;

	public const short End_sub_Sword_Frozen_Ice = 57;

	public const short cast_Sword_Frozen_Ice = 58;

	public const short End_Sword_Frozen_Ice = 59;

	public const short End_Sword_29_Out = 60;

	public const short End_Sword_World_Ice = 61;

	public const short End_Sword_29_In = 62;

	public const short slash_Blue_Mystical_Sword = 63;

	public const short End_Rock_Like_No_Gravity = 64;

	public const short End_Rock_Ice_Like_No_Gravity = 65;

	public const short End_Critical_Mons_White = 66;

	public const short End_Critical_Mons_Green = 67;

	public const short End_Critical_Mons_Brown = 68;

	public const short End_Critical_Mons_Red = 69;

	public const short End_Critical_Mons_Blue = 70;

	public const short End_Critical_Mons_Yellow = 71;

	public const short End_Critical_Mons_LightBlue = 72;

	public const short End_Critical_Mons_Black = 73;

	public const short End_Critical_Mons_LightYellow = 74;

	public const short End_Critical_Mons_LightGreen = 75;

	public const short End_Critical_Mons_Lava = 76;

	public const short End_Critical_Mons_White_Blow = 77;

	public const short End_Critical_Mons_Green_Blow = 78;

	public const short End_Critical_Mons_Brown_Blow = 79;

	public const short End_Critical_Mons_Red_Blow = 80;

	public const short End_Critical_Mons_Blue_Blow = 81;

	public const short End_Critical_Mons_Yellow_Blow = 82;

	public const short End_Critical_Mons_LightBlue_Blow = 83;

	public const short End_Critical_Mons_Black_Blow = 84;

	public const short End_Critical_Mons_LightYellow_Blow = 85;

	public const short End_Critical_Mons_LightGreen_Blow = 86;

	public const short End_Critical_Mons_Lava_Blow = 87;

	public const short End_Resurrect_TaiCho = 88;

	public const short End_Explosion_Resurrect = 89;

	public const short sub_Star_Resurrect = 90;

	public const short sub_Flash_Light_Resurrect = 91;

	public const short End_Flash_Light = 92;

	public const short sub_Kham_Da = 93;

	public const short End_Kham_Da = 94;

	public const short Eff_Kham_Da = 95;

	public const short End_Drop_Coin = 96;

	public const short End_Pick_Up_Coin = 97;

	public const short End_Drop_Coin_Boss = 98;

	public const short sub_Ball_Shoot_Chicken = 99;

	public const short End_Ball_Shoot_Chicken = 100;

	public const short sub_Begin_Run_Horse = 101;

	public const short End_Stabbed_Horse = 102;

	public const short sub_Begin_Ball_Witch = 103;

	public const short sub_Ball_Witch = 104;

	public const short End_Ball_Witch = 105;

	public const short End_Shoot_Ice_Elephant = 106;

	public const short sub_Begin_Thunder_Horse = 107;

	public const short End_Thunder_Horse = 108;

	public const short End_String_Crit = 109;

	public const short End_String_Miss = 110;

	public const short End_String_Reflect = 111;

	public const short End_String_Pierce = 112;

	public const short Monster_shoot_purple = 113;

	public const short End_Reflect_Damage = 114;

	public const short End_e_100 = 115;

	public const short End_e_43 = 116;

	public const short End_Rock_e_170 = 117;

	public const short End_Explosion_e_110 = 118;

	public const short End_Explosion_e_111 = 119;

	public const short End_Explosion_Boss_die = 120;

	public const short End_white_scr = 121;

	public const short End_line_in = 122;

	public const short End_Freeze = 123;

	public const short End_kiemkhi = 124;

	public const short Sub_Sword_mattrang = 125;

	public const short End_electric = 126;

	public const short End_e_115 = 127;

	public const short End_e_39 = 128;

	public const short End_e_138 = 129;

	public const short End_e_139 = 130;

	public const short End_e_56 = 131;

	public const short End_Rock_e_159 = 132;

	public const short End_e_143 = 133;

	public const short End_e_150 = 134;

	public const short End_Hoalong = 135;

	public const short End_Rock_e_180 = 136;

	public const short End_DienCongPha = 137;

	public const short End_e_171 = 138;

	public const short End_e_172 = 139;

	public const short End_Smoke_30 = 140;

	public const short End_overpower = 141;

	public const short sub_overpower_BlackSmoke = 142;

	public const short sub_overpower_ice = 143;

	public const short sub_overpower_light = 144;

	public const short End_Explosion_poison = 145;

	public const short End_Click = 146;

	public const short End_Count_Fight = 147;

	public const short End_Explosion_e_73 = 148;

	public const short sub_End_Lighting = 149;

	public const short End_Physic = 150;

	public const short End_Smoke_75 = 151;

	public const short End_Smoke_144 = 152;

	/// <summary>
	/// The ids skip 153, and after 157 they resume at 200.
	/// </summary>
	public const short End_String_LvUp = 154;

	public const short End_PhaoHoa = 155;

	public const short End_Buff_In = 156;

	public const short End_Sea_Bubble = 157;

	public const short END_Buff = 200;

	public const short End_String_Win = 201;

	public const short End_String_Lose = 202;

	public const short End_String_Draw = 203;

	public const short End_String_Start = 204;

	public const short End_flyup_blue = 205;

	public const short End_Poison_214 = 206;

	public const short End_e_25 = 207;

	public const short End_Star = 208;

	public const short End_Captcha = 209;

	/// <summary>
	/// Colour rows for star lines, chosen by indexColorStar (typeSub) in create_Star_Line_In. Each
	/// line pair takes a random entry of its row on one coin result and the third entry otherwise,
	/// and the third entry is the same value in all three rows.
	/// </summary>
	public static int[][] colorStar = new int[3][]
	{
		new int[3] { 16310304, 16298056, 16777215 },
		new int[3] { 7045120, 12643960, 16777215 },
		new int[3] { 2407423, 11987199, 16777215 }
	};

	/// <summary>
	/// Per-tick sprite frame sequence. Many update cases read nFrame[f] and end the effect once f
	/// passes nFrame.Length - 1, so the array length sets the lifetime. Types that never replace it
	/// keep these ten zeros.
	/// </summary>
	public sbyte[] nFrame = new sbyte[10];

	/// <summary>
	/// Cut sizes passed to drawFrame_cutwh for type 61; update sets them to 0 and 10 depending on
	/// whether the frozen target is still falling.
	/// </summary>
	private int cutFrameW;

	private int cutFrameH;

	/// <summary>
	/// Particle list owned by this class. Types that use the inherited VecEff instead keep their
	/// points or Line objects there, so each type reads only one of the two lists.
	/// </summary>
	private mVector VecEffEnd = new mVector("EffectEnd VecEffEnd");

	/// <summary>
	/// Blink flag for type 91; paint skips the column on ticks where update has cleared it.
	/// </summary>
	private bool isPaintEff = true;

	/// <summary>
	/// Subtype from the constructors. It is the colour row for 122, 141 and 156, the image choice
	/// for 155, and the number printed under the 109 to 112 labels.
	/// </summary>
	private int typeSub;

	/// <summary>
	/// Millisecond timestamp from GameCanvas.timeNow. It is the start time for timed types, the
	/// countdown deadline for 147, and the restart delay in upd_End_1.
	/// </summary>
	private long time;

	/// <summary>
	/// Duration in milliseconds for types whose end is measured against elapsed wall time. Types 34
	/// and 61 copy it into fRemove, so there fRemove holds milliseconds rather than ticks.
	/// </summary>
	private int timeRemove;

	/// <summary>
	/// Star frame sequences read by paint_Star_Fly_In at line.f % 6, so each sprite frame shows for
	/// three ticks.
	/// </summary>
	private int[] frameStar_Big = new int[6] { 1, 1, 1, 2, 2, 2 };

	private int[] frameStar_Small = new int[6] { 3, 3, 3, 4, 4, 4 };

	private int subFrame;

	/// <summary>
	/// Set while a frozen flying target (type 61) is sinking, so the landing snap and debris run
	/// once on the first blocked tick.
	/// </summary>
	private bool vibrateScreen;

	/// <summary>
	/// Half the frame width and height, set after create_Effect, used to centre cast effects on the
	/// caster. Types 109 to 112, 154 and 200 reuse these fields as rising or travelling offsets.
	/// </summary>
	private int dx_Skill;

	private int dy_Skill;

	/// <summary>
	/// One colour per pair of lines. Paint reads index i / 2 because create_Star_Line_In adds each
	/// line together with its opposite.
	/// </summary>
	private int[] colorpaint;

	/// <summary>
	/// Row index into colorStar; for type 141 it picks the star image pair instead.
	/// </summary>
	private int indexColorStar;

	/// <summary>
	/// Minimum and maximum line length handed to the star creators on each new burst.
	/// </summary>
	private int xline;

	private int yline;

	/// <summary>
	/// Constructor that follows a caster. It starts at the caster's position plus its vertical
	/// offset dy. A null caster returns before anything is set, so create_Effect never runs. f
	/// starts at -1, so paint draws nothing until the first update raises it to 0, and update cases
	/// that test f == 0 run on that first call. After creation, dx_Skill and dy_Skill take half the
	/// loaded frame size for the cast anchoring methods.
	/// </summary>
	public Effect_End(int type, MainObject objFire, int levelPaint, int dir)
	{
		if (objFire == null)
		{
			return;
		}
		f = -1;
		typeEffect = type;
		this.objFire = objFire;
		x = this.objFire.x;
		y = this.objFire.y + this.objFire.dy;
		this.levelPaint = levelPaint;
		this.dir = dir;
		// Mirrored direction: 0 becomes 2, and any other value becomes 0. Several paint cases draw
		// with it so their sprites face the other way.
		dir_nguoc = ((dir == 0) ? 2 : 0);
		create_Effect();
		if (fraImgEff != null)
		{
			dx_Skill = fraImgEff.frameWidth / 2;
			dy_Skill = fraImgEff.frameHeight / 2;
		}
	}

	/// <summary>
	/// Position constructor with a subtype and a start time. f starts at 0, not -1, so paint can
	/// draw before the first update. The first update then sees f == 1, and branches keyed to f ==
	/// 0 never run for effects built here.
	/// </summary>
	public Effect_End(int type, int subtype, int x, int y, int levelPaint, int dir)
	{
		f = 0;
		typeEffect = type;
		typeSub = subtype;
		this.x = x;
		this.y = y;
		this.levelPaint = levelPaint;
		this.dir = dir;
		dir_nguoc = ((dir == 0) ? 2 : 0);
		time = GameCanvas.timeNow;
		create_Effect();
	}

	/// <summary>
	/// Plain position constructor; f starts at -1 like the caster constructor.
	/// </summary>
	public Effect_End(int type, int x, int y, int levelPaint, int dir)
	{
		f = -1;
		typeEffect = type;
		this.x = x;
		this.y = y;
		this.levelPaint = levelPaint;
		this.dir = dir;
		dir_nguoc = ((dir == 0) ? 2 : 0);
		create_Effect();
	}

	/// <summary>
	/// Position constructor that also records a target point in toX and toY.
	/// </summary>
	public Effect_End(int type, int x, int y, int tox, int toy, int levelPaint, int dir)
	{
		f = -1;
		typeEffect = type;
		this.x = x;
		this.y = y;
		toX = tox;
		toY = toy;
		this.levelPaint = levelPaint;
		this.dir = dir;
		dir_nguoc = ((dir == 0) ? 2 : 0);
		create_Effect();
	}

	/// <summary>
	/// Timed constructor. timeRemove, time and obj_BeFire are stored before create_Effect because
	/// types 34 and 61 copy timeRemove into fRemove during creation, and 61 later moves obj_BeFire.
	/// </summary>
	public Effect_End(int type, int subtype, int x, int y, MainObject obj_BeFire, int levelPaint, int dir, int timeRemove)
	{
		f = -1;
		typeEffect = type;
		typeSub = subtype;
		this.x = x;
		this.y = y;
		this.levelPaint = levelPaint;
		this.dir = dir;
		dir_nguoc = ((dir == 0) ? 2 : 0);
		this.timeRemove = timeRemove;
		time = GameCanvas.timeNow;
		this.obj_BeFire = obj_BeFire;
		create_Effect();
	}

	/// <summary>
	/// Constructor with both a caster and a target. x and y are not assigned here, so create_Effect
	/// and the sound call see whatever position the effect already holds.
	/// </summary>
	public Effect_End(int type, MainObject objFire, MainObject obj_BeFire, int levelPaint, int dir)
	{
		f = -1;
		typeEffect = type;
		this.objFire = objFire;
		this.obj_BeFire = obj_BeFire;
		this.dir = dir;
		dir_nguoc = ((dir == 0) ? 2 : 0);
		this.levelPaint = levelPaint;
		create_Effect();
	}

	/// <summary>
	/// Plays the type's sound, then sets per-type state: the frame images, fRemove (the tick or
	/// millisecond limit update checks), fMove (a delay or phase boundary), the nFrame sequence,
	/// and any initial particles. After the switch, an effect whose caster is a character other
	/// than the player, and outside the screen, is removed at once unless that character has
	/// isNotSetScreen.
	/// </summary>
	public void create_Effect()
	{
		setSoundSkill_END(x, y, typeEffect);
		switch (typeEffect)
		{
		case 209:
			set_Captcha();
			break;
		case 208:
			set_END_STAR();
			break;
		case 6:
		case 7:
		case 8:
		case 36:
		case 63:
			// Slash effects. setFrame_Chem builds nFrame from the caster's own frame array, so the
			// slash stays in step with the attack animation and needs a non-null objFire. Types 36
			// and 63 are also hidden in paint until f passes fMove.
			if (typeEffect == 6)
			{
				fraImgEff = new FrameImage(1);
			}
			else if (typeEffect == 7 || typeEffect == 63)
			{
				fraImgEff = new FrameImage(14);
				fMove = 10;
			}
			else if (typeEffect == 8)
			{
				fraImgEff = new FrameImage(55);
			}
			else if (typeEffect == 36)
			{
				fraImgEff = new FrameImage(1);
				fMove = 11;
			}
			setFrame_Chem();
			break;
		case 9:
		case 10:
		case 11:
		case 12:
		case 24:
		case 25:
		case 35:
		case 49:
		case 50:
		case 60:
		case 62:
			// Cast flares anchored to the caster. Each sequence repeats every sprite frame two or
			// three times, so one frame shows for that many ticks; for example, twelve entries
			// give six frames over twelve ticks. Type 35 sets no sequence; update computes its
			// frame from f instead.
			if (typeEffect == 9)
			{
				fraImgEff = new FrameImage(18);
				nFrame = new sbyte[12]
				{
					0, 0, 1, 1, 2, 2, 3, 3, 4, 4,
					5, 5
				};
			}
			else if (typeEffect == 10)
			{
				fraImgEff = new FrameImage(22);
				nFrame = new sbyte[12]
				{
					0, 0, 1, 1, 2, 2, 3, 3, 4, 4,
					5, 5
				};
			}
			else if (typeEffect == 11)
			{
				fraImgEff = new FrameImage(9);
				nFrame = new sbyte[12]
				{
					0, 0, 1, 1, 2, 2, 3, 3, 4, 4,
					5, 5
				};
			}
			else if (typeEffect == 12)
			{
				fraImgEff = new FrameImage(12);
				nFrame = new sbyte[12]
				{
					0, 0, 1, 1, 2, 2, 3, 3, 4, 4,
					5, 5
				};
			}
			else if (typeEffect == 24)
			{
				fraImgEff = new FrameImage(28);
				nFrame = new sbyte[10] { 0, 0, 1, 1, 2, 2, 3, 3, 4, 4 };
			}
			else if (typeEffect == 50)
			{
				fraImgEff = new FrameImage(28);
				nFrame = new sbyte[10] { 0, 0, 1, 1, 2, 2, 3, 3, 4, 4 };
			}
			else if (typeEffect == 25)
			{
				fraImgEff = new FrameImage(12);
				nFrame = new sbyte[23]
				{
					0, 0, 1, 1, 2, 2, 3, 3, 4, 4,
					0, 0, 1, 1, 2, 2, 3, 3, 4, 4,
					5, 5, 5
				};
			}
			else if (typeEffect == 49)
			{
				fraImgEff = new FrameImage(22);
				nFrame = new sbyte[18]
				{
					0, 0, 0, 1, 1, 1, 2, 2, 2, 3,
					3, 3, 4, 4, 4, 5, 5, 5
				};
				fMove = 4;
			}
			else if (typeEffect == 60)
			{
				fraImgEff = new FrameImage(29);
				// Type 60 plays the same five frames as 62 in reverse order.
				nFrame = new sbyte[10] { 4, 4, 3, 3, 2, 2, 1, 1, 0, 0 };
			}
			else if (typeEffect == 62)
			{
				fraImgEff = new FrameImage(29);
				nFrame = new sbyte[10] { 0, 0, 1, 1, 2, 2, 3, 3, 4, 4 };
			}
			else if (typeEffect == 35)
			{
				fraImgEff = new FrameImage(23);
				fRemove = 12;
			}
			break;
		// Throwing-axe flashes live exactly as many ticks as the caster's frame array has entries,
		// so they need a caster with arrFrame set.
		case 19:
		case 20:
			if (typeEffect == 19)
			{
				fraImgEff = new FrameImage(2);
			}
			else
			{
				fraImgEff = new FrameImage(4);
			}
			fRemove = objFire.arrFrame.Length;
			break;
		// Electric ray ring. Its numDot points are created by update when f == 0, so it relies on
		// a constructor that starts f at -1.
		case 43:
			fraImgEff = new FrameImage(52);
			fRemove = 16;
			vMax = 3;
			numDot = 4;
			break;
		case 44:
			fraImgEff = new FrameImage(52);
			fRemove = 7;
			vMax = 3;
			numDot = 4;
			break;
		// Scatters sparks around the caster. Each spark's frame comes from its quadrant, and its
		// velocity is flipped by which side of the caster it lies on. Only sparks with y greater
		// than the caster's are stored. While fewer than five are stored the loop index goes back
		// to 0, so the loop keeps trying until at least five are kept and the re-rolled bound is
		// reached.
		case 45:
		{
			fraImgEff = new FrameImage(52);
			fRemove = CRes.random(13, 15);
			for (int i = 0; i < CRes.random(5, 10); i++)
			{
				Point point = new Point();
				point.x = objFire.x + CRes.random_Am_0(10);
				point.y = objFire.y + CRes.random_Am_0(10);
				if (point.x > objFire.x)
				{
					if (point.y > objFire.y)
					{
						point.frame = 2;
					}
					else if (point.y < objFire.y)
					{
						point.frame = 0;
					}
					else
					{
						point.frame = 4;
					}
				}
				else if (point.x < objFire.x)
				{
					if (point.y > objFire.y)
					{
						point.frame = 0;
					}
					else if (point.y < objFire.y)
					{
						point.frame = 2;
					}
					else
					{
						point.frame = 4;
					}
				}
				else
				{
					point.frame = 6;
				}
				point.vx = CRes.random(1, 3);
				point.vy = CRes.random(1, 3);
				if (point.x < objFire.x)
				{
					point.vx = -point.vx;
				}
				if (point.y > objFire.y)
				{
					point.vy = -point.vy;
				}
				if (point.y > objFire.y)
				{
					VecEffEnd.addElement(point);
				}
				if (VecEffEnd.size() < 5)
				{
					i = 0;
				}
			}
			break;
		}
		// Full-screen flash; paint fills the camera rectangle while f is below 2.
		case 51:
			fRemove = 2;
			break;
		// Floating combat labels with a random life of 15 to 20 ticks. paint raises them as f
		// grows, and update lifts the printed number through dy_Skill.
		case 109:
		case 110:
		case 111:
		case 112:
			if (typeEffect == 109)
			{
				fraImgEff = new FrameImage(80);
			}
			else if (typeEffect == 110)
			{
				fraImgEff = new FrameImage(81);
			}
			else if (typeEffect == 111)
			{
				fraImgEff = new FrameImage(82);
			}
			else if (typeEffect == 112)
			{
				fraImgEff = new FrameImage(83);
			}
			fRemove = CRes.random(15, 20);
			break;
		// Level-up label. update lowers vy from 7 to 1 and adds each new value to dy_Skill, so the
		// label rises 6+5+4+3+2+1 = 21 pixels over six ticks, then holds for 50 ticks counted in
		// ftam.
		case 154:
			if (typeEffect == 154)
			{
				fraImgEff = new FrameImage(197);
			}
			fRemove = 50;
			dy_Skill = 0;
			vMax = 10;
			ftam = 0;
			vy = 7;
			break;
		// Water splash, moved down 3 pixels; 139 is the variant chosen by setSmokeWater on tile
		// set 7.
		case 138:
		case 139:
			y += 3;
			fraImgEff = new FrameImage(171);
			if (typeEffect == 139)
			{
				fraImgEff = new FrameImage(172);
			}
			fRemove = 8;
			break;
		case 0:
		case 1:
		case 2:
		case 3:
		case 150:
			if (typeEffect == 0)
			{
				fraImgEff = new FrameImage(6);
			}
			else if (typeEffect == 1)
			{
				fraImgEff = new FrameImage(13);
			}
			else if (typeEffect == 2)
			{
				fraImgEff = new FrameImage(15);
			}
			else if (typeEffect == 3)
			{
				fraImgEff = new FrameImage(21);
			}
			else if (typeEffect == 150)
			{
				fraImgEff = new FrameImage(31);
			}
			// Life is twice the frame count, matching paint's f / 2 rate so the animation plays
			// once. For example, five frames give ten ticks, and each frame shows for two.
			fRemove = fraImgEff.nFrame * 2;
			break;
		case 5:
		case 21:
		case 23:
		case 37:
		case 38:
		case 40:
		case 46:
		case 48:
		case 55:
		case 59:
		case 88:
		case 89:
		case 92:
		case 94:
		case 95:
		case 100:
		case 102:
		case 105:
		case 106:
		case 108:
		case 140:
		case 151:
		case 152:
		case 206:
		case 207:
			// Mixed single-shot effects. Each branch loads its own images and sets either fRemove
			// or an nFrame sequence, and update ends the sequence-driven ones once f passes the
			// last index.
			if (typeEffect == 207)
			{
				fraImgEff = new FrameImage(25);
				fRemove = fraImgEff.nFrame * 2;
			}
			else if (typeEffect == 206)
			{
				fraImgEff = new FrameImage(214);
				fRemove = fraImgEff.nFrame * 4;
			}
			else if (typeEffect == 152)
			{
				fraImgEff = new FrameImage(144);
				fRemove = fraImgEff.nFrame * 2;
			}
			else if (typeEffect == 151)
			{
				fraImgEff = new FrameImage(75);
				fRemove = fraImgEff.nFrame * 2;
			}
			else if (typeEffect == 150)
			{
				fraImgEff = new FrameImage(31);
				nFrame = new sbyte[8] { 0, 0, 1, 1, 2, 2, 3, 3 };
			}
			else if (typeEffect == 140)
			{
				fraImgEff = new FrameImage(30);
				fRemove = fraImgEff.nFrame * 3;
			}
			if (typeEffect == 40)
			{
				fraImgEff = new FrameImage(28);
				fRemove = 10;
			}
			else if (typeEffect == 5)
			{
				fraImgEff = new FrameImage(24);
				fRemove = fraImgEff.nFrame * 2;
			}
			else if (typeEffect == 21)
			{
				fraImgEff = new FrameImage(36);
				nFrame = new sbyte[6] { 0, 0, 1, 1, 2, 2 };
			}
			else if (typeEffect == 23)
			{
				fraImgEff = new FrameImage(32);
				nFrame = new sbyte[10] { 0, 0, 1, 1, 2, 2, 3, 3, 4, 4 };
			}
			else if (typeEffect == 37)
			{
				fraImgEff = new FrameImage(35);
				nFrame = new sbyte[8] { 4, 4, 5, 5, 6, 6, 7, 7 };
				fMove = 2;
				fRemove = 8;
			}
			else if (typeEffect == 38)
			{
				fraImgEff = new FrameImage(35);
				nFrame = new sbyte[8] { 0, 0, 1, 1, 2, 2, 3, 3 };
				fRemove = 8;
			}
			else if (typeEffect == 46)
			{
				fraImgEff = new FrameImage(18);
				nFrame = new sbyte[8] { 3, 3, 2, 2, 1, 1, 0, 0 };
			}
			else if (typeEffect == 48)
			{
				fraImgEff = new FrameImage(56);
				nFrame = new sbyte[12]
				{
					0, 0, 1, 1, 2, 2, 3, 3, 4, 4,
					5, 5
				};
			}
			else if (typeEffect == 59)
			{
				fraImgEff = new FrameImage(35);
				nFrame = new sbyte[8] { 0, 0, 1, 1, 2, 2, 3, 3 };
			}
			else if (typeEffect == 55)
			{
				// Both image fields hold the same frames; paint draws frame + 3 from the second
				// over the main frame, so the sequence only uses the lower indices.
				fraImgEff = (fraImgSubEff = new FrameImage(15));
				nFrame = new sbyte[12]
				{
					0, 0, 0, 1, 1, 1, 2, 2, 2, 3,
					3, 3
				};
			}
			else if (typeEffect == 88)
			{
				// Type 88 starts three effects at its spot and loads no image itself, so it draws
				// nothing. Update ends it when f passes the default ten-entry nFrame.
				GameScreen.addEffectEnd(91, x, y, 0, dir);
				GameScreen.addEffectEnd(89, x, y, 0, dir);
				GameScreen.addEffectEnd(90, x, y, 0, dir);
			}
			else if (typeEffect == 92)
			{
				fraImgEff = new FrameImage(39);
				nFrame = new sbyte[12]
				{
					0, 0, 0, 1, 1, 1, 2, 2, 2, 3,
					3, 3
				};
			}
			else if (typeEffect == 94)
			{
				fraImgEff = new FrameImage(26);
				// Debris burst: points get random upward speeds and alternate left and right by
				// index parity. update raises vy each tick and drops points that leave the camera
				// area.
				for (int i = 0; i < CRes.random(7, 10); i++)
				{
					Point point = new Point();
					point.x = x + CRes.random_Am_0(5);
					point.y = y + CRes.random_Am_0(13);
					point.frame = CRes.random(0, 4);
					point.dis = CRes.random(2);
					point.vy = -CRes.random(6, 9);
					point.vx = CRes.random(1, 5);
					if (i % 2 == 0)
					{
						point.vx = -point.vx;
					}
					VecEffEnd.addElement(point);
				}
			}
			else if (typeEffect == 95)
			{
				fRemove = 11;
				fraImgEff = new FrameImage(26);
				// Converging burst stored in VecEff: each point starts at an angle around the
				// scaled centre x*1000, y*1000 with velocity pointing back toward it. When all
				// points reach the centre, update replaces this effect with type 94.
				for (int i = 0; i < CRes.random(10, 15); i++)
				{
					int angle = CRes.random(0, 360);
					Point point = new Point(x * 1000 + CRes.cos(angle) * 70, y * 1000 + CRes.sin(angle) * 70, angle);
					point.frame = CRes.random(0, 4);
					point.vx = -CRes.cos(angle);
					point.vy = -CRes.sin(angle);
					VecEff.addElement(point);
				}
			}
			else if (typeEffect == 89)
			{
				// update plays this ten-entry sequence twice; indices past the end wrap back by
				// subtracting the length.
				fraImgEff = new FrameImage(33);
				fRemove = 5;
				nFrame = new sbyte[10] { 5, 5, 6, 6, 7, 7, 8, 8, 9, 9 };
			}
			else if (typeEffect == 100)
			{
				fraImgEff = new FrameImage(71);
				fRemove = 50;
			}
			else if (typeEffect == 102)
			{
				fraImgEff = new FrameImage(76);
				nFrame = new sbyte[12]
				{
					0, 0, 1, 1, 2, 2, 3, 3, 4, 4,
					5, 5
				};
			}
			else if (typeEffect == 105)
			{
				fraImgEff = new FrameImage(74);
				nFrame = new sbyte[8] { 0, 0, 1, 1, 2, 2, 3, 3 };
			}
			else if (typeEffect == 106)
			{
				fraImgEff = new FrameImage(77);
				fRemove = 30;
			}
			else if (typeEffect == 108)
			{
				fraImgEff = new FrameImage(53);
				fraImgSubEff = new FrameImage(54);
				fRemove = 5;
				// Starts a long screen shake through the map's vibrate timer.
				GameCanvas.loadmap.timeVibrateScreen = 100;
			}
			break;
		case 13:
		case 14:
		case 15:
		case 16:
		case 17:
		case 18:
		case 22:
		case 26:
		case 28:
		case 47:
		case 54:
		case 56:
		case 90:
		case 91:
		case 93:
		case 99:
		case 101:
		case 103:
		case 104:
		case 107:
		case 142:
		case 143:
		case 144:
		case 149:
			// Projectile impact sparks, most with fixed lives of 3 to 10 ticks, drawn by paint at
			// f or f / 2 modulo the frame count.
			if (typeEffect == 13)
			{
				fraImgEff = new FrameImage(3);
				fRemove = 4;
			}
			else if (typeEffect == 14)
			{
				fraImgEff = new FrameImage(8);
				fRemove = 4;
			}
			else if (typeEffect == 15)
			{
				fraImgEff = new FrameImage(17);
				fRemove = 3;
			}
			else if (typeEffect == 16)
			{
				fraImgEff = new FrameImage(20);
				fRemove = 4;
			}
			else if (typeEffect == 17)
			{
				fraImgEff = new FrameImage(5);
				fRemove = 4;
			}
			else if (typeEffect == 18)
			{
				fraImgEff = new FrameImage(11);
				fRemove = 4;
			}
			else if (typeEffect == 22)
			{
				fraImgEff = new FrameImage(49);
				fRemove = 6;
			}
			else if (typeEffect == 26)
			{
				fraImgEff = new FrameImage(51);
				fRemove = 4;
			}
			else if (typeEffect == 28)
			{
				fraImgEff = new FrameImage(43);
				fRemove = 10;
			}
			else if (typeEffect == 47)
			{
				fraImgEff = new FrameImage(54);
				fRemove = 8;
			}
			else if (typeEffect == 149)
			{
				fraImgEff = new FrameImage(192);
				fRemove = 8;
			}
			else if (typeEffect == 54)
			{
				fraImgEff = new FrameImage(39);
				fRemove = 7;
			}
			else if (typeEffect == 56)
			{
				fraImgEff = new FrameImage(28);
				fRemove = 9;
			}
			else if (typeEffect == 93)
			{
				fraImgEff = new FrameImage(28);
				nFrame = new sbyte[12]
				{
					0, 0, 0, 1, 1, 1, 2, 2, 2, 3,
					3, 3
				};
			}
			else if (typeEffect == 90)
			{
				fraImgEff = new FrameImage(27);
				// Rising sparkles, each with its own life fRe of 40 to 45 ticks. update removes
				// each one on its own and ends the effect once the list is empty.
				for (int i = 0; i < CRes.random(5, 7); i++)
				{
					Point point = new Point();
					point.x = CRes.random(x - 15, x + 15);
					point.y = CRes.random(y - 15, y);
					point.frame = CRes.random(0, 4);
					point.vy = -1;
					point.fRe = CRes.random(40, 45);
					VecEffEnd.addElement(point);
				}
			}
			else if (typeEffect == 91)
			{
				fraImgEff = new FrameImage(39);
				fRemove = 23;
			}
			else if (typeEffect == 99)
			{
				fraImgEff = new FrameImage(70);
				// Alternating frames held three ticks each. When f reaches 20, the last sequence
				// index, update starts type 100; fRemove 71 ends this effect later.
				nFrame = new sbyte[21]
				{
					0, 0, 0, 1, 1, 1, 2, 2, 2, 1,
					1, 1, 2, 2, 2, 1, 1, 1, 2, 2,
					2
				};
				fRemove = 71;
			}
			else if (typeEffect == 101)
			{
				fraImgEff = new FrameImage(75);
				nFrame = new sbyte[12]
				{
					0, 0, 1, 1, 2, 2, 3, 3, 4, 4,
					5, 5
				};
			}
			else if (typeEffect == 103)
			{
				fraImgEff = new FrameImage(72);
				nFrame = new sbyte[6] { 0, 0, 1, 1, 2, 2 };
			}
			else if (typeEffect == 104)
			{
				fraImgEff = new FrameImage(73);
				nFrame = new sbyte[8] { 0, 0, 1, 1, 2, 2, 3, 3 };
			}
			else if (typeEffect == 107)
			{
				fraImgEff = new FrameImage(42);
				fRemove = 20;
				// One to three puffs using fixed frame 3, moved upward by update until f passes
				// 20.
				for (int i = 0; i < CRes.random(1, 3); i++)
				{
					Point point = new Point();
					point.x = x + CRes.random_Am_0(10);
					point.y = y + CRes.random_Am_0(13);
					point.frame = 3;
					point.dis = CRes.random(2);
					point.vy = -CRes.random(2, 3);
					VecEffEnd.addElement(point);
				}
			}
			else if (typeEffect == 142)
			{
				fraImgEff = new FrameImage(186);
				fRemove = 6;
			}
			else if (typeEffect == 143)
			{
				fraImgEff = new FrameImage(188);
				fRemove = 4;
			}
			else if (typeEffect == 144)
			{
				fraImgEff = new FrameImage(190);
				fRemove = 5;
			}
			break;
		case 29:
		case 30:
		case 117:
			// Rock debris. Type 29 draws from the lower frames (0 up to nFrame - 2), 30 from the
			// upper ones (from 2), and 117 from its own image. Points alternate left and right and
			// get a personal minimum life fRe that update checks before letting a resting point
			// disappear.
			if (typeEffect == 29 || typeEffect == 30)
			{
				fraImgEff = new FrameImage(42);
			}
			if (typeEffect == 117)
			{
				fraImgEff = new FrameImage(170);
			}
			fRemove = CRes.random(25, 35);
			for (int count = CRes.random(3, 6), i = 0; i < count; i++)
			{
				Point point = new Point();
				point.x = x + CRes.random_Am_0(5);
				point.y = y + CRes.random_Am_0(13);
				if (typeEffect == 29)
				{
					point.frame = CRes.random(0, fraImgEff.nFrame - 2);
				}
				else if (typeEffect == 30)
				{
					point.frame = CRes.random(2, fraImgEff.nFrame);
				}
				else
				{
					point.frame = CRes.random(0, fraImgEff.nFrame);
				}
				point.dis = CRes.random(2);
				point.vy = -CRes.random(6, 9);
				point.vx = CRes.random(1, 3);
				point.fRe = CRes.random(10, 25);
				if (i % 2 == 0)
				{
					point.vx = -point.vx;
				}
				VecEffEnd.addElement(point);
			}
			break;
		case 31:
		case 32:
		{
			if (typeEffect == 31 || typeEffect == 32)
			{
				fraImgEff = new FrameImage(42);
			}
			fRemove = CRes.random(23, 27);
			int count = CRes.random(1, 3);
			// Rising rocks end as points; update deletes any point that climbs above toY, 50
			// pixels over the start.
			toY = y - 50;
			for (int i = 0; i < count; i++)
			{
				Point point = new Point();
				point.x = x + CRes.random_Am_0(20);
				point.y = y + CRes.random_Am_0(7);
				if (typeEffect == 31)
				{
					point.frame = CRes.random(0, fraImgEff.nFrame - 2);
				}
				else if (typeEffect == 32)
				{
					point.frame = CRes.random(2, fraImgEff.nFrame);
				}
				else
				{
					point.frame = CRes.random(0, fraImgEff.nFrame);
				}
				point.dis = CRes.random(2);
				point.vy = -CRes.random(1, 4);
				VecEffEnd.addElement(point);
			}
			break;
		}
		case 64:
		case 65:
		{
			fraImgEff = new FrameImage(42);
			fRemove = CRes.random(35, 45);
			// Like 29 and 30 but launched much faster upward, with vy -10 to -15, and bouncing
			// only below the start height.
			for (int i = 0; i < CRes.random(3, 5); i++)
			{
				Point point = new Point();
				point.x = x + CRes.random_Am_0(10);
				point.y = y + CRes.random_Am_0(7);
				if (typeEffect == 64)
				{
					point.frame = CRes.random(0, fraImgEff.nFrame - 2);
				}
				else if (typeEffect == 65)
				{
					point.frame = CRes.random(2, fraImgEff.nFrame);
				}
				else
				{
					point.frame = CRes.random(0, fraImgEff.nFrame);
				}
				point.dis = CRes.random(2);
				point.vy = -CRes.random(10, 15);
				VecEffEnd.addElement(point);
			}
			break;
		}
		case 57:
		{
			// Ice shards at fixed frame 3; update only moves them and raises vy, and ends the
			// effect on fRemove.
			fraImgEff = new FrameImage(27);
			fRemove = CRes.random(15, 17);
			for (int i = 0; i < CRes.random(5, 7); i++)
			{
				Point point = new Point();
				point.x = x + CRes.random_Am_0(5);
				point.y = y + CRes.random_Am_0(13);
				point.frame = 3;
				point.dis = CRes.random(2);
				point.vy = -CRes.random(3, 6);
				point.vx = CRes.random(1, 3);
				if (i % 2 == 0)
				{
					point.vx = -point.vx;
				}
				VecEffEnd.addElement(point);
			}
			break;
		}
		case 33:
			fraImgEff = new FrameImage(49);
			fRemove = 12;
			// Poison ring: fMove is the frame count, and paint shows frame 0 on each point until
			// that point's own tick passes fMove. The points are created by update when f == 0.
			fMove = fraImgEff.nFrame;
			vMax = 1;
			numDot = 3;
			break;
		case 137:
			fraImgEff = new FrameImage(52);
			fMove = 4;
			// Life covers three passes of the frames plus the fMove delay; for example, 6 frames
			// give 3*6 + 4 = 22 ticks.
			fRemove = 3 * fraImgEff.nFrame + fMove;
			vMax = 3;
			numDot = 10;
			break;
		case 52:
		case 53:
			fraImgEff = new FrameImage(33);
			fRemove = 5;
			if (typeEffect == 52)
			{
				nFrame = new sbyte[10] { 0, 0, 1, 1, 2, 2, 3, 3, 4, 4 };
			}
			else if (typeEffect == 53)
			{
				// Ground explosion: 52 plays frames 0 to 4 and 53 frames 5 to 9 of the same image,
				// two ticks each.
				nFrame = new sbyte[10] { 5, 5, 6, 6, 7, 7, 8, 8, 9, 9 };
			}
			break;
		case 66:
		case 67:
		case 68:
		case 69:
		case 70:
		case 71:
		case 72:
		case 73:
		case 74:
		case 75:
		case 76:
			// Critical-hit bursts, one image per colour type. Particles fly in the facing
			// direction: vx is positive and negated when dir is 2.
			if (typeEffect == 73)
			{
				fraImgEff = new FrameImage(64);
			}
			else if (typeEffect == 70)
			{
				fraImgEff = new FrameImage(61);
			}
			else if (typeEffect == 68)
			{
				fraImgEff = new FrameImage(59);
			}
			else if (typeEffect == 67)
			{
				fraImgEff = new FrameImage(58);
			}
			else if (typeEffect == 76)
			{
				fraImgEff = new FrameImage(67);
			}
			else if (typeEffect == 72)
			{
				fraImgEff = new FrameImage(63);
			}
			else if (typeEffect == 75)
			{
				fraImgEff = new FrameImage(66);
			}
			else if (typeEffect == 74)
			{
				fraImgEff = new FrameImage(65);
			}
			else if (typeEffect == 69)
			{
				fraImgEff = new FrameImage(60);
			}
			else if (typeEffect == 66)
			{
				fraImgEff = new FrameImage(57);
			}
			else if (typeEffect == 71)
			{
				fraImgEff = new FrameImage(62);
			}
			fRemove = CRes.random(20, 27);
			for (int i = 0; i < CRes.random(5, 10); i++)
			{
				Point point = new Point();
				point.x = x + CRes.random_Am_0(5);
				point.y = y + CRes.random_Am_0(13);
				point.frame = CRes.random(0, 8);
				point.vy = CRes.random(-10, 0);
				point.vx = CRes.random(3, 5);
				if (dir == 2)
				{
					point.vx = -point.vx;
				}
				VecEffEnd.addElement(point);
			}
			break;
		case 77:
		case 78:
		case 79:
		case 80:
		case 81:
		case 82:
		case 83:
		case 84:
		case 85:
		case 86:
		case 87:
			// "Blow" variants reuse the same eleven images but pick vx from -5 to 5, so particles
			// spread both ways regardless of dir.
			if (typeEffect == 84)
			{
				fraImgEff = new FrameImage(64);
			}
			else if (typeEffect == 81)
			{
				fraImgEff = new FrameImage(61);
			}
			else if (typeEffect == 79)
			{
				fraImgEff = new FrameImage(59);
			}
			else if (typeEffect == 78)
			{
				fraImgEff = new FrameImage(58);
			}
			else if (typeEffect == 87)
			{
				fraImgEff = new FrameImage(67);
			}
			else if (typeEffect == 83)
			{
				fraImgEff = new FrameImage(63);
			}
			else if (typeEffect == 86)
			{
				fraImgEff = new FrameImage(66);
			}
			else if (typeEffect == 85)
			{
				fraImgEff = new FrameImage(65);
			}
			else if (typeEffect == 80)
			{
				fraImgEff = new FrameImage(60);
			}
			else if (typeEffect == 77)
			{
				fraImgEff = new FrameImage(57);
			}
			else if (typeEffect == 82)
			{
				fraImgEff = new FrameImage(62);
			}
			fRemove = CRes.random(20, 27);
			for (int i = 0; i < CRes.random(5, 10); i++)
			{
				Point point = new Point();
				point.x = x + CRes.random_Am_0(5);
				point.y = y + CRes.random_Am_0(13);
				point.frame = CRes.random(0, 8);
				point.vy = CRes.random(-10, 0);
				point.vx = CRes.random(-5, 5);
				VecEffEnd.addElement(point);
			}
			break;
		case 96:
			fraImgEff = new FrameImage(68);
			for (int i = 0; i < CRes.random(2, 5); i++)
			{
				Point point = new Point();
				point.x = x + CRes.random_Am_0(5);
				point.y = y + CRes.random_Am_0(13);
				point.frame = CRes.random(0, 8);
				if (GameCanvas.loadmap.isBlock(point.x, point.y))
				{
					// A coin that spawns inside a block is snapped to the tile boundary by integer
					// division. For example, with wTile 24, y 50 becomes 48.
					point.y = point.y / LoadMap.wTile * LoadMap.wTile;
				}
				point.vy = CRes.random(-10, 0);
				point.vx = CRes.random(3, 5) * ((dir == 0) ? 1 : (-1));
				VecEffEnd.addElement(point);
			}
			break;
		// Pickup marker: nothing is created, and update sets isRemove on its first call.
		case 97:
			break;
		case 98:
			fraImgEff = new FrameImage(68);
			for (int i = 0; i < CRes.random(10, 15); i++)
			{
				Point point = new Point();
				point.x = x + CRes.random_Am_0(5);
				point.y = y + CRes.random_Am_0(13);
				point.frame = CRes.random(0, 8);
				if (GameCanvas.loadmap.isBlock(point.x, point.y))
				{
					point.y = point.y / LoadMap.wTile * LoadMap.wTile;
				}
				point.vy = CRes.random(-10, 0);
				point.vx = CRes.random(-5, 5);
				VecEffEnd.addElement(point);
			}
			break;
		case 39:
			fraImgEff = new FrameImage(27);
			for (int i = 0; i < CRes.random(5, 7); i++)
			{
				Point point = new Point();
				point.x = CRes.random(x - 10, x + 10);
				point.y = CRes.random(y - 15, y);
				point.frame = CRes.random(0, 4);
				point.vy = -1;
				point.fRe = CRes.random(20, 25);
				VecEffEnd.addElement(point);
			}
			break;
		case 113:
			fraImgEff = new FrameImage(84);
			fRemove = 10;
			break;
		case 34:
			fraImgEff = new FrameImage(49);
			// Timed poison cloud. fRemove is the timeRemove duration in milliseconds, compared in
			// update against the time elapsed since time.
			fRemove = timeRemove;
			fMove = fraImgEff.nFrame;
			vMax = 5;
			numDot = 10;
			time = GameCanvas.timeNow;
			break;
		case 61:
			fraImgEff = new FrameImage(44);
			// Freeze on a target: life is timeRemove milliseconds measured from time, and fMove is
			// the tick count during which paint only blinks the ice.
			fRemove = timeRemove;
			fMove = 10;
			time = GameCanvas.timeNow;
			break;
		case 27:
		{
			fRemove = 60;
			fraImgEff = new FrameImage(10);
			fMove = 18;
			// Dagger rain: 10 to 15 points start up to 25 pixels around a spot 50 pixels behind
			// the facing side, each passed to create_Arrow with the target. fSmall is a per-point
			// countdown that paint uses to decide when each dagger appears.
			for (int count = CRes.random(10, 15), i = 0; i < count; i++)
			{
				Point point = new Point();
				point.x = x + ((dir == 0) ? (-50) : 50) + CRes.random(-25, 25);
				point.y = y + CRes.random(-50, 50);
				point.fSmall = CRes.random(7);
				create_Arrow(10, obj_BeFire, isEndEff: true, point);
				VecEffEnd.addElement(point);
			}
			break;
		}
		case 114:
			fraImgEff = new FrameImage(98);
			fRemove = fraImgEff.nFrame * 2;
			break;
		case 115:
			fraImgEff = new FrameImage(100);
			fRemove = fraImgEff.nFrame * 2;
			// Also starts a type 29 rock burst at the same spot.
			GameScreen.addEffectEnd(29, x, y, 0, 0);
			break;
		case 116:
			fraImgEff = new FrameImage(43);
			// Thirty-tick sequence that mostly holds frame 2; with fMove 0 the life equals the
			// sequence length, and paint indexes it directly with f.
			nFrame = new sbyte[30]
			{
				1, 1, 1, 1, 1, 1, 1, 1, 2, 2,
				2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
				2, 2, 2, 2, 3, 3, 3, 4, 4, 4
			};
			fMove = 0;
			fRemove = nFrame.Length + fMove;
			break;
		case 118:
		case 119:
			if (typeEffect == 118)
			{
				fraImgEff = new FrameImage(110);
			}
			else if (typeEffect == 119)
			{
				fraImgEff = new FrameImage(111);
			}
			fRemove = fraImgEff.nFrame * 3;
			break;
		// Boss death: update fires a fixed script of explosions around the target between ticks 0
		// and 50.
		case 120:
			fRemove = 50;
			break;
		// Expanding circle whose final radius vMax is the larger of the distances to the farther
		// map edge on each axis. For example, on a map 1000 wide and 600 high, a point at (300,
		// 100) gives 700 and 500, so vMax is 700, and at 20 pixels per tick update ends it after
		// 35 ticks.
		case 121:
		{
			int maxWMap = GameCanvas.loadmap.maxWMap;
			int maxHMap = GameCanvas.loadmap.maxHMap;
			int distX = x;
			if (x < maxWMap - x)
			{
				distX = maxWMap - x;
			}
			int distY = y;
			if (y < maxHMap - y)
			{
				distY = maxHMap - y;
			}
			vMax = distY;
			if (distX > distY)
			{
				vMax = distX;
			}
			vx = 1f;
			break;
		}
		// Star lines converging on the point, kept in thousandths of a pixel. updateLineIn
		// regenerates bursts of 4 to 6 ticks until timeRemove milliseconds have passed since time.
		case 122:
			indexColorStar = typeSub;
			x1000 = x * 1000;
			y1000 = y * 1000;
			fRemove = CRes.random(4, 6);
			vMax = 5;
			xline = 10;
			yline = 20;
			create_Star_Line_In(vMax, xline, yline, 0);
			break;
		// Freeze shatter: for fMove ticks paint shows one sub-image frame at the centre, then the
		// shards fall and bounce.
		case 123:
		{
			fMove = 4;
			fraImgSubEff = new FrameImage(77);
			fraImgEff = new FrameImage(77);
			fRemove = CRes.random(25, 35);
			for (int count = CRes.random(3, 7), i = 0; i < count; i++)
			{
				Point point = new Point();
				point.x = x + CRes.random_Am_0(5);
				point.y = y + CRes.random_Am_0(5);
				point.frame = CRes.random(1, fraImgEff.nFrame);
				point.dis = CRes.random(2);
				point.vy = -CRes.random(6, 9);
				point.vx = CRes.random(1, 3);
				if (i % 2 == 0)
				{
					point.vx = -point.vx;
				}
				VecEffEnd.addElement(point);
			}
			break;
		}
		// Eight pieces leaving the centre at 45-degree steps. Even indices use the sub image
		// moving straight out at vMax + 1, and odd indices use the main image moving diagonally at
		// vMax on both axes. goc is the rotation paint passes for each piece.
		case 124:
		{
			fraImgEff = new FrameImage(155);
			fraImgSubEff = new FrameImage(153);
			fRemove = 13;
			int frameWidth = fraImgEff.frameWidth;
			int frameWidth2 = fraImgSubEff.frameWidth;
			int frameHeight = fraImgSubEff.frameHeight;
			vMax = 2;
			for (int i = 0; i < 8; i++)
			{
				Point point = new Point();
				switch (i)
				{
				case 0:
					point.fraImgEff = fraImgSubEff;
					point.x = x + frameWidth2 / 2;
					point.y = y - frameHeight / 2;
					point.goc = 0;
					point.vx = vMax + 1;
					point.vy = 0f;
					break;
				case 1:
					point.fraImgEff = fraImgEff;
					point.x = x;
					point.y = y - frameWidth;
					point.goc = 0;
					point.vx = vMax;
					point.vy = -vMax;
					break;
				case 2:
					point.fraImgEff = fraImgSubEff;
					point.x = x - frameHeight / 2;
					point.y = y + frameWidth2 / 2;
					point.goc = 4;
					point.vx = 0;
					point.vy = vMax + 1;
					break;
				case 3:
					point.fraImgEff = fraImgEff;
					point.x = x;
					point.y = y;
					point.goc = 1;
					point.vx = vMax;
					point.vy = vMax;
					break;
				case 4:
					point.fraImgEff = fraImgSubEff;
					point.x = x - frameWidth2 - frameWidth2 / 2;
					point.y = y - frameHeight / 2;
					point.goc = 3;
					point.vx = -(vMax + 1);
					point.vy = 0f;
					break;
				case 5:
					point.fraImgEff = fraImgEff;
					point.x = x - frameWidth;
					point.y = y;
					point.goc = 3;
					point.vx = -vMax;
					point.vy = vMax;
					break;
				case 6:
					point.fraImgEff = fraImgSubEff;
					point.x = x - frameHeight / 2;
					point.y = y - frameWidth2 - frameWidth2 / 2;
					point.goc = 6;
					point.vx = 0;
					point.vy = -(vMax + 1);
					break;
				case 7:
					point.fraImgEff = fraImgEff;
					point.x = x - frameWidth;
					point.y = y - frameWidth;
					point.goc = 2;
					point.vx = -vMax;
					point.vy = -vMax;
					break;
				}
				VecEffEnd.addElement(point);
			}
			break;
		}
		case 125:
			fraImgEff = new FrameImage(130);
			fRemove = fraImgEff.nFrame * 2;
			break;
		case 126:
			fraImgEff = new FrameImage(131);
			fRemove = fraImgEff.nFrame * 2;
			break;
		case 127:
			fraImgEff = new FrameImage(115);
			fRemove = fraImgEff.nFrame * 2;
			break;
		case 128:
			fraImgEff = new FrameImage(39);
			fRemove = fraImgEff.nFrame * 2;
			break;
		case 131:
			fraImgEff = new FrameImage(56);
			fRemove = fraImgEff.nFrame * 2;
			break;
		case 129:
		case 130:
		{
			fraImgEff = new FrameImage(138);
			if (typeEffect == 130)
			{
				fraImgEff = new FrameImage(139);
			}
			fRemove = 40;
			fMove = fraImgEff.nFrame;
			vMax = 5;
			numDot = 10;
			int angle = 0;
			// Ten arrows at 360 / 10 = 36-degree spacing, starting at 0, each with a random speed
			// of 6 to 8. setFrameAngle picks the sprite from the angle, and fSmall 0 is the first
			// size stage.
			for (int i = 0; i < numDot; i++)
			{
				angle %= 360;
				Point point = new Point(x * 1000, y * 1000, angle);
				point.vMax = CRes.random(6, 8);
				point.vx = CRes.cos(point.goc) * point.vMax;
				point.vy = CRes.sin(point.goc) * (float)point.vMax;
				point.fRe = fRemove;
				point.frame = setFrameAngle(point.goc);
				point.fSmall = 0;
				VecEff.addElement(point);
				angle += 360 / numDot;
			}
			break;
		}
		case 148:
		{
			fraImgEff = new FrameImage(73);
			fRemove = 40;
			fMove = fraImgEff.nFrame;
			vMax = 5;
			numDot = 10;
			int angle = 0;
			for (int i = 0; i < numDot; i++)
			{
				angle %= 360;
				// Same ring as 129 and 130, but each point starts on a random frame and paint
				// animates it with the point's own tick.
				Point point = new Point(x * 1000, y * 1000, angle);
				point.vMax = CRes.random(6, 8);
				point.vx = CRes.cos(point.goc) * point.vMax;
				point.vy = CRes.sin(point.goc) * (float)point.vMax;
				point.fRe = fRemove;
				point.frame = CRes.random(fraImgEff.nFrame - 1);
				point.fSmall = 0;
				VecEff.addElement(point);
				angle += 360 / numDot;
			}
			break;
		}
		case 132:
		case 136:
		{
			fMove = 4;
			fraImgEff = new FrameImage(159);
			if (typeEffect == 136)
			{
				fraImgEff = new FrameImage(180);
			}
			// Rock shards from 159 or 180: fMove holds them for four ticks, then update applies
			// the same bounce rules as 123.
			fRemove = CRes.random(25, 35);
			for (int count = CRes.random(5, 10), i = 0; i < count; i++)
			{
				Point point = new Point();
				point.x = x + CRes.random_Am_0(5);
				point.y = y + CRes.random_Am_0(5);
				point.frame = CRes.random(1, fraImgEff.nFrame);
				point.dis = CRes.random(2);
				point.vy = -CRes.random(6, 9);
				point.vx = CRes.random(1, 3);
				if (i % 2 == 0)
				{
					point.vx = -point.vx;
				}
				VecEffEnd.addElement(point);
			}
			break;
		}
		case 133:
			fraImgEff = new FrameImage(143);
			fRemove = fraImgEff.nFrame * 2;
			break;
		case 134:
			fraImgEff = new FrameImage(150);
			fRemove = fraImgEff.nFrame * 2;
			break;
		case 135:
		{
			fraImgEff = new FrameImage(138);
			fRemove = 40;
			fMove = fraImgEff.nFrame;
			vMax = 5;
			numDot = 5;
			// Fan of five arrows 15 degrees apart. dir 0 gives 180, 195, 210, 225 and 240; any
			// other dir gives 359, 344, 329, 314 and 299.
			int angle = 359;
			if (dir == 0)
			{
				angle = 180;
			}
			for (int i = 0; i < numDot; i++)
			{
				angle %= 360;
				Point point = new Point(x * 1000, y * 1000, angle);
				point.vMax = 5;
				point.vx = CRes.cos(point.goc) * point.vMax;
				point.vy = CRes.sin(point.goc) * (float)point.vMax;
				point.fRe = fRemove;
				point.frame = setFrameAngle(point.goc);
				point.fSmall = 0;
				VecEff.addElement(point);
				if (dir == 0)
				{
					angle += 15;
				}
				else
				{
					angle -= 15;
				}
			}
			break;
		}
		case 141:
		{
			// Moves the burst up 10 pixels when a caster is present. Subtypes 0 to 5 pick the main
			// and secondary star images that create_Star_Fly_In assigns to each line.
			if (objFire != null)
			{
				y -= 10;
			}
			indexColorStar = typeSub;
			x1000 = x * 1000;
			y1000 = y * 1000;
			fRemove = CRes.random(50, 100);
			vMax = 2;
			xline = 10;
			yline = 10;
			if (indexColorStar == 0)
			{
				fraImgEff = new FrameImage(181);
				fraImgSub2Eff = new FrameImage(181);
			}
			if (indexColorStar == 1)
			{
				fraImgEff = new FrameImage(182);
				fraImgSub2Eff = new FrameImage(182);
			}
			if (indexColorStar == 2)
			{
				fraImgEff = new FrameImage(183);
				fraImgSub2Eff = new FrameImage(183);
			}
			if (indexColorStar == 3)
			{
				fraImgEff = new FrameImage(181);
				fraImgSub2Eff = new FrameImage(182);
			}
			if (indexColorStar == 4)
			{
				fraImgEff = new FrameImage(181);
				fraImgSub2Eff = new FrameImage(183);
			}
			if (indexColorStar == 5)
			{
				fraImgEff = new FrameImage(182);
				fraImgSub2Eff = new FrameImage(183);
			}
			create_Star_Fly_In(vMax, xline, yline);
			break;
		}
		case 145:
			// Only starts a poison burst and a 300 millisecond timed poison cloud at this spot;
			// this effect loads no image and has no update case of its own.
			GameScreen.addEffectEnd(23, x, y, 0, 0);
			GameScreen.addEffectEnd(34, 0, x, y, null, 0, 0, 300);
			break;
		case 146:
			fraImgEff = new FrameImage(28);
			// Starts at tick 5, so the first frames are skipped. fRemove (nFrame - 1) * 3 matches
			// paint's f / 3 rate.
			f = 5;
			fRemove = (fraImgEff.nFrame - 1) * 3;
			break;
		case 147:
			idSmallImage = mPart.getId_img(35, 10, 3);
			idSmallImage2 = mPart.getId_img(41, 10, 3);
			// Countdown deadline in milliseconds: timeRemove is read as seconds. ftam and vMax
			// drive the slide of the two images once the count reaches zero.
			time = GameCanvas.timeNow + timeRemove * 1000;
			ftam = 0;
			isAdd_SubEff = true;
			vMax = 5;
			break;
		case 155:
			set_End_PhaoHoa();
			break;
		case 156:
			set_End_Buff_In();
			break;
		case 157:
			set_End_Sea_Bubble();
			break;
		case 200:
			set_End_1();
			break;
		case 201:
			set_End_String_Win();
			break;
		case 202:
			set_End_String_Lose();
			break;
		case 203:
			set_End_String_Draw();
			break;
		case 204:
			set_End_String_Start();
			break;
		case 205:
			set_End_flyup_blue();
			break;
		}
		// Off-screen culling. The caster is looked up again by ID and type, and the effect is
		// dropped if that character is not the player, is outside the visible rectangle built from
		// its x, y, w and h, and does not have isNotSetScreen.
		bool isVisible = true;
		if (objFire != null)
		{
			MainObject mainObject = GameScreen.findCharInMap(objFire.ID, objFire.typeObject);
			if (mainObject != null && GameScreen.player != null && mainObject != GameScreen.player && !GameScreen.setIsInScreen(mainObject.x - mainObject.w / 2, mainObject.y - mainObject.h, mainObject.w, mainObject.h) && !mainObject.isNotSetScreen)
			{
				isVisible = false;
			}
		}
		if (!isVisible)
		{
			removeEff();
		}
	}

	/// <summary>
	/// Draws the current state per type. Nothing is drawn once isRemove is set or while f is
	/// negative, so effects built with f = -1 appear only after their first update. Any exception
	/// is logged with the type id and not rethrown.
	/// </summary>
	public override void paint(mGraphics g)
	{
		try
		{
			if (isRemove || f < 0)
			{
				return;
			}
			switch (typeEffect)
			{
			case 209:
				pnt_Captcha(g);
				break;
			case 208:
				pnt_END_STAR(g);
				break;
			case 140:
				if (fraImgEff != null)
				{
					// Smoke held three ticks per frame, matching the fRemove of three times the
					// frame count set in create_Effect.
					fraImgEff.drawFrameEffectSkill(f / 3 % fraImgEff.nFrame, x, y, dir, 33, g);
				}
				break;
			case 13:
			case 14:
			case 15:
			case 16:
			case 17:
			case 18:
			case 22:
			case 26:
			case 142:
			case 143:
			case 144:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(f % fraImgEff.nFrame, x, y, dir, 3, g);
				}
				break;
			case 28:
			case 40:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(f / 2 % fraImgEff.nFrame, x, y, dir, 3, g);
				}
				break;
			case 0:
			case 1:
			case 2:
			case 3:
			case 150:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(f / 2 % fraImgEff.nFrame, x, y, dir, 3, g);
				}
				break;
			case 21:
			case 23:
			case 93:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(frame, x, y, dir, 3, g);
				}
				break;
			case 92:
			{
				if (fraImgEff == null)
				{
					break;
				}
				int i = 0;
				// Stacks the frame upward from y in steps of frameWidth, drawing y / frameWidth +
				// 1 copies; it passes transform 5 and anchor 0.
				while (i < y / fraImgEff.frameWidth + 1)
				{
					fraImgEff.drawFrameEffectSkill(frame, x - fraImgEff.frameHeight / 2, y - fraImgEff.frameWidth - fraImgEff.frameWidth * i, 5, 0, g);
					i++;
				}
				break;
			}
			case 54:
			{
				if (fraImgEff == null)
				{
					break;
				}
				int i = 0;
				// Tiles the frame across from the camera's left edge, drawing (xCam + screen
				// width) / frameWidth + 1 copies at height y.
				while (i < (MainScreen.cameraMain.xCam + MotherCanvas.w) / fraImgEff.frameWidth + 1)
				{
					fraImgEff.drawFrameEffectSkill(f / 2 % fraImgEff.nFrame, MainScreen.cameraMain.xCam + fraImgEff.frameWidth * i, y, dir, 3, g);
					i++;
				}
				break;
			}
			case 5:
			case 207:
				if (fraImgEff != null)
				{
					// Smoke drifts one pixel per tick toward the facing side and half a pixel per
					// tick upward; for example, at f 10 facing 0 it sits 10 pixels right and 5
					// pixels up.
					fraImgEff.drawFrameEffectSkill(f / 2 % fraImgEff.nFrame, x + ((dir == 0) ? f : (-f)), y - f / 2, dir, 3, g);
				}
				break;
			case 151:
			case 152:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(f / 2 % fraImgEff.nFrame, x, y, dir, 33, g);
				}
				break;
			case 206:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(f / 4 % fraImgEff.nFrame, x, y, dir, 33, g);
				}
				break;
			case 138:
			case 139:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(f / 2 % fraImgEff.nFrame, x, y, dir, mGraphics.BOTTOM | mGraphics.HCENTER, g);
				}
				break;
			case 52:
			case 53:
			case 89:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(frame, x, y, dir, 33, g);
				}
				break;
			case 37:
			case 38:
			case 46:
			case 48:
			case 59:
			case 88:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(frame, x, y, dir, 3, g);
				}
				break;
			case 6:
			case 7:
			case 8:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(frame, x, y, dir, 33, g);
				}
				break;
			case 9:
			case 10:
			case 11:
			case 12:
			case 24:
			case 25:
			case 35:
			case 50:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(frame, x, y, dir, 0, g);
				}
				break;
			case 60:
			case 62:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(frame, x, y, dir, 33, g);
				}
				break;
			case 49:
				// Hidden for the first fMove ticks so the cast begins after the caster's wind-up.
				if (fraImgEff != null && f > fMove)
				{
					fraImgEff.drawFrameEffectSkill(frame, x, y, dir, 0, g);
				}
				break;
			case 36:
			case 63:
				if (fraImgEff != null && f > fMove)
				{
					fraImgEff.drawFrameEffectSkill(frame, x, y, dir, 33, g);
				}
				break;
			case 47:
			case 149:
				if (fraImgEff != null)
				{
					// Uses f / 2 without a modulo. Life 8 keeps the index between 0 and 4, because
					// update removes the effect once f passes fRemove and paint then skips it.
					fraImgEff.drawFrameEffectSkill(f / 2, x - fraImgEff.frameWidth / 2, y - fraImgEff.frameHeight, dir, 0, g);
				}
				break;
			case 43:
				for (int i = 0; i < VecEffEnd.size(); i++)
				{
					Point point = (Point)VecEffEnd.elementAt(i);
					if (fraImgEff != null)
					{
						// Point coordinates are stored in thousandths and divided by 1000 when
						// drawn.
						fraImgEff.drawFrameEffectSkill(point.frame, point.x / 1000, point.y / 1000, 0, 3, g);
					}
				}
				break;
			case 39:
			case 45:
				for (int i = 0; i < VecEffEnd.size(); i++)
				{
					Point point = (Point)VecEffEnd.elementAt(i);
					if (fraImgEff != null)
					{
						fraImgEff.drawFrameEffectSkill(point.frame, point.x, point.y, 0, 3, g);
					}
				}
				break;
			case 44:
				for (int i = 0; i < VecEffEnd.size(); i++)
				{
					Point point = (Point)VecEffEnd.elementAt(i);
					if (fraImgEff != null)
					{
						fraImgEff.drawFrameEffectSkill(point.frame, point.x, point.y, 0, 3, g);
					}
				}
				break;
			case 19:
			case 20:
			case 56:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(f / 2 % fraImgEff.nFrame, x, y, dir, 3, g);
				}
				break;
			case 29:
			case 30:
			case 31:
			case 32:
			case 57:
			case 64:
			case 65:
			case 117:
				for (int i = 0; i < VecEffEnd.size(); i++)
				{
					Point point = (Point)VecEffEnd.elementAt(i);
					if (fraImgEff != null)
					{
						fraImgEff.drawFrameEffectSkill(point.frame, point.x, point.y, 0, 33, g);
					}
				}
				break;
			case 33:
				for (int i = 0; i < VecEff.size(); i++)
				{
					Point point = (Point)VecEff.elementAt(i);
					if (fraImgEff != null)
					{
						// Each point shows frame 0 until its own tick passes fMove, then animates
						// at half speed.
						if (point.f <= fMove)
						{
							fraImgEff.drawFrameEffectSkill(0, point.x / 1000, point.y / 1000, 0, 3, g);
						}
						else
						{
							fraImgEff.drawFrameEffectSkill(point.f / 2 % fraImgEff.nFrame, point.x / 1000, point.y / 1000, 0, 3, g);
						}
					}
				}
				break;
			case 34:
			case 137:
				for (int i = 0; i < VecEff.size(); i++)
				{
					Point point = (Point)VecEff.elementAt(i);
					if (fraImgEff != null)
					{
						if (point.f <= fMove)
						{
							fraImgEff.drawFrameEffectSkill(0, point.x / 1000, point.y / 1000, 0, 3, g);
						}
						else
						{
							fraImgEff.drawFrameEffectSkill(point.frame, point.x / 1000, point.y / 1000, 0, 3, g);
						}
					}
				}
				break;
			case 61:
				// Freeze timeline: while f < fMove - 3 the ice blinks on even game ticks. After
				// that, frames 1 and 2 alternate every four game ticks until 300 milliseconds
				// before the end, then it blinks again.
				if (f < fMove - 3)
				{
					if (GameCanvas.gameTick % 2 == 0)
					{
						fraImgEff.drawFrame_cutwh(0, x, y, cutFrameW, cutFrameH, 0, 33, g);
					}
				}
				else if (GameCanvas.timeNow - time < fRemove - 300)
				{
					fraImgEff.drawFrame_cutwh((GameCanvas.gameTick / 4 % 2 != 0) ? 2 : 1, x, y, cutFrameW, cutFrameH, 0, 33, g);
				}
				else if (GameCanvas.gameTick % 2 == 0)
				{
					fraImgEff.drawFrame_cutwh(0, x, y, cutFrameW, cutFrameH, 0, 33, g);
				}
				break;
			case 55:
			{
				int frameMain = frame;
				int frameSub = frame + 3;
				if (fraImgEff != null && fraImgSubEff != null)
				{
					fraImgEff.drawFrameEffectSkill(frameMain, x, y, 0, 3, g);
					fraImgSubEff.drawFrameEffectSkill(frameSub, x, y, 0, 3, g);
				}
				break;
			}
			case 27:
			{
				for (int i = 0; i < VecEffEnd.size(); i++)
				{
					Point point = (Point)VecEffEnd.elementAt(i);
					// fSmall is exactly 0 on the tick a dagger finishes its countdown, which
					// starts a type 1 effect there. Negative values draw the dagger itself.
					if (point.fSmall == 0)
					{
						GameScreen.addEffectEnd(1, point.x, point.y, 0, 0);
					}
					if (point.fSmall < 0)
					{
						paint_Arrow(g, fraImgEff, point.frame, point.x, point.y, mGraphics.VCENTER | mGraphics.HCENTER, isPaintBlack: false);
					}
				}
				break;
			}
			case 51:
				if (f < fRemove)
				{
					// Fills the whole camera view with a solid colour while f is below fRemove.
					g.fillRect(MainScreen.cameraMain.xCam, MainScreen.cameraMain.yCam, MotherCanvas.w, MotherCanvas.h, 65535, 0);
				}
				break;
			case 66:
			case 67:
			case 68:
			case 69:
			case 70:
			case 71:
			case 72:
			case 73:
			case 74:
			case 75:
			case 76:
				for (int i = 0; i < VecEffEnd.size(); i++)
				{
					Point point = (Point)VecEffEnd.elementAt(i);
					if (fraImgEff != null)
					{
						fraImgEff.drawFrameEffectSkill(point.frame, point.x, point.y, 0, 33, g);
					}
				}
				break;
			case 77:
			case 78:
			case 79:
			case 80:
			case 81:
			case 82:
			case 83:
			case 84:
			case 85:
			case 86:
			case 87:
			case 94:
				for (int i = 0; i < VecEffEnd.size(); i++)
				{
					Point point = (Point)VecEffEnd.elementAt(i);
					if (fraImgEff != null)
					{
						fraImgEff.drawFrameEffectSkill(point.frame, point.x, point.y, 0, 33, g);
					}
				}
				break;
			case 95:
				for (int i = 0; i < VecEff.size(); i++)
				{
					Point point = (Point)VecEff.elementAt(i);
					if (fraImgEff != null)
					{
						fraImgEff.drawFrameEffectSkill(point.frame, point.x / 1000, point.y / 1000, 0, 3, g);
					}
					// After a point crosses the inner ring, update sets isPaint and a two-line
					// trail 20 units long is drawn along its angle, with the second line offset by
					// one pixel.
					if (point.isPaint)
					{
						g.setColor(15921908);
						g.drawLine(point.x / 1000, point.y / 1000, (point.x + CRes.cos(point.goc) * 20f) / 1000, (point.y + CRes.sin(point.goc) * 20f) / 1000);
						g.drawLine(point.x / 1000, point.y / 1000 + 1, (point.x + CRes.cos(point.goc) * 20f) / 1000, (point.y + CRes.sin(point.goc) * 20f) / 1000 + 1);
					}
				}
				break;
			case 90:
				for (int i = 0; i < VecEffEnd.size(); i++)
				{
					Point point = (Point)VecEffEnd.elementAt(i);
					if (fraImgEff != null)
					{
						fraImgEff.drawFrameEffectSkill(point.frame, point.x, point.y, 0, 3, g);
					}
				}
				break;
			case 91:
			{
				if (fraImgEff == null || !isPaintEff)
				{
					break;
				}
				// Vertical column above the point, drawn with different offsets on PC and other
				// platforms; isPaintEff lets update blink it.
				for (int i = 0; i < y / fraImgEff.frameWidth + 1; i++)
				{
					if (GameCanvas.isPc())
					{
						fraImgEff.drawFrameEffectSkill(frame, x - fraImgEff.frameWidth / 2, y - fraImgEff.frameWidth + 26 - fraImgEff.frameWidth * i, 5, 0, g);
					}
					else
					{
						fraImgEff.drawFrameEffectSkill(frame, x - fraImgEff.frameHeight / 2, y - fraImgEff.frameWidth - fraImgEff.frameWidth * i, 5, 0, g);
					}
				}
				break;
			}
			case 96:
			case 98:
				for (int i = 0; i < VecEffEnd.size(); i++)
				{
					Point point = (Point)VecEffEnd.elementAt(i);
					if (fraImgEff != null)
					{
						fraImgEff.drawFrameEffectSkill(point.frame, point.x, point.y, 0, 33, g);
					}
				}
				break;
			case 97:
				break;
			case 99:
			case 101:
			case 102:
			case 103:
			case 105:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(frame, x, y, dir_nguoc, 33, g);
				}
				break;
			case 104:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(frame, x, y, dir_nguoc, 33, g);
				}
				break;
			case 100:
			{
				// A row of frames from x. When dir_nguoc is 0 it extends right, with the count
				// taken from the map width; otherwise it extends left, with the count taken from
				// y. Each copy is offset by half a frame so the row starts at x.
				for (int i = 0; i < ((dir_nguoc == 0) ? GameCanvas.loadmap.maxWMap : y) / fraImgEff.frameWidth + 1; i++)
				{
					fraImgEff.drawFrameEffectSkill(f / 2 % fraImgEff.nFrame, x + ((dir_nguoc == 0) ? (fraImgEff.frameWidth * i + fraImgEff.frameWidth / 2) : (-fraImgEff.frameWidth * i - fraImgEff.frameWidth / 2)), y, dir_nguoc, 33, g);
				}
				break;
			}
			case 106:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(0, x, y, dir, 33, g);
				}
				break;
			case 107:
				for (int i = 0; i < VecEffEnd.size(); i++)
				{
					Point point = (Point)VecEffEnd.elementAt(i);
					fraImgEff.drawFrameEffectSkill(3, point.x, point.y, dir, 33, g);
				}
				break;
			case 108:
			{
				if (fraImgEff != null)
				{
					for (int i = 0; i < y / fraImgEff.frameHeight + 1; i++)
					{
						fraImgEff.drawFrameEffectSkill(0, x, y - fraImgEff.frameHeight / 2 - fraImgEff.frameHeight * i, 0, 3, g);
					}
				}
				if (fraImgSubEff != null)
				{
					fraImgSubEff.drawFrameEffectSkill(f / 2, x, y, 0, 33, g);
				}
				break;
			}
			case 109:
			case 110:
			case 111:
			case 112:
				// The label moves one pixel per tick. For example, with fRemove 18 its offset from
				// y goes from +9 at f 0 to -9 at the end, and a positive typeSub is printed below
				// it at the dy_Skill height.
				fraImgEff.drawFrameEffectSkill(f % fraImgEff.nFrame, x, y - (f - fRemove / 2), 0, 3, g);
				if (typeSub > 0)
				{
					mFont.num_dame_red_2.drawString(g, string.Empty + typeSub, x, y - dy_Skill, 2);
				}
				break;
			case 154:
				fraImgEff.drawFrameEffectSkill(f % fraImgEff.nFrame, x, y - dy_Skill, 0, 3, g);
				break;
			case 113:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(f / 2 % fraImgEff.nFrame, x, y, dir, 3, g);
				}
				break;
			case 114:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(f / 2 % fraImgEff.nFrame, x, y, dir, 33, g);
				}
				break;
			case 115:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(f / 2 % fraImgEff.nFrame, x, y, dir, 33, g);
				}
				break;
			case 116:
				if (fraImgEff != null)
				{
					// With fMove 0 the index is f itself; update ends the effect at f 30, so
					// indices stay within the 30 entries.
					int frameIndex = 1;
					if (f >= fMove)
					{
						frameIndex = f - fMove;
					}
					fraImgEff.drawFrameEffectSkill(nFrame[frameIndex], x, y, dir, 33, g);
				}
				break;
			case 118:
			case 119:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(f / 3 % fraImgEff.nFrame, x, y, dir, 3, g);
				}
				break;
			case 121:
				g.setColor(15921908);
				// Draws a filled arc of radius vx around the point; update grows vx by 20 each
				// tick.
				g.fillArc(x - (int)vx, y - (int)vx, (int)vx * 2, (int)vx * 2, 100, 100);
				break;
			case 122:
				paintLineIn(g);
				break;
			case 123:
				if (f >= fMove)
				{
					for (int i = 0; i < VecEffEnd.size(); i++)
					{
						Point point = (Point)VecEffEnd.elementAt(i);
						if (fraImgEff != null)
						{
							fraImgEff.drawFrameEffectSkill(point.frame, point.x, point.y, 0, 3, g);
						}
					}
				}
				if (f < fMove && fraImgSubEff != null)
				{
					fraImgSubEff.drawFrameEffectSkill(0, x, y, 0, 3, g);
				}
				break;
			case 124:
				for (int i = 0; i < VecEffEnd.size(); i++)
				{
					Point point = (Point)VecEffEnd.elementAt(i);
					if (point.fraImgEff != null)
					{
						point.fraImgEff.drawFrameEffectSkill(point.frame, point.x, point.y, point.goc, 0, g);
					}
				}
				break;
			case 125:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(f / 2 % fraImgEff.nFrame, x, y, dir, 3, g);
				}
				break;
			case 126:
			case 127:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(f / 2 % fraImgEff.nFrame, x, y, dir, 3, g);
				}
				break;
			case 128:
			{
				if (fraImgEff == null)
				{
					break;
				}
				int height = y - MainScreen.cameraMain.yCam;
				int count = height / fraImgEff.frameWidth + 1;
				for (int i = 0; i < count; i++)
				{
					if (GameCanvas.isPc())
					{
						fraImgEff.drawFrameEffectSkill(f / 2, x - fraImgEff.frameWidth / 2, y - 36, 5, 0, g);
					}
					else
					{
						fraImgEff.drawFrameEffectSkill(f / 2, x - fraImgEff.frameWidth / 2, y - fraImgEff.frameHeight - fraImgEff.frameHeight * i, 5, 0, g);
					}
				}
				break;
			}
			case 131:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(f / 2 % fraImgEff.nFrame, x, y, dir, 3, g);
				}
				break;
			case 129:
			case 130:
				for (int i = 0; i < VecEff.size(); i++)
				{
					Point point = (Point)VecEff.elementAt(i);
					if (fraImgEff != null)
					{
						// mImageArrow and mXoayArrow turn the angle frame into a sprite and a
						// rotation, and each fSmall stage (0 to 2) moves three sprites further on.
						fraImgEff.drawFrameEffectSkill(mImageArrow[point.frame] + point.fSmall * 3, point.x / 1000, point.y / 1000, mXoayArrow[point.frame], 3, g);
					}
				}
				break;
			case 148:
				for (int i = 0; i < VecEff.size(); i++)
				{
					Point point = (Point)VecEff.elementAt(i);
					if (fraImgEff != null)
					{
						// The frame combines the point's start frame and its own tick, at half
						// speed.
						fraImgEff.drawFrameEffectSkill((point.frame + point.f) / 2 % fraImgEff.nFrame, point.x / 1000, point.y / 1000, 0, 3, g);
					}
				}
				break;
			case 132:
			case 136:
				if (f >= fMove)
				{
					for (int i = 0; i < VecEffEnd.size(); i++)
					{
						Point point = (Point)VecEffEnd.elementAt(i);
						if (fraImgEff != null)
						{
							fraImgEff.drawFrameEffectSkill(point.frame, point.x, point.y, 0, 3, g);
						}
					}
				}
				if (f < fMove && fraImgSubEff != null)
				{
					fraImgSubEff.drawFrameEffectSkill(0, x, y, 0, 3, g);
				}
				break;
			case 133:
			case 134:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(f / 2 % fraImgEff.nFrame, x, y, dir, 33, g);
				}
				break;
			case 135:
			{
				for (int i = 0; i < VecEff.size(); i++)
				{
					Point point = (Point)VecEff.elementAt(i);
					if (fraImgEff != null)
					{
						fraImgEff.drawFrameEffectSkill(mImageArrow[point.frame] + point.fSmall * 3, point.x / 1000, point.y / 1000, mXoayArrow[point.frame], 3, g);
					}
				}
				break;
			}
			case 141:
				paint_Star_Fly_In(g);
				break;
			case 146:
				if (fraImgEff != null)
				{
					fraImgEff.drawFrameEffectSkill(f / 3 % fraImgEff.nFrame, x, y, dir, 3, g);
				}
				break;
			case 147:
			{
				// Countdown box: while seconds remain the number is shown. After that, two images
				// are drawn ftam pixels to each side of a centre 10 pixels left of x, and update
				// animates ftam.
				AvMain.paint_MainTab(g, x - 25, y - 5, 50, 30, 0, 0, 0, isPaintDarkBg: true);
				long secondsLeft = time - GameCanvas.timeNow;
				secondsLeft /= 1000;
				if (secondsLeft > 0)
				{
					mFont.num_dame_red_2.drawString(g, string.Empty + secondsLeft, x, y + 3, 2);
				}
				else
				{
					int centerX = x - 10;
					SmallImage.drawSmallImage(g, idSmallImage, centerX - ftam, y, 0, 0);
					SmallImage.drawSmallImage(g, idSmallImage2, centerX + ftam, y, 1, 0);
				}
				break;
			}
			case 155:
				pnt_End_PhaoHoa(g);
				break;
			case 156:
				pnt_End_Buff_In(g);
				break;
			case 157:
				pnt_End_Sea_Bubble(g);
				break;
			case 200:
				pnt_End_1(g);
				break;
			case 201:
				pnt_End_String_Win(g);
				break;
			case 202:
				pnt_End_String_Lose(g);
				break;
			case 203:
				pnt_End_String_Draw(g);
				break;
			case 204:
				pnt_End_String_Start(g);
				break;
			case 205:
				pnt_End_flyup_blue(g);
				break;
			}
		}
		catch (Exception ex)
		{
			mSystem.printlnErr("Err eff_end:" + typeEffect + ex.ToString());
		}
	}

	/// <summary>
	/// Advances the effect one tick. f is incremented before the switch, so f == 0 branches run
	/// only on the first call for effects that started at -1. Each case either follows a sequence,
	/// checks fRemove, or moves its particles.
	/// </summary>
	public override void update()
	{
		f++;
		switch (typeEffect)
		{
		case 209:
			upd_Captcha();
			break;
		case 208:
			upd_END_STAR();
			break;
		case 5:
		case 13:
		case 14:
		case 15:
		case 16:
		case 17:
		case 18:
		case 19:
		case 20:
		case 22:
		case 26:
		case 28:
		case 40:
		case 51:
		case 54:
		case 113:
		case 138:
		case 139:
		case 140:
		case 142:
		case 143:
		case 144:
		case 151:
		case 152:
		case 206:
		case 207:
			// Ends the effect when f reaches fRemove.
			if (f >= fRemove)
			{
				removeEff();
			}
			break;
		case 0:
		case 1:
		case 2:
		case 3:
		case 150:
			if (f >= fRemove)
			{
				removeEff();
			}
			break;
		case 21:
		case 23:
		case 55:
		case 92:
		case 93:
			// Sequence-driven: each tick takes its frame from nFrame[f], and the effect ends after
			// the last index.
			if (f > nFrame.Length - 1)
			{
				removeEff();
			}
			else
			{
				frame = nFrame[f];
			}
			break;
		case 37:
		case 38:
		case 59:
		case 88:
			if (f > nFrame.Length - 1)
			{
				removeEff();
			}
			else
			{
				frame = nFrame[f];
			}
			break;
		case 89:
			if (f > (nFrame.Length - 1) * 2)
			{
				removeEff();
			}
			else
			{
				// Plays the sequence twice. With length 10, ticks 0 to 9 read indices 0 to 9,
				// ticks 10 to 18 read 0 to 8, and tick 19 removes it.
				frame = nFrame[(f > nFrame.Length - 1) ? (f - nFrame.Length) : f];
			}
			break;
		case 39:
			if (VecEffEnd.size() == 0)
			{
				removeEff();
			}
			for (int i = 0; i < VecEffEnd.size(); i++)
			{
				Point point = (Point)VecEffEnd.elementAt(i);
				point.update();
				// Each point toggles between two neighbouring frames every second tick, switches
				// to the second-to-last frame four ticks before its life fRe, and is deleted after
				// fRe. The effect ends on the first tick after the list is empty.
				if (point.f == point.fRe - 4)
				{
					point.frame = (sbyte)(fraImgEff.nFrame - 2);
				}
				else if (point.f % 2 == 0)
				{
					point.frame = ((point.frame % 2 != 0) ? (point.frame - 1) : (point.frame + 1));
				}
				if (point.f > point.fRe)
				{
					VecEffEnd.removeElementAt(i);
					i--;
				}
			}
			break;
		case 46:
		case 48:
			if (f > nFrame.Length - 1)
			{
				removeEff();
			}
			else
			{
				frame = nFrame[f];
			}
			break;
		case 47:
		case 149:
			if (f > fRemove)
			{
				removeEff();
			}
			// On tick 1 a bare MainObject at this position stands in as caster, because effect 45
			// reads its scatter centre from objFire.
			if (f == 1)
			{
				objFire = new MainObject();
				objFire.x = x;
				objFire.y = y;
				GameScreen.addEffectCast(45, objFire, 0, dir);
			}
			break;
		case 6:
		case 7:
		case 8:
		case 36:
		case 63:
			if (f > nFrame.Length - 1)
			{
				removeEff();
			}
			else
			{
				frame = nFrame[f];
				// The slash follows the caster's position every tick.
				updateXY_slash(objFire);
			}
			break;
		case 9:
		case 10:
		case 25:
		case 50:
		case 60:
		case 62:
			if (f > nFrame.Length - 1)
			{
				removeEff();
			}
			else
			{
				frame = nFrame[f];
				updateXY_magicCast(objFire);
			}
			// Runs on the first update of effects built with f = -1, adding cast effect 51 on the
			// same caster.
			if (f == 0 && typeEffect == 60)
			{
				GameScreen.addEffectCast(51, objFire, 0, dir);
			}
			break;
		case 49:
			if (f > fMove)
			{
				// The test reduces to f > nFrame.Length - 1. Frames are read from f - fMove, so
				// playback starts after the fMove delay, and the position follows the caster only
				// after that delay.
				if (f + fMove > nFrame.Length - 1 + fMove)
				{
					removeEff();
				}
				else
				{
					frame = nFrame[f - fMove];
				}
				updateXY_magicCast(objFire);
			}
			break;
		case 11:
		case 12:
		case 24:
			if (f > nFrame.Length - 1)
			{
				removeEff();
			}
			else
			{
				frame = nFrame[f];
				updateXY_arrowCast(objFire);
			}
			break;
		case 35:
			if (f > fRemove)
			{
				removeEff();
			}
			else
			{
				// Cycles through the frames at one step per three ticks, offset by 4 into the
				// image.
				frame = (sbyte)(f / 3 % fraImgEff.nFrame + 4);
				updateXY_GiantAxeCast(objFire);
			}
			break;
		case 43:
			// The ray ring re-anchors to the caster every tick, and every point swaps between an
			// even frame and the next odd one.
			updateXY_ElectricRays(objFire);
			for (int i = 0; i < VecEffEnd.size(); i++)
			{
				Point point = (Point)VecEffEnd.elementAt(i);
				point.update();
				if (point.frame % 2 == 0)
				{
					point.frame++;
				}
				else
				{
					point.frame--;
				}
			}
			if (f >= fRemove)
			{
				removeEff();
			}
			if (f == 0)
			{
				// Points start on a ring 50 units out and move inward at vMax. The frame comes
				// from the angle band: 15 to 85 or 195 to 255 gives 0, 115 to 165 or 285 to 345
				// gives 2, 85 to 115 or 255 to 285 gives 6, and any other angle gives 4. With four
				// points from 45 degrees, the angles 45, 135, 225 and 315 get frames 0, 2, 0 and
				// 2.
				int angle = 45;
				for (int i = 0; i < numDot; i++)
				{
					angle %= 360;
					Point point = new Point((float)x * 1000f + CRes.cos(angle) * 50f, (float)y * 1000f + CRes.sin(angle) * 50f, angle);
					point.vx = (0f - CRes.cos(angle)) * vMax;
					point.vy = (0f - CRes.sin(angle)) * (float)vMax;
					point.fRe = fRemove;
					point.frame = ((angle > 15 && angle < 85) || (angle > 195 && angle < 255)) ? 0 : (((angle > 115 && angle < 165) || (angle > 285 && angle < 345)) ? 2 : (((angle >= 85 && angle <= 115) || (angle >= 255 && angle <= 285)) ? 6 : 4));
					VecEffEnd.addElement(point);
					angle += 360 / numDot;
				}
			}
			break;
		case 45:
		{
			// Advances the scattered sparks and swaps each between its even and odd frame; the
			// effect ends on fRemove.
			for (int i = 0; i < VecEffEnd.size(); i++)
			{
				Point point = (Point)VecEffEnd.elementAt(i);
				point.update();
				if (point.frame % 2 == 0)
				{
					point.frame++;
				}
				else
				{
					point.frame--;
				}
			}
			if (f >= fRemove)
			{
				removeEff();
			}
			break;
		}
		case 44:
		{
			// Each bolt swaps frames every tick and is deleted when its own tick reaches its life.
			// The effect ends only when the list is empty and f has reached fRemove.
			for (int i = 0; i < VecEffEnd.size(); i++)
			{
				Point point = (Point)VecEffEnd.elementAt(i);
				point.update();
				if (point.frame % 2 == 0)
				{
					point.frame++;
				}
				else
				{
					point.frame--;
				}
				if (point.f >= point.fRe)
				{
					VecEffEnd.removeElement(point);
					i--;
				}
			}
			if (VecEffEnd.size() == 0 && f >= fRemove)
			{
				removeEff();
			}
			if (f != 0)
			{
				break;
			}
			// On the first tick, one bolt is placed at a random spot in a box half a screen wide
			// and high around the caster, with the box's top-left clamped at 0. fRemove is
			// re-rolled to 20 to 50 ticks and copied into the bolt's life.
			Point newPoint = new Point();
			int minX = objFire.x - MotherCanvas.hw / 2;
			if (minX < 0)
			{
				minX = 0;
			}
			int maxX = minX + MotherCanvas.hw;
			int minY = objFire.y - MotherCanvas.hh / 2;
			if (minY < 0)
			{
				minY = 0;
			}
			int maxY = minY + MotherCanvas.hh;
			newPoint.x = CRes.random(minX, maxX);
			newPoint.y = CRes.random(minY, maxY);
			fRemove = CRes.random(20, 50);
			newPoint.fRe = fRemove;
			newPoint.frame = CRes.random(0, 6);
			VecEffEnd.addElement(newPoint);
			break;
		}
		case 56:
		{
			if (f > fRemove)
			{
				removeEff();
			}
			// Spawns the ice shard burst (57) on the first tick of effects built with f = -1.
			if (f == 0)
			{
				GameScreen.addEffectEnd(57, x, y, 0, dir);
			}
			break;
		}
		case 29:
		case 30:
		case 117:
		{
			for (int i = 0; i < VecEffEnd.size(); i++)
			{
				Point point = (Point)VecEffEnd.elementAt(i);
				point.update();
				// vy grows by one per tick, so negative launch speeds shrink and turn positive. A
				// point entering water becomes a splash and is deleted.
				point.vy++;
				if (GameCanvas.loadmap.isWater(point.x, point.y))
				{
					short smokeType = setSmokeWater();
					GameScreen.addEffectEnd(smokeType, point.x, point.y, 0, dir);
					VecEffEnd.removeElementAt(i);
					i--;
				}
				if (GameCanvas.loadmap.isBlock(point.x, point.y) && point.vy > 0)
				{
					// On landing, vy is halved by integer division and reversed, and settles to 0
					// at 3 or less; y snaps to the tile boundary. For example, vy 9 becomes -4,
					// and vy 7 becomes -3 and then 0.
					point.vy = (short)(0f - (float)((int)point.vy / 2));
					if (CRes.abs(point.vy) <= 3)
					{
						point.vy = 0;
					}
					point.y = point.y / LoadMap.wTile * LoadMap.wTile;
				}
				// A block at either upper side of the frame reverses vx, so debris bounces off
				// walls.
				if (GameCanvas.loadmap.isBlock(point.x - fraImgEff.frameWidth / 2, point.y - fraImgEff.frameHeight / 2))
				{
					point.vx = (short)(0f - point.vx);
				}
				if (GameCanvas.loadmap.isBlock(point.x + fraImgEff.frameWidth / 2, point.y - fraImgEff.frameHeight / 2))
				{
					point.vx = (short)(0f - point.vx);
				}
				// A point is deleted only once it has outlived its own fRe and rests inside a
				// block; the effect ends when none remain.
				if (point.f >= point.fRe && GameCanvas.loadmap.isBlock(point.x, point.y))
				{
					VecEffEnd.removeElementAt(i);
					i--;
				}
			}
			if (VecEffEnd.size() == 0)
			{
				removeEff();
			}
			break;
		}
		case 31:
		case 32:
			for (int i = 0; i < VecEffEnd.size(); i++)
			{
				Point point = (Point)VecEffEnd.elementAt(i);
				point.update();
				// Points are deleted once they rise above toY, 50 pixels above the start.
				if ((float)point.y < toY)
				{
					VecEffEnd.removeElementAt(i);
					i--;
				}
				// Water is checked only on the final tick, adding a splash at each point still in
				// water.
				if (f == fRemove && GameCanvas.loadmap.isWater(point.x, point.y))
				{
					short smokeType = setSmokeWater();
					GameScreen.addEffectEnd(smokeType, point.x, point.y, 0, dir);
				}
			}
			if (f >= fRemove)
			{
				removeEff();
			}
			break;
		case 64:
		case 65:
			for (int i = 0; i < VecEffEnd.size(); i++)
			{
				Point point = (Point)VecEffEnd.elementAt(i);
				point.update();
				point.vy++;
				if (GameCanvas.loadmap.isWater(point.x, point.y))
				{
					short smokeType = setSmokeWater();
					GameScreen.addEffectEnd(smokeType, point.x, point.y, 0, dir);
					VecEffEnd.removeElementAt(i);
					i--;
				}
				// Bounces count only at or below the start height, and each bounce also picks a
				// new sideways speed from -3 to 3.
				if (point.y >= y && GameCanvas.loadmap.isBlock(point.x, point.y) && point.vy > 0)
				{
					point.vy = (short)(0f - (float)((int)point.vy / 2));
					point.vx = CRes.random(-3, 3);
				}
				if (f >= fRemove && GameCanvas.loadmap.isBlock(point.x, point.y))
				{
					VecEffEnd.removeElementAt(i);
					i--;
				}
			}
			if (VecEffEnd.size() == 0)
			{
				removeEff();
			}
			break;
		case 57:
			if (f >= fRemove)
			{
				removeEff();
			}
			for (int i = 0; i < VecEffEnd.size(); i++)
			{
				Point point = (Point)VecEffEnd.elementAt(i);
				point.update();
				point.vy++;
			}
			break;
		case 33:
		case 137:
			// From tick fMove - 2 the shared speed vMax drops by one per tick down to 1. Each
			// point's velocity is rebuilt from its angle, so the whole ring slows together.
			if (f > fMove - 2)
			{
				vMax--;
				if (vMax < 1)
				{
					vMax = 1;
				}
			}
			for (int i = 0; i < VecEff.size(); i++)
			{
				Point point = (Point)VecEff.elementAt(i);
				if (point.f >= fMove - 2)
				{
					point.vx = CRes.cos(point.goc) * (float)vMax;
					point.vy = CRes.sin(point.goc) * (float)vMax;
				}
				point.update();
				if (point.f >= point.fRe)
				{
					VecEff.removeElement(point);
					i--;
				}
			}
			if (f == 0)
			{
				// The ring spawns on the first tick: numDot points evenly spaced from angle 0,
				// each with the effect's life as its own life.
				int angle = 0;
				for (int i = 0; i < numDot; i++)
				{
					angle %= 360;
					Point point = new Point(x * 1000, y * 1000, angle);
					point.vx = CRes.cos(point.goc) * (float)vMax;
					point.vy = CRes.sin(point.goc) * (float)vMax;
					point.fRe = fRemove;
					point.frame = CRes.random(fraImgEff.nFrame);
					VecEff.addElement(point);
					angle += 360 / numDot;
				}
			}
			if (f >= fRemove)
			{
				removeEff();
			}
			break;
		case 52:
		case 53:
			if (f > nFrame.Length - 1)
			{
				removeEff();
			}
			else
			{
				frame = nFrame[f];
			}
			break;
		case 34:
		{
			// Same slowdown as 33, but vMax may reach 0. Points created on the first tick start at
			// frame 0 and animate with their own tick while moving.
			if (f > fMove - 2)
			{
				vMax--;
				if (vMax < 0)
				{
					vMax = 0;
				}
			}
			for (int i = 0; i < VecEff.size(); i++)
			{
				Point point = (Point)VecEff.elementAt(i);
				if (point.f >= fMove - 2 && vMax != 0)
				{
					point.vx = CRes.cos(point.goc) * (float)vMax;
					point.vy = CRes.sin(point.goc) * (float)vMax;
				}
				point.update();
				if (point.f >= point.fRe)
				{
					VecEff.removeElement(point);
					i--;
				}
				if (vMax != 0)
				{
					point.frame = (sbyte)(point.f % fraImgEff.nFrame);
				}
				else if (point.f % 4 == 0)
				{
					// Once stopped, every fourth tick steps the frame 2, 3, 4, 5 and back to 2;
					// any other value goes to 2.
					point.frame = ((point.frame == 2) ? ((sbyte)3) : ((point.frame == 3) ? ((sbyte)4) : ((point.frame == 4) ? ((sbyte)5) : ((sbyte)2))));
				}
				if (vMax == 0)
				{
					// While stopped, vx alternates between plus and minus twice the cosine of the
					// point's angle, giving a sideways wobble in place.
					point.vx = ((point.vx == CRes.cos(point.goc) * 2f) ? ((0f - CRes.cos(point.goc)) * 2f) : (CRes.cos(point.goc) * 2f));
					point.vy = 0f;
				}
			}
			if (f == 0)
			{
				int angle = 0;
				for (int i = 0; i < numDot; i++)
				{
					angle %= 360;
					Point point = new Point(x * 1000, y * 1000, angle);
					point.vx = CRes.cos(point.goc) * (float)vMax;
					point.vy = CRes.sin(point.goc) * (float)vMax;
					point.fRe = fRemove;
					point.frame = 0;
					VecEff.addElement(point);
					angle += 360 / numDot;
				}
			}
			// The end is measured in milliseconds since creation, not in ticks.
			if (GameCanvas.timeNow - time > fRemove)
			{
				removeEff();
			}
			break;
		}
		case 61:
			// When fRemove milliseconds have passed, the ice ends and two debris bursts (30)
			// start.
			if (GameCanvas.timeNow - time > fRemove)
			{
				removeEff();
				GameScreen.addEffectEnd(30, x, y, 0, dir);
				GameScreen.addEffectEnd(30, x, y, 0, dir);
			}
			// During the last 700 milliseconds x moves 2 pixels one way or the other each tick,
			// shaking the ice.
			if (GameCanvas.timeNow - time > fRemove - 700)
			{
				x += ((f % 2 == 0) ? 2 : (-2));
			}
			// A frozen flying target is pulled down 5 pixels per tick until a block is reached. On
			// the first blocked tick it snaps to the tile boundary and drops debris once, guarded
			// by vibrateScreen.
			if (f > fMove && CatalogyMonster.isMon_Fly(obj_BeFire.typeMove) && GameCanvas.timeNow - time < fRemove - 700)
			{
				if (!GameCanvas.loadmap.isBlock(x, y))
				{
					y += 5;
					obj_BeFire.y = y;
					vibrateScreen = true;
					cutFrameW = 0;
					cutFrameH = 0;
				}
				else if (vibrateScreen)
				{
					vibrateScreen = false;
					y = y / LoadMap.wTile * LoadMap.wTile;
					obj_BeFire.y = y;
					GameScreen.addEffectEnd(30, x, y, 0, dir);
					cutFrameW = 0;
					cutFrameH = 10;
				}
			}
			// Grounded targets, and flying ones that have landed, use a cut height of 10.
			if (!CatalogyMonster.isMon_Fly(obj_BeFire.typeMove) || (CatalogyMonster.isMon_Fly(obj_BeFire.typeMove) && GameCanvas.loadmap.isBlock(x, y)))
			{
				cutFrameH = 10;
				cutFrameW = 0;
			}
			break;
		case 27:
		{
			// Before tick fMove (18) each dagger's fSmall counts down and stops at -1. After that,
			// daggers fly toward their target point and snap to it when the remaining distance is
			// smaller than one step.
			for (int i = 0; i < VecEffEnd.size(); i++)
			{
				Point point = (Point)VecEffEnd.elementAt(i);
				if (f >= fMove)
				{
					point.update();
					if ((float)CRes.abs(point.x - point.toX) < CRes.abs(point.vx))
					{
						point.x = point.toX;
						point.vx = 0f;
					}
					else
					{
						point.x += (int)point.vx;
					}
					if ((float)CRes.abs(point.y - point.toY) < CRes.abs(point.vy))
					{
						point.y = point.toY;
						point.vy = 0f;
					}
					else
					{
						point.y += (int)point.vy;
					}
					// Within 15 pixels a dagger stops and sticks to the middle of the target, if
					// one is set, and counts fRe up. It is deleted once fRe exceeds 15, and the
					// effect ends when none remain or f passes fRemove.
					if (CRes.abs(point.x - point.toX) < CRes.abs(15) && CRes.abs(point.y - point.toY) < CRes.abs(15))
					{
						point.vx = 0f;
						point.vy = 0f;
						if (obj_BeFire != null)
						{
							point.toX = (point.x = obj_BeFire.x);
							point.toY = (point.y = obj_BeFire.y - obj_BeFire.h / 2);
						}
						point.fRe++;
						if (point.fRe > 15)
						{
							VecEffEnd.removeElement(point);
							i--;
						}
						if (VecEffEnd.size() <= 0)
						{
							removeEff();
						}
					}
				}
				else
				{
					point.fSmall--;
					if (point.fSmall < 0)
					{
						point.fSmall = -1;
					}
				}
			}
			if (f > fRemove)
			{
				removeEff();
			}
			break;
		}
		case 66:
		case 67:
		case 68:
		case 69:
		case 70:
		case 71:
		case 72:
		case 73:
		case 74:
		case 75:
		case 76:
		case 77:
		case 78:
		case 79:
		case 80:
		case 81:
		case 82:
		case 83:
		case 84:
		case 85:
		case 86:
		case 87:
		{
			// Crit particles: same landing, wall and water rules as rock debris, plus a frame swap
			// every tick. A point is deleted only after f reaches fRemove and the point rests in a
			// block.
			for (int i = 0; i < VecEffEnd.size(); i++)
			{
				Point point = (Point)VecEffEnd.elementAt(i);
				point.update();
				if (point.frame % 2 == 0)
				{
					point.frame++;
				}
				else
				{
					point.frame--;
				}
				point.vy++;
				if (GameCanvas.loadmap.isWater(point.x, point.y))
				{
					short smokeType = setSmokeWater();
					GameScreen.addEffectEnd(smokeType, point.x, point.y, 0, dir);
					VecEffEnd.removeElementAt(i);
					i--;
				}
				if (GameCanvas.loadmap.isBlock(point.x, point.y) && point.vy > 0)
				{
					point.vy = (short)(0f - (float)((int)point.vy / 2));
					if (CRes.abs(point.vy) <= 3)
					{
						point.vy = 0;
					}
					point.y = point.y / LoadMap.wTile * LoadMap.wTile;
				}
				if (GameCanvas.loadmap.isBlock(point.x - fraImgEff.frameWidth / 2, point.y - fraImgEff.frameHeight / 2))
				{
					point.vx = 0f - point.vx;
				}
				if (GameCanvas.loadmap.isBlock(point.x + fraImgEff.frameWidth / 2, point.y - fraImgEff.frameHeight / 2))
				{
					point.vx = 0f - point.vx;
				}
				if (f >= fRemove && GameCanvas.loadmap.isBlock(point.x, point.y))
				{
					VecEffEnd.removeElementAt(i);
					i--;
				}
			}
			if (VecEffEnd.size() == 0)
			{
				removeEff();
			}
			break;
		}
		case 95:
		{
			for (int i = 0; i < VecEff.size(); i++)
			{
				Point point = (Point)VecEff.elementAt(i);
				point.update();
				if (point.frame % 2 == 0)
				{
					point.frame++;
				}
				else
				{
					point.frame--;
				}
				// Exact position checks on the scaled coordinates: at the 50-unit ring a point
				// speeds up to 10 and starts its trail, at the 20-unit ring it adds a type 93
				// effect, and it is deleted at the centre.
				if (point.x == (float)x * 1000f + CRes.cos(point.goc) * 50f && (float)point.y == (float)y * 1000f + CRes.sin(point.goc) * 50f)
				{
					point.vx = (0f - CRes.cos(point.goc)) * 10f;
					point.vy = (0f - CRes.sin(point.goc)) * 10f;
					point.isPaint = true;
				}
				if (point.x == (float)x * 1000f + CRes.cos(point.goc) * 20f && (float)point.y == (float)y * 1000f + CRes.sin(point.goc) * 20f)
				{
					GameScreen.addEffectEnd(93, x, y, 0, dir);
				}
				if (point.x / 1000 == x && point.y / 1000 == y)
				{
					VecEff.removeElementAt(i);
					i--;
				}
			}
			// When every point has reached the centre, this effect ends and the debris burst 94
			// takes over.
			if (VecEff.size() == 0)
			{
				removeEff();
				GameScreen.addEffectEnd(94, x, y, 0, dir);
			}
			break;
		}
		case 94:
		{
			for (int i = 0; i < VecEffEnd.size(); i++)
			{
				Point point = (Point)VecEffEnd.elementAt(i);
				point.update();
				if (point.frame % 2 == 0)
				{
					point.frame++;
				}
				else
				{
					point.frame--;
				}
				point.vy++;
				// A point is kept while it is within the camera's horizontal span and not below
				// the view's bottom edge; otherwise it is deleted.
				if (point.x <= MainScreen.cameraMain.xCam + MotherCanvas.w && point.x >= MainScreen.cameraMain.xCam && point.y <= MainScreen.cameraMain.yCam + MotherCanvas.h)
				{
					continue;
				}
				VecEffEnd.removeElementAt(i);
				i--;
			}
			break;
		}
		case 90:
		{
			if (VecEffEnd.size() == 0)
			{
				removeEff();
			}
			for (int i = 0; i < VecEffEnd.size(); i++)
			{
				Point point = (Point)VecEffEnd.elementAt(i);
				point.update();
				// Frames cycle from 0 up to nFrame - 3 every second tick; four ticks before a
				// point's end it switches to frame nFrame - 2.
				if (point.f == point.fRe - 4)
				{
					point.frame = (sbyte)(fraImgEff.nFrame - 2);
				}
				else if (point.f % 2 == 0)
				{
					point.frame = ((point.frame == fraImgEff.nFrame - 3) ? ((sbyte)0) : ((sbyte)(point.frame + 1)));
				}
				if (point.f > point.fRe)
				{
					VecEffEnd.removeElementAt(i);
					i--;
				}
			}
			break;
		}
		case 91:
		{
			// Hidden on frame 0 for six ticks, then blinks on alternate ticks until tick 14, then
			// shows steadily with the frame advancing every third tick.
			if (f > fRemove)
			{
				removeEff();
			}
			if (f < 6)
			{
				frame = 0;
				break;
			}
			if (f < 14)
			{
				if (f % 2 == 0)
				{
					isPaintEff = false;
				}
				else
				{
					isPaintEff = true;
				}
				break;
			}
			if (!isPaintEff)
			{
				isPaintEff = true;
			}
			frame = ((f % 3 != 0) ? frame : ((sbyte)(frame + 1)));
			break;
		}
		case 96:
		case 98:
			for (int i = 0; i < VecEffEnd.size(); i++)
			{
				Point point = (Point)VecEffEnd.elementAt(i);
				point.update();
				// Coins spin one frame every second tick, vy grows by one per tick, and every
				// tenth tick vx moves one step toward 0.
				if (point.f % 2 == 0)
				{
					point.frame = ((point.frame != fraImgEff.nFrame - 1) ? ((sbyte)(point.frame + 1)) : ((sbyte)0));
				}
				point.vy++;
				if (point.f % 10 == 0)
				{
					point.vx = ((point.vx != 0) ? ((!(point.vx > 0)) ? (point.vx + 1) : (point.vx - 1)) : 0);
				}
				if (GameCanvas.loadmap.isBlock(point.x, point.y) && point.vy > 0)
				{
					point.vy = (short)(0f - (float)((int)point.vy / 2));
					if (CRes.abs(point.vy) <= 3)
					{
						point.vy = 0;
					}
					point.y = point.y / LoadMap.wTile * LoadMap.wTile;
				}
				if (GameCanvas.loadmap.isBlock(point.x - fraImgEff.frameWidth / 2, point.y - fraImgEff.frameHeight / 2))
				{
					point.vx = 0f - point.vx;
				}
				if (GameCanvas.loadmap.isBlock(point.x + fraImgEff.frameWidth / 2, point.y - fraImgEff.frameHeight / 2))
				{
					point.vx = 0f - point.vx;
				}
				// Pickup test against the player's box: either horizontal edge of the coin lies
				// within the player's width, and either the coin's bottom or top lies within the
				// player's height. A coin that hits is deleted and leaves a type 97 marker.
				if ((point.x - fraImgEff.frameWidth / 2 >= GameScreen.player.x - GameScreen.player.w / 2 && point.x - fraImgEff.frameWidth / 2 <= GameScreen.player.x + GameScreen.player.w / 2) || (point.x + fraImgEff.frameWidth / 2 <= GameScreen.player.x + GameScreen.player.w / 2 && point.x + fraImgEff.frameWidth / 2 >= GameScreen.player.x - GameScreen.player.w / 2))
				{
					if ((point.y <= GameScreen.player.y && point.y >= GameScreen.player.y - GameScreen.player.h) || (point.y - fraImgEff.frameHeight >= GameScreen.player.y - GameScreen.player.h && point.y - fraImgEff.frameHeight <= GameScreen.player.y))
					{
						VecEffEnd.removeElementAt(i);
						i--;
						GameScreen.addEffectEnd(97, point.x, point.y, 0, dir);
					}
				}
			}
			// Coins end by setting isRemove directly once the list is empty.
			if (VecEffEnd.size() == 0)
			{
				isRemove = true;
			}
			break;
		case 97:
			isRemove = true;
			break;
		case 99:
			if (f > fRemove)
			{
				removeEff();
			}
			// On tick 20, the last sequence index, the beam (100) is started; on other ticks the
			// frame wraps around the sequence.
			if (f == nFrame.Length - 1)
			{
				GameScreen.addEffectEnd(100, x, y, 0, dir);
			}
			else
			{
				frame = nFrame[f % nFrame.Length];
			}
			break;
		case 100:
			if (f > fRemove)
			{
				removeEff();
			}
			break;
		case 101:
		case 102:
		case 103:
		case 105:
			if (f > nFrame.Length - 1)
			{
				removeEff();
				// When type 103 finishes, type 104 starts at the same spot.
				if (typeEffect == 103)
				{
					GameScreen.addEffectEnd(104, x, y, 0, dir);
				}
			}
			else
			{
				frame = nFrame[f];
			}
			break;
		case 104:
			// Type 104 ends once its position is inside a block, and type 105 is placed one frame
			// width back from the facing side. Otherwise its frames loop.
			if (GameCanvas.loadmap.isBlock(x, y))
			{
				removeEff();
				GameScreen.addEffectEnd(105, x + ((dir == 0) ? (-fraImgEff.frameWidth) : fraImgEff.frameWidth), y, 0, dir);
			}
			else
			{
				frame = nFrame[f % nFrame.Length];
			}
			break;
		case 106:
			if (f > fRemove)
			{
				removeEff();
			}
			break;
		case 107:
			if (f > fRemove)
			{
				removeEff();
			}
			for (int i = 0; i < VecEffEnd.size(); i++)
			{
				Point point = (Point)VecEffEnd.elementAt(i);
				point.update();
			}
			break;
		case 108:
			if (f > fRemove)
			{
				removeEff();
			}
			break;
		case 109:
		case 110:
		case 111:
		case 112:
			if (f >= fRemove)
			{
				removeEff();
			}
			// The printed number under the label rises 2 pixels every other game tick while
			// dy_Skill is below vMax.
			if (dy_Skill < vMax && GameCanvas.gameTick % 2 == 0)
			{
				dy_Skill += 2;
			}
			break;
		case 154:
		{
			// Follows the target, placed 20 pixels above its head. After the rise finishes, ftam
			// counts 50 ticks before removal, and every tenth tick a subtype 3 spark (155) appears
			// around the label.
			x = obj_BeFire.x;
			y = obj_BeFire.y - obj_BeFire.h - obj_BeFire.dy - 20;
			if (vy > 1)
			{
				vy--;
				dy_Skill += (int)vy;
			}
			else
			{
				ftam++;
				if (ftam >= 50)
				{
					removeEff();
				}
			}
			if (f % 10 != 0)
			{
				break;
			}
			int sparkX = x + CRes.random_Am_0(fraImgEff.frameWidth / 2);
			int sparkY = y - dy_Skill / 2 - CRes.random(0, fraImgEff.frameHeight / 2);
			GameScreen.addEffectEnd(155, 3, sparkX, sparkY, levelPaint, 0);
			break;
		}
		case 114:
			if (f >= fRemove)
			{
				removeEff();
			}
			break;
		case 115:
			if (!isAdd_SubEff)
			{
				if (f >= fRemove)
				{
					// While isAdd_SubEff is false, f is held on the last frame for 40 ticks
					// counted in ftam. After that the animation plays backward two ticks at a time
					// and the effect ends at 0.
					f = fRemove - 1;
					ftam++;
					if (ftam >= 40)
					{
						isAdd_SubEff = true;
					}
				}
			}
			else
			{
				f -= 2;
				if (f <= 0)
				{
					removeEff();
				}
			}
			break;
		case 116:
			if (f >= fRemove)
			{
				removeEff();
			}
			break;
		case 118:
		case 119:
			if (f >= fRemove)
			{
				removeEff();
			}
			break;
		case 121:
			// The circle's radius grows 20 pixels per tick until it reaches the map-based limit
			// set at creation.
			vx += 20f;
			if (vx >= (float)vMax)
			{
				removeEff();
			}
			break;
		case 120:
		{
			// Boss death script: at fixed ticks, type 119 and 118 explosions appear at points
			// offset by fractions of the target's width and height, most with a short screen
			// shake; the effect ends at tick 50.
			if (f >= fRemove)
			{
				removeEff();
			}
			int effX = x;
			int effY = y;
			int objW = obj_BeFire.w;
			int objH = obj_BeFire.h;
			if (f == 0)
			{
				effX = x + objW / 2;
				effY = y - objH / 2;
				GameScreen.addEffectEnd(119, effX, effY, 0, 0);
				GameCanvas.loadmap.timeVibrateScreen = 5;
			}
			if (f == 2)
			{
				effX = x + objW / 2;
				effY = y - objH / 2;
				GameScreen.addEffectEnd(118, effX, effY, 0, 0);
			}
			if (f == 8)
			{
				effX = x - objW / 2;
				effY = y;
				GameScreen.addEffectEnd(119, effX, effY, 0, 0);
				GameCanvas.loadmap.timeVibrateScreen = 5;
			}
			if (f == 10)
			{
				effX = x - objW / 2;
				effY = y;
				GameScreen.addEffectEnd(118, effX, effY, 0, 0);
			}
			if (f == 15)
			{
				effX = x;
				effY = y - objH / 4;
				GameScreen.addEffectEnd(119, effX, effY, 0, 0);
				GameCanvas.loadmap.timeVibrateScreen = 5;
			}
			if (f == 18)
			{
				effX = x - objW / 2;
				effY = y - objH;
				GameScreen.addEffectEnd(119, effX, effY, 0, 0);
				GameCanvas.loadmap.timeVibrateScreen = 5;
			}
			if (f == 23)
			{
				effX = x + objW / 2;
				effY = y;
				GameScreen.addEffectEnd(119, effX, effY, 0, 0);
				GameCanvas.loadmap.timeVibrateScreen = 5;
			}
			if (f == 30)
			{
				effX = x + objW / 2;
				effY = y - 3 * objH / 4;
				GameScreen.addEffectEnd(119, effX, effY, 0, 0);
				GameCanvas.loadmap.timeVibrateScreen = 5;
			}
			if (f == 32)
			{
				effX = x + objW / 2;
				effY = y - 3 * objH / 4;
				GameScreen.addEffectEnd(118, effX, effY, 0, 0);
			}
			if (f == 34)
			{
				effX = x - objW / 2;
				effY = y - objH / 4;
				GameScreen.addEffectEnd(119, effX, effY, 0, 0);
				GameCanvas.loadmap.timeVibrateScreen = 5;
			}
			if (f == 38)
			{
				effX = x;
				effY = y - objH / 2;
				GameScreen.addEffectEnd(118, effX, effY, 0, 0);
			}
			if (f == 38)
			{
				effX = x - objW / 4;
				effY = y - 3 * objH / 4;
				GameScreen.addEffectEnd(119, effX, effY, 0, 0);
				effX = x + objW / 4;
				effY = y - 5 * objH / 6;
				GameScreen.addEffectEnd(119, effX, effY, 0, 0);
			}
			if (f == 45)
			{
				effX = x + objW / 4;
				effY = y - objH / 5;
				GameScreen.addEffectEnd(119, effX, effY, 0, 0);
			}
			if (f == 45)
			{
				effX = x + objW / 4;
				effY = y - objH / 5;
				GameScreen.addEffectEnd(118, effX, effY, 0, 0);
				GameCanvas.loadmap.timeVibrateScreen = 5;
			}
			if (f == 47)
			{
				effX = x;
				effY = y - 5;
				GameScreen.addEffectEnd(119, effX, effY, 0, 0);
			}
			if (dir == 0 && f == 50)
			{
				GameCanvas.loadmap.timeVibrateScreen = 5;
			}
			break;
		}
		case 122:
			updateLineIn();
			break;
		case 123:
			// Shards stay still for fMove ticks, then follow the same fall, bounce, water and wall
			// rules as rock debris.
			if (f > fMove)
			{
				for (int i = 0; i < VecEffEnd.size(); i++)
				{
					Point point = (Point)VecEffEnd.elementAt(i);
					point.update();
					point.vy++;
					if (GameCanvas.loadmap.isWater(point.x, point.y))
					{
						short smokeType = setSmokeWater();
						GameScreen.addEffectEnd(smokeType, point.x, point.y, 0, dir);
						VecEffEnd.removeElementAt(i);
						i--;
					}
					if (GameCanvas.loadmap.isBlock(point.x, point.y) && point.vy > 0)
					{
						point.vy = (short)(0f - (float)((int)point.vy / 2));
						if (CRes.abs(point.vy) <= 3)
						{
							point.vy = 0;
						}
						point.y = point.y / LoadMap.wTile * LoadMap.wTile;
					}
					if (GameCanvas.loadmap.isBlock(point.x - fraImgEff.frameWidth / 2, point.y - fraImgEff.frameHeight / 2))
					{
						point.vx = 0f - point.vx;
					}
					if (GameCanvas.loadmap.isBlock(point.x + fraImgEff.frameWidth / 2, point.y - fraImgEff.frameHeight / 2))
					{
						point.vx = 0f - point.vx;
					}
					if (f >= fRemove && GameCanvas.loadmap.isBlock(point.x, point.y))
					{
						VecEffEnd.removeElementAt(i);
						i--;
					}
				}
				if (VecEffEnd.size() == 0)
				{
					removeEff();
				}
			}
			break;
		case 124:
			for (int i = 0; i < VecEffEnd.size(); i++)
			{
				Point point = (Point)VecEffEnd.elementAt(i);
				point.update();
				// Every fourth game tick each piece steps one frame, capped at nFrame; the burst
				// ends after fRemove ticks.
				if (GameCanvas.gameTick % 4 == 0)
				{
					point.frame++;
				}
				if (point.frame > point.fraImgEff.nFrame)
				{
					point.frame = point.fraImgEff.nFrame;
				}
			}
			if (f > fRemove)
			{
				removeEff();
			}
			break;
		case 125:
		case 127:
			if (f >= fRemove)
			{
				removeEff();
			}
			break;
		case 126:
			if (f >= fRemove)
			{
				removeEff();
				// On ending, type 126 starts type 127 at the same spot.
				GameScreen.addEffectEnd(127, x, y, 0, 0);
			}
			break;
		case 128:
			if (f >= fRemove)
			{
				removeEff();
			}
			break;
		case 131:
		case 133:
		case 134:
			if (f >= fRemove)
			{
				removeEff();
			}
			break;
		case 129:
		case 130:
		case 148:
			for (int i = 0; i < VecEff.size(); i++)
			{
				Point point = (Point)VecEff.elementAt(i);
				// Every third game tick each point's speed drops by one, down to 1. Below speed 3,
				// fSmall steps every fourth game tick and the point is deleted after stage 2. A
				// point inside a block has its tick set to its life.
				if (GameCanvas.gameTick % 3 == 0)
				{
					point.vMax--;
					if (point.vMax < 1)
					{
						point.vMax = 1;
					}
				}
				if (point.vMax < 3 && GameCanvas.gameTick % 4 == 0)
				{
					point.fSmall++;
					if (point.fSmall > 2)
					{
						VecEff.removeElement(point);
						i--;
					}
				}
				point.vx = CRes.cos(point.goc) * (float)point.vMax;
				point.vy = CRes.sin(point.goc) * (float)point.vMax;
				if (GameCanvas.loadmap.isBlock(point.x, point.y))
				{
					point.f = point.fRe;
				}
				point.update();
			}
			if (VecEff.size() == 0)
			{
				removeEff();
			}
			break;
		case 132:
		case 136:
			if (f > fMove)
			{
				for (int i = 0; i < VecEffEnd.size(); i++)
				{
					Point point = (Point)VecEffEnd.elementAt(i);
					point.update();
					point.vy++;
					if (GameCanvas.loadmap.isWater(point.x, point.y))
					{
						short smokeType = setSmokeWater();
						GameScreen.addEffectEnd(smokeType, point.x, point.y, 0, dir);
						VecEffEnd.removeElementAt(i);
						i--;
					}
					if (GameCanvas.loadmap.isBlock(point.x, point.y) && point.vy > 0)
					{
						point.vy = (short)(0f - (float)((int)point.vy / 2));
						if (CRes.abs(point.vy) <= 3)
						{
							point.vy = 0;
						}
						point.y = point.y / LoadMap.wTile * LoadMap.wTile;
					}
					if (GameCanvas.loadmap.isBlock(point.x - fraImgEff.frameWidth / 2, point.y - fraImgEff.frameHeight / 2))
					{
						point.vx = 0f - point.vx;
					}
					if (GameCanvas.loadmap.isBlock(point.x + fraImgEff.frameWidth / 2, point.y - fraImgEff.frameHeight / 2))
					{
						point.vx = 0f - point.vx;
					}
					if (f >= fRemove && GameCanvas.loadmap.isBlock(point.x, point.y))
					{
						VecEffEnd.removeElementAt(i);
						i--;
					}
				}
				if (VecEffEnd.size() == 0)
				{
					removeEff();
				}
			}
			break;
		case 135:
			for (int i = 0; i < VecEff.size(); i++)
			{
				Point point = (Point)VecEff.elementAt(i);
				if (GameCanvas.gameTick % 3 == 0)
				{
					point.vMax--;
					if (point.vMax < 1)
					{
						point.vMax = 1;
					}
				}
				if (point.vMax < 3 && GameCanvas.gameTick % 4 == 0)
				{
					point.fSmall++;
					if (point.fSmall > 2)
					{
						VecEff.removeElement(point);
						i--;
					}
				}
				point.vx = CRes.cos(point.goc) * (float)point.vMax;
				point.vy = CRes.sin(point.goc) * (float)point.vMax;
				if (GameCanvas.loadmap.isBlock(point.x, point.y))
				{
					point.f = point.fRe;
				}
				point.update();
			}
			if (VecEff.size() == 0)
			{
				removeEff();
			}
			break;
		case 141:
			update_Star_Fly_In();
			break;
		case 146:
			if (f > fRemove)
			{
				removeEff();
			}
			break;
		case 147:
		{
			// The countdown is pinned to the camera, horizontally centred and a third of the way
			// down, and does nothing while seconds remain.
			x = MainScreen.cameraMain.xCam + MotherCanvas.hw;
			y = MainScreen.cameraMain.yCam + MotherCanvas.h / 3;
			long secondsLeft = time - GameCanvas.timeNow;
			secondsLeft /= 1000;
			if (secondsLeft > 0)
			{
				break;
			}
			// Once time is up, the images slide apart with growing speed and then back. From vMax
			// 5, ftam goes 6, 13, then 21 capped to 15 with vMax reset to 2. Then it goes 12, 8, 3
			// (starting type 150 once, guarded by isAddHP), and -3, which clamps to 0, starts the
			// start banner (204) and ends the effect.
			if (isAdd_SubEff)
			{
				vMax++;
				ftam += vMax;
				if (ftam > 15)
				{
					ftam = 15;
					vMax = 2;
					isAdd_SubEff = false;
				}
				break;
			}
			vMax++;
			ftam -= vMax;
			if (ftam < 5 && !isAddHP)
			{
				isAddHP = true;
				GameScreen.addEffectEnd(150, x, y + 10, 0, 0);
			}
			if (ftam < 0)
			{
				ftam = 0;
				GameScreen.addEffectEnd(204, MainScreen.cameraMain.xCam + MotherCanvas.hw, MainScreen.cameraMain.yCam + MotherCanvas.hh, 0, 0);
				removeEff();
			}
			break;
		}
		case 155:
			upd_End_PhaoHoa();
			break;
		case 156:
			upd_End_Buff_In();
			break;
		case 157:
			upd_End_Sea_Bubble();
			break;
		case 200:
			upd_End_1();
			break;
		case 201:
			upd_End_String_Win();
			break;
		case 202:
			upd_End_String_Lose();
			break;
		case 203:
			upd_End_String_Draw();
			break;
		case 204:
			upd_End_String_Start();
			break;
		case 205:
			upd_End_flyup_blue();
			break;
		}
	}

	/// <summary>
	/// Builds the slash sequence from the caster's frame array. The last two entries become frame 4
	/// and the two before them frame 3. Earlier caster frames 3, 4, 5 and 6 map to 0, 1, 2 and 2,
	/// and any other value leaves 0. For example, a length of 8 maps entries 0 to 3 by value, gives
	/// 4 and 5 frame 3, and gives 6 and 7 frame 4.
	/// </summary>
	private void setFrame_Chem()
	{
		nFrame = null;
		if (nFrame != null)
		{
			return;
		}
		nFrame = new sbyte[objFire.arrFrame.Length];
		if (objFire.arrFrame == null)
		{
			return;
		}
		for (int i = 0; i < objFire.arrFrame.Length; i++)
		{
			if (i > objFire.arrFrame.Length - 3)
			{
				nFrame[i] = 4;
			}
			else if (i > objFire.arrFrame.Length - 5)
			{
				nFrame[i] = 3;
			}
			else if (objFire.arrFrame[i] == 3)
			{
				nFrame[i] = 0;
			}
			else if (objFire.arrFrame[i] == 4)
			{
				nFrame[i] = 1;
			}
			else if (objFire.arrFrame[i] == 5 || objFire.arrFrame[i] == 6)
			{
				nFrame[i] = 2;
			}
		}
	}

	/// <summary>
	/// Pins the slash to the caster's position plus its vertical offset dy; both directions use the
	/// same point.
	/// </summary>
	private void updateXY_slash(MainObject obj)
	{
		if (obj != null)
		{
			if (dir == 0)
			{
				x = obj.x;
				y = obj.y + obj.dy;
			}
			else
			{
				x = obj.x;
				y = obj.y + obj.dy;
			}
		}
	}

	/// <summary>
	/// Anchors the cast flare to the caster's hand for caster frames 3 to 6, using per-frame pixel
	/// offsets mirrored by direction. Any other caster frame leaves the last position in place.
	/// </summary>
	private void updateXY_magicCast(MainObject obj)
	{
		if (obj != null)
		{
			if (obj.frame == 3)
			{
				if (dir == 0)
				{
					x = obj.x - dx_Skill - 13;
					y = obj.y + obj.dy - dy_Skill - 14;
				}
				else
				{
					x = obj.x - dx_Skill + 13;
					y = obj.y + obj.dy - dy_Skill - 14;
				}
			}
			else if (obj.frame == 4)
			{
				if (dir == 0)
				{
					x = obj.x - dx_Skill + 7;
					y = obj.y + obj.dy - dy_Skill - 28;
				}
				else
				{
					x = obj.x - dx_Skill - 8;
					y = obj.y + obj.dy - dy_Skill - 28;
				}
			}
			else if (obj.frame == 5)
			{
				if (dir == 0)
				{
					x = obj.x - dx_Skill + 17;
					y = obj.y + obj.dy - dy_Skill - 6;
				}
				else
				{
					x = obj.x - dx_Skill - 18;
					y = obj.y + obj.dy - dy_Skill - 6;
				}
			}
			else if (obj.frame == 6)
			{
				if (dir == 0)
				{
					x = obj.x - dx_Skill + 19;
					y = obj.y + obj.dy - dy_Skill - 5;
				}
				else
				{
					x = obj.x - dx_Skill - 20;
					y = obj.y + obj.dy - dy_Skill - 5;
				}
			}
		}
	}

	/// <summary>
	/// Anchors arrow casts at fixed offsets from the caster, mirrored by direction; type 24
	/// overrides this with a centred position 7 pixels higher.
	/// </summary>
	private void updateXY_arrowCast(MainObject obj)
	{
		if (obj != null)
		{
			if (dir == 0)
			{
				x = obj.x - dx_Skill + 14;
				y = obj.y + obj.dy - dy_Skill - 8;
			}
			else
			{
				x = obj.x - dx_Skill - 15;
				y = obj.y + obj.dy - dy_Skill - 8;
			}
			if (typeEffect == 24)
			{
				x = obj.x - dx_Skill;
				y = obj.y + obj.dy - dy_Skill - 7;
			}
		}
	}

	/// <summary>
	/// Anchors the electric ray centre 20 pixels up from the caster, with separate horizontal
	/// offsets for each direction.
	/// </summary>
	private void updateXY_ElectricRays(MainObject obj)
	{
		if (obj != null)
		{
			if (dir == 0)
			{
				x = obj.x - dx_Skill + 14;
				y = obj.y + obj.dy - dy_Skill - 20;
			}
			else
			{
				x = obj.x - dx_Skill - 2;
				y = obj.y + obj.dy - dy_Skill - 20;
			}
		}
	}

	/// <summary>
	/// Anchors the giant axe cast 25 pixels up, offset 7 pixels to the front or 8 to the back
	/// depending on direction.
	/// </summary>
	private void updateXY_GiantAxeCast(MainObject obj)
	{
		if (obj != null)
		{
			if (dir == 0)
			{
				x = obj.x - dx_Skill + 7;
			}
			else
			{
				x = obj.x - dx_Skill - 8;
			}
			y = obj.y + obj.dy - dy_Skill - 25;
		}
	}

	/// <summary>
	/// Only marks the effect; paint then skips it.
	/// </summary>
	public override void removeEff()
	{
		isRemove = true;
	}

	/// <summary>
	/// Builds one burst of star lines around (x1000, y1000). 180 degrees are split into count
	/// sectors, and each sector gives a line plus its opposite, turned 180 degrees with a small
	/// CRes.random_Am(2, 5) jitter. With count 4, sector 0 spans angles 5 to 40 and sector 1 spans
	/// 50 to 85. Each line starts length + offset away, ends offset away, and has velocity speed
	/// along its angle. VecEff is cleared only when f is -1, which is the case during creation by
	/// the f = -1 constructors.
	/// </summary>
	private void create_Star_Line_In(int vline, int minline, int maxline, int numpoint)
	{
		if (f == -1)
		{
			VecEff.removeAllElements();
		}
		int count = 4;
		colorpaint = new int[count];
		if (maxline <= minline)
		{
			maxline = minline + 1;
		}
		for (int i = 0; i < count; i++)
		{
			if (CRes.random(2) == 0)
			{
				colorpaint[i] = colorStar[indexColorStar][CRes.random(3)];
			}
			else
			{
				colorpaint[i] = colorStar[indexColorStar][2];
			}
		}
		for (int i = 0; i < count; i++)
		{
			Line line = new Line();
			// maxAngle is forced above minAngle so the random range is never empty, as would
			// happen for large counts where a sector is narrower than the 10 degrees of margin.
			int minAngle = 5 + 180 / count * i;
			int maxAngle = 180 / count + 180 / count * i - 5;
			if (maxAngle <= minAngle)
			{
				maxAngle = minAngle + 1;
			}
			int length = CRes.random(minline, maxline);
			int speed = CRes.random(vline, vline + 3);
			int angle = CRes.random(minAngle, maxAngle);
			int offset = CRes.random(13, 23);
			bool is2Line = ((CRes.random(4) == 0) ? true : false);
			angle = CRes.fixangle(angle % 360);
			line.setLine(x1000 - CRes.sin(angle) * (float)(length + offset), y1000 - CRes.cos(angle) * (float)(length + offset), x1000 - CRes.sin(angle) * (float)offset, y1000 - CRes.cos(angle) * (float)offset, CRes.sin(angle) * (float)speed, CRes.cos(angle) * (float)speed, is2Line);
			// A positive numpoint gives each line a random type, which pnt_End_Buff_In uses to
			// choose between two images and a plain line.
			if (numpoint > 0)
			{
				line.type = CRes.random(numpoint);
			}
			VecEff.addElement(line);
			line = new Line();
			angle = CRes.fixangle((angle + 180 + CRes.random_Am(2, 5)) % 360);
			line.setLine(x1000 - CRes.sin(angle) * (float)(length + offset), y1000 - CRes.cos(angle) * (float)(length + offset), x1000 - CRes.sin(angle) * (float)offset, y1000 - CRes.cos(angle) * (float)offset, CRes.sin(angle) * (float)speed, CRes.cos(angle) * (float)speed, is2Line);
			if (numpoint > 0)
			{
				line.type = CRes.random(numpoint);
			}
			VecEff.addElement(line);
		}
	}

	/// <summary>
	/// Moves every line each tick. When f reaches fRemove all lines are deleted and, if timeRemove
	/// milliseconds have not yet passed since time, a new burst of 4 to 6 ticks starts with f
	/// reset; otherwise the effect ends.
	/// </summary>
	private void updateLineIn()
	{
		for (int i = 0; i < VecEff.size(); i++)
		{
			Line line = (Line)VecEff.elementAt(i);
			line.update();
			if (f >= fRemove)
			{
				VecEff.removeElement(line);
				i--;
			}
		}
		if (f < fRemove)
		{
			return;
		}
		if (GameCanvas.timeNow - time >= timeRemove)
		{
			VecEff.removeAllElements();
			removeEff();
			return;
		}
		fRemove = CRes.random(4, 6);
		f = 0;
		create_Star_Line_In(vMax, xline, yline, 0);
	}

	/// <summary>
	/// Draws each line in its pair's colour, scaled back from thousandths, doubled one pixel to the
	/// right when is2Line is set. Lines past the colour array are drawn with colour 0.
	/// </summary>
	private void paintLineIn(mGraphics g)
	{
		for (int i = 0; i < VecEff.size(); i++)
		{
			Line line = (Line)VecEff.elementAt(i);
			if (line == null)
			{
				continue;
			}
			int color = 0;
			if (i / 2 < colorpaint.Length)
			{
				color = colorpaint[i / 2];
			}
			g.setColor(color);
			g.drawLine(line.x0 / 1000, line.y0 / 1000, line.x1 / 1000, line.y1 / 1000);
			if (line.is2Line)
			{
				g.drawLine(line.x0 / 1000 + 1, line.y0 / 1000, line.x1 / 1000 + 1, line.y1 / 1000);
			}
		}
	}

	/// <summary>
	/// Star version of the line burst with five 36-degree sectors, so sector 0 spans 5 to 31. Both
	/// lines of a pair share one roll choosing the main or secondary image. Each line gets its own
	/// start delay fRe and a frame sequence that is the big one only when its roll is 0.
	/// </summary>
	private void create_Star_Fly_In(int vline, int minline, int maxline)
	{
		if (f == -1)
		{
			VecEff.removeAllElements();
		}
		int count = 5;
		if (maxline <= minline)
		{
			maxline = minline + 1;
		}
		for (int i = 0; i < count; i++)
		{
			Line line = new Line();
			int minAngle = 5 + 180 / count * i;
			int maxAngle = 180 / count + 180 / count * i - 5;
			if (maxAngle <= minAngle)
			{
				maxAngle = minAngle + 1;
			}
			int length = CRes.random(minline, maxline);
			int speed = CRes.random(vline, vline + 3);
			int angle = CRes.random(minAngle, maxAngle);
			int offset = CRes.random(13, 23);
			bool isMainImage = ((CRes.random(4) == 0) ? true : false);
			angle = CRes.fixangle(angle % 360);
			line.setLine(x1000 - CRes.sin(angle) * (float)(length + offset), y1000 - CRes.cos(angle) * (float)(length + offset), x1000 - CRes.sin(angle) * (float)offset, y1000 - CRes.cos(angle) * (float)offset, CRes.sin(angle) * (float)speed, CRes.cos(angle) * (float)speed, isMainImage);
			if (isMainImage)
			{
				line.fraImgEff = fraImgEff;
			}
			else
			{
				line.fraImgEff = fraImgSub2Eff;
			}
			line.fRe = CRes.random(10);
			line.frame = ((CRes.random(4) != 0) ? frameStar_Small : frameStar_Big);
			VecEff.addElement(line);
			line = new Line();
			angle = CRes.fixangle((angle + 180 + CRes.random_Am(2, 5)) % 360);
			line.setLine(x1000 - CRes.sin(angle) * (float)(length + offset), y1000 - CRes.cos(angle) * (float)(length + offset), x1000 - CRes.sin(angle) * (float)offset, y1000 - CRes.cos(angle) * (float)offset, CRes.sin(angle) * (float)speed, CRes.cos(angle) * (float)speed, isMainImage);
			if (isMainImage)
			{
				line.fraImgEff = fraImgEff;
			}
			else
			{
				line.fraImgEff = fraImgSub2Eff;
			}
			line.fRe = CRes.random(10);
			line.frame = ((CRes.random(4) != 0) ? frameStar_Small : frameStar_Big);
			VecEff.addElement(line);
		}
	}

	/// <summary>
	/// Each line waits out its delay fRe, then moves and is deleted within 2 pixels of the centre.
	/// When f reaches fRemove, a new burst of 100 to 150 ticks starts unless timeRemove
	/// milliseconds have passed since time.
	/// </summary>
	private void update_Star_Fly_In()
	{
		for (int i = 0; i < VecEff.size(); i++)
		{
			Line line = (Line)VecEff.elementAt(i);
			line.f++;
			if (line.f > line.fRe)
			{
				line.update_not_F();
				if (CRes.abs(line.x0 / 1000 - x) <= 2 && CRes.abs(line.y0 / 1000 - y) <= 2)
				{
					VecEff.removeElement(line);
					i--;
				}
			}
		}
		if (f < fRemove)
		{
			return;
		}
		if (GameCanvas.timeNow - time >= timeRemove)
		{
			VecEff.removeAllElements();
			removeEff();
			return;
		}
		fRemove = CRes.random(100, 150);
		f = 0;
		create_Star_Fly_In(vMax, xline, yline);
	}

	/// <summary>
	/// Draws a line's star only after its delay, cycling through its six-entry frame sequence with
	/// the line's own tick.
	/// </summary>
	private void paint_Star_Fly_In(mGraphics g)
	{
		for (int i = 0; i < VecEff.size(); i++)
		{
			Line line = (Line)VecEff.elementAt(i);
			if (line != null && line.f > line.fRe && line.fraImgEff != null)
			{
				line.fraImgEff.drawFrameEffectSkill(line.frame[line.f % line.frame.Length], line.x0 / 1000, line.y0 / 1000, dir, 3, g);
			}
		}
	}

	/// <summary>
	/// Chooses the splash type for debris hitting water: 139 on tile set 7, otherwise 138.
	/// </summary>
	public static short setSmokeWater()
	{
		short result = 138;
		if (GameCanvas.loadmap.idTile == 7)
		{
			result = 139;
		}
		return result;
	}

	/// <summary>
	/// Plays the end sound for a type at the effect's position. soundId stays -1 for types without
	/// a sound, and some types pick one of several ids from a random roll. A failure while playing
	/// is logged and not rethrown.
	/// </summary>
	public static void setSoundSkill_END(int x, int y, int typeEffect)
	{
		try
		{
			int soundX = x;
			int soundY = y;
			int soundId = -1;
			int roll = CRes.random(3);
			switch (typeEffect)
			{
			case 114:
				soundId = ((roll == 0) ? 19 : 20);
				break;
			case 0:
			case 1:
			case 2:
			case 3:
			case 150:
				soundId = ((roll == 0) ? 10 : ((roll != 1) ? 12 : 11));
				break;
			case 133:
			case 134:
				soundId = 27;
				break;
			}
			if (soundId >= 0)
			{
				mSound.playSound(soundX, soundY, soundId, mSound.volumeSound);
			}
		}
		catch (Exception)
		{
			mSystem.printlnErr("err PlaySkill: " + typeEffect);
		}
	}

	/// <summary>
	/// Firework burst of 7 to 15 points near the spot. Subtype 0 picks an image per point from a
	/// roll: multiples of 3 get 183, other multiples of 4 get 182, and the rest get 181, so 12
	/// gives 183, 8 gives 182 and 7 gives 181. Subtypes 1 to 3 fix one image. Points alternate left
	/// and right and start moving upward.
	/// </summary>
	private void set_End_PhaoHoa()
	{
		int count = 0;
		count = CRes.random(7, 15);
		fRemove = CRes.random(15, 20);
		for (int i = 0; i < count; i++)
		{
			Point point = new Point();
			point.x = x + CRes.random_Am_0(4);
			point.y = y + CRes.random_Am_0(5);
			if (typeSub == 0)
			{
				int roll = CRes.random(20);
				point.fraImgEff = ((roll % 3 == 0) ? new FrameImage(183) : ((roll % 4 == 0) ? new FrameImage(182) : new FrameImage(181)));
			}
			else if (typeSub == 1)
			{
				point.fraImgEff = new FrameImage(181);
			}
			else if (typeSub == 2)
			{
				point.fraImgEff = new FrameImage(182);
			}
			else if (typeSub == 3)
			{
				point.fraImgEff = new FrameImage(183);
			}
			point.frame = CRes.random(point.fraImgEff.nFrame);
			point.vy = -CRes.random(5, 7);
			point.vx = CRes.random_Am_0(3);
			if (i % 2 == 0)
			{
				point.vx = -point.vx;
			}
			VecEffEnd.addElement(point);
		}
	}

	/// <summary>
	/// vy grows by one per tick on every point, and the burst ends on fRemove.
	/// </summary>
	private void upd_End_PhaoHoa()
	{
		for (int i = 0; i < VecEffEnd.size(); i++)
		{
			Point point = (Point)VecEffEnd.elementAt(i);
			point.update();
			point.vy++;
		}
		if (f >= fRemove)
		{
			removeEff();
		}
	}

	/// <summary>
	/// For the last third of the life, frame 0 is drawn as frame 3. With fRemove 20 the switch
	/// happens at f 12, from integer 20 / 3 * 2.
	/// </summary>
	private void pnt_End_PhaoHoa(mGraphics g)
	{
		for (int i = 0; i < VecEffEnd.size(); i++)
		{
			Point point = (Point)VecEffEnd.elementAt(i);
			if (f < fRemove / 3 * 2)
			{
				if (point.fraImgEff != null)
				{
					point.fraImgEff.drawFrameEffectSkill(point.frame, point.x, point.y, 0, 3, g);
				}
			}
			else if (point.fraImgEff != null)
			{
				point.fraImgEff.drawFrameEffectSkill((point.frame != 0) ? point.frame : 3, point.x, point.y, 0, 3, g);
			}
		}
	}

	/// <summary>
	/// Same regeneration loop as updateLineIn, but passes 10 so each new line is given an image
	/// type.
	/// </summary>
	private void updateLineBuff()
	{
		for (int i = 0; i < VecEff.size(); i++)
		{
			Line line = (Line)VecEff.elementAt(i);
			line.update();
			if (f >= fRemove)
			{
				VecEff.removeElement(line);
				i--;
			}
		}
		if (f < fRemove)
		{
			return;
		}
		if (GameCanvas.timeNow - time >= timeRemove)
		{
			VecEff.removeAllElements();
			removeEff();
			return;
		}
		fRemove = CRes.random(4, 6);
		f = 0;
		create_Star_Line_In(vMax, xline, yline, 10);
	}

	/// <summary>
	/// Buff sparkle burst: star lines with random types 0 to 9, plus the two images those types
	/// use; the images are only read by paint.
	/// </summary>
	private void set_End_Buff_In()
	{
		indexColorStar = typeSub;
		x1000 = x * 1000;
		y1000 = y * 1000;
		fRemove = CRes.random(4, 6);
		vMax = 5;
		xline = 10;
		yline = 20;
		create_Star_Line_In(vMax, xline, yline, 10);
		fraImgEff = new FrameImage(26);
		fraImgSubEff = new FrameImage(27);
	}

	private void upd_End_Buff_In()
	{
		updateLineBuff();
	}

	/// <summary>
	/// Line types 0 to 3 draw the main image, 4 to 7 the sub image, and 8 and 9 a coloured line as
	/// in paintLineIn.
	/// </summary>
	private void pnt_End_Buff_In(mGraphics g)
	{
		for (int i = 0; i < VecEff.size(); i++)
		{
			Line line = (Line)VecEff.elementAt(i);
			if (line == null)
			{
				continue;
			}
			if (line.type < 4)
			{
				fraImgEff.drawFrame(line.f % fraImgEff.nFrame, line.x0 / 1000, line.y0 / 1000, 0, 3, g);
				continue;
			}
			if (line.type < 8)
			{
				fraImgSubEff.drawFrame(line.f % fraImgSubEff.nFrame, line.x0 / 1000, line.y0 / 1000, 0, 3, g);
				continue;
			}
			int color = 0;
			if (i / 2 < colorpaint.Length)
			{
				color = colorpaint[i / 2];
			}
			g.setColor(color);
			g.drawLine(line.x0 / 1000, line.y0 / 1000, line.x1 / 1000, line.y1 / 1000);
			if (line.is2Line)
			{
				g.drawLine(line.x0 / 1000 + 1, line.y0 / 1000, line.x1 / 1000 + 1, line.y1 / 1000);
			}
		}
	}

	/// <summary>
	/// Resist marker: one frame of the shared resist image travels across a 20-pixel span on the
	/// caster, from 10 pixels left to 10 pixels right.
	/// </summary>
	private void set_End_1()
	{
		fraImgEff = AvMain.fraResist;
		x = objFire.x - 10;
		toX = objFire.x + 10;
		y = objFire.y - 10;
		dy_Skill = 0;
		dx_Skill = 0;
		isAdd_SubEff = true;
		fMove = 0;
		vMax = 5;
	}

	/// <summary>
	/// Bubble that drifts for 20 to 50 ticks and then pops over ftam = 2 * nFrame ticks, counted in
	/// fMove.
	/// </summary>
	private void set_End_Sea_Bubble()
	{
		fraImgEff = new FrameImage(198);
		fRemove = CRes.random(20, 50);
		ftam = 2 * fraImgEff.nFrame;
		fMove = 0;
	}

	private void upd_End_Sea_Bubble()
	{
		// While drifting, the bubble rises one pixel per tick with a random sideways jitter of up
		// to one pixel and stays on frame 0.
		if (f < fRemove)
		{
			x += CRes.random(-1, 1);
			y--;
			frame = 0;
			return;
		}
		fMove++;
		frame = (sbyte)(fMove / 2 % fraImgEff.nFrame);
		if (fMove > ftam - 1)
		{
			removeEff();
		}
	}

	private void pnt_End_Sea_Bubble(mGraphics g)
	{
		fraImgEff.drawFrame(frame, x, y, 0, 3, g);
	}

	/// <summary>
	/// Each tick re-anchors the span to the caster, and the travelling offset dx_Skill grows by
	/// vMax, which drops by 2 every other tick down to 1. dy_Skill rises every other tick until
	/// dx_Skill covers half the span (10 of 20 pixels), then falls, giving an arc.
	/// </summary>
	private void upd_End_1()
	{
		x = objFire.x - 10;
		toX = objFire.x + 10;
		y = objFire.y;
		if (f % 2 == 0)
		{
			vMax -= 2;
		}
		if (vMax < 1)
		{
			vMax = 1;
		}
		dx_Skill += vMax;
		if (isAdd_SubEff)
		{
			if (f % 2 == 0)
			{
				dy_Skill++;
			}
			if (dx_Skill >= CRes.abs(x - toX) / 2)
			{
				isAdd_SubEff = false;
			}
		}
		if (!isAdd_SubEff && f % 2 == 0)
		{
			dy_Skill--;
		}
		// At the end of the span, the marker waits until 500 milliseconds after the last moving
		// tick, then restarts with a random frame, speed 6 and f = -1.
		if (x + dx_Skill >= toX)
		{
			if (GameCanvas.timeNow - time > 0)
			{
				dy_Skill = 0;
				dx_Skill = 0;
				isAdd_SubEff = true;
				fMove = CRes.random(fraImgEff.nFrame);
				vMax = 6;
				f = -1;
			}
		}
		else
		{
			time = GameCanvas.timeNow + 500;
		}
	}

	/// <summary>
	/// Hidden once the offset reaches toX, during the wait before it restarts.
	/// </summary>
	private void pnt_End_1(mGraphics g)
	{
		if (x + dx_Skill < toX)
		{
			fraImgEff.drawFrame(fMove, x + dx_Skill, y + dy_Skill, 0, 33, g);
		}
	}

	/// <summary>
	/// Win banner that drops from the top of the camera view to a third of the screen height plus
	/// 10. y1000 holds the drop offset in plain pixels here.
	/// </summary>
	private void set_End_String_Win()
	{
		fraImgEff = new FrameImage(201);
		fRemove = 80;
		dy_throw = MotherCanvas.h / 3 + 10;
		vy = 10;
		y1000 = 0;
	}

	/// <summary>
	/// The fall speed grows from 11 to a cap of 15, so the offsets run 11, 23, 36, 50, 65, 80 and
	/// on until dy_throw. Once there, a subtype 0 firework (155) appears near the banner every
	/// tenth tick, and the banner ends after 80 ticks.
	/// </summary>
	private void upd_End_String_Win()
	{
		x = MainScreen.cameraMain.xCam + MotherCanvas.hw;
		y = MainScreen.cameraMain.yCam + y1000;
		if (f > fRemove)
		{
			removeEff();
		}
		vy++;
		if (vy > 15)
		{
			vy = 15;
		}
		if (y1000 + vy < dy_throw)
		{
			y1000 += vy;
			return;
		}
		y1000 = dy_throw;
		if (f % 10 == 0)
		{
			int sparkX = x + CRes.random_Am_0(fraImgEff.frameWidth / 2);
			int sparkY = y - CRes.random(0, fraImgEff.frameHeight / 2);
			GameScreen.addEffectEnd(155, 0, sparkX, sparkY, levelPaint, 0);
		}
	}

	private void pnt_End_String_Win(mGraphics g)
	{
		if (fraImgEff != null)
		{
			fraImgEff.drawFrame(f / 2 % fraImgEff.nFrame, x, y, 0, 33, g);
		}
	}

	/// <summary>
	/// Lose banner: same drop as the win banner, with its own image.
	/// </summary>
	private void set_End_String_Lose()
	{
		fraImgEff = new FrameImage(202);
		fRemove = 80;
		dy_throw = MotherCanvas.h / 3 + 10;
		vy = 10;
		y1000 = 0;
	}

	/// <summary>
	/// Same fall as the win banner, but the landed banner drops type 119 explosions instead of
	/// fireworks.
	/// </summary>
	private void upd_End_String_Lose()
	{
		x = MainScreen.cameraMain.xCam + MotherCanvas.hw;
		y = MainScreen.cameraMain.yCam + y1000;
		if (f > fRemove)
		{
			removeEff();
		}
		vy++;
		if (vy > 15)
		{
			vy = 15;
		}
		if (y1000 + vy < dy_throw)
		{
			y1000 += vy;
		}
		else
		{
			y1000 = dy_throw;
			if (f % 10 == 0)
			{
				int sparkX = x + CRes.random_Am_0(fraImgEff.frameWidth / 2);
				int sparkY = y - CRes.random(0, fraImgEff.frameHeight / 2);
				GameScreen.addEffectEnd(119, sparkX, sparkY, levelPaint, 0);
			}
		}
	}

	private void pnt_End_String_Lose(mGraphics g)
	{
		if (fraImgEff != null)
		{
			fraImgEff.drawFrame(f / 2 % fraImgEff.nFrame, x, y, 0, 33, g);
		}
	}

	/// <summary>
	/// Draw banner: same drop as the win banner, with its own image.
	/// </summary>
	private void set_End_String_Draw()
	{
		fraImgEff = new FrameImage(203);
		fRemove = 80;
		dy_throw = MotherCanvas.h / 3 + 10;
		vy = 10;
		y1000 = 0;
	}

	/// <summary>
	/// Same fall as the other banners, with nothing spawned once landed.
	/// </summary>
	private void upd_End_String_Draw()
	{
		x = MainScreen.cameraMain.xCam + MotherCanvas.hw;
		y = MainScreen.cameraMain.yCam + y1000;
		if (f > fRemove)
		{
			removeEff();
		}
		vy++;
		if (vy > 15)
		{
			vy = 15;
		}
		if (y1000 + vy < dy_throw)
		{
			y1000 += vy;
		}
		else
		{
			y1000 = dy_throw;
		}
	}

	private void pnt_End_String_Draw(mGraphics g)
	{
		if (fraImgEff != null)
		{
			fraImgEff.drawFrame(f / 2 % fraImgEff.nFrame, x, y, 0, 33, g);
		}
	}

	/// <summary>
	/// Start banner with a longer life of 200 ticks; t counts how long it rests.
	/// </summary>
	private void set_End_String_Start()
	{
		fraImgEff = new FrameImage(204);
		fRemove = 200;
		dy_throw = MotherCanvas.h / 3 + 10;
		vy = 10;
		y1000 = 0;
		isAdd_SubEff = false;
		t = 0;
	}

	/// <summary>
	/// The banner drops like the others, rests for 20 ticks counted in t, then flies back up,
	/// accelerating to 15 pixels per tick. It ends when y goes below -10 or f passes fRemove.
	/// </summary>
	private void upd_End_String_Start()
	{
		x = MainScreen.cameraMain.xCam + MotherCanvas.hw;
		y = MainScreen.cameraMain.yCam + y1000;
		if (f > fRemove)
		{
			removeEff();
		}
		if (!isAdd_SubEff)
		{
			vy++;
			if (vy > 15)
			{
				vy = 15;
			}
			if (y1000 + vy < dy_throw)
			{
				y1000 += vy;
				return;
			}
			y1000 = dy_throw;
			t++;
			if (t > 20)
			{
				isAdd_SubEff = true;
				vy = -5;
			}
		}
		else
		{
			vy--;
			if (vy < -15)
			{
				vy = -15;
			}
			y1000 += vy;
			if (y < -10)
			{
				removeEff();
			}
		}
	}

	private void pnt_End_String_Start(mGraphics g)
	{
		if (fraImgEff != null)
		{
			fraImgEff.drawFrame(f / 2 % fraImgEff.nFrame, x, y, 0, 33, g);
		}
	}

	/// <summary>
	/// One or two blue particles, each with a randomly chosen image, that float upward and
	/// disappear once above toY, 50 pixels over the start.
	/// </summary>
	private void set_End_flyup_blue()
	{
		fRemove = CRes.random(23, 27);
		int count = CRes.random(1, 3);
		toY = y - 50;
		for (int i = 0; i < count; i++)
		{
			Point point = new Point();
			point.x = x + CRes.random_Am_0(15);
			point.y = y + CRes.random_Am_0(8);
			if (CRes.random(10) % 2 == 0)
			{
				point.fraImgEff = new FrameImage(157);
			}
			else
			{
				point.fraImgEff = new FrameImage(158);
			}
			point.dis = CRes.random(2);
			point.vy = -CRes.random(1, 3);
			VecEffEnd.addElement(point);
		}
	}

	/// <summary>
	/// Deletes particles above toY, and ends the effect on fRemove.
	/// </summary>
	private void upd_End_flyup_blue()
	{
		for (int i = 0; i < VecEffEnd.size(); i++)
		{
			Point point = (Point)VecEffEnd.elementAt(i);
			point.update();
			if ((float)point.y < toY)
			{
				VecEffEnd.removeElementAt(i);
				i--;
			}
		}
		if (f >= fRemove)
		{
			removeEff();
		}
	}

	/// <summary>
	/// Each particle animates from its own tick at one frame per three ticks.
	/// </summary>
	private void pnt_End_flyup_blue(mGraphics g)
	{
		for (int i = 0; i < VecEffEnd.size(); i++)
		{
			Point point = (Point)VecEffEnd.elementAt(i);
			if (point.fraImgEff != null)
			{
				point.fraImgEff.drawFrameEffectSkill(point.f / 3 % point.fraImgEff.nFrame, point.x, point.y, 0, 33, g);
			}
		}
	}

	/// <summary>
	/// Maps a monster template id to the critical-hit effect type used for it. The tests run in
	/// order and the first match returns; ids not listed give 67.
	/// </summary>
	public static short set_TypeCrit_Mon(int idTem)
	{
		if (idTem == 0 || idTem == 2 || idTem == 3 || idTem == 17 || idTem == 29 || idTem == 31)
		{
			return 74;
		}
		if (idTem == 1 || idTem == 20 || idTem == 27 || idTem == 30 || idTem == 32 || idTem == 34 || idTem == 35 || idTem == 36)
		{
			return 73;
		}
		if (idTem == 4 || idTem == 16)
		{
			return 75;
		}
		if (idTem == 5 || idTem == 8)
		{
			return 72;
		}
		if (idTem == 6 || idTem == 7 || idTem == 24 || idTem == 40)
		{
			return 67;
		}
		if (idTem == 9 || idTem == 19 || idTem == 28)
		{
			return 70;
		}
		if (idTem == 10 || idTem == 11 || idTem == 12 || idTem == 13 || idTem == 25 || idTem == 37)
		{
			return 69;
		}
		if (idTem == 14 || idTem == 15 || idTem == 18 || idTem == 25 || idTem == 23)
		{
			return 71;
		}
		if (idTem == 21 || idTem == 22 || idTem == 26 || idTem == 33)
		{
			return 66;
		}
		if (idTem == 38)
		{
			return 68;
		}
		if (idTem == 39)
		{
			return 76;
		}
		if (idTem == 41 || idTem == 42 || idTem == 43 || idTem == 60)
		{
			return 87;
		}
		if (idTem == 44 || idTem == 53 || idTem == 54 || idTem == 56 || idTem == 61)
		{
			return 82;
		}
		if (idTem == 45)
		{
			return 84;
		}
		if (idTem == 46 || idTem == 52 || idTem == 58)
		{
			return 78;
		}
		if (idTem == 47 || idTem == 57)
		{
			return 80;
		}
		if (idTem == 48 || idTem == 49 || idTem == 51 || idTem == 59)
		{
			return 77;
		}
		if (idTem == 50)
		{
			return 86;
		}
		if (idTem == 55)
		{
			return 79;
		}
		if (idTem == 62)
		{
			return 67;
		}
		if (idTem == 63)
		{
			return 70;
		}
		if (idTem == 64)
		{
			return 67;
		}
		if (idTem == 65)
		{
			return 67;
		}
		if (idTem == 66)
		{
			return 78;
		}
		if (idTem == 67)
		{
			return 84;
		}
		if (idTem == 68)
		{
			return 68;
		}
		if (idTem == 69)
		{
			return 78;
		}
		if (idTem == 70)
		{
			return 79;
		}
		if (idTem == 71)
		{
			return 73;
		}
		if (idTem == 72)
		{
			return 78;
		}
		if (idTem == 73)
		{
			return 66;
		}
		if (idTem == 74)
		{
			return 78;
		}
		if (idTem == 75)
		{
			return 67;
		}
		if (idTem == 76)
		{
			return 67;
		}
		if (idTem == 77)
		{
			return 73;
		}
		if (idTem == 78)
		{
			return 68;
		}
		if (idTem == 79)
		{
			return 69;
		}
		if (idTem == 80)
		{
			return 67;
		}
		if (idTem == 81)
		{
			return 73;
		}
		if (idTem == 82)
		{
			return 69;
		}
		if (idTem == 83)
		{
			return 69;
		}
		if (idTem == 84)
		{
			return 75;
		}
		if (idTem == 85)
		{
			return 66;
		}
		if (idTem == 86)
		{
			return 71;
		}
		if (idTem == 87)
		{
			return 73;
		}
		if (idTem == 88)
		{
			return 68;
		}
		if (idTem == 89)
		{
			return 77;
		}
		if (idTem == 90)
		{
			return 79;
		}
		if (idTem == 91)
		{
			return 76;
		}
		if (idTem == 92)
		{
			return 71;
		}
		if (idTem == 93)
		{
			return 67;
		}
		if (idTem == 94)
		{
			return 79;
		}
		if (idTem == 95)
		{
			return 69;
		}
		if (idTem == 96)
		{
			return 73;
		}
		if (idTem == 97)
		{
			return 73;
		}
		if (idTem == 98)
		{
			return 71;
		}
		if (idTem == 99)
		{
			return 69;
		}
		if (idTem == 100)
		{
			return 66;
		}
		if (idTem == 101)
		{
			return 67;
		}
		if (idTem == 102)
		{
			return 69;
		}
		if (idTem == 103)
		{
			return 70;
		}
		if (idTem == 104)
		{
			return 70;
		}
		if (idTem == 105)
		{
			return 73;
		}
		if (idTem == 96)
		{
			return 67;
		}
		return 67;
	}

	/// <summary>
	/// Star burst of 30 points. A roll below 7 gives image 181, below 12 gives 182, and the rest
	/// 183. Points alternate left and right with upward speeds of 3 to 11.
	/// </summary>
	private void set_END_STAR()
	{
		int count = 30;
		fRemove = 12;
		for (int i = 0; i < count; i++)
		{
			Point point = new Point();
			point.x = x + CRes.random_Am_0(10);
			point.y = y - CRes.random_Am_0(8);
			int roll = CRes.random(20);
			if (roll < 7)
			{
				point.fraImgEff = new FrameImage(181);
			}
			else if (roll < 12)
			{
				point.fraImgEff = new FrameImage(182);
			}
			else
			{
				point.fraImgEff = new FrameImage(183);
			}
			point.frame = CRes.random(point.fraImgEff.nFrame);
			point.vy = -CRes.random(3, 11);
			point.vx = CRes.random(0, 3);
			if (i % 2 == 0)
			{
				point.vx = -point.vx;
			}
			VecEffEnd.addElement(point);
		}
	}

	/// <summary>
	/// vy grows by one per tick on every star, and the burst ends after 12 ticks.
	/// </summary>
	private void upd_END_STAR()
	{
		for (int i = 0; i < VecEffEnd.size(); i++)
		{
			Point point = (Point)VecEffEnd.elementAt(i);
			point.update();
			point.vy++;
		}
		if (f >= fRemove)
		{
			removeEff();
		}
	}

	/// <summary>
	/// Each star starts on a random frame and advances one frame every two of its own ticks.
	/// </summary>
	private void pnt_END_STAR(mGraphics g)
	{
		for (int i = 0; i < VecEffEnd.size(); i++)
		{
			Point point = (Point)VecEffEnd.elementAt(i);
			if (point.fraImgEff != null)
			{
				point.fraImgEff.drawFrameEffectSkill((point.frame + point.f / 2) % point.fraImgEff.nFrame, point.x, point.y, 0, 3, g);
			}
		}
	}

	/// <summary>
	/// Captcha icon rising from the spot. fRemove 0 means no end countdown yet, and fMove 10 is the
	/// rise length in ticks.
	/// </summary>
	private void set_Captcha()
	{
		mainImg = ObjectData.getImageAll(2, 202, ObjectData.hashImagePotion);
		t = 0;
		fRemove = 0;
		fMove = 10;
	}

	/// <summary>
	/// f is held at fMove, and the icon rises 2 pixels per tick while f is below it, 20 pixels for
	/// effects built with f = -1. At f 9 a type 129 arrow ring starts and a 15-tick countdown
	/// begins; it is decremented on the same tick, and the icon ends when it reaches 0.
	/// </summary>
	private void upd_Captcha()
	{
		if (f > fMove)
		{
			f = fMove;
		}
		if (f < fMove)
		{
			y -= 2;
		}
		if (f == fMove - 1)
		{
			GameScreen.addEffectEnd(129, x, y, 0, 0);
			fRemove = 15;
		}
		if (fRemove > 0)
		{
			fRemove--;
			if (fRemove <= 0)
			{
				fRemove = 0;
				removeEff();
			}
		}
	}

	/// <summary>
	/// Draws the icon centred once its image has loaded, and the loading placeholder until then.
	/// </summary>
	private void pnt_Captcha(mGraphics g)
	{
		if (mainImg != null && mainImg.img != null)
		{
			g.drawImage(mainImg.img, x, y, 3);
		}
		else
		{
			AvMain.paintLoadImg(g, -1, x, y, 3);
		}
	}

	private void set_()
	{
	}

	private void upd_()
	{
	}

	private void pnt_(mGraphics g)
	{
	}
}
