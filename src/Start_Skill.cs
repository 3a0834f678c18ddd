/// <summary>
/// A skill waiting to be played by its caster, with the objects it hits. Casters queue these
/// and start them one at a time with beginSkill.
/// </summary>
public class Start_Skill
{
    public MainObject objFire;

    public mVector vecObjBeFire;

    public MainSkill skill;

    /// <summary>
    /// The first object hit, or null when the list is empty or that object is gone.
    /// </summary>
    public MainObject objBefire;

    /// <summary>
    /// Set once the skill has started, so the caster drops it.
    /// </summary>
    public bool isRemove;

    public Start_Skill(MainObject objFire, mVector vecObjBeFire, MainSkill skill)
    {
        this.objFire = objFire;
        this.vecObjBeFire = vecObjBeFire;
        this.skill = skill;
        if (vecObjBeFire != null && vecObjBeFire.size() > 0)
        {
            this.objBefire = Object_Effect_Skill.getMainObj(vecObjBeFire, 0);
        }
    }

    /// <summary>
    /// Hands the skill to its caster's attack (setDataBeginSkill) the first time it is called.
    /// </summary>
    public void beginSkill()
    {
        if (this.isRemove)
        {
            return;
        }
        this.isRemove = true;
        this.objFire.setDataBeginSkill(this.skill, this.vecObjBeFire);
    }
}
