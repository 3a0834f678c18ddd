/*
 * Daily-activity entries grouped into weeks and stored in Player.vecWeekInfo. createDailyInfo
 * fills 8 weeks with 5 placeholder days each and builds wrapped text for the info tab. getWeek and
 * getDaily look entries up by ID, and UpdCount writes progress through getDaily. gethVecItem and
 * setPosVecItem lay out an entry's reward icons in a grid of the same pitch.
 */
using System;

public class MainDailyInfo : AvMain
{
	public MainDailyInfo(short IdDay)
	{
		this.ID = IdDay;
	}

	public static void createDailyInfo()
	{
		sbyte b = 8;
		Player.vecWeekInfo = new mVector("Player.vecWeekInfo");
		for (int i = 0; i < (int)b; i++)
		{
			sbyte b2 = 5;
			// The MainWeekInfo constructor reads Lang.Date by ID, so Lang.Date needs at least 8
			// entries.
			MainWeekInfo mainWeekInfo = new MainWeekInfo((sbyte)i);
			for (int j = 0; j < (int)b2; j++)
			{
				// Day IDs restart at 0 in every week, so ID lookups resolve to week 0.
				MainDailyInfo mainDailyInfo = new MainDailyInfo((sbyte)j);
				mainDailyInfo.time = "17h30-19h";
				mainDailyInfo.name = "Đánh khỉ: " + j;
				mainDailyInfo.strContent = "aaaaa asa sdasd weqwe 13euen1oq qehqei. qweiqwej qwiei nsif.";
				mainDailyInfo.nameNPC = "son tinh";
				mainDailyInfo.typeParty = 0;
				mainDailyInfo.count = 0;
				mainDailyInfo.maxCount = 3;
				mainDailyInfo.idMap = 0;
				string text = (mainDailyInfo.nameNPC.Equals(string.Empty) ? string.Empty : (Lang.nhanquest + ": " + mainDailyInfo.nameNPC + " "));
				// The map phrase is added only when idMap is a valid index into arrMapName.
				string text2 = (mainDailyInfo.idMap >= 0 && (int)mainDailyInfo.idMap < LoadMap.arrMapName.Length) ? (Lang.at + " " + LoadMap.arrMapName[(int)mainDailyInfo.idMap] + " ") : string.Empty;
				string str = string.Concat(new string[]
				{
					mainDailyInfo.name,
					"\n",
					mainDailyInfo.time,
					"\n",
					text,
					text2,
					"\n",
					mainDailyInfo.strContent
				});
				mainDailyInfo.namepaint = mFont.pixel_white.splitFontArray(mainDailyInfo.name, MainTab.wInfo - 4);
				mainDailyInfo.contentPaint = mFont.pixel_white.splitFontArray(str, MainTab.wInfo - 4);
				mainWeekInfo.vecDailyInfo.addElement(mainDailyInfo);
				MainWeekInfo mainWeekInfo2 = mainWeekInfo;
				string text3 = mainWeekInfo2.strContent;
				// The week summary starts out null, which C# string concatenation treats as empty.
				mainWeekInfo2.strContent = text3 + mainDailyInfo.time + "\n" + mainDailyInfo.name + "\n" + text + text2 + "\n\n\n";
			}
			mainWeekInfo.contentPaint = mFont.pixel_white.splitFontArray(mainWeekInfo.strContent, MainTab.wInfo - 4);
			Player.vecWeekInfo.addElement(mainWeekInfo);
		}
	}

	public static void UpdCount(int ID, sbyte ncount)
	{
		MainDailyInfo daily = MainDailyInfo.getDaily(ID);
		if (daily != null)
		{
			daily.count = ncount;
		}
	}

	public static MainWeekInfo getWeek(int ID)
	{
		for (int i = 0; i < Player.vecWeekInfo.size(); i++)
		{
			MainWeekInfo mainWeekInfo = (MainWeekInfo)Player.vecWeekInfo.elementAt(i);
			if (mainWeekInfo.ID == ID)
			{
				return mainWeekInfo;
			}
		}
		return null;
	}

	/// <summary>
	/// Searches weeks in order and returns the first matching day, or null if none matches.
	/// </summary>
	public static MainDailyInfo getDaily(int ID)
	{
		for (int i = 0; i < Player.vecWeekInfo.size(); i++)
		{
			MainWeekInfo mainWeekInfo = (MainWeekInfo)Player.vecWeekInfo.elementAt(i);
			for (int j = 0; j < mainWeekInfo.vecDailyInfo.size(); j++)
			{
				MainDailyInfo mainDailyInfo = (MainDailyInfo)mainWeekInfo.vecDailyInfo.elementAt(j);
				if (mainDailyInfo.ID == ID)
				{
					return mainDailyInfo;
				}
			}
		}
		return null;
	}

	public int gethVecItem(int wtab, bool isPlusMaybe)
	{
		int num = 0;
		if (this.vecItem.size() > 0)
		{
			int num2 = AvMain.imgTab[4].getWidth() + 5;
			int num3 = wtab / num2;
			if (num3 <= 0)
			{
				num3 = 1;
			}
			// Rows are the item count divided by columns, rounded up. For example, 7 items at 3
			// per row gives 3 rows, each the icon height plus 5.
			int num4 = this.vecItem.size() / num3 + ((this.vecItem.size() % num3 <= 0) ? 0 : 1);
			if (num4 <= 0)
			{
				num4 = 1;
			}
			num = num4 * (AvMain.imgTab[4].getHeight() + 5);
		}
		return num;
	}

	public int[][] setPosVecItem(int x, int y, int wtab)
	{
		if (this.vecItem.size() > 0)
		{
			int num = AvMain.imgTab[4].getWidth() + 5;
			int num2 = wtab / num;
			if (num2 <= 0)
			{
				num2 = 1;
			}
			int[][] array = mSystem.new_M_Int(this.vecItem.size(), 2);
			for (int i = 0; i < array.Length; i++)
			{
				// Items fill row by row: with 3 columns, item 4 goes to column 1 of row 1. Returns
				// null when there are no items.
				array[i][0] = x + i % num2 * num;
				array[i][1] = y + i / num2 * num;
			}
			return array;
		}
		return null;
	}

	public const sbyte WEEK = 0;

	public const sbyte DAY = 1;

	public const sbyte TYPE_ALL = 0;

	public const sbyte TYPE_SOLO = 1;

	public const sbyte TYPE_PARTY = 2;

	public short ID;

	public short idMap;

	public string name;

	public string nameNPC;

	public string time;

	public string strContent;

	public sbyte typeParty;

	public sbyte count;

	public sbyte maxCount;

	public string datepaint;

	public string[] namepaint;

	public string[] contentPaint;

	public mVector vecItem = new mVector("vecItem");
}
