/*
 * Declares TreasureHunt.BBFlopwards, a class with no members of its own.
 */
namespace TreasureHunt
{
    public class BBFlopwards
    {
    }
}
