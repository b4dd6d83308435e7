using Microsoft.Xna.Framework;

namespace PlatformBaseDataTypes
{
    /// <summary>
    /// Plain settings for straight-line motion: position, speed, two limit points, and a ping-pong
    /// flag. The parameterless constructor leaves every field at its default.
    /// </summary>
    public class LinearPositionUpdaterParams
    {
        public Vector2 Position;

        public float Speed;

        public Vector2 Limit1;

        public Vector2 Limit2;

        public bool PingPong;

        public LinearPositionUpdaterParams()
        {
        }

        public LinearPositionUpdaterParams(Vector2 a_position, float a_speed, Vector2 a_limit1, Vector2 a_limit2, bool a_pingPong)
        {
            Position = a_position;
            Speed = a_speed;
            Limit1 = a_limit1;
            Limit2 = a_limit2;
            PingPong = a_pingPong;
        }
    }
}
