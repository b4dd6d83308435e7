using Microsoft.Xna.Framework;
using PlatformBaseDataTypes;

/// <summary>
/// The simple data class to hold parameters for the position updater.
/// </summary>
public sealed class TimedMoverParams : LinearPositionUpdaterParams
{
    /// <summary>
    /// The times (in milliseconds) of all states.
    /// </summary>
    public int[] StateDurations;

    /// <summary>
    /// C'tor.
    /// </summary>
    public TimedMoverParams()
    {
    }

    /// <summary>
    /// C'tor with initialization.
    /// </summary>
    /// <param name="position">the actual position</param>
    /// <param name="speed">speed (pixel per seconds)</param>
    /// <param name="limit1">limit position #1</param>
    /// <param name="limit2">limit position #2</param>
    /// <param name="durations">the array of times (in milliseconds) of all states</param>
    public TimedMoverParams(Vector2 position, float speed, Vector2 limit1, Vector2 limit2, int[] durations) : base(position, speed, limit1, limit2, true)
    {
        // Stores the caller's array itself, so later changes to it change what the updater reads.
        // Index i is the time for state i, from 0 to 4.
        this.StateDurations = durations;
    }
}
