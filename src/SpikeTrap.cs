/*
 * Spike obstacle in two kinds chosen by a SpikeKind index, each with an animated front texture, a
 * single-frame color layer and a collision mask. Update advances the base obstacle and then the
 * color layer. Draw passes the base drawing, through a cached delegate, to a helper together with
 * the color layer, then draws the base again. Contact damage comes from level depth and the tint
 * from an index.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Base;
using PlatformBase;

public sealed partial class SpikeTrap : Obstacle, ITargeted, IContactDamage
{
	float m_contactDamage;
	/// <summary>
	/// Made once in initialize so Draw reuses it instead of allocating a new delegate on each call.
	/// </summary>
	DrawHandler drawModelDlgt;
	TintedObject m_backAndFrontTex;
	
	/// <summary>
	/// Indexed by (int)SpikeKind, so only 0 and 1 are valid; kind 0 has five frames and kind 1
	/// four, with its second frame repeated last.
	/// </summary>
	public static string[][] spikeTexturePaths = {
														new string[] {"textures/sprites/Traps/spikes01", "textures/sprites/Traps/spikes02", "textures/sprites/Traps/spikes03", "textures/sprites/Traps/spikes04", "textures/sprites/Traps/spikes05"},
														new string[] {"textures/sprites/Traps/spikePlant01", "textures/sprites/Traps/spikePlant02", "textures/sprites/Traps/spikePlant03", "textures/sprites/Traps/spikePlant02"},
													};

	public static string[][] spikeColorTexturePaths = {
														new string[] {"textures/sprites/Traps/spikes_C"},
														new string[] {"textures/sprites/Traps/spikePlant_C"}
													};

	public static string[] spikeCollisionPaths = { 
												"textures/sprites/Traps/spikes_COL",
												"textures/sprites/Traps/spikePlant_COL"
											};

	public SpikeTrap(ContentManager contentManager_a, ClusterSet clusterSet_a, Collider collider_a, SpikeKind type_a) :
		base( contentManager_a, GetSpikeTexturePaths()[(int)type_a][0], GetSpikeCollisionPaths()[(int)type_a], clusterSet_a, collider_a)
	{
		initialize(contentManager_a, type_a);
	}

	public SpikeTrap(ContentManager contentManager_a, Texture2D front_a, Texture2D collision_a, Color[] colorArray_a, ClusterSet clusterSet_a, Collider collider_a, SpikeKind type_a) :
		base(contentManager_a, front_a, collision_a, colorArray_a, clusterSet_a, collider_a)
	{
		initialize(contentManager_a, type_a);
	}
	
	private void initialize(ContentManager contentManager_a, SpikeKind type_a)
	{
		// Both kinds have more than one frame, so this branch is taken; the color updater gets the
		// one-entry color list, a single frame.
		if(GetSpikeTexturePaths()[(int)type_a].Length > 1)
		{
			TextureUpdater = new LinearTextureUpdater(contentManager_a, spikeTexturePaths[(int)type_a],200,(uint)spikeTexturePaths[(int)type_a].Length);
			LinearTextureUpdater backTexUpdater = new LinearTextureUpdater(contentManager_a, spikeColorTexturePaths[(int)type_a],200,(uint)spikeColorTexturePaths[(int)type_a].Length);

			SetSpikeAnimator(new TextureUpdaterWrapper(backTexUpdater));
		}
		else
		{
			SetSpikeAnimator(new TextureSource(contentManager_a.Load<Texture2D>(spikeColorTexturePaths[(int)type_a][0])));
		}
		
		// A StatefulPositionUpdater with a null argument drives the spike's position.
		PositionUpdater = new StatefulPositionUpdater(null);
		drawModelDlgt = new DrawHandler(DrawBase);
	}

	public override bool Update(GameTime gameTime)
	{
		base.Update(gameTime);
		
		GetSpikeAnimator().Update(gameTime);
		
		return true;
	}
	
	public override void Draw(SpriteBatch spriteBatch, DisplayWindow displayWindow_a)
	{
		EncounterHelpers.DrawWithTemporaryAppearance(this, GetSpikeAnimator(), drawModelDlgt, spriteBatch, displayWindow_a);
	
		base.Draw(spriteBatch, displayWindow_a);
	}

	public void DrawBase(SpriteBatch spriteBatch_a, DisplayWindow displayWindow_a)
	{
		base.Draw(spriteBatch_a, displayWindow_a);
	}
	
	public void SetDamageLevel(int levelDepth)
	{
		// Damage is the speed stat at this depth scaled by BurnRate, and must be set before
		// GetContactDamage is read.
		m_contactDamage = GameTuning.GetScaledStat(levelDepth, StatIndex.Speed) * GameTuning.BurnRate;
	}

	public float GetContactDamage()
	{
		return m_contactDamage;
	}

	public void SetIndex(int index_a)
	{
		GetSpikeAnimator().SetTint(EncounterHelpers.GetColor(index_a));
	}

	public TintedObject GetTarget()
	{
		return GetSpikeAnimator();
	}
	
	public TintedObject GetSpikeAnimator()
	{
		return m_backAndFrontTex;
	}

	public void SetSpikeAnimator(TintedObject textureState_a)
	{
		m_backAndFrontTex = textureState_a;
	}
	
	public static string[][] GetSpikeTexturePaths()
	{
		return spikeTexturePaths;
	}

	public static string[] GetSpikeCollisionPaths()
	{
		return spikeCollisionPaths;
	}
}
