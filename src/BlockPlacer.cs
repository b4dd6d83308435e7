/*
 * Places blocks when a hero's placer bullet is released. The hit cell is found and stepped back
 * one cell against the bullet's motion. It is then overwritten with the bullet's block kind if the
 * cell's RoboDig part accepts that kind and the current hero is not standing there.
 */
using PlatformBase;
using TreasureHunt;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Base;

public sealed class BlockPlacer : Bullet2
{
	private BlockType blockKind;

	public BlockPlacer(ContentManager contentManager, BulletManager bulletManager) : base(contentManager, BlockSubtype.BlockPlacer, bulletManager, BulletKind.Hero)
	{
	}

	public BlockPlacer(ContentManager contentManager, Texture2D texture, Texture2D collisionTexture, Color[] colors, BulletManager bulletManager) : base(contentManager, BlockSubtype.BlockPlacer, texture, collisionTexture, colors, bulletManager, BulletKind.Hero)
	{
	}

	public override void Release(Collidable collidable)
	{
		Point worldPosition = ((Movable) collidable).WorldPosition;
		Point point = CaveBankManager.WorldToCell(new Point(worldPosition.X + CaveBankManager.roomWidth / 2, worldPosition.Y + CaveBankManager.roomWidth / 2));
		this.OffsetAgainstVelocity(ref point);
		if (!((TreasureHero) ((LevelBase) this.GetManager().GetLevel()).CurrentHero).IsOnTile(point))
		{
			int num = CaveBankManager.GetCellGrid()[point.X][point.Y].GetRoboDigPart();
			// A part other than 10 accepts only block type 112 plus the part, so part 3 takes type
			// 115; part 10 takes any type outside BuildDigger01 to BuildDigger10. Only the first
			// case resets HomeLevel.CompletionState.
			bool flag = num != 10 && this.GetBlockKind() == (BlockType)(112 + num);
			bool flag2 = num == 10 && (this.GetBlockKind() < BlockType.BuildDigger01 || this.GetBlockKind() > BlockType.BuildDigger10);
			if (flag || flag2)
			{
				MapMarker a_mapChange = new MapMarker(point, this.GetBlockKind());
				((GridBulletManager) this.GetManager()).ChangeCell(a_mapChange);
				GameAudio.Instance.PlaySoundEffect(71);
				if (flag)
				{
					HomeLevel.CompletionState = PendingAction.None;
				}
			}
		}
		// Runs whether or not a cell was changed.
		base.Release(collidable);
	}

	private void OffsetAgainstVelocity(ref Point cell)
	{
		Vector2 vector = ((MovingBodyUpdater) base.PositionUpdater).GetVelocity();
		// Speeds within 0.1 of zero leave that axis alone; the axes are checked independently, so
		// diagonal motion shifts both.
		if (vector.X > 0.1f)
		{
			cell.X--;
		}
		else if (vector.X < -0.1f)
		{
			cell.X++;
		}
		if (vector.Y > 0.1f)
		{
			cell.Y--;
		}
		if (vector.Y < -0.1f)
		{
			cell.Y++;
		}
	}

	public BlockType GetBlockKind()
	{
		return this.blockKind;
	}

	public void SetBlockKind(BlockType value)
	{
		this.blockKind = value;
	}
}
