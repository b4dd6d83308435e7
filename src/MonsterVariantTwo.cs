/*
 * Defines a monster that differs from HeroCompanionActor only in using diagonal facing. Both
 * constructors pass every argument to the base unchanged. One takes texture asset paths, and the
 * other takes loaded textures with their pixel array. Each sets the facing only after the base
 * constructor has run.
 */
using PlatformBase;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

public sealed class MonsterVariantTwo : HeroCompanionActor
{
    public MonsterVariantTwo( 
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
        // Runs after base construction, so Diagonal replaces any facing the base constructor set.
        SetFacing(FacingDirection.Diagonal);
    }

    public MonsterVariantTwo( 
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
        // Uses the same facing as the path-based constructor, so both creation routes give the
        // same diagonal movement.
        SetFacing(FacingDirection.Diagonal);
    }
}
