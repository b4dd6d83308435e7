/*
 * Defines a four-variant bouncing monster whose sprites, collision mask, health weight, death
 * behaviour and tile bookkeeping are all picked by its variant value. The static constructor fills
 * the tables once, and they are indexed by (int) variant, so that value must be 0 to 3. Initialize
 * loads the textures and installs a BouncingPositionUpdater, which TakeDamage later speeds up and
 * clamps. Kill either ends the monster at once or first queues a spawn at its centre.
 * ClearGridCell rewrites the world cell's monster code through AdvanceTileState's 18 + type * 5 +
 * facing encoding.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;

public sealed partial class BeholderEnemy : BouncingMonsterBase
{
    /// <summary>
    /// In XNA screen coordinates, where y grows downward, these four 30-unit steps are up, right,
    /// down and left.
    /// </summary>
    public static Vector2[] Directions;
    /// <summary>
    /// Set once in Initialize; it picks the table row, the health weight and the branch taken in
    /// Kill and ClearGridCell.
    /// </summary>
    private BeholderVariant variant;

    /// <summary>
    /// Animation frames per variant, indexed [(int)variant][frame]; frame 0 is also the starting
    /// picture. Row lengths are 10, 4, 10 and 14, and paths repeat within a row.
    /// </summary>
    public static string[][] PictureTexturePaths;

    /// <summary>
    /// Parallel to PictureTexturePaths, with matching row lengths, giving the alternate image frame
    /// by frame; the second row repeats Cube01_C for all four frames.
    /// </summary>
    public static string[][] AlternateTexturePaths;

    /// <summary>
    /// One collision mask per variant; the second and third variants share the same mask.
    /// </summary>
    public static string[] CollisionTexturePaths;
    /// <summary>
    /// Gives the base frame 0 and the collision path; the base does not forward maxHealth, speed,
    /// position or velocity, so Initialize builds the movement from position and velocity.
    /// </summary>
    public BeholderEnemy(ContentManager content, BeholderVariant variantType, SpawnManager monster_object_attached, double maxHealth, float speed, Vector2 position, Vector2 velocity) 
        : base(content, BeholderEnemy.GetPictureTexturePaths()[(int)variantType][0], BeholderEnemy.GetCollisionTexturePaths()[(int)variantType], monster_object_attached, maxHealth, speed, position, velocity) {
            this.Initialize(position, velocity, content, variantType);
    }
    /// <summary>
    /// Runs before any static member is first accessed, so the tables are filled before either
    /// constructor's base call reads them.
    /// </summary>
    static BeholderEnemy()
    {
        BeholderEnemy.Directions = new Vector2[]
		{
			new Vector2(0f, -30f),
			new Vector2(30f, 0f),
			new Vector2(0f, 30f),
			new Vector2(-30f, 0f)
		};
        BeholderEnemy.PictureTexturePaths = new string[][]
		{
			new string[]
			{
				"textures/sprites/Monsters/beholder02",
				"textures/sprites/Monsters/beholder02",
				"textures/sprites/Monsters/beholder02",
				"textures/sprites/Monsters/beholder02",
				"textures/sprites/Monsters/beholder02",
				"textures/sprites/Monsters/beholder02",
				"textures/sprites/Monsters/beholder01",
				"textures/sprites/Monsters/beholder03",
				"textures/sprites/Monsters/beholder01",
				"textures/sprites/Monsters/beholder04"
			},
			new string[]
			{
				"textures/sprites/Monsters/Cube01",
				"textures/sprites/Monsters/Cube02",
				"textures/sprites/Monsters/Cube03",
				"textures/sprites/Monsters/Cube04"
			},
			new string[]
			{
				"textures/sprites/Monsters/mediumBeholder01",
				"textures/sprites/Monsters/mediumBeholder02",
				"textures/sprites/Monsters/mediumBeholder03",
				"textures/sprites/Monsters/mediumBeholder04",
				"textures/sprites/Monsters/mediumBeholder05",
				"textures/sprites/Monsters/mediumBeholder06",
				"textures/sprites/Monsters/mediumBeholder03",
				"textures/sprites/Monsters/mediumBeholder01",
				"textures/sprites/Monsters/mediumBeholder05",
				"textures/sprites/Monsters/mediumBeholder02"
			},
			new string[]
			{
				"textures/sprites/Monsters/superBeholder01",
				"textures/sprites/Monsters/superBeholder02",
				"textures/sprites/Monsters/superBeholder03",
				"textures/sprites/Monsters/superBeholder01",
				"textures/sprites/Monsters/superBeholder04",
				"textures/sprites/Monsters/superBeholder02",
				"textures/sprites/Monsters/superBeholder02",
				"textures/sprites/Monsters/superBeholder01",
				"textures/sprites/Monsters/superBeholder03",
				"textures/sprites/Monsters/superBeholder04",
				"textures/sprites/Monsters/superBeholder02",
				"textures/sprites/Monsters/superBeholder03",
				"textures/sprites/Monsters/superBeholder04",
				"textures/sprites/Monsters/superBeholder02"
			}
		};
        BeholderEnemy.AlternateTexturePaths = new string[][]
		{
			new string[]
			{
				"textures/sprites/Monsters/beholder02_C",
				"textures/sprites/Monsters/beholder02_C",
				"textures/sprites/Monsters/beholder02_C",
				"textures/sprites/Monsters/beholder02_C",
				"textures/sprites/Monsters/beholder02_C",
				"textures/sprites/Monsters/beholder02_C",
				"textures/sprites/Monsters/beholder01_C",
				"textures/sprites/Monsters/beholder03_C",
				"textures/sprites/Monsters/beholder01_C",
				"textures/sprites/Monsters/beholder04_C"
			},
			new string[]
			{
				"textures/sprites/Monsters/Cube01_C",
				"textures/sprites/Monsters/Cube01_C",
				"textures/sprites/Monsters/Cube01_C",
				"textures/sprites/Monsters/Cube01_C"
			},
			new string[]
			{
				"textures/sprites/Monsters/mediumBeholder01_C",
				"textures/sprites/Monsters/mediumBeholder02_C",
				"textures/sprites/Monsters/mediumBeholder03_C",
				"textures/sprites/Monsters/mediumBeholder04_C",
				"textures/sprites/Monsters/mediumBeholder05_C",
				"textures/sprites/Monsters/mediumBeholder06_C",
				"textures/sprites/Monsters/mediumBeholder03_C",
				"textures/sprites/Monsters/mediumBeholder01_C",
				"textures/sprites/Monsters/mediumBeholder05_C",
				"textures/sprites/Monsters/mediumBeholder02_C"
			},
			new string[]
			{
				"textures/sprites/Monsters/superBeholder01_C",
				"textures/sprites/Monsters/superBeholder02_C",
				"textures/sprites/Monsters/superBeholder03_C",
				"textures/sprites/Monsters/superBeholder01_C",
				"textures/sprites/Monsters/superBeholder04_C",
				"textures/sprites/Monsters/superBeholder02_C",
				"textures/sprites/Monsters/superBeholder02_C",
				"textures/sprites/Monsters/superBeholder01_C",
				"textures/sprites/Monsters/superBeholder03_C",
				"textures/sprites/Monsters/superBeholder04_C",
				"textures/sprites/Monsters/superBeholder02_C",
				"textures/sprites/Monsters/superBeholder03_C",
				"textures/sprites/Monsters/superBeholder04_C",
				"textures/sprites/Monsters/superBeholder02_C"
			}
		};
        BeholderEnemy.CollisionTexturePaths = new string[]
		{
			"textures/sprites/Monsters/beholder_COL",
			"textures/sprites/Monsters/mediumBeholder_COL",
			"textures/sprites/Monsters/mediumBeholder_COL",
			"textures/sprites/Monsters/superBeholder_COL"
		};
    }
    /// <summary>
    /// The textures handed in are replaced: Initialize overwrites PictureTex and CollisionTex with
    /// textures loaded from the variant's paths.
    /// </summary>
    public BeholderEnemy(ContentManager content, Texture2D pictureTexture, Texture2D collisionTexture, Color[] colors, SpawnManager monster_object_attached, double maxHealth, float speed, Vector2 position, Vector2 velocity, BeholderVariant variantType) 
        : base(content, pictureTexture, collisionTexture, colors, monster_object_attached, maxHealth, speed, position, velocity) {
            this.Initialize(position, velocity, content, variantType);
    }
    private void Initialize(Vector2 position, Vector2 velocity, ContentManager content, BeholderVariant variantType)
    {
        this.PictureTex = content.Load<Texture2D>(GetPictureTexturePaths()[(int)variantType][0]);
        this.CollisionTex = content.Load<Texture2D>(BeholderEnemy.CollisionTexturePaths[(int)variantType]);
        // TakeDamage and the base Lock cast PositionUpdater back to BouncingPositionUpdater, so
        // the installed updater must stay of that type.
        base.PositionUpdater = new BouncingPositionUpdater(position, velocity);
        this.variant = variantType;
        // Every row in the current tables has more than one entry, so every variant is animated; a
        // one-entry row would keep the static frame 0.
        if (BeholderEnemy.GetPictureTexturePaths()[(int)variantType].Length > 1)
        {
            this.TextureUpdater = new LinearTextureUpdater(content, BeholderEnemy.PictureTexturePaths[(int)variantType], 150, (uint)BeholderEnemy.PictureTexturePaths[(int)variantType].Length);
            // Built with the same 150 and frame count as the picture updater, differing only in
            // the paths.
            LinearTextureUpdater alternateUpdater = new LinearTextureUpdater(content, BeholderEnemy.AlternateTexturePaths[(int)variantType], 150, (uint)BeholderEnemy.AlternateTexturePaths[(int)variantType].Length);
            // Only the alternate updater is handed to SetVisual, wrapped in a
            // TextureUpdaterWrapper.
            this.SetVisual(new TextureUpdaterWrapper(alternateUpdater));
        }
    }
    /// <summary>
    /// After the base handles the frame, scales the current maximum health by the variant's
    /// BonusWeights entry and refills health to the new maximum. Each call multiplies the present
    /// maximum again: 100 at weight 2 becomes 200, and a second call gives 400.
    /// </summary>
    public override void SetFrame(int frame)
    {
        base.SetFrame(frame);
        this.SetMaxHealth(this.GetMaxHealth() * GameTuning.BonusWeights[(int)this.variant]);
        this.health = this.GetMaxHealth();
    }
    /// <summary>
    /// Every hit multiplies both speed components by EdgeBias, then caps each magnitude at
    /// EdgeSpread with its sign kept, before the base applies the damage. For example, SpeedX = -5
    /// with EdgeBias 1.5 gives -7.5; with EdgeSpread 6, Math.Sign gives -1 and SpeedX becomes -6. A
    /// zero component stays zero.
    /// </summary>
    public override void TakeDamage(float damage)
    {
        ((BouncingPositionUpdater)base.PositionUpdater).SpeedX *= GameTuning.EdgeBias;
        ((BouncingPositionUpdater)base.PositionUpdater).SpeedY *= GameTuning.EdgeBias;
        // X and Y are capped separately, so the combined speed can exceed EdgeSpread, up to about
        // 1.41 times it on a diagonal.
        if (Math.Abs(((BouncingPositionUpdater)base.PositionUpdater).SpeedX) > GameTuning.EdgeSpread)
        {
            ((BouncingPositionUpdater)base.PositionUpdater).SpeedX = Math.Sign(((BouncingPositionUpdater)base.PositionUpdater).SpeedX) * GameTuning.EdgeSpread;
        }
        if (Math.Abs(((BouncingPositionUpdater)base.PositionUpdater).SpeedY) > GameTuning.EdgeSpread)
        {
            ((BouncingPositionUpdater)base.PositionUpdater).SpeedY = Math.Sign(((BouncingPositionUpdater)base.PositionUpdater).SpeedY) * GameTuning.EdgeSpread;
        }
        base.TakeDamage(damage);
    }
    public override int GetDeathIndex()
    {
        return GameTuning.StartRow;
    }
    /// <summary>
    /// Returns false without acting when the monster is already disabled or its variant matches no
    /// case.
    /// </summary>
    public override bool Kill(int reason)
    {
        if (base.IsDisabled())
        {
            return false;
        }
        switch (this.variant)
        {
        // Zil and Efim die directly, passing on the caller's reason.
        case BeholderVariant.Zil:
            return base.Kill(reason);
        case BeholderVariant.Efim:
            return base.Kill(reason);
        // Commander and Emperor queue a spawn through the owner before dying, and their death is
        // reported with reason 0 instead of the caller's.
        case BeholderVariant.Commander:
        case BeholderVariant.Emperor:
            {
                Point targetCell = this.GetTargetCell();
                Point gridPosition = this.GetGridPosition();
                SelectionInfo spawnInfo;
                spawnInfo = default(SelectionInfo);
                // Emperor uses spawn index 38 and Commander uses 22.
                spawnInfo.Index = ((this.variant == BeholderVariant.Emperor) ? 38 : 22);
                spawnInfo.Origin = gridPosition;
                spawnInfo.Size = targetCell;
                // Layer is read from the world cell at the monster's grid position, so that
                // position must lie inside SaveStorage.World.cells.
                spawnInfo.Layer = SaveStorage.World.cells[gridPosition.X][gridPosition.Y].GetStratum();
                // Offset is the monster's centre: world position plus half the collision texture
                // size, halved with integer division first, so a width of 33 adds 16.
                spawnInfo.Offset = new Vector2((float)(base.WorldPosition.X + this.CollisionTex.Width / 2), (float)(base.WorldPosition.Y + this.CollisionTex.Height / 2));
                this.GetOwner().QueueSpawn(spawnInfo);
                return base.Kill(0);
            }
        default:
            return false;
        }
    }
    /// <summary>
    /// Efim clears the cell through the base, Zil and Commander step the encoded tile state, and
    /// Emperor writes monster code 8 directly; any other value leaves the cell untouched.
    /// </summary>
    public override void ClearGridCell()
    {
        switch (this.variant)
        {
        case BeholderVariant.Efim:
            base.ClearGridCell();
            return;
        case BeholderVariant.Zil:
        case BeholderVariant.Commander:
            this.AdvanceTileState();
            return;
        case BeholderVariant.Emperor:
            SaveStorage.World.cells[this.GetGridPosition().X][this.GetGridPosition().Y].SetMonsterCode(8);
            return;
        default:
            return;
        }
    }
    /// <summary>
    /// Inverse of the encoding written by AdvanceTileState: subtracts 18, then splits the rest into
    /// type = n / 5 and facing = n % 5. Code 29 gives n = 11, type 2, facing 1. Codes below 18 give
    /// negative parts, because C# division truncates toward zero.
    /// </summary>
    public static void DecodeTileIndex(HeroKind kind, ref int type, ref int facing)
    {
        int num = (int)((byte)kind - 18);
        type = num / 5;
        facing = num - type * 5;
    }
    /// <summary>
    /// Reads the cell's monster code, steps it according to the variant, and writes it back as 18 +
    /// type * 5 + facing.
    /// </summary>
    private void AdvanceTileState()
    {
        int monster_object = 0;
        int facing_dir = 0;
        // Code 16 is not decoded; it counts as type 0, facing 0.
        if (SaveStorage.World.cells[this.GetGridPosition().X][this.GetGridPosition().Y].GetMonsterCode() != 16)
        {
            BeholderEnemy.DecodeTileIndex((HeroKind)SaveStorage.World.cells[this.GetGridPosition().X][this.GetGridPosition().Y].GetMonsterCode(), ref monster_object, ref facing_dir);
        }
        switch (this.variant)
        {
        // Zil cycles facing through 1 to 4 and carries into type after 4. Code 22 (type 0, facing
        // 4) becomes type 1, facing 1 and is written as 24; from code 16 it goes to facing 1, code
        // 19.
        case BeholderVariant.Zil:
            if (facing_dir == 4)
            {
                monster_object++;
                facing_dir = 1;
            }
            else
            {
                facing_dir++;
            }
            break;
        // Commander keeps facing and raises type by one, so code 22 becomes 27 and code 16 becomes
        // 23.
        case BeholderVariant.Commander:
            monster_object++;
            break;
        }
        // The byte cast wraps any sum above 255.
        SaveStorage.World.cells[this.GetGridPosition().X][this.GetGridPosition().Y].SetMonsterCode((byte)(18 + monster_object * 5 + facing_dir));
    }

    /// <summary>
    /// Both accessors return the shared arrays themselves, so changing an entry through them
    /// changes it for every instance.
    /// </summary>
    public static string[][] GetPictureTexturePaths()
    {
        return BeholderEnemy.PictureTexturePaths;
    }
    public static string[] GetCollisionTexturePaths()
    {
        return BeholderEnemy.CollisionTexturePaths;
    }
    public BeholderVariant GetVariant()
    {
        return this.variant;
    }
}
