using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;

// Token: 0x0200048A RID: 1162
public sealed partial class CannonActor : Movable, ITargeted
{
    // Token: 0x04002405 RID: 9221
    private TintedObject m_chaserPictureManager;

    // Token: 0x04002406 RID: 9222
    private DrawHandler m_gunSprite;

    // Token: 0x040023E6 RID: 9190
    public static string[] CanonTexturePaths = new string[]
    {
        "textures/sprites/Traps/BulletChaser/bulletChaserCanon"
    };

    // Token: 0x040023E7 RID: 9191
    public static string[] CanonTexturePathsAlt = new string[]
    {
        "textures/sprites/Traps/BulletChaser/bulletChaserCanon_C"
    };

    // Token: 0x06001FC6 RID: 8134 RVA: 0x000E2F4C File Offset: 0x000E114C
    public CannonActor(ContentManager contentManager, CannonActor.CannonKind _evolutionLevel) : base(contentManager, CannonActor.GetTexturePaths()[(int)_evolutionLevel])
    {
        // _evolutionLevel is only used to pick the base texture. CanonTexturePaths holds one
        // entry, so only a kind whose int value is 0 is in range.
        Initialize(contentManager);
    }

    // Token: 0x06001FC7 RID: 8135 RVA: 0x000E2F62 File Offset: 0x000E1162
    public CannonActor(ContentManager contentManager, Texture2D _texture2D, CannonActor.CannonKind _evolutionLevel) : base(contentManager, _texture2D)
    {
        // This overload takes its texture directly and never reads _evolutionLevel.
        Initialize(contentManager);
    }

    // Token: 0x06001FC9 RID: 8137 RVA: 0x000E2F78 File Offset: 0x000E1178
    private void Initialize(ContentManager contentManager)
    {
        // The animator always uses the alt texture, whatever the kind. It must be set here, before
        // Update or Draw read it through GetAnimator.
        this.SetAnimator(new TextureSource(contentManager.Load<Texture2D>(CannonActor.CanonTexturePathsAlt[0])));
        // The delegate wraps DrawBase, which calls base.Draw, so the helper can draw the base
        // sprite without re-entering this Draw override.
        m_gunSprite = new DrawHandler(this.DrawBase);
    }

    // Token: 0x06001FCA RID: 8138 RVA: 0x000E2FC0 File Offset: 0x000E11C0
    public override bool Update(GameTime gameTime)
    {
        base.Update(gameTime);
        this.GetAnimator().Update(gameTime);
        return true;
    }

    // Token: 0x06001FCB RID: 8139 RVA: 0x000E2FDB File Offset: 0x000E11DB
    public override void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
    {
        EncounterHelpers.DrawWithTemporaryAppearance(this, this.GetAnimator(), m_gunSprite, spriteBatch, a_displayWindow);
        base.Draw(spriteBatch, a_displayWindow);
    }

    // Token: 0x06001FCC RID: 8140 RVA: 0x000E2FF9 File Offset: 0x000E11F9
    public void DrawBase(SpriteBatch spriteBatch_0, DisplayWindow displayWindow_0)
    {
        base.Draw(spriteBatch_0, displayWindow_0);
    }

    // Token: 0x06001FCD RID: 8141 RVA: 0x000E3003 File Offset: 0x000E1203
    public void SetIndex(int _indexOfTexture)
    {
        this.GetAnimator().SetTint(EncounterHelpers.GetColor(_indexOfTexture));
    }

    // Token: 0x06001FCE RID: 8142 RVA: 0x000BFC4C File Offset: 0x000BDE4C
    public TintedObject GetTarget()
    {
        return this.GetAnimator();
    }

    // Token: 0x06001FCF RID: 8143 RVA: 0x000BFC4C File Offset: 0x000BDE4C
    public TintedObject GetAnimator()
    {
        return this.m_chaserPictureManager;
    }

    // Token: 0x06001FD0 RID: 8144 RVA: 0x000E3016 File Offset: 0x000E1216
    public void SetAnimator(TintedObject _animator)
    {
        this.m_chaserPictureManager = _animator;
    }

    // Token: 0x06001FD1 RID: 8145 RVA: 0x000E301F File Offset: 0x000E121F
    public static string[] GetTexturePaths()
    {
        // Returns the shared static array itself, not a copy, so writing into it changes the
        // texture later constructors pick.
        return CannonActor.CanonTexturePaths;
    }
}
