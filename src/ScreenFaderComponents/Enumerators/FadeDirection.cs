/*
 * The two directions a screen fade can run: In and Out.
 */
namespace ScreenFaderComponents.Enumerators
{
    public enum FadeDirection
    {
        In,
        Out
    }
}
