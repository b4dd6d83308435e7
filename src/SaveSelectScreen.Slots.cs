using System;

// The other half of SaveSelectScreen: ties the save list to the screen. Choosing a row opens its menu
// (OnSlotChosen); removing a save from the list's ItemBuffer rebuilds the list (OnItemRemoved).
internal sealed partial class SaveSelectScreen
{
    private void PopulateSlots()
    {
        // Choosing a row opens its menu, and changes to the entry list rebuild the rows.
        this.GetMenuControl().ScrollTracker.SelectionChanged += new EventHandler(this.OnSlotChosen);
        this.GetMenuControl().GetEntryList().AddChangedHandler(new EventHandler(this.GetMenuControl().OnItemRemoved));
    }

    private void ReleaseSlots()
    {
        // A new delegate still detaches the one added earlier, because delegates compare equal by
        // target and method.
        this.GetMenuControl().ScrollTracker.SelectionChanged -= new EventHandler(this.OnSlotChosen);
        this.GetMenuControl().GetEntryList().RemoveChangedHandler(new EventHandler(this.GetMenuControl().OnItemRemoved));
    }
}
