/// <summary>
/// Draws a drifting group of fish sprites and moves that group on every draw. The constructor picks
/// random horizontal and vertical speeds, then folds the requested side and the sign of the
/// vertical speed into a transform code from 0 to 3. paint picks one of three fixed layouts by
/// style: five small sprites, four big sprites, or a fifteen-sprite mix. Each sprite is shifted by
/// a fraction of the main camera position, and hFish records how far the group reaches vertically.
/// The same call then steps the group by its speeds and wraps it around the map bounds, so the
/// position changes only while paint is being called and at least one image is set.
/// </summary>
public class Fish {
    /// <summary>
    /// Values for style, matching the three cases of the switch in paint. 0 uses only
    /// imgSmall_Fish, 1 uses only imgBig_Fish and 2 uses both. Any other style draws nothing, but
    /// the group still moves, because the movement code sits after the switch.
    /// </summary>
    public const sbyte SmallFish = 0;

    public const sbyte BigFish = 1;

    public const sbyte CrowdFish = 2;

    /// <summary>
    /// Values for the constructor's transform argument. The constructor only compares that argument
    /// with zero. Right (0) therefore gives transform 0 or 1, while Left (1), like any other
    /// nonzero value, gives 2 or 3. paint then subtracts speedX from posX for codes 0 and 1 and
    /// adds it for codes 2 and 3.
    /// </summary>
    public const sbyte Left = 1;

    public const sbyte Right = 0;

    /// <summary>
    /// World position of the first sprite drawn in every layout; every other sprite is placed at an
    /// offset from it. Each paint call changes both coordinates and wraps them to the map bounds.
    /// </summary>
    private int posX;

    private int posY;

    /// <summary>
    /// Right-shift applied to the camera x before it is added to each sprite's x, so the fish
    /// follow the camera at a fraction of its speed. The constructor sets it to 4, which makes that
    /// fraction 1/16. A value of zero or less turns the camera term off.
    /// </summary>
    private int deltaX;

    /// <summary>
    /// Right-shift for the clamped camera y. The result is subtracted from each sprite's y. The
    /// constructor sets it to 1, which halves the camera y. A value that is not positive disables
    /// this term.
    /// </summary>
    private int deltaY;

    /// <summary>
    /// Layout selector read by paint; see SmallFish, BigFish and CrowdFish for the values.
    /// </summary>
    private int style;

    /// <summary>
    /// Transform code from 0 to 3, set only by the constructor. paint passes it unchanged as the
    /// drawRegion transform of every sprite, uses it to pick the matching layout block, and uses it
    /// to choose the sign of the horizontal step.
    /// </summary>
    private int transform;

    /// <summary>
    /// Size of the horizontal step taken on each paint call. Its direction is not stored here; it
    /// comes from transform.
    /// </summary>
    private int speedX;

    /// <summary>
    /// Signed vertical step, added to posY on each paint call after the wrap checks. Its sign at
    /// construction also decides whether transform is even (speedY at or below zero) or odd.
    /// </summary>
    private int speedY;

    /// <summary>
    /// Vertical offset from posY to the last sprite of the layout most recently drawn. It is
    /// positive when that layout stacks toward larger y and negative when it stacks toward smaller
    /// y. It stays 0 until paint draws one of the layouts.
    /// </summary>
    private int hFish;

    /// <summary>
    /// Sprite images for the layouts. paint does nothing, not even moving the fish, while both of
    /// these are null.
    /// </summary>
    private mImage imgBig_Fish;

    private mImage imgSmall_Fish;

    private mImage imgBubbles;

    public bool destroy;

