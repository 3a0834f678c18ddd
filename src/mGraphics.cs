using System;
using UnityEngine;

/// <summary>
/// The J2ME Graphics of the game, drawn with the engine's GUI calls from OnGUI. Positions are game
/// pixels: they are moved by translate, cut by setClip and multiplied by zoomLevel into screen
/// pixels. Fills and lines stretch a 1x1 white texture tinted with the current colour.
/// </summary>
public class mGraphics
{
    public const int HCENTER = 1;

    public const int VCENTER = 2;

    public const int LEFT = 4;

    public const int RIGHT = 8;

    public const int TOP = 16;

    public const int BOTTOM = 32;

    // Transforms of drawRegion, numbered as in J2ME's Sprite.
    private const int TRANS_MIRROR_ROT180 = 1;

    private const int TRANS_MIRROR = 2;

    private const int TRANS_ROT180 = 3;

    private const int TRANS_MIRROR_ROT270 = 4;

    private const int TRANS_ROT90 = 5;

    private const int TRANS_ROT270 = 6;

    private const int TRANS_MIRROR_ROT90 = 7;

    // Interface colours, the same values as AvMain's constants of the same names.
    public const int color_white = 15921908;

    public const int color_gray_light_bg = 7829111;

    public const int color_yellow_dark = 15384579;

    public const int color_yellow_lemon = 14341214;

    public const int color_orange_dark_bg = 13794604;

    public const int color_green_dark = 2786816;

    /// <summary>
    /// Screen pixels per game pixel.
    /// </summary>
    public static int zoomLevel = 1;

    private static Texture2D imgWhite;

    private int translateX;

    private int translateY;

    private bool isClip;

    private int clipX;

    private int clipY;

    private int clipW;

    private int clipH;

    private Color color = new Color(0f, 0f, 0f, 1f);

    public void translate(int x, int y)
    {
        this.translateX += x;
        this.translateY += y;
    }

    public int getTranslateX()
    {
        return this.translateX;
    }

    public int getTranslateY()
    {
        return this.translateY;
    }

    /// <summary>
    /// As in J2ME the rectangle is taken in translated coordinates and then stays where it is on
    /// screen when the translation changes later.
    /// </summary>
    public void setClip(int x, int y, int w, int h)
    {
        this.isClip = true;
        this.clipX = x + this.translateX;
        this.clipY = y + this.translateY;
        this.clipW = w;
        this.clipH = h;
    }

    /// <summary>
    /// rgb is 0xRRGGBB; the colour is opaque.
    /// </summary>
    public void setColor(int rgb)
    {
        this.color = mGraphics.toColor(rgb, 1f);
    }

    public void fillRect(int x, int y, int w, int h)
    {
        this.fill(x, y, w, h, this.color);
    }

    /// <summary>
    /// Fills with its own colour, leaving the current one: rgb is 0xRRGGBB and transparency runs
    /// from 0 (opaque) to 255 (invisible).
    /// </summary>
    public void fillRect(int x, int y, int w, int h, int rgb, int transparency)
    {
        this.fill(x, y, w, h, mGraphics.toColor(rgb, 1f - transparency / 255f));
    }

    /// <summary>
    /// Outline covering w + 1 by h + 1 pixels, as in J2ME.
    /// </summary>
    public void drawRect(int x, int y, int w, int h)
    {
        this.fillRect(x, y, w + 1, 1);
        this.fillRect(x, y + h, w + 1, 1);
        this.fillRect(x, y + 1, 1, h - 1);
        this.fillRect(x + w, y + 1, 1, h - 1);
    }

    /// <summary>
    /// One pixel wide, both ends included.
    /// </summary>
    public void drawLine(int x1, int y1, int x2, int y2)
    {
        if (y1 == y2)
        {
            this.fillRect(Math.Min(x1, x2), y1, Math.Abs(x2 - x1) + 1, 1);
            return;
        }
        if (x1 == x2)
        {
            this.fillRect(x1, Math.Min(y1, y2), 1, Math.Abs(y2 - y1) + 1);
            return;
        }
        // A slanted line is a one-pixel-high bar from (x1, y1), turned towards (x2, y2).
        float dx = x2 - x1;
        float dy = y2 - y1;
        float angle = (float)(Math.Atan2(dy, dx) * 180.0 / Math.PI);
        float length = (float)Math.Sqrt(dx * dx + dy * dy) + 1f;
        int z = mGraphics.zoomLevel;
        this.begin();
        Vector2 pivot = new Vector2(this.screenX(x1), this.screenY(y1));
        Matrix4x4 saved = GUI.matrix;
        GUIUtility.RotateAroundPivot(angle, pivot);
        GUI.color = this.color;
        GUI.DrawTexture(new Rect(pivot.x, pivot.y, length * z, z), mGraphics.white());
        GUI.matrix = saved;
        this.end();
    }

