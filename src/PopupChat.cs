using System;

/// <summary>
/// Speech bubble above a point (x, y). The text is split into "\n" segments that are shown one
/// after another, each with its own timer.
/// </summary>
public class PopupChat : AvMain
{
	public int dy;
	public int h;
	public int w;
	public int indexpaint;
	private mVector vecItem = new mVector();
	public string[] strChat;
	public string[] strSplit;
	/// <summary>
	/// Coordinates are the bubble's bottom-center anchor.
	/// </summary>
	public int x = MotherCanvas.hw;
	public int y = MotherCanvas.hh;
	private int maxW = 100;
	private long timeEnd;
	private mImage imgChat;
	private int seconds;
	public static mImage[] mPopup = new mImage[3];
	/// <summary>
	/// Only color_white is used for the fill here.
	/// </summary>
	private int[] color = new int[]
	{
		1313820,
		15921908
	};
	private bool isItem;
	private int[][] mPosItem;
	public int iStr;
	public void setChat(string strContent, mImage img, int seconds)
	{
		isItem = false;
		this.seconds = seconds;
		strContent = strContent.Trim();
		// The starting wrap width is the text width, kept between 20 and 100 pixels.
		w = mFont.pixel_black.getWidth(strContent);
		if (w > 100)
		{
			w = 100;
		}
		else if (w < 20)
		{
			w = 20;
		}
		dy = 20;
		strSplit = mFont.split(strContent, "\n");
		iStr = 0;
		imgChat = img;
		setInit();
	}

	public void setChatItem(string strContent, mVector vecItem, int seconds)
	{
		isItem = true;
		this.vecItem = vecItem;
		this.seconds = seconds;
		strContent = strContent.Trim();
		w = mFont.pixel_black.getWidth(strContent);
		if (w > maxW)
		{
			w = maxW;
		}
		else if (w < 20)
		{
			w = 20;
		}
		dy = 20;
		strSplit = mFont.split(strContent, "\n");
		iStr = 0;
		setInitItem();
	}

	public void setInit()
	{
		strChat = mFont.pixel_black.splitFontArray(strSplit[iStr], w);
		// Text that wraps into 4 or more lines is re-wrapped at the full maxW, giving a wider,
		// shorter bubble.
		if (strChat.Length >= 4)
		{
			w = maxW;
			strChat = mFont.pixel_black.splitFontArray(strSplit[iStr], w);
		}
		h = strChat.Length * GameCanvas.hText;
		// The bubble is widened to 20 pixels more than the image, and 10 pixels of padding are
		// added under the image.
		if (imgChat != null)
		{
			if (w < imgChat.getWidth())
			{
				w = imgChat.getWidth() + 20;
			}
			if (h < strChat.Length * GameCanvas.hText + imgChat.getHeight())
			{
				h = strChat.Length * GameCanvas.hText + imgChat.getHeight() + 10;
			}
		}
		// seconds == 0 means automatic timing: 3 s for up to 2 lines, 6 s for more. Any other
		// value is applied to each segment.
		if (seconds == 0)
		{
			if (strChat.Length <= 2)
			{
				timeEnd = GameCanvas.timeNow + 3000;
			}
			else
			{
				timeEnd = GameCanvas.timeNow + 6000;
			}
		}
		else
		{
			timeEnd = GameCanvas.timeNow + (long)(seconds * 1000);
		}
	}

	public void setInitItem()
	{
		strChat = mFont.pixel_black.splitFontArray(strSplit[iStr], w);
		h = strChat.Length * GameCanvas.hText;
		if (vecItem.size() > 0)
		{
			// An item row adds 20 pixels of height, with 20 pixels of width per item, capped at
			// the screen width minus 10.
			h = strChat.Length * GameCanvas.hText + 20;
			int num = 20;
			int num2 = num * vecItem.size();
			if (num2 > w)
			{
				w = num2;
			}
			if (w > MotherCanvas.w - 10)
			{
				w = MotherCanvas.w - 10;
			}
			mPosItem = mSystem.new_M_Int(vecItem.size(), 2);
			for (int i = 0; i < vecItem.size(); i++)
			{
				MainItem mainItem = (MainItem)vecItem.elementAt(i);
				if (mainItem != null)
				{
					// Offsets are centered on x; for example, 3 items give -30, -10 and 10.
					mPosItem[i][0] = i * num - vecItem.size() * num / 2;
					mPosItem[i][1] = strChat.Length * GameCanvas.hText + 2;
				}
			}
		}
		if (seconds == 0)
		{
			if (strChat.Length <= 2)
			{
				timeEnd = GameCanvas.timeNow + 3000;
			}
			else
			{
				timeEnd = GameCanvas.timeNow + 6000;
			}
		}
		else
		{
			timeEnd = GameCanvas.timeNow + (long)(seconds * 1000);
		}
	}

	public override void update()
	{
		// The slide-in offset drops by 2 per update, from 20 to 0 over 10 updates.
		if (dy > 0)
		{
			dy -= 2;
		}
	}

