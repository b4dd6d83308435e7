/*
 * Represents a placeable block item: its kind maps by a fixed offset to a block type, and that
 * block type picks the texture paths and the label from blockNames. It also binds to a pooled
 * BlockCannon. BinaryWrite and BinaryRead persist kind, tier, stack and mode in one order, and
 * BinaryRead reloads the thumbnail afterwards. Most numeric stats are zero or fixed GameTuning
 * values, so cost, level, label and description are what vary between kinds.
 */
using System.IO;
using TreasureHunt;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;

public struct BlockCannon2 : IPlaceable, IDescriptible, IDescriptibleBase, IBuildable, IBinaryWritable, IBindable
{
	/// <summary>
	/// Written first in every record and skipped again by BinaryRead.
	/// </summary>
	private static int typeId = 0;

	private int amount;

	private ItemKind kind;

	private int tier;

	private int stack;

	private TreasureHero holder;

	private HeroMode mode;

	private Projectile binding;

	private Texture2D thumbnail;

	public static string GoalDescription = "使用大炮重建家园\n旁边的罗博迪戈。\n\n要找到9个大炮。\n\n查看传感器得到下个\n大炮的距离和方位。";

	public static string ShortDescription = "使用砖块清除器去除\n罗博迪戈的砖块。";

	private static string[] blockNames = new string[]
	{
		"宝石绿油漆",
		"绿色油漆",
		"紫色油漆",
		"粉红色油漆",
		"浅蓝色油漆",
		"桔色油漆",
		"蓝色油漆",
		"棕色油漆",
		"蓝色金属板",
		"罗博迪戈砖块清除器",
		"罗博迪戈砖块大炮 1",
		"罗博迪戈砖块大炮 2",
		"罗博迪戈砖块大炮 3",
		"罗博迪戈砖块大炮 4",
		"罗博迪戈砖块大炮 5",
		"罗博迪戈砖块大炮 6",
		"罗博迪戈砖块大炮 7",
		"罗博迪戈砖块大炮 8",
		"罗博迪戈砖块大炮 9",
		"罗博迪戈砖块大炮 10",
		"痛苦的城堡旗帜",
		"地面",
		"深坑",
		"矮树",
		"其它矮树",
		"草的顶部",
		"漂亮的草的顶部",
		"木栅栏",
		"第一块白砖",
		"第二块白砖",
		"石猫",
		"石猫头鹰",
		"火山石",
		"纸箱"
	};

	public BlockCannon2(ItemKind itemKind, int tierValue, int stackValue)
	{
		this.kind = itemKind;
		// Stores one less than tierValue, so 3 becomes 2, but keeps GameTuning.RandomSeed
		// unchanged; BinaryRead restores the stored number directly, so loading does not subtract
		// again.
		this.tier = ((tierValue == GameTuning.RandomSeed) ? GameTuning.RandomSeed : (tierValue - 1));
		this.stack = stackValue;
		this.holder = null;
		this.mode = HeroMode.Unequipped;
		this.amount = -1;
		this.binding = null;
		this.thumbnail = null;
		this.RefreshThumbnail();
	}

	public void RefreshThumbnail()
	{
		this.thumbnail = this.GetThumbnail();
	}

	/// <summary>
	/// Writes five Int32 values: typeId, kind, tier, stack, mode; amount, holder, binding and
	/// thumbnail are not saved.
	/// </summary>
	public void BinaryWrite(BinaryWriter a_binaryWriter)
	{
		a_binaryWriter.Write(typeId);
		a_binaryWriter.Write((int) this.kind);
		a_binaryWriter.Write(this.tier);
		a_binaryWriter.Write(this.stack);
		a_binaryWriter.Write((int) this.mode);
	}

	public void BinaryRead(BinaryReader a_binaryReader)
	{
		// Discards the type id; the remaining reads must stay in BinaryWrite's order.
		a_binaryReader.ReadInt32();

		this.kind = (ItemKind) a_binaryReader.ReadInt32();
		this.SetTier(a_binaryReader.ReadInt32());
		this.SetStack(a_binaryReader.ReadInt32());
		this.mode = (HeroMode) a_binaryReader.ReadInt32();
		this.RefreshThumbnail();
	}

	public Projectile GetBinding(GameObjectPools pools)
	{
		// Caches pooled object 117; as this is a struct, only the instance this is called on sees
		// it, and GetLayer needs it set first.
		this.binding = (BlockCannon) pools.GetLockObject(117);
		return this.binding;
	}

	public Projectile GetDefault()
	{
		return this.binding;
	}

