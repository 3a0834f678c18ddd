/*
 * Draws and measures text using three kinds of font, and wraps text into lines. Fonts built with
 * data either hand off to a TemFont when isFontTTF() holds, or cut each glyph from an atlas using
 * x/y/width/height records read from a data file. Fonts built without data cut glyph i from a
 * vertical strip image at row i*height and advance by a charWidth table. In every layout a
 * character's position in strFont is its glyph index, so strFont order must match the records or
 * widths. loadmFont() must run before any static font is used, and it chooses TemFont or bitmap
 * tahoma and pixel fonts once, at that call.
 */
using System;

public class mFont {
    /// <summary>
    /// Alignment codes for the drawing methods; any value other than LEFT or RIGHT is handled as
    /// centered.
    /// </summary>
    public const sbyte LEFT = 0;
	public const sbyte RIGHT = 1;
	public const sbyte CENTER = 2;
	public const sbyte RED = 0;
	public const sbyte YELLOW = 1;
	public const sbyte GREEN = 2;
	public const sbyte FATAL = 3;
	public const sbyte MISS = 4;
	public const sbyte ORANGE = 5;
	public const sbyte ADDMONEY = 6;
	public const sbyte MISS_ME = 7;
	public const sbyte FATAL_ME = 8;

	/// <summary>
	/// Extra pixels added after every glyph, both when measuring and when drawing; the small fonts
	/// pass -1, so each advance is one pixel less than the glyph width.
	/// </summary>
	private int space;

	/// <summary>
	/// Row height of the strip layout and the line step in drawSplitString; data fonts take it from
	/// the height of their last glyph record.
	/// </summary>
	private int height;

	private mImage imgFont;

	private string strFont;

	/// <summary>
	/// Advance width for each strFont index on fonts without data; the last entry also serves any
	/// character that strFont lacks.
	/// </summary>
	public sbyte[] charWidth;

	/// <summary>
	/// One record per glyph as {x, y, width, height} in the atlas, indexed by strFont position; a
	/// character not in strFont uses record 0.
	/// </summary>
	private int[][] fImages;

	/// <summary>
	/// Width of the whole strip image, used as the source width of every row drawn from it.
	/// </summary>
	public int imgWidth;

	/// <summary>
	/// True routes measuring and drawing to the TemFont or the glyph records; false routes them to
	/// the strip layout and the *_nodata methods.
	/// </summary>
	private bool isHaveData;

	public static mFont pixel_white;

	public static mFont pixel_green;

	public static mFont pixel_purple;

	public static mFont pixel_orange;

	public static mFont pixel_blue;

	public static mFont pixel_yellow;

	public static mFont pixel_red;

	public static mFont pixel_black;

	public static mFont pixel_brown;

	public static mFont tahoma_7b_white;

	public static mFont tahoma_7b_green;

	public static mFont tahoma_7b_purple;

	public static mFont tahoma_7b_orange;

	public static mFont tahoma_7b_blue;

	public static mFont tahoma_7b_yellow;

	public static mFont tahoma_7b_red;

	public static mFont tahoma_7b_black;

	public static mFont tahoma_7b_brown;

	public static mFont small_white;

	public static mFont small_green;

	public static mFont small_orange;

	public static mFont small_blue;

	public static mFont small_yellow;

	public static mFont small_red;

	public static mFont num_dame_yellow;

	public static mFont num_dame_red_2;

	public static mFont num_skill_blue;

	public static mFont num_skill_white;

	public static mFont tahoma_small_white;

	public static mFont tahoma_small_green;

	public static mFont tahoma_small_purple;

	public static mFont tahoma_small_orange;

	public static mFont tahoma_small_blue;

	public static mFont tahoma_small_yellow;

	public static mFont tahoma_small_red;

	public static mFont tahoma_small_black;

	public static mFont tahoma_small_brown;

	private string pathImage;

	/// <summary>
	/// Only the *_nodata drawing methods lower-case their text; getWidth looks characters up
	/// exactly as given.
	/// </summary>
	private bool toLowerCase;

	/// <summary>
	/// Set only by the id constructor; ispaintTTF() needs it to be non-null.
	/// </summary>
	private TemFont temfont;

    private TemFont temfont1;

    private TemFont temfont2;
     /// <summary>
     /// Glyph order for the tahoma data fonts; it begins with a space, so the index-0 fallback for
     /// unknown characters lands on that glyph.
     /// </summary>
     public static string str = " 0123456789+-*='_?.,<>/[]{}!@#$%^&*():aáàảãạâấầẩẫậăắằẳẵặbcdđeéèẻẽẹêếềểễệfghiíìỉĩịjklmnoóòỏõọôốồổỗộơớờởỡợpqrstuúùủũụưứừửữựvxyýỳỷỹỵzwAÁÀẢÃẠĂẰẮẲẴẶÂẤẦẨẪẬBCDĐEÉÈẺẼẸÊẾỀỂỄỆFGHIÍÌỈĨỊJKLMNOÓÒỎÕỌÔỐỒỔỖỘƠỚỜỞỠỢPQRSTUÚÙỦŨỤƯỨỪỬỮỰVXYÝỲỶỸỴZW";

