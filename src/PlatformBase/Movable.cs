/*
 * A drawable whose position is stored locally or owned by an attached position updater, relative
 * to an optional parent. The world position is the floored local position plus the parent's world
 * position, computed up the parent chain. Changing the parent keeps the world position and the
 * fractional part. Update runs the updater, copies the world position into the sprite rectangle,
 * and calls OnMove when the whole-pixel position changes.
 */
using System;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformBase
{
    public class Movable : Drawable
    {
        /// <summary>
        /// Read only when no updater is attached; it is still written on every set.
        /// </summary>
        private Vector2 m_localPosition;

        private Movable m_parent;

        private IPositionUpdater m_positionUpdater;

        /// <summary>
        /// Last world position that triggered OnMove; it starts at the origin, so a first Update
        /// anywhere else calls OnMove.
        /// </summary>
        private Point m_lastWorldPosition;

        /// <summary>
        /// World position before the latest updater step, captured on each Update for subclasses.
        /// </summary>
        protected Point m_previousWorldPosition;

        public Movable(ContentManager a_contentManager, string a_pictureTexturePath)
            : base(a_contentManager, a_pictureTexturePath)
        {
        }

        public Movable(ContentManager a_contentManager, Texture2D a_pictureTexture)
            : base(a_contentManager, a_pictureTexture)
        {
        }

        public IPositionUpdater PositionUpdater
        {
            get { return m_positionUpdater; }
            set { m_positionUpdater = value; }
        }

        public Vector2 LocalPosition
        {
            // When an updater is present, its position is returned and m_localPosition is ignored.
            get { return m_positionUpdater != null ? m_positionUpdater.GetPosition() : m_localPosition; }
            set
            {
                m_localPosition = value;
                if (m_positionUpdater != null)
                {
                    m_positionUpdater.SetPosition(value);
                }
            }
        }

        public Point WorldPosition
        {
            get
            {
                Vector2 local = LocalPosition;
                // Floor instead of truncation, so -0.5 maps to -1, not 0.
                Point world = new Point((int)Math.Floor(local.X), (int)Math.Floor(local.Y));
                if (m_parent != null)
                {
                    // Goes up the parent chain, adding each ancestor's offset.
                    Point parentWorld = m_parent.WorldPosition;
                    world.X += parentWorld.X;
                    world.Y += parentWorld.Y;
                }
                return world;
            }
        }

        public Movable Parent
        {
            get { return m_parent; }
            set
            {
                // Setting the same parent changes nothing, so no rounding of the position happens.
                if (value == m_parent)
                {
                    return;
                }
                Point world = WorldPosition;
                Vector2 local = LocalPosition;
                // Only the fraction survives, because world positions are whole pixels. Example:
                // local (3.25, 5) under a parent at world (10, 0) is world (13, 5). A new parent
                // at (4, 2) then gives local (9.25, 3).
                Vector2 fraction = new Vector2(local.X - (float)Math.Floor(local.X), local.Y - (float)Math.Floor(local.Y));
                Point parentWorld = value != null ? value.WorldPosition : Point.Zero;
                m_parent = value;
                LocalPosition = new Vector2(world.X - parentWorld.X, world.Y - parentWorld.Y) + fraction;
            }
        }

        public override Rectangle SpriteRectangle
        {
            get
            {
                Point world = WorldPosition;
                m_spriteRectangle.X = world.X;
                m_spriteRectangle.Y = world.Y;
                return m_spriteRectangle;
            }
            set
            {
                m_spriteRectangle = value;
                // The rectangle is in world pixels, so the parent's world position is subtracted
                // to get the local position.
                Point parentWorld = m_parent != null ? m_parent.WorldPosition : Point.Zero;
                LocalPosition = new Vector2(value.X - parentWorld.X, value.Y - parentWorld.Y);
            }
        }

        public void ResetSpeed()
        {
            GravityPositionUpdater gravityPositionUpdater = m_positionUpdater as GravityPositionUpdater;
            if (gravityPositionUpdater != null)
            {
                // Only gravity updaters carry a speed; other updaters are left untouched.
                gravityPositionUpdater.Speed = Vector2.Zero;
            }
        }

        public virtual bool OnPreReparent()
        {
            return true;
        }

        public virtual void OnReparented()
        {
        }

        public virtual void OnMove()
        {
        }

        public override bool Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Captured before the updater moves, so subclasses can compare the old and new
            // positions.
            m_previousWorldPosition = WorldPosition;
            if (m_positionUpdater != null)
            {
                m_positionUpdater.Update(gameTime);
            }
            Point world = WorldPosition;
            m_spriteRectangle.X = world.X;
            m_spriteRectangle.Y = world.Y;
            // Compared in whole pixels, so movement within a pixel does not call OnMove.
            if (world != m_lastWorldPosition)
            {
                m_lastWorldPosition = world;
                OnMove();
            }
            return true;
        }
    }
}
