/*
 * Weapon pickup drawn from an outline texture with a separate collision mask. Reaching it adds a
 * firearm state block built from the owning item, shows that weapon's help and plays the grab
 * effect.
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

public sealed class MachineGunWeapon : Projectile
{
    public static string GabaritTexturePath = "textures/sprites/Weapons/machineGunGabarit";
    public static string CollisionTexturePath = "textures/sprites/Weapons/machineGun_col";

    public static Point DrawOffset = new Point(-19, -19);

    public MachineGunWeapon(ContentManager contentManager, CasingSpawner spawner, TreasureHero hero) : base(contentManager, MachineGunWeapon.GabaritTexturePath, MachineGunWeapon.CollisionTexturePath, spawner, hero)
    {
        this.InitializeOffset();
    }

    public MachineGunWeapon(ContentManager contentManager, Texture2D texture, Texture2D collisionTexture, Color[] colors, CasingSpawner spawner, TreasureHero hero) : base(contentManager, texture, collisionTexture, colors, spawner, hero)
    {
        this.InitializeOffset();
    }

    private void InitializeOffset()
    {
        base.Offset = MachineGunWeapon.DrawOffset;
    }

    public override void OnTarget(TreasureHero hero)
    {
        // The owner must implement IBuildable, and it is cast each time it is used here.
        hero.Bag().AddStateBlock(new Firearm((IBuildable)this.GetOwner()));
        HelpScreen.ShowWeaponHelp(hero, (IBuildable)this.GetOwner());
        hero.PlayGrabEffect(this.m_spriteRectangle);
    }

    public override bool CanHit(TreasureHero hero)
    {
        // Whether the pickup can be taken is decided entirely by ItemHelpers.CheckGardenDropHelp
        // for this hero and item.
        return ItemHelpers.CheckGardenDropHelp(hero, (IBuildable)this.GetOwner());
    }
}
