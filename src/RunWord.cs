/// <summary>
/// Typewriter text for a dialog panel: the text is wrapped into lines, and updateDlg reveals it one
/// character per frame, line after line.
/// </summary>
public class RunWord
{
    private string[] lines = new string[0];

    private mFont font;

    private int x;

    private int y;

    private int align;

    /// <summary>
    /// Characters shown so far, counted over all lines.
    /// </summary>
    private int nShow;

    private int nTotal;

    /// <summary>
    /// Starts a new text: it is wrapped to w less a 10 pixel margin on each side, and painting
    /// begins at x, y with the given mFont align. Nothing is shown until updateDlg runs.
    /// </summary>
    public void startDialogChain(string text, int align, int x, int y, int w, mFont font)
    {
        this.font = font;
        this.align = align;
        this.x = x;
        this.y = y;
        this.lines = font.splitFontArray(text, w - 20);
        this.nTotal = 0;
        for (int i = 0; i < this.lines.Length; i++)
        {
            this.nTotal += this.lines[i].Length;
        }
        this.nShow = 0;
    }

    public void updateDlg()
    {
        if (this.nShow < this.nTotal)
        {
            this.nShow++;
        }
    }

    /// <summary>
    /// Draws the revealed part of each line, GameCanvas.hText apart, moved down by dy.
    /// </summary>
    public void paintText(mGraphics g, int dy)
    {
        int left = this.nShow;
        for (int i = 0; i < this.lines.Length && left > 0; i++)
        {
            string line = this.lines[i];
            if (left < line.Length)
            {
                line = line.Substring(0, left);
            }
            this.font.drawString(g, line, this.x, this.y + dy + i * GameCanvas.hText, this.align);
            left -= line.Length;
        }
    }
}
