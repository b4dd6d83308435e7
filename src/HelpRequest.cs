/*
 * Carries the screen manager, an optional controlling player, the hero and a help mode as one
 * object; the constructor copies its four arguments into public fields unchanged, nulls included.
 */
using System;
using Microsoft.Xna.Framework;


internal sealed class HelpRequest
{
    #region Fields

    public Base.ScreenManager Screens;

    public Nullable<PlayerIndex> ControllingPlayer;

    public TreasureHero Hero;

    public TreasureHunt.EHelpMode Help;

    #endregion Fields

    #region Constructors

    public HelpRequest(Base.ScreenManager screens, Nullable<PlayerIndex> controllingPlayer, TreasureHero hero,
            TreasureHunt.EHelpMode help)
    {
        this.Screens = screens;
        this.ControllingPlayer = controllingPlayer;
        this.Hero = hero;
        this.Help = help;
    }

    #endregion Constructors
}
