/*
 * Implements a collidable portal actor that is either the base's home gate or a gate placed out in
 * the world, and supplies the text and textures shown when the player inspects it. Both
 * constructors pass through init, which attaches a teleport trigger, stores the home flag and
 * picks a four-frame animation from that flag. The same flag later chooses the background, title
 * and help text in GetGenericDescription. Each portal can hold one linked portal, set and read
 * through SetLinkedPortal and GetLinkedPortal.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using CommunityExpress;

using PlatformBase;
using Base;

public sealed class TeleportPortal : SimpleCollisionActor, IDescriptible
{
    /// <summary>
    /// Passes the same Portal01 path as both texture and one-bit image; the animation that init
    /// installs then supplies the displayed frames.
    /// </summary>
    public TeleportPortal(ContentManager contentManager, ClusterSet clusterSet, TreasureHero levelManager, bool _isHomeGate)
        : base(contentManager, "textures/sprites/Home/Portal01", "textures/sprites/Home/Portal01", clusterSet, levelManager)
    {
        init(levelManager, contentManager, _isHomeGate);
    }

    public TeleportPortal(ContentManager contentManager, Texture2D texture, Texture2D oneBit, Color[] colourTable, ClusterSet clusterSet, TreasureHero levelManager, bool _isHomeGate)
        : base(contentManager, texture, oneBit, colourTable, clusterSet, levelManager)
    {
        init(levelManager, contentManager, _isHomeGate);
    }

    /// <summary>
    /// Stays null until SetLinkedPortal is called, so callers of GetLinkedPortal must handle null.
    /// </summary>
    private TeleportPortal m_transporterOrigin = null;
    
    private bool isHomeGate = false;

    public int GetLayer()
    {
        return this.Layer;
    }

    /// <summary>
    /// Static, so enabling the hint applies to every portal at once; nothing in this class sets it
    /// back to false.
    /// </summary>
    public static bool HintEnabled = false;

    public static void EnableHint()
    {
        HintEnabled = true;
    }

    /// <summary>
    /// One offset shared by all portals: 15 units along x and none along y.
    /// </summary>
    public static Vector2 playerPositionOffsetInFrontOfPortal = new Vector2(15, 0);

    private static string homePortalName = "家园传送门";

    private static string worldPortalName = "世界传送门";

    private static string HomePortalHelpText_atHome = "这是家园传送门。\n直接跳进去传送到\n冒险里程上吧！！\n";


    private static string HomePortalHelpText_acrossTheWorld = "它会把你送回\n基地的家园传送门。\n\n你可以使用基地 \n里的传送门电脑\n移动这个传送门的位置。";


    /// <summary>
    /// Core initialisation used in both constructors.
    /// </summary>
    private void init(TreasureHero levelManager, ContentManager contentManager, bool _isHomeGate)
    {
        CurrentContactTrigger = new TeleportTrigger(this, levelManager);

        // The flag must be stored before the frame list is chosen, because IsHomePortal reads it
        // on the next line.
        SetHomePortal(_isHomeGate);
        String[] frames;
        if (IsHomePortal())
        {
            frames = new String[] {
                    "textures/sprites/Home/HomePortal01"
					, "textures/sprites/Home/HomePortal02"
					, "textures/sprites/Home/HomePortal03"
					, "textures/sprites/Home/HomePortal04"
                    };
        }
        else
        {
            frames = new String[] {
                    "textures/sprites/Home/Portal01"
					, "textures/sprites/Home/Portal02"
					, "textures/sprites/Home/Portal03"
					, "textures/sprites/Home/Portal04"
                    };
        }
        // The frame count is taken from the array length, so adding or removing paths needs no
        // other change here.
        TextureUpdater = new LinearTextureUpdater(contentManager, frames, 100, (uint)frames.Length);

        // Shifts the sprite 20 units left and 20 units up relative to the actor position.
        Offset = new Point(-20, -20);
    }

    public IObjectDescription GetGenericDescription()
    {
        // UiResources is a value type filled field by field, then returned through the
        // IObjectDescription interface.
        UiResources description = default(UiResources);

        description.TitleFont = TreasureHunt.GameplayScreen.ms_frontEndFont;
        description.TextFont = TreasureHunt.GameplayScreen.ms_frontEndTitleFont;

        // Home portals get the verbose background, and the same flag picks the longer help text
        // further down.
        if (IsHomePortal())
        {
            description.BackgroundTexture = TreasureHunt.GameplayScreen.ms_frontEndBackVerboseTexture;
        }
        else
        {
            description.BackgroundTexture = TreasureHunt.GameplayScreen.ms_frontEndBackTexture;
        }

        description.ButtonATexture = TreasureHunt.GameplayScreen.ms_buttonA;
        description.ButtonBTexture = TreasureHunt.GameplayScreen.ms_buttonB;
        description.ButtonXTexture = TreasureHunt.GameplayScreen.ms_buttonX;
        description.ButtonYTexture = TreasureHunt.GameplayScreen.ms_buttonY;

        if (IsHomePortal())
        {
            description.Title = homePortalName;
            description.Description = HomePortalHelpText_atHome;
        }
        else
        {
            description.Title = worldPortalName;
            description.Description = HomePortalHelpText_acrossTheWorld;
        }


        return description;
    }

    public Texture2D GetThumbnail()
    {
        // Returns whichever animation frame is current at call time, so repeated calls can give
        // different textures.
        return TextureUpdater.GetTexture();
    }

    public Texture2D GetThumbnailBackground()
    {
        // Portals have no thumbnail background, so callers must accept null.
        return null;
    }

    /// <summary>
    /// Portals draw no extra details, so a_pos is returned unchanged.
    /// </summary>
    public void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont)
    {
    }

    public TeleportPortal GetLinkedPortal()
    {
        return m_transporterOrigin;
    }

    public void SetLinkedPortal(TeleportPortal transporterOrigin)
    {
        m_transporterOrigin = transporterOrigin;
    }

    public bool IsHomePortal()
    {
        return isHomeGate;
    }

    public void SetHomePortal(bool a_isHomeGate)
    {
        isHomeGate = a_isHomeGate;
    }


}
