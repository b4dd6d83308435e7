/*
 * A popup menu entry for a world object. It draws the object's thumbnail, title, optional
 * description and details, followed by up to two action prompts, and sizes itself by its expanded
 * or collapsed flag. Input runs the primary or secondary delegate with the entry's Object and
 * Hero. When a display window is given, the box sits just above the object's on-screen position.
 */
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformBase;

public class MenuEntry : DynamicMenu
{
    /// <summary>
    /// Each instance copies this static value into m_textScale when it is created, so a change
    /// affects only entries created afterwards.
    /// </summary>
    public static float menuScaleFont = 0.45f;

    /// <summary>
    /// These sizes are read only through the virtual getters below, which subclasses can override.
    /// Both modes are 300 wide; height is 220 when expanded and 60 when collapsed.
    /// </summary>
    private static int expandedWidth = 300;

    private static int expandedHeight = 220;

    private static int collapsedWidth = 300;

    private static int collapsedHeight = 60;

    private string m_primaryText;

    private string m_secondaryText;

    private MenuAction m_primaryAction;

    private MenuAction m_secondaryAction;

    private bool m_expanded;

    /// <summary>
    /// The icon, title and description offsets are measured from the box's top-left origin in Draw.
    /// </summary>
    private Vector2 m_iconPosition = new Vector2(25f, 33f);

    private Vector2 m_titlePosition = new Vector2(165f, 3f);

    private Vector2 m_descriptionPosition = new Vector2(50f, 27f);

    private float m_textScale = MenuEntry.menuScaleFont;

    /// <summary>
    /// The five-argument form creates an expanded entry.
    /// </summary>
    public MenuEntry(DynamicMenuManager a_menuManager, string a_primaryText, string a_secondaryText, MenuAction a_primaryAction, MenuAction a_secondaryAction)
        : this(a_menuManager, a_primaryText, a_secondaryText, a_primaryAction, a_secondaryAction, true)
    {
    }

    public MenuEntry(DynamicMenuManager a_menuManager, string a_primaryText, string a_secondaryText, MenuAction a_primaryAction, MenuAction a_secondaryAction, bool a_expanded)
        : base(a_menuManager)
    {
        m_primaryText = a_primaryText;
        m_secondaryText = a_secondaryText;
        m_primaryAction = a_primaryAction;
        m_secondaryAction = a_secondaryAction;
        m_expanded = a_expanded;
    }

    public void SetIconPosition(Vector2 a_position)
    {
        m_iconPosition = a_position;
    }

    public void SetTitlePosition(Vector2 a_position)
    {
        m_titlePosition = a_position;
    }

    public void SetDescriptionPosition(Vector2 a_position)
    {
        m_descriptionPosition = a_position;
    }

    public void SetTextScale(float a_scale)
    {
        m_textScale = a_scale;
    }

    /// <summary>
    /// Draw renders only when this returns a UiResources.
    /// </summary>
    public virtual IObjectDescription GetGenericDescription()
    {
        return Object.GetGenericDescription();
    }

    public virtual int GetExpandedWidth()
    {
        return MenuEntry.expandedWidth;
    }

    public virtual int GetExpandedHeight()
    {
        return MenuEntry.expandedHeight;
    }

    public virtual int GetCollapsedWidth()
    {
        return MenuEntry.collapsedWidth;
    }

    public virtual int GetCollapsedHeight()
    {
        return MenuEntry.collapsedHeight;
    }

    public override void HandleInput(PlayerIndex? a_controllingPlayer, InputState a_input)
    {
        PlayerIndex playerIndex;
        // The primary action is checked first, through Keys[5], the key at TextureKey.ButtonA, or
        // pad A or X. If it fires, the secondary check is skipped even when Y is also pressed.
        // playerIndex comes from whichever test succeeded. When the primary action is null, input
        // falls through to the secondary check.
        if (m_primaryAction != null && (a_input.IsNewKeyPress(KeyBindings.Keys[5], a_controllingPlayer, out playerIndex) || a_input.IsNewKeyPress(KeyBindings.Keys[(int)TextureKey.ButtonA], a_controllingPlayer, out playerIndex) || a_input.IsNewButtonPress(Buttons.A, a_controllingPlayer, out playerIndex) || a_input.IsNewButtonPress(Buttons.X, a_controllingPlayer, out playerIndex)))
        {
            m_primaryAction(playerIndex, Object, Hero);
        }
        else if (m_secondaryAction != null && (a_input.IsNewKeyPress(KeyBindings.Keys[8], a_controllingPlayer, out playerIndex) || a_input.IsNewButtonPress(Buttons.Y, a_controllingPlayer, out playerIndex)))
        {
            m_secondaryAction(playerIndex, Object, Hero);
        }
    }

