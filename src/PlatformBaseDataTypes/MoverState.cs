/*
 * An empty enumeration whose only possible value is the default zero.
 */
namespace PlatformBaseDataTypes
{
    public enum MoverState
    {
    }
}
