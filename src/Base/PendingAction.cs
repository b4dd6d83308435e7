/*
 * Three states for a pending action: none, complete or incomplete.
 */
namespace Base
{
    public enum PendingAction
    {
        None,
        Complete,
        Incomplete
    }
}
