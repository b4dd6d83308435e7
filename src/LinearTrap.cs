/*
 * Textured platform trap whose motion comes from a LinearPositionUpdater built with null and true;
 * both constructors pass their arguments to TexturedPlatform, then install that updater.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Base;
using PlatformBase;

public sealed class LinearTrap : TexturedPlatform
{
	public LinearTrap(ContentManager contentManager_a, ClusterSet clusterSet_a, Collider collider_a, TexturedPlatform.MotionKind type_a) :
		base(contentManager_a, clusterSet_a, collider_a, type_a)
	{
		initialize(contentManager_a, type_a);
	}

	public LinearTrap(ContentManager contentManager_a, Texture2D texture_a, Texture2D texture2_a, Color[] color_a, ClusterSet clusterSet_a, Collider collider_a, TexturedPlatform.MotionKind type_a) :
		base(contentManager_a, texture_a, texture2_a, color_a, clusterSet_a, collider_a, type_a)
	{
		initialize(contentManager_a, type_a);
	}

	/// <summary>
	/// The updater built here is the same whatever type_a is.
	/// </summary>
	private void initialize(ContentManager contentManager_a, TexturedPlatform.MotionKind type_a)
	{
		PositionUpdater = new LinearPositionUpdater(null, true);
	}
}