    public void drawLine(float x1, float y1, float x2, float y2)
    {
        this.drawLine((int)x1, (int)y1, (int)x2, (int)y2);
    }

    /// <summary>
    /// Rectangle with its corners rounded to quarter ellipses arcW wide and arcH high, filled one
    /// row at a time.
    /// </summary>
    public void fillRoundRect(int x, int y, int w, int h, int arcW, int arcH)
    {
        float rx = Math.Min(arcW, w) / 2f;
        float ry = Math.Min(arcH, h) / 2f;
        for (int i = 0; i < h; i++)
        {
            // Distance of the row's centre from the straight middle part, in corner radii.
            float d = Math.Max(0f, Math.Max(ry - (i + 0.5f), i + 0.5f - (h - ry))) / ry;
            int inset = ry > 0f && d > 0f ? (int)Math.Round(rx - rx * Math.Sqrt(1f - Math.Min(1f, d * d))) : 0;
            this.fillRect(x + inset, y + i, w - 2 * inset, 1);
        }
    }

    /// <summary>
    /// Filled pie of the ellipse in the w by h box: from startAngle degrees (0 at three o'clock,
    /// counter-clockwise) over arcAngle degrees, drawn as runs of pixels row by row.
    /// </summary>
    public void fillArc(int x, int y, int w, int h, int startAngle, int arcAngle)
    {
        if (arcAngle < 0)
        {
            startAngle += arcAngle;
            arcAngle = -arcAngle;
        }
        startAngle = ((startAngle % 360) + 360) % 360;
        float cx = x + w / 2f;
        float cy = y + h / 2f;
        for (int j = 0; j < h; j++)
        {
            float py = y + j + 0.5f;
            int runStart = -1;
            for (int i = 0; i <= w; i++)
            {
                bool inside = false;
                if (i < w)
                {
                    float px = x + i + 0.5f;
                    float nx = (px - cx) / (w / 2f);
                    float ny = (py - cy) / (h / 2f);
                    if (nx * nx + ny * ny <= 1f)
                    {
                        double a = Math.Atan2(cy - py, px - cx) * 180.0 / Math.PI;
                        inside = arcAngle >= 360 || ((a - startAngle) % 360 + 360) % 360 <= arcAngle;
                    }
                }
                if (inside && runStart < 0)
                {
                    runStart = i;
                }
                else if (!inside && runStart >= 0)
                {
                    this.fillRect(x + runStart, y + j, i - runStart, 1);
                    runStart = -1;
                }
            }
        }
    }

    public void drawImage(mImage img, int x, int y, int anchor)
    {
        if (img == null || img.image == null)
        {
            return;
        }
        this.drawRegion(img, 0, 0, img.getWidth(), img.getHeight(), 0, x, y, anchor);
    }

