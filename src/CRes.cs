using System;

/// <summary>
/// Shared maths and text helpers. Angles are whole degrees, 0 pointing right and 90 pointing down
/// (screen y grows downwards); sin, cos and tan come back scaled by 1000.
/// </summary>
public class CRes
{
    private static readonly Random rnd = new Random();

    /// <summary>
    /// sin and cos of 0..359 degrees, scaled by 1000; loadSinCos fills them.
    /// </summary>
    private static int[] sinTable;

    private static int[] cosTable;

    /// <summary>
    /// tan of 0..359 degrees, scaled by 1000, held within tan(89) so 90 and 270 stay finite.
    /// </summary>
    private static int[] tanTable;

    public static void loadSinCos()
    {
        CRes.sinTable = new int[360];
        CRes.cosTable = new int[360];
        CRes.tanTable = new int[360];
        double maxTan = Math.Tan(89 * Math.PI / 180) * 1000;
        for (int a = 0; a < 360; a++)
        {
            double r = a * Math.PI / 180;
            CRes.sinTable[a] = (int)Math.Round(Math.Sin(r) * 1000);
            CRes.cosTable[a] = (int)Math.Round(Math.Cos(r) * 1000);
            CRes.tanTable[a] = (int)Math.Round(Math.Clamp(Math.Tan(r) * 1000, -maxTan, maxTan));
        }
    }

    public static int sin(int angle)
    {
        return CRes.sinTable[CRes.fixangle(angle)];
    }

    public static int cos(int angle)
    {
        return CRes.cosTable[CRes.fixangle(angle)];
    }

    public static int tan(int angle)
    {
        return CRes.tanTable[CRes.fixangle(angle)];
    }

    /// <summary>
    /// The angle in degrees (0..359) of the direction (dx, dy); 0 for (0, 0).
    /// </summary>
    public static int angle(int dx, int dy)
    {
        return CRes.fixangle((int)Math.Round(Math.Atan2(dy, dx) * 180 / Math.PI));
    }

    /// <summary>
    /// Brings any angle into 0..359 degrees.
    /// </summary>
    public static int fixangle(int angle)
    {
        return ((angle % 360) + 360) % 360;
    }

    /// <summary>
    /// A whole number in 0..max-1; 0 when max is 0 or less.
    /// </summary>
    public static int random(int max)
    {
        return max <= 0 ? 0 : CRes.rnd.Next(max);
    }

    /// <summary>
    /// A whole number in min..max-1; min when max is not above min.
    /// </summary>
    public static int random(int min, int max)
    {
        return max <= min ? min : CRes.rnd.Next(min, max);
    }

    /// <summary>
    /// random(min, max) with a random sign.
    /// </summary>
    public static int random_Am(int min, int max)
    {
        int v = CRes.random(min, max);
        return CRes.rnd.Next(2) == 0 ? v : -v;
    }

    /// <summary>
    /// A whole number in -(max-1)..max-1.
    /// </summary>
    public static int random_Am_0(int max)
    {
        return CRes.random_Am(0, max);
    }

    public static int abs(int v)
    {
        return v < 0 ? -v : v;
    }

    public static float abs(float v)
    {
        return v < 0 ? -v : v;
    }

    /// <summary>
    /// The straight-line distance between two points, in whole pixels.
    /// </summary>
    public static int distance(int x1, int y1, int x2, int y2)
    {
        long dx = x2 - x1;
        long dy = y2 - y1;
        return (int)Math.Sqrt(dx * dx + dy * dy);
    }

    /// <summary>
    /// Whether two rectangles, each given by its top-left corner, width and height, overlap.
    /// </summary>
    public static bool checkCollides(int x1, int y1, int w1, int h1, int x2, int y2, int w2, int h2)
    {
        return x1 < x2 + w2 && x2 < x1 + w1 && y1 < y2 + h2 && y2 < y1 + h1;
    }

