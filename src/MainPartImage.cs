/// <summary>
/// Rectangle x, y, w, h with an ID, all narrowed to short by the constructor.
/// </summary>
public class MainPartImage
{
	public MainPartImage(int ID, int x, int y, int w, int h)
	{
		this.ID = (short)ID;
		this.x = (short)x;
		this.y = (short)y;
		this.w = (short)w;
		this.h = (short)h;
	}

	public short x;

	public short y;

	public short w;

	public short h;

	public short ID;
}
