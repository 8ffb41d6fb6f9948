/*
 * An action run with a variable argument list, carrying a settable Completed flag.
 */
namespace ScreenFaderComponents.Actions
{
    public interface IParametrizedAction
    {
        void Execute(params object[] args);

        bool Completed { get; set; }
    }
}
