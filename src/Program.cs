/*
 * Entry point: creates the treasure hunt game, runs it, and disposes it when Run returns.
 */
using Base;
using PlatformBase;
using Microsoft.Xna.Framework;

internal static class Program
{
    private static void Main()
    {
        using (GameStateManagementGame game = new TreasureHuntGame())
        {
            game.Run();
        }
    }
}
