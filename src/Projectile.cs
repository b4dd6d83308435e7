/*
 * Defines a pooled, gravity-driven collider that carries a spawner, an owner and a velocity. Both
 * constructors build the base collider and then run the same setup, which wires collision,
 * bounded-gravity movement and a hero contact trigger. Lock clears the grounded flag before the
 * base class takes the object from its pool.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;

public class Projectile : Collider {
    private CasingSpawner spawner;
    private IBindable owner;
    private Vector2 velocity;

    public Projectile(ContentManager contentManager, string templatePath, string colorPath, CasingSpawner casingSpawner, TreasureHero hero)
        : base(contentManager, templatePath, colorPath, string.Empty) {
        this.Initialize(casingSpawner, hero);
    }

    public Projectile(ContentManager contentManager, Texture2D templateTexture, Texture2D colorTexture, Color[] colors, CasingSpawner casingSpawner, TreasureHero hero)
        : base(contentManager, templateTexture, colorTexture, colors, string.Empty) {
        this.Initialize(casingSpawner, hero);
    }

    /// <summary>
    /// Both constructors call this, so every projectile gets the same updaters. The spawner is
    /// stored here and also passed to the position updater.
    /// </summary>
    private void Initialize(CasingSpawner casingSpawner, TreasureHero hero) {
        this.SetWorldSettings(casingSpawner);
        base.CollisionUpdater = new SimpleCollisionUpdater(this, this);
        base.PositionUpdater = new BoundedGravityPositionUpdater(Vector2.Zero, Vector2.Zero, 9f, CollisionStruct.DefaultGravity, 0.9f, 10f, 15f, casingSpawner);
        base.CurrentContactTrigger = new HeroTriggerHandler(this, hero);
    }

    /// <summary>
    /// Clears grounded before the base lock so that an object reused from the pool starts airborne
    /// instead of keeping the state of its last use. The cast depends on the position updater set
    /// in Initialize.
    /// </summary>
    public override void Lock(int a_poolIndex, int a_objectIndex) {
        ((BoundedGravityPositionUpdater) base.PositionUpdater).SetGrounded(false);
        base.Lock(a_poolIndex, a_objectIndex);
    }

    public virtual void OnTarget(TreasureHero hero) {
    }

    /// <summary>
    /// By default no hero can be hit. Subclasses override this together with OnTarget, which does
    /// nothing by default.
    /// </summary>
    public virtual bool CanHit(TreasureHero hero) {
        return false;
    }

    public CasingSpawner GetWorldSettings() {
        return this.spawner;
    }

    private void SetWorldSettings(CasingSpawner casingSpawner) {
        this.spawner = casingSpawner;
    }

    public IBindable GetOwner() {
        return this.owner;
    }

    public void SetOwner(IBindable value) {
        this.owner = value;
    }

    public Vector2 GetVelocity() {
        return this.velocity;
    }

    public void SetVelocity(Vector2 value)
    {
        this.velocity = value;
    }
}
