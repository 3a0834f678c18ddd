/// <summary>
/// Records one skill target by id and typeObj with the HP it lost and has left, flags for hit,
/// death and extra effects, and parallel extra-effect arrays; the static helpers find a record in a
/// vector and resolve it to its MainObject.
/// </summary>
public class Object_Effect_Skill
{
	public int id;

	public sbyte typeObj;

	public int hpLost;

	public int hpCur;

	public bool isSet_GetHit;

	public bool isSet_ObjDie;

	public bool isSet_EffPlus;

	public sbyte specSkill_iSkill = -1;

	public int[] mEffTypePlus = new int[0];

	public int[] mEff_HP_Plus = new int[0];

	public int[] mEff_Time_Plus = new int[0];

	public Effect_Spec[] effSPec = new Effect_Spec[0];

	public Object_Effect_Skill(int id, sbyte typeObj)
	{
		this.id = id;
		this.typeObj = typeObj;
		this.isSet_GetHit = false;
	}

	public void setHP(int hpLost, int hpCur)
	{
		this.hpLost = hpLost;
		this.hpCur = hpCur;
	}

	/// <summary>
	/// Marks the hit only when ndameShow is 1 and some HP was lost, so setHP must run first.
	/// </summary>
	public void set_getHit(int ndameShow)
	{
		if (ndameShow == 1 && this.hpLost > 0)
		{
			this.isSet_GetHit = true;
		}
	}

	public void setspecSkill_iSkill(sbyte iSkill)
	{
		this.specSkill_iSkill = iSkill;
	}

	/// <summary>
	/// Returns the first record matching both id and typeobj, skipping null slots, or null.
	/// </summary>
	public static Object_Effect_Skill getObj_Eff(mVector vec, int id, sbyte typeobj)
	{
		for (int i = 0; i < vec.size(); i++)
		{
			Object_Effect_Skill object_Effect_Skill = (Object_Effect_Skill)vec.elementAt(i);
			if (object_Effect_Skill != null && object_Effect_Skill.id == id && object_Effect_Skill.typeObj == typeobj)
			{
				return object_Effect_Skill;
			}
		}
		return null;
	}

	public static MainObject getMainObj(mVector vec, int index)
	{
		Object_Effect_Skill object_Effect_Skill = (Object_Effect_Skill)vec.elementAt(index);
		if (object_Effect_Skill != null)
		{
			MainObject @object = MainObject.get_Object(object_Effect_Skill.id, object_Effect_Skill.typeObj);
			return @object;
		}
		return null;
	}
}
