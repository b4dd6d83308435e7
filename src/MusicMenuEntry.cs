/*
 * Menu entry that toggles music between off and on by setting the media player volume, then saves,
 * and relabels itself to show the new state.
 */
using Base;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using TreasureHunt;

public sealed class MusicMenuEntry : MenuEntryText
{
	public MusicMenuEntry(SpriteFont font, int entryId) : base(BuildText(), font, entryId)
	{
		base.Selected += this.OnSelected;
	}

	private static string BuildText()
	{
		return "音乐" + MusicMenuEntry.GetVolumeState();
	}

	private void OnSelected(object sender, PlayerIndexEventArgs e)
	{
		if (MusicMenuEntry.GetVolumeState() == VolumeStates.On)
		{
			MusicMenuEntry.SetVolumeState(VolumeStates.Off);
		}
		else
		{
			MusicMenuEntry.SetVolumeState(VolumeStates.On);
		}
		base.Text = MusicMenuEntry.BuildText();
	}

	public static VolumeStates GetVolumeState()
	{
		// Any volume from zero up to one millionth counts as off, absorbing float rounding near
		// zero.
		if (MediaPlayer.Volume >= 0f && MediaPlayer.Volume <= 1E-06f)
		{
			return VolumeStates.Off;
		}
		return VolumeStates.On;
	}

	public static void SetVolumeState(VolumeStates volumeState)
	{
		// Multiplies the recorded volume by the state's integer enum value.
		BaseAudio.SetMediaPlayerVolume((int)volumeState * BaseAudio.MediaPlayerVolumeRecord);
		SaveStorage.SaveVolume();
	}
}
