using System;
using UnityEngine;

/// <summary>
/// An image of the game: a texture from the resources folder or from PNG bytes (downloaded or kept
/// in local storage). Sizes are game pixels, one texture pixel each.
/// </summary>
public class mImage
{
    /// <summary>
    /// Side of the blank image that stands in for a missing resource.
    /// </summary>
    private const int BLANK_SIZE = 16;

    public Texture2D image;

    private mImage(Texture2D image)
    {
        this.image = image;
        // Pixel art is scaled by whole zoom steps; smoothing would blur it.
        this.image.filterMode = FilterMode.Point;
    }

    /// <summary>
    /// Loads Main.res + path without ".png", e.g. "/interface/tab_0.png" from "res/interface/tab_0".
    /// When the resources hold no such image, a transparent 16x16 image takes its place, so that a
    /// screen still works without its art; but a monster's picture ("/mon/...") is then null, as
    /// its callers (ObjectData.getImageAll, MonsterBoss) read it, so that they take it from local
    /// storage or the server, whose frame height is the monster's height.
    /// </summary>
    public static mImage createImage(string path)
    {
        string name = Main.res + path;
        if (name.EndsWith(".png"))
        {
            name = name.Substring(0, name.Length - 4);
        }
        Texture2D tex = Resources.Load<Texture2D>(name);
        if (tex == null && path.StartsWith("/mon/"))
        {
            return null;
        }
        if (tex == null)
        {
            tex = new Texture2D(BLANK_SIZE, BLANK_SIZE);
            tex.SetPixels(new Color[BLANK_SIZE * BLANK_SIZE]);
            tex.Apply();
        }
        return new mImage(tex);
    }

    /// <summary>
    /// Decodes the PNG in data[offset .. offset + len). Throws when the bytes are not an image, so
    /// that callers can ask the server again.
    /// </summary>
    public static mImage createImage(sbyte[] data, int offset, int len)
    {
        byte[] png = new byte[len];
        Buffer.BlockCopy(data, offset, png, 0, len);
        Texture2D tex = new Texture2D(2, 2);
        if (!tex.LoadImage(png))
        {
            throw new ArgumentException("mImage: data is not an image");
        }
        return new mImage(tex);
    }

    public int getWidth()
    {
        return this.image.width;
    }

    public int getHeight()
    {
        return this.image.height;
    }

    public static int getImageWidth(Texture2D image)
    {
        return image.width;
    }

    public static int getImageHeight(Texture2D image)
    {
        return image.height;
    }
}
