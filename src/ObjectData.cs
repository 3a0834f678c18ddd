/*
 * Caches game images in static hashtables, one per category, keyed by the decimal string of an id
 * or an image name. getImageAll and getImagePath return the cached MainImage or create one,
 * loading it from a bundled resource file, then from the record store via getFromRms, which asks
 * GlobalService to fetch it when nothing is stored. Images that arrive later go in through the
 * SetImage overloads; set_id and the numeric SetImage convert between a per-category id and one
 * combined id whose range marks the category.
 */
using System;


public class ObjectData
{
	/// <summary>
	/// Base offsets of the combined id ranges; set_id adds them and SetImage(mImage, short)
	/// subtracts them.
	/// </summary>
	public const short ITEMMAP = 0;

	public const short MONSTER = 1000;

	public const short POTION = 2000;

	public const short ITEM = 3000;

	public const short SKILL_ACTIVE = 4000;

	public const short SKILL_ACTIVE_FOCUS = 4500;

	public const short SKILL_PASSIVE = 5000;

	public const short NPC = 7000;

	public const short QUEST_ITEM = 9000;

	public const short OBJ_QUEST = 10000;

	public const short CHAR_PART = 13000;

	public const short MISC = 17000;

	public const short EFFAUTO = 18000;

	/// <summary>
	/// Category codes passed as type; set_id, SetImage and getImagePath branch on their literal
	/// values.
	/// </summary>
	public const sbyte IMAGE_TYPE_ITEMMAP = 0;

	public const sbyte IMAGE_TYPE_MONSTER = 1;

	public const sbyte IMAGE_TYPE_POTION = 2;

	public const sbyte IMAGE_TYPE_ITEM = 3;

	public const sbyte IMAGE_TYPE_SKILL_ACTIVE = 4;

	public const sbyte IMAGE_TYPE_SKILL_ACTIVE_FOCUS = 5;

	public const sbyte IMAGE_TYPE_SKILL_PASSIVE = 6;

	public const sbyte IMAGE_TYPE_NPC = 7;

	public const sbyte IMAGE_TYPE_PATH = 8;

	public const sbyte IMAGE_TYPE_QUEST_ITEM = 9;

	public const sbyte IMAGE_TYPE_OBJ_QUEST = 10;

	public const sbyte IMAGE_TYPE_BOSS = 11;

	public const sbyte IMAGE_TYPE_EFFECT = 12;

	public const sbyte IMAGE_TYPE_CHAR_PART = 13;

	public const sbyte IMAGE_TYPE_TILE_MAP = 14;

	public const sbyte IMAGE_TYPE_MISC = 15;

	public const sbyte IMAGE_TYPE_BIG = 30;

	public const sbyte IMAGE_TYPE_BG = 31;

	public const sbyte IMAGE_TYPE_INTERFACE = 32;

	public const sbyte IMAGE_TYPE_ANIMATE = 33;

	/// <summary>
	/// Each table maps a key string to a MainImage and is filled by the getters and the SetImage
	/// overloads.
	/// </summary>
	public static mHashtable hashImageItemMap = new mHashtable();

	public static mHashtable hashImageMonster = new mHashtable();

	public static mHashtable hashImagePotion = new mHashtable();

	public static mHashtable hashImageItem = new mHashtable();

	public static mHashtable hashImageSkill_Active = new mHashtable();

	public static mHashtable hashImageSkill_Active_Focus = new mHashtable();

	public static mHashtable hashImageSkill_Passive = new mHashtable();

	public static mHashtable hashImageNPC = new mHashtable();

	public static mHashtable hashImagePath = new mHashtable();

	public static mHashtable hashImageQuestItem = new mHashtable();

	public static mHashtable hashImageObjQuest = new mHashtable();

	public static mHashtable hashImageCharPart = new mHashtable();

	public static mHashtable hashImageBOSS = new mHashtable();

