/*
 * Keeps a fixed-capacity collection of items split by kind, each kind in its own array, with a
 * byte count per SlotKind telling how many leading entries of that array are live. Add methods
 * append to the end of a kind's array, raise the shared allocated count and fire an item-added
 * event carrying a flat index. That flat index orders the kinds by SlotKind value, and the ByIndex
 * removal methods subtract the same offset to get back to an array position. Compact empties every
 * kind and re-adds only the firearms, queued firearms and pills it keeps; Draw spawns items into
 * the world and then calls Compact. BinaryWrite and BinaryRead save and restore the counts and
 * live entries in one matching order.
 */
using System;
using System.IO;
using Base;
using Controls;
using Microsoft.Xna.Framework;

/// <summary>
/// Capacity is shared across all kinds. The add methods refuse a new item once the live count
/// (allocated minus freed) equals capacity, whichever kind it belongs to.
/// </summary>
public sealed class SlotContainer : IBinaryWritable
{
	/// <summary>
	/// Written as the first int of the saved form; BinaryRead reads it and discards it.
	/// </summary>
	private static int formatVersion;

	private int capacity;

	/// <summary>
	/// One count per SlotKind, indexed by the enum value, each stored as a byte and so limited to 0
	/// to 255. Only the first count entries of each array are read by the loops in this class.
	/// </summary>
	private byte[] categoryCounts;

	/// <summary>
	/// Raised by one on each add, lowered by one on each single remove, and lowered by each kind's
	/// full count during Compact. It is not lowered by anything else.
	/// </summary>
	private int allocatedCount;

	/// <summary>
	/// Subtracted from the allocated count to give the live count. Only SetFreedCount and
	/// BinaryRead change it.
	/// </summary>
	private int freedCount;

	private BeltItem[] beltItems;

	private BackpackItem[] backpackItems;

	private Firearm[] firearms;

	private Firearm[] queuedFirearms;

	private InventoryItem[] inventoryItems;

	private EnergyGem[] energyGems;

	private MetalItem[] metalItems;

	private SuicidePill[] suicidePills;

	private CasingSlot[] casingSlots;

	/// <summary>
	/// Each of these four delegate fields is invoked with a null sender. Subscribers are added and
	/// removed through the paired Add/Remove handler methods at the end of the class.
	/// </summary>
	private EventHandler itemAdded;

	private EventHandler changed;

	private EventHandler cleared;

	private EventHandler stateChanged;

	/// <summary>
	/// Leaves every array and the count table null, so BinaryRead must run before any other member
	/// is used.
	/// </summary>
	public SlotContainer()
	{
	}

	/// <summary>
	/// Each item array gets the full capacity, because a single kind may use every slot before the
	/// shared capacity check stops further adds.
	/// </summary>
	public SlotContainer(int size)
	{
		capacity = size;
		categoryCounts = new byte[12];
		beltItems = new BeltItem[size];
		backpackItems = new BackpackItem[size];
		firearms = new Firearm[size];
		queuedFirearms = new Firearm[size];
		inventoryItems = new InventoryItem[size];
		energyGems = new EnergyGem[size];
		metalItems = new MetalItem[size];
		suicidePills = new SuicidePill[size];
		casingSlots = new CasingSlot[size];
	}

	/// <summary>
	/// Uses |= rather than ||, so every firearm's IsReady and every inventory item's
	/// RecreateThumbnailIfLost is still called after one of them has returned true. The result is
	/// true if any call returned true.
	/// </summary>
	public bool UpdateStates()
	{
		bool flag = false;
		for (int i = 0; i < GetCategoryCounts()[(int)SlotKind.Firearm]; i++)
		{
			flag |= firearms[i].GetFirearm().IsReady();
		}
		for (int j = 0; j < GetCategoryCounts()[(int)SlotKind.Inventory]; j++)
		{
			flag |= inventoryItems[j].RecreateThumbnailIfLost();
		}
		return flag;
	}

	public void CollectSensorIndices(ref System.Collections.Generic.List<int> indices)
	{
		for (int i = 0; i < GetCategoryCounts()[(int)SlotKind.Inventory]; i++)
		{
			InventoryItem item = inventoryItems[i];
			// For example, if Values[5] is 17, num is 2 and index 2 of the fixed-yield flags is
			// tested. Values below 15 give a negative num and are skipped. No duplicate check is
			// made, so two items with the same value add the same index twice.
			int num = item.GetAppearance().Values[5] - 15;
			if (num >= 0 && CaveBankManager.GetFixedYieldFlags()[num])
			{
				indices.Add(num);
			}
		}
	}

