/*
 * Turns one cell of the cave's tile grid into pooled game objects and tracks that cell's load
 * state. The constructor takes the grid from the bank manager, stores the cell point and runs
 * BuildObjects at once. BuildObjects walks every tile of the cell and creates, in order of
 * priority, a terrain platform, a placed object, a trap, or gems, metal blocks and monster spawns.
 * Traps go through PlaceEntity, which picks a Create method by trap code and then applies
 * stratum-based damage. Load and Unload mark and clear the same grid location.
 */
using Base;
using Microsoft.Xna.Framework;
using PlatformBase;
using PlatformBaseDataTypes;
using TreasureHunt;

public sealed class TileMapLayer : LevelObjectBank
{
    /// <summary>
    /// Grid from the manager's GetWorldLayout; here it is only used to mark and clear this bank's
    /// cell.
    /// </summary>
    private CellGrid cellGrid;

    /// <summary>
    /// Cell coordinates (not pixels) of this bank, fixed at construction and used by
    /// IsBankToUnload.
    /// </summary>
    private Point location;

    /// <summary>
    /// Objects are built inside the constructor, so the manager must already supply the world
    /// layout and the cell grid.
    /// </summary>
    public TileMapLayer(CaveBankManager bankManager, Point cellPoint, LevelContext levelContext) : base(bankManager)
    {
        this.cellGrid = ((CaveBankManager)base.CurrentBankManager).GetWorldLayout();
        this.location = cellPoint;
        this.BuildObjects(cellPoint);
    }

    /// <summary>
    /// Picks the pooled floor id for a terrain tile: values 66 to 80 inclusive give Floor01Orange,
    /// and any other value gives FloorHorisontal01; the caller sets the texture.
    /// </summary>
    private TileKind GetFloorKind(TileCell cell)
    {
        // The cast to byte keeps the low eight bits of the terrain value before the range test.
        if ((byte)((ulong)cell.GetTerrain()) >= 66 && (byte)((ulong)cell.GetTerrain()) <= 80)
        {
            return TileKind.Floor01Orange;
        }
        return TileKind.FloorHorisontal01;
    }

