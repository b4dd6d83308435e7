/*
 * Describes one achievement slot in the achievements list. The slot index stored by SetAmount
 * selects the name, the description, the pair of thumbnails and the reset menu from parallel
 * 20-entry tables. Whether the achievement counts as done comes from the rewards manager's
 * ms_rewardsArray at that same index. CreateMenu records the index in ResetAchievementsMenu's
 * static selection, and the reset entry's action opens a confirmation; accepting it resets that
 * stored index and refreshes the current list control. Fonts and textures come from static fields
 * on AchievementsScreen, which must be loaded before descriptions are built.
 */
using System;
using PlatformBase;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Base;
using Microsoft.Xna;
using Microsoft.Xna.Framework.Content;

/// <summary>
/// As a value type, default(AchievementEntry) has rewardId 0 while the constructor sets -1, and
/// each copy carries its own index, so SetAmount on one copy is not seen by another.
/// </summary>
public struct AchievementEntry : IPlaceable, IDescriptible, IDescriptibleBase
{
    public AchievementEntry(AchievementIndex a_achid)
    {
        m_achid = a_achid;
        // -1 means no slot has been chosen yet; every table lookup indexes with this value, so
        // SetAmount must store 0..19 before GetLabel, GetThumbnail, DrawSpecificDetails or
        // CreateMenu run, or the array access throws IndexOutOfRangeException.
        rewardId = -1;
    }
    private AchievementIndex m_achid;
    private int rewardId;
    public IObjectDescription GetGenericDescription()
    {
        // Builds a new bundle on each call from AchievementsScreen's static fonts and textures,
        // which are null until AchievementsScreen.LoadSharedContent has run; only the A button
        // texture is loaded here, from the current input device's path.
        UiResources a_desc = new UiResources();

        a_desc.TextFont = AchievementsScreen.infoTitleFont;
        a_desc.TitleFont = AchievementsScreen.infoFont;
        a_desc.BackgroundTexture = AchievementsScreen.infoBackgroundTexture;
        a_desc.ButtonATexture = GameServices.GetContent().Load<Texture2D>(GameServices.GetInputIcons().GetButtonTexturePath(TextureKey.ButtonA));
        a_desc.ButtonBTexture = AchievementsScreen.black32x32;
        a_desc.ButtonXTexture = AchievementsScreen.memButtonTexture;
        a_desc.ButtonYTexture = AchievementsScreen.memBackgroundTexture;

        return a_desc;
    }
    public Texture2D GetThumbnail()
    {
        // Picks the art by the same index from two parallel path arrays; for example, index 3 when
        // done loads the fourth entry of hardCodedThumbPaths, otherwise the fourth of
        // hardCodedThumbNotAchievedPaths.
        if (GameServices.GetAchievementManager().ms_rewardsArray[GetAmount()].IsDone())
            return GameServices.GetContent().Load<Texture2D>(hardCodedThumbPaths[GetAmount()]);
        else
            return GameServices.GetContent().Load<Texture2D>(hardCodedThumbNotAchievedPaths[GetAmount()]);
    }
    public Texture2D GetThumbnailBackground()
    {
        return null;
    }
    public int GetLayer()
    {
        return 0;
    }
    const int leftXPad = 150;

    /// <summary>
    /// Built when the struct's static fields are initialised, so it captures whatever
    /// GameServices.GetDynamicMenuManager returns at that moment; GameServices.Initialize has to
    /// run before this type is first used.
    /// </summary>
    public static ResetAchievementsMenu REWARD2 = new ResetAchievementsMenu(
    GameServices.GetDynamicMenuManager(), null, null);

    /// <summary>
    /// Twenty references to the single REWARD2 instance, one per index, so every achievement
    /// returns the same menu object and any change made to it is seen by all.
    /// </summary>
    public static ResetAchievementsMenu[] hardCodedReward = new ResetAchievementsMenu[]
    {
        REWARD2,REWARD2,
        REWARD2,REWARD2,            
        REWARD2,REWARD2,            
        REWARD2,REWARD2,
        REWARD2,REWARD2,            
        REWARD2,REWARD2,            
        REWARD2,REWARD2,
        REWARD2,REWARD2,           
        REWARD2,REWARD2,           
        REWARD2,REWARD2
    };

    /// <summary>
    /// Indexed by slot; must keep the same length and order as the description, thumbnail and
    /// reward arrays.
    /// </summary>
    static string[] hardCodedNames = 
    {
        "勒罗伊·詹金斯！",
        "百万富翁",
        "救援",
        "珠宝商",
        "军火商",
        "杀人狂",            
        "枪手",
        "散弹枪高手",
        "阿尔·卡彭",
        "士兵",
        "你无处不在",
        "矿井技艺",       
        "钻石",
        "阻击手",
        "虎之眼",
        "寻宝猎人",
        "好吧，那很高",
        "普通模式通关",
        "硬核模式通关",
        "铁人模式通关"
    };

