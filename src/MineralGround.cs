/*
 * Ground-metal pickup: if the hero reaches it while the bag has room, its owner goes into the
 * bag's queue as a MetalItem and a grab effect plays.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Base;

using PlatformBase;
using TreasureHunt;

public sealed class MineralGround : Projectile
{
	public static Point StartOffset = new Point(0, 6);

	public static string GroundTexturePath = "textures/sprites/Metals/GroundMetal_COL";

	private void initialize()
	{
		// Point is a struct, so each instance gets its own copy of StartOffset.
		Offset = StartOffset;
	}
	
	public MineralGround(ContentManager contentManager_a, CasingSpawner spawner_a, TreasureHero hero_a) :
				base(contentManager_a, GroundTexturePath, GroundTexturePath, spawner_a, hero_a)
	{
		initialize();
	}

	public MineralGround(ContentManager contentManager_a, Texture2D texture_a, Color[] colorArray_a, CasingSpawner spawner_a, TreasureHero hero_a) :
				base(contentManager_a, texture_a, texture_a, colorArray_a, spawner_a, hero_a)
	{
		initialize();
	}

	public override void OnTarget(TreasureHero hero_a)
	{
		hero_a.Bag().AddQueuedCommand((MetalItem)GetOwner());
		
		// One-time help prompt: once category 5 holds at least 7 items, the global help mode is
		// set and the tip is disarmed so it is not raised again.
		if (hero_a.TowerTipArmed() && hero_a.Bag().GetCategoryCounts()[5] >= 7) {
			GameplayScreen.ms_displayGardenHelp = EHelpMode.SellMinerals;
			hero_a.SetTowerTipArmed(false);
		}
		hero_a.PlayGrabEffect(m_spriteRectangle);
	}

	public override bool CanHit(TreasureHero hero_a)
	{
		return (!hero_a.CheckFullBag());
	}
	
}
