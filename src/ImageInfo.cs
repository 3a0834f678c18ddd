using UnityEngine;

/// <summary>
/// ImageInfo class - Information about an image including position and dimensions
/// </summary>
public class ImageInfo
{
    public int ID;       // Image identifier
    public int x0;       // X position in source image
    public int y0;       // Y position in source image
    public int w;        // Width
    public int h;        // Height

    /// <summary>
    /// All fields stay zero until the caller assigns them.
    /// </summary>
    public ImageInfo()
    {
    }
}
