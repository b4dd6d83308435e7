/*
 * Defines a gear trap that patrols from its start position, plays a three-frame animation and
 * hurts the hero on contact by an amount set through SetDamageLevel. SetFrame and TakeDamage do
 * nothing and Kill always returns false, so damage is ignored and every kill request is refused.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;

public sealed class GearPlatform : EnergyCollider
{
    /// <summary>
    /// Animation frames; frame 0 is also the starting picture.
    /// </summary>
    public static string[] GearPicturePaths = new string[]
    {
        "textures/sprites/Traps/Gear/gear01",
        "textures/sprites/Traps/Gear/gear02",
        "textures/sprites/Traps/Gear/gear03"
    };
    /// <summary>
    /// Three entries, one per picture frame, all the same path.
    /// </summary>
    public static string[] GearAlternatePicturePaths = new string[]
    {
        "textures/sprites/Traps/Gear/gear01_C",
        "textures/sprites/Traps/Gear/gear01_C",
        "textures/sprites/Traps/Gear/gear01_C"
    };
    public static string GearCollisionTexturePath = "textures/sprites/Traps/Gear/gear_COL";
    public GearPlatform(ContentManager content, SpawnManager monster_object_attached, Vector2 position)
        : base(content, GearPicturePaths[0], GearPlatform.GearCollisionTexturePath, monster_object_attached) {
            this.Initialize(position, content);
    }

    public GearPlatform(ContentManager content, Texture2D pictureTexture, Texture2D collisionTexture, Color[] colors, SpawnManager monster_object_attached, Vector2 position)
        : base(content, pictureTexture, collisionTexture, colors, monster_object_attached)
    {
        this.Initialize(position, content);
    }
    /// <summary>
    /// Overwrites any textures set by the base constructor with the paths above, and installs a
    /// PatrolWalker at the start position.
    /// </summary>
    private void Initialize(Vector2 position, ContentManager content)
    {
        this.PictureTex = content.Load<Texture2D>(GearPicturePaths[0]);
        this.CollisionTex = content.Load<Texture2D>(GearPlatform.GearCollisionTexturePath);
        base.PositionUpdater = new PatrolWalker(position);
        // With the current three entries this branch is taken, building both animations.
        if (GearPlatform.GetPicturePaths().Length > 1)
        {
            this.TextureUpdater = new LinearTextureUpdater(content, GearPlatform.GearPicturePaths, 60, (uint)GearPlatform.GearPicturePaths.Length);
            LinearTextureUpdater alternateUpdater = new LinearTextureUpdater(content, GearPlatform.GearAlternatePicturePaths, 60, (uint)GearPlatform.GearAlternatePicturePaths.Length);
            this.SetVisual(new TextureUpdaterWrapper(alternateUpdater));
        }
    }
    /// <summary>
    /// Casts to PatrolWalker and resets its direction before the base Lock runs.
    /// </summary>
    public override void Lock(int a_poolIndex, int a_objectIndex)
    {
        ((PatrolWalker)base.PositionUpdater).ResetDirection();
        base.Lock(a_poolIndex, a_objectIndex);
    }
    public override void SetDamageLevel(int level)
    {
        // The same scaled AnimationUp stat the bouncing monsters use, multiplied by ImpactRate
        // instead of FadeAmount.
        this.baseScale = (float)GameTuning.GetScaledStat(level, StatIndex.AnimationUp) * (float)GameTuning.ImpactRate;
    }
    public override void SetFrame(int frame)
    {
    }
    public override void TakeDamage(float damage)
    {
    }
    public override int GetDeathIndex()
    {
        return 0;
    }
    /// <summary>
    /// Refuses every request, so the gear cannot be removed through Kill.
    /// </summary>
    public override bool Kill(int reason)
    {
        return false;
    }
    public override float GetContactDamage()
    {
        return this.baseScale;
    }
    public override void OnHitBy(TreasureHero hero)
    {
        hero.TakeDamage(this.GetContactDamage());
    }
    public override bool ParentOnDownCollision()
    {
        return false;
    }
    public static string[] GetPicturePaths()
    {
        return GearPlatform.GearPicturePaths;
    }
    public static string GetCollisionTexturePath()
    {
        return GearPlatform.GearCollisionTexturePath;
    }
}
