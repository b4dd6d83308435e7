/*
 * Hands out preallocated Pooled objects from several independent pools, marking each slot locked
 * while in use and unlocking it on return; subclasses fill the protected arrays with the objects,
 * pool sizes and last-used indices.
 */
namespace Base
{
    public class MemoryPool
    {
        protected MemoryPoolStruct[][] m_objectArray;

        protected int[] m_objectPoolSizeArray;

        protected int[] m_objectPoolIndexArray;

        public MemoryPool(int a_poolCount)
        {
            m_objectArray = new MemoryPoolStruct[a_poolCount][];
            m_objectPoolSizeArray = new int[a_poolCount];
            m_objectPoolIndexArray = new int[a_poolCount];
        }

        public Pooled GetLockObject(int a_poolIndex)
        {
            MemoryPoolStruct[] pool = m_objectArray[a_poolIndex];
            int size = m_objectPoolSizeArray[a_poolIndex];
            // Searches round-robin starting after the last slot handed out: with size 4 and last
            // slot 2 it tries 3, 0, 1, 2, and returns null when all are locked.
            for (int i = 1; i <= size; i++)
            {
                int slot = (m_objectPoolIndexArray[a_poolIndex] + i) % size;
                if (!pool[slot].IsLocked)
                {
                    pool[slot].IsLocked = true;
                    m_objectPoolIndexArray[a_poolIndex] = slot;
                    Pooled pooled = pool[slot].CurrentPooled;
                    pooled.Lock(a_poolIndex, slot);
                    return pooled;
                }
            }
            return null;
        }

        public void UnlockObject(Pooled a_pooled)
        {
            // A null object or a negative m_poolIndex means no pool slot is recorded, so nothing
            // is unlocked.
            if (a_pooled != null && a_pooled.m_poolIndex >= 0)
            {
                m_objectArray[a_pooled.m_poolIndex][a_pooled.m_slotIndex].IsLocked = false;
            }
        }

        public bool IsLocked(Pooled a_pooled)
        {
            return a_pooled.m_poolIndex >= 0 && m_objectArray[a_pooled.m_poolIndex][a_pooled.m_slotIndex].IsLocked;
        }
    }
}
