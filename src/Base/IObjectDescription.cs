/*
 * Empty marker interface for object descriptions returned by descriptible objects.
 */
namespace Base
{
    public interface IObjectDescription
    {
    }
}
