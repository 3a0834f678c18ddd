/// <summary>
/// A plain record for item attribute data filled by four constructors: type with id and value, id
/// and value alone, id with three values, or a definition with name, zip_name, color and
/// is_percent. Fields a constructor does not set keep their defaults.
/// </summary>
public class MainInfoItem
{
	public short id;

	public short value;

	public short value1;

	public short value2;

	public string name;

	public string zip_name;

	public sbyte color;

	public sbyte is_percent;

	public sbyte typeAff;

	public MainInfoItem(sbyte typeAff, short id, short value)
	{
		this.typeAff = typeAff;
		this.id = id;
		this.value = value;
	}

	public MainInfoItem(short id, short value)
	{
		this.id = id;
		this.value = value;
	}

	public MainInfoItem(short id, short value, short value1, short value2)
	{
		this.id = id;
		this.value = value;
		this.value1 = value1;
		this.value2 = value2;
	}

	public MainInfoItem(sbyte id, string name, string zip_name, sbyte color, sbyte is_percent)
	{
		this.id = id;
		this.name = name;
		this.zip_name = zip_name;
		this.color = color;
		this.is_percent = is_percent;
	}
}
