/*
 * Moves a companion actor across a cave grid as a gravity-and-jet body. Each landing reads the
 * links stored for the current cell and picks one on the side of the collider's horizontal input.
 * That move becomes a short script of path steps. Every Update applies the active step to the
 * collider, then advances when the step's condition holds for its target coordinate, and replans
 * once the script runs out. A stuck check flips the input and replans if the position stays
 * unchanged for more than 20 updates. The distance offsets are static and recomputed by each
 * constructor call, so every instance sees the values of the last one built.
 */
using System;
using Microsoft.Xna.Framework;
using PlatformBase;
using PlatformanceBase;

public sealed partial class JetpackPathUpdater : GravityJetPositionUpdater
{
	/// <summary>
	/// One scripted movement. Kind decides whether StartStep triggers a jump, action and amount
	/// decide what ApplyStep feeds in each update, and condition tested against target decides when
	/// AdvanceStep moves on.
	/// </summary>
	public struct PathStep
	{
		public StepKind kind;
		public StepAction action;
		public float amount;
		public JetpackPathUpdater.ProgressCondition condition;
		public float target;

		public PathStep(StepKind a_kind, StepAction a_action, float a_amount, JetpackPathUpdater.ProgressCondition a_condition, float a_target)
		{
			this.kind = a_kind;
			this.action = a_action;
			this.amount = a_amount;
			this.condition = a_condition;
			this.target = a_target;
		}
	}

	/// <summary>
	/// Compares the collider's world position with a target coordinate. The four instances bound in
	/// the constructor test X or Y in either direction.
	/// </summary>
	public delegate bool ProgressCondition(float a_position);

	private static Random random = new Random();
	/// <summary>
	/// Cell offsets of grid moves, named with negative Y as up. IsAdjacentMove, IsNearMove and
	/// IsAnyMove nest them into growing sets, one per move mode.
	/// </summary>
	private static Point8 left1 = new Point8(-1, 0);
	private static Point8 right1 = new Point8(1, 0);
	private static Point8 downLeft1 = new Point8(-1, 1);
	private static Point8 downRight1 = new Point8(1, 1);
	private static Point8 upLeft1 = new Point8(-1, -1);
	private static Point8 upRight1 = new Point8(1, -1);
	private static Point8 upLeft2 = new Point8(-2, -1);
	private static Point8 upRight2 = new Point8(2, -1);
	private static Point8 downLeft2 = new Point8(-2, 1);
	private static Point8 downRight2 = new Point8(2, 1);
	private static Point8 left2 = new Point8(-2, 0);
	private static Point8 left3 = new Point8(-3, 0);
	private static Point8 upLeft3 = new Point8(-3, -1);
	private static Point8 left4 = new Point8(-4, 0);
	private static Point8 right2 = new Point8(2, 0);
	private static Point8 right3 = new Point8(3, 0);
	private static Point8 upRight3 = new Point8(3, -1);
	private static Point8 right4 = new Point8(4, 0);
	private static Point8 highLeft = new Point8(-1, -2);
	private static Point8 highRight = new Point8(1, -2);
	private static Point8 lowLeft = new Point8(-1, 2);
	private static Point8 lowRight = new Point8(1, 2);
	private EnergyCollider collider;
	private int colliderWidth;
	private int colliderHeight;
	/// <summary>
	/// Fixed three-slot script buffer. stepCount is how many slots BuildSteps filled, and
	/// currentStep indexes the active one. currentStep stays -1 until the first plan, so ApplyStep
	/// and AdvanceStep do nothing before then.
	/// </summary>
	private JetpackPathUpdater.PathStep[] steps = new JetpackPathUpdater.PathStep[3];
	private int stepCount;
	private int currentStep = -1;
	private Point targetPoint = Point.Zero;
	private FacingDirection moveMode = FacingDirection.All;
	/// <summary>
	/// Scratch space for ChooseMove, one slot per link it examines on one side.
	/// </summary>
	private Point8[] candidates = new Point8[3];
	/// <summary>
	/// Set on the first grounded DownRepulse, so a landing triggers a single replan. Cleared by
	/// non-positional repulses and by each jump step's start.
	/// </summary>
	private bool hasLanded;
	private Point lastPosition = Point.Zero;
	private static int rightEdgeOffset;
	private static int leftEdgeOffset;
	private static int dropOffset;
	private static int nextRightOffset;
	private static int nextLeftOffset;
	private static int nearRightOffset;
	private static int nearLeftOffset;
	private static int centerOffset;
	private static int farRightOffset;
	private static int farLeftOffset;
	/// <summary>
	/// Consecutive updates with an unchanged world position; reset by any movement.
	/// </summary>
	private int stuckFrames;
	/// <summary>
	/// Bound once in the constructor and reused by every step BuildSteps writes.
	/// </summary>
	private JetpackPathUpdater.ProgressCondition beyondRightCondition;
	private JetpackPathUpdater.ProgressCondition beyondLeftCondition;
	private JetpackPathUpdater.ProgressCondition belowCondition;
	private JetpackPathUpdater.ProgressCondition aboveCondition;

