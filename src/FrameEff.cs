using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// FrameEff class - Defines visual effect sequence with parts for top and bottom layers
/// </summary>
public class FrameEff
{
    public mVector listPartTop = new mVector();      // List of image parts on the top layer
    public mVector listPartBottom = new mVector();   // List of image parts on the bottom layer
    public sbyte xShadow;                            // X position for shadow effect
    public sbyte yShadow;                            // Y position for shadow effect

    /// <summary>
    /// Constructor for frame effect
    /// </summary>
    public FrameEff(mVector listtop, mVector listbottom)
    {
        // These replace the initial empty lists, so a null argument leaves that list null and
        // getListPartPaint would then throw.
        listPartTop = listtop;
        listPartBottom = listbottom;
    }

    /// <summary>
    /// Get combined list of all parts for painting
    /// </summary>
    public mVector getListPartPaint()
    {
        // Bottom parts are added first so that top parts paint over them. A new list is built on
        // each call, and the stored lists are not changed.
        mVector list = new mVector();
        for (int i = 0; i < this.listPartBottom.size(); i++)
        {
            list.addElement(this.listPartBottom.elementAt(i));
        }
        for (int j = 0; j < this.listPartTop.size(); j++)
        {
            list.addElement(this.listPartTop.elementAt(j));
        }
        return list;
    }
}