    /// <summary>
    /// Stores the start position and style, fixes the parallax shifts, draws random speeds, and
    /// derives the transform field from the side argument and the sign of speedY. The transform
    /// parameter itself is only compared with zero; the field receives a derived code.
    /// </summary>
    public Fish(int posX, int posY, int style, int transform) {
        this.posX = posX;
        this.posY = posY;
        this.style = style;
        // Fixed parallax shifts: paint divides camera x by 16 and camera y by 2. Example: with
        // xCam 160 and yCam 100, every sprite's x rises by 10 and its y falls by 50.
        deltaX = 4;
        deltaY = 1;
        // CRes.random supplies the size of both speeds. speedX is left unsigned because paint
        // takes its direction from transform.
        speedX = CRes.random(1, 4);
        // The parity of a second CRes.random call sets the sign of speedY: an even result makes it
        // negative and an odd one keeps it positive. This must run before the branch below, which
        // reads the sign of speedY.
        speedY = CRes.random(1, 4) * (CRes.random(10) % 2 == 0 ? -1 : 1);
        // This maps the requested side and the vertical sign to one of four drawRegion transforms.
        // An argument of 0 gives 0 or 1, and anything else gives 2 or 3. With speedY <= 0 the
        // result is 0 or 2, otherwise 1 or 3. paint reuses this code both for sprite orientation
        // and for the sign of the horizontal step.
        if (transform == 0) {
            if (speedY <= 0) {
                this.transform = 0;
            } else {
                this.transform = 1;
            }
        } else if (speedY <= 0) {
            this.transform = 2;
        } else {
            this.transform = 3;
        }
    }

