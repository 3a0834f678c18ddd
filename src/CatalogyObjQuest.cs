/*
 * Describes one quest-object catalogue entry and loads the full list from a stream into
 * MainObjQuest.VecCatalogyObjQuest, setting slot 9 of isDownDataDone when it finishes. For image
 * type 2 the constructor parses part into id_paint and nFrame_NPC; for any other type both stay 0.
 * getImage fetches an image through ObjectData.getImageAll with category 10 and the quest-object
 * hash, keyed by the id passed in rather than by any field.
 */
using System;
using java.io;
using UnityEngine;

public class CatalogyObjQuest
{
    public int nFrame_NPC;
    public MainImage getImage(short id)
	{
		MainImage mainImage = null;
		mainImage = ObjectData.getImageAll(10, (short)id, ObjectData.hashImageObjQuest);
		return mainImage;
	}
    public int idCat;

    public int timeGiaoTiep;

    public short id_paint;

    public short bigIcon;

    public string name;

    public string part;

    public sbyte img_Type;

    public sbyte typeMove;

    public string[] chat;

    public CatalogyObjQuest(short idCat, string name, short bigIcon, sbyte typeMove, sbyte img_Type, string part, string[] chat, int timeGiaoTiep)
    {
        this.idCat = (int)idCat;
        this.name = name;
        this.bigIcon = bigIcon;
        this.typeMove = typeMove;
        this.img_Type = img_Type;
        this.part = part;
        // Type 2 is IMG_TYPE_FRAME, and part is parsed only for it.
        if (this.img_Type == 2)
        {
            this.setPartString(this.part);
        }
        this.chat = chat;
        this.timeGiaoTiep = timeGiaoTiep;
    }

    /// <summary>
    /// A null stream only requests data 9. Each record holds a short id, UTF name, short big icon,
    /// byte move type, byte image type, UTF part, a byte count of UTF chat lines, then a short
    /// timeGiaoTiep widened to int. The global list is replaced only after the loop ends.
    /// </summary>
    public static void LoadDataObjQuest(DataInputStream iss, bool isSave)
    {
        try
        {
            if (iss == null)
            {
                GlobalService.gI().get_DATA(9);
            }
            else
            {
                mVector mVector = new mVector("LoadDataObjQuest");
                short num = iss.readShort();
                for (int i = 0; i < (int)num; i++)
                {
                    short idCat = iss.readShort();
                    string name = iss.readUTF();
                    short bigIcon = iss.readShort();
                    sbyte typeMove = iss.readByte();
                    sbyte imgType = iss.readByte();
                    string part = iss.readUTF();
                    sbyte b = iss.readByte();
                    string[] array = new string[(int)b];
                    for (int j = 0; j < array.Length; j++)
                    {
                        array[j] = iss.readUTF();
                    }
                    int timeGiaoTiep = (int)iss.readShort();
                    CatalogyObjQuest element = new CatalogyObjQuest(idCat, name, bigIcon, typeMove, imgType, part, array, timeGiaoTiep);
                    mVector.addElement(element);
                }
                MainObjQuest.VecCatalogyObjQuest = mVector;
                GlobalService.gI().isDownDataDone[9] = true;
                if (isSave)
                {
                    SaveRms.saveVer(GlobalService.VerObjQuest, "verdataObjQuest");
                }
            }
        }
        catch (Exception ex)
        {
            mSystem.printlnErr(ex.StackTrace);
        }
    }

    /// <summary>
    /// "5,8" gives id_paint 5 and nFrame_NPC 8, while "5" gives id_paint 5 and nFrame_NPC 1. Any
    /// values after the second are ignored.
    /// </summary>
    public void setPartString(string strPart)
    {
        if (strPart == null || strPart.Equals(string.Empty))
        {
            return;
        }
        string[] array = CRes.split(strPart, ",", 0);
        int[] array2 = new int[array.Length];
        for (int i = 0; i < array.Length; i++)
        {
            if (!array[i].Equals(string.Empty))
            {
                array2[i] = int.Parse(array[i]);
            }
        }
        if (array2.Length >= 2)
        {
            this.id_paint = (short)array2[0];
            this.nFrame_NPC = array2[1];
        }
        else
        {
            this.id_paint = (short)array2[0];
            this.nFrame_NPC = 1;
        }
    }

    public const sbyte IMG_TYPE_PART = 1;

    public const sbyte IMG_TYPE_FRAME = 2;
}
