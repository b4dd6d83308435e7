/*
 * Wraps one HairStyle as an inventory entry that can be shown, saved, bought, sold, stored,
 * dropped and equipped. The wrapped style's index 5 selects label, description, stat text, level
 * and price, and index 8 the colour named in the label. A slot index set through SetAmount tells
 * each menu action which entry to remove from a container, and the static MenuEntry fields link
 * those actions to CreateMenu's choices. As a struct, each copy keeps its own thumbnail, slot and
 * binding fields while sharing the one HairStyle reference.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using TreasureHunt;
using Base;
using System.IO;
using Microsoft.Xna.Framework.Content;


public struct InventoryItem : IPlaceable, IDescriptible, IDescriptibleBase, IBinaryWritable, IBindable
{
	/// <summary>
	/// this() zeroes every field first; the thumbnail is rendered at once because it starts null,
	/// and m_id stays -1 until SetAmount gives a slot.
	/// </summary>
	public InventoryItem(HairStyle paletteUpdater) : this()
	{
		m_paletteUpdater = paletteUpdater;
		m_id = -1;
		m_bodyPartCache = null;
		m_thumbnail = null;

		RefreshThumbnail();
	}



	/// <summary>
	/// Indexed directly by style index; its 35 entries cover style indices 0 to 34.
	/// </summary>
	private static string[] partNames = {"有时候，短发对\n一些头发卷曲的\n人表现自然。",
							  "维加斯或'歌手'风格的发型。\n专为希望看起来灵敏及伤感\n的人而设......",
							  "前侧短侧后长。\n看上去很酷...",
							  "凯尔特人 \n严禁削发 \n直到他们杀掉\n一个敌人为止。",
							  "摇滚歌手高耸的发型。\n在某些情境中 \n让人印象深刻......",
							  "邪恶天才们总是\n忘记照顾他们的发型。\n以至于一头脏发和秃斑...",
							   "加上一块头巾看起来会更好。",
							  "一个故意弄成不梳理的样子\n比较凌乱的发型。\n其实它是有造型的。",
							  "特工专用的\n白色或透明胶水，\n需要用蛋白，淀粉或者明胶\n来维持！",
							  "发蜡可用使\n前端变坚硬。",
							  "无疑是60年代的名流风格！",
							"它的名字来源于 \n马或马尾...... ",
							  "这个名字是基于猪的短， \n薄而弯曲的尾巴 ！？",
							  "宇宙公主的造型。\n有人说，你需要巧克力\n甜甜圈，才能正常运作。",
							  "漂亮的圆髻。 \n看起来很可爱。\n不是那个（屁股）意思哦。",
							  "典型的棒球帽。 \n有很好的防护及外观效果。\n有多种不同的颜色和形状。",
							  "当你戴上口罩的时候 \n别人不知道你是谁。\n你甚至可能看起来像一个超级英雄\n或其它的什么东西......",
							  "帽子的高度用来表示\n你在厨房中的地位。 \n这个人的地址不是很高。",
							  "为了避免讨厌的汗水 \n滴入你的眼睛",
							  "这个漂亮的潜水面具可让 \n你欣赏到浩瀚 \n的海底世界。\n现在只需要找到它......",
							  "阔边帽用许多用不同 \n的色素设计，编织图案，\n和装饰品。 在矿坑深处 \n它们被视为财富的标记。",
							  "一个奇怪的嘴巴和眼睛 \n带洞的的纸箱。\n不能防护但看起来有点吓人。",
							  "一个印第安酋长帽的仿制品。  \n它有着很好看的羽毛\n看起来非常棒。",
							  "在一个骷髅形状的口罩\n看起来很可怕......",
							  "有时候绒帽通常\n称为猴帽，由于这样 \n它们能隐蔽最多的\n人类面部特征。",
							  "一个反政府抗议组织的 \n徽章！",
							  "小心它可能会爆炸！",
							  "圆顶硬礼貌 \n在工作阶级中非常流行 \n虽然在维多利亚时代时期 \n它是正式的 \n银行工作者制服。.",
							   "当一切都失败的时候 \n是时候停止外交了！",
							   "皮革牛仔帽\n更加坚固和光滑的外观。\n和鞭子很搭。",
							  "带有可插拔的塑料的\n尖尖的耳朵。",
							  "防毒面具的使用\n寿命跟过滤器的\n吸收能力有关。\n很不幸，它的过滤器没了...",
							  "其中最早的中世纪骑士\n头盔是10世纪\n的诺曼头盔。 \n这有非常酷的角。",
							  "这是一个放之四海而可带的头盔。\n由金属制成的外壳 \n紧贴内壳 \n并含有悬挂装置。",
							   "-秃头！什么都没有！-"
							};

    /// <summary>
    /// Only used as the horizontal offset of the stat text in DrawSpecificDetails.
    /// </summary>
    private static int pricePer = 225;

	/// <summary>
	/// GetThumbnail renders only when nothing is cached, so an existing thumbnail is kept as it is.
	/// </summary>
	public void RefreshThumbnail()
	{
		m_thumbnail = GetThumbnail();
	}

	public static HairStyle CreateAppearance(int type)
	{
		Random random = GameTuning.Rng;
		int random_value = random.Next(0, 100);
		// A weighted pick for this biome type; adding 15 keeps the style at or above
		// HatStartIndex, and a result of 100 folds to 0. For example, an increment of 3 gives
		// style 18, tinted from SecondaryColors by GetColor, while an increment above 5 gives a
		// style past 20 that draws White.
		byte increment = CaveBankManager.PickWeightedIndex(CaveBankManager.GetBiomeWeights()[type], GameTuning.CodeValue.RangeStart, GameTuning.CodeValue.RangeEnd, random_value, 100);
		increment = increment == 100 ? (byte)0 : increment;

		int colorDeterminer = random.Next(0, HairStyle.SecondaryColors.Length);

		int[] numArray = new[] { 0, 0, 0, 0, 0, (15 + increment), 0, 0, colorDeterminer };
		HairStyle part = new HairStyle(numArray, 0);

		return part;

	}

	private static int wigmask = 0;
	/// <summary>
	/// Layout is one Int32 header then the nine Values in order, 40 bytes in all; the group number
	/// is not stored.
	/// </summary>
	public void BinaryWrite(BinaryWriter a_binaryWriter)
	{
        a_binaryWriter.Write(wigmask);
        for (int i = 0; i < m_paletteUpdater.Values.Length; i++)
        {
            a_binaryWriter.Write(m_paletteUpdater.Values[i]);
        }

    }

    /// <summary>
    /// Must read the exact layout BinaryWrite produces; the header is discarded and a fresh group 0
    /// HairStyle replaces the wrapped one, so other holders of the old reference are unaffected.
    /// </summary>
    public void BinaryRead(BinaryReader a_binaryReader)
    {
        var oldmask = a_binaryReader.ReadInt32();
        int[] numArray = new[] { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
        m_paletteUpdater = new HairStyle(numArray, 0);

		for (int i = 0; i < m_paletteUpdater.Values.Length; i++)
        {
            m_paletteUpdater.Values[i] = a_binaryReader.ReadInt32();
        }
        RefreshThumbnail();
	}

	/// <summary>
	/// Takes pooled object 122 as a WigSprite and caches it on this copy; until this runs,
	/// GetDefault returns null and GetLayer throws.
	/// </summary>
	public Projectile GetBinding(GameObjectPools pools)
	{
		return m_bodyPartCache = (WigSprite)pools.GetLockObject(122);
	}

	public Projectile GetDefault()
	{
		return m_bodyPartCache;
	}

	public IObjectDescription GetGenericDescription()
	{
		// Description indexes partNames by style index, so the style must lie within 0 to 34.
		return  (IObjectDescription) new UiResources
        {
            TitleFont = TreasureHunt.GameplayScreen.ms_frontEndFont,
            TextFont = TreasureHunt.GameplayScreen.ms_frontEndTitleFont,
           
            BackgroundTexture = TreasureHunt.GameplayScreen.ms_frontEndBackTextureSelection,
            ButtonATexture = TreasureHunt.GameplayScreen.ms_buttonA,
            ButtonBTexture = TreasureHunt.GameplayScreen.ms_buttonB,
            ButtonXTexture = TreasureHunt.GameplayScreen.ms_buttonX,
            ButtonYTexture = TreasureHunt.GameplayScreen.ms_buttonY,

            Title=GetLabel(),
            Description=partNames[m_paletteUpdater.Values[5]]
        };
	}

	public Texture2D GetThumbnail()
	{
		// Renders once through the render service and caches the render target; later calls return
		// the cache.
		if(m_thumbnail == null)
		{
			SpriteBatch spriteBatch = GameServices.GetRenderService().GetSpriteBatch();


			RenderTarget2D renderTarget = GameServices.GetRenderService().RenderGunTexture(spriteBatch, m_paletteUpdater);

			m_thumbnail = renderTarget;
		}

		return m_thumbnail;

	}
	public bool RecreateThumbnailIfLost()
	{
		// Treats the cached thumbnail as the render target from GetThumbnail; when the graphics
		// device has discarded its contents, the cache is cleared and rendered again, and true
		// tells the caller the image changed.
		if (((RenderTarget2D)m_thumbnail).IsContentLost)
		{
			m_thumbnail = null;
			GetThumbnail();
			return true;
		}
		return false;
	}

	public Texture2D GetThumbnailBackground()
	{
		return GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/BackThumb_Wig");
	}

	public void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont)
	{
		// a_pos is passed by ref, so the caller's position also moves down by 101.
		a_pos.Y += 101;
        Color white = Color.White;
        // Arguments are evaluated left to right, so BuildStatDescription sets white through ref
        // before DrawString receives it as the text colour.
        a_spriteBatch.DrawString(a_spriteFont, BuildStatDescription(ref white, m_paletteUpdater.Values[5]), new Vector2(a_pos.X + pricePer, a_pos.Y), white, 0f, Vector2.Zero, MenuEntry.menuScaleFont, SpriteEffects.None, 0f);     
	}

    /// <summary>
    /// Compares the style's upgrade row with row 0 and adds a line only for stats that differ. Each
    /// scale is multiplied by 100 and truncated before subtracting, so 1.25 against 1.0 gives 125
    /// minus 100, shown as 25; damage, recoil and reload subtract the style's value from the
    /// baseline, the others the baseline from the style's value.
    /// </summary>
    public static string BuildStatDescription(ref Color color, int styleIndex)
    {
        string desc = string.Empty;
        if (styleIndex < HairStyle.HatStartIndex)
        {
            desc = "发型奖励：\n";
        }
        else
        {
            desc = "帽子奖励：";

        }

        int idDescby = 0;
        // Upgrade rows are offset by one, so style 0 reads row 1 and row 0 stays the baseline; the
        // table needs at least style plus two rows.
        styleIndex++;

   
        if (GameTuning.UpgradeTable[0].GetId() != GameTuning.UpgradeTable[styleIndex].GetId()
            )
        {
            string suffix = " 额外跳跃！";

            // The id difference is shown as a count, so ids 3 and 1 give 2.
            int abs = GameTuning.UpgradeTable[styleIndex].GetId()
                - GameTuning.UpgradeTable[idDescby].GetId();
            if (abs == 1)
            {
                suffix = " 额外跳跃！";
            }
            desc = string.Concat(desc, "+ ", abs, suffix);


        }

        if (GameTuning.UpgradeTable[idDescby].GetDamageScale() !=
        GameTuning.UpgradeTable[styleIndex].GetDamageScale()
            )
        {
            int abs = (int)(100 * GameTuning.UpgradeTable[idDescby].GetDamageScale()) - (int)(100 * GameTuning.UpgradeTable[styleIndex].GetDamageScale());
            desc = string.Concat(desc, "盔甲：", abs, " %伤害减少\n");

        }


        if (GameTuning.UpgradeTable[idDescby].GetRangeScaleValue() !=
        GameTuning.UpgradeTable[styleIndex].GetRangeScaleValue()
            )
        {
            int abs =   (int)( 100 * GameTuning.UpgradeTable[styleIndex].GetRangeScaleValue()) - (int)(100 * GameTuning.UpgradeTable[idDescby].GetRangeScaleValue());
            desc = string.Concat(desc, "手枪伤害： + ", abs, " % \n");

        }

    

        if (GameTuning.UpgradeTable[idDescby].GetCooldownScale() !=
        GameTuning.UpgradeTable[styleIndex].GetCooldownScale()
            )
        {
            int abs = (int)(100 *GameTuning.UpgradeTable[styleIndex].GetCooldownScale()) - (int) ( 100 * GameTuning.UpgradeTable[idDescby].GetCooldownScale());
            desc = string.Concat(desc, "散弹枪伤害： + ", abs, " % \n");

        }



        if (GameTuning.UpgradeTable[idDescby].GetAmmoScale() !=
        GameTuning.UpgradeTable[styleIndex].GetAmmoScale()
            )
        {
            int abs = (int)(100 * GameTuning.UpgradeTable[styleIndex].GetAmmoScale()) - (int)(100 * GameTuning.UpgradeTable[idDescby].GetAmmoScale());
            desc = string.Concat(desc, "机枪伤害： + ", abs, " % \n");

        }

        if (GameTuning.UpgradeTable[idDescby].GetSpreadScale() !=
        GameTuning.UpgradeTable[styleIndex].GetSpreadScale()
            )
        {
            int abs = (int)(100 * GameTuning.UpgradeTable[styleIndex].GetSpreadScale()) - (int)(100 * GameTuning.UpgradeTable[idDescby].GetSpreadScale());
            desc = string.Concat(desc, "火箭筒伤害： + ", abs, " % \n");

        }



        if (GameTuning.UpgradeTable[idDescby].GetRecoilScale() !=
        GameTuning.UpgradeTable[styleIndex].GetRecoilScale()
            )
        {
            int abs = (int)(100 * GameTuning.UpgradeTable[idDescby].GetRecoilScale()) - (int)(100 * GameTuning.UpgradeTable[styleIndex].GetRecoilScale());

            desc = string.Concat(desc, "武器重新装填： ", abs, " % \n");

        }



        if (GameTuning.UpgradeTable[idDescby].GetReloadScale() !=
        GameTuning.UpgradeTable[styleIndex].GetReloadScale()
            )
        {
            int abs =(int)( 100 * GameTuning.UpgradeTable[idDescby].GetReloadScale()) - (int) ( 100 * GameTuning.UpgradeTable[styleIndex].GetReloadScale());
            desc = string.Concat(desc, "武器装填： - ", abs, " % \n");

        }

        if (GameTuning.UpgradeTable[idDescby].GetPowerScale() !=
        GameTuning.UpgradeTable[styleIndex].GetPowerScale()
            )
        {
            int abs = (int)(100 * GameTuning.UpgradeTable[styleIndex].GetPowerScale()) - (int)(100 * GameTuning.UpgradeTable[idDescby].GetPowerScale());
            desc = string.Concat(desc, "武器发射速度： + ", abs, " % \n");

        }

        if (GameTuning.UpgradeTable[idDescby].GetWeightScale() !=
        GameTuning.UpgradeTable[styleIndex].GetWeightScale()
            )
        {
            int abs = (int)(100 * GameTuning.UpgradeTable[styleIndex].GetWeightScale()) - (int)(100 * GameTuning.UpgradeTable[idDescby].GetWeightScale());
            desc = string.Concat(desc, "武器射程： + ", abs, " % \n");

        }

        color = Color.GreenYellow;
        color = new Color(151, 109, 67);
        return desc;
    }





	/// <summary>
	/// Reads the layer of the cached binding, so GetBinding must have run on this copy first.
	/// </summary>
	public int GetLayer()
	{

		return GetDefault().Layer;
		
	}

	/// <summary>
	/// Picks the shared menu for the current screen, using the previous screen to tell the two
	/// sides of storage and shop apart; any other combination yields null.
	/// </summary>
	public DynamicMenu CreateMenu(TreasureHero a_hero, MenuKind a_currentMenu, MenuKind a_previousMenu)
	{
		switch (a_currentMenu)
		{
			case MenuKind.Inventory:
				return ml_inventoryItemInfo;
			case MenuKind.Storage:
				switch (a_previousMenu)
				{
					case MenuKind.Inventory:
						return ml_storeItemInfo;
					case MenuKind.Storage:
						return ml_storeInventoryItemInfo;
					default:
						return null;
				}
			case MenuKind.Shop:
				switch (a_previousMenu)
				{
					case MenuKind.Inventory:
						return ml_inventory_availableActions;
					case MenuKind.Shop:
						return ml_inventory_storeActions;
					default:
						return null;
				}
			default:
				return null;
		}
	}

	/// <summary>
	/// m_id is the item's slot index in its container; each action below removes the item by this
	/// index, so it must be set before an action runs.
	/// </summary>
	public void SetAmount(int a_id)
	{
		m_id = a_id;
	}

	public int GetAmount()
	{
		return m_id;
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


		// StyleNames holds style names from position 65, so this is the style index plus 65: 65 to
		// 79 are wigs (styles 0 to 14), 80 to 85 hats coloured from SecondaryColors (styles 15 to
		// 20), and the rest uncoloured hats, the same ranges GetColor uses.
		int color = m_paletteUpdater.Values[5]+65;

		string title = HairStyle.StyleNames[color];
		string pr2 = string.Empty;

		if(color<=79)
		{
			// An index 8 outside the HairColor members prints as its number.
			string ec = ((HairStyle.HairColor)m_paletteUpdater.Values[8]).ToString();

			pr2 =title+ " 假发 ( " + ec + " )";
		}
        else if(color<=85)
        {
			string ec = HairStyle.ColorNames[m_paletteUpdater.Values[8]];
			pr2 = title + " 帽子 ( " + ec + " )";
        }
        else
        {
			pr2 = title + " 帽子";
        }

	
		return pr2;

	}

	public int GetLevel()
	{

        // Wig levels come from one shared stat and do not depend on the style; hat levels are
        // looked up by hat position, the style minus 15.
        if (m_paletteUpdater.Values[5]< HairStyle.HatStartIndex)
        {
			return (int)(GameTuning.GetFinalStat(1, StatIndex.OuterWhiteDot) * GameTuning.CriticalMultiplier);
        }
		return GameTuning.TierIndices[m_paletteUpdater.Values[5] -  HairStyle.HatStartIndex];
	}

	public int GetCost()
	{

        // The level is scaled and truncated; the buy action charges this amount while the sell
        // action pays back GetLevel.
        int price = (int)(GetLevel() * GameTuning.ThrowRange);


		return price;
	}

	/// <summary>
	/// Adds to the bag before removing from the level's safe, so a failed add leaves the item where
	/// it was; sound 45 marks success and 68 failure.
	/// </summary>
	private static void Inventory_AvailableAction_Equpment(PlayerIndex? a_playerIndex, IDescriptible a_descriptible, HeroBase a_hero)
	{
        SlotContainer inventory_part = ((TreasureHero)a_hero).Bag();
        if (inventory_part.AddSensorUnit((InventoryItem)a_descriptible))
        {
      
			HomeLevel armoryItemPortrait = ((TreasureHero)a_hero).CurrentLevel();

			SlotContainer createdPartsDescriptions = armoryItemPortrait.GetSafeContents();

            createdPartsDescriptions.RemoveSensorUnitByIndex(((InventoryItem)a_descriptible).GetAmount());
            GameAudio.Instance.PlaySoundEffect(45);
        }
        else
        {
            GameAudio.Instance.PlaySoundEffect(68);
        }
    }

    /// <summary>
    /// Mirror of the pick-up action: the item goes into the safe first and leaves the bag only if
    /// that add succeeded.
    /// </summary>
    private static void Inventory_StoreAction_Equpment(PlayerIndex? a_playerIndex, IDescriptible a_descriptible, HeroBase a_hero)
    {
        SlotContainer createdPartsDescriptions=((TreasureHero)a_hero).CurrentLevel().GetSafeContents();
        if (createdPartsDescriptions.AddSensorUnit((InventoryItem)a_descriptible))
        {
            SlotContainer inventory_part = ((TreasureHero)a_hero).Bag();
            inventory_part.RemoveSensorUnitByIndex(((InventoryItem)a_descriptible).GetAmount());
            GameAudio.Instance.PlaySoundEffect(45);
        }
        else
        {
            GameAudio.Instance.PlaySoundEffect(68);
        }
    }

	/// <summary>
	/// Buying needs enough coins and room in the bag; then GetCost is deducted, the item leaves the
	/// shop stock by its slot index and goes into the bag.
	/// </summary>
	private static void Inventory_Sell(PlayerIndex? a_playerIndex, IDescriptible a_descriptible, HeroBase a_hero)
	{
		InventoryItem wigDescription = (InventoryItem)a_descriptible;
		float price = wigDescription.GetCost();
		TreasureHero heroData = (TreasureHero)a_hero;

        if (heroData.Coins() >= price && !heroData.CheckFullBag())
        {
       
			heroData.SetCoins(heroData.Coins() - ((int)price));

		

			heroData.CurrentLevel().GetShopStock().RemoveSensorUnitByIndex(wigDescription.GetAmount());
			SlotContainer inventory_part = heroData.Bag();
			inventory_part.AddSensorUnit(wigDescription);
            inventory_part.OnCleared();

            GameAudio.Instance.PlaySoundEffect(61);
        }
        else
        {
            GameAudio.Instance.PlaySoundEffect(68);
        }
    }

    /// <summary>
    /// Pays GetLevel coins and removes the item from the bag by slot index, with no check and no
    /// sound.
    /// </summary>
    private static void Inventory_Store_Sell(PlayerIndex? a_playerIndex, IDescriptible a_descriptible, HeroBase a_hero)
    {
        InventoryItem wigDescription = (InventoryItem)a_descriptible;

        TreasureHero heroData = (TreasureHero)a_hero;
        heroData.SetCoins((heroData.Coins() + wigDescription.GetLevel()));




        SlotContainer inventory_part2 =heroData.Bag();
        inventory_part2.RemoveSensorUnitByIndex(wigDescription.GetAmount());
    }



    /// <summary>
    /// The item leaves the bag first; the garden-bag add result only picks which sound plays.
    /// </summary>
    private static void Inventory_Drop(PlayerIndex? a_playerIndex, IDescriptible a_descriptible, HeroBase a_hero)
    {
        InventoryItem wigDescription = (InventoryItem)a_descriptible;
        SlotContainer inventory_part = ((TreasureHero)a_hero).Bag();
        inventory_part.RemoveSensorUnitByIndex(wigDescription.GetAmount());
      
    
		if (((TreasureHero)a_hero).GardenBag().AddSensorUnit(wigDescription))
		{
			GameAudio.Instance.PlaySoundEffect(68);
			return;
		}
		GameAudio.Instance.PlaySoundEffect(65);
	}

    /// <summary>
    /// Equips a wig or hat by exchanging style index 5 and colour index 8 with the saved
    /// appearance, and puts the previous pair back into the bag as a HairStyle.
    /// </summary>
    public static void EquipItem(PlayerIndex? a_playerIndex, IDescriptible a_descriptible, HeroBase a_hero)
	{
		TreasureHero heroData = (TreasureHero)a_hero;

		InventoryItem wigDescription = (InventoryItem)a_descriptible;


		SlotContainer inventory_part = heroData.Bag();
        GameServices.GetAchievementManager().CheckCreeperHatReward(wigDescription.m_paletteUpdater.Values[5]);



        HairStyle currentStyle = TreasureHero.CurrentSave.GetStyle();
		// The worn values are captured before being overwritten; without this the previous wig
		// could not be returned to the bag.
		int paletteColour = currentStyle.Values[5];
        int oldColor = currentStyle.Values[8];
        currentStyle.Values[5] = wigDescription.m_paletteUpdater.Values[5];
		currentStyle.Values[8] = wigDescription.m_paletteUpdater.Values[8];
		// The HairStyle returned by ApplyStyle receives the old pair and becomes the bag entry
		// that replaces this item.
		HairStyle createdPartsDescriptions = TreasureHero.CurrentSave.ApplyStyle(currentStyle);
		createdPartsDescriptions.Values[5] = paletteColour;
		createdPartsDescriptions.Values[8] = oldColor;

		inventory_part.RemoveSensorUnitByIndex(wigDescription.GetAmount());

		inventory_part.AddSensor(createdPartsDescriptions);
		inventory_part.OnCleared();





		// Only a HeroSpriteAnimator is rebuilt; mode 0 draws with the active gun, other modes with
		// the active item.
		HeroSpriteAnimator paletteUpdater = heroData.TextureUpdater as HeroSpriteAnimator;
        if(paletteUpdater!=null)
        {
			Firearm colorBank = (int)heroData.Mode() == 0 ? heroData.GetActiveGun() : heroData.GetActiveItem();
			GameServices.GetRenderService().BuildRenderedParts(ref paletteUpdater, colorBank.GetFirearm(), TreasureHero.CurrentSave.GetStyle(), 0);
        }

		GameAudio.Instance.PlaySoundEffect(45);
        return;

	}

	public HairStyle GetAppearance()
	{
		return m_paletteUpdater;
	}



	private Texture2D m_thumbnail;

 	private int m_id;

 	/// <summary>
 	/// A reference type, so every copy of this struct sees changes made to its Values.
 	/// </summary>
 	private HairStyle m_paletteUpdater;

 	private Projectile m_bodyPartCache;

	/// <summary>
	/// These menus are built when the type's static fields initialize, so GameServices must already
	/// supply the menu manager by then; CreateMenu hands out these shared instances.
	/// </summary>
	public static MenuEntry ml_inventoryItemInfo = new MenuEntry(GameServices.GetDynamicMenuManager(), "装备", "扔掉", new MenuAction(EquipItem), new MenuAction(Inventory_Drop));

	public static MenuEntry ml_storeItemInfo = new MenuEntry(GameServices.GetDynamicMenuManager(), "商店",null, new MenuAction(Inventory_StoreAction_Equpment), null);

	public static MenuEntry ml_storeInventoryItemInfo = new MenuEntry(GameServices.GetDynamicMenuManager(), "捡起", null, new MenuAction(Inventory_AvailableAction_Equpment), null);

	public static MenuEntry ml_inventory_storeActions = new MenuEntry(GameServices.GetDynamicMenuManager(), "购买", null, new MenuAction(Inventory_Sell), null);

	public static MenuEntry ml_inventory_availableActions = new MenuEntry(GameServices.GetDynamicMenuManager(), "出售", null, new MenuAction(Inventory_Store_Sell), null);
}