	/// <summary>
	/// Glyph order for the small fonts, matching their 43-entry width tables; it holds only
	/// lowercase letters, which is why those fonts lower-case their input, and it ends with a
	/// space, which the last-entry fallback reaches.
	/// </summary>
	public static string str2 = "0123456789+-%$.abcdefghijklmnopqrstuvwxyz/ ";

	/// <summary>
	/// Same characters as str but with the space moved to the end, so the last-index fallback of
	/// the strip layout reaches the space.
	/// </summary>
	public static string str_pixel = "0123456789+-*='_?.,<>/[]{}!@#$%^&*():aáàảãạâấầẩẫậăắằẳẵặbcdđeéèẻẽẹêếềểễệfghiíìỉĩịjklmnoóòỏõọôốồổỗộơớờởỡợpqrstuúùủũụưứừửữựvxyýỳỷỹỵzwAÁÀẢÃẠĂẰẮẲẴẶÂẤẦẨẪẬBCDĐEÉÈẺẼẸÊẾỀỂỄỆFGHIÍÌỈĨỊJKLMNOÓÒỎÕỌÔỐỒỔỖỘƠỚỜỞỠỢPQRSTUÚÙỦŨỤƯỨỪỬỮỰVXYÝỲỶỸỴZW ";

	/// <summary>
	/// Advance widths for the pixel fonts, one per str_pixel position.
	/// </summary>
	private static sbyte[] pixel_font_data = new sbyte[] { 
		4, 3, 4, 4, 5, 4, 4, 4, 4, 4, 
		5, 5, 5, 5, 1, 4, 4, 1, 2, 3, 
		3, 4, 2, 2, 4, 4, 1, 5, 5, 5, 
		6, 5, 6, 5, 3, 3, 1, 4, 4, 4, 
		4, 4, 4, 4, 5, 5, 5, 4, 4, 4, 
		4, 4, 4, 4, 4, 4, 4, 4, 5, 4, 
		4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 
		4, 4, 4, 4, 1, 2, 2, 2, 4, 1, 
		4, 4, 1, 7, 4, 4, 4, 4, 4, 4, 
		4, 4, 4, 4, 4, 4, 4, 5, 5, 5, 
		5, 5, 5, 4, 4, 4, 4, 4, 4, 4, 
		4, 4, 4, 4, 5, 5, 5, 5, 5, 5, 
		4, 4, 4, 4, 4, 4, 4, 5, 4, 5, 
		4, 4, 4, 4, 4, 4, 4, 4, 4, 5, 4, 
		4, 4, 4, 4, 4, 4, 4, 4, 4, 4, 
		5, 4, 4, 4, 4, 4, 4, 4, 4, 4, 
		5, 4, 4, 4, 4, 4, 3, 3, 3, 3, 
		3, 3, 4, 4, 4, 5, 5, 4, 4, 4, 
		4, 4, 4, 4, 4, 4, 5, 4, 4, 5, 
		5, 5, 5, 5, 5, 4, 5, 4, 4, 5, 
		4, 4, 4, 4, 4, 4, 5, 5, 5, 5, 
		5, 5, 4, 5, 4, 4, 4, 4, 4, 5, 
		4, 5, 2
	};


	/// <summary>
	/// Order shared by both damage-number width tables (16 entries each); it also ends with a space
	/// for the fallback.
	/// </summary>
	public static string str_num_dame = "0123456789+-*/k ";

	private static sbyte[] data_num_dame_red = new sbyte[]{12, 10, 12, 13, 12, 13, 11, 13, 13, 11, 11, 8, 10, 12, 15, 2};

	private static sbyte[] data_num_dame_yellow = new sbyte[]{9, 8, 9, 10, 8, 10, 8, 8, 9, 8, 9, 5, 7, 8, 12, 2};

	public static string str_num_skill = "0123456789+-*/ ";

	private static sbyte[] data_num_skill = new sbyte[]{5, 3, 5, 5, 5, 5, 5, 4, 5, 5, 3, 3, 3, 5, 2};

	private int id ;
    /// <summary>
    /// Builds a TemFont-backed font; no image, records or widths are set, so only the ispaintTTF()
    /// paths can use it.
    /// </summary>
    public mFont(int id)
    {
        isHaveData = true;
        this.id = id;
        this.temfont = new TemFont(id);
    }

 
    /// <summary>
    /// Builds a strip font from "/mfont/" + fontFile; if loading throws, the exception is swallowed
    /// and imgFont stays null.
    /// </summary>
    public mFont(string strFont, sbyte[] charWidth, int charHeight, string fontFile, int space, bool toLowerCase)
    {
        this.isHaveData = false;
        this.toLowerCase = toLowerCase;
        this.space = space;
        this.strFont = strFont;
        this.charWidth = charWidth;
        this.height = charHeight;
        try
        {
            this.imgFont = mImage.createImage("/mfont/" + fontFile);
            this.imgWidth = mImage.getImageWidth(this.imgFont.image);
        }
        catch (Exception e)
        {
            e.ToString();
        }
    }

