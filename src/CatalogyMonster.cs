/*
 * Describes one monster catalogue entry and loads the full list of them from a data stream.
 * LoadDataMon reads each record, turns its four resistance bytes into a vector of Points, and
 * builds entries whose constructor calls setPartString to take id_paint from the first number in
 * part. The finished list replaces MainObject.VecCatalogyMonSter and sets slot 4 of
 * isDownDataDone. The static tables are frame sequences for each movement type: get_mAcMon picks
 * one by type value, and nFrame_Mon gives the frame count for the same value, which matches the
 * table that type maps to.
 */
using System;
using java.io;

public class CatalogyMonster
{
    /// <summary>
    /// Maps a type value to one of the shared static tables; the literals are the MonsterXxx
    /// constants below, so 4 is MonsterFly_3fr and 8 is MonsterDontMove_Tree. Any value outside 0
    /// to 10 falls through to mAcMon_4fr, the same table used for 0, 1, 2 and 10. The arrays are
    /// returned by reference, so writing into one changes it for every later caller.
    /// </summary>
    public static sbyte[][] get_mAcMon(sbyte type)
    {
        if (type == 4)
        {
            return CatalogyMonster.mAcMon_3fr;
        }
        if (type == 10 || type == 0 || type == 1 || type == 2)
        {
            return CatalogyMonster.mAcMon_4fr;
        }
        if (type == 3)
        {
            return CatalogyMonster.mAcMon_6fr;
        }
        if (type == 5)
        {
            return CatalogyMonster.mAcMon_7fr;
        }
        if (type == 7)
        {
            return CatalogyMonster.mAcMon_8fr;
        }
        if (type == 6)
        {
            return CatalogyMonster.mAcMon_5fr;
        }
        if (type == 8)
        {
            return CatalogyMonster.mAcMon_DontMove_Tree;
        }
        if (type == 9)
        {
            return CatalogyMonster.mAcMon_6fr_2fAtk;
        }
        return CatalogyMonster.mAcMon_4fr;
    }

    /// <summary>
    /// Widens idCat to int and stores the other arguments as given. setPartString runs last because
    /// it reads part, and it leaves id_paint at 0 when part is null or empty. The vecResist
    /// argument replaces the empty vector the field starts with.
    /// </summary>
    public CatalogyMonster(short idCat, string name, sbyte img_Type, string part, sbyte typeBoss, sbyte typeMove, int maxHp, short level, mVector vecResist)
    {
        this.idCat = (int)idCat;
        this.name = name;
        this.img_Type = img_Type;
        this.part = part;
        this.typeBoss = typeBoss;
        this.typeMove = typeMove;
        this.maxHp = maxHp;
        this.level = level;
        this.vecResist = vecResist;
        this.setPartString(this.part);
    }

    /// <summary>
    /// The constructor never assigns imginfo, so it must be filled before this is called; frame
    /// indexes the array directly, with no range check.
    /// </summary>
    public ImageInfo getImgInfo(sbyte frame)
    {
        return this.imginfo[(int)frame];
    }

    /// <summary>
    /// Each type value from 0 to 10 is accepted by exactly one of these five checks; 10 counts only
    /// as a fish, never as a flyer or walker, and values outside that range pass none of them.
    /// </summary>
    public static bool isMon_Fish(sbyte type)
    {
        return type == 10;
    }

    public static bool isMon_Fly(sbyte type)
    {
        return type == 2 || type == 4;
    }

    public static bool isMon_Walk(sbyte type)
    {
        return type == 1 || type == 3 || type == 5 || type == 6 || type == 7 || type == 9;
    }

    public static bool isMon_DontMove(sbyte type)
    {
        return type == 0;
    }

    public static bool isMon_DontMove_Tree(sbyte type)
    {
        return type == 8;
    }

