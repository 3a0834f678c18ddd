/// <summary>
/// Plain holder of an x, y position and a part image index.
/// </summary>
public class Part
{
	public short x;

	public short y;

	public sbyte idPartImage;
}
