/// <summary>
/// A 2D camera: xCam, yCam is the top-left of the view in world pixels. It eases toward xTo, yTo
/// and stays between 0 and xLimit, yLimit (the largest offsets, world size minus view size). A
/// negative limit, when the world is smaller than the view, pins that axis to 0.
/// </summary>
public class mCamera
{
    public int xCam;

    public int yCam;

    public int xTo;

    public int yTo;

    public int xLimit;

    public int yLimit;

    /// <summary>
    /// Sets the limits, then places the camera at x, y at once (clamped).
    /// </summary>
    public void setAll(int xLimit, int yLimit, int x, int y)
    {
        this.xLimit = xLimit;
        this.yLimit = yLimit;
        this.setCameraWithLim(x, y);
    }

    /// <summary>
    /// Jumps to x, y (clamped) with no easing; the target moves there too.
    /// </summary>
    public void setCameraWithLim(int x, int y)
    {
        this.xCam = this.xTo = mCamera.clamp(x, this.xLimit);
        this.yCam = this.yTo = mCamera.clamp(y, this.yLimit);
    }

    /// <summary>
    /// Sets the target (clamped); UpdateCamera then moves the camera toward it.
    /// </summary>
    public void moveCamera(int x, int y)
    {
        this.xTo = mCamera.clamp(x, this.xLimit);
        this.yTo = mCamera.clamp(y, this.yLimit);
    }

    /// <summary>
    /// Runs once per frame: each axis covers a quarter of the remaining distance, at least one
    /// pixel, so it always arrives. The target is clamped first, since callers may write xTo and
    /// yTo directly.
    /// </summary>
    public void UpdateCamera()
    {
        this.xTo = mCamera.clamp(this.xTo, this.xLimit);
        this.yTo = mCamera.clamp(this.yTo, this.yLimit);
        this.xCam = mCamera.step(this.xCam, this.xTo);
        this.yCam = mCamera.step(this.yCam, this.yTo);
    }

    private static int step(int cur, int to)
    {
        int d = (to - cur) / 4;
        if (d == 0 && cur != to)
        {
            d = (to > cur) ? 1 : -1;
        }
        return cur + d;
    }

    private static int clamp(int value, int limit)
    {
        if (value > limit)
        {
            value = limit;
        }
        if (value < 0)
        {
            value = 0;
        }
        return value;
    }
}
