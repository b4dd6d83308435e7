/*
 * Holds SaveSlot entries in a fixed array filled from index 0, with count marking how many are in
 * use. Push appends until count reaches capacity, and RemoveAt shifts later entries down. Of the
 * methods here, only RemoveAt notifies the changed handlers, which are added and removed without
 * locks.
 */
using System;
using System.Collections.Generic;
using System.Threading;

public sealed class ItemBuffer
{
    public ItemBuffer(int size)
    {
        this.capacity = size;
        this.items = new SaveSlot[size];
    }

    /// <summary>
    /// Returns false and stores nothing when full. Otherwise it writes at index count, so with
    /// count 2 the item lands in items[2].
    /// </summary>
    public bool Push(SaveSlot In)
    {
        if (this.GetCount() == this.GetCapacity())
        {
            return false;
        }
        this.items[this.GetCount()] = In;
        this.IncrementCount();
        return true;
    }

    private void IncrementCount()
    {
        this.SetCount(this.GetCount() + 1);
    }

    /// <summary>
    /// Resets every slot up to capacity to a new SaveSlot and zeroes count, without raising the
    /// change event.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < this.GetCapacity(); i++)
        {
            this.items[i] = new SaveSlot();
        }
        this.SetCount(0);
    }

    private void RaiseChanged()
    {
        if (this.changed != null)
        {
            // Handlers always receive a null sender.
            this.changed(null, EventArgs.Empty);
        }
    }

    private void OnChanged()
    {
        this.RaiseChanged();
    }

    /// <summary>
    /// Shifts every later slot one place left, used or not, and refills the last slot. With
    /// capacity 3 holding a, b and c, RemoveAt(0) leaves b, c and a fresh slot, and count becomes
    /// 2.
    /// </summary>
    public void RemoveAt(int index)
    {
        for (int i = index; i < this.GetCapacity() - 1; i++)
        {
            this.items[i] = this.items[i + 1];
        }
        this.items[this.GetCapacity() - 1] = new SaveSlot();
        this.SetCount(this.GetCount() - 1);
        this.OnChanged();
    }

    public IPlaceable GetItem(int index)
    {
        return this.items[index];
    }

    public int GetCapacity()
    {
        return this.capacity;
    }

    public void SetCapacity(int value)
    {
        this.capacity = value;
    }

    public SaveSlot[] GetItems()
    {
        return this.items;
    }

    public int GetCount()
    {
        return this.count;
    }

    public void SetCount(int value)
    {
        this.count = value;
    }

    /// <summary>
    /// Retries the combine whenever another thread replaced the delegate between the read and the
    /// compare-exchange, so concurrent adds are not lost.
    /// </summary>
    public void AddChangedHandler(EventHandler handler)
    {
        EventHandler left = this.changed;
        while (true)
        {
            EventHandler source = left;
            EventHandler value = (EventHandler)Delegate.Combine(source, handler);
            left = Interlocked.CompareExchange<EventHandler>(ref this.changed, value, source);
            if (left == source)
            {
                break;
            }
        }
    }

    public void RemoveChangedHandler(EventHandler handler)
    {
        EventHandler left = this.changed;
        while (true)
        {
            EventHandler source = left;
            EventHandler value = (EventHandler) Delegate.Remove(source, handler);
            left = Interlocked.CompareExchange<EventHandler>(ref this.changed, value, source);
            if (left == source)
            {
                break;
            }
        }
    }

    private int capacity;
    private int count;
    private SaveSlot[] items;
    private EventHandler changed;
}