	public static mHashtable hashImageEffect = new mHashtable();

	public static mHashtable hashImageTileMap = new mHashtable();

	public static mHashtable hashImageMisc = new mHashtable();

	public static mHashtable hashImageEffAuto = new mHashtable();

	public static mHashtable hashImageBig = new mHashtable();

	public static mHashtable hashImageBg = new mHashtable();

	public static mHashtable hashImageInterface = new mHashtable();

	public static mHashtable hashImageAnimate = new mHashtable();

	/// <summary>
	/// Looks up id in hash and creates the entry on a miss: monsters (type 1) first try the
	/// resource /mon/mon_&lt;id&gt;.png, other types go straight to getFromRms. The entry is cached
	/// even while its image is still null.
	/// </summary>
	public static MainImage getImageAll(sbyte type, short id, mHashtable hash)
	{
		MainImage mainImage = (MainImage)hash.get(string.Empty + id);
		if (mainImage == null)
		{
			mainImage = new MainImage();
			if (type == 1)
			{
				string text = "/mon/mon_" + id + ".png";
				mImage _createImage = mImage.createImage(text);
				if (_createImage == null)
				{
					mainImage.img = getFromRms(type, id);
				}
				else
				{
					mainImage.img = _createImage;
				}
			}
			else
			{
				mainImage.img = getFromRms(type, id);
			}
			hash.put(string.Empty + id, mainImage);
		}
		// Stamps the last access in seconds.
		mainImage.count = GameCanvas.timeNow / 1000;
		// While the image stays null each call counts up; on the 200th the load is requested again
		// and the count restarts, so a missing image causes at most one request per 200 lookups.
		if (mainImage.img == null)
		{
			mainImage.timeImageNull++;
			if (mainImage.timeImageNull >= 200)
			{
				GlobalService.gI().load_image(type, id);
				mainImage.timeImageNull = 0;
			}
		}
		return mainImage;
	}

	/// <summary>
	/// Same caching as getImageAll but keyed by nameImg alone, so two paths with the same name
	/// share one entry. The file path+nameImg+.png is tried for effects (12, only with a non-empty
	/// path and not on J2ME), types 8 and 14, and types 30-33; flag stays true when no file loaded,
	/// sending the lookup to the record store.
	/// </summary>
	public static MainImage getImagePath(sbyte type, string path, string nameImg, mHashtable hash)
	{
		string text = path + nameImg + ".png";
		MainImage mainImage = (MainImage)hash.get(string.Empty + nameImg);
		if (mainImage == null)
		{
			mainImage = new MainImage();
			bool flag = true;
			if (type == 12)
			{
				if (!path.Equals(string.Empty) && !GameCanvas.isJ2ME())
				{
					mImage _createImage = mImage.createImage(text);
					if (_createImage != null)
					{
						mainImage.img = _createImage;
						flag = false;
					}
				}
			}
			else if (type == 8 || type == 14)
			{
				mImage _createImage2 = mImage.createImage(text);
				if (_createImage2 != null)
				{
					mainImage.img = _createImage2;
					flag = false;
				}
			}
			else if (type == 30 || type == 31 || type == 32 || type == 33)
			{
				mImage _createImage3 = mImage.createImage(text);
				if (_createImage3 != null)
				{
					mainImage.img = _createImage3;
					flag = false;
				}
			}
			if (flag)
			{
				mainImage.img = getFromRms(type, nameImg);
			}
			hash.put(string.Empty + nameImg, mainImage);
		}
		mainImage.count = GameCanvas.timeNow / 1000;
		if (mainImage.img == null)
		{
			mainImage.timeImageNull++;
			if (mainImage.timeImageNull >= 200)
			{
				GlobalService.gI().load_image(type, nameImg);
				mainImage.timeImageNull = 0;
			}
		}
		return mainImage;
	}

