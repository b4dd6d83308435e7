/*
 * Gathers the shared menu entries for items and the handlers they run, plus gem creation.
 * ChooseItemMenu picks one entry from the source and target menu kinds, the hero's equip state and
 * aim mode. Each action then moves a Firearm between the hero's bag, the current level's safe
 * contents and its shop stock. Removal from a container always uses the item's GetAmount value as
 * the slot index. RollRandomGem draws a weighted index from the biome's weights, and CreateGemItem
 * wraps a fresh BlockCannon2 of that kind in a Firearm.
 */
using System;
using Base;
using Microsoft.Xna.Framework;
using PlatformBase;
public static class ItemMenus
{
	public static MenuEntry EquipMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "装备", null, new MenuAction(ItemMenus.OpenItemScreen), null);

	public static MenuEntry StoreMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "商店", null, new MenuAction(ItemMenus.StoreItem), null);

	public static MenuEntry PickUpMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "捡起", null, new MenuAction(ItemMenus.PickUpItem), null);

	public static MenuEntry BuyMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "购买", null, new MenuAction(ItemMenus.BuyItem), null);

	/// <summary>
	/// Label-less, action-less entries; they are separate instances, so shop and general empty
	/// menus can be told apart by reference.
	/// </summary>
	public static MenuEntry EmptyShopMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), null, null, null, null);

	public static MenuEntry EmptyMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), null, null, null, null);

	public static Firearm RollRandomGem(int a_biome)
	{
		Random random = GameTuning.Rng;
		// The roll lies in 0 to 99 and is weighed against a total of 100.
		int roll = random.Next(0, 100);
		int index = (int)CaveBankManager.PickWeightedIndex(CaveBankManager.GetBiomeWeights()[a_biome], GameTuning.CodeValue.const_1, GameTuning.CodeValue.const_2, roll, 100);
		// A result of 100 is folded to 0, so 100 and 0 both end up as the same gem kind.
		index = ((index == 100) ? 0 : index);
		// Gem kinds start at ItemKind value 4; for example index 2 becomes ItemKind 6.
		return ItemMenus.CreateGemItem((ItemKind)(index + 4));
	}

	public static Firearm CreateGemItem(ItemKind a_kind)
	{
		BlockCannon2 a_inventoryContent = new BlockCannon2(a_kind, GameTuning.ResetSeed, GameTuning.ResetCount);
		return new Firearm(a_inventoryContent);
	}

	public static DynamicMenu ChooseItemMenu(MenuKind a_sourceKind, MenuKind a_targetKind, TreasureHero a_hero, HeroMode a_heroMode)
	{
		AimMode aimMode = a_hero.Mode();
		MenuKind sourceKind = a_sourceKind;
		switch (sourceKind)
		{
		default:
			// Source kinds not listed below yield null rather than an entry.
			return null;
		case MenuKind.Inventory:
			// Equip is offered only to an unequipped hero who is not walking; any other state gets
			// the empty entry.
			if (a_heroMode == HeroMode.Unequipped && aimMode != AimMode.Walking)
			{
				return ItemMenus.EquipMenu;
			}
			return ItemMenus.EmptyMenu;
		case MenuKind.Storage:
		{
			MenuKind targetKind = a_targetKind;
			// From storage, an inventory target offers storing only while the hero is unequipped,
			// and a storage target always offers picking up.
			switch (targetKind)
			{
			default:
				return null;
			case MenuKind.Inventory:
				if (a_heroMode != HeroMode.Unequipped)
				{
					return ItemMenus.EmptyMenu;
				}
				return ItemMenus.StoreMenu;
			case MenuKind.Storage:
				return ItemMenus.PickUpMenu;
			}
		}
		case MenuKind.Shop:
		{
			MenuKind targetKind = a_targetKind;
			// In the shop, the buy entry appears only when the target is also the shop; an
			// unequipped hero viewing the inventory gets the empty shop entry.
			switch (targetKind)
			{
			case MenuKind.Inventory:
				if (a_heroMode != HeroMode.Unequipped)
				{
					return ItemMenus.EmptyMenu;
				}
				return ItemMenus.EmptyShopMenu;
			default:
				return null;
			case MenuKind.Shop:
				return ItemMenus.BuyMenu;
			}
		}
		case MenuKind.Weapons:
			return ItemHelpers.WeaponMenu;
		}
	}

	public static void OpenItemScreen(PlayerIndex? playerIndex, Base.IDescriptible item, HeroBase heroBase)
	{
		TreasureHero hero = (TreasureHero)heroBase;
		// The item must implement IBuildable or this cast throws InvalidCastException.
		IBuildable buildable = (IBuildable)item;
		GameServices.GetDynamicMenuManager().ScreenManager.AddScreen(new WeaponSlotSelectScreen(hero, buildable, "TreasureHuntFONT_100"), playerIndex);
	}

	public static void ApplyItemUse(PlayerIndex? playerIndex, Base.IDescriptible item, HeroBase heroBase, FireMode a_fireMode)
	{
		TreasureHero hero = (TreasureHero)heroBase;
		// The cannon's amount is its bag index, used to fetch the stored Firearm that gets the
		// fire mode and is equipped.
		Firearm firearm = hero.Bag().GetQueuedState(((BlockCannon2)item).GetAmount());
		firearm.SetFireMode(a_fireMode);
		hero.EquipItem(firearm);
		GameAudio.Instance.PlaySoundEffect(SoundEffectsManager.SoundsCodes.Buy);
	}

	private static void PickUpItem(PlayerIndex? playerIndex, Base.IDescriptible item, HeroBase heroBase)
	{
		SlotContainer bag = ((TreasureHero)heroBase).Bag();
		// Adding comes first, and removal from the level's safe contents happens only if the bag
		// accepted the item; otherwise only the refusal sound plays.
		if (bag.AddQueuedState(new Firearm((IBuildable)item)))
		{
			SlotContainer levelSlots = ((TreasureHero)heroBase).CurrentLevel().GetSafeContents();
			levelSlots.RemoveQueuedStateByIndex(((IPlaceable)item).GetAmount());
			GameAudio.Instance.PlaySoundEffect(SoundEffectsManager.SoundsCodes.Buy);
			return;
		}
		GameAudio.Instance.PlaySoundEffect(SoundEffectsManager.SoundsCodes.CannotSpendGold);
	}

	private static void BuyItem(PlayerIndex? playerIndex, Base.IDescriptible item, HeroBase heroBase)
	{
		BlockCannon2 cannon = (BlockCannon2)item;
		float price = (float)cannon.GetCost();
		TreasureHero hero = (TreasureHero)heroBase;
		SlotContainer bag = ((TreasureHero)heroBase).Bag();
		// Both conditions must hold: for example, 300 coins against a price of 250 is still
		// refused when the bag is full.
		if (hero.Coins() >= price && !hero.CheckFullBag())
		{
			hero.SetCoins(hero.Coins() - (int)price);
			// The shop entry is removed by its index before a new Firearm is added to the bag, and
			// OnCleared then runs on the bag.
			hero.CurrentLevel().GetShopStock().RemoveQueuedStateByIndex(cannon.GetAmount());
			bag.AddQueuedState(new Firearm(cannon));
			bag.OnCleared();
			GameAudio.Instance.PlaySoundEffect(SoundEffectsManager.SoundsCodes.SpendGold);
			return;
		}
		GameAudio.Instance.PlaySoundEffect(SoundEffectsManager.SoundsCodes.CannotSpendGold);
	}

	private static void StoreItem(PlayerIndex? playerIndex, Base.IDescriptible item, HeroBase heroBase)
	{
		SlotContainer levelSlots = ((TreasureHero)heroBase).CurrentLevel().GetSafeContents();
		// Mirrors PickUpItem in the other direction: store in the level first, and remove from the
		// bag at the item's index only on success.
		if (levelSlots.AddQueuedState(new Firearm((IBuildable)item)))
		{
			SlotContainer bag = ((TreasureHero)heroBase).Bag();
			bag.RemoveQueuedStateByIndex(((IPlaceable)item).GetAmount());
			GameAudio.Instance.PlaySoundEffect(SoundEffectsManager.SoundsCodes.Buy);
			return;
		}
		GameAudio.Instance.PlaySoundEffect(SoundEffectsManager.SoundsCodes.CannotSpendGold);
	}

	private static void SellItem(PlayerIndex? playerIndex, Base.IDescriptible item, HeroBase heroBase)
	{
		IBuildable buildable = (IBuildable)item;
		TreasureHero hero = (TreasureHero)heroBase;
		// Credits coins equal to the item's GetLevel value, then removes it from the bag at its
		// index.
		hero.SetCoins(hero.Coins() + ((IPlaceable)buildable).GetLevel());
		SlotContainer bag = ((TreasureHero)heroBase).Bag();
		bag.RemoveQueuedStateByIndex(((IPlaceable)buildable).GetAmount());
	}

	private static void MoveToGarden(PlayerIndex? playerIndex, Base.IDescriptible item, HeroBase heroBase)
	{
		IBuildable buildable = (IBuildable)item;
		SlotContainer bag = ((TreasureHero)heroBase).Bag();
		// The bag removal comes before the garden add and does not depend on its result; only the
		// sound played does.
		bag.RemoveQueuedStateByIndex(((IPlaceable)buildable).GetAmount());
		if (((TreasureHero)heroBase).GardenBag().AddQueuedState(new Firearm((IBuildable)item)))
		{
			GameAudio.Instance.PlaySoundEffect(SoundEffectsManager.SoundsCodes.CannotSpendGold);
			return;
		}
		GameAudio.Instance.PlaySoundEffect(SoundEffectsManager.SoundsCodes.SellOrPick);
	}
}
