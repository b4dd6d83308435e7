/*
 * A menu entry that flips the saved tutorial-at-start option each time it is chosen, saves the
 * progression at once, and rebuilds its own label from the new value.
 */
using Base;
using Microsoft.Xna.Framework.Graphics;

public sealed class TutorialToggleEntry : MenuEntryText
{
    public TutorialToggleEntry(SpriteFont font, int entryId) : base(TutorialToggleEntry.BuildText(), font, entryId)
    {
        base.Selected += this.OnSelected;
    }

    private static string BuildText()
    {
        // The label ends in On or Off, with no space before it.
        return "开始时的教程" + (SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart ? "On" : "Off");
    }

    private void OnSelected(object sender, PlayerIndexEventArgs e)
    {
        SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart = !SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart;
        SaveStorage.SaveProgression();
        base.Text = TutorialToggleEntry.BuildText();
    }
}
