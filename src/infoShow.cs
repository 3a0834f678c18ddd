/*
 * Holds one line of display data: a label with an optional value and an optional animated icon. It
 * paints that line with the font AvMain.setTextColor picks from its color and typeFont. The
 * constructors set type to TYPE_ICON or TYPE_STRING, and paintTypeStr and paintTypeIcon are the
 * two painters. Icons animate against GameCanvas.gameTick, advancing one frame every 3 ticks.
 */
using UnityEngine;

public class infoShow
{
    public infoShow(int id, string str, sbyte color, int align, FrameImage imgIcon, int nFrame, int frameBegin, sbyte typeFont)
    {
        this.type = infoShow.TYPE_ICON;
        this.id = id;
        this.strShow = str;
        this.color = color;
        this.align = align;
        this.imgIcon = imgIcon;
        this.nFrame = nFrame;
        this.frameBegin = frameBegin;
        this.typeFont = typeFont;
    }

    public infoShow(int id, int value, string str, sbyte color, int align, sbyte typeFont)
    {
        this.type = infoShow.TYPE_STRING;
        this.id = id;
        this.value = value;
        this.strShow = str;
        this.color = color;
        this.align = align;
        this.typeFont = typeFont;
    }

    public infoShow(int id, int value, string str, string subStr_value, sbyte color, int align, FrameImage imgIcon, int nFrame, int frameBegin, sbyte typeFont)
    {
        this.type = infoShow.TYPE_STRING;
        this.subStr_value = subStr_value;
        this.id = id;
        this.strShow = str;
        this.value = value;
        this.color = color;
        this.align = align;
        this.imgIcon = imgIcon;
        this.nFrame = nFrame;
        this.frameBegin = frameBegin;
        this.typeFont = typeFont;
    }

    /// <summary>
    /// With Aliagn_Left_Right the label goes at x and the value text ends at x + w - 4, with the
    /// icon just left of the value. Any other align is passed straight to drawString, and only the
    /// label is drawn.
    /// </summary>
    public void paintTypeStr(mGraphics g, int x, int y, int w)
    {
        if (this.align == infoShow.Aliagn_Left_Right)
        {
            // The last matching rule wins: value plus subStr_value, then subStr_value alone when
            // value is -1. Whenever id is not negative, a value formatted by
            // MainItem.strGetPercent overrides both.
            string text = this.value + this.subStr_value;
            if (this.value == -1)
            {
                text = this.subStr_value;
            }
            if (this.id > -1)
            {
                text = MainItem.strGetPercent(this.value, MainItem.mNameAttributes[this.id].is_percent);
            }
            AvMain.setTextColor((int)this.color, this.typeFont).drawString(g, this.strShow, x, y, 0);
            AvMain.setTextColor((int)this.color, this.typeFont).drawString(g, text, x + w - 4, y, 1);
            if (this.imgIcon != null)
            {
                int x2 = x + w - 3 - AvMain.setTextColor((int)this.color, 0).getWidth(text) - this.imgIcon.frameWidth;
                // Advances one frame every 3 ticks and wraps after nFrame frames, so nFrame must
                // not be 0. For example, frameBegin 2, nFrame 4 and gameTick 10 give 2 + 3 % 4 =
                // 5.
                int frame = this.frameBegin + GameCanvas.gameTick / 3 % this.nFrame;
                int num = AvMain.setTextColor((int)this.color, this.typeFont).getHeight() / 2;
                this.imgIcon.drawFrame(frame, x2, y + num, 0, mGraphics.LEFT | mGraphics.VCENTER, g);
            }
        }
        else
        {
            AvMain.setTextColor((int)this.color, this.typeFont).drawString(g, this.strShow, x, y, this.align);
        }
    }

    /// <summary>
    /// Draws nothing, not even the label, without an icon. Align 1 places icon and label so they
    /// end at x, align 2 centres the pair on x, and any other value starts them at x. The label
    /// follows the icon.
    /// </summary>
    public void paintTypeIcon(mGraphics g, int x, int y)
    {
        if (this.imgIcon != null)
        {
            int num = x;
            int num2 = y;
            if (this.align == 1)
            {
                num = x - AvMain.setTextColor((int)this.color, this.typeFont).getWidth(this.strShow) - this.imgIcon.frameWidth;
            }
            else if (this.align == 2)
            {
                num = x - AvMain.setTextColor((int)this.color, this.typeFont).getWidth(this.strShow) / 2 - this.imgIcon.frameWidth / 2;
            }
            // The icon is centred at half the font height below y, so it lines up with text drawn
            // from y.
            int num3 = AvMain.setTextColor((int)this.color, this.typeFont).getHeight() / 2;
            int frame = this.frameBegin + GameCanvas.gameTick / 3 % this.nFrame;
            this.imgIcon.drawFrame(frame, num, num2 + num3, 0, mGraphics.LEFT | mGraphics.VCENTER, g);
            AvMain.setTextColor((int)this.color, this.typeFont).drawString(g, this.strShow, num + this.imgIcon.frameWidth, num2, 0);
        }
    }

    public const sbyte Aliagn_Left_Right = 3;

    public string strShow;

    public string subStr_value;

    public sbyte color;

    public sbyte type;

    public sbyte typeFont;

    public int id;

    public int value;

    public int align;

    public int nFrame;

    public int frameBegin;

    public const sbyte TYPE_STRING = 0;

    public const sbyte TYPE_ICON = 1;

    public FrameImage imgIcon;
}
