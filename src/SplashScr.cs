/// <summary>
/// Draws a centred splash image, which is loaded lazily on first paint, and after 51 updates since
/// Show it opens the loading screen.
/// </summary>
public class SplashScr : MainScreen
{
	private int tam;

	private mImage img;

	public override void update()
	{
		base.update();
		tam++;
		if (tam > 50)
		{
			GameCanvas.loadScr.Show(null);
		}
	}

	public override void paint(mGraphics g)
	{
		base.paint(g);
		if (img != null)
		{
			g.drawImage(img, MotherCanvas.hw, MotherCanvas.hh, mGraphics.VCENTER | mGraphics.HCENTER);
		}
		else
		{
			img = mImage.createImage("/splash.png");
		}
	}

	public override void Show()
	{
		base.Show();
		tam = 0;
	}
}