    static string[] hardCodedDescriptions = 
    {  
        "一分钟之内杀掉10个人类角色",
        "积累1.000.000$",
        "出售金属积累250.000$",
        "出售宝石积累500.000$",
        "出售武器积累250.000$",
        "杀掉2000名敌人",
        "用手枪杀掉500名敌人",
        "用散弹枪杀掉500名敌人",
        "用机枪杀掉500名敌人",
        "用火箭炮杀掉500名敌人",
        "激活300个传送门",
        "装备爬行盔",
        "在矿井中找到一颗钻石",
        "不受伤并\n用弹药 \n打击人类角色20次",
        "不浪费任何子弹\n并连续打击\n观察者（飞眼）20次",
        "打开所有能取得的 \n大型红色箱子",
        "坠落而死",
        "在普通模式下完成游戏",
        "在硬核模式下完成游戏",
        "在铁人模式下完成游戏",
    };        

    static string[] hardCodedThumbNotAchievedPaths = 
    {
        "Textures/Frontend/Achievements/NotAchieved/Thumb_Leeeeroy_NotAchieved",
        "Textures/Frontend/Achievements/NotAchieved/Thumb_GetRich100000_NotAchieved",
        "Textures/Frontend/Achievements/NotAchieved/Thumb_GetRichMetal30000_NotAchieved",            
        "Textures/Frontend/Achievements/NotAchieved/Thumb_GetRichGem20000_NotAchieved",            
        "Textures/Frontend/Achievements/NotAchieved/Thumb_GetRichWeapon10000_NotAchieved",            
        "Textures/Frontend/Achievements/NotAchieved/Thumb_Kill500_NotAchieved",
        "Textures/Frontend/Achievements/NotAchieved/Thumb_KillPistol100_NotAchieved",
        "Textures/Frontend/Achievements/NotAchieved/Thumb_KillShotgun100_NotAchieved",
        "Textures/Frontend/Achievements/NotAchieved/Thumb_KillMachinegun100_NotAchieved",
        "Textures/Frontend/Achievements/NotAchieved/Thumb_KillBazooka100_NotAchieved",
        "Textures/Frontend/Achievements/NotAchieved/Thumb_Everywhere_NotAchieved",
        "Textures/Frontend/Achievements/NotAchieved/Thumb_CreeperHat_NotAchieved",
        "Textures/Frontend/Achievements/NotAchieved/Thumb_LuckyExplorer_NotAchieved",
        "Textures/Frontend/Achievements/NotAchieved/Thumb_PistolSniper_NotAchieved",
        "Textures/Frontend/Achievements/NotAchieved/Thumb_EyeOfTheTiger_NotAchieved",
        "Textures/Frontend/Achievements/NotAchieved/Thumb_TreasureHunter_NotAchieved",
        "Textures/Frontend/Achievements/NotAchieved/Thumb_High_NotAchieved",
        "Textures/Frontend/Achievements/NotAchieved/Thumb_EndNormal_NotAchieved",
        "Textures/Frontend/Achievements/NotAchieved/Thumb_EndHardcore_NotAchieved",
        "Textures/Frontend/Achievements/NotAchieved/Thumb_EndIronman_NotAchieved"
    };

    static string[] hardCodedThumbPaths = 
    {
        "Textures/Frontend/Achievements/Achieved/Thumb_Leeeeroy_Achieved",
        "Textures/Frontend/Achievements/Achieved/Thumb_GetRich100000_Achieved",
        "Textures/Frontend/Achievements/Achieved/Thumb_GetRichMetal30000_Achieved",            
        "Textures/Frontend/Achievements/Achieved/Thumb_GetRichGem20000_Achieved",            
        "Textures/Frontend/Achievements/Achieved/Thumb_GetRichWeapon10000_Achieved",            
        "Textures/Frontend/Achievements/Achieved/Thumb_Kill500_Achieved",
        "Textures/Frontend/Achievements/Achieved/Thumb_KillPistol100_Achieved",
        "Textures/Frontend/Achievements/Achieved/Thumb_KillShotgun100_Achieved",
        "Textures/Frontend/Achievements/Achieved/Thumb_KillMachinegun100_Achieved",
        "Textures/Frontend/Achievements/Achieved/Thumb_KillBazooka100_Achieved",
        "Textures/Frontend/Achievements/Achieved/Thumb_Everywhere_Achieved",
        "Textures/Frontend/Achievements/Achieved/Thumb_CreeperHat_Achieved",
        "Textures/Frontend/Achievements/Achieved/Thumb_LuckyExplorer_Achieved",
        "Textures/Frontend/Achievements/Achieved/Thumb_PistolSniper_Achieved",
        "Textures/Frontend/Achievements/Achieved/Thumb_EyeOfTheTiger_Achieved",
        "Textures/Frontend/Achievements/Achieved/Thumb_TreasureHunter_Achieved",
        "Textures/Frontend/Achievements/Achieved/Thumb_High_Achieved",
         "Textures/Frontend/Achievements/Achieved/Thumb_EndNormal_Achieved",
         "Textures/Frontend/Achievements/Achieved/Thumb_EndHardcore_Achieved",
         "Textures/Frontend/Achievements/Achieved/Thumb_EndIronman_Achieved"
    };

