/*
 * Holds one collision result, the object touched and the overlap rectangle, plus a default gravity
 * vector.
 */
using Microsoft.Xna.Framework;

namespace PlatformBase
{
    public struct CollisionStruct
    {
        public static Vector2 DefaultGravity = new Vector2(0f, 14f);

        public Collidable Object;

        public Rectangle Intersection;
    }
}
