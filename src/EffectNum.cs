/// <summary>
/// A number that pops up over an object (damage, healing, mana, money) and floats upward for
/// about a second before it goes. typeColor picks the font: 1 damage to others, 5 damage to the
/// local character, 3 healing, 2 mana, 4 money; anything else white. An image frame, when given,
/// is drawn just left of the text.
/// </summary>
public class EffectNum : MainEffect
{
    /// <summary>
    /// Updates the number lives.
    /// </summary>
    private const int LIFE = 25;

    /// <summary>
    /// It rises 2 pixels an update for this many updates, then 1 pixel an update.
    /// </summary>
    private const int RISE_FAST = 8;

    private string content;

    private mFont font;

    private FrameImage fraImage;

    private int frameImage;

    public EffectNum(string content, int x, int y, int typeColor)
    {
        this.content = content;
        this.x = x;
        this.y = y;
        this.font = EffectNum.getFont(typeColor);
    }

    public EffectNum(string content, int x, int y, int typeColor, FrameImage fra, int frame) : this(content, x, y, typeColor)
    {
        this.fraImage = fra;
        this.frameImage = frame;
    }

    private static mFont getFont(int typeColor)
    {
        switch (typeColor)
        {
            case 1:
                return mFont.num_dame_yellow;
            case 5:
                return mFont.num_dame_red_2;
            case 2:
                return mFont.tahoma_7b_blue;
            case 3:
                return mFont.tahoma_7b_green;
            case 4:
                return mFont.tahoma_7b_yellow;
            default:
                return mFont.tahoma_7b_white;
        }
    }

    public override void update()
    {
        this.f++;
        this.y -= this.f < EffectNum.RISE_FAST ? 2 : 1;
        if (this.f > EffectNum.LIFE)
        {
            this.removeEff();
        }
    }

    public override void paint(mGraphics g)
    {
        this.font.drawString(g, this.content, this.x, this.y, mFont.CENTER);
        if (this.fraImage != null)
        {
            this.fraImage.drawFrame(this.frameImage, this.x - this.font.getWidth(this.content) / 2 - 1, this.y + this.font.getHeight() / 2, 0, mGraphics.RIGHT | mGraphics.VCENTER, g);
        }
    }
}
