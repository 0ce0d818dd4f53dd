/*
 * Clamps negative doubles to zero; other values pass through unchanged.
 */
namespace SoltaVo
{
	public static partial class Q_Functions_org
	{
		public static double SetMinusToZero (double value)
		{
			// NaN and negative zero fail this test, so they're returned as-is.
			if (value < 0) {
				return 0;
			} else {
				return value;
			}
		}
	}
}
