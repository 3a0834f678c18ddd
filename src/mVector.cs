using System.Collections.Generic;

/// <summary>
/// The J2ME Vector: an ordered, growable list of objects. elementAt gives null for an index out of
/// range, as the game's callers expect (ChatDetail.chatClanPaint reads the row before the first);
/// the other methods throw System.ArgumentOutOfRangeException for one.
/// </summary>
public class mVector
{
    /// <summary>
    /// What the list is for, as its creator named it.
    /// </summary>
    private readonly string name;

    private readonly List<object> list = new List<object>();

    public mVector()
    {
        this.name = string.Empty;
    }

    public mVector(string name)
    {
        this.name = name;
    }

    public void addElement(object o)
    {
        this.list.Add(o);
    }

    /// <summary>
    /// Appends every element of vec in its order; a null vec adds nothing.
    /// </summary>
    public void addElementVecCmd(mVector vec)
    {
        if (vec != null)
        {
            this.list.AddRange(vec.list);
        }
    }

    public object elementAt(int index)
    {
        if (index < 0 || index >= this.list.Count)
        {
            return null;
        }
        return this.list[index];
    }

    public object firstElement()
    {
        return this.list[0];
    }

    public object lastElement()
    {
        return this.list[this.list.Count - 1];
    }

    /// <summary>
    /// The index of the first element equal to o, or -1.
    /// </summary>
    public int getIndexOf(object o)
    {
        return this.list.IndexOf(o);
    }

    public void insertElementAt(object o, int index)
    {
        this.list.Insert(index, o);
    }

    public void setElementAt(object o, int index)
    {
        this.list[index] = o;
    }

    public int size()
    {
        return this.list.Count;
    }

    /// <summary>
    /// Removes the first element equal to o; false when there is none.
    /// </summary>
    public bool removeElement(object o)
    {
        return this.list.Remove(o);
    }

    public void removeElementAt(int index)
    {
        this.list.RemoveAt(index);
    }

    public void removeAllElements()
    {
        this.list.Clear();
    }
}
