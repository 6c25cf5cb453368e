/*
 * Contract that refreshes a middleware display through one method with no arguments.
 */
namespace CardUtility.Core
{
    public interface IMiddlewareInfoControl
    {
        void SetMiddlewareInfo();
    }
}
