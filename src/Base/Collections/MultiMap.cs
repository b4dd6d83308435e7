/*
 * A generic holder that only declares a delegate type taking one T value.
 */
namespace Base.Collections
{
    public class MultiMap<T>
    {
        public delegate void Trait(T a_value);
    }
}
