/// <summary>
/// Window mode: Windowed is 0 and FullScreen is 1.
/// </summary>
public enum ScreenMode
{
    Windowed = 0,
    FullScreen = 1
}
