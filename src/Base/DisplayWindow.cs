/*
 * A camera for a zoomable, scrollable view. Scroll is the top-left position in zoomed pixels,
 * ZoomValues[ZoomIndex] is the current scale, and WindowRectangle is where the view lands on
 * screen. AutoCenter eases Scroll toward a point on each call and raises ScrollProcessed once it
 * arrives. TransformSpriteRectangle maps world rectangles through the same zoom and scroll.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public class DisplayWindow
    {
        public float[] ZoomValues;

        public int ZoomIndex;

        public Vector2 Scroll;

        public Rectangle WindowRectangle;

        public event EventHandler ScrollProcessed;

        private Rectangle m_mainFrame;

        private bool m_clampToMainFrame;

        private float m_scrollInertiaX;

        private float m_scrollInertiaY;

        public DisplayWindow(Viewport a_viewport, float[] a_zoomValues, int a_zoomIndex, Point a_windowSize, Point a_windowPosition, bool a_clampToMainFrame, int a_mainFrameWidth, int a_mainFrameHeight, float a_scrollInertiaX, float a_scrollInertiaY)
        {
            ZoomValues = a_zoomValues;
            ZoomIndex = a_zoomIndex;
            WindowRectangle = new Rectangle(a_windowPosition.X, a_windowPosition.Y, a_windowSize.X, a_windowSize.Y);
            m_clampToMainFrame = a_clampToMainFrame;
            m_mainFrame = new Rectangle(0, 0, a_mainFrameWidth, a_mainFrameHeight);
            m_scrollInertiaX = a_scrollInertiaX;
            m_scrollInertiaY = a_scrollInertiaY;
        }

        private float Zoom
        {
            get { return ZoomValues[ZoomIndex]; }
        }

        public void ZoomIn()
        {
            Vector2 halfWindow = new Vector2(WindowRectangle.Width * 0.5f, WindowRectangle.Height * 0.5f);
            // Keeps the world point at the window centre fixed across the zoom change. With a
            // 200-wide window, scroll 100 and zoom 1, the centre is 200; at zoom 2, the scroll
            // becomes 300.
            Vector2 center = (Scroll + halfWindow) / Zoom;
            // After the last zoom value, it wraps back to the first.
            ZoomIndex = (ZoomIndex + 1) % ZoomValues.Length;
            Scroll = center * Zoom - halfWindow;
        }

        public void AutoCenter(float a_x, float a_y)
        {
            Vector2 target = new Vector2(a_x * Zoom - WindowRectangle.Width * 0.5f, a_y * Zoom - WindowRectangle.Height * 0.5f);
            if (m_clampToMainFrame)
            {
                // Limits the target to the main frame. When the frame is smaller than the window,
                // Math.Max keeps the upper bound at or above the lower one, so the view pins to
                // the frame's left or top edge.
                target.X = MathHelper.Clamp(target.X, m_mainFrame.Left * Zoom, Math.Max(m_mainFrame.Left * Zoom, m_mainFrame.Right * Zoom - WindowRectangle.Width));
                target.Y = MathHelper.Clamp(target.Y, m_mainFrame.Top * Zoom, Math.Max(m_mainFrame.Top * Zoom, m_mainFrame.Bottom * Zoom - WindowRectangle.Height));
            }
            // Eases the scroll exponentially. With inertia 0.9, scroll 0 and target 100, one call
            // gives 10 and the next gives 19. Inertia 0 jumps to the target at once.
            Scroll.X = Scroll.X * m_scrollInertiaX + target.X * (1f - m_scrollInertiaX);
            Scroll.Y = Scroll.Y * m_scrollInertiaY + target.Y * (1f - m_scrollInertiaY);
            // Within one pixel on both axes, the scroll snaps to the target and raises
            // ScrollProcessed. This repeats on every later call while the scroll stays there.
            if (Math.Abs(Scroll.X - target.X) < 1f && Math.Abs(Scroll.Y - target.Y) < 1f)
            {
                Scroll = target;
                EventHandler handler = ScrollProcessed;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        public Point GetLeftUpPointInMainFrame()
        {
            // Floor makes negative scroll positions round down rather than toward zero.
            return new Point((int)Math.Floor(Scroll.X / Zoom), (int)Math.Floor(Scroll.Y / Zoom));
        }

        public bool TransformSpriteRectangle(Rectangle a_spriteRectangle, out Rectangle a_screenRectangle, bool a_clip)
        {
            float zoom = Zoom;
            a_screenRectangle = new Rectangle(
                (int)Math.Floor(a_spriteRectangle.X * zoom - Scroll.X) + WindowRectangle.X,
                (int)Math.Floor(a_spriteRectangle.Y * zoom - Scroll.Y) + WindowRectangle.Y,
                (int)Math.Ceiling(a_spriteRectangle.Width * zoom),
                (int)Math.Ceiling(a_spriteRectangle.Height * zoom));
            // Visibility is tested before clipping. With a_clip false, the returned rectangle may
            // extend past the window.
            bool visible = a_screenRectangle.Intersects(WindowRectangle);
            if (a_clip && visible)
            {
                a_screenRectangle = Rectangle.Intersect(a_screenRectangle, WindowRectangle);
            }
            return visible;
        }
    }
}
