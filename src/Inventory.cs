using System;
using System.Collections.Generic;
using System.Linq;

public class Inventory : SingletonMono<Inventory>
{
    public UILabel slot;

    public List<ItemInfo> items = new List<ItemInfo>();
    public int slotCount = 20;

    /// <summary>
    /// True when a stack of the same item can take it, or a slot is free.
    /// </summary>
    public bool CheckCanAdd(ItemInfo item)
    {
        return FindStack(item) != null || items.Count < slotCount;
    }

    public void AddItem(ItemInfo item)
    {
        ItemInfo stack = FindStack(item);
        if (stack != null)
        {
            stack.count += item.count;
        }
        else
        {
            items.Add(item);
            item.removeItemEvent += () => items.Remove(item);
        }
    }

    ItemInfo FindStack(ItemInfo item)
    {
        if (!item.canStack)
        {
            return null;
        }

        return items.Find(stack => stack.itemID == item.itemID && stack.CanIncreaseItem(item.count));
    }

    public int GetItemCount(ItemID itemID)
    {
        return items.Where(item => item.itemID == itemID).Sum(item => item.GetItemCount());
    }

    /// <summary>
    /// How many of the needed items the inventory lacks.
    /// </summary>
    public int GetShortCount(ItemID itemID, int needCount)
    {
        return Math.Max(0, needCount - GetItemCount(itemID));
    }

    /// <summary>
    /// Consumes from the stacks of the item, freeing every emptied slot; returns the part of amount
    /// that they could not cover.
    /// </summary>
    public int ConsumeItem(ItemID itemID, int amount)
    {
        foreach (ItemInfo item in items.FindAll(item => item.itemID == itemID))
        {
            amount = item.Consume(amount);
            if (item.count == 0)
            {
                item.RemoveItem();
            }
        }

        return amount;
    }

    void Update()
    {
        slot.text = $"{items.Count}/{slotCount}";
    }

    public void OnClickExpand()
    {
        SingletonMono<UIManager>.Instance.ShowPopup(PopupType.Purchase2, this);
    }

    public int GetJewelAmountForSlotExpand()
    {
        return 50;
    }

    public void DoExpand()
    {
        slotCount += 5;
    }
}
