/*
 * Two choices of floating-point width, double or single, with Double as the zero default.
 */
namespace DalroNix
{
	public enum FloatSize
	{
		Double,
		Single
	}
}
