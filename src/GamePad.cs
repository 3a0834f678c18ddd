using System;

/// <summary>
/// The on-screen analog pad of touch devices: a base (imgAnalog1) of radius R centred on (xC, yC)
/// in the bottom left corner, and a knob (imgAnalog2) that follows the finger within the base.
/// Pushing the knob past a third of R sideways walks the player that way; pushing it up past half
/// of R jumps or climbs, down past half of R goes down.
/// </summary>
public class GamePad
{
    public static mImage imgAnalog1;

    public static mImage imgAnalog2;

    public int xC;

    public int yC;

    public int R;

    /// <summary>
    /// Knob offset from the centre.
    /// </summary>
    private int dxKnob;

    private int dyKnob;

    private bool isDrag;

    /// <summary>
    /// Reads the pointer and moves the player. A drag starts with a press on the base and goes on
    /// wherever the finger goes until it is lifted; the knob then goes back to the centre.
    /// </summary>
    public void update(int index)
    {
        this.setPos();
        if (!GameCanvas.isPointerDown[index])
        {
            this.isDrag = false;
            this.dxKnob = 0;
            this.dyKnob = 0;
            return;
        }
        if (!this.isDrag)
        {
            if (!GameCanvas.isPoint(this.xC - this.R, this.yC - this.R, 2 * this.R, 2 * this.R, index))
            {
                return;
            }
            this.isDrag = true;
        }
        int dx = GameCanvas.px[index] - this.xC;
        int dy = GameCanvas.py[index] - this.yC;
        int distance = (int)Math.Sqrt(dx * dx + dy * dy);
        if (distance > this.R)
        {
            dx = dx * this.R / distance;
            dy = dy * this.R / distance;
        }
        this.dxKnob = dx;
        this.dyKnob = dy;
        if (GameScreen.player == null)
        {
            return;
        }
        if (dx < -this.R / 3)
        {
            GameScreen.player.update_moveLeft();
        }
        else if (dx > this.R / 3)
        {
            GameScreen.player.update_moveRight();
        }
        if (dy < -this.R / 2)
        {
            GameScreen.player.update_moveUp();
        }
        else if (dy > this.R / 2)
        {
            GameScreen.player.update_moveDown();
        }
    }

    public void paint(mGraphics g)
    {
        this.setPos();
        g.drawImage(GamePad.imgAnalog1, this.xC, this.yC, mGraphics.HCENTER | mGraphics.VCENTER);
        g.drawImage(GamePad.imgAnalog2, this.xC + this.dxKnob, this.yC + this.dyKnob, mGraphics.HCENTER | mGraphics.VCENTER);
    }

    /// <summary>
    /// The base's size and place follow its picture and the screen height.
    /// </summary>
    private void setPos()
    {
        this.R = GamePad.imgAnalog1.getWidth() / 2;
        this.xC = this.R + 15;
        this.yC = MotherCanvas.h - this.R - 15;
    }
}