	/// <summary>
	/// Unlike CollectSensorIndices, this only adds a code that is not already in the list, so the
	/// list ends with each code at most once.
	/// </summary>
	public void CollectCodes(ref System.Collections.Generic.List<GameTuning.CodeValue> codes)
	{
		for (int i = 0; i < GetCategoryCounts()[(int)SlotKind.QueuedFirearm]; i++)
		{
			// This cast throws if a queued firearm holds anything other than a BlockCannon2.
			BlockCannon2 cannon = (BlockCannon2)(object)queuedFirearms[i].GetFirearm();
			ItemKind kind = cannon.GetSlotKind();
			// For example, a slot kind with value 6 gives num 2 and code value 66.
			int num = (int)kind - 4;
			GameTuning.CodeValue item = (GameTuning.CodeValue)(64 + num);
			if (!codes.Contains(item))
			{
				codes.Add(item);
			}
		}
	}

	/// <summary>
	/// Clears every kind, then re-adds the firearms whose mode is not 0, all queued firearms and
	/// all pills. Belt, backpack, inventory, gem, metal and casing entries are dropped. Survivors
	/// are gathered into the local lists first because the re-add writes back into the same arrays
	/// that are being cleared.
	/// </summary>
	public void Compact()
	{
		System.Collections.Generic.List<Firearm> list = new System.Collections.Generic.List<Firearm>();
		System.Collections.Generic.List<Firearm> list2 = new System.Collections.Generic.List<Firearm>();
		System.Collections.Generic.List<SuicidePill> list3 = new System.Collections.Generic.List<SuicidePill>();
		for (int i = 0; i < GetCategoryCounts()[(int)SlotKind.Belt]; i++)
		{
			beltItems[i] = default(BeltItem);
		}
		// Each kind's count is subtracted from the allocated count before that count is zeroed;
		// reversing these two lines would subtract nothing.
		SetAllocatedCount(GetAllocatedCount() - GetCategoryCounts()[(int)SlotKind.Belt]);
		GetCategoryCounts()[(int)SlotKind.Belt] = 0;
		for (int j = 0; j < GetCategoryCounts()[(int)SlotKind.Backpack]; j++)
		{
			backpackItems[j] = default(BackpackItem);
		}
		SetAllocatedCount(GetAllocatedCount() - GetCategoryCounts()[(int)SlotKind.Backpack]);
		GetCategoryCounts()[(int)SlotKind.Backpack] = 0;
		for (int k = 0; k < GetCategoryCounts()[(int)SlotKind.Firearm]; k++)
		{
			// Firearm slots are reset to a new Firearm instead of default, as BinaryRead also
			// does, because their entries are created with new rather than read in place.
			if (firearms[k].GetFirearm().GetMode() != 0)
			{
				list.Add(firearms[k]);
			}
			firearms[k] = new Firearm();
		}
		SetAllocatedCount(GetAllocatedCount() - GetCategoryCounts()[(int)SlotKind.Firearm]);
		GetCategoryCounts()[(int)SlotKind.Firearm] = 0;
		for (int l = 0; l < GetCategoryCounts()[(int)SlotKind.QueuedFirearm]; l++)
		{
			list2.Add(queuedFirearms[l]);
			queuedFirearms[l] = new Firearm();
		}
		SetAllocatedCount(GetAllocatedCount() - GetCategoryCounts()[(int)SlotKind.QueuedFirearm]);
		GetCategoryCounts()[(int)SlotKind.QueuedFirearm] = 0;
		for (int m = 0; m < GetCategoryCounts()[(int)SlotKind.Inventory]; m++)
		{
			inventoryItems[m] = default(InventoryItem);
		}
		SetAllocatedCount(GetAllocatedCount() - GetCategoryCounts()[(int)SlotKind.Inventory]);
		GetCategoryCounts()[(int)SlotKind.Inventory] = 0;
		for (int n = 0; n < GetCategoryCounts()[(int)SlotKind.EnergyGem]; n++)
		{
			energyGems[n] = default(EnergyGem);
		}
		SetAllocatedCount(GetAllocatedCount() - GetCategoryCounts()[(int)SlotKind.EnergyGem]);
		GetCategoryCounts()[(int)SlotKind.EnergyGem] = 0;
		for (int num = 0; num < GetCategoryCounts()[(int)SlotKind.Metal]; num++)
		{
			metalItems[num] = default(MetalItem);
		}
		SetAllocatedCount(GetAllocatedCount() - GetCategoryCounts()[(int)SlotKind.Metal]);
		GetCategoryCounts()[(int)SlotKind.Metal] = 0;
		for (int num2 = 0; num2 < GetCategoryCounts()[(int)SlotKind.SuicidePill]; num2++)
		{
			list3.Add(suicidePills[num2]);
			suicidePills[num2] = default(SuicidePill);
		}
		SetAllocatedCount(GetAllocatedCount() - GetCategoryCounts()[(int)SlotKind.SuicidePill]);
		GetCategoryCounts()[(int)SlotKind.SuicidePill] = 0;
		for (int num3 = 0; num3 < GetCategoryCounts()[(int)SlotKind.Casing]; num3++)
		{
			casingSlots[num3] = default(CasingSlot);
		}
		SetAllocatedCount(GetAllocatedCount() - GetCategoryCounts()[(int)SlotKind.Casing]);
		GetCategoryCounts()[(int)SlotKind.Casing] = 0;
		// Fires once for the whole clearing. The re-adds below then fire one item-added event
		// each, and each of those re-adds is subject to the capacity check.
		OnChanged();
		foreach (Firearm firearm in list)
		{
			AddStateBlock(firearm);
		}
		foreach (Firearm queuedFirearm in list2)
		{
			AddQueuedState(queuedFirearm);
		}
		foreach (SuicidePill pill in list3)
		{
			AddRecordEntry(pill);
		}
	}

