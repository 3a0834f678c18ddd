using System.Globalization;
using UnityEngine;

/// <summary>
/// The device's position, as the text the game sends to the server.
/// </summary>
public class GPS
{
    /// <summary>
    /// Degrees north, e.g. "21.0285".
    /// </summary>
    public static string Latitude
    {
        get
        {
            return Location.latitude.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Degrees east, e.g. "105.8542".
    /// </summary>
    public static string Longitude
    {
        get
        {
            return Location.longitude.ToString(CultureInfo.InvariantCulture);
        }
    }
}
