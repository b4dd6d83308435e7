/*
 * Holds the world's cell array and saves it in a fixed binary layout: version, width, height, ten
 * bytes per cell with x outer and y inner, the entity registry's state, then a revision number.
 * BinaryRead reads back in the same order, skips the version, and rebuilds the cells and a new
 * EntityRegistry. Recalculate rebuilds the cells' links with a flood fill in which each floor cell
 * seeds a region. The regions grow one step per pass through non-block cells, and where two
 * regions touch, their seed cells are linked in the direction between them.
 */
using Base;
using Microsoft.Xna.Framework;
using System.IO;

public sealed class TileGrid : IBinaryWritable {
	/// <summary>
	/// Indexed [x][y]; the flood fill keeps its own flat array indexed y * width + x.
	/// </summary>
	public TileCell[][] cells;
	public int width;
	public int height;
	public EntityRegistry entities;
	public int revision;

	private static int version;

	public TileGrid() {
	}

	public void BinaryWrite(BinaryWriter a_binaryWriter) {
		a_binaryWriter.Write(TileGrid.version);
		a_binaryWriter.Write(this.width);
		a_binaryWriter.Write(this.height);
		// Ten bytes per cell, matching the ten writes below; a 100×50 grid gives 50000 bytes.
		int length = this.width * this.height * 10;
		byte[] data = new byte[length];
		int offset = 0;
		for (int i = 0; i < this.width; i++) {
			for (int j = 0; j < this.height; j++) {
				data[offset++] = (byte)this.cells[i][j].GetTerrain();
				data[offset++] = (byte)this.cells[i][j].GetSurface();
				data[offset++] = this.cells[i][j].GetStratum();
				data[offset++] = this.cells[i][j].GetTick();
				data[offset++] = this.cells[i][j].GetGemKind();
				data[offset++] = this.cells[i][j].GetMetalKind();
				data[offset++] = this.cells[i][j].GetMonsterCode();
				data[offset++] = this.cells[i][j].GetObjectCode();
				data[offset++] = this.cells[i][j].GetTrapCode();
				data[offset++] = this.cells[i][j].GetRoboDigPart();
			}
		}
		a_binaryWriter.Write(data, 0, length);
		this.entities.WriteState(a_binaryWriter);
		a_binaryWriter.Write(this.revision);
	}

	public void BinaryRead(BinaryReader a_binaryReader) {
		// The version is read only to move the stream forward.
		a_binaryReader.ReadInt32();
		this.width = (int)a_binaryReader.ReadInt32();
		this.height = (int)a_binaryReader.ReadInt32();
		int length = this.width * this.height * 10;
		byte[] data = new byte[length];
		a_binaryReader.Read(data, 0, length);
		this.cells = new TileCell[this.width][];
		int offset = 0;
		for (int i = 0; i < this.width; i++) {
			this.cells[i] = new TileCell[this.height];
			for (int j = 0; j < this.height; j++) {
				this.cells[i][j] = new TileCell((BlockType)data[offset++], (MarkerState)data[offset++], data[offset++], data[offset++], data[offset++], data[offset++], data[offset++], data[offset++], data[offset++], data[offset++]);
			}
		}
		(this.entities = new EntityRegistry()).ReadState(a_binaryReader);
		this.revision = (int)a_binaryReader.ReadInt32();
	}

	public void Recalculate() {
		this.LinkFloorCells();
	}

	private bool IsFloorCell(int x, int y) {
		// A floor cell has terrain value 0 with nonzero terrain directly below it; callers keep y
		// under height - 1, so y + 1 stays in range.
		if ((int)this.cells[x][y].GetTerrain() == 0 && (int)this.cells[x][y + 1].GetTerrain() != 0) {
			return true;
		}
		return false;
	}

	private void LinkFloorCells() {
		TileInfo[] states = null;
		this.InitializeStates(out states);
		bool changed = true;
		int pass = 0;
		while (changed) {
			changed = false;
			PathState current;
			PathState next;
			// The two frontier states swap each pass, so cells reached during this pass get next
			// and are not spread again until the following pass. The loop ends when a pass finds
			// no cell in the current state.
			if ((++pass % 2 == 0)) {
				current = PathState.FrontierB;
				next = PathState.FrontierA;
			} else {
				current = PathState.FrontierA;
				next = PathState.FrontierB;
			}
			// The outer ring is skipped so that Propagate's one-step neighbours stay inside the
			// array.
			for (int i = 1; i < this.height - 1; i++) {
				for (int j = 1; j < this.width - 1; j++) {
					if (states[i * this.width + j].State == current) {
						changed = true;
						states[i * this.width + j].State = PathState.Closed;
						this.Propagate(ref states, j, i, 1, 0, next);
						this.Propagate(ref states, j, i, 0, 1, next);
						this.Propagate(ref states, j, i, -1, 0, next);
						this.Propagate(ref states, j, i, 0, -1, next);
					}
				}
			}
		}
	}

