/*
 * A menu entry for weapons with fixed icon, title and description positions, a smaller text scale,
 * a weapon-specific background and fixed collapsed and expanded sizes.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using TreasureHunt;

public sealed class WeaponMenuEntry : MenuEntry
{
    /// <summary>
    /// Only height differs between states: 132 expanded and 120 collapsed.
    /// </summary>
    private static int expandedWidth = 120;

    private static int expandedHeight = 132;

    private static int collapsedWidth = 120;

    private static int collapsedHeight = 120;

    /// <summary>
    /// The base takes title before text and select before back, so both pairs are swapped relative
    /// to this constructor's parameters.
    /// </summary>
    public WeaponMenuEntry(DynamicMenuManager menuManager, string text, string title, MenuAction backAction, MenuAction selectAction) : base(menuManager, title, text, selectAction, backAction)
    {
        this.SetIconPosition(new Vector2(25f, 33f));
        this.SetTitlePosition(new Vector2(165f, 3f));
        this.SetDescriptionPosition(new Vector2(50f, 27f));
        this.SetTextScale(0.45f);
    }

    /// <summary>
    /// Reuses the base description and swaps in the weapon background.
    /// </summary>
    public override IObjectDescription GetGenericDescription()
    {
        UiResources resources = (UiResources)base.GetGenericDescription();
        resources.BackgroundTexture = GameplayScreen.ms_frontEndBackTextureWeapon;
        return resources;
    }

    public override int GetExpandedWidth()
    {
        return WeaponMenuEntry.expandedWidth;
    }

    public override int GetExpandedHeight()
    {
        return WeaponMenuEntry.expandedHeight;
    }

    public override int GetCollapsedWidth()
    {
        return WeaponMenuEntry.collapsedWidth;
    }

    public override int GetCollapsedHeight()
    {
        return WeaponMenuEntry.collapsedHeight;
    }
}
