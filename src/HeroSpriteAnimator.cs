/*
 * Chooses the hero's sprite each update from the speed of its gravity-driven movement. At
 * construction it loads 18 hero textures only to read their sizes, and allocates a RenderTarget2D
 * of matching size for each one. Those targets, not the loaded textures, are what GetTexture hands
 * out. The array is exposed through GetRenderTargets and SetRenderTargets, and this class only
 * selects among the targets. Update sets the facing flip, picks an AnimationFrame, and adds the
 * collider's Vert value to form an index. It also records a coarse movement state.
 */
using System;
using Microsoft.Xna.Framework;
using PlatformBase;
using Microsoft.Xna.Framework.Graphics;
using Base;
using TreasureHunt;
using Microsoft.Xna.Framework.Content;

public sealed class HeroSpriteAnimator : IUpdatable, ITextureUpdater
{
	/// <summary>
	/// Layout contract: six groups (dive, idle, jump, run01, run02, run03) of three variants each
	/// (plain, down, up). SetFrame indexes this array as an AnimationFrame value plus the
	/// collider's Vert value, so those enum values must land on these positions or the lookup picks
	/// the wrong sprite or runs past index 17.
	/// </summary>
	private void CreateRenderTargets()
	{
		ContentManager contentManager = GameServices.GetRenderService().GetContentManager();
		GraphicsDevice graphicsDevice = GameServices.GetRenderService().GraphicsDevice;
		this.renderTargets = new RenderTarget2D[18];
		// The texture is loaded only so the matching render target gets the same Width and Height.
		Texture2D texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_dive");
		this.renderTargets[0] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
		texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_dive_down");
		this.renderTargets[1] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
		texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_dive_up");
		this.renderTargets[2] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
		texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_idle");
		this.renderTargets[3] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
		texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_idle_down");
		this.renderTargets[4] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
		texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_idle_up");
		this.renderTargets[5] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
		texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_jump");
		this.renderTargets[6] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
		texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_jump_down");
		this.renderTargets[7] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
		texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_jump_up");
		this.renderTargets[8] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
		texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_run01");
		this.renderTargets[9] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
		texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_run01_down");
		this.renderTargets[10] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
		texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_run01_up");
		this.renderTargets[11] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
		texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_run02");
		this.renderTargets[12] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
		texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_run02_down");
		this.renderTargets[13] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
		texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_run02_up");
		this.renderTargets[14] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
		texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_run03");
		this.renderTargets[15] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
		texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_run03_down");
		this.renderTargets[16] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
		texture2D = contentManager.Load<Texture2D>("textures/sprites/Hero/hero_run03_up");
		this.renderTargets[17] = new RenderTarget2D(graphicsDevice, texture2D.Width, texture2D.Height);
	}

	public HeroSpriteAnimator(Collider collider)
	{
		this.collider = collider;
		this.CreateRenderTargets();
		// Index 0, the plain dive slot, is selected here so GetTexture has a value before the
		// first Update.
		this.SetCurrentTexture(this.renderTargets[0]);
	}

	public Texture2D GetTexture()
	{
		return this.GetCurrentTexture();
	}

	/// <summary>
	/// Textures set from outside are ignored. The shown texture changes only through Update's frame
	/// choice.
	/// </summary>
	public void SetTexture(Texture2D a_texture)
	{
	}

