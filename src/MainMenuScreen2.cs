/*
 * A screen that only draws the intro background at the full reference size, with half-second
 * transitions on and off. The transition alpha controls its brightness.
 */
using System;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class MainMenuScreen2 : GameScreen
{
    private Texture2D backgroundTexture;

    public MainMenuScreen2()
    {
        base.TransitionOnTime = TimeSpan.FromSeconds(0.5);
        base.TransitionOffTime = TimeSpan.FromSeconds(0.5);
    }

    public override void LoadContent()
    {
        this.backgroundTexture = base.Content.Load<Texture2D>("textures/backgrounds/introBackground");
    }

    public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        // Passing false here means a screen on top never counts as covering this one in the base
        // update.
        base.Update(gameTime, otherScreenHasFocus, false);
    }

    public override void Draw(GameTime gameTime)
    {
        SmartSpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
        byte alpha = base.TransitionAlpha;
        spriteBatch.Begin();
        // Alpha fills all three colour channels, so the image fades from black; at 255 it is drawn
        // unchanged.
        spriteBatch.ScaledDraw(this.backgroundTexture, new Rectangle(0, 0, (int)SmartSpriteBatch.ReferenceWidth, (int)SmartSpriteBatch.ReferenceHeight), new Color((int)alpha, (int)alpha, (int)alpha));
        spriteBatch.End();
    }
}
