/*
 * Base for bouncing monsters that hurt the hero on contact. Contact damage comes from a
 * level-scaled value, progress reports current health, and Lock resets the bouncing speed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;

public class BouncingMonsterBase : EnergyCollider
{
    /// <summary>
    /// maxHealth, speed, position and velocity are accepted but not forwarded; subclasses build the
    /// movement themselves.
    /// </summary>
    public BouncingMonsterBase(ContentManager content, string picturePath, string collisionPath, SpawnManager monster_object_attached, double maxHealth, float speed, Vector2 position, Vector2 velocity)
        : base(content, picturePath, collisionPath, monster_object_attached) {
    }

    public BouncingMonsterBase(ContentManager content, Texture2D pictureTexture, Texture2D collisionTexture, Color[] colors, SpawnManager monster_object_attached, double maxHealth, float speed, Vector2 position, Vector2 velocity)
        : base(content, pictureTexture, collisionTexture, colors, monster_object_attached)
    {
    }
    /// <summary>
    /// Assumes PositionUpdater is a BouncingPositionUpdater; its speed is reset before the base
    /// Lock runs.
    /// </summary>
    public override void Lock(int a_poolIndex, int a_objectIndex)
    {
        ((BouncingPositionUpdater)base.PositionUpdater).ResetSpeed();
        base.Lock(a_poolIndex, a_objectIndex);
    }
    public override void SetDamageLevel(int level)
    {
        // The level-scaled AnimationUp stat times FadeAmount; GetContactDamage returns it and
        // OnHitBy applies it to the hero.
        this.baseScale = (float)GameTuning.GetScaledStat(level, StatIndex.AnimationUp) * (float)GameTuning.FadeAmount;
    }
    public override bool ParentOnDownCollision()
    {
        return false;
    }
    public override float GetContactDamage()
    {
        return this.baseScale;
    }
    public override float GetProgress()
    {
        return (float)base.GetHealth();
    }
    public override void OnHitBy(TreasureHero hero)
    {
        hero.TakeDamage(this.GetContactDamage());
    }
}
