using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformanceBase;

// Token: 0x020004A3 RID: 1187
public sealed class ShotgunWeapon : Projectile
{
    // Token: 0x0400243A RID: 9274
    public static string gabaritTexturePath = "textures/sprites/Weapons/shotgunGabarit";

    // Token: 0x0400243B RID: 9275
    public static string colliderTexturePath = "textures/sprites/Weapons/shotgun_col";

    // Token: 0x0400243C RID: 9276
    public static Point defaultOffset = new Point(-12, -18);

    // Token: 0x06002030 RID: 8240 RVA: 0x000E3FBE File Offset: 0x000E21BE
    public ShotgunWeapon(ContentManager contentManager, CasingSpawner cSet, TreasureHero _hero) : base(contentManager, ShotgunWeapon.gabaritTexturePath, ShotgunWeapon.colliderTexturePath, cSet, _hero)
    {
        Initialize();
    }

    // Token: 0x06002031 RID: 8241 RVA: 0x000E3FDA File Offset: 0x000E21DA
    public ShotgunWeapon(ContentManager contentManager, Texture2D map, Texture2D draw, Color[] cData, CasingSpawner cSet, TreasureHero _hero) : base(contentManager, map, draw, cData, cSet, _hero)
    {
        Initialize();
    }

    // Token: 0x06002033 RID: 8243 RVA: 0x000E3FF6 File Offset: 0x000E21F6
    private void Initialize()
    {
        // Runs after the base constructor in both overloads, so (-12, -18) overrides any Offset
        // the base assigned.
        base.Offset = ShotgunWeapon.defaultOffset;
    }

    // Token: 0x06002034 RID: 8244 RVA: 0x000E4008 File Offset: 0x000E2208
    public override void OnTarget(TreasureHero _hero)
    {
        // Unlike RevolverWeapon, the grab effect plays before the firearm is added and help is
        // shown.
        _hero.PlayGrabEffect(this.m_spriteRectangle);
        // An owner that is not IBuildable throws InvalidCastException here.
        _hero.Bag().AddStateBlock(new Firearm((IBuildable)this.GetOwner()));
        HelpScreen.ShowWeaponHelp(_hero, (IBuildable)this.GetOwner());
    }

    // Token: 0x06002035 RID: 8245 RVA: 0x000E3FAB File Offset: 0x000E21AB
    public override bool CanHit(TreasureHero _hero)
    {
        // Same check as RevolverWeapon.CanHit, decided by ItemHelpers.CheckGardenDropHelp for this
        // owner.
        return ItemHelpers.CheckGardenDropHelp(_hero, (IBuildable)this.GetOwner());
    }
}
