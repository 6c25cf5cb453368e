/*
 * Contract with one entry point, StartCardEnvironment, which takes no arguments and returns
 * nothing.
 */
namespace CardUtility.Core
{
    public interface ICardEnvironmentStarter
    {
        void StartCardEnvironment();
    }
}
