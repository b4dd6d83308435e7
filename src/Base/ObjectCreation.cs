/*
 * Delegate type for a factory callback that produces a Pooled object.
 */
namespace Base
{
    public delegate Pooled ObjectCreation();
}
