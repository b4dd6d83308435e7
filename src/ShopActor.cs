using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformanceBase;
using PlatformBase;
using TreasureHunt;

// Token: 0x02000465 RID: 1125
public sealed class ShopActor : SimpleCollisionActor, IDescriptible
{
    // Token: 0x04002294 RID: 8852
    private static string m_longDescription = "简易购物-简易销售-始于2019\n\n在这里卖掉宝藏\n并购买升级";

    // Token: 0x06001EFF RID: 7935 RVA: 0x000E049C File Offset: 0x000DE69C
    public ShopActor(ContentManager contentManager, ClusterSet _clusterSet, TreasureHero _hero) : base(contentManager, "textures/sprites/Home/Shop01", "textures/sprites/Home/Shop01", _clusterSet, _hero)
    {
        // Both constructors finish through Initialize, so the contact trigger and the animation
        // are set the same way whichever texture source is used.
        Initialize(contentManager, _hero);
    }

    // Token: 0x06001F00 RID: 7936 RVA: 0x000E0598 File Offset: 0x000DE798
    public ShopActor(ContentManager contentManager, Texture2D mapTex, Texture2D drawTex, Color[] cData, ClusterSet _clusterSet, TreasureHero _hero) : base(contentManager, mapTex, drawTex, cData, _clusterSet, _hero)
    {
        Initialize(contentManager, _hero);
    }

    // Token: 0x06001F01 RID: 7937 RVA: 0x000E06A0 File Offset: 0x000DE8A0
    private void  Initialize(ContentManager _contentManager, TreasureHero _hero)
    {
        // The trigger gets this actor as its description source and the hero it reacts to.
        base.CurrentContactTrigger = new ShopTrigger(this, _hero);
        string[] array = new string[]
        {
            "textures/sprites/Home/Shop01",
            "textures/sprites/Home/Shop03",
            "textures/sprites/Home/Shop04",
            "textures/sprites/Home/Shop01",
            "textures/sprites/Home/Shop02",
            "textures/sprites/Home/Shop04",
            "textures/sprites/Home/Shop03",
            "textures/sprites/Home/Shop04",
            "textures/sprites/Home/Shop01",
            "textures/sprites/Home/Shop02",
            "textures/sprites/Home/Shop03",
            "textures/sprites/Home/Shop01",
            "textures/sprites/Home/Shop04",
            "textures/sprites/Home/Shop01",
            "textures/sprites/Home/Shop03"
        };
        // The frame list repeats and reorders the four Shop textures, so it sets the animation
        // order. The frame count passed is the list length (15), so adding or removing a path
        // changes the count with it.
        base.TextureUpdater = new LinearTextureUpdater(_contentManager, array, 150, (uint) array.Length);
    }

    // Token: 0x06001F02 RID: 7938 RVA: 0x000E08BC File Offset: 0x000DEABC
    public IObjectDescription GetGenericDescription()
    {
        // Title and description come from static fields of this class, so every shop shows the
        // same text.
        return new UiResources
        {
            TitleFont = GameplayScreen.ms_frontEndFont,
            TextFont = GameplayScreen.ms_frontEndTitleFont,
            BackgroundTexture = GameplayScreen.ms_frontEndBackVerboseTexture,
            ButtonATexture = GameplayScreen.ms_buttonA,
            ButtonBTexture = GameplayScreen.ms_buttonB,
            ButtonXTexture = GameplayScreen.ms_buttonX,
            ButtonYTexture = GameplayScreen.ms_buttonY,
            Title = m_name,
            Description = m_longDescription
        };
    }

    // Token: 0x06001F03 RID: 7939 RVA: 0x000E096E File Offset: 0x000DEB6E
    public Texture2D GetThumbnail()
    {
        // The thumbnail is whichever animation frame is current, so it changes as the shop
        // animates.
        return base.TextureUpdater.GetTexture();
    }

    // Token: 0x06001F04 RID: 7940 RVA: 0x00002061 File Offset: 0x00000261
    public Texture2D GetThumbnailBackground()
    {
        // No background is drawn behind the thumbnail.
        return null;
    }

    // Token: 0x06001F05 RID: 7941 RVA: 0x000BFB8E File Offset: 0x000BDD8E
    public void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont)
    {
    }

    // Token: 0x06001F06 RID: 7942 RVA: 0x000E097B File Offset: 0x000DEB7B
    public int GetLayer()
    {
        return base.Layer;
    }

    // Token: 0x04002295 RID: 8853
    private static string m_name = "简易商店";
}