	/// <summary>
	/// Appends rather than replaces: the source's items go after any items already here. Each add
	/// still checks capacity, and a false result is ignored, so once the container is full the
	/// remaining source items are silently skipped. The source's arrays are read directly and each
	/// entry is passed to this container's add method as it is.
	/// </summary>
	public void CopyFrom(SlotContainer source)
	{
		for (int i = 0; i < source.GetCategoryCounts()[(int)SlotKind.Belt]; i++)
		{
			AddSizedHandle(source.GetSizedHandles()[i]);
		}
		for (int j = 0; j < source.GetCategoryCounts()[(int)SlotKind.Backpack]; j++)
		{
			AddIndexedHandle(source.GetIndexedHandles()[j]);
		}
		for (int k = 0; k < source.GetCategoryCounts()[(int)SlotKind.Firearm]; k++)
		{
			AddStateBlock(source.GetStateBlocks()[k]);
		}
		for (int l = 0; l < source.GetCategoryCounts()[(int)SlotKind.QueuedFirearm]; l++)
		{
			AddQueuedState(source.GetQueuedStates()[l]);
		}
		for (int m = 0; m < source.GetCategoryCounts()[(int)SlotKind.Inventory]; m++)
		{
			AddSensorUnit(source.GetSensorUnits()[m]);
		}
		for (int n = 0; n < source.GetCategoryCounts()[(int)SlotKind.EnergyGem]; n++)
		{
			AddCommandSlot(source.GetCommandSlots()[n]);
		}
		for (int num = 0; num < source.GetCategoryCounts()[(int)SlotKind.Metal]; num++)
		{
			AddQueuedCommand(source.GetQueuedCommands()[num]);
		}
		for (int num2 = 0; num2 < source.GetCategoryCounts()[(int)SlotKind.SuicidePill]; num2++)
		{
			AddRecordEntry(source.GetRecordEntries()[num2]);
		}
		for (int num3 = 0; num3 < source.GetCategoryCounts()[(int)SlotKind.Casing]; num3++)
		{
			AddBufferSlot(source.GetBufferSlots()[num3]);
		}
		OnChanged();
	}

	/// <summary>
	/// Spawns firearms in mode 0 and all inventory, gem, metal and casing entries at the given
	/// position and spread. Compact then removes exactly those spawned kinds, plus belt and
	/// backpack items, which are neither spawned nor kept. Firearms in any other mode, queued
	/// firearms and pills stay in the container.
	/// </summary>
	public void Draw(CasingSpawner spawner, Vector2 position, int spread)
	{
		for (int i = 0; i < GetCategoryCounts()[(int)SlotKind.Firearm]; i++)
		{
			// This is the inverse of the test in Compact, so each firearm is either spawned here
			// or kept there, never both.
			if (firearms[i].GetFirearm().GetMode() == 0)
			{
				spawner.SpawnRandom(firearms[i].GetFirearm(), position, spread);
			}
		}
		for (int j = 0; j < GetCategoryCounts()[(int)SlotKind.Inventory]; j++)
		{
			spawner.SpawnRandom(inventoryItems[j], position, spread);
		}
		for (int k = 0; k < GetCategoryCounts()[(int)SlotKind.EnergyGem]; k++)
		{
			spawner.SpawnRandom(energyGems[k], position, spread);
		}
		for (int l = 0; l < GetCategoryCounts()[(int)SlotKind.Metal]; l++)
		{
			spawner.SpawnRandom(metalItems[l], position, spread);
		}
		for (int m = 0; m < GetCategoryCounts()[(int)SlotKind.Casing]; m++)
		{
			spawner.SpawnRandom(casingSlots[m], position, spread);
		}
		Compact();
	}

