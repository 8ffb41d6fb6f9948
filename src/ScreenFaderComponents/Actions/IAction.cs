/*
 * An action run with no arguments, carrying a settable Completed flag.
 */
namespace ScreenFaderComponents.Actions
{
    public interface IAction
    {
        void Execute();

        bool Completed { get; set; }
    }
}
