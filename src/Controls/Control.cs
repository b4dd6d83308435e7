/*
 * A tree of UI controls, each positioned relative to its parent. Size is computed lazily from
 * ComputeSize and cached; moving a child or changing a child list clears the cache on that control
 * and all its ancestors. HandleInput, Update and Draw recurse through the children in insertion
 * order. BatchDraw wraps the drawing of a whole tree in one sprite batch Begin/End, starting from
 * the root's position plus an offset.
 */
using System.Collections.Generic;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Controls
{
    public class Control
    {
        private Vector2 m_position;
        private Vector2 m_size;
        /// <summary>
        /// False means m_size is stale and Size recomputes it on the next read.
        /// </summary>
        private bool m_sizeValid;
        private Control m_parent;
        private readonly List<Control> m_children = new List<Control>();

        public Vector2 Position
        {
            get { return m_position; }
            set
            {
                m_position = value;
                // Moving a control can change its parent's bounding size, so the parent's cache is
                // cleared.
                if (m_parent != null)
                {
                    m_parent.InvalidateAutoSize();
                }
            }
        }

        public Vector2 Size
        {
            get
            {
                if (!m_sizeValid)
                {
                    m_size = ComputeSize();
                    m_sizeValid = true;
                }
                return m_size;
            }
        }

        public Control Parent
        {
            get { return m_parent; }
        }

        public void AddChild(Control a_child)
        {
            // A control has at most one parent, so it is detached from any previous parent first;
            // re-adding it to the same parent moves it to the end.
            if (a_child.m_parent != null)
            {
                a_child.m_parent.RemoveChild(a_child);
            }
            m_children.Add(a_child);
            a_child.m_parent = this;
            InvalidateAutoSize();
        }

        public void RemoveChild(Control a_child)
        {
            // Does nothing for a control that is not a child of this one.
            if (m_children.Remove(a_child))
            {
                a_child.m_parent = null;
                InvalidateAutoSize();
            }
        }

        public void InvalidateAutoSize()
        {
            m_sizeValid = false;
            // Walks up to the root, since every ancestor's size may include this control.
            if (m_parent != null)
            {
                m_parent.InvalidateAutoSize();
            }
        }

        // Bounding size of the children, measured from this control's origin.
        public virtual Vector2 ComputeSize()
        {
            Vector2 result = Vector2.Zero;
            for (int i = 0; i < m_children.Count; i++)
            {
                // Example: children at (10,0) with size (50,20) and at (0,30) with size (40,10)
                // give (60,40); with no children the result is zero.
                result = Vector2.Max(result, m_children[i].Position + m_children[i].Size);
            }
            return result;
        }

        public virtual void HandleInput(InputState a_input, PlayerIndex a_player)
        {
            for (int i = 0; i < m_children.Count; i++)
            {
                m_children[i].HandleInput(a_input, a_player);
            }
        }

        public virtual void Update(GameTime a_gameTime)
        {
            for (int i = 0; i < m_children.Count; i++)
            {
                m_children[i].Update(a_gameTime);
            }
        }

        // The context's DrawOffset is this control's screen position; children are drawn relative to it.
        public virtual void Draw(DrawContext a_context)
        {
            Vector2 origin = a_context.DrawOffset;
            for (int i = 0; i < m_children.Count; i++)
            {
                a_context.DrawOffset = origin + m_children[i].Position;
                m_children[i].Draw(a_context);
            }
            // Restored so the caller sees its own offset again after the children are drawn.
            a_context.DrawOffset = origin;
        }

        public static void BatchDraw(Control a_control, GraphicsDevice a_device, SmartSpriteBatch a_spriteBatch, Vector2 a_offset, GameTime a_gameTime)
        {
            if (a_control == null)
            {
                return;
            }
            DrawContext context = new DrawContext();
            context.Device = a_device;
            context.GameTime = a_gameTime;
            context.SpriteBatch = a_spriteBatch;
            // The root's own position is added here, whereas each child's offset comes from its
            // parent's Draw.
            context.DrawOffset = a_offset + a_control.Position;
            a_spriteBatch.Begin();
            a_control.Draw(context);
            a_spriteBatch.End();
        }
    }
}