	/// <summary>
	/// Sums the counts of every kind whose SlotKind value is lower than this one, recursing one
	/// value down each time. For example, with counts 2 and 3 for values 0 and 1, the offset of
	/// value 2 is 3 + 2 = 5.
	/// </summary>
	private int GetCategoryOffset(SlotKind kind)
	{
		int num = (int)kind;
		if (num == 0)
		{
			return 0;
		}
		return GetCategoryCounts()[num - 1] + GetCategoryOffset((SlotKind)(num - 1));
	}

	/// <summary>
	/// Expects the count after the item was added, so count - 1 is the new item's array position.
	/// For example, a third item of value 1 with two items before it gets 2 + 2 = 4.
	/// </summary>
	private int GetGlobalIndex(SlotKind kind, int count)
	{
		return count - 1 + GetCategoryOffset(kind);
	}

	private void OnItemAdded(SlotKind kind)
	{
		if (this.itemAdded != null)
		{
			// Runs after the count has been raised, so the index passed on is that of the item
			// just added.
			this.itemAdded(null, new ItemAddedEventArgs(GetGlobalIndex(kind, GetCategoryCounts()[(int)kind])));
		}
	}

	private void OnChanged()
	{
		if (this.changed != null)
		{
			this.changed(null, EventArgs.Empty);
		}
	}

	public void OnCleared()
	{
		if (this.cleared != null)
		{
			this.cleared(null, EventArgs.Empty);
		}
	}

	public void OnStateChanged(SlotContainer container)
	{
		if (this.stateChanged != null)
		{
			this.stateChanged(null, new ProgressEventArgs(container));
		}
	}

	/// <summary>
	/// The count must be raised before OnItemAdded, which derives the event's index from the new
	/// count.
	/// </summary>
	private void IncrementCategory(SlotKind kind)
	{
		GetCategoryCounts()[(int)kind]++;
		SetAllocatedCount(GetAllocatedCount() + 1);
		OnItemAdded(kind);
	}

	/// <summary>
	/// Fires the changed event rather than item-added. No bounds check is made, so the caller must
	/// remove only from a kind that has items.
	/// </summary>
	private void DecrementCategory(SlotKind kind)
	{
		GetCategoryCounts()[(int)kind]--;
		SetAllocatedCount(GetAllocatedCount() - 1);
		OnChanged();
	}

	/// <summary>
	/// Every add method below follows this pattern: refuse at capacity and return false; otherwise
	/// store at the position equal to the kind's current count, which is the first free slot, then
	/// raise the counts and fire item-added.
	/// </summary>
	public bool AddCommandSlot(EnergyGem gem)
	{
		if (GetLiveCount() == GetCapacity())
		{
			return false;
		}
		energyGems[(int)categoryCounts[(int)SlotKind.EnergyGem]] = gem;
		IncrementCategory(SlotKind.EnergyGem);
		return true;
	}

	/// <summary>
	/// The gem type is narrowed to a byte before it is packed with the grade.
	/// </summary>
	public bool AddCommand(GemType gemType, byte grade)
	{
		return AddCommandSlot(new EnergyGem(new WeaponStats((byte)gemType, grade)));
	}

	/// <summary>
	/// Every AtIndex removal shifts each later entry down by one across the whole array up to
	/// capacity, then lowers the count. The index is a position within this kind's array, not the
	/// flat index.
	/// </summary>
	public void RemoveCommandSlotAt(int index)
	{
		for (int i = index; i < GetCapacity() - 1; i++)
		{
			energyGems[i] = energyGems[i + 1];
		}
		DecrementCategory(SlotKind.EnergyGem);
	}

	/// <summary>
	/// The ByIndex variants take the flat index from the item-added event and subtract this kind's
	/// offset. For example, with offset 5, flat index 7 removes array position 2.
	/// </summary>
	public void RemoveCommandSlotByIndex(int index)
	{
		RemoveCommandSlotAt(index - GetCategoryOffset(SlotKind.EnergyGem));
	}

	public bool AddQueuedCommand(MetalItem metal)
	{
		if (GetLiveCount() == GetCapacity())
		{
			return false;
		}
		metalItems[(int)categoryCounts[(int)SlotKind.Metal]] = metal;
		IncrementCategory(SlotKind.Metal);
		return true;
	}

