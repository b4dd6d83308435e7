using Microsoft.Xna.Framework.Graphics;

public struct UiResources : Base.IObjectDescription
{
    public SpriteFont TitleFont;
    public SpriteFont TextFont;
    public Texture2D BackgroundTexture;
    public Texture2D FrameTexture;
    public Texture2D IconTexture;
    public Texture2D HighlightTexture;
    public Texture2D ButtonTexture;
    public string Title;
    public string Description;
}
