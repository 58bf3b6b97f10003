/*
 * Mutable holder for one input: a grid column and row, two relative integer offsets, an input type
 * and a target, each with a getter and a setter. The empty constructor leaves the numbers at zero
 * and the type and target at their defaults, to be filled in through the setters.
 */
using UnityEngine;
using model;

namespace model
{
	public sealed class InputData
	{
		private int col;
		private int row;
		private int relX;
		private int relY;
			
		private EInputType type;
		private EInputTarget target;
		
		public InputData()
		{
		}

		public InputData(int col, int row, int relX, int relY, EInputType type, EInputTarget target)
		{
			this.col = col;
			this.row = row;
			this.relX = relX;
			this.relY = relY;
			this.type = type;
			this.target = target;
		}
		
		public EInputType getType()
		{
			return this.type;
		}

		public void setType(EInputType type)
		{
			this.type = type;
		}

		public EInputTarget getTarget()
		{
			return this.target;
		}

		public void setTarget(EInputTarget target)
		{
			this.target = target;
		}

		public int getCol()
		{
			return this.col;
		}

		public void setCol(int col)
		{
			this.col = col;
		}

		public int getRow()
		{
			return this.row;
		}

		public void setRow(int row)
		{
			this.row = row;
		}

		public int getRelX()
		{
			return this.relX;
		}

		public void setRelX(int relX)
		{
			this.relX = relX;
		}

		public int getRelY()
		{
			return this.relY;
		}

		public void setRelY(int relY)
		{
			this.relY = relY;
		}
	}
}
