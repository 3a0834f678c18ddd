/// <summary>
/// Holds a skill ready for use and drawing, built from a Skill_Info. createSkill copies the
/// template, parent, icon, range, damage range, cooldown and mana cost. For skill types 5 and 6 it
/// also keeps the template and parent ids of the skill that skill_Follow names among
/// Player.vecSkill_Active, and it stores -1 for both otherwise. setSkill_Buff and SetAutoUse set
/// the two flags afterwards, and paint passes the icon id and the auto-use flag to
/// Skill_Info.paintIcon.
/// </summary>
public class MainSkill
{
	public short idTemplate;
	public short idParent;
	public short idTemplate_skillfollow;
	public short idParent_skillfollow;
	public short typeEffSkill;
	public short cooldown;
	public short idIcon;
	public int x;
	public int y;
	public int range;
	public int rangedame;
	public int mana;
	public long timeBegin;
	public bool isBuff;
	public bool isAutoUse;
	public mVector vecPos = new mVector("MainSkill vecpos");

	/// <summary>
	/// Request type for active skill templates that Skill_Info.getSkill_idTem asks the server for
	/// when missing, the 3 that ReadMessenge and PaintInfoGameScreen pass.
	/// </summary>
	public const sbyte SKILL_NORMAL_PAINT = 3;

	public MainSkill(short idTemplate)
	{
		this.idTemplate = idTemplate;
		// The effect type is worked out from the template id through Skill_Info instead of being
		// passed in.
		this.typeEffSkill = Skill_Info.setTypeEffect_SkillMonster(idTemplate);
	}

	public MainSkill(short idTemplate, short typeEffSkill)
	{
		this.idTemplate = idTemplate;
		this.typeEffSkill = typeEffSkill;
	}

	/// <summary>
	/// Leaves idTemplate at 0. Two arguments typed short bind to the (short, short) overload above,
	/// so this one is reached only when the second argument is an int.
	/// </summary>
	public MainSkill(short typeEff, int range)
	{
		this.typeEffSkill = typeEff;
		this.range = range;
	}

	public static MainSkill createSkill(Skill_Info info)
	{
		if (info == null)
		{
			return null;
		}
		MainSkill mainSkill = new MainSkill(info.idTemplate, info.typeEffSkill);
		mainSkill.idParent = info.id_Skill_Parent;
		mainSkill.idIcon = info.getSkill_icon();
		mainSkill.range = (int)info.getSkill_range();
		mainSkill.rangedame = (int)info.getSkill_rangeDame();
		mainSkill.cooldown = info.getSkill_Cooldown();
		mainSkill.mana = (int)info.getSkill_manaCost();
		if (info.typeSkill == 5 || info.typeSkill == 6)
		{
			Skill_Info skill_idParent = Skill_Info.getSkill_idParent(info.skill_Follow, Player.vecSkill_Active);
			mainSkill.idTemplate_skillfollow = skill_idParent.idTemplate;
			mainSkill.idParent_skillfollow = skill_idParent.id_Skill_Parent;
		}
		else
		{
			mainSkill.idTemplate_skillfollow = -1;
			mainSkill.idParent_skillfollow = -1;
		}
		mainSkill.SetAutoUse(info.isAutoUse);
		return mainSkill;
	}

	public void paint(mGraphics g, int x, int y, int w)
	{
		Skill_Info.paintIcon(g, 4, x, y, w, (short)this.idIcon, this.isAutoUse);
	}

	public void setSkill_Buff(Skill_Info info_Skill)
	{
		// Starts false and is always assigned. Type 2 sets it, and so does type 5 or 6 when its
		// skill_Follow entry among the active skills is type 2, so a true left by an earlier call
		// is cleared otherwise.
		bool flag = false;
		if (info_Skill.typeSkill == 2)
		{
			flag = true;
		}
		else if (info_Skill.typeSkill == 5 || info_Skill.typeSkill == 6)
		{
			Skill_Info skill_idParent = Skill_Info.getSkill_idParent(info_Skill.skill_Follow, Player.vecSkill_Active);
			if (skill_idParent != null && skill_idParent.typeSkill == 2)
			{
				flag = true;
			}
		}
		this.isBuff = flag;
	}

	public void SetAutoUse(bool isAuto)
	{
		this.isAutoUse = isAuto;
	}
}
