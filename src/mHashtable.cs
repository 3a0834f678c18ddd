using System.Collections;

/// <summary>
/// The J2ME Hashtable: maps keys to values. Enumerating it (foreach or GetEnumerator) yields
/// System.Collections.DictionaryEntry items.
/// </summary>
public class mHashtable
{
    private readonly Hashtable table = new Hashtable();

    /// <summary>
    /// Stores v under k, replacing any earlier value.
    /// </summary>
    public void put(object k, object v)
    {
        this.table[k] = v;
    }

    /// <summary>
    /// The value under k, or null.
    /// </summary>
    public object get(object k)
    {
        return this.table[k];
    }

    public void remove(object k)
    {
        this.table.Remove(k);
    }

    public void clear()
    {
        this.table.Clear();
    }

    public IDictionaryEnumerator GetEnumerator()
    {
        return this.table.GetEnumerator();
    }
}
