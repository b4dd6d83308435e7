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
	private static void OpenChest(ChestActor chest, TreasureHero hero)
	{
		SaveStorage.gclass59_0.gstruct12_0[chest.GetTilePosition().X][chest.GetTilePosition().Y].method_15((byte)(13 + (byte)chest.GetChestKind()));
		Microsoft.Xna.Framework.Point point = CaveBankManager.CellToWorld(chest.GetTilePosition());
		point.X += CaveBankManager.roomWidth / 2;
		point.Y += CaveBankManager.roomWidth / 3;
		chest.GetEntityPool().Draw(hero.CurrentLevel().GetEffectManager(), new Microsoft.Xna.Framework.Vector2((float)point.X, (float)point.Y), 0);
		chest.SetOpen(true);
		GameAudio.Instance.PlaySoundEffect(70);
		if (chest.GetChestKind() >= GEnum16.SHRINES_0 && chest.GetChestKind() <= GEnum16.SHRINES_2)
		{
			hero.SetGemCount(hero.GemCount() + 1);
		}
	}
}