    /// <summary>
    /// Builds an atlas font: reloadImage() loads the image, then the data file gives a short count
    /// followed by four shorts per glyph. If reading throws, the stream is closed and fImages may
    /// be only partly filled.
    /// </summary>
    public mFont(string strFont, string pathImage, string pathData, int space)
	{
		try
		{
			this.isHaveData = true;
			this.strFont = strFont;
			this.space = space;
			this.pathImage = pathImage;
			DataInputStream dataInputStream = null;
			this.reloadImage();
			try
			{
				dataInputStream = GameMidlet.openFile(pathData);
                fImages = new int[(int)dataInputStream.readShort()][];
				for (int i = 0; i < this.fImages.Length; i++)
				{
					this.fImages[i] = new int[4];
				    this.fImages[i] [0]= (int)dataInputStream.readShort();
					this.fImages[i] [1]= (int)dataInputStream.readShort();
					this.fImages[i] [2]= (int)dataInputStream.readShort();
					this.fImages[i] [3]= (int)dataInputStream.readShort();
				}
				// Font height comes from the last record, e.g. a final record {40, 0, 6, 11} gives
				// height 11.
				this.setHeight(this.fImages[this.fImages.Length - 1] [3]);
			}
			catch (Exception)
			{
				try
				{
					dataInputStream.close();
				}
				catch (Exception e)
				{
					e.ToString();
				}
			}
		}
		catch (Exception ex)
		{
			ex.ToString();
			mSystem.printlnErr("Loi mFont:" + pathImage);
		}
	}

	/// <summary>
	/// Fills every static font. The TTF check runs once here, so later changes to zoom level or
	/// platform do not swap these instances. The small_* and num_* fonts are strip fonts in both
	/// branches.
	/// </summary>
	public static void loadmFont()
	{
		
		if (isFontTTF())
		{
			pixel_white = new mFont(0);
			pixel_green = new mFont(1);
			pixel_purple = new mFont(2);
			pixel_orange = new mFont(3);
			pixel_blue = new mFont(4);
			pixel_yellow = new mFont(5);
			pixel_red = new mFont(6);
			pixel_black = new mFont(7);
			pixel_brown = new mFont(24);
			tahoma_7b_white = new mFont(8);
			tahoma_7b_green = new mFont(9);
			tahoma_7b_purple = new mFont(10);
			tahoma_7b_orange = new mFont(11);
			tahoma_7b_blue = new mFont(12);
			tahoma_7b_yellow = new mFont(13);
			tahoma_7b_red = new mFont(14);
			tahoma_7b_black = new mFont(15);
			tahoma_7b_brown = new mFont(25);
			tahoma_small_white = new mFont(16);
			tahoma_small_green = new mFont(17);
			tahoma_small_purple = new mFont(18);
			tahoma_small_orange = new mFont(19);
			tahoma_small_blue = new mFont(20);
			tahoma_small_yellow = new mFont(21);
			tahoma_small_red = new mFont(22);
			tahoma_small_black = new mFont(23);
			tahoma_small_brown = new mFont(26);
		}
		else
		{
			pixel_white = new mFont(str_pixel, pixel_font_data, 12, "pixel_white.png", 1, false);
			pixel_green = new mFont(str_pixel, pixel_font_data, 12, "pixel_green.png", 1, false);
			pixel_purple = new mFont(str_pixel, pixel_font_data, 12, "pixel_purple.png", 1, false);
			pixel_orange = new mFont(str_pixel, pixel_font_data, 12, "pixel_orange.png", 1, false);
			pixel_blue = new mFont(str_pixel, pixel_font_data, 12, "pixel_blue.png", 1, false);
			pixel_yellow = new mFont(str_pixel, pixel_font_data, 12, "pixel_yellow.png", 1, false);
			pixel_red = new mFont(str_pixel, pixel_font_data, 12, "pixel_red.png", 1, false);
			pixel_black = new mFont(str_pixel, pixel_font_data, 12, "pixel_black.png", 1, false);
			pixel_brown = new mFont(str_pixel, pixel_font_data, 12, "pixel_brown.png", 1, false);
			// Both names get the same object, so freeImage() or reloadImage() on one affects the
			// other.
			tahoma_small_white = (tahoma_7b_white = new mFont(str, "/mfont/tahoma_7b_white.png", "/mfont/tahoma_7b", 0));
			tahoma_small_green = (tahoma_7b_green = new mFont(str, "/mfont/tahoma_7b_green.png", "/mfont/tahoma_7b", 0));
			tahoma_small_purple = (tahoma_7b_purple = new mFont(str, "/mfont/tahoma_7b_purple.png", "/mfont/tahoma_7b", 0));
			tahoma_small_orange = (tahoma_7b_orange = new mFont(str, "/mfont/tahoma_7b_orange.png", "/mfont/tahoma_7b", 0));
			tahoma_small_blue = (tahoma_7b_blue = new mFont(str, "/mfont/tahoma_7b_blue.png", "/mfont/tahoma_7b", 0));
			tahoma_small_yellow = (tahoma_7b_yellow = new mFont(str, "/mfont/tahoma_7b_yellow.png", "/mfont/tahoma_7b", 0));
			tahoma_small_red = (tahoma_7b_red = new mFont(str, "/mfont/tahoma_7b_red.png", "/mfont/tahoma_7b", 0));
			tahoma_small_black = (tahoma_7b_black = new mFont(str, "/mfont/tahoma_7b_black.png", "/mfont/tahoma_7b", 0));
			tahoma_small_brown = (tahoma_7b_brown = new mFont(str, "/mfont/tahoma_7b_brown.png", "/mfont/tahoma_7b", 0));
		}
		// Small fonts are 7 pixels high with a -1 spacing and lower-case their input.
		small_white = new mFont(str2, new sbyte[]
		{
			5,
			4,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			5,
			3,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			6,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			5,
			5,
			5,
			7,
			5
		}, 7, "small_white.png", -1, true);
		small_green = new mFont(str2, new sbyte[]
		{
			5,
			4,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			5,
			3,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			6,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			5,
			5,
			5,
			7,
			5
		}, 7, "small_green.png", -1, true);
		small_orange = new mFont(str2, new sbyte[]
		{
			5,
			4,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			5,
			3,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			6,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			5,
			5,
			5,
			7,
			5
		}, 7, "small_orange.png", -1, true);
		small_blue = new mFont(str2, new sbyte[]
		{
			5,
			4,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			5,
			3,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			6,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			5,
			5,
			5,
			7,
			5
		}, 7, "small_blue.png", -1, true);
		small_yellow = new mFont(str2, new sbyte[]
		{
			5,
			4,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			5,
			3,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			6,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			5,
			5,
			5,
			7,
			5
		}, 7, "small_yellow.png", -1, true);
		small_red = new mFont(str2, new sbyte[]
		{
			5,
			4,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			5,
			3,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			6,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			5,
			7,
			5,
			5,
			5,
			7,
			5
		}, 7, "small_red.png", -1, true);
		// Number fonts are 14 pixels high with no extra spacing.
		num_dame_yellow = new mFont(str_num_dame, data_num_dame_yellow, 14, "num_dame_yellow.png", 0, true);
		num_dame_red_2 = new mFont(str_num_dame, data_num_dame_yellow, 14, "num_dame_red2.png", 0, true);
		num_skill_blue = new mFont(str_num_skill, data_num_skill, 9, "num_skill_blue.png", 1, true);
		num_skill_white = new mFont(str_num_skill, data_num_skill, 9, "num_skill_white.png", 1, true);
	}

