/*
 * Cell info that also carries parameters for a circular position updater.
 */
using PlatformBaseDataTypes;

public sealed class CircularMotionEntity: CellInfo
{
    public CircularPositionUpdaterParams motionParams;
}
