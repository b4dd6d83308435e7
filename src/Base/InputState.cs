/*
 * Keeps current and previous keyboard, gamepad and mouse snapshots for four players so callers can
 * detect presses that began this frame, and tracks whether keyboard and mouse or a gamepad was
 * used last. Update must run once per frame before any query, because every new-press check
 * compares the two snapshots; the virtual menu helpers map keys and buttons onto menu actions.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Base
{
    public class InputState
    {
        public const int MaxInputs = 4;

        /// <summary>
        /// Static and shared by every instance; starts true and is switched only by
        /// UpdateUsedDevice.
        /// </summary>
        public static bool ms_usingKeyboard = true;

        public KeyboardState[] CurrentKeyboardStates;
        public GamePadState[] CurrentGamePadStates;
        public KeyboardState[] LastKeyboardStates;
        public GamePadState[] LastGamePadStates;
        public MouseState CurrentMouseState;
        public MouseState LastMouseState;
        /// <summary>
        /// Set once a pad is seen connected and never cleared by this class.
        /// </summary>
        public bool[] GamePadWasConnected;

        public InputState()
        {
            CurrentKeyboardStates = new KeyboardState[MaxInputs];
            CurrentGamePadStates = new GamePadState[MaxInputs];
            LastKeyboardStates = new KeyboardState[MaxInputs];
            LastGamePadStates = new GamePadState[MaxInputs];
            GamePadWasConnected = new bool[MaxInputs];
        }

        public virtual void Update()
        {
            // One keyboard snapshot is copied into all four player slots, so a key press counts
            // for every player index.
            KeyboardState keyboardState = Keyboard.GetState();
            for (int i = 0; i < MaxInputs; i++)
            {
                // Moving current into last before polling is what lets the new-press checks see
                // exactly one frame of change.
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                CurrentKeyboardStates[i] = keyboardState;
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                if (CurrentGamePadStates[i].IsConnected)
                {
                    GamePadWasConnected[i] = true;
                }
            }
            LastMouseState = CurrentMouseState;
            CurrentMouseState = Mouse.GetState();

            UpdateUsedDevice();
        }

        private void UpdateUsedDevice()
        {
            // Players are checked in order and the first sign of activity decides: any held key
            // selects keyboard, and a connected pad whose state changed with some button down
            // selects gamepad. Mouse left or right clicks switch to keyboard only when no player
            // triggered either case; with no activity the flag keeps its value.
            for (int i = 0; i < MaxInputs; i++)
            {
                if (CurrentKeyboardStates[i].GetPressedKeyCount() > 0)
                {
                    ms_usingKeyboard = true;
                    return;
                }
                GamePadState gamePadState = CurrentGamePadStates[i];
                // A pad whose only change is stick or trigger movement, with no button down,
                // leaves the flag unchanged.
                if (gamePadState.IsConnected && gamePadState != LastGamePadStates[i] && gamePadState.Buttons != new GamePadButtons())
                {
                    ms_usingKeyboard = false;
                    return;
                }
            }
            if (CurrentMouseState.LeftButton == ButtonState.Pressed || CurrentMouseState.RightButton == ButtonState.Pressed)
            {
                ms_usingKeyboard = true;
            }
        }

        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                // With a player given, only that slot is checked and playerIndex is that player
                // even when the result is false.
                playerIndex = controllingPlayer.Value;
                int i = (int)playerIndex;
                return CurrentKeyboardStates[i].IsKeyDown(key) && LastKeyboardStates[i].IsKeyUp(key);
            }
            // With no player, One to Four are tried in order; short-circuiting leaves playerIndex
            // at the first match, or at Four when none matched.
            return IsNewKeyPress(key, PlayerIndex.One, out playerIndex) ||
                   IsNewKeyPress(key, PlayerIndex.Two, out playerIndex) ||
                   IsNewKeyPress(key, PlayerIndex.Three, out playerIndex) ||
                   IsNewKeyPress(key, PlayerIndex.Four, out playerIndex);
        }

        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                playerIndex = controllingPlayer.Value;
                int i = (int)playerIndex;
                return CurrentGamePadStates[i].IsButtonDown(button) && LastGamePadStates[i].IsButtonUp(button);
            }
            return IsNewButtonPress(button, PlayerIndex.One, out playerIndex) ||
                   IsNewButtonPress(button, PlayerIndex.Two, out playerIndex) ||
                   IsNewButtonPress(button, PlayerIndex.Three, out playerIndex) ||
                   IsNewButtonPress(button, PlayerIndex.Four, out playerIndex);
        }

        public bool IsNewMouseButtonPress(MouseButton button)
        {
            switch (button)
            {
                case MouseButton.Left:
                    return CurrentMouseState.LeftButton == ButtonState.Pressed && LastMouseState.LeftButton == ButtonState.Released;
                case MouseButton.Middle:
                    return CurrentMouseState.MiddleButton == ButtonState.Pressed && LastMouseState.MiddleButton == ButtonState.Released;
                // Any value other than Left or Middle is treated as the right button.
                default:
                    return CurrentMouseState.RightButton == ButtonState.Pressed && LastMouseState.RightButton == ButtonState.Released;
            }
        }

        public virtual bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Stops at the first matching input and playerIndex comes from that check; when
            // nothing matches it holds the value from the last check tried.
            return IsNewKeyPress(Keys.Space, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }

        public virtual bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }

        public virtual bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            // Directional queries accept arrow keys, the D-pad and the left thumbstick; the out
            // player index is discarded.
            return IsNewKeyPress(Keys.Up, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex);
        }

        public virtual bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Down, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex);
        }

        public virtual bool IsMenuLeft(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Left, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadLeft, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickLeft, controllingPlayer, out playerIndex);
        }

        public virtual bool IsMenuRight(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Right, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadRight, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickRight, controllingPlayer, out playerIndex);
        }

        public virtual bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            // Escape, Back and Start overlap IsMenuCancel and IsMenuSelect, so one press can count
            // as several actions in the same frame.
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }
    }
}
