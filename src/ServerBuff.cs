/*
 * Keeps one shared list of small status icons, each tied to a short ID, an optional item and an
 * optional countdown, and draws them in a row. addServerBuff appends entries, while setStop,
 * setItem and setTime change every entry with a given ID. paint both draws and prunes the list
 * each frame, and it is the only place entries leave.
 */
using System;
using UnityEngine;

public class ServerBuff
{
    /// <summary>
    /// The negative IDs below are the ones SaveRms uses for the auto-use HP, MP and mount potion
    /// entries.
    /// </summary>
    public static mVector vecBuff = new mVector("vecBuff ServerBuff");
    public static int w = 16;
    public static int h = 16;
    public static short ID_AUTO_HP = -1;
    public static short ID_AUTO_MP = -2;
    public static short ID_AUTO_MOUNT = -3;
    private short ID;
    private long timeStart;
    private int secondCount;
    private string strTime;
    private bool isStop;
    private MainItem item;

    /// <summary>
    /// A secondCount of -1 means no countdown: paint never builds a time text for the entry and
    /// keeps drawing it until setStop marks it.
    /// </summary>
    public static void addServerBuff(short ID, MainItem item, long timeStart, int secondCount)
    {
        ServerBuff sb = new ServerBuff();
        sb.ID = ID;
        sb.timeStart = timeStart;
        sb.secondCount = secondCount;
        sb.strTime = string.Empty;
        sb.item = item;
        sb.isStop = false;
        vecBuff.addElement(sb);
    }

    /// <summary>
    /// Applies to every entry with this ID, not only the first. Stopped entries are removed by the
    /// next paint.
    /// </summary>
    public static void setStop(short ID, bool iss)
    {
        for (int i = 0; i < vecBuff.size(); i++)
        {
            ServerBuff sb = (ServerBuff)vecBuff.elementAt(i);
            if (sb != null)
            {
                if (sb.ID == ID)
                {
                    sb.isStop = iss;
                }
            }
        }
    }

    public static void setItem(short ID, MainItem it)
    {
        for (int i = 0; i < vecBuff.size(); i++)
        {
            ServerBuff sb = (ServerBuff)vecBuff.elementAt(i);
            if (sb != null)
            {
                if (sb.ID == ID)
                {
                    sb.item = it;
                }
            }
        }
    }

    /// <summary>
    /// Restarts the countdown from GameCanvas.timeNow for every entry with this ID.
    /// </summary>
    public static void setTime(short ID, int secondCount)
    {
        for (int i = 0; i < vecBuff.size(); i++)
        {
            ServerBuff sb = (ServerBuff)vecBuff.elementAt(i);
            if (sb != null)
            {
                if (sb.ID == ID)
                {
                    sb.secondCount = secondCount;
                    sb.timeStart = GameCanvas.timeNow;
                }
            }
        }
    }

    public static void paint(mGraphics g, int x, int y)
    {
        if (vecBuff.size() <= 0)
        {
            return;
        }
        for (int i = 0; i < vecBuff.size(); i++)
        {
            ServerBuff sb = (ServerBuff)vecBuff.elementAt(i);
            if (sb.secondCount != -1)
            {
                sb.strTime = CRes.getTimeCountDown(sb.timeStart, sb.secondCount, false, true);
            }
            bool remove = false;
            if (sb.isStop)
            {
                remove = true;
            }
            // A timed entry is drawn while CRes.getTimeCountDown returns a non-empty text, and it
            // is removed once that text is empty. An untimed entry is always drawn.
            if ((sb.secondCount != -1 && !sb.strTime.Equals(string.Empty)) || sb.secondCount == -1)
            {
                // Icons sit side by side, one pixel apart. With w of 16, entry 2 starts at x + 34.
                int xc = x + i * (ServerBuff.w + 1);
                g.setColor(7829111);
                g.fillRect(xc, y, ServerBuff.w, ServerBuff.h);
                if (sb.item != null)
                {
                    sb.item.paint(g, xc, y, ServerBuff.w, true, true);
                }
                if (!sb.strTime.Equals(string.Empty))
                {
                    mFont.small_white.drawString(g, sb.strTime, xc + ServerBuff.w / 2, y + ServerBuff.h, 2);
                }
            }
            else
            {
                remove = true;
            }
            if (remove == true)
            {
                // Stepping i back after a removal stops the loop from skipping the entry that
                // slides into this index. A stopped entry is still drawn in the frame in which it
                // is removed.
                vecBuff.removeElement(sb);
                i--;
            }
        }
    }
}
