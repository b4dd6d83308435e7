/*
 * Bundles two SpriteFonts, a background texture, four button textures, and title and description
 * text into a single Base.IObjectDescription value.
 */
using Microsoft.Xna.Framework.Graphics;

public struct UiResources : Base.IObjectDescription
{
    public SpriteFont TitleFont;
    public SpriteFont TextFont;
    public Texture2D BackgroundTexture;
    public Texture2D ButtonATexture;
    public Texture2D ButtonBTexture;
    public Texture2D ButtonXTexture;
    public Texture2D ButtonYTexture;
    public string Title;
    public string Description;
}
