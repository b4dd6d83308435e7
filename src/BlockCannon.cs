/*
 * Weapon pickup: when the hero reaches it with room in the bag, it queues a firearm state built
 * from the owning item and plays the grab effect.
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

public sealed class BlockCannon : Projectile
{
    public static string TexturePath = "textures/sprites/Weapons/blockCanon_col";

    public static Point DrawOffset = new Point(0, 0);

    public BlockCannon(ContentManager contentManager, CasingSpawner spawner, TreasureHero hero) : base(contentManager, BlockCannon.TexturePath, BlockCannon.TexturePath, spawner, hero)
    {
        this.InitializeOffset();
    }

    public BlockCannon(ContentManager contentManager, Texture2D texture, Texture2D collisionTexture, Color[] colors, CasingSpawner spawner, TreasureHero hero) : base(contentManager, texture, collisionTexture, colors, spawner, hero)
    {
        this.InitializeOffset();
    }

    private void InitializeOffset()
    {
        base.Offset = BlockCannon.DrawOffset;
    }

    public override void OnTarget(TreasureHero hero)
    {
        // The owner is cast through BlockCannon2 to IBuildable, so this pickup must be owned by a
        // BlockCannon2 or the cast throws.
        hero.Bag().AddQueuedState(new Firearm((IBuildable)(BlockCannon2)(object)this.GetOwner()));
        hero.PlayGrabEffect(this.m_spriteRectangle);
    }

    public override bool CanHit(TreasureHero hero)
    {
        // The pickup is refused whenever the hero's bag is full.
        return !hero.CheckFullBag();
    }
}
