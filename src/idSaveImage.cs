/// <summary>
/// Holds raw image bytes keyed either by a numeric id or by a path; the path constructor sets id to
/// -1.
/// </summary>
public class idSaveImage
{
    public short id;

    public string path;

    public sbyte[] mbytImage;

    public idSaveImage(short id, sbyte[] msbyte)
    {
        this.id = id;
        this.mbytImage = msbyte;
    }

    public idSaveImage(string path, sbyte[] msbyte)
    {
        this.id = -1;
        this.path = path;
        this.mbytImage = msbyte;
    }
}
