/*
 * Collision actor drawn from one of ten model textures chosen by a GemKind index, which it also
 * stores so callers can read or change the kind later. A frame animator is installed only when the
 * chosen table entry has more than one frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Base;
using PlatformBase;

public sealed class RocketDigger : SimpleCollisionActor
{
	GemKind m_modelKind;

	/// <summary>
	/// Indexed by (int)GemKind, so only 0 to 9 are valid; each entry has one path, which the base
	/// constructor uses for both picture and collision.
	/// </summary>
	public static string[][] modelTexturePaths = {
														new string[] {"textures/sprites/Blocks/RocketDiggerModel01"},
														new string[] {"textures/sprites/Blocks/RocketDiggerModel02"},
														new string[] {"textures/sprites/Blocks/RocketDiggerModel03"},
														new string[] {"textures/sprites/Blocks/RocketDiggerModel04"},
														new string[] {"textures/sprites/Blocks/RocketDiggerModel05"},
														new string[] {"textures/sprites/Blocks/RocketDiggerModel06"},
														new string[] {"textures/sprites/Blocks/RocketDiggerModel07"},
														new string[] {"textures/sprites/Blocks/RocketDiggerModel08"},
														new string[] {"textures/sprites/Blocks/RocketDiggerModel09"},
														new string[] {"textures/sprites/Blocks/RocketDiggerModel10"}
													};

	public RocketDigger(ContentManager contentManager_a, ClusterSet clusterSet_a, Collider collider_a, GemKind kind_a, int frameTime_a) :
		base(contentManager_a, modelTexturePaths[(int)kind_a][0], modelTexturePaths[(int)kind_a][0], clusterSet_a, collider_a)
	{
		// The cast throws InvalidCastException unless collider_a is a TreasureHero or null.
		initialize(contentManager_a, kind_a, frameTime_a, (TreasureHero)collider_a);
	}

	public RocketDigger(ContentManager contentManager_a, Texture2D front_a, Texture2D collision_a, Color[] colorArray_a, ClusterSet clusterSet_a, Collider collider_a, GemKind kind_a, int frameTime_a) :
		base(contentManager_a, front_a, collision_a, colorArray_a, clusterSet_a, collider_a)
	{
		initialize(contentManager_a, kind_a, frameTime_a, (TreasureHero)collider_a);
	}

	private void initialize(ContentManager contentManager_a, GemKind kind_a, int frameTime_a, TreasureHero hero_a)
	{
		m_modelKind = kind_a;
		if (modelTexturePaths[(int)m_modelKind].Length > 1)
		{
			LinearTextureUpdater texUpdater = new LinearTextureUpdater(contentManager_a, modelTexturePaths[(int)m_modelKind], frameTime_a, (uint)modelTexturePaths[(int)m_modelKind].Length);
			TextureUpdater = texUpdater;
		}
	}

	public GemKind GetModelKind()
	{
		return m_modelKind;
	}

	/// <summary>
	/// Changes only the stored kind; the textures loaded at construction stay as they were.
	/// </summary>
	public void SetModelKind(GemKind kind_a)
	{
		m_modelKind = kind_a;
	}
}
