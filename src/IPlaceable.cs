/*
 * Describes an item by label, level, cost, amount, icon and image, and builds a DynamicMenu for a
 * hero from a menu kind and a parent kind.
 */
using Microsoft.Xna.Framework.Graphics;

public interface IPlaceable : Base.IDescriptible, Base.IDescriptibleBase
{
    string GetLabel();
    int GetLevel();
    int GetCost();
    PlatformBase.DynamicMenu CreateMenu(TreasureHero hero, MenuKind menuKind, MenuKind parentMenuKind);
    void SetAmount(int amount);
    int GetAmount();
    Texture2D GetIcon();
    Texture2D GetImage();
}
