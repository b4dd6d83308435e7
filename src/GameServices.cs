/*
 * Holds the game's shared services in static fields. Initialize creates each one from the screen
 * manager, graphics device and content manager, so every getter returns null until Initialize has
 * run. The current list control is the only field changed afterwards: AchievementsScreen registers
 * its scroller through SetCurrentControl, and AchievementEntry's reset handler refreshes it. Go by
 * the return types, since GetScreenService returns the RewardsMessageManager and GetCoreService
 * returns the name filter.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using PlatformBase;
using Base;

public static class GameServices
{
    static ContentManager m_content;

    static TreasureHuntRewardsManager m_rewardsManager;

    static RewardsMessageManager m_rewardsMessageManager;

    static CharacterTextureBuilder m_characterTextureBuilder;

    static WeaponTextureBuilder m_weaponTextureBuilder;

    static DynamicMenuManager m_dynamicMenuManager;
    static InputButtonIcons m_inputIcons;

    static RewardListControl m_currentControl;

    static TextureCache m_textureCache;
    static NameCharacterFilter m_nameFilter;

    public static void Initialize(ScreenManager bigS, GraphicsDevice graphicsDevice, ContentManager content)
    {
        m_nameFilter = new NameCharacterFilter();

        m_content = content;
        m_rewardsManager = new TreasureHuntRewardsManager();
        m_rewardsManager.Initialize(bigS, content);
        m_rewardsMessageManager = new RewardsMessageManager();
        m_rewardsMessageManager.Initialize(bigS, content);
        m_characterTextureBuilder = new CharacterTextureBuilder(graphicsDevice, content);
        m_weaponTextureBuilder = new WeaponTextureBuilder(graphicsDevice, content);
        m_dynamicMenuManager = new DynamicMenuManager(graphicsDevice, bigS, content);
        m_inputIcons = new InputButtonIcons();
        // Cleared on each Initialize; SetCurrentControl has to be called again before
        // GetCurrentControl returns a control.
        m_currentControl = null;

        m_textureCache = new TextureCache(content, 10);
    }
    public static ContentManager GetContent()
    {
        return m_content;
    }
    public static TreasureHuntRewardsManager GetAchievementManager()
    {
        return m_rewardsManager;
    }

    public static RewardsMessageManager GetScreenService()
    {
        return m_rewardsMessageManager;
    }

    public static CharacterTextureBuilder GetRenderService()
    {
        return m_characterTextureBuilder;
    }

    public static WeaponTextureBuilder GetSpriteService()
    {
        return m_weaponTextureBuilder;
    }

    public static DynamicMenuManager GetDynamicMenuManager()
    {
        return m_dynamicMenuManager;
    }

    public static InputButtonIcons GetInputIcons()
    {
        return m_inputIcons;
    }

    public static RewardListControl GetCurrentControl()
    {
        return m_currentControl;
    }
    public static void SetCurrentControl(RewardListControl a_control)
    {
        m_currentControl = a_control;
    }

    public static TextureCache GetTextureCache()
    {
        return m_textureCache;
    }

    public static NameCharacterFilter GetCoreService()
    {
        return m_nameFilter;
    }
}
