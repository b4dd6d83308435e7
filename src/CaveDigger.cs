/*
 * Builds a rotating trap actor whose sprite, color and collision textures come from parallel
 * tables indexed by a TrapVariant value, with a separate tinted color layer held in m_animator.
 * Update advances the base actor and the color layer, then reverses the spin after three full
 * turns. Draw hands the base drawing and the color layer to a helper, then draws the base again.
 * Contact damage is set from level depth, the tint from an index, and any Bullet2 that touches the
 * digger is released.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Base;
using PlatformBase;
using TreasureHunt;

public sealed partial class CaveDigger : RotationActor, ITargeted, IContactDamage
{
	float m_contactDamage;
	TintedObject m_animator;

	/// <summary>
	/// Indexed by (int)TrapVariant, so only values 0 to 3 are valid; each entry lists animation
	/// frames, and a one-entry list means a static texture.
	/// </summary>
	public static string[][] texturePaths = { new string[] { "textures/sprites/Traps/caveDigger" },
											new string[] { "textures/sprites/Traps/caveDigger2" },
											new string[] { "textures/sprites/Traps/caveDigger3" },
											new string[] { "textures/sprites/Traps/caveDigger4" } };
	public static string[][] colorTexturePaths = { new string[] { "textures/sprites/Traps/caveDigger_C" },
												new string[] { "textures/sprites/Traps/caveDigger2_C" },
												new string[] { "textures/sprites/Traps/caveDigger3_C" },
												new string[] { "textures/sprites/Traps/caveDigger4_C" } };

	public static string[] collisionPaths = { "textures/sprites/Traps/caveDigger_COL",
											"textures/sprites/Traps/caveDigger2_COL",
											"textures/sprites/Traps/caveDigger3_COL",
											"textures/sprites/Traps/caveDigger4_COL" };

	/// <summary>
	/// The base call reads the tables before the constructor body runs, so an out-of-range variant
	/// throws here.
	/// </summary>
	public CaveDigger(ContentManager contentManager_a, ClusterSet clusterSet_a, TreasureHero hero_a, int x, int y, TrapVariant type_a) :
					base(contentManager_a, texturePaths[(int)type_a][0], collisionPaths[(int)type_a], clusterSet_a, hero_a, 0, x, y)
	{
		initialize(contentManager_a, type_a);
	}

	public CaveDigger(ContentManager contentManager_a, Texture2D front_a, Texture2D collision_a, Color[] colorArray_a, ClusterSet clusterSet_a, TreasureHero hero_a, int x, int y, TrapVariant type_a) :
					base(contentManager_a, front_a, collision_a, colorArray_a, clusterSet_a, hero_a, 0, x, y)
	{
		initialize(contentManager_a, type_a);
	}

	private void initialize(ContentManager contentManager_a, TrapVariant type_a)
	{
		// With the current one-frame tables this takes the else branch and loads a single static
		// color texture.
		if (texturePaths[(int)type_a].Length > 1)
		{
			TextureUpdater = new LinearTextureUpdater(contentManager_a, texturePaths[(int)type_a],250,(uint)texturePaths[(int)type_a].Length);
			LinearTextureUpdater backTexUpdater = new LinearTextureUpdater(contentManager_a, colorTexturePaths[(int)type_a],250,(uint)colorTexturePaths[(int)type_a].Length);

			SetAnimator(new TextureUpdaterWrapper(backTexUpdater));
		}
		else
			SetAnimator(new TextureSource(contentManager_a.Load<Texture2D>(colorTexturePaths[(int)type_a][0])));
	}

	public override bool Update(GameTime gameTime)
	{
		base.Update(gameTime);

		GetAnimator().Update(gameTime);
		// 6π is three full turns; resetting Rotation to zero and negating Speed makes the digger
		// swing back the other way.
		if (Math.Abs(Rotation) > (Math.PI * 6.0))
		{
			Rotation = 0.0f;
			Speed = -Speed;
		}

		return true;
	}

	public override void Draw(SpriteBatch spriteBatch, DisplayWindow displayWindow_a)
	{
		// DrawBase wraps base.Draw as a DrawHandler so the helper can draw the body together with
		// the color layer; base.Draw then runs once more directly.
		EncounterHelpers.DrawWithTemporaryAppearance(this, GetAnimator(), new DrawHandler(DrawBase), spriteBatch, displayWindow_a);

		base.Draw(spriteBatch, displayWindow_a);
	}

	public void DrawBase(SpriteBatch spriteBatch_a, DisplayWindow displayWindow_a)
	{
		base.Draw(spriteBatch_a, displayWindow_a);
	}
	
	public override bool HandleContact(Collider collider_a, ref CollisionStruct colStruct)
	{
		bool bRet = base.HandleContact(collider_a, ref colStruct);

		Bullet2 bullet = collider_a as Bullet2;
		if (bullet != null)
			bullet.Release(null);
		
		return bRet;
	}

	public void SetDamageLevel(int levelDepth)
	{
		m_contactDamage = GameTuning.GetScaledStat(levelDepth, StatIndex.Speed) * GameTuning.DriftRate;
	}

	public float GetContactDamage()
	{
		return m_contactDamage;
	}

	public void SetIndex(int index_a)
	{
		GetAnimator().SetTint(EncounterHelpers.GetColor(index_a));
	}

	public TintedObject GetTarget()
	{
		return GetAnimator();
	}

	public TintedObject GetAnimator()
	{
		return m_animator;
	}

	public void SetAnimator(TintedObject textureState_a)
	{
		m_animator = textureState_a;
	}
}