	public override void paint(mGraphics g)
	{
		if (GameScreen.setIsInScreen(x, y, w, h))
		{
			paintPopup(g);
		}
	}

	public void updatePos(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public void setiStr(int i)
	{
		// The last segment cannot be chosen here; only setOff reaches it.
		if (strSplit != null && i < strSplit.Length - 1)
		{
			iStr = i;
			setInit();
		}
	}

	public bool setOff()
	{
		// seconds == -1 never expires. When a segment's time ends, the next segment starts and
		// slides in again. True is returned only after the last segment.
		if (timeEnd - GameCanvas.timeNow <= 0 && seconds != -1)
		{
			if (strSplit != null && iStr < strSplit.Length - 1)
			{
				iStr++;
				setInit();
				dy = 20;
				return false;
			}
			return true;
		}
		return false;
	}

	public void paintPopup(mGraphics g)
	{
		try
		{
			// num is the top of the text area and num2 is its left edge.
			int num = y - h + dy - 10;
			int num2 = x - w / 2;
			g.setColor(color_white);
			g.fillRect(num2 - 1, num - 1, w + 2, h + 2);
			int num3 = 4;
			int width = mPopup[0].getWidth();
			// The border sheets hold 4 stacked cells: top, left, right and bottom edges. For the
			// corner sheet, the cells are the four corners.
			int num4 = mPopup[0].getHeight() / num3;
			int num5 = w / width;
			if (w % width > 0)
			{
				num5++;
			}
			for (int i = 0; i < num5; i++)
			{
				if (i < num5 - 1)
				{
					g.drawRegion(mPopup[2], 0, 0, width, num4, 0, num2 + i * width, num - num4, 0);
					g.drawRegion(mPopup[2], 0, 3 * num4, width, num4, 0, num2 + i * width, num + h, 0);
				}
				else
				{
					// The last edge tile is aligned to the right edge and may overlap the one
					// before it, so no part of it spills past w.
					g.drawRegion(mPopup[2], 0, 0, width, num4, 0, num2 + w - width, num - num4, 0);
					g.drawRegion(mPopup[2], 0, 3 * num4, width, num4, 0, num2 + w - width, num + h, 0);
				}
			}
			int num6 = h / num4;
			if (h % num4 > 0)
			{
				num6++;
			}
			for (int j = 0; j < num6; j++)
			{
				if (j < num6 - 1)
				{
					g.drawRegion(mPopup[2], 0, num4, width, num4, 0, num2 - num4, num + j * num4, 0);
					g.drawRegion(mPopup[2], 0, 2 * num4, width, num4, 0, num2 + w, num + j * num4, 0);
				}
				else
				{
					g.drawRegion(mPopup[2], 0, num4, width, num4, 0, num2 - num4, num + h - num4, 0);
					g.drawRegion(mPopup[2], 0, 2 * num4, width, num4, 0, num2 + w, num + h - num4, 0);
				}
			}
			g.drawRegion(mPopup[0], 0, 0, width, num4, 0, num2 - width, num - num4, 0);
			g.drawRegion(mPopup[0], 0, num4, width, num4, 0, num2 + w, num - num4, 0);
			g.drawRegion(mPopup[0], 0, 3 * num4, width, num4, 0, num2 - width, num + h, 0);
			g.drawRegion(mPopup[0], 0, 2 * num4, width, num4, 0, num2 + w, num + h, 0);
			// indexpaint 1 draws the tail above the bubble, rotated; any other value draws it
			// below.
			if (indexpaint == 1)
			{
				g.drawRegion(mPopup[1], 0, 0, 7, 7, 3, num2 + w / 2 - width, num - 9, 0);
			}
			else
			{
				g.drawImage(mPopup[1], num2 + w / 2 - width, num + h + 2, 0);
			}
			for (int k = 0; k < strChat.Length; k++)
			{
				mFont.pixel_black.drawString(g, strChat[k], num2 + w / 2, num + k * GameCanvas.hText, 2);
			}
			if (imgChat != null)
			{
				g.drawImage(imgChat, num2 + w / 2 - imgChat.getWidth() / 2, num + strChat.Length * GameCanvas.hText + 5, 0);
			}
			if (isItem)
			{
				for (int l = 0; l < vecItem.size(); l++)
				{
					MainItem mainItem = (MainItem)vecItem.elementAt(l);
					if (mainItem != null)
					{
						int num7 = x + mPosItem[l][0];
						int num8 = num + mPosItem[l][1];
						// Items are drawn with their slot frame on top.
						mainItem.paint(g, num7, num8, mImage.getImageWidth(AvMain.imgTab[4].image), isPaintbg: true, isPaintnum: true);
						g.drawImage(AvMain.imgTab[4], num7, num8, 0);
					}
				}
			}
		}
		catch (Exception ex)
		{
			mSystem.printlnErr(ex.StackTrace);
		}
	}
}
