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

	public void Disable(CellInfo entry) {
		foreach (CellInfo item in entries) {
			if (item == entry) {
				item.IsActive = false;
				break;
			}
		}
	}

	public void Enable(CellInfo entry) {
		foreach (CellInfo item in this.entries) {
			if (item == entry) {
				item.IsActive = true;
				break;
			}
		}
	}

	public void FindIntersecting(ref Rectangle area, ref List<CellInfo> result) {
		foreach (CellInfo item in entries) {
			if (!item.IsActive && item.Bounds.Intersects(area)) {
				result.Add(item);
			}
		}
	}

	public void WriteState(BinaryWriter writer) {
	}

	public void ReadState(BinaryReader reader) {
	}
}
