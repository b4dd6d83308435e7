public interface IOpacityable
{
    void SetOpacity(float opacity);
}
