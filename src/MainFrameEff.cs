/// <summary>
/// Holds a single array of Part values and has no behaviour of its own.
/// </summary>
public class MainFrameEff
{
    public Part[] mpart;
}
