namespace PlatformanceBase
{
    /// <summary>
    /// Frame rates. Each value is frames per second and sets the game's fixed step.
    /// </summary>
    public enum EFps
    {
        FPS30 = 30
    }
}
