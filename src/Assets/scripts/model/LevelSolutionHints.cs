/*
 * Holds a level's solution hints as toolbar-to-spot placements encoded in strings, along with
 * separate lists of level objects and inventory objects. All three lists start empty and only
 * grow.
 */
using System.Collections.Generic;
namespace model
{
	public sealed class LevelSolutionHints
	{
		private readonly List<string> hints;
		private readonly List<LevelObject> levelObjects;
		private readonly List<LevelObject> inventoryObjects;
		public LevelSolutionHints()
		{
			this.hints = new List<string>();
			this.levelObjects = new List<LevelObject>();
			this.inventoryObjects = new List<LevelObject>();
		}
		public void addHint(int toolbarIndex, int spotIndex)
		{
			// Each hint is stored as toolbarIndex,spotIndex, so addHint(2, 5) stores 2,5 and
			// readers must split on the comma.
			this.hints.Add(toolbarIndex + "," + spotIndex);
		}
		public void addLevelObject(LevelObject levelObject)
		{
			this.levelObjects.Add(levelObject);
		}
		public void addInventoryObject(LevelObject levelObject)
		{
			this.inventoryObjects.Add(levelObject);
		}
		/// <summary>
		/// The getters return the live lists, so any change a caller makes shows up here.
		/// </summary>
		public List<string> getHints()
		{
			return this.hints;
		}
		public List<LevelObject> getLevelObjects()
		{
			return this.levelObjects;
		}
		public List<LevelObject> getInventoryObjects()
		{
			return this.inventoryObjects;
		}
		public int getHintsCount()
		{
			return this.hints.Count;
		}
	}
}
