/*
 * Fade states: running in or out, stopped, or finished either way.
 */
namespace ScreenFaderComponents.Enumerators
{
    public enum FadeState
    {
        In,
        Out,
        Stop,
        InEnd,
        OutEnd,
    }
}
