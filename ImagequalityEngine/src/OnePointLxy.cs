/*
 * Three doubles, L, x and y, grouped as one value-type point.
 */
namespace ImagequalityEngine
{
	public struct OnePointLxy
	{
		public double L;

		public double x;

		public double y;
	}
}
