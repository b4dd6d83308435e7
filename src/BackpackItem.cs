/*
 * Represents a backpack upgrade sold in a shop. The item stores the bag size it grants and its
 * index in the shop stock, supplies its label, cost and images to the inventory UI, and serializes
 * its size. CreateMenu offers the shared buy menu only when this bag is larger than the hero's
 * current one. OnBuy then charges the cost, removes the stock entry at the stored index and gives
 * the hero the new bag.
 */
using System.IO;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformBase;
using TreasureHunt;

public struct BackpackItem : IPlaceable, IDescriptible, IDescriptibleBase, IBinaryWritable
{
	public BackpackItem(int itemCount)
	{
		this.itemCount = itemCount;
		// Stays -1 until SetAmount stores the item's stock index, which OnBuy later removes.
		this.amount = -1;
	}

	static BackpackItem()
	{
		// Built once for the type and shared by every backpack; the buy entry routes to OnBuy.
		BackpackItem.BuyMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "购买", null, new MenuAction(BackpackItem.OnBuy), null);
		BackpackItem.EmptyMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), null, null, null, null);
	}

	public void BinaryWrite(BinaryWriter a_binaryWriter)
	{
		// Writes a version field and then the count; BinaryRead reads the version back and ignores
		// it.
		a_binaryWriter.Write(BackpackItem.saveVersion);
		a_binaryWriter.Write(this.GetItemCount());
	}

	public void BinaryRead(BinaryReader a_binaryReader)
	{
		a_binaryReader.ReadInt32();
		this.SetItemCount(a_binaryReader.ReadInt32());
	}

	public IObjectDescription GetGenericDescription()
	{
		return new UiResources
		{
			TextFont = GameplayScreen.ms_frontEndTitleFont,
			TitleFont = GameplayScreen.ms_frontEndFont,
			BackgroundTexture = GameplayScreen.ms_frontEndBackTextureSelection,
			ButtonATexture = GameplayScreen.ms_buttonA,
			ButtonBTexture = GameplayScreen.ms_buttonB,
			ButtonXTexture = GameplayScreen.ms_buttonX,
			ButtonYTexture = GameplayScreen.ms_buttonY,
			Title = this.GetLabel(),
			Description = BackpackItem.descriptionText
		};
	}

	public Texture2D GetThumbnail()
	{
		return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/Bag");
	}

	public Texture2D GetThumbnailBackground()
	{
		return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/BackThumb_Bag");
	}

	public int GetLayer()
	{
		return 0;
	}

	public void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont)
	{
		// Moves the caller's position down by 90 through the ref, then draws the count line at
		// that height.
		a_pos.Y += 90f;
		a_spriteBatch.DrawString(a_spriteFont, "包含：" + this.GetItemCount() + "道具", new Vector2(a_pos.X + (float)BackpackItem.detailsOffsetX, a_pos.Y), Microsoft.Xna.Framework.Color.White, 0f, Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);
	}

	public DynamicMenu CreateMenu(TreasureHero hero, MenuKind menuKind, MenuKind parentMenuKind)
	{
		// Only bags larger than the current capacity can be bought: with capacity 10, a count of
		// 10 gets the empty menu and a count of 12 gets the buy menu.
		if (this.GetItemCount() <= hero.Bag().GetCapacity())
		{
			return BackpackItem.EmptyMenu;
		}
		return BackpackItem.BuyMenu;
	}

	public void SetAmount(int value)
	{
		this.amount = value;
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
		return BackpackItem.labelPrefix + this.GetItemCount();
	}

	public int GetLevel()
	{
		return 0;
	}

	public int GetCost()
	{
		return GameTuning.GetTierReward(this.GetItemCount());
	}

	private static void OnBuy(PlayerIndex? playerIndex, IDescriptible item, HeroBase heroBase)
	{
		// Unboxes a copy of the struct; its count and stock index are read, and nothing is written
		// back to it.
		BackpackItem backpack = (BackpackItem)item;
		float cost = (float)backpack.GetCost();
		TreasureHero hero = (TreasureHero)heroBase;
		// The comparison is done in float. On success the coins, the stock and the bag change
		// before the success sound plays; otherwise only a different sound plays.
		if ((float)hero.Coins() >= cost)
		{
			hero.SetCoins(hero.Coins() - (int)cost);
			hero.CurrentLevel().GetShopStock().RemoveIndexedHandleByIndex(backpack.GetAmount());
			hero.CreateBag(backpack.GetItemCount());
			GameAudio.Instance.PlaySoundEffect(61);
			return;
		}
		GameAudio.Instance.PlaySoundEffect(68);
	}

	public int GetItemCount()
	{
		return this.itemCount;
	}

	public void SetItemCount(int value)
	{
		this.itemCount = value;
	}

	private int itemCount;

	private int amount;

	private static int saveVersion = 0;

	private static int detailsOffsetX = 0xe1;

	public static MenuEntry BuyMenu;

	public static MenuEntry EmptyMenu;

	private static string labelPrefix = "背包";

	private static string descriptionText = "升级你的背包";
}
