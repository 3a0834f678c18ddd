/// <summary>
/// The character part table (data 7, saved as "charPart") and the character image table (data 13,
/// saved as "datacharImage") that the server sends and ReadMessenge hands over. Each loader takes
/// the stream of the saved copy or of the server's reply; a null stream means there is no saved
/// copy, and the table is asked from the server instead.
/// </summary>
public class CharPartInfo
{
    /// <summary>
    /// Parts by part id (the ids MainObject.setPart takes); null where no part is registered.
    /// </summary>
    public static mPart[] parts = new mPart[0];

    /// <summary>
    /// Loads the part table saved by the last download, so characters can be drawn before the
    /// server's version check. Without a saved copy the table stays as it is.
    /// </summary>
    public static void loadCharPart()
    {
        DataInputStream iss = SaveRms.loadData("charPart");
        if (iss != null)
        {
            CharPartInfo.LoadDataCharPart(iss, false);
        }
    }

    /// <summary>
    /// A count, then one record per part id from 0: the part type (mPart.head to mPart.hair), then
    /// a small image id for each of the type's slots. A record of any other type registers no
    /// part. The table replaces the old one only once every record has been read; isSave then
    /// stores its version.
    /// </summary>
    public static void LoadDataCharPart(DataInputStream iss, bool isSave)
    {
        if (iss == null)
        {
            GlobalService.gI().get_DATA(GlobalService.DATA_TYPE_CHAR_PART);
            return;
        }
        try
        {
            short num = iss.readShort();
            mPart[] array = new mPart[num];
            for (int i = 0; i < num; i++)
            {
                mPart part = new mPart(iss.readByte());
                if (part.pi == null)
                {
                    continue;
                }
                for (int j = 0; j < part.pi.Length; j++)
                {
                    part.pi[j] = new PartImage(iss.readShort());
                }
                array[i] = part;
            }
            CharPartInfo.parts = array;
            GlobalService.gI().isDownDataDone[GlobalService.DATA_TYPE_CHAR_PART] = true;
            if (isSave)
            {
                SaveRms.saveVer(GlobalService.VerCharPart, "vercharPart");
            }
        }
        catch (System.Exception ex)
        {
            mSystem.printlnErr("err LoadDataCharPart:");
            mSystem.printlnErr(ex.StackTrace);
        }
    }

    /// <summary>
    /// A count, then one record per image: its id, then x, y, width and height in its big image,
    /// which nothing draws from. Once every record has been read, isSave stores its version.
    /// </summary>
    public static void LoadDataCharImage(DataInputStream iss, bool isSave)
    {
        if (iss == null)
        {
            GlobalService.gI().get_DATA(GlobalService.DATA_TYPE_CHAR_IMAGE);
            return;
        }
        try
        {
            short num = iss.readShort();
            for (int i = 0; i < num; i++)
            {
                short id = iss.readShort();
                short x = iss.readShort();
                short y = iss.readShort();
                short w = iss.readShort();
                short h = iss.readShort();
            }
            GlobalService.gI().isDownDataDone[GlobalService.DATA_TYPE_CHAR_IMAGE] = true;
            if (isSave)
            {
                SaveRms.saveVer(GlobalService.VerCharImage, "verdatacharImage");
            }
        }
        catch (System.Exception ex)
        {
            mSystem.printlnErr("err LoadDataCharImage:");
            mSystem.printlnErr(ex.StackTrace);
        }
    }
}
