/// <summary>
/// Per-cell world record: terrain, surface and eight byte codes, plus a PointGroup8 of links to
/// other cells. The int constructor sets the non-zero defaults (gem and metal kind 10, monster 16,
/// object 54, trap 58, roboDigPart 10) that a default struct would leave at zero. The ten-argument
/// constructor takes the fields in TileGrid's serialization order and leaves links empty for
/// TileGrid.Recalculate to rebuild. Setting an object code other than 54 resets the gem kind to 10,
/// and a trap code other than 58 resets the metal kind to 10. Because this is a struct, setters
/// change a stored cell only when called on the array element itself, as in
/// cells[x][y].SetMonsterCode.
/// </summary>
public struct TileCell {
	private BlockType terrain;
	private MarkerState surface;
	private byte stratum;
	private byte tick;
	private byte gemKind;
	private byte metalKind;
	private byte monsterCode;
	private byte objectCode;
	private byte trapCode;
	private byte roboDigPart;
	public PointGroup8 links;

	public TileCell(int unused) {
		this.terrain = BlockType.None;
		this.surface = MarkerState.None;
		this.stratum = 0;
		this.tick = 0;
		this.gemKind = 10;
		this.metalKind = 10;
		this.monsterCode = 16;
		this.objectCode = 54;
		this.trapCode = 58;
		this.roboDigPart = 10;
		this.links = default(PointGroup8);
	}

	public TileCell(BlockType terrain, MarkerState surface, byte stratum, byte tick, byte gemKind, byte metalKind, byte monsterCode, byte objectCode, byte trapCode, byte roboDigPart) {
		this.terrain = terrain;
		this.surface = surface;
		this.stratum = stratum;
		this.tick = tick;
		this.gemKind = gemKind;
		this.metalKind = metalKind;
		this.monsterCode = monsterCode;
		this.objectCode = objectCode;
		this.trapCode = trapCode;
		this.roboDigPart = roboDigPart;
		this.links = default(PointGroup8);
	}

	public BlockType GetTerrain() {
		return this.terrain;
	}

	public void SetTerrain(BlockType value) {
		this.terrain = value;
	}

	public MarkerState GetSurface() {
		return this.surface;
	}

	public void SetSurface(MarkerState value) {
		this.surface = value;
	}

	public byte GetStratum() {
		return this.stratum;
	}

	public void SetStratum(byte value) {
		this.stratum = value;
	}

	public byte GetTick() {
		return this.tick;
	}

	public void SetTick(byte value) {
		this.tick = value;
	}

	public byte GetGemKind() {
		return this.gemKind;
	}

	public void SetGemKind(byte value) {
		this.gemKind = value;
	}

	public byte GetMetalKind() {
		return this.metalKind;
	}

	public void SetMetalKind(byte value) {
		this.metalKind = value;
	}

	public byte GetMonsterCode() {
		return this.monsterCode;
	}

	public void SetMonsterCode(byte value) {
		this.monsterCode = value;
	}

	public byte GetObjectCode() {
		return this.objectCode;
	}

	public void SetObjectCode(byte value) {
		if (value != 54) {
			SetGemKind(10);
		}
		this.objectCode = value;
	}

	public byte GetTrapCode() {
		return this.trapCode;
	}

	public void SetTrapCode(byte value) {
		if (value != 58) {
			SetMetalKind(10);
		}
		this.trapCode = value;
	}

	public byte GetRoboDigPart() {
		return this.roboDigPart;
	}

	public void SetRoboDigPart(byte value) {
		this.roboDigPart = value;
	}
}
