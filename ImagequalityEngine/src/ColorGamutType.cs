/*
 * Internal enum of gamut options numbered from 1, so CUSTOM is 6.
 */
namespace ImagequalityEngine
{
	internal enum ColorGamutType
	{
		BT709 = 1,
		BT2020,
		DCIP3,
		LED709,
		LED2020,
		CUSTOM,
		SRGB,
		NSTC,
		PAL,
		ADOBERGB,
		LEDCIE,
		CLOSE
	}
}
