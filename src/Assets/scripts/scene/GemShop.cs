/*
 * Spends gems, the coin total kept in Configs, on worlds, levels, toolbar items, hints and a
 * shield item, and reports what items still cost. Most purchases go through buyItem. It checks the
 * balance, deducts the price, marks the item name enabled in Configs and reloads
 * GameFlow.inventory and gemShop, so the ownership checks in gemsNeeded see the item at once.
 * Prices for levels, toolbar items and hints depend on the level's pack.
 */
using UnityEngine;
using model;

namespace scene
{
	public class GemShop
	{
		public GemShop()
		{
		}
		
	    public static bool buyPack(int packId)
		{
			// Only packs 2 to 5 can be bought; any other id returns false without spending.
			if (packId == 2)
			{
				return buyFireWorld();
			}
			else if (packId == 3)
			{
				return buyIceWorld();
			}
			else if (packId == 4)
			{
				return buyLightningWorld();
			}
			else if (packId == 5)
			{
				return buyWaterWorld();
			}
			return false;
		}

		public static bool buyFireWorld()
		{
			return buyItem(Inventory.GET_FIRE_WORLD_NAME, Inventory.GET_FIRE_WORLD_GEMS.getGems());
		}
		
		public static bool buyIceWorld()
		{
			return buyItem(Inventory.GET_ICE_WORLD_NAME, Inventory.GET_ICE_WORLD_GEMS.getGems());
		}
		
		public static bool buyLightningWorld()
		{
			return buyItem(Inventory.GET_LIGHTNING_WORLD_NAME, Inventory.GET_LIGHTNING_WORLD_GEMS.getGems());
		}
				
		public static bool buyWaterWorld()
		{
			return buyItem(Inventory.GET_WATER_WORLD_NAME, Inventory.GET_WATER_WORLD_GEMS.getGems());
		}
		
		public static bool buyShieldAll()
		{
			return buyItem(Inventory.GET_SHIELD_ALL_NAME, Inventory.GET_SHIELD_ALL_GEMS);
		}

		public static bool buyLevel(int levelId)
		{
			if (levelId < 0)
			{
				return false;
			}
			// Pack ids start at 1, so packId-1 indexes the per-pack price tables and pack 1 uses
			// entry 0.
			int packId = Levels.getPackId(levelId);
			// The item name includes the level id, so each level is bought separately.
			if (buyItem(Inventory.GET_LEVEL_NAME + levelId, Inventory.GET_LEVEL_GEMS[packId-1].getGems()))
			{
				return true;
			}
			return false;
		}
		
		public static bool buyToolbarItem(Level level)
		{
			if (level == null)
			{
				return false;
			}
			int levelId = level.getLevelId();
			int packId = Levels.getPackId(levelId);
			if (buyItem(Inventory.GET_TOOLBAR_ITEM_NAME + levelId, Inventory.GET_TOOLBAR_ITEM_GEMS[packId-1].getGems()))
			{
				// Unlocks the items in the running level as soon as the purchase is recorded.
				level.enableAllToolbarItems();
				return true;
			}
			return false;
		}
		
		public static bool buyHint(Level level)
		{
			if (level == null)
			{
				return false;
			}
			int levelId = level.getLevelId();
			// Hints are counted per level and solution; once used reaches the level's hint count,
			// no more can be bought.
			int used = Configs.getLevelSolutionHints(levelId, level.getCurrentSolutionId());
			int total = level.getHintsCount();
			if (used >= total)
			{
				return false;
			}
			int packId = Levels.getPackId(levelId);
			int gems = Inventory.GET_HINTS_GEMS[packId-1].getGems();
			if (Configs.getTotalCoins() < gems)
			{
				return false;
			}
			// Hints bypass buyItem: they are counted per solution in Configs and never added to
			// gemShop, and then the hint and coin displays are refreshed.
			Configs.addLevelSolutionHint(levelId, level.getCurrentSolutionId());
			Configs.addTotalCoins(-gems);
			SceneUtils.updateHints(false, level);
			SceneUtils.updateCoins(false, null, 0);
			AnalyticsEvents.OnLevelHint(level);
			return true;
		}
		
		private static bool buyItem(string name, int gems)
		{
			// An exact balance is enough, so 100 gems buys a 100-gem item and leaves 0.
			if (Configs.getTotalCoins() < gems)
			{
				return false;
			}
			Configs.addTotalCoins(-gems);
			// A null name only spends gems and records no item.
			if (name != null)
			{
				Configs.setGemShopItemEnabled(name);
				// Reloads the shared lists so later gemsNeeded calls see the purchase.
				Configs.loadItems(GameFlow.inventory, GameFlow.gemShop);
			}
			SceneUtils.updateCoins(false, null, 0);
			return true;
		}
		
		public static int gemsNeeded(LevelObject levelObject)
		{
			int gems = 0;
			// Only a shield with an undefined energy type costs gems, and it stops costing once
			// the shield-all item is owned; every other object needs 0.
			if (levelObject.getType() == ELevelObjectType.SHIELD)
			{
				LevelObjectShield shield = (LevelObjectShield) levelObject;
				if ((shield.getEnergyType() == EEnergyType.UNDEFINED) && (!GameFlow.gemShop.Contains(Inventory.GET_SHIELD_ALL_NAME)))
				{
					gems = Inventory.GET_SHIELD_ALL_GEMS;
				}
			}
			return gems;
		}

		public static int gemsNeededForPack(int packId)
		{
			if (packId == 2)
			{
				return gemsNeeded(Inventory.GET_FIRE_WORLD_NAME);
			}
			else if (packId == 3)
			{
				return gemsNeeded(Inventory.GET_ICE_WORLD_NAME);
			}
			else if (packId == 4)
			{
				return gemsNeeded(Inventory.GET_LIGHTNING_WORLD_NAME);
			}
			else if (packId == 5)
			{
				return gemsNeeded(Inventory.GET_WATER_WORLD_NAME);
			}
			return 0;
		}
		
		/// <summary>
		/// Returns a world's price while it isn't in gemShop, and 0 once it is owned, for null, or
		/// for any other name.
		/// </summary>
		public static int gemsNeeded(string name)
		{
			if (name == null)
			{
				return 0;
			}
			if (Inventory.GET_FIRE_WORLD_NAME.Equals(name))
			{
				if (!GameFlow.gemShop.Contains(Inventory.GET_FIRE_WORLD_NAME))
				{
					return Inventory.GET_FIRE_WORLD_GEMS.getGems();
				}
			}
			else if (Inventory.GET_ICE_WORLD_NAME.Equals(name))
			{
				if (!GameFlow.gemShop.Contains(Inventory.GET_ICE_WORLD_NAME))
				{
					return Inventory.GET_ICE_WORLD_GEMS.getGems();
				}
			}
			else if (Inventory.GET_LIGHTNING_WORLD_NAME.Equals(name))
			{
				if (!GameFlow.gemShop.Contains(Inventory.GET_LIGHTNING_WORLD_NAME))
				{
					return Inventory.GET_LIGHTNING_WORLD_GEMS.getGems();
				}
			}
			else if (Inventory.GET_WATER_WORLD_NAME.Equals(name))
			{
				if (!GameFlow.gemShop.Contains(Inventory.GET_WATER_WORLD_NAME))
				{
					return Inventory.GET_WATER_WORLD_GEMS.getGems();
				}
			}
			return 0;
		}
	}
}
