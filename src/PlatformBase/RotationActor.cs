/*
 * RotationActor is a collision actor that spins steadily about a rotation center. Both
 * constructors set Speed and the center through Initialize. Its collision rectangle is shifted by
 * that center. Each Update adds elapsed time times Speed to Rotation. Any collider that touches it
 * gets HandleHit called after the base contact handling.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
    public class RotationActor : SimpleCollisionActor
    {
        public float Speed;

        public RotationActor(ContentManager a_contentManager, string a_pictureTexturePath, string a_collisionTexturePath, ClusterSet a_clusterSet, Collider a_collider, float a_speed, int a_rotationCenterX, int a_rotationCenterY)
            : base(a_contentManager, a_pictureTexturePath, a_collisionTexturePath, a_clusterSet, a_collider)
        {
            Initialize(a_speed, a_rotationCenterX, a_rotationCenterY);
        }

        public RotationActor(ContentManager a_contentManager, Texture2D a_pictureTexture, Texture2D a_collisionTexture, Color[] a_collisionColorArray, ClusterSet a_clusterSet, Collider a_collider, float a_speed, int a_rotationCenterX, int a_rotationCenterY)
            : base(a_contentManager, a_pictureTexture, a_collisionTexture, a_collisionColorArray, a_clusterSet, a_collider)
        {
            Initialize(a_speed, a_rotationCenterX, a_rotationCenterY);
        }

        private void Initialize(float a_speed, int a_rotationCenterX, int a_rotationCenterY)
        {
            Speed = a_speed;
            // If either coordinate is negative, the center defaults to the sprite's middle. For a
            // 64x32 sprite that gives (32, 16), even if the other coordinate was valid.
            if (a_rotationCenterX < 0 || a_rotationCenterY < 0)
            {
                RotationCenter = new Point(SpriteRectangle.Width / 2, SpriteRectangle.Height / 2);
            }
            else
            {
                RotationCenter = new Point(a_rotationCenterX, a_rotationCenterY);
            }
        }

        public override Rectangle CollisionRectangle
        {
            get
            {
                Rectangle rectangle = base.CollisionRectangle;
                // The rectangle is shifted up and left by the center. With center (32, 16), a
                // rectangle at (100, 50) moves to (68, 34).
                rectangle.Offset(-RotationCenter.X, -RotationCenter.Y);
                return rectangle;
            }
        }

        public override bool HasRotationScope()
        {
            return true;
        }

        public override bool Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Rotation grows by Speed per second and is never wrapped here. At Speed 2 and 30 FPS,
            // each frame adds about 0.0667.
            Rotation += Speed * (float)gameTime.ElapsedGameTime.TotalSeconds;
            return true;
        }

        public override bool HandleContact(Collider a_collider, ref CollisionStruct a_collisionStruct)
        {
            base.HandleContact(a_collider, ref a_collisionStruct);
            a_collider.HandleHit(this);
            return true;
        }
    }
}
