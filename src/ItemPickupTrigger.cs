/*
 * When the hero touches an item, this trigger makes the item handle the contact, plays a sound and
 * hides it. The constructor hands the base class a delegate that keeps the item and hero it was
 * given.
 */
using System;
using System.CodeDom.Compiler;
using System.Security.Principal;
using System.Security.Permissions;
using PlatformBase;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

public sealed class ItemPickupTrigger : HeroContactTrigger
{
	private sealed class ItemPickupContext
	{
		public IDescriptible item;

		public TreasureHero hero;

		public void Execute()
		{
			ItemPickupTrigger.CollectItem(null, item, hero);
		}
	}

	public ItemPickupTrigger(IDescriptible item, TreasureHero hero) : base(hero, new ItemPickupContext { item = item, hero = hero }.Execute)
	{
	}

	private static void CollectItem(System.Nullable<PlayerIndex> a_controllingPlayer, IDescriptible a_objectOfInterest, HeroBase a_player)
	{
		// The cast throws if the item is not a DescribableCollisionActor; the controlling player
		// argument is ignored.
		DescribableCollisionActor actor = (DescribableCollisionActor)a_objectOfInterest;
		actor.OnPlayerContact((TreasureHero)a_player);
		GameAudio.Instance.PlaySoundEffect(55);
		actor.Visible = false;
	}
}
