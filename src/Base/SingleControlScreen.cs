/*
 * Forwards the screen's input, update and draw calls to RootControl, each before or after the
 * matching GameScreen base call; a null RootControl is skipped.
 */
using Microsoft.Xna.Framework;

namespace Base
{
    // A screen that shows one control tree: it hands input to it, updates it and draws it.
    public class SingleControlScreen : GameScreen
    {
        public Controls.Control RootControl;

        public override void HandleInput(InputState a_input)
        {
            if (RootControl != null)
            {
                // Without a controlling player, input is read as player one.
                RootControl.HandleInput(a_input, ControllingPlayer ?? PlayerIndex.One);
            }
            base.HandleInput(a_input);
        }

        public override void Update(GameTime a_gameTime, bool a_otherScreenHasFocus, bool a_coveredByOtherScreen)
        {
            base.Update(a_gameTime, a_otherScreenHasFocus, a_coveredByOtherScreen);
            if (RootControl != null)
            {
                RootControl.Update(a_gameTime);
            }
        }

        public override void Draw(GameTime a_gameTime)
        {
            // BatchDraw returns at once for a null root and wraps drawing in its own Begin/End.
            Controls.Control.BatchDraw(RootControl, ScreenManager.GraphicsDevice, ScreenManager.SpriteBatch, Vector2.Zero, a_gameTime);
            base.Draw(a_gameTime);
        }
    }
}
