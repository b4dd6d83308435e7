/*
 * Menu entry that flips the saved full-screen option on each selection and saves it at once. Its
 * label names the current mode and adds a restart line once the mode no longer matches the one
 * read at construction.
 */
using Base;
using TreasureHunt;
using Microsoft.Xna.Framework.Graphics;

public sealed class DisplayModeMenuEntry : MenuEntryText
{
	private ScreenMode initialMode;

	public DisplayModeMenuEntry(SpriteFont font, int entryId) : base(BuildText(true), font, entryId)
	{
		base.Selected += this.OnSelected;
		// Baseline for that check: toggling twice returns to this mode, and the restart line then
		// disappears.
		this.initialMode = ((!SaveStorage.TreasureHuntData.Options.FullScreen) ? ScreenMode.Windowed : ScreenMode.FullScreen);
	}

	private static string BuildText(bool isInitialMode)
	{
		string str = (!isInitialMode) ? "\n（必须重启游戏）" : string.Empty;
		return "显示模式为\n" + DisplayModeMenuEntry.GetDisplayMode() + str;
	}

	private void OnSelected(object sender, PlayerIndexEventArgs e)
	{
		if (DisplayModeMenuEntry.GetDisplayMode() == ScreenMode.Windowed)
		{
			DisplayModeMenuEntry.SetDisplayMode(ScreenMode.FullScreen);
		}
		else
		{
			DisplayModeMenuEntry.SetDisplayMode(ScreenMode.Windowed);
		}
		base.Text = DisplayModeMenuEntry.BuildText(DisplayModeMenuEntry.GetDisplayMode() == this.initialMode);
	}

	public static ScreenMode GetDisplayMode()
	{
		if (!SaveStorage.TreasureHuntData.Options.FullScreen)
		{
			return ScreenMode.Windowed;
		}
		return ScreenMode.FullScreen;
	}

	public static void SetDisplayMode(ScreenMode mode)
	{
		// Stores the flag and persists straight away, so the change survives even without
		// restarting now.
		SaveStorage.TreasureHuntData.Options.FullScreen = (ScreenMode.FullScreen == mode);
		SaveStorage.SaveVolume();
	}
}
