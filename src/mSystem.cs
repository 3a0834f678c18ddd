using System;
using System.Net.Http;
using UnityEngine;

/// <summary>
/// The device and runtime services the game calls: logging, the clock, arrays, links and HTTP.
/// </summary>
public class mSystem
{
    private static readonly HttpClient http = new HttpClient();

    public static void println(object s)
    {
        Debug.Log(s);
    }

    public static void printlnErr(object s)
    {
        Debug.LogError(s);
    }

    public static void printlnError(Exception e)
    {
        Debug.LogError(e);
    }

    /// <summary>
    /// Milliseconds since 1970-01-01 UTC, as Java's System.currentTimeMillis.
    /// </summary>
    public static long currentTimeMillis()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    /// <summary>
    /// An a x b jagged array of zeros, as Java's new int[a][b].
    /// </summary>
    public static int[][] new_M_Int(int a, int b)
    {
        int[][] arr = new int[a][];
        for (int i = 0; i < a; i++)
        {
            arr[i] = new int[b];
        }
        return arr;
    }

    /// <summary>
    /// An a x b jagged array of nulls, as Java's new String[a][b].
    /// </summary>
    public static string[][] new_M_String(int a, int b)
    {
        string[][] arr = new string[a][];
        for (int i = 0; i < a; i++)
        {
            arr[i] = new string[b];
        }
        return arr;
    }

    public static void gc()
    {
        GC.Collect();
    }

    public static string getImei()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public static string getModel()
    {
        return SystemInfo.deviceModel;
    }

    /// <summary>
    /// The device's memory in megabytes.
    /// </summary>
    public static int getRam()
    {
        return SystemInfo.systemMemorySize;
    }

    public static void openUrl(string url)
    {
        Application.OpenURL(url);
    }

    /// <summary>
    /// Fetches url with an HTTP GET and returns the response body; "" when the request fails.
    /// </summary>
    public static string connectHTTP(string url)
    {
        try
        {
            return mSystem.http.GetStringAsync(url).GetAwaiter().GetResult();
        }
        catch (Exception e)
        {
            mSystem.printlnErr("connectHTTP " + url + ": " + e.Message);
            return string.Empty;
        }
    }
}
