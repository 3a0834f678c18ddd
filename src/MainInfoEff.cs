/// <summary>
/// Holds one effect entry, either as a named definition with color and percent or as an id with
/// rate and time; idInfoEff returns the index of an id in MainItem.mNameEff, or -1.
/// </summary>
public class MainInfoEff
{
	public short id;

	public short time;

	public short rate;

	public string name;

	public sbyte color;

	public sbyte percent;

	public MainInfoEff(short id, string name, sbyte color, sbyte percent)
	{
		this.id = id;
		this.name = name;
		this.color = color;
		this.percent = percent;
	}

	public MainInfoEff(short id, short rate, short time)
	{
		this.id = id;
		this.rate = rate;
		this.time = time;
	}

	public static int idInfoEff(int id)
	{
		for (int i = 0; i < MainItem.mNameEff.Length; i++)
		{
			if (MainItem.mNameEff[i].id == id)
			{
				return i;
			}
		}
		return -1;
	}
}