	public bool Update(GameTime gameTime)
	{
		// Precondition: the collider must be a Movable whose PositionUpdater is a
		// GravityPositionUpdater. Otherwise the as-cast yields null and the first Speed read
		// throws.
		GravityPositionUpdater gravityPositionUpdater = (((Movable)this.GetCollider()).PositionUpdater as GravityPositionUpdater);
		// Facing is applied before any branch, so the flip is kept current even on the early
		// returns.
		this.UpdateFacing(gravityPositionUpdater);
		// Vertical speed wins over horizontal. A Y speed below -0.2 gives Jump, and one above 0.05
		// gives Dive. Only speeds in between reach the idle and run checks. Because the band is
		// uneven, a Y speed of -0.1 still counts as grounded.
		if (gravityPositionUpdater.Speed.Y < -0.2f)
		{
			this.SetFrame(AnimationFrame.Jump);
			this.SetState(PossibleStates.InAir);
			return true;
		}
		if (gravityPositionUpdater.Speed.Y > 0.05f)
		{
			this.SetFrame(AnimationFrame.Dive);
			this.SetState(PossibleStates.Falling);
			return true;
		}
		// At an X speed within ±0.05 the hero counts as standing. runDistance is left untouched,
		// so the run cycle resumes from the same phase.
		if (gravityPositionUpdater.Speed.X <= 0.05f && gravityPositionUpdater.Speed.X >= -0.05f)
		{
			this.SetFrame(AnimationFrame.Idle);
			this.SetState(PossibleStates.Stand);
			return true;
		}
		int frameRate = GameTuning.FrameRate;
		// The signed X speed accumulates here, and this class never resets it.
		this.runDistance += gravityPositionUpdater.Speed.X;
		// The phase is the distance modulo FrameRate, made positive. For example, with a FrameRate
		// of 60 and a runDistance of -130.7, the remainder is -10.7, which becomes 10. That is
		// below 60 × 0.3333 ≈ 20, so it falls in the first band.
		int num = (int)Math.Abs((double)(this.runDistance % (float)frameRate));
		// There are three bands. Phases above 0 and below one third give Run1 when moving right,
		// otherwise Run3. Phases up to two thirds give Run2. The rest, including exactly 0, give
		// Run3 when moving right, otherwise Run1. So the run01 and run03 order is swapped when
		// moving left.
		if (num > 0 && num < (float)frameRate * 0.3333f)
		{
			if (gravityPositionUpdater.SpeedX > 0.01f)
			{
				this.SetFrame(AnimationFrame.Run1);
			}
			else
			{
				this.SetFrame(AnimationFrame.Run3);
			}
		}
		else if (num >= (float)frameRate * 0.3333f && num < (float)frameRate * 0.6666f)
		{
			this.SetFrame(AnimationFrame.Run2);
		}
		else if (gravityPositionUpdater.SpeedX > 0.01f)
		{
			this.SetFrame(AnimationFrame.Run3);
		}
		else
		{
			this.SetFrame(AnimationFrame.Run1);
		}
		this.SetState(PossibleStates.Running);
		return true;
	}

	private void SetFrame(AnimationFrame frame)
	{
		this.SetCurrentTexture(this.renderTargets[(int)(frame + (int)this.GetCollider().Vert)]);
	}

	private void UpdateFacing(PlatformBase.GravityPositionUpdater gravityPositionUpdater)
	{
		// Sprites are drawn unflipped only for Right. Any other direction flips them horizontally.
		if (this.GetCollider().Hor == HorizontalDirection.Right)
		{
			((Drawable)this.GetCollider()).CurrentSpriteEffects = SpriteEffects.None;
			return;
		}
		((Drawable)this.GetCollider()).CurrentSpriteEffects = SpriteEffects.FlipHorizontally;
	}

	public RenderTarget2D[] GetRenderTargets()
	{
		return this.renderTargets;
	}

	public void SetRenderTargets(RenderTarget2D[] renderTargets)
	{
		// The current texture keeps pointing at a target from the old array until the next Update
		// picks a frame.
		this.renderTargets = renderTargets;
	}

	public Collider GetCollider()
	{
		return this.collider;
	}

	public PossibleStates GetState()
	{
		return this.state;
	}

	public void SetState(PossibleStates state)
	{
		this.state = state;
	}

	public Texture2D GetCurrentTexture()
	{
		return this.currentTexture;
	}

	public void SetCurrentTexture(Texture2D texture)
	{
		this.currentTexture = texture;
	}

	private RenderTarget2D[] renderTargets;

	private Collider collider;

	private PossibleStates state;

	private Texture2D currentTexture;

	private float runDistance;
}
