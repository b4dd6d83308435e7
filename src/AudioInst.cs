/*
 * An empty sealed subclass: all of its audio behaviour comes from PlatformanceBaseAudio.
 */
using PlatformanceBase;

public sealed class AudioInst : PlatformanceBaseAudio
{
}
