/// <summary>
/// State of the dungeon (phu ban) the player is in, as ReadMessenge.phuban_Info receives it, kept
/// in PaintInfoGameScreen.phuban_Info. type_PB is a ReadMessenge.PHUBAN_TYPE_* value: types 1 and
/// 2 are two teams racing for points (type 2 also counts each team's lives), type 3 runs against a
/// clock. Each update names its dungeon type and is ignored for another one.
/// </summary>
public class InfoPhuBan
{
    /// <summary>
    /// Team colours, as AvMain.setTextColor ids: the owner team (the updateOwner value) is blue,
    /// the other red.
    /// </summary>
    private const int COLOR_OWNER = 4;

    private const int COLOR_OTHER = 6;

    public int type_PB;

    /// <summary>
    /// The map the dungeon is played on (LoadMap.mapPhuBang).
    /// </summary>
    public short idmapPaint;

    public string nameTeam1 = string.Empty;

    public string nameTeam2 = string.Empty;

    public int pointTeam1;

    public int pointTeam2;

    /// <summary>
    /// The score that fills a team's half of the bar.
    /// </summary>
    public int maxPoint;

    public int color_1 = COLOR_OTHER;

    public int color_2 = COLOR_OTHER;

    public int lifeTeam1;

    public int lifeTeam2;

    public int maxLife;

    /// <summary>
    /// The countdown: timeSecond seconds from timeStart (mSystem.currentTimeMillis).
    /// </summary>
    public long timeStart;

    public int timeSecond;

    /// <summary>
    /// The seconds that fill the whole time bar.
    /// </summary>
    public int maxtimeSecond;

    /// <summary>
    /// The seconds still left of the countdown, kept by updateSecond.
    /// </summary>
    public int timepaintSecond;

    /// <summary>
    /// Ranking of the dungeon's players (InfoMemList), as the server sends it.
    /// </summary>
    public mVector vecInfo = new mVector("InfoPhuBan vecInfo");

    /// <summary>
    /// A dungeon against the clock: timeSecond seconds left of maxtimeSecond.
    /// </summary>
    public InfoPhuBan(int type_PB, short idmap, short timeSecond, short maxtimeSecond)
    {
        this.type_PB = type_PB;
        this.idmapPaint = idmap;
        this.maxtimeSecond = maxtimeSecond;
        this.updateTime(type_PB, timeSecond);
    }

    /// <summary>
    /// A dungeon of two teams; idOwner (1 or 2) is the owner team, see updateOwner.
    /// </summary>
    public InfoPhuBan(int type_PB, short idmap, string nameTeam1, string nameTeam2, int maxPoint, short idOwner)
    {
        this.type_PB = type_PB;
        this.idmapPaint = idmap;
        this.nameTeam1 = nameTeam1;
        this.nameTeam2 = nameTeam2;
        this.maxPoint = maxPoint;
        this.timeStart = mSystem.currentTimeMillis();
        this.updateOwner(type_PB, (sbyte)idOwner);
    }

    public void updatePoint(int type_PB, int pointTeam1, int pointTeam2)
    {
        if (type_PB != this.type_PB)
        {
            return;
        }
        this.pointTeam1 = pointTeam1;
        this.pointTeam2 = pointTeam2;
    }

    public void updateLife(int type_PB, int lifeTeam1, int lifeTeam2)
    {
        if (type_PB != this.type_PB)
        {
            return;
        }
        this.lifeTeam1 = lifeTeam1;
        this.lifeTeam2 = lifeTeam2;
    }

    /// <summary>
    /// Team teamOwner (1 or 2) is painted blue, the other one red; any other value paints both
    /// red.
    /// </summary>
    public void updateOwner(int type_PB, sbyte teamOwner)
    {
        if (type_PB != this.type_PB)
        {
            return;
        }
        this.color_1 = (teamOwner == 1) ? COLOR_OWNER : COLOR_OTHER;
        this.color_2 = (teamOwner == 2) ? COLOR_OWNER : COLOR_OTHER;
    }

    /// <summary>
    /// The clock now shows second seconds left, counting down from now.
    /// </summary>
    public void updateTime(int type_PB, short second)
    {
        if (type_PB != this.type_PB)
        {
            return;
        }
        this.timeStart = mSystem.currentTimeMillis();
        this.timeSecond = second;
        this.timepaintSecond = second;
    }

    /// <summary>
    /// Called every frame while the time bar shows: timepaintSecond becomes the seconds left.
    /// </summary>
    public void updateSecond()
    {
        int left = this.timeSecond - (int)((mSystem.currentTimeMillis() - this.timeStart) / 1000L);
        this.timepaintSecond = (left > 0) ? left : 0;
    }

    /// <summary>
    /// Sorts vecInfo by rank: with order 1 (as the server's ranking is shown) the best rank, the
    /// lowest number, comes first; with any other order the last comes first. Players of equal
    /// rank keep their order.
    /// </summary>
    public void sortVecMem_Rank(int order)
    {
        int n = this.vecInfo.size();
        for (int i = 0; i < n; i++)
        {
            for (int j = 1; j < n - i; j++)
            {
                InfoMemList a = (InfoMemList)this.vecInfo.elementAt(j - 1);
                InfoMemList b = (InfoMemList)this.vecInfo.elementAt(j);
                if (a != null && b != null && ((order == 1) ? (a.rank > b.rank) : (a.rank < b.rank)))
                {
                    CRes.swapIndexVec(this.vecInfo, j - 1, j);
                }
            }
        }
    }
}
