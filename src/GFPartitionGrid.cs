using UnityEngine;
using System.Collections.Generic;

// Partition space into a grid and allow you to store objects into its cells

public class GFPartitionGrid<T>
{
    /// <summary>
    /// Cells are 1 unit wide. Lists emptied by Remove stay in the dictionary.
    /// </summary>
    private Dictionary<Key, List<T>> m_dictionary = new Dictionary<Key, List<T>>();


    // note that this could be seen as a vector in integer space
    // but it's just used as an int pair and we dont need all vector functionality, save some ops
    private struct Key
    {
        public int x;
        public int y;
        public int z;

        public Key(Vector3 pos)
        {
            // Floor instead of a cast so -0.5 goes to cell -1, not 0.
            x = Mathf.FloorToInt(pos.x);
            y = Mathf.FloorToInt(pos.y);
            z = Mathf.FloorToInt(pos.z);
        }
    }

    /// <summary>
    /// A duplicate of obj in the same cell is ignored.
    /// </summary>
    public void Add(Vector3 pos, T obj)
    {
        Key key = new Key(pos);
        List<T> list;
        if ( ! m_dictionary.TryGetValue(key, out list))
        {
            list = new List<T>();
            m_dictionary.Add(key, list);
            list.Add(obj);
        }
        else
        {
            if ( ! (list.Contains(obj)))
                list.Add(obj);
        }
    }

    /// <summary>
    /// The same pos as in Add must be passed, or the object stays in its old cell.
    /// </summary>
    public void Remove(Vector3 pos, T obj)
    {
        Key key = new Key(pos);
        List<T> list;
        if (m_dictionary.TryGetValue(key, out list))
        {
            list.Remove(obj);
        }
    }

    public bool Contains(Vector3 pos, T obj)
    {
        Key key = new Key(pos);
        List<T> list;
        if (m_dictionary.TryGetValue(key, out list))
        {
            return list.Contains(obj);
        }
        return false;
    }

    public List<T> GetAll(Vector3 pos)
    {
        Key key = new Key(pos);
        List<T> list;
        m_dictionary.TryGetValue(key, out list);
        // Returns the live list, so callers' changes alter the grid.
        return list; // if not found, returns null
    }

    public int GetCountAt(Vector3 pos)
    {
        Key key = new Key(pos);
        List<T> list;
        if (m_dictionary.TryGetValue(key, out list))
        {
            return list.Count;
        }
        return 0;
    }

    public bool SameKeys(Vector3 p1, Vector3 p2)
    {
        Key k1 = new Key(p1);
        Key k2 = new Key(p2);
        return (k1.x == k2.x && k1.y == k2.y && k1.z == k2.z);
    }
}
