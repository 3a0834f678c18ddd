using UnityEngine;

/// <summary>
/// InfoShow class - Text information display with color
/// </summary>
public class InfoShow
{
    public string strShow;   // Text to display
    public sbyte color;      // Color of the text
    public int id;           // Unique identifier

    /// <summary>
    /// Stores str as given; id is not checked for uniqueness here.
    /// </summary>
    public InfoShow(int id, string str, sbyte color)
    {
        this.strShow = str;
        this.id = id;
        this.color = color;
    }
}