	/// <summary>
	/// Reads the record SUB_image plus the combined id, e.g. type 4, id 25 reads SUB_image4025; on
	/// J2ME nothing is read. A missing record or bytes that fail to decode both request the image
	/// from GlobalService and return null.
	/// </summary>
	public static mImage getFromRms(sbyte type, short id)
	{
		mImage result = null;
		sbyte[] data = null;
		short id2 = ObjectData.set_id(type, id);
		if (ObjectData.setIdOK(id))
		{
			data = GameMidlet.loadRMS("SUB_image" + id2);
		}
		if (data == null)
		{
			GlobalService.gI().load_image(type, id);
			return result;
		}
		try
		{
			result = mImage.createImage(data, 0, data.Length);
		}
		catch (Exception)
		{
			GlobalService.gI().load_image(type, id);
			return null;
		}
		return result;
	}

	/// <summary>
	/// Name-keyed variant reading SUB_image plus the name, with the same fallback to a server
	/// request.
	/// </summary>
	public static mImage getFromRms(sbyte type, string path)
	{
		mImage result = null;
		sbyte[] data = null;
		if (ObjectData.setIdOK(0))
		{
			data = GameMidlet.loadRMS("SUB_image" + path);
		}
		if (data == null)
		{
			GlobalService.gI().load_image(type, path);
			return result;
		}
		try
		{
			result = mImage.createImage(data, 0, data.Length);
		}
		catch (Exception)
		{
			GlobalService.gI().load_image(type, path);
			return null;
		}
		return result;
	}

	/// <summary>
	/// Record-store access is allowed off J2ME only; the id argument does not change the answer.
	/// </summary>
	public static bool setIdOK(short id)
	{
		if (!GameCanvas.isJ2ME())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Stores bytes under SUB_image plus id; for getFromRms(type, id) to find them, id must be the
	/// combined value from set_id. Save failures are only logged.
	/// </summary>
	public static void setToRms(sbyte[] mimg, short id)
	{
		try
		{
			GameMidlet.saveRMS("SUB_image" + id, mimg);
			mSystem.println("-----save rms:SUB_image" + id);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace);
		}
	}

