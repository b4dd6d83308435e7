/*
 * Snake body segment: it animates through four frames with a separate color layer and uses the
 * head's collision mask. It forwards its damage and hit reactions to the SnakeHead set through
 * SetOwner, so every link draws on the head's shared health.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Base;
using PlatformBase;

public sealed class SnakeLink : EnergyCollider
{
	/// <summary>
	/// Set by the head when it spawns the link; TakeDamage and OnHitBy call through it, so it must
	/// be set before either runs.
	/// </summary>
	SnakeHead m_masterHead;

	public static string[] linkTexturePaths = { "textures/sprites/Monsters/Snake/snakeLink01",  
												"textures/sprites/Monsters/Snake/snakeLink01",  
												"textures/sprites/Monsters/Snake/snakeLink01", 
												"textures/sprites/Monsters/Snake/snakeLink01" };
	public static string[] linkColorTexturePaths = { "textures/sprites/Monsters/Snake/snakeLink01_C",
													"textures/sprites/Monsters/Snake/snakeLink02_C",
													"textures/sprites/Monsters/Snake/snakeLink03_C",
													"textures/sprites/Monsters/Snake/snakeLink02_C" };
	public static string linkCollisionPath = "textures/sprites/Monsters/Snake/snakeHead_COL";

	public SnakeLink(ContentManager contentManager_a, SpawnManager spawnManager_a) :
									base(contentManager_a, linkTexturePaths[0], linkCollisionPath, spawnManager_a)
	{
		initialize(contentManager_a);
	}

	public SnakeLink(ContentManager contentManager_a, Texture2D texture_a, Texture2D collision_a, Color[] colorArray_a, SpawnManager spawnManager_a) :
									base(contentManager_a, texture_a, collision_a, colorArray_a, spawnManager_a)
	{
		initialize(contentManager_a);
	}

	private void initialize(ContentManager contentManager_a)
	{
		PictureTex = contentManager_a.Load<Texture2D>(linkTexturePaths[0]);
		CollisionTex = contentManager_a.Load<Texture2D>(linkCollisionPath);
		TextureUpdater = new LinearTextureUpdater(contentManager_a, linkTexturePaths, 100, (uint)linkTexturePaths.Length);

		LinearTextureUpdater backTexUpdater = new LinearTextureUpdater(contentManager_a, linkColorTexturePaths, 100, (uint)linkColorTexturePaths.Length);

		SetVisual(new TextureUpdaterWrapper(backTexUpdater));
	}

	public override bool CanBeTargeted()
	{
		return true;
	}

	public override int GetDeathIndex()
	{
		return 0;
	}

	public override void TakeDamage(float damage)
	{
		// A hit on any link goes to the head, which subtracts the damage and removes links from
		// the tail, not necessarily this one.
		GetOwner2().UpdateLinks(damage);
	}

	public override void SetDamageLevel(int levelDepth)
	{
		// baseScale holds this link's contact damage, the speed stat at this depth scaled by
		// FadeAmount; GetContactDamage returns it.
		baseScale = GameTuning.GetScaledStat(levelDepth, StatIndex.Speed) * GameTuning.FadeAmount;
	}

	public override bool ParentOnDownCollision()
	{
		return false;
	}

	public override float GetContactDamage()
	{
		return baseScale;
	}

	public override float GetProgress()
	{
		return (float)GetHealth();
	}

	public override void OnHitBy(TreasureHero hero_a)
	{
		// Touching a link hurts the hero by the link's contact damage and sets the head's aim
		// pending.
		hero_a.TakeDamage(GetContactDamage());
		GetOwner2().SetPositionUpdaterEnabled();
	}

	public void SetOwner(SnakeHead dest_a)
	{
		m_masterHead = dest_a;
	}
	
	public SnakeHead GetOwner2()
	{
		return m_masterHead;
	}
}
