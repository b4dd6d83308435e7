/*
 * Defines a turret monster on top of HeroCompanionActor that uses two texture animations.
 * TextureUpdater cycles the TurretTextures frames, while the visual wraps a second updater over
 * TurretShotTextures. Both constructors call Init after the base constructor. SetIndex builds the
 * turret's movement from a generated item seeded by its grid position and tints the visual.
 * TakeDamage starts an invulnerable period and activates the turret, and Draw mirrors the sprite
 * unless it faces right.
 */
using Base;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using PlatformBase;

public sealed class Turret : HeroCompanionActor
{
    // Texture paths
    public static string[] TurretTextures = new string[]{
        "textures/sprites/Monsters/Turret/Turret01",
        "textures/sprites/Monsters/Turret/Turret02" };

    public static string[] TurretShotTextures = new string[]{
        "textures/sprites/Monsters/Turret/Turret01_C",
        "textures/sprites/Monsters/Turret/Turret02_C" };

    public static string TurretCollisionTexture = "textures/sprites/Monsters/Turret/turret_COL";
    
    public Turret(
        ContentManager contentManager,
        string texture,
        string collTexture,
        SpawnManager spawnManager,
        float scale,
        HeroBase hero,
        Vector2 velocity,
        Vector2 startPos,
        float maxSpeed,
        Vector2 corridorLimit,
        float corridorDim,
        float journeyDistPareto,
        float monsterDominance)
        : base( 
            contentManager, 
            texture, 
            collTexture, 
            spawnManager, 
            scale, 
            hero, 
            velocity, 
            startPos, 
            maxSpeed, 
            corridorLimit, 
            corridorDim, 
            journeyDistPareto, 
            monsterDominance)
    {
        Init(contentManager);
    }

    public Turret(
        ContentManager contentManager,
        Texture2D texture,
        Texture2D collTexture,
        Color[] pixels,
        SpawnManager spawnManager,
        float scale,
        HeroBase hero,
        Vector2 velocity,
        Vector2 startPos,
        float maxSpeed,
        Vector2 corridorLimit,
        float corridorDim,
        float journeyDistPareto,
        float monsterDominance)
        : base(
            contentManager,
            texture,
            collTexture,
            pixels,
            spawnManager,
            scale,
            hero,
            velocity,
            startPos,
            maxSpeed,
            corridorLimit,
            corridorDim,
            journeyDistPareto,
            monsterDominance)
    {
        Init(contentManager);
    }

    /// <summary>
    /// Sets facing to None, then builds two LinearTextureUpdaters, each given 150 and its own
    /// list's length (2) as the frame count.
    /// </summary>
    private void Init(ContentManager contentManager)
    {
        SetFacing(FacingDirection.None);
        TextureUpdater = new LinearTextureUpdater(contentManager, TurretTextures, 150, (uint)TurretTextures.Length);
        LinearTextureUpdater textureUpdater = new LinearTextureUpdater(contentManager, TurretShotTextures, 150, (uint)TurretShotTextures.Length);
        // Installs the wrapped shot updater as the visual; SetIndex tints this visual, so Init
        // must run before SetIndex.
        SetVisual(new TextureUpdaterWrapper(textureUpdater));
    }

    /// <summary>
    /// Resets invulnerableTime to 1000 on every hit, then lowers health and activates the turret,
    /// so a hit of amount zero still activates it.
    /// </summary>
    public override void TakeDamage(float amount)
    {
        invulnerableTime = 1000.0;
        ChangeHealth(GetHealth() - amount);
        SetActivated(true);
    }

    public override void SetIndex(int index)
    {
        // Seed is X + Y*100 + SeedHash(). For example, cell (3,2) gives 203 plus the hash.
        // Different cells can share a seed once X reaches 100: (103,1) also gives 203.
        int lseed = GetGridPosition().X + GetGridPosition().Y * 100 + GameTuning.SeedHash();
        SetMovement(ItemHelpers.GenerateRandomItem(index, lseed, 40, 91, false));
        GetVisual().SetTint(EncounterHelpers.GetColor(index));
    }

    public override void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
    {
        // Only Right leaves the sprite unflipped; every other Hor value draws it mirrored
        // horizontally.
        if (Hor == HorizontalDirection.Right)
        {
            CurrentSpriteEffects = SpriteEffects.None;
        }
        else
        {
            CurrentSpriteEffects = SpriteEffects.FlipHorizontally;
        }
        base.Draw(spriteBatch, a_displayWindow);
    }
}
