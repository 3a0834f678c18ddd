/// <summary>
/// Skill kinds as the server sends them in Skill_Info.typeSkill and Skill_Info.typeBuff.
/// </summary>
public class SkillTemplate
{
    public const sbyte TYPE_BUFF = Skill_Info.SKILL_TYPE_BUFF;

    /// <summary>
    /// The buff targets the caster and its friends; these three can always be cast.
    /// </summary>
    public const sbyte T_BUFF_HP = Skill_Info.BUFF_ALL;

    public const sbyte T_BUFF_MP = Skill_Info.BUFF_ME;

    public const sbyte T_BUFF_DAME = Skill_Info.BUFF_ME_FRIEND;

    /// <summary>
    /// The buff lands on enemies, so it needs a target the caster may fight.
    /// </summary>
    public const sbyte T_BUFF_DEBUFF = Skill_Info.BUFF_ENEMY;
}