	/// <summary>
	/// Loads from pathImage, which only the data constructor sets; it is also used to restore the
	/// atlas after freeImage().
	/// </summary>
	public void reloadImage()
	{
		this.imgFont = mImage.createImage(this.pathImage);
	}

	/// <summary>
	/// Drops the atlas reference; drawing through the bitmap path needs reloadImage() first.
	/// </summary>
	public void freeImage()
	{
		if (this.imgFont != null)
		{
			this.imgFont = null;
		}
	}

	/// <summary>
	/// Evaluated on every call: true only when mGraphics.zoomLevel is at least 1 and
	/// GameCanvas.isPc() holds.
	/// </summary>
	public static bool isFontTTF()
	{
		if (mGraphics.zoomLevel >= 1 && GameCanvas.isPc())
		{
			return true;
		}
	    return false;
	}

	/// <summary>
	/// TemFont drawing needs both the TTF condition and a TemFont from the id constructor, so
	/// bitmap fonts keep their own path even on PC.
	/// </summary>
	public bool ispaintTTF()
	{
		if (isFontTTF() && this.temfont != null)
		{
			return true;
		}
	    return false;
	}

	/// <summary>
	/// Strip fonts always return the height field, because isHaveData is false for them.
	/// </summary>
	public int getHeight()
	{
		if (this.isHaveData && this.ispaintTTF())
		{
			return this.temfont.getHeight();
		}
		return this.height;
	}

	public void setHeight(int height)
	{
		this.height = height;
	}

	/// <summary>
	/// Adds up the glyph width plus space for each character. For example, small_white measuring
	/// "ab" finds 'a' at 15 and 'b' at 16, both width 5, giving (5-1)+(5-1)=8.
	/// </summary>
	public int getWidth(string st)
	{
		if (this.isHaveData)
		{
			if (this.ispaintTTF())
			{
                return this.temfont.getWidth(st);
			}
			int num;
			int num2 = 0;
			for (int i = 0; i < st.Length; i++)
			{
				// On atlas fonts an unknown character is measured as record 0.
				num = this.strFont.IndexOf(st[i]);
				if (num == -1)
				{
					num = 0;
				}
				num2 += this.fImages[num] [2] + this.space;
			}
			return num2;
		}
		else
		{
			int num;
			int num2 = 0;
			for (int i = 0; i < st.Length; i++)
			{
				num = this.strFont.IndexOf(st[i]);
				if (num == -1)
				{
					num = this.charWidth.Length - 1;
				}
				num2 += (int)this.charWidth[num] + this.space;
			}
			return num2;
		}
	}

