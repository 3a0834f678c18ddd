/// <summary>
/// Describes one character part template as an array of PartImage slots, sized by part type.
/// getId_img maps an animation frame to the image id of one slot.
/// </summary>
public class mPart
{
    public int type;

    public PartImage[] pi;

    /// <summary>
    /// Part type codes 0–5, matching the types the constructor sizes.
    /// </summary>
    public const sbyte head = 0;

    public const sbyte cloak = 1;

    public const sbyte body = 2;

    public const sbyte weapon = 3;

    public const sbyte hat = 4;

    public const sbyte hair = 5;

    public mPart(int type)
    {
        this.type = type;
        // Any type outside 0–5 leaves pi null.
        if (type == 0)
        {
            this.pi = new PartImage[7];
        }
        if (type == 1)
        {
            this.pi = new PartImage[11];
        }
        if (type == 2)
        {
            this.pi = new PartImage[4];
        }
        if (type == 3)
        {
            this.pi = new PartImage[7];
        }
        if (type == 4)
        {
            this.pi = new PartImage[3];
        }
        if (type == 5)
        {
            this.pi = new PartImage[3];
        }
    }

    /// <summary>
    /// Takes the slot index from MainObject.CharInfo[frame][type][0] and returns that slot's id, or
    /// -1 when no template exists for idTem.
    /// </summary>
    public static int getId_img(int idTem, int frame, int type)
    {
        int result = -1;
        mPart mPart = CharPartInfo.parts[idTem];
        if (mPart != null)
        {
            result = mPart.pi[(int)MainObject.CharInfo[frame][type][0]].id;
        }
        else
        {
            result = -1;
        }
        return result;
    }
}
