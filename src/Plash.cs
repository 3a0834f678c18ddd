/*
 * Plays a skill's casting sequence one step per call. The constructor records the caster, the
 * target list and the start time. When the first target differs from the caster, it calls
 * setDir_ObjFocus on the two of them, and for some effect types it pulls flying monsters toward a
 * height relative to the caster. getTypePlash then picks a row of mframePlash and the steps where
 * the hit effect and screen shake happen. Each update advances one step, fires the cast effect,
 * sound, hit effect, cooldown and shake on their steps, and returns the row's entry. It returns -1
 * once the row is used up or the skill has run more than 30 seconds.
 */
using System;

public class Plash
{
	private MainSkill skill;
	private Effect_Spec eff_spec;

	/// <summary>
	/// Row of mframePlash in use, chosen by getTypePlash from the skill's effect type.
	/// </summary>
	public short typePlash;
	/// <summary>
	/// Current step in the row. It starts at -1 so the first update lands on entry 0.
	/// </summary>
	public int f;

	/// <summary>
	/// Step at which update ends the sequence: the chosen row's length, so every entry is returned
	/// once.
	/// </summary>
	public int removef;

	/// <summary>
	/// One row per typePlash value, 0 to 22. update returns the entry at the current step, and a
	/// row's length sets how many steps it lasts. Row 22 has a single entry, so that sequence ends
	/// on the second update.
	/// </summary>
	public static short[][] mframePlash = new short[][]
	{
		new short[]{ 3, 3, 4, 4, 6, 6, 6, 6, 6, 6 },
		new short[]{ 5, 5, 5, 5, 6, 6, 6, 6, 6, 6 },
		new short[]{ 3, 3, 4, 4, 6, 6, 6, 6, 6, 6 },
		new short[]{ 3, 3, 3, 3, 3, 3, 5, 5, 6, 6 },
		new short[]{ 3, 3, 4, 4, 5, 5, 6, 6, 6, 6 },
		new short[]{ 3, 3, 4, 4, 6, 6, 3, 4, 6, 6, 5, 5 },
		new short[]{ 4, 4, 4, 4, 4, 4, 4, 4, 5, 5, 5, 6, 6, 6, 6, 6, 5, 5 },
		new short[]{ 5, 5, 5, 5, 6, 6, 6, 6, 6, 6 },
		new short[]{ 5, 5, 5, 5, 6, 6, 6, 6, 6, 6 },
		new short[]{ 5, 5, 5, 5, 6, 6, 6, 6, 6, 6 },
		new short[]{ 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 6, 6, 6 },
		new short[]{ 3, 3, 4, 4, 6, 6, 6, 6, 6, 6 },
		new short[]{ 3, 3, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4 },
		new short[]{ 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 5, 5, 5, 5, 6, 6, 6, 6 },
		new short[]{ 3, 3, 3, 3, 3, 3, 3, 3, 3, 5, 5, 6, 6 },
		new short[]{ 3, 3, 3, 5, 5, 5, 5, 5, 5, 6, 6, 6, 6 },
		new short[]{ 4, 4, 4, 4, 4, 4, 4, 4, 4, 4 },
		new short[]{ 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 6, 6, 6, 6, 6, 6 },
		new short[]{ 3, 3, 4, 4, 5, 5, 6, 6, 4, 4, 5, 5, 6, 6, 4, 4, 5, 5, 6, 6 },
		new short[]{ 3, 3, 3, 3, 4, 4, 6, 6, 6, 6 },
		new short[]{ 4, 4, 4, 4, 4, 4, 4, 4, 4, 4 },
		new short[]{ 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 4, 4, 6, 6, 6, 6, 6, 6 },
		new short[]{ 0 }
	};

	/// <summary>
	/// Named typePlash values, matching mframePlash row indices.
	/// </summary>
	public const short axe_bocui = 0;
	public const short arrow_bancung = 1;
	public const short sword_chemkiem = 2;
	public const short staff_chuongphep = 3;
	public const short axe_hoalong = 4;

	public const short wind_slash = 5;
	public const short thunder_shock = 6;
	public const short arrow_banhonloan = 7;
	public const short arrow_ngudoctien = 8;
	public const short arrow_tanghinh = 9;
	public const short arrow_maiphuc = 10;

