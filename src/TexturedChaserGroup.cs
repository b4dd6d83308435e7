using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;

// Token: 0x020004C7 RID: 1223
public sealed class TexturedChaserGroup : IChaser, ITargeted, IContactDamage
{
    // Token: 0x04002473 RID: 9331
    private ContentManager m_contentManager;

    // Token: 0x04002474 RID: 9332
    private ClusterSet m_clusterSet;

    // Token: 0x04002475 RID: 9333
    private string m_stringi;

    // Token: 0x04002476 RID: 9334
    private string m_stringj;

    // Token: 0x04002477 RID: 9335
    private Collider m_colliderForChaserInitialization;

    // Token: 0x04002479 RID: 9337
    private GameObjectPools m_gbcl_model;

    // Token: 0x0400247A RID: 9338
    private TileKind m_enumTreasureSet;

    // Token: 0x060020F8 RID: 8440 RVA: 0x000E5E04 File Offset: 0x000E4004
    protected TexturedChaserGroup(ContentManager cManager, IPositionUpdater positionUpdater, int lpeed, int recovery, ITextureUpdater textureUpdater, string stringi, string stringj, ClusterSet clusterSet, Collider colliderForChaserInitialization, GameObjectPools gbcl_model_in, TileKind enumTreasureSetIn) : base(cManager, positionUpdater, lpeed, recovery, textureUpdater)
    {
        m_contentManager = cManager;
        m_stringi = stringi;
        m_stringj = stringj;
        m_clusterSet = clusterSet;
        m_colliderForChaserInitialization = colliderForChaserInitialization;
        m_gbcl_model = gbcl_model_in;
        m_enumTreasureSet = enumTreasureSetIn;
    }

    // Token: 0x060020F9 RID: 8441 RVA: 0x000E5E38 File Offset: 0x000E4038
    public static TexturedChaserGroup Create(ContentManager cManager, IPositionUpdater positionUpdater, int lpeed, int recovery, ITextureUpdater textureUpdater, string stringi, string stringj, ClusterSet clusterSet, Collider colliderForChaserInitialization, GameObjectPools gbcl_model_in, TileKind enumTreasureSetIn, ITextureUpdater itextureUpdater_0)
    {
        // Initialize runs before SetTextureUpdater, which walks m_chaserInfoArray. The second
        // updater then replaces the animator on every member.
        TexturedChaserGroup @class = new TexturedChaserGroup(cManager, positionUpdater, lpeed, recovery, textureUpdater, stringi, stringj, clusterSet, colliderForChaserInitialization, gbcl_model_in, enumTreasureSetIn);
        @class.Initialize();
        @class.SetTextureUpdater(itextureUpdater_0);
        return @class;
    }

    // Token: 0x060020FB RID: 8443 RVA: 0x000E5E78 File Offset: 0x000E4078
    public void SetTextureUpdater(ITextureUpdater itextureUpdater_0)
    {
        // Each member gets its own wrapper around the shared updater. Every member must be an
        // AnimatedPlatform, or the cast throws.
        for (int i = 0; i < this.m_chaserInfoArray.Length; i++)
        {
            ((AnimatedPlatform)this.m_chaserInfoArray[i].CurrentMovable).SetCurrentAnimator(new TextureUpdaterWrapper(itextureUpdater_0));
        }
    }

    // Token: 0x060020FC RID: 8444 RVA: 0x000E5EBD File Offset: 0x000E40BD
    public override Movable AllocateItem()
    {
        // Members are taken from the shared pool, keyed by the tile kind passed at construction.
        return (Movable)this.m_gbcl_model.GetLockObject((int)this.m_enumTreasureSet);
    }

    // Token: 0x060020FD RID: 8445 RVA: 0x000E5ED8 File Offset: 0x000E40D8
    public void SetDamageLevel(int level)
    {
        // Forwards the level to every member. Each member must implement IContactDamage.
        for (int i = 0; i < this.m_chaserInfoArray.Length; i++)
        {
            ((IContactDamage)this.m_chaserInfoArray[i].CurrentMovable).SetDamageLevel(level);
        }
    }

    // Token: 0x060020FE RID: 8446 RVA: 0x00002058 File Offset: 0x00000258
    public float GetContactDamage()
    {
        // The group itself deals no contact damage. Damage comes only from its members.
        return 0f;
    }

    // Token: 0x060020FF RID: 8447 RVA: 0x000E5F10 File Offset: 0x000E4110
    public void SetIndex(int _indexOfTexture)
    {
        // Forwards the index to every member. Each member must implement ITargeted.
        for (int i = 0; i < this.m_chaserInfoArray.Length; i++)
        {
            ((ITargeted)this.m_chaserInfoArray[i].CurrentMovable).SetIndex(_indexOfTexture);
        }
    }

    // Token: 0x06002100 RID: 8448 RVA: 0x00003D4E File Offset: 0x00001F4E
    public TintedObject GetTarget()
    {
        // The group exposes no target of its own.
        return null;
    }

    // Token: 0x06002102 RID: 8450 RVA: 0x000E5F48 File Offset: 0x000E4148
    public void SetParent(Movable _parent)
    {
        for (int i = 0; i < this.m_chaserInfoArray.Length; i++)
        {
            // Every member shares this parent.
            this.m_chaserInfoArray[i].CurrentMovable.Parent = _parent;
        }
    }
}
