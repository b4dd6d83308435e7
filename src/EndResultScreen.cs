/*
 * Shows the end-of-run picture with the chosen difficulty and the elapsed time, fading in and out
 * over half a second each way. The picture is chosen in the constructor and loaded in LoadContent.
 * It is the challenge picture when the static ms_challengeEnded flag is set, otherwise a random
 * outcome picture. The time is read from Time once, at construction.
 */
using System;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformanceBase;

public sealed class EndResultScreen : GameScreen
{
    public static string[] OutcomeTextures;

    public static string ChallengeTexturePath;

    internal static bool ms_challengeEnded;

    private GameDifficulty difficulty;

    private Hero hero;

    private string texturePath;

    private Texture2D texture;

    private SpriteFont font;

    private int minutes;

    private int seconds;

    public EndResultScreen(GameDifficulty a_difficulty, Hero a_hero)
    {
        this.difficulty = a_difficulty;
        this.hero = a_hero;
        // The flag is read once and then cleared, so only the next screen built after it is set
        // shows the challenge picture.
        if (EndResultScreen.ms_challengeEnded)
        {
            this.texturePath = EndResultScreen.ChallengeTexturePath;
            EndResultScreen.ms_challengeEnded = false;
        }
        else
        {
            // Next(Length) returns 0 to Length - 1, so each listed outcome texture can be picked.
            this.texturePath = EndResultScreen.OutcomeTextures[new Random().Next(EndResultScreen.OutcomeTextures.Length)];
        }
        // Read only here, so the shown time stays frozen at the moment the screen was created.
        Time.Get(out this.minutes, out this.seconds);
        base.TransitionOnTime = TimeSpan.FromSeconds(0.5);
        base.TransitionOffTime = TimeSpan.FromSeconds(0.5);
    }

    public override void LoadContent()
    {
        this.texture = base.Content.Load<Texture2D>(this.texturePath);
        this.font = base.Content.Load<SpriteFont>("TreasureHuntFONT_50");
    }

    public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        // Passing false for covered keeps the base transition running as if no other screen lay on
        // top.
        base.Update(gameTime, otherScreenHasFocus, false);
    }

    public override void Draw(GameTime gameTime)
    {
        SmartSpriteBatch spriteBatch = base.ScreenManager.SpriteBatch;
        byte alpha = base.TransitionAlpha;
        // The same alpha on all three channels gives a grey tint that fades the whole picture with
        // the transition.
        Color color = new Color((int)alpha, (int)alpha, (int)alpha);
        spriteBatch.Begin();
        spriteBatch.ScaledDraw(this.texture, new Rectangle(0, 0, (int)SmartSpriteBatch.ReferenceWidth, (int)SmartSpriteBatch.ReferenceHeight), color);
        spriteBatch.ScaledDrawString(this.font, "难度：" + this.difficulty, new Vector2(192f, 560f), color);
        // The "00" format pads to two digits: 3 minutes 7 seconds shows as 03:07.
        spriteBatch.ScaledDrawString(this.font, "时间：" + this.minutes.ToString("00") + ":" + this.seconds.ToString("00"), new Vector2(192f, 620f), color);
        spriteBatch.End();
    }
}
