/*
 * Positions menu entries row by row on a fixed grid, filling each row of the configured column
 * count before moving down; MenuScreen calls PlaceEntries before every draw.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Base
{
    public class GridMenuLayouter : IMenuEntriesLayouter
    {
        private int m_columns;
        private int m_cellWidth;
        private int m_cellHeight;
        private Vector2 m_origin;

        public GridMenuLayouter(int a_columns, int a_cellWidth, int a_cellHeight, Vector2 a_origin)
        {
            m_columns = a_columns;
            m_cellWidth = a_cellWidth;
            m_cellHeight = a_cellHeight;
            m_origin = a_origin;
        }

        public void PlaceEntries(IList<MenuEntryBase> a_entries)
        {
            for (int i = 0; i < a_entries.Count; i++)
            {
                // Entries map row-major: with 2 columns and 240 by 100 cells, entry 3 lands in
                // column 1, row 1, at the origin plus (240, 100).
                int column = i % m_columns;
                int row = i / m_columns;
                a_entries[i].Position = m_origin + new Vector2(column * m_cellWidth, row * m_cellHeight);
            }
        }
    }
}
