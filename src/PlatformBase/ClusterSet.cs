/*
 * Spatial hash that files collidables into a grid of fixed-size cells so that queries look only at
 * nearby ones. Each collidable is stored with the cell range its collision rectangle covers and is
 * placed in the set of every cell in that range. Queries read only the stored cells, so a
 * collidable that moves must be re-filed through Move, or all at once through Refresh, or it can
 * be missed. GetCollidables then checks real rectangle overlap and activity, so extra cells cost
 * time but never produce false hits.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PlatformBase
{
    public class ClusterSet
    {
        private int m_clusterWidth;

        private int m_clusterHeight;

        /// <summary>
        /// Maps a cell key to the collidables touching that cell; sets left empty by removals stay
        /// in the dictionary.
        /// </summary>
        private Dictionary<long, HashSet<Collidable>> m_clusters = new Dictionary<long, HashSet<Collidable>>();

        /// <summary>
        /// Holds the cell range, in cell units, that each collidable was last filed under; it
        /// decides membership and which cells Extract clears.
        /// </summary>
        private Dictionary<Collidable, Rectangle> m_clusterRanges = new Dictionary<Collidable, Rectangle>();

        /// <summary>
        /// Scratch list reused by Refresh, because Move writes to m_clusterRanges and so cannot run
        /// while that dictionary is being enumerated.
        /// </summary>
        private List<Collidable> m_moved = new List<Collidable>();

        public ClusterSet(int a_clusterWidth, int a_clusterHeight)
        {
            m_clusterWidth = a_clusterWidth;
            m_clusterHeight = a_clusterHeight;
        }

        public void Add(Collidable a_collidable)
        {
            if (!m_clusterRanges.ContainsKey(a_collidable))
            {
                // Adding a collidable that is already filed does nothing; it keeps its old cells
                // until Move or Refresh.
                Rectangle range = GetClusterRange(a_collidable.CollisionRectangle);
                m_clusterRanges.Add(a_collidable, range);
                Insert(a_collidable, range);
            }
        }

        public void Remove(Collidable a_collidable)
        {
            Rectangle range;
            if (m_clusterRanges.TryGetValue(a_collidable, out range))
            {
                Extract(a_collidable, range);
                m_clusterRanges.Remove(a_collidable);
            }
        }

        public void Move(Collidable a_collidable)
        {
            Rectangle range;
            if (m_clusterRanges.TryGetValue(a_collidable, out range))
            {
                Rectangle newRange = GetClusterRange(a_collidable.CollisionRectangle);
                // Re-files only when the covered cell range changes, so movement inside the same
                // cells costs only the range computation.
                if (newRange != range)
                {
                    Extract(a_collidable, range);
                    Insert(a_collidable, newRange);
                    m_clusterRanges[a_collidable] = newRange;
                }
            }
        }

        public void Refresh()
        {
            m_moved.Clear();
            foreach (KeyValuePair<Collidable, Rectangle> entry in m_clusterRanges)
            {
                if (GetClusterRange(entry.Key.CollisionRectangle) != entry.Value)
                {
                    m_moved.Add(entry.Key);
                }
            }
            foreach (Collidable collidable in m_moved)
            {
                Move(collidable);
            }
        }

        public void GetCollidables(Rectangle a_area, List<Collidable> a_result)
        {
            // The same cell conversion as filing is used, so every cell the area touches is
            // searched.
            Rectangle range = GetClusterRange(a_area);
            for (int x = range.Left; x < range.Right; x++)
            {
                for (int y = range.Top; y < range.Bottom; y++)
                {
                    HashSet<Collidable> cluster;
                    if (m_clusters.TryGetValue(GetKey(x, y), out cluster))
                    {
                        foreach (Collidable collidable in cluster)
                        {
                            // A collidable spanning several queried cells appears in each of them,
                            // so Contains stops duplicates; it also skips items already in
                            // a_result from the caller. The Intersects test drops cell neighbours
                            // that do not really overlap.
                            if (IsActive(collidable) && !a_result.Contains(collidable) && collidable.CollisionRectangle.Intersects(a_area))
                            {
                                a_result.Add(collidable);
                            }
                        }
                    }
                }
            }
        }

        protected virtual bool IsActive(Collidable a_collidable)
        {
            return a_collidable.Visible;
        }

        /// <summary>
        /// Converts a pixel rectangle to the half-open range of cells it covers. With 64-pixel
        /// cells, x 60 and width 10 give left 0 and right FloorDiv(69, 64) + 1 = 2, so cells 0 and
        /// 1. A zero-width rectangle at x 64 would give width 0, which the Max raises to one cell.
        /// </summary>
        private Rectangle GetClusterRange(Rectangle a_area)
        {
            int left = FloorDiv(a_area.Left, m_clusterWidth);
            int top = FloorDiv(a_area.Top, m_clusterHeight);
            int right = FloorDiv(a_area.Right - 1, m_clusterWidth) + 1;
            int bottom = FloorDiv(a_area.Bottom - 1, m_clusterHeight) + 1;
            return new Rectangle(left, top, System.Math.Max(1, right - left), System.Math.Max(1, bottom - top));
        }

        private void Insert(Collidable a_collidable, Rectangle a_range)
        {
            for (int x = a_range.Left; x < a_range.Right; x++)
            {
                for (int y = a_range.Top; y < a_range.Bottom; y++)
                {
                    long key = GetKey(x, y);
                    HashSet<Collidable> cluster;
                    if (!m_clusters.TryGetValue(key, out cluster))
                    {
                        cluster = new HashSet<Collidable>();
                        m_clusters.Add(key, cluster);
                    }
                    cluster.Add(a_collidable);
                }
            }
        }

        private void Extract(Collidable a_collidable, Rectangle a_range)
        {
            for (int x = a_range.Left; x < a_range.Right; x++)
            {
                for (int y = a_range.Top; y < a_range.Bottom; y++)
                {
                    HashSet<Collidable> cluster;
                    if (m_clusters.TryGetValue(GetKey(x, y), out cluster))
                    {
                        cluster.Remove(a_collidable);
                    }
                }
            }
        }

        private static long GetKey(int a_x, int a_y)
        {
            // Packs x into the high 32 bits and y into the low 32; casting y to uint stops a
            // negative y from sign-extending over x, e.g. (-1, -1) and (0, -1) get different keys.
            return ((long)a_x << 32) | (uint)a_y;
        }

        private static int FloorDiv(int a_value, int a_divisor)
        {
            // Rounds toward negative infinity, unlike C# division: -1 / 64 is 0, but FloorDiv(-1,
            // 64) is (-1 - 64 + 1) / 64 = -1. The formula expects a positive divisor.
            return a_value >= 0 ? a_value / a_divisor : (a_value - a_divisor + 1) / a_divisor;
        }
    }
}
