// Stands in for Microsoft.Xna.Framework.GamerServices.Guide (XNA's store and licence service, not in MonoGame).
// There is no store here, so the licence stays a trial. LicensePurchased is for tests only; the game never sets it.
namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        public static bool SimulateTrialMode;

        public static bool LicensePurchased { get; set; }

        /// <summary>
        /// Unlike XNA on Windows, which reports a full licence unless SimulateTrialMode is set.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return SimulateTrialMode || !LicensePurchased; }
        }

        // The store cannot be opened here; nothing is bought.
        public static void ShowMarketplace(PlayerIndex a_player)
        {
        }
    }
}
