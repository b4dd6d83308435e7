using Base;
using Microsoft.Xna.Framework.Content;
using PlatformBase;

namespace PlatformanceBase
{
    /// <summary>
    /// A linear texture animation that hides its drawable whenever OnLoop is called. The drawable
    /// stays hidden until something else sets it visible again.
    /// </summary>
    public class HeroFxTextureUpdater : LinearTextureUpdater
    {
        private Drawable m_drawable;

        public HeroFxTextureUpdater(ContentManager a_contentManager, string[] a_texturePaths, int a_frameTime, uint a_frameCount, Drawable a_drawable, HeroBase a_hero)
            : base(a_contentManager, a_texturePaths, a_frameTime, a_frameCount)
        {
            m_drawable = a_drawable;
        }

        public override void OnLoop()
        {
            m_drawable.Visible = false;
        }
    }
}
