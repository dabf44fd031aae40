/*
 * Keeps items in a list laid out as an implicit binary tree, with the children of index i at 2i+1
 * and 2i+2. Push sifts a new item up; Pop moves the last item to the root and sifts it down.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A binary heap ordered by a "comes before" comparison: Pop gives the item that comes before
/// all the others.
/// </summary>
public class SimpleHeap<T>
{
    readonly Func<T, T, bool> before;
    readonly List<T> items = new List<T>();

    public SimpleHeap(Func<T, T, bool> before)
    {
        this.before = before;
    }

    public bool Empty()
    {
        return items.Count == 0;
    }

    public void Push(T item)
    {
        items.Add(item);
        int i = items.Count - 1;
        while (i > 0)
        {
            int parent = (i - 1) / 2;
            // Stops as soon as the item does not come before its parent, so an item equal to its
            // parent under before is not moved past it.
            if (!before(items[i], items[parent])) break;
            Swap(i, parent);
            i = parent;
        }
    }

    public T Pop()
    {
        // Pop on an empty heap throws, because items[0] does not exist; check Empty first.
        T top = items[0];
        int last = items.Count - 1;
        items[0] = items[last];
        items.RemoveAt(last);
        int i = 0;
        while (true)
        {
            int left = i * 2 + 1, right = left + 1, best = i;
            if (left < items.Count && before(items[left], items[best])) best = left;
            if (right < items.Count && before(items[right], items[best])) best = right;
            if (best == i) break;
            Swap(i, best);
            i = best;
        }
        return top;
    }

    void Swap(int a, int b)
    {
        T t = items[a];
        items[a] = items[b];
        items[b] = t;
    }
}
