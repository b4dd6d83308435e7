/*
 * Menu entry that passes AchievementEntry.ShowResetConfirmation to its base as a MenuAction; the
 * static selected index carries the chosen achievement from AchievementEntry.CreateMenu to the
 * accept handler.
 */
using PlatformBase;
using Base;

public sealed class ResetAchievementsMenu : MenuEntry
{
    private static int selectedIndex;

    public ResetAchievementsMenu(DynamicMenuManager a_dynamicMenuManager, string a_name, MenuAction a_action)
        : base(a_dynamicMenuManager, a_name, "重置成就", a_action, new MenuAction(AchievementEntry.ShowResetConfirmation))
    {
    }

    public static int GetSelectedIndex()
    {
        return selectedIndex;
    }

    public static void SetSelectedIndex(int a_index)
    {
        selectedIndex = a_index;
    }
}
