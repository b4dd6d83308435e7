/*
 * Value type holding one hair style as a menu entry: nine style bytes, a group byte and a name.
 * These are serialized in that order behind a version int. GetStyle builds a HairStyle lazily from
 * the bytes and caches it. ApplyStyle clears that cache after changing the bytes. The amount, hero
 * and cache live only at runtime and are never written. Every instance shares one static
 * CharacterMenuEntry, which CreateMenu returns.
 */
using System;
using System.IO;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformBase;
using TreasureHunt;

public struct MenuItemData : IPlaceable, IDescriptible, IDescriptibleBase, IBinaryWritable
{
	public MenuItemData(int value0, int value1, int value2, int value3, int value4, int value5, int value6, int value7, int value8, int group, string name)
	{
		// Each int is truncated to a byte, so values outside 0–255 wrap. For example, 300 is
		// stored as 44.
		this.styleValue0 = (byte)value0;
		this.styleValue1 = (byte)value1;
		this.styleValue2 = (byte)value2;
		this.styleValue3 = (byte)value3;
		this.styleValue4 = (byte)value4;
		this.styleValue5 = (byte)value5;
		this.styleValue6 = (byte)value6;
		this.styleValue7 = (byte)value7;
		this.styleValue8 = (byte)value8;
		this.styleGroup = (byte)group;
		this.name = name;
		this.amount = -1;
		this.hero = null;
		this.style = null;
	}

	/// <summary>
	/// Reads Values[0] through Values[8], so the given HairStyle needs at least nine values. The
	/// group comes from GetGroup.
	/// </summary>
	public MenuItemData(HairStyle hairStyle, string name) : this(hairStyle.Values[0], hairStyle.Values[1], hairStyle.Values[2], hairStyle.Values[3], hairStyle.Values[4], hairStyle.Values[5], hairStyle.Values[6], hairStyle.Values[7], hairStyle.Values[8], hairStyle.GetGroup(), name)
	{
		this.style = null;
	}

	/// <summary>
	/// The entry is shared by all instances and built by the type initializer. GameServices must be
	/// able to supply the dynamic menu manager by the time that runs.
	/// </summary>
	public static MenuEntry Menu = new CharacterMenuEntry(GameServices.GetDynamicMenuManager(), null, null, null, null);

	/// <summary>
	/// BinaryWrite writes this first, and BinaryRead reads it and discards it.
	/// </summary>
	private static int Version = 0;

	private static int LayoutSpacing = 20;

	private static int LayoutWidth = 325;

	private HairStyle style;

	private int amount;

	private byte styleValue0;

	private byte styleValue1;

	private byte styleValue2;

	private byte styleValue3;

	private byte styleValue4;

	private byte styleValue5;

	private byte styleValue6;

	private byte styleValue7;

	private byte styleValue8;

	private byte styleGroup;

	private string name;

	private TreasureHero hero;

	public HairStyle ApplyStyle(HairStyle hairStyle)
	{
		// GetStyle is called before the bytes are overwritten, so the returned copy holds the
		// previous style. styleGroup is kept. Clearing style makes the next GetStyle rebuild from
		// the new bytes. Being a struct, the change sticks only when called on a variable, not on
		// a copy.
		HairStyle result = new HairStyle(this.GetStyle());
		this.styleValue0 = (byte)hairStyle.Values[0];
		this.styleValue1 = (byte)hairStyle.Values[1];
		this.styleValue2 = (byte)hairStyle.Values[2];
		this.styleValue3 = (byte)hairStyle.Values[3];
		this.styleValue4 = (byte)hairStyle.Values[4];
		this.styleValue5 = (byte)hairStyle.Values[5];
		this.styleValue6 = (byte)hairStyle.Values[6];
		this.styleValue7 = (byte)hairStyle.Values[7];
		this.styleValue8 = (byte)hairStyle.Values[8];
		this.style = null;
		return result;
	}

