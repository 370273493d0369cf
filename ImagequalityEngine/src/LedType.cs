/*
 * Four LED colors numbered from zero, RedLed 0 to WhiteLed 3.
 */
namespace ImagequalityEngine
{
	public enum LedType
	{
		RedLed,
		GreenLed,
		BlueLed,
		WhiteLed
	}
}
