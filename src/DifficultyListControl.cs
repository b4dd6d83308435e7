/// <summary>
/// Builds and shows a scrolling list of save slots: the fixed new-game or locked entries for each
/// difficulty come first, then one entry for each saved game directory reported by SaveStorage.
/// RebuildList refills the ItemBuffer and replaces the child panel of text rows; it runs at
/// construction and again whenever an item is removed. Save directory names are split by
/// ParseEntry, which expects a 14-character key (the length GetTimestampKey produces) followed by a
/// one-letter difficulty code of the kind GetDifficultyCode returns.
/// </summary>
public sealed class DifficultyListControl : Controls.StepSelectScrollingPanelControl
{
	/// <summary>
	/// Length of the key part of a save name, matching the 14 digits GetTimestampKey builds.
	/// </summary>
	public static int SuffixLength = 14;
	/// <summary>
	/// Length of the single difficulty-code character at the end of a save name.
	/// </summary>
	public static int SeparatorLength = 1;
	private static int DefaultWidth = 400;
	private Base.ScreenManager screenManager;
	private Controls.Control listPanel;
	private Microsoft.Xna.Framework.Content.ContentManager content;
	private Microsoft.Xna.Framework.Graphics.SpriteFont headerFont;
	private Microsoft.Xna.Framework.Graphics.SpriteFont labelFont;
	private Microsoft.Xna.Framework.Graphics.SpriteFont entryFont;
	private float fontScale;
	private float secondaryScale;
	private Microsoft.Xna.Framework.PlayerIndex playerIndex;
	private int rowHeight;
	private Microsoft.Xna.Framework.Graphics.Texture2D focusTexture;
	/// <summary>
	/// Sized for the three fixed difficulty entries plus up to GameTuning.StartingLives saved
	/// games.
	/// </summary>
	private ItemBuffer entries = new ItemBuffer(GameTuning.StartingLives + 3);
	public DifficultyListControl(Microsoft.Xna.Framework.Graphics.GraphicsDevice graphicsDevice, Microsoft.Xna.Framework.Content.ContentManager contentManager, Base.ScreenManager manager, Microsoft.Xna.Framework.Graphics.SpriteFont font, Microsoft.Xna.Framework.PlayerIndex player, float scale, float secondScale, Microsoft.Xna.Framework.Vector2 position, int height) : base(graphicsDevice, height, 0)
	{
		this.ScrollTracker.InterpretDPad = true;
		this.headerFont = font;
		this.labelFont = font;
		this.entryFont = font;
		this.fontScale = scale;
		this.secondaryScale = secondScale;
		this.content = contentManager;
		this.screenManager = manager;
		this.playerIndex = player;
		base.Position = position;
		this.rowHeight = height;
		// AddEntryControl reads rowHeight and the entry font, so both must already be set before
		// the list is built here.
		this.RebuildList();
		this.focusTexture = GameServices.GetContent().Load<Microsoft.Xna.Framework.Graphics.Texture2D>("textures/frontend/inventory/itemSelectFocus");
	}
	public IPlaceable GetSelectedEntry(ref int index)
	{
		// A negative index means nothing is selected; in that case index is left unchanged and
		// null is returned.
		if (base.ScrollTracker.SelectedItemIndex >= 0)
		{
			index = base.ScrollTracker.SelectedItemIndex;
			return this.entries.GetItem(index);
		}
		return null;
	}
	public override void OnItemRemoved(object sender, System.EventArgs e)
	{
		// Entries are reloaded from storage before the base handler runs, so the base handler sees
		// the rebuilt list.
		this.RebuildList();
		base.OnItemRemoved(sender, e);
	}
	public override Microsoft.Xna.Framework.Vector2 ComputeSize()
	{
		Microsoft.Xna.Framework.Vector2 result = base.ComputeSize();
		// Height is one row per entry; for example, a rowHeight of 40 with 5 entries gives 200.
		result.Y = (float)(this.rowHeight * this.entries.GetCount());
		return result;
	}
	public override void Draw(Controls.DrawContext context)
	{
		// The highlight spans one row, is lifted 4 pixels, and falls back to 400 pixels wide while
		// the canvas has no width yet.
		Microsoft.Xna.Framework.Rectangle destinationRectangle = new Microsoft.Xna.Framework.Rectangle((int)base.Position.X, (int)base.Position.Y - 4, (base.ScrollTracker.CanvasRect.Width == 0) ? DifficultyListControl.DefaultWidth : base.ScrollTracker.CanvasRect.Width, this.rowHeight);
		context.SpriteBatch.Draw(this.focusTexture, destinationRectangle, Microsoft.Xna.Framework.Color.White);
		// Drawing the highlight first places it beneath the list text.
		base.Draw(context);
	}
	private void PopulateEntries()
	{
		this.entries.Clear();
		string[] array = SaveStorage.GetSaveRootDirectories();
		// With more save directories than GameTuning.StartingLives, only a locked Normal entry is
		// offered instead of the three new-game choices.
		if (array.Length > GameTuning.StartingLives)
		{
			this.entries.Push(new SaveSlot(new RewardCodeInfo(TreasureHunt.EDifficulty.Normal, string.Empty, SaveSlot.NormalGameTitleAlt, string.Empty, this.GetScreenManager(), this.entries, EntryKind.Locked)));
		}
		else
		{
			this.entries.Push(new SaveSlot(new RewardCodeInfo(TreasureHunt.EDifficulty.Normal, string.Empty, SaveSlot.NormalGameTitle, string.Empty, this.GetScreenManager(), this.entries, EntryKind.NewGame)));
			// Hardcore is locked while the stored difficulty is Normal and open otherwise, while
			// Ironman opens only when the stored difficulty is Ironman.
			if (SaveStorage.TreasureHuntData.EDifficulty == TreasureHunt.EDifficulty.Normal)
			{
				this.entries.Push(new SaveSlot(new RewardCodeInfo(TreasureHunt.EDifficulty.Hardcore, string.Empty, SaveSlot.NormalGameTitleAlt, string.Empty, this.GetScreenManager(), this.entries, EntryKind.Locked)));
			}
			else
			{
				this.entries.Push(new SaveSlot(new RewardCodeInfo(TreasureHunt.EDifficulty.Hardcore, string.Empty, SaveSlot.NormalGameTitle, string.Empty, this.GetScreenManager(), this.entries, EntryKind.NewGame)));
			}
			if (SaveStorage.TreasureHuntData.EDifficulty == TreasureHunt.EDifficulty.Ironman)
			{
				this.entries.Push(new SaveSlot(new RewardCodeInfo(TreasureHunt.EDifficulty.Ironman, string.Empty, SaveSlot.NormalGameTitle, string.Empty, this.GetScreenManager(), this.entries, EntryKind.NewGame)));
			}
			else
			{
				this.entries.Push(new SaveSlot(new RewardCodeInfo(TreasureHunt.EDifficulty.Ironman, string.Empty, SaveSlot.NormalGameTitleAlt, string.Empty, this.GetScreenManager(), this.entries, EntryKind.Locked)));
			}
		}
		System.Collections.Generic.List<SaveSlot> list = new System.Collections.Generic.List<SaveSlot>();
		for (int i = 0; i < array.Length; i++)
		{
			// The directory named "T" is not treated as a save and is skipped.
			if (!(array[i] == "T"))
			{
				string text = string.Empty;
				string text2 = string.Empty;
				TreasureHunt.EDifficulty edifficulty = TreasureHunt.EDifficulty.Normal;
				// difficulty starts at Normal and stays Normal when ParseDifficultyCode meets an
				// unknown code.
				DifficultyListControl.ParseEntry(array[i], ref text, ref text2, ref edifficulty);
				list.Add(new SaveSlot(new RewardCodeInfo(edifficulty, array[i], text, text2, this.GetScreenManager(), this.entries, EntryKind.SavedGame)));
			}
		}
		// Saves are sorted among themselves and then appended after the fixed difficulty entries,
		// so those entries always come first.
		list.Sort(new DescendingNameComparer());
		for (int j = 0; j < list.Count; j++)
		{
			this.entries.Push(list[j]);
		}
	}
	public static void ParseEntry(string entry, ref string name, ref string timestamp, ref TreasureHunt.EDifficulty difficulty)
	{
		// The first character is dropped, and the rest is read as name, 14-character key and one
		// code letter. For a 19-character entry, the name is characters 1 to 3, the key is the
		// next 14 and the code is the last character. An entry shorter than 16 characters makes
		// Remove throw.
		entry = entry.Remove(0, 1);
		string text = string.Copy(entry);
		name = entry.Remove(entry.Length - DifficultyListControl.SuffixLength - DifficultyListControl.SeparatorLength, DifficultyListControl.SuffixLength + DifficultyListControl.SeparatorLength);
		char c = text[text.Length - 1];
		DifficultyListControl.ParseDifficultyCode(c, ref difficulty);
		// Cutting the name's length off the copy leaves the key plus the code letter; the next
		// line drops the code letter.
		timestamp = text.Remove(0, name.Length);
		timestamp = timestamp.Remove(timestamp.Length - DifficultyListControl.SeparatorLength, DifficultyListControl.SeparatorLength);
	}
	public static void ParseDifficultyCode(char code, ref TreasureHunt.EDifficulty difficulty)
	{
		// Any other character leaves difficulty as the caller set it.
		char c = code;
		switch (c)
		{
		case 'H':
			difficulty = TreasureHunt.EDifficulty.Hardcore;
			return;
		case 'I':
			difficulty = TreasureHunt.EDifficulty.Ironman;
			return;
		case 'N':
			difficulty = TreasureHunt.EDifficulty.Normal;
			return;
		}
	}
	public static char GetDifficultyCode(TreasureHunt.EDifficulty difficulty)
	{
		// Inverse of ParseDifficultyCode; any value not listed maps to 'N'.
		TreasureHunt.EDifficulty edifficulty = difficulty;
		switch (edifficulty)
		{
		case TreasureHunt.EDifficulty.Normal:
			return 'N';
		case TreasureHunt.EDifficulty.Hardcore:
			return 'H';
		case TreasureHunt.EDifficulty.Ironman:
			return 'I';
		default:
			return 'N';
		}
	}
	public static string GetTimestampKey()
	{
		System.DateTime now = System.DateTime.Now;
		// Zero-padded year, month, day, hour, minute and second give 4+2+2+2+2+2 = 14 digits,
		// which is the SuffixLength that ParseEntry strips.
		return now.Year.ToString("0000") + now.Month.ToString("00") + now.Day.ToString("00") + now.Hour.ToString("00") + now.Minute.ToString("00") + now.Second.ToString("00");
	}
	private void RebuildList()
	{
		this.PopulateEntries();
		Controls.PanelControl panelControl = new Controls.PanelControl();
		int num = 0;
		for (int i = 0; i < this.entries.GetCount(); i++)
		{
			// Row numbers follow buffer order, so each label sits rowHeight lower than the one
			// before it.
			this.AddEntryControl(ref panelControl, this.GetEntryList().GetItems()[i], num);
			num++;
		}
		// The old panel is removed before the new one is added, so the control never holds two
		// list panels.
		if (this.listPanel != null)
		{
			base.RemoveChild(this.listPanel);
		}
		this.listPanel = panelControl;
		base.AddChild(this.listPanel);
	}
	private void AddEntryControl(ref Controls.PanelControl parentPanel, IPlaceable entry, int row)
	{
		Controls.PanelControl child = new Controls.PanelControl();
		Controls.TextControl textControl = new Controls.TextControl();
		textControl.Text = entry.GetLabel();
		textControl.Font = this.entryFont;
		textControl.Color = Microsoft.Xna.Framework.Color.White;
		// Each label carries its own row offset and a 60-pixel indent; the wrapping sub-panel is
		// given no position.
		textControl.Position = new Microsoft.Xna.Framework.Vector2(60f, (float)(this.rowHeight * row));
		textControl.FontScale = this.fontScale;
		child.AddChild(textControl);
		parentPanel.AddChild(child);
	}
	public ItemBuffer GetEntryList()
	{
		return this.entries;
	}
	public Base.ScreenManager GetScreenManager()
	{
		return this.screenManager;
	}
}
