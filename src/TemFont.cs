using System;
using UnityEngine;

/// <summary>
/// Text in the engine's font, which mFont uses instead of its bitmap fonts when mFont.isFontTTF()
/// holds. The id is mFont's: 0-7 pixel, 8-15 tahoma 7b (bold), 16-23 tahoma small, each in the
/// order white, green, purple, orange, blue, yellow, red, black; 24-26 are the brown pixel, 7b and
/// small fonts. Sizes are game pixels, scaled by mGraphics.zoomLevel on screen.
/// </summary>
public class TemFont
{
    private static readonly int[] colors = new int[]
    {
        AvMain.color_font_item_white,
        AvMain.color_font_item_green,
        AvMain.color_font_item_purple,
        AvMain.color_font_item_orange,
        AvMain.color_font_item_blue,
        AvMain.color_font_item_yellow,
        AvMain.color_font_item_red,
        AvMain.color_font_item_black
    };

    /// <summary>
    /// Font size in game pixels of the pixel and tahoma 7b fonts; a line is 12 pixels high, as
    /// GameCanvas.hText expects.
    /// </summary>
    private const int SIZE_NORMAL = 10;

    private const int SIZE_SMALL = 8;

    private GUIStyle style = new GUIStyle();

    private int size;

    public TemFont(int id)
    {
        int rgb = id >= 24 ? AvMain.color_font_item_brown : TemFont.colors[id % 8];
        // 0 pixel, 1 tahoma 7b, 2 tahoma small.
        int kind = id >= 24 ? id - 24 : id / 8;
        this.size = kind == 2 ? SIZE_SMALL : SIZE_NORMAL;
        this.style.fontStyle = kind == 1 ? FontStyle.Bold : FontStyle.Normal;
        this.style.normal.textColor = new Color(((rgb >> 16) & 0xFF) / 255f, ((rgb >> 8) & 0xFF) / 255f, (rgb & 0xFF) / 255f);
    }

    /// <summary>
    /// align is mFont's: LEFT starts the text at x, RIGHT ends it at x, CENTER centres it on x; y
    /// is the top of the line.
    /// </summary>
    public void drawString(mGraphics g, string st, int x, int y, int align)
    {
        int w = this.getWidth(st);
        if (align == mFont.RIGHT)
        {
            x -= w;
        }
        else if (align == mFont.CENTER)
        {
            x -= w / 2;
        }
        g.drawString(st, this.zoomedStyle(), x, y, w, this.getHeight());
    }

    public int getWidth(string st)
    {
        return (int)Math.Ceiling(this.zoomedStyle().CalcSize(new GUIContent(st)).x / mGraphics.zoomLevel);
    }

    public int getHeight()
    {
        return (int)(this.zoomedStyle().lineHeight / mGraphics.zoomLevel);
    }

    /// <summary>
    /// The style with its font size in screen pixels for the current zoom.
    /// </summary>
    private GUIStyle zoomedStyle()
    {
        this.style.fontSize = this.size * mGraphics.zoomLevel;
        return this.style;
    }
}
