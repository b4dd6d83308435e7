/*
 * Builds platforms in one of three widths from static tables of texture paths: each size has four
 * frame paths and one collision mask path. The first constructor has the base class load that
 * size's first frame and mask. The second takes textures that are already loaded and sets a
 * position. Both then attach a linear texture updater when animated is true.
 */
using System.Runtime.CompilerServices;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using Microsoft.Xna.Framework.Input;

public sealed class SizedPlatform : PlatformBase.Platform
{
    // Fields
    public static string[][] TileVariants;
    public static string[] ColliderPaths;

    // Constructors
    public SizedPlatform(ContentManager content, ClusterSet clusterSet, Collider collider, int sizeIndex, int startFrame, bool animated)
        : base(content, SizedPlatform.GetTilePaths()[sizeIndex][0], SizedPlatform.GetColliderPaths()[sizeIndex], clusterSet, collider)
    {
        this.SetupTextureUpdater(content, sizeIndex, startFrame, animated);
    }

    public SizedPlatform(ContentManager content, Texture2D texture, Texture2D collisionTexture, Color[] colorData, ClusterSet clusterSet, Collider collider, Vector2 position, int sizeIndex, int startFrame, bool animated)
        : base(content, texture, collisionTexture, colorData, clusterSet, collider)
    {
        this.LocalPosition = position;
        this.SetupTextureUpdater(content, sizeIndex, startFrame, animated);
    }

    // Methods
    static SizedPlatform()
    {
        string[][] array = new string[3][] { 
            new string[] { "textures/sprites/Platform/Platforms/plat_32x24_01", "textures/sprites/Platform/Platforms/plat_32x24_02", "textures/sprites/Platform/Platforms/plat_32x24_03", "textures/sprites/Platform/Platforms/plat_32x24_04" }, 
            new string[] { "textures/sprites/Platform/Platforms/plat_48x24_01", "textures/sprites/Platform/Platforms/plat_48x24_02", "textures/sprites/Platform/Platforms/plat_48x24_03", "textures/sprites/Platform/Platforms/plat_48x24_04" }, 
            new string[] { "textures/sprites/Platform/Platforms/plat_64x24_01", "textures/sprites/Platform/Platforms/plat_64x24_02", "textures/sprites/Platform/Platforms/plat_64x24_03", "textures/sprites/Platform/Platforms/plat_64x24_04" }
         };
        SizedPlatform.TileVariants = array;
        // Kept in the same size order as the TileVariants rows so that one sizeIndex selects a
        // matching frame set and mask.
        string[] textArray2 = new string[3] { "textures/sprites/Platform/Platforms/plat_32x24_COL", "textures/sprites/Platform/Platforms/plat_48x24_COL", "textures/sprites/Platform/Platforms/plat_64x24_COL" };
        SizedPlatform.ColliderPaths = textArray2;
    }

    private void SetupTextureUpdater(ContentManager content, int sizeIndex, int startFrame, bool animated)
    {
        // When not animated, the base TextureUpdater is left as it is.
        if (animated)
        {
            // The frame count is the row length; sizeIndex 1, for example, passes the four 48x24
            // paths and a count of 4.
            LinearTextureUpdater updater = new LinearTextureUpdater(content, SizedPlatform.TileVariants[sizeIndex], startFrame, (uint) SizedPlatform.TileVariants[sizeIndex].Length);
            base.TextureUpdater = updater;
        }
    }

    public static string[][] GetTilePaths()
    {
        return SizedPlatform.TileVariants;
    }

    public static string[] GetColliderPaths()
    {
        return SizedPlatform.ColliderPaths;
    }
}
