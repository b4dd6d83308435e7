/*
 * Holds at most a_capacity textures loaded through the ContentManager and evicts the least
 * recently added or requested path when full. m_textures maps paths to textures, and m_usage
 * orders the paths from most recent (first) to least recent (last). Get loads the texture on a
 * miss and refreshes its place in the order on a hit.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Base
{
    public class TextureCache
    {
        private ContentManager m_content;
        private int m_capacity;
        private Dictionary<string, Texture2D> m_textures = new Dictionary<string, Texture2D>();
        private LinkedList<string> m_usage = new LinkedList<string>();

        public TextureCache(ContentManager a_content, int a_capacity)
        {
            m_content = a_content;
            m_capacity = a_capacity;
        }

        public void Add(string a_path)
        {
            if (m_textures.ContainsKey(a_path))
            {
                Touch(a_path);
                return;
            }
            if (m_textures.Count >= m_capacity)
            {
                // Example with capacity 2: after adding A then B, m_usage holds B, A, so adding C
                // evicts A.
                string oldest = m_usage.Last.Value;
                m_usage.RemoveLast();
                m_textures.Remove(oldest);
            }
            m_textures.Add(a_path, m_content.Load<Texture2D>(a_path));
            m_usage.AddFirst(a_path);
        }

        /// <summary>
        /// Checks presence without changing the recency order.
        /// </summary>
        public bool IsInCache(string a_path)
        {
            return m_textures.ContainsKey(a_path);
        }

        public Texture2D Get(string a_path)
        {
            Add(a_path);
            return m_textures[a_path];
        }

        private void Touch(string a_path)
        {
            // LinkedList.Remove(string) scans the list, so each hit costs time in proportion to
            // the cache size.
            m_usage.Remove(a_path);
            m_usage.AddFirst(a_path);
        }
    }
}
