/*
 * Manages pooled bullets and spent casings for a level, and builds the weapon sprites they come
 * from. Fire takes a bullet from the level's resource pool and queues it. The next
 * BulletManager.Update registers it, then queues a removal when it leaves the updated region or
 * passes its range. Hits and Recycle queue removals too, and the same Update returns queued
 * bullets to the pool. CasingSpawner uses the same add/remove queues and keeps at most 20 casings.
 * GridBulletManager applies queued terrain edits before the base update, and WeaponTextureBuilder
 * composes weapon parts into three render targets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Base;
using PlatformBase;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Pooled collider that carries its faction, subtype, firing origin, range and damage, and hands
/// itself back to its manager when it hits something.
/// </summary>
public class Bullet2 : Collider, IDamageDealer
{
    private BulletManager manager;
    private BulletKind faction;
    private BlockSubtype bulletType;
    private Vector2 origin;
    private float range;
    protected float damage;
    /// <summary>
    /// Loads the sprite and the collision mask from the same path, indexed by the subtype's byte
    /// value, so the subtype must be below the table length of 7 or the lookup throws.
    /// </summary>
    public Bullet2(ContentManager contentManager, BlockSubtype bulletType, BulletManager manager, BulletKind faction) : 
        base(contentManager, Bullet2.BulletTexturePaths[(byte)bulletType], Bullet2.BulletTexturePaths[(byte)bulletType], string.Empty)
    {
        this.Initialize(manager, bulletType, faction);
    }
    /// <summary>
    /// Same setup as the path-based constructor, but the textures and colour data are supplied
    /// already loaded.
    /// </summary>
    public Bullet2(ContentManager contentManager, BlockSubtype bulletType, Texture2D texture, Texture2D collisionTexture, Color[] colors, BulletManager manager, BulletKind faction) : 
        base(contentManager, texture, collisionTexture, colors, string.Empty)
    {
        this.Initialize(manager, bulletType, faction);
    }

    /// <summary>
    /// Entry i is used for the BlockSubtype whose byte value is i, so new subtypes need their path
    /// appended at the matching position.
    /// </summary>
    public static string[] BulletTexturePaths = new string[]
    {
    "textures/sprites/CharacterBullets/CharacterBullet01",
    "textures/sprites/CharacterBullets/CharacterBullet02",
    "textures/sprites/CharacterBullets/CharacterBullet03",
    "textures/sprites/CharacterBullets/CharacterBullet04",
    "textures/sprites/CharacterBullets/CharacterBulletBlast",
    "textures/sprites/CharacterBullets/BlockCanonDestroyBullet",
    "textures/sprites/CharacterBullets/BlockCanonBuildBullet"
    };
    /// <summary>
    /// Only enemy bullets get a SimpleCollisionUpdater here, so only they can reach the
    /// TreasureHero check in HandleContact through it; hero bullets get none from this method.
    /// </summary>
    private void Initialize(BulletManager manager, BlockSubtype bulletType, BulletKind faction)
    {
        this.SetManager(manager);
        this.SetFaction(faction);
        this.SetBulletType(bulletType);
        this.PositionUpdater = new MovingBodyUpdater(this, manager);
        if (faction == BulletKind.Enemy)
        {
            this.CollisionUpdater = new SimpleCollisionUpdater(this, this);
        }
    }
    /// <summary>
    /// The base contact logic runs first; damage is then applied only when an enemy bullet touches
    /// the hero, and true is returned for every contact.
    /// </summary>
    public override bool HandleContact(Collider a_collider, ref CollisionStruct collisionStruct)
    {
        base.HandleContact(a_collider, ref collisionStruct);
        if (this.GetFaction() == BulletKind.Enemy && a_collider is TreasureHero)
        {
            this.OnHit((TreasureHero)a_collider);
        }
        return true;
    }
    public virtual void SetHitDamage(float value)
    {
        this.damage = value;
    }
    public virtual float GetHitDamage()
    {
        return this.damage;
    }
    /// <summary>
    /// Damage is applied before recycling. For hero bullets the shared FX counter counts
    /// consecutive hits on BeholderEnemy: three such hits in a row raise it by 3, and any other
    /// target resets it to 0.
    /// </summary>
    public virtual void OnHit(IDamageable target)
    {
        target.TakeDamage(this.GetHitDamage());
        if (this.GetFaction() == BulletKind.Hero)
        {
            if (target is BeholderEnemy)
            {
                TreasureHero.SetFxCounter(TreasureHero.GetFxCounter() + 1);
            }
            else
            {
                TreasureHero.SetFxCounter(0);
            }
        }
        // Release only queues the removal and plays a sound, so the bullet stays in the manager's
        // list and keeps drawing until the next Update.
        this.Release(null);
    }
    /// <summary>
    /// The argument is ignored; every release goes through the manager's Recycle.
    /// </summary>
    public virtual void Release(Collidable collidable)
    {
        this.GetManager().Recycle(this);
    }
    public BulletManager GetManager()
    {
        return this.manager;
    }
    private void SetManager(BulletManager value)
    {
        this.manager = value;
    }
    public BulletKind GetFaction()
    {
        return this.faction;
    }
    private void SetFaction(BulletKind value)
    {
        this.faction = value;
    }
    public BlockSubtype GetBulletType()
    {
        return this.bulletType;
    }
    private void SetBulletType(BlockSubtype value)
    {
        this.bulletType = value;
    }
    public Vector2 GetOrigin()
    {
        return this.origin;
    }
    public void SetOrigin(Vector2 value)
    {
        this.origin = value;
    }
    public float GetRange()
    {
        return this.range;
    }
    public void SetRange(float value)
    {
        this.range = value;
    }

}

/// <summary>
/// Owns the live bullet list. It defers adds and removals to Update so the list is never changed
/// while it is being walked.
/// </summary>
public class BulletManager : IUpdatable
{
    private HomeLevel level;
    private List<Bullet2> bullets;
    protected List<Bullet2> pendingRemovals;
    protected List<Bullet2> pendingAdds;
    /// <summary>
    /// Each row is an inclusive range of sound effect ids for the bullet type with the same index;
    /// types 0 to 2 have rows and all others recycle silently.
    /// </summary>
    private static int[][] soundRanges;
    public BulletManager(HomeLevel level)
    {
        this.level = level;
        this.bullets = new List<Bullet2>();
        this.pendingRemovals = new List<Bullet2>();
        this.pendingAdds = new List<Bullet2>();
    }
    static BulletManager()
    {
        BulletManager.soundRanges = new int[][]
        {
            new int[] { 5, 9 },
            new int[] { 15, 19 },
            new int[] { 25, 29 }
        };
    }
    /// <summary>
    /// Adding to LayerObjectsList is what makes the bullet take part in the level's layer objects;
    /// Update calls this for each bullet that Fire queued.
    /// </summary>
    public virtual void Register(Bullet2 bullet)
    {
        this.GetBullets().Add(bullet);
        this.GetLevel().LayerObjectsList.Add(bullet);
    }
    /// <summary>
    /// Picks a sound from the type's range using the current millisecond. For type 1 the range is
    /// 15 to 19, so soundCount is 5, and at millisecond 437 the sound is 15 + 437 % 5 = 17.
    /// Repeated calls are removed only once, but each call plays a sound.
    /// </summary>
    public virtual void Recycle(Bullet2 bullet)
    {
        this.QueueRemoval(bullet);
        int num = (int)bullet.GetBulletType();
        if (num < BulletManager.soundRanges.Length)
        {
            int firstSound = BulletManager.soundRanges[num][0];
            int lastSound = BulletManager.soundRanges[num][1];
            int soundCount = lastSound - firstSound + 1;
            GameAudio.Instance.PlaySoundEffect(firstSound + DateTime.Now.Millisecond % soundCount);
        }
    }
    /// <summary>
    /// Order matters: pending adds are registered first, so bullets fired since the last frame are
    /// range-checked in this same pass. Removals are only queued during the loop and applied
    /// afterwards, because removing from the list inside foreach would throw.
    /// </summary>
    public virtual bool Update(GameTime gameTime)
    {
        // The cast requires the level's current bank manager to be a CaveBankManager; any other
        // type throws InvalidCastException.
        Rectangle gamePlayRectangle = ((CaveBankManager)this.GetLevel().CurrentBankManager).GetUpdatedRegion();
        foreach (Bullet2 current in this.pendingAdds)
        {
            this.Register(current);
        }
        this.pendingAdds.Clear();
        foreach (Bullet2 current2 in this.GetBullets())
        {
            // WorldPosition is an integer Point while the origin is a Vector2, so the distance
            // test below runs in float.
            Point worldPosition = current2.WorldPosition;
            if (!gamePlayRectangle.Contains(worldPosition))
            {
                // Leaving the region counts as a miss for hero bullets, which breaks the beholder
                // hit streak.
                this.QueueRemoval(current2);
                if (current2.GetFaction() == BulletKind.Hero)
                {
                    TreasureHero.SetFxCounter(0);
                }
            }
            else
            {
                Vector2 vector = current2.GetOrigin();
                // Squared distances are compared, so no square root is needed. From origin (0,0)
                // at position (30,40), the squared distance is 2500: range 50 keeps the bullet
                // (2500 is not greater than 2500), and range 49 removes it (2500 > 2401).
                if ((worldPosition.X - vector.X) * (worldPosition.X - vector.X) + (worldPosition.Y - vector.Y) * (worldPosition.Y - vector.Y) > current2.GetRange() * current2.GetRange())
                {
                    this.QueueRemoval(current2);
                    if (current2.GetFaction() == BulletKind.Hero)
                    {
                        TreasureHero.SetFxCounter(0);
                    }
                }
            }
        }
        // QueueRemoval prevents duplicates, so each bullet is unlocked and detached once even if
        // it hit and left the region in the same frame.
        foreach (Bullet2 current3 in this.pendingRemovals)
        {
            this.GetBullets().Remove(current3);
            GameObjectPools gClass = this.GetLevel().GetResourcePool();
            gClass.UnlockObject(current3);
            this.OnRecycled(current3);
            this.GetLevel().LayerObjectsList.Remove(current3);
        }
        this.pendingRemovals.Clear();
        return true;
    }
    /// <summary>
    /// Empty hook that runs after a bullet is back in the pool and before it leaves the layer list.
    /// </summary>
    public virtual void OnRecycled(Bullet2 bullet)
    {
    }
    /// <summary>
    /// The pool id is the TileKind's integer value, and the pooled object must be a Bullet2 or the
    /// cast throws. The bullet is placed at its origin so its travelled distance starts at zero,
    /// and it is only registered on the next Update.
    /// </summary>
    public Bullet2 Fire(TileKind kind, Vector2 origin, Vector2 velocity, float range)
    {
        GameObjectPools gClass = this.GetLevel().GetResourcePool();
        Bullet2 gClass2 = (Bullet2)gClass.GetLockObject((int)kind);
        // A pooled bullet whose PositionUpdater is null skips the velocity, and one of another
        // type fails this cast.
        MovingBodyUpdater gClass3 = (MovingBodyUpdater)gClass2.PositionUpdater;
        if (gClass3 != null)
        {
            gClass3.SetVelocity(velocity);
        }
        gClass2.SetOrigin(origin);
        gClass2.SetRange(range);
        gClass2.LocalPosition = origin;
        this.pendingAdds.Add(gClass2);
        return gClass2;
    }
    /// <summary>
    /// Contains is a linear scan, so queuing costs grows with the number of removals already
    /// pending this frame.
    /// </summary>
    public void QueueRemoval(Bullet2 bullet)
    {
        if (!this.pendingRemovals.Contains(bullet))
        {
            this.pendingRemovals.Add(bullet);
        }
    }
    public HomeLevel GetLevel()
    {
        return this.level;
    }
    public void SetLevel(HomeLevel value)
    {
        this.level = value;
    }
    public List<Bullet2> GetBullets()
    {
        return this.bullets;
    }
    public void SetBullets(List<Bullet2> value)
    {
        this.bullets = value;
    }
}

/// <summary>
/// Ejects casing objects for a slot, with the same deferred add/remove queues as BulletManager, and
/// drops the oldest casings beyond maxCasings.
/// </summary>
public sealed class CasingSpawner : IUpdatable
{
    private HomeLevel level;
    /// <summary>
    /// Static, so one counter is shared by every spawner and carries over between levels.
    /// </summary>
    public static int shotCounter;
    private List<Projectile> casings;
    protected List<Projectile> pendingRemovals;
    protected List<Projectile> pendingAdds;
    /// <summary>
    /// Cap on live casings, enforced once per Update by queuing the oldest extras for removal.
    /// </summary>
    private int maxCasings = 20;
    public CasingSpawner(HomeLevel level)
    {
        this.level = level;
        this.casings = new List<Projectile>();
        this.pendingRemovals = new List<Projectile>();
        this.pendingAdds = new List<Projectile>();
    }
    /// <summary>
    /// The slot supplies the pooled projectile. Its owner must implement IDescriptibleBase for the
    /// thumbnail cast, and its PositionUpdater must be a BoundedGravityPositionUpdater or the cast
    /// throws.
    /// </summary>
    public void Spawn(IBindable slot, Vector2 position, Vector2 speed)
    {
        Projectile gClass = slot.GetBinding(this.GetLevel().GetResourcePool());
        gClass.SetOwner(slot);
        gClass.LocalPosition = position;
        gClass.PictureTex = ((IDescriptibleBase)gClass.GetOwner()).GetThumbnail();
        BoundedGravityPositionUpdater gClass2 = (BoundedGravityPositionUpdater)gClass.PositionUpdater;
        gClass2.Position = position;
        gClass2.Speed = speed;
        this.pendingAdds.Add(gClass);
    }
    /// <summary>
    /// Next(7) - 3 gives -3..3, shifted by the bias and scaled by 3. Vertical speed is -(0..3) - 3,
    /// doubled to -6..-12. With draws 5 and 1 and no bias, the speed is ((5-3)*3, (-1-3)*2) = (6,
    /// -8).
    /// </summary>
    public void SpawnRandom(IBindable slot, Vector2 position, int horizontalBias)
    {
        int horizontal = GameTuning.Rng.Next(7) - 3 + horizontalBias;
        int num = -GameTuning.Rng.Next(4) - 3;
        horizontal *= 3;
        num *= 2;
        this.Spawn(slot, position, new Vector2((float)horizontal, (float)num));
    }
    /// <summary>
    /// A zero or negative chance returns early, which also keeps the modulo below from dividing by
    /// zero.
    /// </summary>
    public void TrySpawn(int chance, IBindable slot, Vector2 position)
    {
        if (chance <= 0)
        {
            return;
        }
        // The counter wraps into 0..chance-1. With chance 4 it runs 1, 2, 3, 0, 1, and so on. If
        // chance shrinks between calls, an old value such as 7 with chance 4 also wraps (8 % 4 =
        // 0).
        if (++CasingSpawner.shotCounter >= chance)
        {
            CasingSpawner.shotCounter %= chance;
        }
        // A uniform draw from 0..chance-1 matches the counter with probability 1/chance, so on
        // average one call in every chance spawns a casing.
        if (GameTuning.Rng.Next(chance) == CasingSpawner.shotCounter)
        {
            this.SpawnRandom(slot, position, 0);
        }
    }
    public void Dismiss(Projectile casing)
    {
        this.QueueRemoval(casing);
    }
    /// <summary>
    /// Adds come first so the cap counts this frame's new casings. Register appends, so the front
    /// of the list holds the oldest: with 23 casings, num is 3 and the first three are queued.
    /// </summary>
    public bool Update(GameTime gameTime)
    {
        foreach (Projectile current in this.pendingAdds)
        {
            this.Register(current);
        }
        this.pendingAdds.Clear();
        int num = this.GetCasings().Count - this.maxCasings;
        if (num > 0)
        {
            foreach (Projectile current2 in this.GetCasings())
            {
                this.QueueRemoval(current2);
                if (--num <= 0)
                {
                    break;
                }
            }
        }
        // Casings are also colliders, so removal takes them out of the level's collider set as
        // well as the pool and layer lists.
        foreach (Projectile current3 in this.pendingRemovals)
        {
            this.GetCasings().Remove(current3);
            GameObjectPools gClass = this.GetLevel().GetResourcePool();
            gClass.UnlockObject(current3);
            this.GetLevel().RemoveCollider(current3);
            this.GetLevel().LayerObjectsList.Remove(current3);
        }
        this.pendingRemovals.Clear();
        return true;
    }
    private void Register(Projectile casing)
    {
        this.GetCasings().Add(casing);
        this.GetLevel().AddCollider(casing);
        this.GetLevel().LayerObjectsList.Add(casing);
        // Plays a fixed sound effect for every casing registered, including ones trimmed by the
        // cap in the same Update.
        GameAudio.Instance.PlaySoundEffect(65);
    }
    public void QueueRemoval(Projectile casing)
    {
        if (!this.pendingRemovals.Contains(casing))
        {
            this.pendingRemovals.Add(casing);
        }
    }
    public HomeLevel GetLevel()
    {
        return this.level;
    }
    public void SetLevel(HomeLevel value)
    {
        this.level = value;
    }
    public List<Projectile> GetCasings()
    {
        return this.casings;
    }
    public void SetCasings(List<Projectile> value)
    {
        this.casings = value;
    }
}

/// <summary>
/// Binds a casing slot to a pooled pickup and stores only the slot index. Because this is a struct,
/// the casing set by GetBinding lives only in the instance it was called on; a copy boxed as
/// IBindable keeps its own value.
/// </summary>
public struct CasingSlot : IDescriptibleBase, IBindable
{
    private int index;
    private Projectile casing;
    public CasingSlot(int index)
    {
        this.index = index;
        this.casing = null;
    }
    public Projectile GetBinding(GameObjectPools pools)
    {
        // The pooled object must be a CashPickup or the cast throws.
        this.casing = (CashPickup)pools.GetLockObject(120);
        return this.casing;
    }
    public Projectile GetDefault()
    {
        return this.casing;
    }
    /// <summary>
    /// Goes through the content manager on every call rather than caching the texture.
    /// </summary>
    public Texture2D GetThumbnail()
    {
        return GameServices.GetContent().Load<Texture2D>(CashPickup.TexturePath);
    }
    /// <summary>
    /// GetDefault stays null until GetBinding has run on this same instance, so calling this first
    /// throws NullReferenceException.
    /// </summary>
    public int GetLayer()
    {
        return this.GetDefault().Layer;
    }
    public int GetIndex()
    {
        return this.index;
    }
    /// <summary>
    /// Only the index is written; the bound casing is not saved and is null after BinaryRead until
    /// GetBinding runs again.
    /// </summary>
    public void BinaryWrite(BinaryWriter a_binaryWriter)
    {
        a_binaryWriter.Write(this.index);
    }
    public void BinaryRead(BinaryReader a_binaryReader)
    {
        this.index = a_binaryReader.ReadInt32();
    }
}
/// <summary>
/// Level bank that caches the level's content manager, clusters, hero and resource pool at
/// construction, and hands its drawables back to the pool when unloaded.
/// </summary>
public class LevelObjectBank : LevelBank
{
    private ContentManager contentManager;
    private ClusterSet clusters;
    private TreasureHero hero;
    private GameObjectPools pool;
    /// <summary>
    /// Each cast requires the bank manager's current level to be a LevelBase and a HomeLevel with a
    /// TreasureHero as its hero; otherwise construction throws.
    /// </summary>
    public LevelObjectBank(CaveBankManager bankManager) : base(bankManager)
    {
        this.contentManager = ((LevelBase)base.CurrentLevel).CurrentContentManager;
        this.clusters = ((LevelBase)base.CurrentLevel).GlobalClusterSet;
        this.hero = (TreasureHero)((LevelBase)base.CurrentLevel).CurrentHero;
        this.pool = ((HomeLevel)base.CurrentLevel).GetResourcePool();
    }
    public override void Unload(Drawable a_drawable)
    {
        // The drawable must be Pooled; it is unlocked before the base bank drops it.
        this.GetPool().UnlockObject((Pooled)a_drawable);
        base.Unload(a_drawable);
    }
    public override void Unload()
    {
        // UnlockDrawable is handed to the base bank's TreatValues before the base unload runs.
        base.TreatValues(new Base.Collections.MultiMap<Drawable>.Trait(this.UnlockDrawable));
        base.Unload();
    }
    public ContentManager GetContentManager()
    {
        return this.contentManager;
    }
    public ClusterSet GetClusters()
    {
        return this.clusters;
    }
    public TreasureHero GetHero()
    {
        return this.hero;
    }
    public GameObjectPools GetPool()
    {
        return this.pool;
    }
    private void UnlockDrawable(Drawable drawable)
    {
        this.GetPool().UnlockObject((Pooled)drawable);
    }
}

/// <summary>
/// Composites weapon sprites from the texture table. Entries 0 to 7 are part pairs selected as
/// kind*2 and kind*2+1, 8 is the gem sheet, 9 is the cannon and the block textures follow.
/// </summary>
public sealed class WeaponTextureBuilder : TextureBuilder
{
    private SpriteBatch spriteBatch;
    private ContentManager contentManager;
    private Vector2 gemOffsetFront = new Vector2(-17f, 3f);
    private Vector2 gemOffsetUp = new Vector2(9f, -16f);
    private Vector2 gemOffsetDown = new Vector2(-7f, 19f);
    private float gemScale = 0.2f;
    private int gemSize = 60;
    /// <summary>
    /// Part sheets are laid out in cells of this size, two columns wide (see columns).
    /// </summary>
    private Point partSize = new Point(60, 66);
    private Point gemCellSize = new Point(60, 66);
    private Point iconSize = new Point(60, 60);
    /// <summary>
    /// Pivot for the quarter-turn rotations of the up and down views.
    /// </summary>
    private Vector2 rotationOrigin = new Vector2(27f, 30f);
    private Vector2 downOffset = new Vector2(-10f, 2f);
    private Vector2 upOffset = new Vector2(12f, 1f);
    private TextureBuilderEntry frontPart1;
    private TextureBuilderEntry frontPart2;
    private TextureBuilderEntry frontGem;
    private TextureBuilderEntry upPart1;
    private TextureBuilderEntry upPart2;
    private TextureBuilderEntry upGem;
    private TextureBuilderEntry downPart1;
    private TextureBuilderEntry downPart2;
    private TextureBuilderEntry downGem;
    private TextureBuilderEntry frontCanon;
    private TextureBuilderEntry frontBlock;
    private TextureBuilderEntry upCanon;
    private TextureBuilderEntry upBlock;
    private TextureBuilderEntry downCanon;
    private TextureBuilderEntry downBlock;
    private int columns = 2;
    public WeaponTextureBuilder(GraphicsDevice graphicsDevice, ContentManager contentManager) : base(graphicsDevice, contentManager, new string[]
    {
    "textures/sprites/Weapons/RevolverPart1",
    "textures/sprites/Weapons/RevolverPart2",
    "textures/sprites/Weapons/ShotgunPart1",
    "textures/sprites/Weapons/ShotgunPart2",
    "textures/sprites/Weapons/MachineGunPart1",
    "textures/sprites/Weapons/MachineGunPart2",
    "textures/sprites/Weapons/RocketLauncherPart1",
    "textures/sprites/Weapons/RocketLauncherPart2",
    "textures/sprites/Weapons/WeaponGems",
    "textures/sprites/Weapons/BlockCanon",
    "textures/sprites/Blocks/BuildColorTurquoise",
    "textures/sprites/Blocks/BuildColorGreen2",
    "textures/sprites/Blocks/BuildColorPurple",
    "textures/sprites/Blocks/BuildColorPink",
    "textures/sprites/Blocks/BuildColorLightBlue",
    "textures/sprites/Blocks/BuildColorOrange",
    "textures/sprites/Blocks/BuildColorBlue",
    "textures/sprites/Blocks/BuildColorEarth",
    "textures/sprites/Blocks/BuildPlateBlue",
    "textures/sprites/Blocks/BuildDiggerRemover",
    "textures/sprites/Blocks/BuildDigger01",
    "textures/sprites/Blocks/BuildDigger02",
    "textures/sprites/Blocks/BuildDigger03",
    "textures/sprites/Blocks/BuildDigger04",
    "textures/sprites/Blocks/BuildDigger05",
    "textures/sprites/Blocks/BuildDigger06",
    "textures/sprites/Blocks/BuildDigger07",
    "textures/sprites/Blocks/BuildDigger08",
    "textures/sprites/Blocks/BuildDigger09",
    "textures/sprites/Blocks/BuildDigger10",
    "textures/sprites/Blocks/BuildFlag01",
    "textures/sprites/Blocks/BuildRock01",
    "textures/sprites/Blocks/BuildRock02",
    "textures/sprites/Blocks/BuildTree01",
    "textures/sprites/Blocks/BuildTree02",
    "textures/sprites/Blocks/BuildGrass1",
    "textures/sprites/Blocks/BuildGrass2",
    "textures/sprites/Blocks/BuildWood1",
    "textures/sprites/Blocks/BuildStone01",
    "textures/sprites/Blocks/BuildStone02",
    "textures/sprites/Blocks/BuildStoneCat",
    "textures/sprites/Blocks/BuildStoneOwl",
    "textures/sprites/Blocks/BuildVolcanoRock",
    "textures/sprites/Blocks/BuildCrate01"
    })
    {
    }
    /// <summary>
    /// Row-major cell lookup two columns wide. Cell 3 with partSize (60,66) is column 1, row 1, so
    /// the offset is (60,66).
    /// </summary>
    private Point GetCellOffset(int cellIndex, Point cellSize)
    {
        int column = cellIndex % this.columns;
        int row = cellIndex / this.columns;
        return new Point(cellSize.X * column, cellSize.Y * row);
    }
    /// <summary>
    /// renderTargets must hold at least three slots, and new targets are created on every call.
    /// Drawing is delegated to the sprite service, so the entries built here are only used if that
    /// service is this builder.
    /// </summary>
    public void CreateTargets(ref RenderTarget2D[] renderTargets, IBuildable buildable)
    {
        SpriteBatch gClass = this.GetSpriteBatch();
        this.BuildEntries(buildable);
        renderTargets[0] = new RenderTarget2D(base.GraphicsDevice, this.iconSize.X, this.iconSize.Y);
        renderTargets[1] = new RenderTarget2D(base.GraphicsDevice, this.partSize.X, this.partSize.Y);
        renderTargets[2] = new RenderTarget2D(base.GraphicsDevice, this.partSize.X, this.partSize.Y);
        ItemKind genum = buildable.GetState();
        // States from EmeraldPaint upward are drawn as cannon-plus-block images; all lower states
        // are drawn as weapons built from parts.
        if (genum >= ItemKind.EmeraldPaint)
        {
            GameServices.GetSpriteService().DrawGem(gClass, ref renderTargets[0]);
            GameServices.GetSpriteService().DrawBlockA(gClass, ref renderTargets[1]);
            GameServices.GetSpriteService().DrawBlockB(gClass, ref renderTargets[2]);
            return;
        }
        GameServices.GetSpriteService().DrawPartA(gClass, ref renderTargets[0]);
        GameServices.GetSpriteService().DrawPartB(gClass, ref renderTargets[1]);
        GameServices.GetSpriteService().DrawPartC(gClass, ref renderTargets[2]);
    }
    /// <summary>
    /// Fills only one set of entries: the cannon/block set for paint states, otherwise the part/gem
    /// set. Each Draw method must follow a BuildEntries call for the same buildable or it uses
    /// stale entries.
    /// </summary>
    public void BuildEntries(IBuildable buildable)
    {
        IntArrayHolder gClass = buildable.GetOwner();
        ItemKind gEnum = buildable.GetState();
        if (gEnum >= ItemKind.EmeraldPaint)
        {
            Rectangle rectangle = new Rectangle(0, 0, this.partSize.X, this.partSize.Y);
            Rectangle a_sourceRect = new Rectangle(0, 0, this.gemSize, this.gemSize);
            // Texture index is the state value plus 6, so a state whose value is 5 selects entry
            // 11, a block texture.
            int num = (int)gEnum + 6;
            this.frontCanon = new TextureBuilderEntry(9, rectangle, new Vector2(0f, 0f), 1f, Color.White);
            this.upCanon = new TextureBuilderEntry(9, rectangle, this.upOffset, 1f, Color.White);
            this.downCanon = new TextureBuilderEntry(9, rectangle, this.downOffset, 1f, Color.White);
            this.frontBlock = new TextureBuilderEntry(num, a_sourceRect, this.gemOffsetFront, this.gemScale, Color.White);
            this.upBlock = new TextureBuilderEntry(num, a_sourceRect, this.gemOffsetUp, this.gemScale, Color.White);
            this.downBlock = new TextureBuilderEntry(num, a_sourceRect, this.gemOffsetDown, this.gemScale, Color.White);
            return;
        }
        // The owner's Values[0], [1] and [2] choose cells in the part 1 sheet, the part 2 sheet
        // and the gem sheet, so this branch needs at least three values.
        Rectangle rectangle2 = new Rectangle(this.GetCellOffset(gClass.Values[0], this.partSize).X, this.GetCellOffset(gClass.Values[0], this.partSize).Y, this.partSize.X, this.partSize.Y);
        this.frontPart1 = new TextureBuilderEntry((int)gEnum * 2, rectangle2, new Vector2(0f, 0f), 1f, Color.White);
        this.upPart1 = new TextureBuilderEntry((int)gEnum * 2, rectangle2, this.upOffset, 1f, Color.White);
        this.downPart1 = new TextureBuilderEntry((int)gEnum * 2, rectangle2, this.downOffset, 1f, Color.White);
        Rectangle a_sourceRect2 = new Rectangle(this.GetCellOffset(gClass.Values[1], this.partSize).X, this.GetCellOffset(gClass.Values[1], this.partSize).Y, this.partSize.X, this.partSize.Y);
        this.frontPart2 = new TextureBuilderEntry((int)gEnum * 2 + 1, a_sourceRect2, new Vector2(0f, 0f), 1f, Color.White);
        this.upPart2 = new TextureBuilderEntry((int)gEnum * 2 + 1, a_sourceRect2, this.upOffset, 1f, Color.White);
        this.downPart2 = new TextureBuilderEntry((int)gEnum * 2 + 1, a_sourceRect2, this.downOffset, 1f, Color.White);
        Rectangle a_sourceRect3 = new Rectangle(this.GetCellOffset(gClass.Values[2], this.gemCellSize).X, this.GetCellOffset(gClass.Values[2], this.gemCellSize).Y, this.gemCellSize.X, this.gemCellSize.Y);
        this.frontGem = new TextureBuilderEntry(8, a_sourceRect3, new Vector2(0f, 0f), 1f, Color.White);
        this.upGem = new TextureBuilderEntry(8, a_sourceRect3, this.upOffset, 1f, Color.White);
        this.downGem = new TextureBuilderEntry(8, a_sourceRect3, this.downOffset, 1f, Color.White);
    }
    /// <summary>
    /// Front view, unrotated; tiles are passed to BuildTexture in the order part 1, part 2, gem.
    /// </summary>
    public void DrawPartA(SpriteBatch batch, ref RenderTarget2D renderTarget)
    {
        TextureBuilderEntry[] tiles = new TextureBuilderEntry[]
        {
            this.frontPart1,
            this.frontPart2,
            this.frontGem
        };
        base.BuildTexture(tiles, batch, this.partSize.X, this.partSize.Y, ref renderTarget);
    }
    /// <summary>
    /// Up view, rotated by +π/2 radians about rotationOrigin and shifted by upOffset.
    /// </summary>
    public void DrawPartB(SpriteBatch batch, ref RenderTarget2D renderTarget)
    {
        TextureBuilderEntry[] tiles = new TextureBuilderEntry[]
        {
            this.upPart1,
            this.upPart2,
            this.upGem
        };
        base.BuildTexture(tiles, batch, this.partSize.X, this.partSize.Y, ref renderTarget, 1.57079637f, this.rotationOrigin);
    }
    /// <summary>
    /// Down view, rotated by -π/2 radians about rotationOrigin and shifted by downOffset.
    /// </summary>
    public void DrawPartC(SpriteBatch batch, ref RenderTarget2D renderTarget)
    {
        TextureBuilderEntry[] tiles = new TextureBuilderEntry[]
        {
            this.downPart1,
            this.downPart2,
            this.downGem
        };
        base.BuildTexture(tiles, batch, this.partSize.X, this.partSize.Y, ref renderTarget, -1.57079637f, this.rotationOrigin);
    }
    /// <summary>
    /// Front paint view; the scaled block is passed before the cannon, with no rotation.
    /// </summary>
    public void DrawGem(SpriteBatch batch, ref RenderTarget2D renderTarget)
    {
        TextureBuilderEntry[] tiles = new TextureBuilderEntry[]
        {
            this.frontBlock,
            this.frontCanon
        };
        base.BuildTexture(tiles, batch, this.partSize.X, this.partSize.Y, ref renderTarget, 0f, this.rotationOrigin);
    }
    /// <summary>
    /// Up paint view, with the same quarter turn as DrawPartB.
    /// </summary>
    public void DrawBlockA(SpriteBatch batch, ref RenderTarget2D renderTarget)
    {
        TextureBuilderEntry[] tiles = new TextureBuilderEntry[]
        {
            this.upBlock,
            this.upCanon
        };
        base.BuildTexture(tiles, batch, this.partSize.X, this.partSize.Y, ref renderTarget, 1.57079637f, this.rotationOrigin);
    }
    /// <summary>
    /// Down paint view, with the same negative quarter turn as DrawPartC.
    /// </summary>
    public void DrawBlockB(SpriteBatch batch, ref RenderTarget2D renderTarget)
    {
        TextureBuilderEntry[] tiles = new TextureBuilderEntry[]
        {
            this.downBlock,
            this.downCanon
        };
        base.BuildTexture(tiles, batch, this.partSize.X, this.partSize.Y, ref renderTarget, -1.57079637f, this.rotationOrigin);
    }
    public void SetSpriteBatch(SpriteBatch batch)
    {
        this.spriteBatch = batch;
    }
    public SpriteBatch GetSpriteBatch()
    {
        return this.spriteBatch;
    }
    public void SetContentManager(ContentManager value)
    {
        this.contentManager = value;
    }
    public ContentManager GetContentManager()
    {
        return this.contentManager;
    }
}


/// <summary>
/// Bullet manager that also edits the terrain grid. Terrain values change at once, but collidables
/// are unloaded and platforms created only during the next Update, before the bullets themselves
/// update.
/// </summary>
public sealed class GridBulletManager : BulletManager
{
    private List<Collidable> blockedCells;
    private List<MapMarker> changedCells;
    public GridBulletManager(HomeLevel level) : base(level)
    {
        this.blockedCells = new List<Collidable>();
        this.changedCells = new List<MapMarker>();
    }
    /// <summary>
    /// The cell is looked up half a roomWidth further along both axes from the world position. Its
    /// terrain is cleared at once, while the collidable itself is unloaded on the next Update.
    /// </summary>
    public void BlockCell(Collidable collidable)
    {
        if (!this.blockedCells.Contains(collidable))
        {
            Point worldPosition = collidable.WorldPosition;
            Point cell = CaveBankManager.WorldToCell(new Point(worldPosition.X + CaveBankManager.roomWidth / 2, worldPosition.Y + CaveBankManager.roomWidth / 2));
            SaveStorage.World.cells[cell.X][cell.Y].SetTerrain(BlockType.None);
            this.blockedCells.Add(collidable);
        }
    }
    /// <summary>
    /// Writes the new block into the saved world at once and queues the marker so Update can create
    /// a matching platform.
    /// </summary>
    public void ChangeCell(MapMarker marker)
    {
        if (!this.changedCells.Contains(marker))
        {
            SaveStorage.World.cells[marker.Position.X][marker.Position.Y].SetTerrain(marker.Block);
            this.changedCells.Add(marker);
        }
    }
    /// <summary>
    /// Blocked collidables are unloaded before new platforms load, and both happen before
    /// base.Update moves the bullets.
    /// </summary>
    public override bool Update(GameTime gameTime)
    {
        foreach (Collidable current in this.blockedCells)
        {
            ((CaveBankManager)base.GetLevel().CurrentBankManager).UnloadCollidable(current);
        }
        this.blockedCells.Clear();
        foreach (MapMarker current2 in this.changedCells)
        {
            GameObjectPools gClass = base.GetLevel().GetResourcePool();
            // Pool id 8 must yield a TexturedPlatform that also implements IContactDamage, or the
            // casts throw.
            TexturedPlatform gClass2 = (TexturedPlatform)gClass.GetLockObject(8);
            // Detached from any previous parent before being placed at the cell's world position,
            // with the block texture and contact damage level 0.
            gClass2.Parent = null;
            Point cellPosition = CaveBankManager.CellToWorld(current2.Position);
            gClass2.LocalPosition = new Vector2((float)cellPosition.X, (float)cellPosition.Y);
            gClass2.PictureTex = gClass.GetBlockTexture(current2.Block);
            ((IContactDamage)gClass2).SetDamageLevel(0);
            ((CaveBankManager)base.GetLevel().CurrentBankManager).LoadCollidable(gClass2);
        }
        this.changedCells.Clear();
        return base.Update(gameTime);
    }
    /// <summary>
    /// Adds nothing to the base recycle; edits to cells still go only through BlockCell and
    /// ChangeCell.
    /// </summary>
    public override void Recycle(Bullet2 bullet)
    {
        base.Recycle(bullet);
    }
}
