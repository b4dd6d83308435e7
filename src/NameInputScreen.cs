/*
 * A popup text-entry screen that reads letters, digits and spaces from the keyboard into the
 * shared static Value. It shows the value with a blinking cursor and invokes a callback when Enter
 * is pressed on a non-blank value. Key presses go through HandleKeyRange and AppendChar, which add
 * a character only on a fresh press and stop at MaxLength. The first edit, whether a character or
 * a backspace, wipes the prefilled value. The callback receives null, so the result is read from
 * Value.
 */
using System;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public sealed class NameInputScreen : GameScreen
{
    /// <summary>
    /// Stays false until Enter is seen released. An Enter still held down when the screen opens
    /// therefore cannot accept at once.
    /// </summary>
    private bool enterReleased;

    private string title;

    private string prompt;

    private string initialValue;

    private AsyncCallback onAccepted;

    private string textFontName;

    private string titleFontName;

    private SpriteFont textFont;

    private SpriteFont titleFont;

    private Texture2D gradientTexture;

    private Texture2D backgroundTexture;

    private KeyboardState previousKeyboardState;

    /// <summary>
    /// True until the first edit. ClearInitialValue uses it to discard the prefilled text exactly
    /// once.
    /// </summary>
    private bool clearOnFirstEdit = true;

    /// <summary>
    /// Panel rectangle; the title, prompt and value offsets below are measured from its top-left
    /// corner.
    /// </summary>
    private Rectangle panelBounds = new Rectangle(300, 125, 680, 270);

    private Vector2 titleOffset = new Vector2(40f, 20f);

    private Vector2 promptOffset = new Vector2(40f, 110f);

    private Vector2 valueOffset = new Vector2(40f, 220f);

    public NameInputScreen(string titleFontName, string textFontName, string title, string prompt, string initialValue, AsyncCallback onAccepted)
    {
        base.IsPopup = true;
        base.TransitionOnTime = TimeSpan.FromSeconds(0.2);
        base.TransitionOffTime = TimeSpan.FromSeconds(0.2);
        this.textFontName = textFontName;
        this.titleFontName = titleFontName;
        this.title = title;
        this.prompt = prompt;
        this.initialValue = initialValue;
        this.onAccepted = onAccepted;
        // Value is static and shared, so each new screen overwrites whatever a previous one left
        // there.
        NameInputScreen.Value = this.initialValue;
    }

    /// <summary>
    /// Upper bound checked in AppendChar; once Value reaches it, further character keys are
    /// ignored.
    /// </summary>
    public static int MaxLength = 24;

    public static string Value = string.Empty;

    public static string CursorGlyph = "_";

    public override void LoadContent()
    {
        this.gradientTexture = base.ScreenManager.Game.Content.Load<Texture2D>("gradient");
        this.backgroundTexture = base.ScreenManager.Game.Content.Load<Texture2D>("textures/backgrounds/defaultBackground");
        this.textFont = base.ScreenManager.Game.Content.Load<SpriteFont>(this.textFontName);
        this.titleFont = base.ScreenManager.Game.Content.Load<SpriteFont>(this.titleFontName);
    }

    public override void HandleInput(InputState input)
    {
        // Only the controlling player's keyboard is read. ControllingPlayer must have a value,
        // since .Value is taken.
        KeyboardState currentKeyboardState = input.CurrentKeyboardStates[(int)base.ControllingPlayer.Value];
        // Keys.A to Z, NumPad0 to 9 and D0 to 9 are consecutive in the Keys enum, so each key maps
        // to a character by its offset. For example, NumPad3 gives '0' + 3 = '3'.
        this.HandleKeyRange(Keys.A, 26, currentKeyboardState, 'a');
        this.HandleKeyRange(Keys.NumPad0, 10, currentKeyboardState, '0');
        this.HandleKeyRange(Keys.D0, 10, currentKeyboardState, '0');
        this.HandleKeyRange(Keys.Space, 1, currentKeyboardState, ' ');
        if (currentKeyboardState.IsKeyDown(Keys.Back) && this.previousKeyboardState.IsKeyUp(Keys.Back))
        {
            this.RemoveLastChar();
        }
        if (!this.enterReleased && currentKeyboardState.IsKeyUp(Keys.Enter))
        {
            this.enterReleased = true;
        }
        // Accepting needs a fresh Enter press after Enter was seen released. A blank value plays a
        // sound and keeps the screen open instead.
        if (this.enterReleased && currentKeyboardState.IsKeyDown(Keys.Enter) && this.previousKeyboardState.IsKeyUp(Keys.Enter))
        {
            if (this.IsValueBlank())
            {
                GameAudio.Instance.PlaySoundEffect(68);
            }
            else
            {
                // The callback is passed null for its IAsyncResult; the entered name is left in
                // Value.
                this.onAccepted(null);
                base.ExitScreen();
            }
        }
        this.previousKeyboardState = currentKeyboardState;
    }

    /// <summary>
    /// Blank means empty or spaces only. For example, "   " is blank, but " a" is not.
    /// </summary>
    private bool IsValueBlank()
    {
        if (NameInputScreen.Value.Length == 0)
        {
            return true;
        }
        for (int i = 0; i < NameInputScreen.Value.Length; i++)
        {
            if (NameInputScreen.Value[i] != ' ')
            {
                return false;
            }
        }
        return true;
    }

    private void HandleKeyRange(Keys firstKey, int count, KeyboardState keyboardState, char firstChar)
    {
        for (int i = 0; i < count; i++)
        {
            // Enum arithmetic: Keys.A + 2 is Keys.C.
            Keys keys = firstKey + i;
            if (keyboardState.IsKeyDown(keys) && this.previousKeyboardState.IsKeyUp(keys))
            {
                this.AppendChar(keys, firstKey, firstChar);
            }
        }
    }

    private void AppendChar(Keys key, Keys firstKey, char firstChar)
    {
        // The value is cleared before the length check, so typing over a prefilled name starts
        // from an empty string.
        this.ClearInitialValue();
        if (NameInputScreen.Value.Length < NameInputScreen.MaxLength)
        {
            // For example, key C with firstKey A and firstChar 'a' gives 'a' + 2 = 'c'. Letters
            // are always added in lower case.
            NameInputScreen.Value += (char)(firstChar + (int)(key - firstKey));
        }
    }

    private void RemoveLastChar()
    {
        // A backspace as the first edit wipes the whole prefilled value, not just its last
        // character.
        this.ClearInitialValue();
        if (NameInputScreen.Value.Length > 0)
        {
            NameInputScreen.Value = NameInputScreen.Value.Substring(0, NameInputScreen.Value.Length - 1);
        }
    }

    private void ClearInitialValue()
    {
        if (this.clearOnFirstEdit)
        {
            NameInputScreen.Value = string.Empty;
            this.clearOnFirstEdit = false;
        }
    }

    public override void Draw(GameTime gameTime)
    {
        Viewport viewport = base.ScreenManager.GraphicsDevice.Viewport;
        SmartSpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
        // Dims the screens below to two thirds of the transition alpha.
        base.ScreenManager.FadeBackBufferToBlack(base.TransitionAlpha * 2 / 3);
        Vector2 screenSize = new Vector2((float)viewport.Width, (float)base.ScreenManager.GraphicsDevice.Viewport.Height);
        Vector2 valueSize = this.textFont.MeasureString(NameInputScreen.Value);
        Vector2 titlePosition = new Vector2((float)this.panelBounds.X, (float)this.panelBounds.Y) + this.titleOffset;
        Vector2 promptPosition = new Vector2((float)this.panelBounds.X, (float)this.panelBounds.Y) + this.promptOffset;
        Vector2 valuePosition = new Vector2((float)this.panelBounds.X, (float)this.panelBounds.Y) + this.valueOffset;
        Color color = new Color(255, 255, 255, (int)base.TransitionAlpha);
        Color valueColor = new Color(0, 255, 0, (int)base.TransitionAlpha);
        spriteBatch.Begin();
        spriteBatch.Draw(this.backgroundTexture, new Rectangle(0, 0, (int)screenSize.X, (int)screenSize.Y), color);
        spriteBatch.ScaledDraw(this.gradientTexture, this.panelBounds, color);
        spriteBatch.ScaledDrawString(this.titleFont, this.title, titlePosition, color);
        spriteBatch.ScaledDrawString(this.textFont, this.prompt, promptPosition, color);
        spriteBatch.ScaledDrawString(this.textFont, NameInputScreen.Value, valuePosition, valueColor);
        // TotalGameTime.Milliseconds is the 0 to 999 part of the current second. So at 300 ms, 300
        // / 500 % 2 is 0 and the cursor shows; at 700 ms the result is 1 and it hides.
        if (gameTime.TotalGameTime.Milliseconds / 500 % 2 == 0)
        {
            // The cursor is placed right after the measured width of Value.
            spriteBatch.ScaledDrawString(this.textFont, NameInputScreen.CursorGlyph, new Vector2(valuePosition.X + valueSize.X, valuePosition.Y), valueColor);
        }
        spriteBatch.End();
    }
}