	public const short axe_dongtho = 11;
	public const sbyte axe_nguoituongda = 12;
	public const short axe_cunensonthan = 13;

	public const short staff_songchuong = 14;
	public const short staff_quacaudien = 15;
	public const short staff_tutruong = 16;
	public const short staff_phanset = 17;

	public const short sword_loankiem = 18;
	public const short sword_xuyenthung = 19;
	public const short sword_banggioi = 20;
	public const short sword_guomthanbi = 21;

	public const short test_skill = 22;

	/// <summary>
	/// Step at which update adds the skill's hit effect and, for the local player, starts the
	/// cooldown.
	/// </summary>
	public int fAddEff;
	/// <summary>
	/// Step at which the map's shake timer is set to timeVibrateScreen. It stays 0 unless
	/// getTypePlash changes it, so for those types the timer is written with 0 on the first step.
	/// </summary>
	public int fAddVibrateScreen;
	/// <summary>
	/// Offset used by fix_xy_ObjFire. The constructor sets it to 0 and no shown code changes it.
	/// </summary>
	public int fixed_xy;

	public int timeVibrateScreen;
	private mVector vecObj;

	private MainObject objFire;

	private MainObject obj_BeFire;
	/// <summary>
	/// While false, update neither advances nor fires anything and keeps returning the current
	/// entry.
	/// </summary>
	private bool isNextf;

	/// <summary>
	/// Start time for the 30-second cutoff in update. It comes from skill.timeBegin, or the current
	/// time when that is 0.
	/// </summary>
	private long timebeginSkill;

	public Plash(MainSkill skill, MainObject objFire, mVector vec_BeFire)
	{
		this.skill = skill;
		this.vecObj = vec_BeFire;
		this.objFire = objFire;
		this.isNextf = true;
		if (skill.timeBegin == 0L)
		{
			this.timebeginSkill = GameCanvas.timeNow;
		}
		else
		{
			this.timebeginSkill = skill.timeBegin;
		}
		// Only the first target is resolved here. If it is not found, the constructor stops before
		// the row and counters are set.
		if (vec_BeFire != null && vec_BeFire.size() > 0)
		{
			Object_Effect_Skill object_Effect_Skill = (Object_Effect_Skill)this.vecObj.elementAt(0);
			MainObject mainObject = MainObject.get_Object((int)object_Effect_Skill.id, object_Effect_Skill.typeObj);
			if (mainObject == null)
			{
				return;
			}
			this.obj_BeFire = mainObject;
			if (this.objFire != this.obj_BeFire)
			{
				MainObject.setDir_ObjFocus(this.obj_BeFire, this.objFire);
			}
		}
		if (Effect_Skill.isSkill_Fix_xy(skill.typeEffSkill))
		{
			this.fix_y_ObjFly(Effect_Skill.yFix_monsterFly(skill.typeEffSkill), this.vecObj);
		}
		this.fixed_xy = 0;
		this.fAddVibrateScreen = 0;
		this.timeVibrateScreen = 0;
		// getTypePlash runs after the shake fields are zeroed, so types it does not touch keep
		// shake step 0 and time 0.
		this.getTypePlash(skill.typeEffSkill);
		this.f = -1;
		this.removef = (int)Plash.mframePlash[(int)this.typePlash].Length;
		if (objFire != null)
		{
			// Set from CRes.random_Am(2, 4) while the sequence runs. update resets it to 0 when
			// the row ends.
			objFire.xLechSKill = (byte)CRes.random_Am(2, 4);
		}
	}

