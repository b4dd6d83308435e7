namespace PlatformBaseDataTypes
{
    /// <summary>
    /// Plain settings for circular motion: start angle, angular speed, distance to the parent
    /// pivot, and platform type. The copy constructor copies all four fields and needs a non-null
    /// source.
    /// </summary>
    public class CircularPositionUpdaterParams
    {
        public float StartAngle;

        public float AngularSpeed;

        public float DistanceToParentPivot;

        public ECircularPlatformType CircularPlatformType;

        public CircularPositionUpdaterParams()
        {
        }

        public CircularPositionUpdaterParams(CircularPositionUpdaterParams a_params)
        {
            StartAngle = a_params.StartAngle;
            AngularSpeed = a_params.AngularSpeed;
            DistanceToParentPivot = a_params.DistanceToParentPivot;
            CircularPlatformType = a_params.CircularPlatformType;
        }
    }
}
