using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using PlatformBase;
using Base;

/// <summary>
/// This class extends PlatformBase.GravityPositionUpdater. It keeps its object inside the
/// current region of the level and records whether the object has landed.
/// Instantiates a new instance of BoundedGravityPositionUpdater.
/// </summary>
public sealed class BoundedGravityPositionUpdater : PlatformBase.GravityPositionUpdater
{
	#region fields
	private CasingSpawner spawner;
	private bool grounded;
	#endregion
	#region constructors

	/// <summary>
	/// Instantiates a new instance of BoundedGravityPositionUpdater.
	/// </summary>
	public BoundedGravityPositionUpdater(Microsoft.Xna.Framework.Vector2 position, Microsoft.Xna.Framework.Vector2 velocity, float weight,
		Microsoft.Xna.Framework.Vector2 maxVelocity, float windMultiplier, float windResistance,
		float gravity, CasingSpawner spawner)
		:base(position, velocity, weight, maxVelocity, windMultiplier, windResistance, gravity)
	{
		this.spawner = spawner;
		grounded = false;
	}

	#endregion
	#region static functions
	private static Point offset = new Point(10, -20);
	#endregion
	#region virtual functions

	/// <summary>
	/// Executes the base collision response for a rightward entry into 
	/// <paramref name="a_collidable"/>.
	/// </summary>
	/// <param name="a_collidable">An instance of 
	/// <see cref="PlatformBase.Collidable" />
	/// .</param>
	public override void RightRepulse(PlatformBase.Collidable a_collidable)
	{
		base.RightRepulse(a_collidable);
	}

	/// <summary>
	/// Executes the base collision response for a leftward entry into 
	/// <paramref name="a_collidable"/>.
	/// </summary>
	/// <param name="a_collidable">An instance of 
	/// <see cref="PlatformBase.Collidable" />
	/// .</param>
	public override void LeftRepulse(PlatformBase.Collidable a_collidable)
	{
		base.LeftRepulse(a_collidable);
	}

	/// <summary>
	/// Executes the base collision response for an upward entry into 
	/// <paramref name="a_collidable"/>.
	/// </summary>
	/// <param name="a_collidable">An instance of <see cref="PlatformBase.Collidable" />
	/// .</param>
	public override void UpRepulse(PlatformBase.Collidable a_collidable)
	{
		base.UpRepulse(a_collidable);
	}

	/// <summary>
	/// Executes the base collision response for a downward entry into 
	/// <paramref name="a_collidable"/>
	/// and marks the object as grounded.
	/// </summary>
	/// <param name="a_collidable">An instance of <see cref="PlatformBase.Collidable" />
	/// .</param>
	/// <param name="handlePosition">Whether the base response corrects the position.</param>
	public override void DownRepulse(PlatformBase.Collidable a_collidable, bool handlePosition)
	{
		base.DownRepulse(a_collidable, handlePosition);
		// Set after the base response. Nothing in this class clears it except SetGrounded, so it
		// stays true until a caller resets it.
		grounded = true;
	}

	/// <summary>
	/// Updates movement through the base updater; if the new position lies outside the
	/// current region, the previous position is restored.
	/// </summary>
	/// <param name="gameTime">
	/// 		<see cref="Microsoft.Xna.Framework.GameTime"/>
	/// object that is updated through the game loop.</param>
	public override bool Update(GameTime gameTime)
	{
		// The position is copied before base.Update moves the object, so a step that leaves the
		// region can be undone.
		Vector2 previous = new Vector2(base.Position.X, base.Position.Y);
		
		base.Update(gameTime);
		
		// The cast throws InvalidCastException if the level's bank manager is not a
		// CaveBankManager. The (int) casts truncate toward zero, so X = -0.6 tests as 0 and counts
		// as inside a region that starts at 0.
		if(!((CaveBankManager)spawner.GetLevel().CurrentBankManager).GetUpdatedRegion().Contains((int)base.PositionX, 
			(int)base.PositionY))
		{
			// Both axes are restored even when only one left the region, so sliding along the
			// border is lost for that frame. Velocity is left as the base set it.
			base.PositionX = previous.X;
			base.PositionY = previous.Y;
		}
		// Returns true whatever the base update reported.
		return true;
	}

	public bool IsGrounded()
	{
		return grounded;
	}
	/// <summary>
	/// The only way to clear the flag, because DownRepulse only ever sets it.
	/// </summary>
	public void SetGrounded(bool value)
	{
		grounded = value;
	}
	#endregion
}
