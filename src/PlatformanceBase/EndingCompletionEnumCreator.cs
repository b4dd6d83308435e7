namespace PlatformanceBase
{
    /// <summary>
    /// A factory whose virtual Create returns completion value 0 (NotFinished).
    /// </summary>
    public class EndingCompletionEnumCreator
    {
        public const int NotFinished = 0;

        public virtual PlatformanceCompletionEnum Create()
        {
            return new PlatformanceCompletionEnum(NotFinished);
        }
    }
}
