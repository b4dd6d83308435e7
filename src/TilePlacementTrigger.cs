/// <summary>
/// Hero contact trigger that opens a chest once. Its condition holds only while the chest is
/// closed. Its action records the opened chest in the world cell data, spawns the chest's effect,
/// plays a sound and counts big chests.
/// </summary>
public sealed class TilePlacementTrigger : PlatformBase.HeroContactTrigger
{
	private sealed class PlacementState
	{
		public ChestActor chest;
		public TreasureHero hero;
		public bool IsNotDone()
		{
			return !this.chest.GetIsOpen();
		}

		public void RunPlacement()
		{
			TilePlacementTrigger.OpenChest(this.chest, this.hero);
		}
	}
	/// <summary>
	/// The state object is built first so its methods can be passed to the base constructor as the
	/// condition and action for the same chest and hero.
	/// </summary>
	public TilePlacementTrigger(ChestActor chest, TreasureHero hero) : this(new PlacementState { chest = chest, hero = hero })
	{
	}
	private TilePlacementTrigger(PlacementState state) : base(state.hero, state.IsNotDone, state.RunPlacement)
	{
	}
	private static void OpenChest(ChestActor chest, TreasureHero hero)
	{
		// The stored object code is 13 plus the chest kind, so the saved cell records which kind
		// of chest was opened.
		SaveStorage.World.cells[chest.GetTilePosition().X][chest.GetTilePosition().Y].SetObjectCode((byte)(13 + (byte)chest.GetChestKind()));
		Microsoft.Xna.Framework.Point point = CaveBankManager.CellToWorld(chest.GetTilePosition());
		// The effect appears half a room width to the right of and a third of a room width below
		// the cell's world origin.
		point.X += CaveBankManager.roomWidth / 2;
		point.Y += CaveBankManager.roomWidth / 3;
		chest.GetEntityPool().Draw(hero.CurrentLevel().GetEffectManager(), new Microsoft.Xna.Framework.Vector2((float)point.X, (float)point.Y), 0);
		// Once the chest is open, IsNotDone returns false, so the trigger's condition no longer
		// holds.
		chest.SetOpen(true);
		GameAudio.Instance.PlaySoundEffect(70);
		// Only kinds from Big through BigDiamond inclusive add to the hero's big-chest count.
		if (chest.GetChestKind() >= ChestActor.ChestKind.Big && chest.GetChestKind() <= ChestActor.ChestKind.BigDiamond)
		{
			hero.SetBigChestsOpened(hero.BigChestsOpened() + 1);
		}
	}
}