	/// <summary>
	/// Layout: a 4-byte version, nine style bytes, one group byte, then the name as a
	/// length-prefixed string. That is 14 bytes before the string. BinaryWriter throws on a null
	/// name.
	/// </summary>
	public void BinaryWrite(BinaryWriter a_binaryWriter)
	{
		a_binaryWriter.Write(MenuItemData.Version);
		a_binaryWriter.Write(this.styleValue0);
		a_binaryWriter.Write(this.styleValue1);
		a_binaryWriter.Write(this.styleValue2);
		a_binaryWriter.Write(this.styleValue3);
		a_binaryWriter.Write(this.styleValue4);
		a_binaryWriter.Write(this.styleValue5);
		a_binaryWriter.Write(this.styleValue6);
		a_binaryWriter.Write(this.styleValue7);
		a_binaryWriter.Write(this.styleValue8);
		a_binaryWriter.Write(this.styleGroup);
		a_binaryWriter.Write(this.name);
	}

	/// <summary>
	/// Must read in exactly the order BinaryWrite writes. The version is not checked, so every
	/// stream is parsed with this one layout.
	/// </summary>
	public void BinaryRead(BinaryReader a_binaryReader)
	{
		a_binaryReader.ReadInt32();
		this.styleValue0 = a_binaryReader.ReadByte();
		this.styleValue1 = a_binaryReader.ReadByte();
		this.styleValue2 = a_binaryReader.ReadByte();
		this.styleValue3 = a_binaryReader.ReadByte();
		this.styleValue4 = a_binaryReader.ReadByte();
		this.styleValue5 = a_binaryReader.ReadByte();
		this.styleValue6 = a_binaryReader.ReadByte();
		this.styleValue7 = a_binaryReader.ReadByte();
		this.styleValue8 = a_binaryReader.ReadByte();
		this.styleGroup = a_binaryReader.ReadByte();
		this.name = a_binaryReader.ReadString();
	}

	public Base.IObjectDescription GetGenericDescription()
	{
		return ItemHelpers.CreateObjectDescription(this.GetLabel());
	}

	public Texture2D GetThumbnail()
	{
		// Requires AttachHero or SetHero first. With no hero, reading PictureTex throws.
		return ((Drawable)this.hero).PictureTex;
	}

	public Texture2D GetThumbnailBackground()
	{
		return null;
	}

	public void DrawSpecificDetails(ref Vector2 a_pos, SpriteBatch a_spriteBatch, SpriteFont a_spriteFont)
	{
	}

	public int GetLayer()
	{
		return 0;
	}

	public DynamicMenu CreateMenu(TreasureHero treasureHero, MenuKind menuKind, MenuKind parentMenuKind)
	{
		return MenuItemData.Menu;
	}

	public void SetAmount(int amount)
	{
		this.amount = amount;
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

	/// <summary>
	/// The cache is stored in the struct itself. When called on a copy, such as a readonly field or
	/// a value returned from a method, the built HairStyle is lost and rebuilt on each call.
	/// </summary>
	public HairStyle GetStyle()
	{
		if (this.style == null)
		{
			this.style = new HairStyle(new int[]
			{
				(int)this.styleValue0,
				(int)this.styleValue1,
				(int)this.styleValue2,
				(int)this.styleValue3,
				(int)this.styleValue4,
				(int)this.styleValue5,
				(int)this.styleValue6,
				(int)this.styleValue7,
				(int)this.styleValue8
			}, (int)this.styleGroup);
		}
		return this.style;
	}

	public string GetLabel()
	{
		return this.name;
	}

	public int GetLevel()
	{
		return 0;
	}

	public int GetCost()
	{
		return 0;
	}

	public void AttachHero(TreasureHero treasureHero)
	{
		this.SetHero(treasureHero);
	}

	public TreasureHero GetHero()
	{
		return this.hero;
	}

	public void SetHero(TreasureHero treasureHero)
	{
		this.hero = treasureHero;
	}

	public string GetName()
	{
		return this.name;
	}
}