	/// <summary>
	/// The start x comes from the alignment. RIGHT subtracts the full width, and CENTER subtracts
	/// half of it (&gt;&gt;1), so a 9-pixel string centered at 100 starts at 96. The TemFont path
	/// draws one pixel higher (y - 1).
	/// </summary>
	public void drawString(mGraphics g, string st, int x, int y, int align)
	{
		if (this.isHaveData)
		{
			if (this.ispaintTTF())
			{
                this.temfont.drawString(g, st, x, y - 1, align);
			}
			else
			{
				
				int num2;
				int num3 = st.Length;
				if (align == mFont.LEFT)
				{
					num2 = x;
				}
				else if (align == mFont.RIGHT)
				{
					num2 = x - this.getWidth(st);
				}
				else
				{
					num2 = x - (this.getWidth(st) >> 1);
				}
				for (int i = 0; i < num3; i++)
				{
					int num4 = this.strFont.IndexOf(st[i]);
					if (num4 == -1)
					{
						num4 = 0;
					}
					if (num4 > -1)
					{
						// Each glyph is cut from its own atlas rectangle and drawn at the same y,
						// then the pen moves by that glyph's width plus space.
						g.drawRegion(this.imgFont, this.fImages[num4][0], this.fImages[num4][1], this.fImages[num4][2], this.fImages[num4][3], 0, num2, y, 20);
					}
					num2 += this.fImages[num4][2] + this.space;
				}
			}
		}
		else
		{
			this.drawString_nodata(g, st, x, y, align);
		}
	}

	/// <summary>
	/// Draws st in this font and st2 right after it in font2, with an optional fontBorder copy
	/// offset by (1,1) and drawn first so it sits beneath. Both parts are measured with this font,
	/// and the bitmap path cuts font2's image with this font's records, so font2 must share the
	/// same glyph layout.
	/// </summary>
	public void drawString_2Color(mGraphics g, string st, string st2, mFont font2, int x, int y, int align, mFont fontBorder)
	{
		if (this.isHaveData)
		{
			if (this.ispaintTTF())
			{
				
				int num;
				if (align == mFont.LEFT)
				{
					num = x;
				}
				else if (align == mFont.RIGHT)
				{
					num = x - this.getWidth(st + st2);
				}
				else
				{
					num = x - (this.getWidth(st + st2) >> 1);
				}
				if (fontBorder != null)
				{
					// Position is already computed, so TemFont gets align 0 for both parts.
					fontBorder.temfont.drawString(g, st, num + 1, y + 1, 0);
				}
				this.temfont.drawString(g, st, num, y, 0);
				// The second part starts at x + width(st) for LEFT, at x - width(st2) for RIGHT so
				// it ends at x, and right after the first part when centered.
				int num2;
				if (align == mFont.LEFT)
				{
					num2 = x + this.getWidth(st);
				}
				else if (align == mFont.RIGHT)
				{
					num2 = x - this.getWidth(st2);
				}
				else
				{
					num2 = num + this.getWidth(st);
				}
				if (fontBorder != null)
				{
					fontBorder.temfont.drawString(g, st2, num2 + 1, y + 1, 0);
				}
				font2.temfont.drawString(g, st2, num2, y, 0);
			}
			else
			{
				int num4;
				int num;
				if (align == mFont.LEFT)
				{
					num = x;
				}
				else if (align == mFont.RIGHT)
				{
					num = x - this.getWidth(st + st2);
				}
				else
				{
					num = x - (this.getWidth(st + st2) >> 1);
				}
				int j;
				for (int i = st.Length, k = 0; k < i; k++)
				{
					num4 = this.strFont.IndexOf(st[k]);
					if (num4 == -1)
					{
						num4 = 0;
					}
					if (num4 > -1)
					{
						if (fontBorder != null)
						{
							g.drawRegion(fontBorder.imgFont, this.fImages[num4][0], this.fImages[num4][1], this.fImages[num4][2], this.fImages[num4][3], 0, num + 1, y + 1, 20);
						}
						g.drawRegion(this.imgFont, this.fImages[num4][0], this.fImages[num4][1], this.fImages[num4][2], this.fImages[num4][3], 0, num, y, 20);
					}
					num += this.fImages[num4][2] + this.space;
				}
				if (align == mFont.LEFT)
				{
					j = x + this.getWidth(st);
				}
				else if (align == mFont.RIGHT)
				{
					j = x - this.getWidth(st2);
				}
				else
				{
					// When centered, num has already advanced past st, so the second part
					// continues where the first ended.
					j = num;
				}
				for (int i = st2.Length, k = 0; k < i; k++)
				{
					num4 = this.strFont.IndexOf(st2[k]);
					if (num4 == -1)
					{
						num4 = 0;
					}
					if (num4 > -1)
					{
						if (fontBorder != null)
						{
							g.drawRegion(fontBorder.imgFont, this.fImages[num4][0], this.fImages[num4][1], this.fImages[num4][2], this.fImages[num4][3], 0, j + 1, y + 1, 20);
						}
						g.drawRegion(font2.imgFont, this.fImages[num4][0], this.fImages[num4][1], this.fImages[num4][2], this.fImages[num4][3], 0, j, y, 20);
					}
					j += this.fImages[num4][2] + this.space;
				}
			}
		}
		else
		{
			this.drawString_2Color_nodata(g, st, st2, font2, x, y, align, fontBorder);
		}
	}

