/*
 * A 3D position of floats with no setters; z defaults to 0 when only x and y are given.
 */
namespace model
{
	public class Pos
	{
		private float x;
		private float y;
		private float z;
		public Pos(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public float getX()
		{
			return this.x;
		}
		public float getY()
		{
			return this.y;
		}
		public float getZ()
		{
			return this.z;
		}
	}
}
