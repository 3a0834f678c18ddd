/// <summary>
/// The automatic skill effects known to the client.
/// </summary>
public class DataSkillEff
{
    /// <summary>
    /// EffectData by effect id, the id written as a string.
    /// </summary>
    public static mHashtable hashDataEff = new mHashtable();
}
