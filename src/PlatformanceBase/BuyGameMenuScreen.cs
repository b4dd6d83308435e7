using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace PlatformanceBase
{
    /// <summary>
    /// A menu screen base whose BuyGame opens the marketplace for the given player. This only
    /// happens while the game runs in trial mode; otherwise the call does nothing.
    /// </summary>
    public abstract class BuyGameMenuScreen : MenuScreen
    {
        protected BuyGameMenuScreen(IMenuEntriesLayouter a_layouter)
            : base(a_layouter)
        {
        }

        protected void BuyGame(PlayerIndex a_playerIndex)
        {
            if (GameStateManagementGame.IsTrialMode())
            {
                Guide.ShowMarketplace(a_playerIndex);
            }
        }
    }
}
