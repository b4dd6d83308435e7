using Base;

namespace PlatformanceBase
{
    /// <summary>
    /// Audio class that adds nothing; all behavior comes from BaseAudio.
    /// </summary>
    public class PlatformanceBaseAudio : BaseAudio
    {
    }
}
