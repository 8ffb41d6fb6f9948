/*
 * Choice between basic and complex tweak modes, valued zero and one.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum TweakMode34 {
		Basic = 0,
		Complex = 1,
	}
}
