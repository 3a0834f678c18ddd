/// <summary>
/// Holds the displayed data for one clan member or listed player: stats, clan rank and points,
/// battle-field score, name colour and appearance. The update methods overwrite groups of fields
/// from separate data sources, and updateChar builds a MainObject that the chat rows paint beside
/// event messages. isMe flags the local player, and each entry owns its own chat vector and
/// notification flag.
/// </summary>
public class InfoMemList
{
    private int x;
    private int y;
    public int id;
    public int hp;
    public int maxhp;
    public int rank;
    public string name = string.Empty;
    public int clan_dedicationPoint;
    public int maxclan_dedicationPoint;
    public sbyte lvInClan;
    public sbyte typeOnline = -1;
    public short lv;
    public short head;
    public short hair;
    public short hat;
    public short body;
    public short weapon;
    public bool isMe;
    public mVector vecChat = new mVector("vecChat InfoMemList");
    public bool isNotiChat;
    public MainObject charShow;
    public int chientruong_point;
    public int color_name;

    public InfoMemList(int id)
    {
        this.id = id;
        // lv stays -1 until updateDataClan or updateHP supplies a level.
        this.lv = -1;
        // The null check lets entries be created before the local player exists; isMe then stays
        // false.
        if (GameScreen.player != null && id == GameScreen.player.ID)
        {
            this.isMe = true;
        }
    }

    public void setNotiChat(bool iss)
    {
        this.isNotiChat = iss;
    }

    public void updateDataChat_InfoChienTruong(string name, sbyte color_name, int chientruong_point, short rank)
    {
        this.name = name;
        this.color_name = (int)color_name;
        this.chientruong_point = chientruong_point;
        this.rank = rank;
    }

    public void updateDataClan(string name, short lv, sbyte lvInClan, int clan_dedicationPoint, int maxclan_dedicationPoint)
    {
        this.name = name;
        this.lv = lv;
        this.lvInClan = lvInClan;
        this.clan_dedicationPoint = clan_dedicationPoint;
        this.maxclan_dedicationPoint = maxclan_dedicationPoint;
    }

    public void updateHP(int hp, int maxhp, short lv)
    {
        this.hp = hp;
        this.maxhp = maxhp;
        this.lv = lv;
    }

    public void updateChar(short head, short cloak, short body, short weapon, short hat, short hair)
    {
        // Replaces charShow with a new object on every call rather than updating the existing one.
        this.charShow = new MainObject();
        this.charShow.head = head;
        this.charShow.cloak = cloak;
        this.charShow.body = body;
        this.charShow.weapon = weapon;
        this.charShow.hat = hat;
        this.charShow.hair = hair;
    }
}
