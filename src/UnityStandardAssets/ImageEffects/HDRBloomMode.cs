/*
 * Whether HDR bloom is automatic, on or off, valued zero to two.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum HDRBloomMode {
		Auto = 0,
		On = 1,
		Off = 2,
	}
}
