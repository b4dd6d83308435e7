using Microsoft.Xna.Framework;

namespace Base
{
    // One layer of a composed texture: a part of a source texture of the TextureBuilder, drawn at DestOffset.
    public struct TextureBuilderEntry
    {
        public int TextureIndex;
        public Rectangle SourceRect;
        public Vector2 DestOffset;
        public float Scale;
        public Color Color;

        public TextureBuilderEntry(int a_textureIndex, Rectangle a_sourceRect, Vector2 a_destOffset, float a_scale, Color a_color)
        {
            TextureIndex = a_textureIndex;
            SourceRect = a_sourceRect;
            DestOffset = a_destOffset;
            Scale = a_scale;
            Color = a_color;
        }
    }
}
