/// <summary>
/// Screen that fills black and centres a green curImg/sizeImg counter; setsizeImg sets the total,
/// and update only calls MainScreen's update.
/// </summary>
public class DownImgScr : MainScreen
{
	public new static string version = string.Empty;

	private short curImg;

	private short sizeImg;

	public DownImgScr()
	{
	}

	public void setsizeImg(short size)
	{
		sizeImg = size;
	}

	public override void update()
	{
		base.update();
	}

	public override void paint(mGraphics g)
	{
		g.setColor(color_black);
		g.fillRect(0, 0, MotherCanvas.w, MotherCanvas.h);
		mFont.small_green.drawString(g, curImg + "/" + sizeImg, MotherCanvas.hw, MotherCanvas.hh, 2);
		base.paint(g);
	}
}
