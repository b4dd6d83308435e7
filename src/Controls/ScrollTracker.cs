using System;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Controls
{
    // Keeps the scroll position of a panel. Its canvas is split in steps of StepHeight pixels; one step is
    // one selectable item, and the view scrolls so that the selected item sits at the top of the panel.
    public sealed class ScrollTracker
    {
        public Rectangle CanvasRect;
        public Rectangle ViewRect;
        public int StepHeight;
        public Keys UpKey = Keys.Up;
        public Keys DownKey = Keys.Down;
        public bool InterpretDPad;

        private int m_selectedItemIndex = -1;

        public event EventHandler SelectionChanged;

        public int SelectedItemIndex
        {
            get { return m_selectedItemIndex; }
            set
            {
                m_selectedItemIndex = value;
                ViewRect.Y = Math.Max(0, value) * StepHeight;
            }
        }

        // A row counts as soon as any of it lies on the canvas.
        public int ItemCount
        {
            get { return (StepHeight > 0) ? (CanvasRect.Height + StepHeight - 1) / StepHeight : 0; }
        }

        public void HandleInput(InputState a_input, PlayerIndex a_player)
        {
            int i = (int)a_player;
            KeyboardState keys = a_input.CurrentKeyboardStates[i];
            KeyboardState lastKeys = a_input.LastKeyboardStates[i];
            GamePadState pad = a_input.CurrentGamePadStates[i];
            GamePadState lastPad = a_input.LastGamePadStates[i];

            bool up = keys.IsKeyDown(UpKey) && !lastKeys.IsKeyDown(UpKey);
            bool down = keys.IsKeyDown(DownKey) && !lastKeys.IsKeyDown(DownKey);
            if (InterpretDPad)
            {
                up |= IsNewButtonPress(pad, lastPad, Buttons.DPadUp) || IsNewButtonPress(pad, lastPad, Buttons.LeftThumbstickUp);
                down |= IsNewButtonPress(pad, lastPad, Buttons.DPadDown) || IsNewButtonPress(pad, lastPad, Buttons.LeftThumbstickDown);
            }

            if (up && !down)
            {
                MoveSelection(-1);
            }
            else if (down && !up)
            {
                MoveSelection(1);
            }
        }

        private static bool IsNewButtonPress(GamePadState a_pad, GamePadState a_lastPad, Buttons a_button)
        {
            return a_pad.IsButtonDown(a_button) && !a_lastPad.IsButtonDown(a_button);
        }

        private void MoveSelection(int a_delta)
        {
            int count = ItemCount;
            if (count == 0)
            {
                return;
            }
            int index = MathHelper.Clamp(m_selectedItemIndex + a_delta, 0, count - 1);
            if (index != m_selectedItemIndex)
            {
                SelectedItemIndex = index;
                OnSelectionChanged();
            }
        }

        // Brings the selection back into the item range after the items changed and tells the listeners.
        public void Refresh()
        {
            int count = ItemCount;
            if (count == 0)
            {
                SelectedItemIndex = -1;
            }
            else
            {
                SelectedItemIndex = MathHelper.Clamp(m_selectedItemIndex, 0, count - 1);
            }
            OnSelectionChanged();
        }

        private void OnSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }
    }
}
