/*
 * Strategy used by MenuScreen to set each menu entry's position.
 */
using System.Collections.Generic;

namespace Base
{
    public interface IMenuEntriesLayouter
    {
        void PlaceEntries(IList<MenuEntryBase> a_entries);
    }
}