    /// <summary>
    /// Draws the group at its current position, then advances it one step, so every call is also a
    /// movement tick. It reads the main camera, the canvas height and the loaded map size through
    /// static members, so these must be available before the first call.
    /// </summary>
    public void paint(mGraphics g) {
        // With both images null the method returns without drawing or moving anything.
        if (imgBig_Fish != null || imgSmall_Fish != null) {
            // num and num2 are the camera position, which feeds the parallax term of every
            // drawRegion call below.
            int num = MainScreen.cameraMain.xCam;
            int num2 = MainScreen.cameraMain.yCam;
            // Caps the camera y at the canvas height, so the vertical parallax shift never exceeds
            // MotherCanvas.h >> 1. Example: yCam 900 with h 320 is cut to 320, which gives a shift
            // of 160. There is no lower cap, so a negative yCam passes through unchanged.
            if (num2 > MotherCanvas.h) {
                num2 = MotherCanvas.h;
            }
            // Each style has one block per transform code. In the blocks for codes 0 and 1, the
            // later sprites sit at larger x than posX; in the blocks for 2 and 3 they sit at
            // smaller x. Since codes 0 and 1 move toward smaller x and codes 2 and 3 toward larger
            // x, the first sprite always leads and the rest trail behind it.
            switch (style) {
                // Style 0: five copies of imgSmall_Fish.
                case 0:
                    switch (transform) {
                        // Offsets from posX/posY for width w and height h: (0,0), (w/2, h+2),
                        // (w/2+w+5, h+5), (w, 2h+3), (2w+5, 2h+6). Example with a 12x8 image: the
                        // last sprite sits 29 to the right of the first and 22 below it.
                        case 0: {
                            int width3 = imgSmall_Fish.getWidth();
                            int height2 = imgSmall_Fish.getHeight();
                            // Every sprite adds the same camera term: camera x >> deltaX to its x,
                            // and minus clamped camera y >> deltaY to its y. C# shifts negative
                            // ints arithmetically, so an xCam of -17 gives -2, not -1.
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 0, posX + ((deltaX > 0) ? (num >> deltaX) : 0), posY - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 0, posX + width3 / 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 + 2 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 0, posX + width3 / 2 + width3 + 5 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 + 5 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 0, posX + width3 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 * 2 + 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 0, posX + width3 * 2 + 5 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 * 2 + 6 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            // hFish equals the y offset of the last sprite, 2h+6, which is 22 in
                            // the 12x8 example.
                            hFish = height2 * 2 + 6;
                            break;
                        }
                        // Keeps the x offsets of transform 0 and makes every y offset negative, so
                        // the sprites stack toward smaller y and hFish comes out negative.
                        case 1: {
                            int width = imgSmall_Fish.getWidth();
                            int height = imgSmall_Fish.getHeight();
                            g.drawRegion(imgSmall_Fish, 0, 0, width, height, 1, posX + ((deltaX > 0) ? (num >> deltaX) : 0), posY - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width, height, 1, posX + width / 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height - 2 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width, height, 1, posX + width / 2 + width + 5 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height - 5 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width, height, 1, posX + width + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height * 2 - 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width, height, 1, posX + width * 2 + 5 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height * 2 - 6 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            hFish = -height * 2 - 6;
                            break;
                        }
                        // Makes the x offsets negative so the sprites extend toward smaller x; the
                        // y offsets stay positive, as does hFish.
                        case 2: {
                            int width4 = imgSmall_Fish.getWidth();
                            int height3 = imgSmall_Fish.getHeight();
                            imgSmall_Fish.getHeight();
                            g.drawRegion(imgSmall_Fish, 0, 0, width4, height3, 2, posX + ((deltaX > 0) ? (num >> deltaX) : 0), posY - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width4, height3, 2, posX - width4 / 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height3 + 2 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width4, height3, 2, posX - width4 / 2 - width4 - 5 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height3 + 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width4, height3, 2, posX - width4 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height3 * 2 + 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width4, height3, 2, posX - width4 * 2 - 5 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height3 * 2 + 6 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            hFish = height3 * 2 + 6;
                            break;
                        }
                        // Both the x and the y offsets are negative here, so the group extends
                        // toward smaller x and smaller y, and hFish is negative.
                        case 3: {
                            int width2 = imgSmall_Fish.getWidth();
                            int height4 = imgSmall_Fish.getHeight();
                            g.drawRegion(imgSmall_Fish, 0, 0, width2, height4, 3, posX + ((deltaX > 0) ? (num >> deltaX) : 0), posY - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width2, height4, 3, posX - width2 / 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height4 - 2 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width2, height4, 3, posX - width2 / 2 - width2 - 5 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height4 - 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width2, height4, 3, posX - width2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height4 * 2 - 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width2, height4, 3, posX - width2 * 2 - 5 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height4 * 2 - 6 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            hFish = -height4 * 2 - 6;
                            break;
                        }
                    }

                    break;
                // Style 1: four copies of imgBig_Fish.
                case 1:
                    switch (transform) {
                        // Offsets for width w and height h: (0,0), (w+10, 0), (2w+12, 3),
                        // (w+10+w/2, h+3). Example with a 20x10 image: the third sprite sits at x
                        // 52, and hFish is 13.
                        case 0: {
                            int width7 = imgBig_Fish.getWidth();
                            int height6 = imgBig_Fish.getHeight();
                            g.drawRegion(imgBig_Fish, 0, 0, width7, height6, 0, posX + ((deltaX > 0) ? (num >> deltaX) : 0), posY - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width7, height6, 0, posX + width7 + 10 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width7, height6, 0, posX + width7 + 10 + width7 + 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width7, height6, 0, posX + width7 + 10 + width7 / 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height6 + 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            hFish = height6 + 3;
                            break;
                        }
                        // Keeps the x offsets of transform 0 and makes the y offsets negative,
                        // giving a negative hFish.
                        case 1: {
                            int width5 = imgBig_Fish.getWidth();
                            int height5 = imgBig_Fish.getHeight();
                            g.drawRegion(imgBig_Fish, 0, 0, width5, height5, 1, posX + ((deltaX > 0) ? (num >> deltaX) : 0), posY - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width5, height5, 1, posX + width5 + 10 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width5, height5, 1, posX + width5 + 10 + width5 + 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width5, height5, 1, posX + width5 + 10 + width5 / 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height5 - 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            hFish = -height5 - 3;
                            break;
                        }
                        // Makes the x offsets negative and keeps the y offsets and hFish of
                        // transform 0.
                        case 2: {
                            int width4 = imgBig_Fish.getWidth();
                            int height3 = imgBig_Fish.getHeight();
                            g.drawRegion(imgBig_Fish, 0, 0, width4, height3, 2, posX + ((deltaX > 0) ? (num >> deltaX) : 0), posY - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width4, height3, 2, posX - width4 - 10 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width4, height3, 2, posX - width4 - 10 - width4 - 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width4, height3, 2, posX - width4 - 10 - width4 / 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height3 + 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            hFish = height3 + 3;
                            break;
                        }
                        // Uses the negative x offsets of transform 2 together with its positive y
                        // offsets and positive hFish.
                        case 3: {
                            int width = imgBig_Fish.getWidth();
                            int height = imgBig_Fish.getHeight();
                            g.drawRegion(imgBig_Fish, 0, 0, width, height, 3, posX + ((deltaX > 0) ? (num >> deltaX) : 0), posY - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width, height, 3, posX - width - 10 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width, height, 3, posX - width - 10 - width - 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width, height, 3, posX - width - 10 - width / 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height + 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            hFish = height + 3;
                            break;
                        }
                    }

                    break;
                // Style 2: fifteen sprites, ten from imgSmall_Fish and five from imgBig_Fish.
                // Every block calls methods on both images, and its offsets combine both image
                // sizes, so changing either image changes the spread of the whole group.
                case 2:
                    switch (transform) {
                        // width3/height2 are the small image size and width2/height4 the big one.
                        // Rows grow toward larger y, and each offset adds small and big sizes plus
                        // fixed gaps from 3 to 30.
                        case 0: {
                            int width3 = imgSmall_Fish.getWidth();
                            int height2 = imgSmall_Fish.getHeight();
                            int width2 = imgBig_Fish.getWidth();
                            int height4 = imgBig_Fish.getHeight();
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 0, posX + ((deltaX > 0) ? (num >> deltaX) : 0), posY - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width2, height4, 0, posX + width3 + 5 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 + 5 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 0, posX + width3 + width2 + 10 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 + 5 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width2, height4, 0, posX + width3 * 2 + width2 + 10 + 3 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 + 5 - 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 0, posX + width3 + 10 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 + height4 + 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 0, posX + width3 + width2 + 15 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 + height4 + 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width2, height4, 0, posX + width3 * 2 + width2 + 15 + 15 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 + height4 + 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 0, posX + width3 * 2 + width2 + 20 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 * 2 + height4 + 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 0, posX + width3 * 2 + width2 + 15 - width3 / 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 * 3 + height4 + 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 0, posX + width3 * 3 + width2 + 20 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 * 4 + height4 + 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 0, posX + width3 * 2 + width2 * 2 + 20 + 15 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 * 4 + height4 + 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width2, height4, 0, posX + width3 * 2 + width2 + 20 + width3 / 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 * 5 + height4 + 10 + 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 0, posX + width3 * 2 + width2 * 2 + width3 / 2 + 25 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 * 5 + height4 + 10 + 3 + height4 / 2 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width2, height4, 0, posX + width3 * 3 + width2 * 2 + width3 / 2 + 25 + 3 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 * 5 + height4 * 2 + 10 + 6 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 0, posX + width3 * 3 + width2 * 3 + width3 / 2 + 25 + 3 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height2 * 5 + height4 * 3 + 10 + 9 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            // hFish is the last sprite's y offset, 5*hs + 3*hb + 19, where hs and
                            // hb are the small and big heights. Example: a small height of 6 and a
                            // big height of 12 give 30 + 36 + 19 = 85.
                            hFish = height2 * 5 + height4 * 3 + 10 + 9;
                            break;
                        }
                        // Uses the x offsets of transform 0 with y offsets toward smaller y. The
                        // last one, and hFish, equal -(5*hs + 3*hb + 19).
                        case 1: {
                            int width5 = imgSmall_Fish.getWidth();
                            int height5 = imgSmall_Fish.getHeight();
                            int width4 = imgBig_Fish.getWidth();
                            int height3 = imgBig_Fish.getHeight();
                            g.drawRegion(imgSmall_Fish, 0, 0, width5, height5, 1, posX + ((deltaX > 0) ? (num >> deltaX) : 0), posY - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width4, height3, 1, posX + width5 + 5 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height5 - 5 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width5, height5, 1, posX + width5 + width4 + 10 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height5 - 5 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width4, height3, 1, posX + width5 * 2 + width4 + 10 + 3 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height5 - 5 + 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width5, height5, 1, posX + width5 + 10 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height5 - height3 + 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width5, height5, 1, posX + width5 + width4 + 15 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height5 - height3 - 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width4, height3, 1, posX + width5 * 2 + width4 + 15 + 15 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height5 - height3 - 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width5, height5, 1, posX + width5 * 2 + width4 + 20 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height5 * 2 - height3 - 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width5, height5, 1, posX + width5 * 2 + width4 + 15 - width5 / 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height5 * 3 - height3 - 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width5, height5, 1, posX + width5 * 3 + width4 + 20 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height5 * 4 - height3 - 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width5, height5, 1, posX + width5 * 2 + width4 * 2 + 20 + 15 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height5 * 4 - height3 - 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width4, height3, 1, posX + width5 * 2 + width4 + 20 + width5 / 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height5 * 5 - height3 - 10 - 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width5, height5, 1, posX + width5 * 2 + width4 * 2 + width5 / 2 + 25 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height5 * 5 - height3 - 10 - 3 - height3 / 2 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width4, height3, 1, posX + width5 * 3 + width4 * 2 + width5 / 2 + 25 + 3 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height5 * 5 - height3 * 2 - 10 - 6 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width5, height5, 1, posX + width5 * 3 + width4 * 3 + width5 / 2 + 25 + 3 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height5 * 5 - height3 * 3 - 10 - 9 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            hFish = -height5 * 5 - height3 * 3 - 10 - 9;
                            break;
                        }
                        // Uses negative x offsets with the positive y offsets of transform 0, and
                        // the same positive hFish.
                        case 2: {
                            int width7 = imgSmall_Fish.getWidth();
                            int height6 = imgSmall_Fish.getHeight();
                            int width6 = imgBig_Fish.getWidth();
                            int height5 = imgBig_Fish.getHeight();
                            g.drawRegion(imgSmall_Fish, 0, 0, width7, height6, 2, posX + ((deltaX > 0) ? (num >> deltaX) : 0), posY - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width6, height5, 2, posX - width7 - 5 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height6 + 5 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width7, height6, 2, posX - width7 - width6 - 5 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height6 + 5 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width6, height5, 2, posX - width7 * 2 - width6 - 10 - 3 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height6 + 5 - 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width7, height6, 2, posX - width7 - 10 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height6 + height5 + 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width7, height6, 2, posX - width7 - width6 - 15 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height6 + height5 + 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width6, height5, 2, posX - width7 * 2 - width6 - 15 - 15 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height6 + height5 + 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width7, height6, 2, posX - width7 * 2 - width6 - 15 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height6 * 2 + height5 + 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width7, height6, 2, posX - width7 * 2 - width6 - 15 + width7 / 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height6 * 3 + height5 + 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width7, height6, 2, posX - width7 * 3 - width6 - 20 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height6 * 4 + height5 + 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width7, height6, 2, posX - width7 * 2 - width6 * 2 - 20 - 15 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height6 * 4 + height5 + 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width6, height5, 2, posX - width7 * 2 - width6 - 20 - width7 / 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height6 * 5 + height5 + 10 + 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width7, height6, 2, posX - width7 * 2 - width6 * 2 - width7 / 2 - 25 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height6 * 5 + height5 + 10 + 3 + height5 / 2 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width6, height5, 2, posX - width7 * 3 - width6 * 2 - width7 / 2 - 25 - 3 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height6 * 5 + height5 * 2 + 10 + 6 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width7, height6, 2, posX - width7 * 3 - width6 * 3 - width7 / 2 - 25 - 3 + ((deltaX > 0) ? (num >> deltaX) : 0), posY + height6 * 5 + height5 * 3 + 10 + 9 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            hFish = height6 * 5 + height5 * 3 + 10 + 9;
                            break;
                        }
                        // Uses negative x and negative y offsets; hFish is the negative of the
                        // value in transform 0.
                        case 3: {
                            int width3 = imgSmall_Fish.getWidth();
                            int height2 = imgSmall_Fish.getHeight();
                            int width2 = imgBig_Fish.getWidth();
                            int height4 = imgBig_Fish.getHeight();
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 3, posX + ((deltaX > 0) ? (num >> deltaX) : 0), posY - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width2, height4, 3, posX - width3 - 5 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height2 - 5 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 3, posX - width3 - width2 - 5 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height2 - 5 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width2, height4, 3, posX - width3 * 2 - width2 - 10 - 3 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height2 - 5 + 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 3, posX - width3 - 10 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height2 - height4 - 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 3, posX - width3 - width2 - 15 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height2 - height4 - 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width2, height4, 3, posX - width3 * 2 - width2 - 15 - 15 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height2 - height4 - 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 3, posX - width3 * 2 - width2 - 15 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height2 * 2 - height4 - 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 3, posX - width3 * 2 - width2 - 15 + width3 / 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height2 * 3 - height4 - 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 3, posX - width3 * 3 - width2 - 20 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height2 * 4 - height4 - 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 3, posX - width3 * 2 - width2 * 2 - 20 - 15 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height2 * 4 - height4 - 10 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width2, height4, 3, posX - width3 * 2 - width2 - 20 - width3 / 2 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height2 * 5 - height4 - 10 - 3 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 3, posX - width3 * 2 - width2 * 2 - width3 / 2 - 25 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height2 * 5 - height4 - 10 - 3 - height4 / 2 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgBig_Fish, 0, 0, width2, height4, 3, posX - width3 * 3 - width2 * 2 - width3 / 2 - 25 - 3 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height2 * 5 - height4 * 2 - 10 - 6 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            g.drawRegion(imgSmall_Fish, 0, 0, width3, height2, 3, posX - width3 * 3 - width2 * 3 - width3 / 2 - 25 - 3 + ((deltaX > 0) ? (num >> deltaX) : 0), posY - height2 * 5 - height4 * 3 - 10 - 9 - ((deltaY > 0) ? (num2 >> deltaY) : 0), 0);
                            hFish = -height2 * 5 - height4 * 3 - 10 - 9;
                            break;
                        }
                    }

                    break;
            }

            // The direction of the horizontal step comes from transform: codes 0 and 1 subtract
            // speedX and codes 2 and 3 add it. Example: posX 100 with speedX 3 becomes 97 for code
            // 0 and 103 for code 2.
            posX = ((transform != 0 && transform != 1) ? (posX + speedX) : (posX - speedX));
            // Vertical wrap against the map height plus one canvas height. A posY at or below 0
            // jumps to that limit, and a posY at or above the limit jumps to 0. Example: maxHMap
            // 1000 with h 320 gives a limit of 1320.
            if (posY <= 0) {
                posY = GameCanvas.loadmap.maxHMap + MotherCanvas.h;
            } else if (posY >= GameCanvas.loadmap.maxHMap + MotherCanvas.h) {
                posY = 0;
            }

            // Horizontal wrap against maxWMap, in the same way: at or below 0 posX jumps to
            // maxWMap, and at or above maxWMap it jumps to 0. This runs after the horizontal step,
            // so posX ends every call within 0 to maxWMap.
            if (posX <= 0) {
                posX = GameCanvas.loadmap.maxWMap;
            } else if (posX >= GameCanvas.loadmap.maxWMap) {
                posX = 0;
            }

            // The vertical step comes after the vertical wrap check, so posY can sit outside the
            // range until the next call wraps it. Example: posY 2 with speedY -3 passes the check
            // and becomes -1; the next call then moves it to the limit before stepping again.
            posY += speedY;
        }
    }

    private void BubblesFish() {
    }
}
