using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using PlatformBase;

// Token: 0x0200048C RID: 1164
public sealed class ChaserGroup : IChaser, ITargeted, IContactDamage
{
    // Token: 0x040023F3 RID: 9203
    private ContentManager m_contentManager;

    // Token: 0x040023F4 RID: 9204
    private ClusterSet m_clusterSet;

    // Token: 0x040023F5 RID: 9205
    private string m_stringi;

    // Token: 0x040023F6 RID: 9206
    private string m_stringj;

    // Token: 0x040023F7 RID: 9207
    private Collider m_colliderForChaserInitialization;

    // Token: 0x040023F9 RID: 9209
    private GameObjectPools m_gbcl_model;

    // Token: 0x040023FA RID: 9210
    private TileKind m_enumTreasureSet;

    // Token: 0x06001FE4 RID: 8164 RVA: 0x000E3122 File Offset: 0x000E1322
    protected ChaserGroup(ContentManager cManager, IPositionUpdater positionUpdater, int lpeed, int recovery, ITextureUpdater textureUpdater, string stringi, string stringj, ClusterSet clusterSet, Collider colliderForChaserInitialization, GameObjectPools gbcl_model_in, TileKind enumTreasureSetIn) : base(cManager, positionUpdater, lpeed, recovery, textureUpdater)
    {
        m_contentManager = cManager;
        m_stringi = stringi;
        m_stringj = stringj;
        m_clusterSet = clusterSet;
        m_colliderForChaserInitialization = colliderForChaserInitialization;
        m_gbcl_model = gbcl_model_in;
        m_enumTreasureSet = enumTreasureSetIn;
    }

    // Token: 0x06001FE5 RID: 8165 RVA: 0x000E3154 File Offset: 0x000E1354
    public static ChaserGroup Create(ContentManager cManager, IPositionUpdater positionUpdater, int lpeed, int recovery, ITextureUpdater textureUpdater, string stringi, string stringj, ClusterSet clusterSet, Collider colliderForChaserInitialization, GameObjectPools gbcl_model_in, TileKind enumTreasureSetIn)
    {
        // The constructor is protected on a sealed class, so Create is the only way in, and it
        // runs Initialize only after every field is assigned.
        ChaserGroup @class = new ChaserGroup(cManager, positionUpdater, lpeed, recovery, textureUpdater, stringi, stringj, clusterSet, colliderForChaserInitialization, gbcl_model_in, enumTreasureSetIn);
        @class.Initialize();
        return @class;
    }

    // Token: 0x06001FE6 RID: 8166 RVA: 0x000E3188 File Offset: 0x000E1388
    public override Movable AllocateItem()
    {
        // Takes a pooled object keyed by tile kind; it must be a Movable, or the cast throws
        // InvalidCastException.
        return (Movable)this.m_gbcl_model.GetLockObject((int)this.m_enumTreasureSet);
    }

    // Token: 0x06001FE7 RID: 8167 RVA: 0x000E31A4 File Offset: 0x000E13A4
    public void SetDamageLevel(int level)
    {
        // Every member must implement IContactDamage, or the cast throws; all members get the same
        // level.
        for (int i = 0; i < this.m_chaserInfoArray.Length; i++)
        {
            ((IContactDamage)this.m_chaserInfoArray[i].CurrentMovable).SetDamageLevel(level);
        }
    }

    // Token: 0x06001FE8 RID: 8168 RVA: 0x00002058 File Offset: 0x00000258
    public float GetContactDamage()
    {
        // The group reports zero; contact damage lives on its members.
        return 0f;
    }

    // Token: 0x06001FE9 RID: 8169 RVA: 0x000E31DC File Offset: 0x000E13DC
    public void SetIndex(int _indexOfTexture)
    {
        // Every member must implement ITargeted, or the cast throws; all members get the same tint
        // index.
        for (int i = 0; i < this.m_chaserInfoArray.Length; i++)
        {
            ((ITargeted)this.m_chaserInfoArray[i].CurrentMovable).SetIndex(_indexOfTexture);
        }
    }

    // Token: 0x06001FEA RID: 8170 RVA: 0x00003D4E File Offset: 0x00001F4E
    public TintedObject GetTarget()
    {
        // Always null, so callers must check before using the result.
        return null;
    }

    // Token: 0x06001FEB RID: 8171 RVA: 0x000E3214 File Offset: 0x000E1414
    public void SetPosition(Vector2 _localPosiion)
    {
        for (int i = 0; i < this.m_chaserInfoArray.Length; i++)
        {
            // Sets each member's parent, so every chaser moves to the same local position; each
            // Parent must be non-null.
            this.m_chaserInfoArray[i].CurrentMovable.Parent.LocalPosition = _localPosiion;
        }
    }
}
