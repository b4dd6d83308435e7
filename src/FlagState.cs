/*
 * Holds one public boolean flag, IsActive, and has no behavior.
 */
using Base;

public sealed class FlagState
{
    public FlagState()
    {
    }

    public bool IsActive;
}
