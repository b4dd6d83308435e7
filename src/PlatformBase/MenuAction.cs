/*
 * A menu callback that takes an optional controlling player, a described object and a hero.
 */
using Base;
using Microsoft.Xna.Framework;

namespace PlatformBase
{
    public delegate void MenuAction(PlayerIndex? a_controllingPlayer, IDescriptible a_object, HeroBase a_hero);
}
