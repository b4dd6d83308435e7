/*
 * Keeps CellInfo entries with a loaded flag, so callers can find the unloaded entries whose bounds
 * meet an area.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using System.IO;

public sealed class EntityRegistry {
	private List<CellInfo> entries;

	public EntityRegistry() {
		this.entries = new List<CellInfo>();
	}

	public void Register(CellInfo entry) {
		entries.Add(entry);
	}

	/// <summary>
	/// Disable and Enable change only the first entry that compares == to the argument; a duplicate
	/// entry further on is left alone.
	/// </summary>
	public void Disable(CellInfo entry) {
		foreach (CellInfo item in entries) {
			if (item == entry) {
				item.IsLoaded = false;
				break;
			}
		}
	}

	public void Enable(CellInfo entry) {
		foreach (CellInfo item in this.entries) {
			if (item == entry) {
				item.IsLoaded = true;
				break;
			}
		}
	}

	/// <summary>
	/// Appends to the caller's list without clearing it first.
	/// </summary>
	public void FindUnloadedIntersecting(ref Rectangle area, ref List<CellInfo> result) {
		foreach (CellInfo item in entries) {
			if (!item.IsLoaded && item.Bounds.Intersects(area)) {
				result.Add(item);
			}
		}
	}

	public void WriteState(BinaryWriter writer) {
	}

	public void ReadState(BinaryReader reader) {
	}
}
