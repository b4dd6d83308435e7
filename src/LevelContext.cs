/// <summary>
/// Empty sealed class that declares no fields, methods or constructors.
/// </summary>
public sealed class LevelContext
{
}
