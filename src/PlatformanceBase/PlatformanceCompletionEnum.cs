namespace PlatformanceBase
{
    /// <summary>
    /// Wraps an integer completion value. The static Create uses the replaceable static creator,
    /// which by default returns 0. Replacing m_Creator changes what every later Create call
    /// returns.
    /// </summary>
    public class PlatformanceCompletionEnum
    {
        public static EndingCompletionEnumCreator m_Creator = new EndingCompletionEnumCreator();

        private int m_value;

        public PlatformanceCompletionEnum(int a_value)
        {
            m_value = a_value;
        }

        public static PlatformanceCompletionEnum Create()
        {
            return m_Creator.Create();
        }

        public int GetValue()
        {
            return m_value;
        }
    }
}
