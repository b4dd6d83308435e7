/*
 * Models a purchasable belt whose stored level drives everything shown and charged: the thumbnail,
 * the reward figure in the label and details from GameTuning.GetBaseReward, and the price from
 * GameTuning.GetLevelPrice. CreateMenu offers the buy entry only while the belt's level is above
 * the owner's difficulty, so SetOwner must run before CreateMenu. Buying through BuyBelt spends
 * coins, removes the belt from the shop stock at the index kept in amount, and raises the hero's
 * difficulty to the belt level. Saving writes a version number and then the level; loading
 * discards the version and restores only the level.
 */
using System.IO;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public struct BeltItem : IPlaceable, Base.IDescriptible, Base.IDescriptibleBase, Base.IBinaryWritable
{
	public BeltItem(int a_level)
	{
		this.level = a_level;
		// Amount starts at -1 and is only a valid shop-stock index once SetAmount records one.
		this.amount = -1;
		this.owner = null;
	}

	/// <summary>
	/// Written ahead of the level in BinaryWrite; BinaryRead reads it back but never branches on
	/// it.
	/// </summary>
	private static int SaveVersion = 0;

	private static int DetailsOffsetX = 225;

	/// <summary>
	/// Shared static entry, returned by CreateMenu when the belt can still be bought; its action is
	/// BuyBelt.
	/// </summary>
	public static MenuEntry BuyMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "购买", null, new PlatformBase.MenuAction(BeltItem.BuyBelt), null);

	public static MenuEntry NoActionMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), null, null, null, null);

	private static string BeltName = "能量腰带";

	private static string BeltDescription = "升级你的腰带";

	private int level;

	private TreasureHero owner;

	/// <summary>
	/// Holds the belt's slot index in the shop stock, which BuyBelt passes to
	/// RemoveSizedHandleByIndex.
	/// </summary>
	private int amount;

	public TreasureHero GetOwner()
	{
		return this.owner;
	}

	public void SetOwner(TreasureHero a_owner)
	{
		this.owner = a_owner;
	}

	public void BinaryWrite(BinaryWriter a_binaryWriter)
	{
		a_binaryWriter.Write(BeltItem.SaveVersion);
		a_binaryWriter.Write(this.GetLevel3());
	}

	public void BinaryRead(BinaryReader a_binaryReader)
	{
		// The version value is read only to advance the stream past it.
		a_binaryReader.ReadInt32();
		this.SetLevel(a_binaryReader.ReadInt32());
	}

	public Base.IObjectDescription GetGenericDescription()
	{
		return new UiResources
		{
			TextFont = TreasureHunt.GameplayScreen.ms_frontEndTitleFont,
			TitleFont = TreasureHunt.GameplayScreen.ms_frontEndFont,
			BackgroundTexture = TreasureHunt.GameplayScreen.ms_frontEndBackTextureSelection,
			ButtonATexture = TreasureHunt.GameplayScreen.ms_buttonA,
			ButtonBTexture = TreasureHunt.GameplayScreen.ms_buttonB,
			ButtonXTexture = TreasureHunt.GameplayScreen.ms_buttonX,
			ButtonYTexture = TreasureHunt.GameplayScreen.ms_buttonY,
			Title = ((IPlaceable)this).GetLabel(),
			Description = BeltItem.BeltDescription
		};
	}

	public Texture2D GetThumbnail()
	{
		// Levels 1 to 4 map to textures Belt0 to Belt3; any other level, including 0 or 5, yields
		// a null thumbnail.
		switch (this.GetLevel3())
		{
		default:
			return null;
		case 1:
			return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/Belt0");
		case 2:
			return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/Belt1");
		case 3:
			return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/Belt2");
		case 4:
			return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/Belt3");
		}
	}

	public Texture2D GetThumbnailBackground()
	{
		return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/BackThumb_Belt");
	}

	public int GetLayer()
	{
		return 0;
	}

	public void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont)
	{
		// Because a_pos is passed by ref, the 90-unit downward shift is visible to the caller
		// after this returns.
		a_pos.Y += 90f;
		a_spriteBatch.DrawString(a_spriteFont, "包含：" + GameTuning.GetBaseReward(this.GetLevel3()).ToString() + " 能量单位", new Vector2(a_pos.X + (float)BeltItem.DetailsOffsetX, a_pos.Y), Color.White, 0f, Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
	}

	public PlatformBase.DynamicMenu CreateMenu(TreasureHero a_hero, MenuKind a_sourceKind, MenuKind a_targetKind)
	{
		// Example: a level 3 belt with owner difficulty 3 gets the empty no-action entry; a level
		// 4 belt gets the buy entry.
		if (this.GetLevel3() <= this.GetOwner().Difficulty())
		{
			return BeltItem.NoActionMenu;
		}
		return BeltItem.BuyMenu;
	}

	public void SetAmount(int a_amount)
	{
		this.amount = a_amount;
	}

	public int GetAmount()
	{
		return this.amount;
	}

	public Texture2D GetIcon()
	{
		return null;
	}

	public Texture2D GetImage()
	{
		return null;
	}

	public string GetLabel()
	{
		return BeltItem.BeltName + GameTuning.GetBaseReward(this.GetLevel3()).ToString();
	}

	public int GetLevel()
	{
		return 0;
	}

	public int GetCost()
	{
		return GameTuning.GetLevelPrice(this.GetLevel3());
	}

	private static void BuyBelt(PlayerIndex? playerIndex, Base.IDescriptible item, PlatformBase.HeroBase heroBase)
	{
		// Unboxing copies the struct, so the values read below are those of the copy the menu
		// passed in.
		BeltItem belt = (BeltItem)item;
		float price = (float)belt.GetCost();
		TreasureHero hero = (TreasureHero)heroBase;
		// Example: with 150 coins and a price of 200 the check fails, only the refusal sound
		// plays, and coins, stock and difficulty stay unchanged.
		if (hero.Coins() >= price)
		{
			hero.SetCoins(hero.Coins() - (int)price);
			hero.CurrentLevel().GetShopStock().RemoveSizedHandleByIndex(belt.GetAmount());
			// Raising difficulty to this level makes CreateMenu return the no-action entry for
			// this belt and every lower one afterwards.
			hero.SetDifficulty(belt.GetLevel3());
			GameAudio.Instance.PlaySoundEffect(SoundEffectsManager.SoundsCodes.SpendGold);
			HelpScreen.TryShowShopHelp(GameServices.GetDynamicMenuManager().ScreenManager, playerIndex, hero);
			return;
		}
		GameAudio.Instance.PlaySoundEffect(SoundEffectsManager.SoundsCodes.CannotSpendGold);
	}

	public int GetLevel3()
	{
		return this.level;
	}

	public void SetLevel(int a_level)
	{
		this.level = a_level;
	}
}
