using UnityEngine;

/// <summary>
/// Frame class - Defines position and image data for animation frames
/// </summary>
public class Frame
{
    public short[] dx;         // X offsets for each part of the frame
    public short[] dy;         // Y offsets for each part of the frame
    public sbyte[] idImg;      // Image IDs for each part of the frame

    /// <summary>
    /// Leaves dx, dy and idImg null until the caller assigns them.
    /// </summary>
    public Frame()
    {
    }
}
