/*
 * Orders save slots by save-data Key in reverse culture-sensitive string order, so "b" sorts
 * before "a" and equal keys give 0.
 */
using System.Collections.Generic;

public sealed class DescendingNameComparer : Comparer<SaveSlot>
{
    override public int Compare(SaveSlot x, SaveSlot y)
    {
        if (string.Compare(x.GetSaveData().Key, y.GetSaveData().Key) > 0)
            return -1;
        else if (string.Compare(x.GetSaveData().Key, y.GetSaveData().Key) < 0)
            return 1;
        else
            return 0;
    }
}
