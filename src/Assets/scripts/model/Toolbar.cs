/*
 * A capacity-limited list of level objects with a limit on how many are active and at most one
 * selected item. addItem links each object back to this toolbar and resets its coordinates. The
 * two select methods keep selectedItem and the items' selected flags in step.
 */
using System;
using System.Collections.Generic;
namespace model
{
	public sealed class Toolbar
	{
		private List<LevelObject> items;
		private int maxItems;
		private int maxActiveItems;
		private LevelObject selectedItem;
		public Toolbar(int maxItems, int maxActiveItems)
		{
			this.maxItems = maxItems;
			this.maxActiveItems = maxActiveItems;
			this.items = new List<LevelObject>(maxItems);
		}
		public void addItem(LevelObject levelObject)
		{
			this.addItem(levelObject, true);
		}
		public void addItem(LevelObject levelObject, bool active)
		{
			// Throws once maxItems objects are stored, so callers should check isFull first.
			if (this.isFull())
			{
				throw new Exception("Toolbar already full!");
			}
			this.items.Add(levelObject);
			levelObject.setToolbar(this);
			// Both coordinates are reset to -1 when an object enters the toolbar.
			levelObject.setX(-1);
			levelObject.setY(-1);
			// Only the first maxActiveItems objects can be active. With maxActiveItems 2, the
			// third item is added inactive even when active is true.
			levelObject.setActive(active && this.items.Count <= this.maxActiveItems);
		}
		public LevelObject getLastObject()
		{
			if (this.items.Count > 0)
			{
				return this.items[this.items.Count - 1];
			}
			return null;
		}
		public List<LevelObject> getItems()
		{
			return this.items;
		}
		public LevelObject getSelectedItem()
		{
			return this.selectedItem;
		}
		/// <summary>
		/// Toggles selection: every other item is deselected, then the given object's flag flips.
		/// Calling it again on the selected item leaves nothing selected and selectedItem null.
		/// Passing null clears all selection.
		/// </summary>
		public void swapSelectedItem(LevelObject levelObject)
		{
			for (int i = 0; i < this.items.Count; i++)
			{
				if (this.items[i] != null && this.items[i] != levelObject)
				{
					this.items[i].setSelected(false);
				}
			}
			this.selectedItem = levelObject;
			if (levelObject != null)
			{
				levelObject.setSelected(!levelObject.isSelected());
				if (!levelObject.isSelected())
				{
					this.selectedItem = null;
				}
			}
		}
		/// <summary>
		/// Unlike swapSelectedItem, this always selects the given object. Passing null deselects
		/// every item.
		/// </summary>
		public void setSelectedItem(LevelObject levelObject)
		{
			for (int i = 0; i < this.items.Count; i++)
			{
				if (this.items[i] != null && this.items[i] != levelObject)
				{
					this.items[i].setSelected(false);
				}
			}
			this.selectedItem = levelObject;
			if (levelObject != null)
			{
				levelObject.setSelected(true);
			}
		}
		public int getMaxItems()
		{
			return this.maxItems;
		}
		public bool isFull()
		{
			return this.items.Count >= this.maxItems;
		}
	}
}
