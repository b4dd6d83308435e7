/// <summary>
/// Two platform kinds numbered 0 and 1, with BASE_FIRESTORM_0 as the default.
/// </summary>
public enum PlatformKind
{
    BASE_FIRESTORM_0 = 0,
    FIREDRAGON_E_1 = 1
}
