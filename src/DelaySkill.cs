/// <summary>
/// Tracks and draws the cooldown overlay of one skill slot. value is the remaining cooldown,
/// compared against limit; getDelay keeps one instance per slot index in Player.delaySkill,
/// creating it in an idle state when absent. paint draws a shrinking frame and a countdown while
/// value is positive, and a brief fill while value is between -150 and 0.
/// </summary>
public class DelaySkill
{
    public sbyte typeSkill;
    public long timebegin;
    public int value;
    public int limit;

    public DelaySkill()
    {
    }

    public void paint(mGraphics g, int x, int y, int w)
    {
        FrameImage frameImage = AvMain.fraDelay;
        if (w > 32)
        {
            w = 32;
        }
        if (w <= 24)
        {
            frameImage = AvMain.fraDelay2;
        }
        if (this.limit > 0)
        {
            if (this.value > 0)
            {
                // Picks a frame from value's share of limit. For limit 5000, value 3000 gives 4 -
                // 3 = 1, while value 5000 gives -1 and draws no frame.
                int num = 4 - this.value / System.Math.Max(1, this.limit / 5);
                if (num >= 0 && num <= 5)
                {
                    g.drawRegion(frameImage.imgFrame, frameImage.frameWidth / 2 - w / 2, frameImage.frameWidth / 2 - w / 2 + num * frameImage.frameHeight, w, w, 0, x, y, 0);
                }
                int num2 = this.value / 1000;
                string text = string.Empty;
                if (num2 == 0)
                {
                    // Below 1000, shows tenths: value 750 shows "0.7", while 3400 shows "3".
                    text = "0." + this.value % 1000 / 100;
                }
                else
                {
                    text = string.Empty + num2;
                }
                int num3 = GameCanvas.isTouchNoOrPC() ? (-8) : (w - 1);
                mFont.small_white.drawString(g, text, x + w / 2, y + num3, 2);
            }
            else if (this.value > -150)
            {
                g.setColor(15658700);
                g.fillRoundRect(x + 1, y + 1, w - 2, w - 2, 4, 4);
            }
        }
    }

    public bool isCoolDown()
    {
        return this.value <= 0;
    }

    public static DelaySkill getDelay(int index)
    {
        DelaySkill delaySkill = (DelaySkill)Player.delaySkill.get(string.Empty + index);
        // A new entry starts at -150, just outside paint's fill range, so it draws nothing and
        // counts as cooled down.
        if (delaySkill == null)
        {
            delaySkill = new DelaySkill();
            delaySkill.value = -150;
            delaySkill.limit = 0;
            delaySkill.timebegin = GameCanvas.timeNow;
            Player.delaySkill.put(string.Empty + index, delaySkill);
        }
        return delaySkill;
    }
}
