public struct TileCell {
	private BlockType terrain;
	private MarkerState surface;
	private byte stratum;
	private byte tick;
	private byte gemKind;
	private byte metalKind;
	private byte light;
	private byte frameA;
	private byte frameB;
	private byte extra;
	public PointGroup8 links;

	public TileCell(int unused) {
		this.terrain = BlockType.None;
		this.surface = MarkerState.None;
		this.stratum = 0;
		this.tick = 0;
		this.gemKind = 10;
		this.metalKind = 10;
		this.light = 16;
		this.frameA = 54;
		this.frameB = 58;
		this.extra = 10;
		this.links = default(PointGroup8);
	}

	public TileCell(BlockType terrain, MarkerState surface, byte stratum, byte tick, byte gemKind, byte metalKind, byte light, byte frameA, byte frameB, byte extra) {
		this.terrain = terrain;
		this.surface = surface;
		this.stratum = stratum;
		this.tick = tick;
		this.gemKind = gemKind;
		this.metalKind = metalKind;
		this.light = light;
		this.frameA = frameA;
		this.frameB = frameB;
		this.extra = extra;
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

	public byte GetLight() {
		return this.light;
	}

	public void SetLight(byte value) {
		this.light = value;
	}

	public byte GetFrameA() {
		return this.frameA;
	}

	public void SetFrameA(byte value) {
		if (value != 54) {
			SetGemKind(10);
		}
		this.frameA = value;
	}

	public byte GetFrameB() {
		return this.frameB;
	}

	public void SetFrameB(byte value) {
		if (value != 58) {
			SetMetalKind(10);
		}
		this.frameB = value;
	}

	public byte GetExtra() {
		return this.extra;
	}

	public void SetExtra(byte value) {
		this.extra = value;
	}
}
