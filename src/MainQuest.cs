/// <summary>
/// One quest of the player's quest list (Player.vecQuest), as ReadMessenge.list_quest fills it
/// from the server. statusQuest 0 can be received, 1 is in progress, 2 is done and waits at its
/// end NPC, -1 is finished. typeMainSub is the quest's kind: 1 is a main quest, 3 an achievement.
/// </summary>
public class MainQuest
{
    public short ID;

    public string name;

    public string[] namepaint;

    public sbyte colorName;

    public sbyte typeMainSub;

    public sbyte typeActionQuest;

    public sbyte statusQuest;

    /// <summary>
    /// The NPC that gives the quest, or that takes it back once it is done. Ids from 100000000 up
    /// name no real NPC (isNPC false).
    /// </summary>
    public int idNPC;

    public int idNPC_End;

    public bool isNPC;

    public string nameNPC;

    public short idMap;

    public string strTalk;

    public string strContent;

    public string strNhacNho;

    public string str_Recontent;

    public string[] contentPaint;

    /// <summary>
    /// Rewards the quest gives for sure (MainItem, Potion or Item).
    /// </summary>
    public mVector vecItem = new mVector("MainQuest vecItem");

    /// <summary>
    /// Rewards the quest may give.
    /// </summary>
    public mVector vecMaybeItem = new mVector("MainQuest vecMaybeItem");

    public MainQuest(int ID)
    {
        this.ID = (short)ID;
    }

    /// <summary>
    /// The quest with this id in Player.vecQuest, or null.
    /// </summary>
    public static MainQuest getQuest(int id)
    {
        for (int i = 0; i < Player.vecQuest.size(); i++)
        {
            MainQuest quest = (MainQuest)Player.vecQuest.elementAt(i);
            if (quest != null && quest.ID == id)
            {
                return quest;
            }
        }
        return null;
    }

    /// <summary>
    /// Makes this the player's current quest, taken at NPC idNPC, and asks the server to give it
    /// (quest action QUEST_RECEIVE).
    /// </summary>
    public void beginQuest(int idNPC)
    {
        Player.curQuest = this;
        Player.idNPCQuestCur = (short)idNPC;
        GlobalService.gI().quest(ReadMessenge.QUEST_RECEIVE, this.ID);
    }

    public bool isAchievementQuest()
    {
        return this.typeMainSub == 3;
    }

    /// <summary>
    /// Name colour (an AvMain.setTextColor id) by kind: yellow (5) for main quests, blue (4) for
    /// achievements, green (1) for the others.
    /// </summary>
    public void setColorName()
    {
        if (this.typeMainSub == 1)
        {
            this.colorName = 5;
        }
        else if (this.isAchievementQuest())
        {
            this.colorName = 4;
        }
        else
        {
            this.colorName = 1;
        }
    }

    /// <summary>
    /// Frame of AvMain.fraCorner that marks the quest in the quest tab (main quests have their
    /// own corner image): 0 once the quest is done and waits at its end NPC, 2 otherwise.
    /// </summary>
    public int setColorIcon()
    {
        if (this.statusQuest == 2)
        {
            return 0;
        }
        return 2;
    }

    /// <summary>
    /// Commands of the quest tab for this quest: a quest in progress or done can be cancelled
    /// (Tab_Quest.cmdHuy); other quests have none (null).
    /// </summary>
    public mVector getActionInven()
    {
        if (this.statusQuest != 1 && this.statusQuest != 2)
        {
            return null;
        }
        mVector vecCmd = new mVector("MainQuest getActionInven");
        vecCmd.addElement(Tab_Quest.cmdHuy);
        return vecCmd;
    }

    /// <summary>
    /// Height of the reward grid in a panel wtab wide, 0 without rewards. With isPlusMaybe it also
    /// counts what MainTab.paintInfo draws under it for the possible rewards: a text line, 5
    /// pixels, then their grid.
    /// </summary>
    public int gethVecItem(int wtab, bool isPlusMaybe)
    {
        int h = MainQuest.getHGrid(this.vecItem, wtab);
        if (isPlusMaybe && this.vecMaybeItem.size() > 0)
        {
            h += GameCanvas.hText + 5 + MainQuest.getHGrid(this.vecMaybeItem, wtab);
        }
        return h;
    }

    /// <summary>
    /// Top-left corner of each reward cell, the grid starting at (x, y); null without rewards.
    /// </summary>
    public int[][] setPosVecItem(int x, int y, int wtab)
    {
        return MainQuest.getPosGrid(this.vecItem, x, y, wtab);
    }

    public int[][] setPosVecMaybeItem(int x, int y, int wtab)
    {
        return MainQuest.getPosGrid(this.vecMaybeItem, x, y, wtab);
    }

    /// <summary>
    /// Cells are the imgTab[4] box plus 5 pixels, as many to a row as fit in wtab (at least one).
    /// </summary>
    private static int getHGrid(mVector vec, int wtab)
    {
        if (vec.size() <= 0)
        {
            return 0;
        }
        int nw = wtab / (AvMain.imgTab[4].getWidth() + 5);
        if (nw <= 0)
        {
            nw = 1;
        }
        int nh = vec.size() / nw + ((vec.size() % nw <= 0) ? 0 : 1);
        return nh * (AvMain.imgTab[4].getHeight() + 5);
    }

    private static int[][] getPosGrid(mVector vec, int x, int y, int wtab)
    {
        if (vec.size() <= 0)
        {
            return null;
        }
        int cell = AvMain.imgTab[4].getWidth() + 5;
        int nw = wtab / cell;
        if (nw <= 0)
        {
            nw = 1;
        }
        int[][] pos = mSystem.new_M_Int(vec.size(), 2);
        for (int i = 0; i < pos.Length; i++)
        {
            pos[i][0] = x + i % nw * cell;
            pos[i][1] = y + i / nw * cell;
        }
        return pos;
    }
}
