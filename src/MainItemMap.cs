/// <summary>
/// A map decoration. LoadMap keeps one per entry of the item table (its kind: image, layer, draw
/// offset and the tiles it blocks) and builds an ItemMap for each one placed on the map. A bare
/// MainItemMap also serves as the y = 10000 end marker when the screens merge items with objects.
/// </summary>
public class MainItemMap
{
    /// <summary>
    /// Index in the item table.
    /// </summary>
    public short IDItem;

    /// <summary>
    /// Image id in ObjectData.hashImageItemMap.
    /// </summary>
    public short IDImage;

    /// <summary>
    /// Draw offset from x, y.
    /// </summary>
    public int dx;

    public int dy;

    /// <summary>
    /// Tile offsets {dx, dy} from the placed tile that this item blocks.
    /// </summary>
    public int[][] Block;

    /// <summary>
    /// Which LoadMap.mItemMap list (paint layer) it belongs to.
    /// </summary>
    public sbyte layer;

    /// <summary>
    /// Placed position in world pixels, and the y it is sorted by.
    /// </summary>
    public int x;

    public int y;

    public int ySort;

    public int frame;

    public sbyte TypeItem;

    public MainItemMap()
    {
    }

    public MainItemMap(short IDItem, short IDImage, int dx, int dy, int[][] Block, sbyte layer)
    {
        this.IDItem = IDItem;
        this.IDImage = IDImage;
        this.dx = dx;
        this.dy = dy;
        this.Block = Block;
        this.layer = layer;
    }

    /// <summary>
    /// Whether the drawn image overlaps the main camera's view. The image size counts once the
    /// image is loaded; before that only its top-left corner is tested.
    /// </summary>
    public bool isInScreen()
    {
        int wImg = 0;
        int hImg = 0;
        MainImage image = (MainImage)ObjectData.hashImageItemMap.get(string.Empty + this.IDImage);
        if (image != null && image.img != null)
        {
            wImg = mImage.getImageWidth(image.img.image);
            hImg = mImage.getImageHeight(image.img.image);
        }
        int left = this.x + this.dx;
        int top = this.y + this.dy;
        return left + wImg >= MainScreen.cameraMain.xCam && left <= MainScreen.cameraMain.xCam + MotherCanvas.w
            && top + hImg >= MainScreen.cameraMain.yCam && top <= MainScreen.cameraMain.yCam + MotherCanvas.h;
    }

    /// <summary>
    /// A table entry has no animation; ItemMap animates the placed items.
    /// </summary>
    public virtual void update()
    {
    }

    /// <summary>
    /// A table entry draws nothing; ItemMap draws the placed items.
    /// </summary>
    public virtual void paint(mGraphics g)
    {
    }
}
