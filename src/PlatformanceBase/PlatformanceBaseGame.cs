using System;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace PlatformanceBase
{
    /// <summary>
    /// The base game sets a back buffer of reference size, optional fullscreen, and a fixed time
    /// step derived from the chosen frame rate. It also adds a screen manager built by an
    /// overridable factory. During Initialize it attaches autosaving highscore storage before base
    /// initialization. SetRealMarketPlace switches simulated trial mode on or off.
    /// </summary>
    public abstract class PlatformanceBaseGame : GameStateManagementGame
    {
        protected GraphicsDeviceManager graphics;
        protected ScreenManager screenManager;

        protected PlatformanceBaseGame(EFps a_fps)
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = (int)SmartSpriteBatch.ReferenceWidth;
            graphics.PreferredBackBufferHeight = (int)SmartSpriteBatch.ReferenceHeight;
            // OnGetFullscreen and CreateScreenManager are virtual calls made in the constructor.
            // Overrides run before the subclass constructor body, so they cannot rely on fields
            // that body sets.
            graphics.IsFullScreen = OnGetFullscreen();

            IsFixedTimeStep = true;
            // At 30 FPS the step is 10,000,000 / 30 = 333,333 ticks, about 33.3 ms.
            TargetElapsedTime = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / (int)a_fps);

            screenManager = CreateScreenManager(this);
            Components.Add(screenManager);
        }

        protected virtual bool OnGetFullscreen()
        {
            return false;
        }

        protected virtual ScreenManager CreateScreenManager(Game game)
        {
            return new ScreenManager(game);
        }

        protected virtual Highscores2.Storage AttachStorage(Game a_game, bool a_autosave)
        {
            return DefaultHighscoreStorage.Create(a_game, a_autosave);
        }

        protected override void Initialize()
        {
            // Storage is attached before base.Initialize, so it exists before the components
            // initialize.
            AttachStorage(this, true);
            base.Initialize();
        }

        protected void SetRealMarketPlace(bool a_real)
        {
            // Passing true turns simulated trial mode off, and passing false turns it on.
            Guide.SimulateTrialMode = !a_real;
        }
    }
}