	/// <summary>
	/// Name-keyed counterpart matching getFromRms(type, string); failures are only logged.
	/// </summary>
	public static void setToRms_path(sbyte[] mimg, string path)
	{
		try
		{
			GameMidlet.saveRMS("SUB_image" + path, mimg);
		}
		catch (Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace);
		}
	}

	/// <summary>
	/// With isTrue the whole table is cleared; otherwise each entry whose count is not -1 is
	/// removed. Keys are collected first and removed after the loop so the table is not changed
	/// while its enumerator runs.
	/// </summary>
	public static void checkDelHash(mHashtable hash, int minute, bool isTrue)
	{
		mVector mVector = new mVector("checkDelHash");
		if (isTrue)
		{
			hash.clear();
			return;
		}
		System.Collections.IDictionaryEnumerator enumerator = hash.GetEnumerator();
		while (enumerator.MoveNext())
		{
			MainImage mainImage = (MainImage)enumerator.Value;
			if (mainImage.count != -1L)
			{
				string text = (string)enumerator.Key;
				mVector.addElement(text);
			}
		}
		for (int i = 0; i < mVector.size(); i++)
		{
			hash.remove((string)mVector.elementAt(i));
		}
	}

	/// <summary>
	/// Stores a received image under its name, replacing any entry; types other than 30-33, 14, 12
	/// and 11 land in hashImagePath.
	/// </summary>
	public static void SetImage(sbyte type, mImage img, string path)
	{
		if (type == 30)
		{
			ObjectData.hashImageBig.put(string.Empty + path, new MainImage(img));
		}
		else if (type == 31)
		{
			ObjectData.hashImageBg.put(string.Empty + path, new MainImage(img));
		}
		else if (type == 32)
		{
			ObjectData.hashImageInterface.put(string.Empty + path, new MainImage(img));
		}
		else if (type == 33)
		{
			ObjectData.hashImageAnimate.put(string.Empty + path, new MainImage(img));
		}
		else if (type == 14)
		{
			ObjectData.hashImageTileMap.put(string.Empty + path, new MainImage(img));
		}
		else if (type == 12)
		{
			ObjectData.hashImageEffect.put(string.Empty + path, new MainImage(img));
		}
		else if (type == 11)
		{
			ObjectData.hashImageBOSS.put(string.Empty + path, new MainImage(img));
		}
		else
		{
			ObjectData.hashImagePath.put(string.Empty + path, new MainImage(img));
		}
	}

	/// <summary>
	/// Splits a combined id back into category and local id; checks run from the highest base down
	/// so the first base not above id wins, e.g. 9003 stores key 3 in hashImageQuestItem and 4510
	/// stores key 10 in hashImageSkill_Active_Focus.
	/// </summary>
	public static void SetImage(mImage img, short id)
	{
		if (id >= 18000)
		{
			ObjectData.hashImageEffAuto.put(string.Empty + (id - 18000), new MainImage(img));
		}
		else if (id >= 17000)
		{
			ObjectData.hashImageMisc.put(string.Empty + (id - 17000), new MainImage(img));
		}
		else if (id >= 13000)
		{
			ObjectData.hashImageCharPart.put(string.Empty + (id - 13000), new MainImage(img));
		}
		else if (id >= 10000)
		{
			ObjectData.hashImageObjQuest.put(string.Empty + (id - 10000), new MainImage(img));
		}
		else if (id >= 9000)
		{
			ObjectData.hashImageQuestItem.put(string.Empty + (id - 9000), new MainImage(img));
		}
		else if (id >= 7000)
		{
			ObjectData.hashImageNPC.put(string.Empty + (id - 7000), new MainImage(img));
		}
		else if (id >= 5000)
		{
			ObjectData.hashImageSkill_Passive.put(string.Empty + (id - 5000), new MainImage(img));
		}
		else if (id >= 4500)
		{
			ObjectData.hashImageSkill_Active_Focus.put(string.Empty + (id - 4500), new MainImage(img));
		}
		else if (id >= 4000)
		{
			ObjectData.hashImageSkill_Active.put(string.Empty + (id - 4000), new MainImage(img));
		}
		else if (id >= 3000)
		{
			ObjectData.hashImageItem.put(string.Empty + (id - 3000), new MainImage(img));
		}
		else if (id >= 2000)
		{
			ObjectData.hashImagePotion.put(string.Empty + (id - 2000), new MainImage(img));
		}
		else if (id >= 1000)
		{
			ObjectData.hashImageMonster.put(string.Empty + (id - 1000), new MainImage(img));
		}
		else
		{
			ObjectData.hashImageItemMap.put(string.Empty + id, new MainImage(img));
		}
	}

	/// <summary>
	/// Adds the category base to a local id, e.g. type 6, id 12 gives 5012; types without a base
	/// here return id unchanged. The short cast wraps when the sum exceeds 32767.
	/// </summary>
	public static short set_id(sbyte type, short id)
	{
		if (type == 15)
		{
			return (short)(id + 17000);
		}
		if (type == 13)
		{
			return (short)(id + 13000);
		}
		if (type == 10)
		{
			return (short)(id + 10000);
		}
		if (type == 9)
		{
			return (short)(id + 9000);
		}
		if (type == 7)
		{
			return (short)(id + 7000);
		}
		if (type == 6)
		{
			return (short)(id + 5000);
		}
		if (type == 5)
		{
			return (short)(id + 4500);
		}
		if (type == 4)
		{
			return (short)(id + 4000);
		}
		if (type == 3)
		{
			return (short)(id + 3000);
		}
		if (type == 2)
		{
			return (short)(id + 2000);
		}
		if (type == 1)
		{
			return (short)(id + 1000);
		}
		return id;
	}
}
