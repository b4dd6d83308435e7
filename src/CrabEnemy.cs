/*
 * Defines a four-variant crab monster that follows the beholder logic with its own tables and
 * constants. Sprites, collision mask, health weight (CurveWeights), hit speed-up (MultiplierA,
 * capped by MultiplierB) and spawn indexes are all picked by (int) variant. Initialize installs a
 * RandomBounceUpdater, which TakeDamage and the base Lock reach through a BouncingPositionUpdater
 * cast. Kill either ends the crab or first queues a spawn at its centre. ClearGridCell steps a
 * world-cell monster code encoded as 43 + type * 5 + facing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;

public sealed partial class CrabEnemy : BouncingMonsterBase
{
    /// <summary>
    /// Four 30-unit steps that point up, right, down and left in XNA screen coordinates.
    /// </summary>
    public static Vector2[] Directions;
    /// <summary>
    /// Picks the row of every table and the branch taken in Kill and ClearGridCell.
    /// </summary>
    private CrabVariant variant;

    /// <summary>
    /// Frames per variant, indexed [(int)variant][frame]; the rows hold 4, 2, 8 and 4 entries, all
    /// more than one, so every variant is animated.
    /// </summary>
    public static string[][] PictureTexturePaths;
    /// <summary>
    /// Same row lengths as PictureTexturePaths, frame for frame, with _C appended.
    /// </summary>
    public static string[][] AlternateTexturePaths;
    /// <summary>
    /// One mask per variant, indexed like the other tables, so a variant outside 0 to 3 throws.
    /// </summary>
    public static string[] CollisionTexturePaths;
    /// <summary>
    /// The base call reads tables that the static constructor has already filled. The base drops
    /// position and velocity, so Initialize builds the movement from them.
    /// </summary>
    public CrabEnemy(ContentManager content, CrabVariant variantType, SpawnManager monster_object_attached, double maxHealth, float speed, Vector2 position, Vector2 velocity)
        : base(content, CrabEnemy.GetPictureTexturePaths()[(int)variantType][0], CrabEnemy.GetCollisionTexturePaths()[(int)variantType], monster_object_attached, maxHealth, speed, position, velocity) {
            this.Initialize(position, velocity, content, variantType);
    }
    static CrabEnemy()
    {
        CrabEnemy.Directions = new Vector2[]
		{
			new Vector2(0f, -30f),
			new Vector2(30f, 0f),
			new Vector2(0f, 30f),
			new Vector2(-30f, 0f)
		};
        CrabEnemy.PictureTexturePaths = new string[][]
		{
			new string[]
			{
				"textures/sprites/Monsters/Crab/crab01",
				"textures/sprites/Monsters/Crab/crab02",
				"textures/sprites/Monsters/Crab/crab03",
				"textures/sprites/Monsters/Crab/crab02"
			},
			new string[]
			{
				"textures/sprites/Monsters/Crab/CubicCrab01",
				"textures/sprites/Monsters/Crab/CubicCrab02"
			},
			new string[]
			{
				"textures/sprites/Monsters/Crab/mediumCrab01",
				"textures/sprites/Monsters/Crab/mediumCrab02",
				"textures/sprites/Monsters/Crab/mediumCrab03",
				"textures/sprites/Monsters/Crab/mediumCrab04",
				"textures/sprites/Monsters/Crab/mediumCrab05",
				"textures/sprites/Monsters/Crab/mediumCrab06",
				"textures/sprites/Monsters/Crab/mediumCrab07",
				"textures/sprites/Monsters/Crab/mediumCrab08"
			},
			new string[]
			{
				"textures/sprites/Monsters/Crab/superCrab01",
				"textures/sprites/Monsters/Crab/superCrab01",
				"textures/sprites/Monsters/Crab/superCrab02",
				"textures/sprites/Monsters/Crab/superCrab02"
			}
		};
        CrabEnemy.AlternateTexturePaths = new string[][]
		{
			new string[]
			{
				"textures/sprites/Monsters/Crab/crab01_C",
				"textures/sprites/Monsters/Crab/crab02_C",
				"textures/sprites/Monsters/Crab/crab03_C",
				"textures/sprites/Monsters/Crab/crab02_C"
			},
			new string[]
			{
				"textures/sprites/Monsters/Crab/CubicCrab01_C",
				"textures/sprites/Monsters/Crab/CubicCrab02_C"
			},
			new string[]
			{
				"textures/sprites/Monsters/Crab/mediumCrab01_C",
				"textures/sprites/Monsters/Crab/mediumCrab02_C",
				"textures/sprites/Monsters/Crab/mediumCrab03_C",
				"textures/sprites/Monsters/Crab/mediumCrab04_C",
				"textures/sprites/Monsters/Crab/mediumCrab05_C",
				"textures/sprites/Monsters/Crab/mediumCrab06_C",
				"textures/sprites/Monsters/Crab/mediumCrab07_C",
				"textures/sprites/Monsters/Crab/mediumCrab08_C"
			},
			new string[]
			{
				"textures/sprites/Monsters/Crab/superCrab01_C",
				"textures/sprites/Monsters/Crab/superCrab01_C",
				"textures/sprites/Monsters/Crab/superCrab02_C",
				"textures/sprites/Monsters/Crab/superCrab02_C"
			}
		};
        CrabEnemy.CollisionTexturePaths = new string[]
		{
			"textures/sprites/Monsters/Crab/crab_COL",
			"textures/sprites/Monsters/Crab/cubicCrab_COL",
			"textures/sprites/Monsters/Crab/mediumCrab_COL",
			"textures/sprites/Monsters/Crab/superCrab_COL"
		};
    }
    /// <summary>
    /// Initialize replaces the supplied textures with ones loaded from the variant's paths.
    /// </summary>
    public CrabEnemy(ContentManager content, Texture2D pictureTexture, Texture2D collisionTexture, Color[] colors, SpawnManager monster_object_attached, double maxHealth, float speed, Vector2 position, Vector2 velocity, CrabVariant variantType)
        : base(content, pictureTexture, collisionTexture, colors, monster_object_attached, maxHealth, speed, position, velocity)
    {
        this.Initialize(position, velocity, content, variantType);
    }
    private void Initialize(Vector2 position, Vector2 velocity, ContentManager content, CrabVariant variantType)
    {
        this.PictureTex = content.Load<Texture2D>(GetPictureTexturePaths()[(int)variantType][0]);
        this.CollisionTex = content.Load<Texture2D>(CrabEnemy.CollisionTexturePaths[(int)variantType]);
        // Must stay castable to BouncingPositionUpdater, because TakeDamage and Lock cast it.
        base.PositionUpdater = new RandomBounceUpdater(position, velocity);
        this.variant = variantType;
        if (CrabEnemy.GetPictureTexturePaths()[(int)variantType].Length > 1)
        {
            // Passes 80 where the beholder passes 150; the alternate updater gets the same
            // arguments apart from its paths.
            this.TextureUpdater = new LinearTextureUpdater(content, CrabEnemy.PictureTexturePaths[(int)variantType], 80, (uint)CrabEnemy.PictureTexturePaths[(int)variantType].Length);
            LinearTextureUpdater alternateUpdater = new LinearTextureUpdater(content, CrabEnemy.AlternateTexturePaths[(int)variantType], 80, (uint)CrabEnemy.AlternateTexturePaths[(int)variantType].Length);
            this.SetVisual(new TextureUpdaterWrapper(alternateUpdater));
        }
    }
    /// <summary>
    /// Multiplies the present maximum by CurveWeights[variant] and refills health to it. Repeated
    /// calls compound: 50 at weight 3 becomes 150, then 450.
    /// </summary>
    public override void SetFrame(int frame)
    {
        base.SetFrame(frame);
        this.SetMaxHealth(this.GetMaxHealth() * GameTuning.CurveWeights[(int)this.variant]);
        this.health = this.GetMaxHealth();
    }
    /// <summary>
    /// Scales both speed components by MultiplierA, then caps each at plus or minus MultiplierB
    /// with its sign kept. For example, SpeedY = 4 with MultiplierA 2 gives 8, which MultiplierB 5
    /// caps to 5.
    /// </summary>
    public override void TakeDamage(float damage)
    {
        ((BouncingPositionUpdater)base.PositionUpdater).SpeedX *= GameTuning.MultiplierA;
        ((BouncingPositionUpdater)base.PositionUpdater).SpeedY *= GameTuning.MultiplierA;
        if (Math.Abs(((BouncingPositionUpdater)base.PositionUpdater).SpeedX) > GameTuning.MultiplierB)
        {
            ((BouncingPositionUpdater)base.PositionUpdater).SpeedX = Math.Sign(((BouncingPositionUpdater)base.PositionUpdater).SpeedX) * GameTuning.MultiplierB;
        }
        if (Math.Abs(((BouncingPositionUpdater)base.PositionUpdater).SpeedY) > GameTuning.MultiplierB)
        {
            ((BouncingPositionUpdater)base.PositionUpdater).SpeedY = Math.Sign(((BouncingPositionUpdater)base.PositionUpdater).SpeedY) * GameTuning.MultiplierB;
        }
        base.TakeDamage(damage);
    }
    public override int GetDeathIndex()
    {
        return GameTuning.StartColumn;
    }
    /// <summary>
    /// Disabled crabs and unmatched variants return false; Cub and Efim die with the given reason.
    /// </summary>
    public override bool Kill(int reason)
    {
        if (base.IsDisabled())
        {
            return false;
        }
        switch (this.variant)
        {
        case CrabVariant.Cub:
            return base.Kill(reason);
        case CrabVariant.Efim:
            return base.Kill(reason);
        // Commander and Emperor queue spawn index 47 or 63 at the crab's grid cell, layer and
        // centre, then die with reason 0.
        case CrabVariant.Commander:
        case CrabVariant.Emperor:
            {
                Point targetCell = this.GetTargetCell();
                Point gridPosition = this.GetGridPosition();
                SelectionInfo spawnInfo;
                spawnInfo = default(SelectionInfo);
                spawnInfo.Index = ((this.variant == CrabVariant.Emperor) ? 63 : 47);
                spawnInfo.Origin = gridPosition;
                spawnInfo.Size = targetCell;
                spawnInfo.Layer = SaveStorage.World.cells[gridPosition.X][gridPosition.Y].GetStratum();
                // The half sizes use integer division before they are added.
                spawnInfo.Offset = new Vector2((float)(base.WorldPosition.X + this.CollisionTex.Width / 2), (float)(base.WorldPosition.Y + this.CollisionTex.Height / 2));
                this.GetOwner().QueueSpawn(spawnInfo);
                return base.Kill(0);
            }
        default:
            return false;
        }
    }
    /// <summary>
    /// Efim clears through the base, Cub and Commander step the tile code, Emperor writes code 12,
    /// and other values do nothing.
    /// </summary>
    public override void ClearGridCell()
    {
        switch (this.variant)
        {
        case CrabVariant.Efim:
            base.ClearGridCell();
            return;
        case CrabVariant.Cub:
        case CrabVariant.Commander:
            this.AdvanceTileState();
            return;
        case CrabVariant.Emperor:
            SaveStorage.World.cells[this.GetGridPosition().X][this.GetGridPosition().Y].SetMonsterCode(12);
            return;
        default:
            return;
        }
    }
    /// <summary>
    /// Subtracts 43, then type = n / 5 and facing = n % 5; code 55 gives n = 12, type 2, facing 2.
    /// </summary>
    public static void DecodeTileIndex(HeroKind kind, ref int type, ref int facing)
    {
        int num = (int)((byte)kind - 43);
        type = num / 5;
        facing = num - type * 5;
    }
    private void AdvanceTileState()
    {
        int type = 0;
        int facing_dir = 0;
        // Code 16 is left undecoded as type 0, facing 0; decoding it would give type -5, facing
        // -2.
        if (SaveStorage.World.cells[this.GetGridPosition().X][this.GetGridPosition().Y].GetMonsterCode() != 16)
        {
            CrabEnemy.DecodeTileIndex((HeroKind)SaveStorage.World.cells[this.GetGridPosition().X][this.GetGridPosition().Y].GetMonsterCode(), ref type, ref facing_dir);
        }
        switch (this.variant)
        {
        // Cub: code 47 (type 0, facing 4) carries to type 1, facing 1 and is written as 49; any
        // other facing just rises by one.
        case CrabVariant.Cub:
            if (facing_dir == 4)
            {
                type++;
                facing_dir = 1;
            }
            else
            {
                facing_dir++;
            }
            break;
        // Commander: type rises and facing stays, so 47 becomes 52.
        case CrabVariant.Commander:
            type++;
            break;
        }
        SaveStorage.World.cells[this.GetGridPosition().X][this.GetGridPosition().Y].SetMonsterCode((byte)(43 + type * 5 + facing_dir));
    }

    /// <summary>
    /// Returns the shared arrays, not copies.
    /// </summary>
    public static string[][] GetPictureTexturePaths()
    {
        return CrabEnemy.PictureTexturePaths;
    }
    public static string[] GetCollisionTexturePaths()
    {
        return CrabEnemy.CollisionTexturePaths;
    }
    public CrabVariant GetVariant()
    {
        return this.variant;
    }
}
