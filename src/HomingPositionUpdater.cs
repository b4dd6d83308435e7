/*
 * Moves an object in a straight line at constant speed while steering its heading toward the
 * player or a random direction, spreading each turn over a fixed number of Update calls. Update
 * consumes a pending aim request or, once the retarget countdown runs out, picks a random heading.
 * StartTurn splits the angle difference into equal per-frame steps, which Update applies through
 * SetAngle, and SetAngle rebuilds Speed from the angle. The repulse overrides mirror the heading
 * off a side, stop any turn in progress and nudge the position one unit away.
 */
using Base;
using PlatformBase;
using BaseDataTypes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

public sealed class HomingPositionUpdater : BouncingPositionUpdater
{
	public HomingPositionUpdater(Vector2 a_position, Vector2 a_speed, TreasureHero a_player) : base (a_position, a_speed)
	{
		player = a_player;
	}

	public override Boolean Update(GameTime gameTime)
	{
		// The countdown is in milliseconds, matching RetargetInterval, and goes negative before a
		// random retarget refills it.
		retargetTimer -= gameTime.ElapsedGameTime.Milliseconds;

		// A pending aim takes precedence and, through AimAtTarget, also refills the countdown, so
		// no random turn follows in the same frame.
		if (IsAimPending())
		{
			SetAimPending(false);
			AimAtTarget();
		}
		else if (retargetTimer < 0)
		{
			RandomizeAngle();
			retargetTimer = HomingPositionUpdater.RetargetInterval;
		}

		// StartTurn sets the count to TurnSteps, so decrementing before the check applies exactly
		// 25 steps (counts 24 down to 0); after that the count keeps falling below zero and the
		// heading stays fixed.
		int n = GetStepsRemaining();
		n--;
		SetStepsRemaining(n);

		if (n >= 0)
		{
			double angle = GetAngle();
			angle += GetAngleStep();
			NormalizeAngle(ref angle);
			SetAngle(angle);
		}

		// Position advances by Speed once per call, whatever time has elapsed.
		base.PositionX = base.PositionX + base.Speed.X;
		base.PositionY = base.PositionY + base.Speed.Y;

		return true;
	}

	/// <summary>
	/// Wraps the angle into [-π, π] by whole turns, e.g. 3.5 becomes 3.5 - 2π ≈ -2.78.
	/// </summary>
	private void NormalizeAngle(ref double angle)
	{
		while (angle < -MathHelper.Pi)
		{
			angle += MathHelper.TwoPi;
		}

		while (angle > MathHelper.Pi)
		{
			angle -= MathHelper.TwoPi;
		}
	}

	public void RandomizeAngle()
	{
		// Maps an integer from 0 to 60000 inclusive onto [-π, π]; a draw of 30000 gives 0.
		double angle = MathHelper.TwoPi * GameTuning.Rng.Next(0, 60000 + 1) / 60000f - MathHelper.Pi;
		StartTurn(angle);
	}

	public void AimAtTarget()
	{
		Point playerPosition = ((Movable)player).WorldPosition;

		// Unit vector from this object's position toward the player's world position.
		Vector2 targetDirection = new Vector2(playerPosition.X, playerPosition.Y);
		targetDirection -= Position;
		targetDirection.Normalize();
		double angleRad = AngleOfVector(targetDirection);
		StartTurn(angleRad);
		retargetTimer = HomingPositionUpdater.RetargetInterval;
	}

	/// <summary>
	/// Expects a unit vector: positive X uses Asin(Y), giving (-π/2, π/2); otherwise Acos(X),
	/// giving [π/2, π], takes its sign from Y, so (-0.6, -0.8) gives about -2.21.
	/// </summary>
	private Double AngleOfVector(Vector2 a_vector)
	{
		if (a_vector.X > 0)
		{
			return Math.Asin(a_vector.Y);
		}
		else
		{
			Double cosRad = Math.Acos(a_vector.X);

			if (a_vector.Y < 0)
			{
				return -cosRad;
			}
			else
			{
				return cosRad;
			}
		}
	}

	public void StartTurn(Double targetAngleRad)
	{
		Double angleRad = GetAngle();

		// Each of the 25 steps adds an equal share of the raw difference, e.g. turning from 0 to
		// π/2 adds π/50 per step; Update wraps intermediate angles past ±π.
		Double degreesToTurn = (targetAngleRad - angleRad);

		SetAngleStep(degreesToTurn / HomingPositionUpdater.TurnSteps);

		SetStepsRemaining(HomingPositionUpdater.TurnSteps);
	}

	public override void RightRepulse(Collidable a_collidable)
	{
		// Headings with a rightward component are mirrored to point left: π - a keeps the sine and
		// flips the cosine.
		if (GetAngle() >= 0 && GetAngle() < Math.PI / 2)
		{
			SetAngle(Math.PI - GetAngle());
		}
		else if (GetAngle() <= 0 && GetAngle() > -Math.PI / 2)
		{
			SetAngle(-Math.PI - GetAngle());
		}

		// A zero count stops any turn in progress, because Update decrements before checking.
		SetStepsRemaining(0);

		base.PositionX = base.PositionX + (-1);
	}

	public override void LeftRepulse(Collidable a_collidable)
	{
		if (GetAngle() > Math.PI / 2 && GetAngle() <= Math.PI)
		{
			SetAngle(Math.PI - GetAngle());
		}
		else if (GetAngle() < -Math.PI / 2 && GetAngle() >= -Math.PI)
		{
			SetAngle(-Math.PI - GetAngle());
		}

		SetStepsRemaining(0);
		
		base.PositionX = base.PositionX + 1;
	}

	public override void UpRepulse(Collidable a_collidable)
	{
		// A negative angle becomes its positive mirror, flipping only the vertical speed
		// component.
		if (GetAngle() < 0)
		{
			SetAngle(-GetAngle());
		}

		SetStepsRemaining(0);
		
		base.PositionY = base.PositionY + 1;
	}

	public override void DownRepulse(Collidable a_collidable, Boolean handlePosition)
	{
		if (GetAngle() > 0)
		{
			SetAngle(-GetAngle());
		}

		SetStepsRemaining(0);
		
		base.PositionY = base.PositionY + (-1);
	}

	public Double GetAngle()
	{
		return angle;
	}

	public void SetAngle(Double value)
	{
		this.angle = value;
		// Keeps the current speed magnitude and points it along the new angle; a zero speed stays
		// zero.
		base.Speed = base.Speed.Length() * new Vector2((Single)Math.Cos(GetAngle()), (Single)Math.Sin(GetAngle()));
	}

	public Single GetRetargetTimer()
	{
		return retargetTimer;
	}

	public void SetRetargetTimer(Single value)
	{
		this.retargetTimer = value;
	}

	public Double GetAngleStep()
	{
		return angleStep;
	}

	public void SetAngleStep(Double value)
	{
		this.angleStep = value;
	}

	public Int32 GetStepsRemaining()
	{
		return stepsRemaining;
	}

	public void SetStepsRemaining(Int32 value)
	{
		this.stepsRemaining = value;
	}

	public Boolean IsAimPending()
	{
		return aimPending;
	}

	public void SetAimPending(Boolean value)
	{
		this.aimPending = value;
	}

	private TreasureHero player;
	private Double angle;
	private Double angleStep;
	private Int32 stepsRemaining;
	private Single retargetTimer;
	/// <summary>
	/// Set from outside through SetAimPending and consumed by the next Update.
	/// </summary>
	private Boolean aimPending;

	private static readonly Int32 TurnSteps = 25;
	private static readonly Single RetargetInterval = 2500;
}