    /// <summary>
    /// Draws the description 150 px right of a_pos. Only if the achievement is done and SaveStorage
    /// holds a nonzero code does it move a_pos down 90 and draw the code. Because a_pos is passed
    /// by ref, the caller sees that advance: starting from (100, 200), the description lands at
    /// (250, 200), the code at (250, 290), and a_pos.Y ends at 290. With no code, a_pos.Y stays at
    /// 200.
    /// </summary>
    public void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont)
    {
        const int off = 90;

        a_pos.Y += 00;
        a_spriteBatch.DrawString(a_spriteFont,
            hardCodedDescriptions[GetAmount()],
            new Vector2(a_pos.X + leftXPad, a_pos.Y),
             Color.White, 0, Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0.0f);
        if (GameServices.GetAchievementManager().ms_rewardsArray[GetAmount()].IsDone() &&
            SaveStorage.GetAchievementCode(GetAmount()) != 0)
        {
            a_pos.Y += off;
            a_spriteBatch.DrawString(a_spriteFont, "编码： " + SaveStorage.GetAchievementCode(GetAmount()),
                new Vector2(a_pos.X + leftXPad, a_pos.Y),
                 Color.White, 0, Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0.0f);
        }
    }

    /// <summary>
    /// Ignores its arguments; because the returned menu is shared by every index, the index is
    /// written to ResetAchievementsMenu's static slot so the reset handler knows which achievement
    /// to clear.
    /// </summary>
    public DynamicMenu CreateMenu(TreasureHero a_hero, MenuKind a_kind, MenuKind a_otherKind)
    {
        int achId = GetAmount();
        ResetAchievementsMenu curr = hardCodedReward[achId];
        ResetAchievementsMenu.SetSelectedIndex(achId);
        return curr;
    }

    /// <summary>
    /// Its signature matches MenuAction so ResetAchievementsMenu can use it as its entry action;
    /// the arguments go unused, and the target achievement is read only when the user accepts.
    /// </summary>
    public static void ShowResetConfirmation(PlayerIndex? a_controllingPlayer, IDescriptible a_object, HeroBase a_parent)
    {
        MessageMenuScreen confirmTransmutationMessageBox = new MessageMenuScreen(
                    "你确定要重置成就？ ？", "TreasureHuntFONT_100");
        confirmTransmutationMessageBox.Accepted += new EventHandler<PlayerIndexEventArgs>(OnResetAccepted);
        GameServices.GetDynamicMenuManager().ScreenManager.AddScreen(confirmTransmutationMessageBox, a_controllingPlayer);
    }

    public static void OnResetAccepted(object sender, PlayerIndexEventArgs e)
    {
        // Resets whichever index CreateMenu recorded last, then refreshes the list control that
        // AchievementsScreen registered through GameServices.SetCurrentControl.
        SaveStorage.ResetAchievement(ResetAchievementsMenu.GetSelectedIndex());
        GameServices.GetCurrentControl().Refresh();
    }

    public AchievementIndex GetState()
    {
        return m_achid;
    }
    public void SetState(AchievementIndex a_achid)
    {
        m_achid = a_achid;
    }

    #region IPlaceable Members

    public void SetAmount(int a_id)
    {
        this.rewardId = a_id;
    }

    public int GetAmount()
    {
        return rewardId;
    }

    public Texture2D GetIcon()
    {
        return null;
    }

    public Texture2D GetImage()
    {
        return null;
    }

    public string GetLabel()
    {
        return hardCodedNames[GetAmount()];
    }

    public int GetLevel()
    {
        return 0;
    }

    public int GetCost()
    {
        return 0;
    }

    #endregion
}
