/*
 * Platform that adds a second sprite, either animated or fixed, over its TexturedPlatform look and
 * reports a hit to any collider that touches it. Construction picks an animator for the motion
 * kind. If the TexturedPlatform row has several frames, the animator is a LinearTextureUpdater
 * wrapped as a TintedObject; otherwise it is one loaded texture. Update steps the base platform
 * and then this animator. Draw renders the base and then hands the animator and DrawBase to
 * EncounterHelpers. SetIndex and GetTarget both reach the same animator, and SetDamageLevel sets
 * the value that TexturedPlatform returns as contact damage.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Base;
using PlatformanceBase;
using PlatformBase;
using TreasureHunt;

public class AnimatedPlatform : TexturedPlatform, ITargeted
{
	/// <summary>
	/// The overlay animator that Update, Draw, SetIndex and GetTarget all share; both constructors
	/// set it before returning.
	/// </summary>
	private TintedObject currentAnimator;

	private TexturedPlatform.MotionKind motionKind;

	/// <summary>
	/// Holds 15 rows, one per motion kind, in the same order as TexturedPlatform.TexturePaths and
	/// CollisionPaths, because all three are indexed by (int)MotionKind.
	/// </summary>
	public static string[][] AnimatedTexturePaths;

	public AnimatedPlatform(ContentManager contentManager, PlatformBase.ClusterSet clusterSet, PlatformBase.Collider collider, TexturedPlatform.MotionKind motionKind) : base(contentManager, clusterSet, collider, motionKind)
	{
		this.InitializeAnimator(contentManager, motionKind);
	}

	public AnimatedPlatform(ContentManager contentManager, Texture2D texture, Texture2D collisionTexture, Color[] colors, PlatformBase.ClusterSet clusterSet, PlatformBase.Collider collider, TexturedPlatform.MotionKind motionKind) : base(contentManager, texture, collisionTexture, colors, clusterSet, collider, motionKind)
	{
		this.InitializeAnimator(contentManager, motionKind);
	}

	static AnimatedPlatform()
	{
		// The animated fire-circle rows play frames 01, 02, 03, 02, so looping the four steps runs
		// forward and back without jumping from 03 straight to 01.
		AnimatedPlatform.AnimatedTexturePaths = new string[][]
		{
			new string[] { string.Empty },
			new string[] { string.Empty },
			new string[] { string.Empty },
			new string[] { string.Empty },
			new string[] { string.Empty },
			new string[] { string.Empty },
			new string[]
			{
				"textures/sprites/Blocks/electricBlock01_C",
				"textures/sprites/Blocks/electricBlock02_C",
				"textures/sprites/Blocks/electricBlock03_C",
				"textures/sprites/Blocks/electricBlock04_C"
			},
			new string[]
			{
				"textures/sprites/Blocks/sharpBlock01_C",
				"textures/sprites/Blocks/sharpBlock02_C",
				"textures/sprites/Blocks/sharpBlock03_C",
				"textures/sprites/Blocks/sharpBlock04_C"
			},
			new string[] { string.Empty },
			new string[] { string.Empty },
			new string[]
			{
				"textures/sprites/Traps/Circus/fireCircle_10x140_01",
				"textures/sprites/Traps/Circus/fireCircle_10x140_02",
				"textures/sprites/Traps/Circus/fireCircle_10x140_03",
				"textures/sprites/Traps/Circus/fireCircle_10x140_02"
			},
			new string[] { "textures/sprites/Traps/Circus/fireCircle_10x140_01" },
			new string[]
			{
				"textures/sprites/Traps/Circus/fireCircle_10x110_01",
				"textures/sprites/Traps/Circus/fireCircle_10x110_02",
				"textures/sprites/Traps/Circus/fireCircle_10x110_03",
				"textures/sprites/Traps/Circus/fireCircle_10x110_02"
			},
			new string[] { "textures/sprites/Traps/Circus/fireCircle_10x110_01" },
			new string[] { string.Empty }
		};
	}

	private void InitializeAnimator(Microsoft.Xna.Framework.Content.ContentManager contentManager, TexturedPlatform.MotionKind motionKind)
	{
		// The branch depends on the length of the TexturedPlatform row, not this table's, but the
		// frames come from this table. For example, a kind with four base frames gets a four-step
		// updater over its row here, and a one-frame kind loads element 0 as a fixed texture.
		if (TexturedPlatform.GetTexturePaths()[(int)motionKind].Length > 1)
		{
			PlatformBase.LinearTextureUpdater linearTextureUpdater = new PlatformBase.LinearTextureUpdater(contentManager, AnimatedPlatform.AnimatedTexturePaths[(int)motionKind], GameTuning.MaxHealth, (uint)AnimatedPlatform.AnimatedTexturePaths[(int)motionKind].Length);
			this.SetCurrentAnimator(new TextureUpdaterWrapper(linearTextureUpdater));
		}
		else
		{
			this.SetCurrentAnimator(new TextureSource(contentManager.Load<Texture2D>(AnimatedPlatform.AnimatedTexturePaths[(int)motionKind][0])));
		}
		// Stored so SetDamageLevel can choose its multiplier by kind.
		this.motionKind = motionKind;
	}

	public override bool HandleContact(PlatformBase.Collider a_collider, ref PlatformBase.CollisionStruct collisionStruct)
	{
		// Base contact handling runs first, then the collider is told it hit this platform. The
		// method returns true whatever the base returned.
		base.HandleContact(a_collider, ref collisionStruct);
		a_collider.HandleHit(this);
		return true;
	}

	public override bool Update(GameTime gameTime)
	{
		base.Update(gameTime);
		// The overlay animator is stepped on every update, separately from the base platform's own
		// update.
		this.CurrentAnimator().Update(gameTime);
		return true;
	}

	public override void Draw(SpriteBatch spriteBatch, Base.DisplayWindow a_displayWindow)
	{
		base.Draw(spriteBatch, a_displayWindow);
		// DrawBase is passed instead of Draw so the helper renders the platform through the base
		// implementation rather than calling back into this override.
		EncounterHelpers.DrawWithTemporaryAppearance(this, this.CurrentAnimator(), new DrawHandler(this.DrawBase), spriteBatch, a_displayWindow);
	}

	public void DrawBase(SpriteBatch spriteBatch, Base.DisplayWindow displayWindow)
	{
		base.Draw(spriteBatch, displayWindow);
	}

	public virtual void SetIndex(int index)
	{
		// The tint for this index goes only to the overlay animator.
		this.CurrentAnimator().SetTint(EncounterHelpers.GetColor(index));
	}

	public override void SetDamageLevel(int level)
	{
		// ElectricBlock scales the level's Speed stat by RecoilAmount and every other kind scales
		// it by SpreadRate. The result goes into speed, which GetContactDamage returns.
		if (this.motionKind == TexturedPlatform.MotionKind.ElectricBlock)
		{
			this.speed = GameTuning.GetScaledStat(level, StatIndex.Speed) * GameTuning.RecoilAmount;
			return;
		}
		this.speed = GameTuning.GetScaledStat(level, StatIndex.Speed) * GameTuning.SpreadRate;
	}

	public virtual TintedObject GetTarget()
	{
		return this.CurrentAnimator();
	}

	public TintedObject CurrentAnimator()
	{
		return this.currentAnimator;
	}

	public void SetCurrentAnimator(TintedObject animator)
	{
		this.currentAnimator = animator;
	}
}
