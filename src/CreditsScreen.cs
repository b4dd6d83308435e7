/*
 * Shows a credits image scrolling upward in a loop behind a fixed header image. LoadContent builds
 * and starts the scroll animation, Update advances it by the elapsed milliseconds each frame, and
 * Draw uses its current value as the image's vertical position.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

internal sealed class CreditsScreen : MenuScreen
{
  private Texture2D creditsTexture;
  private Texture2D topTexture;
  private AnimationFloat scrollAnimation;

  public CreditsScreen(IMenuEntriesLayouter layouter)
    : base(layouter)
  {
  }

  public override void LoadContent()
  {
    base.LoadContent();
    this.creditsTexture = this.Content.Load<Texture2D>("textures/backgrounds/creditsImage");
    this.topTexture = this.Content.Load<Texture2D>("textures/backgrounds/storyTop");
    // Moves from y 70 to y -680 over 25000 ms, so at the linear rate that is 750 pixels in 25
    // seconds, or 30 pixels per second, before the loop starts over.
    this.scrollAnimation = new AnimationFloat(70f, -680f, 25000);
    this.scrollAnimation.PlayingMode = Animation.PlayMode.Loop;
    this.scrollAnimation.InterpolationType = Animation.Interpolation.Linear;
    this.scrollAnimation.Play();
  }

  public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
  {
    base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
    this.scrollAnimation.update(gameTime.ElapsedGameTime.Milliseconds);
  }

  public override void Draw(GameTime gameTime)
  {
    SmartSpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
    byte transitionAlpha = this.TransitionAlpha;
    // All three channels take the transition alpha, so both images darken while the screen
    // transitions in or out.
    Color color = new Color((int) transitionAlpha, (int) transitionAlpha, (int) transitionAlpha);
    ((SpriteBatch) spriteBatch).Begin();
    spriteBatch.ScaledDraw(this.creditsTexture, new Rectangle(225, (int) this.scrollAnimation.GetCurrentValue(), this.creditsTexture.Width, this.creditsTexture.Height), color);
    // Drawn after the credits image so the header covers the scrolled image at the top.
    spriteBatch.ScaledDraw(this.topTexture, new Rectangle(0, 0, this.topTexture.Width, this.topTexture.Height), color);
    ((SpriteBatch) spriteBatch).End();
    base.Draw(gameTime);
  }
}
