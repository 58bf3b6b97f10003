/*
 * Maps short string item IDs to level objects and back, and gives each registered object a
 * localization text key. A static constructor fills three parallel lists with twelve fixed
 * entries, and add keeps them index-aligned. Lookups scan those lists in order and return the
 * first match. Stars and coins are never registered: their IDs are a two-letter prefix plus a
 * numeric ID, built or parsed on the fly, so getLevelObject and getItemId test those prefixes
 * before scanning the lists.
 */
using System;
using System.Collections.Generic;
namespace model
{
	public sealed class LevelObjectsInfos
	{
		/// <summary>
		/// Parallel lists: index i in each list refers to the same entry. Only add writes to them,
		/// so all three always have the same length.
		/// </summary>
		private static readonly List<string> levelObjectsItemIds = new List<string>();
		private static readonly List<LevelObject> levelObjectsItemValues = new List<LevelObject>();
		private static readonly List<string> levelObjectsTextKeys = new List<string>();
		/// <summary>
		/// Registration order matters, because getItemId and getTextKey return the first entry
		/// whose item type matches. No registered ID starts with ST or CO; one that did could never
		/// be reached through getLevelObject.
		/// </summary>
		static LevelObjectsInfos()
		{
			LevelObjectsInfos.add("KB", new LevelObjectKey(EKeyType.BRONZE), "LEVEL_OBJECT_KEY_BRONZE");
			LevelObjectsInfos.add("KS", new LevelObjectKey(EKeyType.SILVER), "LEVEL_OBJECT_KEY_SILVER");
			LevelObjectsInfos.add("KG", new LevelObjectKey(EKeyType.GOLD), "LEVEL_OBJECT_KEY_GOLD");
			LevelObjectsInfos.add("SU", new LevelObjectShield(EEnergyType.UNDEFINED), "LEVEL_OBJECT_SHIELD_ALL");
			LevelObjectsInfos.add("SF", new LevelObjectShield(EEnergyType.FIRE), "LEVEL_OBJECT_SHIELD_FIRE");
			LevelObjectsInfos.add("SI", new LevelObjectShield(EEnergyType.ICE), "LEVEL_OBJECT_SHIELD_ICE");
			LevelObjectsInfos.add("SL", new LevelObjectShield(EEnergyType.LIGHTNING), "LEVEL_OBJECT_SHIELD_LIGHTNING");
			LevelObjectsInfos.add("SW", new LevelObjectShield(EEnergyType.WATER), "LEVEL_OBJECT_SHIELD_WATER");
			LevelObjectsInfos.add("SE", new LevelObjectSpotEnabler(), "LEVEL_OBJECT_SPOT_ENABLER");
			LevelObjectsInfos.add("MA", new LevelObjectMagnet(), "LEVEL_OBJECT_MAGNET");
			LevelObjectsInfos.add("RV", new LevelObjectRoofViewer(), "LEVEL_OBJECT_ROOF_VIEWER");
			LevelObjectsInfos.add("DI", new LevelObjectDirectionInverter(), "LEVEL_OBJECT_DIRECTION_INVERTER");
		}
		private static void add(string itemId, LevelObject levelObject, string textKey)
		{
			LevelObjectsInfos.levelObjectsItemIds.Add(itemId);
			LevelObjectsInfos.levelObjectsItemValues.Add(levelObject);
			LevelObjectsInfos.levelObjectsTextKeys.Add(textKey);
		}
		/// <summary>
		/// A registered ID returns the single instance stored in the table, so every caller gets
		/// the same object. A star or coin ID yields a new object on each call. A null or unknown
		/// ID returns null.
		/// </summary>
		public static LevelObject getLevelObject(string itemId)
		{
			if (itemId == null)
			{
				return null;
			}
			// Example: ST3 gives a new star with ID 3. int.Parse throws FormatException when the
			// text after the prefix is not an integer, as with ST alone.
			if (itemId.StartsWith("ST"))
			{
				LevelObjectStar star = new LevelObjectStar();
				star.setStarId(int.Parse(itemId.Substring(2)));
				return star;
			}
			if (itemId.StartsWith("CO"))
			{
				LevelObjectCoin coin = new LevelObjectCoin(1);
				coin.setCoinId(int.Parse(itemId.Substring(2)));
				return coin;
			}
			for (int i = 0; i < LevelObjectsInfos.levelObjectsItemIds.Count; i++)
			{
				if (LevelObjectsInfos.levelObjectsItemIds[i].Equals(itemId))
				{
					return LevelObjectsInfos.levelObjectsItemValues[i];
				}
			}
			return null;
		}
		/// <summary>
		/// When onlyInventoryObjects is set, stars and coins skip the prefix branch and go through
		/// the table scan like any other object. For example, a coin with ID 12 gives CO12 only
		/// when the flag is false.
		/// </summary>
		public static string getItemId(LevelObject levelObject, bool onlyInventoryObjects = false)
		{
			if (levelObject == null)
			{
				return null;
			}
			if (!onlyInventoryObjects)
			{
				if (levelObject.getType() == ELevelObjectType.STAR)
				{
					return "ST" + ((LevelObjectStar)levelObject).getStarId();
				}
				if (levelObject.getType() == ELevelObjectType.COIN)
				{
					return "CO" + ((LevelObjectCoin)levelObject).getCoinId();
				}
			}
			for (int i = 0; i < LevelObjectsInfos.levelObjectsItemIds.Count; i++)
			{
				if (LevelObjectsInfos.levelObjectsItemValues[i].equalsItemType(levelObject))
				{
					return LevelObjectsInfos.levelObjectsItemIds[i];
				}
			}
			return null;
		}
		public static string getTextKey(LevelObject levelObject)
		{
			for (int i = 0; i < LevelObjectsInfos.levelObjectsItemIds.Count; i++)
			{
				if (LevelObjectsInfos.levelObjectsItemValues[i].equalsItemType(levelObject))
				{
					return LevelObjectsInfos.levelObjectsTextKeys[i];
				}
			}
			// Any object with no matching entry gets the literal NONE rather than null.
			return "NONE";
		}
		/// <summary>
		/// Returns true as soon as any non-null object maps to an item ID. Stars and coins count,
		/// because the prefix branch is enabled.
		/// </summary>
		public static bool hasObjects(Level level)
		{
			for (int i = 0; i < level.getLevelObjects().Count; i++)
			{
				LevelObject levelObject = level.getLevelObjects()[i];
				if (levelObject != null)
				{
					string itemId = LevelObjectsInfos.getItemId(levelObject, false);
					if (itemId != null)
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
