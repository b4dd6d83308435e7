/*
 * A menu layouter whose PlaceEntries leaves every entry where it is.
 */
using System.Collections.Generic;

namespace Base
{
    public class NeutralMenuLayouter : IMenuEntriesLayouter
    {
        public void PlaceEntries(IList<MenuEntryBase> a_entries)
        {
        }
    }
}
