/// <summary>
/// Accepts a frame index and reports progress as a float.
/// </summary>
public interface IFrameProgress
{
    void SetFrame(int frame);
    float GetProgress();
}
