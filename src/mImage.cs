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
    /// Folders of the art that the server also sends (monsters and boss parts, tile sheets): their
    /// callers (ObjectData, MonsterBoss) test for null and then ask the server for the picture.
    /// </summary>
    private static readonly string[] SERVED = { "/mon/", "/tile/" };

    /// <summary>
    /// Loads Main.res + path without ".png", e.g. "/interface/tab_0.png" from "res/interface/tab_0".
    /// When the resources hold no such image: null for the art the server also sends (SERVED), as
    /// Resources.Load gives; otherwise a transparent 16x16 image takes its place, so that a screen
    /// still works without its art (those callers use the image without testing it).
    /// </summary>
    public static mImage createImage(string path)
    {
        string name = Main.res + path;
        if (name.EndsWith(".png"))
        {
            name = name.Substring(0, name.Length - 4);
        }
        Texture2D tex = Resources.Load<Texture2D>(name);
        if (tex == null && Array.Exists(SERVED, path.StartsWith))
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
