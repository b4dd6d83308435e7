/*
 * Presents the contents of a SlotContainer as a vertically scrolling list, one row per entry, each
 * row built from icon, thumbnail, label and price or level controls. RebuildRows walks the
 * container's eight categories in a fixed order and numbers rows consecutively, so a row's
 * vertical offset is its running number times rowHeight. It discards the previous rows panel and
 * attaches a fresh one. Rows are rebuilt at construction, on every item added, removed or changed
 * notification, and whenever the container reports state changes during Update. Draw paints a
 * focus or no-focus backdrop, chosen by the externally set rowSelected flag, before the base class
 * draws the rows.
 */
using System;

using Controls;
using Base;
using PlatformBase;
using SignalSenderNS;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Storage;

public sealed class SaveListControl : StepSelectScrollingPanelControl
{
    // Fields
    private SlotContainer slots;
    /// <summary>
    /// Decides row content: Shop adds an affordability check icon, and Inventory shows level where
    /// other modes show cost.
    /// </summary>
    private ControlKind listMode;
    /// <summary>
    /// Set as owner or holder for some entries, and used as the coin source for the shop
    /// affordability check.
    /// </summary>
    private TreasureHero hero;
    private bool showDetails;
    private Controls.Control rowsPanel;
    private Microsoft.Xna.Framework.Content.ContentManager content;
    private Microsoft.Xna.Framework.Graphics.SpriteFont headerFont;
    private Microsoft.Xna.Framework.Graphics.SpriteFont detailFont;
    private Microsoft.Xna.Framework.Graphics.SpriteFont rowFont;
    private float fontScale;
    private float iconScale;
    private Microsoft.Xna.Framework.PlayerIndex playerIndex;
    /// <summary>
    /// Equal to the scroll step height passed to the base class, so each row lines up with one
    /// scroll step.
    /// </summary>
    private int rowHeight;
    /// <summary>
    /// Changed only through SetRowSelected; nothing in this class sets it itself.
    /// </summary>
    private bool rowSelected;
    private Microsoft.Xna.Framework.Graphics.Texture2D focusTexture;
    private Microsoft.Xna.Framework.Graphics.Texture2D noFocusTexture;
    /// <summary>
    /// Backdrop width used by Draw while the scroll tracker's canvas width is still zero.
    /// </summary>
    private static int defaultRowWidth = 400;

    // Methods
    public SaveListControl(Microsoft.Xna.Framework.Graphics.GraphicsDevice graphicsDevice, Microsoft.Xna.Framework.Content.ContentManager contentManager, Microsoft.Xna.Framework.Graphics.SpriteFont font, Microsoft.Xna.Framework.PlayerIndex playerIndex, float textScale, float imageScale, SlotContainer slotContainer, Microsoft.Xna.Framework.Vector2 position, int stepHeight, int viewHeight, ControlKind kind, TreasureHero owner, bool details) : base(graphicsDevice, stepHeight, viewHeight)
    {
        // The same font serves header, detail and row text; only rowFont is read in this class.
        this.headerFont = font;
        this.detailFont = font;
        this.rowFont = font;
        this.fontScale = textScale;
        this.iconScale = imageScale;
        this.content = contentManager;
        this.playerIndex = playerIndex;
        this.slots = slotContainer;
        this.listMode = kind;
        this.hero = owner;
        this.showDetails = details;
        this.Position = position;
        this.rowHeight = stepHeight;
        // Rows are built here, before the focus textures load; RebuildRows does not use those
        // textures, only Draw does.
        this.RebuildRows();
        this.focusTexture = GameServices.GetContent().Load<Microsoft.Xna.Framework.Graphics.Texture2D>("textures/frontend/inventory/itemSelectFocus");
        this.noFocusTexture = GameServices.GetContent().Load<Microsoft.Xna.Framework.Graphics.Texture2D>("textures/frontend/inventory/itemSelectNoFocus");
    }

    /// <summary>
    /// Returns null and leaves index untouched when nothing is selected (a negative index);
    /// otherwise it writes the selected index and looks the record up in the container by that same
    /// index.
    /// </summary>
    public IPlaceable GetSelectedItem(ref int index)
    {
        IPlaceable result;
        if (this.ScrollTracker.SelectedItemIndex >= 0)
        {
            index = this.ScrollTracker.SelectedItemIndex;
            result = this.slots.GetRecordAt(index);
        }
        else
        {
            result = null;
        }
        return result;
    }

    public override void OnItemAdded(object sender, System.EventArgs e)
    {
        // Rebuilding before the base handler runs lets the base class see the updated rows.
        this.RebuildRows();
        base.OnItemAdded(sender, e);
    }

    public override void OnItemRemoved(object sender, System.EventArgs e)
    {
        this.RebuildRows();
        base.OnItemRemoved(sender, e);
    }

