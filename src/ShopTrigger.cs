/// <summary>
/// Hero contact trigger that offers a shared shop menu entry. Choosing the entry restocks the
/// hero's home-level shop and opens an InventoryScreen in shop mode. Restocking compacts the
/// existing stock and then appends slot upgrades, capacity upgrades, hair styles and random items,
/// in that order.
/// </summary>
public sealed class ShopTrigger : PlatformBase.HeroContactTrigger
{
	/// <summary>
	/// Holds the descriptor and hero so that the trigger's argument-free callback can add the shop
	/// menu for them.
	/// </summary>
	private sealed class ShopOpenState
	{
		public Base.IDescriptible descriptor;
		public TreasureHero hero;
		public void AddShopMenu()
		{
			GameServices.GetDynamicMenuManager().AddMenu(ShopTrigger.shopMenuEntry, this.descriptor, this.hero);
		}
	}
	/// <summary>
	/// A single entry is shared by every trigger; its primary action opens the shop and it has no
	/// secondary action.
	/// </summary>
	private static MenuEntry shopMenuEntry = new MenuEntry(GameServices.GetDynamicMenuManager(), "进入商店", null, new PlatformBase.MenuAction(ShopTrigger.OpenShop), null);
	public ShopTrigger(Base.IDescriptible descriptor, TreasureHero hero) : base(hero, new ShopOpenState { descriptor = descriptor, hero = hero }.AddShopMenu)
	{
	}
	private static void OpenShop(System.Nullable<Microsoft.Xna.Framework.PlayerIndex> playerIndex, Base.IDescriptible descriptor, PlatformBase.HeroBase heroBase)
	{
		// Requires a TreasureHero; the shop is stocked before the screen opens, so the screen
		// shows the new stock.
		TreasureHero hero = (TreasureHero)heroBase;
		HomeLevel level = hero.CurrentLevel();
		ShopTrigger.StockShop(level, hero);
		GameAudio.Instance.PlaySoundEffect(60);
		GameServices.GetDynamicMenuManager().ScreenManager.AddScreen(new InventoryScreen(playerIndex, hero, MenuKind.Shop), playerIndex);
	}
	private static void StockShop(HomeLevel level, TreasureHero hero)
	{
		SlotContainer shop = level.GetShopStock();
		shop.Compact();
		ShopTrigger.AddSlotUpgrades(shop, hero);
		ShopTrigger.AddCapacityUpgrades(shop, hero);
		ShopTrigger.AddHairStyles(shop, hero);
		ShopTrigger.AddRandomItems(shop, hero);
	}
	private static void AddSlotUpgrades(SlotContainer shop, TreasureHero hero)
	{
		// Adds one sized handle for each size above the hero's difficulty up to the slot count,
		// inclusive. Difficulty 2 with 4 slots adds sizes 3 and 4, and nothing is added when
		// difficulty is at least the slot count.
		for (int i = hero.Difficulty() + 1; i <= hero.SlotCount(); i++)
		{
			shop.AddSizedHandleWithSize(i);
		}
	}
	private static void AddCapacityUpgrades(SlotContainer shop, TreasureHero hero)
	{
		int num = hero.Bag().GetCapacity();
		for (int i = 0; i < GameTuning.TierThresholds.Length; i++)
		{
			// Offers every tier threshold strictly above the bag's current capacity, in array
			// order.
			if (GameTuning.TierThresholds[i] > num)
			{
				shop.AddIndexedHandleWithValue(GameTuning.TierThresholds[i]);
			}
		}
	}
	private static void AddGemScrolls(SlotContainer shop, TreasureHero hero)
	{
		System.Collections.Generic.List<GameTuning.CodeValue> list = new System.Collections.Generic.List<GameTuning.CodeValue>();
		hero.Bag().CollectCodes(ref list);
		hero.CurrentLevel().GetSafeContents().CollectCodes(ref list);
		for (int i = 0; i < CaveBankManager.GetNegativeYields().Length; i++)
		{
			if (CaveBankManager.GetNegativeYields()[i] != 0 && !list.Contains(GameTuning.CodeValue.ITEM_DRAW_OVERLAY_ARROW_UP + (byte)i))
			{
				shop.AddQueuedState(ItemMenus.CreateGemItem(ItemKind.EmeraldPaint + i));
			}
		}
		int num = hero.MaxTile();
		num = ((num == CaveBankManager.GetStratumCount() - 1) ? num : (num - 2));
		num = ((num < 0) ? 0 : num);
		for (int j = 0; j <= num; j++)
		{
			for (int k = 0; k < CaveBankManager.GetBlockTypesByLayer()[j].Count; k++)
			{
				if (!list.Contains(CaveBankManager.GetBlockTypesByLayer()[j][k]))
				{
					shop.AddQueuedState(ItemMenus.CreateGemItem(ItemKind.EmeraldPaint + (int)(CaveBankManager.GetBlockTypesByLayer()[j][k] - GameTuning.CodeValue.ITEM_DRAW_OVERLAY_ARROW_UP)));
				}
			}
		}
	}
	private static void AddRandomItems(SlotContainer shop, TreasureHero hero)
	{
		int num = hero.MaxTile();
		// Below MaxTile 2, no random items are added.
		if (num >= 2)
		{
			// The seed changes only every ten minutes, plus hour and day. For example, minute 37,
			// hour 14 and day 5 give 3 + 14 + 5 = 22, so restocks within the same window pass the
			// same seeds.
			int num2 = System.DateTime.Now.Minute / 10;
			num2 += System.DateTime.Now.Hour;
			num2 += System.DateTime.Now.Day;
			bool flag = false;
			// Each item gets its own seed offset: three items at the current tier use seeds from
			// seed+1, and three more use seeds from seed+10.
			for (int i = 0; i < 3; i++)
			{
				shop.AddStateBlock(ItemHelpers.GenerateRandomItem(num, num2 + i + 1, 20, 50, flag));
			}
			for (int j = 0; j < 3; j++)
			{
				shop.AddStateBlock(ItemHelpers.GenerateRandomItem(num, num2 + j + 10, 30, 81, flag));
			}
			// Below the deepest stratum, three more items come from the next tier; at the deepest
			// stratum, four come from the current tier with the range 92 to 97.
			if (num < CaveBankManager.GetStratumCount() - 1)
			{
				for (int k = 0; k < 2; k++)
				{
					shop.AddStateBlock(ItemHelpers.GenerateRandomItem(num + 1, num2 + k + 40, 10, 40, flag));
				}
				for (int l = 0; l < 1; l++)
				{
					shop.AddStateBlock(ItemHelpers.GenerateRandomItem(num + 1, num2 + l + 20, 10, 80, flag));
				}
				return;
			}
			shop.AddStateBlock(ItemHelpers.GenerateRandomItem(num, num2 + 15, 92, 97, flag));
			shop.AddStateBlock(ItemHelpers.GenerateRandomItem(num, num2 + 37, 92, 97, flag));
			shop.AddStateBlock(ItemHelpers.GenerateRandomItem(num, num2 + 76, 92, 97, flag));
			shop.AddStateBlock(ItemHelpers.GenerateRandomItem(num, num2 + 119, 92, 97, flag));
		}
	}
	private static void AddHairStyles(SlotContainer shop, TreasureHero hero)
	{
		System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
		hero.Bag().CollectSensorIndices(ref list);
		hero.CurrentLevel().GetSafeContents().CollectSensorIndices(ref list);
		// A progression stage past HatStartIndex counts as already owning the style at stage minus
		// HatStartIndex.
		if (hero.GetProgressionStage() > HairStyle.HatStartIndex)
		{
			int item = hero.GetProgressionStage() - HairStyle.HatStartIndex;
			list.Add(item);
		}
		for (int i = 0; i < CaveBankManager.GetFixedYieldFlags().Length; i++)
		{
			// A flagged style is offered only if the hero has it in neither bag nor safe. The
			// style index, offset by HatStartIndex, goes in position 5 of the nine-value array.
			if (CaveBankManager.GetFixedYieldFlags()[i] && !list.Contains(i))
			{
				int[] texts = new int[]
				{
					0,
					0,
					0,
					0,
					0,
					i + HairStyle.HatStartIndex,
					0,
					0,
					0
				};
				HairStyle element = new HairStyle(texts, 0);
				shop.AddSensor(element);
			}
		}
	}
}