	/// <summary>
	/// Maps an effect type to a row, a hit step and optionally a shake step and time. Several types
	/// share a row, for example 3, 73 and 74 all select row 3 with hit step 6. Effect types 18 and
	/// 19 select rows 19 and 18 respectively. An unlisted type leaves the fields unchanged, which
	/// on a new object means row 0 and hit step 0.
	/// </summary>
	public void getTypePlash(short type)
	{
		switch (type)
		{
		case 0:
		case 83:
		case 84:
			this.typePlash = 0;
			this.fAddEff = 5;
			break;
		case 1:
		case 52:
		case 53:
			this.typePlash = 1;
			this.fAddEff = 1;
			break;
		case 2:
		case 62:
		case 63:
			this.typePlash = 2;
			this.fAddEff = 5;
			break;
		case 3:
		case 73:
		case 74:
			this.typePlash = 3;
			this.fAddEff = 6;
			break;
		case 4:
		case 87:
		case 88:
		case 93:
			this.typePlash = 4;
			this.fAddEff = 5;
			break;
		case 5:
			this.typePlash = 5;
			this.fAddEff = 1;
			break;
		case 6:
			this.typePlash = 6;
			this.fAddEff = 7;
			break;
		case 7:
		case 54:
		case 55:
			this.typePlash = 7;
			this.fAddEff = 1;
			break;
		case 8:
		case 56:
		case 57:
			this.typePlash = 8;
			this.fAddEff = 1;
			break;
		case 9:
		case 58:
		case 59:
			this.typePlash = 9;
			this.fAddEff = 1;
			break;
		case 10:
		case 60:
		case 61:
			this.typePlash = 10;
			this.fAddEff = 1;
			break;
		case 11:
		case 85:
		case 86:
			this.typePlash = 11;
			this.fAddEff = 5;
			this.fAddVibrateScreen = 5;
			this.timeVibrateScreen = 105;
			break;
		case 12:
		case 89:
		case 90:
			this.typePlash = 12;
			this.fAddEff = 3;
			this.fAddVibrateScreen = 2;
			this.timeVibrateScreen = 110;
			break;
		case 13:
		case 91:
		case 92:
			this.typePlash = 13;
			this.fAddEff = 1;
			this.fAddVibrateScreen = 15;
			this.timeVibrateScreen = 110;
			break;
		case 14:
		case 75:
		case 76:
			this.typePlash = 14;
			this.fAddEff = 10;
			break;
		case 15:
		case 77:
		case 78:
			this.typePlash = 15;
			this.fAddEff = 4;
			break;
		case 16:
		case 79:
		case 80:
		case 1001:
			this.typePlash = 16;
			this.fAddEff = 7;
			break;
		case 17:
		case 81:
		case 82:
			this.typePlash = 17;
			this.fAddEff = 1;
			this.fAddVibrateScreen = 21;
			this.timeVibrateScreen = 105;
			break;
		case 18:
		case 64:
		case 65:
			this.typePlash = 19;
			this.fAddEff = 2;
			break;
		case 19:
		case 66:
		case 67:
			this.typePlash = 18;
			this.fAddEff = 7;
			break;
		case 20:
		case 68:
		case 69:
			this.typePlash = 20;
			this.fAddEff = 1;
			break;
		case 21:
		case 70:
		case 72:
			this.typePlash = 21;
			this.fAddEff = 1;
			this.fAddVibrateScreen = 14;
			this.timeVibrateScreen = 110;
			break;
		case 98:
			this.typePlash = 22;
			this.fAddEff = 1;
			break;
		case 1002:
		case 1003:
			this.typePlash = 11;
			this.fAddEff = 5;
			this.fAddVibrateScreen = 5;
			this.timeVibrateScreen = 105;
			break;
		}
	}

