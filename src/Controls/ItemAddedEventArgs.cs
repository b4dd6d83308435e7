/*
 * Event data carrying the index at which an item was added.
 */
using System;

namespace Controls
{
    public sealed class ItemAddedEventArgs : EventArgs
    {
        public ItemAddedEventArgs(int a_index)
        {
            Index = a_index;
        }

        public int Index { get; private set; }
    }
}