	public JetpackPathUpdater(Vector2 a_position, Vector2 a_positionCheckOffset, float a_positionCheckOffsetToTopHead, Vector2 a_lifePositionOffset, float a_lifeTimerMax, float a_widthInTiles, float a_heightInTiles, EnergyCollider a_gjCollidable)
		: base(a_position, a_positionCheckOffset, a_positionCheckOffsetToTopHead, a_lifePositionOffset, a_lifeTimerMax, a_widthInTiles, a_heightInTiles)
	{
		this.collider = a_gjCollidable;
		this.colliderWidth = this.collider.CollisionTex.Width;
		this.colliderHeight = this.collider.CollisionTex.Height;
		// Offsets are measured from a cell's world origin. For example, with roomWidth 32 and
		// collider width 16: rightEdgeOffset is 14, nextRightOffset 46, nearRightOffset 36,
		// centerOffset 8, farRightOffset 78, nextLeftOffset -30 and farLeftOffset -62.
		JetpackPathUpdater.rightEdgeOffset = CaveBankManager.roomWidth - this.colliderWidth - 2;
		JetpackPathUpdater.leftEdgeOffset = 2;
		// dropOffset is compared against Y, not X. With the numbers above it is 24 below the cell
		// origin.
		JetpackPathUpdater.dropOffset = CaveBankManager.roomWidth - this.colliderWidth + 8;
		JetpackPathUpdater.nextRightOffset = 2 * CaveBankManager.roomWidth - this.colliderWidth - 2;
		JetpackPathUpdater.nextLeftOffset = -CaveBankManager.roomWidth + 2;
		JetpackPathUpdater.nearRightOffset = JetpackPathUpdater.nextRightOffset - 10;
		JetpackPathUpdater.nearLeftOffset = JetpackPathUpdater.nextLeftOffset + 10;
		JetpackPathUpdater.centerOffset = (CaveBankManager.roomWidth - this.colliderWidth) / 2;
		JetpackPathUpdater.farRightOffset = 3 * CaveBankManager.roomWidth - this.colliderWidth - 2;
		JetpackPathUpdater.farLeftOffset = -2 * CaveBankManager.roomWidth + 2;
		this.beyondRightCondition = new JetpackPathUpdater.ProgressCondition(this.IsBeyondRight);
		this.beyondLeftCondition = new JetpackPathUpdater.ProgressCondition(this.IsBeyondLeft);
		this.belowCondition = new JetpackPathUpdater.ProgressCondition(this.IsBelowLimit);
		this.aboveCondition = new JetpackPathUpdater.ProgressCondition(this.IsAboveLimit);
	}

	/// <summary>
	/// After the base repulse, a positional downward contact while not yet landed counts as a
	/// landing and replans once. Further positional contacts do nothing extra. A call with
	/// handlePosition false clears the flag, so the next positional contact counts as a new
	/// landing.
	/// </summary>
	public override void DownRepulse(Collidable a_collidable, bool handlePosition)
	{
		base.DownRepulse(a_collidable, handlePosition);
		if (handlePosition)
		{
			if (!hasLanded)
			{
				hasLanded = true;
				OnLanded();
				return;
			}
		}
		else
		{
			hasLanded = false;
		}
	}

	/// <summary>
	/// The active step is applied and possibly advanced before the base update runs.
	/// </summary>
	public override bool Update(GameTime gameTime)
	{
		ApplyStep(gameTime);
		AdvanceStep();
		return base.Update(gameTime);
	}

	private void OnLanded()
	{
		PlanNextMove();
	}

	private bool IsAdjacentMove(Point8 move)
	{
		return move == JetpackPathUpdater.left1 || move == JetpackPathUpdater.right1;
	}