	/// <summary>
	/// Adds the cast effect ids for the effect type at the caster's position and facing. Types 17
	/// and 21 add two effects, and types with no case add none. It reads objFire.Direction, so it
	/// needs a caster.
	/// </summary>
	public void add_Eff_Cast(short type)
	{
		switch (type)
		{
		case 0:
		case 11:
		case 83:
		case 84:
		case 85:
		case 86:
			GameScreen.addEffectCast(6, this.objFire, 1, this.objFire.Direction);
			break;
		case 2:
		case 5:
		case 19:
		case 62:
		case 63:
		case 66:
		case 67:
			GameScreen.addEffectCast(7, this.objFire, 1, this.objFire.Direction);
			break;
		case 3:
		case 6:
		case 73:
		case 74:
			GameScreen.addEffectCast(9, this.objFire, 0, this.objFire.Direction);
			break;
		case 4:
		case 87:
		case 88:
		case 93:
			GameScreen.addEffectCast(8, this.objFire, 1, this.objFire.Direction);
			break;
		case 7:
		case 54:
		case 55:
			GameScreen.addEffectCast(11, this.objFire, 0, this.objFire.Direction);
			break;
		case 8:
		case 56:
		case 57:
			GameScreen.addEffectCast(12, this.objFire, 0, this.objFire.Direction);
			break;
		case 9:
		case 58:
		case 59:
			GameScreen.addEffectCast(24, this.objFire, 0, this.objFire.Direction);
			break;
		case 10:
		case 60:
		case 61:
			GameScreen.addEffectCast(25, this.objFire, 0, this.objFire.Direction);
			break;
		case 13:
		case 91:
		case 92:
			GameScreen.addEffectCast(36, this.objFire, 1, this.objFire.Direction);
			break;
		case 14:
		case 75:
		case 76:
			GameScreen.addEffectCast(10, this.objFire, 0, this.objFire.Direction);
			break;
		case 15:
		case 77:
		case 78:
			GameScreen.addEffectCast(50, this.objFire, 0, this.objFire.Direction);
			break;
		case 16:
		case 79:
		case 80:
			GameScreen.addEffectCast(50, this.objFire, 0, this.objFire.Direction);
			break;
		case 17:
		case 81:
		case 82:
			GameScreen.addEffectCast(49, this.objFire, 0, this.objFire.Direction);
			GameScreen.addEffectCast(43, this.objFire, 0, this.objFire.Direction);
			break;
		case 20:
		case 68:
		case 69:
			GameScreen.addEffectCast(60, this.objFire, 0, this.objFire.Direction);
			break;
		case 21:
		case 70:
		case 72:
			GameScreen.addEffectCast(62, this.objFire, 0, this.objFire.Direction);
			GameScreen.addEffectCast(63, this.objFire, 1, this.objFire.Direction);
			break;
		}
	}

	/// <summary>
	/// Trace for type 3 (row 3, hit step 6, length 10). Step 0 sets the shake timer to 0 and adds
	/// cast effect 9. Step 1 plays the sound, step 6 adds the hit effect, and the call that reaches
	/// step 10 returns -1. The returned entries are 3,3,3,3,3,3,5,5,6,6.
	/// </summary>
	public int update()
	{
		// The age check runs only every 25th tick and uses whole seconds, so it fires at 31
		// seconds or later.
		if (GameCanvas.gameTick % 25 == 0 && (GameCanvas.timeNow - this.timebeginSkill) / 1000L > 30L)
		{
			return -1;
		}
		if (this.isNextf)
		{
			this.f++;
		}
		else
		{
			return Plash.mframePlash[(int)this.typePlash][this.f];
		}
		// End of row: the caster's xLechSKill is reset before -1 tells the caller to drop this
		// object.
		if (this.f >= this.removef)
		{
			if (this.objFire != null)
			{
				this.objFire.xLechSKill = 0;
			}
			return -1;
		}
		if (this.f == this.fAddVibrateScreen)
		{
			GameCanvas.loadmap.timeVibrateScreen = this.timeVibrateScreen;
		}
		// The sound plays on step 1 only when the hit comes after step 1. With hit step 1 this
		// branch is skipped.
		if (this.fAddEff > 1 && this.f == 1)
		{
			Effect_Skill.setSoundSkill(this.objFire, this.skill.typeEffSkill);
		}
		// The hit check comes before the cast check, so with hit step 0 the cast effect would
		// never be added.
		if (this.f == this.fAddEff)
		{
			GameScreen.addEffectSkill(this.skill, this.objFire, this.vecObj);
			// Cooldown starts only for the local player's own cast, and not while istestSkill is
			// set.
			if (GameScreen.player != null && !GameScreen.player.istestSkill && this.objFire == GameScreen.player)
			{
				Player.setDelaySkill((int)this.skill.idTemplate, this.skill.cooldown);
			}
		}
		else if (this.f == 0)
		{
			this.add_Eff_Cast(this.skill.typeEffSkill);
		}
		return Plash.mframePlash[(int)this.typePlash][this.f];
	}

	public void setIsNextf(bool isnext)
	{
		this.isNextf = isnext;
	}

