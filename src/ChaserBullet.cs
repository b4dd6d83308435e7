using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;

// Token: 0x0200048B RID: 1163
public sealed partial class ChaserBullet : Bullet, ITargeted, IContactDamage
{
    // Token: 0x04002407 RID: 9223
    private float m_rotation;

    // Token: 0x0400240B RID: 9227
    private DrawHandler m_gunSprite;

    // Token: 0x0400240C RID: 9228
    private TintedObject m_gunSpritePictureManager;

    // Token: 0x06001FD2 RID: 8146 RVA: 0x000E3028 File Offset: 0x000E1228
    public ChaserBullet(ContentManager contentManager, ClusterSet clusters, Collider c, ChaserBullet.BulletKind _evolutionLevel) : base(contentManager, ChaserBullet.GetTexturePaths()[(int)_evolutionLevel][0], ChaserBullet.GetTexturePaths()[(int)_evolutionLevel][0], clusters, c)
    {
        // The base has already loaded this kind's first path for both textures; Initialize adds
        // the parent and the animator.
        Initialize(contentManager, _evolutionLevel);
    }

    // Token: 0x06001FD3 RID: 8147 RVA: 0x000E304E File Offset: 0x000E124E
    public ChaserBullet(ContentManager contentManager, Texture2D mapTex, Texture2D drawTex, Color[] cData, ClusterSet clusters, Collider c, ChaserBullet.BulletKind _evolutionLevel) : base(contentManager, mapTex, drawTex, cData, clusters, c)
    {
        Initialize(contentManager, _evolutionLevel);
    }

    // Token: 0x040023F0 RID: 9200
    public static string[][] BulletTexturePaths = new string[][]
    {
        new string[]
        {
            "textures/sprites/Traps/BulletChaser/bullet"
        },
        new string[]
        {
            "textures/sprites/Traps/BulletChaser/bullet"
        }
    };

    // Token: 0x040023F1 RID: 9201
    public static string[][] BulletTexturePathsAlt = new string[][]
    {
        new string[]
        {
            "textures/sprites/Traps/BulletChaser/bullet_C"
        },
        new string[]
        {
            "textures/sprites/Traps/BulletChaser/bullet_C"
        }
    };

    // Token: 0x06001FD6 RID: 8150 RVA: 0x000E307C File Offset: 0x000E127C
    private void Initialize(ContentManager contentManager, ChaserBullet.BulletKind _evolutionLevel)
    {
        // The hidden parent always loads kind 0's first path, whatever the kind.
        Movable parent = new Movable(contentManager, ChaserBullet.GetTexturePaths()[0][0])
        {
            Visible = false
        };
        base.Parent = parent;
        // Both rows hold one path, so the else branch runs. A longer row would get frame updaters
        // stepping every 500, with one frame per path.
        if (ChaserBullet.GetTexturePaths()[(int)_evolutionLevel].Length > 1)
        {
            base.TextureUpdater = new LinearTextureUpdater(contentManager, ChaserBullet.BulletTexturePaths[(int)_evolutionLevel], 500, (uint)ChaserBullet.BulletTexturePaths[(int)_evolutionLevel].Length);
            LinearTextureUpdater linearTextureUpdater = new LinearTextureUpdater(contentManager, ChaserBullet.BulletTexturePathsAlt[(int)_evolutionLevel], 500, (uint)ChaserBullet.BulletTexturePathsAlt[(int)_evolutionLevel].Length);
            this.SetAnimator(new TextureUpdaterWrapper(linearTextureUpdater));
        }
        else
        {
            // The animator loads from the alternate table, while the base loaded the plain path.
            this.SetAnimator(new TextureSource(contentManager.Load<Texture2D>(ChaserBullet.BulletTexturePathsAlt[(int)_evolutionLevel][0])));
        }
        // DrawBase calls Bullet.Draw directly, so the helper can draw the base without re-entering
        // this override.
        this.m_gunSprite = new DrawHandler(this.DrawBase);
    }

    // Token: 0x06001FD8 RID: 8152 RVA: 0x000BFFA5 File Offset: 0x000BE1A5
    public override bool Update(GameTime gameTime)
    {
        base.Update(gameTime);
        // Initialize sets the animator in both branches, so it is non-null after either
        // constructor.
        this.GetAnimator().Update(gameTime);
        return true;
    }

    // Token: 0x06001FD9 RID: 8153 RVA: 0x000BFFC0 File Offset: 0x000BE1C0
    public override void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
    {
        EncounterHelpers.DrawWithTemporaryAppearance(this, this.GetAnimator(), m_gunSprite, spriteBatch, a_displayWindow);
        base.Draw(spriteBatch, a_displayWindow);
    }

    // Token: 0x06001FDA RID: 8154 RVA: 0x000BFFDE File Offset: 0x000BE1DE
    public void DrawBase(SpriteBatch spriteBatch_0, DisplayWindow displayWindow_0)
    {
        base.Draw(spriteBatch_0, displayWindow_0);
    }

    // Token: 0x06001FDB RID: 8155 RVA: 0x000109E3 File Offset: 0x0000EBE3
    public void SetDamageLevel(int _volume)
    {
        // Scaled Power stat times FreezeRate; GetContactDamage returns this stored value.
        this.m_rotation = GameTuning.GetScaledStat(_volume, StatIndex.Power) * GameTuning.FreezeRate;
    }

    // Token: 0x06001FDC RID: 8156 RVA: 0x000BFFE8 File Offset: 0x000BE1E8
    public float GetContactDamage()
    {
        return this.m_rotation;
    }

    // Token: 0x06001FDD RID: 8157 RVA: 0x000E30E3 File Offset: 0x000E12E3
    public void SetIndex(int _indexOfTexture)
    {
        this.GetAnimator().SetTint(EncounterHelpers.GetColor(_indexOfTexture));
    }

    // Token: 0x06001FDE RID: 8158 RVA: 0x000C075B File Offset: 0x000BE95B
    public TintedObject GetTarget()
    {
        // Returns the same object as GetAnimator.
        return this.GetAnimator();
    }

    // Token: 0x06001FDF RID: 8159 RVA: 0x000C075B File Offset: 0x000BE95B
    public TintedObject GetAnimator()
    {
        return this.m_gunSpritePictureManager;
    }

    // Token: 0x06001FE0 RID: 8160 RVA: 0x000E30F7 File Offset: 0x000E12F7
    public void SetAnimator(TintedObject _animator)
    {
        this.m_gunSpritePictureManager = _animator;
    }

    // Token: 0x06001FE1 RID: 8161 RVA: 0x000E3100 File Offset: 0x000E1300
    public static string[][] GetTexturePaths()
    {
        return ChaserBullet.BulletTexturePaths;
    }
}
