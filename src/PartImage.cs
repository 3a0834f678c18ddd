/// <summary>
/// One slot of a character part (mPart.pi): the small image drawn for it (SmallImage id).
/// </summary>
public class PartImage
{
    public short id;

    public PartImage(short id)
    {
        this.id = id;
    }
}
