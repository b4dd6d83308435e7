/*
 * Limits cluster queries to visible collidables that are also locked in the memory pool when one
 * is set.
 */
using Base;

namespace PlatformBase
{
    public class ClusterSetPooledStruct : ClusterSet
    {
        public MemoryPool Pool;

        public ClusterSetPooledStruct(int a_clusterWidth, int a_clusterHeight)
            : base(a_clusterWidth, a_clusterHeight)
        {
        }

        protected override bool IsActive(Collidable a_collidable)
        {
            return base.IsActive(a_collidable) && (Pool == null || Pool.IsLocked(a_collidable));
        }
    }
}
