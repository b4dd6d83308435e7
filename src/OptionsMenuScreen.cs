/*
 * Builds the options menu from four entries in fixed order: music, controls, display mode and
 * tutorial toggle. Only the controls entry is wired here, and selecting it pushes a keyboard
 * controls screen for the selecting player.
 */
using System;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

internal sealed class OptionsMenuScreen : MenuScreen
{
  private MusicMenuEntry musicEntry;
  private DisplayModeMenuEntry displayModeEntry;
  private TutorialToggleEntry tutorialEntry;

  public OptionsMenuScreen(IMenuEntriesLayouter layouter)
    : base(layouter)
  {
  }

  public override void LoadContent()
  {
    base.LoadContent();
    // Each entry gets the same font asset and the same value 22.
    this.musicEntry = new MusicMenuEntry(this.Content.Load<SpriteFont>("TreasureHuntFONT_50"), 22);
    this.MenuEntries.Add(this.musicEntry);
    MenuEntryText menuEntryText = new MenuEntryText("控制", this.Content.Load<SpriteFont>("TreasureHuntFONT_50"), 22);
    menuEntryText.Selected += new EventHandler<PlayerIndexEventArgs>(this.OnControlsSelected);
    this.MenuEntries.Add(menuEntryText);
    this.displayModeEntry = new DisplayModeMenuEntry(this.Content.Load<SpriteFont>("TreasureHuntFONT_50"), 22);
    this.MenuEntries.Add(this.displayModeEntry);
    this.tutorialEntry = new TutorialToggleEntry(this.Content.Load<SpriteFont>("TreasureHuntFONT_50"), 22);
    this.MenuEntries.Add(this.tutorialEntry);
  }

  private void OnControlsSelected(object sender, PlayerIndexEventArgs e)
  {
    // The pushed screen is laid out as a single column, and the player index is passed on so that
    // player controls it.
    GridMenuLayouter gridMenuLayouter = new GridMenuLayouter(1, 180, 180, LayoutConstants.OkPopup1);
    this.ScreenManager.AddScreen(new KeyboardControlsScreen(gridMenuLayouter), new PlayerIndex?(e.PlayerIndex));
  }
}
