using Microsoft.Xna.Framework.Content;
using PlatformBase;

namespace PlatformanceBase
{
    /// <summary>
    /// A hero with a hit counter and a completion value. That value comes from whichever creator
    /// PlatformanceCompletionEnum holds when the hero is constructed.
    /// </summary>
    public class Hero : HeroBase
    {
        public int NbHits;

        public PlatformanceCompletionEnum Completion;

        public Hero(ContentManager a_contentManager, string a_pictureTexturePath, string a_collisionTexturePath)
            : base(a_contentManager, a_pictureTexturePath, a_collisionTexturePath)
        {
            Completion = PlatformanceCompletionEnum.Create();
        }
    }
}
