/*
 * One pool slot: the pooled object and whether it is handed out.
 */
namespace Base
{
    public struct MemoryPoolStruct
    {
        public Pooled CurrentPooled;

        public bool IsLocked;
    }
}
