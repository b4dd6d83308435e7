/*
 * Composes a character's animation frames from layered sprite-sheet parts. A HairStyle's Values
 * pick which cell of each part sheet to use, and its group picks the hand textures. Its colours
 * tint the legs, body and face top, and BuildEntries stores all of this in one set of shared entry
 * fields. Each Render method first sets per-pose face offsets, then gathers eight entries and has
 * the base BuildTexture draw them into a 60x66 target. BuildEntries must run before any Render
 * method; BuildRenderedParts does both in order, sending eighteen pose renders through the render
 * service into an animator's targets.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

public sealed class CharacterTextureBuilder : global::Base.TextureBuilder
{
	/// <summary>
	/// Read by BuildRenderedParts through GetSpriteBatch; it stays null until SetSpriteBatch is
	/// called.
	/// </summary>
	private SpriteBatch spriteBatch;

	/// <summary>
	/// Only set through SetContentManager; the constructor's contentManager argument goes to the
	/// base class, not to this field.
	/// </summary>
	private ContentManager contentManager;

	/// <summary>
	/// The entry fields are rebuilt by BuildEntries and shared by every Render method. All six leg
	/// entries use the same cell, chosen by Values[0], and differ only in their texture index.
	/// </summary>
	private global::Base.TextureBuilderEntry legsIdleEntry;

	private global::Base.TextureBuilderEntry legsJumpEntry;

	private global::Base.TextureBuilderEntry legsDiveEntry;

	private global::Base.TextureBuilderEntry legsRun1Entry;

	private global::Base.TextureBuilderEntry legsRun2Entry;

	private global::Base.TextureBuilderEntry legsRun3Entry;

	private global::Base.TextureBuilderEntry bodySideEntry;

	private global::Base.TextureBuilderEntry bodyDownEntry;

	private global::Base.TextureBuilderEntry bodyUpEntry;

	private global::Base.TextureBuilderEntry mouthEntry;

	private global::Base.TextureBuilderEntry faceEntry;

	private global::Base.TextureBuilderEntry eyesEntry;

	private global::Base.TextureBuilderEntry faceTopEntry;

	private global::Base.TextureBuilderEntry gunSideEntry;

	private global::Base.TextureBuilderEntry gunDownEntry;

	private global::Base.TextureBuilderEntry gunUpEntry;

	private global::Base.TextureBuilderEntry handsSideEntry;

	private global::Base.TextureBuilderEntry handsDownEntry;

	private global::Base.TextureBuilderEntry handsUpEntry;

	/// <summary>
	/// Cell sizes of each part's sprite sheet; GetFrameOffset multiplies a size by a cell's column
	/// and row to find that cell's source rectangle.
	/// </summary>
	private Point legsFrameSize = new Point(60, 30);

	private Point bodyFrameSize = new Point(60, 40);

	private Point mouthFrameSize = new Point(30, 12);

	private Point faceFrameSize = new Point(30, 20);

	private Point eyesFrameSize = new Point(30, 10);

	private Point faceTopFrameSize = new Point(60, 30);

	private Point gunFrameSize = new Point(60, 66);

	private Point handsFrameSize = new Point(30, 27);

	/// <summary>
	/// Cells per sheet row, so cell 7 sits in column 2, row 1.
	/// </summary>
	private int framesPerRow = 5;

	/// <summary>
	/// Size of every composed pose frame. It equals the gun cell size, so the gun source rectangle
	/// covers the whole frame.
	/// </summary>
	private Point characterFrameSize = new Point(60, 66);

	/// <summary>
	/// The entry indices used below (0-21) follow the order of this list, e.g. 16-18 for
	/// HandsSide/Down/Up and 19-21 for the Girl variants.
	/// </summary>
	public CharacterTextureBuilder(GraphicsDevice graphicsDevice, ContentManager contentManager)
		:base(graphicsDevice, contentManager, new string[22]
		{
			"textures/sprites/Characters/LegsIdle",
			"textures/sprites/Characters/LegsJump",
			"textures/sprites/Characters/LegsDive",
			"textures/sprites/Characters/LegsRun01",
			"textures/sprites/Characters/LegsRun02",
			"textures/sprites/Characters/LegsRun03",
			"textures/sprites/Characters/BodySide",
			"textures/sprites/Characters/BodyDown",
			"textures/sprites/Characters/BodyUp",
			"textures/sprites/Characters/Mouth",
			"textures/sprites/Characters/Face",
			"textures/sprites/Characters/Eyes",
			"textures/sprites/Characters/FaceTop",
			"textures/sprites/Characters/gunSide",
			"textures/sprites/Characters/gunDown",
			"textures/sprites/Characters/gunUp",
			"textures/sprites/Characters/HandsSide",
			"textures/sprites/Characters/HandsDown",
			"textures/sprites/Characters/HandsUp",
			"textures/sprites/Characters/HandsSideGirl",
			"textures/sprites/Characters/HandsDownGirl",
			"textures/sprites/Characters/HandsUpGirl"
		})
	{
	}

	/// <summary>
	/// Walks the sheet row by row with framesPerRow cells per row, and does no range check. For
	/// example, index 7 with the 60x30 leg cell gives column 2 and row 1, so the offset is (120,
	/// 30).
	/// </summary>
	private Point GetFrameOffset(int index, Point frameSize)
	{
		int column = index % framesPerRow;
		int row = index / framesPerRow;
		return new Point(frameSize.X * column, frameSize.Y * row);
	}

	/// <summary>
	/// Randomizes a new HairStyle from the seed and palette, then builds all eighteen frames from
	/// it. It returns the style so the same look can be rebuilt later through BuildRenderedParts
	/// without randomizing again. Only Values[0] to Values[5] are read in this class.
	/// </summary>
	public HairStyle BuildCharacterFrame(ref HeroSpriteAnimator animator, global::IBuildable buildable, int palette, int seed, int group)
	{
		HairStyle hairStyle = new HairStyle(new int[9], group);
		hairStyle.Randomize(seed, palette);
		BuildRenderedParts(ref animator, buildable, hairStyle, palette);
		return hairStyle;
	}

	/// <summary>
	/// Entries must be built first because every pose render reads the shared entry fields. The
	/// animator's array needs at least eighteen targets, grouped in threes by pose (fall, idle,
	/// high, jump, low, run), each ordered side, down, up.
	/// </summary>
	public void BuildRenderedParts(ref HeroSpriteAnimator animator, global::IBuildable buildable, HairStyle hairStyle, int palette)
	{
		BuildEntries(hairStyle, buildable, palette);
		RenderTarget2D[] frames = animator.GetRenderTargets();
		// Comes from SetSpriteBatch rather than a parameter, so the batch has to be set before
		// this runs.
		SpriteBatch batch = GetSpriteBatch();
		GameServices.GetRenderService().RenderFallSide(batch, ref frames[0]);
		GameServices.GetRenderService().RenderFallDown(batch, ref frames[1]);
		GameServices.GetRenderService().RenderFallUp(batch, ref frames[2]);
		GameServices.GetRenderService().RenderIdleFacingSide(batch, ref frames[3]);
		GameServices.GetRenderService().RenderIdleFacingDown(batch, ref frames[4]);
		GameServices.GetRenderService().RenderIdleFacingUp(batch, ref frames[5]);
		GameServices.GetRenderService().RenderHighSide(batch, ref frames[6]);
		GameServices.GetRenderService().RenderHighDown(batch, ref frames[7]);
		GameServices.GetRenderService().RenderHighUp(batch, ref frames[8]);
		GameServices.GetRenderService().RenderJumpFacingSide(batch, ref frames[9]);
		GameServices.GetRenderService().RenderJumpFacingDown(batch, ref frames[10]);
		GameServices.GetRenderService().RenderJumpFacingUp(batch, ref frames[11]);
		GameServices.GetRenderService().RenderLowIdleSide(batch, ref frames[12]);
		GameServices.GetRenderService().RenderLowFacingDown(batch, ref frames[13]);
		GameServices.GetRenderService().RenderLowFacingUp(batch, ref frames[14]);
		GameServices.GetRenderService().RenderRunSide(batch, ref frames[15]);
		GameServices.GetRenderService().RenderRunDown(batch, ref frames[16]);
		GameServices.GetRenderService().RenderRunUp(batch, ref frames[17]);
	}

	public void BuildEntries(HairStyle hairStyle, global::IBuildable buildable, int palette)
	{
		// Each builder writes only its own entry fields; only the gun builder also replaces base
		// textures.
		BuildGunEntries(buildable);
		BuildHandEntries(hairStyle);
		BuildLegEntries(hairStyle, palette);
		BuildBodyEntries(hairStyle, palette);
		BuildMouthEntry(hairStyle);
		BuildFaceEntry(hairStyle);
		BuildEyesEntry(hairStyle);
		// Built here for the frame layout. RenderGunTexture rebuilds this entry with its own
		// offset, so the Apply methods reset the offset on each pose render.
		BuildFaceTopEntry(hairStyle, forGunTexture: false);
	}

	private void BuildGunEntries(global::IBuildable buildable)
	{
		// The sprite service fills three targets from the buildable. They overwrite texture slots
		// 13-15, which the constructor list assigns to gunSide, gunDown and gunUp, so each build
		// swaps in new gun textures for this builder.
		RenderTarget2D[] value = new RenderTarget2D[3];
		GameServices.GetSpriteService().CreateTargets(ref value, buildable);
		m_textures[13] = value[0];
		m_textures[14] = value[1];
		m_textures[15] = value[2];
		// The gun cell is taken whole from the top-left with no destination offset, spanning the
		// full 60x66 frame.
		Rectangle rectangle = new Rectangle(0, 0, gunFrameSize.X, gunFrameSize.Y);
		gunSideEntry = new global::Base.TextureBuilderEntry(13, rectangle, new Vector2(0f, 0f), 1f, Color.White);
		gunDownEntry = new global::Base.TextureBuilderEntry(14, rectangle, new Vector2(0f, 0f), 1f, Color.White);
		gunUpEntry = new global::Base.TextureBuilderEntry(15, rectangle, new Vector2(0f, 0f), 1f, Color.White);
	}

	private void BuildHandEntries(HairStyle hairStyle)
	{
		Rectangle sourceRectangle = new Rectangle(0, 0, handsFrameSize.X, handsFrameSize.Y);
		int entry = 16;
		int entry2 = 17;
		int entry3 = 18;
		// Group 1 switches to the HandsSideGirl/Down/Up textures at 19-21; any other group value
		// keeps 16-18.
		if (hairStyle.GetGroup() == 1)
		{
			entry = 19;
			entry2 = 20;
			entry3 = 21;
		}
		// All three hand entries share one 30x27 cell at the sheet's origin and the same (19, 23)
		// placement.
		handsSideEntry = new global::Base.TextureBuilderEntry(entry, sourceRectangle, new Vector2(19f, 23f), 1f, Color.White);
		handsDownEntry = new global::Base.TextureBuilderEntry(entry2, sourceRectangle, new Vector2(19f, 23f), 1f, Color.White);
		handsUpEntry = new global::Base.TextureBuilderEntry(entry3, sourceRectangle, new Vector2(19f, 23f), 1f, Color.White);
	}

	private void BuildLegEntries(HairStyle hairStyle, int palette)
	{
		// Values[0] picks the cell: 6 gives column 1, row 1, so the rectangle is (60, 30, 60, 30).
		// The same cell is read from all six leg textures, each tinted with the accent colour and
		// placed 36 px down the frame.
		Rectangle rectangle = new Rectangle(GetFrameOffset(hairStyle.Values[0], legsFrameSize).X, GetFrameOffset(hairStyle.Values[0], legsFrameSize).Y, legsFrameSize.X, legsFrameSize.Y);
		legsIdleEntry = new global::Base.TextureBuilderEntry(0, rectangle, new Vector2(0f, 36f), 1f, hairStyle.GetAccentPartColor(palette));
		legsJumpEntry = new global::Base.TextureBuilderEntry(1, rectangle, new Vector2(0f, 36f), 1f, hairStyle.GetAccentPartColor(palette));
		legsDiveEntry = new global::Base.TextureBuilderEntry(2, rectangle, new Vector2(0f, 36f), 1f, hairStyle.GetAccentPartColor(palette));
		legsRun1Entry = new global::Base.TextureBuilderEntry(3, rectangle, new Vector2(0f, 36f), 1f, hairStyle.GetAccentPartColor(palette));
		legsRun2Entry = new global::Base.TextureBuilderEntry(4, rectangle, new Vector2(0f, 36f), 1f, hairStyle.GetAccentPartColor(palette));
		legsRun3Entry = new global::Base.TextureBuilderEntry(5, rectangle, new Vector2(0f, 36f), 1f, hairStyle.GetAccentPartColor(palette));
	}

	private void BuildBodyEntries(HairStyle hairStyle, int palette)
	{
		// Values[1] picks the body cell: 3 gives column 3, row 0, so the rectangle is (180, 0, 60,
		// 40). The body is tinted with the secondary colour and drawn 14 px down the frame.
		Rectangle rectangle = new Rectangle(GetFrameOffset(hairStyle.Values[1], bodyFrameSize).X, GetFrameOffset(hairStyle.Values[1], bodyFrameSize).Y, bodyFrameSize.X, bodyFrameSize.Y);
		bodySideEntry = new global::Base.TextureBuilderEntry(6, rectangle, new Vector2(0f, 14f), 1f, hairStyle.GetSecondaryPartColor(palette));
		bodyDownEntry = new global::Base.TextureBuilderEntry(7, rectangle, new Vector2(0f, 14f), 1f, hairStyle.GetSecondaryPartColor(palette));
		bodyUpEntry = new global::Base.TextureBuilderEntry(8, rectangle, new Vector2(0f, 14f), 1f, hairStyle.GetSecondaryPartColor(palette));
	}

	private void BuildMouthEntry(HairStyle hairStyle)
	{
		// Mouth, face and eyes read Values[2], [3] and [4]. Their offsets here match
		// ApplyStandingOffsets, which the pose renders reapply anyway.
		Rectangle sourceRectangle = new Rectangle(GetFrameOffset(hairStyle.Values[2], mouthFrameSize).X, GetFrameOffset(hairStyle.Values[2], mouthFrameSize).Y, mouthFrameSize.X, mouthFrameSize.Y);
		mouthEntry = new global::Base.TextureBuilderEntry(9, sourceRectangle, new Vector2(18f, 20f), 1f, Color.White);
	}

	private void BuildFaceEntry(HairStyle hairStyle)
	{
		Rectangle sourceRectangle = new Rectangle(GetFrameOffset(hairStyle.Values[3], faceFrameSize).X, GetFrameOffset(hairStyle.Values[3], faceFrameSize).Y, faceFrameSize.X, faceFrameSize.Y);
		faceEntry = new global::Base.TextureBuilderEntry(10, sourceRectangle, new Vector2(17f, 6f), 1f, Color.White);
	}

	private void BuildEyesEntry(HairStyle hairStyle)
	{
		Rectangle sourceRectangle = new Rectangle(GetFrameOffset(hairStyle.Values[4], eyesFrameSize).X, GetFrameOffset(hairStyle.Values[4], eyesFrameSize).Y, eyesFrameSize.X, eyesFrameSize.Y);
		eyesEntry = new global::Base.TextureBuilderEntry(11, sourceRectangle, new Vector2(18f, 11f), 1f, Color.White);
	}

	private void BuildFaceTopEntry(HairStyle hairStyle, bool forGunTexture)
	{
		Rectangle sourceRectangle = new Rectangle(GetFrameOffset(hairStyle.Values[5], faceTopFrameSize).X, GetFrameOffset(hairStyle.Values[5], faceTopFrameSize).Y, faceTopFrameSize.X, faceTopFrameSize.Y);
		// For group 1, cells from 15 upward are read one pixel higher. Cell 15 is column 0, row 3,
		// so its Y goes from 90 to 89.
		if (hairStyle.GetGroup() == 1 && hairStyle.Values[5] >= 15)
		{
			sourceRectangle.Y--;
		}
		// Tinted with the style's own colour rather than a palette part colour.
		faceTopEntry = new global::Base.TextureBuilderEntry(12, sourceRectangle, Vector2.Zero, 1f, hairStyle.GetColor());
	}

	/// <summary>
	/// Mutates the shared entries, so it must run before a pose builds its entry array; otherwise
	/// the array would carry the offsets of the last pose rendered.
	/// </summary>
	private void ApplyStandingOffsets()
	{
		mouthEntry.DestOffset = new Vector2(18f, 20f);
		faceEntry.DestOffset = new Vector2(17f, 6f);
		eyesEntry.DestOffset = new Vector2(18f, 11f);
		faceTopEntry.DestOffset = new Vector2(0f, 0f);
	}

	/// <summary>
	/// Mouth, face and eyes sit one pixel lower than when standing, and the face top also drops one
	/// pixel.
	/// </summary>
	private void ApplyLowOffsets()
	{
		mouthEntry.DestOffset = new Vector2(18f, 21f);
		faceEntry.DestOffset = new Vector2(17f, 7f);
		eyesEntry.DestOffset = new Vector2(18f, 12f);
		faceTopEntry.DestOffset = new Vector2(0f, 1f);
	}

	/// <summary>
	/// Face parts match the low pose, but the face top drops two pixels.
	/// </summary>
	private void ApplyHighOffsets()
	{
		mouthEntry.DestOffset = new Vector2(18f, 21f);
		faceEntry.DestOffset = new Vector2(17f, 7f);
		eyesEntry.DestOffset = new Vector2(18f, 12f);
		faceTopEntry.DestOffset = new Vector2(0f, 2f);
	}

	/// <summary>
	/// Every face part sits one pixel higher than when standing.
	/// </summary>
	private void ApplyFallOffsets()
	{
		mouthEntry.DestOffset = new Vector2(18f, 19f);
		faceEntry.DestOffset = new Vector2(17f, 5f);
		eyesEntry.DestOffset = new Vector2(18f, 10f);
		faceTopEntry.DestOffset = new Vector2(0f, -1f);
	}

	/// <summary>
	/// Draws only the face top into a new 60x60 target that is returned to the caller. Afterward,
	/// faceTopEntry keeps this rebuilt rectangle and the (0, 15) offset until a pose's Apply call
	/// resets the offset.
	/// </summary>
	public RenderTarget2D RenderGunTexture(SpriteBatch spriteBatch, HairStyle hairStyle)
	{
		BuildFaceTopEntry(hairStyle, forGunTexture: true);
		faceTopEntry.DestOffset = new Vector2(0f, 15f);
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[1] { faceTopEntry };
		global::Base.TextureBuilderEntry[] entries = textureBuilderEntrys;
		// A new target is created on each call rather than reused.
		RenderTarget2D renderTarget2D = new RenderTarget2D(base.GraphicsDevice, 60, 60);
		base.BuildTexture(entries, spriteBatch, 60, 60, ref renderTarget2D);
		return renderTarget2D;
	}

	public void RenderIdleFacingSide(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyStandingOffsets();
		// Entries go to BuildTexture in a fixed order: legs, body, mouth, face, eyes, face top,
		// gun, hands. The side, down and up variants differ only in which body, gun and hand
		// entries they pick.
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsIdleEntry, bodySideEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunSideEntry, handsSideEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	public void RenderIdleFacingDown(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyStandingOffsets();
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsIdleEntry, bodyDownEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunDownEntry, handsDownEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	public void RenderIdleFacingUp(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyStandingOffsets();
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsIdleEntry, bodyUpEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunUpEntry, handsUpEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	public void RenderJumpFacingSide(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyStandingOffsets();
		// Jump frames use the LegsRun01 leg entry with standing offsets.
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsRun1Entry, bodySideEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunSideEntry, handsSideEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	public void RenderJumpFacingDown(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyStandingOffsets();
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsRun1Entry, bodyDownEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunDownEntry, handsDownEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	public void RenderJumpFacingUp(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyStandingOffsets();
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsRun1Entry, bodyUpEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunUpEntry, handsUpEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	public void RenderLowIdleSide(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyLowOffsets();
		// Low frames use the LegsRun02 leg entry together with the low face offsets.
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsRun2Entry, bodySideEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunSideEntry, handsSideEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	public void RenderLowFacingDown(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyLowOffsets();
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsRun2Entry, bodyDownEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunDownEntry, handsDownEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	public void RenderLowFacingUp(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyLowOffsets();
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsRun2Entry, bodyUpEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunUpEntry, handsUpEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	public void RenderRunSide(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyStandingOffsets();
		// Run frames use the LegsRun03 leg entry with standing offsets.
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsRun3Entry, bodySideEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunSideEntry, handsSideEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	public void RenderRunDown(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyStandingOffsets();
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsRun3Entry, bodyDownEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunDownEntry, handsDownEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	public void RenderRunUp(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyStandingOffsets();
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsRun3Entry, bodyUpEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunUpEntry, handsUpEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	public void RenderHighSide(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyHighOffsets();
		// High frames use the LegsJump leg entry together with the high face offsets.
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsJumpEntry, bodySideEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunSideEntry, handsSideEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	public void RenderHighDown(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyHighOffsets();
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsJumpEntry, bodyDownEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunDownEntry, handsDownEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	public void RenderHighUp(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyHighOffsets();
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsJumpEntry, bodyUpEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunUpEntry, handsUpEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	public void RenderFallSide(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyFallOffsets();
		// Fall frames use the LegsDive leg entry together with the fall face offsets.
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsDiveEntry, bodySideEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunSideEntry, handsSideEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	public void RenderFallDown(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyFallOffsets();
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsDiveEntry, bodyDownEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunDownEntry, handsDownEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	public void RenderFallUp(SpriteBatch spriteBatch, ref RenderTarget2D renderTarget)
	{
		ApplyFallOffsets();
		global::Base.TextureBuilderEntry[] textureBuilderEntrys = new global::Base.TextureBuilderEntry[8] { legsDiveEntry, bodyUpEntry, mouthEntry, faceEntry, eyesEntry, faceTopEntry, gunUpEntry, handsUpEntry };
		global::Base.TextureBuilderEntry[] largeEntryList = textureBuilderEntrys;
		base.BuildTexture(largeEntryList, spriteBatch, characterFrameSize.X, characterFrameSize.Y, ref renderTarget);
	}

	/// <summary>
	/// Must be called before BuildCharacterFrame or BuildRenderedParts, which fetch the batch
	/// through GetSpriteBatch.
	/// </summary>
	public void SetSpriteBatch(SpriteBatch value)
	{
		spriteBatch = value;
	}

	public SpriteBatch GetSpriteBatch()
	{
		return spriteBatch;
	}

	public void SetContentManager(ContentManager value)
	{
		contentManager = value;
	}

	public ContentManager GetContentManager()
	{
		return contentManager;
	}
}
