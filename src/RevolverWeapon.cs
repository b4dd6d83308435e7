using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformanceBase;

// Token: 0x020004A2 RID: 1186
public sealed class RevolverWeapon : Projectile
{
    // Token: 0x04002437 RID: 9271
    public static string gabaritTexturePath = "textures/sprites/Weapons/revolverGabarit";

    // Token: 0x04002438 RID: 9272
    public static string colliderTexturePath = "textures/sprites/Weapons/revolver_col";

    // Token: 0x04002439 RID: 9273
    public static Point defaultOffset = new Point(-20, -20);

    // Token: 0x0600202A RID: 8234 RVA: 0x000E3F3C File Offset: 0x000E213C
    public RevolverWeapon(ContentManager contentManager, CasingSpawner cSet, TreasureHero _hero) : base(contentManager, RevolverWeapon.gabaritTexturePath, RevolverWeapon.colliderTexturePath, cSet, _hero)
    {
        Initialize();
    }

    // Token: 0x0600202B RID: 8235 RVA: 0x000E3F58 File Offset: 0x000E2158
    public RevolverWeapon(ContentManager contentManager, Texture2D map, Texture2D draw, Color[] cData, CasingSpawner cSet, TreasureHero _hero) : base(contentManager, map, draw, cData, cSet, _hero)
    {
        Initialize();
    }

    // Token: 0x0600202D RID: 8237 RVA: 0x000E3F74 File Offset: 0x000E2174
    private void Initialize()
    {
        // Runs after the base constructor in both overloads, so (-20, -20) overrides any Offset
        // the base assigned.
        base.Offset = RevolverWeapon.defaultOffset;
    }

    // Token: 0x0600202E RID: 8238 RVA: 0x000E3F84 File Offset: 0x000E2184
    public override void OnTarget(TreasureHero _hero)
    {
        // Order here is add the firearm, show help, then play the grab effect. An owner that is
        // not IBuildable throws InvalidCastException.
        _hero.Bag().AddStateBlock(new Firearm((IBuildable)this.GetOwner()));
        HelpScreen.ShowWeaponHelp(_hero, (IBuildable)this.GetOwner());
        _hero.PlayGrabEffect(this.m_spriteRectangle);
    }

    // Token: 0x0600202F RID: 8239 RVA: 0x000E3FAB File Offset: 0x000E21AB
    public override bool CanHit(TreasureHero _hero)
    {
        // Pickup is allowed only as ItemHelpers.CheckGardenDropHelp decides for this owner.
        return ItemHelpers.CheckGardenDropHelp(_hero, (IBuildable)this.GetOwner());
    }
}
