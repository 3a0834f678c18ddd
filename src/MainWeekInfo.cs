/// <summary>
/// One week of daily entries, named from Lang.Date at the week's ID.
/// </summary>
public class MainWeekInfo
{
	public MainWeekInfo(short IdWeek)
	{
		this.ID = IdWeek;
		this.name = Lang.Date[(int)this.ID];
	}

	public short ID;

	public string name;

	public string strContent;

	public string[] contentPaint;

	public mVector vecDailyInfo = new mVector("vecDailyInfo");
}