    public override void OnItemChanged(object sender, System.EventArgs e)
    {
        this.RebuildRows();
        base.OnItemChanged(sender, e);
    }

    /// <summary>
    /// Height covers every allocated entry, for example a rowHeight of 40 with 5 allocated gives
    /// 200; width comes from the base computation.
    /// </summary>
    public override Microsoft.Xna.Framework.Vector2 ComputeSize()
    {
        Vector2 size = base.ComputeSize();
        size.Y = this.rowHeight * this.slots.GetAllocatedCount();
        return size;
    }

    public override void Update(Microsoft.Xna.Framework.GameTime gametime)
    {
        // A true result from UpdateStates means entries changed, so rows are rebuilt before the
        // base update scrolls or selects among them.
        if (this.GetSaveRepository().UpdateStates())
        {
            this.RebuildRows();
        }
        base.Update(gametime);
    }

    public override void Draw(Controls.DrawContext context)
    {
        // The backdrop sits 4 pixels above the control's position and is one row tall; its width
        // falls back to 400 while the canvas has no width yet.
        Microsoft.Xna.Framework.Rectangle rowRect = new Microsoft.Xna.Framework.Rectangle((int)this.Position.X, (int)this.Position.Y - 4, (base.ScrollTracker.CanvasRect.Width == 0) ? SaveListControl.defaultRowWidth : base.ScrollTracker.CanvasRect.Width, this.rowHeight);
        if (this.IsRowSelected())
        {
            context.SpriteBatch.Draw(this.focusTexture, rowRect, Microsoft.Xna.Framework.Color.White);
        }
        else
        {
            context.SpriteBatch.Draw(this.noFocusTexture, rowRect, Microsoft.Xna.Framework.Color.White);
        }
        // Drawn after the backdrop so the rows appear on top of it.
        base.Draw(context);
    }

    /// <summary>
    /// Builds a fresh panel, then swaps it in. Counts come from GetCategoryCounts indices 0 to 7,
    /// each paired with its own list, and num keeps counting across categories. With counts of 2
    /// and 3 in the first two categories, the indexed handles become rows 2, 3 and 4.
    /// </summary>
    private void RebuildRows()
    {
        Controls.PanelControl panel = new Controls.PanelControl();
        int num = 0;
        for (int i = 0; i < this.GetSaveRepository().GetCategoryCounts()[0]; i++)
        {
            // Sized handles get the hero as owner before their row is built.
            this.GetSaveRepository().GetSizedHandles()[i].SetOwner(this.GetDetailContext());
            this.AddRow(ref panel, this.GetSaveRepository().GetSizedHandles()[i], num);
            num++;
        }
        for (int i = 0; i < this.GetSaveRepository().GetCategoryCounts()[1]; i++)
        {
            this.AddRow(ref panel, this.GetSaveRepository().GetIndexedHandles()[i], num);
            num++;
        }
        for (int i = 0; i < this.GetSaveRepository().GetCategoryCounts()[2]; i++)
        {
            // For state blocks the row shows the block's firearm, whose holder is set to the hero
            // first; queued states at index 6 show their firearm without that step.
            this.GetSaveRepository().GetStateBlocks()[i].GetFirearm().SetHolder(this.GetDetailContext());
            this.AddRow(ref panel, this.GetSaveRepository().GetStateBlocks()[i].GetFirearm(), num);
            num++;
        }
        for (int i = 0; i < this.GetSaveRepository().GetCategoryCounts()[3]; i++)
        {
            this.AddRow(ref panel, this.GetSaveRepository().GetSensorUnits()[i], num);
            num++;
        }
        for (int i = 0; i < this.GetSaveRepository().GetCategoryCounts()[4]; i++)
        {
            this.AddRow(ref panel, this.GetSaveRepository().GetCommandSlots()[i], num);
            num++;
        }
        for (int i = 0; i < this.GetSaveRepository().GetCategoryCounts()[5]; i++)
        {
            this.AddRow(ref panel, this.GetSaveRepository().GetQueuedCommands()[i], num);
            num++;
        }
        for (int i = 0; i < this.GetSaveRepository().GetCategoryCounts()[6]; i++)
        {
            this.AddRow(ref panel, this.GetSaveRepository().GetQueuedStates()[i].GetFirearm(), num);
            num++;
        }
        for (int i = 0; i < this.GetSaveRepository().GetCategoryCounts()[7]; i++)
        {
            this.AddRow(ref panel, this.GetSaveRepository().GetRecordEntries()[i], num);
            num++;
        }
        // The old panel is detached before the new one is added, so only one set of rows is a
        // child at a time.
        if (this.rowsPanel != null)
        {
            base.RemoveChild(this.rowsPanel);
        }
        this.rowsPanel = panel;
        base.AddChild(this.rowsPanel);
    }

