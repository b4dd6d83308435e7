/*
 * An event code enumeration whose only member, stepsMeasureData, has the value 0.
 */
namespace Base
{
    public enum EventCode
    {
        stepsMeasureData
    }
}