    public override void Draw(GameTime a_gameTime, DisplayWindow a_displayWindow)
    {
        // Nothing is drawn without an object or a UiResources description.
        if (Object == null || !(GetGenericDescription() is UiResources description))
        {
            return;
        }
        int width = m_expanded ? GetExpandedWidth() : GetCollapsedWidth();
        int height = m_expanded ? GetExpandedHeight() : GetCollapsedHeight();
        Vector2 origin = Position;
        if (a_displayWindow != null)
        {
            Rectangle screenRectangle;
            // If the object's position cannot be transformed to the screen, the entry is not
            // drawn. Otherwise the box's bottom edge rests on that point: collapsed, with a screen
            // Y of 400, the top sits at 340.
            if (!a_displayWindow.TransformSpriteRectangle(new Rectangle((int)Position.X, (int)Position.Y, 1, 1), out screenRectangle, false))
            {
                return;
            }
            origin = new Vector2((float)screenRectangle.X, (float)(screenRectangle.Y - height));
        }
        SpriteBatch spriteBatch = MenuManager.SpriteBatch;
        spriteBatch.Begin();
        if (description.BackgroundTexture != null)
        {
            spriteBatch.Draw(description.BackgroundTexture, new Rectangle((int)origin.X, (int)origin.Y, width, height), Color.White);
        }
        // The thumbnail is drawn after its background at the same point, so it appears on top.
        Texture2D thumbnailBackground = Object.GetThumbnailBackground();
        if (thumbnailBackground != null)
        {
            spriteBatch.Draw(thumbnailBackground, origin + m_iconPosition, Color.White);
        }
        Texture2D thumbnail = Object.GetThumbnail();
        if (thumbnail != null)
        {
            spriteBatch.Draw(thumbnail, origin + m_iconPosition, Color.White);
        }
        if (description.Title != null && description.TitleFont != null)
        {
            spriteBatch.DrawString(description.TitleFont, description.Title, origin + m_titlePosition, Color.White, 0f, Vector2.Zero, m_textScale, SpriteEffects.None, 0f);
        }
        // Details appear only in expanded mode. After the description, position moves down by its
        // measured height times the scale, so DrawSpecificDetails starts below it.
        if (m_expanded && description.TextFont != null)
        {
            Vector2 position = origin + m_descriptionPosition;
            if (description.Description != null)
            {
                spriteBatch.DrawString(description.TextFont, description.Description, position, Color.White, 0f, Vector2.Zero, m_textScale, SpriteEffects.None, 0f);
                position.Y += description.TextFont.MeasureString(description.Description).Y * m_textScale;
            }
            Object.DrawSpecificDetails(ref position, spriteBatch, description.TextFont);
        }
        // The prompts start at the box's bottom edge. Each DrawAction moves actionPosition down
        // for the next one.
        Vector2 actionPosition = origin + new Vector2(0f, (float)height);
        DrawAction(spriteBatch, description.ButtonATexture, description.TitleFont, m_primaryText, ref actionPosition);
        DrawAction(spriteBatch, description.ButtonYTexture, description.TitleFont, m_secondaryText, ref actionPosition);
        spriteBatch.End();
    }

    private void DrawAction(SpriteBatch a_spriteBatch, Texture2D a_buttonTexture, SpriteFont a_font, string a_text, ref Vector2 a_position)
    {
        // A null text or font skips the prompt without advancing, so the next prompt takes its
        // place.
        if (a_text == null || a_font == null)
        {
            return;
        }
        float textX = a_position.X;
        // The button icon is a square with the scaled line height as its side. For example, a
        // measured height of 40 at scale 0.45 gives 18: the icon is 18 by 18, the text starts 22
        // to the right, and the next prompt starts 22 lower.
        float lineHeight = a_font.MeasureString(a_text).Y * m_textScale;
        if (a_buttonTexture != null)
        {
            a_spriteBatch.Draw(a_buttonTexture, new Rectangle((int)a_position.X, (int)a_position.Y, (int)lineHeight, (int)lineHeight), Color.White);
            textX += lineHeight + 4f;
        }
        a_spriteBatch.DrawString(a_font, a_text, new Vector2(textX, a_position.Y), Color.White, 0f, Vector2.Zero, m_textScale, SpriteEffects.None, 0f);
        a_position.Y += lineHeight + 4f;
    }
}
