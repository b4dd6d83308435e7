/*
 * Splits a fixed 1280 by 720 pixel area into coarse cells whose sizes are derived when the type
 * loads, and keeps a marked flag for each cell. Static conversions turn pixel points into cell
 * indices and back. The bounds methods build a square of cells at a given cell, optionally padded,
 * and can scale it back to pixels. The Collect methods use those squares to append unmarked cells
 * to a caller's list, while MarkCell and ClearCell set the flags they read.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

public sealed class CellGrid
{
	/// <summary>
	/// Flags indexed as marked[x][y]. True means the cell is taken, and CollectFreeInRect skips it.
	/// All flags start false.
	/// </summary>
	private bool[][] marked;

	public static int Subdivision = 2;

	public static int HalfSubdivision = CellGrid.Subdivision / 2;

	/// <summary>
	/// Static initializers run once, in textual order, so this field and the ones below use the
	/// values above them as first computed. Later calls to SetColumnCount or SetRowCount change
	/// only the counts, not CellWidth, CellHeight or the derived totals.
	/// </summary>
	public static int ColumnCount = 1280 / CellGrid.Subdivision / CaveBankManager.roomWidth + 1;

	public static int RowCount = 720 / CellGrid.Subdivision / CaveBankManager.roomWidth + 1;

	/// <summary>
	/// Pixel size of one cell: the count times roomWidth.
	/// </summary>
	public static int CellWidth = CellGrid.ColumnCount * CaveBankManager.roomWidth;

	public static int CellHeight = CellGrid.RowCount * CaveBankManager.roomWidth;

	/// <summary>
	/// Truncated pixel length of a cell's diagonal. PlaceOnCircle scales its radius by this.
	/// </summary>
	public static int DiagonalLength = (int)Math.Sqrt((double)(CellGrid.CellWidth * CellGrid.CellWidth + CellGrid.CellHeight * CellGrid.CellHeight));

	public static int ScaledCellCount = CellGrid.ColumnCount * CellGrid.RowCount * CellGrid.Subdivision;

	public static int ScaledRowCellCount = CellGrid.RowCount * CellGrid.RowCount * CellGrid.Subdivision;

	public CellGrid()
	{
		this.marked = new bool[CellGrid.ScaledRowCellCount][];
		for (int i = 0; i < CellGrid.ScaledRowCellCount; i++)
		{
			this.marked[i] = new bool[CellGrid.ScaledCellCount];
			for (int j = 0; j < CellGrid.ScaledCellCount; j++)
			{
				this.marked[i][j] = false;
			}
		}
	}

	/// <summary>
	/// Integer division truncates toward zero, so a negative coordinate above -CellWidth also maps
	/// to cell 0 rather than -1.
	/// </summary>
	public static Microsoft.Xna.Framework.Point ToCellIndex(Microsoft.Xna.Framework.Point position)
	{
		int x = position.X / CellGrid.CellWidth;
		int y = position.Y / CellGrid.CellHeight;
		return new Microsoft.Xna.Framework.Point(x, y);
	}

	public static Microsoft.Xna.Framework.Point ToCellOrigin(Microsoft.Xna.Framework.Point cell)
	{
		int x = cell.X * CellGrid.CellWidth;
		int y = cell.Y * CellGrid.CellHeight;
		return new Microsoft.Xna.Framework.Point(x, y);
	}

	/// <summary>
	/// The square's side in cells shrinks as scale grows, and the cast truncates. With Subdivision
	/// 2, scale 0.5 gives 4, scale 2 gives 1, and any scale above 2 gives 0.
	/// </summary>
	public static int GetCellRadius(float scale)
	{
		return (int)((float)CellGrid.Subdivision / scale);
	}

	/// <summary>
	/// Centres a square of radius+1 cells on the cell. For cell (10,10) at scale 0.5, the radius is
	/// 4, so X and Y are 8 and the width is 5, covering cells 8 through 12.
	/// </summary>
	public Rectangle GetCellBounds(Microsoft.Xna.Framework.Point cell, float scale)
	{
		int radius = CellGrid.GetCellRadius(scale);
		return new Rectangle(cell.X - radius / 2, cell.Y - radius / 2, radius + 1, radius + 1);
	}

	public Rectangle GetCellBoundsFromPoint(Microsoft.Xna.Framework.Point position, float scale)
	{
		return this.GetCellBounds(CellGrid.ToCellIndex(position), scale);
	}

	/// <summary>
	/// Starts one cell up and left of the cell instead of centring on it, and adds one cell per
	/// side. Cell (10,10) at scale 0.5 gives (9,9,6,6), covering cells 9 through 14.
	/// </summary>
	public Rectangle GetPaddedBounds(Microsoft.Xna.Framework.Point cell, float scale)
	{
		int radius = CellGrid.GetCellRadius(scale);
		return new Rectangle(cell.X - 1, cell.Y - 1, radius + 2, radius + 2);
	}

	public Rectangle GetPaddedBoundsFromPoint(Microsoft.Xna.Framework.Point position, float scale)
	{
		return this.GetPaddedBounds(CellGrid.ToCellIndex(position), scale);
	}

	/// <summary>
	/// Converts the cell square to pixels: its corner goes through ToCellOrigin and each extent is
	/// multiplied by the cell size.
	/// </summary>
	public Rectangle GetWorldBounds(Microsoft.Xna.Framework.Point cell, float scale)
	{
		Rectangle rectangle = this.GetCellBounds(cell, scale);
		Microsoft.Xna.Framework.Point point = CellGrid.ToCellOrigin(new Microsoft.Xna.Framework.Point(rectangle.X, rectangle.Y));
		return new Rectangle(point.X, point.Y, rectangle.Width * CellGrid.CellWidth, rectangle.Height * CellGrid.CellHeight);
	}

	public Rectangle GetWorldBoundsFromPoint(Microsoft.Xna.Framework.Point position, float scale)
	{
		return this.GetWorldBounds(CellGrid.ToCellIndex(position), scale);
	}

	public Rectangle GetPaddedWorldBounds(Microsoft.Xna.Framework.Point cell, float scale)
	{
		Rectangle rectangle = this.GetPaddedBounds(cell, scale);
		Microsoft.Xna.Framework.Point point = CellGrid.ToCellOrigin(new Microsoft.Xna.Framework.Point(rectangle.X, rectangle.Y));
		return new Rectangle(point.X, point.Y, rectangle.Width * CellGrid.CellWidth, rectangle.Height * CellGrid.CellHeight);
	}

	public Rectangle GetPaddedWorldBoundsFromPoint(Microsoft.Xna.Framework.Point position, float scale)
	{
		return this.GetPaddedWorldBounds(CellGrid.ToCellIndex(position), scale);
	}

	public void ClearCell(Microsoft.Xna.Framework.Point cell)
	{
		this.marked[cell.X][cell.Y] = false;
	}

	public void MarkCell(Microsoft.Xna.Framework.Point cell)
	{
		this.marked[cell.X][cell.Y] = true;
	}

	public bool IsMarked(Microsoft.Xna.Framework.Point cell)
	{
		return this.marked[cell.X][cell.Y];
	}

	/// <summary>
	/// Appends the free cells around the cell that contains position. The list is not cleared
	/// first, so repeated calls accumulate and may add the same cell twice.
	/// </summary>
	public void CollectFreeCells(Microsoft.Xna.Framework.Point position, float scale, ref List<Microsoft.Xna.Framework.Point> freeCells)
	{
		Rectangle bounds = this.GetCellBoundsFromPoint(position, scale);
		this.CollectFreeInRect(ref bounds, ref freeCells);
	}

	public void CollectFreePaddedCells(Microsoft.Xna.Framework.Point position, float scale, ref List<Microsoft.Xna.Framework.Point> freeCells)
	{
		Rectangle bounds = this.GetPaddedBoundsFromPoint(position, scale);
		this.CollectFreeInRect(ref bounds, ref freeCells);
	}

	/// <summary>
	/// Negative starts are raised to 0, so cells above or left of the grid are dropped. The end
	/// edges are used as given, so they must lie within the marked array.
	/// </summary>
	public void CollectFreeInRect(ref Rectangle bounds, ref List<Microsoft.Xna.Framework.Point> freeCells)
	{
		Microsoft.Xna.Framework.Point item = Microsoft.Xna.Framework.Point.Zero;
		int startX = (bounds.X >= 0) ? bounds.X : 0;
		int startY = (bounds.Y >= 0) ? bounds.Y : 0;
		int endX = bounds.X + bounds.Width;
		int endY = bounds.Y + bounds.Height;
		for (int i = startX; i < endX; i++)
		{
			for (int j = startY; j < endY; j++)
			{
				if (!this.marked[i][j])
				{
					item.X = i;
					item.Y = j;
					freeCells.Add(item);
				}
			}
		}
	}

	public static int GetColumnCount()
	{
		return CellGrid.ColumnCount;
	}

	public static void SetColumnCount(int count)
	{
		CellGrid.ColumnCount = count;
	}

	public static int GetRowCount()
	{
		return CellGrid.RowCount;
	}

	public static void SetRowCount(int count)
	{
		CellGrid.RowCount = count;
	}
}
