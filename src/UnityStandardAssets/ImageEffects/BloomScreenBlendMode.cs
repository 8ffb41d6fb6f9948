/*
 * Two ways bloom blends onto the screen: Screen zero, Add one.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum BloomScreenBlendMode {
		Screen = 0,
		Add = 1,
	}
}
