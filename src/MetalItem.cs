/*
 * A metal item is a value type that wraps WeaponStats: the grade picks its kind, texture and
 * description, and the roll sets its quantity and sale value. It handles binary save and load, its
 * details panel, and the inventory, storage and shop menus. Each menu entry is bound to one of the
 * private static handlers, which move the item between the hero's bag, the home level's safe
 * contents and the garden bag, or sell it for coins. Those handlers use GetAmount as the container
 * slot index, so SetAmount must be called first.
 */
using System;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Linq;
using System.IO;
using System.Security.Principal;
using System.Security.Permissions;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

public struct MetalItem : IPlaceable, IDescriptible, IDescriptibleBase, IBinaryWritable, IBindable
{
	private WeaponStats stats;

	private int amount;

	private Projectile binding;

	private static int formatVersion = 0;

	private static int detailsOffsetX = 280;

	/// <summary>
	/// Shared static entries returned by CreateMenu; BuyMenu is created with no action.
	/// </summary>
	public static MenuEntry DropMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), null, "扔掉", null, new PlatformBase.MenuAction(MetalItem.Drop));

	public static MenuEntry StoreMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "商店", null, new PlatformBase.MenuAction(MetalItem.Store), null);

	public static MenuEntry PickUpMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "捡起", null, new PlatformBase.MenuAction(MetalItem.PickUp), null);

	public static MenuEntry BuyMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "购买", null, null, null);

	public static MenuEntry SellMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "出售", null, new PlatformBase.MenuAction(MetalItem.Sell), null);

	public static string[] GroundMetalTexturePaths = new string[10]
	{
		"textures/sprites/GemStones/GroundMetal01",
		"textures/sprites/GemStones/GroundMetal02",
		"textures/sprites/GemStones/GroundMetal03",
		"textures/sprites/GemStones/GroundMetal04",
		"textures/sprites/GemStones/GroundMetal05",
		"textures/sprites/GemStones/GroundMetal06",
		"textures/sprites/GemStones/GroundMetal07",
		"textures/sprites/GemStones/GroundMetal08",
		"textures/sprites/GemStones/GroundMetal09",
		"textures/sprites/GemStones/GroundMetal10"
	};

	/// <summary>
	/// Indexed by the MetalType value of the grade, so a grade outside 0..9 makes
	/// GetGenericDescription throw.
	/// </summary>
	private static string[] descriptions = new string[]
	{
		"纯铜柔软而带有韧性。\n它用于制作\n热量以及电力导体，建筑材料及\n各种金属的合金\n成份。",
		"铁是宇宙中第六大\n丰富的元素，\n硅融合在大质量恒星，\n核合成的最后一步。",
		"在金属中，纯银有着\n最高的热导率以及 \n最高的光学 \n反射率。",
		"氧化铬在中国秦王朝\n被用作 \n武器外套上例如\n青铜弩及钢剑上。",
		"在中世纪时期，黄金常被\n认为对健康有利， \n相信如此罕见的\n和美丽的东西不可能是\n对健康有益的。",
		"铼是所有高密度元素之一， \n仅次于铂， \n铱和锇。喷气发动机\n建造大量使用\n该元素。",
		"第一份关于铂金的参考文献\n出现于1557年将其定位于\n未知金属：: --这是任何\n火和西班牙技术\n也都无法融化的东西。--",
		"在2017年，铋新的平面移动\n性能被发现，\n刺激新的实验， \n启动远程门户技术。",
		"钛最有用两个性能是\n耐腐蚀\n以及在任何金属有\n高强度重量比。",
		"这种新发现的金属\n被很多谜团围绕着。 \n有一点是肯定的：最强\n的寻宝者\n都选择了征服它。"
	};

	public MetalItem(WeaponStats a_stats)
	{
		stats = a_stats;
		// Stays -1 until SetAmount is called; the handlers pass this value to
		// RemoveQueuedCommandByIndex as a slot index.
		amount = -1;
		binding = null;
	}

	/// <summary>
	/// Writes a version int followed by the stats; amount and binding are not saved.
	/// </summary>
	public void BinaryWrite(BinaryWriter a_binaryWriter)
	{
		a_binaryWriter.Write(formatVersion);
		stats.BinaryWrite(a_binaryWriter);
	}

	public void BinaryRead(BinaryReader a_binaryReader)
	{
		// Reads the version and discards it, so every stored version is parsed the same way.
		a_binaryReader.ReadInt32();
		// Clears the stats before WeaponStats reads its own fields into them.
		stats = default(WeaponStats);
		stats.BinaryRead(a_binaryReader);
	}

	public Projectile GetBinding(GameObjectPools a_pools)
	{
		// Looks up pool object 119 and caches it in this copy of the struct; the cast throws if
		// the object is not a MineralGround.
		binding = (MineralGround)a_pools.GetLockObject(119);
		return binding;
	}

	public Projectile GetDefault()
	{
		// Returns null until GetBinding has been called on this same copy.
		return binding;
	}

	public IObjectDescription GetGenericDescription()
	{
		return new UiResources
		{
			TitleFont = TreasureHunt.GameplayScreen.ms_frontEndFont,
			TextFont = TreasureHunt.GameplayScreen.ms_frontEndTitleFont,
			BackgroundTexture = TreasureHunt.GameplayScreen.ms_frontEndBackTextureSelection,
			ButtonATexture = TreasureHunt.GameplayScreen.ms_buttonA,
			ButtonBTexture = TreasureHunt.GameplayScreen.ms_buttonB,
			ButtonXTexture = TreasureHunt.GameplayScreen.ms_buttonX,
			ButtonYTexture = TreasureHunt.GameplayScreen.ms_buttonY,
			Title = GetKind().ToString(),
			Description = descriptions[(int)GetKind()]
		};
	}

	public Texture2D GetThumbnail()
	{
		// The texture is chosen by grade from MetalBlock.MetalTextures.
		return GameServices.GetContent().Load<Texture2D>(MetalBlock.MetalTextures[(int)stats.grade]);
	}

	public Texture2D GetThumbnailBackground()
	{
		return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/BackThumb_Metal");
	}

	public void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont)
	{
		// Moves down 110 before drawing and back 20 after, so the caller's position ends up 90
		// lower.
		a_pos.Y += 90f;
		a_pos.Y += 20f;
		a_spriteBatch.DrawString(a_spriteFont, "貴重的金属：卖掉它！", new Vector2(a_pos.X + (float)detailsOffsetX, a_pos.Y), new Color(0, 255, 0), 0f, Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
		// Drawn at the same point as the line above; the leading newline puts it one text line
		// below.
		a_spriteBatch.DrawString(a_spriteFont, "\n质量： " + GetQuantity().ToString(), new Vector2(a_pos.X + (float)detailsOffsetX, a_pos.Y), Color.White, 0f, Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
		a_pos.Y -= 20f;
	}

	public int GetLayer()
	{
		// The interface cast boxes a copy, which still holds the same binding; throws if
		// GetBinding has not yet been called.
		return ((IBindable)this).GetDefault().Layer;
	}

	/// <summary>
	/// An Inventory context always gives DropMenu. Storage and Shop choose by action: Inventory
	/// gives StoreMenu or SellMenu, and the matching kind gives PickUpMenu or BuyMenu. Any other
	/// case returns null.
	/// </summary>
	public PlatformBase.DynamicMenu CreateMenu(TreasureHero hero, MenuKind context, MenuKind action)
	{
		MenuKind kind = context;
		if (kind == MenuKind.Inventory)
		{
			return DropMenu;
		}
		if (kind == MenuKind.Storage)
		{
			switch (action)
			{
			case MenuKind.Inventory:
				return StoreMenu;
			case MenuKind.Storage:
				return PickUpMenu;
			}
		}
		else if (kind == MenuKind.Shop)
		{
			switch (action)
			{
			case MenuKind.Inventory:
				return SellMenu;
			case MenuKind.Shop:
				return BuyMenu;
			}
		}
		return null;
	}

	public void SetAmount(int a_amount)
	{
		amount = a_amount;
	}

	public int GetAmount()
	{
		return amount;
	}

	public Texture2D GetIcon()
	{
		return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/BackThumb_Misc");
	}

	public Texture2D GetImage()
	{
		return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/BackThumb_Misc");
	}

	public string GetLabel()
	{
		return GetKind().ToString();
	}

	public int GetLevel()
	{
		// Interpolates between the grade's min and max bonus, treating roll as a percentage; for
		// example min 10, max 50 and roll 25 give 10 + 0.25 × 40 = 20. The int cast truncates, and
		// a roll above 100 gives more than max.
		int minValue = GameTuning.GetBonusStat(stats.grade, StatIndex.Min);
		int maxValue = GameTuning.GetBonusStat(stats.grade, StatIndex.Max);
		int quality = (int)stats.roll;
		return (int)((float)minValue + (float)quality / 100f * (float)(maxValue - minValue));
	}

	public int GetCost()
	{
		return 0;
	}

	private static void PickUp(System.Nullable<Microsoft.Xna.Framework.PlayerIndex> a_controllingPlayer, IDescriptible a_objectOfInterest, PlatformBase.HeroBase a_player)
	{
		SlotContainer bag = ((TreasureHero)a_player).Bag();
		// The item is removed from the safe contents only when the bag accepts it; otherwise the
		// item stays put and a different sound plays.
		if (bag.AddQueuedCommand((MetalItem)a_objectOfInterest))
		{
			HomeLevel level = ((TreasureHero)a_player).CurrentLevel();
			SlotContainer slots = level.GetSafeContents();
			slots.RemoveQueuedCommandByIndex(((MetalItem)a_objectOfInterest).GetAmount());
			GameAudio.Instance.PlaySoundEffect(45);
		}
		else
		{
			GameAudio.Instance.PlaySoundEffect(68);
		}
	}

	private static void Store(System.Nullable<Microsoft.Xna.Framework.PlayerIndex> a_controllingPlayer, IDescriptible a_objectOfInterest, PlatformBase.HeroBase a_player)
	{
		HomeLevel level = ((TreasureHero)a_player).CurrentLevel();
		SlotContainer slots = level.GetSafeContents();
		// The same pattern as PickUp in reverse: the bag is emptied only after the safe contents
		// accept the item.
		if (slots.AddQueuedCommand((MetalItem)a_objectOfInterest))
		{
			SlotContainer bag = ((TreasureHero)a_player).Bag();
			bag.RemoveQueuedCommandByIndex(((MetalItem)a_objectOfInterest).GetAmount());
			GameAudio.Instance.PlaySoundEffect(45);
		}
		else
		{
			GameAudio.Instance.PlaySoundEffect(68);
		}
	}

	private static void Sell(System.Nullable<Microsoft.Xna.Framework.PlayerIndex> a_controllingPlayer, IDescriptible a_objectOfInterest, PlatformBase.HeroBase a_player)
	{
		MetalItem item = (MetalItem)a_objectOfInterest;
		// The sale price is GetLevel, so it is credited both to coins and to the metal sales
		// total.
		int value = item.GetLevel();
		TreasureHero hero = (TreasureHero)a_player;
		hero.SetCoins(hero.Coins() + value);
		hero.SetMetalSales(hero.MetalSales() + value);
		hero.Bag().RemoveQueuedCommandByIndex(item.GetAmount());
	}

	private static void Drop(System.Nullable<Microsoft.Xna.Framework.PlayerIndex> a_controllingPlayer, IDescriptible a_objectOfInterest, PlatformBase.HeroBase a_player)
	{
		MetalItem a_item = (MetalItem)a_objectOfInterest;
		SlotContainer bag = ((TreasureHero)a_player).Bag();
		// The item leaves the bag before the garden bag is tried, and this happens whatever the
		// outcome; the add result only picks the sound.
		bag.RemoveQueuedCommandByIndex(a_item.GetAmount());
		if (((TreasureHero)a_player).GardenBag().AddQueuedCommand(a_item))
		{
			GameAudio.Instance.PlaySoundEffect(68);
		}
		else
		{
			GameAudio.Instance.PlaySoundEffect(65);
		}
	}

	public MetalType GetKind()
	{
		return (MetalType)stats.grade;
	}

	public byte GetQuantity()
	{
		return stats.roll;
	}

	public static string[] GetDescriptions()
	{
		return descriptions;
	}
}