	/// <summary>
	/// Draws a shadow copy in font at (+1,+1), then this font on top; the TemFont path passes align
	/// straight to TemFont instead of computing x here.
	/// </summary>
	public void drawString_border(mGraphics g, string st, int x, int y, int align, mFont font)
	{
		if (this.isHaveData)
		{
			if (this.ispaintTTF())
			{
				
				int num = x;
				font.temfont.drawString(g, st, num + 1, y + 1, align);
				this.temfont.drawString(g, st, num, y, align);
			}
			else
			{
				
				int num2;
				int num3 = st.Length;
				if (align == mFont.LEFT)
				{
					num2 = x;
				}
				else if (align == mFont.RIGHT)
				{
					num2 = x - this.getWidth(st);
				}
				else
				{
					num2 = x - (this.getWidth(st) >> 1);
				}
				for (int i = 0; i < num3; i++)
				{
                    int num = this.strFont.IndexOf(st[i]);
					if (num == -1)
					{
						num = 0;
					}
					if (num > -1)
					{
						// The shadow is cut from font's image with this font's records, so both
						// images need the same layout.
						g.drawRegion(font.imgFont, this.fImages[num][0], this.fImages[num][1], this.fImages[num][2], this.fImages[num][3], 0, num2 + 1, y + 1, 20);
                        g.drawRegion(this.imgFont, this.fImages[num]  [0], this.fImages[num]  [1], this.fImages[num]  [2], this.fImages[num]  [3], 0, num2, y, 20);
					}
					num2 += this.fImages[num] [2] + this.space;
				}
			}
		}
		else
		{
			this.drawString_border_nodata(g, st, x, y, align, font);
		}
	}

	/// <summary>
	/// Lays out three parts with widths measured by this font: str1 in cl1, str_center in this
	/// font, and str2 in cl2. When centered, str_center is centered on x, str1 is right-aligned to
	/// its left edge, and str2 starts at its right edge; with a 10-pixel center at x=50, str1 ends
	/// at 45 and str2 starts at 55.
	/// </summary>
	public void drawString_2_color(mGraphics g, string str1, mFont cl1, string str2, mFont cl2, string str_center, int x, int y, int align)
	{
		if (align == mFont.LEFT)
		{
			cl1.drawString(g, str1, x, y, 0);
			this.drawString(g, str_center, x + this.getWidth(str1), y, 0);
			cl2.drawString(g, str2, x + this.getWidth(str1) + this.getWidth(str_center), y, 0);
		}
		else if (align == mFont.RIGHT)
		{
			cl1.drawString(g, str1, x - this.getWidth(str2) - this.getWidth(str_center), y, 1);
			this.drawString(g, str_center, x - this.getWidth(str2), y, 1);
			cl2.drawString(g, str2, x, y, 1);
		}
		else
		{
			cl1.drawString(g, str1, x - this.getWidth(str_center) / 2, y, 1);
			this.drawString(g, str_center, x, y, 2);
			cl2.drawString(g, str2, x + this.getWidth(str_center) / 2, y, 0);
		}
	}

	/// <summary>
	/// Greedy word wrap. Characters build up until the width passes lineWidth. The line is then cut
	/// at the last space, and i is rewound so scanning resumes after that space. For "ab cd"
	/// overflowing at "ab c", the line "ab" is emitted and i becomes 2, so the next line starts at
	/// 'c'. A '\n' always ends the current line.
	/// </summary>
	public mVector splitFontVector(string src, int lineWidth)
	{
		mVector vector = new mVector("mFont lines");
		string text = string.Empty;
		for (int i = 0; i < src.Length; i++)
		{
			if (src[i] == '\n')
			{
				vector.addElement(text);
				text = string.Empty;
			}
			else
			{
				text += src[i];
				if (this.getWidth(text) > lineWidth)
				{
					int num = 0;
					num = text.Length - 1;
					while (num >= 0 && text[num] != ' ')
					{
						num--;
					}
					// With no space to cut at, the line is emitted without its last character, and
					// the i-- lets that character start the next line.
					if (num < 0)
					{
						num = text.Length - 1;
						if (num > 0)
						{
							i--;
						}
					}
					vector.addElement(text.Substring(0, num));
					i = i - (text.Length - num) + 1;
					text = string.Empty;
				}
				// The leftover text is emitted only at the last character and only if it is not
				// blank, so trailing spaces add no line.
				if (i == src.Length - 1 && !text.Trim().Equals(string.Empty))
				{
					vector.addElement(text);
				}
			}
		}
		return vector;
	}