	public bool AddQueuedCommandKind(MetalType metalType, byte grade)
	{
		return AddQueuedCommand(new MetalItem(new WeaponStats((byte)metalType, grade)));
	}

	public void RemoveQueuedCommandAt(int index)
	{
		for (int i = index; i < GetCapacity() - 1; i++)
		{
			metalItems[i] = metalItems[i + 1];
		}
		DecrementCategory(SlotKind.Metal);
	}

	public void RemoveQueuedCommandByIndex(int index)
	{
		RemoveQueuedCommandAt(index - GetCategoryOffset(SlotKind.Metal));
	}

	public bool AddSensorUnit(InventoryItem item)
	{
		if (GetLiveCount() == GetCapacity())
		{
			return false;
		}
		inventoryItems[(int)categoryCounts[(int)SlotKind.Inventory]] = item;
		IncrementCategory(SlotKind.Inventory);
		return true;
	}

	public bool AddSensor(HairStyle hairStyle)
	{
		return AddSensorUnit(new InventoryItem(hairStyle));
	}

	public void RemoveSensorUnitAt(int index)
	{
		for (int i = index; i < GetCapacity() - 1; i++)
		{
			inventoryItems[i] = inventoryItems[i + 1];
		}
		DecrementCategory(SlotKind.Inventory);
	}

	public void RemoveSensorUnitByIndex(int index)
	{
		RemoveSensorUnitAt(index - GetCategoryOffset(SlotKind.Inventory));
	}

	public bool AddStateBlock(Firearm firearm)
	{
		if (GetLiveCount() == GetCapacity())
		{
			return false;
		}
		firearms[(int)categoryCounts[(int)SlotKind.Firearm]] = firearm;
		IncrementCategory(SlotKind.Firearm);
		return true;
	}

	public void RemoveStateBlockAt(int index)
	{
		for (int i = index; i < GetCapacity() - 1; i++)
		{
			firearms[i] = firearms[i + 1];
		}
		DecrementCategory(SlotKind.Firearm);
	}

	public void RemoveStateBlockByIndex(int index)
	{
		RemoveStateBlockAt(index - GetCategoryOffset(SlotKind.Firearm));
	}

	public bool AddQueuedState(Firearm firearm)
	{
		return AddQueuedStateWithCapacityCheck(firearm, true);
	}

	/// <summary>
	/// Passing false skips the capacity check, so the item is stored and counted even when the live
	/// count already equals capacity.
	/// </summary>
	public bool AddQueuedStateWithCapacityCheck(Firearm firearm, bool checkCapacity)
	{
		if (checkCapacity && GetLiveCount() == GetCapacity())
		{
			return false;
		}
		queuedFirearms[(int)categoryCounts[(int)SlotKind.QueuedFirearm]] = firearm;
		IncrementCategory(SlotKind.QueuedFirearm);
		return true;
	}

	public void RemoveQueuedStateAt(int index)
	{
		for (int i = index; i < GetCapacity() - 1; i++)
		{
			queuedFirearms[i] = queuedFirearms[i + 1];
		}
		DecrementCategory(SlotKind.QueuedFirearm);
	}

	public void RemoveQueuedStateByIndex(int index)
	{
		RemoveQueuedStateAt(index - GetCategoryOffset(SlotKind.QueuedFirearm));
	}

	/// <summary>
	/// Takes a flat index, like the ByIndex removal methods, and converts it to an array position
	/// with the same offset.
	/// </summary>
	public Firearm GetQueuedState(int index)
	{
		return queuedFirearms[index - GetCategoryOffset(SlotKind.QueuedFirearm)];
	}

	public bool AddRecordEntry(SuicidePill pill)
	{
		if (GetLiveCount() == GetCapacity())
		{
			return false;
		}
		suicidePills[(int)categoryCounts[(int)SlotKind.SuicidePill]] = pill;
		IncrementCategory(SlotKind.SuicidePill);
		return true;
	}

	public bool AddDefaultRecordEntry()
	{
		// Stores a default-valued pill, still subject to the capacity check.
		return AddRecordEntry(default(SuicidePill));
	}

	public void RemoveRecordEntryAt(int index)
	{
		for (int i = index; i < GetCapacity() - 1; i++)
		{
			suicidePills[i] = suicidePills[i + 1];
		}
		DecrementCategory(SlotKind.SuicidePill);
	}

	public void RemoveRecordEntryByIndex(int index)
	{
		RemoveRecordEntryAt(index - GetCategoryOffset(SlotKind.SuicidePill));
	}

