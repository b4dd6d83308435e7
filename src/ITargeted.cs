/// <summary>
/// Accepts an index and exposes a TintedObject as its target.
/// </summary>
public interface ITargeted
{
    void SetIndex(int index);
    TintedObject GetTarget();
}