    /// <summary>
    /// Every control in the row gets y = rowHeight * row inside one panel added to parent. The x
    /// columns are 0 for the image and shop check, 30 for the thumbnail, 60 for the label and 375
    /// for the price or level.
    /// </summary>
    private void AddRow(ref Controls.PanelControl parent, IPlaceable item, int row)
    {
        Controls.PanelControl panelControl = new Controls.PanelControl();
        Microsoft.Xna.Framework.Graphics.Texture2D texture2D = item.GetImage();
        // The image icon appears only when GetImage returns a texture, and it uses GetIcon as
        // background with the image as overlay.
        if (texture2D != null)
        {
            ScaledIconControl imageIcon = new ScaledIconControl();
            imageIcon.SetBackgroundTexture(item.GetIcon());
            imageIcon.SetOverlayTexture(item.GetImage());
            imageIcon.Position = new Vector2(0f, this.rowHeight * row);
            imageIcon.SetScale(this.iconScale);
            panelControl.AddChild(imageIcon);
        }
        if (this.GetListMode() == ControlKind.Shop)
        {
            ScaledIconControl checkIcon = new ScaledIconControl();
            checkIcon.SetBackgroundTexture(GameServices.GetContent().Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Textures/Frontend/Inventory/BackThumb_Misc"));
            // Shows the check overlay when the hero's coins are at least the item cost, otherwise
            // the uncheck overlay; 50 coins against a cost of 50 shows the check.
            checkIcon.SetOverlayTexture((this.GetDetailContext().Coins() >= item.GetCost()) ? GameServices.GetContent().Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Textures/Frontend/Inventory/BackThumb_Misc_Check") : GameServices.GetContent().Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Textures/Frontend/Inventory/BackThumb_Misc_Uncheck"));
            checkIcon.Position = new Vector2(0f, this.rowHeight * row);
            checkIcon.SetScale(this.iconScale);
            panelControl.AddChild(checkIcon);
        }
        ScaledIconControl thumbnailIcon = new ScaledIconControl();
        // The item must also implement IDescriptible and IDescriptibleBase, or these casts throw
        // InvalidCastException.
        thumbnailIcon.SetBackgroundTexture(((IDescriptible)item).GetThumbnailBackground());
        thumbnailIcon.SetOverlayTexture(((IDescriptibleBase)item).GetThumbnail());
        thumbnailIcon.Position = new Vector2(30f, this.rowHeight * row);
        thumbnailIcon.SetScale(this.iconScale);
        panelControl.AddChild(thumbnailIcon);
        Controls.TextControl textControl = new Controls.TextControl();
        textControl.Text = item.GetLabel();
        textControl.Font = this.rowFont;
        textControl.Color = Microsoft.Xna.Framework.Color.White;
        textControl.Position = new Vector2(60f, this.rowHeight * row);
        textControl.FontScale = this.fontScale;
        panelControl.AddChild(textControl);
        // There is no price or level column for BlockCannon2, SuicidePill, or buildables whose
        // mode is anything other than Unequipped.
        if (!(item is BlockCannon2) && !(item is SuicidePill) && (!(item is IBuildable) || ((IBuildable)item).GetMode() == HeroMode.Unequipped))
        {
            if (this.GetListMode() == ControlKind.Inventory)
            {
                Controls.TextControl textControl2 = new Controls.TextControl();
                // Inventory mode shows the level followed by "$"; every other mode shows the cost
                // in the same form.
                textControl2.Text = item.GetLevel() + "$";
                textControl2.Font = this.rowFont;
                textControl2.Color = Microsoft.Xna.Framework.Color.White;
                textControl2.Position = new Vector2(375f, this.rowHeight * row);
                textControl2.FontScale = this.fontScale;
                panelControl.AddChild(textControl2);
            }
            else
            {
                Controls.TextControl textControl3 = new Controls.TextControl();
                textControl3.Text = item.GetCost() + "$";
                textControl3.Font = this.rowFont;
                textControl3.Color = Microsoft.Xna.Framework.Color.White;
                textControl3.Position = new Vector2(375f, this.rowHeight * row);
                textControl3.FontScale = this.fontScale;
                panelControl.AddChild(textControl3);
            }
        }
        parent.AddChild(panelControl);
    }

    public SlotContainer GetSaveRepository()
    {
        return this.slots;
    }

    public bool IsRowSelected()
    {
        return this.rowSelected;
    }

    public void SetRowSelected(bool selected)
    {
        rowSelected = selected;
    }

    public ControlKind GetListMode()
    {
        return this.listMode;
    }

    public TreasureHero GetDetailContext()
    {
        return this.hero;
    }

    public bool GetShowDetails()
    {
        return this.showDetails;
    }
}
