/*
 * Keeps one shared AudioInst and the two path tables it is built from, and turns game requests
 * into music calls on it that pick tracks by index. InitializeAudio must run first: it creates
 * Instance and hands it both tables, and every Play method goes through Instance, so calling one
 * earlier throws a NullReferenceException. Music is chosen only by position in musicPaths, so
 * reordering or inserting entries changes which tracks the random ranges and the last-track call
 * pick.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;


using Base;


public static class GameAudio
{
	/// <summary>
	/// Null until InitializeAudio runs; calling InitializeAudio again replaces it with a fresh
	/// AudioInst built from the same tables.
	/// </summary>
	public static AudioInst Instance;


	/// <summary>
	/// Callers refer to music by index into this array, which has 41 entries (indices 0 to 40). A
	/// path listed more than once takes more than one index, so it can be picked through any of
	/// them.
	/// </summary>
	static string[] musicPaths = new string[]
	{
		"audio/waves/musics/muzak",
		"audio/waves/musics/Y_a_du_courant",
		"audio/waves/musics/Ambiant01",
		"audio/waves/musics/Ambiant02",
		"audio/waves/musics/Ambiant03",
		"audio/waves/musics/Ambiant04",
		"audio/waves/musics/Ambiant05",
		"audio/waves/musics/Ambiant06",
		"audio/waves/musics/Ambiant07",
		"audio/waves/musics/Ambiant08",
		"audio/waves/musics/Ambiant09",
		"audio/waves/musics/PFM_7e",
		"audio/waves/musics/PFM_Bad_Area",
		"audio/waves/musics/PFM_Crystal_Cave",
		"audio/waves/musics/PFM_Underground_Lake",
		"audio/waves/musics/new01",
		"audio/waves/musics/Y_a_du_courant",
		"audio/waves/musics/Ambiant01",
		"audio/waves/musics/Ambiant02",
		"audio/waves/musics/Ambiant03",
		"audio/waves/musics/Ambiant04",
		"audio/waves/musics/Ambiant05",
		"audio/waves/musics/Ambiant06",
		"audio/waves/musics/Ambiant07",
		"audio/waves/musics/Ambiant08",
		"audio/waves/musics/Ambiant09",
		"audio/waves/musics/PFM_7e",
		"audio/waves/musics/PFM_Bad_Area",
		"audio/waves/musics/PFM_Crystal_Cave",
		"audio/waves/musics/PFM_Underground_Lake",
		"audio/waves/musics/new01",
		"audio/waves/musics/PFM_Sonata_without_moon",
		"audio/waves/musics/CasseNoisette_Harp",
		"audio/waves/musics/CasseNoisette_march",
		"audio/waves/musics/CasseNoisette_march_short",
		"audio/waves/musics/CasseNoisette02",
		"audio/waves/musics/FireBird02",
		"audio/waves/musics/SwanSpain",
		"audio/waves/musics/lazzagrazza",
		"audio/waves/musics/PFM_UnderMountain_King",
		"audio/waves/musics/B_Room_Base"
	};

	/// <summary>
	/// Passed to AudioInst.Initialize in this order along with the music table. Every entry passes
	/// 0 as its first argument except energyShower (250), dropObject (500) and forbidden (500).
	/// </summary>
	static DelaySoundName[] soundNames = new DelaySoundName[]
	{
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/gunShot01"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/gunShot02"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/gunShot03"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/gunShot04"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/gunReload"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/rico01"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/rico02"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/rico03"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/rico04"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/rico05"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/shotgunShot01"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/shotgunShot02"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/shotgunShot03"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/shotgunShot04"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/shotgunReload"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/rico01"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/rico02"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/rico03"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/rico04"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/rico05"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/machineGunShot01"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/machineGunShot02"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/machineGunShot03"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/machineGunShot04"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/machineGunReload"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/rico01"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/rico02"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/rico03"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/rico04"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/rico05"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/bazookaShot01"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/bazookaShot02"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/bazookaShot03"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/bazookaShot04"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/bazookaReload"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/bazookaBlast"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/blockCanonDestroyShot01"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/blockCanonDestroyShot02"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/blockCanonDestroyShot03"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/blockCanonDestroyShot04"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/blockCanonBuildShot01"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/blockCanonBuildShot02"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/blockCanonBuildShot03"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/blockCanonBuildShot04"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/blockCanonReload"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/getObject"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/heroJump"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/heroJumpLast"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/heroHurt01"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/heroHurt02"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/heroHurt03"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/heroHurt04"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/npcDeath"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/heroDeath"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/ToggleHeroEquipment"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/drill"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/teleport"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/computer"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/save"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/shop"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/shopOpen"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/buy"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/safeOpen"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/recycleGem"),
		new DelaySoundName(250, "audio/waves/sounds/treasureHunt/energyShower"),
		new DelaySoundName(500, "audio/waves/sounds/treasureHunt/dropObject"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/grabObject"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/grabPuzzlePiece"),
		new DelaySoundName(500, "audio/waves/sounds/treasureHunt/forbidden"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/changeCurrentWeapon"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/openChest"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/buildBlock"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/destroyBlock"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/openHelp"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/openTip"),
		new DelaySoundName(0, "audio/waves/sounds/treasureHunt/commitSuicide")
	};

	/// <summary>
	/// Must be called, with the content manager the audio assets load from, before any Play method
	/// below.
	/// </summary>
	public static void InitializeAudio(ContentManager ctnt)
	{
		Instance = new AudioInst();
		Instance.Initialize(ctnt, musicPaths, soundNames);
	}

	/// <summary>
	/// Covers the whole table: with 41 paths the bounds passed are 0 and 40, so appending a track
	/// widens the range automatically.
	/// </summary>
	public static void PlayRandomMusic()
	{
		GameAudio.Instance.CheckPlayRandomMusics(0, GameAudio.musicPaths.Length - 1);
	}

	/// <summary>
	/// Fixed bounds: indices 2 through 10 currently hold the Ambiant01 to Ambiant09 paths, so
	/// inserting entries before index 11 shifts what this range selects.
	/// </summary>
	public static void PlayRandomAmbient()
	{
		GameAudio.Instance.CheckPlayRandomMusics(2, 10);
	}

	/// <summary>
	/// Plays whatever sits at the final index, currently the B_Room_Base path; appending a new
	/// track changes what this plays.
	/// </summary>
	public static void PlayLastTrack()
	{
		GameAudio.Instance.PlayMusic(GameAudio.musicPaths.Length - 1);
	}
}
