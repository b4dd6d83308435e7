/*
 * Two-state volume switch: Off is 0 and On is 1.
 */
namespace TreasureHunt
{
    public enum VolumeStates
    {
        Off = 0,
        On = 1
    }
}