	public bool AddSizedHandle(BeltItem item)
	{
		if (GetLiveCount() == GetCapacity())
		{
			return false;
		}
		beltItems[(int)categoryCounts[(int)SlotKind.Belt]] = item;
		IncrementCategory(SlotKind.Belt);
		return true;
	}

	public bool AddSizedHandleWithSize(int size)
	{
		return AddSizedHandle(new BeltItem(size));
	}

	public void RemoveSizedHandleAt(int index)
	{
		for (int i = index; i < GetCapacity() - 1; i++)
		{
			beltItems[i] = beltItems[i + 1];
		}
		DecrementCategory(SlotKind.Belt);
	}

	public void RemoveSizedHandleByIndex(int index)
	{
		RemoveSizedHandleAt(index - GetCategoryOffset(SlotKind.Belt));
	}

	public bool AddIndexedHandle(BackpackItem item)
	{
		if (GetLiveCount() == GetCapacity())
		{
			return false;
		}
		backpackItems[(int)categoryCounts[(int)SlotKind.Backpack]] = item;
		IncrementCategory(SlotKind.Backpack);
		return true;
	}

	public bool AddIndexedHandleWithValue(int value)
	{
		return AddIndexedHandle(new BackpackItem(value));
	}

	public void RemoveIndexedHandleAt(int index)
	{
		for (int i = index; i < GetCapacity() - 1; i++)
		{
			backpackItems[i] = backpackItems[i + 1];
		}
		DecrementCategory(SlotKind.Backpack);
	}

	public void RemoveIndexedHandleByIndex(int index)
	{
		RemoveIndexedHandleAt(index - GetCategoryOffset(SlotKind.Backpack));
	}

	public bool AddBufferSlot(CasingSlot slot)
	{
		if (GetLiveCount() == GetCapacity())
		{
			return false;
		}
		casingSlots[(int)categoryCounts[(int)SlotKind.Casing]] = slot;
		IncrementCategory(SlotKind.Casing);
		return true;
	}

	public bool AddBufferSlotWithSize(int size)
	{
		return AddBufferSlot(new CasingSlot(size));
	}

	public void RemoveBufferSlotAt(int index)
	{
		for (int i = index; i < GetCapacity() - 1; i++)
		{
			casingSlots[i] = casingSlots[i + 1];
		}
		DecrementCategory(SlotKind.Casing);
	}

	public void RemoveBufferSlotByIndex(int index)
	{
		RemoveBufferSlotAt(index - GetCategoryOffset(SlotKind.Casing));
	}

	/// <summary>
	/// Walks the kinds in its own fixed order (belt, backpack, firearm, inventory, gem, metal,
	/// queued firearm, pill), moving start and end forward by each count. It returns the entry
	/// whose range holds the index. For example, with 2 belt and 3 backpack items, index 3 falls in
	/// the backpack range [2,5) and returns backpackItems[1]. Firearm kinds return the wrapped
	/// firearm rather than the slot.
	/// </summary>
	public IPlaceable GetRecordAt(int index)
	{
		int end = 0;
		int start = 0;
		start = 0;
		end += GetCategoryCounts()[(int)SlotKind.Belt];
		if (index < end)
		{
			return beltItems[index - start];
		}
		start = end;
		end += GetCategoryCounts()[(int)SlotKind.Backpack];
		if (index < end)
		{
			return backpackItems[index - start];
		}
		start = end;
		end += GetCategoryCounts()[(int)SlotKind.Firearm];
		if (index < end)
		{
			return firearms[index - start].GetFirearm();
		}
		start = end;
		end += GetCategoryCounts()[(int)SlotKind.Inventory];
		if (index < end)
		{
			return inventoryItems[index - start];
		}
		start = end;
		end += GetCategoryCounts()[(int)SlotKind.EnergyGem];
		if (index < end)
		{
			return energyGems[index - start];
		}
		start = end;
		end += GetCategoryCounts()[(int)SlotKind.Metal];
		if (index < end)
		{
			return metalItems[index - start];
		}
		start = end;
		end += GetCategoryCounts()[(int)SlotKind.QueuedFirearm];
		if (index < end)
		{
			return queuedFirearms[index - start].GetFirearm();
		}
		start = end;
		end += GetCategoryCounts()[(int)SlotKind.SuicidePill];
		if (index < end)
		{
			return suicidePills[index - start];
		}
		// Indexes past the pill range return null, casing entries included, since casings are not
		// part of this walk.
		return null;
	}

