/// <summary>
/// Streaming bank for one world cell. It creates that cell's objects at construction according to
/// the cell kind, and kinds other than the two handled add no objects. It enables the cell in the
/// world entity registry on Load, disables it on Unload, and asks to be unloaded once the cell's
/// bounds leave the bank manager's region.
/// </summary>
public sealed class PlatformLayer : LevelObjectBank
{
	private EntityRegistry registry;
	private CellInfo cellInfo;
	public PlatformLayer(CaveBankManager bankManager, CellInfo cell) : base(bankManager)
	{
		// The registry is captured once at construction, so Load and Unload act on the world that
		// was present then.
		this.registry = SaveStorage.World.entities;
		this.cellInfo = cell;
		this.BuildLayerObjects();
	}
	private void BuildLayerObjects()
	{
		PlatformKind kind = this.cellInfo.Kind;
		switch (kind)
		{
		case PlatformKind.BASE_FIRESTORM_0:
		{
			int num = 16;
			float num2 = 0f;
			// Sixteen traps are spaced evenly around the pivot: trap i starts at angle i times
			// 2π/16, so trap 4 starts at π/2.
			for (int i = 0; i < num; i++)
			{
				CircularTrap trap = (CircularTrap)GetPool().GetLockObject(128);
				// Each trap copies the cell's motion parameters, which requires the cell info to
				// be a CircularMotionEntity for this kind.
				PlatformBaseDataTypes.CircularPositionUpdaterParams circularPositionUpdaterParams = new PlatformBaseDataTypes.CircularPositionUpdaterParams(((CircularMotionEntity)this.cellInfo).motionParams);
				circularPositionUpdaterParams.StartAngle = (float)i * 2f * 3.14159274f / (float)num;
				// The radius from the first copy is saved before any trap changes it, so the
				// alternating radii below stay anchored to the cell's original value.
				if (i == 0)
				{
					num2 = circularPositionUpdaterParams.DistanceToParentPivot;
				}
				// Even traps use the rotated type at the base radius; odd traps use the default
				// type two room widths further out.
				circularPositionUpdaterParams.CircularPlatformType = ((i % 2 == 0) ? PlatformBaseDataTypes.ECircularPlatformType.ROTATED_90_1 : default(PlatformBaseDataTypes.ECircularPlatformType));
				circularPositionUpdaterParams.DistanceToParentPivot = ((i % 2 == 0) ? num2 : (num2 + 2f * (float)CaveBankManager.roomWidth));
				((PlatformBase.CircularPositionUpdater)trap.PositionUpdater).Set(circularPositionUpdaterParams);
				trap.Parent = GameObjectPools.PrimaryMovable;
				trap.SetDamageLevel(0);
				base.LayerObjectsList.Add(trap);
			}
			break;
		}
		case PlatformKind.FIREDRAGON_E_1:
		{
			ChaserGroupSet chasers = (ChaserGroupSet)GetPool().GetLockObject(182);
			chasers.SetParent(GameObjectPools.SecondaryMovable);
			base.LayerObjectsList.Add(chasers);
			// Depth is sampled at the secondary movable's position and 3000 units to its right,
			// and the larger of the two depths sets both the damage level and the index.
			Microsoft.Xna.Framework.Point worldPosition = GameObjectPools.SecondaryMovable.WorldPosition;
			ushort num3 = CaveBankManager.GetDepthAt(worldPosition);
			ushort num4 = CaveBankManager.GetDepthAt(new Microsoft.Xna.Framework.Point(worldPosition.X + 3000, worldPosition.Y));
			ushort num5 = (num3 > num4) ? num3 : num4;
			chasers.SetDamageLevel((int)num5);
			chasers.SetIndex((int)num5);
			break;
		}
		}
	}
	public override bool IsBankToUnload()
	{
		// The cast requires the bank manager to be a CaveBankManager.
		return ((CaveBankManager)this.CurrentBankManager).IsRectOutsideRegion(this.GetBounds());
	}
	public override void Unload()
	{
		base.Unload();
		this.registry.Disable(this.cellInfo);
	}
	public override void Load()
	{
		base.Load();
		this.registry.Enable(this.cellInfo);
	}
	public Microsoft.Xna.Framework.Rectangle GetBounds()
	{
		return this.cellInfo.Bounds;
	}
}
