/// <summary>
/// Small images: the pieces of a character (weapon, hair, ...) that mPart.getId_img names by id,
/// drawn whole. Each is an image of kind ObjectData.IMAGE_TYPE_CHAR_PART, cached in
/// ObjectData.hashImageCharPart and read from local storage or asked from the server while missing.
/// </summary>
public class SmallImage
{
    /// <summary>
    /// Draws small image id with transform trans so that anchor's point is at (x, y); nothing while
    /// the image has not arrived, nor for id -1 (no part).
    /// </summary>
    public static void drawSmallImage(mGraphics g, int id, int x, int y, int trans, int anchor)
    {
        if (id < 0)
        {
            return;
        }
        mImage img = ObjectData.getImageAll(ObjectData.IMAGE_TYPE_CHAR_PART, (short)id, ObjectData.hashImageCharPart).img;
        if (img != null)
        {
            g.drawRegion(img, 0, 0, img.getWidth(), img.getHeight(), trans, x, y, anchor);
        }
    }

    /// <summary>
    /// Drops the small images held in memory, so that each is read again from local storage, where
    /// SaveImageRMS keeps every one that arrived, when it is next drawn.
    /// </summary>
    public static void loadBigRMS()
    {
        ObjectData.checkDelHash(ObjectData.hashImageCharPart, 0, true);
    }
}
