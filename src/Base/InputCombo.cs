/*
 * Detects a sequence of gamepad presses: each step is a GamePadState whose down buttons must
 * exactly equal the watched buttons newly pressed in one frame. HandleInput, called once per
 * frame, advances or restarts m_nextStep and returns true only on the frame the final step
 * matches, then starts over.
 */
using Microsoft.Xna.Framework.Input;

namespace Base
{
    public class InputCombo
    {
        /// <summary>
        /// Only these buttons count; thumbsticks, triggers and other buttons never advance or break
        /// the sequence.
        /// </summary>
        private static readonly Buttons[] ms_watchedButtons = new Buttons[]
        {
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight,
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y,
            Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.Start, Buttons.Back
        };

        private GamePadState[] m_sequence;
        private int m_nextStep;

        public InputCombo(GamePadState[] a_sequence)
        {
            m_sequence = a_sequence;
        }

        public bool HandleInput(InputState a_input, int a_playerIndex)
        {
            GamePadState current = a_input.CurrentGamePadStates[a_playerIndex];
            GamePadState last = a_input.LastGamePadStates[a_playerIndex];

            bool anyNewPress = false;
            foreach (Buttons button in ms_watchedButtons)
            {
                if (current.IsButtonDown(button) && last.IsButtonUp(button))
                {
                    anyNewPress = true;
                }
            }
            // Frames without any new press are ignored, so there is no time limit between steps.
            if (!anyNewPress)
            {
                return false;
            }

            if (!IsStepPressed(m_sequence[m_nextStep], current, last))
            {
                // A failed press may still begin a new attempt: with steps Up, Up, Down, pressing
                // Up three times leaves m_nextStep at 1.
                m_nextStep = IsStepPressed(m_sequence[0], current, last) ? 1 : 0;
                return false;
            }

            m_nextStep++;
            if (m_nextStep == m_sequence.Length)
            {
                m_nextStep = 0;
                return true;
            }
            return false;
        }

        private static bool IsStepPressed(GamePadState a_step, GamePadState a_current, GamePadState a_last)
        {
            foreach (Buttons button in ms_watchedButtons)
            {
                bool newPress = a_current.IsButtonDown(button) && a_last.IsButtonUp(button);
                // A step matches only when its down buttons equal this frame's new presses, so an
                // extra newly pressed watched button fails it.
                if (a_step.IsButtonDown(button) != newPress)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
