/*
 * MainClan holds one clan's header data and its member, chat and history lists. Its static helpers
 * work on the local player's clan through GameScreen.player.clan and return null or do nothing
 * when that clan is null. Rank levels are the LEVEL_ constants from -1 to 3, and getCaptionClan
 * maps each to a localized title. The two sorts reorder vecMem in place, one by dedication points
 * and one by rank level.
 */
using System;

public class MainClan
{
	public const sbyte LEVEL_SYSTEM = -1;

	public const sbyte LEVEL_TOCTRUONG = 0;

	public const sbyte LEVEL_TOCPHO = 1;

	public const sbyte LEVEL_TRUONGLAO = 2;

	public const sbyte LEVEL_CHIENSI = 3;

	public string name;

	public string shortName;

	public int level;

	public int xp;

	public int maxXp;

	public int rank;

	public int dedicationPoint;

	public int ID;

	public int numMem;

	public int maxNumMem;

	public string slogan = string.Empty;

	/// <summary>
	/// Starts at -1, the same value as LEVEL_SYSTEM.
	/// </summary>
	public sbyte levelInClan = -1;

	public sbyte colorName = 1;

	public mVector vecMem = new global::mVector();

	public mVector vecChat = new global::mVector();

	public mVector vecHistory = new global::mVector();

	public MainClan()
	{
	}

	public MainClan(int ID, string name, string shortName, sbyte colorName)
	{
		this.ID = ID;
		this.name = name;
		this.shortName = shortName;
		this.colorName = colorName;
	}

	public void setData(string slogan, short level, int xp, int maxXP, short numMem, short maxNumMem, int rank)
	{
		this.slogan = slogan;
		this.level = level;
		this.xp = xp;
		maxXp = maxXP;
		this.numMem = numMem;
		this.maxNumMem = maxNumMem;
		this.rank = rank;
	}

	public void setColorName(sbyte color)
	{
		colorName = color;
	}

	public static void UpdateRankMe(sbyte level)
	{
		Player.levelMe_InClan = level;
	}

	/// <summary>
	/// Selection sort, highest dedicationPoint first. Each pass scans from the end for the largest
	/// value and swaps it into slot i. Ties go to the entry found first from the end, so points 5,
	/// 9a, 9b become 9b, 9a, 5. A null entry is never chosen.
	/// </summary>
	public void sortVecMem_dedicationPoint()
	{
		int num = vecMem.size();
		for (int i = 0; i < num - 1; i++)
		{
			int num2 = i;
			for (int num3 = num - 1; num3 > i; num3--)
			{
				InfoMemList infoMemList = (InfoMemList)vecMem.elementAt(num2);
				InfoMemList infoMemList2 = (InfoMemList)vecMem.elementAt(num3);
				if (infoMemList2 != null && infoMemList != null && infoMemList2.clan_dedicationPoint > infoMemList.clan_dedicationPoint)
				{
					num2 = num3;
				}
			}
			if (num2 != i)
			{
				CRes.swapIndexVec(vecMem, i, num2);
			}
		}
	}

	/// <summary>
	/// Bubble sort by lvInClan in ascending order, so level 0 comes first. Only a strictly greater
	/// value swaps, so equal levels keep their order, and pairs that include a null stay in place.
	/// </summary>
	public void sortVecMem_lvInClan()
	{
		int num = vecMem.size();
		for (int i = 0; i < num; i++)
		{
			for (int j = 1; j < num - i; j++)
			{
				InfoMemList infoMemList = (InfoMemList)vecMem.elementAt(j - 1);
				InfoMemList infoMemList2 = (InfoMemList)vecMem.elementAt(j);
				if (infoMemList != null && infoMemList2 != null && infoMemList.lvInClan > infoMemList2.lvInClan)
				{
					CRes.swapIndexVec(vecMem, j - 1, j);
				}
			}
		}
	}

	/// <summary>
	/// An entry whose id is -1 never matches, so a search for -1 returns null.
	/// </summary>
	public static InfoMemList getMemInCLan(int Id)
	{
		if (GameScreen.player.clan == null)
		{
			return null;
		}
		for (int i = 0; i < GameScreen.player.clan.vecMem.size(); i++)
		{
			InfoMemList infoMemList = (InfoMemList)GameScreen.player.clan.vecMem.elementAt(i);
			if (infoMemList.id != -1 && infoMemList.id == Id)
			{
				return infoMemList;
			}
		}
		return null;
	}

	public static InfoMemList getMemInCLan(string name)
	{
		if (GameScreen.player.clan == null)
		{
			return null;
		}
		for (int i = 0; i < GameScreen.player.clan.vecMem.size(); i++)
		{
			InfoMemList infoMemList = (InfoMemList)GameScreen.player.clan.vecMem.elementAt(i);
			if (name.CompareTo(infoMemList.name) == 0)
			{
				return infoMemList;
			}
		}
		return null;
	}

	/// <summary>
	/// Removes only the first member with that name.
	/// </summary>
	public static void getRemoveMemInCLan(string name)
	{
		if (GameScreen.player.clan == null)
		{
			return;
		}
		for (int i = 0; i < GameScreen.player.clan.vecMem.size(); i++)
		{
			InfoMemList infoMemList = (InfoMemList)GameScreen.player.clan.vecMem.elementAt(i);
			if (infoMemList.name.CompareTo(name) == 0)
			{
				GameScreen.player.clan.vecMem.removeElementAt(i);
				break;
			}
		}
	}

	/// <summary>
	/// Returns the first member with rank level 0, or null if there is none.
	/// </summary>
	public InfoMemList getOwnerInCLan()
	{
		for (int i = 0; i < vecMem.size(); i++)
		{
			InfoMemList infoMemList = (InfoMemList)vecMem.elementAt(i);
			if (infoMemList.lvInClan == 0)
			{
				return infoMemList;
			}
		}
		return null;
	}

	/// <summary>
	/// Levels outside -1 to 3 return an empty string.
	/// </summary>
	public static string getCaptionClan(sbyte lv)
	{
		if (lv == 0)
		{
			return Lang.clan_toctruong;
		}
		if (lv == 1)
		{
			return Lang.clan_tocpho;
		}
		if (lv == 2)
		{
			return Lang.clan_truonglao;
		}
		if (lv == -1)
		{
			return Lang.system;
		}
		if (lv == 3)
		{
			return Lang.clan_chiensi;
		}
		return string.Empty;
	}
}