	/// <summary>
	/// Splits on every occurrence and always returns at least one element; empty pieces are kept,
	/// so "a,,b" gives {"a","","b"}. separator must be non-empty, because IndexOf of an empty
	/// string returns 0 and the loop would never end.
	/// </summary>
	public static string[] split(string original, string separator)
	{
		mVector vector = new mVector("mFont nodes");
		int num = original.IndexOf(separator);
		while (num >= 0)
		{
			vector.addElement(original.Substring(0, num));
			original = original.Substring(num + separator.Length);
			num = original.IndexOf(separator);
		}
		vector.addElement(original);
		string[] array = new string[vector.size()];
		if (vector.size() > 0)
		{
			for (int i = 0; i < vector.size(); i++)
			{
				array[i] = (string)vector.elementAt(i);
			}
		}
		return array;
	}

	/// <summary>
	/// Each word that still has a space after it becomes its first letter plus "-", and the rest of
	/// the string from the last word on is appended whole. For example, "ab cd ef" gives "a-c-ef".
	/// </summary>
	public string splitFirst(string str)
	{
		string text = string.Empty;
		bool flag = false;
		for (int i = 0; i < str.Length; i++)
		{
			if (!flag)
			{
				string text2 = str.Substring(i);
				if (this.compare(text2, " "))
				{
					text = text + str[i] + "-";
				}
				else
				{
					text += text2;
				}
				flag = true;
			}
			else if (str[i] == ' ')
			{
				flag = false;
			}
		}
		return text;
	}

	/// <summary>
	/// Same lines as splitFontVector, copied into an array.
	/// </summary>
	public string[] splitFontArray(string src, int lineWidth)
	{
		mVector ffont = this.splitFontVector(src, lineWidth);
		string[] array = new string[ffont.size()];
		for (int i = 0; i < ffont.size(); i++)
		{
			array[i] = ffont.elementAt(i).ToString();
		}
		return array;
	}