    /// <summary>
    /// Draws the w by h part of img at (srcX, srcY), turned by transform (J2ME numbering: 0 none,
    /// 1 mirror-rot180 = upside down, 2 mirror, 3 rot180, 4 mirror-rot270, 5 rot90, 6 rot270,
    /// 7 mirror-rot90; rotations clockwise), placed so that anchor's point of the result is at
    /// (x, y).
    /// </summary>
    public void drawRegion(mImage img, int srcX, int srcY, int w, int h, int transform, int x, int y, int anchor)
    {
        if (img == null || img.image == null || w <= 0 || h <= 0)
        {
            return;
        }
        bool isRotate = transform >= TRANS_MIRROR_ROT270;
        int outW = isRotate ? h : w;
        int outH = isRotate ? w : h;
        if ((anchor & HCENTER) != 0)
        {
            x -= outW / 2;
        }
        else if ((anchor & RIGHT) != 0)
        {
            x -= outW;
        }
        if ((anchor & VCENTER) != 0)
        {
            y -= outH / 2;
        }
        else if ((anchor & BOTTOM) != 0)
        {
            y -= outH;
        }
        // Each transform is a flip of the region followed by a clockwise turn.
        bool flipX = false;
        bool flipY = false;
        float angle = 0f;
        switch (transform)
        {
            case TRANS_MIRROR_ROT180:
                flipY = true;
                break;
            case TRANS_MIRROR:
                flipX = true;
                break;
            case TRANS_ROT180:
                flipX = true;
                flipY = true;
                break;
            case TRANS_MIRROR_ROT270:
                flipX = true;
                angle = 270f;
                break;
            case TRANS_ROT90:
                angle = 90f;
                break;
            case TRANS_ROT270:
                angle = 270f;
                break;
            case TRANS_MIRROR_ROT90:
                flipX = true;
                angle = 90f;
                break;
        }
        Texture2D tex = img.image;
        float u = (float)srcX / tex.width;
        float v = 1f - (float)(srcY + h) / tex.height;
        float uw = (float)w / tex.width;
        float vh = (float)h / tex.height;
        Rect texCoords = new Rect(flipX ? u + uw : u, flipY ? v + vh : v, flipX ? -uw : uw, flipY ? -vh : vh);
        int z = mGraphics.zoomLevel;
        this.begin();
        // The unturned region is centred on the box it must fill once turned.
        float cx = this.screenX(x) + outW * z / 2f;
        float cy = this.screenY(y) + outH * z / 2f;
        Rect dest = new Rect(cx - w * z / 2f, cy - h * z / 2f, w * z, h * z);
        Matrix4x4 saved = GUI.matrix;
        if (angle != 0f)
        {
            GUIUtility.RotateAroundPivot(angle, new Vector2(cx, cy));
        }
        GUI.color = Color.white;
        GUI.DrawTextureWithTexCoords(dest, tex, texCoords);
        GUI.matrix = saved;
        this.end();
    }

    /// <summary>
    /// Draws text with style, its top-left corner at (x, y) in game pixels, in a w by h box; the
    /// style's font size is already in screen pixels. TemFont draws through this.
    /// </summary>
    public void drawString(string text, GUIStyle style, int x, int y, int w, int h)
    {
        int z = mGraphics.zoomLevel;
        this.begin();
        GUI.color = Color.white;
        GUI.Label(new Rect(this.screenX(x), this.screenY(y), w * z, h * z), text, style);
        this.end();
    }

    private void fill(int x, int y, int w, int h, Color c)
    {
        if (w <= 0 || h <= 0)
        {
            return;
        }
        int z = mGraphics.zoomLevel;
        this.begin();
        GUI.color = c;
        GUI.DrawTexture(new Rect(this.screenX(x), this.screenY(y), w * z, h * z), mGraphics.white());
        this.end();
    }

    /// <summary>
    /// Opens a GUI group on the clip rectangle, so the engine cuts what is drawn until end.
    /// </summary>
    private void begin()
    {
        if (this.isClip)
        {
            int z = mGraphics.zoomLevel;
            GUI.BeginGroup(new Rect(this.clipX * z, this.clipY * z, this.clipW * z, this.clipH * z));
        }
    }

    private void end()
    {
        if (this.isClip)
        {
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Screen x of game x inside the group that begin opened.
    /// </summary>
    private float screenX(int x)
    {
        return (x + this.translateX - (this.isClip ? this.clipX : 0)) * mGraphics.zoomLevel;
    }

    private float screenY(int y)
    {
        return (y + this.translateY - (this.isClip ? this.clipY : 0)) * mGraphics.zoomLevel;
    }

    private static Color toColor(int rgb, float alpha)
    {
        return new Color(((rgb >> 16) & 0xFF) / 255f, ((rgb >> 8) & 0xFF) / 255f, (rgb & 0xFF) / 255f, alpha);
    }

    private static Texture2D white()
    {
        if (mGraphics.imgWhite == null)
        {
            mGraphics.imgWhite = new Texture2D(1, 1);
            mGraphics.imgWhite.SetPixel(0, 0, Color.white);
            mGraphics.imgWhite.Apply();
        }
        return mGraphics.imgWhite;
    }
}
