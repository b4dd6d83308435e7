using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformanceBase;
using PlatformBase;

// Token: 0x0200048F RID: 1167
public sealed class ChaserGroupSet : Drawable, ITargeted, IContactDamage
{
    // Token: 0x0400240D RID: 9229
    private TexturedChaserGroup[] m_clusters;

    // Token: 0x06002000 RID: 8192 RVA: 0x000E3145 File Offset: 0x000E1345
    public ChaserGroupSet(ContentManager contentManager, int numClustersMax) : base(contentManager, (string)null)
    {
        // Slots start null. Each slot must be filled through GetChasers before Update, Draw or any
        // setter runs, since every loop calls into every slot.
        m_clusters = new TexturedChaserGroup[numClustersMax];
    }

    // Token: 0x06002001 RID: 8193 RVA: 0x000AECF8 File Offset: 0x000ACEF8
    public override bool Update(GameTime gameTime)
    {
        foreach (TexturedChaserGroup _class in this.m_clusters)
        {
            _class.Update(gameTime);
        }
        // Always reports true, whatever the groups themselves do in Update.
        return true;
    }

    // Token: 0x06002002 RID: 8194 RVA: 0x000E317C File Offset: 0x000E137C
    public override void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
    {
        foreach (TexturedChaserGroup _class in this.m_clusters)
        {
            _class.Draw(spriteBatch, a_displayWindow);
        }
    }

    // Token: 0x06002003 RID: 8195 RVA: 0x000E31B4 File Offset: 0x000E13B4
    public void SetDamageLevel(int level)
    {
        foreach (TexturedChaserGroup _class in this.m_clusters)
        {
            _class.SetDamageLevel(level);
        }
    }

    // Token: 0x06002004 RID: 8196 RVA: 0x00002058 File Offset: 0x00000258
    public float GetContactDamage()
    {
        // The set itself deals no contact damage, and GetTarget likewise reports no target.
        return 0f;
    }

    // Token: 0x06002005 RID: 8197 RVA: 0x000E31EC File Offset: 0x000E13EC
    public void SetIndex(int _indexOfTexture)
    {
        foreach (TexturedChaserGroup _class in this.m_clusters)
        {
            _class.SetIndex(_indexOfTexture);
        }
    }

    // Token: 0x06002006 RID: 8198 RVA: 0x00003D4E File Offset: 0x00001F4E
    public TintedObject GetTarget()
    {
        return null;
    }

    public TexturedChaserGroup[] GetChasers()
    {
        // This is the live array, not a copy, so writes by callers change what this set updates
        // and draws.
        return this.m_clusters;
    }

    // Token: 0x06002008 RID: 8200 RVA: 0x000E3223 File Offset: 0x000E1423
    public void SetParent(Movable _parent)
    {
        foreach (TexturedChaserGroup _class in this.m_clusters)
        {
            _class.SetParent(_parent);
        }
    }
}
