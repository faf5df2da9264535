/*
 * Item collection contract: add an Items entry, find or remove by int id, and list the contents.
 * RemoveById returns a Boolean.
 */
using System;
using System.Collections.Generic;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Models
{
  public interface Inventory
  {
    InventoryItem Add(Items item);

    Boolean RemoveById(Int32 itemId);

    InventoryItem FindById(Int32 itemId);

    List<InventoryItem> ToList();
  }
}
