public struct TileCell {
	private BlockType terrain;
	private MarkerState surface;
	private byte cost;
	private byte tick;
	private byte sideHeight;
	private byte sideDepth;
	private byte light;
	private byte frameA;
	private byte frameB;
	private byte extra;
	public PointGroup8 links;

	public TileCell(int unused) {
		this.terrain = BlockType.None;
		this.surface = MarkerState.None;
		this.cost = 0;
		this.tick = 0;
		this.sideHeight = 10;
		this.sideDepth = 10;
		this.light = 16;
		this.frameA = 54;
		this.frameB = 58;
		this.extra = 10;
		this.links = default(PointGroup8);
	}

	public TileCell(BlockType terrain, MarkerState surface, byte cost, byte tick, byte sideHeight, byte sideDepth, byte light, byte frameA, byte frameB, byte extra) {
		this.terrain = terrain;
		this.surface = surface;
		this.cost = cost;
		this.tick = tick;
		this.sideHeight = sideHeight;
		this.sideDepth = sideDepth;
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

	public byte GetCost() {
		return this.cost;
	}

	public void SetCost(byte value) {
		this.cost = value;
	}

	public byte GetTick() {
		return this.tick;
	}

	public void SetTick(byte value) {
		this.tick = value;
	}

	public byte GetSideHeight() {
		return this.sideHeight;
	}

	public void SetSideHeight(byte value) {
		this.sideHeight = value;
	}

	public byte GetSideDepth() {
		return this.sideDepth;
	}

	public void SetSideDepth(byte value) {
		this.sideDepth = value;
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
			SetSideHeight(10);
		}
		this.frameA = value;
	}

	public byte GetFrameB() {
		return this.frameB;
	}

	public void SetFrameB(byte value) {
		if (value != 58) {
			SetSideDepth(10);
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
