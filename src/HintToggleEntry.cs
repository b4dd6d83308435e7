/*
 * A menu text entry whose label reports whether tutorial hints are displayed, partially displayed
 * or not displayed. Selecting it toggles the hints on the hero. The label is then rebuilt from the
 * hero's new tutorial states.
 */
using Base;
using PlatformBase;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public sealed class HintToggleEntry : MenuEntryText
{
    public static string DisplayedText = "displayed";

    public static string NotDisplayedText = "not displayed";

    public static string PartiallyDisplayedText = "partially displayed";

    private TreasureHero hero;

    public HintToggleEntry(SpriteFont font, int size, TreasureHero hero) : base(HintToggleEntry.BuildText(hero), font, size)
    {
        this.hero = hero;
        base.Selected += this.OnSelected;
    }

    /// <summary>
    /// Maps the progress computed from the hero's tutorial states to a label suffix. A progress
    /// value other than On, Both or Never leaves the suffix empty, so the label is the prefix
    /// alone.
    /// </summary>
    private static string BuildText(TreasureHero hero)
    {
        string text = string.Empty;
        TutorialProgress progress = HelpScreen.GetTutorialProgress(hero.TutorialStates());
        switch (progress)
        {
            case TutorialProgress.On:
                text = HintToggleEntry.DisplayedText;
                break;
            case TutorialProgress.Both:
                text = HintToggleEntry.PartiallyDisplayedText;
                break;
            case TutorialProgress.Never:
                text = HintToggleEntry.NotDisplayedText;
                break;
        }
        return "提示" + text;
    }

    /// <summary>
    /// When hints are fully off (Never), this sets the tutorial flags. In any other state,
    /// including partial, it marks the tutorials seen. It then refreshes the label to match the new
    /// state.
    /// </summary>
    private void OnSelected(object sender, PlayerIndexEventArgs e)
    {
        TutorialProgress progress = HelpScreen.GetTutorialProgress(this.hero.TutorialStates());
        if (progress == TutorialProgress.Never)
        {
            this.hero.SetTutorialFlags();
        }
        else
        {
            this.hero.MarkTutorialsSeen();
        }
        base.Text = HintToggleEntry.BuildText(this.hero);
    }
}
