/*
 * A pooled projectile sprite for a wig pickup that shifts its draw offset and, when reached by a
 * hero with room in the bag, puts its owning InventoryItem into the bag.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using PlatformBase;
using TreasureHunt;

public sealed class WigSprite : Projectile
{



    public WigSprite(Microsoft.Xna.Framework.Content.ContentManager contentManager, Texture2D a_texture, Texture2D a_paletteTexture, Color[] a_paletteColours, CasingSpawner a_layeredParallax, TreasureHero a_hero) : base(contentManager, a_texture, a_paletteTexture, a_paletteColours, a_layeredParallax, a_hero)
    {
       SetOffset();
    }

    public WigSprite(Microsoft.Xna.Framework.Content.ContentManager contentManager, CasingSpawner a_layeredParallax, TreasureHero a_hero) : base(contentManager, GabaritPath, ColorMapPath, a_layeredParallax, a_hero)
    {
          SetOffset();
    }

    /// <summary>
    /// Both constructors call this, so every instance draws with WigOffset, a Y offset of -10.
    /// </summary>
    private void SetOffset()
    {
        Offset = WigOffset;
    }

    public  static string GabaritPath = "textures/sprites/Characters/wigGabarit";

    public static string ColorMapPath = "textures/sprites/Characters/wig_col";

   
    public static Point WigOffset  = new Point(0, -10);



    public override void OnTarget(TreasureHero a_hero)
    {
       
        // GetOwner must return a boxed InventoryItem here or the cast throws.
        a_hero.Bag().AddSensorUnit((InventoryItem)GetOwner());


        a_hero.PlayGrabEffect(this.m_spriteRectangle);

    }
    public override bool CanHit(TreasureHero a_hero)
    {
       
       // Reports a hit as possible only while the hero's bag has room.
       return !a_hero.CheckFullBag();
    }


}
