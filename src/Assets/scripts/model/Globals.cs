/*
 * Defines enumeration classes with fixed instances for directions, shield levels, energy types,
 * key types, level sizes and speeds. Their private constructors limit each class to its static
 * instances, so they are compared by reference. EDirection adds helpers for opposites, axis tests
 * and perpendicular turns, and ELevelSizes checks its numbers when its single instance is built.
 */
using UnityEngine;
using model;

namespace model
{
	public sealed class EDirection
	{
		private EDirection()
		{
		}

		public EDirection getInverse()
		{
			if(this == UP)
			{
				return DOWN;
			}
			else if(this == RIGHT)
			{
				return LEFT;
			}
			else if(this == DOWN)
			{
				return UP;
			}
			else if(this == LEFT)
			{
				return RIGHT;
			}
			// UNDEFINED has no inverse and returns itself.
			return UNDEFINED;
		}
		
		public bool sameAxis(EDirection other)
		{
			bool otherVert = other == UP || other == DOWN;
			bool otherHoriz = other == LEFT || other == RIGHT;
			bool thisVert = this == UP || this == DOWN;
			bool thisHoriz = this == LEFT || this == RIGHT;
			// UNDEFINED shares an axis with nothing, not even itself.
			return (otherVert && thisVert) || (otherHoriz && thisHoriz);
		}
		
		public bool against(EDirection other)
		{
			if(this == UP && other == DOWN)
			{
				return true;
			}
			else if(this == RIGHT && other == LEFT)
			{
				return true;
			}
			else if(this == DOWN && other == UP)
			{
				return true;
			}
			else if(this == LEFT && other == RIGHT)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Clockwise goes UP, RIGHT, DOWN, LEFT and back to UP; counter-clockwise runs the other
		/// way.
		/// </summary>
		public EDirection getNormal(bool clockwise)
		{
			if(this == UP)
			{
				return clockwise ? RIGHT : LEFT;
			}
			else if(this == RIGHT)
			{
				return clockwise ? DOWN : UP;
			}
			else if(this == DOWN)
			{
				return clockwise ? LEFT : RIGHT;
			}
			else if(this == LEFT)
			{
				return clockwise ? UP : DOWN;
			}
			return UNDEFINED;
		}
		
		public static readonly EDirection UNDEFINED = new EDirection();
		public static readonly EDirection UP = new EDirection();
		public static readonly EDirection RIGHT = new EDirection();
		public static readonly EDirection DOWN = new EDirection();
		public static readonly EDirection LEFT = new EDirection();
	}

	public sealed class EEnergyShieldLevel
	{
		private readonly float ratio;
		
		private EEnergyShieldLevel(float ratio)
		{
			this.ratio = ratio;
		}

		public float getRatio()
		{
			return ratio;
		}
		
		public static EEnergyShieldLevel NORMAL = new EEnergyShieldLevel(1);
	}

	public sealed class EEnergyType
	{
		private EEnergyType()
		{
		}

		public static readonly EEnergyType UNDEFINED = new EEnergyType();
		public static readonly EEnergyType FIRE = new EEnergyType();
		public static readonly EEnergyType ICE = new EEnergyType();
		public static readonly EEnergyType LIGHTNING = new EEnergyType();
		public static readonly EEnergyType WATER = new EEnergyType();
	}

	public sealed class EKeyType
	{
		private EKeyType()
		{
		}

		public static readonly EKeyType BRONZE = new EKeyType();
		public static readonly EKeyType SILVER = new EKeyType();
		public static readonly EKeyType GOLD = new EKeyType();
	}

	public sealed class ELevelSizes
	{
		public static readonly int CELL_SIZE = 160;
		/// <summary>
		/// Derived from CELL_SIZE 160, giving magnet 160, roof 320 and slow 80. Static fields
		/// initialize in textual order, so CELL_SIZE is already set here.
		/// </summary>
		public static readonly float MAGNET_NEAR = ELevelSizes.CELL_SIZE;
		public static readonly float ROOF_NEAR = ELevelSizes.CELL_SIZE * 2;
		public static readonly int SLOW_NEAR = ELevelSizes.CELL_SIZE / 2;
		
		private int cellSize;
		private int speedSlow;
		private int speedNormal;
		private int speedFast;
		
		private ELevelSizes(int cellSize, int speedSlow, int speedNormal, int speedFast)
		{
			this.cellSize = cellSize;
			this.speedSlow = speedSlow;
			this.speedNormal = speedNormal;
			this.speedFast = speedFast;
			
			// The cell size must be even, and half a cell must be a whole number of normal steps.
			// For the default, 160 / 2 = 80 and 80 % 4 = 0, so speed 4 reaches the half-cell mark
			// in exactly 20 steps. A failed check throws while the class initializes, and a
			// speedNormal of 0 throws a division by zero.
			if(cellSize % 2 != 0)
			{
				throw new System.Exception("CellSize odd!");
			}
			if((cellSize / 2) % speedNormal != 0)
			{
				throw new System.Exception("Speed Normal not valid!");
			}
		}

		public int getCellSize()
		{
			return this.cellSize;
		}

		public int getSpeedSlow()
		{
			return this.speedSlow;
		}
		
		public int getSpeedNormal()
		{
			return this.speedNormal;
		}
		
		public int getSpeedFast()
		{
			return this.speedFast;
		}

		/// <summary>
		/// Declared after CELL_SIZE, so it is built with 160 rather than 0.
		/// </summary>
		public static ELevelSizes NORMAL = new ELevelSizes(ELevelSizes.CELL_SIZE, 2, 4, 8);
	}

	public sealed class ESpeedType
	{
		private ESpeedType()
		{
		}

		public static readonly ESpeedType UNDEFINED = new ESpeedType();

		public static readonly ESpeedType SLOW = new ESpeedType();
		
		public static readonly ESpeedType NORMAL = new ESpeedType();
		
		public static readonly ESpeedType FAST = new ESpeedType();
		
		/// <summary>
		/// Returns 1 when inventory is non-null or speed is SLOW, NORMAL or FAST. Only a null
		/// inventory with an UNDEFINED or null speed gives 0.
		/// </summary>
		public static int getEnergy(ESpeedType speed, Inventory inventory)
		{
			if(inventory != null)
			{
				return 1;
			}
			else if(speed == SLOW)
			{
				return 1;
			}
			else if(speed == NORMAL)
			{
				return 1;
			}
			else if(speed == FAST)
			{
				return 1;
			}

			return 0;
		}
	}
}
