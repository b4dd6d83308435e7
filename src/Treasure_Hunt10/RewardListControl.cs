/*
 * A scrolling list of twenty achievement rows, each made of a check icon and a label, with a focus
 * strip drawn under the rows. The constructor stores the fonts, scales, position and row height,
 * then calls BuildList. BuildList creates the entries, gives each one a row panel through
 * AddEntry, and swaps the new panel in for any earlier one. Each icon's overlay is picked from the
 * achievement manager's ms_rewardsArray at the same row index. Refresh repeats the build, and
 * GetSelectedSlot maps the scroll tracker's selection back to an entry.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

using Base;
using Controls;
using TreasureHunt;

namespace Treasure_Hunt10
{
    #region StepSelectScrollingPanelControl
    public sealed class RewardListControl : StepSelectScrollingPanelControl
    {
        #region Fields

        AchievementEntry[] entries;
        ScreenManager screenManager;

        Control listControl;
        ContentManager content;

        SpriteFont headerFont;
        SpriteFont detailFont;
        SpriteFont itemFont;

        float fontScale;
        float secondaryScale;

        PlayerIndex playerIndex;

        int rowHeight;
        Texture2D focusTexture;

        #endregion

        #region Constructor

        public RewardListControl(GraphicsDevice graphicsDevice, ContentManager contentManager, ScreenManager screenManager,
            SpriteFont font, PlayerIndex playerIndex, float fontScale, float secondaryScale,
            Vector2 position, int rowHeight)
            : base(graphicsDevice, rowHeight, 0)
        {
            this.ScrollTracker.InterpretDPad = true;

            this.headerFont = font;
            this.detailFont = font;
            this.itemFont = font;

            this.fontScale = fontScale;
            this.secondaryScale = secondaryScale;

            this.content = contentManager;
            this.screenManager = screenManager;
 
            this.playerIndex = playerIndex;

            this.Position = position;

            this.rowHeight = rowHeight;

            // BuildList reads rowHeight, itemFont and fontScale, so it has to run after the
            // assignments above; it does not use focusTexture, which is loaded afterwards.
            BuildList();

            this.focusTexture = GameServices.GetContent().Load<Texture2D>("textures/frontend/inventory/itemSelectFocus");
        }

        #endregion

        #region Methods

        /// <summary>
        /// Draw uses this width for the focus strip while the scroll tracker's canvas rectangle
        /// still has zero width.
        /// </summary>
        static int DefaultFocusWidth = 400;

        /// <summary>
        /// On a selection, the index is written to slot and the entry is returned as an IPlaceable;
        /// with a negative index it returns null and leaves slot untouched.
        /// </summary>
        public IPlaceable GetSelectedSlot(ref int slot)
        {
            if (ScrollTracker.SelectedItemIndex >= 0)
            {
                slot = ScrollTracker.SelectedItemIndex;
                return entries[slot];
            }
            return null;
        }

        /// <summary>
        /// A full rebuild, so every icon's check or uncheck overlay is read again from the
        /// achievement manager's current state.
        /// </summary>
        public void Refresh()
        {
            BuildList();
        }

        public override void Draw(DrawContext context)
        {
            Rectangle rect;
            // The strip sits at the control's own position, 4 pixels higher, and is one row tall;
            // for example, position (100, 200), a canvas width of 0 and a rowHeight of 125 give
            // (100, 196, 400, 125).
            rect = new Rectangle(
                (int)this.Position.X,
                (int)this.Position.Y - 4,
                ScrollTracker.CanvasRect.Width == 0 ? DefaultFocusWidth : ScrollTracker.CanvasRect.Width,
                rowHeight);

            {
                context.SpriteBatch.Draw(focusTexture,
                                        rect,
                                        Color.White);
            }

            // The strip is drawn before base.Draw, so the child rows appear on top of it.
            base.Draw(context);
        }

        private void BuildList()
        {
            // Each build makes a new array of twenty; AddEntry reads ms_rewardsArray[row] for rows
            // 0 to 19, so this count must not exceed the length of that array.
            this.entries = new AchievementEntry[20];
            for (int i = 0; i < 20; i++)
            {
                ref AchievementEntry entry = ref this.entries[i];
                entry = new AchievementEntry((AchievementIndex)i);
                this.entries[i].SetAmount(i);
            }

            PanelControl panel;
            panel = new PanelControl();
            int index;
            int row;
            row = 0;
            index = 0;
            // index and row advance together, so row always equals the entry's index; it sets both
            // the vertical offset and the achievement looked up for the icon.
            while (index < 20)
            {
                this.AddEntry(ref panel, this.entries[index], row);
                index++;
                row++;
            }
            // The previous list panel is removed before the new one is added, so after a Refresh
            // the control holds only one list.
            if (object.ReferenceEquals(this.listControl, null) == false)
            {
                this.RemoveChild(this.listControl);
            }
            this.listControl = panel;
            this.AddChild(this.listControl);
        }

        /// <summary>
        /// rowPanel, iconPanel and textPanel are one and the same object, so the icon and the name
        /// both become children of a single row panel. Positions step by rowHeight * row; for
        /// example, row 3 with a rowHeight of 125 puts the icon at (0, 375) and the name at (60,
        /// 375).
        /// </summary>
        private void AddEntry(ref PanelControl parentPanel, IPlaceable entry, int row)
        {
            PanelControl rowPanel;
            rowPanel = new PanelControl();
            PanelControl iconPanel = rowPanel;

            ScaledIconControl icon = new ScaledIconControl();
            icon.SetBackgroundTexture(GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/BackThumb_Misc"));
            // The overlay texture is chosen by IsDone() on the reward at the same index as this
            // row.
            icon.SetOverlayTexture(GameServices.GetAchievementManager().ms_rewardsArray[row].IsDone()
                        ? GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/BackThumb_Misc_Check")
                        : GameServices.GetContent().Load<Texture2D>("Textures/Frontend/Inventory/BackThumb_Misc_Uncheck"));
            icon.Position = new Vector2(0, rowHeight * row);
            icon.SetScale(0.5f);

            iconPanel.AddChild(icon);

            PanelControl textPanel = rowPanel;

            // The name of the item
            TextControl nameText;
            nameText = new TextControl();
            nameText.Text = entry.GetLabel();
            nameText.Font = itemFont;
            nameText.Color = Color.White;
            nameText.Position = new Vector2(60, rowHeight * row);
            nameText.FontScale = fontScale;
            textPanel.AddChild(nameText);
            parentPanel.AddChild(rowPanel);
        }

        public ScreenManager GetScreenManager()
        {
            return screenManager;
        }

        #endregion
    }
    #endregion

}