	private bool IsNearMove(Point8 move)
	{
		return this.IsAdjacentMove(move) || move == JetpackPathUpdater.downLeft1 || move == JetpackPathUpdater.downRight1 || move == JetpackPathUpdater.upLeft1 || move == JetpackPathUpdater.upRight1 || move == JetpackPathUpdater.upLeft2 || move == JetpackPathUpdater.upRight2 || move == JetpackPathUpdater.downLeft2 || move == JetpackPathUpdater.downRight2 || move == JetpackPathUpdater.left2 || move == JetpackPathUpdater.left3 || move == JetpackPathUpdater.upLeft3 || move == JetpackPathUpdater.left4 || move == JetpackPathUpdater.right2 || move == JetpackPathUpdater.right3 || move == JetpackPathUpdater.upRight3 || move == JetpackPathUpdater.right4;
	}

	private bool IsAnyMove(Point8 move)
	{
		return this.IsNearMove(move) || move == JetpackPathUpdater.highLeft || move == JetpackPathUpdater.highRight || move == JetpackPathUpdater.lowLeft || move == JetpackPathUpdater.lowRight;
	}

	/// <summary>
	/// A zero link is never a candidate. FacingDirection serves as the move mode: All permits every
	/// listed offset, Diagonal the near set, Horizontal only left1 and right1, and None nothing.
	/// </summary>
	private bool IsAllowedMove(Point8 move)
	{
		if (move == Point8.Zero)
		{
			return false;
		}
		switch (this.moveMode)
		{
		case FacingDirection.All:
			return this.IsAnyMove(move);
		case FacingDirection.Diagonal:
			return this.IsNearMove(move);
		case FacingDirection.Horizontal:
			return this.IsAdjacentMove(move);
		case FacingDirection.None:
			return false;
		default:
			return false;
		}
	}

	/// <summary>
	/// Reads the three links on the input side: west when InputX is negative, east otherwise,
	/// including zero. It keeps the allowed ones in order and returns Zero if none pass, the single
	/// candidate if one passes, or a uniform random pick. For example, if only west and southWest
	/// pass, num is 2 and Random.Next(0, 2) returns index 0 or 1.
	/// </summary>
	private Point8 ChooseMove(Point cell)
	{
		PointGroup8 group = SaveStorage.World.cells[cell.X][cell.Y].links;
		int num;
		if (this.collider.InputX < 0f)
		{
			num = 0;
			if (this.IsAllowedMove(group.northWest))
			{
				this.candidates[num++] = group.northWest;
			}
			if (this.IsAllowedMove(group.west))
			{
				this.candidates[num++] = group.west;
			}
			if (this.IsAllowedMove(group.southWest))
			{
				this.candidates[num++] = group.southWest;
			}
			switch (num)
			{
			case 0:
				return Point8.Zero;
			case 1:
				return this.candidates[0];
			}
			return this.candidates[JetpackPathUpdater.random.Next(0, num)];
		}
		int num2 = 0;
		if (this.IsAllowedMove(group.northEast))
		{
			this.candidates[num2++] = group.northEast;
		}
		if (this.IsAllowedMove(group.east))
		{
			this.candidates[num2++] = group.east;
		}
		if (this.IsAllowedMove(group.southEast))
		{
			this.candidates[num2++] = group.southEast;
		}
		switch (num2)
		{
		case 0:
			return Point8.Zero;
		case 1:
			return this.candidates[0];
		default:
			return this.candidates[JetpackPathUpdater.random.Next(0, num2)];
		}
	}