	private void InitializeStates(out TileInfo[] states) {
		states = new TileInfo[this.width * this.height];
		for (int i = 1; i < this.width - 1; i++) {
			for (int j = 1; j < this.height - 1; j++) {
				// The block test reads CaveBankManager.HasBlock, not this grid's cells; floor
				// seeds record their own position and mark their links valid.
				if (CaveBankManager.HasBlock(i, j)) {
					states[j * this.width + i].State = PathState.Closed;
				} else {
					if (!this.IsFloorCell(i, j)) {
						states[j * this.width + i].State = PathState.Unvisited;
					} else {
						states[j * this.width + i].State = PathState.FrontierA;
						states[j * this.width + i].Position = new Point(i, j);
						this.cells[i][j].links.isValid = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// A closed neighbour stops the spread. An unvisited one takes the current seed and joins the
	/// next frontier. One from a different seed links the two seeds, and one from the same seed
	/// moves to the next frontier.
	/// </summary>
	private void Propagate(ref TileInfo[] states, int x, int y, int dx, int dy, PathState nextState) {
		int neighbor = (y + dy) * this.width + x + dx;
		PathState neighborState = states[neighbor].State;
		if (neighborState == PathState.Closed) {
			return;
		}
		int current = y * this.width + x;
		if (neighborState == PathState.Unvisited) {
			states[neighbor].Position = states[current].Position;
			states[neighbor].State = nextState;
			return;
		}
		if (states[neighbor].Position != states[current].Position) {
			this.LinkCells(states[neighbor].Position, states[current].Position);
			return;
		}
		states[neighbor].Position = states[current].Position;
		states[neighbor].State = nextState;
	}

	private void SetIfUnset(ref Point8 target, Point8 value) {
		// Zero means unset, so the first link found in each direction is kept.
		if (target == Point8.Zero) {
			target = value;
		}
	}

	private void LinkCells(Point from, Point to) {
		// The offset runs from seed to seed, with y growing downward. From (2,5) to (6,5) gives
		// (4,0), so from.east gets (4,0) and to.west gets (-4,0); an offset of (3,-2) fills
		// northEast and the other cell's southWest.
		Point8 offset = new Point8(to.X - from.X, to.Y - from.Y);
		Point8 reverse = new Point8(-offset.X, -offset.Y);
		if (offset.Y == 0) {
			if (offset.X > 0) {
				this.SetIfUnset(ref this.cells[from.X][from.Y].links.east, offset);
				this.SetIfUnset(ref this.cells[to.X][to.Y].links.west, reverse);
				return;
			}
			this.SetIfUnset(ref this.cells[from.X][from.Y].links.west, offset);
			this.SetIfUnset(ref this.cells[to.X][to.Y].links.east, reverse);
			return;
		} else {
			if (offset.X == 0) {
				if (offset.Y > 0) {
					this.SetIfUnset(ref this.cells[from.X][from.Y].links.south, offset);
					this.SetIfUnset(ref this.cells[to.X][to.Y].links.north, reverse);
					return;
				}
				this.SetIfUnset(ref this.cells[from.X][from.Y].links.north, offset);
				this.SetIfUnset(ref this.cells[to.X][to.Y].links.south, reverse);
				return;
			} else {
				if (offset.X > 0 && offset.Y < 0) {
					this.SetIfUnset(ref this.cells[from.X][from.Y].links.northEast, offset);
					this.SetIfUnset(ref this.cells[to.X][to.Y].links.southWest, reverse);
					return;
				}
				if (offset.X > 0 && offset.Y > 0) {
					this.SetIfUnset(ref this.cells[from.X][from.Y].links.southEast, offset);
					this.SetIfUnset(ref this.cells[to.X][to.Y].links.northWest, reverse);
					return;
				}
				if (offset.X < 0 && offset.Y < 0) {
					this.SetIfUnset(ref this.cells[from.X][from.Y].links.northWest, offset);
					this.SetIfUnset(ref this.cells[to.X][to.Y].links.southEast, reverse);
					return;
				}
				if (offset.X < 0 && offset.Y > 0) {
					this.SetIfUnset(ref this.cells[from.X][from.Y].links.southWest, offset);
					this.SetIfUnset(ref this.cells[to.X][to.Y].links.northEast, reverse);
					return;
				}
				return;
			}
		}
	}
}
