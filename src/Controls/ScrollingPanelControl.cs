/*
 * Scrolls a control vertically by means of a ScrollTracker. Update sizes the tracker's canvas from
 * ComputeSize before the base update runs. Draw shifts the shared draw offset up by the view's Y
 * scroll while the base draws, then restores it so that later drawing is not shifted.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Controls
{
    public class ScrollingPanelControl : PanelControl
    {
        private readonly ScrollTracker m_scrollTracker = new ScrollTracker();

        public ScrollingPanelControl(GraphicsDevice a_graphicsDevice)
        {
            Viewport viewport = a_graphicsDevice.Viewport;
            // The view starts as the whole device viewport, placed at the top of the canvas.
            m_scrollTracker.ViewRect = new Rectangle(0, 0, viewport.Width, viewport.Height);
        }

        public ScrollTracker ScrollTracker
        {
            get { return m_scrollTracker; }
        }

        protected void UpdateCanvas()
        {
            Vector2 size = ComputeSize();
            m_scrollTracker.CanvasRect.Width = (int)size.X;
            m_scrollTracker.CanvasRect.Height = (int)size.Y;
        }

        public override void Update(GameTime a_gameTime)
        {
            UpdateCanvas();
            base.Update(a_gameTime);
        }

        public override void Draw(DrawContext a_context)
        {
            // Subtracting ViewRect.Y moves content up as the view scrolls down, e.g. a view Y of
            // 48 draws canvas row 48 at offset Y 0.
            a_context.DrawOffset.Y -= m_scrollTracker.ViewRect.Y;
            base.Draw(a_context);
            a_context.DrawOffset.Y += m_scrollTracker.ViewRect.Y;
        }
    }
}
