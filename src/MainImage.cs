/// <summary>
/// Image cache entry; count starts at -1 and becomes 0 when built with an image.
/// </summary>
public class MainImage
{
	public MainImage()
	{
	}

	public MainImage(mImage im)
	{
		this.img = im;
		this.count = 0L;
	}

	public mImage img;

	public int timeImageNull;

	public int idImage;

	public long timerequest;

	public long count = -1L;

	public long timeUse = mSystem.currentTimeMillis();
}
