using System;

/// <summary>
/// An animation strip: frames of frameWidth x frameHeight stacked from the top of imgFrame, frame i
/// at y = i * frameHeight. An effect strip made from an id has square frames as wide as its image;
/// until the server or local storage delivers that image, imgFrame is null and nothing is drawn.
/// </summary>
public class FrameImage
{
    /// <summary>
    /// Frame side of an effect strip whose image has not arrived yet, so that callers dividing by
    /// the frame size keep working.
    /// </summary>
    private const int SIZE_WAIT = 16;

    /// <summary>
    /// Effect strips already loaded, by id, shared by every FrameImage made from that id.
    /// </summary>
    private static mHashtable hashEffect = new mHashtable();

    public mImage imgFrame;

    public int frameWidth;

    public int frameHeight;

    public int nFrame;

    private int idEffect = -1;

    public FrameImage(mImage img, int frameWidth, int frameHeight)
    {
        this.setImage(img, frameWidth, frameHeight);
    }

    /// <summary>
    /// Effect strip id, an image of kind ObjectData.IMAGE_TYPE_EFFECT named by the id.
    /// </summary>
    public FrameImage(int idEffect)
    {
        this.idEffect = idEffect;
        this.setImage(null, SIZE_WAIT, SIZE_WAIT);
        this.loadEffect();
    }

    /// <summary>
    /// Forgets the effect strips loaded so far; they are fetched again when next needed.
    /// </summary>
    public static void init()
    {
        FrameImage.hashEffect = new mHashtable();
    }

    public void drawFrame(int idx, int x, int y, int trans, int anchor, mGraphics g)
    {
        this.drawFrame_cutwh(idx, x, y, 0, 0, trans, anchor, g);
    }

    /// <summary>
    /// Draws frame idx less cutW pixels on its right and cutH at its bottom; anchor places what is
    /// left, so with BOTTOM the cut frame still stands on y.
    /// </summary>
    public void drawFrame_cutwh(int idx, int x, int y, int cutW, int cutH, int trans, int anchor, mGraphics g)
    {
        if (this.imgFrame == null && this.idEffect >= 0)
        {
            this.loadEffect();
        }
        if (this.imgFrame == null || idx < 0 || idx >= this.nFrame)
        {
            return;
        }
        g.drawRegion(this.imgFrame, 0, idx * this.frameHeight, this.frameWidth - cutW, this.frameHeight - cutH, trans, x, y, anchor);
    }

    public void drawFrame(int idx, int x, int y, int trans, mGraphics g)
    {
        this.drawFrame(idx, x, y, trans, mGraphics.TOP | mGraphics.LEFT, g);
    }

    /// <summary>
    /// Draws a frame of an effect strip; frame numbers past the strip's end draw nothing.
    /// </summary>
    public void drawFrameEffectSkill(int idx, int x, int y, int trans, int anchor, mGraphics g)
    {
        this.drawFrame(idx, x, y, trans, anchor, g);
    }

    private void setImage(mImage img, int frameWidth, int frameHeight)
    {
        this.imgFrame = img;
        this.frameWidth = frameWidth;
        this.frameHeight = frameHeight;
        // A strip shorter than one frame still has its first frame.
        this.nFrame = img == null ? 1 : Math.Max(1, img.getHeight() / frameHeight);
    }

    /// <summary>
    /// Takes the effect image from the strips already loaded, else from ObjectData, which reads
    /// local storage and asks the server while it is missing.
    /// </summary>
    private void loadEffect()
    {
        string key = string.Empty + this.idEffect;
        FrameImage loaded = (FrameImage)FrameImage.hashEffect.get(key);
        if (loaded != null)
        {
            this.setImage(loaded.imgFrame, loaded.frameWidth, loaded.frameHeight);
            return;
        }
        mImage img = ObjectData.getImagePath(ObjectData.IMAGE_TYPE_EFFECT, string.Empty, key, ObjectData.hashImageEffect).img;
        if (img != null)
        {
            this.setImage(img, img.getWidth(), img.getWidth());
            FrameImage.hashEffect.put(key, this);
        }
    }
}