    /// <summary>
    /// A null stream only calls get_DATA(4) and reads nothing. Otherwise the stream holds a short
    /// count, then for each record: short id, UTF name, byte image type, UTF part, byte boss type,
    /// byte move type, int max HP, short level and four resistance bytes, read in exactly this
    /// order.
    /// </summary>
    public static void LoadDataMon(DataInputStream iss, bool isSave)
    {
        try
        {
            if (iss == null)
            {
                GlobalService.gI().get_DATA(4);
            }
            else
            {
                // Entries collect in a new vector that replaces MainObject.VecCatalogyMonSter only
                // after every record is read, so an exception part-way through leaves the previous
                // list and the done flag unchanged.
                mVector mVector = new mVector("LoadDataMon");
                short num = iss.readShort();
                for (int i = 0; i < (int)num; i++)
                {
                    short idCat = iss.readShort();
                    string name = iss.readUTF();
                    sbyte imgType = iss.readByte();
                    string part = iss.readUTF();
                    sbyte typeBoss = iss.readByte();
                    sbyte typeMove = iss.readByte();
                    int maxHp = iss.readInt();
                    short level = iss.readShort();
                    mVector mVector2 = new mVector();
                    // Each positive byte adds a Point whose frame is that byte's position, so
                    // bytes 3, 0, 0, 1 give two Points with frames 0 and 3. A zero or negative
                    // byte adds nothing, and the size of the byte is not kept.
                    sbyte b = iss.readByte();
                    sbyte b2 = iss.readByte();
                    sbyte b3 = iss.readByte();
                    sbyte b4 = iss.readByte();
                    if (b > 0)
                    {
                        Point o = new Point();
                        o.frame = 0;
                        mVector2.addElement(o);
                    }
                    if (b2 > 0)
                    {
                        Point o2 = new Point();
                        o2.frame = 1;
                        mVector2.addElement(o2);
                    }
                    if (b3 > 0)
                    {
                        Point o3 = new Point();
                        o3.frame = 2;
                        mVector2.addElement(o3);
                    }
                    if (b4 > 0)
                    {
                        Point o4 = new Point();
                        o4.frame = 3;
                        mVector2.addElement(o4);
                    }
                    CatalogyMonster element = new CatalogyMonster(idCat, name, imgType, part, typeBoss, typeMove, maxHp, level, mVector2);
                    mVector.addElement(element);
                }
                MainObject.VecCatalogyMonSter = mVector;
                // Slot 4 is the same data id that get_DATA(4) requests when the stream is null.
                GlobalService.gI().isDownDataDone[4] = true;
                if (isSave)
                {
                    // The version is stored under the key "verdataMon" only when the caller asks
                    // for it.
                    SaveRms.saveVer(GlobalService.VerMon, "verdataMon");
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception raised while loading ends here, including a FormatException from a
            // non-numeric part; only the stack trace is printed, and nothing is rethrown.
            mSystem.printlnErr(ex.StackTrace);
        }
    }

    /// <summary>
    /// Splits part on commas and parses each token, leaving empty tokens as 0. Only the first value
    /// is kept, so "12,3" sets id_paint to 12. A non-numeric token makes int.Parse throw, and the
    /// exception passes up through the constructor. Values above 32767 wrap when cast to short.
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
        this.id_paint = (short)array2[0];
    }

    public int idCat;

    public int maxHp;

    public string name;

    public sbyte typeBoss;

    public sbyte typeMove;

    public short id_paint;

    public string part;

    public sbyte img_Type;

    public short level;

    /// <summary>
    /// imgs, imginfo and frameBoss are left null by the constructor and are not assigned in this
    /// class.
    /// </summary>
    public mImage[] imgs;

    public ImageInfo[] imginfo;

    public Frame[] frameBoss;

    /// <summary>
    /// After construction this holds one Point per positive resistance byte, with Point.frame
    /// giving that byte's position from 0 to 3.
    /// </summary>
    public mVector vecResist = new mVector();

    /// <summary>
    /// Frame counts indexed by type value. For example, nFrame_Mon[3] is 6 and get_mAcMon(3)
    /// returns mAcMon_6fr. Likewise nFrame_Mon[8] is 4, and the tree table's largest index is 3.
    /// </summary>
    public static int[] nFrame_Mon = new int[]
    {
        4,
        4,
        4,
        6,
        3,
        7,
        5,
        8,
        4,
        6,
        4
    };

    public const sbyte TYPE_NORMAL = 0;

    public const sbyte TYPE_ELITE = 1;

    public const sbyte TYPE_BOSS = 2;

    /// <summary>
    /// These are the movement type values tested by get_mAcMon and the isMon_ checks, which compare
    /// against the same numbers written as literals.
    /// </summary>
    public const sbyte MonsterDontMove_4fr = 0;

    public const sbyte MonsterWalk_4fr = 1;

    public const sbyte MonsterFly_4fr = 2;

    public const sbyte MonsterWalk_6fr = 3;

    public const sbyte MonsterFly_3fr = 4;

    public const sbyte MonsterWalk_7fr = 5;

    public const sbyte MonsterWalk_5fr = 6;

    public const sbyte MonsterWalk_8fr = 7;

    public const sbyte MonsterDontMove_Tree = 8;

    public const sbyte MonsterWalk_6fr_2frAtk = 9;

    public const sbyte MonsterFish_afterTile_4fr = 10;

    /// <summary>
    /// Each table has eight rows of frame indices, and every index stays below the frame count in
    /// the table's name, so mAcMon_3fr uses only 0 to 2. Rows hold from two to eight entries, so
    /// each row must be read up to its own length.
    /// </summary>
    public static sbyte[][] mAcMon_3fr = new sbyte[][]
    {
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            2,
            2,
            2,
            2
        },
        new sbyte[]
        {
            2,
            2
        },
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            1
        }
    };

    public static sbyte[][] mAcMon_4fr = new sbyte[][]
    {
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            0,
            2,
            2,
            2,
            2
        },
        new sbyte[]
        {
            3,
            3,
            3,
            3
        },
        new sbyte[]
        {
            3,
            3
        },
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            1
        }
    };

    public static sbyte[][] mAcMon_5fr = new sbyte[][]
    {
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            2,
            2,
            2,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            0,
            3,
            3,
            3,
            3
        },
        new sbyte[]
        {
            4,
            4,
            4,
            4
        },
        new sbyte[]
        {
            4,
            4
        },
        new sbyte[]
        {
            2,
            2,
            2,
            1,
            1,
            1
        },
        new sbyte[]
        {
            2,
            2,
            2,
            1,
            1,
            1
        },
        new sbyte[]
        {
            2,
            1
        }
    };

    public static sbyte[][] mAcMon_6fr = new sbyte[][]
    {
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            2,
            2,
            1,
            1,
            3,
            3
        },
        new sbyte[]
        {
            2,
            2,
            4,
            4,
            3,
            3
        },
        new sbyte[]
        {
            5,
            5,
            5,
            5
        },
        new sbyte[]
        {
            5,
            5
        },
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            1
        }
    };

    public static sbyte[][] mAcMon_7fr = new sbyte[][]
    {
        new sbyte[]
        {
            1,
            1,
            1,
            3,
            3,
            3
        },
        new sbyte[]
        {
            0,
            0,
            1,
            1,
            2,
            2,
            3,
            3
        },
        new sbyte[]
        {
            4,
            4,
            5,
            5,
            5
        },
        new sbyte[]
        {
            6,
            6,
            6,
            6
        },
        new sbyte[]
        {
            6,
            6
        },
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            1
        }
    };

    public static sbyte[][] mAcMon_8fr = new sbyte[][]
    {
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            1,
            1,
            2,
            2,
            3,
            3,
            4,
            4
        },
        new sbyte[]
        {
            5,
            5,
            6,
            6,
            6
        },
        new sbyte[]
        {
            7,
            7,
            7,
            7
        },
        new sbyte[]
        {
            7,
            7
        },
        new sbyte[]
        {
            2,
            2,
            2,
            4,
            4,
            4
        },
        new sbyte[]
        {
            2,
            2,
            2,
            4,
            4,
            4
        },
        new sbyte[]
        {
            2,
            4
        }
    };

    /// <summary>
    /// Unlike the other tables, this one ends with a six-entry row instead of a two-entry row.
    /// </summary>
    public static sbyte[][] mAcMon_DontMove_Tree = new sbyte[][]
    {
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            2,
            2,
            2,
            2
        },
        new sbyte[]
        {
            2,
            2,
            2,
            2
        },
        new sbyte[]
        {
            3,
            3
        },
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        }
    };

    public static sbyte[][] mAcMon_6fr_2fAtk = new sbyte[][]
    {
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            1,
            1,
            1,
            2,
            2,
            2
        },
        new sbyte[]
        {
            4,
            4,
            3,
            3,
            4,
            4
        },
        new sbyte[]
        {
            5,
            5,
            5,
            5
        },
        new sbyte[]
        {
            5,
            5
        },
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            0,
            0,
            1,
            1,
            1
        },
        new sbyte[]
        {
            0,
            1
        }
    };
}