	/// <summary>
	/// True when any single character of strSource equals str; str longer or shorter than one
	/// character can never match.
	/// </summary>
	public bool compare(string strSource, string str)
	{
		for (int i = 0; i < strSource.Length; i++)
		{
			if (strSource[i].ToString().Equals(str))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Draws only for strip fonts and returns at once for data fonts. y is advanced by height
	/// before each line, so the first line is drawn at y + height.
	/// </summary>
	public void drawSplitString(mGraphics g, string[] s, int x, int y, int align, int lineWidth, bool isClip)
	{
		if (this.isHaveData)
		{
			return;
		}
		else
		{
			int num = y;
			for (int i = 0; i < s.Length; i++)
			{
				num += this.height;
				this.drawString_nodata(g, s[i], x, num, align);
			}
		}
	}

	/// <summary>
	/// Strip drawing: glyph index n is the row at y = n*height, taken across the full imgWidth. For
	/// example, 'a' in a small font is index 15 and is cut from y = 105.
	/// </summary>
	public void drawString_nodata(mGraphics g, string st, int x, int y, int align)
	{
		if (this.toLowerCase)
		{
			st = st.ToLower();
		}
		int num2;
		int num3 = st.Length;
		if (align == mFont.LEFT)
		{
			num2 = x;
		}
		else if (align == mFont.RIGHT)
		{
			num2 = x - this.getWidth(st);
		}
		else
		{
			num2 = x - (this.getWidth(st) >> 1);
		}
		for (int i = 0; i < num3; i++)
		{
			int num4 = this.strFont.IndexOf(st[i]);
			if (num4 == -1)
			{
				// An unknown character uses the last index, which is the trailing space in each
				// strip font's order string.
				num4 = this.charWidth.Length - 1;
			}
			if (num4 > -1)
			{
				g.drawRegion(this.imgFont, 0, num4 * this.height, this.imgWidth, this.height, 0, num2, y, 20);
			}
			num2 += (int)this.charWidth[num4] + this.space;
		}
	}

	/// <summary>
	/// Strip version of drawString_2Color; only st is lower-cased, and st2 is looked up as given.
	/// </summary>
	public void drawString_2Color_nodata(mGraphics g, string st, string st2, mFont font2, int x, int y, int align, mFont fontBorder)
	{
		if (this.toLowerCase)
		{
			st = st.ToLower();
		}
		int num2;
		if (align == mFont.LEFT)
		{
			num2 = x;
		}
		else if (align == mFont.RIGHT)
		{
			num2 = x - this.getWidth(st + st2);
		}
		else
		{
			num2 = x - (this.getWidth(st + st2) >> 1);
		}
		int num3;
		for (int i = st.Length, k = 0; k < i; k++)
		{
			num3 = this.strFont.IndexOf(st[k]);
			if (num3 == -1)
			{
				num3 = this.charWidth.Length - 1;
			}
			if (num3 > -1)
			{
				if (fontBorder != null)
				{
					g.drawRegion(fontBorder.imgFont, 0, num3 * this.height, this.imgWidth, this.height, 0, num2 + 1, y + 1, 20);
				}
				g.drawRegion(this.imgFont, 0, num3 * this.height, this.imgWidth, this.height, 0, num2, y, 20);
			}
			num2 += (int)this.charWidth[num3] + this.space;
		}
		int j;
		if (align == mFont.LEFT)
		{
			j = x + this.getWidth(st);
		}
		else if (align == mFont.RIGHT)
		{
			j = x - this.getWidth(st2);
		}
		else
		{
			// When centered, the second string continues from the end of the first.
			j = num2;
		}
		for (int i = st2.Length, k = 0; k < i; k++)
		{
			num3 = this.strFont.IndexOf(st2[k]);
			if (num3 == -1)
			{
				num3 = this.charWidth.Length - 1;
			}
			if (num3 > -1)
			{
				if (fontBorder != null)
				{
					g.drawRegion(fontBorder.imgFont, 0, num3 * this.height, this.imgWidth, this.height, 0, j + 1, y + 1, 20);
				}
				g.drawRegion(font2.imgFont, 0, num3 * this.height, this.imgWidth, this.height, 0, j, y, 20);
			}
			j += (int)this.charWidth[num3] + this.space;
		}
	}

	/// <summary>
	/// Strip version of drawString_border: a shadow row from font at (+1,+1), then this font's row
	/// on top.
	/// </summary>
	public void drawString_border_nodata(mGraphics g, string st, int x, int y, int align, mFont font)
	{
		if (this.toLowerCase)
		{
			st = st.ToLower();
		}
		int num2;
		int num3 = st.Length;
		if (align == mFont.LEFT)
		{
			num2 = x;
		}
		else if (align == mFont.RIGHT)
		{
			num2 = x - this.getWidth(st);
		}
		else
		{
			num2 = x - (this.getWidth(st) >> 1);
		}
		for (int i = 0; i < num3; i++)
		{
			int num4 = this.strFont.IndexOf(st[i]);
			if (num4 == -1)
			{
				num4 = this.charWidth.Length - 1;
			}
			if (num4 > -1)
			{
				g.drawRegion(font.imgFont, 0, num4 * this.height, this.imgWidth, this.height, 0, num2 + 1, y + 1, 20);
				g.drawRegion(this.imgFont, 0, num4 * this.height, this.imgWidth, this.height, 0, num2, y, 20);
			}
			num2 += (int)this.charWidth[num4] + this.space;
		}
	}

	/// <summary>
	/// Replaces every occurrence using string.Replace.
	/// </summary>
	public static string replace(string _text, string _searchStr, string _replacementStr)
	{
		return _text.Replace(_searchStr, _replacementStr);
	}

	/// <summary>
	/// Index-based wrap, where num2 is a line's start and num3 its inclusive end. Characters are
	/// taken until the width reaches lineWidth, a newline comes next, or the text ends. If a word
	/// would be cut, num3 backs up to the end of the previous word, keeping the hard cut when no
	/// break exists after num2. Text of length 0 or 1 is returned as a single element.
	/// </summary>
	public string[] splitFontBStrInLine(string src, int lineWidth)
	{
		mVector vector = new mVector("splitFontBStrInLine");
		int num = src.Length;
		if (num <= 1)
		{
			return new string[]
			{
				src
			};
		}
		string text = string.Empty;
		int num2 = 0;
		int num3 = 0;
		for (;;)
		{
			// For "ab cd" where "ab " reaches the limit, the scan stops with num3 at 3, backs up
			// to 1 and emits "ab"; the leading space is then skipped, and "cd" follows as the last
			// line.
			while (this.getWidth(text) < lineWidth)
			{
				text += src[num3++];
				if (src[num3] == '\n')
				{
					break;
				}
				if (num3 >= num - 1)
				{
					num3 = num - 1;
					break;
				}
			}
			if (num3 != num - 1 && src[num3 + 1] != ' ')
			{
				int num4 = num3;
				while (src[num3 + 1] != '\n' && (src[num3 + 1] != ' ' || src[num3] == ' ') && num3 != num2)
				{
					num3--;
				}
				if (num3 == num2)
				{
					num3 = num4;
				}
			}
			vector.addElement(src.Substring(num2, num3 + 1 - num2));
			if (num3 == num - 1)
			{
				break;
			}
			num2 = num3 + 1;
			// Spaces between lines are skipped, so no wrapped line after the first starts with a
			// space.
			while (num2 != num - 1 && src[num2] == ' ')
			{
				num2++;
			}
			if (num2 == num - 1)
			{
				break;
			}
			num3 = num2;
			text = string.Empty;
		}
		string[] array = new string[vector.size()];
		for (int i = 0; i < vector.size(); i++)
		{
			array[i] = (string)vector.elementAt(i);
		}
		return array;
	}
}