	public IObjectDescription GetGenericDescription()
	{
		// The DiggerRemover kind gets ShortDescription and every other kind gets GoalDescription.
		return new UiResources
		{
			TitleFont = GameplayScreen.ms_frontEndFont,
			TextFont = GameplayScreen.ms_frontEndTitleFont,
			BackgroundTexture = GameplayScreen.ms_frontEndBackTextureSelection,
			ButtonATexture = GameplayScreen.ms_buttonA,
			ButtonBTexture = GameplayScreen.ms_buttonB,
			ButtonXTexture = GameplayScreen.ms_buttonX,
			ButtonYTexture = GameplayScreen.ms_buttonY,
			Title = this.GetLabel(),
			Description = ((this.GetState() == ItemKind.DiggerRemover) ? BlockCannon2.ShortDescription : BlockCannon2.GoalDescription)
		};
	}

	public Texture2D GetThumbnail()
	{
		// The path ends with the block type's enum name plus the suffix Canon; LoadCannonTexture
		// uses the bare name.
		return GameServices.GetContent().Load<Texture2D>("Textures/sprites/Blocks/" + this.GetBlockType().ToString() + "Canon");
	}

	public bool IsReady()
	{
		// Always false for this item.
		return false;
	}

	public Texture2D LoadCannonTexture()
	{
		return GameServices.GetContent().Load<Texture2D>("Textures/sprites/Blocks/" + this.GetBlockType().ToString());
	}

	private BlockType GetBlockType()
	{
		// An ItemKind with value 4 maps to BlockType 102, and value 5 maps to 103.
		return (BlockType) (102 + ((int) this.kind - 4));
	}

	public Texture2D GetThumbnailBackground()
	{
		return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/BackThumb_BlockCanon");
	}

	public void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont)
	{
	}

	public int GetLayer()
	{
		return this.GetDefault().Layer;
	}

	public DynamicMenu CreateMenu(TreasureHero hero, MenuKind menuKind, MenuKind parentKind)
	{
		return ItemMenus.ChooseItemMenu(menuKind, parentKind, hero, this.GetMode());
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
		return ItemHelpers.LoadBackThumb(this.mode);
	}

	public Texture2D GetImage()
	{
		return ItemHelpers.LoadSlotThumb(this.mode);
	}

	public IntArrayHolder GetOwner()
	{
		return null;
	}

	public ItemKind GetState()
	{
		return this.kind;
	}

	public float GetSpeed()
	{
		return 0f;
	}

	public float GetRange()
	{
		return 0f;
	}

	/// <summary>
	/// Health, weight, radius, charge and slot are fixed GameTuning values; the other numeric stats
	/// here are zero.
	/// </summary>
	public float GetHealth()
	{
		return GameTuning.TurnTime;
	}

	public float GetArmor()
	{
		return 0f;
	}

	public float GetWeight()
	{
		return GameTuning.RoundTime;
	}

	public float GetScale()
	{
		return 0f;
	}

	public float GetRadius()
	{
		return GameTuning.PauseTime;
	}

	public float GetDelay()
	{
		return 0f;
	}

	public float GetCharge()
	{
		return GameTuning.OffsetY;
	}

	public float GetBonus()
	{
		return 0f;
	}

	public int GetSlot()
	{
		return GameTuning.ResetCount;
	}

	public float GetDamage()
	{
		return 0f;
	}

	public int GetTier()
	{
		return this.tier;
	}

	public int GetStack()
	{
		return this.stack;
	}

	public void SetTier(int value)
	{
		this.tier = value;
	}

	public bool Activate(bool bool_0)
	{
		return bool_0;
	}

	public void SetStack(int value)
	{
		this.stack = value;
	}

	public HeroMode GetMode()
	{
		return this.mode;
	}

	public void SetMode(HeroMode value)
	{
		this.mode = value;
	}

	public TreasureHero GetHolder()
	{
		return this.holder;
	}

	public void SetHolder(TreasureHero hero)
	{
		this.holder = hero;
	}

	public string GetLabel()
	{
		BlockType blockType = this.GetBlockType();
		if (blockType == BlockType.BuildDiggerRemover)
		{
			return "罗博迪戈砖块清除器";
		}
		// Takes the low byte of the block type minus 102, so block type 103 reads the second name.
		int num = (int) ((byte) ((int) ((byte) this.GetBlockType()) - 102));
		return BlockCannon2.blockNames[num];
	}

	public int GetLevel()
	{
		// Half the cost, truncated: cost 25 gives level 12.
		return (int) ((float) this.GetCost() * 0.5f);
	}

	public int GetCost()
	{
		// Both CaveBankManager arrays are indexed by the kind's distance from EmeraldPaint, so
		// EmeraldPaint reads entry 0.
		int num = (int) (this.kind - ItemKind.EmeraldPaint);
		if (CaveBankManager.GetNegativeYields()[num] != 0)
		{
			return CaveBankManager.GetNegativeYields()[num];
		}
		// Reached only when the negative-yield entry is zero; the cost is then ten times the
		// average final stat for the kind's primary layer, so 4 gives 40.
		int num2 = CaveBankManager.GetPrimaryLayers()[num];
		return (int) (10f * GameTuning.GetFinalStat(num2, StatIndex.Average));
	}

	public ItemKind GetSlotKind()
	{
		return this.kind;
	}
}