    /// <summary>
    /// Visits every tile of the cell, column by column. A rocket part is added independently of
    /// everything else; then exactly one branch applies: terrain, else an object code other than
    /// 54, else a trap code other than 58, else gems, metal and monsters.
    /// </summary>
    private void BuildObjects(Point cellPoint)
    {
        CaveBankManager manager = (CaveBankManager)base.CurrentBankManager;
        CellGrid.ToCellOrigin(cellPoint);
        Point tilePoint = Point.Zero;
        Vector2 localPosition = Vector2.Zero;
        // Tile x range of this cell: with a column count of 20 and cellPoint.X = 2, i runs from 40
        // to 59. j works the same way with the row count.
        for (int i = cellPoint.X * CellGrid.GetColumnCount(); i < (cellPoint.X + 1) * CellGrid.GetColumnCount(); i++)
        {
            for (int j = cellPoint.Y * CellGrid.GetRowCount(); j < (cellPoint.Y + 1) * CellGrid.GetRowCount(); j++)
            {
                TileCell cell = CaveBankManager.GetCellGrid()[i][j];
                // Both axes are reassigned on every pass because code 6 below may add StartOffset
                // to this shared vector.
                localPosition.X = (float)(i * manager.GetTileSize());
                localPosition.Y = (float)(j * manager.GetTileSize());
                // Part value 10 means no rocket part; other parts map to pool ids from 185 up, so
                // part 3 gives id 188.
                if ((int)cell.GetRoboDigPart() != 10)
                {
                    RocketDigger rocket = (RocketDigger)base.GetPool().GetLockObject(185 + (int)cell.GetRoboDigPart());
                    rocket.LocalPosition = localPosition;
                    base.LayerObjectsList.Add(rocket);
                }
                // Any non-zero terrain makes the tile a platform, and the tile's object, trap,
                // gem, metal and monster data are then ignored.
                if ((byte)((ulong)cell.GetTerrain()) != 0)
                {
                    TexturedPlatform platform = null;
                    if (cell.GetTerrain() == BlockType.ElectricBlock01)
                    {
                        platform = (AnimatedPlatform)base.GetPool().GetLockObject(15);
                        // Damage is one stratum above the tile's, capped at the last stratum: with
                        // 5 strata, stratum 2 gives 3 and stratum 4 stays 4.
                        int num = (int)((cell.GetStratum() < CaveBankManager.GetStratumCount() - 1) ? (cell.GetStratum() + 1u) : cell.GetStratum());
                        ((IContactDamage)platform).SetDamageLevel(num);
                        ((ITargeted)platform).SetIndex(cell.GetStratum());
                    }
                    else
                    {
                        // Plain floors take their texture from the terrain type and deal no
                        // damage.
                        TileKind lockObject = this.GetFloorKind(cell);
                        platform = (TexturedPlatform)base.GetPool().GetLockObject((int)lockObject);
                        ((Drawable)platform).PictureTex = base.GetPool().GetBlockTexture(cell.GetTerrain());
                        ((IContactDamage)platform).SetDamageLevel(0);
                    }
                    platform.LocalPosition = localPosition;
                    base.LayerObjectsList.Add(platform);
                }
                else if ((int)cell.GetObjectCode() != 54)
                {
                    // Code 52 places nothing. Codes 46 to 50 are handled entirely by
                    // TryPlaceHelpBlock, which returns true for them even when it adds no block.
                    if ((int)cell.GetObjectCode() != 52 && !this.TryPlaceHelpBlock(cell, localPosition))
                    {
                        // Codes 36 to 44 map to collected-item flags 0 to 8; when the flag is set,
                        // the code drops by 9 (36 becomes 27) before the checks below.
                        if ((int)cell.GetObjectCode() >= 36 && (int)cell.GetObjectCode() <= 44 && HomeLevel.GetCollectedItems()[(int)(cell.GetObjectCode() - 36)])
                        {
                            cell.SetObjectCode((byte)(cell.GetObjectCode() - 9));
                        }
                        // Codes 18 to 26 are placed only when the tile's stratum equals the active
                        // slot; every other code passes this test.
                        if ((int)cell.GetObjectCode() < 18 || (int)cell.GetObjectCode() > 26 || cell.GetStratum() == HomeLevel.GetActiveSlot())
                        {
                            // Code 6 is shifted by StartOffset only while the hero's help mode is
                            // 0.
                            if ((int)cell.GetObjectCode() == 6 && (int)base.GetHero().HelpMode() == 0)
                            {
                                localPosition += HomeLevel.StartOffset;
                            }
                            // Object pool ids are 66 plus the code, so code 7 gives id 73.
                            Movable movable = (Movable)base.GetPool().GetLockObject(66 + (int)cell.GetObjectCode());
                            movable.LocalPosition = localPosition;
                            // A safe box requires the current level to be a HomeLevel.
                            if ((int)cell.GetObjectCode() == 7)
                            {
                                ((SafeBox)movable).SetContents(((HomeLevel)((CaveBankManager)base.CurrentBankManager).CurrentLevel).GetSafeContents());
                            }
                            else if ((int)cell.GetObjectCode() >= 8 && (int)cell.GetObjectCode() <= 17)
                            {
                                ChestActor chest = (ChestActor)movable;
                                // Codes 13 to 17 give chests that are already open and spawn no
                                // rewards; codes 8 to 12 give closed chests that spawn rewards for
                                // the tile's stratum.
                                if ((int)cell.GetObjectCode() >= 13 && (int)cell.GetObjectCode() <= 17)
                                {
                                    chest.SetOpen(true);
                                }
                                else
                                {
                                    chest.SetOpen(false);
                                    int num = (int)((byte)cell.GetStratum());
                                    chest.SpawnRewards(num);
                                }
                                chest.SetTilePosition(new Point(i, j));
                            }
                            else if ((int)cell.GetObjectCode() >= 18 && (int)cell.GetObjectCode() <= 26)
                            {
                                ((TreasurePiece)movable).SetGridPosition(new Point(i, j));
                            }
                            base.LayerObjectsList.Add(movable);
                        }
                    }
                }
                else if ((int)cell.GetTrapCode() != 58)
                {
                    // Reached only with zero terrain and object code 54.
                    this.PlaceEntity(ref cell, manager, i, j, localPosition);
                }
                else
                {
                    // In this branch, 10 means no gem or metal and 16 means no monster; gem ids
                    // start at pool 16 and metal ids at pool 26.
                    if ((int)cell.GetGemKind() != 10)
                    {
                        GemStone gem = (GemStone)base.GetPool().GetLockObject(16 + (int)cell.GetGemKind());
                        gem.LocalPosition = localPosition;
                        gem.SetGridX(i);
                        gem.SetGridY(j);
                        base.LayerObjectsList.Add(gem);
                    }
                    if ((int)cell.GetMetalKind() != 10)
                    {
                        MetalBlock block = (MetalBlock)base.GetPool().GetLockObject(26 + (int)cell.GetMetalKind());
                        block.LocalPosition = localPosition;
                        block.SetGridX(i);
                        block.SetGridY(j);
                        base.LayerObjectsList.Add(block);
                    }
                    // Monsters are handed to the level registry with tile and cell coordinates
                    // instead of going into this bank's list, and none spawn on stratum 0.
                    if ((int)cell.GetMonsterCode() != 16)
                    {
                        tilePoint.X = i;
                        tilePoint.Y = j;
                        if ((int)cell.GetStratum() != 0)
                        {
                            manager.GetLevelRegistry().SpawnAtCell((int)cell.GetMonsterCode(), tilePoint, cellPoint, (int)cell.GetStratum());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns false only for codes outside 46 to 50, so the caller never places help codes as
    /// ordinary objects.
    /// </summary>
    private bool TryPlaceHelpBlock(TileCell cell, Vector2 position)
    {
        if ((int)cell.GetObjectCode() < 46 || (int)cell.GetObjectCode() > 50)
        {
            return false;
        }
        // Code 46 maps to page 0 and code 50 to page 4; the same index selects the level's
        // drawable row.
        int num = (int)(cell.GetObjectCode() - 46);
        EHelpMode ehelpMode = HelpScreen.GetPageMode(num);
        HomeLevel level = (HomeLevel)base.CurrentLevel;
        TreasureHero hero = base.GetHero();
        // A block is added only while the hero's help mode is below the page's mode and the row's
        // last slot is still empty.
        if ((int)hero.HelpMode() < (int)ehelpMode && level.GetLayeredDrawables()[num][level.GetLayeredDrawables()[num].Length - 1] == null)
        {
            TexturedPlatform platform = (TexturedPlatform)base.GetPool().GetLockObject(8);
            ((Drawable)platform).PictureTex = base.GetPool().GetBlockTexture(BlockType.BuildColorOrange);
            int num2 = 0;
            // The last slot was checked to be null, so this search always stops inside the row.
            while (num2 < level.GetLayeredDrawables()[num].Length && level.GetLayeredDrawables()[num][num2] != null)
            {
                num2++;
            }
            // The block goes into the level's row and the level's own list, not into this bank's
            // LayerObjectsList.
            level.GetLayeredDrawables()[num][num2] = platform;
            platform.LocalPosition = position;
            ((LevelBase)level).LayerObjectsList.Add(platform);
        }
        return true;
    }

    /// <summary>
    /// Codes 0 to 3 give bullets, 4 a timed projectile, 6 to 13 linear movers, 14 to 21 ping-pong
    /// movers, and 22 to 57 fixed objects with cannons. Code 5 and codes above 57 create nothing.
    /// </summary>
    public void PlaceEntity(ref TileCell cell, CaveBankManager manager, int x, int y, Vector2 position)
    {
        Drawable drawable = null;
        switch ((int)cell.GetTrapCode())
        {
            case 0:
            case 1:
            case 2:
            case 3:
                drawable = this.CreateBullet(ref cell, x, y, position);
                break;
            case 4:
                drawable = this.CreateTimedProjectile(ref cell, x, y, position);
                break;
            case 6:
            case 7:
            case 8:
            case 9:
                drawable = this.CreateLinearProjectile(ref cell, x, y, position, false);
                break;
            case 10:
            case 11:
            case 12:
            case 13:
                drawable = this.CreateLinearProjectile(ref cell, x, y, position, true);
                break;
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
                drawable = this.CreatePingPongProjectile(ref cell, x, y, position);
                break;
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
            case 33:
            case 34:
            case 35:
            case 36:
            case 37:
            case 38:
            case 39:
            case 40:
            case 41:
            case 42:
            case 43:
            case 44:
            case 45:
            case 46:
            case 47:
            case 48:
            case 49:
            case 50:
            case 51:
            case 52:
            case 53:
            case 54:
            case 55:
            case 56:
            case 57:
                drawable = this.CreateFixedObject(ref cell, x, y, position, manager);
                break;
        }
        // Every created object must implement IContactDamage; ITargeted is checked first because
        // it is optional.
        if (drawable != null)
        {
            ((IContactDamage)drawable).SetDamageLevel(cell.GetStratum());
            if (drawable is ITargeted)
            {
                ((ITargeted)drawable).SetIndex(cell.GetStratum());
            }
            base.LayerObjectsList.Add(drawable);
        }
    }

    public Drawable CreateBullet(ref TileCell cell, int x, int y, Vector2 position)
    {
        int width = CaveBankManager.roomWidth;
        CaveDigger digger = (CaveDigger)base.GetPool().GetLockObject(123 + (int)cell.GetTrapCode());
        // Centres the bullet by half of roomWidth on both axes; with roomWidth 40 the offset is
        // (20, 20).
        digger.LocalPosition = position + new Vector2((float)(width / 2), (float)(width / 2));
        digger.Speed = (float)(cell.GetTick() / 10);
        return digger;
    }

    /// <summary>
    /// withOffset selects the offset trap type, which is used for codes 10 to 13.
    /// </summary>
    public Drawable CreateLinearProjectile(ref TileCell cell, int x, int y, Vector2 position, bool withOffset)
    {
        Vector2 localPosition = position;
        Vector2 lastPosition = position;
        int width = CaveBankManager.roomWidth;
        // The target lies roomWidth away; code 7 at (0, 0) with roomWidth 40 gives (40, 0).
        this.GetMoveTarget((Direction)cell.GetTrapCode(), position, ref lastPosition, width);
        TexturedPlatform platform = null;
        if (withOffset)
        {
            platform = (LinearOffsetTrap)base.GetPool().GetLockObject(123 + (int)cell.GetTrapCode());
            localPosition += LinearOffsetTrap.StartOffset;
            // Both endpoints shift by the same offset, so the path length does not change.
            lastPosition += LinearOffsetTrap.StartOffset;
        }
        else
        {
            platform = (LinearTrap)base.GetPool().GetLockObject(123 + (int)cell.GetTrapCode());
        }
        platform.LocalPosition = localPosition;
        // Speed is twice the tick value; the start and limit1 are the placed position, and limit2
        // is the target.
        LinearPositionUpdaterParams data = new LinearPositionUpdaterParams(localPosition, (float)(cell.GetTick() * 2), localPosition, lastPosition, true);
        ((LinearPositionUpdater)platform.PositionUpdater).Set(data);
        return platform;
    }

    public Drawable CreatePingPongProjectile(ref TileCell cell, int x, int y, Vector2 position)
    {
        Vector2 localPosition = position;
        Vector2 lastPosition = position;
        // With roomWidth 40, code 15 at (0, 0) gives a target of (20, 0).
        int distance = CaveBankManager.roomWidth / 2;
        this.GetMoveTarget((Direction)cell.GetTrapCode(), position, ref lastPosition, distance);
        // Doubles the step to the target, so the trap starts at (40, 0) in that example and moves
        // back toward limit2 at (20, 0).
        localPosition += 2f * (lastPosition - localPosition);
        SpikeTrap trap = (SpikeTrap)base.GetPool().GetLockObject(123 + (int)cell.GetTrapCode());
        trap.LocalPosition = localPosition;
        // Tick's fraction of the value range: minCellValue gives 0, and minCellValue +
        // cellValueRange gives 1.
        float num = (float)((int)cell.GetTick() - CaveBankManager.minCellValue) / (float)CaveBankManager.cellValueRange;
        // The five durations serve updater states 0 to 4. States 2 and 4 get 100000 ms because
        // they normally end through OnReachEnd, which switches state 2 to 3 and state 4 to 0.
        TimedMoverParams data = new TimedMoverParams(localPosition, (float)GameTuning.KeyCost, localPosition, lastPosition, 
            new int[]
            {
				GameTuning.ShopPriceLow + (int)((float)GameTuning.ShopPriceRange * num),
				GameTuning.ChestCost,
				100000,
				GameTuning.ShopPriceMin + (int)((float)GameTuning.ShopPriceSpan * num),
				100000
			});
        ((StatefulPositionUpdater)trap.PositionUpdater).SetParams(data);
        return trap;
    }

    /// <summary>
    /// Codes 6, 10, 14 and 18 move up (negative y); 7, 11, 15 and 19 right; 8, 12, 16 and 20 down;
    /// 9, 13, 17 and 21 left.
    /// </summary>
    private void GetMoveTarget(Direction direction, Vector2 position, ref Vector2 target, int distance)
    {
        switch (direction)
        {
            case (Direction)6:
            case (Direction)10:
            case (Direction)14:
            case (Direction)18:
                target = position + new Vector2(0f, (float)(-(float)distance));
                return;
            case (Direction)7:
            case (Direction)11:
            case (Direction)15:
            case (Direction)19:
                target = position + new Vector2((float)distance, 0f);
                return;
            case (Direction)8:
            case (Direction)12:
            case (Direction)16:
            case (Direction)20:
                target = position + new Vector2(0f, (float)distance);
                return;
            case (Direction)9:
            case (Direction)13:
            case (Direction)17:
            case (Direction)21:
                target = position + new Vector2((float)(-(float)distance), 0f);
                return;
            // Other codes leave target unchanged, which in every caller here is the unmoved
            // position.
            default:
                return;
        }
    }

    public Drawable CreateFixedObject(ref TileCell cell, int x, int y, Vector2 position, CaveBankManager manager)
    {
        // The chaser group sits 7 pixels up and to the left of the tile.
        Vector2 offset = new Vector2(-7f, -7f);
        ChaserGroup group = (ChaserGroup)base.GetPool().GetLockObject(123 + (int)cell.GetTrapCode());
        group.SetPosition(position + offset);
        this.PlaceLaserPair(ref cell, x, y, manager);
        return group;
    }

    public void PlaceLaserPair(ref TileCell cell, int x, int y, CaveBankManager manager)
    {
        Point offset = new Point(-10, -10);
        // Code 22 maps to 0 and code 57 to 35; num2 is the spacing of 2 to 10 tiles, and num3 is
        // the direction.
        int num = (int)(cell.GetTrapCode() - 22);
        int num2 = num / 4 + 2;
        int num3 = num % 4;
        int num4 = x;
        int num5 = y;
        // For code 26 at (10, 10): num is 4, the spacing 3 and the direction 0, so the cannons sit
        // at (10, 9) and (10, 12). x and y are copies, so the caller's values stay unchanged.
        switch (num3)
        {
            case 0:
                y--;
                num5 = y + num2;
                break;
            case 1:
                x++;
                num4 = x - num2;
                break;
            case 2:
                y++;
                num5 = y - num2;
                break;
            case 3:
                x--;
                num4 = x + num2;
                break;
        }
        CannonActor cannon = (CannonActor)base.GetPool().GetLockObject(112);
        // Cannon pixels are the tile index times the tile size, shifted 10 pixels up and to the
        // left.
        cannon.LocalPosition = new Vector2((float)(x * manager.GetTileSize() + offset.X), (float)(y * manager.GetTileSize() + offset.Y));
        cannon.SetIndex(cell.GetStratum());
        base.LayerObjectsList.Add(cannon);
        // The second cannon is added only when its tile is open; the first is always added.
        if (CaveBankManager.IsOpenCell(num4, num5))
        {
            CannonActor cannon2 = (CannonActor)base.GetPool().GetLockObject(112);
            cannon2.LocalPosition = new Vector2((float)(num4 * manager.GetTileSize() + offset.X), (float)(num5 * manager.GetTileSize() + offset.Y));
            cannon2.SetIndex(cell.GetStratum());
            base.LayerObjectsList.Add(cannon2);
        }
    }

    public Drawable CreateTimedProjectile(ref TileCell cell, int x, int y, Vector2 position)
    {
        Vector2 localPosition = position;
        Vector2 a = Vector2.Zero;
        // The speed uses ZoomMax instead when the stratum's cost kind is 7 or lower; the stratum
        // must be a valid index into costKinds.
        int num = (int)((float)cell.GetTick() * GameTuning.ZoomMin);
        if ((int)CaveBankManager.costKinds[(int)cell.GetStratum()] <= 7)
        {
            num = (int)((float)cell.GetTick() * GameTuning.ZoomMax);
        }
        // PlaceOnCircle supplies the movement target through its out parameter.
        EncounterHelpers.PlaceOnCircle(ref cell, x, y, localPosition, out a);
        LinearTrap trap = (LinearTrap)base.GetPool().GetLockObject(127);
        trap.LocalPosition = localPosition;
        LinearPositionUpdaterParams data = new LinearPositionUpdaterParams(localPosition, (float)num, localPosition, a, true);
        ((LinearPositionUpdater)trap.PositionUpdater).Set(data);
        return trap;
    }

    /// <summary>
    /// The manager decides from this bank's cell location whether the bank is outside its region.
    /// </summary>
    public override bool IsBankToUnload()
    {
        return ((CaveBankManager)base.CurrentBankManager).IsPointOutsideRegion(this.GetLocation());
    }

    public override void Unload()
    {
        base.Unload();
        // Clears the mark only after base unloading, undoing what Load set.
        this.cellGrid.ClearCell(this.location);
    }

    public override void Load()
    {
        base.Load();
        // Marks the same cell that Unload clears, so the two calls must pair.
        this.cellGrid.MarkCell(this.location);
    }

    public Point GetLocation()
    {
        return this.location;
    }
}