	/// <summary>
	/// Resets the script and writes steps relative to the cell's world origin. If there is no move,
	/// or the move's X points against the input, it first walks to the current cell's edge in the
	/// input direction. The move's shape then picks the rest: a single walk or jump past a
	/// neighbouring cell's edge, a centre walk plus climb for high moves, a near-edge walk plus
	/// speed cut for low moves, or a walk-and-drop for multi-cell horizontal moves.
	/// </summary>
	private void BuildSteps(Point cell, Point8 move)
	{
		this.stepCount = 0;
		this.currentStep = 0;
		Point point = CaveBankManager.CellToWorld(cell);
		if (move == Point8.Zero || ((move.X > 0 && this.collider.InputX < 0f) || (move.X < 0 && this.collider.InputX > 0f)))
		{
			if (this.collider.InputX < 0f)
			{
				this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Walk, StepAction.MoveLeft, -0.6f, this.beyondLeftCondition, point.X + JetpackPathUpdater.leftEdgeOffset);
			}
			else
			{
				this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Walk, StepAction.MoveRight, 0.6f, this.beyondRightCondition, point.X + JetpackPathUpdater.rightEdgeOffset);
			}
		}
		// With no move, the actor paces. For example, with InputX negative it walks left until X
		// is below origin+2, then right until X passes origin+rightEdgeOffset.
		if (move == Point8.Zero)
		{
			if (this.collider.InputX < 0f)
			{
				this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Walk, StepAction.MoveRight, 0.6f, this.beyondRightCondition, point.X + JetpackPathUpdater.rightEdgeOffset);
			}
			else
			{
				this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Walk, StepAction.MoveLeft, -0.6f, this.beyondLeftCondition, point.X + JetpackPathUpdater.leftEdgeOffset);
			}
		}
		else if (move.X > 0)
		{
			// Moves outside the single-step set fall through to the high, drop and low cases
			// below.
			if (move != JetpackPathUpdater.right1 && move != JetpackPathUpdater.downRight1 && move != JetpackPathUpdater.upRight1 && move != JetpackPathUpdater.upRight2 && move != JetpackPathUpdater.downRight2)
			{
				if (move == JetpackPathUpdater.highRight)
				{
					this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Walk, StepAction.MoveRight, 0.6f, this.beyondRightCondition, point.X + JetpackPathUpdater.centerOffset);
					// A jump with a tiny SetSpeed amount that lasts until Y rises above the cell
					// origin minus roomWidth minus 5. Only then does the final rightward push
					// begin; its null condition keeps it active until a landing or the stuck check
					// replans.
					this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Jump, StepAction.SetSpeed, 0.01f, this.aboveCondition, point.Y - CaveBankManager.roomWidth - 5);
					this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Jump, StepAction.MoveRight, 0.6f, null, 0f);
					return;
				}
			}
			else
			{
				// Up moves start with a jump. The two-column moves target the far cell at 1.6
				// times speed, so upRight2 gives a Jump step with amount 0.96.
				StepKind kind = ((move == JetpackPathUpdater.upRight1 || move == JetpackPathUpdater.upRight2) ? StepKind.Jump : StepKind.Walk);
				float speedFactor = ((move == JetpackPathUpdater.upRight2 || move == JetpackPathUpdater.downRight2) ? 1.6f : 1f);
				int offset = (move == JetpackPathUpdater.upRight2 || move == JetpackPathUpdater.downRight2) ? JetpackPathUpdater.farRightOffset : JetpackPathUpdater.nextRightOffset;
				this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(kind, StepAction.MoveRight, speedFactor * 0.6f, this.beyondRightCondition, point.X + offset);
			}
			// right2, right3, upRight3 and right4 take the drop script. Any other move reaching
			// here is tested for lowRight; otherwise the steps already written stand.
			if (move != JetpackPathUpdater.right2 && move != JetpackPathUpdater.right3 && move != JetpackPathUpdater.upRight3 && move != JetpackPathUpdater.right4)
			{
				if (move == JetpackPathUpdater.lowRight)
				{
					// Walks to 10 pixels short of the next cell's right-edge target, then sets
					// SpeedX to 0.01 with no condition until a replan.
					this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Walk, StepAction.MoveRight, 0.6f, this.beyondRightCondition, point.X + JetpackPathUpdater.nearRightOffset);
					this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Walk, StepAction.SetSpeed, 0.01f, null, 0f);
					return;
				}
			}
			else
			{
				// Scale for the drop: 0.7 for right2, 1.4 for right3 and upRight3, and 2 for
				// right4, giving amounts 0.42, 0.84 and 1.2.
				float dropFactor = 0.7f;
				if (move != JetpackPathUpdater.right3 && move != JetpackPathUpdater.upRight3)
				{
					if (move == JetpackPathUpdater.right4)
					{
						dropFactor = 2f;
					}
				}
				else
				{
					dropFactor = 1.4f;
				}
				// The walk ends once the collider's Y passes origin+dropOffset. The following
				// Jump-kind step makes StartStep call TestAndHandleJump while keeping the same
				// push.
				this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Walk, StepAction.MoveRight, dropFactor * 0.6f, this.belowCondition, point.Y + JetpackPathUpdater.dropOffset);
				this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Jump, StepAction.MoveRight, dropFactor * 0.6f, null, 0f);
				return;
			}
		}
		else if (move != JetpackPathUpdater.left1 && move != JetpackPathUpdater.downLeft1 && move != JetpackPathUpdater.upLeft1 && move != JetpackPathUpdater.upLeft2 && move != JetpackPathUpdater.downLeft2)
		{
			// The left-side cases mirror the right-side scripts, with negated amounts and left
			// offsets.
			if (move == JetpackPathUpdater.highLeft)
			{
				this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Walk, StepAction.MoveLeft, -0.6f, this.beyondLeftCondition, point.X + JetpackPathUpdater.centerOffset);
				this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Jump, StepAction.SetSpeed, -0.01f, this.aboveCondition, point.Y - CaveBankManager.roomWidth - 5);
				this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Jump, StepAction.MoveLeft, -0.6f, null, 0f);
				return;
			}
			if (move == JetpackPathUpdater.left2 || move == JetpackPathUpdater.left3 || move == JetpackPathUpdater.upLeft3 || move == JetpackPathUpdater.left4)
			{
				float dropFactor = 0.7f;
				if (move != JetpackPathUpdater.left3 && move != JetpackPathUpdater.upLeft3)
				{
					if (move == JetpackPathUpdater.left4)
					{
						dropFactor = 2f;
					}
				}
				else
				{
					dropFactor = 1.4f;
				}
				this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Walk, StepAction.MoveLeft, -dropFactor * 0.6f, this.belowCondition, point.Y + JetpackPathUpdater.dropOffset);
				this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Jump, StepAction.MoveLeft, -dropFactor * 0.6f, null, 0f);
				return;
			}
			if (move == JetpackPathUpdater.lowLeft)
			{
				this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Walk, StepAction.MoveLeft, -0.6f, this.beyondLeftCondition, point.X + JetpackPathUpdater.nearLeftOffset);
				this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(StepKind.Walk, StepAction.SetSpeed, -0.01f, null, 0f);
				return;
			}
		}
		else
		{
			// Single-step left moves. For example, downLeft2 gives a Walk with amount -0.96 until
			// X is below origin+farLeftOffset.
			StepKind kind = ((move == JetpackPathUpdater.upLeft1 || move == JetpackPathUpdater.upLeft2) ? StepKind.Jump : StepKind.Walk);
			float speedFactor = ((move == JetpackPathUpdater.upLeft2 || move == JetpackPathUpdater.downLeft2) ? 1.6f : 1f);
			int offset = (move == JetpackPathUpdater.upLeft2 || move == JetpackPathUpdater.downLeft2) ? JetpackPathUpdater.farLeftOffset : JetpackPathUpdater.nextLeftOffset;
			this.steps[this.stepCount++] = new JetpackPathUpdater.PathStep(kind, StepAction.MoveLeft, -speedFactor * 0.6f, this.beyondLeftCondition, point.X + offset);
		}
	}

	/// <summary>
	/// Replans from the collider's current cell and does nothing once the row is at or past
	/// gridHeight. A cell whose links are not valid is replaced by the cell one column to the
	/// right. TurnTowardOwner runs before ChooseMove, which reads InputX to pick a side, and
	/// StartStep then begins the first step.
	/// </summary>
	private void PlanNextMove()
	{
		Point point = CaveBankManager.WorldToCell(this.collider.WorldPosition);
		if (point.Y >= CaveBankManager.gridHeight)
		{
			return;
		}
		if (!SaveStorage.World.cells[point.X][point.Y].links.isValid)
		{
			point.X++;
		}
		this.TurnTowardOwner();
		Point8 a_expectedToInputPoint = this.ChooseMove(point);
		this.BuildSteps(point, a_expectedToInputPoint);
		this.StartStep();
	}

	/// <summary>
	/// The collider must be a HeroCompanionActor, or the cast throws. This acts once per
	/// activation: it clears the flag, and if the owner lies behind Direction (negative dot
	/// product) it zeroes SpeedX and feeds an entry opposite Hor. For example, facing right with
	/// the owner to the left gives -0.6. If GetFacing then reports None, Hor is flipped directly.
	/// </summary>
	private void TurnTowardOwner()
	{
		HeroCompanionActor companion = (HeroCompanionActor)this.collider;
		if (!companion.IsActivated())
		{
			return;
		}
		companion.SetActivated(false);
		Point worldPosition = companion.WorldPosition;
		Point worldPosition2 = companion.GetOwnerHero().WorldPosition;
		Vector2 value = new Vector2((float)(worldPosition2.X - worldPosition.X), (float)(worldPosition2.Y - worldPosition.Y));
		if (Vector2.Dot(value, companion.Direction) >= 0f)
		{
			return;
		}
		float positionX = (companion.Hor == HorizontalDirection.Right) ? -0.6f : 0.6f;
		base.SpeedX = 0f;
		this.collider.HandleEntry(positionX, 0f, 0f);
		if (companion.GetFacing() != FacingDirection.None)
		{
			return;
		}
		companion.SetHorizontalFacing((companion.Hor == HorizontalDirection.Right) ? HorizontalDirection.Left : HorizontalDirection.Right);
	}

	public bool IsBeyondRight(float position)
	{
		return this.collider.WorldPosition.X > position;
	}

	public bool IsBeyondLeft(float position)
	{
		return this.collider.WorldPosition.X < position;
	}

	public bool IsBelowLimit(float position)
	{
		return this.collider.WorldPosition.Y > position;
	}

	public bool IsAboveLimit(float position)
	{
		return this.collider.WorldPosition.Y < position;
	}

	/// <summary>
	/// Only Jump steps act on entry: they clear hasLanded so the next grounded contact replans, and
	/// they request a jump. Walk steps rely on ApplyStep alone.
	/// </summary>
	private void StartStep()
	{
		StepKind kind = this.steps[this.currentStep].kind;
		if (kind != StepKind.Jump)
		{
			return;
		}
		this.hasLanded = false;
		this.collider.TestAndHandleJump();
	}

	/// <summary>
	/// Move steps feed amount as horizontal input with the elapsed milliseconds scaled to seconds
	/// (16 ms gives 0.016). SetSpeed writes amount straight into SpeedX on every update.
	/// </summary>
	private void ApplyStep(GameTime gameTime)
	{
		if (this.currentStep < 0)
		{
			return;
		}
		StepAction action = this.steps[this.currentStep].action;
		float num = this.steps[this.currentStep].amount;
		switch (action)
		{
		case StepAction.MoveLeft:
			this.collider.HandleEntry(num, 0f, gameTime.ElapsedGameTime.Milliseconds * 0.001f);
			return;
		case StepAction.MoveRight:
			this.collider.HandleEntry(num, 0f, gameTime.ElapsedGameTime.Milliseconds * 0.001f);
			return;
		case StepAction.SetSpeed:
			base.SpeedX = num;
			break;
		}
	}

	/// <summary>
	/// On the 21st consecutive unchanged update it resets the count, negates InputX and replans. It
	/// then returns true, so AdvanceStep skips its condition test for that update. The first call
	/// compares against Point.Zero.
	/// </summary>
	private bool CheckStuck()
	{
		bool result = this.collider.WorldPosition == this.lastPosition;
		this.lastPosition = this.collider.WorldPosition;
		if (!result)
		{
			this.stuckFrames = 0;
		}
		if (result && ++this.stuckFrames > 20)
		{
			this.stuckFrames = 0;
			this.collider.InputX = -this.collider.InputX;
			this.PlanNextMove();
			return true;
		}
		return false;
	}

	/// <summary>
	/// When the active step's condition holds for its target, it starts the next step, or replans
	/// after the last one. A null condition leaves the step active until a landing or the stuck
	/// check replans.
	/// </summary>
	private void AdvanceStep()
	{
		if (this.CheckStuck())
		{
			return;
		}
		if (this.currentStep < 0)
		{
			return;
		}
		if (this.steps[this.currentStep].condition == null)
		{
			return;
		}
		if (this.steps[this.currentStep].condition(this.steps[this.currentStep].target))
		{
			if (++this.currentStep == this.stepCount)
			{
				this.PlanNextMove();
				return;
			}
			this.StartStep();
		}
	}

	public Point GetTargetPoint()
	{
		return this.targetPoint;
	}

	public void SetTargetPoint(Point point)
	{
		this.targetPoint = point;
	}

	public FacingDirection GetMoveMode()
	{
		return this.moveMode;
	}

	/// <summary>
	/// The new mode narrows the move sets IsAllowedMove consults from the next plan on.
	/// </summary>
	public void SetMoveMode(FacingDirection mode)
	{
		this.moveMode = mode;
	}
}
