/*
 * Priority queue kept as a list sorted by the comparator, smallest priority first, so Peek and
 * Dequeue read index 0. Enqueue finds its slot by a linear scan and Dequeue shifts the list, so
 * both cost time proportional to Count.
 */
using System;
using System.Collections.Generic;

public class PriorityQueue<T, U>
{
    private List<Core.Tuple<T, U>> items;
    private Func<U, U, int> comparator;

    public PriorityQueue(Func<U, U, int> comparator, int capacity = 1)
    {
        this.items = new List<Core.Tuple<T, U>>(capacity);
        this.comparator = comparator;
    }

    public int Count
    {
        get
        {
            return this.items.Count;
        }
    }

    public void Clear()
    {
        this.items.Clear();
    }

    /// <summary>
    /// Matches by reference because the pair type keeps default equality, so only the exact
    /// enqueued pair instance is found.
    /// </summary>
    public bool Contains(Core.Tuple<T, U> item)
    {
        return this.items.Contains(item);
    }

    public T Dequeue()
    {
        if (this.items.Count > 0)
        {
            T item = this.items[0].Item1;
            this.items.RemoveAt(0);
            return item;
        }

        throw new InvalidOperationException();
    }

    public void Enqueue(Core.Tuple<T, U> item)
    {
        int i;
        int count = this.items.Count;
        // An item goes before the first entry it compares strictly less than, so equal priorities
        // keep insertion order: with priorities 1, 3, 3, a new 3 lands at index 3.
        for (i = 0; i < count; i++)
        {
            if (this.comparator(item.Item2, this.items[i].Item2) < 0)
            {
                // insert an item at index i
                break;
            }
        }
        this.items.Insert(i, item);
    }

    public void Enqueue(T item, U priority)
    {
        this.Enqueue(new Core.Tuple<T, U>(item, priority));
    }

    public T Peek()
    {
        if (this.items.Count > 0)
        {
            return this.items[0].Item1;
        }

        throw new InvalidOperationException();
    }
    
    public IEnumerator<Core.Tuple<T, U>> GetEnumerator()
    {
        return this.items.GetEnumerator();
    }
}
