/*
 * Chooses a linear or logarithmic scale for a plot axis.
 */
namespace ABCDmatrix
{
	public enum AxisFormat
	{
		Linear = 0,
		Logarithmic
	}
}
