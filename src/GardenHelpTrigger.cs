/*
 * Checks each loop whether its help drawable is shown, and then handles the hero's end state
 * according to the current save's difficulty. Outside Ironman it turns gravity back on, calls
 * EnterPortal(false), cuts coins by the WobbleAmount fraction, hides the drawable, shows the hero
 * and sets the garden help mode to Death. On Ironman it pushes a GameOverScreen and deletes the
 * directory for the current save's key.
 */
using Microsoft.Xna.Framework.Content;
using PlatformBase;
using Base;

public sealed class GardenHelpTrigger : LinearTextureUpdater
{
    private Drawable helpDrawable;
    private TreasureHero hero;

    public GardenHelpTrigger(ContentManager contentManager, string[] texturesPath, int outOfBoundsMethod, uint frameUpdatingMask,
        Drawable drawable, TreasureHero treasureHero)
        : base(contentManager, texturesPath, outOfBoundsMethod, frameUpdatingMask)
    {
        this.helpDrawable = drawable;
        this.hero = treasureHero;
    }

    override public void OnLoop()
    {
        // A hidden drawable means nothing to do; the non-Ironman branch hides it again, so that
        // work runs once per showing.
        if (GetDrawable().Visible == false)
            return;

        if (SaveStorage.CurrentSave.Difficulty != TreasureHunt.EDifficulty.Ironman)
        {
            var gravityPositionUpdater = hero.PositionUpdater as GravityPositionUpdater;
            if (!gravityPositionUpdater.IsActive)
                gravityPositionUpdater.IsActive = true;

            hero.EnterPortal(false);
            // Keeps the fraction 1 - WobbleAmount of the coins, truncated toward zero: with
            // WobbleAmount 0.25 and 10 coins, 7.5 becomes 7.
            hero.SetCoins((int)((1f - GameTuning.WobbleAmount) * hero.Coins()));

            GetDrawable().Visible = false;
            hero.Visible = true;

            TreasureHunt.GameplayScreen.ms_displayGardenHelp = TreasureHunt.EHelpMode.Death;
            return;
        }

        IMenuEntriesLayouter menuLayouter = new GridMenuLayouter(6, 150, 150, LayoutConstants.YesNoCancelPopup2);
        // The game-over screen is queued before the save directory for the current key is deleted.
        GameServices.GetDynamicMenuManager().ScreenManager.AddScreen(new GameOverScreen(menuLayouter), null);

        Serializer serializer = new Serializer();
        serializer.TestDeleteDir(SaveStorage.CurrentSave.Key);
    }

    public Drawable GetDrawable()
    {
        return this.helpDrawable;
    }
}
