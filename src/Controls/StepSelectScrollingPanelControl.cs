using System;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Controls
{
    // A vertical list of rows a_stepHeight pixels high. Up/Down steps the selection by one row and scrolls
    // the list so that the selected row stays where the first row is drawn.
    public class StepSelectScrollingPanelControl : ScrollingPanelControl
    {
        public StepSelectScrollingPanelControl(GraphicsDevice a_graphicsDevice, int a_stepHeight, int a_selectedItemIndex)
            : base(a_graphicsDevice)
        {
            ScrollTracker.StepHeight = a_stepHeight;
            ScrollTracker.SelectedItemIndex = a_selectedItemIndex;
        }

        public override void HandleInput(InputState a_input, PlayerIndex a_player)
        {
            UpdateCanvas();
            ScrollTracker.HandleInput(a_input, a_player);
            base.HandleInput(a_input, a_player);
        }

        public virtual void OnItemAdded(object a_sender, EventArgs a_e)
        {
            OnItemsModified();
        }

        public virtual void OnItemRemoved(object a_sender, EventArgs a_e)
        {
            OnItemsModified();
        }

        public virtual void OnItemChanged(object a_sender, EventArgs a_e)
        {
            OnItemsModified();
        }

        private void OnItemsModified()
        {
            UpdateCanvas();
            ScrollTracker.Refresh();
        }
    }
}
