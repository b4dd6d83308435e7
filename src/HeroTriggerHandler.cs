/*
 * Wires a projectile-versus-hero contact into the base trigger: the public constructor packs
 * projectile and hero into a TriggerContext whose IsFalling and ApplyTrigger are handed to the
 * base as callbacks. When it fires, Activate takes the projectile from GetDefault on the original
 * projectile's owner. If CanHit allows it, Activate plays sound 66, queues that projectile's
 * removal and calls OnTarget; otherwise it plays sound 68.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PlatformBase;
using Base;


public sealed class HeroTriggerHandler : HeroContactTrigger
{
    public HeroTriggerHandler(Projectile projectile, TreasureHero hero) : this(new TriggerContext { projectile = projectile, hero = hero })
    {
    }

    /// <summary>
    /// Routing through one context instance binds both callbacks to the same projectile and hero.
    /// </summary>
    private HeroTriggerHandler(TriggerContext context) : base(context.hero, context.IsFalling, context.ApplyTrigger)
    {
    }

    private static void Activate(Nullable<Microsoft.Xna.Framework.PlayerIndex> playerIndex, IBindable bindable, HeroBase heroBase)
  {
    TreasureHero hero = (TreasureHero) heroBase;
    Projectile projectile = bindable.GetDefault();
    if (projectile.CanHit(hero))
    {
      GameAudio.Instance.PlaySoundEffect(66);
      CasingSpawner spawner = hero.CurrentLevel().GetEffectManager();
      spawner.QueueRemoval(projectile);
      projectile.OnTarget(hero);
    }
    else
      GameAudio.Instance.PlaySoundEffect(68);
  }

    #region Nested type: TriggerContext

    private sealed class TriggerContext
    {
        #region Fields

        public Projectile projectile;

        public TreasureHero hero;

        #endregion Fields

        #region Constructors

        public TriggerContext()
        {
        }

        #endregion Constructors

        #region Methods

        public bool IsFalling()
        {
            // Zero vertical speed counts as falling; the cast throws InvalidCastException if the
            // projectile uses another updater type.
            return ((BoundedGravityPositionUpdater)this.projectile.PositionUpdater).Speed.Y >= 0f;
        }

        public void ApplyTrigger()
        {
            HeroTriggerHandler.Activate(null, this.projectile.GetOwner(), this.hero);
        }

        #endregion Methods
    }

    #endregion Nested type: TriggerContext
}
