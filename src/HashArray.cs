using System.Collections;
/// <summary>
/// A growable list read by index, as the scripts' Array was.
/// </summary>
[System.Serializable]
public class HashArray
{
    private ArrayList items = new ArrayList();

    public int length { get { return items.Count; } }

    public object this[int index] { get { return items[index]; } }

    public virtual void Add(object item)
    {
        items.Add(item);
    }

    public virtual object Get(int index)
    {
        return items[index];
    }

    public virtual void RemoveAt(int index)
    {
        items.RemoveAt(index);
    }
}