	/// <summary>
	/// Layout: version int, capacity int, the 12 raw count bytes, allocated int, freed int, then
	/// each kind's live entries in the order belt, backpack, firearm, queued firearm, inventory,
	/// gem, metal, pill, casing. BinaryRead must follow exactly this order.
	/// </summary>
	public void BinaryWrite(BinaryWriter a_binaryWriter)
	{
		a_binaryWriter.Write(formatVersion);
		a_binaryWriter.Write(GetCapacity());
		// Writes all 12 bytes of the count table, including counts for kinds that have no item
		// array here.
		a_binaryWriter.Write(GetCategoryCounts(), 0, 12);
		a_binaryWriter.Write(GetAllocatedCount());
		a_binaryWriter.Write(GetFreedCount());
		for (int i = 0; i < GetCategoryCounts()[(int)SlotKind.Belt]; i++)
		{
			beltItems[i].BinaryWrite(a_binaryWriter);
		}
		for (int j = 0; j < GetCategoryCounts()[(int)SlotKind.Backpack]; j++)
		{
			backpackItems[j].BinaryWrite(a_binaryWriter);
		}
		for (int k = 0; k < GetCategoryCounts()[(int)SlotKind.Firearm]; k++)
		{
			firearms[k].BinaryWrite(a_binaryWriter);
		}
		for (int l = 0; l < GetCategoryCounts()[(int)SlotKind.QueuedFirearm]; l++)
		{
			queuedFirearms[l].BinaryWrite(a_binaryWriter);
		}
		for (int m = 0; m < GetCategoryCounts()[(int)SlotKind.Inventory]; m++)
		{
			inventoryItems[m].BinaryWrite(a_binaryWriter);
		}
		for (int n = 0; n < GetCategoryCounts()[(int)SlotKind.EnergyGem]; n++)
		{
			energyGems[n].BinaryWrite(a_binaryWriter);
		}
		for (int num = 0; num < GetCategoryCounts()[(int)SlotKind.Metal]; num++)
		{
			metalItems[num].BinaryWrite(a_binaryWriter);
		}
		for (int num2 = 0; num2 < GetCategoryCounts()[(int)SlotKind.SuicidePill]; num2++)
		{
			suicidePills[num2].BinaryWrite(a_binaryWriter);
		}
		for (int num3 = 0; num3 < GetCategoryCounts()[(int)SlotKind.Casing]; num3++)
		{
			casingSlots[num3].BinaryWrite(a_binaryWriter);
		}
	}

	public void BinaryRead(BinaryReader a_binaryReader)
	{
		// The version is consumed only to advance the stream; no branch depends on it.
		a_binaryReader.ReadInt32();
		SetCapacity(a_binaryReader.ReadInt32());
		// A fresh table is needed because the parameterless constructor leaves it null.
		categoryCounts = new byte[12];
		a_binaryReader.Read(GetCategoryCounts(), 0, 12);
		SetAllocatedCount(a_binaryReader.ReadInt32());
		SetFreedCount(a_binaryReader.ReadInt32());
		// Each array is rebuilt at the stored capacity, so slots past the live count start at
		// their default value.
		beltItems = new BeltItem[GetCapacity()];
		for (int i = 0; i < GetCategoryCounts()[(int)SlotKind.Belt]; i++)
		{
			beltItems[i].BinaryRead(a_binaryReader);
		}
		backpackItems = new BackpackItem[GetCapacity()];
		for (int j = 0; j < GetCategoryCounts()[(int)SlotKind.Backpack]; j++)
		{
			backpackItems[j].BinaryRead(a_binaryReader);
		}
		firearms = new Firearm[GetCapacity()];
		for (int k = 0; k < GetCategoryCounts()[(int)SlotKind.Firearm]; k++)
		{
			// Firearm entries need an instance before they can read themselves. The other kinds
			// call BinaryRead directly on the freshly allocated array elements.
			firearms[k] = new Firearm();
			firearms[k].BinaryRead(a_binaryReader);
		}
		queuedFirearms = new Firearm[GetCapacity()];
		for (int l = 0; l < GetCategoryCounts()[(int)SlotKind.QueuedFirearm]; l++)
		{
			queuedFirearms[l] = new Firearm();
			queuedFirearms[l].BinaryRead(a_binaryReader);
		}
		inventoryItems = new InventoryItem[GetCapacity()];
		for (int m = 0; m < GetCategoryCounts()[(int)SlotKind.Inventory]; m++)
		{
			inventoryItems[m].BinaryRead(a_binaryReader);
		}
		energyGems = new EnergyGem[GetCapacity()];
		for (int n = 0; n < GetCategoryCounts()[(int)SlotKind.EnergyGem]; n++)
		{
			energyGems[n].BinaryRead(a_binaryReader);
		}
		metalItems = new MetalItem[GetCapacity()];
		for (int num = 0; num < GetCategoryCounts()[(int)SlotKind.Metal]; num++)
		{
			metalItems[num].BinaryRead(a_binaryReader);
		}
		suicidePills = new SuicidePill[GetCapacity()];
		for (int num2 = 0; num2 < GetCategoryCounts()[(int)SlotKind.SuicidePill]; num2++)
		{
			suicidePills[num2].BinaryRead(a_binaryReader);
		}
		casingSlots = new CasingSlot[GetCapacity()];
		for (int num3 = 0; num3 < GetCategoryCounts()[(int)SlotKind.Casing]; num3++)
		{
			casingSlots[num3].BinaryRead(a_binaryReader);
		}
	}

