/// <summary>
/// Lang subclass; calling loadLangEng leaves every Lang field unchanged.
/// </summary>
public class LangEng : Lang
{
	public static void loadLangEng()
	{
	}
}
