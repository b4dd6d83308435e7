/*
 * Base for pooled objects; Lock stores pool and slot indices, both -1 until called.
 */
namespace Base
{
    public abstract class Pooled
    {
        internal int m_poolIndex = -1;

        internal int m_slotIndex = -1;

        public virtual void Lock(int a_poolIndex, int a_objectIndex)
        {
            m_poolIndex = a_poolIndex;
            m_slotIndex = a_objectIndex;
        }
    }
}
