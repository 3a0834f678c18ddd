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
            return Input.location.lastData.latitude.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Degrees east, e.g. "105.8542".
    /// </summary>
    public static string Longitude
    {
        get
        {
            return Input.location.lastData.longitude.ToString(CultureInfo.InvariantCulture);
        }
    }
}
