/*
 * Platform whose art and collision mask are looked up by motion kind in two static tables. Kinds
 * with more than one frame also get a frame-cycling texture updater. Both constructors index the
 * tables by (int)MotionKind, so the row order ties the enum to the content paths. SetDamageLevel
 * writes the speed field and GetContactDamage reads it back, which is how IContactDamage reports
 * damage on touch; AnimatedPlatform overrides SetDamageLevel to scale that value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Base;
using PlatformBase;
using PlatformanceBase;
using TreasureHunt;

public partial class TexturedPlatform : PlatformBase.Platform, IContactDamage 
{
    /// <summary>
    /// Despite its name, GetContactDamage returns this as the contact damage. Only SetDamageLevel
    /// writes it here, so it stays 0 until that method is called.
    /// </summary>
    protected float speed;

    /// <summary>
    /// One row of frame paths per motion kind. The first entry is the texture the base constructor
    /// loads, and a row with several entries is played by LinearTextureUpdater.
    /// </summary>
    public static string[][] TexturePaths;

    /// <summary>
    /// One collision mask per motion kind, parallel to TexturePaths. Both hold 15 entries and must
    /// keep the same length and order.
    /// </summary>
    public static string[] CollisionPaths;

    /// <summary>
    /// Loads the kind's first frame and collision mask by index, so a motion kind outside the
    /// tables throws IndexOutOfRangeException here.
    /// </summary>
    public TexturedPlatform(ContentManager contentManager, PlatformBase.ClusterSet clusterSet, PlatformBase.Collider collider, TexturedPlatform.MotionKind motionKind) : base(contentManager, TexturedPlatform.GetTexturePaths()[(int)motionKind][0], TexturedPlatform.GetCollisionPaths()[(int)motionKind], clusterSet, collider)
    {
        this.InitializeTextureUpdater(contentManager, motionKind);
    }

    /// <summary>
    /// Takes ready-made textures, so this constructor reads the tables only when building the
    /// updater.
    /// </summary>
    public TexturedPlatform(ContentManager contentManager, Texture2D texture, Texture2D collisionTexture, Color[] colors, PlatformBase.ClusterSet clusterSet, PlatformBase.Collider collider, TexturedPlatform.MotionKind motionKind) : base(contentManager, texture, collisionTexture, colors, clusterSet, collider)
    {
        this.InitializeTextureUpdater(contentManager, motionKind);
    }

    static TexturedPlatform()
    {
        // Repeated paths hold a frame for several steps. In the 24-entry move-block row,
        // MoveBlock01 takes 12 steps, interleaved with MoveBlock02, 03 and 04 at 4 steps each.
        TexturedPlatform.TexturePaths = new string[][]
        {
            new string[] { "textures/sprites/Blocks/Dungeon_Half_1" },
            new string[] { "textures/sprites/Blocks/Dungeon_Inside_1" },
            new string[] { "textures/sprites/Blocks/Dungeon_Left_1" },
            new string[] { "textures/sprites/Blocks/Dungeon_Right_1" },
            new string[] { "textures/sprites/Blocks/Dungeon_Top_1" },
            new string[] { "textures/sprites/Blocks/Dungeon_Default_1" },
            new string[]
            {
                "textures/sprites/Blocks/ElectricBlock01",
                "textures/sprites/Blocks/ElectricBlock02",
                "textures/sprites/Blocks/ElectricBlock03",
                "textures/sprites/Blocks/ElectricBlock04"
            },
            new string[]
            {
                "textures/sprites/Blocks/SharpBlock01",
                "textures/sprites/Blocks/SharpBlock02",
                "textures/sprites/Blocks/SharpBlock03",
                "textures/sprites/Blocks/SharpBlock04"
            },
            new string[]
            {
                "textures/sprites/Blocks/MoveBlock01",
                "textures/sprites/Blocks/MoveBlock01",
                "textures/sprites/Blocks/MoveBlock02",
                "textures/sprites/Blocks/MoveBlock02",
                "textures/sprites/Blocks/MoveBlock01",
                "textures/sprites/Blocks/MoveBlock01",
                "textures/sprites/Blocks/MoveBlock03",
                "textures/sprites/Blocks/MoveBlock03",
                "textures/sprites/Blocks/MoveBlock01",
                "textures/sprites/Blocks/MoveBlock01",
                "textures/sprites/Blocks/MoveBlock02",
                "textures/sprites/Blocks/MoveBlock02",
                "textures/sprites/Blocks/MoveBlock01",
                "textures/sprites/Blocks/MoveBlock01",
                "textures/sprites/Blocks/MoveBlock03",
                "textures/sprites/Blocks/MoveBlock03",
                "textures/sprites/Blocks/MoveBlock01",
                "textures/sprites/Blocks/MoveBlock04",
                "textures/sprites/Blocks/MoveBlock01",
                "textures/sprites/Blocks/MoveBlock04",
                "textures/sprites/Blocks/MoveBlock01",
                "textures/sprites/Blocks/MoveBlock04",
                "textures/sprites/Blocks/MoveBlock01",
                "textures/sprites/Blocks/MoveBlock04"
            },
            new string[]
            {
                "textures/sprites/Platform/platform_60x30_01",
                "textures/sprites/Platform/platform_60x30_02",
                "textures/sprites/Platform/platform_60x30_02",
                "textures/sprites/Platform/platform_60x30_01",
                "textures/sprites/Platform/platform_60x30_01",
                "textures/sprites/Platform/platform_60x30_03",
                "textures/sprites/Platform/platform_60x30_03",
                "textures/sprites/Platform/platform_60x30_01",
                "textures/sprites/Platform/platform_60x30_01",
                "textures/sprites/Platform/platform_60x30_01",
                "textures/sprites/Platform/platform_60x30_03",
                "textures/sprites/Platform/platform_60x30_03",
                "textures/sprites/Platform/platform_60x30_02",
                "textures/sprites/Platform/platform_60x30_02"
            },
            new string[]
            {
                "textures/sprites/Traps/Circus/fireCircle_10x140_01",
                "textures/sprites/Traps/Circus/fireCircle_10x140_02",
                "textures/sprites/Traps/Circus/fireCircle_10x140_03",
                "textures/sprites/Traps/Circus/fireCircle_10x140_02"
            },
            new string[] { "textures/sprites/Traps/Circus/fireCircle_10x140_01" },
            new string[]
            {
                "textures/sprites/Traps/Circus/fireCircle_10x110_01",
                "textures/sprites/Traps/Circus/fireCircle_10x110_02",
                "textures/sprites/Traps/Circus/fireCircle_10x110_03",
                "textures/sprites/Traps/Circus/fireCircle_10x110_02"
            },
            new string[] { "textures/sprites/Traps/Circus/fireCircle_10x110_01" },
            new string[]
            {
                "textures/sprites/Platform/platform_120x30_01",
                "textures/sprites/Platform/platform_120x30_02"
            }
        };
        // Every dungeon row uses Block_COL except the first, which uses halfBlock_COL. Each
        // fire-circle size shares one mask between its animated row and its fixed row.
        TexturedPlatform.CollisionPaths = new string[]
        {
            "textures/sprites/Blocks/halfBlock_COL",
            "textures/sprites/Blocks/Block_COL",
            "textures/sprites/Blocks/Block_COL",
            "textures/sprites/Blocks/Block_COL",
            "textures/sprites/Blocks/Block_COL",
            "textures/sprites/Blocks/Block_COL",
            "textures/sprites/Blocks/ElectricBlock_COL",
            "textures/sprites/Blocks/SharpBlock_COL",
            "textures/sprites/Blocks/Block_COL",
            "textures/sprites/Platform/platform_60x30_COL",
            "textures/sprites/Traps/Circus/fireCircle_10x140_COL",
            "textures/sprites/Traps/Circus/fireCircle_10x140_COL",
            "textures/sprites/Traps/Circus/fireCircle_10x110_COL",
            "textures/sprites/Traps/Circus/fireCircle_10x110_COL",
            "textures/sprites/Platform/platform_120x30_COL"
        };
    }

    private void InitializeTextureUpdater(Microsoft.Xna.Framework.Content.ContentManager contentManager, TexturedPlatform.MotionKind motionKind)
    {
        // Single-frame kinds get no updater and keep the texture loaded by the base constructor.
        // For example, each dungeon row has one path, while the electric row has four, giving a
        // four-step updater.
        if (TexturedPlatform.GetTexturePaths()[(int)motionKind].Length > 1)
        {
            base.TextureUpdater = new PlatformBase.LinearTextureUpdater(contentManager, TexturedPlatform.TexturePaths[(int)motionKind], GameTuning.MaxHealth, (uint)TexturedPlatform.TexturePaths[(int)motionKind].Length);
        }
    }

    public virtual void SetDamageLevel(int level)
    {
        // The default ignores level and sets the value from GameTuning.ChanceRoll.
        this.speed = GameTuning.ChanceRoll;
    }

    public virtual float GetContactDamage()
    {
        // Returns whatever SetDamageLevel last stored.
        return this.speed;
    }

    /// <summary>
    /// Returns the shared array itself, so writes through it change the paths used by every later
    /// construction.
    /// </summary>
    public static string[][] GetTexturePaths()
    {
        return TexturedPlatform.TexturePaths;
    }

    /// <summary>
    /// The same shared-array rule applies as for GetTexturePaths.
    /// </summary>
    public static string[] GetCollisionPaths()
    {
        return TexturedPlatform.CollisionPaths;
    }
}
