public sealed partial class InventoryScreen
{
    /// <summary>
    /// Registers the bag list, the bag container's state-changed handler, the secondary list when
    /// one exists, and the hero's active-slot change. UnsubscribeEvents removes the same set, so
    /// the two must be changed together.
    /// </summary>
    private void SubscribeEvents()
    {
        this.SubscribeList(this.GetBagControl());
        this.GetBagControl().GetSaveRepository().AddStateChangedHandler(this.OnContainerChanged);
        if (this.GetSecondaryControl() != null)
        {
            this.SubscribeList(this.GetSecondaryControl());
        }
        this.hero.AddActiveSlotChangedHandler(this.BuildTargetMenu);
    }

    /// <summary>
    /// Unlike subscription, this guards the bag control against null. The hero handler is removed
    /// without any check.
    /// </summary>
    private void UnsubscribeEvents()
    {
        if (this.GetBagControl() != null)
        {
            this.UnsubscribeList(this.GetBagControl());
            this.GetBagControl().GetSaveRepository().RemoveStateChangedHandler(this.OnContainerChanged);
        }
        if (this.GetSecondaryControl() != null)
        {
            this.UnsubscribeList(this.GetSecondaryControl());
        }
        this.hero.RemoveActiveSlotChangedHandler(this.BuildTargetMenu);
    }

    /// <summary>
    /// Wires the container's item-added, changed and cleared events to OnItemAdded, OnItemRemoved
    /// and OnItemChanged, in that pairing. UnsubscribeList must mirror it exactly.
    /// </summary>
    private void SubscribeList(SaveListControl a_control)
    {
        SlotContainer container = a_control.GetSaveRepository();
        container.AddItemAddedHandler(a_control.OnItemAdded);
        container.AddChangedHandler(a_control.OnItemRemoved);
        container.AddClearedHandler(a_control.OnItemChanged);
        // Any selection change in the list's scroll tracker rebuilds the item menu.
        a_control.ScrollTracker.SelectionChanged += this.RebuildItemMenu;
    }

    private void UnsubscribeList(SaveListControl a_control)
    {
        SlotContainer container = a_control.GetSaveRepository();
        container.RemoveItemAddedHandler(a_control.OnItemAdded);
        container.RemoveChangedHandler(a_control.OnItemRemoved);
        container.RemoveClearedHandler(a_control.OnItemChanged);
        a_control.ScrollTracker.SelectionChanged -= this.RebuildItemMenu;
    }
}
