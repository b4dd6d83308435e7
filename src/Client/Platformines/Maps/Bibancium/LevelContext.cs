public sealed class LevelContext
{
}
