/// <summary>
/// The data of one automatic skill effect, as the server sends it (ReadMessenge.getDataEffect),
/// kept under its id in DataSkillEff.hashDataEff.
/// </summary>
public class EffectData
{
    /// <summary>
    /// The bytes of the effect; null when the server sent none.
    /// </summary>
    public sbyte[] data;

    public void setdata(sbyte[] data)
    {
        this.data = data;
    }
}
