/*
 * Defines two collidable world blocks, MetalBlock and GemStone, that react when the hero touches
 * them. Each constructor forwards to DescribableCollisionActor. It then loads a separate thumbnail
 * texture from a static path table, using the same texture index. On contact, a block writes kind
 * 10 into its cell in SaveStorage.World. It then spawns a random number of pickups at one point
 * inside the cell, each built from the block's layer index and a random roll. The layer index also
 * picks the title and description that GetGenericDescription returns for the info panel.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using TreasureHunt;

/// <summary>
/// Metal variant: takes its base textures and its thumbnail from the flat MetalTextures table, but
/// every instance reports the full CollisionMetalTextures list as its frames.
/// </summary>
public sealed class MetalBlock : DescribableCollisionActor, IDescriptible, IDescriptibleBase
{   
    /// <summary>
    /// Thumbnail texture set by both constructors; GetThumbnail returns it and Draw swaps it into
    /// PictureTex for one pass.
    /// </summary>
    private Texture2D m_texture;

    /// <summary>
    /// Path-based constructor: the same MetalTextures entry serves as both the picture path and the
    /// collision path, so texture must be 0 to 9 or the array lookup throws before the base
    /// constructor runs.
    /// </summary>
    public MetalBlock(
        ContentManager contentManager,
        ClusterSet clusterSet,
        Collider collider,
        int texture,
        int subTexture,
        bool rebuildCluster)
        : base(
            contentManager,
            MetalTextures[texture],
            MetalTextures[texture],
            clusterSet,
            collider,
            texture,
            subTexture,
            rebuildCluster
        ) 
    {
        LoadTexture(contentManager, MetalTextures[texture]);
    }

    /// <summary>
    /// Constructor for textures and pixel data that are already loaded; only the thumbnail is still
    /// loaded by path, so nTexture must also be a valid MetalTextures index (0 to 9).
    /// </summary>
    public MetalBlock(
        ContentManager contentManager,
        Texture2D texture,
        Texture2D collTexture,
        Color[] pixels,
        ClusterSet clusterSet,
        Collider collider,
        int nTexture,
        int nSubTexture,
        bool rebuildCluster)
        : base(contentManager,
            texture,
            collTexture,
            pixels,
            clusterSet,
            collider,
            nTexture,
            nSubTexture,                                     
            rebuildCluster) 
    {
        LoadTexture(contentManager, MetalTextures[nTexture]);
    }
    
    // Texture paths
    public static string[] MetalTextures = new string[]{
        "textures/sprites/Metals/Metal01",
        "textures/sprites/Metals/Metal02",
        "textures/sprites/Metals/Metal03",
        "textures/sprites/Metals/Metal04",
        "textures/sprites/Metals/Metal05",
        "textures/sprites/Metals/Metal06",
        "textures/sprites/Metals/Metal07",
        "textures/sprites/Metals/Metal08",
        "textures/sprites/Metals/Metal09",
        "textures/sprites/Metals/Metal10"};

    /// <summary>
    /// Frame list that GetFrameNames returns for every metal block; it has 12 entries while
    /// MetalTextures has 10, so the two tables are not indexed together.
    /// </summary>
    public static string[] CollisionMetalTextures = new string[]{
        "textures/sprites/Metals/FX_01",
        "textures/sprites/Metals/FX_02",
        "textures/sprites/Metals/FX_03",
        "textures/sprites/Metals/FX_04",
        "textures/sprites/Metals/FX_05",
        "textures/sprites/Metals/FX_06",
        "textures/sprites/Metals/FX_07",
        "textures/sprites/Metals/FX_08",
        "textures/sprites/Metals/FX_09",
        "textures/sprites/Metals/FX_10",
        "textures/sprites/Metals/FX_11",
        "textures/sprites/Metals/FX_12"};

    /// <summary>
    /// ContentManager caches assets by name, so every block with the same index shares one
    /// Texture2D instance.
    /// </summary>
    private void LoadTexture(ContentManager contentManager, string filePath)
    {
        m_texture = contentManager.Load<Texture2D>(filePath);
    }

    public override void OnPlayerContact(TreasureHero hero)
    {
        // Writes metal kind 10 into the saved cell at the block's grid position, whatever the
        // block's layer index is.
        SaveStorage.World.cells[GetGridPosition().X][GetGridPosition().Y].SetMetalKind(10);
        // Converts the cell to world coordinates, then adds half of roomWidth to X and a third of
        // roomWidth to Y; with roomWidth 96 the point moves by 48 and 32.
        Point lworldcoord = CaveBankManager.CellToWorld(new Point(GetGridPosition().X, GetGridPosition().Y));
        lworldcoord.X += CaveBankManager.roomWidth / 2;
        lworldcoord.Y += CaveBankManager.roomWidth / 3;
        // If Next(n) returns 0 to n-1, as System.Random does, this spawns 2 to 5 pickups.
        int l_nbpopitems = GameTuning.Rng.Next(4) + 2;
        for (int i = 0; i < l_nbpopitems; ++i)
        {
            // Under the same convention the roll is 10 to 90, which fits in a byte without change.
            int l_rnd = GameTuning.Rng.Next(81) + 10;
            // Each pickup is a MetalItem whose WeaponStats pair the layer index with this roll,
            // and all of them are spawned at the same point.
            hero.CurrentLevel().GetEffectManager().SpawnRandom(new MetalItem(
                    new WeaponStats((byte)GetLayerIndex(), (byte)l_rnd)), new Vector2(lworldcoord.X, lworldcoord.Y), 0);
        }
    }

    /// <summary>
    /// Builds the info panel from shared GameplayScreen fonts and button textures. The title is the
    /// MetalType name for the layer index, and the description comes from MetalItem's table at the
    /// same index, so the index must be in range for both.
    /// </summary>
    public override IObjectDescription GetGenericDescription()
    {
        return new UiResources
        {
            TitleFont               = GameplayScreen.ms_frontEndFont, 
            TextFont                = GameplayScreen.ms_frontEndTitleFont,
            BackgroundTexture            = GameplayScreen.ms_frontEndBackTexture, 
            ButtonATexture            = GameplayScreen.ms_buttonA, 
            ButtonBTexture            = GameplayScreen.ms_buttonB, 
            ButtonXTexture            = GameplayScreen.ms_buttonX, 
            ButtonYTexture            = GameplayScreen.ms_buttonY,
            Title                   = ((MetalType)GetLayerIndex()).ToString(),
            Description             = MetalItem.GetDescriptions()[GetLayerIndex()]};
    }

    public override Texture2D GetThumbnail() 
    { 
        return m_texture; 
    }

    /// <summary>
    /// Returns null, so no background texture is supplied behind the thumbnail.
    /// </summary>
    public override Texture2D GetThumbnailBackground()
    { 
        return null; 
    }

    /// <summary>
    /// Adds no extra detail lines and leaves pos unchanged.
    /// </summary>
    public override void DrawSpecificDetails(
        ref Vector2 pos,
        SpriteBatch spriteBatch,
        SpriteFont spriteFont)
    {
    }

    /// <summary>
    /// Ignores nTexture and returns the same 12 collision frame paths for every block.
    /// </summary>
    public override string[] GetFrameNames(int nTexture)
    {
        return CollisionMetalTextures;
    }

    /// <summary>
    /// Draws twice: first with PictureTex set to the thumbnail texture, then with the original
    /// texture restored. Restoring it before the second call leaves PictureTex unchanged for later
    /// frames. With SpriteBatch's default deferred sort mode, the second draw lands on top.
    /// </summary>
    public override void Draw(SpriteBatch spriteBatch, DisplayWindow a_displayWindow)
    {
        Texture2D backup         = PictureTex;
        PictureTex               = m_texture;
        base.Draw(spriteBatch, a_displayWindow);
        PictureTex               = backup;
        base.Draw(spriteBatch, a_displayWindow);
    }
}

/// <summary>
/// Gem variant: each GemStoneTextures row holds four copies of one path, so the base texture, the
/// thumbnail and all the frames are the same image.
/// </summary>
public sealed class GemStone : DescribableCollisionActor, IDescriptible, IDescriptibleBase
{
    /// <summary>
    /// Thumbnail loaded from column 0 of the row chosen by the texture index.
    /// </summary>
    private Texture2D m_texture;

    /// <summary>
    /// Takes a TreasureHero and passes it in the base slot where MetalBlock passes a Collider;
    /// texture must be 0 to 9.
    /// </summary>
    public GemStone(
        ContentManager contentManager,
        ClusterSet clusterSet,
        TreasureHero hero,
        int texture,
        int subTexture,
        bool rebuildCluster)
        : base(
            contentManager,
            GemStoneTextures[texture][0],
            GemStoneTextures[texture][0],
            clusterSet,
            hero,
            texture,
            subTexture,
            rebuildCluster)
    {
        LoadTexture(contentManager, GemStoneTextures[texture][0]);
    }

    /// <summary>
    /// Constructor for textures that are already loaded; the thumbnail still comes from the path
    /// table, so nTexture must select a row.
    /// </summary>
    public GemStone(
        ContentManager contentManager,
        Texture2D texture,
        Texture2D collTexture,
        Color[] pixels,
        ClusterSet clusterSet,
        TreasureHero hero,
        int nTexture,
        int nSubTexture,
        bool rebuildCluster)
        : base(contentManager,
            texture,
            collTexture,
            pixels,
            clusterSet,
            hero,
            nTexture,
            nSubTexture,
            rebuildCluster) 
    {
        LoadTexture(contentManager, GemStoneTextures[nTexture][0]);
    }

    /// <summary>
    /// Ten rows of four identical paths: the constructors load only column 0, while GetFrameNames
    /// returns the whole row.
    /// </summary>
    public static string[][] GemStoneTextures = new string[][]{
        new string[]{ "textures/sprites/gemStones/Gem01", "textures/sprites/gemStones/Gem01", "textures/sprites/gemStones/Gem01", "textures/sprites/gemStones/Gem01"},
        new string[]{ "textures/sprites/gemStones/Gem02", "textures/sprites/gemStones/Gem02", "textures/sprites/gemStones/Gem02", "textures/sprites/gemStones/Gem02"},
        new string[]{ "textures/sprites/gemStones/Gem03", "textures/sprites/gemStones/Gem03", "textures/sprites/gemStones/Gem03", "textures/sprites/gemStones/Gem03"},
        new string[]{ "textures/sprites/gemStones/Gem04", "textures/sprites/gemStones/Gem04", "textures/sprites/gemStones/Gem04", "textures/sprites/gemStones/Gem04"},
        new string[]{ "textures/sprites/gemStones/Gem05", "textures/sprites/gemStones/Gem05", "textures/sprites/gemStones/Gem05", "textures/sprites/gemStones/Gem05"},                                                                  
        new string[]{ "textures/sprites/gemStones/Gem06", "textures/sprites/gemStones/Gem06", "textures/sprites/gemStones/Gem06", "textures/sprites/gemStones/Gem06"},
        new string[]{ "textures/sprites/gemStones/Gem07", "textures/sprites/gemStones/Gem07", "textures/sprites/gemStones/Gem07", "textures/sprites/gemStones/Gem07"},
        new string[]{ "textures/sprites/gemStones/Gem08", "textures/sprites/gemStones/Gem08", "textures/sprites/gemStones/Gem08", "textures/sprites/gemStones/Gem08"},
        new string[]{ "textures/sprites/gemStones/Gem09", "textures/sprites/gemStones/Gem09", "textures/sprites/gemStones/Gem09", "textures/sprites/gemStones/Gem09"},
        new string[]{ "textures/sprites/gemStones/Gem10", "textures/sprites/gemStones/Gem10", "textures/sprites/gemStones/Gem10", "textures/sprites/gemStones/Gem10"}};

    private void LoadTexture(ContentManager contentManager, string filePath)
    {
        m_texture = contentManager.Load<Texture2D>(filePath);
    }

    /// <summary>
    /// Follows the same steps as MetalBlock.OnPlayerContact, but sets the cell's gem kind and
    /// spawns EnergyGem pickups.
    /// </summary>
    public override void OnPlayerContact(TreasureHero hero)
    {
        SaveStorage.World.cells[GetGridPosition().X][GetGridPosition().Y].SetGemKind(10);
        Point lworldcoord = CaveBankManager.CellToWorld(new Point(GetGridPosition().X, GetGridPosition().Y));
        lworldcoord.X += CaveBankManager.roomWidth / 2;
        lworldcoord.Y += CaveBankManager.roomWidth / 3;
        int l_nbpopitems = GameTuning.Rng.Next(4) + 2;
        for (int i = 0; i < l_nbpopitems; ++i)
        {
            int l_rnd = GameTuning.Rng.Next(81) + 10;
            hero.CurrentLevel().GetEffectManager().SpawnRandom(new EnergyGem(
                    new WeaponStats((byte)GetLayerIndex(), (byte)l_rnd)), new Vector2(lworldcoord.X, lworldcoord.Y), 0);
        }

        // Only layer index 9 also grants the achievement reward, and only after all the pickups
        // are spawned.
        if (GetLayerIndex() == 9) 
        {
            GameServices.GetAchievementManager().GrantLuckyExplorerReward();
        }
    }

    /// <summary>
    /// Same panel as the metal block, using the GemType name and the EnergyGem description at the
    /// layer index.
    /// </summary>
    public override IObjectDescription GetGenericDescription()
    {
        return new UiResources
        {
            TitleFont = GameplayScreen.ms_frontEndFont,
            TextFont = GameplayScreen.ms_frontEndTitleFont,
            BackgroundTexture = GameplayScreen.ms_frontEndBackTexture,
            ButtonATexture = GameplayScreen.ms_buttonA,
            ButtonBTexture = GameplayScreen.ms_buttonB,
            ButtonXTexture = GameplayScreen.ms_buttonX,
            ButtonYTexture = GameplayScreen.ms_buttonY,
            Title = ((GemType)GetLayerIndex()).ToString(),
            Description = EnergyGem.GetDescriptions()[GetLayerIndex()]
        };
    }

    public override Texture2D GetThumbnail() 
    { 
        return m_texture; 
    }

    public override Texture2D GetThumbnailBackground()
    { 
        return null; 
    }

    /// <summary>
    /// Returns the row for nTexture: four identical frames, so cycling through them shows a single
    /// still image.
    /// </summary>
    public override string[] GetFrameNames(int nTexture)
    {
        return GemStoneTextures[nTexture];
    }
}
