/*
 * Ground gem pickup: when the hero reaches it with room in the bag, its owning EnergyGem goes into
 * a command slot, a one-time mineral-selling hint may be raised, and the grab effect plays.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Base;
using PlatformanceBase;
using TreasureHunt;

public sealed class GroundGem : Projectile
{
    public static Point DrawOffset = new Point(0, 6);

    public static string TexturePath = "textures/sprites/GemStones/GroundGem_COL";

    public GroundGem(ContentManager contentManager, CasingSpawner spawner, TreasureHero hero) : base(contentManager, GroundGem.TexturePath, GroundGem.TexturePath, spawner, hero)
    {
        this.InitializeOffset();
    }

    /// <summary>
    /// Uses one texture for both drawing and collision, just as the path constructor does.
    /// </summary>
    public GroundGem(ContentManager contentManager, Texture2D texture, Color[] colors, CasingSpawner spawner, TreasureHero hero) : base(contentManager, texture, texture, colors, spawner, hero)
    {
        this.InitializeOffset();
    }

    private void InitializeOffset()
    {
        base.Offset = GroundGem.DrawOffset;
    }

    public override void OnTarget(TreasureHero hero)
    {
        hero.Bag().AddCommandSlot((EnergyGem)(object)this.GetOwner());
        // When the hint is armed and the bag's category 4 count reaches 7, the help mode is set
        // and the hint is disarmed, so it does not fire again until it is re-armed.
        if (hero.TowerTipArmed() && hero.Bag().GetCategoryCounts()[4] >= 7)
        {
            GameplayScreen.ms_displayGardenHelp = EHelpMode.SellMinerals;
            hero.SetTowerTipArmed(false);
        }
        hero.PlayGrabEffect(this.m_spriteRectangle);
    }

    public override bool CanHit(TreasureHero hero)
    {
        return !hero.CheckFullBag();
    }
}
