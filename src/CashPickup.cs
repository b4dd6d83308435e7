/*
 * Coin pickup: reaching it adds the owning slot's index to the hero's coins and plays the grab
 * effect. It can be collected at any time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Base;
using PlatformBase;
using PlatformanceBase;
using TreasureHunt;

public sealed class CashPickup : Projectile
{
    /// <summary>
    /// Set from the constructor argument; OnTarget uses the hero passed to it instead of this
    /// field.
    /// </summary>
    public TreasureHero hero;

    public static Point DrawOffset = new Point(0, 0);

    public static string TexturePath = "textures/sprites/Cash/Cash";

    public static string CollisionTexturePath = "textures/sprites/Cash/Cash_COL";

    public CashPickup(ContentManager contentManager, CasingSpawner spawner, TreasureHero hero) : base(contentManager, CashPickup.TexturePath, CashPickup.CollisionTexturePath, spawner, hero)
    {
        this.Initialize(hero);
    }

    public CashPickup(ContentManager contentManager, Texture2D texture, Texture2D collisionTexture, Color[] colors, CasingSpawner spawner, TreasureHero hero) : base(contentManager, texture, collisionTexture, colors, spawner, hero)
    {
        this.Initialize(hero);
    }

    private void Initialize(TreasureHero hero)
    {
        this.hero = hero;
        base.Offset = CashPickup.DrawOffset;
    }

    public override void OnTarget(TreasureHero hero)
    {
        // The owner must be a CasingSlot, and its index is the amount added. For example, 40 coins
        // and index 5 leave 45.
        hero.SetCoins(hero.Coins() + ((CasingSlot)(object)this.GetOwner()).GetIndex());
        hero.PlayGrabEffect(this.m_spriteRectangle);
    }

    public override bool CanHit(TreasureHero hero)
    {
        // No bag-capacity check, unlike the weapon and gem pickups.
        return true;
    }
}
