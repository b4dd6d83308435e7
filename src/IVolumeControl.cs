public interface IVolumeControl
{
    void SetVolume(int volume);
    float GetVolume();
}
