/*
 * Event arguments that pass a single SlotContainer to event handlers.
 */
using System;

public sealed class ProgressEventArgs : EventArgs
{
	public SlotContainer Container;

    public ProgressEventArgs(SlotContainer pickUp)
    {
        this.Container = pickUp;
    }
}