	public int GetCapacity()
	{
		return capacity;
	}

	public void SetCapacity(int value)
	{
		capacity = value;
	}

	/// <summary>
	/// Returns the live table itself, not a copy, so writes through it change this container's
	/// counts. Compact relies on this when it zeroes counts.
	/// </summary>
	public byte[] GetCategoryCounts()
	{
		return categoryCounts;
	}

	public void SetCategoryCounts(byte[] counts)
	{
		categoryCounts = counts;
	}

	/// <summary>
	/// Each of these getters returns the backing array itself, capacity-sized. Only the first count
	/// entries for the matching kind are live.
	/// </summary>
	public EnergyGem[] GetCommandSlots()
	{
		return energyGems;
	}

	public MetalItem[] GetQueuedCommands()
	{
		return metalItems;
	}

	public Firearm[] GetStateBlocks()
	{
		return firearms;
	}

	public Firearm[] GetQueuedStates()
	{
		return queuedFirearms;
	}

	public BeltItem[] GetSizedHandles()
	{
		return beltItems;
	}

	public BackpackItem[] GetIndexedHandles()
	{
		return backpackItems;
	}

	public CasingSlot[] GetBufferSlots()
	{
		return casingSlots;
	}

	public InventoryItem[] GetSensorUnits()
	{
		return inventoryItems;
	}

	public SuicidePill[] GetRecordEntries()
	{
		return suicidePills;
	}

	public int GetAllocatedCount()
	{
		return allocatedCount;
	}

	public void SetAllocatedCount(int value)
	{
		allocatedCount = value;
	}

	public int GetFreedCount()
	{
		return freedCount;
	}

	public void SetFreedCount(int value)
	{
		freedCount = value;
	}

	/// <summary>
	/// Both the add methods and IsFull use this live count when comparing against capacity.
	/// </summary>
	public int GetLiveCount()
	{
		return GetAllocatedCount() - GetFreedCount();
	}

	/// <summary>
	/// Uses &gt;=, so it also reports full when the live count exceeds capacity, for example after
	/// an add with the capacity check turned off.
	/// </summary>
	public bool IsFull()
	{
		return GetLiveCount() >= GetCapacity();
	}

	
	/// <summary>
	/// Combine appends the handler to the multicast delegate; adding the same handler twice makes
	/// it run twice per event. Remove drops only its last occurrence.
	/// </summary>
	public void AddItemAddedHandler(EventHandler handler)
	{
		itemAdded = (EventHandler)
			System.Delegate.Combine(itemAdded, handler);
	}

	
	public void RemoveItemAddedHandler(EventHandler handler)
	{
		itemAdded = (EventHandler)
			System.Delegate.Remove(itemAdded, handler);
	}

	
	public void AddChangedHandler(EventHandler handler)
	{
		changed = (EventHandler)
			System.Delegate.Combine(changed, handler);
	}

	
	public void RemoveChangedHandler(EventHandler handler)
	{
		changed = (EventHandler)
			System.Delegate.Remove(changed, handler);
	}

	
	public void AddClearedHandler(EventHandler handler)
	{
		cleared = (EventHandler)
			System.Delegate.Combine(cleared, handler);
	}

	
	public void RemoveClearedHandler(EventHandler handler)
	{
		cleared = (EventHandler)
			System.Delegate.Remove(cleared, handler);
	}

	
	public void AddStateChangedHandler(EventHandler handler)
	{
		stateChanged = (EventHandler)
			System.Delegate.Combine(stateChanged, handler);
	}

	
	public void RemoveStateChangedHandler(EventHandler handler)
	{
		stateChanged = (EventHandler)
			System.Delegate.Remove(stateChanged, handler);
	}
}
