public interface ISpeedControl
{
    void SetSpeed(float speed);
    float GetSpeedValue();
}
