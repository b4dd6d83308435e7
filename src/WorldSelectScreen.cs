/*
 * Offers two icon entries, one for local worlds and one for all worlds, each opening a difficulty
 * menu in the matching game mode. LoadContent picks the halo texture for the current input device,
 * builds both entries and wires their Selected events to handlers that push the new screen for the
 * selecting player.
 */
using System;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

internal sealed class WorldSelectScreen : MenuScreen
{
  public WorldSelectScreen(IMenuEntriesLayouter layouter)
    : base(layouter)
  {
  }

  public override void LoadContent()
  {
    base.LoadContent();
    string assetName = "textures/frontend/menuIconHaloControlsPAD";
    // Keyboard input swaps in the keyboard halo texture. The choice is made once at load, so
    // switching device later does not change it on this screen.
    if (InputState.ms_usingKeyboard)
      assetName = "textures/frontend/menuIconHaloControlsKB";
    MenuEntryIconWithText menuEntryIconWithText1 = new MenuEntryIconWithText(this.Content.Load<Texture2D>("textures/frontend/menuIcon_Local"), this.Content.Load<Texture2D>(assetName), "-矿井- 世界名字", this.Content.Load<SpriteFont>("TreasureHuntFONT_33"), LayoutConstants.OptionsHeading1);
    // Text shows only on the selected entry, in white.
    menuEntryIconWithText1.TextOnlyIfSelected = true;
    menuEntryIconWithText1.FontScale = 1f;
    menuEntryIconWithText1.SelectedColor = Color.White;
    MenuEntryIconWithText menuEntryIconWithText2 = new MenuEntryIconWithText(this.Content.Load<Texture2D>("textures/frontend/menuIcon_Online"), this.Content.Load<Texture2D>(assetName), "所有世界的名字", this.Content.Load<SpriteFont>("TreasureHuntFONT_33"), LayoutConstants.OptionsHeading1);
    menuEntryIconWithText2.TextOnlyIfSelected = true;
    menuEntryIconWithText2.FontScale = 1f;
    menuEntryIconWithText2.SelectedColor = Color.White;
    menuEntryIconWithText1.Selected += new EventHandler<PlayerIndexEventArgs>(this.OnLocalWorldSelected);
    menuEntryIconWithText2.Selected += new EventHandler<PlayerIndexEventArgs>(this.OnAllWorldsSelected);
    this.MenuEntries.Add(menuEntryIconWithText1);
    this.MenuEntries.Add(menuEntryIconWithText2);
  }

  private void OnLocalWorldSelected(object sender, PlayerIndexEventArgs e)
  {
    // Both handlers use the same one-column layout and differ only in the GameMode passed to the
    // difficulty screen.
    GridMenuLayouter gridMenuLayouter = new GridMenuLayouter(1, 220, LayoutConstants.DefaultRowSpacing, LayoutConstants.OkPopup2);
    this.ScreenManager.AddScreen(new DifficultyMenuScreen(GameMode.Local, gridMenuLayouter), new PlayerIndex?(e.PlayerIndex));
  }

  private void OnAllWorldsSelected(object sender, PlayerIndexEventArgs e)
  {
    GridMenuLayouter gridMenuLayouter = new GridMenuLayouter(1, 220, LayoutConstants.DefaultRowSpacing, LayoutConstants.OkPopup2);
    this.ScreenManager.AddScreen(new DifficultyMenuScreen(GameMode.Online, gridMenuLayouter), new PlayerIndex?(e.PlayerIndex));
  }
}