    /// <summary>
    /// Sorts the list by ySort, lowest first, which is the order the map and its actors are drawn
    /// in. Elements with the same ySort keep their order.
    /// </summary>
    public static void quickSort(mVector vec)
    {
        int n = vec.size();
        object[] items = new object[n];
        int[] keys = new int[n];
        for (int i = 0; i < n; i++)
        {
            items[i] = vec.elementAt(i);
            keys[i] = CRes.ySortOf(items[i]);
        }
        int[] order = new int[n];
        for (int i = 0; i < n; i++)
        {
            order[i] = i;
        }
        Array.Sort(order, (a, b) => keys[a] != keys[b] ? keys[a].CompareTo(keys[b]) : a.CompareTo(b));
        for (int i = 0; i < n; i++)
        {
            vec.setElementAt(items[order[i]], i);
        }
    }

    private static int ySortOf(object o)
    {
        if (o is MainObject obj)
        {
            return obj.ySort;
        }
        return ((MainItemMap)o).ySort;
    }

    public static void swapIndexVec(mVector vec, int index1, int index2)
    {
        object o = vec.elementAt(index1);
        vec.setElementAt(vec.elementAt(index2), index1);
        vec.setElementAt(o, index2);
    }

    /// <summary>
    /// Splits str at every separator, keeping empty pieces; the pieces start at index count of
    /// the result (callers pass 0).
    /// </summary>
    public static string[] split(string str, string separator, int count)
    {
        int index = str.IndexOf(separator, StringComparison.Ordinal);
        string[] result;
        if (index >= 0)
        {
            result = CRes.split(str.Substring(index + separator.Length), separator, count + 1);
        }
        else
        {
            result = new string[count + 1];
            index = str.Length;
        }
        result[count] = str.Substring(0, index);
        return result;
    }

    /// <summary>
    /// A short form of an amount: 999 stays "999", 1500 gives "1k", 2500000 gives "2m".
    /// </summary>
    public static string convert1k(long v)
    {
        if (CRes.absLong(v) >= 1000000L)
        {
            return v / 1000000L + "m";
        }
        if (CRes.absLong(v) >= 1000L)
        {
            return v / 1000L + "k";
        }
        return v.ToString();
    }

    private static long absLong(long v)
    {
        return v < 0 ? -v : v;
    }

    /// <summary>
    /// The time left of a countdown of second seconds that began at timeStart (milliseconds, as
    /// mSystem.currentTimeMillis), or "" once it has run out. isClock gives "m:ss" (or "h:mm:ss");
    /// isShort gives the largest unit only ("2h", "5m", "30s"); otherwise "1h05m", "4m09s" or
    /// "30s".
    /// </summary>
    public static string getTimeCountDown(long timeStart, long second, bool isClock, bool isShort)
    {
        long left = second - (mSystem.currentTimeMillis() - timeStart) / 1000L;
        if (left <= 0)
        {
            return string.Empty;
        }
        long h = left / 3600;
        long m = left / 60 % 60;
        long s = left % 60;
        if (isClock)
        {
            return h > 0 ? h + ":" + m.ToString("00") + ":" + s.ToString("00") : m + ":" + s.ToString("00");
        }
        if (isShort)
        {
            return h > 0 ? h + "h" : (m > 0 ? m + "m" : s + "s");
        }
        if (h > 0)
        {
            return h + "h" + m.ToString("00") + "m";
        }
        return m > 0 ? m + "m" + s.ToString("00") + "s" : s + "s";
    }

    /// <summary>
    /// How long ago timeChat (local milliseconds) was, in the language's words: "5 phút trước",
    /// "2 giờ 5 phút trước", "3 ngày trước", or "1 tuần trước" from seven days on.
    /// </summary>
    public static string setTimePaint(long timeChat)
    {
        long minutes = (mSystem.currentTimeMillis() - timeChat) / 60000L;
        if (minutes < 0)
        {
            minutes = 0;
        }
        if (minutes < 60)
        {
            return minutes + " " + Lang.phuttruoc;
        }
        if (minutes < 24 * 60)
        {
            return minutes / 60 + " " + Lang.gio + " " + minutes % 60 + " " + Lang.phuttruoc;
        }
        if (minutes < 7 * 24 * 60)
        {
            return minutes / (24 * 60) + " " + Lang.ngaytruoc;
        }
        return Lang.hon1tuan;
    }
}