	/// <summary>
	/// Moves the step pointer. The next advancing update continues from f + 1.
	/// </summary>
	public void setf(int f)
	{
		this.f = f;
	}

	/// <summary>
	/// Two passes on the caster's x. First, if checkTile is true at fixed_xy ahead in the facing
	/// direction (Direction 0 means +x), x moves fixed_xy the other way. Then, if checkTile is true
	/// at the new x, it scans up to fixed_xy pixels past the caster's half width for isBlock one
	/// row below and shifts x by the first offset found. With fixed_xy at 0, x does not change.
	/// </summary>
	public void fix_xy_ObjFire(MainObject objFire)
	{
		if (objFire.mapLoad.checkTile((objFire.Direction == 0) ? ((int)objFire.x + this.fixed_xy) : ((int)objFire.x - this.fixed_xy), (int)objFire.y, 0))
		{
			objFire.x = (short)((objFire.Direction == 0) ? ((int)objFire.x - this.fixed_xy) : ((int)objFire.x + this.fixed_xy));
		}
		if (objFire.mapLoad.checkTile((int)objFire.x, (int)objFire.y, 0))
		{
			if (objFire.Direction == 0)
			{
				for (int i = 0; i < this.fixed_xy; i++)
				{
					if (objFire.mapLoad.isBlock((int)objFire.x + (int)objFire.w / 2 + i, (int)objFire.y + 1))
					{
						objFire.x = (short)((int)objFire.x + i);
						break;
					}
				}
				return;
			}
			for (int j = this.fixed_xy; j > 0; j--)
			{
				if (objFire.mapLoad.isBlock((int)objFire.x - (int)objFire.w / 2 - j, (int)objFire.y + 1))
				{
					objFire.x = (short)((int)objFire.x - j);
					break;
				}
			}
		}
	}

	/// <summary>
	/// When the two objects are closer than dx horizontally, o is placed dx from objBeFire, on the
	/// +x side if o faces Direction 2 and the -x side otherwise. This happens only where checkTile
	/// is false. Example: target x 100, dx 30, o at 110 facing 2 gives x 130.
	/// </summary>
	public void fix_x_ObjFire(int dx, MainObject o, MainObject objBeFire)
	{
		if (CRes.abs((int)(o.x - objBeFire.x)) < dx)
		{
			int num = (int)(objBeFire.x + (short)dx * ((o.Direction == 2) ? 1 : -1));
			if (!o.mapLoad.checkTile(num, (int)o.y, 0))
			{
				o.x = (short)num;
			}
		}
	}

	/// <summary>
	/// Iterates vec's count but reads entries from this.vecObj, so vec must not be longer than
	/// vecObj. The constructor passes the same list.
	/// </summary>
	public void fix_y_ObjFly(int dy, mVector vec)
	{
		if (vec == null || vec.size() < 0)
		{
			return;
		}
		for (int i = 0; i < vec.size(); i++)
		{
			Object_Effect_Skill object_Effect_Skill = (Object_Effect_Skill)this.vecObj.elementAt(i);
			if (object_Effect_Skill.typeObj == 1)
			{
				MainMonster mainMonster = (MainMonster)MainObject.get_Object((int)object_Effect_Skill.id, (int)object_Effect_Skill.typeObj);
				if (mainMonster != null)
				{
					if (CatalogyMonster.isMon_Fly(mainMonster.typeMove))
					{
						// A flyer is moved only when outside the band from objFire.y + dy to
						// objFire.y. For dy -20 and caster y 200, a flyer at y 150 gets yStand
						// 180, while one at 190 is left alone.
						if (mainMonster.Action != 4 && (mainMonster.y > this.objFire.y || mainMonster.y < this.objFire.y + (short)dy))
						{
							mainMonster.isFly = true;
							mainMonster.xStand = mainMonster.x;
							mainMonster.yStand = this.objFire.y + (short)dy;
							mainMonster.obj_focus = this.objFire;
							mainMonster.isMoveToPoint = false;
						}
					}
					else if (mainMonster.Action != 4)
					{
						mainMonster.obj_focus = this.objFire;
					}
				}
			}
		}
	}
}
